/*
 * Runs escape mode, where the player must reach the destination within timeInSec seconds of scene
 * play. A once-per-second countdown updates the timer widget and raises a one-time warning in the
 * last 30 seconds. When time runs out while the continuous spawner is still active, it plays the
 * failure sequence. DestinationTrigger calls OnReachDestination for success, and haveResult lets
 * only the first of success or failure run.
 */
using System.Collections;
using UnityEngine;
using VelteLix;

public class EscapeModeController : MonoBehaviour
{
    public GameObject iconInfoUIPrefab;
    private IconSceneInfo infoUI;
    private GameUIAnchor uiAnchor;
    public int timeInSec;
    private BattleSceneManager sceneManager;
    private bool showEmergency;
    private bool haveResult;
    private Texture clicktex;

    // Use this for initialization
    void Start()
    {
        haveResult = false;
        sceneManager = base.GetComponent<BattleSceneManager>();

        GameObject uiObject = NGUITools.AddChild(GameData.battleSceneNGUI.mainPanel.gameObject, iconInfoUIPrefab);
        infoUI = uiObject.GetComponent<IconSceneInfo>();
        infoUI.Sprite = "bg_mission_5";
        uiAnchor = uiObject.GetComponent<GameUIAnchor>();
        Camera uiCamera = CommonFunction.getUICamera().camera;
        uiAnchor.uiCamera = uiCamera;
        uiAnchor.refresh();

        InvokeRepeating("CountdownTimer", 0f, 1f);
    }

    void OnEnable()
    {
        // Sets the first instructor target from the destination's waypoints.
        GameObject.Find("Destination").GetComponent<DestinationTrigger>().InitInstructor();
    }

    private void CountdownTimer()
    {
        int secondPlayedInSce = sceneManager.PlayedTimeInSec;
        if (secondPlayedInSce < timeInSec)
        {
            // With timeInSec 180, the warning fires on the first tick with 30 or fewer seconds
            // left, for example at 150 s played; showEmergency keeps it from repeating.
            if (!showEmergency && timeInSec - secondPlayedInSce <= 30)
            {
                showEmergency = true;
                infoUI.TextInfo = Color.red + CsUtil.GetFullStrBySeconds(timeInSec - secondPlayedInSce);
                StartCoroutine(WaitForEndTimeAlert());
            }
            else
            {
                infoUI.TextInfo = CsUtil.GetFullStrBySeconds(timeInSec - secondPlayedInSce);
            }
        }
        else if (sceneManager.continuousSpawner.startSpawn && !haveResult)
        {
            // Failure needs the spawner still running and no result yet.
            haveResult = true;
            StartCoroutine(WaitForExitScene());
            CancelInvoke("CountdownTimer");
        }
    }

    public void OnReachDestination()
    {
        Debug.Log("OnReachDestination");
        if (!haveResult)
        {
            haveResult = true;
            // Spawning stops at once; the countdown is cancelled inside the finish coroutine.
            sceneManager.continuousSpawner.StopSpawner();
            StartCoroutine(WaitForFinishScene());
        }
    }

    private IEnumerator WaitForFinishScene()
    {
        sceneManager.GameCompleteDisabledEvent();
        CancelInvoke("CountdownTimer");
        BattleSceneNGUI nguiScript = GameData.battleSceneNGUI;

        yield return new WaitForSeconds(.1f);
        sceneManager.spawnManager.KillAllZombies();
        yield return new WaitForSeconds(sceneManager.PlayWinTalk());
        nguiScript.ShowSceneInfo((string)StaticGameScripts.GetSceneScript("Balance").GetScript("Complete"), Color.yellow, false);
        // Gold is collected between two 1 s waits, so the Complete text shows for 2 s in all
        // before the battle finishes.
        yield return new WaitForSeconds(1);
        sceneManager.CollectAllGold();
        yield return new WaitForSeconds(1); 
        nguiScript.DisableSceneInfo();
        sceneManager.OnFinishBattleScene();
    }

    private IEnumerator WaitForExitScene()
    {
        BattleSceneNGUI nguiScript = GameData.battleSceneNGUI;
        sceneManager.continuousSpawner.StopSpawner();
        nguiScript.ShowSceneInfo((string)StaticGameScripts.GetSceneScript("Balance").GetScript("Failed"), Color.red, false);
        yield return new WaitForSeconds(2);
        sceneManager.OnFailedBattleScene();
    }

    /// <summary>
    /// Shows the NoTime text in red for 2 s, then hides it.
    /// </summary>
    private IEnumerator WaitForEndTimeAlert()
    {
        BattleSceneNGUI nguiScript = GameData.battleSceneNGUI;
        nguiScript.ShowSceneInfo((string)StaticGameScripts.GetSceneScript("BattleScene").GetScript("NoTime"), Color.red, false);
        yield return new WaitForSeconds(2);
        nguiScript.DisableSceneInfo();
    }
}
