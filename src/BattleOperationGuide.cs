/*
 * Runs the one-phase movement tutorial and hands over to the firing tutorial when it ends. Phase 0
 * starts from the base constructor: it logs a tracking point and, 0.1 seconds later, shows the
 * movement finger animation through GuideModule. The scheduled task removes itself after one run.
 * One OnOperationComplete call from outside finishes the guide.
 */
using UnityEngine;
using VelteLix;
public class BattleOperationGuide : GuideProcessBase
{
    public BattleOperationGuide(GuideManager manager)
        : base(manager, GuideIdentifier.BattlePlayOperation, 1)
    {

    }

    public override void OnGuideComplete()
    {
        Debug.Log("OnGuideComplete");
        // The base call runs first, so this guide is removed and GameData.isGuid is cleared before
        // OnEnterBattleSceneFire registers the firing guide. That guide's phase 0 then sets the
        // flag again.
        base.OnGuideComplete();
        GuideManager.Instance.OnEnterBattleSceneFire();
    }

    #region protected method
    /// <summary>
    /// Raises the begin phase event.
    /// </summary>
    /// <param name="phase">Phase.</param>
    protected override void OnBeginPhase(int phase)
    {
        GameData.isGuid = true;
        Debug.Log("BattleOperationGuide Begin : " + phase);
        if (phase == 0)
        {
            // The label gets the phase number appended; since only phase 0 reaches here, it always
            // ends in 0.
            CommonFunction.gamePointHandle(GamePointState.NEW_PLAYER_GUIDE, "摇杆控制引导步骤" + phase);
            BatchManager.instance.addTask(null, guideStartMethod, 0.1f);
           
        }
    }

    private void guideStartMethod(Events evt)
    {
        GuideParameter guidePara = new GuideParameter();
        guidePara.guideName = "Move";
        guidePara.descLabel = StaticGameScripts.GetSceneScript("Guide").GetScript("GuideFingerTip0");
        guidePara.guideCompent = "UI_shou";
        guidePara.animatorName = "UI_shou";
        guidePara.scale = new Vector3(300, 300, 1);
        GuideModule.instance.ShowGuide(guidePara);
        BatchManager.instance.removeTask(guideStartMethod);
    }
    private void delayComplete(Events evt)
    {
        Debug.Log("BattleOperationGuide delayComplete");
        this.OnGuideComplete();
    }


    private void ShowMoveTip()
    {
        GUI.Label(CsGUI.CRect(245f, 250f, 525f, 175f, UIRelative.AllRelative), StaticGameScripts.GetSceneScript("Guide").GetScript("GuideTip0"), Camera.mainCamera.GetComponent<GuideUI>().infoStyle);
    }

    private void ShowShootTip()
    {
        GUI.Label(CsGUI.CRect(245f, 250f, 525f, 175f, UIRelative.AllRelative), StaticGameScripts.GetSceneScript("Guide").GetScript("GuideTip0-1"), Camera.mainCamera.GetComponent<GuideUI>().infoStyle);
    }
    #endregion
}
