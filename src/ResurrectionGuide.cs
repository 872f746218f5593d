/*
 * Single-phase tutorial for UseResurrection. Phase 0 sets the guide flag, adds 20 Diamond to
 * PlayerStoreData and points at btn_Resurrection. Completion goes to the base, then logs.
 */
using UnityEngine;
using VelteLix;

public class ResurrectionGuide : GuideProcessBase
{	
	public ResurrectionGuide (GuideManager manager) : base(manager, GuideIdentifier.UseResurrection, 1)
	{	
	}
	
	protected override void OnBeginPhase (int phase)
	{
		GameData.isGuid = true;
		GuideParameter guideParameter = null;
		Debug.Log ("ResurrectionGuide Begin : " + phase);
		
		if(phase == 0)
		{
			// Runs each time phase 0 begins, so the 20 Diamond is added again if that phase is
			// re-entered.
			PlayerStoreData.Instance.Diamond += 20;
			guideParameter = setGuidParameter("btn_Resurrection", StaticGameScripts.GetSceneScript("Guide").GetScript("GuideFingerTip8-1"), "UI_yingdaojiantou01", "UI_yingdaojiantou", Vector3.one);
			GuideModule.instance.ShowGuide(guideParameter);
		}
	}
	
	public override void OnGuideComplete ()
	{
		base.OnGuideComplete ();
		Debug.Log ("ResurrectionGuide OnGuideComplete");
	}
}
