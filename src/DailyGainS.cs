using System.Xml.Serialization;

/// <summary>
/// One day of the seven-day sign-in: gold, diamonds (GainMoney) and items, GainItemId and ItemNum
/// being space-separated lists paired by position.
/// </summary>
public class DailyGainS : DailyGain
{
    [XmlAttribute]
    public string GainItemId = string.Empty;
    [XmlAttribute]
    public string ItemNum = string.Empty;
}
