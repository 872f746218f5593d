/*
 * Runs defend mode, where the player must hold out for defendTime seconds of scene play while
 * zombies attack. A once-per-second countdown shows the remaining time. Once time is up while the
 * attack spawner is still running, it stops spawning and plays the win sequence.
 * OnDefendObjectDestroyed plays the failure sequence instead. While the component is enabled, gold
 * is collected every two seconds.
 */
using System.Collections;
using UnityEngine;
using VelteLix;

/// <summary>
/// Defend mode controller.
/// this component is binding to mode object in editor
/// </summary>
public class DefendModeController : MonoBehaviour
{
    public int defendTime = 120;
    public GameObject iconInfoUIPrefab;
    private IconSceneInfo infoUI;
    public DamagableObject turret;
    private GUIStyle madInfoStyle;
    private Texture2D texMaskBg;
    private Texture clicktex;

    private BattleSceneManager sceneManager;
    private ZombieAttackSpawn spawner;
    private ZombieSpawnManager spawnManager;

    /// <summary>
    /// The scene manager is fetched in Awake because OnEnable runs before Start, and the gold loop
    /// it starts already uses it.
    /// </summary>
    void Awake()
    {
        sceneManager = base.GetComponent<BattleSceneManager>();
    }

    void Start()
    {
        spawnManager = sceneManager.spawnManager;
        spawner = spawnManager.GetComponent<ZombieAttackSpawn>();

        GameObject goTurret = GameObject.Find("DefendTurret");
        turret = goTurret.GetComponent<DamagableObject>();
        goTurret.GetComponent<DefendTurret>().observer = base.gameObject;

        GameObject uiObject = NGUITools.AddChild(GameData.battleSceneNGUI.mainPanel.gameObject, iconInfoUIPrefab);
        infoUI = uiObject.GetComponent<IconSceneInfo>();
        infoUI.Sprite = "bg_mission_5";

        InvokeRepeating("CountdownTimer", 0f, 1f);
    }

    void OnEnable()
    {
        // Each ZombieTarget waypoint is asked to set up its instructor; objects without that
        // handler are skipped.
        GameObject[] wayPoints = FindTag.instance.finds("ZombieTarget");
        foreach (GameObject wayPoint in wayPoints)
        {
            wayPoint.SendMessage("OnInitializeInstructor", SendMessageOptions.DontRequireReceiver);
        }

        StartCoroutine(AutoCollectGold());
    }

    private void CountdownTimer()
    {
        if (spawner)
        {
            int secondPlayedInSce = sceneManager.PlayedTimeInSec;

            // The finish only starts while the spawner is still spawning, and the invoke is
            // cancelled with it.
            if (secondPlayedInSce >= defendTime && spawner.startSpawn)
            {
                spawner.StopSpawner();
                StartCoroutine(WaitForFinishScene());
                CancelInvoke("CountdownTimer");
            }
            // With defendTime 120 and 45 s played, the widget shows 75 seconds formatted; on the
            // finishing tick it shows 0.
            infoUI.TextInfo = CsUtil.GetFullStrBySeconds(defendTime - secondPlayedInSce);
        }
    }

    private void OnDefendObjectDestroyed()
    {
        StartCoroutine(WaitForExitScene());
    }

    private IEnumerator WaitForFinishScene()
    {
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

    /// <summary>
    /// The failure path stops spawning, shows the Failed text for 2 s, then reports the scene as
    /// failed.
    /// </summary>
    private IEnumerator WaitForExitScene()
    {
        BattleSceneNGUI nguiScript = GameData.battleSceneNGUI;
        spawner.StopSpawner();
        nguiScript.ShowSceneInfo((string)StaticGameScripts.GetSceneScript("Balance").GetScript("Failed"), Color.red, false);
        yield return new WaitForSeconds(2);
        sceneManager.OnFailedBattleScene();
    }

    private IEnumerator AutoCollectGold()
    {
        // Repeats every 2 s until the component is disabled.
        while (this.enabled)
        {
            sceneManager.CollectAllGold();
            yield return new WaitForSeconds(2);
        }
    }
}
