using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// A gift code the player may redeem once, from the DuiHuaMa table.
/// </summary>
[XmlType("DuiHuaMa")]
public class DuiHuaMaData
{
    [XmlAttribute]
    public string number = string.Empty;

    public static List<DuiHuaMaData> LoadDuiHuaMaData(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(List<DuiHuaMaData>), new XmlRootAttribute("DuiHuaMas"));
        return serializer.Deserialize(new StringReader(text)) as List<DuiHuaMaData>;
    }
}
