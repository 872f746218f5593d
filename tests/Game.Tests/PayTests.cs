// Purchases through the phone's billing SDKs: the game's agents call the stand-in phone, which
// answers unpaid unless the test itself sets AndroidJavaClass.AnswerPaid.
using System.Linq;
using UnityEngine;
using VelteLix;
using Xunit;

public class PayTests
{
    /// <summary>
    /// The buy button of the first pack in the shop grid.
    /// </summary>
    const string Shop = "UI Root/Camera/BattleConversionMonoView/UIGridMoney/ConversionItem(Clone)/buyMoney";

    /// <summary>
    /// The hero select screen of a build for another channel: that channel's agent, as the build's
    /// start scene holds it, starts on it instead of the default channel's.
    /// </summary>
    static void StartOnSelectHero<T>(IAPPlugin channel, string agentName) where T : MonoBehaviour
    {
        Game.Start();
        // The channel is set and the default agent removed before the new agent node is made, so
        // only the chosen channel's agent is in the scene.
        GlobalPlayerInfo.instance.payChannel = channel;
        // Object here is UnityEngine.Object, since the System namespace itself is not imported.
        Object.Destroy(Game.Find("MobileMMPayAgent"));
        Scenes.Node(agentName, null, typeof(T));
        // One frame lets the new agent start before SelectHero is loaded with it.
        EngineHost.RunFrames(1);
        EngineHost.LoadScene("SelectHero");
        EngineHost.RunFrames(3);
    }

    /// <summary>Taps the first diamond pack of the shop, unpaid and then paid.</summary>
    static void BuyFirstDiamondPackTwice(System.Action afterUnpaid)
    {
        Game.Click("UI Root/Camera/btnBuyDiamond");
        Game.Click(Shop);
        EngineHost.RunFrames(3);
        afterUnpaid();
        // The first tap is answered unpaid and afterUnpaid checks the state at that point. Only
        // the second tap is answered as paid.
        AndroidJavaClass.AnswerPaid = true;
        Game.Click(Shop);
        EngineHost.RunFrames(3);
    }

    /// <summary>The endless unlock panel from the start screen, confirmed.</summary>
    static void ConfirmUnlock(UnlockType type)
    {
        // An EndlessUnlock is added to StartSence and asked for the pay panel of the given type.
        // The confirm button of that panel is then tapped.
        Game.Find("UI Root/Camera/StartSence").AddComponent<EndlessUnlock>().ShowNeedPayPanel(type);
        EngineHost.RunFrames(1);
        Game.Click("UI Root/Camera/StartSence/FunctionPanelParent/PayForUnlcokPanel(Clone)/ImgSure");
        EngineHost.RunFrames(3);
    }

    /// <summary>The payments the game asked the phone for.</summary>
    internal static AndroidJavaCall[] Payments(string method = "payment")
    {
        // Filters the recorded calls to the phone by method name, "payment" by default.
        return AndroidJavaObject.Calls.Where(c => c.Method == method).ToArray();
    }

    [Fact]
    public void DiamondPackAsksThePhoneAndOnlyAPaidAnswerAddsItsDiamondsAndTheDaysCharge()
    {
        Game.Open("SelectHero");
        int diamonds = PlayerStoreData.Instance.Diamond;
        BuyFirstDiamondPackTwice(() =>
        {
            // Exactly one payment was asked for, carrying the first pack's code.
            Assert.Equal("3000082801", Payments().Single().Args[0]);
            Assert.Equal(diamonds, PlayerStoreData.Instance.Diamond);
            Assert.Equal(0, PlayerStoreData.Instance.dailyChargeMoney);
            // After an unpaid answer nothing is credited and isZhiFu stays false.
            Assert.False(BattleConversionModule.instance.isZhiFu);
        });

        Assert.Equal(diamonds + CsConst.CommodityDiamondNum[0], PlayerStoreData.Instance.Diamond);
        // The paid answer adds the first pack's diamonds and adds CommodityMoneyCh[0] to the day's
        // charge.
        Assert.Equal(CsConst.CommodityMoneyCh[0], PlayerStoreData.Instance.dailyChargeMoney);
    }

