/*
 * Drives the sign-in, redeem-code, achievement, daily-task and gift-pack windows by clicks on the
 * live scene, and checks the player's stored gold, diamonds, items and task states. Each test
 * starts a fresh game and loads SelectHero. It sets up the player either in the hook that runs
 * before that load or afterwards, then asserts on PlayerStoreData.Instance and on labels found by
 * path under the UI camera. Tests that check persistence run 90 frames and then start again on the
 * same data folder. They then read PlayerStoreData.Instance afresh, because each start puts the
 * statics back as they first were.
 */
using System;
using System.Linq;
using UnityEngine;
using VelteLix;
using Xunit;

public class RewardTests
{
    /// <summary>
    /// Path prefix for every window these scenes show; Game.Find needs the full path from the root.
    /// </summary>
    const string Camera = "UI Root/Camera/";

    /// <summary>A new player on the hero select screen (where the sign-in window opens by itself).</summary>
    static string SelectHero(Action before = null)
    {
        // The hook runs after the start scene's frames but before SelectHero loads, so whatever it
        // sets on PlayerStoreData.Instance is what the scene and its sign-in window read when they
        // are built.
        string data = Game.Start();
        if (before != null)
            before();
        EngineHost.LoadScene("SelectHero");
        // Forty frames let the scene settle; later steps expect DailySignView to be there.
        EngineHost.RunFrames(40);
        return data;
    }

    /// <summary>
    /// HasItem is checked first, so GetItem is only called for an item the player holds; an absent
    /// item counts as zero.
    /// </summary>
    static int Items(int itemID)
    {
        return PlayerStoreData.Instance.HasItem(itemID) ? PlayerStoreData.Instance.GetItem(itemID).number : 0;
    }

    /// <summary>
    /// Unlike Game.Click this does not assert. It returns whether UICamera took the click, so a
    /// test can expect a refused click (false). The five frames let the window update before the
    /// caller reads it.
    /// </summary>
    static bool Click(string path)
    {
        bool clicked = UICamera.Click(Game.Find(path));
        EngineHost.RunFrames(5);
        return clicked;
    }

    /// <summary>The row of a list whose label child has the text.</summary>
    static Transform Row(string grid, string child, string text)
    {
        // Takes the first UILabel under the grid whose object name is child and whose text
        // matches, and returns its parent as the row. First throws when nothing matches, so a
        // missing row fails the test.
        return Game.Find(grid).GetComponentsInChildren<UILabel>().First(l => l.name == child && l.text == text).transform.parent;
    }

    [Fact]
    public void SignInShowsTheDaysAndPaysTodaysGiftOnceAndKeepsIt()
    {
        string data = SelectHero();
        PlayerStoreData player = PlayerStoreData.Instance;
        // Baselines taken before any claim; every later check is relative to them, so the starting
        // balance does not matter.
        int gold = player.Gold, diamonds = player.Diamond, items = Items(2001);
        Game.Click(Camera + "GiftBack");
        Assert.True(Game.Find(Camera + "DailySignView").activeInHierarchy);
        // Days one and three are entries 0 and 2 of the static sign-reward table; the gift label
        // follows the day being viewed, which is day one at first.
        DailyGainS day1 = StaticGameData.SignRewardS.DailyGainS[0], day3 = StaticGameData.SignRewardS.DailyGainS[2];
        Assert.Equal(day1.GainGold.ToString(), Game.Label(Camera + "DailySignView/GiftInfo1/Lab_BouNum1"));

        // Another day shows its gifts and cannot be taken today.
        Assert.True(Click(Camera + "DailySignView/Btn_ThreeDay"));
        Assert.Equal(day3.GainGold.ToString(), Game.Label(Camera + "DailySignView/GiftInfo1/Lab_BouNum1"));
        // A disabled collider is how the claim button refuses a day other than today.
        Assert.False(Game.Find(Camera + "DailySignView/btnGotBoutique").GetComponent<BoxCollider>().enabled);

        Assert.True(Click(Camera + "DailySignView/Btn_OneDay"));
        Assert.True(Click(Camera + "DailySignView/btnGotBoutique"));
        Assert.Equal(gold + day1.GainGold, player.Gold);
        Assert.Equal(diamonds + day1.GainMoney, player.Diamond);
        // Day one is expected to pay two of item 2001 besides its gold and diamonds.
        Assert.Equal(items + 2, Items(2001));
        Assert.Equal(1, player.specSignCount);
        Assert.True(Game.Find(Camera + "DailySignView/DayGift1/HaveGet").activeSelf);
        // A second click on the same button is refused and the gold is unchanged, so today's gift
        // is paid once.
        Assert.False(Click(Camera + "DailySignView/btnGotBoutique"));
        Assert.Equal(gold + day1.GainGold, player.Gold);

        Assert.True(Click(Camera + "DailySignView/Btn_ClosePanel"));
        Assert.False(Game.Find(Camera + "DailySignView").activeSelf);

        // The next start of the game keeps the claim, and today's gift is gone.
        EngineHost.RunFrames(90);
        // Restarts on the same folder; the player is read again from PlayerStoreData.Instance
        // because the old reference belongs to the previous start.
        Game.Start(data);
        Assert.Equal(gold + day1.GainGold, PlayerStoreData.Instance.Gold);
        Assert.Equal(1, PlayerStoreData.Instance.specSignCount);
        Assert.False(PlayerStoreData.Instance.checkGetGift());
    }

