/*
 * Holds the NGUI widgets of the level select popups and fills them from data objects: the timed
 * gift window, the second mission window, the new skill tip and a shared notice window whose
 * buttons are rewired for each use. It subscribes to PlayerStoreData gold and diamond events to
 * keep the currency labels current. isPause is shared state: opening the notice sets it and hides
 * the gift panel, closing the notice clears it, and the gift countdown only ticks while it is
 * false. ShowCheapSongPanel and ShowNewSkillPanel pass their data to the SelectLevelEventHandle on
 * eventHandle, so its click handlers act on the same objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using VelteLix;


public class TaskStringAll : MonoBehaviour {


    public UILabel shopbtnStr;
    public UILabel DiamondLabel;
    public UILabel GoldLabel;
    public UILabel WindowTitleStr;
    public UILabel RemainingTimeStr;
    public UILabel InneHaveStr;
    public UILabel BtnBuyStr;
    public UILabel TimingStr;
    public UILabel HaveItemStr;

    public UILabel worthStr;
    public UILabel ChaepWorthStr;
    public UILabel ChaepScaleStr;
    public UILabel ChaepItemName;
    public UITexture ItemBigTu;

    public UILabel BigTitle2;
    public UILabel btnSureStr2;
    public UILabel btnImmBuyStr2;
    public UILabel FailItemName;
    public UILabel TokenCount2;
    public UILabel ItemDes;
    public UITexture TuiGuangItemPic2;
    public UITexture TokenPic2;

    public List<UISprite> ShaShangLiNumbers;

    public UIImageButton btnHeroSure;
    public UIImageButton btnHeroClose;
    public UILabel labWarnInfo;

    public GameObject TokenInfo;

    public UITexture SkillPIC;
    public UILabel skillstr;

    public GameObject NewSkillPanelSelf;

    //解锁
    public UILabel contentStr;
    public GameObject SureButton;
    public GameObject CloseButton;
 
    
    public UILabel unLockMapInfo;
    public UILabel unLockMoneyCount;
    public GameObject warnBackPicOne;
    public GameObject warnBackPicTwo;

    public GameObject UnLockScenePanel;
    public GameObject UnLockHeroMiss;

    public GameObject CheapSong;

    /// <summary>
    /// Seconds left on the gift countdown; waitTimeClose resets it to 30 on each run.
    /// </summary>
    public int leftSecond = 30;
    private GameObject EventHandleData;
    public bool isPause;

    private OnPlayerValueChanged goldSync;
    private OnPlayerValueChanged diamondSync;

    private void Awake()
    {  
        // Found in Awake, before any Start runs, because the Show methods call the
        // SelectLevelEventHandle on this object.
        EventHandleData = GameObject.Find("eventHandle");
    }

	void Start () {
        diamondSync = new OnPlayerValueChanged(OnDiamondChanged);
        goldSync = new OnPlayerValueChanged(OnGoldChanged);

        // The handlers subscribe here and are removed in OnDestroy.
        PlayerStoreData.Instance.onDiamondChanged += diamondSync;
        PlayerStoreData.Instance.onGoldChanged += goldSync;
    }

    void OnDestroy()
    {
        // Guarded because the delegates are only created in Start, which may not have run when the
        // object is destroyed.
        if (diamondSync != null) PlayerStoreData.Instance.onDiamondChanged -= diamondSync;
        if (goldSync != null) PlayerStoreData.Instance.onGoldChanged -= goldSync;
    }

    private void OnGoldChanged(int gold)
    {
        if(GoldLabel != null)
        {
            // Concatenating with string.Empty turns the int into its text.
            GoldLabel.text = string.Empty + gold;
        }
    }

    private void OnDiamondChanged(int diamond)
    {
        if(DiamondLabel != null)
        {
            DiamondLabel.text = string.Empty + diamond;
        }
    }
    
    
    public void ShowCheapSongPanel(CheapSongData songData)
    {
        GlobalPlayerInfo.instance.playTimeInSec = 0;
        EventHandleData.GetComponent<SelectLevelEventHandle>().SetSyncCheapSong(songData);

        // The label starts at 30s; waitTimeClose then rewrites it once per unpaused second.
        TimingStr.text = "30s";
        WindowTitleStr.text = songData.WindowTitleStr;
        RemainingTimeStr.text = songData.RemainingTimeStr;
        InneHaveStr.text = songData.InneHaveStr;
        BtnBuyStr.text = songData.BtnBuyStr;
        HaveItemStr.text = songData.HaveItemStr;

        worthStr.text = songData.worthStr;
        ChaepWorthStr.text = songData.ChaepWorthStr;
        Debug.Log("ChaepWorthStr.text=" + ChaepWorthStr.text);
        ChaepScaleStr.text = songData.ChaepScaleStr;
        ChaepItemName.text = songData.ChaepItemName;
        ItemBigTu.mainTexture = songData.ItemBigTu;       
        
        StartCoroutine("waitOneFrame");
        
        songData.OpenWindow(); 

        //30秒倒计时
        StartCoroutine("waitTimeClose",songData);
    }



    public void ShowLevelTaskMission2(LevelTaskMission2Data taskMission2)
    {
        BigTitle2.text = taskMission2.BigTitle2;
        btnSureStr2.text = taskMission2.BtnSureStr2;
        btnImmBuyStr2.text = taskMission2.BtnImmBuyStr2;
        FailItemName.text = taskMission2.FailItemName;
        TokenCount2.text = taskMission2.TokenCount2;
        ItemDes.text = taskMission2.ItemDes;
        TuiGuangItemPic2.mainTexture = taskMission2.TuiGuangItemPic2;
        TokenPic2.mainTexture = taskMission2.TokenPic2;

        StartCoroutine("waitOneFrame");
        taskMission2.OpenWindow();
    }

    private IEnumerator waitOneFrame()
    {
        yield return new WaitForSeconds(0.2f);
    }

    public void ShowNewSkillPanel(NewSkillTip skillTip)
    {
        EventHandleData.GetComponent<SelectLevelEventHandle>().SetEventNeedData(skillTip);
        SkillPIC.mainTexture = skillTip.SkillPic;
        skillstr.text = skillTip.SkillidStr;

        skillTip.OpenWindow();

        StartCoroutine(skillBorderTween());
    }


    /// <summary>
    /// After one second, both warning background tweens start.
    /// </summary>
    IEnumerator skillBorderTween()
    {
        yield return new WaitForSeconds(1f);
        warnBackPicOne.GetComponent<TweenPosition>().enabled = true;
        warnBackPicTwo.GetComponent<TweenPosition>().enabled = true;
    }

      


    public void ShowUnLockCharacterPanel()
    {
        contentStr.text =StaticGameScripts.GetSceneScript("Global").GetScript("UnlockInfo");
        // UIButtonMessage calls a method by the name given here, so these strings must match the
        // handler names in SelectLevelEventHandle, here LookClick and WaitMin.
        SureButton.GetComponent<UIButtonMessage>().functionName = "LookClick";
        CloseButton.GetComponent<UIButtonMessage>().functionName = "WaitMin";
        OpenUnLockWindow();

    }

    public void ShowEndLessModeUnLock()
    {
        contentStr.text =StaticGameScripts.GetSceneScript("SelectLevel").GetScript("UnlockEndlessGameMode");
        SureButton.GetComponent<UIButtonMessage>().functionName = "UnlockEndlessMode";
        CloseButton.GetComponent<UIButtonMessage>().functionName = "WaitMin";
        OpenUnLockWindow();
    }

    public void ShowDiamondNotEnough(int TokenType)
    {
        // Type 1 means diamonds and any other value gold; for example, 0 wires the Sure button to
        // GlodNotEnoughLevel.
        if(TokenType == 1)
        {
            contentStr.text = StaticGameScripts.GetSceneScript("NoMoneyBroad").GetScript("NoDiamond");
            SureButton.GetComponent<UIButtonMessage>().functionName = "DiamondNotEnoughLevel";
        }
        else
        {
            contentStr.text = StaticGameScripts.GetSceneScript("NoMoneyBroad").GetScript("NoGold");
            SureButton.GetComponent<UIButtonMessage>().functionName = "GlodNotEnoughLevel";
        }

        CloseButton.GetComponent<UIButtonMessage>().functionName = "CloseNotEnough";
        OpenUnLockWindow();
    }


    public void ShowUnLockMission(UnLockMission unLockLevel)
    {
        // Only sets the two texts; the window is not opened here.
        unLockMapInfo.text = unLockLevel.tmpTextTwo;
        unLockMoneyCount.text = unLockLevel.UnLockMoney;
    }

    public void CloseUnLockWindow()
    {
        TweenPosition tweenPosition = UnLockHeroMiss.GetComponent<TweenPosition>();
        // Closing reverses the open tween, from y = 0 to y = 1200 at the same depth, and resumes
        // the gift countdown.
        tweenPosition.from = new Vector3(0f, 0f, -185f);
        tweenPosition.to = new Vector3(0f, 1200f, -185f);
        tweenPosition.enabled = true;
        
        isPause = false;
        
    }

    public void OpenUnLockWindow()
    {       

        // Button captions are reset on every open, replacing any texts set earlier.
        CloseButton.GetComponentInChildren<UILabel>().text = StaticGameScripts.GetSceneScript("Global").GetScript("Cancel");
        SureButton.GetComponentInChildren<UILabel>().text =StaticGameScripts.GetSceneScript("Global").GetScript("CheckImm");
                
        TweenPosition tweenPosition = UnLockHeroMiss.GetComponent<TweenPosition>();
        tweenPosition.from = new Vector3(0f, 1200f, -185f);
        tweenPosition.to = new Vector3(0f, 0f, -185f);
        tweenPosition.enabled = true;
        
        isPause = true;

        // The gift panel stays hidden while the notice is up; CloseNotEnough or HasBuyOrClosePanel
        // in SelectLevelEventHandle reactivates it.
        CheapSong.SetActive(false);
        
    }

    IEnumerator waitTimeClose(CheapSongData songData)
    {
        leftSecond = 30;
        // Post-decrement shows the value before counting down: after one second the label reads
        // 30s, then 29s, down to 1s when leftSecond reaches 0, so the loop runs about 30 unpaused
        // seconds. While isPause is true, nothing changes and the loop keeps waiting.
        while(leftSecond > 0)
        {
            yield return new WaitForSeconds(1);
            if (!isPause)
                TimingStr.text = (leftSecond--) + "s";
        }

        // Started by name with the gift data as its parameter; it closes the gift window half a
        // second after the count ends.
        StartCoroutine("TimeOutToClose", songData);

    }

    IEnumerator TimeOutToClose(CheapSongData songData)
    {
        yield return new WaitForSeconds(0.5f);
        songData.CloseWindow();
    }

}
