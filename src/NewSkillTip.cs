/*
 * Plain data holder, not a MonoBehaviour, for a new skill's id, picture, id string and shop
 * category. Setting SkillPic also copies the texture onto the UITexture of the scene object named
 * bg_SkillPic. OpenWindow starts the TweenPosition on NewSkillWarn. Both look objects up by name
 * on every call, so those objects must exist and be active.
 */
using UnityEngine;

public class NewSkillTip
{
    private int skillId;
    private Texture skillPic;
    private string skillidStr;
    /// <summary>
    /// The constructor leaves this at ShopCategory's default until SkillType is set.
    /// </summary>
    private ShopCategory _skillType;
    public NewSkillTip(int skillid, Texture skillpic,string skillidstr)
    {
        skillId = skillid;
        skillPic = skillpic;
        skillidStr = skillidstr;


    }
    public Texture SkillPic
    {
        get
        {
            return skillPic;
        }
        set 
        {
            skillPic = value;
            GameObject.Find("bg_SkillPic").GetComponent<UITexture>().mainTexture = value;
        }
    }
    public int SkillId
    {
        get
        {
            return skillId;
        }
        set
        {
            skillId = value;
        }
    }
    public ShopCategory SkillType
    {
        get
        {
            return _skillType;
        }
        set
        {
            _skillType = value;
        }
    }
    public string SkillidStr
    {
        get
        {
            return skillidStr;
        }
        set
        {
            skillidStr = value;
        }
    }
    public void OpenWindow()
    {
        GameObject.Find("NewSkillWarn").GetComponent<TweenPosition>().enabled = true;
    }
}
