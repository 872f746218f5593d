/*
 * Runs destroy mode. On enable it resets the count, adds a counter widget reading destroyed /
 * total, and puts instructors on every DestroyTargetObj under the DynamicSceneRoot object. Each
 * destroyed target calls OnTargetDestroyed, which updates the counter and plays the special effect
 * on instructor timers. It then either ends the battle when the count reaches
 * totalDestroyTargetNum or tells the player how many targets remain.
 */
using System.Collections;
using System.Collections.Generic;
using VelteLix;
using UnityEngine;

public class DestroyModeController : MonoBehaviour
{
    public int totalDestroyTargetNum = 1;
    private BattleSceneManager sceneManager;
    private int destroyedTargetNum;
    public GameObject infoUIPrefab;
    private IconSceneInfo infoUI;
    private BattleSceneNGUI battleSceneNGUI;

    // Use this for initialization
    void Start()
    {
        sceneManager = base.GetComponent<BattleSceneManager>();
        battleSceneNGUI = GameData.battleSceneNGUI;
    }

    void OnEnable()
    {
        // Set here as well as in Start, because OnEnable runs first.
        sceneManager = base.GetComponent<BattleSceneManager>();
        battleSceneNGUI = GameData.battleSceneNGUI;
        destroyedTargetNum = 0;
        GameObject uiObject = NGUITools.AddChild(battleSceneNGUI.mainPanel.gameObject, infoUIPrefab);
        uiObject.transform.localPosition = new Vector3(460, -85f, 0);
        infoUI = uiObject.GetComponent<IconSceneInfo>();
        infoUI.Sprite = "bg_mission_32";
        infoUI.TextInfo = destroyedTargetNum + " / " + totalDestroyTargetNum;

        GameObject sceneLayer = FindTag.instance.find("DynamicSceneRoot");
        DestroyTargetObj[] destroyTargets = sceneLayer.GetComponentsInChildren<DestroyTargetObj>();
        foreach (DestroyTargetObj destroyTarget in destroyTargets)
        {
            destroyTarget.InitInstructor();
        }

    }

    #region mode event

    public void OnTargetDestroyed()
    {
        destroyedTargetNum++;
        infoUI.TextInfo = destroyedTargetNum + " / " + totalDestroyTargetNum;
        ImmPlaySce();
        // The check uses equality, so the win sequence starts once, at the exact total.
        if (destroyedTargetNum == totalDestroyTargetNum)
        {
            sceneManager.continuousSpawner.StopSpawner();
            StartCoroutine(WaitForFinishScene());
        }
        else
        {
            // With a total of 3 and 1 destroyed, the LeftBurrow text is formatted with 2.
            GameData.battleSceneNGUI.
                ShowMissionInfo(string.Format((string)StaticGameScripts.GetSceneScript("BattleScene").GetScript("LeftBurrow"), totalDestroyTargetNum - destroyedTargetNum), 3);
        }
    }



    private IEnumerator WaitForFinishScene()
    {
        sceneManager.GameCompleteDisabledEvent();
        BattleSceneNGUI nguiScript = GameData.battleSceneNGUI;

        yield return new WaitForSeconds(.1f);
        sceneManager.spawnManager.KillAllZombies();
        yield return new WaitForSeconds(sceneManager.PlayWinTalk());
        nguiScript.ShowSceneInfo((string)StaticGameScripts.GetSceneScript("Balance").GetScript("Complete"), Color.yellow, false);
        sceneManager.CollectAllGold();
        yield return new WaitForSeconds(2);
        nguiScript.DisableSceneInfo();
        sceneManager.OnFinishBattleScene();
    }
	
	private void ImmPlaySce(){
		// Every TimeIntervalForInstructor under the main panel plays its special effect on each
		// destruction.
		TimeIntervalForInstructor[] timeIntervals = battleSceneNGUI.mainPanel.GetComponentsInChildren<TimeIntervalForInstructor>();
		foreach(TimeIntervalForInstructor timeIt in timeIntervals){
			timeIt.PlaySpecial();
		}
	}
    #endregion
}
