// The login gift panel (MasterSignPanel, LoginGiftManager): the gift packs it opens on from hero
// select, and the seven-day login gift it shows when opened with GameData.isDailyGift set.
using System;
using System.Linq;
using UnityEngine;
using VelteLix;
using Xunit;

public class LoginGiftTests
{
    const string Panel = "UI Root/Camera/MasterSignPanel";
    /// <summary>
    /// The seven-day view inside the panel: its DayN children are the day slots, and btnGet claims
    /// today's gift.
    /// </summary>
    const string Days = Panel + "/EveryDayGain_old/EveryDay";

    /// <summary>Opens the panel as DayGiftClick does, but on its daily view.</summary>
    static void OpenDays()
    {
        // The flag is set before the message so that the panel opens on its daily view. Two frames
        // let the panel be created and filled.
        GameData.isDailyGift = true;
        GameData.eventHandleFunction.SendMessage("InstantiateFunctionPanel", "MasterSignPanel");
        EngineHost.RunFrames(2);
    }

    /// <summary>
    /// Returns 0 when the player holds none of the item, since GetItem then gives null.
    /// </summary>
    static int Count(int itemID)
    {
        CharacterItemData item = PlayerStoreData.Instance.GetItem(itemID);
        return item == null ? 0 : item.number;
    }

    static string DayLabel(int day)
    {
        return Game.Label(Days + "/Day" + day + "/Label");
    }

    [Fact]
    public void GiftPackIsBoughtWithDiamondsOrAskedForWhenShortAndThePanelCloses()
    {
        // A fresh folder per test. Passing it to the second Open restarts the game from the save
        // written by the first.
        string data = Path();
        Game.Open("SelectHero", data);
        Game.Click("UI Root/Camera/btnDayGift");
        // Opened from btnDayGift, the panel hides its login tab and lists the gift packs.
        Assert.False(Game.Find(Panel + "/Tabs/btn_Login").activeSelf);
        Assert.Contains("火力礼包", Game.Texts());

        PlayerStoreData.Instance.Diamond = 100;
        int bottles = Count(2001);
        string buy = Panel + "/EveryDayGain_old/ItemGift/GiftItem(Clone)/ItemBuy";
        Game.Click(buy);
        // With 100 diamonds, the first pack costs 20 diamonds and adds 5 of item 2001.
        Assert.Equal(80, PlayerStoreData.Instance.Diamond);
        Assert.Equal(bottles + 5, Count(2001));

        PlayerStoreData.Instance.Diamond = 10;
        Game.Click(buy);
        // With only 10 diamonds nothing is taken. The game asks the phone for a payment instead,
        // and the unpaid answer adds no items.
        Assert.Equal(10, PlayerStoreData.Instance.Diamond);
        Assert.Equal(bottles + 5, Count(2001));
        Assert.Contains(AndroidJavaObject.Calls, c => c.Method == "payment");

        Game.Click(Panel + "/btn_Close");
        Assert.Null(Game.Find(Panel));
        // Closing destroys the panel. The 90 frames give the save time to be written before the
        // same data folder is opened again.
        EngineHost.RunFrames(90);
        Game.Open("SelectHero", data);
        Assert.Equal(bottles + 5, Count(2001));
    }

    [Fact]
    public void TodaysLoginGiftIsGrantedOnceAndShownTakenAfterARestart()
    {
        string data = Path();
        Game.Open("SelectHero", data);
        OpenDays();
        int gold = PlayerStoreData.Instance.Gold;
        int diamond = PlayerStoreData.Instance.Diamond;
        int bottles = Count(2001);
        Assert.True(Game.Find(Days + "/btnGet").activeSelf);

        Game.Click(Days + "/btnGet");
        // Day one's gift is 500 gold, 2 diamonds and 2 of item 2001, and it sets specSignCount to
        // 1.
        Assert.Equal(gold + 500, PlayerStoreData.Instance.Gold);
        Assert.Equal(diamond + 2, PlayerStoreData.Instance.Diamond);
        Assert.Equal(bottles + 2, Count(2001));
        Assert.Equal(1, PlayerStoreData.Instance.specSignCount);
        Assert.False(Game.Find(Days + "/btnGet").activeSelf);
        Game.Click(Panel + "/btn_Close");
        EngineHost.RunFrames(90);

        Game.Open("SelectHero", data);
        OpenDays();
        // After the restart, today's gift still counts as taken: the button stays hidden and
        // nothing is granted a second time.
        Assert.False(Game.Find(Days + "/btnGet").activeSelf);
        Assert.Equal("已领取", DayLabel(1));
        Assert.Equal("第2天", DayLabel(2));
        Assert.Equal(gold + 500, PlayerStoreData.Instance.Gold);
        Assert.Equal(bottles + 2, Count(2001));
    }

    [Fact]
    public void DaysFollowTheSignCountUntilADayIsMissed()
    {
        Game.Open("SelectHero");
        PlayerStoreData.Instance.specSignCount = 3;
        // Three days are signed, the last one today, so the run is unbroken.
        PlayerStoreData.Instance.lastSignTime = DateTime.Now.ToString();
        OpenDays();
        Assert.Equal(new[] { "已领取", "已领取", "已领取", "第4天", "第5天" }, Enumerable.Range(1, 5).Select(DayLabel));
        // A claimed day's collider is switched off, so it can no longer be clicked.
        Assert.False(Game.Find(Days + "/Day3").GetComponent<BoxCollider>().enabled);
        Game.Click(Panel + "/btn_Close");

        Game.Open("SelectHero");
        PlayerStoreData.Instance.specSignCount = 3;
        // A last sign three days back breaks the run. Opening the panel resets specSignCount to 0
        // and offers day one again.
        PlayerStoreData.Instance.lastSignTime = DateTime.Now.AddDays(-3).ToString();
        OpenDays();
        Assert.Equal(0, PlayerStoreData.Instance.specSignCount);
        Assert.Equal("第1天", DayLabel(1));
    }

    static string Path()
    {
        // The "N" format gives the Guid as 32 hex digits with no hyphens, so each call names a new
        // folder.
        return System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    }
}
