/*
 * Drives the shop screen's four tabs (weapon, skill, item package, innate), its gold/diamond and
 * level/experience header, and the description box in the lower left. Start registers the
 * component in GameData.shopNgui so that list entries (ShopTaskItemCenter) can reach it, then
 * opens the tab stored in GameData.categoryGlobal. Each tab handler swaps button and background
 * sprites, shows or hides the sub-panels, asks the ShopItemPanelCenter to redraw its list through
 * drawChoose, and fills the description. Purchase and upgrade calls are delegated to
 * GameData.shopItemPanelCenter. On failure they open the currency purchase flow, and on success
 * they redraw the header. The player state read and written here all lives in
 * PlayerStoreData.Instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using VelteLix;

public class ShopNGUI : MonoBehaviour {

    //切换面板
    public GameObject PlayerContainer;
    public UIPanel Player_panel;
    public ShopItemPanelCenter shoptask;
    public ShopCategory category;


    //左下角说明
    public UILabel left_down_label;
    /// <summary>
    /// Cache of built skill description texts, created lazily in GetSkillDescribe and keyed by
    /// skill ID and level packed into one int.
    /// </summary>
    private Dictionary<int, StringBuilder> skillDescribe;

    //背景色
    public UISprite leftUp;

    //快速升级
    public UIButton FastLevelUp;

    //上方按钮
    public UIButton ButtonWeapon;
    public UIButton ButtonSkill;
    public UIButton ButtonPackage;
    public UIButton ButtonInnate;

    public UISprite check_gun_bg;
    public UISprite check_bag_bg;
    public UISprite check_power_bg;

    //I得到钱
    public UILabel DFI_NUM;
    public UILabel Money_NUM;
    public UILabel lev_NUM;
    public UILabel lev_NUM_2;
    public UITexture exp_body;

    //返回按钮
    public UIButton goBack;
    //充值
    public UIButton buyMoney;
    public UIButton buyDFI;

    #region 背包面板
    public UIPanel bag_panel;
    //背包按钮
    public UISprite bag_1_pic;
    public UIButton bag_1_unload;

    //背包
    public UISprite bag_2_pic;
    public UIButton bag_2_unload;

    //背包
    public UISprite bag_3_pic;
    public UIButton bag_3_unload;
	#endregion


    #region 技能面板
    public UIPanel skill_panel;
    //技能
    public List<UISprite> skill_pic;
    #endregion

    //提示面板
    public UIPanel enoughPanel;
    public UIPanel levelEnoughPanel;

    /// <summary>
    /// Remembers whether the weapon tab (1) or the innate tab (2) was opened last, because
    /// fastLevelUp redraws that tab after levelling up. Only those two tabs set it, since only they
    /// show the FastLevelUp button.
    /// </summary>
    private int fast = 1; // 1.升级武器，2.升级天赋

    void Start()
    {
		Debug.Log ("~~~~~~~~shopNgui start, ID: " + " Name:" + gameObject.name);
        // Must run before any list entry is clicked: every ShopTaskItemCenter handler reads
        // GameData.shopNgui without a null check.
        GameData.shopNgui = this;

        // Falls back to a scene lookup by object name when the inspector field is empty. If no
        // object has that name, Find returns null and GetComponent throws.
        if (shoptask == null)
        {
            shoptask = GameObject.Find("ScollViewShop").GetComponent<ShopItemPanelCenter>();
        }

        refleshTop();
        // Adding 0 experience still runs ComputeExp, which turns any stored experience that has
        // passed the level threshold into level-ups before the bar is drawn.
        ShowEXPAndUpdateTu(0);

        Debug.Log("~~~~~~~~~~~~~GameData.categoryGlobal:" + GameData.categoryGlobal.ToString());
        // A category value outside these four cases opens no tab, so the screen keeps its scene
        // defaults.
        switch (GameData.categoryGlobal)
        {
            case ShopCategory.Weapon:
                clickWeapon();
                break;
            case ShopCategory.Skill:
                clickSkill();
                break;
            case ShopCategory.Package:
                clickBag();
                break;
            case ShopCategory.Innate:
                clickInnate();
                break;
        }

        GuideManager.Instance.OnEnterShop();
    }

    #region 上方按钮点击
    /// <summary>
    /// Opens the skill tab: hides the role preview, shows the equipped-skill strip and describes
    /// one skill.
    /// </summary>
    public void clickSkill()
    {
        PlayerContainer.gameObject.SetActive(false);
        Player_panel.gameObject.SetActive(false);
		CommonFunction.HideRenderTextureRole ();

        // Sprite names ending in _1 mark the active tab button and names ending in _0 mark the
        // inactive ones. Every tab handler sets all four buttons.
        CommonFunction.ChangeButtonStatus(ButtonSkill, "btn_skills_1");
        CommonFunction.ChangeButtonStatus(ButtonPackage, "btn_The props_0");
        CommonFunction.ChangeButtonStatus(ButtonInnate, "btn_talent_0");
        CommonFunction.ChangeButtonStatus(ButtonWeapon, "btn_The remote_0");

        check_power_bg.spriteName = "selectCard_newUp";
        check_bag_bg.spriteName = "selectCard_new";
        check_gun_bg.spriteName = "selectCard_new";

        leftUp.spriteName = "bg_shop_panel_4";

        GameObjectUtil.show(skill_panel.gameObject);
        GameObjectUtil.hide(bag_panel.gameObject);
        // Quick level-up is offered only on the weapon and innate tabs.
        FastLevelUp.gameObject.SetActive(false);

        refleshSkill();
        category = ShopCategory.Skill;
        shoptask.drawChoose(category);

        // Uses the list panel's current selection once that panel has registered itself. Before
        // that, it picks a fixed skill ID per selected character 1 to 4, and any other character
        // ID leaves 0 for the lookup.
        int skillId = 0;
        if (GameData.shopItemPanelCenter != null)
        {
            skillId = GameData.shopItemPanelCenter.selectedSkillID;
        }
        else
        {
            if (PlayerStoreData.Instance.selectedCharID == 1)
            {
                skillId = 5001;
            }
            else if (PlayerStoreData.Instance.selectedCharID == 2)
            {
                skillId = 5006;
            }
            else if (PlayerStoreData.Instance.selectedCharID == 3)
            {
                skillId = 5016;
            }
            else if (PlayerStoreData.Instance.selectedCharID == 4)
            {
                skillId = 5011;
            }
        }

        SkillData data = StaticGameData.GetSkillData(skillId);
        ItemDescribe(null, data, null, null, null, null);
    }

    /// <summary>
    /// Opens the item package tab, redraws the three equipped slots and describes the selected
    /// item, or item 2002 when no list panel has registered yet.
    /// </summary>
    public void clickBag()
    {
        PlayerContainer.gameObject.SetActive(false);
        Player_panel.gameObject.SetActive(false);
		CommonFunction.HideRenderTextureRole ();

        CommonFunction.ChangeButtonStatus(ButtonSkill, "btn_skills_0");
        CommonFunction.ChangeButtonStatus(ButtonPackage, "btn_The props_1");
        CommonFunction.ChangeButtonStatus(ButtonInnate, "btn_talent_0");
        CommonFunction.ChangeButtonStatus(ButtonWeapon, "btn_The remote_0");

        check_power_bg.spriteName = "selectCard_new";
        check_bag_bg.spriteName = "selectCard_newUp";
        check_gun_bg.spriteName = "selectCard_new";

        leftUp.spriteName = "bg_shop_panel_4";

        GameObjectUtil.hide(skill_panel.gameObject);
        GameObjectUtil.show(bag_panel.gameObject);
        FastLevelUp.gameObject.SetActive(false);

        refleshItemPackage();
        category = ShopCategory.Package;
        shoptask.drawChoose(category);
        // Clears a level-requirement prompt that may still be open from another tab.
        hideLevelEnoughPanel();

        int itemId = 2002;
        if (GameData.shopItemPanelCenter != null)
        {
            itemId = GameData.shopItemPanelCenter.selectedItemID;
        }

        ItemData data = StaticGameData.GetItem(itemId);
        ItemDescribe(data, null, null, null, null, null);
    }

    /// <summary>
    /// Opens the innate tab with the role preview showing the selected character holding its
    /// current gun. The description uses the innate's data at the player's current level for it.
    /// </summary>
    public void clickInnate()
    {
        fast = 2;
        PlayerContainer.gameObject.SetActive(false);
        Player_panel.gameObject.SetActive(true);
		CommonFunction.ShowRenderTextureRole (PlayerStoreData.Instance.selectedCharID, PlayerStoreData.Instance.SelectedChar.outfit.currentGunID , true, 0);
        CommonFunction.ChangeButtonStatus(ButtonSkill, "btn_skills_0");
        CommonFunction.ChangeButtonStatus(ButtonPackage, "btn_The props_0");
        CommonFunction.ChangeButtonStatus(ButtonInnate, "btn_talent_1");
        CommonFunction.ChangeButtonStatus(ButtonWeapon, "btn_The remote_0");

        // The innate tab uses the same highlighted card background as the skill tab.
        check_power_bg.spriteName = "selectCard_newUp";
        check_bag_bg.spriteName = "selectCard_new";
        check_gun_bg.spriteName = "selectCard_new";

        leftUp.spriteName = "bg_shop_panel";

        GameObjectUtil.hide(skill_panel.gameObject);
        GameObjectUtil.hide(bag_panel.gameObject);
        FastLevelUp.gameObject.SetActive(true);
        category = ShopCategory.Innate;
        shoptask.drawChoose(category);

        // 6001 is the default selection only while GameData.shopItemPanelCenter is null.
        int innateId = 6001;
        if (GameData.shopItemPanelCenter != null)
        {
            innateId = GameData.shopItemPanelCenter.selectedInnateID;
        }
        PlayerStoreData psdata = PlayerStoreData.Instance;
        List<int> list = StaticGameData.InnateList;
        InnateData data = StaticGameData.GetInnate(innateId, psdata.GetInnateLvl(innateId));
        ItemDescribe(null, null, data, null, null, null);
    }

    /// <summary>
    /// Opens the weapon tab and describes the currently equipped gun. The role preview is updated
    /// inside ItemDescribe's weapon branch.
    /// </summary>
    public void clickWeapon()
    {
        fast = 1;
        PlayerContainer.gameObject.SetActive(false);
        Player_panel.gameObject.SetActive(true);
        CommonFunction.ChangeButtonStatus(ButtonSkill, "btn_skills_0");
        CommonFunction.ChangeButtonStatus(ButtonPackage, "btn_The props_0");
        CommonFunction.ChangeButtonStatus(ButtonInnate, "btn_talent_0");
        CommonFunction.ChangeButtonStatus(ButtonWeapon, "btn_The remote_1");

        check_power_bg.spriteName = "selectCard_new";
        check_bag_bg.spriteName = "selectCard_new";
        check_gun_bg.spriteName = "selectCard_newUp";

        leftUp.spriteName = "bg_shop_panel";

        GameObjectUtil.hide(skill_panel.gameObject);
        GameObjectUtil.hide(bag_panel.gameObject);
        FastLevelUp.gameObject.SetActive(true);

        WeaponData data = StaticGameData.GetWeaponData(PlayerStoreData.Instance.SelectedChar.outfit.currentGunID);
        ItemDescribe(null, null, null, data, null, null);
        category = ShopCategory.Weapon;
        shoptask.drawChoose(category);
    }

    #endregion


    /// <summary>
    /// Fills left_down_label for exactly one kind of entry, checking item, skill, weapon and innate
    /// in that order and using the first non-null one. Text uses NGUI [rrggbb] colour tags. When a
    /// list entry is passed, the same data is also forwarded to the list panel so the entry
    /// refreshes its own display.
    /// </summary>
    public void ItemDescribe(ItemData data, SkillData sdata, InnateData idata, WeaponData wdata, GameObject btn, ShopTaskItemCenter shoptask)
    {
        if (data != null)
        {
            left_down_label.text = data.ItemDescribe;

        }
        else if (sdata != null)
        {
            CharacterSkillData cssdata = PlayerStoreData.Instance.SelectedChar.GetSkill(sdata.SkillID);
            // A skill the character does not own is described at level 1.
            int level = cssdata != null ? cssdata.skillLevel : 1;
            // Below the maximum level the text shows the current level and the next one. At or
            // above it, only the current level is shown.
            if (level < sdata.MaxSkillLv)
            {
                left_down_label.text = "[00ff00]" + sdata.SkillName + " " + level + "\n" +
                                        "[ffffff]" + GetSkillDescribe(sdata, level) + "\n" +
                                        "[00ff00]" + sdata.SkillName + " " + (level + 1) + " \n" +
                                        "[ffffff]" + GetSkillDescribe(sdata, level + 1);

            }
            else
            {
                left_down_label.text = "[00ff00]" + sdata.SkillName + " " + level + "\n" +
                                        "[ffffff]" + GetSkillDescribe(sdata, level);
            }
        }
        else if (wdata != null)
        {
            // An unowned gun is described at grade 0. The comparison baseline is the power of the
            // equipped gun at its owned grade.
            int computegrade = 0;
            CharacterArmData armData = PlayerStoreData.Instance.GetGun(wdata.id);
            int curwpower = StaticGameData.GetWeaponData(PlayerStoreData.Instance.SelectedChar.outfit.currentGunID).power[PlayerStoreData.Instance.GetGun(PlayerStoreData.Instance.SelectedChar.outfit.currentGunID).grade];
            if (armData != null)
            {
                computegrade = armData.grade;
            }
            // The power figure turns red when the equipped gun is stronger and green otherwise.
            // For example, equipped power 120 against this gun's 100 gives [ff0000]100.
            left_down_label.text = "[ffee05]" + wdata.WeaponName + "\n"
                                + wdata.WeaponDescribe
                                + "\n[ffffff]射　速：" + wdata.WeaponFiringRate
                                + "\n特　性：" + wdata.WeaponCharacteristic
                                + "\n杀伤力： " + (curwpower > wdata.power[computegrade] ? "[ff0000]" : "[00ff00]") + wdata.power[computegrade];
            StringBuilder sb = new StringBuilder();

            // The next-grade line appears only for an owned gun whose power array still has an
            // entry past the current grade.
            if ((armData != null) && (computegrade + 1 < wdata.power.Length))
            {
                left_down_label.text += "\n[ffffff]下一级： " + (curwpower > wdata.power[computegrade + 1] ? "[ff0000]" : "[00ff00]") + wdata.power[computegrade + 1];
            }
			// The preview character is redrawn holding the described gun, so browsing weapons
			// changes the model shown.
			CommonFunction.ShowRenderTextureRole (PlayerStoreData.Instance.selectedCharID, wdata.id, true, 0);
        }
        else if (idata != null)
        {
            left_down_label.text = idata.InnateDes;

            PlayerStoreData psdata = PlayerStoreData.Instance;
            // nowLevel1 means the innate is not learned yet (level 0). Level6 means the next level
            // equals the current one, which is the case when no further level is reported.
            bool nowLevel1 = psdata.GetInnateLvl(idata.InnateID) == 0;
            bool Level6 = psdata.GetInnateLvl(idata.InnateID) == psdata.GetNextInnateLvl(idata.InnateID);
            InnateData ndata = StaticGameData.GetInnate(idata.InnateID, psdata.GetNextInnateLvl(idata.InnateID));
            // In both of those cases a single block with the next-level data's description is
            // shown. Otherwise the current description is followed by a next-level block. The name
            // always comes from the next-level data.
            left_down_label.text = "[00ff00]" + ndata.InnateName + " " + (nowLevel1 ? 1 : idata.InnateLV) + "\n" +
                                    "[ffffff]" + (nowLevel1 || Level6 ? ndata.InnateDes : idata.InnateDes) + "\n" +
                                    (nowLevel1 || Level6 ? string.Empty : "[00ff00]下一级\n") + "[ffffff]" + (nowLevel1 || Level6 ? string.Empty : ndata.InnateDes);
        }

        // Only calls from a list entry pass shoptask. The tab handlers pass null and skip this
        // step.
        if (shoptask != null)
        {
            GameData.shopItemPanelCenter.RefreshDescribe(data, sdata, idata, wdata, shoptask);
        }
    }

    /// <summary>
    /// Builds the cooldown and effect text for a skill at a given level once, then serves it from
    /// the cache.
    /// </summary>
    private string GetSkillDescribe(SkillData skillData, int level)
    {
        if (skillDescribe == null)
        {
            skillDescribe = new Dictionary<int, StringBuilder>();
        }

        // The key is SkillID * 10 + level. For example, skill 5001 at level 3 gives 50013.
        if (!skillDescribe.ContainsKey(skillData.SkillID * 10 + level))
        {
            if (skillDescribe == null)
            {
                skillDescribe = new Dictionary<int, StringBuilder>();
            }

            if (skillDescribe.ContainsKey(skillData.SkillID * 10 + level))
            {
                skillDescribe.Remove(skillData.SkillID * 10 + level);
            }

            StringBuilder sb = new StringBuilder();
            // Skills with SkillType 0 get no cooldown line.
            if (skillData.SkillType != 0)
            {
                sb.Append("冷却时间 : " + skillData.GetCdTime(level) + "s");
            }
            // The effect text is taken from the static skill table entry, not from the passed
            // object.
            sb.Append("\n" + StaticGameData.GetSkillData(skillData.SkillID).GetDescribe(level));
            skillDescribe.Add(skillData.SkillID * 10 + level, sb);
        }
        return skillDescribe[skillData.SkillID * 10 + level].ToString();
    }

    /// <summary>
    /// Redraws the three equipped item slots from itemPackage[0..2], hiding the icon and unload
    /// button of an empty slot.
    /// </summary>
    private void refleshItemPackage()
    {
        // Both 0 and -1 count as an empty slot.
        if (PlayerStoreData.Instance.itemPackage[0] == 0 || PlayerStoreData.Instance.itemPackage[0] == -1)
        {
            bag_1_pic.gameObject.SetActive(false);
            bag_1_unload.gameObject.SetActive(false);
        }
        else
        {
            bag_1_pic.gameObject.SetActive(true);
            // The icon sprite name is built from the item ID. For example, item 2002 gives
            // bg_2002_100.
            bag_1_pic.spriteName = "bg_" + PlayerStoreData.Instance.itemPackage[0] + "_100";
            bag_1_unload.gameObject.SetActive(true);
        }
        if (PlayerStoreData.Instance.itemPackage[1] == 0 || PlayerStoreData.Instance.itemPackage[1] == -1)
        {
            bag_2_pic.gameObject.SetActive(false);
            bag_2_unload.gameObject.SetActive(false);
        }
        else
        {
            bag_2_pic.gameObject.SetActive(true);
            bag_2_pic.spriteName = "bg_" + PlayerStoreData.Instance.itemPackage[1] + "_100";
            bag_2_unload.gameObject.SetActive(true);
        }
        if (PlayerStoreData.Instance.itemPackage[2] == 0 || PlayerStoreData.Instance.itemPackage[2] == -1)
        {
            bag_3_pic.gameObject.SetActive(false);
            bag_3_unload.gameObject.SetActive(false);
        }
        else
        {
            bag_3_pic.gameObject.SetActive(true);
            bag_3_pic.spriteName = "bg_" + PlayerStoreData.Instance.itemPackage[2] + "_100";
            bag_3_unload.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Attempts the purchase through the list panel and refreshes the currency labels when it
    /// succeeds.
    /// </summary>
    public void BuyItem(ItemData itemdata, GameObject btn, ShopTaskItemCenter shoptask)
    {

        bool bo = GameData.shopItemPanelCenter.BuyItem(itemdata, btn, shoptask);
        if (!bo)
        {
            // On failure the currency-purchase flow opens with a flag chosen by BuyType. A BuyType
            // other than 0 or 1 shows nothing.
            if (itemdata.BuyType == 0)
            {
                CommonFunction.buyMoney(false);
            }
            else if (itemdata.BuyType == 1)
            {
                CommonFunction.buyMoney(true);
            }
        }
        else
        {
            refleshTop();
        }
    }

    /// <summary>
    /// Equip and unload both redraw the slot strip afterwards, because either one changes
    /// itemPackage.
    /// </summary>
    public void EquipItem(ItemData itemdata, GameObject btn, ShopTaskItemCenter shoptask)
    {

        GameData.shopItemPanelCenter.EquipItem(itemdata, btn, shoptask);
        refleshItemPackage();
    }

    public void UnloadItem(ItemData itemdata, GameObject btn, ShopTaskItemCenter shoptask)
    {
        GameData.shopItemPanelCenter.UnloadItem(itemdata, btn, shoptask);
        refleshItemPackage();
    }

    /// <summary>
    /// Handler for the first slot's unload button. It looks up the item in slot 0 and unloads it
    /// with no list entry, so ItemDescribe's forwarding step does not apply.
    /// </summary>
    public void UnloadItemOne()
    {
        ItemData itemdata = StaticGameData.GetItem(PlayerStoreData.Instance.itemPackage[0]);
        GameData.shopItemPanelCenter.UnloadItem(itemdata, null, null);
        refleshItemPackage();
    }

    public void UnloadItemTwo()
    {
        ItemData itemdata = StaticGameData.GetItem(PlayerStoreData.Instance.itemPackage[1]);
        GameData.shopItemPanelCenter.UnloadItem(itemdata, null, null);
        refleshItemPackage();
    }

    public void UnloadItemThree()
    {
        ItemData itemdata = StaticGameData.GetItem(PlayerStoreData.Instance.itemPackage[2]);
        GameData.shopItemPanelCenter.UnloadItem(itemdata, null, null);
        refleshItemPackage();
    }

    /// <summary>
    /// Redraws five equipped-skill icons from currentSkill[0..4], where -1 means empty. Both
    /// skill_pic and currentSkill need at least five entries.
    /// </summary>
    private void refleshSkill()
    {
        for (int i = 0; i < 5; i++)
        {
            skill_pic[i].gameObject.SetActive(false);
            if (PlayerStoreData.Instance.SelectedChar.outfit.currentSkill[i] != -1)
            {
                skill_pic[i].gameObject.SetActive(true);
                skill_pic[i].spriteName = "bg_" + PlayerStoreData.Instance.SelectedChar.outfit.currentSkill[i] + "_100";
            }
        }
    }

    /// <summary>
    /// The skill strip and currency are redrawn whatever the upgrade result.
    /// </summary>
    public void UpgradeSkill(SkillData skillData, GameObject btn, ShopTaskItemCenter shoptask)
    {
        bool bo = GameData.shopItemPanelCenter.UpgradeSkill(skillData, btn, shoptask);
        if (!bo)
        {

        }
        refleshSkill();
        refleshTop();
    }

    public void UpgradeSkillIgnore(SkillData skillData, GameObject btn, ShopTaskItemCenter shoptask)
    {
        bool bo = GameData.shopItemPanelCenter.UpgradeSkillIgnore(skillData, btn, shoptask);
        if (!bo)
        {

        }
        refleshSkill();
        refleshTop();
    }

    /// <summary>
    /// Innate upgrade. On failure the purchase flow flag follows PayType 0 or 1 as in BuyItem.
    /// IgnoreLv below differs only in which list-panel method it calls.
    /// </summary>
    public void Upgrade(InnateData innateData, GameObject btn, ShopTaskItemCenter shoptask)
    {
        bool bo = GameData.shopItemPanelCenter.Upgrade(innateData, btn, shoptask);
        if (!bo)
        {
            if (innateData.PayType == 0)
            {
                CommonFunction.buyMoney(false);
            }
            else if (innateData.PayType == 1)
            {
                CommonFunction.buyMoney(true);
            }
        }
        else
        {
            refleshTop();
        }
    }

    public void UpgradeIgnoreLv(InnateData innateData, GameObject btn, ShopTaskItemCenter shoptask)
    {
        bool bo = GameData.shopItemPanelCenter.UpgradeIgnoreLv(innateData, btn, shoptask);
        if (!bo)
        {
            if (innateData.PayType == 0)
            {
                CommonFunction.buyMoney(false);
            }
            else if (innateData.PayType == 1)
            {
                CommonFunction.buyMoney(true);
            }
        }
        else
        {
            refleshTop();
        }
    }

    /// <summary>
    /// CanUseGun is checked for the selected gun first. If it fails, the Shop scene's GunNoCanUse
    /// text is shown and no purchase is attempted.
    /// </summary>
    public void BuyGun(WeaponData weaponData, GameObject btn, ShopTaskItemCenter shoptask)
    {
        if (!PlayerStoreData.Instance.CanUseGun(weaponData.id, 0))
        {
            CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("Shop").GetScript("GunNoCanUse"), true, false, true);
        }
        else
        {
            bool bo = GameData.shopItemPanelCenter.BuyGun(weaponData, btn, shoptask);
            if (!bo)
            {
                if (weaponData.payType == 0)
                {
                    CommonFunction.buyMoney(false);
                }
                else if (weaponData.payType == 1)
                {
                    CommonFunction.buyMoney(true);
                }
            }
            else
            {
                refleshTop();
            }
        }
    }

    public void buyGunIgnoreLevel(WeaponData weaponData, GameObject btn, ShopTaskItemCenter shoptask)
    {
        if (!PlayerStoreData.Instance.CanUseGun(weaponData.id, 0))
        {
            CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("Shop").GetScript("GunNoCanUse"), true, false, true);
        }
        else
        {

            // On failure this path always opens the purchase flow with the true flag, whatever the
            // gun's payType.
            bool bo = GameData.shopItemPanelCenter.buyGunIgnoreLevel(weaponData, btn, shoptask);
            if (!bo)
            {
                CommonFunction.buyMoney(true);
            }
            else
            {
                refleshTop();
            }
        }
    }

    /// <summary>
    /// A successful upgrade shows the Shop scene's GunLevelUp message. A failure always opens the
    /// purchase flow with the false flag.
    /// </summary>
    public void UpdateGun(WeaponData weaponData, GameObject btn, ShopTaskItemCenter shoptask)
    {
        bool bo = GameData.shopItemPanelCenter.UpdateGun(weaponData, btn, shoptask);
        if (!bo)
        {
            CommonFunction.buyMoney(false);
        }
        else
        {
            CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("Shop").GetScript("GunLevelUp"), true, false, true);
            refleshTop();
        }
    }

    /// <summary>
    /// The currency labels are refreshed whatever happens in the list panel.
    /// </summary>
    public void ChangeGun(WeaponData weaponData, GameObject btn, ShopTaskItemCenter shoptask)
    {
        GameData.shopItemPanelCenter.ChangeGun(weaponData, btn, shoptask);
        refleshTop();
    }

    /// <summary>
    /// The N0 format adds group separators in the current culture. For example, 12345 shows as
    /// 12,345 under an English culture.
    /// </summary>
    private void refleshTop()
    {
        Money_NUM.text = PlayerStoreData.Instance.Gold.ToString("N0");
        DFI_NUM.text = PlayerStoreData.Instance.Diamond.ToString("N0");
    }

    /// <summary>
    /// Also sets the level and resets the percentage to 0%. A later ShowExpOnUI call replaces both
    /// values.
    /// </summary>
    public void refleshShopTop()
    {
        Money_NUM.text = PlayerStoreData.Instance.Gold.ToString("N0");
        DFI_NUM.text = PlayerStoreData.Instance.Diamond.ToString("N0");
        lev_NUM.text = PlayerStoreData.Instance.Level.ToString("N0");
        lev_NUM_2.text = "0%";
    }

    /// <summary>
    /// Adds exp to the stored experience, applies any level-ups, then redraws the bar and labels.
    /// </summary>
    public void ShowEXPAndUpdateTu(int exp)
    {
        float expwidth = 0;
        float offsetNum = ComputeExp(exp,out expwidth);
        ShowExpOnUI(offsetNum, expwidth);
    }

    /// <summary>
    /// offsetNum becomes the bar's x scale, and expwidth (0 to 1) becomes the percentage label.
    /// </summary>
    public void ShowExpOnUI(float offsetNum, float expwidth)
    {
        exp_body.transform.localScale = new Vector3(offsetNum, 1, 1);
        // A non-positive scale is raised to a 0.05 sliver so the bar object never collapses to
        // zero.
        if (exp_body.transform.localScale.x <= 0)
        {
            exp_body.transform.localScale = new Vector3(0.05f, 1, 1);
        }
        if (PlayerStoreData.Instance.Level >= CsConst.MaxLevel)
        {
            lev_NUM_2.text = "Max";
        }
        else
        {
            // Percent is floored. For example, 0.157 shows as 15%.
            lev_NUM_2.text = Mathf.FloorToInt(expwidth * 100).ToString("0") + "%";
        }
        lev_NUM.text = PlayerStoreData.Instance.Level.ToString();
    }

    /// <summary>
    /// Adds exp to the stored experience and consumes whole level thresholds, writing the new Level
    /// and Exp back to PlayerStoreData. It returns the bar scale 85 * fraction + 0.05 and outputs
    /// the fraction. At the maximum level it returns 85 with fraction 0 and leaves Exp unchanged.
    /// </summary>
    public float ComputeExp(int exp,out float expwid)
    {
        int totalEXP = PlayerStoreData.Instance.Exp + exp;
        int level = PlayerStoreData.Instance.Level;
        float expwidth = 0;

        if (PlayerStoreData.Instance.Level != CsConst.MaxLevel)
        {
            if ((totalEXP >= StaticGameData.GetLevelExp(level)) && (PlayerStoreData.Instance.Level < CsConst.MaxLevel))
            {
                // Threshold lookups use the level read at entry plus i, and the loop stops after
                // at most 30 levels. For example, with Exp 80, exp 50, level 3, thresholds 100 and
                // 200: 130-100=30, so Level becomes 4; then 30-200=-170 gives Exp 30, fraction
                // 0.15 and a return of 12.8.
                for (int i = 0; i < 30; i++)
                {
                    totalEXP -= StaticGameData.GetLevelExp(level + i);
                    if (totalEXP < 0)
                    {
                        // Adding the threshold back undoes the subtraction that went negative,
                        // leaving the leftover experience within the new level.
                        PlayerStoreData.Instance.Exp = StaticGameData.GetLevelExp(level + i) + totalEXP;
                        totalEXP += StaticGameData.GetLevelExp(level + i);
                        expwidth = (totalEXP * 1.0f) / StaticGameData.GetLevelExp(level + i);
                        expwid = expwidth;
                        return 85f * expwidth + 0.05f;
                    }
                    PlayerStoreData.Instance.Level++;
                    // Level is clamped so it never passes MaxLevel while the loop keeps consuming
                    // thresholds.
                    if (PlayerStoreData.Instance.Level >= CsConst.MaxLevel)
                    {
                        PlayerStoreData.Instance.Level = CsConst.MaxLevel;
                    }
                }
            }
            else
            {
                // Below the first threshold nothing levels up, and the sum is stored as the new
                // Exp.
                expwidth = (totalEXP * 1.0f) / StaticGameData.GetLevelExp(level);
                expwid = expwidth;
                PlayerStoreData.Instance.Exp = totalEXP;
                return 85f * expwidth + 0.05f;
            }
        }
        expwid = expwidth;
        // Reached at the maximum level, or if 30 thresholds are consumed without a remainder. The
        // fraction stays 0.
        return 85f;
    }

    public void HideEnoughPanel()
    {
        enoughPanel.gameObject.SetActive(false);
    }

    public void showLevelEnoughPanel(GameObject btn)
    {
        levelEnoughPanel.gameObject.SetActive(true);
    }

    public void hideLevelEnoughPanel()
    {
        levelEnoughPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// When fastLevelNeedDiamond passes, it tries the quick level-up, reporting either the
    /// maximum-level message or success. It then redraws the bar, the last tab and the currency
    /// labels.
    /// </summary>
    public void fastLevelUp()
    {
        if (PlayerStoreData.Instance.fastLevelNeedDiamond())
        {
            if (!PlayerStoreData.Instance.fastLevel())
            {
                CommonFunction.pushMessage("人物已到最大等级啦!", true, false, true);
            }
            else
            {
                CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("Shop").GetScript("FastLevelUp"), true);
            }

            ShowEXPAndUpdateTu(0);

            // Redrawing the tab refreshes the level-dependent buttons and the description.
            if (fast == 1)
            {
                clickWeapon();
            }
            else
            {
                clickInnate();
            }

            refleshTop();
        }
        else
        {
            // Otherwise it records UpLevelQuick as the purchase reason before opening the purchase
            // flow, so the flow knows what it was opened for.
            enoughPanel.gameObject.SetActive(false);
            GameData.buyTypeGlobal = BuyType.UpLevelQuick;
            CommonFunction.buyMoney(true);
        }
    }

    /// <summary>
    /// Resets the remembered tab so the next shop visit opens on weapons, then returns to the scene
    /// stored in lastLevelName.
    /// </summary>
    public void exitShop()
    {
        GameData.categoryGlobal = ShopCategory.Weapon;
        CommonFunction.HideRenderTextureRole();
        // Keeps the GlobalData object alive across the scene load.
        DontDestroyOnLoad(GameObject.Find("GlobalData"));
        SceneTools.LoadLevelAsync(GlobalPlayerInfo.instance.lastLevelName);
    }
}
