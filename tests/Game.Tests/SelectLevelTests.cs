/*
 * Drives the map selection screen by clicking objects found by their hierarchy paths. An open map
 * shows its three tasks and starts the battle. A locked map costs diamonds, or opens the purchase
 * when the player has too few. A map reached after a battle offers a gun. Each test opens the
 * SelectLevel scene, clicks and then checks PlayerStoreData, GlobalPlayerInfo, labels and the
 * loaded scene. The three path constants are the map list, the task window and the unlock window.
 */
using UnityEngine;
using VelteLix;
using Xunit;

public class SelectLevelTests
{
    const string Maps = "UI Root/Camera/LevelScroll/";
    const string Start = "UI Root/Camera/LevelTaskStartView/";
    const string Unlock = "UI Root/Camera/UnLockMapView/";

    [Fact]
    public void AnOpenMapShowsItsTasksAndStartAsksForTheBattle()
    {
        Game.Open("SelectLevel");

        // Map_1 of Scene_1 is map 101, which is open on a new profile.
        Game.Click(Maps + "Scene_1/Box/Map_1");
        Assert.True(Game.Find(Start).activeInHierarchy);
        MapTaskData tasks = StaticGameData.GetMapTask(101);
        Assert.Equal(tasks.MissionTitle, Game.Label(Start + "LevelTaskTitle"));
        // Each of the three rows shows the mission text and its progress as 0/ObjValue2, since a
        // new profile has done none of it.
        for (int i = 0; i < 3; i++)
        {
            MissionData mission = StaticGameData.GetMission(tasks.m_MissionList[i]);
            Assert.Equal(mission.Des, Game.Label(Start + "TaskContent" + (i + 1) + "/MissionStr"));
            Assert.Equal("0/" + mission.ObjValue2, Game.Label(Start + "TaskContent" + (i + 1) + "/TaskNumber"));
        }

        bool autoFire = PlayerStoreData.Instance.AutoFire;
        // btnAutoFire flips the stored AutoFire value.
        Game.Click(Start + "btnAutoFire");
        Assert.Equal(!autoFire, PlayerStoreData.Instance.AutoFire);

        Game.Click(Start + "BtnStart");
        // Ten frames let the scene change go through; the selection records map 101 and its scene
        // name.
        EngineHost.RunFrames(10);
        Assert.Equal(101, GlobalPlayerInfo.instance.currentMapID);
        Assert.Equal("scene_1", GlobalPlayerInfo.instance.nextLevelName);
        Assert.NotEqual("SelectLevel", Application.loadedLevelName);
    }

    [Fact]
    public void ALockedMapIsUnlockedForDiamondsAndThenOpens()
    {
        Game.Open("SelectLevel");
        PlayerStoreData player = PlayerStoreData.Instance;
        int diamonds = player.Diamond;
        // Map 201, the first map of the second scene, is locked on a new profile.
        Assert.False(player.IsMapAccessable(201));

        Game.Click(Maps + "Scene_2/Box/Map_1");
        int price = CommonFunction.GetUnlockMapDiamond(0, 2);
        // The unlock window must show the same price that GetUnlockMapDiamond gives for these
        // arguments.
        Assert.Equal(price.ToString(), Game.Label(Unlock + "DiamondCountLabel"));
        Game.Click(Unlock + "YesButton");
        EngineHost.RunFrames(5);

        Assert.Equal(diamonds - price, player.Diamond);
        Assert.Contains(201, player.UnLockMapIDs);
        // The top bar redraws the count with N0, so thousands are grouped, e.g. 1234 shows as
        // 1,234 in an English culture.
        Assert.Equal((diamonds - price).ToString("N0"), Game.Label("UI Root/Camera/LevelTop/diamondNum"));
        // After the unlock the task window opens for map 201.
        Assert.Equal(StaticGameData.GetMapTask(201).MissionTitle, Game.Label(Start + "LevelTaskTitle"));
    }

    [Fact]
    public void TooFewDiamondsUnlockNothingAndOpenThePurchase()
    {
        Game.Open("SelectLevel");
        PlayerStoreData player = PlayerStoreData.Instance;
        // One diamond short of the price.
        player.Diamond = CommonFunction.GetUnlockMapDiamond(0, 2) - 1;
        // Cleared so only Java calls made by this unlock are seen.
        AndroidJavaObject.Calls.Clear();

        Game.Click(Maps + "Scene_2/Box/Map_1");
        Game.Click(Unlock + "YesButton");
        EngineHost.RunFrames(5);

        Assert.Equal(CommonFunction.GetUnlockMapDiamond(0, 2) - 1, player.Diamond);
        Assert.DoesNotContain(201, player.UnLockMapIDs);
        // The shortage opens the purchase through a payment call on the Java side, and the task
        // window is never created.
        Assert.Contains(AndroidJavaObject.Calls, call => call.Method == "payment");
        Assert.Null(Game.Find(Start));
    }

    [Fact]
    public void AfterABattleTheSecondMapOffersAGunWhoseBuyOpensTheMap()
    {
        Game.Open("SelectLevel");
        PlayerStoreData player = PlayerStoreData.Instance;
        // What winning map 101 leaves: map 102 open and the battle's flag for a gun offer.
        player.UnlockMap(102);
        GameData.enterGuanQia = true;
        int gold = player.Gold;
        int diamonds = player.Diamond;

        Game.Click(Maps + "Scene_1/Box/Map_2");
        // The recommended gun is read only after the click that opens the offer.
        int gun = GameData.tuijianGunId;
        Assert.True(Game.Find("UI Root/Camera/LevelTaskMission1View").activeInHierarchy);
        Assert.Equal(StaticGameData.GetWeaponData(gun).WeaponName, Game.Label("UI Root/Camera/LevelTaskMission1View/ItemDseName"));
        // The offer window takes the place of the task window, which is not created.
        Assert.Null(Game.Find(Start));

        Game.Click("UI Root/Camera/LevelTaskMission1View/btnBuyItem");
        // Buying equips the gun on the selected hero, spends gold or diamonds, clears enterGuanQia
        // and then opens the task window of map 102.
        Assert.True(player.HasGun(gun));
        Assert.Equal(gun, player.SelectedChar.outfit.currentGunID);
        Assert.True(player.Gold < gold || player.Diamond < diamonds);
        Assert.False(GameData.enterGuanQia);
        Assert.False(Game.Find("UI Root/Camera/LevelTaskMission1View").activeInHierarchy);
        Assert.Equal(StaticGameData.GetMapTask(102).MissionTitle, Game.Label(Start + "LevelTaskTitle"));
    }

    [Fact]
    public void ChangingToTheRecommendedGunBuysItOnceAndStarts()
    {
        Game.Open("SelectLevel");
        PlayerStoreData player = PlayerStoreData.Instance;
        Game.Click(Maps + "Scene_1/Box/Map_1");
        int gold = player.Gold;
        int diamonds = player.Diamond;

        // Btn_Change buys one of map 101's recommended guns, equips it and starts the battle.
        Game.Click(Start + "Btn_Change");
        EngineHost.RunFrames(2);

        int gun = player.SelectedChar.outfit.currentGunID;
        Assert.Contains(gun, StaticGameData.GetMapData(101).Recommend);
        Assert.True(player.HasGun(gun));
        // Either currency may pay, so a drop in either passes.
        Assert.True(player.Gold < gold || player.Diamond < diamonds);
        Assert.NotEqual("SelectLevel", Application.loadedLevelName);
    }
}
