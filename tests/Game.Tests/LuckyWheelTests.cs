/*
 * Drives the lucky wheel scene and its slot machine through clicks and frames, checking what each
 * draw grants, charges and saves. FillWheel writes a chosen prize list through ProductionBoutiques
 * and reloads the scene so the wheel reads it. Spin presses btnPlay and runs enough frames for a
 * draw to settle. Prizes are looked up by id, and the hundreds digit of the id picks the level
 * list that holds them. Expected gold, diamonds, unlocks and skill levels are taken from the prize
 * or from static data, not written in.
 */
using System.Collections.Generic;
using UnityEngine;
using VelteLix;
using Xunit;

public class LuckyWheelTests
{
    const string Wheel = "UI Root/Camera/LuckWheel/";
    const string Slot = "UI Root/Camera/SlotMachineMonoView/";

    /// <summary>
    /// Saves a wheel list holding the TurnTable prize ids cell by cell (one id: in every cell), and
    /// enters the scene again.
    /// </summary>
    static TempItem FillWheel(params int[] ids)
    {
        // The wheel's root node carries ProductionBoutiques as well as the settlement and store
        // components used by the tests.
        ProductionBoutiques production = Game.Find(Wheel).GetComponent<ProductionBoutiques>();
        List<TempItem> cells = new List<TempItem>();
        // There are eight cells. A single id is repeated into every cell; otherwise ids needs at
        // least eight entries, one per cell.
        for (int i = 0; i < 8; i++)
        {
            int id = ids[ids.Length == 1 ? 0 : i];
            // Example: id 401 is searched for in level list "4" (401 / 100 = 4). The id must exist
            // in that list, because its prize is used on the next line.
            TempItem prize = production.GetAssignLevelTempItem((id / 100).ToString()).Find(item => item.Id == id);
            // PositionNumber records the index of the cell the prize is saved in.
            prize.PositionNumber = i;
            cells.Add(prize);
        }
        production.SaveTempItemToXml(cells);
        // Reloading the scene makes the wheel build itself from the list just saved, and two
        // frames let it do so.
        EngineHost.LoadScene("LuckyWheel");
        EngineHost.RunFrames(2);
        // Returns cell 0's prize, which is the prize of every cell when a single id was given.
        return cells[0];
    }

    static void Spin()
    {
        Game.Click(Wheel + "btnPlay");
        // The 120 frames cover the spin and the settlement that follows it.
        EngineHost.RunFrames(120);
    }

    [Fact]
    public void PlayerSpinsTheWheelGetsItsPrizeAndTheSaveKeepsIt()
    {
        // Open returns the data folder, so the game can restart from this save at the end of the
        // test.
        string data = Game.Open("LuckyWheel");
        TempItem gold = FillWheel(101);
        PlayerStoreData player = PlayerStoreData.Instance;
        int startGold = player.Gold;
        int diamonds = player.Diamond;

        // The first draw of the day is free, the next costs 5 diamonds.
        Spin();
        Assert.Equal(startGold + gold.ValueNumber, player.Gold);
        Assert.Equal(diamonds, player.Diamond);
        // NumLabel shows the amount won as "X" followed by the number.
        Assert.Equal("X" + gold.ValueNumber, Game.Label(Wheel + "GetItem/NumLabel"));
        Spin();
        Assert.Equal(startGold + 2 * gold.ValueNumber, player.Gold);
        Assert.Equal(diamonds - 5, player.Diamond);
        // The diamond count in the head info panel is updated too.
        Assert.Equal((diamonds - 5).ToString(), Game.Label("UI Root/Camera/HeadInfoPanel/DFINuMStr"));

        // The 90 frames give the save time to be written before the restart.
        EngineHost.RunFrames(90);
        Game.Open("LuckyWheel", data);
        Assert.Equal(startGold + 2 * gold.ValueNumber, PlayerStoreData.Instance.Gold);
        Assert.Equal(diamonds - 5, PlayerStoreData.Instance.Diamond);
        // Both draws of the day were saved, and the wheel list saved by FillWheel comes back with
        // its gold amounts on the cells.
        Assert.Equal(2, PlayerStoreData.Instance.LastDayLuckyWheelCount);
        Assert.Equal("X" + gold.ValueNumber, Game.Label(Wheel + "Wheel/Cell1/Label"));
    }

