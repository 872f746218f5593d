/*
 * Runs a seven-day login reward screen and a gift-pack shop that share one panel. Start may reset
 * the sign-in streak, decides whether to show the first-top-up button, and then opens the daily
 * view or the gift view based on GameData.isDailyGift. The daily view builds one LoginGiftBag per
 * day button from StaticGameData.SignRewardS and ties each day's state to
 * PlayerStoreData.Instance.specSignCount. CilckGetGain awards the current day, stamps lastSignTime
 * with internet time and redraws at the new count. LoginGiftBag and GiftItem find this manager
 * through the scene object "EveryDayGain_old", so that object must exist when they are
 * constructed.
 */
using UnityEngine;
using System.Collections.Generic;
using VelteLix;

public class LoginGiftManager : MonoBehaviour {

    public UIPanel everyDay;
    public UIPanel itemGift;
    public UILabel ItemDescribe;
    [HideInInspector]
    public string ShowType = string.Empty;
    //EverydayGain
    private List<CharacterItemData> characterItems;
    public UIImageButton everyDayGift;
    public UIImageButton payGift;
    public UIImageButton packGift;

    private LoginGiftBag currGift;
    private List<LoginGiftBag> AllGiftBags;
    //EveryDayGain
    public List<ItemData> charcaterItems;
    public GameObject GiftItemPre;
	private List<GameObject> shopTaskItemListClon;
    public GiftItemCenter shoptask;
    public List<GameObject> AllDayBtns;
    public List<GameObject> GiftInfos;
    public UILabel TitleContentStr;
    public GameObject btnGet;
    public Texture lightBack;
    public Texture downBack;
    public Texture disableBack;
    public bool HasGet = false;

    public Texture GainGold;
    public Texture GainDFI;
    public GameObject FirstButton;
    public GameObject LoginButton;
    void Start()
    {
        GameData.loginGiftManager = this;
        int HasPrizeCount = 0;
        // Resets the streak only when at least one whole day was skipped and two or more days were
        // already claimed.
        if (CheckTimeContinuously() && PlayerStoreData.Instance.specSignCount >= 2)
        {
            PlayerStoreData.Instance.specSignCount = 0;
        }

        // Counts the entries whose PrizeHaveOrNo flag is false and whose AddUpGetPrizeStates flag
        // is true. The first-top-up button stays visible unless exactly 6 entries match.
        for (int i = 0; i < PlayerStoreData.Instance.PrizeHaveOrNo.Length; i++)
        {
            if (!PlayerStoreData.Instance.PrizeHaveOrNo[i])
            {
                if (PlayerStoreData.Instance.AddUpGetPrizeStates[i])
                {
                    HasPrizeCount++;
                }
            }
        }
        if (HasPrizeCount != 6)
        {
            FirstButton.SetActive(true);
        }
        else
        {
            FirstButton.SetActive(false);
        }

        AllGiftBags = new List<LoginGiftBag>();
        // This holds a reference to the store's own item list, so AwardAndSyncData's stack changes
        // land in PlayerStoreData directly.
        characterItems = PlayerStoreData.Instance.itemsList;
        currGift = new LoginGiftBag();
        //only the title wirh so long need to set
        TitleContentStr.lineWidth = 675;
        if (btnGet != null && btnGet.GetComponentInChildren<UILabel>() != null)
        {
            btnGet.GetComponentInChildren<UILabel>().text = StaticGameScripts.GetSceneScript("SignPanel").GetScript("Get");
        }
        if (FirstButton.activeSelf && FirstButton != null && FirstButton.GetComponentInChildren<UILabel>() != null)
        {
            FirstButton.GetComponentInChildren<UILabel>().text = StaticGameScripts.GetSceneScript("SignPanel").GetScript("ChongZhiHaoLi");
        }
        if (LoginButton != null && LoginButton.GetComponentInChildren<UILabel>() != null)
        {
            LoginButton.GetComponentInChildren<UILabel>().text = StaticGameScripts.GetSceneScript("SignPanel").GetScript("LoginPrize");
        }
        // GiftClick sets isDailyGift to true, so after the gift view has been opened once, later
        // Starts open the daily view.
        if (GameData.isDailyGift)
        {
            InitALLBag();
        }
        else
        {
            GiftClick();
        }
    }
    private void InitALLBag()
    {
        ShowType = "EveryDay";
        Debug.Log(ShowType);
        GameObjectUtil.hide(payGift.gameObject);
        GameObjectUtil.hide(packGift.gameObject);


		Debug.Log("PlayerStoreData.Instance.specSignCount:" + PlayerStoreData.Instance.specSignCount);


        GameObjectUtil.hide(itemGift.gameObject);
        GameObjectUtil.show(everyDay.gameObject);
        // The streak is clamped to 6 so it indexes the seventh, last day.
        if (PlayerStoreData.Instance.specSignCount >= 7)
        {
            PlayerStoreData.Instance.specSignCount = 6;
        }

        for (int i = 0; i < AllDayBtns.Count; i++)
        {
            LoginGiftBag Bag = new LoginGiftBag();
            Bag.DayId = i + 1;
            Bag.DayBtn = AllDayBtns[i];
            Bag.GetBtn = btnGet;
            Bag.GiftBag = CreateGiftBag(i);
            // Days before the streak count are claimed. The day at the count is the current one
            // and can be collected only if CheckRwardTime allows it. Later days are locked. For
            // example, with specSignCount = 2, days 1 and 2 are claimed and day 3 is current.
            if (i < PlayerStoreData.Instance.specSignCount)
            {
                Bag.DayBtnState = DayBtnState.HasReward;
                Bag.GetBtnState = false;

            }
            else if (i == PlayerStoreData.Instance.specSignCount)
            {
                Debug.Log("setting jin can click");
                Bag.DayBtnState = DayBtnState.Cilcked;
				if(CheckRwardTime()){
					Bag.GetBtnState = true;
				}else{
					Bag.GetBtnState = false;
				}
            }
            else
            {
                Bag.DayBtnState = DayBtnState.Normal;
                Bag.GetBtnState = false;
            }
            AllGiftBags.Add(Bag);
            Bag.UpdateDayBtnStateBySelf();
        }
        Debug.Log("InitALLBag");
        InitAllBagShowUI(PlayerStoreData.Instance.specSignCount);

    }



