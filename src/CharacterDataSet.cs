using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// One hero of the Char table with its stats for every level; AllLevels[n] is level n+1.
/// PlayerStoreData reads the same file for the hero's name, gun and lock.
/// </summary>
[XmlType("Char")]
public class CharacterDataSet
{
    [XmlAttribute]
    public int CharID;
    [XmlAttribute]
    public string EnCharName = string.Empty;
    [XmlElement("Level")]
    public List<LevelData> AllLevels = new List<LevelData>();

    public static List<CharacterDataSet> LoadCharacterDataSet(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(List<CharacterDataSet>), new XmlRootAttribute("Chars"));
        return serializer.Deserialize(new StringReader(text)) as List<CharacterDataSet>;
    }
}
