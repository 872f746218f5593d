using System.Xml.Serialization;

/// <summary>
/// A level task the player holds, kept in the save: the Mission it follows, its map, its state
/// and its progress count.
/// </summary>
public class TaskData
{
    [XmlAttribute]
    public int TaskId;
    [XmlAttribute]
    public int MapId;
    [XmlAttribute]
    public TaskState State;
    [XmlAttribute]
    public int Arg;
}
