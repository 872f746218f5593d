/*
 * Drives the gather mode of a battle. When enabled, it adds a counter UI and refreshes it every
 * second from the gather area's collected and needed counts. It also points an on-screen
 * instructor at the spawned collectBox and activates the current collect point. OnFinishCollection
 * stops spawning and runs the finishing sequence that ends the battle scene. The spawner
 * components are looked up on first use on the object tagged ZombieSpawner and then cached.
 */
using UnityEngine;
using System.Collections;
using VelteLix;

public class GatherModeController : MonoBehaviour {
	
	public GatherAreaTrigger gatherArea;
	
	public GameObject infoUIPrefab;
	private int collectModeNUM;
	private GameObject pre;
	
	private IconSceneInfo infoUI;
	
	private BattleSceneManager sceneManager;
	private ZombieSpawnManager spawnManager;
	public ZombieSpawnManager SpawnManager
	{
		get
		{
			if(!spawnManager){
				spawnManager = FindTag.instance.find("ZombieSpawner").GetComponent<ZombieSpawnManager>();
			}
			return spawnManager;
		}
	}
	
	private ZombieContinuousSpawn spawner;
	public ZombieContinuousSpawn Spawner
	{
		get
		{
			if(!spawner){
				spawner = FindTag.instance.find("ZombieSpawner").GetComponent<ZombieContinuousSpawn>();
			}
			return spawner;
		}
	}
	
	void Start(){

		// OnEnable runs before Start, so sceneManager is only set once Start has run, and the
		// finishing coroutine depends on it.
		sceneManager = GetComponent<BattleSceneManager>();
	}

	void OnEnable () {
		// 初始化UI显示
		GameObject obj = NGUITools.AddChild(GameData.battleSceneNGUI.mainPanel.gameObject,infoUIPrefab);
		obj.transform.localPosition = new Vector3(460, -85, 0);
		
		infoUI = obj.GetComponent<IconSceneInfo>();	
		
		infoUI.Sprite = "bg_mission_18";
		
		InvokeRepeating("CheckCollectNum",0f,1f);
		
		
		//实例化集合点UI
		Transform decoyTrans = GameObject.Find("collectBox").transform;
		CheckCollectModeTrans(decoyTrans);
		gatherArea.CurrentCollectPoint.Activate = true;
	}
	
	public void OnFinishCollection(){
		Debug.Log("OnFinishCollection");
		
		Spawner.StopSpawner();
        StartCoroutine(WaitForFinishScene());

	}
	
	
    private IEnumerator WaitForFinishScene()
    {
		sceneManager.GameCompleteDisabledEvent();
		BattleSceneNGUI nguiScript = GameData.battleSceneNGUI;

		// The finishing steps run in this order: block game events, kill zombies after 0.1 s, wait
		// for the win talk, show the complete text, collect gold, then end the scene 2 s later.
		yield return new WaitForSeconds(0.1f);
		SpawnManager.KillAllZombies();
		
		yield return new WaitForSeconds(sceneManager.PlayWinTalk());
		nguiScript.ShowSceneInfo(StaticGameScripts.GetSceneScript("Balance").GetScript("Complete"), Color.yellow, false);

		//在战斗胜利后，将尸体上的金币回收
		sceneManager.CollectAllGold();
		yield return new WaitForSeconds(2f);
		sceneManager.OnFinishBattleScene();

    }
	
	
	
	private void CheckCollectNum(){
		if(gatherArea){
			infoUI.TextInfo = (gatherArea.CurrentCollectNum + " / " + gatherArea.TotalNeedCollectNum); 
		}
		
	}
	
	public void CheckCollectModeTrans( Transform trans){
		GameData.battleSceneNGUI.AddInstructor(trans, "bg_Zombie_instructions_targ");
	}
	
}
