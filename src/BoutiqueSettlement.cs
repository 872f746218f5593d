/*
 * Runs the lucky-wheel settlement screen: it loads or creates the saved draw state, shows the
 * player's gold, diamonds, level, experience and points, and applies each prize to the player's
 * store. Start fills every label and calls InitNeedInfo before ShowHasFreeLotteyNum, so a daily
 * reset is in place before the warning popup is decided. Prize handling goes through
 * ReturnPackage, which either grants the item or, when the player already has it at its limit,
 * credits a half-price refund and returns it as a PrizeData. Draw state lives in the settlement
 * field and is written back through ProductionBoutiques after every change.
 */
using UnityEngine;

public enum Prizetype
{
    Gold = 0,
    Diamond,
}
/// <summary>
/// Refund result handed back to the caller: an amount and the currency it was paid in.
/// </summary>
public class PrizeData
{
    int num;
    Prizetype type;

    public int Num
    {
        get { return num; }
        set { num = value; }
    }
    public Prizetype Type
    {
        get { return type; }
        set { type = value; }
    }

}

/// <summary>
/// Serializable so each wheel slot's objects and labels can be wired in the Inspector.
/// </summary>
[System.Serializable]
public class LuckGetItem
{
    public GameObject rootGo;
    public UILabel NumLabel;
    public UITexture boutiqueTexture;
    public UITexture boutibackTexture;
}

public class BoutiqueSettlement : MonoBehaviour {

    GlobalPlayerInfo playerInfo;

    public LuckGetItem[] luckGetItemList;
    public UILabel StarNumStr;
    public UILabel StarExpNumStr;
    public UILabel GoldNumStr;
    public UILabel DFINuMStr;

    //增加抽奖所需要的钻石
    public int payChouJiang = 5;
    public int UpdateWheel = 2;

    //拥有的奇妙精灵数量 显示的
    public UILabel HasBoutiqueStr;

    public UILabel ImproveLuckStr1;
    public UILabel ImproveLuckStr2;
    public UILabel ImproveLuckStr3;
    public UILabel ImproveLuckDFINumStr;
    //完成任务所需要的积分
    public int AddUpIntegral = 50;
    //提高幸运值所需的钻石数
    public int ImproveLuckPayDfi = 5;
    public int additionalucky = 1;

    public UILabel jifenStart;
    public UILabel jifenNum;
    public UILabel jifenLast;
    public UILabel hasBeenIntegral;
    public UITexture mysteriousGiftBag;
    public UITexture jifenShow;

    public UILabel btnStart;
    public UILabel updateData;
    public UILabel updateNeedIntegral;
    public UITexture exp_body;
    public UITexture exp_head;

    public UITexture BoutiqueByJiFen;
    public TempItem prizeByJiFen;
    public UILabel BoutiqueByJiFenCount;
    public GameObject FunctionPanelParent;

    //当前物品的基本信息
    public SettlementNeedData settlement;

    BoutiqueChecker boutiqueChecker;
    PlayerStoreData playerStore;
    ProductionBoutiques productionBoutiques;
    BoutiqueStoreHouseManager houseManager;

