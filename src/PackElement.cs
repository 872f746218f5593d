using System.Xml.Serialization;

/// <summary>
/// One thing inside a gift pack: ids above 2000 are items given num times, the rest are guns.
/// </summary>
[XmlType("Element")]
public class PackElement
{
    [XmlAttribute]
    public int elemID;
    [XmlAttribute]
    public int num = 1;
}
