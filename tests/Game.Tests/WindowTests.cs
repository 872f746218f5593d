// The windows the game opens from the hero select screen and the shop: the hero gift packs, the
// endless mode unlock and the notice of a reached achievement.
using System.Linq;
using UnityEngine;
using VelteLix;
using Xunit;

public class WindowTests
{
    const string Camera = "UI Root/Camera/";

    /// <summary>The gift task button opens the first recharge window; its tab opens the pack.</summary>
    static void OpenPack(string tab)
    {
        // Each pack is reached through the first recharge window, so both clicks are needed.
        Game.Click(Camera + "btnGiftTask");
        Game.Click(Camera + "FirstChongZhiView/" + tab);
    }

    [Fact]
    public void HeroGiftPacksUnlockTheirHeroWithItsGunAndDropTheirTab()
    {
        Game.Open("SelectHero");
        PlayerStoreData player = PlayerStoreData.Instance;
        int gold = player.Gold;
        int diamonds = player.Diamond;
        int bottles = player.GetItemNum(2007);

        OpenPack("LolitaGift");
        Game.Click(Camera + "LolitaGiftView/btn_BuyLolita");
        // The first pack costs 24800 gold, unlocks charData[1], selects hero ID 2, equips gun 41
        // and adds 5 of item 2007.
        Assert.Equal(gold - 24800, player.Gold);
        Assert.False(player.charData[1].isLocked);
        Assert.Equal(2, player.selectedCharID);
        Assert.Equal(41, player.SelectedChar.outfit.currentGunID);
        Assert.Equal(bottles + 5, player.GetItemNum(2007));
        // The pack window closes and the hero screen shows the new hero's name.
        Assert.False(Game.Find(Camera + "LolitaGiftView").activeSelf);
        Assert.Contains("露丝", Game.Label(Camera + "SelectHeroView/HeroName"));

        OpenPack("SlayerGift");
        // With the first pack bought, its tab in the second pack's window is hidden.
        Assert.False(Game.Find(Camera + "SlayerGiftView/LolitaGift").activeSelf);
        Game.Click(Camera + "SlayerGiftView/btn_BuySlayer");
        // The second pack costs 140 diamonds, unlocks charData[2] with gun 31 and adds 5 more of
        // item 2007, so 10 in all.
        Assert.Equal(diamonds - 140, player.Diamond);
        Assert.False(player.charData[2].isLocked);
        Assert.True(player.HasGun(31));
        Assert.Equal(3, player.selectedCharID);
        Assert.Equal(bottles + 10, player.GetItemNum(2007));
    }

    [Fact]
    public void LolitaPackShortOfGoldIsGivenAfterThePaidGoldPack()
    {
        Game.Open("SelectHero");
        PlayerStoreData player = PlayerStoreData.Instance;
        player.Gold = 1000;
        OpenPack("LolitaGift");
        Game.Click(Camera + "LolitaGiftView/btn_BuyLolita");
        EngineHost.RunFrames(3);
        // Short of gold, the buy makes one payment request and changes nothing, since that payment
        // is not answered as paid.
        Assert.Single(PayTests.Payments());
        Assert.Equal(1000, player.Gold);
        Assert.True(player.charData[1].isLocked);

        // Answered as paid, the next buy adds the gold pack CommodityGoldNum[4] and then spends
        // 24800: 1000 plus the pack minus 24800.
        AndroidJavaClass.AnswerPaid = true;
        Game.Click(Camera + "LolitaGiftView/btn_BuyLolita");
        EngineHost.RunFrames(3);
        Assert.False(player.charData[1].isLocked);
        Assert.Equal(1000 + CsConst.CommodityGoldNum[4] - 24800, player.Gold);
    }

    [Fact]
    public void EndlessLimitPanelUnlocksEndlessForItsDiamondsAndAsksThePhoneWhenShort()
    {
        Game.Open("SelectHero");
        PlayerStoreData player = PlayerStoreData.Instance;
        // 10 diamonds is below the unlock price, so btnSure makes one payment request and the
        // panel stays.
        player.Diamond = 10;
        Game.Click(Camera + "SelectHeroView/btnEndLess");
        Assert.True(Game.Find(Camera + "EndlessLimitPanel").activeSelf);
        Game.Click(Camera + "EndlessLimitPanel/btnSure");
        EngineHost.RunFrames(3);
        Assert.Single(PayTests.Payments());
        Assert.False(player.EndlessHasUnlock);
        Assert.Equal(10, player.Diamond);

        // 100 diamonds covers the price: endless mode unlocks, the panel closes and
        // unlockEndlessDiamond is spent.
        player.Diamond = 100;
        Game.Click(Camera + "EndlessLimitPanel/btnSure");
        Assert.True(player.EndlessHasUnlock);
        Assert.Equal(100 - GameData.unlockEndlessDiamond, player.Diamond);
        Assert.False(Game.Find(Camera + "EndlessLimitPanel").activeSelf);
    }

    [Fact]
    public void AnAchievementReachedInTheShopIsNoticedUntilTheNoticeHidesItself()
    {
        Game.Start();
        // Gun 41 is given first, so the next gun bought reaches the achievement the notice names.
        PlayerStoreData.Instance.BuyGun(41);
        EngineHost.LoadScene("ShopNew");
        EngineHost.RunFrames(2);
        Transform grid = Game.Find(Camera + "ScollViewShop/ShopUiGrid").transform;
        // Picks the first card whose Buttonweapon3 is active, wherever it sits in the grid.
        Transform card = Enumerable.Range(0, grid.childCount).Select(grid.GetChild)
            .First(c => c.Find("Buttonweapon3").gameObject.activeInHierarchy);
        Assert.True(UICamera.Click(card.Find("Buttonweapon3").gameObject));
        EngineHost.RunFrames(2);

        string notice = Camera + "NotifyView/";
        Assert.True(Game.Find(Camera + "NotifyView").activeSelf);
        Assert.Equal(StaticGameScripts.GetSceneScript("AchievePanel").GetScript("AchieveNotify"), Game.Label(notice + "Title"));
        Assert.Equal("拥有3把武器", Game.Label(notice + "FinishInfo"));
        Assert.Equal("10", Game.Label(notice + "MoneyCount"));
        // The notice shows a reward of 10 and counts one new achievement.
        Assert.Equal(1, PlayerStoreData.Instance.isNewAchieveNum);

        // 100 frames later the notice has hidden itself.
        EngineHost.RunFrames(100);
        Assert.False(Game.Find(Camera + "NotifyView").activeSelf);
    }
}
