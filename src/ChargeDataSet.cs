using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The pay codes of one billing channel, named as IAPPlugin prints it, from the ChargeItem table.
/// </summary>
[XmlType("Channel")]
public class ChargeDataSet
{
    [XmlAttribute]
    public string ChargeName = string.Empty;
    [XmlElement("Charge")]
    public List<ChargeCode> ChargeDesc = new List<ChargeCode>();

    public static List<ChargeDataSet> LoadChargeDataSet(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(List<ChargeDataSet>), new XmlRootAttribute("ChargeItems"));
        return serializer.Deserialize(new StringReader(text)) as List<ChargeDataSet>;
    }
}
