/*
 * Weapon-upgrade tutorial with phases 0 to 3. Phase 0 shows an alert with the base
 * OnOperationComplete as its callback; phases 1 to 3 point finger guides at btnShop, bg_pistol_1
 * and btnGoHome. Each phase sets GameData.isGuid and reports a NEW_PLAYER_GUIDE game point tagged
 * with the phase number.
 */
using UnityEngine;
using VelteLix;

public class UpgradeWeaponGuide : GuideProcessBase
{

	public UpgradeWeaponGuide(GuideManager manager) : base(manager, GuideIdentifier.UpgradeWeapon, 4)
	{	
	}
	
	protected override void OnBeginPhase(int phase)
	{
        GameData.isGuid = true;
		GuideParameter guideParameter = null;
		Debug.Log("UpgradeWeaponGuide Begin : " + phase+"      GameData.isGuid:"+GameData.isGuid);
		
        // Reported before the branches, so every phase number is recorded, even one with no
        // branch.
        CommonFunction.gamePointHandle(GamePointState.NEW_PLAYER_GUIDE, "升级武器引导步骤" + phase);

        if (phase == 0)
        {
            GuideModule.instance.showGuidAlert(new GuideModule.NotifyInfoFun(OnOperationComplete), StaticGameScripts.GetSceneScript("Guide").GetScript("GuideTip6"));
        }
        if (phase == 1)
        {
            Debug.Log("升级武器~~~~~~~~~~~~~~~~~1");
			GlobalPlayerInfo entity = GlobalPlayerInfo.instance;
			guideParameter = setGuidParameter("btnShop", StaticGameScripts.GetSceneScript("Guide").GetScript("GuideFingerTip6-1"), "UI_yingdaojiantou01", "UI_yingdaojiantou", Vector3.one);
			GuideModule.instance.ShowGuide(guideParameter);
            // Sets GlobalPlayerInfo's shopSceneInfo.defaultCategory to Weapon after the guide is
            // shown.
            entity.shopSceneInfo.defaultCategory = ShopCategory.Weapon;
		}
		else if (phase == 2)
		{
            Debug.Log("~~~~~~~~~~升级武器2");
            guideParameter = setGuidParameter("bg_pistol_1", StaticGameScripts.GetSceneScript("Guide").GetScript("GuideFingerTip6-2"), "UI_yingdaojiantou01", "UI_yingdaojiantou", Vector3.one);
            GuideModule.instance.ShowGuide(guideParameter);
			
		}
		else if (phase == 3)
		{
			guideParameter = setGuidParameter("btnGoHome", StaticGameScripts.GetSceneScript("Guide").GetScript("GuideFingerTip6-3"), "UI_yingdaojiantou01", "UI_yingdaojiantou", Vector3.one);
			GuideModule.instance.ShowGuide(guideParameter);
		}
	}
	
	
	private void ShowBuySkillTip()
	{
		// Matches the ShowInfoFunc shape and draws GuideTip6 in the same 525x175 box with
		// GuideUI's infoStyle, so it must run inside OnGUI.
		GUI.Label(CsGUI.CRect(245f, 250f, 525f, 175f, UIRelative.AllRelative), StaticGameScripts.GetSceneScript("Guide").GetScript("GuideTip6"), Camera.mainCamera.GetComponent<GuideUI>().infoStyle);
	}
}