    [Fact]
    public void AWonWeaponIsGivenOnceThenPaidBackAtHalfItsPrice()
    {
        Game.Open("LuckyWheel");
        TempItem gun = FillWheel(401);
        PlayerStoreData player = PlayerStoreData.Instance;
        int gold = player.Gold;
        Spin();
        Assert.True(player.HasGun(gun.Type));
        // The first win of a gun gives the gun and no gold.
        Assert.Equal(gold, player.Gold);
        Spin();
        // A gun already owned pays back half its Price in gold; for example, a Price of 1000 pays
        // 500, and integer division drops any odd unit.
        int refund = StaticGameData.GetWeaponData(gun.Type).Price / 2;
        Assert.Equal(gold + refund, player.Gold);
        Assert.Equal("X" + refund, Game.Label(Wheel + "GetItem/NumLabel"));
    }

    [Fact]
    public void ASkillIsOnTheWheelOnlyOnceAHeroHasLearnedItAndItsDrawRaisesIt()
    {
        Game.Open("LuckyWheel");
        BoutiqueStoreHouseManager house = Game.Find(Wheel).GetComponent<BoutiqueStoreHouseManager>();
        // Takes the first skill prize found in level list "4".
        TempItem skill = Game.Find(Wheel).GetComponent<ProductionBoutiques>().GetAssignLevelTempItem("4").Find(item => item.MainType == (int)BuyMainType.Skill);
        // A new player's heroes have learned no skill: no new list puts one on.
        Spin();
        // btnUpdate draws a new wheel list. Fifteen redraws made while no hero has learned the
        // skill never offer a skill prize.
        for (int i = 0; i < 15; i++)
        {
            Game.Click(Wheel + "btnUpdate");
            Assert.DoesNotContain(house.LoadSavedList(), item => item.MainType == skill.MainType);
        }

        // Once the first hero has learned it, new lists offer it and its draw raises it.
        CharacterStoreData hero = PlayerStoreData.Instance.charData[0];
        hero.UpgradeSkill(skill.Type, 1);
        // Redraws until the skill prize shows up, at most 15 times. The Contains below fails if it
        // never did.
        for (int i = 0; i < 15 && !house.LoadSavedList().Exists(item => item.Id == skill.Id); i++)
            Game.Click(Wheel + "btnUpdate");
        Assert.Contains(house.LoadSavedList(), item => item.Id == skill.Id);
        FillWheel(skill.Id);
        Spin();
        // Starting from level 1, the draw raises the skill by the prize's ValueNumber.
        Assert.Equal(1 + skill.ValueNumber, hero.GetSkill(skill.Type).skillLevel);
    }

    [Fact]
    public void ASkillWonAtItsTopLevelIsPaidBackAtHalfItsTopPrice()
    {
        Game.Open("LuckyWheel");
        TempItem skill = Game.Find(Wheel).GetComponent<ProductionBoutiques>().GetAssignLevelTempItem("4").Find(item => item.MainType == (int)BuyMainType.Skill);
        SkillData data = StaticGameData.GetSkillData(skill.Type);
        PlayerStoreData player = PlayerStoreData.Instance;
        // Taking the skill to MaxSkillLv leaves nothing for the draw to raise.
        player.charData[0].UpgradeSkill(skill.Type, data.MaxSkillLv);
        FillWheel(skill.Id);
        int gold = player.Gold;
        int diamonds = player.Diamond;
        Spin();
        int refund = data.GetUpgradePrice(data.MaxSkillLv) / 2;
        bool inGold = data.UseGold(data.MaxSkillLv);
        // The refund is half the top-level upgrade price. It is paid in gold when UseGold says
        // that level is paid in gold, otherwise in diamonds, and the other currency stays
        // unchanged.
        Assert.Equal(gold + (inGold ? refund : 0), player.Gold);
        Assert.Equal(diamonds + (inGold ? 0 : refund), player.Diamond);
        Assert.Equal("X" + refund, Game.Label(Wheel + "GetItem/NumLabel"));
    }

