/*
 * Reads the MapTasks XML text into a root object that holds one MapTaskData for each MapTask
 * element.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The MapTask table.
/// </summary>
[XmlRoot("MapTasks")]
public class MapTaskRoot
{
    /// <summary>
    /// Each MapTask element directly under the root becomes one entry, kept in document order.
    /// </summary>
    [XmlElement("MapTask")]
    public List<MapTaskData> MapTask = new List<MapTaskData>();

    public static MapTaskRoot LoadData(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(MapTaskRoot));
        return serializer.Deserialize(new StringReader(text)) as MapTaskRoot;
    }
}