    [Fact]
    public void NextDaysGiftOpensOnlyOnALaterDateAndTheWeekStartsAgainAfterDaySeven()
    {
        // Signed six days, the last one today: day seven waits.
        SelectHero(() =>
        {
            // Six days counted and lastSignTime set to now, so the seventh gift must wait for a
            // later date.
            PlayerStoreData.Instance.specSignCount = 6;
            PlayerStoreData.Instance.lastSignTime = DateTime.Now.ToString();
        });
        Game.Click(Camera + "GiftBack");
        Assert.False(Game.Find(Camera + "DailySignView/btnGotBoutique").GetComponent<BoxCollider>().enabled);

        // Signed yesterday: day seven is open (from 4 o'clock on), and after it day one comes again.
        SelectHero(() =>
        {
            PlayerStoreData.Instance.specSignCount = 6;
            PlayerStoreData.Instance.lastSignTime = DateTime.Now.AddDays(-1).ToString();
        });
        Game.Click(Camera + "GiftBack");
        // The test expects the gift to open only from hour 4 on, so the expectation follows the
        // wall clock; before 4 the button stays disabled and the claim step is skipped.
        bool open = DateTime.Now.Hour > 3;
        Assert.Equal(open, PlayerStoreData.Instance.checkGetGift());
        Assert.Equal(open, Game.Find(Camera + "DailySignView/btnGotBoutique").GetComponent<BoxCollider>().enabled);
        // Either way the window shows day seven (entry 6) as the next day.
        Assert.Equal(StaticGameData.SignRewardS.DailyGainS[6].GainGold.ToString(), Game.Label(Camera + "DailySignView/GiftInfo1/Lab_BouNum1"));
        if (open)
        {
            Assert.True(Click(Camera + "DailySignView/btnGotBoutique"));
            // Claiming day seven resets specSignCount to 0, so the next sign-in is day one again.
            Assert.Equal(0, PlayerStoreData.Instance.specSignCount);
        }
    }

    [Fact]
    public void SignInShowsOnlyTheRewardSlotsOfTheDayViewed()
    {
        SelectHero();
        // GetComponentsInChildren(true) includes inactive objects, since hidden slots are what is
        // checked; activeInHierarchy then tells whether a slot shows.
        Func<string, bool> shown = name => Game.Find(Camera + "DailySignView").GetComponentsInChildren<Transform>(true)
            .First(t => t.name == name).gameObject.activeInHierarchy;
        // Day seven gives four rewards (gold, diamonds, two items), day two three.
        Assert.True(Click(Camera + "DailySignView/Btn_SevenDay"));
        Assert.True(shown("Lab_BouNum4"));
        Assert.True(Click(Camera + "DailySignView/Btn_TwoDay"));
        Assert.True(shown("Lab_BouNum3"));
        Assert.False(shown("Lab_BouNum4"));
        Assert.False(shown("Tu_Boutique4"));
        // The fourth day's button stays shown while the fourth reward slot hides; only the reward
        // slots follow the day viewed.
        Assert.True(shown("DayGift4"));
    }

