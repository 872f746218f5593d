/*
 * Teaches buying and using an item in battle over four phases. Phase 0 pauses the battle and shows
 * an alert whose confirmation advances the guide. Phase 1 points at the battle shop button and
 * prepares the item slots; phase 2 points at the entry for item 2001; phase 3 hides the shop and
 * points at the item button. GuideManager advances it from OnEnterBattleShop, OnEquipItemInBattle
 * and OnUseItem(2001); the advance that makes phase 4 completes it, and OnUseItem also unpauses
 * the battle.
 */
using UnityEngine;
using VelteLix;

public class UseBattleShopGuide : GuideProcessBase
{
    #region protected method

    public UseBattleShopGuide(GuideManager manager)
        : base(manager, GuideIdentifier.UseBattleShop, 4)
    {
    }

    #region protected method
    /// <summary>
    /// Raises the begin phase event.
    /// </summary>
    /// <param name="phase">Phase.</param>
    protected override void OnBeginPhase(int phase)
    {
        GameData.isGuid = true;
        GuideParameter guidePara = null;
        Debug.Log("UseBattleShopGuide Begin : " + phase);
        // Logged for every phase, with the phase number appended to the label.
        CommonFunction.gamePointHandle(GamePointState.NEW_PLAYER_GUIDE, "使用燃烧瓶引导步骤" + phase);
        if (phase == 0)
        {
            GameObject.Find("BattleSceneManager").GetComponent<BattleSceneManager>().PauseGame(true, 0f);
            GuideModule.instance.showGuidAlert(OnOperationComplete, StaticGameScripts.GetSceneScript("Guide").GetScript("GuideTip5"));
        }
        if (phase == 1)
        {
            guidePara = setGuidParameter("BattleShopBottom", StaticGameScripts.GetSceneScript("Guide").GetScript("GuideFingerTip5"), "UI_yingdaojiantou01", "UI_yingdaojiantou", Vector3.one);
            GuideModule.instance.ShowGuide(guidePara);

            // The player is given item 2001 here, then slots 0 and 1 of itemPackage are prepared;
            // -1 marks an empty slot.
            PlayerStoreData.Instance.BuyItem(2001, 2);// Item.Item_Molotov_cocktail
            int prevItemID = PlayerStoreData.Instance.itemPackage[0];
            // Whatever is in slot 0 is removed and its skill unloaded. For example, [2003, 2001]
            // becomes [-1, -1], while [-1, 2005] is left as it is.
            if(prevItemID != -1)
            {
                PlayerStoreData.Instance.itemPackage[0] = -1;
                CommonFunction.getMainPlayer(false).GetComponent<SpecialSkillGUI>().UnloadItemSkill(0, prevItemID);
            }

            prevItemID = PlayerStoreData.Instance.itemPackage[1];
            // Slot 1 is cleared only when it already holds item 2001.
            if(prevItemID == 2001)
            {
                PlayerStoreData.Instance.itemPackage[1] = -1;
                CommonFunction.getMainPlayer(false).GetComponent<SpecialSkillGUI>().UnloadItemSkill(1, prevItemID);
            }
        }
        else if (phase == 2)
        {
            guidePara = setGuidParameter("bg_2001", StaticGameScripts.GetSceneScript("Guide").GetScript("GuideFingerTip5-1"), "UI_yingdaojiantou01", "UI_yingdaojiantou", Vector3.one);
            GuideModule.instance.ShowGuide(guidePara);
        }
        else if (phase == 3)
        {
            VelteLix.BattleShopMonoModule.instance.hide();
            guidePara = setGuidParameter("ItemButton", StaticGameScripts.GetSceneScript("Guide").GetScript("GuideFingerTip5-2"), "UI_yingdaojiantou01", "UI_yingdaojiantou", Vector3.one);
            GuideModule.instance.ShowGuide(guidePara);
        }
    }

    private void ShowShopTip()
    {
        GUI.Label(CsGUI.CRect(245f, 250f, 525f, 175f, UIRelative.AllRelative), StaticGameScripts.GetSceneScript("Guide").GetScript("GuideTip5"), Camera.mainCamera.GetComponent<GuideUI>().infoStyle);
    }
    #endregion
    #endregion
}
