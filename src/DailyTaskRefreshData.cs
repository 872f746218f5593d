using System.Xml.Serialization;

/// <summary>
/// One daily task of the table in the refresh pool: index is the task id, refreshCount how often
/// it was handed out since the pool last started over.
/// </summary>
public class DailyTaskRefreshData
{
    [XmlAttribute]
    public int index;
    [XmlAttribute]
    public int refreshCount;
}
