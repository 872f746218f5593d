/*
 * Handles clicks and flow on the level select scene. It registers itself as GameData.seHandle,
 * keeps the data objects passed in through the Set methods, and reacts to buttons whose
 * UIButtonMessage functionName names one of its private methods. After the start panel closes,
 * AfterCloseStart either loads the next scene or shows a promotion, picking an unowned stronger
 * weapon for the first mission window or a random on-sale item for the second. Purchases go
 * through PlayerStoreData, and the click handlers that leave for the Shop, SelectHero, MainMenu or
 * Loading scene spawn the pooled loading overlay first.
 */
using UnityEngine;
using System.Collections.Generic;
using VelteLix;

public class SelectLevelEventHandle : MonoBehaviour {

    /// <summary>
    /// Currency icons shown next to a price: TuGold when the pay type is 0, TuDiamond otherwise.
    /// </summary>
    public Texture TuGold;
    public Texture TuDiamond;

    /// <summary>
    /// Loading overlay prefab loaded in Start and spawned from the pool by InstansOnLoad.
    /// </summary>
    private GameObject OnLoad;
    public GameObject LoadingShow;

    public GameObject autoFireImage;


    private LevelTaskMission1Data mission1;
    private CheapSongData songNeedData;
    private LevelTaskMission1Data levelTaskData;
    private LevelTaskMission2Data levelTaskData2;
    private LevelTaskPanelData levelTaskPanel;
    private NewSkillTip NewSkillId;

    private int charId;
    private int TokenType;

	// Use this for initialization
	void Start () {
        // Publishes this handler through GameData so code elsewhere can reach it.
        GameData.seHandle = this;

        // A battle camera left over from a fight is released here: the loading mask on the shake
        // root is switched off, and the global reference is cleared before the object goes back to
        // the pool.
        if(null != GameData.zombieBattleCamera)
        {
            GameData.cameraShakeRoot.GetComponent<UISceneLoadingMask>().enabled = false;
            GameObject go = GameData.zombieBattleCamera;
            GameData.zombieBattleCamera = null;
            GamePool.despawn(go);
            Debug.Log("Destory zombieBattleCamera");
        }
        
        // InstansOnLoad spawns this prefab, so it can only run after Start has loaded it.
        OnLoad = SceneTools.LoadResources("FunctionPanel/Loading") as GameObject;
            
        
	}

    private void InstansOnLoad()
    {
        GameObject obj = GamePool.spawn(OnLoad, true);

        obj.name = "Loading";
        // Setting transform.parent keeps the world transform, so local position and scale are
        // reset after reparenting.
        obj.transform.parent = GameObject.Find("FunctionPanelParent").transform;
        obj.transform.localPosition = new Vector3(0f, 0f, -1400f);
        obj.GetComponent<UIPanel>().enabled = true;
        obj.GetComponent<LoadingAnimation>().enabled = true;
        obj.transform.localScale = new Vector3(1f,1f,1f);
    }

    public void   WarnTokenNotEnough()
    {
       
    }

    public void SetSyncCheapSong(CheapSongData cheapSong)
    {
        songNeedData = cheapSong;        
    }

    private void CheapSongClick()
    {
        // Handlers reached through UIButtonMessage act only when exactly one touch is down; with
        // zero touches, as with a mouse click, they return without doing anything.
        if (Input.touchCount != 1)
            return;

        // The gift window closes only when the purchase reports success; songNeedData must already
        // be set by SetSyncCheapSong, or this line throws.
        if(songNeedData.GetGiftAndAsnc())
        {
            songNeedData.CloseWindow();
            
        }

        
    }

    private void CheapSongClose()
    {
        if (Input.touchCount != 1) 
            return;
        songNeedData.CloseWindow();
    }

    public void SetlevelTaskData(LevelTaskMission1Data mission1Data)
    {
        levelTaskData = mission1Data;
    }
    