    [Fact]
    public void RedeemCodeGrantsItsGiftOnceAndAWrongCodeGrantsNothing()
    {
        string data = SelectHero();
        PlayerStoreData player = PlayerStoreData.Instance;
        int gold = player.Gold, diamonds = player.Diamond, items = Items(2002);
        // The sign-in window opened by itself and is closed first so the redeem button can be
        // reached.
        Click(Camera + "DailySignView/Btn_ClosePanel");

        Assert.True(Click(Camera + "SelectHeroView/btnDuiHuanMa"));
        UIInput input = Game.Find(Camera + "DuiHuanMaView/DuiHuanMaText").GetComponent<UIInput>();
        // A code the table does not hold: the MainMenu script's error text must appear among the
        // labels, and nothing is granted.
        input.text = "ZMB2014X";
        Assert.True(Click(Camera + "DuiHuanMaView/ImgSure"));
        Assert.Contains(StaticGameScripts.GetSceneScript("MainMenu").GetScript("DuiHuanMaErrorDesc"), Game.Texts());
        Assert.Equal(gold, player.Gold);
        Assert.False(player.haveDuiHuanGift);

        // The first code in the static table is expected to pay 3000 gold, 5 diamonds and 15 of
        // item 2002, and to hide the redeem button.
        input.text = StaticGameData.DuiHuanMaNums[0].number;
        Assert.True(Click(Camera + "DuiHuanMaView/ImgSure"));
        Assert.Equal(gold + 3000, player.Gold);
        Assert.Equal(diamonds + 5, player.Diamond);
        Assert.Equal(items + 15, Items(2002));
        Assert.False(Game.Find(Camera + "SelectHeroView/btnDuiHuanMa").activeSelf);

        // Once redeemed, the saved flag closes the way in, also after a restart.
        EngineHost.RunFrames(90);
        Game.Start(data);
        EngineHost.LoadScene("SelectHero");
        EngineHost.RunFrames(40);
        Assert.True(PlayerStoreData.Instance.haveDuiHuanGift);
        Assert.False(Game.Find(Camera + "SelectHeroView/btnDuiHuanMa").activeSelf);
        // Sending the message reaches the redeem handler even with its button hidden; with
        // haveDuiHuanGift set, no window is made and a notice label shows instead.
        GameData.eventHandleFunction.SendMessage("DuiHuanMaClick");
        Assert.Null(Game.Find(Camera + "DuiHuanMaView"));
        Assert.Contains("您已经领取过兑换码奖励", Game.Texts());
        Assert.Equal(gold + 3000, PlayerStoreData.Instance.Gold);
    }

