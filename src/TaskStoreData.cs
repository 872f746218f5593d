using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The map tasks rolled for the player and when they were last rolled.
/// </summary>
public class TaskStoreData
{
    [XmlAttribute]
    public string flushTime = string.Empty;
    public List<TaskData> taskData = new List<TaskData>();
}
