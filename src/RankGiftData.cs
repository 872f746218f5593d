using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The weekly ranking reward of one rank, in file order from rank 1.
/// </summary>
[XmlType("RankGift")]
public class RankGiftData
{
    [XmlAttribute]
    public int rank;
    [XmlAttribute]
    public int diamond;

    public static List<RankGiftData> LoadLevelExpData(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(List<RankGiftData>), new XmlRootAttribute("RankGifts"));
        return serializer.Deserialize(new StringReader(text)) as List<RankGiftData>;
    }
}
