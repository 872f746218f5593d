/*
 * Runs a one-phase tutorial step that teaches firing in battle. The base constructor calls
 * OnBeginPhase(0). That call marks guiding as active, logs a tracking point and asks BatchManager
 * to run guideStartMethod 0.1 seconds later. guideStartMethod shows the finger animation for the
 * fire control and then removes its own task, so it runs once. Because totalPhase is 1, the first
 * OnOperationComplete call from outside completes the guide.
 */
using UnityEngine;
using VelteLix;
public class BattleOperationFireGuide : GuideProcessBase
{
    public BattleOperationFireGuide(GuideManager manager)
        : base(manager, GuideIdentifier.BattlePlayOperationFire, 1)
    {

    }


    public override void OnGuideComplete()
    {

        Debug.Log("OnGuideComplete");
        GameObject.Find("BattleSceneManager").GetComponent<BattleSceneManager>().OnPreGameGuideEnd();
        base.OnGuideComplete();
        // Runs after the base call, so by then the guide is gone from the manager and
        // GameData.isGuid is false. OnPreGameGuideEnd, called above, ran while both were still
        // set.
        GameObject.Find("BattleSceneManager").GetComponent<BattleSceneManager>().OnFireRelease();
    }


    #region protected method
    /// <summary>
    /// Raises the begin phase event.
    /// </summary>
    /// <param name="phase">Phase.</param>
    protected override void OnBeginPhase(int phase)
    {
        GameData.isGuid = true;
        Debug.Log("BattleOperationFireGuide Begin : " + phase);
        if (phase == 0)
        {
            CommonFunction.gamePointHandle(GamePointState.NEW_PLAYER_GUIDE, "射击摇杆控制引导步骤" + phase);
            BatchManager.instance.addTask(null, guideStartMethod, 0.1f);
        }
    }
    private void guideStartMethod(Events evt)
    {
        GuideParameter guidePara = new GuideParameter();
        guidePara.guideName = "Fire";
        guidePara.descLabel = StaticGameScripts.GetSceneScript("Guide").GetScript("GuideFingerTip0-1");
        guidePara.guideCompent = "UI_shouPoint";
        guidePara.animatorName = "UI_Shou";
        guidePara.scale = new Vector3(300, 300, 1);
        GuideModule.instance.ShowGuide(guidePara);
        // Removing the task by method reference stops BatchManager from scheduling this step
        // again.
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
