/*
 * Pauses the battle to show one text board about collecting items, as a one-phase guide. Phase 0
 * pauses with PauseGame(true, 1f) and opens the board with OnOperationComplete as its callback.
 * That single call reaches totalPhase 1, and OnGuideComplete unpauses the battle before the base
 * unregisters the guide.
 */
using UnityEngine;
using VelteLix;

public class CollectItemGuide : GuideProcessBase
{
    #region protected method

    public CollectItemGuide(GuideManager manager)
        : base(manager, GuideIdentifier.CollectItem, 1)
    {
    }


    public override void OnGuideComplete()
    {
        GameObject.Find("BattleSceneManager").GetComponent<BattleSceneManager>().PauseGame(false, 0);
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
        Debug.Log("CollectItemGuide Begin : " + phase);

        if (phase == 0)
        {
            CommonFunction.gamePointHandle(GamePointState.NEW_PLAYER_GUIDE, "接触场景中道具引导步骤" + phase);
            GameObject.Find("BattleSceneManager").GetComponent<BattleSceneManager>().PauseGame(true, 1f);
            Camera.mainCamera.GetComponent<GuideUI>().ShowGuideInfoBroad(ShowDamageTip, OnOperationComplete, 1f);
        }
    }

    private void ShowDamageTip()
    {
        // Uses the GuideTip4 text; it must run inside Unity's OnGUI, as GUI.Label requires.
        GUI.Label(CsGUI.CRect(245f, 250f, 525f, 175f, UIRelative.AllRelative), StaticGameScripts.GetSceneScript("Guide").GetScript("GuideTip4"), Camera.mainCamera.GetComponent<GuideUI>().infoStyle);
    }
    #endregion
    #endregion
}
