using CodeStage.AntiCheat.ObscuredTypes;
using VelteLix;
using NetTime;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// XmlSerializer writes fields marked XmlAttribute as attributes of the root element and other
/// public fields as child elements. It skips members marked XmlIgnore, such as the wrapper
/// properties, so their values reach the file only through the fields behind them. Private fields
/// such as mapAccess are never written.
/// </summary>
[Serializable]
public class PlayerStoreData
{
    [XmlAttribute]
    public string cryptgold = string.Empty;
    [XmlAttribute]
    public string cryptdiamond = string.Empty;
    /// <summary>
    /// The obsolete player and hero level and experience fields remain the serialized storage that
    /// the XmlIgnore properties below read and write. The exception is level, which only holds a
    /// copy of the obscured level made by setNewCoins at save time.
    /// </summary>
    [XmlAttribute]
    [Obsolete("Use Exp Instead (for other class)")]
    public int exp = 0;
    [XmlAttribute]
    [Obsolete("Use Level Instead (for other class)")]
    public int level = 1;
    [XmlAttribute]
    [Obsolete("Use Level Instead (for other class)")]
    public int maxLevel = 1;
    //珂肯的
    [XmlAttribute]
    [Obsolete("Use Level Instead (for other class)")]
    public int cokenLevel = 1;
    [XmlAttribute]
    [Obsolete("Use Exp Instead (for other class)")]
    public int cokenExp = 0;
    //伯纳德的
    [XmlAttribute]
    [Obsolete("Use Level Instead (for other class)")]
    public int bernardLevel = 1;
    [XmlAttribute]
    [Obsolete("Use Exp Instead (for other class)")]
    public int bernardExp = 0;
    //罗伊的
    [XmlAttribute]
    [Obsolete("Use Level Instead (for other class)")]
    public int royLevel = 1;
    [XmlAttribute]
    [Obsolete("Use Exp Instead (for other class)")]
    public int royExp = 0;
    //鲁比的
    [XmlAttribute]
    [Obsolete("Use Level Instead (for other class)")]
    public int rubyLevel = 1;
    [XmlAttribute]
    [Obsolete("Use Exp Instead (for other class)")]
    public int rubyExp = 0;

    /// <summary>
    /// diamond and gold are plain mirrors of diamondObsInt and goldObsInt. setNewCoins fills them
    /// right before a save so they carry the values to disk, and setObsValue copies them back into
    /// the obscured fields after a load; runtime code reads Gold and Diamond instead.
    /// </summary>
    [XmlAttribute]
    public int diamond = 0;
    [XmlAttribute]
    public int gold = 0;
    /// <summary>
    /// One-based hero ID. SelectedChar reads charData at index selectedCharID - 1, and the hero
    /// switch statements map 1, 2, 3 and 4 to Coken, Roy, Bernard and Ruby; any other value leaves
    /// every per-hero field untouched.
    /// </summary>
    [XmlAttribute]
    public int selectedCharID = 1;
    [XmlAttribute]
    public string playerName = string.Empty;
    [XmlAttribute]
    public string nickName = string.Empty;
    [XmlAttribute]
    public string heroNickName = string.Empty;
  
    [XmlAttribute]
    public bool endlessModeUnlocked = false;
    [XmlAttribute]
    public int dailyChargeMoney = 0;
    [XmlAttribute]
    public string lastSignTime = string.Empty;

    [XmlAttribute]
    public string threeSixtyGiftGetTime = string.Empty;

    [XmlAttribute]
    public string dailyChargeLastTime = string.Empty;
    [XmlAttribute]
    public byte specSignCount = 0;
    [XmlAttribute]
    public int maxFinishedMapID = 0;
    [XmlAttribute]
    [HideInInspector]
    public int maxFinishedMapIDForSelectLevel = 0;
    /// <summary>
    /// Slot array of item IDs in which -1 marks an empty slot. A new profile gets three empty
    /// slots, and LoadData pads a two-slot array from an older save to three. XmlSerializer writes
    /// an attribute array as one space-separated list.
    /// </summary>
    [XmlAttribute]
    public int[] itemPackage = null;
    [XmlAttribute]
    public bool HasFirstCharge = false;
    //首次判断时把体验关卡的金币数扣掉，只用来第一次进入游戏界面之后使用一次
    [XmlAttribute]
    public bool OverExperiencePlayGame = false;

    [XmlAttribute]
    public bool firstPlayGame = true;
    [XmlAttribute]
    public bool PrizeLingQuState = false;
    [XmlAttribute]
    public bool PrizeLingQuSixtyState = false;
    [XmlAttribute]
    public int ShouChongGiftType = 0;
    [XmlAttribute]
    public bool[] AddUpGetPrizeStates = new bool[6] { false, false, false, false, false, false };
    [XmlAttribute]
    public bool[] PrizeHaveOrNo = new bool[6] { false, false, false, false, false, false };
    [XmlAttribute]
    public int LocateItem = -1;
    [XmlAttribute]
    public bool SelectLevelState = false;
    [XmlAttribute]
    public int CumulaRecharge = 0;
    [XmlAttribute]
    public int CumulaFinal = 0;
    [XmlAttribute]
    public bool CanCreateBoxWeapon = true;
    [XmlAttribute]
    public int getLianXuGain = 0;
    //加入普通模式下通过章节数做对应的解锁系统的标志位
    [XmlAttribute]
    public int latestShowUnlockAlertSceneID = 1;
    [XmlAttribute]
    public bool HasDownloadExtendPackage = false;

    [XmlAttribute]
    public bool HasDownloadNewPackage = false;
    [XmlAttribute]
    public bool EndlessHasUnlock = false;
    [XmlAttribute]
    public int ChallengeEndlessTimes = 0;//无尽关卡挑战的次数
    [XmlAttribute]
    public bool AssignSceneUnLock = false;
    [XmlAttribute]
    public int EndlessTimesToday = 0;
    [XmlAttribute]
    public bool isNewTask = false;
    [XmlAttribute]
    public bool isGiftTask = false;
    //标记打开成就界面的数量，为0时置空
    [XmlAttribute]
    public int isNewAchieveNum = 0;
    [XmlAttribute]
    public bool isYiJiaoRecharge = false;
    [XmlAttribute]
    public bool isFirstGetLoginGift = false;
    [XmlAttribute]
    public bool isFirstLoginGiftClose = false;
    [XmlAttribute]
    public int FirstPlayBattleTime = 45;//第一次进入战斗时默认的播放动画的时间
    //新手引导的时候玩家选择试射的武器ID
    [XmlAttribute]
    public int FirstPlayTryGunID = 0;
    //新手引导的时候玩家选择购买的武器ID
    [XmlAttribute]
    public int FirstPlayBuyGunID = 0;

    //标记是否已领取兑换礼包
    [XmlAttribute]
    public bool haveDuiHuanGift = false;

