/*
 * Drives the battle HUD built on NGUI. It mirrors player store values and weapon ammo into labels
 * and scaled bars, and swaps the main panel between the "NGUI" and "Hide" layers while talk panels
 * are shown. It also shows timed tip and wave boards on a shared label and keeps indicator UI
 * objects for tracked transforms. Awake publishes this object through GameData and builds the
 * value delegates. OnEnable subscribes those delegates, seeds the current values and starts the
 * ammo and indicator polling loops, and OnDisable undoes exactly that, so the two must stay
 * paired.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VelteLix;

public class BattleSceneNGUI : MonoBehaviour
{
    public BattleSceneManager battleSceneManager;
    public LayerMask UILayer;
    public Font font;
    public UIAtlas atlas;
    public Camera nguiCamera;
    string timpText;
    
    public UIPanel mainPanel;
    public UIPanel talkPanel;
    public GameObject leftTalkRolePointGo;
    public GameObject rightTalkRolePointGo;
    public UILabel leftTalkLabel;
    public UILabel rightTalkLabel;

    public UIPanel talk3DPanel;
    public UIPanel helpDeadPanel;
    public GameObject talk3DBG;

    public UIPanel hpPanel;
     
    public UIPanel killZombiePanel;
    public UILabel killZombieTipLabel;
    public GameObject killZombieTipPanel;
    public GameObject killZombieCountPanel;
    public GameObject KillZombieNumContainer;
    public UISprite HITNum1;
    public UISprite HITNum2;

    public UILabel labMaxAmm; //最大子弹数  
    public UILabel labCurrentAmm; //当前子弹数  
    public UILabel labCurrentHp; //当前血量 
    public UILabel labCurrentGrade; //当前经验值
    public UILabel labCurrentLv; //当前等级

    public UILabel labGold;
    public UILabel labDiamond;

    public UILabel labSceneInfo; //场景信息的Label

    public UISprite uiGunIcon;  //枪械
    public UISprite uiCharIcon;
    public UISprite uiExpBar;   //经验条
    public UISprite uiHpBar;  //血量
    public UISprite uiExpEndBar;  //经验条末端
    public UISprite uiHpEndBar;   //血量条末端

    public UISprite leftJoystick;
    public UISprite rightJoystick;
    public UISprite fireDirPriorityStick;

    public GameObject texGameInfoBg;

    public GameObject moveControlGo;
    public GameObject fireControlGo;
    
    public ItemButton[] itemButtonList;

    public UILabel labGameInfo;

    public ItemButton constHealthBagButton;

    // Instructed Objects
    public GameObject instructionPrefab;
    public GameObject instructionHealthPrefab;

    public UILabel ExperWeaponTime;
    public UITexture ExperWeaponIcon;
    public UISprite reloadSprite;

    [HideInInspector]
    public Weapon weaponScript;

    public Endless endless;

    public UIButton btnPause;

    GUIStyle infoMessageStyle;
    GlobalPlayerInfo playerInfo;
    /// <summary>
    /// Tracked transforms mapped to their indicator wrappers. AddInstructor and AddHealthInstructor
    /// fill it, RemoveInstructor drains it, and UpdateInstructors iterates it.
    /// </summary>
    Dictionary<Transform, InstructedObject> instructors;
    /// <summary>
    /// Starts at 1 so the ratio in the Hp setter has a nonzero divisor until OnMaxHpChange supplies
    /// the real maximum.
    /// </summary>
    int maxHp = 1;
    int currentLv;
    float _localScale = 1f;
    float _borderWidth = 30;
    float _centerX = -390.0f;
    bool showTip;
    bool showInfo;
    GameObject childPre;
    private float _itemWidth;
    private float _itemHeight;

    /// <summary>
    /// The four delegates built in Awake are added to PlayerStoreData events in OnEnable and
    /// removed in OnDisable. hpSync and maxHpSync are only created lazily through HpSync and
    /// MaxHpSync for other code to subscribe.
    /// </summary>
    OnPlayerValueChanged goldSync, diamondSync, levelSync, expSync, hpSync, maxHpSync;
    
    void Awake()
    {
        instructors = new Dictionary<Transform, InstructedObject>();
        playerInfo = GlobalPlayerInfo.instance;
        
        diamondSync = new OnPlayerValueChanged(OnDiamondChanged);
        goldSync = new OnPlayerValueChanged(OnGoldChanged);
        expSync = new OnPlayerValueChanged(OnExpChanged);
        levelSync = new OnPlayerValueChanged(OnLevelChanged);
        
        // Loaded once here and spawned from the pool as an effect child of each indicator that
        // AddInstructor creates on certain map types.
        childPre = SceneTools.LoadResources("Battle/Other/fx_leida") as GameObject;

        // Publishing the panels and this script through GameData lets other code reach them
        // without a reference; WaitForFinishScene itself reads GameData.battleSceneNGUI back.
        GameData.ThreeDTalkPanel = talk3DPanel;
        GameData.ThreeDTalkBG = talk3DBG;
        GameData.battleSceneNGUI = this;

        endless.endlessPanel.SetActive(false);
    }

    void OnEnable()
    {
        ((Behaviour)nguiCamera).enabled = true;
		
		GameData.HpPanel = hpPanel;

        // Character IDs 1 to 4 select a portrait sprite; any other ID leaves the sprite set in the
        // scene unchanged.
        switch (playerInfo.SelectedCharID)
        {
            case 1:
                uiCharIcon.spriteName = "cohn_2";
                break;
            case 2:
                uiCharIcon.spriteName = "lily_2";
                break;
            case 3:
                uiCharIcon.spriteName = "bnd_2";
                break;
            case 4:
                uiCharIcon.spriteName = "wenni_2";
                break;
        }
		
        // Places the reload sprite's parent above the player's head: the HeadPoint child's world
        // position is raised by 0.6 units and converted to UI coordinates. This needs
        // GameData.zombieCameraFollow and a child named HeadPoint on its player.
        CameraFollow cf = GameData.zombieCameraFollow;
        GameObject headPoint = GameObjectUtil.findChild(((Component)cf.player).gameObject, "HeadPoint");
        Vector3 head = headPoint.transform.position;
        head.y += 0.6f;
        setChatItemPosition(((Component)this.reloadSprite.transform.parent).gameObject, GameUtil.WorldToUIPosition(head));
		
        PlayerStoreData.Instance.onDiamondChanged += diamondSync;
        PlayerStoreData.Instance.onGoldChanged += goldSync;
        PlayerStoreData.Instance.onExpChanged += expSync;        
        PlayerStoreData.Instance.onLevelChanged += levelSync;		
		
		// The store events fire only on change, so the labels are seeded with the current values
		// here.
		Gold = PlayerStoreData.Instance.Gold;
		Diamond = PlayerStoreData.Instance.Diamond;
		Level = PlayerStoreData.Instance.Level;
		Exp = PlayerStoreData.Instance.Exp;

        // weaponScript is hidden from the inspector, so it must be assigned by other code before
        // this object is enabled.
        MaxAmm = weaponScript.LoaderSize;
		
		// Ammo labels are polled every 0.1 s rather than driven by events; UpdateAmmCount reads
		// both loader values each time.
		InvokeRepeating("UpdateAmmCount", 0, 0.1f);

		
		// Indicators are updated every 0.04 s, starting 1 s after enable.
		InvokeRepeating("UpdateInstructors", 1f, 0.04f);

        refreshGunIcon((int)PlayerStoreData.Instance.SelectedChar.outfit.currentGunID);

        killZombieCountPanel.gameObject.SetActive(false);
        HITNum1.gameObject.SetActive(false);
        HITNum2.gameObject.SetActive(false);
		
		// The left joystick's anchor offset is copied from the move control's local position so
		// both sit at the same place.
		GameUIAnchor anchor = leftJoystick.GetComponent<GameUIAnchor>();
        if(anchor != null)
        {
            anchor.relativeOffset.x = moveControlGo.transform.localPosition.x;
            anchor.relativeOffset.y = moveControlGo.transform.localPosition.y;
            anchor.refresh();
        }

        // Each item button's anchor is bound to the UI camera and refreshed, then the button is
        // hidden; showing them is left to other code.
        if (itemButtonList.Length > 0)
        {
            for (int i = 0; i < itemButtonList.Length; i++)
            {               
				GameUIAnchor a = itemButtonList[i].GetComponent<GameUIAnchor>();
                if(a != null)
                {
                    UnityEngine.Camera cam = CommonFunction.getUICamera().camera;
                    a.uiCamera = cam;
                    a.refresh();
                }
			
                ((Component)itemButtonList[i]).gameObject.SetActive(false);
            }            
        }
        MapData mapdata = StaticGameData.GetMapData(CommonFunction.currentMapID);
        
        // Map ID 6601 hides the pause button; every other map shows it.
        if (mapdata.mapID == 6601)
        {
            btnPause.gameObject.SetActive(false);
        }
        else
        {
            btnPause.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Moves a UI object by writing uiPos.x and uiPos.y into its GameUIAnchor offset. A null object
    /// returns early, but the object must carry a GameUIAnchor. The anchor is enabled if it was
    /// off.
    /// </summary>
    private void setChatItemPosition(GameObject go, Vector3 uiPos)
    {
        if (go == null)
        {
            return;
        }
        GameUIAnchor anchor = go.GetComponent<GameUIAnchor>();
        UnityEngine.Camera cam = CommonFunction.getUICamera().camera;
        anchor.uiCamera = cam;
        if (!anchor.enabled) { anchor.enabled = true; }

        anchor.relativeOffset.x = uiPos.x;
        anchor.relativeOffset.y = uiPos.y;
        anchor.refresh();
    }

    void OnDisable()
    {
        // Unity's implicit bool check also treats a destroyed camera as missing, which matters
        // when disable happens during scene teardown.
        if (nguiCamera)
        {
            ((Behaviour)nguiCamera).enabled = false;
        }

        Debug.Log("[BattleSceneNGUI] On Destroy");
        
        // Removes the same delegates OnEnable added, so repeated enable and disable cycles do not
        // stack handlers.
        PlayerStoreData.Instance.onDiamondChanged -= diamondSync;
        PlayerStoreData.Instance.onGoldChanged    -= goldSync;
        PlayerStoreData.Instance.onExpChanged     -= expSync;
        PlayerStoreData.Instance.onLevelChanged   -= levelSync;
        CancelInvoke("UpdateAmmCount");
        CancelInvoke("UpdateInstructors");
    }

    void OnDestroy()
    {
    }
    
    public void refreshGunIcon(int gunID)
    {
        // The icon sprite name is "bg_" followed by the weapon's modelName, so the atlas needs a
        // sprite for each weapon model.
        uiGunIcon.spriteName = "bg_"+StaticGameData.GetWeaponData(gunID).modelName;
    }
    
	public void OnFirePress()
	{
		if(battleSceneManager != null)
		{
			battleSceneManager.OnFirePress();
		}
	}
	public void OnFireRelease()
	{
		if(battleSceneManager != null)
		{
			battleSceneManager.OnFireRelease();
		}
	}
	/// <summary>
	/// Reverses showTalkUI: the main panel returns to the NGUI layer only if it is on Hide, and the
	/// talk panel is hidden only if it is active.
	/// </summary>
	public void hideTalkUI()
	{
		int layer1 = LayerMask.NameToLayer("NGUI");
		int layer2 = LayerMask.NameToLayer ("Hide");
		if(mainPanel.gameObject.layer == layer2)
		{
			GameObjectUtil.changeLayer(mainPanel.gameObject, layer1);
		}
		if(talkPanel.gameObject.activeSelf)
		{
			GameObjectUtil.hide(talkPanel.gameObject);
		}		
	}
	public void showTalkUI()
	{
		int layer1 = LayerMask.NameToLayer("NGUI");
		int layer2 = LayerMask.NameToLayer ("Hide");
		// Moving the main panel to the Hide layer takes it out of view while the talk panel is up.
		if(mainPanel.gameObject.layer == layer1)
		{
			GameObjectUtil.changeLayer(mainPanel.gameObject, layer2);
		}
		// The role point anchors are rebound to the UI camera and refreshed only when the panel
		// goes from hidden to shown.
		if(talkPanel.gameObject.activeSelf == false)
		{
			GameObjectUtil.show(talkPanel.gameObject);
			GameUIAnchor anchorLeft = leftTalkRolePointGo.GetComponent<GameUIAnchor>();
			GameUIAnchor anchorRight = rightTalkRolePointGo.GetComponent<GameUIAnchor>();

            UnityEngine.Camera cam =  CommonFunction.getUICamera().camera;
            anchorLeft.uiCamera = cam;
            anchorRight.uiCamera = cam;
			
			anchorLeft.refresh();
			anchorRight.refresh();
		}
	}
	
	public void hide3DTalkUI()
	{
		int layer1 = LayerMask.NameToLayer("NGUI");
		int layer2 = LayerMask.NameToLayer ("Hide");
        // Unlike hideTalkUI, the layer change here is unconditional. The panel's alpha tweens to 0
        // over 0.5 s.
        GameObjectUtil.changeLayer(mainPanel.gameObject, layer1);
		GameObjectUtil.hide(talk3DPanel.gameObject);			
		TweenAlpha.Begin(talk3DPanel.gameObject, 0.5f, 0);
	}
	public void show3DTalkUI()
	{
		int layer1 = LayerMask.NameToLayer("NGUI");
		int layer2 = LayerMask.NameToLayer ("Hide");
		// Hides the main panel by layer, shows the 3D talk panel and fades it to full alpha over
		// 0.5 s.
		GameObjectUtil.changeLayer(mainPanel.gameObject, layer2);
		GameObjectUtil.show(talk3DPanel.gameObject);
		TweenAlpha.Begin(talk3DPanel.gameObject, 0.5f, 1);		
	}
	
	public void showHelpDeadUI()
	{
		StartCoroutine (WaitForFinishScene ());
	}
	
	private IEnumerator WaitForFinishScene()
	{
		// timeScale is reset first because WaitForSeconds runs on scaled time and would never
		// finish while the game is paused.
		Time.timeScale = 1;
		
        BattleSceneNGUI nguiScript = GameData.battleSceneNGUI;

		// Sequence: after 0.1 s all zombies are killed, after 1.5 s more the "ProtectFailed" text
		// shows in yellow, and after 2 s more it is hidden and the battle is failed. That is about
		// 3.6 s in total.
		yield return new WaitForSeconds (0.1f);
		SceneTalkManager.instance.spawnManager.KillAllZombies();
		yield return new WaitForSeconds (1.5f);
		nguiScript.ShowSceneInfo(StaticGameScripts.GetSceneScript("Balance").GetScript("ProtectFailed"), Color.yellow);
        yield return new WaitForSeconds(2.0f);
        nguiScript.DisableSceneInfo();
        battleSceneManager.OnFailedBattleScene();
    }
    public void hideHelpDeadUI()
    {
        int layer1 = LayerMask.NameToLayer("NGUI");
        int layer2 = LayerMask.NameToLayer("Hide");
        if (mainPanel.gameObject.layer == layer2)
        {
            GameObjectUtil.changeLayer(mainPanel.gameObject, layer1);
        }
        if (helpDeadPanel.gameObject.activeSelf)
        {
            GameObjectUtil.hide(helpDeadPanel.gameObject);
        }
    }

    /// <summary>
    /// Shows the panel if needed and always replaces the tip text, so repeated calls only update
    /// the message.
    /// </summary>
    public void showKillZombieUI(string msg)
    {
        if (!killZombiePanel.gameObject.activeSelf)
        {
            GameObjectUtil.show(killZombiePanel.gameObject);
        }
        killZombieTipLabel.text = msg;
    }
    public void hideKillZombieUI()
    {
        if (killZombiePanel.gameObject.activeSelf)
        {
            GameObjectUtil.hide(killZombiePanel.gameObject);
        }
        killZombieTipLabel.text = string.Empty;
    }

    #region Assignable Attributes
	int Level
	{ 
		set
		{
			currentLv = value;
			if(labCurrentLv != null)
			{
				// Concatenating with string.Empty turns the int into its decimal text.
				labCurrentLv.text = string.Empty + currentLv;
			}
		}
	}

    /// <summary>
    /// The incoming value is ignored; the percentage is read from PlayerStoreData.ExpPercentage and
    /// clamped to 0..1, with a log when out of range. The label shows the rounded percent, for
    /// example 0.456 gives "46%". The bar's x scale is floored at 0.1 so it never vanishes, so 0
    /// shows "0%" with a bar at 0.1.
    /// </summary>
    int Exp
    { 
        set
        {
            float per = PlayerStoreData.Instance.ExpPercentage;
            if(per < 0.0f)
            {
                Debug.Log("ExpPercentage < 0, ExpPercentage:" + per);
                per = 0.0f;
            }

            if(per > 1)
            {
                Debug.Log("ExpPercentage > 1, ExpPercentage:" + per);
                per = 1;
            }

            if(labCurrentGrade != null)
                labCurrentGrade.text = Mathf.RoundToInt(per * 100) + "%";

            if(uiExpBar != null)
            {
                if(per <= 0)
                    per = 0.1f;
                if(per > 1)
                    per = 1;

                uiExpBar.transform.localScale = new Vector3(per, 1, 1);
            }
		}
	}

    private int Gold
    { 
        set
        {
            if(labGold != null)
            {
                // "N0" prints no decimals with group separators from the current culture, for
                // example 1234567 as "1,234,567" under en-US.
                labGold.text = value.ToString("N0");
            }
        } 
    }
    
    private int Diamond
    { 
        set
        {
            if(labDiamond != null)
            {
                labDiamond.text = value.ToString("N0");
            }
		}
	}

    /// <summary>
    /// The label shows "hp/maxHp", and the bar's x scale is hp/maxHp clamped to 0.01..1. For
    /// example, 30 of 120 gives 0.25, 0 gives 0.01, and 150 of 120 gives 1.
    /// </summary>
    private int Hp
    { 
        set
        {
            if(labCurrentHp != null)
            {
                labCurrentHp.text = value.ToString() + "/" + maxHp;
            }
            
            float per = (float)value / (float)maxHp;
            
            if(uiHpBar != null)
            {
                if(per <= 0)
                    per = 0.01f;
                if(per > 1)
                    per = 1;

                uiHpBar.transform.localScale = new Vector3(per, 1, 1);
            }
		}
	}

	int MaxAmm
    { 
        set
        {
            if(labMaxAmm != null)
            {
                // Shows as "/ 30" next to the current count label.
                labMaxAmm.text = "/ " + value;
            }
		}
	}

	int CurrentAmm
    { 
        set{
            if(labCurrentAmm != null)
            {
                labCurrentAmm.text = value.ToString();
            }
		}
	}
    #endregion

    #region On Value Change
    private void OnGoldChanged(int gold)
    {
        Gold = gold;
	}

	private void OnDiamondChanged(int diamond)
    {
        Diamond = diamond;		
	}
    
    private void OnLevelChanged(int lv)
    {
        Level = lv;
	}
    
	private void OnExpChanged(int exp)
    {
        Exp = exp;		
	}
    /// <summary>
    /// Creates the delegate on first access and returns the same instance afterwards, so a caller
    /// can subscribe and later unsubscribe with it.
    /// </summary>
    public OnPlayerValueChanged HpSync
    {
        get {
            if (hpSync == null) {
                hpSync = new OnPlayerValueChanged(OnHpChange);
            }
            return hpSync;
        }
    }
    public OnPlayerValueChanged MaxHpSync
    {
        get {
            if (maxHpSync == null) {
                maxHpSync = new OnPlayerValueChanged(OnMaxHpChange);
            }
            return maxHpSync;
        }
    }
    
    private void OnHpChange(int hp)
    {
        Hp = hp;  
	}
    
	/// <summary>
	/// Only stores the maximum; the bar and label are not redrawn until the next Hp value arrives.
	/// </summary>
	private void OnMaxHpChange(int maxHp)
    {
        this.maxHp = maxHp;
	}
    #endregion
    
	private void UpdateAmmCount()
    {
		CurrentAmm = weaponScript.CurrentLoaderSize;
		MaxAmm = weaponScript.LoaderSize;	
	}

    public void ShowMissionTip()
    {
        // The tip text key is "Tips" plus the current map ID, shown for 3 s.
        StartCoroutine(ShowTemporaryTipBoard(StaticGameScripts.GetSceneScript("Task").GetScript("Tips" + playerInfo.currentMapID), 3));
    }

    public void ShowWaveInfo(int waveIndex, int totalWaveNum)
    {
        StartCoroutine(ShowTemporaryWaveBoard(waveIndex, totalWaveNum));
    }

    public void ShowMissionInfo(string info, float timeLen = 3)
    {
        // Map 104 ignores the passed text and shows the "CollectMaps" script instead.
        if (playerInfo.currentMapID == 104)
        {
            info = StaticGameScripts.GetSceneScript("BattleScene").GetScript("CollectMaps");
        }
        StartCoroutine(ShowTemporaryTipBoard(info, timeLen));
    }

    public void ShowCharacterTempTip(string tip, Color color, float fontSize = 20)
    {
        // Each call spawns a new PlayerTip under the main panel with the given color, text and
        // size. Nothing here removes it, so its lifetime rests with the PlayerTip component.
        UnityEngine.Object ionPre = SceneTools.LoadResources("Buff/PlayerTip");
        GameObject tipClone = NGUITools.AddChild(mainPanel.gameObject, ionPre as GameObject);
        PlayerTip tipCloneScript = tipClone.GetComponent<PlayerTip>();
        tipCloneScript.texColor = color;
        tipCloneScript.tip = tip;
        tipCloneScript.fontSize = fontSize;
    }
    //显示场景信息
    public void ShowSceneInfo(string info, Color color, bool firstWarn = false)
    {
        if (info == string.Empty)
        {
            Debug.LogError("Error ShowSceneInfo, info is null");
            return;
        }
        Debug.Log("ShowSceneInfo : " + info + " firstWarn:" + firstWarn);
        this.texGameInfoBg.SetActive(true);
        // First warnings use font size 45; all others use 50.
        if (firstWarn)
        {
            labGameInfo.fontSize = 45;
        }
        else 
        {
            labGameInfo.fontSize = 50;
        }
        labGameInfo.text = info;
        labGameInfo.color = color;
    }
    /// <summary>
    /// GameObject.Find returns only the first active object with that name, so each call despawns
    /// at most one board and one warning.
    /// </summary>
    public void DisableSceneInfo()
    {
        texGameInfoBg.gameObject.SetActive(false);

        if (GameObject.Find("boardSprite") != null)
        {
            GamePool.despawn(GameObject.Find("boardSprite"));
        }
        if (GameObject.Find("warnInfoClone") != null)
        {
            GamePool.despawn(GameObject.Find("warnInfoClone"));
        }
    }

    /// <summary>
    /// Returns null when the transform is null or destroyed, and also when it is already tracked;
    /// the existing indicator is not returned.
    /// </summary>
    public InstructedObject AddInstructor(Transform transform, string spriteName)
    {
        InstructedObject instructObj = null;
        if(transform && !instructors.ContainsKey(transform))
        {
            instructObj = CreateInstructor(transform, spriteName);
            instructObj.instructUI.name = "instructor";

            GlobalPlayerInfo info = GlobalPlayerInfo.instance;
            GamePlayMode gameType = StaticGameData.GetMapData(info.currentMapID).MapType;
            // On DestroyObj, Collect, Escort and Escape maps, a pooled effect from childPre is
            // parented under the indicator at its origin. The timing components are added only
            // when absent, since pooled objects may already carry them.
            if (gameType == GamePlayMode.DestroyObj ||
                gameType == GamePlayMode.Collect ||
                gameType == GamePlayMode.Escort || 
                gameType == GamePlayMode.Escape)
            {
                Debug.Log("addinstructor");
                GameObject child = VelteLix.GamePool.spawn(childPre, true);
                child.name = "PlayTeXiao";
                child.tag = "GameController";
                if (instructObj.instructUI.GetComponent<TimeControlToInstructor>() == null)
                {
                    instructObj.instructUI.AddComponent<TimeControlToInstructor>();
                }
                child.transform.parent = instructObj.instructUI.transform;
                child.transform.localPosition = new Vector3(0f, 0f, 0f);
                child.transform.localRotation = new Quaternion(0, 0, 0, 0);

                if (child.GetComponent<TimeIntervalForInstructor>() == null)
                {
                    child.AddComponent<TimeIntervalForInstructor>();
                }
            }

            instructors.Add(transform, instructObj);
        }

        return instructObj;
    }

    /// <summary>
    /// Health indicators share the same dictionary and update loop as plain ones. This returns null
    /// for a null or already tracked transform.
    /// </summary>
    public InstructedHealthObject AddHealthInstructor(Transform transform, string spriteName)
    {
        if (transform && !instructors.ContainsKey(transform))
        {
            InstructedHealthObject instructObj = CreateHealthInstructor(transform, spriteName);
            instructors.Add(transform, instructObj);
            return instructObj;
        }

        return null;
    }

    public void RemoveInstructor(Transform transform)
    {
        // The wrapper removes its own UI before the key is dropped; an untracked transform is
        // ignored.
        if (instructors.ContainsKey(transform))
        {
            instructors[transform].RemoveInstructor();
            instructors.Remove(transform);
        }
    }

    private IEnumerator ShowTemporaryTipBoard(string text, float timeLen)
    {
        if (text == string.Empty)
        {
            Debug.LogError("ShowTemporaryTipBoard Error text is null");
            yield break;
        }
        Debug.Log("ShowTemporaryTipBoard show Text : " + text);
        // isShowing starts true and is cleared when an earlier board or warning still exists, in
        // which case that one is removed first.
        isShowing = true;
        if (GameObject.Find("warnInfoClone") != null || GameObject.Find("boardSprite") != null)
        {
            isShowing = false;
            CheckWarnAndDesTroy();
        }
        
#region Tip Board
        // The board is named "boardSprite" so DisableSceneInfo and CheckWarnAndDesTroy can find it
        // by name. It shares labSceneInfo and its position with the wave board.
        UISprite boardSprite = NGUITools.AddSprite(mainPanel.gameObject, atlas, "bg_show");
        boardSprite.name = "boardSprite";
        boardSprite.pivot = UIWidget.Pivot.Center;
        boardSprite.transform.localPosition = new Vector3(512, -610f, 0);
        boardSprite.transform.localScale = new Vector3(330f, 116f, 1f);
        labSceneInfo.text = text;
        labSceneInfo.fontSize = 30;
        labSceneInfo.transform.parent.localPosition = new Vector3(512, -610f, -1f);
        labSceneInfo.transform.parent.gameObject.SetActive(true);
#endregion

        if (isShowing)
        {
            fristTime = Time.time;
        }
        CurrorTime = Time.time;
        if ((fristTime + 3 < CurrorTime) && (CurrorTime - fristTime < 3))
        {
            timeLen = 3 + CurrorTime - fristTime;
        }
        else
        {
            isShowing = false;
        }
        if (showInfo == false)
        {
            showTip = false;
        }
        // After the wait, the label and the named board or warning are cleared only when isShowing
        // is false.
        yield return new WaitForSeconds(timeLen);
        if (!isShowing)
        {
            CheckWarnAndDesTroy();
        }
    }
    /// <summary>
    /// fristTime holds when a board appeared with none before it, CurrorTime holds the current
    /// call's time, and isShowing is the flag shared with the cleanup check.
    /// </summary>
    float fristTime;
    public GameObject warnfab;
    float CurrorTime;
    bool isShowing;
    /// <summary>
    /// Clears the shared label and despawns the first active "warnInfoClone" and "boardSprite"
    /// found by name.
    /// </summary>
    void CheckWarnAndDesTroy()
    {
        labSceneInfo.text = string.Empty;
        if (GameObject.Find("warnInfoClone") != null)
        {
            GamePool.despawn(GameObject.Find("warnInfoClone"));

        }
        if (GameObject.Find("boardSprite") != null)
        {
            GamePool.despawn(GameObject.Find("boardSprite"));

        }
    }

    private IEnumerator ShowTemporaryWaveBoard( int currentWaveIndex, int maxWaveNum) 
    {
        
        // showInfo stays true while the wave board is up; ShowTemporaryTipBoard reads it to decide
        // whether to reset showTip.
        showInfo = true;
        #region Tip
        // This board is left unnamed, so the name-based cleanups do not find it; it is despawned
        // by reference after 2.8 s.
        UISprite boardSprite = NGUITools.AddSprite(mainPanel.gameObject, atlas, "bg_show");
        boardSprite.pivot = UIWidget.Pivot.Center;
        boardSprite.transform.localPosition = new Vector3(512, -610f, 0);
        boardSprite.transform.localScale = new Vector3(330f, 116f, 1f);
        labSceneInfo.text = StaticGameScripts.GetSceneScript("BattleScene").GetScript("NewWave");
        labSceneInfo.fontSize = 30;
        labSceneInfo.transform.parent.localPosition = new Vector3(512, -610f, -1f);
        labSceneInfo.transform.parent.gameObject.SetActive(true);
        yield return new WaitForSeconds(2.8f);
        GamePool.despawn(boardSprite.gameObject);
        showInfo = false;
        // The shared label's parent is hidden only if no tip has claimed it through showTip.
        if (showTip == false)
        {
            labSceneInfo.transform.parent.gameObject.SetActive(false);
        }
        #endregion
    }

    void UpdateInstructors()
    {
        // An empty dictionary returns before the loop.
        if(instructors.Count == 0)
        {
            return;
        }
        foreach(InstructedObject inst in instructors.Values)
        {
            inst.Update();
        }
    }

    InstructedObject CreateInstructor(Transform trans, string spriteName)
    {
        // The prefab must contain a child named "Icon" with a UISprite. Scale and rotation are
        // reset after parenting under the main panel.
        GameObject instructUI = VelteLix.GamePool.spawn(instructionPrefab, true);
        instructUI.transform.parent = mainPanel.transform;
        instructUI.transform.localScale = new Vector3(1f, 1f, 1f);
        instructUI.transform.localRotation = Quaternion.identity;
        instructUI.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = spriteName;

        InstructedObject magicMissileObj = new InstructedObject(trans, instructUI);
        return magicMissileObj;
    }

    InstructedHealthObject CreateHealthInstructor(Transform trans, string spriteName)
    {
        Debug.Log("CreateHealthInstructor");
        // Same setup as CreateInstructor, but from the health prefab and wrapped as an
        // InstructedHealthObject.
        GameObject instructUI = VelteLix.GamePool.spawn(instructionHealthPrefab, true);
        instructUI.transform.parent = mainPanel.transform;
        instructUI.transform.localScale = new Vector3(1f, 1f, 1f);
        instructUI.transform.localRotation = Quaternion.identity;
        instructUI.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = spriteName;

        InstructedHealthObject magicMissileObj = new InstructedHealthObject(trans, instructUI);
        return magicMissileObj;
    }

    void OnOverlayPanelGUIClose()
    {
    }

    void OnPurchasePanelClose()
    {
    }
    public void WeaponActive()
    {
        ExperWeaponTime.gameObject.SetActive(true);
        ExperWeaponIcon.gameObject.SetActive(true);
    }
    public void WeaponSetTime(int times)
    {
        // Shows seconds with an "S" suffix, for example 12 as "12S". Reaching 0 hides both the
        // time label and the icon that WeaponActive showed.
        ExperWeaponTime.text = times.ToString() + "S";
        if (times == 0)
        {
            ExperWeaponTime.gameObject.SetActive(false);
            ExperWeaponIcon.gameObject.SetActive(false);
        }
    }
}
