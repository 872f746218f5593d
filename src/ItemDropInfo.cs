using System.Xml.Serialization;

/// <summary>
/// One possible drop: the item and its chance (0-1), the chances of a list adding up in order.
/// </summary>
[XmlType("Drop")]
public class ItemDropInfo
{
    [XmlAttribute]
    public int ItemID;
    [XmlAttribute]
    public float Probability;
}