    [Fact]
    public void FiftyPointsWinThePointsPrizeAHeroToUnlock()
    {
        Game.Open("LuckyWheel");
        FillWheel(101);
        BoutiqueSettlement settlement = Game.Find(Wheel).GetComponent<BoutiqueSettlement>();
        // The points prize is set to the level-five hero prize 502.
        TempItem hero = Game.Find(Wheel).GetComponent<BoutiqueStoreHouseManager>().GetPrizeByfiveLevelId(502);
        settlement.settlement.TaskPrize = hero.Id;
        settlement.prizeByJiFen = hero;
        // Integral is set one below AddUpIntegral, so this single spin brings it to the total.
        settlement.settlement.Integral = settlement.AddUpIntegral - 1;
        // charData is indexed by the hero's Type minus one.
        Assert.True(PlayerStoreData.Instance.charData[hero.Type - 1].isLocked);
        Spin();
        // Reaching the total grants the prize and resets Integral to 0.
        Assert.Equal(0, settlement.settlement.Integral);
        Assert.False(PlayerStoreData.Instance.charData[hero.Type - 1].isLocked);

        // The notice of the points prize slides away when its button is pressed.
        GameObject tip = Game.Find("UI Root/Camera/FunctionPanelParent").transform.GetChild(0).gameObject;
        Assert.True(UICamera.Click(tip.transform.Find("bg_ReturnBack/btnSure").gameObject));
        // The 40 frames let the notice slide away before it is checked as inactive.
        EngineHost.RunFrames(40);
        Assert.False(tip.activeInHierarchy);
    }

    [Fact]
    public void TheDailyCapStopsTheFourthDrawUntilANewDay()
    {
        Game.Open("LuckyWheel");
        PlayerStoreData player = PlayerStoreData.Instance;
        // The player is already at the day's cap.
        player.LastDayLuckyWheelCount = GameConstants.DailyLuckyWheelMaxCount;
        int gold = player.Gold;
        Spin();
        Assert.Equal(gold, player.Gold);
        // The refused draw grants nothing and leaves FreeLotteryNumber at 1.
        Assert.Equal(1, Game.Find(Wheel).GetComponent<BoutiqueSettlement>().settlement.FreeLotteryNumber);
        // The cap message is the MaxCount script with "#" replaced by the cap.
        Assert.Contains(StaticGameScripts.GetSceneScript("LuckWheel").GetScript("MaxCount").Replace("#", "" + GameConstants.DailyLuckyWheelMaxCount), Game.Texts());

        // An old LastLuckyWheelDay makes the reload treat today as a new day, so the next draw
        // counts as the first.
        player.LastLuckyWheelDay = "2000-01-01";
        EngineHost.LoadScene("LuckyWheel");
        EngineHost.RunFrames(2);
        Spin();
        Assert.Equal(1, player.LastDayLuckyWheelCount);
    }

    [Fact]
    public void APaidDrawShortOfDiamondsOpensTheBillingWhichAnswersUnpaid()
    {
        Game.Open("LuckyWheel");
        FillWheel(101);
        // The free draw is used up first, so the next draw is a paid one.
        Spin();
        PlayerStoreData player = PlayerStoreData.Instance;
        // 4 diamonds is one short of the 5 a paid draw costs.
        player.Diamond = 4;
        int gold = player.Gold;
        // The recorded calls are cleared, so the check below sees only the calls from this draw.
        AndroidJavaObject.Calls.Clear();
        Spin();
        Assert.Equal(gold, player.Gold);
        Assert.Equal(4, player.Diamond);
        // The refused draw is not counted, so the count stays at the free draw's 1.
        Assert.Equal(1, player.LastDayLuckyWheelCount);
        Assert.Contains(AndroidJavaObject.Calls, call => call.Method == "payment");
    }

