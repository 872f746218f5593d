using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// A zombie kind from the Monster table, its base values before the map level scales them.
/// ModelID picks the prefab Zombie/zombie_{ModelID}.
/// </summary>
[XmlType("Monster")]
public class MonsterData
{
    [XmlAttribute]
    public int MonsterID;
    [XmlAttribute]
    public int ModelID;
    [XmlAttribute]
    public float HP;
    [XmlAttribute]
    public float Atk;
    //防御百分比
    [XmlAttribute]
    public float Def;
    [XmlAttribute]
    public float MSpeed;
    [XmlAttribute]
    public float AtkRange;
    [XmlAttribute]
    public float AlertRange;
    [XmlAttribute]
    public float Exp;
    [XmlAttribute]
    public float Gold;
    [XmlAttribute]
    public float Point;
    //掉金币概率
    [XmlAttribute]
    public float DropOdds;
    //受击硬直的伤害比例
    [XmlAttribute]
    public float OnHitDmgPer;

    public static List<MonsterData> LoadMonsterData(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(List<MonsterData>), new XmlRootAttribute("Monsters"));
        return serializer.Deserialize(new StringReader(text)) as List<MonsterData>;
    }
}
