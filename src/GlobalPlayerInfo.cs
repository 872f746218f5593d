/*
 * Keeps player-wide state and handles app lifecycle events across scenes. Awake registers the
 * static instance, loads scripts in the resolved language, starts the network check and task
 * modules, builds a GUI style and keeps the object alive through level loads. On one pay channel,
 * Awake also reads a music switch from the Android activity. Volume, selected character and map
 * progress are stored in PlayerStoreData.Instance, not here. OnGUI turns the Escape key into a
 * battle pause or a channel-specific exit flow, and alert answers go to listener methods that
 * unregister themselves.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using VelteLix;

public class GlobalPlayerInfo : MonoBehaviour
{
    /// <summary>
    /// Set in the Inspector. It picks the exit flow OnGUI runs, and whether Awake and
    /// OnApplicationPause call into the Android activity or the NbSdkPayAgent.
    /// </summary>
    public IAPPlugin payChannel;
    public Font font;

    /// <summary>
    /// Awake assigns it, so it stays null until then; anything reading instance early in startup
    /// must handle null.
    /// </summary>
    private static GlobalPlayerInfo _instance = null;
    public static GlobalPlayerInfo instance
    {
        get
        {
            if (_instance == null)
            {
                return null;
            }
            return _instance;
        }
    }
    /// <summary>
    /// Language resolves and caches this while it equals ScriptLanguage.Default.
    /// </summary>
    ScriptLanguage language;

    /// <summary>
    /// These scene defaults last as long as this object, which survives level loads, so values set
    /// in one scene can be read in the next.
    /// </summary>
    public ShopSceneInfo shopSceneInfo = new ShopSceneInfo();
    public SelectCharSceneInfo selectCharSceneInfo = new SelectCharSceneInfo();
    public SelectLevelSceneInfo selectSceneInfo = new SelectLevelSceneInfo();

    /// <summary>
    /// Resolves only once: a Chinese system language gives Chinese and any other gives English. The
    /// result is cached, so later changes to the system language are ignored.
    /// </summary>
    public ScriptLanguage Language
    {
        get
        {
            if (language == ScriptLanguage.Default)
            {
                if (Application.systemLanguage == SystemLanguage.Chinese)
                    language = ScriptLanguage.Chinese;
                else
                    language = ScriptLanguage.English;
            }
            return language;
        }
    }

    public float SoundVol
    {
        get
        {
            return PlayerStoreData.Instance.settings.sound;
        }
        set
        {
            PlayerStoreData.Instance.settings.sound = value;
        }
    }

    /// <summary>
    /// The setter stores the value, then applies it to this object's SoundFXController and to the
    /// main camera's SoundFXController if the camera has one. The getter only reads the stored
    /// setting.
    /// </summary>
    public float MusicVol
    {
        get
        {
            return PlayerStoreData.Instance.settings.music;
        }
        set
        {
            PlayerStoreData.Instance.settings.music = value;
            GetComponent<SoundFXController>().Volume = value;
            SoundFXController bgMusicController = Camera.mainCamera.GetComponent<SoundFXController>();
            if (bgMusicController)
            {
                bgMusicController.Volume = value;
            }
        }
    }

    /// <summary>
    /// Unlocks the map after currentMapID unless it is the last map of its scene. Returns
    /// UnlockMap's result, 101 for map 6601, or -1 at the end of a scene. mapIndex comes from
    /// subtracting sceneID * 100, and 2 more in scene 11. For example, if GetSceneID gives 3 for
    /// map 305, mapIndex is 5: if scene 3 lists 5 maps the result is -1, otherwise map 306 is
    /// unlocked.
    /// </summary>
    public int UnlockNextMission()
    {
        if (currentMapID == 6601)
        {
            Debug.Log("UnlockNextMission FirstPlayMapID:" + currentMapID);
            return 101;
        }
        int sceneID = MapData.GetSceneID(currentMapID);

        Debug.Log(" currentMapID =" + currentMapID);
        int mapIndex = 0;
        if (sceneID == 11)
        {
            mapIndex = currentMapID - sceneID * 100 - 2;
        }
        else
        {
            mapIndex = currentMapID - sceneID * 100;
        }
        Debug.Log("UnlockNextMission  mapIndex=" + mapIndex);
        if (StaticGameData.SceneDatas[sceneID - 1].maps.Count != mapIndex)
        {
            return PlayerStoreData.Instance.UnlockMap(currentMapID + 1);
        }
        return -1;
    }
    [HideInInspector]
    public string nextLevelName;
    [HideInInspector]
    public string lastLevelName;
    [HideInInspector]
    public int currentMapID; // Current selected map ID
    [HideInInspector]
    public GameMode currentGameMode;
    [HideInInspector]
    public bool RemoveExperienceWeapon;

    public int SelectedCharID
    {
        get
        {
            return PlayerStoreData.Instance.selectedCharID;
        }
        set
        {
            PlayerStoreData.Instance.selectedCharID = value;
        }
    }

    /// <summary>
    /// Converts the 1-based selected character ID to a charData index, so ID 2 reads charData[1].
    /// </summary>
    [Obsolete("Using LocalStoredData.Instance Instead")]
    public CharacterStoreData SelectedCharData
    {
        get
        {
            return PlayerStoreData.Instance.charData[PlayerStoreData.Instance.selectedCharID - 1];
        }
    }

    /// <summary>
    /// Holds a character ID (index + 1). UnlockCharacter sets it and unlockCharacter reads it when
    /// the alert is answered; 0 means no character.
    /// </summary>
    int unlockCharID = 0;

    /// <summary>
    /// On first access, groups PlayerStoreData.mapData by scene ID and caches the result. Maps
    /// added to mapData later do not appear in the cached lists.
    /// </summary>
    private Dictionary<int, List<MapStoreData>> MapAccess
    {
        get
        {
            if (mapAccess == null)
            {
                mapAccess = new Dictionary<int, List<MapStoreData>>();
                foreach (var mapData in PlayerStoreData.Instance.mapData)
                {
                    int sceneID = MapData.GetSceneID(mapData.mapID);
                    if (!mapAccess.ContainsKey(sceneID))
                        mapAccess.Add(sceneID, new List<MapStoreData>());
                    mapAccess[sceneID].Add(mapData);
                }
            }
            return mapAccess;
        }
    }

    Dictionary<int, List<MapStoreData>> mapAccess;

    public bool lastMissionSuccess;
    /// <summary>
    /// Static, so the flag outlives scene changes and this component instance.
    /// </summary>
    public static bool _reBackNeedRestorePanel;
    public static bool ReBackNeedRestorePanel
    {
        get
        {
            return _reBackNeedRestorePanel;
        }
        set
        {
            _reBackNeedRestorePanel = value;
        }
    }

    /// <summary>
    /// _instance is assigned first because the script load below reads instance.Language through
    /// the static property.
    /// </summary>
    void Awake()
    {
        Debug.Log("GlobalPlayerInfo Awake");
        _instance = this;

        CommonFunction.getMobilePhoneType();

        // -1 stops the screen from dimming while the app runs; OnApplicationQuit and pausing
        // restore the system setting.
        Screen.sleepTimeout = -1;

        GameObject obj = GameObject.Find("GlobalData");

        StaticGameScripts.LoadScriptResource(instance.Language);
        XMLBeanLoader.loadAll();

        StartCoroutine(CheckNetwork.Instance.Check());
        // Keeps this object, its scene info and its Escape handling alive across level loads.
        DontDestroyOnLoad(this.gameObject);
        InitModule();
        CommonFunction.InitAchieveInfoItem();

        infoMessageStyle = new GUIStyle();
        infoMessageStyle.font = font;
        infoMessageStyle.fontSize = (int)CsGUI.CY(30);
        infoMessageStyle.normal.textColor = Color.white;
        infoMessageStyle.alignment = TextAnchor.MiddleCenter;
        infoMessageStyle.fontStyle = FontStyle.Bold;
        infoMessageStyle.richText = true;
        infoMessageStyle.wordWrap = true;

        // Applies the stored music volume to this object's SoundFXController at startup;
        // MusicVol's setter does the same on later changes.
        GetComponent<SoundFXController>().Volume = MusicVol;

        CsConst.RefreshNotificationPush();
        // For this pay channel, the Android activity's getMusicEnabled answer overrides the stored
        // volumes. "false" silences them through setVoiceZero. Any other answer replaces settings
        // with a fresh GameSetting, but only when both music and sound are 0.
        if (instance.payChannel == IAPPlugin.MobileJDPay)
        {
            string str = string.Empty;
            using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    str = activity.Call<string>("getMusicEnabled");
                    Debug.Log("音效开关：" + str);

                    if (str == "false")
                    {
                        if (PlayerStoreData.Instance.settings != null)
                        {
                            PlayerStoreData.Instance.settings.setVoiceZero();
                        }
                    }
                    else
                    {
                        if (PlayerStoreData.Instance.settings != null
                            && PlayerStoreData.Instance.settings.music == 0
                            && PlayerStoreData.Instance.settings.sound == 0)
                        {
                            PlayerStoreData.Instance.settings = new GameSetting();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Time.time of the last handled Escape press, used to ignore presses within one second of it.
    /// </summary>
    private float _lastQuitApplicationTime;

    void OnEnable()
    {
        Debug.Log("OnEnable :"+gameObject.name);
    }
    void OnDisable()
    {
        Debug.Log("OnEnable :"+gameObject.name);
    }

    void OnDestroy()
    {
        Debug.Log("OnDestroy :"+gameObject.name);
    }
    private GUIStyle infoMessageStyle;

    /// <summary>
    /// Does nothing while a guide runs. Inside a battle that has a battle UI, Escape pauses the
    /// battle; otherwise it starts the exit flow chosen by GameData.PTDesc and payChannel.
    /// </summary>
    void OnGUI()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("KeyCode.Escape click");

            if (GameData.isGuid)
            {
                Debug.Log("Is Guiding pause game disabled!");
                return;
            }

            // OnGUI runs several times per frame and GetKeyDown stays true for the whole frame, so
            // this one-second gate stops one press from being handled repeatedly.
            if (Time.time - _lastQuitApplicationTime < 1)
                return;

            _lastQuitApplicationTime = Time.time;

            Debug.Log("GlobalPlayerInfo quit application");

            GameObject battleManager = GameObject.Find("BattleSceneManager");

            // Pausing needs both the manager component and GameData.battleSceneNGUI; if either is
            // missing, the exit flow below runs even inside a battle.
            if (battleManager != null)
            {
                BattleSceneManager bsmGo = battleManager.GetComponent<BattleSceneManager>();
                if (bsmGo != null)
                {
                    Debug.Log("in battle scene");

                    BattleSceneNGUI battleSceneNgui = VelteLix.GameData.battleSceneNGUI;
                    if (battleSceneNgui != null)
                    {
                        battleSceneNgui.GetComponent<SingleBattleEventHandler>().Pause();
                        return;
                    }
                }
            }

            Debug.Log("~~~~~~~~~~~payChannel:" + payChannel);
            // This PTDesc match ignores payChannel and goes straight to the Java exit. It is
            // skipped once exitGameToJava has set exitGameFlag.
            if (VelteLix.GameData.PTDesc == "百度")
            {
                if(VelteLix.GameData.exitGameFlag)
                {
                    return;
                }
                exitGameToJava();
            }
            else
            {
                switch (payChannel)
                {
                    case IAPPlugin.NbPay:
                        GameObject.Find("I91MobileAgent").GetComponent<NbSdkPayAgent>().ShowExitZHGame();
                        break;
                    case IAPPlugin.ThreehundredAndSixty:
                        GameObject.Find("IThreeSixZeroAgent").GetComponent<ThreeSixZeroAgent>().QuitSdk();
                        break;
                    case IAPPlugin.MobileJDPay:
                        if(VelteLix.GameData.exitGameFlag)
                        {
                            return;
                        }
                        exitGameToJava();
                        break;
                    // These channels share an in-game confirm alert. existGameClick is added as
                    // listener here and removed on any answer except Y, which quits.
                    case IAPPlugin.None:
                    case IAPPlugin.IAppPay:
                    case IAPPlugin.AndriodAppPay:
                    case IAPPlugin.XiaoMiPay:
                    case IAPPlugin.UnicomPay:
                    case IAPPlugin.Unicom3Pay:
                    case IAPPlugin.EgamePay:
                    case IAPPlugin.Egame3Pay:
                    case IAPPlugin.MobileMMPay:
                        VelteLix.AlertModule.instance.confirm(StaticGameScripts.GetSceneScript("Setting").GetScript("QuitGame"), null, null);
                        VelteLix.AlertModule.instance.addEventListener(VelteLix.Events.ALERT_EVENT, existGameClick);
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Reads the button name from evt.data. "Y" quits without hiding the alert or removing the
    /// listener; any other answer hides the alert and unregisters this handler.
    /// </summary>
    private void existGameClick(VelteLix.Events evt)
    {
        string actionName = (string)evt.data["button"];

        Debug.Log("button:" + actionName);

        if (actionName == "Y")
        {
            Application.Quit();
            Debug.Log("Application.Quit");
            return;
        }

        VelteLix.AlertModule.instance.hide();
        VelteLix.AlertModule.instance.removeEventListener(VelteLix.Events.ALERT_EVENT, existGameClick);
    }

    /// <summary>
    /// Calls exitGame on the current Android activity, then sets exitGameFlag so later Escape
    /// presses on these paths return early.
    /// </summary>
    private void exitGameToJava()
    {
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            Debug.Log("~~~~~~~~~~~exitGameToJava2");
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                Debug.Log("~~~~~~~~~~~exitGameToJava3");
                activity.Call("exitGame");
            }
        }
        VelteLix.GameData.exitGameFlag = true;
    }

    void OnApplicationQuit()
    {
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
    }

    /// <summary>
    /// Runs after each level load on this persistent object. Portrait autorotation is turned off
    /// each time, before the unlock check.
    /// </summary>
    void OnLevelWasLoaded()
    {
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;

        if (Application.loadedLevelName != "SelectCharacter" || Application.loadedLevelName != "Loading")
        {
            CheckUnlockState();
        }
    }


    /// <summary>
    /// On resume, restores the no-sleep timeout and orientation, reinitialises the task modules and
    /// checks the network again. On pause, restores the system sleep setting; for NbPay it also
    /// tells the agent found by name to pause its UI page.
    /// </summary>
    void OnApplicationPause(bool bPause)
    {
        CsConst.RefreshNotificationPush();
        if (!bPause)
        {
            Screen.sleepTimeout = -1;
            CsConst.AdaptScreenOrientation();
            TaskModule.Instance.Init();
            DailyTaskModule.Instance.DailyTaskInit();
            StartCoroutine(CheckNetwork.Instance.Check());
        }
        else
        {
            Screen.sleepTimeout = SleepTimeout.SystemSetting;

            if(instance.payChannel == IAPPlugin.NbPay)
            {
                GameObject.Find("I91MobileAgent").GetComponent<NbSdkPayAgent>().UIPause91UIPage();
            }
        }
    }

    void InitModule()
    {
        TaskModule.Instance.Init();
        DailyTaskModule.Instance.DailyTaskInit();

    }

    /// <summary>
    /// Checks charData positions 1, 2 and 3 in that order and acts only on the first locked one.
    /// For positions 2 and 3 it counts maps with exactly three stars.
    /// </summary>
    void CheckUnlockState()
    {
        if (PlayerStoreData.Instance.charData[1].isLocked)
        {

        }
        else if (PlayerStoreData.Instance.charData[2].isLocked)
        {
            int buletAmount = 0;
            foreach (var mapData in PlayerStoreData.Instance.mapData)
            {
                if (mapData.star == 3)
                    buletAmount++;
            }
        }
        else if (PlayerStoreData.Instance.charData[3].isLocked)
        {
            int buletAmount = 0;
            foreach (var mapData in PlayerStoreData.Instance.mapData)
            {
                if (mapData.star == 3)
                    buletAmount++;
            }
        }
    }

    /// <summary>
    /// id is a charData index; the character ID passed to Counter and stored in unlockCharID is id
    /// + 1. The confirm alert is shown and its listener added before saving. When the resulting ID
    /// is 4, gun 51 is granted if not already owned.
    /// </summary>
    void UnlockCharacter(int id)
    {
        PlayerStoreData.Instance.charData[id].isLocked = false;
        Counter.OnUnlockChar(id + 1);


        VelteLix.AlertModule.instance.confirm(StaticGameScripts.GetSceneScript("Global").GetScript("Check"), null, null);
        VelteLix.AlertModule.instance.addEventListener(VelteLix.Events.ALERT_EVENT, unlockCharacter);
        if (id + 1 == 4 && !PlayerStoreData.Instance.HasGun(51))
        {
            PlayerStoreData.Instance.BuyGun(51);
        }
        unlockCharID = id + 1;
        PlayerStoreData.Instance.SaveData();
    }

    /// <summary>
    /// Always hides the alert and unregisters itself first. Y selects the unlocked character (the
    /// current one stays when unlockCharID is 0) and loads SelectHero; any other answer clears
    /// selectCharSceneInfo.defaultCharID.
    /// </summary>
    private void unlockCharacter(VelteLix.Events evt)
    {
        string actionName = (string)evt.data["button"];

        VelteLix.AlertModule.instance.hide();
        VelteLix.AlertModule.instance.removeEventListener(VelteLix.Events.ALERT_EVENT, unlockCharacter);
        if (actionName == "Y")
        {
            PlayerStoreData.Instance.selectedCharID = (unlockCharID != 0) ? unlockCharID : PlayerStoreData.Instance.selectedCharID;

            SceneTools.LoadLevel("SelectHero");
        }
        else
        {
            selectCharSceneInfo.defaultCharID = 0;
        }
    }

    /// <summary>
    /// Public defaults that can be changed in the Inspector; playTimeInSec starts at 6 * 60 = 360
    /// seconds.
    /// </summary>
    public int playedSceneCountSinceLastAlert = 3;
    public int playedSceneCountSinceLastPromote = 2;
    public int playTimeInSec = 6 * 60;
}
