using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// One player level of the Exp table: the experience to pass it and the diamonds (QLevel) to
/// pass it at once.
/// </summary>
[XmlType("Exp")]
public class LevelExpData
{
    [XmlAttribute]
    public int Level;
    [XmlAttribute]
    public int exp;
    [XmlAttribute]
    public int QLevel;

    public static List<LevelExpData> LoadLevelExpData(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(List<LevelExpData>), new XmlRootAttribute("Exps"));
        return serializer.Deserialize(new StringReader(text)) as List<LevelExpData>;
    }
}
