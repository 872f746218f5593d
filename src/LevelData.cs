using System.Xml.Serialization;

/// <summary>
/// A hero's base stats at one level, a row under its Char entry.
/// </summary>
[XmlType("Level")]
public class LevelData
{
    [XmlAttribute]
    public int Level;
    [XmlAttribute]
    public float HP;
    [XmlAttribute]
    public float ATK;
    [XmlAttribute]
    public float DEF;
    [XmlAttribute]
    public float MSpeed;
    //暴击率 0-1
    [XmlAttribute]
    public float Crit;
}