    [Fact]
    public void AchievementCountsTowardItsConditionAndItsDiamondsAreClaimedOnce()
    {
        // One short of the condition: counted, not reached.
        Achievement skills = StaticGameData.GetAchievement(31);
        string data = SelectHero();
        PlayerStoreData player = PlayerStoreData.Instance;
        // For example, a Value2 of 10 gives 9 uses: Arg 9, state not Finished, and no
        // new-achievement count.
        for (int i = 0; i < skills.Value2 - 1; i++)
            Counter.OnUseSkill(0);
        Assert.Equal(skills.Value2 - 1, player.achieveData.GetAchieveData(31).Arg);
        Assert.NotEqual(TaskState.Finished, player.achieveData.GetAchieveData(31).State);
        Assert.Equal(0, player.isNewAchieveNum);

        // Reached in a battle (its notice needs the battle's windows): saved finished, not claimed.
        data = SelectHero(() =>
        {
            AchieveData done = PlayerStoreData.Instance.achieveData.GetAchieveData(31);
            done.Arg = skills.Value2;
            done.State = TaskState.Finished;
            done.FinishTime = DateTime.Now.ToString();
            done.receiveGift = 1;
            PlayerStoreData.Instance.isNewAchieveNum = 1;
        });
        // Read again, because this start made a new player instance.
        player = PlayerStoreData.Instance;
        // One more use after the target is reached leaves Arg at Value2.
        Counter.OnUseSkill(0);
        Assert.Equal(skills.Value2, player.achieveData.GetAchieveData(31).Arg);
        Click(Camera + "DailySignView/Btn_ClosePanel");
        Assert.True(Click(Camera + "btnAchievement"));
        string grid = Camera + "AchievementView/UIGridAchieveItem";
        // Achievement 11 has no progress, so its row shows 0 over its target.
        Assert.Equal("0/" + StaticGameData.GetAchievement(11).Value2, Row(grid, "Title", StaticGameData.GetAchievement(11).Name).Find("DoneTime").GetComponent<UILabel>().text);
        int diamonds = player.Diamond;
        GameObject claim = Row(grid, "Title", skills.Name).Find("ButtonGetAhReward").gameObject;
        var logged = new System.Collections.Generic.List<string>();
        // Engine log lines go into a list, so the test can find the line written after the claim
        // with the new diamond total.
        EngineHost.Log = logged.Add;
        Assert.True(UICamera.Click(claim));
        Assert.Equal(diamonds + skills.GainMoney, player.Diamond);
        Assert.Contains("领取成就奖励后钻石数:" + (diamonds + skills.GainMoney), logged);
        // The same button refuses a second click and pays nothing more.
        Assert.False(UICamera.Click(claim));
        Assert.Equal(diamonds + skills.GainMoney, player.Diamond);
        Assert.Equal(0, player.isNewAchieveNum);

        // The next page; the daily task page and back.
        Assert.True(Click(Camera + "AchievementView/btnNext"));
        Assert.Contains(StaticGameData.GetAchievement(51).Des, Game.Texts());
        Assert.True(Click(Camera + "AchievementView/btnMission"));
        Assert.True(Game.Find(Camera + "DailyTaskView").activeSelf);
        Assert.False(Game.Find(Camera + "AchievementView").activeSelf);
        Assert.True(Click(Camera + "DailyTaskView/btnAch"));
        Assert.True(Click(Camera + "AchievementView/Btn_ClosePanel"));
        Assert.False(Game.Find(Camera + "AchievementView").activeSelf);

        EngineHost.RunFrames(90);
        Game.Start(data);
        Assert.Equal(2, PlayerStoreData.Instance.achieveData.GetAchieveData(31).receiveGift);
        Assert.Equal(diamonds + skills.GainMoney, PlayerStoreData.Instance.Diamond);
    }

    /// <summary>
    /// Task 41 counts skill uses toward its Value2 and pays gold; task 11 pays diamonds.
    /// </summary>
    [Fact]
    public void DailyTaskShowsProgressAndPaysWhenItsTargetIsReachedOnce()
    {
        string data = SelectHero();
        PlayerStoreData player = PlayerStoreData.Instance;
        DailyTask skills = StaticGameData.GetDailyTask(41), win = StaticGameData.GetDailyTask(11);
        // Task 41 must be among the tasks the first start hands out.
        Assert.NotNull(player.dailyTaskData.TryGetDailyTaskData(41));
        Counter.OnUseSkill(0);
        Click(Camera + "DailySignView/Btn_ClosePanel");
        Click(Camera + "btnAchievement");
        Assert.True(Click(Camera + "AchievementView/btnMission"));
        string grid = Camera + "DailyTaskView/UIGridDailyMissionItem";
        Assert.Equal(4, Game.Find(grid).transform.childCount);
        Transform row = Row(grid, "Context1", skills.Des);
        Assert.Equal("1/" + skills.Value2, row.Find("DoneTime").GetComponent<UILabel>().text);
        // At 1 of Value2 the claim button stays hidden.
        Assert.False(row.Find("ButtonGetAhReward").gameObject.activeSelf);
        Click(Camera + "DailyTaskView/Btn_ClosePanel");

        // The target reached: gold paid, the task gives way to a new one.
        for (int i = 1; i < skills.Value2; i++)
            Counter.OnUseSkill(0);
        Assert.Equal(TaskState.Finished, player.dailyTaskData.TryGetDailyTaskData(41).State);
        // A finished level (any map) finishes the diamond task.
        DailyTaskModule.Instance.OnCompleteScene(101, 0.5f, 60f);
        Assert.Equal(TaskState.Finished, player.dailyTaskData.TryGetDailyTaskData(11).State);

        // Back on the hero screen (after the battle) the window is made anew with the finished tasks.
        EngineHost.LoadScene("SelectHero");
        EngineHost.RunFrames(40);
        Click(Camera + "btnAchievement");
        Assert.True(Click(Camera + "AchievementView/btnMission"));
        int gold = player.Gold, diamonds = player.Diamond;
        Assert.True(UICamera.Click(Row(grid, "Context1", skills.Des).Find("ButtonGetAhReward").gameObject));
        Assert.Equal(gold + skills.GainMoney, player.Gold);
        // Claiming task 41 removes it, and a new task takes its place, keeping the list at four.
        Assert.Null(player.dailyTaskData.TryGetDailyTaskData(41));
        Assert.Equal(4, player.dailyTaskData.dailyTaskData.Count);

        GameObject claim = Row(grid, "Context1", win.Des).Find("ButtonGetAhReward").gameObject;
        Assert.True(UICamera.Click(claim));
        Assert.Equal(diamonds + win.GainMoney, player.Diamond);
        // Task 11 stays in the list after its claim, marked receiveGift 2, and its button refuses
        // a second click.
        Assert.Equal(2, player.dailyTaskData.TryGetDailyTaskData(11).receiveGift);
        Assert.False(UICamera.Click(claim));
        Assert.Equal(diamonds + win.GainMoney, player.Diamond);

        EngineHost.RunFrames(90);
        Game.Start(data);
        Assert.Equal(2, PlayerStoreData.Instance.dailyTaskData.TryGetDailyTaskData(11).receiveGift);
        Assert.Equal(diamonds + win.GainMoney, PlayerStoreData.Instance.Diamond);
    }

