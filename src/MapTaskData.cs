using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The task pool of one map from the MapTask table: RollNum tasks are drawn from MissionList, a
/// comma list of Mission indexes that StaticGameData turns into m_MissionList.
/// </summary>
[XmlType("MapTask")]
public class MapTaskData
{
    [XmlAttribute]
    public int MapID;
    [XmlAttribute]
    public string MissionTitle = string.Empty;
    [XmlAttribute]
    public string MissionDescribe = string.Empty;
    [XmlAttribute]
    public int RollNum;
    [XmlAttribute]
    public string MissionList = string.Empty;

    [XmlIgnore]
    public List<int> m_MissionList;
}
