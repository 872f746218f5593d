using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// A map as played in a multiplayer game; mapID is the story map id plus 10000.
/// </summary>
[XmlType("MultiMap")]
public class MultiMapData
{
    [XmlAttribute]
    public int mapID;
    [XmlAttribute]
    public int Level;

    public static List<MultiMapData> LoadData(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(List<MultiMapData>), new XmlRootAttribute("MultiMaps"));
        return serializer.Deserialize(new StringReader(text)) as List<MultiMapData>;
    }
}
