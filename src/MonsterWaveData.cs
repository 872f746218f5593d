using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The waves of one map from the MonsterWave table. Boss maps keep the boss in wave 0 and its
/// summons in wave 1; attack maps keep common zombies in wave 0 and special ones in wave 1.
/// </summary>
[XmlType("MapWave")]
public class MonsterWaveData
{
    [XmlAttribute]
    public int mapID;
    [XmlElement("Wave")]
    public List<WaveInfo> zombieWaves = new List<WaveInfo>();

    public static List<MonsterWaveData> LoadMonsterWaveData(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(List<MonsterWaveData>), new XmlRootAttribute("MonsterWaves"));
        return serializer.Deserialize(new StringReader(text)) as List<MonsterWaveData>;
    }
}
