/*
 * One-phase tutorial that pauses the battle, points a guide at ItemButtonFour, adds one of item
 * 2007 and turns on the collider of the player's item button 2. OnGuideComplete unpauses the
 * battle before completing through the base.
 */
using UnityEngine;
using VelteLix;

public class UseHealthBagGuide : GuideProcessBase
{	
	public UseHealthBagGuide (GuideManager manager) : base(manager, GuideIdentifier.UseHealthBag, 1)
	{	
	}
	
	protected override void OnBeginPhase (int phase)
	{
		GameData.isGuid = true;
		Debug.Log ("UseHealthBagGuide Begin : " + phase);
		GuideParameter guideParameter = null;
		
		if(phase == 0)
		{
            CommonFunction.gamePointHandle(GamePointState.NEW_PLAYER_GUIDE, "使用医疗包引导步骤" + phase);

            // The pause comes first, so if a lookup below fails the method returns with the game
            // still paused and the guide still shown.
            GameObject.Find("BattleSceneManager").GetComponent<BattleSceneManager>().PauseGame(true, 0f);
			
			// Built inline rather than through setGuidParameter, so scale stays at its zero
			// default.
			guideParameter = new GuideParameter();
			guideParameter.guideName = "ItemButtonFour";
			guideParameter.descLabel = StaticGameScripts.GetSceneScript("Guide").GetScript("GuideFingerTip9-1");
			guideParameter.guideCompent = "UI_yingdaojiantou01";
			guideParameter.animatorName = "UI_yingdaojiantou";
			GuideModule.instance.ShowGuide(guideParameter);
			
			// Adds the item through BuyItem each time phase 0 begins.
			PlayerStoreData.Instance.BuyItem(2007, 1);
			
			GameObject player = CommonFunction.getMainPlayer(false);
			if(player == null)
			{
				Debug.Log("player is null");
				return;	
			}
			
			SpecialSkillGUI skillGui = player.GetComponent<SpecialSkillGUI>();
			if(skillGui == null)
			{
				Debug.Log(player.name + " skillGUI is null");
				return;		
			}
			
			ItemButton button = skillGui.GetItemButtonUI(2);
			if(button == null)
			{
				Debug.Log(player.name + " itemButton is null");
				return;	
			}
			
			// Each failed lookup logs and stops, leaving the collider unchanged.
			Collider itemCollider = button.GetComponent<Collider>();
			if(itemCollider == null)
			{
				Debug.Log(player.name + " collider is null");
				return;	
			}
			
			itemCollider.enabled = true;
		}
	}
    public override void OnGuideComplete()
    {
        // Unpausing before base completion restores play even when the collider steps stopped
        // early.
        GameObject.Find("BattleSceneManager").GetComponent<BattleSceneManager>().PauseGame(false, 0f);
        base.OnGuideComplete();
    }
}