    public UILabel additionaStr;
    public GameObject WarnBorad;
    public UILabel tishiWord;
    public UILabel BtnQueDing;
    public UILabel BtnGuanBi;
    OnPlayerValueChanged goldSync;
    OnPlayerValueChanged diamondSync;
    LuckyWheelController wheelController;
	/// <summary>
	/// Order matters here: wheelController and houseManager must be set before InitNeedInfo and
	/// ShowHasFreeLotteyNum use them, and playerStore must be set before ShowEXPAndUpdateTu(0)
	/// reads its experience.
	/// </summary>
	void Start () {
        wheelController = GameObject.Find("Wheel").GetComponent<LuckyWheelController>();
        diamondSync = new OnPlayerValueChanged(OnDiamondChanged);
        goldSync = new OnPlayerValueChanged(OnGoldChanged);
        // The delegates are kept in fields so OnDestroy can remove the same instances.
        PlayerStoreData.Instance.onDiamondChanged += diamondSync;
        PlayerStoreData.Instance.onGoldChanged += goldSync;
        GameObject mainPlayer = CommonFunction.getMainPlayer(false);
        if (mainPlayer != null)
        {
            mainPlayer.transform.localPosition = new Vector3(0, 0, -100);
        }
        productionBoutiques = this.GetComponent<ProductionBoutiques>();
        boutiqueChecker = this.GetComponent<BoutiqueChecker>();
        houseManager = this.GetComponent<BoutiqueStoreHouseManager>();

        settlement = InitNeedInfo();
        // Overwrites any prize chosen inside InitNeedInfo with the one stored under the saved
        // TaskPrize id.
        prizeByJiFen = houseManager.GetPrizeByfiveLevelId(settlement.TaskPrize);
        ShowHasFreeLotteyNum(settlement);
        

        playerStore = PlayerStoreData.Instance;
        GoldNumStr.text = playerStore.Gold.ToString();
        DFINuMStr.text = playerStore.Diamond.ToString();
        StarNumStr.text = PlayerStoreData.Instance.Level.ToString();
        ShowEXPAndUpdateTu(0);
        tishiWord.lineWidth = 300;
        tishiWord.text = StaticGameScripts.GetSceneScript("NoMoneyBroad").GetScript("NoDiamond");
        BtnQueDing.text = StaticGameScripts.GetSceneScript("MainMenu").GetScript("Sure");
        BtnGuanBi.text = StaticGameScripts.GetSceneScript("MainMenu").GetScript("Cancel");
        HasBoutiqueStr.text = StaticGameScripts.GetSceneScript("LuckWheel").GetScript("HasBoutique");
        ImproveLuckStr1.text = StaticGameScripts.GetSceneScript("LuckWheel").GetScript("ImproveLuck_1");
        ImproveLuckStr2.text = "5" + StaticGameScripts.GetSceneScript("LuckWheel").GetScript("ImproveLuck_2");
        ImproveLuckStr3.text = StaticGameScripts.GetSceneScript("LuckWheel").GetScript("ImproveLuck_3");
        ImproveLuckDFINumStr.text = "X" + ImproveLuckPayDfi;
        jifenStart.text = StaticGameScripts.GetSceneScript("LuckWheel").GetScript("Lab_LookStr_1");
        // Only Chinese and English move the points label; any other language keeps the prefab's
        // position.
        switch (GlobalPlayerInfo.instance.Language)
        {
            case ScriptLanguage.Chinese:
                jifenNum.transform.localPosition = new Vector3(-90, 45, 0);
                break;
            case ScriptLanguage.English:
                jifenNum.transform.localPosition = new Vector3(-60, 45, 0);
                break;
        }

        jifenNum.text = AddUpIntegral.ToString();
        jifenLast.text = StaticGameScripts.GetSceneScript("LuckWheel").GetScript("Lab_LookStr_3");
        hasBeenIntegral.text = ExamineIntegralAndShow();
        btnStart.text = StaticGameScripts.GetSceneScript("LuckWheel").GetScript("StartPlay");
        updateData.text = StaticGameScripts.GetSceneScript("LuckWheel").GetScript("UpdateData");
        updateNeedIntegral.text = "X" + UpdateWheel;
        TempItem tatb = houseManager.GetPrizeByfiveLevelId(settlement.TaskPrize);
        BoutiqueByJiFen.mainTexture = houseManager.LoadBoutiquePic(tatb);
        BoutiqueByJiFenCount.text = "X" + tatb.ValueNumber;

        // Hides every slot at start, skipping null entries and entries with no root object.
        if (luckGetItemList != null)
        {
            LuckGetItem luckItem = null;
            for (int i = 0; i < luckGetItemList.Length; i++)
            {
                luckItem = luckGetItemList[i];
                if (luckItem == null || luckItem.rootGo == null)
                {
                    continue;
                }
                luckItem.rootGo.SetActive(false);
            }
        }
        
	}
    /// <summary>
    /// Unsubscribes from the shared store instance so it stops calling back into this component
    /// after it is destroyed.
    /// </summary>
    void OnDestroy()
    {
        if (diamondSync != null) PlayerStoreData.Instance.onDiamondChanged -= diamondSync;
        if (goldSync != null) PlayerStoreData.Instance.onGoldChanged -= goldSync;
    }
    void OnGoldChanged(int gold)
    {
        if (GoldNumStr != null)
        {
            GoldNumStr.text = "" + (gold);
        }
    }
    void OnDiamondChanged(int diamond)
    {
        if (DFINuMStr != null)
        {
            DFINuMStr.text = "" + diamond;
        }
    }
    //初始化本次精品信息
    private SettlementNeedData InitNeedInfo()
    {
        SettlementNeedData data = this.GetComponent<ProductionBoutiques>().GetSettlementNeedData();
        SettlementNeedData needData = new SettlementNeedData();

        // The new defaults are not saved here; because WarnEveryDay is true, ShowHasFreeLotteyNum
        // saves them later in Start.
        if (data == null)
        {
            prizeByJiFen = houseManager.TaskBoutiqueByOdds();
                
            needData.Integral = 0;
            needData.LotteryNumber = 0;
            needData.FreeLotteryNumber = 1;
            needData.ExtraLotteryNumber = 0;
            needData.WarnEveryDay = true;
            needData.TaskPrize =prizeByJiFen.Id;
            

            return needData;
        }
        else
        {
            // On a daily reset only the warning flag and the free and extra draw counts change;
            // Integral, LotteryNumber and TaskPrize carry over.
            if (boutiqueChecker.CheckUpdateTime())
            {
                data.WarnEveryDay = true;
                data.ExtraLotteryNumber = 0;
                data.FreeLotteryNumber = 1;
                productionBoutiques.SaveSettlementNeedData(data);
            }
            return data;
        }

    }