    /// <summary>
    /// Scene-download tracking. LoadData resets loadSceneFirstFlag, loadSceneFlag, loadSceneID and
    /// loadSceneCount to false, false, 1 and 1 whenever the stored loadSceneFirstVersion differs
    /// from GameData.Version or is still "0".
    /// </summary>
    [XmlAttribute]
    public int loadSceneID = 1;
    [XmlAttribute]
    public bool loadSceneFirstFlag = false;
    [XmlAttribute]
    public bool loadSceneFlag = false;
    [XmlAttribute]
    public int loadSceneCount = 1;
    [XmlAttribute]
    public string loadSceneFirstVersion = "0";
    [XmlAttribute]
    public string loadSceneVersion = "0";
    [XmlAttribute]
    public bool installSceneFlag = false;

    [XmlAttribute]
    public string LastLuckyWheelDay = string.Empty;

    [XmlAttribute]
    public int LastDayLuckyWheelCount = 0;

    /// <summary>
    /// The default profile built in LoadData creates each of these records and lists except
    /// guideIdentifierList; the per-hero innate lists below also start null until updateHeroInnate
    /// assigns them.
    /// </summary>
    public GameSetting settings = null;
    public CharacterStoreData[] charData = null;
    public List<MapStoreData> mapData = null;
    public TaskStoreData taskData = null;
    public AchieveStoreData achieveData = null;
    public DailyTaskStoreData dailyTaskData = null;
    public string nextInnateCD = "";
    public List<CharacterInnateData> innateList = null;
    public List<CharacterArmData> gunPack = null;
    public List<CharacterItemData> itemsList = null;
    public List<GuideIdentifier> guideIdentifierList = null;
    /// <summary>
    /// Guide IDs not yet shown. A new profile starts with 0 through 11, HasGuide tests membership,
    /// and RunGuide removes an ID once its guide runs.
    /// </summary>
    public List<int> remainGuides = null;
    public List<int> avaliableLoadingInfoIDs = null;

    public List<int> UnLockMapIDs = new List<int>();
    [XmlAttribute]
    public bool tuiSongBuyMoney = false;
    
    public int CurrentID;
    public int EnterBattleCount;
    public int EnterStartCount;
    public int AlertYiJiaoGiftCount = 0;
    /// <summary>
    /// updateHeroInnate points the selected hero's field at the shared innateList object itself
    /// rather than a copy, so several of these fields can end up referring to the same list.
    /// </summary>
    public List<CharacterInnateData> cokenInnateList = null;
    public List<CharacterInnateData> royInnateList = null;
    public List<CharacterInnateData> bernardInnateList = null;
    public List<CharacterInnateData> rubyInnateList = null;
    [XmlAttribute]
    public bool isFinish = false;

    /// <summary>
    /// Debounce timer shared by the singleton, created once in LoadData with saveTimerHandler as
    /// its listener. It must exist before SaveData runs, which is why LoadData creates it before
    /// any Gold or Diamond assignment.
    /// </summary>
    private static Timer _saveTimer = null;
    private static int _countTimer;
    private static bool savaDataFlag;
    /// <summary>
    /// Per-scene index over mapData, built on first use by MapAccess. After that only UnlockMap
    /// keeps it in step by adding each new map to both collections, so maps added to mapData any
    /// other way do not show up in access checks.
    /// </summary>
    private Dictionary<int, List<MapStoreData>> mapAccess;
    public bool AutoFire = true;

    /// <summary>
    /// Runtime storage for gold, diamond and level, reached through Gold, Diamond and Level;
    /// ObscuredInt converts implicitly to and from int.
    /// </summary>
    public ObscuredInt goldObsInt = 0;
    public ObscuredInt diamondObsInt = 0;
    public ObscuredInt levelbsInt = 1;
    /// <summary>
    /// Singleton slot filled by LoadData; Instance calls LoadData only while this is null.
    /// </summary>
    private static PlayerStoreData m_StoredData = null;

    /// <summary>
    /// Backup copy of the two currencies, written by the Gold and Diamond setters and saved to
    /// BackUpMoneyFliePath with every main save. It must be non-null before either setter runs,
    /// since both assign into it.
    /// </summary>
    public static BackUpMoney backUpMoneyData = null;

