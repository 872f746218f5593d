/*
 * Reads hero skills from Skills XML text and answers per-level questions about them. Every getter
 * goes through GetLevel, so each shares its clamping, and the MaxSkillLv property is simply the
 * number of Level rows read.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// A hero skill from the Skill table with its levels; the getters take a 1-based level, and a
/// level past the last one reads the last one.
/// </summary>
[XmlType("Skill")]
public class SkillData
{
    [XmlAttribute]
    public int SkillID;
    [XmlAttribute]
    public int CharID;
    [XmlAttribute]
    public string SkillName = string.Empty;
    //0被动技能，没有冷却
    [XmlAttribute]
    public int SkillType;
    [XmlElement("Level")]
    public List<SkillLevelData> Levels = new List<SkillLevelData>();

    [XmlIgnore]
    public int MaxSkillLv
    {
        get { return Levels.Count; }
    }

    /// <summary>
    /// The level is clamped into 1..Levels.Count before indexing. With three levels, level 5 reads
    /// Levels[2] and level 0 or below reads Levels[0]. With no levels, it reads Levels[0] and
    /// throws.
    /// </summary>
    public SkillLevelData GetLevel(int level)
    {
        if (level > Levels.Count)
            level = Levels.Count;
        if (level < 1)
            level = 1;
        return Levels[level - 1];
    }

    public int GetUpgradeLv(int level)
    {
        return GetLevel(level).UpgradeLv;
    }

    public int GetUpgradePrice(int level)
    {
        return GetLevel(level).Price;
    }

    public bool UseGold(int level)
    {
        return GetLevel(level).PayType == 0;
    }

    public int GetBuyIgnoreLv(int level)
    {
        return GetLevel(level).BuyIgnoreLv;
    }

    public float GetCdTime(int level)
    {
        return GetLevel(level).CdTime;
    }

    public float GetDuration(int level)
    {
        return GetLevel(level).Duration;
    }

    public float[] GetParams(int level)
    {
        return GetLevel(level).Params;
    }

    public string GetDescribe(int level)
    {
        return GetLevel(level).Describe;
    }

    public static List<SkillData> LoadData(string text)
    {
        // The root element must be named Skills, and each child is read as a Skill through the
        // XmlType on this class.
        XmlSerializer serializer = new XmlSerializer(typeof(List<SkillData>), new XmlRootAttribute("Skills"));
        return serializer.Deserialize(new StringReader(text)) as List<SkillData>;
    }
}
