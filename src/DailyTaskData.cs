using System.Xml.Serialization;

/// <summary>
/// The player's progress on one of today's daily tasks, kept in the save as an achievement's is,
/// with the money its reward is paid in.
/// </summary>
public class DailyTaskData : AchieveData
{
    [XmlAttribute]
    public int moneyType;
}