    [Fact]
    public void TheLuckBoostShieldsTheLevelOnePrizesAndCostsFiveMore()
    {
        Game.Open("LuckyWheel");
        // Seven cells hold level-one prize 101, and the last cell holds prize 201.
        FillWheel(101, 101, 101, 101, 101, 101, 101, 201);
        TempItem big = Game.Find(Wheel).GetComponent<ProductionBoutiques>().GetAssignLevelTempItem("2").Find(item => item.Id == 201);
        Spin();
        PlayerStoreData player = PlayerStoreData.Instance;
        int diamonds = player.Diamond;
        int gold = player.Gold;
        Game.Click(Wheel + "btnImproveLuck");
        LuckyWheelController wheel = Game.Find(Wheel + "Wheel").GetComponent<LuckyWheelController>();
        for (int i = 0; i < 8; i++)
            Assert.Equal(i < 7, wheel.cellShields[i].activeSelf);
        Spin();
        // The boosted draw costs 10 diamonds: 5 for the paid draw and 5 for the boost. It can only
        // land on the open cell, so it pays 201's gold.
        Assert.Equal(diamonds - 10, player.Diamond);
        Assert.Equal(gold + big.ValueNumber, player.Gold);
    }

    [Fact]
    public void TheSlotMachinesFirstPullIsFreeAndTheNextCostFiveForTheirPrizes()
    {
        Game.Open("LuckyWheel");
        PlayerStoreData player = PlayerStoreData.Instance;
        SlotMachineDataManager manager = Game.Find(Slot).GetComponent<SlotMachineDataManager>();
        // One row of each table wins for sure: gold on the free pull, diamonds on the paid one.
        SlotMachineItem gold = manager.isFreeData.Find(row => row.Type == 1);
        SlotMachineItem diamonds = manager.chargeData.Find(row => row.Type == 4);
        // An Odds of 1 on the only row of each table fixes the outcome of each pull.
        gold.Odds = 1;
        diamonds.Odds = 1;
        manager.isFreeData = new List<SlotMachineItem> { gold };
        manager.chargeData = new List<SlotMachineItem> { diamonds };
        int startGold = player.Gold;
        int startDiamonds = player.Diamond;

        Game.Click(Slot + "MachinePanel/PullRod");
        // The 150 frames let the reels stop and the reward be paid.
        EngineHost.RunFrames(150);
        Assert.Equal(startGold + gold.ValueNumber, player.Gold);
        Assert.Equal(startDiamonds, player.Diamond);

        Game.Click(Slot + "MachinePanel/PullRod");
        EngineHost.RunFrames(150);
        // The paid pull costs 5 diamonds and then adds the row's diamonds.
        Assert.Equal(startDiamonds - 5 + diamonds.ValueNumber, player.Diamond);
        // The reward text is the amount followed by a fixed suffix.
        Assert.Equal(diamonds.ValueNumber + "钻石", Game.Label(Slot + "GetRewardPanel/RewardDes"));
    }

    [Fact]
    public void TheSlotMachinesOddsReadAlikeOnAPhoneSetToGerman()
    {
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        // Under de-DE the decimal separator is a comma, so this checks that the odds text is still
        // read as 0.3.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            Game.Open("LuckyWheel");
            SlotMachineDataManager manager = Game.Find(Slot).GetComponent<SlotMachineDataManager>();
            Assert.Equal(0.3f, manager.isFreeData[0].Odds);
        }
        finally
        {
            // The culture is restored in finally, so later tests run under the original culture
            // even if the assertion fails.
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void APullWhileTheReelsTurnCostsNothing()
    {
        Game.Open("LuckyWheel");
        PlayerStoreData player = PlayerStoreData.Instance;
        Game.Click(Slot + "MachinePanel/PullRod");
        // The free pull is allowed to finish, so the next pull is a paid one.
        EngineHost.RunFrames(150);
        int diamonds = player.Diamond;

        Game.Click(Slot + "MachinePanel/PullRod");
        EngineHost.RunFrames(30);
        // This pull comes only 30 frames into the paid spin, while the reels still turn. It is
        // ignored, leaving the balance one charge of 5 lower.
        Game.Click(Slot + "MachinePanel/PullRod");
        Assert.Equal(diamonds - 5, player.Diamond);
    }
}