    public void LevelTaskBuyItem()
    {
        // The weapon id comes from GameData.tuijianGunId, which AfterCloseStart and tuiJianWeapon
        // set before showing the first mission window.
        int gunId = GameData.tuijianGunId;
        
        Debug.Log("tuijianGunId~~~~~~~~~~~~~~~~~~" + gunId);
        WeaponData selectGun = StaticGameData.GetWeaponData(gunId);
        if (selectGun == null)
        {
            return;
        }

        // Pay type 0 is charged in gold and any other in diamonds; when the balance is short, the
        // buy type is recorded as Weapon and the matching buy-money window opens instead (false
        // for gold, true for diamonds).
        WeaponPriceData weaponPriceData = checkWeaponUnlock(selectGun);

        Debug.Log("weaponPriceData~~~~~~~~~~~~~~~~~~" + weaponPriceData._buyType + "       " + weaponPriceData._buyPrice);
        if (weaponPriceData._buyType == 0)
        {
            if (PlayerStoreData.Instance.Gold >= weaponPriceData._buyPrice)
            {
                // The check compares the raw price, but at least 1 is deducted: a price of 0 with
                // 5 gold passes and leaves 4.
                PlayerStoreData.Instance.Gold -= Mathf.Max(1, weaponPriceData._buyPrice);
                giveGun();

            }
            else
            {
                GameData.buyTypeGlobal = BuyType.Weapon;
                CommonFunction.buyMoney(false);
            }
            
        }
        else
        {
            if (PlayerStoreData.Instance.Diamond >= weaponPriceData._buyPrice)
            {
                PlayerStoreData.Instance.Diamond -= Mathf.Max(1, weaponPriceData._buyPrice);
               
                giveGun();

            }
            else
            {
                GameData.buyTypeGlobal = BuyType.Weapon;
                CommonFunction.buyMoney(true);
            }

        }

    }

    public void giveGun()
    {
        // Uses the same global id as LevelTaskBuyItem: the gun is added, equipped on the selected
        // character and counted, then the data is saved.
        int gunId = GameData.tuijianGunId;

        Debug.Log("购买武器 start~:" + gunId);

        PlayerStoreData.Instance.BuyGun(gunId);

        PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = gunId;

        Counter.OnGetWeapon();

        Debug.Log("购买武器 end~");

        PlayerStoreData.Instance.SaveData();

        // The main player object and the parent object of btn_BuyItem go back to the pool; if
        // GameObject.Find returns null for the button, the transform access throws.
        GameObject mainPlayer = CommonFunction.getMainPlayer(true);
        if (null != mainPlayer)
        {
            GamePool.despawn(mainPlayer);
        }

        GamePool.despawn(GameObject.Find("btn_BuyItem").transform.parent.gameObject);

        GameData.enterGuanQia = false;

        // When the purchase started from the fight button, the first mission window is hidden and
        // the battle start panel opens for the current map.
        if (GameData.isFightClick)
        {
            GameData.isFightClick = false;
            VelteLix.LevelTaskMission1Module.instance.hide();
            LevelTaskStartModule.instance.ShowStartTaskBattle(GlobalPlayerInfo.instance.currentMapID);
        }
    }


    private void LevelTask1Close()
    {
        LevelTaskMission1Module.instance.hide();
    }


    public void SetlevelTaskData(LevelTaskMission2Data mission2Data)
    {
        levelTaskData2 = mission2Data;
    }

    /// <summary>
    /// Also reached from AfterCloseStart when returning from the Shop; ItemtaskMission sets
    /// btn_StartGame2 to send this name.
    /// </summary>
    private void LevelTask2ClickOK()
    {
        InstansOnLoad();
        SceneTools.LoadLevelAsync("Loading");      
    }

    private void LevelTask2Close()
    {
        levelTaskData2.CloseWindow();
    }

    private void LevelTaskBuyItem2()
    {
        if (Input.touchCount != 1)
            return;

        InstansOnLoad();

        // The shop opens preselected on the recommended category and item id taken from the second
        // mission data.
        GlobalPlayerInfo.instance.shopSceneInfo.defaultCategory = levelTaskData2.ShopCategory;
        GlobalPlayerInfo.instance.shopSceneInfo.defaultItemID = levelTaskData2.TuijianID;
        GlobalPlayerInfo.instance.lastLevelName = "SelectLevel";
        SceneTools.LoadLevelAsync("Shop");
    }

    public void SetLevelTaskPanelData(LevelTaskPanelData data)
    {
        levelTaskPanel = data;
    }


    /// <summary>
    /// Unlocked weapons use their own pay type and price. When the player's MaxLevel is below
    /// LevelLock, the price becomes ignoreLvPrice and the pay type 1, which LevelTaskBuyItem
    /// charges in diamonds. For example, LevelLock 12 with MaxLevel 10 gives type 1 and
    /// ignoreLvPrice.
    /// </summary>
    WeaponPriceData checkWeaponUnlock(WeaponData weaponData)
    {
        WeaponPriceData weaponPriceData = new WeaponPriceData();
        if (PlayerStoreData.Instance.MaxLevel >= weaponData.LevelLock)
        {
            weaponPriceData._buyType = weaponData.payType;
            weaponPriceData._buyPrice = weaponData.Price;
        }
        else
        {
            weaponPriceData._buyType = 1;
            weaponPriceData._buyPrice = weaponData.ignoreLvPrice;
        }
        return weaponPriceData;
    }

