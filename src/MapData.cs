using System.Xml.Serialization;

/// <summary>
/// One map of a scene in the Map table. Map ids are scene*100 + map number, e.g. 203.
/// </summary>
[XmlType("Map")]
public class MapData
{
    [XmlAttribute]
    public int mapID;
    //怪物等级
    [XmlAttribute]
    public int Level;
    [XmlAttribute]
    public GamePlayMode MapType;
    [XmlAttribute]
    public int GainExp;
    [XmlAttribute]
    public int GainMoney;
    //推荐武器
    [XmlAttribute]
    public int[] Recommend = new int[0];

    public static int GetSceneID(int mapID)
    {
        return mapID / 100;
    }
}