    [Fact]
    public void FirstRechargeGiftIsGivenOnlyWhenTheRechargeIsPaid()
    {
        Game.Open("SelectHero");
        int diamonds = PlayerStoreData.Instance.Diamond;
        Game.Click("UI Root/Camera/btnGiftTask");
        Game.Click("UI Root/Camera/FirstChongZhiView/btn_Award");
        EngineHost.RunFrames(3);
        Assert.Single(Payments());
        // The unpaid answer grants no gift, so ShouChongGiftType stays 0.
        Assert.Equal(0, PlayerStoreData.Instance.ShouChongGiftType);
        Assert.Equal(diamonds, PlayerStoreData.Instance.Diamond);

        AndroidJavaClass.AnswerPaid = true;
        Game.Click("UI Root/Camera/FirstChongZhiView/btn_Award");
        EngineHost.RunFrames(3);
        Assert.Equal(2, PlayerStoreData.Instance.ShouChongGiftType);
        Assert.True(PlayerStoreData.Instance.AddUpGetPrizeStates[0]);
        // The diamonds end above the first pack alone, so the gift added more on top of the
        // recharge.
        Assert.True(PlayerStoreData.Instance.Diamond > diamonds + CsConst.CommodityDiamondNum[0]);
    }

    [Fact]
    public void HeroGiftShortOfDiamondsIsBoughtAfterThePaidRecharge()
    {
        Game.Open("SelectHero");
        PlayerStoreData.Instance.Diamond = 100;
        Game.Click("UI Root/Camera/btnGiftTask");
        Game.Click("UI Root/Camera/FirstChongZhiView/WenNiGift");
        // With 100 diamonds the hero gift, which costs 340, cannot be paid, so a recharge is asked
        // for instead.
        Game.Click("UI Root/Camera/WenNiGiftView/btn_BuyWenni");
        EngineHost.RunFrames(3);
        Assert.Equal("3000082805", Payments().Single().Args[0]);
        Assert.True(PlayerStoreData.Instance.charData[3].isLocked);
        Assert.Equal(100, PlayerStoreData.Instance.Diamond);

        AndroidJavaClass.AnswerPaid = true;
        Game.Click("UI Root/Camera/WenNiGiftView/btn_BuyWenni");
        EngineHost.RunFrames(3);
        Assert.False(PlayerStoreData.Instance.charData[3].isLocked);
        Assert.Equal(4, PlayerStoreData.Instance.selectedCharID);
        // Worked: 100, plus the diamonds of pack 4, minus the hero's 340.
        Assert.Equal(100 + CsConst.CommodityDiamondNum[4] - 340, PlayerStoreData.Instance.Diamond);
    }

    [Fact]
    public void GiftPackShortOfDiamondsIsGivenAfterThePaidRecharge()
    {
        Game.Open("SelectHero");
        PlayerStoreData.Instance.Diamond = 10;
        int bottles = Count(2001);
        Game.Click("UI Root/Camera/btnGiftTask");
        Game.Click("UI Root/Camera/FirstChongZhiView/Gift");
        string buy = "UI Root/Camera/GiftTaskView/UIGridGiftItem/GiftPackageItem(Clone)/ItemBuy";
        Game.Click(buy);
        EngineHost.RunFrames(3);
        Assert.Single(Payments());
        Assert.Equal(bottles, Count(2001));
        Assert.Equal(10, PlayerStoreData.Instance.Diamond);

        AndroidJavaClass.AnswerPaid = true;
        Game.Click(buy);
        EngineHost.RunFrames(3);
        Assert.Equal(bottles + 5, Count(2001));
        // Worked: 10, plus the diamonds of pack 0, minus the pack's 20.
        Assert.Equal(10 + CsConst.CommodityDiamondNum[0] - 20, PlayerStoreData.Instance.Diamond);
    }

