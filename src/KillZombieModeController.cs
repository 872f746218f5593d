/*
 * Runs kill-all-zombies mode. Start switches the spawner into kill mode and has the scene manager
 * poll CheckIsZombieNearby every 2 seconds. It also adds an anchored counter UI and refreshes it
 * every 0.2 seconds from the scene's kill count. OnKillAllZombie starts the finishing sequence,
 * which kills the remaining zombies, plays the win talk, shows the complete text, collects gold
 * and ends the scene.
 */
using UnityEngine;
using System.Collections;
using VelteLix;

public class KillZombieModeController : MonoBehaviour {
	
	//击杀模式显示部分
	public GameObject iconInfoUIPrefab;
	private GameUIAnchor uiAnchor;
	private IconSceneInfo infoUI;
	
	private ZombieWaveSpawn spawner;
	private BattleSceneManager sceneManager;
	private ZombieSpawnManager spawnManager;
	
	
	void Start () {
		
		sceneManager = GetComponent<BattleSceneManager>();
		
		GameObject spawnObject = FindTag.instance.find("ZombieSpawner");
		spawner = spawnObject.GetComponent<ZombieWaveSpawn>();
		spawner.isKillZombieMode = true;
		
		spawnManager = spawnObject.GetComponent<ZombieSpawnManager>();
		
		// This is invoked by name on the scene manager, so that component must have the method;
		// the first call comes after 1.5 s.
		sceneManager.InvokeRepeating("CheckIsZombieNearby",1.5f,2f);
		
		//接入界面
		 
		GameObject obj = NGUITools.AddChild(GameData.battleSceneNGUI.mainPanel.gameObject,iconInfoUIPrefab);
		obj.transform.localPosition = new Vector3(460, -85, 0);
		infoUI = obj.GetComponent<IconSceneInfo>();
		
		infoUI.Sprite = "bg_mission_1";
		
		uiAnchor = obj.GetComponent<GameUIAnchor>();
		Camera cameraUI = CommonFunction.getUICamera().camera;
		uiAnchor.uiCamera = cameraUI;
		uiAnchor.refresh();
		
		InvokeRepeating("CheckKillZombieNum",0f,0.2f);

	}
	
	
    private IEnumerator WaitForFinishScene()
    {
		Debug.Log("KillZombieModeController WaitForFinishScene");
		// If Start has not yet set the scene manager, the sequence waits 2 s first, and every
		// later use still checks it for null.
		if(sceneManager == null){
			yield return new WaitForSeconds(2);
		}
		
		BattleSceneNGUI nguiScript = GameData.battleSceneNGUI;
		if(sceneManager != null){
			sceneManager.GameCompleteDisabledEvent();
		}
		
		if(spawnManager !=null){
			spawnManager.KillAllZombies();
		}
		if(sceneManager != null){
			yield return new WaitForSeconds(sceneManager.PlayWinTalk());
		}
		nguiScript.ShowSceneInfo(StaticGameScripts.GetSceneScript("Balance").GetScript("Complete"), Color.yellow, false);
		
		if(sceneManager !=null){
			//在战斗胜利后，将尸体上的金币回收
			sceneManager.CollectAllGold();
		}
		
		yield return new WaitForSeconds(2f);
		nguiScript.DisableSceneInfo();
		if(sceneManager != null){
			sceneManager.OnFinishBattleScene();
		}
    }
	
	public void OnKillAllZombie(){
		StartCoroutine(WaitForFinishScene());
	}
	
	private void CheckKillZombieNum(){
		int cuurrentKillNum = TaskModule.Instance.SceneKills;
		// The count is clamped for display: 53 kills out of 50 shows 50 / 50.
		if(cuurrentKillNum > spawner.totalZombieNum){
			cuurrentKillNum = spawner.totalZombieNum;
		}
		infoUI.TextInfo = (cuurrentKillNum + " / " + spawner.totalZombieNum); 
	}

}
