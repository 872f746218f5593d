/*
 * A one-phase guide that halts the battle and shows a text board about shooting damage items.
 * Phase 0 pauses the game and opens the board with OnOperationComplete as its callback. The single
 * advance completes the guide, and its override unpauses before the base unregisters it.
 * GuideManager registers it on wave 1 of scene 101.
 */
using UnityEngine;
using VelteLix;

public class DamageItemGuide : GuideProcessBase
{
    #region protected method

    public DamageItemGuide(GuideManager manager)
        : base(manager, GuideIdentifier.DamageItem, 1)
    {
    }


    public override void OnGuideComplete()
    {
        // Undoes the pause set in phase 0; the base then clears GameData.isGuid.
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
        Debug.Log("DamageItemGuide Begin : " + phase);
        if (phase == 0)
        {
            CommonFunction.gamePointHandle(GamePointState.NEW_PLAYER_GUIDE, "射击油桶爆炸引导步骤" + phase);
            GameObject.Find("BattleSceneManager").GetComponent<BattleSceneManager>().PauseGame(true, 1f);
            Camera.mainCamera.GetComponent<GuideUI>().ShowGuideInfoBroad(ShowDamageTip, OnOperationComplete, 1f);
        }
    }

    private void ShowDamageTip()
    {
        GUI.Label(CsGUI.CRect(245f, 250f, 525f, 175f, UIRelative.AllRelative), StaticGameScripts.GetSceneScript("Guide").GetScript("GuideTip3"), Camera.mainCamera.GetComponent<GuideUI>().infoStyle);
    }
    #endregion
    #endregion
}