    /// <summary>
    /// The amount is signed, so a negative value deducts gold.
    /// </summary>
    public void ShowUpdateGoldByBoutique(int gold)
    {
        int goldNum = playerStore.Gold + gold;
        playerStore.Gold = goldNum;
        GoldNumStr.text = goldNum.ToString();
    }
    /// <summary>
    /// Also takes negative values; the AreYou... methods use it to charge diamonds.
    /// </summary>
    public void ShowUpdateDFI(int dfi)
    {
        playerStore.Diamond += dfi;
        DFINuMStr.text = playerStore.Diamond.ToString();
    }


    //star
    public float ComputeExp(int exp, out float expwid)
    {
        int currallExp = playerStore.Exp + exp;
        int currLevel = playerStore.Level;
        float expWidth = 0;
        if (playerStore.Level != CsConst.MaxLevel)
        {
            // Any gain that reaches the current level's cost goes through the loop, which climbs
            // at most 30 levels.
            if (currallExp >= StaticGameData.GetLevelExp(currLevel) && playerStore.Level < CsConst.MaxLevel)
            {
                for (int i = 0; i < 30; i++)
                {
                    currallExp -= StaticGameData.GetLevelExp(currLevel + i);
                    if (currallExp < 0)
                    {
                        // Rebuilds the leftover exp inside the level where the subtraction went
                        // negative.
                        playerStore.Exp = StaticGameData.GetLevelExp(currLevel + i) + currallExp;
                        currallExp += StaticGameData.GetLevelExp(currLevel + i);
                        expWidth = currallExp * 1.0f / (StaticGameData.GetLevelExp(currLevel + i));
                        expwid = expWidth;
                        return expWidth * 200 + 0.05f;
                    }
                    else
                    {
                        playerStore.Level = playerStore.Level + 1;
                        if (playerStore.Level >= CsConst.MaxLevel)
                        {
                            playerStore.Level = CsConst.MaxLevel;
                        }
                    }
                }
            }
            else
            {
                expWidth = currallExp * 1.0f / StaticGameData.GetLevelExp(currLevel);
                expwid = expWidth;
                PlayerStoreData.Instance.Exp = currallExp;
                Debug.Log("currallExp==" + PlayerStoreData.Instance.Exp);
                return expWidth * 200 + 0.05f;
            }
        }
        // Reached at max level, and if the loop runs out, with a full bar width of 200.
        expwid = expWidth;
        return 200;
    }
    public void ShowEXPAndUpdateTu(int exp)
    {
        float expwid;
        float expWidth = ComputeExp(exp, out expwid);
        ShowExpOnUI(expWidth, expwid);
    }
    /// <summary>
    /// offsetNum is the bar width from ComputeExp; the head sits 99.05 left of it so it stays at
    /// the bar's right end.
    /// </summary>
    public void ShowExpOnUI(float offsetNum,float expwidth)
    {
        exp_body.transform.localScale = new Vector3(offsetNum, 38, 1);
        exp_head.transform.localPosition = new Vector3(
         offsetNum - 99.05f, 1, 0);
        // Keeps a tiny positive width instead of a zero or negative scale.
        if (exp_body.transform.localScale.x <= 0.0f)
        {
            exp_body.transform.localScale =new Vector3(0.05f,38,1);
        }
        if(PlayerStoreData.Instance.Level>=CsConst.MaxLevel)
        {
            StarExpNumStr.text = "Max";
        }
        else
        {
            Debug.Log("expwidth====="+expwidth);
            // Floors the fraction to a whole percent, so 0.256 shows as 25%.
            StarExpNumStr.text = Mathf.FloorToInt(expwidth * 100).ToString("0")+ "%";
        }
        StarNumStr.text = playerStore.Level.ToString();
    }

