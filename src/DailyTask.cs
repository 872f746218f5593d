using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// A daily task from the DailyTask table, counted as achievements are. MoneyType 0 pays
/// GainMoney in gold (the small tasks), 1 in diamonds (the big one); a HideFlag task shows only
/// once done.
/// </summary>
public class DailyTask
{
    [XmlAttribute]
    public int Index;
    [XmlAttribute]
    public int ShowID;
    [XmlAttribute]
    public int Level;
    [XmlAttribute]
    public string Name = string.Empty;
    [XmlAttribute]
    public string Des = string.Empty;
    [XmlAttribute]
    public int MainType;
    [XmlAttribute]
    public int Type;
    [XmlAttribute]
    public int Value1;
    [XmlAttribute]
    public int Value2;
    [XmlAttribute]
    public int MoneyType;
    [XmlAttribute]
    public int GainMoney;
    [XmlAttribute]
    public bool HideFlag;

    public static List<DailyTask> LoadData(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(List<DailyTask>), new XmlRootAttribute("DailyTasks"));
        return serializer.Deserialize(new StringReader(text)) as List<DailyTask>;
    }
}
