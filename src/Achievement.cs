using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// An achievement from the Achievement table. Index is ShowID*10 + Level, the levels of one
/// ShowID being the steps of one achievement. MainType/Type say what is counted, Value1 what
/// counts and Value2 how many; GainMoney is paid in diamonds.
/// </summary>
public class Achievement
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
    public int Image;
    [XmlAttribute]
    public int MainType;
    [XmlAttribute]
    public int Type;
    [XmlAttribute]
    public int Value1;
    [XmlAttribute]
    public int Value2;
    [XmlAttribute]
    public int GainMoney;

    public static List<Achievement> LoadData(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(List<Achievement>), new XmlRootAttribute("Achievements"));
        return serializer.Deserialize(new StringReader(text)) as List<Achievement>;
    }
}