    [Fact]
    public void DailyTaskButtonListsTheDaysTasksAndPaysAFinishedOneOnce()
    {
        DailyTask skills = StaticGameData.GetDailyTask(41);
        SelectHero(() =>
        {
            // Task 41 reaches its target before SelectHero loads, so the panel is built with it
            // already finished.
            for (int i = 0; i < skills.Value2; i++)
                Counter.OnUseSkill(0);
        });
        PlayerStoreData player = PlayerStoreData.Instance;
        Click(Camera + "DailySignView/Btn_ClosePanel");
        Assert.True(Click(Camera + "btnDailyTask"));
        // The daily-task button opens a separate panel with its own grid path.
        string grid = Camera + "DailyTaskPanel/DailyTaskUIGrid";
        Assert.Equal(4, Game.Find(grid).transform.childCount);
        // Task 21 is untouched, so it shows 0 over its target.
        Assert.Equal("0/" + StaticGameData.GetDailyTask(21).Value2, Row(grid, "Context1", StaticGameData.GetDailyTask(21).Des).Find("DoneTime").GetComponent<UILabel>().text);

        int gold = player.Gold;
        GameObject claim = Row(grid, "Context1", skills.Des).Find("ButtonGetAhReward").gameObject;
        Assert.True(UICamera.Click(claim));
        EngineHost.RunFrames(2);
        Assert.Equal(gold + skills.GainMoney, player.Gold);
        Assert.Null(player.dailyTaskData.TryGetDailyTaskData(41));
        // After the claim the task's text leaves the panel; the button reference still held must
        // refuse another click.
        Assert.DoesNotContain(skills.Des, Game.Texts());
        Assert.False(UICamera.Click(claim));
        Assert.Equal(gold + skills.GainMoney, player.Gold);

        Assert.True(Click(Camera + "DailyTaskPanel/Panel/btnClose"));
        // Closing destroys the panel, so Find returns null rather than an inactive object.
        Assert.Null(Game.Find(Camera + "DailyTaskPanel"));
    }

