using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The DailyGain table: the sign-in reward of each day.
/// </summary>
[XmlRoot("DailyGains")]
public class DailyGainsRoot
{
    [XmlElement("DailyGain")]
    public List<DailyGain> DailyGain = new List<DailyGain>();

    public static DailyGainsRoot LoadData(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(DailyGainsRoot));
        return serializer.Deserialize(new StringReader(text)) as DailyGainsRoot;
    }
}
