using System.Xml.Serialization;

/// <summary>
/// One level of a skill, a row under its SkillData entry. Params are the skill's own numbers at
/// this level (a damage, a percentage...), in the order the skill reads them.
/// </summary>
[XmlType("Level")]
public class SkillLevelData
{
    //学习这一级需要的角色等级
    [XmlAttribute]
    public int UpgradeLv;
    //0金币 1钻石
    [XmlAttribute]
    public int PayType;
    [XmlAttribute]
    public int Price;
    //未到等级时用钻石直接学习的价格
    [XmlAttribute]
    public int BuyIgnoreLv;
    [XmlAttribute]
    public float CdTime;
    [XmlAttribute]
    public float Duration;
    [XmlAttribute]
    public float[] Params = new float[0];
    [XmlAttribute]
    public string Describe = string.Empty;
}
