using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// A breakable object by id from the DamagableItem table; baseDmg above 0 makes it hurt what is
/// near when it breaks.
/// </summary>
[XmlType("DamagableItem")]
public class DamagableItemData
{
    [XmlAttribute]
    public int damagableItemID;
    [XmlAttribute]
    public float baseLife;
    [XmlAttribute]
    public float baseDmg;

    public static List<DamagableItemData> LoadData(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(List<DamagableItemData>), new XmlRootAttribute("DamagableItems"));
        return serializer.Deserialize(new StringReader(text)) as List<DamagableItemData>;
    }
}
