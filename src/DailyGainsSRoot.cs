using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The DailyGain1 table: the seven sign-in days and the cumulative top-up tiers.
/// </summary>
[XmlRoot("DailyGains")]
public class DailyGainsSRoot
{
    [XmlElement("DailyGainS")]
    public List<DailyGainS> DailyGainS = new List<DailyGainS>();
    [XmlElement("DailyGainS1")]
    public List<DailyGainS1> DailyGainS1 = new List<DailyGainS1>();

    public static DailyGainsSRoot NewLoadData(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(DailyGainsSRoot));
        return serializer.Deserialize(new StringReader(text)) as DailyGainsSRoot;
    }
}