    public void AfterCloseStart()
    {
        Debug.Log("~~~~~~~~~~~~~~~AfterCloseStart~~~~~~~~");

        // Returning from the Shop skips any promotion and goes straight to loading the level.
        if (GlobalPlayerInfo.instance.lastLevelName == "Shop")
        {
            LevelTask2ClickOK();
            return;
        }

        // A promotion is shown only when map 204 is accessible and the played-scene counter is
        // even: counts 0, 2 and 4 show one, while 1 and 3 do not. The task panel is moved to y =
        // 1200 first.
        if (PlayerStoreData.Instance.IsMapAccessable(204) && GlobalPlayerInfo.instance.playedSceneCountSinceLastPromote % 2 == 0)
        {
            GameObject.Find("LevelTaskPanel").transform.localPosition = new Vector3(0f, 1200f, -200f);
            // A candidate weapon leads to the first mission window; with none, a random on-sale
            // item fills the second window.
            WeaponData willGun = ShowMissionWeapon();
            if(willGun != null)
            {
                GameData.tuijianGunId = willGun.id;
                LevelTaskMission1Module.instance.ShowLevelTaskMission1(WeapontaskMission(willGun));
            }
            else
            {
                ItemData item = ShowMissionItems();
                GameObject.Find("StringOnTask").GetComponent<TaskStringAll>().ShowLevelTaskMission2(ItemtaskMission(item));
            }
            return;
        }
        else
        {
            // Without a promotion, the start count is increased, a scene-list event is reported
            // when panel data is set, and the Loading scene is loaded directly without spawning
            // the overlay.
            PlayerStoreData.Instance.EnterStartCount++;

            if (levelTaskPanel != null)
            {
                CommonFunction.gamePointHandle(GamePointState.ENTER_SENCE_LIST, levelTaskPanel.LevelTaskTitle);
            }

            SceneTools.LoadLevelAsync("Loading");
           
        }

       
    }

    /// <summary>
    /// Shows the first mission window for a weapon chosen by CommonFunction.ShowTuiJianWeapon, or
    /// the battle start panel for the current map when none is returned.
    /// </summary>
    public void tuiJianWeapon()
    {
        WeaponData willGun = null;
        willGun = CommonFunction.ShowTuiJianWeapon();
        if(null != willGun)
        {
            GameData.tuijianGunId = willGun.id;
            LevelTaskMission1Module.instance.ShowLevelTaskMission1(WeapontaskMission(willGun));
            
        }
        else
        {
            LevelTaskStartModule.instance.ShowStartTaskBattle(GlobalPlayerInfo.instance.currentMapID);
        }

        
    }




    /// <summary>
    /// Builds the first mission window data: damage text from power[0], price text from
    /// initWeaponPrice, the picture name bg_ plus the model name, and the currency icon from
    /// payType. It also calls CommonFunction.ShowRenderTextureRole with the selected character and
    /// this weapon id, and keeps the result in mission1.
    /// </summary>
    private LevelTaskMission1Data WeapontaskMission(WeaponData weaponData)
    {
        mission1 = new LevelTaskMission1Data();
        mission1.TuijianID = weaponData.id;
        mission1.ShopCategory = ShopCategory.Weapon;
        mission1.ShaShangValue1 = "+" + weaponData.power[0].ToString();
        mission1.TokenCount1 = initWeaponPrice(weaponData);
        mission1.ItemDseName = weaponData.WeaponName;
        mission1.ItemDes1 = weaponData.WeaponDescribe;
        mission1.TuiGuangItemPic1 = "bg_" + weaponData.modelName;
        mission1.TokenPic1 = weaponData.payType == 0 ? TuGold : TuDiamond;

        mission1.BigTitle1 = StaticGameScripts.GetSceneScript("Global").GetScript("TryThis");

        CommonFunction.ShowRenderTextureRole(PlayerStoreData.Instance.selectedCharID, weaponData.id, true, 0);

        return mission1;
    }