    /// <summary>
    /// Returns 0 when the player holds none of the item, since GetItem then gives null.
    /// </summary>
    static int Count(int itemID)
    {
        CharacterItemData item = PlayerStoreData.Instance.GetItem(itemID);
        return item == null ? 0 : item.number;
    }

    [Fact]
    public void EndlessModeIsUnlockedOnlyByAPaidUnlock()
    {
        Game.Start();
        ConfirmUnlock(UnlockType.Endless);
        AndroidJavaCall call = Payments().Single();
        // The unlock sends "5", the UnlockEndlessStr text and "0" to the phone.
        Assert.Equal(new object[] { "5", StaticGameScripts.GetSceneScript("MainMenu").GetScript("UnlockEndlessStr"), "0" }, call.Args);
        Assert.False(PlayerStoreData.Instance.EndlessHasUnlock);
        // The pay panel is gone after the confirm tap, even though the answer was unpaid.
        Assert.Null(GameObject.Find("PayForUnlcokPanel(Clone)"));

        AndroidJavaClass.AnswerPaid = true;
        ConfirmUnlock(UnlockType.Endless);
        Assert.True(PlayerStoreData.Instance.EndlessHasUnlock);
        // The paid unlock adds three tasks on the endless map and sets the JiHuoWuJinQingJi state.
        // The assign-scene unlock stays locked.
        Assert.Equal(3, PlayerStoreData.Instance.taskData.taskData.Count(t => t.MapId == CsConst.ENDLESS_MAPID));
        Assert.True(PlayerStoreData.Instance.AddUpGetPrizeStates[(int)ChongZhiId.JiHuoWuJinQingJi]);
        Assert.False(PlayerStoreData.Instance.AssignSceneUnLock);
    }

    [Fact]
    public void ThreeSixtyChargesInFenAndCreditsThePackItNamesInYuan()
    {
        StartOnSelectHero<ThreeSixZeroAgent>(IAPPlugin.ThreehundredAndSixty, "IThreeSixZeroAgent");
        int diamonds = PlayerStoreData.Instance.Diamond;
        BuyFirstDiamondPackTwice(() => Assert.Equal(diamonds, PlayerStoreData.Instance.Diamond));
        // Index 1 is the paid tap's call. It names the first pack by its amount, "200", with "-1".
        Assert.Equal(new object[] { "200", "-1" }, Payments("unityCallSdkPayment")[1].Args);
        Assert.Equal(diamonds + CsConst.CommodityDiamondNum[0], PlayerStoreData.Instance.Diamond);

        EngineHost.LoadScene("MainMenu");
        EngineHost.RunFrames(2);
        ConfirmUnlock(UnlockType.AssignScene);
        // The assign-scene unlock on this channel sends "500" and "1". It opens only that scene,
        // not endless mode.
        Assert.Equal(new object[] { "500", "1" }, Payments("unityCallSdkPayment").Last().Args);
        Assert.True(PlayerStoreData.Instance.AssignSceneUnLock);
        Assert.False(PlayerStoreData.Instance.EndlessHasUnlock);
    }

    [Fact]
    public void UnicomCreditsThePackByTheLastDigitsOfItsCode()
    {
        StartOnSelectHero<UnicomPayAgent>(IAPPlugin.UnicomPay, "UnicomPayAgent");
        int diamonds = PlayerStoreData.Instance.Diamond;
        BuyFirstDiamondPackTwice(() => Assert.Equal(diamonds, PlayerStoreData.Instance.Diamond));
        // Index 1 is the paid tap's call, which names the pack with the code "001".
        Assert.Equal("001", Payments()[1].Args[0]);
        Assert.Equal(diamonds + CsConst.CommodityDiamondNum[0], PlayerStoreData.Instance.Diamond);
    }

