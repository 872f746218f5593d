using System.Xml.Serialization;

/// <summary>
/// One day of the older sign-in reward table (DailyGain), read by day index from 0.
/// </summary>
public class DailyGain
{
    [XmlAttribute]
    public int Day;
    [XmlAttribute]
    public int GainGold;
    [XmlAttribute]
    public int GainMoney;
}