    /// <summary>
    /// Builds the second mission window data from an item. Name and description come from the
    /// ItemDescribe table, keyed Name or Des plus the item id, so item 7 reads Name7 and Des7. It
    /// also rewires btn_StartGame2 to call LevelTask2ClickOK and stores the result through
    /// SetlevelTaskData, so LevelTask2Close and LevelTaskBuyItem2 use it.
    /// </summary>
    LevelTaskMission2Data ItemtaskMission(ItemData SaleItem)
    {
        LevelTaskMission2Data tmpMission2Data = new LevelTaskMission2Data();

        string BigTitle = StaticGameScripts.GetSceneScript("Global").GetScript("TryThis");
        tmpMission2Data.TuijianID = SaleItem.ItemID; 
        tmpMission2Data.ShopCategory = ShopCategory.Package;
        tmpMission2Data.FailItemName = StaticGameScripts.GetSceneScript("ItemDescribe").GetScript("Name" + SaleItem.ItemID);
        tmpMission2Data.TokenCount2 = SaleItem.Price.ToString();
        tmpMission2Data.ItemDes = StaticGameScripts.GetSceneScript("ItemDescribe").GetScript("Des" + SaleItem.ItemID);
        tmpMission2Data.TuiGuangItemPic2 = SceneTools.LoadResources("Texture/Item/bg_" + SaleItem.ItemID) as Texture;
        tmpMission2Data.TokenPic2 = SaleItem.BuyType == 0 ? TuGold : TuDiamond;

        tmpMission2Data.PanelSelf = GameObject.Find("LevelTaskMission2");
        GameObject.Find("btn_StartGame2").GetComponent<UIButtonMessage>().functionName = "LevelTask2ClickOK";
        // Replaces the Global fallback of BtnSureStr2 with the Task table's Start text.
        tmpMission2Data.BtnSureStr2 = StaticGameScripts.GetSceneScript("Task").GetScript("Start");

        tmpMission2Data.BigTitle2 = BigTitle;
        
        SetlevelTaskData(tmpMission2Data);
        return tmpMission2Data;
    }


    /// <summary>
    /// Same lock rule as checkWeaponUnlock, given as text: a LevelLock above MaxLevel shows
    /// ignoreLvPrice.
    /// </summary>
    private string initWeaponPrice(WeaponData weaponData)
    {
        if (weaponData.LevelLock > PlayerStoreData.Instance.MaxLevel)
        {
            return weaponData.ignoreLvPrice.ToString();
        }
        else
        {
            return weaponData.Price.ToString();
        }
    }

    private void CloseUnLockWarn()
    {
        GameObject.Find("OpenScenePanel").transform.localPosition = new Vector3(0f, 1200f, -185f);
    }

    public void SetEventNeedData(NewSkillTip skillTip)
    {
        // Kept so NewSkillClick can open the shop on this tip's skill type and id.
        NewSkillId = skillTip;

        Debug.Log("skillTip.SkillType" + skillTip.SkillType);
        Debug.Log("skillTip.SkillId" + skillTip.SkillId);
    }

    private void NewSkillClick()
    {
        if (Input.touchCount != 1)
            return;

        InstansOnLoad();

        GlobalPlayerInfo.instance.shopSceneInfo.defaultCategory = NewSkillId.SkillType;
        GlobalPlayerInfo.instance.shopSceneInfo.defaultItemID = NewSkillId.SkillId;
        GlobalPlayerInfo.instance.lastLevelName = "SelectLevel";


        
        SceneTools.LoadLevelAsync("Shop");

        return;
      
    }

    public void SetSelectHeroId(int id)
    {
        charId = id;
    }

    private void LookClick()
    {
        if (Input.touchCount != 1)
            return;

        InstansOnLoad();

        // The id stored by SetSelectHeroId becomes the selected character before SelectHero loads.
        PlayerStoreData.Instance.selectedCharID = charId;
        SceneTools.LoadLevelAsync("SelectHero");
        return;
    }

    private void WaitMin()
    {
        if (Input.touchCount != 1)
            return;
        GameObject.Find("StringOnTask").GetComponent<TaskStringAll>().CloseUnLockWindow();
    }

    private void UnlockEndlessMode()
    {
        if (Input.touchCount != 1)
            return;

        InstansOnLoad();

        SceneTools.LoadLevelAsync("MainMenu");

             
        
    }
    public void SetTokenType(int type)
    {
        TokenType  = type;
    }

    /// <summary>
    /// Sent by the Sure button when ShowDiamondNotEnough was called with a type other than 1; it
    /// closes the notice and opens the gold purchase flow.
    /// </summary>
    private void GlodNotEnoughLevel()
    {
        if (Input.touchCount != 1)
            return;

        //关闭提示文字     
        GameObject.Find("StringOnTask").GetComponent<TaskStringAll>().CloseUnLockWindow();

        //直接弹出，增加一个页面
        GameObject.Find("AllClickEvent").GetComponent<EventHandleFunction>().BuyMoneyClick();
    }

