using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// One hero slot of the save (index charID - 1): lock state and price, the try-out gun, the
/// outfit, the endless record and the skills learned.
/// </summary>
public class CharacterStoreData
{
    [XmlAttribute]
    public int charID;
    [XmlAttribute]
    public string charName = string.Empty;
    [XmlAttribute]
    public bool isLocked;
    [XmlAttribute]
    public int TryGunID;
    [XmlAttribute]
    public bool useDiamond;
    [XmlAttribute]
    public int unlockMoney;

    // outfit stays the first element: LoadStoredDataManager.DecryptAndAttributes reads the gun
    // from the first child node.
    public CharacterOutfitData outfit = null;
    public EndlessChallengeRecord endlessRecord = null;
    public List<CharacterSkillData> obtainedSkillList = new List<CharacterSkillData>();

    public bool HasSkill(int skillID)
    {
        return GetSkill(skillID) != null;
    }

    public CharacterSkillData GetSkill(int skillID)
    {
        foreach (CharacterSkillData skill in obtainedSkillList)
        {
            if (skill.skillID == skillID)
                return skill;
        }
        return null;
    }

    /// <summary>
    /// Sets the skill to the given level, learning it first if the hero does not have it.
    /// </summary>
    public void UpgradeSkill(int skillID, int level)
    {
        CharacterSkillData skill = GetSkill(skillID);
        if (skill == null)
        {
            skill = new CharacterSkillData();
            skill.skillID = skillID;
            obtainedSkillList.Add(skill);
        }
        skill.skillLevel = level;
    }
}
