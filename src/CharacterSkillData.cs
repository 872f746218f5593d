using System.Xml.Serialization;

/// <summary>
/// A skill a hero has learned and its level.
/// </summary>
public class CharacterSkillData
{
    [XmlAttribute]
    public int skillID;
    [XmlAttribute]
    public int skillLevel;

    /// <summary>
    /// True at the Skill table's top level; a skill with no table row cannot rise either.
    /// </summary>
    public bool IsMaxLvl()
    {
        SkillData data = StaticGameData.GetSkillData(skillID);
        return data == null || skillLevel >= data.MaxSkillLv;
    }
}
