/*
 * Drives the shop scene through its tab buttons and the buttons on the cards of its item grid. It
 * then checks gold, diamonds and the player's guns, skills, items and talents. ClickCard finds a
 * card by its place in the grid, clicks the named button and runs two frames so the card updates.
 * The first test keeps its own running gold total, subtracting each price taken from the static
 * data. It compares that total with the player and the money label, then waits for the save and
 * reopens the shop on the same data folder.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
    const string Shop = "UI Root/Camera/OutPanel/";

    /// <summary>Clicks a button of the index-th card of the list (from 0).</summary>
    static void ClickCard(int index, string button)
    {
        // Cards are taken in grid order, so the index depends on the tab shown.
        Transform card = Game.Find("UI Root/Camera/ScollViewShop/ShopUiGrid").transform.GetChild(index);
        // A false return from the click fails the test, with the card and button named in the
        // message.
        Assert.True(UICamera.Click(card.Find(button).gameObject), "click on card " + index + " " + button);
        EngineHost.RunFrames(2);
    }

    [Fact]
    public void PlayerBuysUpgradesAndLearnsAndTheSaveKeepsIt()
    {
        string data = Game.Open("ShopNew");
        PlayerStoreData player = PlayerStoreData.Instance;
        int gold = player.Gold;
        int diamonds = player.Diamond;

        // Level 2 for diamonds unlocks the MP5 (card 4), bought and upgraded for gold.
        Game.Click(Shop + "FastLevelUp");
        Assert.Equal(2, player.Level);
        Assert.Equal(diamonds - StaticGameData.GetLevelDiamond(1), player.Diamond);
        WeaponData mp5 = StaticGameData.GetWeaponData(81);
        ClickCard(4, "Buttonweapon1");
        ClickCard(4, "Buttonweapon5");
        // Buying and one upgrade from grade 0 cost the price plus GetUpgradeGold(0), which leaves
        // grade 1.
        gold -= mp5.Price + mp5.GetUpgradeGold(0);
        Assert.Equal(1, player.GetGun(81).grade);
        // The bought gun is also equipped on the selected hero.
        Assert.Equal(81, player.SelectedChar.outfit.currentGunID);

        Game.Click(Shop + "ButtonSkill");
        SkillData skill = StaticGameData.CharSkillData[1][0];
        ClickCard(0, "ButtonSkill1");
        // The first skill's first level costs GetUpgradePrice(1), and the learned skill is put
        // into the hero's current skills.
        gold -= skill.GetUpgradePrice(1);
        Assert.Equal(1, player.SelectedChar.GetSkill(skill.SkillID).skillLevel);
        Assert.Contains(skill.SkillID, player.SelectedChar.outfit.currentSkill);

        Game.Click(Shop + "ButtonPackage");
        ItemData item = StaticGameData.ItemList[0];
        ClickCard(0, "ButtonBag1");
        ClickCard(0, "ButtonBag2");
        // The two bag buttons together charge the item's price once and place it in slot 0 of
        // itemPackage.
        gold -= item.Price;
        Assert.Equal(item.ItemID, player.itemPackage[0]);

        Game.Click(Shop + "ButtonInnate");
        int innate = StaticGameData.InnateList[0];
        ClickCard(0, "ButtonInnate1");
        // Level 1 of the talent costs GetInnate(innate, 1).Gold and adds its AddNumber to the
        // attribute at index innate - INNATE_BASEID.
        gold -= StaticGameData.GetInnate(innate, 1).Gold;
        Assert.Equal(1, player.GetInnateLvl(innate));
        Assert.Equal(StaticGameData.GetInnate(innate, 1).AddNumber, player.GetAddAttr(innate - CsConst.INNATE_BASEID));

        Assert.Equal(gold, player.Gold);
        Assert.Equal(gold.ToString("N0"), Game.Label(Shop + "Money_NUM"));

        // Ninety frames let the save timer write before the shop reopens on the same folder.
        EngineHost.RunFrames(90);
        Game.Open("ShopNew", data);
        PlayerStoreData saved = PlayerStoreData.Instance;
        Assert.Equal(gold, saved.Gold);
        Assert.Equal(player.Diamond, saved.Diamond);
        Assert.Equal(1, saved.GetGun(81).grade);
        Assert.Equal(1, saved.GetItemNum(item.ItemID));
        Assert.Equal(1, saved.GetInnateLvl(innate));
    }

    [Fact]
    public void PricesFollowTheLevelBeingBought()
    {
        Game.Open("ShopNew");
        PlayerStoreData player = PlayerStoreData.Instance;
        WeaponData glock = StaticGameData.GetWeaponData(11);
        int gold = player.Gold;
        // Each upgrade costs the price of the grade it starts from.
        ClickCard(0, "Buttonweapon5");
        Assert.Equal(gold - glock.GetUpgradeGold(0), player.Gold);
        // After one upgrade the card shows the next price, GetUpgradeGold(1).
        Assert.Equal(glock.GetUpgradeGold(1).ToString(), Game.Label("UI Root/Camera/ScollViewShop/ShopUiGrid/ShopTaskItem(Clone)/LeftDown"));
        ClickCard(0, "Buttonweapon5");
        Assert.Equal(gold - glock.GetUpgradeGold(0) - glock.GetUpgradeGold(1), player.Gold);

        // A talent's next level above the hero's level is only sold for diamonds, at its skip price.
        Game.Click(Shop + "ButtonInnate");
        int innate = StaticGameData.InnateList[0];
        ClickCard(0, "ButtonInnate1");
        // After level 1 is bought, the gold button of the talent card is hidden.
        Assert.False(Game.Find("UI Root/Camera/ScollViewShop/ShopUiGrid/ShopTaskItem(Clone)/ButtonInnate1").activeSelf);
        int diamonds = player.Diamond;
        ClickCard(0, "ButtonInnate3");
        Assert.Equal(2, player.GetInnateLvl(innate));
        // ButtonInnate3 buys level 2 and costs that level's BuyIgnoreLv in diamonds.
        Assert.Equal(diamonds - StaticGameData.GetInnate(innate, 2).BuyIgnoreLv, player.Diamond);
    }

    [Fact]
    public void ASkillCardShowsThePriceAndMoneyOfItsNextLevel()
    {
        Game.Open("ShopNew");
        PlayerStoreData player = PlayerStoreData.Instance;
        SkillData skill = StaticGameData.CharSkillData[1][0];
        // With the skill at level 2 the card offers level 3, and UseGold(3) decides which currency
        // icon shows.
        player.SelectedChar.UpgradeSkill(skill.SkillID, 2);
        Game.Click(Shop + "ButtonSkill");
        const string Card = "UI Root/Camera/ScollViewShop/ShopUiGrid/ShopTaskItem(Clone)/";
        Assert.Equal(skill.GetUpgradePrice(3).ToString(), Game.Label(Card + "LeftDown"));
        Assert.Equal(skill.UseGold(3), Game.Find(Card + "LeftDownPic1").activeSelf);
        Assert.Equal(!skill.UseGold(3), Game.Find(Card + "LeftDownPic2").activeSelf);
    }

    [Fact]
    public void NotEnoughGoldUpgradesNothingAndTheBillingItOpensAnswersUnpaid()
    {
        Game.Open("ShopNew");
        PlayerStoreData player = PlayerStoreData.Instance;
        // One gold short of the first upgrade.
        player.Gold = StaticGameData.GetWeaponData(11).GetUpgradeGold(0) - 1;
        int diamonds = player.Diamond;
        AndroidJavaObject.Calls.Clear();

        ClickCard(0, "Buttonweapon5");
        EngineHost.RunFrames(5);

        // Nothing is spent, the grade stays 0, and the shortage makes a payment call.
        Assert.Equal(0, player.GetGun(11).grade);
        Assert.Equal(StaticGameData.GetWeaponData(11).GetUpgradeGold(0) - 1, player.Gold);
        Assert.Equal(diamonds, player.Diamond);
        Assert.Contains(AndroidJavaObject.Calls, call => call.Method == "payment");
    }

    [Fact]
    public void AtMaxLevelTheCardsOfferNoMoreUpgrades()
    {
        Game.Open("ShopNew");
        PlayerStoreData player = PlayerStoreData.Instance;
        WeaponData glock = StaticGameData.GetWeaponData(11);
        // power has one entry per grade, so the top grade is its length minus one; with 10 entries
        // that is grade 9.
        player.GetGun(11).grade = glock.power.Length - 1;
        Game.Click(Shop + "ButtonWeapon");
        Assert.Equal("已满级", Game.Label("UI Root/Camera/ScollViewShop/ShopUiGrid/ShopTaskItem(Clone)/Buttonweapon5/weapon_item_but_5_lab"));
        int gold = player.Gold;
        // The full button takes no click and no gold moves.
        Assert.False(UICamera.Click(Game.Find("UI Root/Camera/ScollViewShop/ShopUiGrid/ShopTaskItem(Clone)/Buttonweapon5")));
        Assert.Equal(gold, player.Gold);

        int innate = StaticGameData.InnateList[0];
        player.AddInnate(innate);
        // Upgrades until IsMaxLevel holds, however many levels the talent has.
        while (!player.GetInnate(innate).IsMaxLevel())
            player.UpgradeInnate(innate);
        Game.Click(Shop + "ButtonInnate");
        Assert.Equal("最大等级", Game.Label("UI Root/Camera/ScollViewShop/ShopUiGrid/ShopTaskItem(Clone)/ButtonInnate1/innate_item_but_1_lab"));
        Assert.False(UICamera.Click(Game.Find("UI Root/Camera/ScollViewShop/ShopUiGrid/ShopTaskItem(Clone)/ButtonInnate1")));
    }
}