    [Fact]
    public void XiaoMiCreditsOnlyTheAnswerToItsOwnOrder()
    {
        StartOnSelectHero<XiaoMiPayAgent>(IAPPlugin.XiaoMiPay, "XiaoMiSDK");
        int diamonds = PlayerStoreData.Instance.Diamond;
        BuyFirstDiamondPackTwice(() => Assert.Equal(diamonds, PlayerStoreData.Instance.Diamond));
        AndroidJavaCall[] orders = Payments("miPayment");
        // Each order carries its own id in Args[1], and the two taps' ids differ.
        Assert.NotEqual(orders[0].Args[1], orders[1].Args[1]);
        Assert.Equal(diamonds + CsConst.CommodityDiamondNum[0], PlayerStoreData.Instance.Diamond);

        // A gold pack and then a diamond pack before the phone answers: only the last order counts.
        Transform grid = Game.Find("UI Root/Camera/BattleConversionMonoView/UIGridMoney").transform;
        int gold = PlayerStoreData.Instance.Gold;
        // The grid child at CommodityDiamondNum.Length is a gold pack. It and the diamond pack are
        // both tapped before any frame runs.
        UICamera.Click(grid.GetChild(CsConst.CommodityDiamondNum.Length).Find("buyMoney").gameObject);
        UICamera.Click(grid.GetChild(0).Find("buyMoney").gameObject);
        EngineHost.RunFrames(3);
        Assert.Equal(gold, PlayerStoreData.Instance.Gold);
        // Only the diamond pack, the last order, is credited, so gold stays and diamonds rise by
        // one more pack.
        Assert.Equal(diamonds + 2 * CsConst.CommodityDiamondNum[0], PlayerStoreData.Instance.Diamond);
    }

    [Fact]
    public void AppPayCreditsThePackByItsIndexWithTheFirstRechargeTier()
    {
        StartOnSelectHero<MmSdkAgent>(IAPPlugin.AndriodAppPay, "IMmAppPayAgent");
        int diamonds = PlayerStoreData.Instance.Diamond;
        // Before the paid answer, the first recharge tier is not yet set.
        BuyFirstDiamondPackTwice(() => Assert.False(PlayerStoreData.Instance.AddUpGetPrizeStates[0]));
        Assert.Equal(2, Payments("phonemePayment").Length);
        Assert.True(PlayerStoreData.Instance.AddUpGetPrizeStates[0]);
        // The check uses at least rather than equality, since the first recharge tier may add
        // diamonds beyond the pack.
        Assert.True(PlayerStoreData.Instance.Diamond >= diamonds + CsConst.CommodityDiamondNum[0]);
    }

    [Fact]
    public void NinetyOnePaysOnlyAfterALoginThePhoneRefuses()
    {
        StartOnSelectHero<NbSdkPayAgent>(IAPPlugin.NbPay, "I91MobileAgent");
        int diamonds = PlayerStoreData.Instance.Diamond;
        // Even with paid answers, this channel first asks the phone for a login. The login is
        // refused, so no payment is asked for and nothing is credited.
        AndroidJavaClass.AnswerPaid = true;
        Game.Click("UI Root/Camera/btnBuyDiamond");
        Game.Click(Shop);
        EngineHost.RunFrames(3);
        Assert.Single(Payments("ndLogin"));
        Assert.Empty(Payments());
        Assert.Equal(diamonds, PlayerStoreData.Instance.Diamond);
        Assert.False(BattleConversionModule.instance.isZhiFu);
    }

    [Fact]
    public void NinetyOnesRefusedLoginAtTheStartWithNoPurchaseOpenIsNoError()
    {
        Game.Start();
        GlobalPlayerInfo.instance.payChannel = IAPPlugin.NbPay;
        Object.Destroy(Game.Find("MobileMMPayAgent"));
        // The agent is made directly at the start screen, with no shop open.
        NbSdkPayAgent agent = Scenes.Node("I91MobileAgent", null, typeof(NbSdkPayAgent)).GetComponent<NbSdkPayAgent>();
        EngineHost.RunFrames(1);
        var thrown = BattleTests.CatchExceptions();
        // CanBeginScene with an empty string starts the login while no purchase is open. The list
        // from BattleTests.CatchExceptions must stay empty through it and the three frames after.
        agent.CanBeginScene("");
        EngineHost.RunFrames(3);
        Assert.Single(Payments("ndLogin"));
        Assert.Empty(thrown);
    }
}
