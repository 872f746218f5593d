using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// A battle item (2001 and up) from the Item table. BaseDmg is the item's strength: damage for
/// weapons it calls up, the bonus for gold buffs.
/// </summary>
[XmlType("Item")]
public class ItemData
{
    [XmlAttribute]
    public int ItemID;
    [XmlAttribute]
    public string ItemName = string.Empty;
    [XmlAttribute]
    public string ItemDescribe = string.Empty;
    //0金币 1钻石
    [XmlAttribute]
    public int BuyType;
    [XmlAttribute]
    public int Price;
    [XmlAttribute]
    public float Duration;
    [XmlAttribute]
    public float BaseDmg;
    [XmlAttribute]
    public int onSale;

    public static List<ItemData> LoadData(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(List<ItemData>), new XmlRootAttribute("Items"));
        return serializer.Deserialize(new StringReader(text)) as List<ItemData>;
    }
}
