using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// One grade of one gun from the WaveLevelInfo table; a gun's rows follow each other in grade
/// order.
/// </summary>
public class WaveLevelInfoData
{
    //武器ID
    [XmlAttribute]
    public int ID;
    [XmlAttribute]
    public float dmg;
    [XmlAttribute]
    public int loaderSize;
    [XmlAttribute]
    public float atkRate;
    [XmlAttribute]
    public int upgradeGold;
    [XmlAttribute]
    public int power;

    public static List<WaveLevelInfoData> LoadWaveLevelInfoData(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(List<WaveLevelInfoData>), new XmlRootAttribute("WaveLevelInfos"));
        return serializer.Deserialize(new StringReader(text)) as List<WaveLevelInfoData>;
    }
}