    //任务相关的
    private string ExamineIntegralAndShow()
    {
        int hasBeenInteger =settlement.Integral ;
        float Width = 5 * hasBeenInteger;
        // A zero point count would give the bar a zero scale, so a tiny width is used instead.
        if (Width == 0)
            Width = 0.01f;
        jifenShow.transform.localScale = new Vector3(Width, 24f, 1);
        return hasBeenInteger + "/" + AddUpIntegral;
    }
    /// <summary>
    /// An improved-luck draw earns 2 points and a normal draw 1; the state is saved and the bar
    /// redrawn each time.
    /// </summary>
    public void RecordIntegralAndSave(bool isImproveLuckDraw)
    {

        if (isImproveLuckDraw)
        {
            settlement.Integral += 2;
        }
        else
        {
            settlement.Integral++;
        }
        // The count wraps at the literal 50, keeping the remainder: 49 plus 2 gives 1.
        if (settlement.Integral >= 50)
        {
            settlement.Integral -= 50;
        }
        this.GetComponent<ProductionBoutiques>().SaveSettlementNeedData(settlement);
        hasBeenIntegral.text = ExamineIntegralAndShow();
    }
    /// <summary>
    /// Shows the points-task reward popup from the pool, filled with prizeByJiFen's count and the
    /// picture of the saved TaskPrize.
    /// </summary>
    public void ShowTaskPrize()
    {
        GameObject rootGo = VelteLix.GamePool.spawn("LuckyFabs/ReturnPageTip", true);
        rootGo.transform.parent = FunctionPanelParent.transform;
        // The spawned popup's scale is reset to one after it is moved under FunctionPanelParent.
        rootGo.transform.localScale = Vector3.one;
        Debug.Log("name:" + rootGo.name + " pname:" + rootGo.transform.parent.name + " localScale:" + rootGo.transform.localScale);

        BoutiqueReturnPagar pager = rootGo.GetComponentInChildren<BoutiqueReturnPagar>();
        pager.target.enabled = false;
        pager.IsMax.transform.localPosition=new Vector3(0,80,0);
        Debug.Log("==========================tankuangfuwenzi");
        pager.IsMax.text = StaticGameScripts.GetSceneScript("LuckWheel").GetScript("JifenYaoQiu");
        pager.youget.text = StaticGameScripts.GetSceneScript("LuckWheel").GetScript("YouHasbeen");
        pager.sureBtnLab.GetComponentInChildren<UILabel>().text = StaticGameScripts.GetSceneScript("LuckWheel").GetScript("SrueYouGet");
       
        Debug.Log("prizeByJiFen.ValueNumber"+prizeByJiFen.ValueNumber);
        pager.getNum.text = "X" + prizeByJiFen.ValueNumber;
        pager.token.mainTexture = houseManager.LoadBoutiquePic(houseManager.GetPrizeByfiveLevelId(settlement.TaskPrize));
        // When the wheel controller returns an item for this prize, it is passed on to
        // BoutiqueByBuyCar.
        TempItem tempByUnit = wheelController.CheckEndBoutiqueDone(prizeByJiFen);
        if(tempByUnit!=null)
        {
            wheelController.BoutiqueByBuyCar(tempByUnit,true);
        }
    }
    //获得额外的机会
    public void GetExtraLottery()
    {
        int num = Random.Range(1, 11);
        if (num - additionalucky == 0)
        {
            settlement.ExtraLotteryNumber++;
            ShowHasExtraLotteryNum();
            this.GetComponent<ProductionBoutiques>().SaveSettlementNeedData(settlement);
        }
    }
    /// <summary>
    /// Any recorded draw uses up the free chance, whatever FreeLotteryNumber held before.
    /// </summary>
    public void RecordLotteryNumber()
    {
        settlement.LotteryNumber++;
        settlement.FreeLotteryNumber = 0;
        this.GetComponent<ProductionBoutiques>().SaveSettlementNeedData(settlement);
    }
    
