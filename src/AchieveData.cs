using System.Xml.Serialization;

/// <summary>
/// The player's progress on one achievement, kept in the save. receiveGift 1: reward waiting,
/// 2: taken.
/// </summary>
public class AchieveData
{
    [XmlAttribute]
    public int AchieveId;
    [XmlAttribute]
    public TaskState State;
    [XmlAttribute]
    public int Arg;
    [XmlAttribute]
    public string FinishTime = string.Empty;
    [XmlAttribute]
    public int receiveGift;
}
