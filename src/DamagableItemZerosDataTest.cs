using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The breakable objects of one map (sceneIDE is the map id), from the DamagableItemScene table,
/// for objects that carry no id of their own.
/// </summary>
[XmlType("Scene")]
public class DamagableItemZerosDataTest
{
    [XmlAttribute]
    public int sceneIDE;
    [XmlElement("Object")]
    public List<DamagableMapData> itemZeros = new List<DamagableMapData>();

    public static List<DamagableItemZerosDataTest> LoadData(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(List<DamagableItemZerosDataTest>), new XmlRootAttribute("DamagableItemScenes"));
        return serializer.Deserialize(new StringReader(text)) as List<DamagableItemZerosDataTest>;
    }
}
