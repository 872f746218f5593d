using System.Xml.Serialization;

/// <summary>
/// One unlocked map: its stars (0 until finished) and best time.
/// </summary>
public class MapStoreData
{
    [XmlAttribute]
    public int mapID;
    [XmlAttribute]
    public int star;
    [XmlAttribute]
    public int bestTime;

    public MapStoreData()
    {
    }

    public MapStoreData(int mapID, int star, int bestTime)
    {
        this.mapID = mapID;
        this.star = star;
        this.bestTime = bestTime;
    }
}
