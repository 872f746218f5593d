/*
 * Runs survival mode, where the player must last timeInSec seconds of play time while zombies
 * spawn continuously. CountdownTimer runs every second from Start and shows the time left. Once
 * madTimeInSec is reached, it makes current and future zombies mad. When time runs out, it stops
 * the spawner, starts the finishing sequence and cancels itself. The same tick handles a weapon
 * box on one map: after 10 seconds it grants the experience weapon if it is missing, and after 100
 * seconds it despawns WeaponInBox, each only once.
 */
using UnityEngine;
using System.Collections;
using VelteLix;

public class SurvivalModeController : MonoBehaviour {

	public GameObject iconInfoUIPrefab;
	private IconSceneInfo infoUI;
	
	private GameUIAnchor uiAnchor;
	public int   timeInSec;
	public int 	madTimeInSec;
	
	private ZombieContinuousSpawn spawner;
	private ZombieSpawnManager spawnManager;
	private BattleSceneManager sceneManager;

	private TextScript script;

	private GUIStyle infoMsgStyle;
	private GUIStyle madInfoStyle;

	/// <summary>
	/// This is the extra speed fraction for mad zombies, applied both to existing zombies and to
	/// those spawned later.
	/// </summary>
	public float madExtraSpeedPer = 0.5f;
	private Texture2D texMaskBg;

	[HideInInspector]
	public bool AllZombie;

	private bool showMadInfo = false;
	
	private int playSec;
    private int playSecs;
	
	private bool destroyBox;
	
	void Start() {
		// AllZombie and destroyBox are once-only flags that CountdownTimer clears after the
		// box-weapon step and the box removal.
		AllZombie = true;
		destroyBox = true;
		script = StaticGameScripts.GetSceneScript("BattleScene");
		infoMsgStyle = new GUIStyle();

		sceneManager = GetComponent<BattleSceneManager>();
		
		GameObject spawnObject = FindTag.instance.find("ZombieSpawner");
		spawner = spawnObject.GetComponent<ZombieContinuousSpawn>();
		spawnManager = spawnObject.GetComponent<ZombieSpawnManager>();

		//接入界面
		GameObject obj = NGUITools.AddChild(GameData.battleSceneNGUI.mainPanel.gameObject,iconInfoUIPrefab);
		infoUI = obj.GetComponent<IconSceneInfo>();
		
		infoUI.Sprite = "bg_mission_5";
		

		uiAnchor = obj.GetComponent<GameUIAnchor>();
		Camera cameraUI = CommonFunction.getUICamera().camera;
		uiAnchor.uiCamera = cameraUI;
		uiAnchor.refresh();
		
		InvokeRepeating("CountdownTimer",0f,1f);
	}
	
	
    void OnGUI()
    {
	}
    private IEnumerator WaitForFinishScene()
    {
        sceneManager.GameCompleteDisabledEvent();
        BattleSceneNGUI nguiScript = GameData.battleSceneNGUI;
        yield return new WaitForSeconds(0.1f);
		spawnManager.KillAllZombies();
        yield return new WaitForSeconds(sceneManager.PlayWinTalk());
        nguiScript.ShowSceneInfo(StaticGameScripts.GetSceneScript("Balance").GetScript("Complete"), Color.yellow, false);

		//在战斗胜利后，将尸体上的金币回收
		sceneManager.CollectAllGold();
		yield return new WaitForSeconds(2f);
		nguiScript.DisableSceneInfo();
		sceneManager.OnFinishBattleScene();

    }

    private IEnumerator ShowTemporaryMadInfo()
    {
        showMadInfo = true;
        yield return new WaitForSeconds(1.5f);
        showMadInfo = false;
    }
	private void CreateDropBoxWeapon()
	{
		PlayerStoreData.Instance.CanCreateBoxWeapon=false;
		Debug.Log("创建箱子");
	}

    private void CountdownTimer()
    {
		if (spawner)
        {
			// A first-play trial gun replaces the configured length with FirstPlayBattleTime.
			if(PlayerStoreData.Instance.FirstPlayTryGunID != 0){
				timeInSec = PlayerStoreData.Instance.FirstPlayBattleTime;
			}

            playSec = sceneManager.PlayedTimeInSec;
            if (playSec < timeInSec)
            {
                // add mad mode
			
                if (!spawnManager.spawnMadZombie &&
                    playSec >= madTimeInSec )
				{
                    StartCoroutine(ShowTemporaryMadInfo());
                    spawnManager.MadAllZombies(madExtraSpeedPer);
                    // set extra madness speed for zombies that will be created next
                    spawnManager.spawnMadZombie = true;
					spawnManager.madZombieExtraSpeedPer = madExtraSpeedPer;
				} 

            }
            else if(spawner.startSpawn)
            {
                spawner.StopSpawner();
                StartCoroutine(WaitForFinishScene()); 
                // Cancelling the repeat stops the tick, so the finishing sequence starts only
                // once.
                CancelInvoke("CountdownTimer"); 
            }

			// This shows the seconds left, for example 300 - 120 = 180, formatted by CsUtil.
			infoUI.TextInfo = CsUtil.GetFullStrBySeconds(timeInSec - playSec); 

        }
 
        // playSec holds the value from the last tick that had a spawner.
        if( PlayerStoreData.Instance.CanCreateBoxWeapon && GlobalPlayerInfo.instance.currentMapID == CsConst.ProperMapId && playSec >= 10 && AllZombie)   
        {
            Debug.Log ("create boxweapon");
            CheckBoxWeaponWhetherHas();
            PlayerStoreData.Instance.CanCreateBoxWeapon=false;
            //创建掉落的死亡箱
      	 CreateDropBoxWeapon();
			AllZombie=false;
        }
		// After 100 seconds, the box will be destroyed
        if(playSec >= 100 && destroyBox)
        {
			GamePool.despawn(GameObject.Find("WeaponInBox"));
			destroyBox = false;
        }
    }
    private void CheckBoxWeaponWhetherHas()
    {
        //新手引导一开始为1枪，在特定位置时抢会变为武器箱中的枪      

        if (!PlayerStoreData.Instance.HasGun(CsConst.ExperienceWeaponId))
        {
            GlobalPlayerInfo.instance.RemoveExperienceWeapon = true;
            PlayerStoreData.Instance.BuyGun(CsConst.ExperienceWeaponId);
        }

    }
}
