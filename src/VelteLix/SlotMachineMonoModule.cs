/*
 * Drives the slot machine window. The singleton loads SlotMachineMonoView and maps its five
 * buttons to handlers. Spinning and opening the reward list go to the SlotMachineController on the
 * same GameObject, while closing the reward panels is done here by deactivating their GameObjects.
 */
using VelteLix;
using UnityEngine;

namespace VelteLix {
public class SlotMachineMonoModule : MonoModuleInterface
{
    private Events _event = null;
    static private SlotMachineMonoModule _instance = null;
    private SlotMachineMonoView _root;

    private SlotMachineController controller;

    private BattleSceneManager sceneManager;
    /// <summary>
    /// Created lazily through ModuleManager and initialised on first access; OnDestroy resets it to
    /// null so a later access fetches the module again.
    /// </summary>
    public static SlotMachineMonoModule instance
    {
        get
        {
            if (_instance == null)  
            {
                _instance = ModuleManager.getModule("SlotMachineMonoView", true) as SlotMachineMonoModule;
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
		
		initWindow("SlotMachineMonoView");
		_root = (SlotMachineMonoView)view;
		_root.layer = MonoUIInterface.MiddleLayer;
		
		_root.addEvent(_root.GetBtn, Events.MOUSE_CLICK, CloseGetPanel);
		_root.addEvent(_root.CloseButton, Events.MOUSE_CLICK, closeClick);
        _root.addEvent(_root.CloseBtn, Events.MOUSE_CLICK, CloseRewardListPanel);
        _root.addEvent(_root.PrizeList, Events.MOUSE_CLICK, OpenRewardListPanel);
        _root.addEvent(_root.PullRod, Events.MOUSE_CLICK, DoSpin);
		
        // Fetched after the handlers are registered; this order works because OpenRewardListPanel
        // and DoSpin only touch controller when clicked.
        controller = gameObject.GetComponent<SlotMachineController>();
     
		return true;
	}
	
	private System.Collections.IEnumerator delayGuide()
	{
		// Only waits half a second and does nothing else.
		yield return new WaitForSeconds(0.5f);
	}

	//关闭界面
	private void closeClick( Events evt ){
	    hide();
	}

    private void CloseGetPanel(Events evt)
    {
        _root.GetRewardPanel.gameObject.SetActive(false);
    }
    private void CloseRewardListPanel(Events evt)
    {
        _root.RewardListPanel.gameObject.SetActive(false);
    }
    private void OpenRewardListPanel(Events evt)
    {
        controller.ShowRewardListPanel();
    }
    private void DoSpin(Events evt)
    {
        controller.DoSpin();
    }
	public override void show(){
		base.show();
		
	}
	
	private void viewShowComplete( Events evt ){
		
	}
	public override void hide(){
		base.hide();
	}

    private BattleSceneManager SceneManager
    {
        get
        {
            // Unity's bool test also treats a destroyed component as missing, so the scene object
            // named BattleSceneManager is looked up again in that case.
            if(!sceneManager)
                sceneManager = GameObject.Find("BattleSceneManager").GetComponent<BattleSceneManager>();
            return sceneManager;
        }
    }
}
}
