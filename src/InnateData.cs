using System.Xml.Serialization;

/// <summary>
/// One level of one talent from the Innate table. Level 0 (not learned) has no row; StaticGameData
/// builds it from the id and level 1's name, adding nothing.
/// </summary>
public class InnateData
{
    [XmlAttribute]
    public int InnateID;
    [XmlAttribute]
    public int InnateLV;
    [XmlAttribute]
    public string InnateName = string.Empty;
    [XmlAttribute]
    public string InnateDes = string.Empty;
    //属性加成
    [XmlAttribute]
    public float AddNumber;
    //0金币 1钻石，价格都在Gold
    [XmlAttribute]
    public int PayType;
    [XmlAttribute]
    public int Gold;
    [XmlAttribute]
    public int NeedCharLV;
    //未到等级时用钻石直接升级的价格
    [XmlAttribute]
    public int BuyIgnoreLv;
    //升级后的冷却秒数
    [XmlAttribute]
    public int InnateCDTime;

    public InnateData()
    {
    }

    public InnateData(int id, string name)
    {
        InnateID = id;
        InnateName = name;
    }
}
