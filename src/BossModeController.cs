/*
 * Runs the boss-fight mode. At start it creates the boss life bar UI, gives it to the boss spawner
 * in a hidden state, and anchors it to the UI camera. When all bosses are reported dead, a
 * coroutine plays the ending sequence through the shared battle scene manager.
 */
using System.Collections;
using System.Collections.Generic;
using VelteLix;
using UnityEngine;

public class BossModeController : MonoBehaviour
{
    public GameObject BossLifeBarPrefab;
    private GameUIAnchor uiAnchor;
    private GameObject bossLifeObj;
    private ZombieBossSpawn spawner;
    private ZombieSpawnManager spawnManager;
    private BattleSceneManager sceneManager;

    // Use this for initialization
    private void Start()
    {
        sceneManager = base.GetComponent<BattleSceneManager>();
        GameObject spawnerObj = FindTag.instance.find("ZombieSpawner");
        spawner = spawnerObj.GetComponent<ZombieBossSpawn>();
        spawnManager = spawnerObj.GetComponent<ZombieSpawnManager>();
        bossLifeObj = NGUITools.AddChild(GameData.battleSceneNGUI.mainPanel.gameObject, BossLifeBarPrefab);
        spawner.bossLifeUI = bossLifeObj.GetComponent<BossLife>();
        spawner.bossLifeUI.IsShow = false;
        uiAnchor = bossLifeObj.GetComponent<GameUIAnchor>();
        Camera uiCamera = CommonFunction.getUICamera().camera;
        uiAnchor.uiCamera = uiCamera;
        // The anchor is refreshed only after the UI camera is assigned, so it positions against
        // that camera.
        uiAnchor.refresh();
    }

    #region mode event

    public void OnAllBossKilled()
    {

        StartCoroutine(WaitForFinishScene());
    }

    private IEnumerator WaitForFinishScene()
    {
        // The steps run in this order. Completion events are disabled first. After a 0.1 s delay
        // the zombies are killed. Next comes a wait of as many seconds as PlayWinTalk returns.
        // Then the Complete text shows while gold is collected, and after 2 s the text is hidden
        // and the battle finishes.
        sceneManager.GameCompleteDisabledEvent();
        BattleSceneNGUI nguiScript = GameData.battleSceneNGUI;

        yield return new WaitForSeconds(.1f);
        spawnManager.KillAllZombies();
        yield return new WaitForSeconds(sceneManager.PlayWinTalk());
        nguiScript.ShowSceneInfo((string)StaticGameScripts.GetSceneScript("Balance").GetScript("Complete"), Color.yellow, false);
        sceneManager.CollectAllGold();
        yield return new WaitForSeconds(2);
        nguiScript.DisableSceneInfo();
        sceneManager.OnFinishBattleScene();
    }

    #endregion


}
