/*
 * Guides the player into the gun shop, to a shotgun entry and back to the home screen over four
 * phases. Phase 0 shows an alert whose confirmation calls OnOperationComplete. Phases 1 to 3 point
 * arrows at the shop button, the shotgun entry and the home button. GuideManager advances it once
 * each on OnEnterShop, OnBuyGun and OnExitShop, and the call that makes phase 4 completes it.
 */
using UnityEngine;
using VelteLix;

public class EnterShopGuide : GuideProcessBase
{
    #region protected method

    public EnterShopGuide(GuideManager manager)
        : base(manager, GuideIdentifier.EnterShopOperation, 4)
    {
    }


    public override void OnGuideComplete()
    {
        base.OnGuideComplete();
    }

    #region protected method
    /// <summary>
    /// Raises the begin phase event.
    /// </summary>
    /// <param name="phase">Phase.</param>
    protected override void OnBeginPhase(int phase)
    {
        GameData.isGuid = true;
        Debug.Log("EnterShopGuide Begin : " + phase);
        // Stays null in phase 0, which uses an alert instead of GuideModule.ShowGuide.
        GuideParameter guidePara = null;
        if (phase == 0)
        {
            GuideModule.instance.showGuidAlert(OnOperationComplete, StaticGameScripts.GetSceneScript("Guide").GetScript("GuideTip1"));
        }
        if (phase == 1)
        {
            GlobalPlayerInfo gpInfo = GlobalPlayerInfo.instance;
            guidePara = setGuidParameter("btnShop", StaticGameScripts.GetSceneScript("Guide").GetScript("GuideFingerTip1"), "UI_yingdaojiantou01", "UI_yingdaojiantou", Vector3.one);
            GuideModule.instance.ShowGuide(guidePara);

            // The shop opens on the Weapon category with item 81 preselected. GuideManager only
            // registers this guide for a player who does not own gun 81.
            gpInfo.shopSceneInfo.defaultItemID = 81;
            gpInfo.shopSceneInfo.defaultCategory = ShopCategory.Weapon;
        }
        else if (phase == 2)
        {
            guidePara = setGuidParameter("bg_shotgun_1", StaticGameScripts.GetSceneScript("Guide").GetScript("GuideFingerTip1-1"), "UI_yingdaojiantou01", "UI_yingdaojiantou", Vector3.one);
            GuideModule.instance.ShowGuide(guidePara);
        }
        else if (phase == 3)
        {
            guidePara = setGuidParameter("btnGoHome", StaticGameScripts.GetSceneScript("Guide").GetScript("GuideFingerTip1-2"), "UI_yingdaojiantou01", "UI_yingdaojiantou", Vector3.one);
            GuideModule.instance.ShowGuide(guidePara);
        }
    }

    private void ShowEnterShopTip()
    {
        GUI.Label(CsGUI.CRect(245f, 250f, 525f, 175f, UIRelative.AllRelative), StaticGameScripts.GetSceneScript("Guide").GetScript("GuideTip1"), Camera.mainCamera.GetComponent<GuideUI>().infoStyle);
    }
    #endregion
    #endregion
}
