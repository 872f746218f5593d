/*
 * Drives the panel for unlocking the endless mode with diamonds. The lazily created singleton
 * loads the EndlessLimitPanel window and wires its close and confirm buttons. On confirm it either
 * spends the diamond cost and saves the unlock, or sends the player to the money purchase panel.
 */
using VelteLix;
using UnityEngine;

namespace VelteLix {
public class EndlessLimitMonoModule : MonoModuleInterface
{
    private Events _event = null;
    static private EndlessLimitMonoModule _instance = null;
    private EndlessLimitPanel _root;
    private BattleSceneManager sceneManager;

    /// <summary>
    /// Fetched from ModuleManager and initialised on first access; OnDestroy clears it so the next
    /// access fetches the module again.
    /// </summary>
    public static EndlessLimitMonoModule instance
    {
        get
        {
            if (_instance == null)  
            {
                _instance = ModuleManager.getModule("EndlessLimitPanel", true) as EndlessLimitMonoModule;
                _instance.init();
            }
            return _instance;
        }
    }

	void Start() {
		init();
	}

	protected override void OnDestroy(){
		base.OnDestroy();
		_instance = null;
	}

	protected override bool init(){
		if(!base.init()){
			return false;
		}
		
		initWindow("EndlessLimitPanel");
		_root = (EndlessLimitPanel)view;
		_root.layer = MonoUIInterface.MiddleLayer + 1;
		
		_root.addEvent(_root.btnClose, Events.MOUSE_CLICK, closeClick);
        _root.addEvent(_root.btnSure, Events.MOUSE_CLICK, diamondUnlockEndlessCallBack);
		return true;
	}

	private void closeClick( Events evt ){
        Debug.Log("close click");
	    hide();
	}

	public override void show(){
        Debug.Log("Show EndlessLimitPanel");
		base.show();		
	}
	
	public override void hide(){
		base.hide();
	}


    /// <summary>
    /// Example: with unlockEndlessDiamond 50 and 30 diamonds, buyTypeGlobal is set to
    /// UnlockEndlessDiamond and the diamond purchase panel opens. With 80 diamonds, 50 are spent,
    /// leaving 30, then EndlessHasUnlock is saved and the panel closes.
    /// </summary>
    public void diamondUnlockEndlessCallBack(Events evt)
    {
        if (PlayerStoreData.Instance.Diamond < GameData.unlockEndlessDiamond)
        {
            GameData.buyTypeGlobal = BuyType.UnlockEndlessDiamond;
            CommonFunction.showMoneyPurchasePanel(true);
            return;
        }
        else
        {
            PlayerStoreData.Instance.Diamond -= GameData.unlockEndlessDiamond;
            PlayerStoreData.Instance.EndlessHasUnlock = true;
            PlayerStoreData.Instance.SaveData();
            CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("SelectLevel").GetScript("UnlockEndlessGameMode"), true);
            hide();
        }
    }

    private BattleSceneManager SceneManager
    {
        get
        {
            if (!sceneManager)
                sceneManager = SceneTalkManager.instance.battleSceneManager;
            return sceneManager;
        }
    }
}
}
