using System.Xml.Serialization;

/// <summary>
/// The player's progress on one of today's daily tasks, kept in the save. receiveGift 1: reward
/// waiting, 2: taken.
/// </summary>
public class DailyTaskData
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
    [XmlAttribute]
    public int moneyType;
}