    /// <summary>
    /// Sends the item to a handler by main type; null means the item itself was granted, and a
    /// non-null result is a refund already credited.
    /// </summary>
    public PrizeData ReturnPackage(TempItem temp)
    {
        PrizeData data = null;
        switch (temp.MainType)
        {
            case (int)BuyMainType.Character:
                data = TokenDetail(temp);
                break;
            // Main type 2 passes the item type and count straight to the store and returns null.
            case 2:

                playerStore.BuyItem(temp.Type, temp.ValueNumber);
                break;
            case (int)BuyMainType.Weapon:
                data = WeaponReturnPackage(temp);
                break;
            case (int)BuyMainType.Skill:
                data = SkillReturenPackage(temp);
                break;
            case (int)BuyMainType.Innate:
                data = TrainReturenPackage(temp);
                break;
            case (int)BuyMainType.Role:
                Debug.Log("进入解锁人物。。。。。。。。。。。。。");
                data = CharacterUnLockReturenPackage(temp);
                break;
        }
        Debug.Log("data " + data);
        return data;
    }
    
    //武器的返还
    PrizeData WeaponReturnPackage(TempItem temp)
    {
        PrizeData data = new PrizeData();
        if (!boutiqueChecker.CheckHasWeapon(temp.Type))
        {
            playerStore.BuyGun(temp.Type);
            return null;
        }
        else
        {
            int num = StaticGameData.GetWeaponData(temp.Type).Price / 2;
            data.Num = num;
            if (StaticGameData.GetWeaponData(temp.Type).payType == 1)
            {
                data.Num = 20;
                ShowUpdateDFI(data.Num);
                data.Type = Prizetype.Diamond;
            }
            else
            {
                ShowUpdateGoldByBoutique(num);
                data.Type = Prizetype.Gold;
            }
            Debug.Log("fanhuaiNUMBER" + data.Num);
            return data;
        }
    }
    //技能 返还 
    PrizeData SkillReturenPackage(TempItem temp)
    {
        PrizeData data = new PrizeData();
        CharacterStoreData[] charData=playerStore.charData;
        for (int i = 0; i < 4;i++ )
        {
            Debug.Log(i);
            if (charData[i].HasSkill(temp.Type))
            {
                if (!charData[i].GetSkill(temp.Type).IsMaxLvl())
                {
                    // Below max, the skill gains ValueNumber levels and no refund is made.
                    playerStore.charData[i].GetSkill(temp.Type).skillLevel += temp.ValueNumber;
                    return null;
                }
                else
                {
                    SkillData skillInfo = StaticGameData.GetSkillData(temp.Type);
                    int upGradeLevel = skillInfo.MaxSkillLv;

                    int unUpGradePrice = skillInfo.GetUpgradePrice(upGradeLevel);
                    if(skillInfo.UseGold(upGradeLevel))
                    {
                        data.Type = Prizetype.Gold;
                    }
                    else
                    {
                        data.Type = Prizetype.Diamond;
                    }
                    // The refund for a maxed skill is half the upgrade price at the maximum level.
                    // It is credited here, like the other refunds.
                    data.Num = unUpGradePrice / 2;
                    if (data.Type == Prizetype.Gold)
                    {
                        ShowUpdateGoldByBoutique(data.Num);
                    }
                    else
                    {
                        ShowUpdateDFI(data.Num);
                    }
                    return data;
                }

            }
        }
        return null ;
    }

