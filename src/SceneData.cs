using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// A scene of the Map table: the level (Unity scene) it loads and its maps in order. Scenes 1 to
/// n stand at index id-1; the endless scene 11 and the first-play scene 66 follow them.
/// </summary>
[XmlType("Scene")]
public class SceneData
{
    [XmlAttribute]
    public int sceneID;
    [XmlAttribute]
    public string sceneName = string.Empty;
    [XmlElement("Map")]
    public List<MapData> maps = new List<MapData>();

    public static List<SceneData> LoadData(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(List<SceneData>), new XmlRootAttribute("Scenes"));
        return serializer.Deserialize(new StringReader(text)) as List<SceneData>;
    }
}
