/// <summary>
/// Holds one day's slot in a daily sign-in panel: its day id, button objects, button state and that
/// day's gift items. AwardAndSyncData pays out the gift list by position. Entry 0 adds to gold,
/// entry 1 adds to diamonds, and entries from index 2 onward are either merged into a matching
/// entry of the caller's item list or bought into the store. It then advances a sign counter that
/// wraps at 7 and saves the store. UpdateDayBtnStateBySelf maps the current DayBtnState to the day
/// button's background sprite.
/// </summary>
public class DailySignLoginGiftBag {
    
    private int dayID;
    private UnityEngine.GameObject dayBtn;
    private UISprite dayBtnBack;
    private UnityEngine.GameObject _getBtn;
    private System.Collections.Generic.List<DailySignGiftItem> _giftBag;
    private DayBtnState dayBtnState;
    private bool _getBtnState;
    
    /// <summary>
    /// Bound to the module's shared instance when the object is constructed. The GiftBag getter
    /// calls into it.
    /// </summary>
    private VelteLix.DailySignModule loginGift = VelteLix.DailySignModule.instance;
    
    public DailySignLoginGiftBag(){
        
    }
    
    public int DayId{
        get{return dayID;}
        set{dayID = value;}
    }
    
    public UnityEngine.GameObject DayBtn{
        get{return dayBtn;}
        set{dayBtn = value;}
    }
    
    public UISprite DayBtnBack {
        get { return dayBtnBack; }
        set { dayBtnBack = value; }
    }

    public UnityEngine.GameObject GetBtn{
        get{return _getBtn;}
        set{_getBtn = value;}
    }
    
    public System.Collections.Generic.List<DailySignGiftItem> GiftBag{
        get{
            // Every read of GiftBag, even one that only inspects it, makes the sign module hide
            // gift slots beyond the current count. Reading it before a list is assigned throws,
            // because Count is taken on null.
            loginGift.HideNotUseGiftInfo(_giftBag.Count);     
            return _giftBag;
        }
        set{_giftBag = value;}
    }
    
    public DayBtnState DayBtnState{
        get{return dayBtnState;}
        set{dayBtnState = value;}
    }
    
    public bool GetBtnState{
        get{return _getBtnState;}
        set{_getBtnState = value;}
    }

    public void AwardAndSyncData(System.Collections.Generic.List<CharacterItemData> HasItemList)
    {
        //发奖励 此处为向上级提供连续签到的奖励

        System.Collections.Generic.List<CharacterItemData> giftBagTemp = new System.Collections.Generic.List<CharacterItemData>();

        // Requires at least one gift entry. A list with exactly one entry pays gold only, and
        // entries 0 and 1 never become items.
        PlayerStoreData.Instance.Gold += _giftBag[0].Count;
        if (_giftBag.Count>1)
        {
            PlayerStoreData.Instance.Diamond += _giftBag[1].Count;
        }

        UnityEngine.Debug.Log("同步当前的首冲礼包");

        //先将符合条件奖励物品加入物品数组
        for (int i = 2; i < _giftBag.Count; i++)
        {

            CharacterItemData giftTemp = new CharacterItemData();
            giftTemp.itemID = _giftBag[i].Id;
            giftTemp.number = _giftBag[i].Count;
            giftBagTemp.Add(giftTemp);
        }

        UnityEngine.Debug.Log("开始同步首冲礼包");
        //判断如果同奖励同一个物品，就把数量相加
        bool upgradeNumber = false;
        // Example: a gift of item 7 x3, with a held list containing item 7 x2, turns that held
        // entry into x5 and skips BuyItem. If item 7 is absent, BuyItem(7, 3) is called instead.
        // Only the first matching held entry is updated.
        for (int i = 0; i < giftBagTemp.Count; i++)
        {
            for (int j = 0; j < HasItemList.Count; j++)
            {
                if (giftBagTemp[i].itemID == HasItemList[j].itemID)
                {
                    upgradeNumber = true;
                    HasItemList[j].number += giftBagTemp[i].number;
                    break;
                }
            }
            if (!upgradeNumber)
            {
                PlayerStoreData.Instance.BuyItem(giftBagTemp[i].itemID, giftBagTemp[i].number);
            }
            else
            {
                // The flag is cleared so the next gift entry starts unmatched.
                upgradeNumber = false;
            }
        }

        PlayerStoreData.Instance.specSignCount++;
        // The counter runs from 0 to 6. The seventh increment reaches 7 and is reset to 0 before
        // the save.
        if (PlayerStoreData.Instance.specSignCount >= 7)
        {
            PlayerStoreData.Instance.specSignCount = 0;
        }
        PlayerStoreData.Instance.SaveData();

        UnityEngine.Debug.Log("保存完毕 现在的的签到次数" + PlayerStoreData.Instance.specSignCount);
    }
        
    public void UpdateDayBtnStateBySelf()
    {
        string TempStr = StaticGameScripts.GetSceneScript("SignPanel").GetScript("DayNumber");
        string TempStr1 = StaticGameScripts.GetSceneScript("SignPanel").GetScript("HasGet");
        // Normal and HasReward share the same sprite, and Cilcked uses the other one. Any state
        // not listed leaves the sprite as it was.
        switch (this.DayBtnState)
        {
            case DayBtnState.Normal:
                dayBtnBack.spriteName = "qiandao_down";
                break;
            case DayBtnState.Cilcked:
                dayBtnBack.spriteName = "qiandao_up";
                break;
            case DayBtnState.HasReward:
                dayBtnBack.spriteName = "qiandao_down";
                break;
        }
    }
}