    [Fact]
    public void GiftTaskListsThePacksAndSellsOneForDiamondsUnlessTooFew()
    {
        SelectHero();
        PlayerStoreData player = PlayerStoreData.Instance;
        Click(Camera + "DailySignView/Btn_ClosePanel");
        Assert.True(Click(Camera + "btnGiftTask"));
        // The gift-task button opens FirstChongZhiView first; its Gift button leads to the pack
        // list.
        Assert.True(Click(Camera + "FirstChongZhiView/Gift"));
        string grid = Camera + "GiftTaskView/UIGridGiftItem";
        // Pack 2101 is expected to give 5 of item 2001 and 3 of item 2007 for its Price in
        // diamonds.
        ItemPackData pack = StaticGameData.getItemPackData(2101);
        Transform row = Row(grid, "ItemName", pack.ItemName);
        Assert.Equal(pack.Price.ToString(), row.Find("ItemPrice").GetComponent<UILabel>().text);

        int diamonds = player.Diamond, firebombs = Items(2001), medkits = Items(2007);
        Assert.True(UICamera.Click(row.Find("ItemBuy").gameObject));
        Assert.Equal(diamonds - pack.Price, player.Diamond);
        Assert.Equal(firebombs + 5, Items(2001));
        Assert.Equal(medkits + 3, Items(2007));

        // Too few diamonds: nothing is taken or given, the buy-diamonds way opens instead.
        player.Diamond = pack.Price - 1;
        Assert.True(UICamera.Click(row.Find("ItemBuy").gameObject));
        EngineHost.RunFrames(5);
        Assert.Equal(pack.Price - 1, player.Diamond);
        Assert.Equal(firebombs + 5, Items(2001));
        Assert.Equal(BuyType.BuyGiftPackage, GameData.buyTypeGlobal);

        Assert.True(Click(Camera + "GiftTaskView/Btn_ClosePanel"));
        Assert.False(Game.Find(Camera + "GiftTaskView").activeSelf);
    }

    [Fact]
    public void DailyTasksStampedInAnotherDateFormatAreRefreshedAtStart()
    {
        string data = Game.Start();
        // A day.month.year stamp saved to disk; the restart is expected to replace it with a new
        // refresh time rather than keep it.
        PlayerStoreData.Instance.dailyTaskData.flushDailyTaskTime = "30.06.2016 10:00:00";
        PlayerStoreData.Instance.SaveData();
        EngineHost.RunFrames(90);

        Game.Start(data);
        Assert.NotEqual("30.06.2016 10:00:00", PlayerStoreData.Instance.dailyTaskData.flushDailyTaskTime);
    }

    [Fact]
    public void TasksFinishedUnderAnotherDateFormatStillShowInTheirWindows()
    {
        // Finished on a phone set to German, read after it was set to English.
        const string stamp = "31.12.2026 23:59:59";
        DailyTask skills = StaticGameData.GetDailyTask(41);
        Achievement achievement = StaticGameData.GetAchievement(31);
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        // The culture is set for this whole test and put back in finally, so later tests in the
        // same process see the old culture.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-US");
        try
        {
            string data = Game.Start();
            for (int i = 0; i < skills.Value2; i++)
                Counter.OnUseSkill(0);
            // Only the FinishTime text is overwritten; the task stays finished from the skill
            // uses.
            PlayerStoreData.Instance.dailyTaskData.TryGetDailyTaskData(41).FinishTime = stamp;
            AchieveData done = PlayerStoreData.Instance.achieveData.GetAchieveData(31);
            done.State = TaskState.Finished;
            done.FinishTime = stamp;
            PlayerStoreData.Instance.SaveData();
            EngineHost.RunFrames(90);

            Game.Start(data);
            EngineHost.LoadScene("SelectHero");
            EngineHost.RunFrames(40);
            Click(Camera + "DailySignView/Btn_ClosePanel");
            Assert.True(Click(Camera + "btnDailyTask"));
            // Each of the three windows (the daily-task panel, the achievement list and the
            // mission list) must show the stamp text as saved.
            Assert.Equal(stamp, Row(Camera + "DailyTaskPanel/DailyTaskUIGrid", "Context1", skills.Des).Find("DoneTime").GetComponent<UILabel>().text);
            Assert.True(Click(Camera + "DailyTaskPanel/Panel/btnClose"));
            Assert.True(Click(Camera + "btnAchievement"));
            Assert.Equal(stamp, Row(Camera + "AchievementView/UIGridAchieveItem", "Title", achievement.Name).Find("DoneTime").GetComponent<UILabel>().text);
            Assert.True(Click(Camera + "AchievementView/btnMission"));
            Assert.Equal(stamp, Row(Camera + "DailyTaskView/UIGridDailyMissionItem", "Context1", skills.Des).Find("DoneTime").GetComponent<UILabel>().text);
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }
}
