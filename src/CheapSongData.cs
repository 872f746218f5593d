/*
 * Carries the data for a timed discount gift window and drives that window's open, close and
 * purchase. TaskStringAll.ShowCheapSongPanel copies its strings and texture into labels and hands
 * it to SelectLevelEventHandle, whose click handlers call GetGiftAndAsnc and CloseWindow. The
 * localized strings come from the "Global" script table on each read, and TimingStr is read
 * through a TaskStringAll found when the object is built.
 */
using System.Collections.Generic;
using VelteLix;
using UnityEngine;

/// <summary>
/// 国际化要求
/// </summary>
public class CheapSongData
{
    private string _windowTitleStr;
    private string _remainingTimeStr;
    private string _inneHaveStr;
    private string _btnBuyStr;

    private UILabel _timingStr;
    private float countDown;

    public string HaveItemStr { get; set; }

    public string worthStr { get; set; }
    public string ChaepWorthStr { get; set; }
    public string ChaepScaleStr { get; set; }
    public string ChaepItemName { get; set; }
    public Texture ItemBigTu { get; set; }
    public string WindowTitleStr
    {
        get
        {
            // Each of these four getters reloads its text from the "Global" table on every read
            // and overwrites its backing field, so the field only holds the last value read.
            _windowTitleStr = StaticGameScripts.GetSceneScript("Global").GetScript("Discount");
            return _windowTitleStr;
        }
    }

    public string RemainingTimeStr
    {
        get
        {
            _remainingTimeStr = StaticGameScripts.GetSceneScript("Global").GetScript("TimeLeft");
            return _remainingTimeStr;
        }
    }


    public string InneHaveStr
    {
        get
        {
            _inneHaveStr = StaticGameScripts.GetSceneScript("Global").GetScript("Contains");;
            return _inneHaveStr;
        }

    }

    public string BtnBuyStr
    {
        get
        {
            _btnBuyStr = StaticGameScripts.GetSceneScript("Global").GetScript("Buy");;
            return _btnBuyStr;
        }
    }

    public UILabel TimingStr
    {
        get {
            // Returns the countdown label owned by the TaskStringAll on the StringOnTask object,
            // not a value stored in this class.
            return taskString.TimingStr;
        }
    }
    

    public GameObject PanelSelf { get; set; }
    public Texture TokenPic { get; set; }
    public CheapSongNeedData SongNeedData { get; set; }    
    public ItemPackData packData { get; set; }
    public ShopCategory shopCategory { get; set; }
    public WeaponData weaponData { get; set; }


    /// <summary>
    /// Resolved in the field initializer, so constructing this class requires a StringOnTask object
    /// carrying TaskStringAll in the scene; if GameObject.Find returns null, the GetComponent call
    /// throws a NullReferenceException.
    /// </summary>
    private TaskStringAll taskString = GameObject.Find("StringOnTask").GetComponent<TaskStringAll>();

    public void OpenWindow()
    {
        PanelSelf.SetActive(true);
        PanelSelf.GetComponent<TweenPosition>().enabled = true;
    }

    public void CloseWindow()
    {
        // Moves the panel back to y = 1800 and deactivates it; OpenWindow reactivates it and
        // re-enables its TweenPosition.
        PanelSelf.transform.localPosition = new Vector3(0f, 1800f, -170f);
        PanelSelf.SetActive(false);
        
    }

    public bool GetGiftAndAsnc()
    {
        // A weapon purchase is chosen only when the category is Weapon and weaponData is set;
        // otherwise packData is tried, and with neither set nothing is bought and false is
        // returned. The caller closes the window only on true.
        if(shopCategory == ShopCategory.Weapon && weaponData != null)
        {
            return GameObject.Find("StringOnTask").GetComponent<AllLevelTaskPanelhandler>().BuyWeapon(weaponData);
        }
        else if(packData != null)
        {
            return GameObject.Find("StringOnTask").GetComponent<AllLevelTaskPanelhandler>().BuyItemPack(packData);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Plain holder for a gift id, its item list and a price, with no logic of its own.
    /// </summary>
    public class CheapSongNeedData
    {
        private int giftId;
        private List<ItemData> bigGift;

        private int _pay;
        public int GiftId
        {
            get { return giftId; }
            set { giftId = value; }
        }

        public List<ItemData> BigGift
        {
            get { return bigGift; }
            set { bigGift = value; }
        }
        public int Pay
        {
            get { return _pay; }
            set { _pay = value; }
        }
    }

   
}
