using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// An item of the ItemClone table, a second list of items shaped as the Item table.
/// </summary>
public class ItemCloneData : ItemData
{
    public static new List<ItemCloneData> LoadData(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(List<ItemCloneData>), new XmlRootAttribute("Items"));
        return serializer.Deserialize(new StringReader(text)) as List<ItemCloneData>;
    }
}
