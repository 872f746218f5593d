/*
 * Sets up and ends collect mode. On enable it adds a counter widget that refreshes every second
 * with deliveries made against deliveries needed, puts the instructor on the spawned collect box,
 * and activates the current collect point chosen by CollectAreaTrigger. CollectAreaTrigger
 * registers itself as gatherArea in its Awake and calls OnFinishCollection once enough boxes are
 * delivered.
 */
using System.Collections;
using System.Collections.Generic;
using VelteLix;
using UnityEngine;

public class CollectModeController : MonoBehaviour
{

    public CollectAreaTrigger gatherArea;

    private BattleSceneManager sceneManager;
    private ZombieSpawnManager spawnManager;
    private ZombieContinuousSpawn spawner;

    public GameObject infoUIPrefab;
    private IconSceneInfo infoUI;

    private int collectModeNUM;

    private GameObject pre;

    /// <summary>
    /// Looked up lazily from the object tagged ZombieSpawner on first use, and again whenever the
    /// cached component is gone.
    /// </summary>
    public ZombieSpawnManager SpawnManager
    {
        get
        {
            if (!spawnManager)
                spawnManager = FindTag.instance.find("ZombieSpawner").GetComponent<ZombieSpawnManager>();
            return spawnManager;
        }
    }

    public ZombieContinuousSpawn Spawner
    {
        get
        {
            if (!spawner)
                spawner = FindTag.instance.find("ZombieSpawner").GetComponent<ZombieContinuousSpawn>();
            return spawner;
        }
    }

    // Use this for initialization
    void Start()
    {
        sceneManager = base.GetComponent<BattleSceneManager>();
    }

    void OnEnable()
    {
        GameObject uiObject = NGUITools.AddChild(GameData.battleSceneNGUI.mainPanel.gameObject, infoUIPrefab);
        uiObject.transform.localPosition = new Vector3(460, -85f, 0);
        infoUI = uiObject.GetComponent<IconSceneInfo>();
        infoUI.Sprite = "bg_mission_18";
        // CheckCollectNum runs at once and then every second.
        InvokeRepeating("CheckCollectNum", 0, 1);

        Transform instructorTransfrom = GameObject.Find("collectBox").transform;
        CheckCollectModeTrans(instructorTransfrom);

        // Needs gatherArea already set by CollectAreaTrigger.Awake, which also chose the current
        // point and spawned its collect box.
        gatherArea.CurrentCollectPoint.Activate = true;
    }

    #region mode event
    public void OnFinishCollection()
    {
        Debug.Log("OnFinishCollection");
        // Spawning stops before the ending sequence, so no new zombies appear while the remaining
        // ones are killed.
        Spawner.StopSpawner();
        StartCoroutine(WaitForFinishScene());
    }

    private IEnumerator WaitForFinishScene()
    {
        sceneManager.GameCompleteDisabledEvent();
        BattleSceneNGUI nguiScript = GameData.battleSceneNGUI;

        yield return new WaitForSeconds(.1f);
        SpawnManager.KillAllZombies();
        yield return new WaitForSeconds(sceneManager.PlayWinTalk());
        nguiScript.ShowSceneInfo((string)StaticGameScripts.GetSceneScript("Balance").GetScript("Complete"), Color.yellow, false);
        sceneManager.CollectAllGold();
        yield return new WaitForSeconds(2);
        sceneManager.OnFinishBattleScene();
    }
    #endregion

    private void CheckCollectNum()
    {
        if (gatherArea)
        {
            // After one of three deliveries this reads 1 / 3.
            infoUI.TextInfo = gatherArea.CurrentCollectNum + " / " + gatherArea.TotalNeedCollectNum;
        }
    }

    public void CheckCollectModeTrans(Transform trans)
    {
        GameData.battleSceneNGUI.AddInstructor(trans, "bg_Zombie_instructions_targ");
    }
}
