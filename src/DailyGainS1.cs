using System.Xml.Serialization;

/// <summary>
/// One tier of the cumulative top-up gift. GainItemIDs and ItemNum are space-separated lists
/// paired by position; an id of 4 or less stands for unlocking that hero, GainWeapon 0 for no gun.
/// </summary>
public class DailyGainS1
{
    [XmlAttribute]
    public int Tier;
    [XmlAttribute]
    public int GainGold;
    [XmlAttribute]
    public int GainMoney;
    [XmlAttribute]
    public int GainWeapon;
    [XmlAttribute]
    public string GainItemIDs = string.Empty;
    [XmlAttribute]
    public string ItemNum = string.Empty;
}
