/*
 * Single-phase tutorial: phase 0 sets GameData.isGuid and points a finger guide at the object
 * named PullRod. Completion logs after the base handling.
 */
using UnityEngine;
using VelteLix;

public class LuckDrawGuide : GuideProcessBase
{	
	public LuckDrawGuide (GuideManager manager) : base(manager, GuideIdentifier.LuckDraw, 1)
	{	
	}
	
	protected override void OnBeginPhase (int phase)
	{
		GameData.isGuid = true;
		GuideParameter guideParameter = null;
		Debug.Log ("LuckDrawGuide Begin : " + phase);
		
		if(phase == 0)
		{
			guideParameter = setGuidParameter("PullRod", StaticGameScripts.GetSceneScript("Guide").GetScript("GuideFingerTip10-1"), "UI_yingdaojiantou01", "UI_yingdaojiantou", Vector3.one);
			GuideModule.instance.ShowGuide(guideParameter);
		}
    }

    public override void OnGuideComplete()
    {
        // Base completion runs first, then the log.
        base.OnGuideComplete();
		Debug.Log ("LuckDrawGuide OnGuideComplete");
    }
}
