using System.Xml.Serialization;

/// <summary>
/// One pay code of a billing channel. packId is two digits: 1 diamonds or 0 gold, then the
/// commodity index into CsConst.CommodityDiamondNum/CommodityGoldNum.
/// </summary>
[XmlType("Charge")]
public class ChargeCode
{
    //渠道计费点
    [XmlAttribute]
    public string id = string.Empty;
    [XmlAttribute]
    public string packId = string.Empty;
    [XmlAttribute]
    public int packType;
}
