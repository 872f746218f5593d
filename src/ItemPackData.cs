using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// A gift pack (2101 and up) from the ItemPack table. Price is in diamonds; truthMoney is what
/// the pack costs when bought with diamonds from the login gift panel, and money the text shown
/// once it is bought.
/// </summary>
[XmlType("Pack")]
public class ItemPackData : ItemData
{
    [XmlAttribute]
    public string Describe = string.Empty;
    [XmlAttribute]
    public int discountRate;
    [XmlAttribute]
    public int levelLock;
    [XmlAttribute]
    public int truthMoney;
    [XmlAttribute]
    public string money = string.Empty;
    [XmlElement("Element")]
    public List<PackElement> elements = new List<PackElement>();

    public static new List<ItemPackData> LoadData(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(List<ItemPackData>), new XmlRootAttribute("Packs"));
        return serializer.Deserialize(new StringReader(text)) as List<ItemPackData>;
    }
}