    //训练----特技 返还
    PrizeData TrainReturenPackage(TempItem temp)
    {
        PrizeData data = new PrizeData();
        CharacterInnateData innateData = PlayerStoreData.Instance.GetInnate(temp.Type);
        if (innateData == null || !innateData.IsMaxLevel())
        {
            if (innateData == null)
            {
                PlayerStoreData.Instance.AddInnate(temp.Type);
            }
            else
            {
                PlayerStoreData.Instance.GetInnate(temp.Type).level = PlayerStoreData.Instance.GetInnate(temp.Type).level + 1;
            }
            PlayerStoreData.Instance.SaveData();
            return null;
        }
        else
        {
            Debug.Log("innateData.level"+innateData.level);
            // The data table is read at level minus one, and half its Gold is refunded; PayType 1
            // pays in diamonds, otherwise gold.
            InnateData inn = StaticGameData.GetInnate(temp.Type, innateData.level - 1);
            int num = inn.Gold / 2;
            data.Num = num;
            if (inn.PayType == 1)
            {
                ShowUpdateDFI(num);
                data.Type = Prizetype.Diamond;
            }
            else
            {
                ShowUpdateGoldByBoutique(num);
                data.Type = Prizetype.Gold;
            }
            return data;
        }
    }

    //解锁人物的返还
    PrizeData CharacterUnLockReturenPackage(TempItem temp)
    {
        PrizeData data = new PrizeData();
        CharacterStoreData charData = playerStore.charData[temp.Type - 1];
        if (charData.isLocked)
        {
            Debug.Log("开始解锁任务");
            OnUnlockCharacter(temp.Type);
            return null;
        }
        else
        {
            // Refund for an already unlocked character is half its unlock price, in diamonds or
            // gold according to useDiamond.
            int num = PlayerStoreData.Instance.charData[temp.Type - 1].unlockMoney / 2;
            data.Num = num;
            if (PlayerStoreData.Instance.charData[temp.Type - 1].useDiamond)
            {
                ShowUpdateDFI(num);
                data.Type = Prizetype.Diamond;
            }
            else
            {
                ShowUpdateGoldByBoutique(num);
                data.Type = Prizetype.Gold;
            }
            return data;
        }
    }

    //代币的返还
    PrizeData TokenDetail(TempItem item)
    {
        PrizeData data = new PrizeData();
        switch (item.Type)
        {
            case 1:
                ShowUpdateGoldByBoutique(item.ValueNumber);
                data.Type = Prizetype.Gold;
                data.Num = item.ValueNumber;
                break;
            case 2:
                ShowUpdateDFI(item.ValueNumber);
                data.Type = Prizetype.Diamond;
                data.Num = item.ValueNumber;
                break;
            case 3:
                if (!boutiqueChecker.CheckCharacterLevel())
                {
                    ShowEXPAndUpdateTu(item.ValueNumber);
                }
                break;
            case 4:
                PlayerStoreData.Instance.Level += item.ValueNumber;
                if (PlayerStoreData.Instance.Level >= CsConst.MaxLevel)
                {
                    PlayerStoreData.Instance.Level = CsConst.MaxLevel;
                }
                StarNumStr.text = PlayerStoreData.Instance.Level.ToString();
                break;
        }
        return null;
    }
    //解锁人物
    void OnUnlockCharacter(int charID)
    {
        PlayerStoreData.Instance.charData[charID - 1].isLocked = false;
        Counter.OnUnlockChar(charID);
        // Unlocking character 4 also gives weapon 51 if the player does not have it.
        if (charID == 4)
        {
            if (!playerStore.HasGun(51))
            {
                playerStore.BuyGun(51);
            }
        }

         // Saves after the unlock and any weapon grant so both are stored together.
         playerStore.SaveData();
    }
    /// <summary>
    /// Charges 2 diamonds to refresh the wheel.
    /// </summary>
    public void AreYouUpDateWheel()
    {
        ShowUpdateDFI(-2);
    }
    /// <summary>
    /// Charges 5 diamonds for a paid draw.
    /// </summary>
    public void AreYouPayChouJiang()
    {
        ShowUpdateDFI(-5);
    }
    /// <summary>
    /// Charges 5 diamonds for the improve-luck option.
    /// </summary>
    public void AreYouPayImproveLuck()
    {
        ShowUpdateDFI(-5);
    }




