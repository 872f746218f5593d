using System.Collections.Generic;
using UnityEngine;
using VelteLix;
using Xunit;

public class LuckyWheelTests
{
    const string Wheel = "UI Root/Camera/LuckWheel/";
    const string Slot = "UI Root/Camera/SlotMachineMonoView/";

    static string OpenWheel(string data = null)
    {
        data = Game.Start(data);
        EngineHost.LoadScene("LuckyWheel");
        EngineHost.RunFrames(2);
        return data;
    }

    /// <summary>Saves a wheel list of eight cells holding the TurnTable prize id, and enters the scene again.</summary>
    static TempItem FillWheel(int level, int id)
    {
        ProductionBoutiques production = Game.Find(Wheel).GetComponent<ProductionBoutiques>();
        TempItem prize = production.GetAssignLevelTempItem(level.ToString()).Find(item => item.Id == id);
        List<TempItem> cells = new List<TempItem>();
        for (int i = 0; i < 8; i++)
            cells.Add(new TempItem { Id = prize.Id, Level = prize.Level, MainType = prize.MainType, Type = prize.Type, Odds = prize.Odds, ValueNumber = prize.ValueNumber, Image = prize.Image, PositionNumber = i });
        production.SaveTempItemToXml(cells);
        EngineHost.LoadScene("LuckyWheel");
        EngineHost.RunFrames(2);
        return prize;
    }

    static void Spin()
    {
        Game.Click(Wheel + "btnPlay");
        EngineHost.RunFrames(120);
    }

    static string Label(string path)
    {
        return Game.Find(path).GetComponent<UILabel>().text;
    }

    [Fact]
    public void PlayerSpinsTheWheelGetsItsPrizeAndTheSaveKeepsIt()
    {
        string data = OpenWheel();
        TempItem gold = FillWheel(1, 101);
        PlayerStoreData player = PlayerStoreData.Instance;
        int startGold = player.Gold;
        int diamonds = player.Diamond;

        // The first draw of the day is free, the next costs 5 diamonds.
        Spin();
        Assert.Equal(startGold + gold.ValueNumber, player.Gold);
        Assert.Equal(diamonds, player.Diamond);
        Assert.Equal("X" + gold.ValueNumber, Label(Wheel + "GetItem/NumLabel"));
        Spin();
        Assert.Equal(startGold + 2 * gold.ValueNumber, player.Gold);
        Assert.Equal(diamonds - 5, player.Diamond);
        Assert.Equal((diamonds - 5).ToString(), Label("UI Root/Camera/HeadInfoPanel/DFINuMStr"));

        EngineHost.RunFrames(90);
        OpenWheel(data);
        Assert.Equal(startGold + 2 * gold.ValueNumber, PlayerStoreData.Instance.Gold);
        Assert.Equal(diamonds - 5, PlayerStoreData.Instance.Diamond);
        Assert.Equal(2, PlayerStoreData.Instance.LastDayLuckyWheelCount);
        Assert.Equal("X" + gold.ValueNumber, Label(Wheel + "Wheel/Cell1/Label"));
    }

    [Fact]
    public void AWonWeaponIsGivenOnceThenPaidBackAtHalfItsPrice()
    {
        OpenWheel();
        TempItem gun = FillWheel(4, 401);
        PlayerStoreData player = PlayerStoreData.Instance;
        int gold = player.Gold;
        Spin();
        Assert.True(player.HasGun(gun.Type));
        Assert.Equal(gold, player.Gold);
        Spin();
        int refund = StaticGameData.GetWeaponData(gun.Type).Price / 2;
        Assert.Equal(gold + refund, player.Gold);
        Assert.Equal("X" + refund, Label(Wheel + "GetItem/NumLabel"));
    }

    [Fact]
    public void TheDailyCapStopsTheFourthDrawUntilANewDay()
    {
        OpenWheel();
        PlayerStoreData player = PlayerStoreData.Instance;
        player.LastDayLuckyWheelCount = GameConstants.DailyLuckyWheelMaxCount;
        int gold = player.Gold;
        Spin();
        Assert.Equal(gold, player.Gold);
        Assert.Equal(1, Game.Find(Wheel).GetComponent<BoutiqueSettlement>().settlement.FreeLotteryNumber);
        Assert.Contains(StaticGameScripts.GetSceneScript("LuckWheel").GetScript("MaxCount").Replace("#", "" + GameConstants.DailyLuckyWheelMaxCount), Game.Texts());

        player.LastLuckyWheelDay = "2000-01-01";
        EngineHost.LoadScene("LuckyWheel");
        EngineHost.RunFrames(2);
        Spin();
        Assert.Equal(1, player.LastDayLuckyWheelCount);
    }

    [Fact]
    public void APaidDrawShortOfDiamondsOpensTheBillingWhichAnswersUnpaid()
    {
        OpenWheel();
        FillWheel(1, 101);
        Spin();
        PlayerStoreData player = PlayerStoreData.Instance;
        player.Diamond = 4;
        int gold = player.Gold;
        AndroidJavaObject.Calls.Clear();
        Spin();
        Assert.Equal(gold, player.Gold);
        Assert.Equal(4, player.Diamond);
        Assert.Equal(1, player.LastDayLuckyWheelCount);
        Assert.Contains(AndroidJavaObject.Calls, call => call.Method == "payment");
    }

    [Fact]
    public void TheLuckBoostShieldsTheLevelOnePrizesAndCostsFiveMore()
    {
        OpenWheel();
        Spin();
        PlayerStoreData player = PlayerStoreData.Instance;
        int diamonds = player.Diamond;
        Game.Click(Wheel + "btnImproveLuck");
        LuckyWheelController wheel = Game.Find(Wheel + "Wheel").GetComponent<LuckyWheelController>();
        for (int i = 0; i < wheel.cellLevels.Length; i++)
            Assert.Equal(wheel.cellLevels[i] == 1, wheel.cellShields[i].activeSelf);
        Spin();
        Assert.Equal(diamonds - 10, player.Diamond);
        int cell = Mathf.RoundToInt(Game.Find(Wheel + "Wheel").transform.localEulerAngles.z / (360f / wheel.cellLevels.Length));
        Assert.NotEqual(1, wheel.cellLevels[cell]);
    }

    [Fact]
    public void TheSlotMachinesFirstPullIsFreeAndTheNextCostFiveForTheirPrizes()
    {
        OpenWheel();
        PlayerStoreData player = PlayerStoreData.Instance;
        SlotMachineDataManager manager = Game.Find(Slot).GetComponent<SlotMachineDataManager>();
        // One row of each table wins for sure: gold on the free pull, diamonds on the paid one.
        SlotMachineItem gold = manager.isFreeData.Find(row => row.Type == 1);
        SlotMachineItem diamonds = manager.chargeData.Find(row => row.Type == 4);
        gold.Odds = 1;
        diamonds.Odds = 1;
        manager.isFreeData = new List<SlotMachineItem> { gold };
        manager.chargeData = new List<SlotMachineItem> { diamonds };
        int startGold = player.Gold;
        int startDiamonds = player.Diamond;

        Game.Click(Slot + "MachinePanel/PullRod");
        EngineHost.RunFrames(150);
        Assert.Equal(startGold + gold.ValueNumber, player.Gold);
        Assert.Equal(startDiamonds, player.Diamond);

        Game.Click(Slot + "MachinePanel/PullRod");
        EngineHost.RunFrames(150);
        Assert.Equal(startDiamonds - 5 + diamonds.ValueNumber, player.Diamond);
        Assert.Equal(diamonds.ValueNumber + "钻石", Label(Slot + "GetRewardPanel/RewardDes"));
    }
}
