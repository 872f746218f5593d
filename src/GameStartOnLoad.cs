/*
 * Shows the opening battle captions in sequence. Start refreshes the main player's scale.
 * IsShowWarn picks the step delay, refreshes the camera rotation and starts ShowWarnWords. That
 * coroutine clears any leftover board caption, shows the target line, waits, shows the per-map
 * tip, waits, hides the caption, and starts a delayed collect message on collect maps. It then
 * tells the scene's BattleSceneManager that the camera animation has ended.
 */
using UnityEngine;
using System.Collections;
using VelteLix;

public class GameStartOnLoad : MonoBehaviour {
    private BattleSceneManager battleScene;
    private GlobalPlayerInfo playerData;
    /// <summary>
    /// Wait between caption steps: IsShowWarn sets 0.9 s on a finished map and 1 s otherwise, and
    /// isEscortType reuses it.
    /// </summary>
    private float delay = 1.0f;
    void Start () {
        battleScene = SceneTalkManager.instance.battleSceneManager;
        
        GameObject mainPlayer = CommonFunction.getMainPlayer(false);
        if (mainPlayer != null) {
            var s = mainPlayer.GetComponent<CharacterStatus>();
            if (s != null) {
                s.refreshScale();
            }
        }
    }
    
    public void OnShowWarnTex(SceneInfoParams sceneInfo, bool setSize) {
        GameData.battleSceneNGUI.ShowSceneInfo(sceneInfo.Manager, sceneInfo.Color, setSize);
    }

    /// <summary>
    /// When CheckFirstTimeInCareer is true in endless challenge mode, the endless goal text is
    /// shown enlarged with a 3 s timeout; otherwise the current target text is shown for 2 s.
    /// </summary>
    public void ShowHeadWord() {
        string warnTex = string.Empty;
        bool setSize = false;
        int timeOut = 0;
        
        if (CommonFunction.CheckFirstTimeInCareer() 
            && GlobalPlayerInfo.instance.currentGameMode == GameMode.EndlessChallenge) {
            setSize = true;
            timeOut = 3;
            warnTex = StaticGameScripts.GetSceneScript("LoadingDescribe")
                                .GetScript("EndlessTarget");
        } else {
            timeOut = 2;
            warnTex = StaticGameScripts.GetSceneScript("LoadingDescribe")
                                .GetScript("CurrTarget");                            
        }

        OnShowWarnTex(new SceneInfoParams(warnTex, Color.yellow, timeOut), setSize);

        // Invoke finds the method by name, so renaming DisplayShowWarn stops this hide without an
        // error.
        Invoke("DisplayShowWarn", (float)timeOut);
    }

    public void DisplayShowWarn() {
        GameData.battleSceneNGUI.DisableSceneInfo();
    }

    /// <summary>
    /// The scene manager is re-read on each call; the tip key is "Tips" plus the map id, so map 3
    /// reads Tips3 from the Task script.
    /// </summary>
    public void OnShowWarnTexTwo() {
        battleScene = SceneTalkManager.instance.battleSceneManager;
        int mapId = battleScene.playerData.currentMapID;
        string warnTextTwo = StaticGameScripts.GetSceneScript("Task").GetScript("Tips" + mapId);
        GameData.battleSceneNGUI.ShowSceneInfo(warnTextTwo, Color.yellow, false);
    }

    public IEnumerator ShowWarnWords() {
        
        // The board caption is despawned and the label text cleared only when the board exists.
        if(GameObject.Find("boardSprite") != null) {
            GamePool.despawn(GameObject.Find("boardSprite"));
            
            GameObject labSceneInfo = GameObject.Find("labSceneInfo");
            if(labSceneInfo != null) {
                labSceneInfo.GetComponentInChildren<UILabel>().text = string.Empty;
            }
        }
        playerData = GlobalPlayerInfo.instance;

        ShowHeadWord();

        yield return new WaitForSeconds(delay);

        OnShowWarnTexTwo();

        yield return new WaitForSeconds(delay);

        DisplayShowWarn();
        
        // Collect maps get an extra mission message one delay later; StartCoroutine by name needs
        // isEscortType to keep its name.
        if(StaticGameData.GetMapData(playerData.currentMapID).MapType == GamePlayMode.Collect) {
            StartCoroutine("isEscortType");   
        }
        
        // Requires a scene object named BattleSceneManager that carries that component.
        GameObject.Find("BattleSceneManager").GetComponent<BattleSceneManager>().OnCameraAnimationEnd();
    }

    public void IsShowWarn() {
        Debug.Log("IsShowWarn");
        if(CommonFunction.IsMapFinished()) {
            delay = 0.9f;
        } else {
            delay = 1.0f;
        }
        
        if(battleScene != null) {
            battleScene.refreshCameraRotation();
        }
        
        // Started by name, so StopCoroutine("ShowWarnWords") can stop it.
        StartCoroutine("ShowWarnWords");
    }

    IEnumerator isEscortType() {
        yield return new WaitForSeconds(delay);
        string warnEscortStr = StaticGameScripts.GetSceneScript("LoadingDescribe").GetScript("CollectWordFound");
        GameData.battleSceneNGUI.ShowMissionInfo(warnEscortStr, 2.0f);
    }
}

/// <summary>
/// Text, colour and timeout bundle for OnShowWarnTex; only Manager and Color reach the display call
/// there.
/// </summary>
public class SceneInfoParams {
    private string manager;
    private Color color;
    private int timeOut;

    public SceneInfoParams(string manager, Color color, int timeOut) {
        this.manager = manager;
        this.color = color;
        this.timeOut = timeOut;
    }

    public string Manager {
        get {
            return manager;
        }
        set {
            manager = value;
        }
    }

    public Color Color {
        get {
            return color;
        }
        set {
            color = value;
        }
    }

    public int TimeOut {
        get {
            return timeOut;
        }
        set {
            timeOut = value;
        }
    }
}