    /// <summary>
    /// Counterpart for TokenType 1, opening the diamond purchase flow.
    /// </summary>
    private void DiamondNotEnoughLevel()
    {
        if (Input.touchCount != 1)
            return;

        //关闭提示文字     
        GameObject.Find("StringOnTask").GetComponent<TaskStringAll>().CloseUnLockWindow();

        //直接弹出，增加一个页面
        GameObject.Find("AllClickEvent").GetComponent<EventHandleFunction>().BuyDFIClick();
    }

    /// <summary>
    /// Closing the not-enough notice reactivates the gift panel that OpenUnLockWindow hid and
    /// resumes its countdown; songNeedData must be set.
    /// </summary>
    private void CloseNotEnough()
    {
        if (Input.touchCount != 1)
            return;

        GameObject.Find("StringOnTask").GetComponent<TaskStringAll>().CloseUnLockWindow();

        Debug.Log("开始显示礼包面板");
        songNeedData.PanelSelf.SetActive(true);
        GameObject.Find("StringOnTask").GetComponent<TaskStringAll>().isPause = false;
    }


    /// <summary>
    /// Same reactivation as CloseNotEnough, but without the touch check and only when gift data
    /// exists.
    /// </summary>
    public void HasBuyOrClosePanel()
    {
        if (songNeedData != null)
        {
            songNeedData.PanelSelf.SetActive(true);
            GameObject.Find("StringOnTask").GetComponent<TaskStringAll>().isPause = false;
        }
    }

    private void MissShowBack1()
    {
    }

    private void MissShowBack2()
    {
    }


    /// <summary>
    /// Returns the first weapon in the selected character's list that is on sale, not owned,
    /// stronger at power[0] than the current gun at its grade, and locked no more than 5 levels
    /// above the player, or null if none qualifies. For example, at level 10 a LevelLock of 15
    /// passes and 16 is skipped.
    /// </summary>
    private WeaponData ShowMissionWeapon()
    {
        WeaponData weaponData = null;
        GlobalPlayerInfo tmpGlobalData = GlobalPlayerInfo.instance;

        List<WeaponData> weaponDataList = StaticGameData.GetCharacterWeaponData(tmpGlobalData.SelectedCharID);
        Debug.Log("~~~~~weapon level 7 ~~~~~~");
        foreach (WeaponData tmpWeapon in weaponDataList)
        {
            if (tmpWeapon.onSale == 0)
            {
                continue;                
            }
            bool hasGun = PlayerStoreData.Instance.HasGun(tmpWeapon.id);
            if (hasGun)
            {
                continue;
            }

            // Looked up on each pass, so the current gun must exist in both the store data and the
            // static weapon table.
            CharacterArmData currentGun = PlayerStoreData.Instance.GetGun(PlayerStoreData.Instance.SelectedChar.outfit.currentGunID);

            if (tmpWeapon.power[0] <= StaticGameData.GetWeaponData(currentGun.id).power[currentGun.grade])
            {
                continue;
            }
            
            if (tmpWeapon.LevelLock - PlayerStoreData.Instance.Level > 5)
            {
                continue;
            }

            weaponData = tmpWeapon;
            break;
        }

        return weaponData;
    }

    /// <summary>
    /// Picks uniformly among items with onSale equal to 1; Random.Range with int bounds excludes
    /// the upper bound, so every index drawn is valid. With no such items, Range(0, 0) returns 0
    /// and indexing the empty list throws.
    /// </summary>
    private ItemData ShowMissionItems()
    {
        ItemData saleItem = new ItemData();

        List<ItemData> forSaleItems = new List<ItemData>();
        foreach (ItemData tmpItemData in StaticGameData.ItemList)
        {
            if (tmpItemData.onSale == 1)
            {
                forSaleItems.Add(tmpItemData);
            }
        }
        Debug.Log("forSaleItems.Count=" + forSaleItems.Count);
        saleItem = forSaleItems[UnityEngine.Random.Range(0, forSaleItems.Count)];

        return saleItem;
        
    }
    
}



/// <summary>
/// Price and currency pair produced by checkWeaponUnlock; type 0 means gold in LevelTaskBuyItem and
/// any other value diamonds.
/// </summary>
[System.Serializable]
public class WeaponPriceData
{
    public int _buyType;
    public int _buyPrice;
}