    /// <summary>
    /// Shows the rewards of one day. Reading GiftBag also calls HideNotUseGiftInfo, which leaves
    /// only as many GiftInfos slots active as the day has entries. The method then marks that day
    /// as highlighted, sets currGift for CilckGetGain and resets the other days' buttons.
    /// </summary>
    public void InitAllBagShowUI(int showdayID)
    {
        Debug.Log("InitAllBagShowUI:" + showdayID);
		if(showdayID >= 6)
			showdayID = 6;
        List<GiftItem> items = AllGiftBags[showdayID].GiftBag;
        btnGet.SetActive(AllGiftBags[showdayID].GetBtnState);
        AllGiftBags[showdayID].DayBtnState = DayBtnState.Cilcked;
        AllGiftBags[showdayID].UpdateDayBtnStateBySelf();
        for (int i = 0; i < items.Count; i++)
        {
            // In each info slot, child 2 holds the picture and child 0 holds the count label.
            // GiftInfos needs at least as many slots as the day has entries.
            GiftInfos[i].transform.GetChild(2).GetComponentInChildren<UITexture>().mainTexture = items[i].GiftPic;
            GiftInfos[i].transform.GetChild(0).GetComponentInChildren<UILabel>().text = items[i].Count.ToString();
        }
       currGift =  AllGiftBags[showdayID];

       foreach (LoginGiftBag Bag in AllGiftBags)
       {
           Debug.Log("LoginGift.DayId:" + Bag.DayId + "  LoginGift.DayBtnState:" + Bag.DayBtnState + " LoginGift.GetBtnState:" + Bag.GetBtnState);
           if (Bag.DayId != showdayID + 1)
           {
               // Other unclaimed days lose the highlight. Claimed days keep their disabled look.
               if (Bag.DayBtnState != DayBtnState.HasReward)
               {
               Bag.DayBtnState = DayBtnState.Normal;
               Bag.UpdateDayBtnStateBySelf();
               }
           }
           // A streak of 0 means a fresh cycle, so claimed days are cleared back to normal. Their
           // colliders are re-enabled here, because the HasReward state turned them off.
           if (PlayerStoreData.Instance.specSignCount == 0 && (Bag.DayBtnState == DayBtnState.HasReward))
           {
               Debug.Log("specSignCount3");
               Bag.DayBtnState = DayBtnState.Normal;
               Bag.DayBtn.GetComponent<BoxCollider>().enabled = true;
               Bag.UpdateDayBtnStateBySelf();
           }
         }
    }
    public void HideNotUseGiftInfo(int showNum)
    {

        for (int i = 0; i < GiftInfos.Count; i++)
        {

            // Slots with an index below showNum are shown. For example, showNum 3 leaves slots 0
            // to 2 active and hides the rest.
            if (i > showNum - 1)
            {
                GiftInfos[i].SetActive(false);
            }
            else
            {
                GiftInfos[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Builds one day's reward list from SignRewardS.DailyGainS[DayId]. Entry 0 is always gold and
    /// entry 1 is always money; AwardAndSyncData depends on that order. Item IDs and counts are
    /// space-separated lists matched by position. For example, GainItemId "5 9" with ItemNum "2 1"
    /// yields gold, money, item 5 ×2 and item 9 ×1.
    /// </summary>
    private List<GiftItem> CreateGiftBag(int DayId)
    {
        List<GiftItem> BagItems = new List<GiftItem>();
        DailyGainS Day = StaticGameData.SignRewardS.DailyGainS[DayId];
        string[] itemIds = Day.GainItemId.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
        string[] itemnums = Day.ItemNum.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
        GiftItem GoldGift = new GiftItem();
        GoldGift.Id = 0;
        GoldGift.GiftPic = GainGold;
        GoldGift.Count = Day.GainGold;
        BagItems.Add(GoldGift);

        GiftItem DFIGift = new GiftItem();
        DFIGift.Id = 1;
        DFIGift.GiftPic = GainDFI;
        DFIGift.Count = Day.GainMoney;
        BagItems.Add(DFIGift);


        if (itemIds.Length == 0)
        {
            return BagItems;
        }

        for (int i = 0; i < itemIds.Length; i++)
        {
            GiftItem Item = new GiftItem();
            // Both lists must hold integers, and ItemNum needs at least as many entries as
            // GainItemId, or parsing or indexing throws.
            Item.Id = int.Parse(itemIds[i]);
            // Each item's picture is loaded from the resource path "Texture/Item/bg_" followed by
            // its ID.
            Item.GiftPic = SceneTools.LoadResources("Texture/Item/bg_" + itemIds[i]) as Texture;
            Item.Count = int.Parse(itemnums[i]);
            BagItems.Add(Item);
        }


        return BagItems;
    }



    //领取奖励
    public void CilckGetGain()
    {
        CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyGetPriceSuccess"), true);
        //偷偷联网
        StartCoroutine(CheckNetwork.Instance.Check());
        //保存更改
        currGift.AwardAndSyncData(characterItems);
        //独立更新按钮
        Debug.Log("开始同步");
        currGift.DayBtnState = DayBtnState.HasReward;
        currGift.GetBtnState = false;
        currGift.UpdateDayBtnStateBySelf();
        // Records the claim time as an internet-time string. The three time checks parse it back
        // with DateTime.Parse.
        PlayerStoreData.Instance.lastSignTime = NetTime.NTPTimeClient.GetInternetTime().ToString();
        UpdateUIData();
        Debug.Log("CilckGetGain");
        InitAllBagShowUI(PlayerStoreData.Instance.specSignCount);
    }
    /// <summary>
    /// Returns true when no claim has been recorded. Otherwise it returns true when the day of year
    /// differs from the last claim by at least one and the current hour is past 3, so claims open
    /// from 04:00. For example, a claim on day 100 followed by a check on day 101 at 02:00 gives
    /// false, and at 04:10 gives true. Only the day of year is compared, not the year, and any
    /// parse or time-fetch exception returns false.
    /// </summary>
    public bool CheckRwardTime()
    {
        StartCoroutine(CheckNetwork.Instance.Check());
        try
        {
            if (string.IsNullOrEmpty(PlayerStoreData.Instance.lastSignTime))
            {
                return true;
            }
            System.DateTime lasttime = System.DateTime.Parse(PlayerStoreData.Instance.lastSignTime);
            System.DateTime realTimeNow = NetTime.NTPTimeClient.GetInternetTime();
            if (Mathf.Abs(lasttime.DayOfYear - realTimeNow.DayOfYear) >= 1)
            {
                if (realTimeNow.Hour - 3 > 0)
                {
                    return true;
                }
            }
        }
        catch
        {
            Debug.Log("nohasTime");
        }
        return false;
    }
    /// <summary>
    /// Works like CheckRwardTime, but takes the signed day difference and allows hour 3 itself. A
    /// day of 365 followed by day 1 gives -364, so that case returns false here.
    /// </summary>
    public bool CheckRwardTimeClone()
    {
        StartCoroutine(CheckNetwork.Instance.Check());
        try
        {
            if (string.IsNullOrEmpty(PlayerStoreData.Instance.lastSignTime))
            {
                return true;
            }
            System.DateTime lasttime = System.DateTime.Parse(PlayerStoreData.Instance.lastSignTime);
            System.DateTime realTimeNow = NetTime.NTPTimeClient.GetInternetTime();
            if ((realTimeNow.DayOfYear - lasttime.DayOfYear) >= 1)
            {
                if (realTimeNow.Hour - 3 >= 0)
                {
                    {
                        return true;
                    }
                }
            }
        }
        catch
        {
            Debug.Log("nohasTime");
        }
        return false;
    }
    private void UpdateUIData()
    {
        GameObject.Find("Money_NUM").GetComponent<UILabel>().text = PlayerStoreData.Instance.Gold.ToString();
        GameObject.Find("DFI_NUM").GetComponent<UILabel>().text = PlayerStoreData.Instance.Diamond.ToString();
    }
	/// <summary>
	/// Returns true only when the gap is more than one day of year. For example, last claim on day
	/// 10 with now on day 12 gives true, and now on day 11 gives false. An empty or unparsable
	/// lastSignTime throws inside the try and returns false.
	/// </summary>
	public bool CheckTimeContinuously(){
		try{
			System.DateTime lasttime = System.DateTime.Parse (PlayerStoreData.Instance.lastSignTime);
			Debug.Log("lasttime="+lasttime);
			System.DateTime realTimeNow = NetTime.NTPTimeClient.GetInternetTime ();
			Debug.Log("lasttime="+realTimeNow);
			Debug.Log("realTimeNow.DayOfYear - lasttime.DayOfYear="+(realTimeNow.DayOfYear - lasttime.DayOfYear));
			Debug.Log("realTimeNow.Hour - 3="+(realTimeNow.Hour - 3));
			if (realTimeNow.DayOfYear - lasttime.DayOfYear > 1) {
				return true;
			} else {
				return false;
			}
		} catch {
			return false;
		}
	}

    private void TiShiWarn()
    {
        // Takes the prompt panel from the pool and places it under the FunctionPanelParent object.
        GameObject g = GamePool.spawn("FunctionPanel/TishiPanel", true);
        g.transform.parent = GameObject.Find("FunctionPanelParent").transform;
    }

    /// <summary>
    /// Switches to the gift-pack view. It keeps the packs whose ItemID is below 2113, returns the
    /// previous rows to GamePool and spawns one GiftItemCenter per pack in a horizontal row.
    /// </summary>
    public void GiftClick()
    {
		CommonFunction.gamePointHandle(VelteLix.GamePointState.CHAO_ZHI_GIFT);
        ShowType = "Gift";
        Debug.Log(ShowType);
        GameObjectUtil.hide(everyDay.gameObject);
        GameObjectUtil.show(itemGift.gameObject);
        charcaterItems = new List<ItemData>();
        List<ItemPackData> itemPackgeDataList = StaticGameData.ItemPackList;
        foreach (ItemPackData j in itemPackgeDataList)
        {
            if (j.ItemID < 2113)
            {
                charcaterItems.Add(j);
            }

        }

        if (shopTaskItemListClon != null) {	
			foreach(GameObject shopTaskItem in shopTaskItemListClon)
			{
                GamePool.despawn(shopTaskItem);
			}
		}
		shopTaskItemListClon = new List<GameObject>();
		
		for(int i=0; i<charcaterItems.Count; i++)
		{
			GameObject itemObjClone = GamePool.spawn(GiftItemPre,true);
			itemObjClone.transform.parent = GameObject.Find("ItemGift").transform;
            // Items sit 170 units apart starting at x = -343. For example, i = 2 lands at x = -3.
            itemObjClone.transform.localPosition = new Vector3(i * 170 - 343, -15, -10);
			itemObjClone.transform.localRotation = new Quaternion(0,0,0,0);
			itemObjClone.transform.localScale = new Vector3(1,1,1);
			if(shopTaskItemListClon != null)
			{
				shopTaskItemListClon.Add(itemObjClone);
			}

            shoptask = itemObjClone.GetComponent<GiftItemCenter>();
			shoptask.data = charcaterItems[i];
			shoptask.ItemName.text = charcaterItems[i].ItemName.ToString ();
			// The price label shows the pack's Price followed by a currency suffix.
			shoptask.ItemPrice.text = charcaterItems[i].Price.ToString()+"元钱";
            shoptask.ItemPic.spriteName = "bg_" + charcaterItems[i].ItemID;
            Debug.Log(charcaterItems[i].ItemDescribe);
		}
        GameData.isDailyGift = true;
    }

    public void BuyItem(ItemData item, GameObject btn)
    {
        Debug.Log("购买礼包~" + item.ItemID);
        GameData.itemPackageId = item.ItemID;

        ItemPackData packData = StaticGameData.getItemPackData(item.ItemID);
        if (packData != null)
        {
            // This view compares truthMoney, not Price, against the diamond balance.
            if (packData.truthMoney > PlayerStoreData.Instance.Diamond)
            {
                GameData.buyTypeGlobal = BuyType.BuyGiftPackage;
                CommonFunction.showMoneyPurchasePanel(true);
            }
            else
            {
                buyItemSuccess();
            }
        }
    }

    /// <summary>
    /// Reads the pack from GameData.itemPackageId, deducts truthMoney when the balance covers it,
    /// grants each element and saves. Returns the pack's money string, or an empty string for an
    /// unknown ID.
    /// </summary>
    public string buyItemSuccess()
    {
        CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyPackageSuccess"), true);
        ItemPackData packData = StaticGameData.getItemPackData(GameData.itemPackageId);
        Debug.Log("GameData.itemPackageId:" + GameData.itemPackageId);
        if (packData != null)
        {
            Debug.Log("PlayerStoreData.Instance.Diamond1:" + PlayerStoreData.Instance.Diamond + "        truthMoney:" + packData.truthMoney);
            if (packData.truthMoney > PlayerStoreData.Instance.Diamond)
            {
                GameData.buyTypeGlobal = BuyType.BuyGiftPackage;
                CommonFunction.showMoneyPurchasePanel(true);
            }
            else
            {
                PlayerStoreData.Instance.Diamond -= packData.truthMoney;
            }
        }
        else
        {
            return string.Empty;
        }
        Debug.Log("PlayerStoreData.Instance.Diamond2:" + PlayerStoreData.Instance.Diamond + "        truthMoney:" + packData.truthMoney);

        foreach (PackElement element in packData.elements)
        {
            // Element IDs above 2000 are added as items with their count. IDs of 2000 or below are
            // given as a single gun each.
            if (element.elemID > 2000)
            {
                PlayerStoreData.Instance.BuyItem(element.elemID, element.num);
            }
            else
            {
                PlayerStoreData.Instance.BuyGun(element.elemID);
            }
        }
        PlayerStoreData.Instance.SaveData();
        return packData.money;
    }

    public void GetItemDescribe(ItemData data, GameObject btn)
    {
        ItemDescribe.text = data.ItemDescribe;
    }
}

/// <summary>
/// Holds one login day's button, reward list and button states, and applies its rewards and its
/// visual state.
/// </summary>
public class LoginGiftBag
{
    #region field

    private int dayID;
    private GameObject dayBtn;
    private GameObject _getBtn;
    private List<GiftItem> _giftBag;
    private DayBtnState dayBtnState;
    private bool _getBtnState;
    /// <summary>
    /// The field initializer runs GameObject.Find when the bag is constructed, so
    /// "EveryDayGain_old" must be active in the scene at that moment.
    /// </summary>
    private LoginGiftManager loginGift = GameObject.Find("EveryDayGain_old").GetComponent<LoginGiftManager>();
    #endregion

    #region Property

    public int DayId
    {
        get { return dayID; }
        set { dayID = value; }
    }
    public GameObject DayBtn
    {
        get { return dayBtn; }
        set { dayBtn = value; }
    }
    public GameObject GetBtn
    {
        get { return _getBtn; }
        set { _getBtn = value; }
    }
    public List<GiftItem> GiftBag
    {
        get
        {

            // Reading this property has a side effect: it resizes the visible gift info slots to
            // this bag's entry count.
            loginGift.HideNotUseGiftInfo(_giftBag.Count);
            return _giftBag;
        }
        set { _giftBag = value; }
    }
    public DayBtnState DayBtnState
    {
        get { return dayBtnState; }
        set { dayBtnState = value; }
    }
    public bool GetBtnState
    {
        get { return _getBtnState; }
        set { _getBtnState = value; }
    }
    #endregion

    #region method

    /// <summary>
    /// Adds entry 0 to gold and entry 1 to diamonds. Every later entry is merged into the first
    /// owned item with the same ID, and is created through BuyItem when the player does not own it.
    /// Finally it advances the sign-in count by one. Saving is left to the caller.
    /// </summary>
    public void AwardAndSyncData(List<CharacterItemData> HasItemList)
    {
        List<CharacterItemData> GetItemList = new List<CharacterItemData>();
        PlayerStoreData.Instance.Gold += _giftBag[0].Count;

        PlayerStoreData.Instance.Diamond += _giftBag[1].Count;
        Debug.Log("同步当前的首冲礼包");
        for (int i = 2; i < _giftBag.Count; i++)
        {
            CharacterItemData GetItem = new CharacterItemData();

            GetItem.itemID = _giftBag[i].Id;

            GetItem.number = _giftBag[i].Count;

            GetItemList.Add(GetItem);

        }
        Debug.Log("开始同步首冲礼包");

        for (int i = 0; i < GetItemList.Count; i++)
        {
            bool found = false;
            for (int j = 0; j < HasItemList.Count; j++)
            {
                if (GetItemList[i].itemID == HasItemList[j].itemID)
                {
                    Debug.Log("GetItemList[i].itemID=" + i);
                    HasItemList[j].number += GetItemList[i].number;
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                PlayerStoreData.Instance.BuyItem(GetItemList[i].itemID, GetItemList[i].number);
            }
        }
        //签到次数加一
        PlayerStoreData.Instance.specSignCount++;
        Debug.Log("保存完毕 现在的的签到次数" + PlayerStoreData.Instance.specSignCount);

    }

    /// <summary>
    /// Day labels come from the "DayNumber" format string filled with dayID. A claimed day shows
    /// the "HasGet" text and has its BoxCollider turned off. Normal and Cilcked do not turn the
    /// collider back on.
    /// </summary>
    public void UpdateDayBtnStateBySelf()
    {

        string Day = StaticGameScripts.GetSceneScript("SignPanel").GetScript("DayNumber");
        string HasGet = StaticGameScripts.GetSceneScript("SignPanel").GetScript("HasGet");
        switch (DayBtnState)
        {
            case DayBtnState.Normal:
                dayBtn.GetComponentInChildren<UITexture>().mainTexture = loginGift.downBack;
                dayBtn.GetComponentInChildren<UILabel>().text = string.Format(Day,dayID);
                break;
            case DayBtnState.Cilcked:
                dayBtn.GetComponentInChildren<UITexture>().mainTexture = loginGift.lightBack;
                dayBtn.GetComponentInChildren<UILabel>().text = string.Format(Day,dayID);
                break;
            case DayBtnState.HasReward:
                dayBtn.GetComponentInChildren<UITexture>().mainTexture = loginGift.disableBack;
                dayBtn.GetComponentInChildren<UILabel>().text = HasGet;
                dayBtn.GetComponent<BoxCollider>().enabled = false;
                break;
        }
    }
    #endregion
}

/// <summary>
/// One reward entry. Id is 0 for gold, 1 for money, and otherwise the item ID.
/// </summary>
public class GiftItem
{

    private int id;
    private Texture giftPic;
    private int count;
    private bool _canClickGet;
    /// <summary>
    /// Looked up by name when the entry is constructed, the same way as in LoginGiftBag.
    /// </summary>
    private LoginGiftManager loginGift = GameObject.Find("EveryDayGain_old").GetComponent<LoginGiftManager>();
    public Texture GiftPic
    {
        get { return giftPic; }
        set { giftPic = value; }
    }

    public int Count
    {
        get { return count; }
        set { count = value; }
    }

    public int Id
    {
        get { return id; }
        set { id = value; }
    }


}