    /// <summary>
    /// Each setter raises its event after the new value has been stored, so a handler that reads
    /// the property back sees the new value.
    /// </summary>
    public event OnPlayerValueChanged onExpChanged;
    public event OnPlayerValueChanged onLevelChanged;
    public event OnPlayerValueChanged onGoldChanged;
    public event OnPlayerValueChanged onDiamondChanged;
    /// <summary>
    /// Level reads and writes the obscured copy, not the plain level field, which is refreshed only
    /// at save time.
    /// </summary>
    [XmlIgnore]
    public int Level
    {
        get
        {
            return levelbsInt;
        }
        set
        {
            levelbsInt = value;
            if (onLevelChanged != null)
            {
                onLevelChanged(value);
            }
        }
    }
    /// <summary>
    /// Exp stores straight into the plain exp field without clamping, unlike the hero experience
    /// setters, and raises onExpChanged afterwards.
    /// </summary>
    [XmlIgnore]
    public int Exp
    {
        get { return exp; }
        set
        {
            exp = value;

            if (onExpChanged != null)
            {
                onExpChanged(value);
            }
        }
    }
    /// <summary>
    /// MaxLevel notifies Counter.OnCharLvlup only when the new value is higher than the stored one;
    /// lowering it or setting the same value just stores it. Reading Instance in the check loads
    /// the save if no singleton is held yet.
    /// </summary>
    [XmlIgnore]
    public int MaxLevel
    {
        get
        {
            return maxLevel;
        }
        set
        {
            Debug.Log("maxLevel is changed");
            if (value > this.maxLevel && Instance != null)
            {
                Counter.OnCharLvlup(value);
            }
            maxLevel = value;
        }
    }
    //珂肯的
    [XmlIgnore]
    public int CokenLevel
    {
        get { return cokenLevel; }
        set
        {
            Debug.Log("cokenLevel is changed");
            cokenLevel = value;
        }
    }
    /// <summary>
    /// Each hero experience setter clamps negatives to 0, so when addHeroLevel subtracts a level
    /// cost of 100 from a hero holding 40 the result is 0 rather than -60.
    /// </summary>
    [XmlIgnore]
    public int CokenExp
    {
        get { return cokenExp; }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            cokenExp = value;
        }
    }

    [XmlIgnore]
    public int BernardLevel
    {
        get { return bernardLevel; }
        set
        {
            Debug.Log("bernardLevel is changed");
            bernardLevel = value;
        }
    }
    [XmlIgnore]
    public int BernardExp
    {
        get { return bernardExp; }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            bernardExp = value;
        }
    }


    [XmlIgnore]
    public int RoyLevel
    {
        get { return royLevel; }
        set
        {
            Debug.Log("royLevel is changed");
            royLevel = value;
        }
    }
    [XmlIgnore]
    public int RoyExp
    {
        get { return royExp; }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            royExp = value;
        }
    }


    [XmlIgnore]
    public int RubyLevel
    {
        get { return rubyLevel; }
        set
        {
            Debug.Log("rubyLevel is changed");
            rubyLevel = value;
        }
    }
    [XmlIgnore]
    public int RubyExp
    {
        get { return rubyExp; }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            rubyExp = value;
        }
    }

    /// <summary>
    /// Gold clamps negatives to 0. Only when the clamped value exceeds the current amount does it
    /// start Counter.OnGetGold on the main tick's coroutine runner with the gain: going from 100 to
    /// 150 passes 50, while spending passes nothing. Unlike Diamond, it does not request a save.
    /// </summary>
    [XmlIgnore]
    public int Gold
    {
        get
        {
            return goldObsInt;
        }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            if (value > this.Gold)
            {
                if (Main.instance.mainTick != null)
                {
                    Main.instance.mainTick.StartCoroutine(Counter.OnGetGold(value - this.Gold));
                   
                }
            }
            // The backup is updated before the obscured field, so both hold the new amount by the
            // time onGoldChanged fires.
            backUpMoneyData.Glod = value;
            goldObsInt = value;
            if (onGoldChanged != null)
            {
                onGoldChanged(value);
            }
        }
    }
    /// <summary>
    /// Diamond clamps negatives to 0, mirrors the value into the backup, updates the obscured field
    /// and raises onDiamondChanged. It then calls SaveData, so every diamond change schedules a
    /// debounced write.
    /// </summary>
    [XmlIgnore]
    public int Diamond
    {
        get
        {
            return diamondObsInt;
        }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            if (value == 0)
            {
                Debug.Log("~~~~~~~~~~~~~当前钻石数量："+value);
            }
            backUpMoneyData.Diamond = value;
            diamondObsInt = value;
            if (onDiamondChanged != null)
            {
                onDiamondChanged(value);
            }
            this.SaveData();
            
        }
    }

    /// <summary>
    /// Fraction of the current level's requirement already earned: 30 exp against a
    /// StaticGameData.GetLevelExp(Level) of 120 gives 0.25.
    /// </summary>
    [XmlIgnore]
    public float ExpPercentage
    {
        get { return (float)Exp / (float)StaticGameData.GetLevelExp(Level); }
    }

    /// <summary>
    /// Indexes by position, not by charID, so it relies on slot i holding hero i + 1, as
    /// initCharData arranges. getCharData instead searches by charID and returns null when no slot
    /// matches.
    /// </summary>
    [XmlIgnore]
    public CharacterStoreData SelectedChar
    {
        get { return charData[selectedCharID - 1]; }
    }

    public CharacterStoreData getCharData(int charID)
    {
        for (int i = 0; i < charData.Length; i++)
        {
            if (charData[i].charID == charID)
            {
                return charData[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Groups each map under MapData.GetSceneID(map.mapID) the first time it is read; mapData must
    /// be non-null by then.
    /// </summary>
    private Dictionary<int, List<MapStoreData>> MapAccess
    {
        get
        {
            if (mapAccess == null)
            {
                mapAccess = new Dictionary<int, List<MapStoreData>>();
                foreach (MapStoreData map in mapData)
                {
                    int sceneID = MapData.GetSceneID(map.mapID);
                    if (!mapAccess.ContainsKey(sceneID))
                        mapAccess.Add(sceneID, new List<MapStoreData>());
                    mapAccess[sceneID].Add(map);
                }
            }

            return mapAccess;
        }
    }

    /// <summary>
    /// Reading Instance is what loads the save. LoadData itself reads Instance near its end, and by
    /// that point m_StoredData is set, so no second load starts.
    /// </summary>
    public static PlayerStoreData Instance
    {
        get
        {
            if (m_StoredData == null) LoadData();
            return m_StoredData;
        }
    }

    /// <summary>
    /// SaveData writes nothing itself. It zeroes GameData.frameCount, raises GameData.saveCheck and
    /// starts or resets the timer, so a burst of calls collapses into one later write by
    /// saveTimerHandler.
    /// </summary>
    public void SaveData()
    {

        Debug.Log("SaveData");

        GameData.frameCount = 0; //时间计时器 
        GameData.saveCheck = true;
        if (!_saveTimer.running)
        {
            _saveTimer.start();
        }
        else
        {
            _saveTimer.reset();
        }
    }

    /// <summary>
    /// LoadData creates and starts the save timer, chooses a file, loads and repairs it, and builds
    /// a default profile when nothing was loaded. Any exception is logged with Debug.LogException
    /// and not rethrown.
    /// </summary>
    private static void LoadData()
    {
        try
        {
            if (_saveTimer == null)
            {
                _saveTimer = new Timer(2000, 0);
                _saveTimer.addEventListener(Events.TIMER, saveTimerHandler);
            }
            _saveTimer.start();
            Debug.Log("读取配置文件.");
           
            string tempPlayerFilePath = string.Empty;
            // Candidates are all PlayerData*.xml files in the persistent data path, matching the
            // per-version names FilePath builds. The path remembered under the PlayerPrefs key
            // PlayerData, which is stored after each successful write, wins when it is among them;
            // otherwise the last entry GetFiles returns is used.
            string[] fileNames = Directory.GetFiles(Application.persistentDataPath, "PlayerData*.xml");
            if (PlayerPrefs.GetString("PlayerData") != null)
            {
                if (fileNames.Length > 0)
                {
                    for (int i = 0; i < fileNames.Length; ++i)
                    {
                        if (fileNames[i].Equals(PlayerPrefs.GetString("PlayerData")))
                        {
                            tempPlayerFilePath = PlayerPrefs.GetString("PlayerData");
                            break;
                        }
                    }
                    if (tempPlayerFilePath.Equals(string.Empty))
                    {
                        tempPlayerFilePath = fileNames[fileNames.Length - 1];
                    }
                }
            }
            else
            {
                if (fileNames.Length > 0)
                {
                    tempPlayerFilePath = fileNames[fileNames.Length - 1];
                }
            }

            // When no candidate was found the path stays empty, File.Exists is false, and control
            // falls through to the default-profile branch.
            if (File.Exists(tempPlayerFilePath))
            {
                m_StoredData = LoadStoredDataManager.DecryptAndDeserialize(tempPlayerFilePath);
                Debug.Log("读取配置文件成功.");
                if (m_StoredData.Diamond != backUpMoneyData.Diamond)
                {
                }
                if (m_StoredData.Gold != backUpMoneyData.Glod)
                {
                }

                // A save from another version, or one whose loadSceneFirstVersion is still "0",
                // has its scene-download state reset; the "0" case also stamps the field to "1".
                if (m_StoredData.loadSceneFirstVersion != GameData.Version )
                {
                    Debug.Log("当前场景版本不是最新版本，修改下载版本标志位为false，提示需要下载版本2");
                    m_StoredData.loadSceneFirstFlag = false;
                    m_StoredData.loadSceneFlag = false;
                    m_StoredData.loadSceneID = 1;
                    m_StoredData.loadSceneCount = 1;
                }

                if (m_StoredData.loadSceneFirstVersion == "0")
                {
                    m_StoredData.loadSceneFirstVersion = "1";
                    m_StoredData.loadSceneFirstFlag = false;
                    m_StoredData.loadSceneFlag = false;
                    m_StoredData.loadSceneID = 1;
                    m_StoredData.loadSceneCount = 1;
                }

                // Clamping goes through the setters, so it also writes the backup and, for
                // Diamond, schedules a save; backUpMoneyData must already be loaded for these
                // assignments to work.
                if (m_StoredData.Diamond < 0) 
                {
                    m_StoredData.Diamond = 0;
                }
                if (m_StoredData.Gold < 0) 
                {
                    m_StoredData.Gold = 0;
                }
            }
            Debug.Log("FilePath:"+FilePath +" m_StoredData:"+m_StoredData);
            if (m_StoredData == null)
            {
                Debug.Log("读取配置文件失败或第一次进入游戏,重新开始.");
                // The backup record is created before Diamond and Gold are assigned below, because
                // both setters write into it.
                backUpMoneyData = new BackUpMoney();
                m_StoredData = new PlayerStoreData();
                // initCharData returns null when the character table fails to load.
                m_StoredData.charData = initCharData();
                m_StoredData.itemPackage = new int[3];
                m_StoredData.itemPackage[0] = -1;
                m_StoredData.itemPackage[1] = -1;
                m_StoredData.itemPackage[2] = -1;
                m_StoredData.settings = new GameSetting();
                m_StoredData.innateList = new List<CharacterInnateData>();
                m_StoredData.itemsList = new List<CharacterItemData>();
                m_StoredData.mapData = new List<MapStoreData>();
                // Map 101 matches the entry map IsSceneAccessable computes for scene 1 (1 * 100 +
                // 1), so a new profile starts with scene 1 open, with 0 stars and a best time of
                // 0.
                m_StoredData.mapData.Add(new MapStoreData(101, 0, 0));
                m_StoredData.taskData = new TaskStoreData();
                m_StoredData.achieveData = new AchieveStoreData();
                m_StoredData.dailyTaskData = new DailyTaskStoreData();
                m_StoredData.gunPack = new List<CharacterArmData>();
                m_StoredData.gunPack.Add(new CharacterArmData(GameConstants.DefaultGunID, 0));
                // The Diamond setter already calls SaveData here, which is why the timer had to be
                // created at the top of LoadData.
                m_StoredData.Diamond = CommonFunction.GetInitDiamond();
                m_StoredData.Gold = CommonFunction.GetInitGold();
                m_StoredData.loadSceneFirstVersion = "1";
                Debug.Log("FilePath:" + FilePath + " Diamond:" + m_StoredData.Diamond);
                m_StoredData.loadSceneFlag = false;
                m_StoredData.remainGuides = new List<int>();

                // Seeds guide IDs 0 through 11 as pending.
                for (int i = 0; i < 12; i++)
                {
                    m_StoredData.remainGuides.Add(i);
                    Debug.Log("~~~~~~~~~~~~~~~~~~~~~~i:"+i);
                }

                m_StoredData.avaliableLoadingInfoIDs = new List<int>();
                m_StoredData.UnLockMapIDs = new List<int>();

            }
            // Older saves with a two-slot itemPackage gain a third slot set to -1; both loaded and
            // freshly built profiles pass through this check.
            if (Instance.itemPackage.Length.Equals(2))
            {
                List<int> tempItemPackageList = Instance.itemPackage.ToList();
                tempItemPackageList.Add(-1);
                Instance.itemPackage = tempItemPackageList.ToArray();
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }
    /// <summary>
    /// initCharData parses the Char resource as XML, preallocates 30 empty CharacterStoreData
    /// slots, and fills the slot at CharID - 1 from each child node's attributes, so every filled
    /// slot lines up with SelectedChar's indexing. Slots with no node stay default objects. A
    /// CharID outside 1 to 30 or a missing attribute throws, which is logged, and the method then
    /// returns null.
    /// </summary>
    private static CharacterStoreData[] initCharData()
    {
        try
        {
            String xmlData = String.Empty; 
            xmlData = xmlData + SceneTools.LoadResources("Char");
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xmlData);
            List<CharacterStoreData> chars = new List<CharacterStoreData>();
            for (int i = 0; i < 30; i++)
            {
                CharacterStoreData tempChar = new CharacterStoreData();
                chars.Add(tempChar);
            }
            XmlNodeList nodes = doc.DocumentElement.ChildNodes;
            foreach (XmlNode node in nodes)//CharID EnCharName GunID IsLocked
            {
                int id = StringUtil.chgInt(node.Attributes["CharID"].Value);
                string name = StringUtil.chgSpace(node.Attributes["EnCharName"].Value);
                int gun = StringUtil.chgInt(node.Attributes["GunID"].Value);
                int tryGunID = StringUtil.chgInt(node.Attributes["TryGunID"].Value);
                bool locked = StringUtil.chgBool(node.Attributes["IsLocked"].Value);
                bool useDiamond = StringUtil.chgBool(node.Attributes["UseDiamond"].Value);
                int unlockMoney = StringUtil.chgInt(node.Attributes["UnlockMoney"].Value);
                CharacterStoreData tempChar = chars[id - 1];
                tempChar.charID = id;
                tempChar.charName = name;
                tempChar.isLocked = locked;
                tempChar.TryGunID = tryGunID;
                tempChar.outfit = new CharacterOutfitData(gun);
                tempChar.endlessRecord = new EndlessChallengeRecord();
                tempChar.obtainedSkillList = new List<CharacterSkillData>();
                tempChar.useDiamond = useDiamond;
                tempChar.unlockMoney = unlockMoney;
                Debug.Log("CharID:" + id + " EnCharName:" + name + " GunID:" + gun + " IsLocked:" + locked + " UseDiamond:" + useDiamond + " UnlockMoney:" + unlockMoney);
            }

            return chars.ToArray();
        }
        catch (Exception e)
        {
            Debug.Log(e.Message + "\n" + e.StackTrace);
        }
        return null;
    }

    private static void initInnate()
    {

    }

    /// <summary>
    /// Runs on each timer event. It writes only while saveCheck is set and GameData.frameCount / 2
    /// is above 6, that is 14 or more frames counted since the last reset: 13 gives 6 and waits,
    /// while 14 gives 7 and saves. Because frameCount is zeroed after every check while a save is
    /// pending, the count has to reach 14 within one timer period.
    /// </summary>
    private static void saveTimerHandler(Events evt)
    {
        if (GameData.saveCheck == true)
        {
            int times = GameData.frameCount / 2;
            if (times > 6)
            {
                GameData.saveCheck = false;
                Debug.Log("保存数据");
                Debug.Log("1m_StoredData.loadSceneFirstFlag:" + m_StoredData.loadSceneFirstFlag + "   m_StoredData.loadSceneFlag:" + m_StoredData.loadSceneFlag);
                Instance.EncryptAndSerialize(FilePath);
            }
            GameData.frameCount = 0;
        }
        
    }

    /// <summary>
    /// Copies the plain gold, diamond and level read from the file into the obscured fields. It is
    /// the reverse of setNewCoins and has to run after deserialization; otherwise Gold, Diamond and
    /// Level keep whatever the obscured fields held.
    /// </summary>
    public static void setObsValue(PlayerStoreData playerStoreData)
    {
        playerStoreData.goldObsInt = playerStoreData.gold;
        playerStoreData.diamondObsInt = playerStoreData.diamond;
        playerStoreData.levelbsInt = playerStoreData.level;
        Debug.Log("goldObsInt:" + playerStoreData.goldObsInt + "    diamondObsInt:" + playerStoreData.diamondObsInt + "      levelbsInt:" + playerStoreData.levelbsInt);
    }
    //加密保存到xml
    private void EncryptAndSerialize(string filename)
    {
        // Serializes the whole object with XmlSerializer into a string and hands it to
        // CommonFunction.WriteFile. The backup money file is written afterwards whether or not the
        // main write succeeded.
        Debug.Log("SaveFile:"+filename);
        if (Diamond == 0)
        {
            Debug.Log("~~~~~~~~钻石被重置为0了~~~~~~~~~~~~");
        }
        Debug.Log("diamondObsInt:"+diamondObsInt+"     diamond:"+diamond);
        // setNewCoins must run first, because the plain gold, diamond and level fields are what
        // carry those values into the XML.
        setNewCoins();
        TextWriter stringWriter = new StringWriter();
        XmlSerializer serializer = new XmlSerializer(typeof(PlayerStoreData));
        serializer.Serialize(stringWriter, this);
        // Only a successful write records the filename under the PlayerData key, which LoadData
        // prefers on the next start.
        if (CommonFunction.WriteFile(filename, stringWriter.ToString(), true))
        {
            PlayerPrefs.SetString("PlayerData", filename);
        }

        SaveBackUpMoneyToXml(backUpMoneyData);
    }

    //设置游戏内的钻石金币的明文值到加密金币钻石值上
    private void setNewCoins()
    {
        // Reads each value through its property, so the plain fields receive the obscured runtime
        // values.
        gold = Gold;
        diamond = Diamond;
        level = Level;
        Debug.Log("gold:" + gold + "    diamond:" + diamond + "    level:" + level);
    }

    /// <summary>
    /// Builds a BackUpMoneys element containing one BackUpMoney element with Gold and Diamond
    /// attributes, the shape GetBackUpMoneyData reads back. It returns true whatever WriteFile
    /// reports.
    /// </summary>
    public bool SaveBackUpMoneyToXml(BackUpMoney backUpMoney)
    {
        XmlDocument backUpMoneyXmlDoc = new XmlDocument();
        backUpMoneyXmlDoc.AppendChild(backUpMoneyXmlDoc.CreateXmlDeclaration("1.0", "utf-8", null));

        XmlElement backUpMoneysElement = backUpMoneyXmlDoc.CreateElement("BackUpMoneys");
        backUpMoneyXmlDoc.AppendChild(backUpMoneysElement);

        XmlElement backUpMoneyElement = backUpMoneyXmlDoc.CreateElement("BackUpMoney");

        XmlAttribute backUpMoneyGold = backUpMoneyXmlDoc.CreateAttribute("Gold");
        backUpMoneyGold.Value = backUpMoney.Glod.ToString();
        backUpMoneyElement.Attributes.Append(backUpMoneyGold);

        XmlAttribute backUpMoneyDiamond = backUpMoneyXmlDoc.CreateAttribute("Diamond");
        backUpMoneyDiamond.Value = backUpMoney.Diamond.ToString();
        backUpMoneyElement.Attributes.Append(backUpMoneyDiamond);

        backUpMoneysElement.AppendChild(backUpMoneyElement);

        CommonFunction.WriteFile(BackUpMoneyFliePath, backUpMoneyXmlDoc.InnerXml, true);

        return true;
    }

    /// <summary>
    /// Replaces backUpMoneyData with a fresh BackUpMoney before reading, so the field is non-null
    /// even when the method returns false. An empty read deletes the backup file and returns false,
    /// and a parse error or missing node is logged and returns false. Otherwise the first node's
    /// Gold and Diamond are parsed as integers.
    /// </summary>
    public static bool GetBackUpMoneyData()
    {
        backUpMoneyData = new BackUpMoney();
        XmlDocument backUpMoneyXmlDoc = new XmlDocument();
        backUpMoneyXmlDoc.XmlResolver = null;
        try
        {
            string fileData = CommonFunction.ReadFile(BackUpMoneyFliePath);
            if (fileData == string.Empty)
            {
                Debug.Log("解密文件出错，需要删除配置文件重新启动游戏~~~");
                CommonFunction.deleteAppointFile(BackUpMoneyFliePath);
                return false;
            }
            backUpMoneyXmlDoc.LoadXml(fileData);
            
            // The XPath matches BackUpMoney children of a BackUpMoneys element at any depth; only
            // the first match is read.
            XmlNodeList backUpMoneyXmlNodeList = backUpMoneyXmlDoc.SelectNodes("//BackUpMoneys/BackUpMoney");
            backUpMoneyData.Glod = int.Parse(backUpMoneyXmlNodeList[0].Attributes["Gold"].Value);
            backUpMoneyData.Diamond = int.Parse(backUpMoneyXmlNodeList[0].Attributes["Diamond"].Value);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message + "\n" + e.StackTrace);
            return false;
        }

        Debug.Log("~~~~~~~gold:" + backUpMoneyData.Glod + "~~~~~~diamond:" + backUpMoneyData.Diamond);
        return true;
    }
    /// <summary>
    /// The file name embeds GameData.Version, so saves from different versions sit side by side and
    /// the wildcard search in LoadData sees them all.
    /// </summary>
    public static string FilePath
    {
        get { return Application.persistentDataPath + "/PlayerData" + GameData.Version + ".xml"; }
    }
    public static string BackUpMoneyFliePath
    {
        get { return Application.persistentDataPath + "/BackUpMoneyData.xml"; }
    }

    /// <summary>
    /// Returns false without adding anything once Level equals CsConst.MaxLevel. Otherwise the same
    /// amount goes to the selected hero and to the player, and each whole level requirement is paid
    /// out of both. Example: at Level 3 with a requirement of 100 and Exp 80, adding 50 gives 130;
    /// the loop takes 100, leaves 30 and moves to Level 4, and if Level 4 needs 200 it stops and
    /// returns true.
    /// </summary>
    public bool AddExp(int iExp)
    {
        if (Level == CsConst.MaxLevel)
        {
            return false;
        }

        addHeroExp(iExp);

        Exp += iExp;
        bool upLevel = false;
        // One large gain can climb several levels. The loop stops at CsConst.MaxLevel and keeps
        // any leftover experience.
        while (Level < CsConst.MaxLevel && Exp >= StaticGameData.GetLevelExp(Level))
        {
            Exp -= StaticGameData.GetLevelExp(Level);
            // The requirement is read again before Level++, so the hero pays the same amount the
            // player just paid.
            addHeroLevel(StaticGameData.GetLevelExp(Level));
            Level++;
            // setMaxLevel raises MaxLevel only past its stored value, so Counter.OnCharLvlup fires
            // once per new peak.
            setMaxLevel(Level);
            upLevel = true;
            Debug.Log("当前最大等级：" + maxLevel);
        }
        return upLevel;
    }

    //加英雄经验
    private void addHeroExp(int iExp)
    {
        // Hero experience grows only for IDs 1 to 4; any other selected ID changes player
        // experience alone.
        switch (selectedCharID)
        {
            case 1:
                CokenExp += iExp;
                break;
            case 2:
                RoyExp += iExp;
                break;
            case 3:
                BernardExp += iExp;
                break;
            case 4:
                RubyExp += iExp;
                break;
        }
    }

    //加英雄等级
    private void addHeroLevel(int levelExp)
    {
        // Mirrors one player level-up onto the selected hero: it subtracts the player's
        // requirement, clamped at 0 by the setter, and adds one hero level.
        switch (selectedCharID)
        {
            case 1:
                CokenExp -= levelExp;
                CokenLevel += 1;
                Debug.Log("CokenLevel:" + CokenLevel);
                break;
            case 2:
                RoyExp -= levelExp;
                RoyLevel += 1;
                Debug.Log("RoyLevel:" + RoyLevel);
                break;
            case 3:
                BernardExp -= levelExp;
                BernardLevel += 1;
                Debug.Log("BernardLevel:" + BernardLevel);
                break;
            case 4:
                RubyExp -= levelExp;
                RubyLevel += 1;
                Debug.Log("RubyLevel:" + RubyLevel);
                break;
        }
    }

    //快速升级是否需要钻石
    public bool fastLevelNeedDiamond()
    {
        // Returns true when Diamond covers StaticGameData.GetLevelDiamond(Level) and false
        // otherwise; for example, 50 diamonds against a cost of 60 gives false.
        if (Diamond < StaticGameData.GetLevelDiamond(Level))
        {
            return false;
        }
        return true;
    }

    //快速升级
    public bool fastLevel()
    {
        bool upLevel = false;
        // fastLevel does not check the balance itself; callers check with fastLevelNeedDiamond
        // first, and an unchecked spend is clamped to 0 by the Diamond setter. The cost is read
        // before Level changes, then player and hero experience are zeroed and both levels rise by
        // one. The result is always true.
        int costDiamond = StaticGameData.GetLevelDiamond(Level);
        Diamond = Diamond - costDiamond;
        Exp = 0;
        addHeroLevelFast();
        Level += 1;
        this.SaveData();
        setMaxLevel(Level);
        upLevel = true;
        // Records the spend through gamePointHandle as a '#'-separated string of the amount, a
        // label containing the hero's name, and the currency.
        CommonFunction.gamePointHandle(GamePointState.CONSUME_RECORD_LIST, costDiamond + "#快速升级英雄" + this.SelectedChar.charName + "#钻石");
        Debug.Log("当前最大等级："+maxLevel);
        return upLevel;
    }

    //快速升级
    private void addHeroLevelFast()
    {
        // Uses the same hero mapping as addHeroExp: the selected hero's experience is zeroed and
        // its level raised by one, while other IDs leave every hero untouched.
        switch (selectedCharID)
        {
            case 1:
                   CokenExp = 0;
                    CokenLevel+=1;
                break;
            case 2:
                   RoyExp = 0;
                    RoyLevel+=1;
                break;
            case 3:
                BernardExp = 0;
                BernardLevel+=1;
                break;
            case 4:
                    RubyExp = 0;
                    RubyLevel+=1;
                break;
        }
    }

    /// <summary>
    /// Zeroing GameData.frameCount pushes back any pending debounced write; the method returns
    /// false.
    /// </summary>
    public bool saveFlag()
    {
        Debug.Log("saveFLG");
        GameData.frameCount = 0; //时间计时器 
        bool isCheat = false;
        long ncurrentTime = (long)(TimeUtil.serverTimeMillis() / 1000);
        return isCheat;
    }
    /// <summary>
    /// Raises MaxLevel only when level is higher, so repeated calls with the same level trigger
    /// Counter.OnCharLvlup at most once.
    /// </summary>
    private void setMaxLevel(int level)
    {
        if (maxLevel < level)
        {

            MaxLevel = level;
        }
    }

    /// <summary>
    /// A charID of 0 or less means the selected hero. The gun counts as usable when it appears in
    /// that hero's weapon list in StaticGameData.ShopWeapons.
    /// </summary>
    public bool CanUseGun(int gunID, int charID = 0)
    {
        if (charID <= 0)
            charID = selectedCharID;

        foreach (int item in StaticGameData.ShopWeapons[charID].weapons)
        {
            if (item == gunID)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Linear search of gunPack by id; GetGun below returns the first match or null.
    /// </summary>
    public bool HasGun(int gunID)
    {
        foreach (CharacterArmData item in gunPack)
        {
            if (item.id == gunID)
                return true;
        }
        return false;
    }
    public CharacterArmData GetGun(int gunID)
    {
        foreach (CharacterArmData item in gunPack)
        {
            if (item.id == gunID)
                return item;
        }
        return null;
    }

    /// <summary>
    /// Adding is skipped when the gun is already owned, so this path never puts a second entry with
    /// the same id into gunPack. New guns start at grade 0, and no save is requested here.
    /// </summary>
    public void BuyGun(int gunID)
    {
        if (!HasGun(gunID))
        {
            gunPack.Add(new CharacterArmData(gunID, 0));
        }
    }

    /// <summary>
    /// True when no sign time was recorded, or when the recorded day of year differs from the
    /// network time's and the current hour is above 3. Signed on day 100 and checked on day 101 at
    /// 05:00 gives a difference of 1 and 5 - 3 = 2, so the result is true; at 02:00 that day it is
    /// false. Any parse or network exception is swallowed and gives false.
    /// </summary>
    public bool checkGetGift()
    {
        try
        {
            if (string.IsNullOrEmpty(Instance.lastSignTime))
                return true;

            DateTime tempSigTime = DateTime.Parse(Instance.lastSignTime);
            DateTime curTime = NTPTimeClient.GetInternetTime();
            if ((Mathf.Abs(tempSigTime.DayOfYear - curTime.DayOfYear) >= 1) && (curTime.Hour - 3 > 0))
            {
                return true;
            }
        }
        catch
        {
            Debug.Log("nohasTime");
        }
        return false;
    }

    /// <summary>
    /// A save is requested for each matching entry removed.
    /// </summary>
    public void RemoveGun(int gunID)
    {
        if (HasGun(gunID))
        {
            for (int i = 0; i < gunPack.Count; i++)
            {
                if (gunPack[i].id == gunID)
                {
                    gunPack.Remove(gunPack[i]);
                    SaveData();
                }
            }
        }
    }

    /// <summary>
    /// Sets the grade on the first owned gun with that id. An unowned id is ignored, and no save is
    /// requested.
    /// </summary>
    public void UpgradeGun(int gunID, int grade)
    {
        foreach (CharacterArmData item in gunPack)
        {
            if (item.id == gunID)
            {
                item.grade = grade;
                break;
            }
        }
    }

    public bool HasItem(int itemID)
    {
        foreach (CharacterItemData item in itemsList)
        {
            if (item.itemID == itemID)
                return true;
        }
        return false;
    }

    public CharacterItemData GetItem(int itemID)
    {
        foreach (CharacterItemData item in itemsList)
        {
            if (item.itemID == itemID)
                return item;
        }
        return null;
    }

    /// <summary>
    /// Returns the stored count, or 0 when the item was never added. An item used down to 0 keeps
    /// its entry, so HasItem can be true while this returns 0.
    /// </summary>
    public int GetItemNum(int itemID)
    {
        foreach (CharacterItemData item in itemsList)
        {
            if (item.itemID == itemID)
                return item.number;
        }
        return 0;
    }

    /// <summary>
    /// Stacks onto an existing entry, or adds a new entry holding num.
    /// </summary>
    public void BuyItem(int itemID, int num = 1)
    {
        CharacterItemData item = GetItem(itemID);
        if (item != null)
        {
            item.number += num;
        }
        else
        {
            itemsList.Add(new CharacterItemData(itemID, num));
        }
    }

    /// <summary>
    /// Decrements by one but never below 0; unknown IDs are ignored.
    /// </summary>
    public void UseItem(int itemID)
    {
        CharacterItemData item = GetItem(itemID);
        if (item != null)
        {
            if (item.number > 0)
            {
                item.number--;
            }
        }
    }

    /// <summary>
    /// Sets to -1 each itemPackage slot that holds item 2007 while itemsList has an entry for it;
    /// other slots keep their IDs. i tracks the slot index because foreach yields only values, and
    /// writing array elements inside that loop is allowed.
    /// </summary>
    public void RefreshItemPack()
    {
        int i = 0;
        foreach (int item in Instance.itemPackage)
        {
            CharacterItemData itemData = this.GetItem(item);
            //暂时取消新手的三个道具

            if(itemData != null && itemData.itemID == 2007)
            {
                Instance.itemPackage[i] = -1;
            }
            i++;
        }
    }

    /// <summary>
    /// Refuses duplicates. Otherwise it stores the innate at level 1 and sets nextInnateCD to the
    /// local time plus that level's InnateCDTime seconds, formatted with DateTime.ToString.
    /// </summary>
    public bool AddInnate(int id)
    {
        if (GetInnate(id) != null)
            return false;
        CharacterInnateData innate = new CharacterInnateData();
        innate.innateId = id;
        innate.level = 1;
        innateList.Add(innate);

        InnateData data = StaticGameData.GetInnate(id, innate.level);
        DateTime nextTime = DateTime.Now.AddSeconds(data.InnateCDTime);
        Instance.nextInnateCD = nextTime.ToString();
        return true;
    }

    /// <summary>
    /// Unknown IDs are added at level 1. Known ones rise one level only while GetNextInnateLvl
    /// reports a higher level, and that also restarts the cooldown. At the table's top level
    /// nothing changes, yet the method still refreshes the hero's list and returns true.
    /// </summary>
    public bool UpgradeInnate(int id)
    {
        CharacterInnateData innate = GetInnate(id);
        if (innate == null)
        {
            AddInnate(id);
        }
        else
        {
            if (innate.level != GetNextInnateLvl(id))
            {
                innate.level++;

                InnateData data = StaticGameData.GetInnate(id, innate.level);
                DateTime nextTime = DateTime.Now.AddSeconds(data.InnateCDTime);
                Instance.nextInnateCD = nextTime.ToString();
            }
        }
        updateHeroInnate();
        return true;
    }

    //加英雄属性 更新英雄属性
    private void updateHeroInnate()
    {
        // Assigns the list reference, so afterwards the selected hero's field and innateList are
        // one object and later edits show in both.
        switch (selectedCharID)
        {
            case 1:
                cokenInnateList = innateList;
                break;
            case 2:
                royInnateList = innateList;
                break;
            case 3:
                bernardInnateList = innateList;
                break;
            case 4:
                rubyInnateList = innateList;
                break;
        }
    }

    /// <summary>
    /// Creates an empty innateList on demand, so the lookup helpers below never iterate a null
    /// list.
    /// </summary>
    public CharacterInnateData GetInnate(int id)
    {
        if (innateList == null)
        {
            innateList = new List<CharacterInnateData>();
        }
        foreach (CharacterInnateData innate in innateList)
        {
            if (innate.innateId == id)
                return innate;
        }
        return null;
    }

    public int GetInnateLvl(int id)
    {
        CharacterInnateData innate = GetInnate(id);
        if (innate != null)
        {
            return innate.level;
        }
        return 0;
    }

    /// <summary>
    /// Returns current level + 1 when StaticGameData has a row for it, otherwise the current level.
    /// At level 3 with a row for 4 it gives 4, and without one it gives 3; an unlearned innate
    /// gives 1 when level 1 exists.
    /// </summary>
    public int GetNextInnateLvl(int id)
    {
        int nextLvl = GetInnateLvl(id) + 1;
        InnateData data = StaticGameData.GetInnate(id, nextLvl);
        if (data == null)
            return nextLvl - 1;
        else
            return nextLvl;
    }

    /// <summary>
    /// Attribute index attr selects innate CsConst.INNATE_BASEID + attr, and the table row at its
    /// current level is read, which is level 0 when not learned; that row must exist.
    /// </summary>
    public float GetAddAttr(int attr)
    {
        int id = CsConst.INNATE_BASEID + attr;
        InnateData inate = StaticGameData.GetInnate(id, GetInnateLvl(id));
        return inate.AddNumber;
    }

    /// <summary>
    /// Each scene opens through its entry map, sceneID * 100 + 1, so scene 3 checks map 301; scene
    /// 11 is the exception, with 1102. UnlockScene applies the same rule.
    /// </summary>
    public bool IsSceneAccessable(int sceneID)
    {
        int enterIndex = 0;

        if (sceneID == 11)
        {
            enterIndex = sceneID * 100 + 2;
        }
        else
        {
            enterIndex = sceneID * 100 + 1;
        }

        return IsMapAccessable(enterIndex);
    }

    /// <summary>
    /// Answers from the MapAccess cache: the map's scene needs a bucket, and that bucket must hold
    /// the map ID.
    /// </summary>
    public bool IsMapAccessable(int mapID)
    {
        int sceneID = MapData.GetSceneID(mapID);
        if (!MapAccess.ContainsKey(sceneID))
            return false;
        foreach (MapStoreData map in MapAccess[sceneID])
        {
            if (map.mapID == mapID)
                return true;
        }
        return false;
    }

    /// <summary>
    /// A map counts as finished once its stored star count is above 0.
    /// </summary>
    public bool IsMapFinished(int mapID)
    {
        int sceneID = MapData.GetSceneID(mapID);
        if (!MapAccess.ContainsKey(sceneID))
            return false;
        foreach (MapStoreData map in MapAccess[sceneID])
        {
            if (map.mapID == mapID && map.star > 0)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Unlocks the scene.
    /// </summary>
    /// <returns>-1 if already unlocked, otherwise unlocked  ID</returns>
    /// <param name="sceneID">Scene I.</param>
    public int UnlockScene(int sceneID)
    {
        // Returns -1 when the scene's entry map is already open; otherwise it opens that map
        // through UnlockMap and returns its ID.
        int enterIndex = 0;

        if(IsSceneAccessable(sceneID))
        {
            return -1;
        }

        if (sceneID == 11)
        {
            enterIndex = sceneID * 100 + 2;
        }
        else
        {
            enterIndex = sceneID * 100 + 1;
        }

        return UnlockMap(enterIndex);
    }

    /// <summary>
    /// Unlocks the map.
    /// </summary>
    /// <returns>-1 if already unlocked, otherwise unlocked map ID</returns>
    /// <param name="mapID">Map I.</param>
    public int UnlockMap(int mapID)
    {
        Debug.Log("UnlockMap ="+ mapID);
        if (IsMapAccessable(mapID))
        {
            return -1;
        }

        // The new map goes into mapData for saving and into its MapAccess bucket for lookups, so
        // access checks see it without rebuilding the cache. TaskModule is then asked to roll
        // tasks for this map, and no save is requested here.
        int sceneID = MapData.GetSceneID(mapID);
        if (!MapAccess.ContainsKey(sceneID))
            MapAccess.Add(sceneID, new List<MapStoreData>());
        MapStoreData newMap = new MapStoreData(mapID, 0, 0);
        mapData.Add(newMap);
        MapAccess[sceneID].Add(newMap);

        TaskModule.Instance.RandomTaskByMapId(mapID);

        return newMap.mapID;
    }

    public void CheckStarUnlock()
    {
        int totalStars = GetTotalStar();
        // initialise scene 1 to 2
        for (int sceneID = 1; sceneID < CsConst.SCENE_COUNT; sceneID++)
        {
            // For each scene from 1 to CsConst.SCENE_COUNT - 1, the next scene opens once the
            // current scene's trigger map has stars: map sceneID * 100 + 4, or 1105 for scene 11.
            // For example, earning stars on map 204 opens scene 3 at map 301, and scenes already
            // open are skipped.
            int goalSceneID = sceneID + 1;
            if (!IsSceneAccessable(goalSceneID))
            {
                int triggerMapID;
                if (sceneID == 11)
                {
                    triggerMapID = sceneID * 100 + 5;//指定关卡是第五关
                }
                else
                {
                    triggerMapID = sceneID * 100 + 4;
                }

                if (IsMapFinished(triggerMapID))
                {
                    UnlockScene(goalSceneID);
                }
            }
        }
    }

    /// <summary>
    /// Sets the map score.
    /// </summary>
    /// <param name="mapID">Map I.</param>
    /// <param name="star">Star.</param>
    /// <param name="best">Best.</param>
    public void SetMapScore(int mapID, int star, int best)
    {
        // Overwrites star and bestTime on every entry with this mapID rather than keeping the
        // higher value; an ID not in mapData changes nothing. CheckStarUnlock then runs, so a
        // newly finished trigger map opens the next scene right away.
        Debug.Log("set Map Scroe: mapID:" + mapID + " star:" + star + " best:" + best);
        foreach (MapStoreData map in mapData)
        {
            if (map.mapID == mapID)
            {
                map.star = star;
                map.bestTime = best;
            }
        }
        CheckStarUnlock();
    }

    public int GetMapScore(int mapID)
    {
        foreach (MapStoreData map in mapData)
        {
            if (map.mapID == mapID)
            {
                return map.star;
            }
        }
        return 0;
    }

    /// <summary>
    /// Sums stars over all stored maps; maps that are unlocked but never finished add 0.
    /// </summary>
    public int GetTotalStar()
    {
        int totalStar = 0;
        foreach (MapStoreData map in mapData)
        {
            totalStar += map.star;
        }
        return totalStar;
    }

    public int GetMapBesttime(int mapID)
    {
        foreach (MapStoreData map in mapData)
        {
            if (map.mapID == mapID)
            {
                return map.bestTime;
            }
        }
        return 0;
    }

    //辅助引导系统
    public bool HasGuide(int guideID)
    {
        // Membership test on the pending guide list.
        foreach (int item in remainGuides)
        {
            if (item == guideID)
                return true;
        }
        return false;
    }

    public void RunGuide(int guideID)
    {
        foreach (int i in remainGuides)
        {
            if (i == guideID)
            {
                remainGuides.Remove(i);
                SaveData();
                // The break is required: removing from remainGuides inside foreach would make the
                // enumerator throw InvalidOperationException on its next step. Because of it, only
                // the first occurrence is removed.
                break;
            }
        }
    }

    //解锁加载界面消息
    public bool HasLoadingInfo(int infoID)
    {
        // avaliableLoadingInfoIDs starts empty for a new profile; this is a plain membership test.
        foreach (int i in avaliableLoadingInfoIDs)
        {
            if (i == infoID)
                return true;
        }
        return false;
    }

    //战斗英雄和武器属性
    public GamingCharData GetGamingCharData()
    {
        // Battle snapshot of the selected hero and its current gun. That gun must be in gunPack,
        // because its grade is read from GetGun's result directly. Innate levels for INNATE_BASEID
        // + 1 through + 6 are copied in order.
        Debug.Log("currentGunID:" + SelectedChar.outfit.currentGunID + " GetGun:" + GetGun(SelectedChar.outfit.currentGunID));
        GamingCharData gamingCharData = new GamingCharData();
        gamingCharData.charName = playerName;
        gamingCharData.charID = selectedCharID;
        gamingCharData.level = Level;
        gamingCharData.gunID = SelectedChar.outfit.currentGunID;
        gamingCharData.gunGrade = GetGun(SelectedChar.outfit.currentGunID).grade;
        gamingCharData.InnateLevel = new int[6];
        for (int i = 0; i < 6; i++)
        {
            gamingCharData.InnateLevel[i] = GetInnateLvl(CsConst.INNATE_BASEID + i + 1);
        }
        return gamingCharData;
    }

    //增加一个gunId参数，用于除了此玩家的武器之外，还需要显示其他武器的情况，pvp对战时会用
    public GamingCharData GetGamingCharData(int gunId)
    {
        // Unlike the parameterless overload, an unowned gunId is tolerated: it is logged, and its
        // grade is reported as 0.
        int grade = 0;
        CharacterArmData tempArmData = GetGun(gunId);
        if (tempArmData == null)
        {
            Debug.Log("CharacterArmData is null, gunId : " + gunId);
        }
        else
        {
            grade = tempArmData.grade;
        }

        GamingCharData gamingCharData = new GamingCharData();
        gamingCharData.charName = playerName;
        gamingCharData.charID = selectedCharID;
        gamingCharData.level = Level;
        gamingCharData.gunID = gunId;
        gamingCharData.gunGrade = grade;
        gamingCharData.innateLevel = new int[6];
        for (int i = 0; i < 6; i++)
        {
            gamingCharData.innateLevel[i] = GetInnateLvl(CsConst.INNATE_BASEID + i + 1);
        }
        return gamingCharData;
    }

    public GamingCharData GetGamingCharData(string name, int charID, int level, int gunId, int hp)
    {
        // Builds a snapshot for any name, hero, level and hp, but the innate levels still come
        // from this player's innateList. The grade comes from the owned gun, or, when the gun is
        // unowned, from a new CharacterArmData built from gunId and level.
        int grade = GameConstants.DefaultGunID;
        CharacterArmData tempCharData = GetGun(gunId);
        if (tempCharData == null)
        {
            tempCharData = new CharacterArmData(gunId, level);
            if (tempCharData == null)
            {
                Debug.Log("CharacterArmData is null, gunId : " + gunId + " charID:" + charID + " name:" + name);
            }
        }
        
        if (tempCharData != null)
        {
            grade = tempCharData.grade;
        }

        GamingCharData gamingCharData = new GamingCharData();
        gamingCharData.charName = name;
        gamingCharData.charID = charID;
        gamingCharData.level = level;
        gamingCharData.gunID = gunId;
        gamingCharData.hp = hp;
        gamingCharData.gunGrade = grade;
        gamingCharData.innateLevel = new int[6];
        for (int i = 0; i < 6; i++)
        {
            gamingCharData.innateLevel[i] = GetInnateLvl(CsConst.INNATE_BASEID + i + 1);
        }
        return gamingCharData;
    }
}
