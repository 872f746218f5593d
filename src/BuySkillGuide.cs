/*
 * Walks the player through buying a skill in five phases, 0 to 4. Phase 0 shows a text board drawn
 * by ShowBuySkillTip, and GuideUI is handed OnOperationComplete to call back. Phases 1 to 4 point
 * a finger at fixed screen rectangles, with tip texts taken from the Guide script table. Each
 * outside OnOperationComplete moves the guide on one phase; the fifth call reaches totalPhase 5
 * and completes it.
 */
using UnityEngine;
using VelteLix;
public class BuySkillGuide : GuideProcessBase
{
    #region protected method

    public BuySkillGuide(GuideManager manager)
        : base(manager, GuideIdentifier.BuySkillOperation, 5)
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
        Debug.Log("BuySkillGuide Begin : " + phase);
        // Unlike the battle guides, this logs a tracking point for every phase; phase 3, for
        // example, ends the label in 3.
        CommonFunction.gamePointHandle(GamePointState.NEW_PLAYER_GUIDE, "购买技能引导步骤" + phase);
        if(phase == 0)
        {
             GuideUI.Instance.ShowGuideInfoBroad(ShowBuySkillTip, OnOperationComplete, 0f);
        }
        if(phase == 1)
        {
            GuideUI.Instance.ShowFingerGuide(new Rect(900f, 10f, 500f, 86f), FingerShowType.PointRight, StaticGameScripts.GetSceneScript("Guide").GetScript("GuideFingerTip2"), true);
        }
        else if(phase == 2)
        {
            GuideUI.Instance.ShowFingerGuide(new Rect(605f, 90f, 130f, 70f), FingerShowType.PointRight, StaticGameScripts.GetSceneScript("Guide").GetScript("GuideFingerTip2-1"), true,true);
        }
        else if(phase == 3)
        {
            // This overload takes a second rectangle besides the finger target.
            GuideUI.Instance.ShowFingerGuide(new Rect(450f, 375f, 120f, 55f), new Rect(384f, 190f, 260f, 250f), FingerShowType.PointRight, StaticGameScripts.GetSceneScript("Guide").GetScript("GuideFingerTip2-2"), true);
        }
        else if(phase == 4)
        {
            GuideUI.Instance.ShowFingerGuide(new Rect(5f, 5f, 97f, 97f), FingerShowType.PointLeft, StaticGameScripts.GetSceneScript("Guide").GetScript("GuideFingerTip2-3"), true);
        }
    }

    private void ShowBuySkillTip()
    {
        // Drawn from GuideUI's GUI pass; like any GUI.Label it only works while Unity is running
        // OnGUI.
        GUI.Label(CsGUI.CRect(245f, 250f, 525f, 175f, UIRelative.AllRelative), StaticGameScripts.GetSceneScript("Guide").GetScript("GuideTip2"), Camera.mainCamera.GetComponent<GuideUI>().infoStyle);
    }
    #endregion
    #endregion
}
