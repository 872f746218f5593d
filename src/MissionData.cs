using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// A level task from the Mission table. ObjValue1 is a comma list of targets that StaticGameData
/// turns into ObjTarget; ObjValue2 is the count to reach.
/// </summary>
[XmlType("Mission")]
public class MissionData
{
    [XmlAttribute]
    public int Index;
    [XmlAttribute]
    public string Des = string.Empty;
    [XmlAttribute]
    public int Image;
    [XmlAttribute]
    public int ObjMainType;
    [XmlAttribute]
    public int ObjType;
    [XmlAttribute]
    public string ObjValue1 = "0";
    [XmlAttribute]
    public int ObjValue2;
    [XmlAttribute]
    public int GainGold;
    [XmlAttribute]
    public int GainExp;
    //1: 每次进入地图重新计数
    [XmlAttribute]
    public int ClearFlag;

    [XmlIgnore]
    public List<int> ObjTarget;
}