    //显示该有的免费机会
    private void ShowHasFreeLotteyNum(SettlementNeedData settlement)
    {
        CheckNetwork.Instance.Check();//检测网络状态
        // On the first visit of a reset with no draws yet, the paid-draw cost, the luck label and
        // the update button are turned off.
        if(settlement.WarnEveryDay&&settlement.LotteryNumber==0)
        {
            wheelController.CoujiangPayNum.SetActive(false);
            wheelController.LabGiveMeLucky.SetActive(false);
            wheelController.UpdateBtnDisable(false);
        }
        if (settlement.WarnEveryDay)
        {
            Debug.Log("ShowHasFreeLotteyNum");
            GameObject freeLotteryNum = VelteLix.GamePool.spawn("LuckyFabs/BoutiqueWarn", true);
            Vector3 originScale = freeLotteryNum.transform.localScale;
            Vector3 originLocalPos = freeLotteryNum.transform.localPosition;
            // The pooled popup's local position and scale are read before reparenting and
            // reapplied afterwards, with z set to -150.
            freeLotteryNum.transform.parent = GameObject.Find("HeadInfoPanel").transform;
            freeLotteryNum.transform.localPosition = new Vector3(originLocalPos.x, originLocalPos.y, -150);

            freeLotteryNum.transform.localScale = originScale;
            BoutiquesInWarn warn = freeLotteryNum.GetComponent<BoutiquesInWarn>();
            
            // With a free draw and a network, both warning texts are shown; without a network,
            // only the no-network message is shown and one free draw is set.
            if(settlement.FreeLotteryNumber!=0)
            {
                if(CheckNetwork.Instance.Available)
                {
                    string str = StaticGameScripts.GetSceneScript("LuckWheel").GetScript("WarningWords_01");
                    warn.netWorkStr.enabled = false;
                    warn.str_head.lineWidth = 300;
                    warn.str_head.multiLine = true;
                    warn.str_head.text = str;
                    warn.str_bottom.text = StaticGameScripts.GetSceneScript("LuckWheel").GetScript("WarningWords_02");
                }
                else
                {
                    warn.str_head.enabled = false;
                    warn.str_bottom.enabled = false;
                    warn.netWorkStr.text = StaticGameScripts.GetSceneScript("MainMenu").GetScript("NoNet");
                    settlement.FreeLotteryNumber =1;//没网的一次
                }
            }
            settlement.WarnEveryDay = false;
            this.GetComponent<ProductionBoutiques>().SaveSettlementNeedData(settlement);
        }
    }
     /// <summary>
     /// Uses one free draw and clamps the count at zero, so extra calls cannot make it negative.
     /// </summary>
     public void ClearFreeLotteyNum()
    {
        settlement.FreeLotteryNumber--;
        if(settlement.FreeLotteryNumber<=0)
        {
            settlement.FreeLotteryNumber =0;
        }
        productionBoutiques.SaveSettlementNeedData(settlement);
    }

    //显示额外机会
    private void ShowHasExtraLotteryNum()
    {
        GameObject rootGo = VelteLix.GamePool.spawn("LuckyFabs/ExtrlyChouJiang", true);
        rootGo.name = "ExtlyPanel";
        GameObject.Find("Lab_TishiInfo").GetComponent<UILabel>().text = StaticGameScripts.GetSceneScript("LuckWheel").GetScript("Gongxini");
        GameObject.Find("Lab_TishiInfo2").GetComponent<UILabel>().text = StaticGameScripts.GetSceneScript("LuckWheel").GetScript("GetOnesMore");
        rootGo.transform.parent = GameObject.Find("LuckWheel").transform;
        rootGo.transform.localPosition = new Vector3(0, 0, -500);
    }
}
