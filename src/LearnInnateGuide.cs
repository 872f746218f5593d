/*
 * Innate-learning tutorial that passes id LearnInnate and 4 to GuideProcessBase. OnBeginPhase sets
 * GameData.isGuid and handles phases 0 to 3 through GuideModule: phase 0 shows an alert with the
 * base OnOperationComplete as its callback. Phases 1 to 3 point finger guides at named scene
 * objects.
 */
using UnityEngine;

using VelteLix;

public class LearnInnateGuide : GuideProcessBase
{	
	public LearnInnateGuide (GuideManager manager) : base(manager, GuideIdentifier.LearnInnate, 4)
	{	
	}
	
	protected override void OnBeginPhase (int phase)
	{
        // Set on every phase, not only the first.
        GameData.isGuid = true;
		Debug.Log ("LearnInnateGuide Begin : " + phase);

		GuideParameter guideParameter = null;
		
		if(phase == 0)
		{
            // Stores Innate in GameData.categoryGlobal before phase 1 points at the shop button.
            GameData.categoryGlobal = ShopCategory.Innate;
            GuideModule.instance.showGuidAlert(new GuideModule.NotifyInfoFun(OnOperationComplete), StaticGameScripts.GetSceneScript("Guide").GetScript("GuideTip7"));
		}
		if (phase == 1)
		{
			GlobalPlayerInfo entity = GlobalPlayerInfo.instance;
			// Pointer targets are found by object name: btnShop here, then bg_6001 and btnGoHome.
			// The text comes from the Guide scene script table.
			guideParameter = setGuidParameter("btnShop", StaticGameScripts.GetSceneScript("Guide").GetScript("GuideFingerTip6-1"), "UI_yingdaojiantou01", "UI_yingdaojiantou", Vector3.one);
			GuideModule.instance.ShowGuide(guideParameter);
		}
		else if (phase == 2)
		{
            guideParameter = setGuidParameter("bg_6001", StaticGameScripts.GetSceneScript("Guide").GetScript("GuideFingerTip7-2"), "UI_yingdaojiantou01", "UI_yingdaojiantou", Vector3.one);
            GuideModule.instance.ShowGuide(guideParameter);
		}
		else if (phase == 3)
		{
			guideParameter = setGuidParameter("btnGoHome", StaticGameScripts.GetSceneScript("Guide").GetScript("GuideFingerTip6-3"), "UI_yingdaojiantou01", "UI_yingdaojiantou", Vector3.one);
			GuideModule.instance.ShowGuide(guideParameter);
		}
    }

    private void ShowLearnInnateTip()
    {
        // Matches the ShowInfoFunc shape and draws with GuideUI's infoStyle in a 525x175 layout
        // box, so it must run inside OnGUI.
        GUI.Label(CsGUI.CRect(245f, 250f, 525f, 175f, UIRelative.AllRelative), StaticGameScripts.GetSceneScript("Guide").GetScript("GuideTip7"), Camera.mainCamera.GetComponent<GuideUI>().infoStyle);
	}

	/// <summary>
	/// Same layout as ShowLearnInnateTip, with a different script key.
	/// </summary>
	private void ShowCancelInnateCDTip()
    {
        GUI.Label(CsGUI.CRect(245f, 250f, 525f, 175f, UIRelative.AllRelative), StaticGameScripts.GetSceneScript("Guide").GetScript("GuideTip7-1"), Camera.mainCamera.GetComponent<GuideUI>().infoStyle);
    }
}
