using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// One gun from the WeaponInfo table. The per-grade stats (damage, magazine, fire rate, upgrade
/// gold and power) are not in this table: StaticGameData fills them from WaveLevelInfo, index n
/// being grade n.
/// </summary>
public class WeaponData
{
    [XmlAttribute]
    public int id;
    [XmlAttribute]
    public string modelName = string.Empty;
    [XmlAttribute]
    public string WeaponName = string.Empty;
    [XmlAttribute]
    public string WeaponDescribe = string.Empty;
    [XmlAttribute]
    public string WeaponFiringRate = string.Empty;
    [XmlAttribute]
    public string WeaponCharacteristic = string.Empty;
    //角色模型后缀，如 Rifle
    [XmlAttribute]
    public string weaponType = string.Empty;
    //0金币 1钻石
    [XmlAttribute]
    public int payType;
    [XmlAttribute]
    public int Price;
    //未到解锁等级时用钻石直接购买的价格
    [XmlAttribute]
    public int ignoreLvPrice;
    [XmlAttribute]
    public int LevelLock;
    //折扣百分比
    [XmlAttribute]
    public int discount;
    [XmlAttribute]
    public int onSale;
    [XmlAttribute]
    public int tuijian;
    [XmlAttribute]
    public int starGrade;
    //负重，影响移动速度
    [XmlAttribute]
    public float weight;
    [XmlAttribute]
    public float speed;
    [XmlAttribute]
    public float randomAngle;
    [XmlAttribute]
    public float reloadSpeed;
    //散弹枪的扇形角度和每轮子弹数
    [XmlAttribute]
    public float angle;
    [XmlAttribute]
    public int roundSize;

    [XmlIgnore]
    public float[] dmg = new float[0];
    [XmlIgnore]
    public int[] loaderSize = new int[0];
    [XmlIgnore]
    public float[] atkRate = new float[0];
    [XmlIgnore]
    public int[] upgradeGold = new int[0];
    [XmlIgnore]
    public int[] power = new int[0];

    [XmlIgnore]
    public float[] Dmg { get { return dmg; } set { dmg = value; } }
    [XmlIgnore]
    public int[] LoaderSize { get { return loaderSize; } set { loaderSize = value; } }
    [XmlIgnore]
    public float[] AtkRate { get { return atkRate; } set { atkRate = value; } }
    [XmlIgnore]
    public int[] UpgradeGold { get { return upgradeGold; } set { upgradeGold = value; } }
    [XmlIgnore]
    public int[] Power { get { return power; } set { power = value; } }

    /// <summary>
    /// Gold to raise the gun from this grade to the next.
    /// </summary>
    public int GetUpgradeGold(int grade)
    {
        return upgradeGold[grade];
    }

    public static List<WeaponData> LoadWeaponData(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(List<WeaponData>), new XmlRootAttribute("Weapons"));
        return serializer.Deserialize(new StringReader(text)) as List<WeaponData>;
    }
}
