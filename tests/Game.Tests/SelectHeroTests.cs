/*
 * Plays the hero select scene: picking and unlocking a hero, paying in gold or diamonds or handing
 * off to billing, the scene's default hero, taking back the first battle's trial gun, turning the
 * hero stand by drag, the settings window and the nickname window. Most tests go through
 * OpenSelectHero, which starts a fresh game, loads SelectHero, waits 40 frames and closes the
 * sign-in window that opened. The tests then click paths under the UI camera and assert on
 * PlayerStoreData.Instance and on label texts.
 */
using UnityEngine;
using VelteLix;
using Xunit;

public class SelectHeroTests
{
    const string View = "UI Root/Camera/SelectHeroView/";

    /// <summary>The hero select as the player meets it, the sign-in window that opens first closed.</summary>
    static void OpenSelectHero()
    {
        Game.Start();
        EngineHost.LoadScene("SelectHero");
        EngineHost.RunFrames(40);
        Game.Click("UI Root/Camera/DailySignView/Btn_ClosePanel");
    }

    static Transform Stand
    {
        // The object a drag turns; its Y angle is compared before and after.
        get { return Game.Find(View + "RoleRotation").transform; }
    }

    /// <summary>A finger put down, moved sideways by dx and lifted, a frame each.</summary>
    static void Drag(float dx)
    {
        // Touches go in through the host's Input, with a frame after down, move and up, so each
        // step is seen in its own frame.
        int finger = Input.HostTouchDown(100, 200);
        EngineHost.RunFrames(1);
        Input.HostTouchMove(finger, 100 + dx, 200);
        EngineHost.RunFrames(1);
        Input.HostTouchUp(finger);
        EngineHost.RunFrames(1);
    }

    [Fact]
    public void PlayerPicksALockedHeroUnlocksItAndGoesToLevelSelect()
    {
        OpenSelectHero();
        PlayerStoreData player = PlayerStoreData.Instance;
        int gold = player.Gold;

        Game.Click(View + "Roy2");
        // Picking Roy2 selects hero 2, whose data the test reads at charData[1].
        Assert.Equal(2, player.selectedCharID);
        Assert.Contains("露丝", Game.Label(View + "HeroName"));
        Assert.True(Game.Find(View + "btnUnlock").activeSelf);

        // A locked hero's start button takes no clicks.
        Assert.False(UICamera.Click(Game.Find(View + "btnStart")));

        Game.Click(View + "btnUnlock");
        Assert.False(player.charData[1].isLocked);
        Assert.Equal(gold - player.charData[1].unlockMoney, player.Gold);
        Assert.False(Game.Find(View + "btnUnlock").activeSelf);
        // The gold label is expected to show the new balance after the unlock.
        Assert.Equal((gold - player.charData[1].unlockMoney).ToString(), Game.Label(View + "goldNum"));

        Game.Click(View + "btnStart");
        // Application.loadedLevelName shows the scene changed to SelectLevel with hero 2 still
        // selected.
        Assert.Equal("SelectLevel", Application.loadedLevelName);
        Assert.Equal(2, PlayerStoreData.Instance.selectedCharID);
    }

    [Fact]
    public void TheScenesDefaultHeroBecomesTheSelectedOne()
    {
        Game.Start();
        // Set after the start scene but before SelectHero loads, which reads it as it builds.
        GlobalPlayerInfo.instance.selectCharSceneInfo.defaultCharID = 2;
        EngineHost.LoadScene("SelectHero");
        EngineHost.RunFrames(40);

        Assert.Contains("露丝", Game.Label(View + "HeroName"));
        Assert.Equal(2, PlayerStoreData.Instance.selectedCharID);
    }

    [Fact]
    public void UnlockPricesBelowFiveThousandArePaidInDiamonds()
    {
        OpenSelectHero();
        PlayerStoreData player = PlayerStoreData.Instance;
        int gold = player.Gold;
        int diamonds = player.Diamond;

        Game.Click(View + "Bernard3");
        Game.Click(View + "btnUnlock");

        // Bernard3's price is asserted below 5000, the case where diamonds are charged and gold is
        // left alone.
        Assert.True(player.charData[2].unlockMoney < 5000);
        Assert.False(player.charData[2].isLocked);
        Assert.Equal(diamonds - player.charData[2].unlockMoney, player.Diamond);
        Assert.Equal(gold, player.Gold);
    }

    [Fact]
    public void TooLittleMoneyAsksTheBillingWhichAnswersUnpaidAndTheHeroStaysLocked()
    {
        OpenSelectHero();
        PlayerStoreData player = PlayerStoreData.Instance;
        // One gold short; the recorded Android calls are cleared so only this unlock's calls
        // count.
        player.Gold = player.charData[1].unlockMoney - 1;
        AndroidJavaObject.Calls.Clear();

        Game.Click(View + "Roy2");
        Game.Click(View + "btnUnlock");
        EngineHost.RunFrames(5);

        // A payment call is made, and billing answers unpaid, so the hero stays locked and no gold
        // is taken.
        Assert.Contains(AndroidJavaObject.Calls, call => call.Method == "payment");
        Assert.True(player.charData[1].isLocked);
        Assert.Equal(player.charData[1].unlockMoney - 1, player.Gold);
        Assert.True(Game.Find(View + "btnUnlock").activeSelf);
    }

    [Fact]
    public void BackFromTheFirstBattleTheTrialGunIsTakenBack()
    {
        Game.Start();
        // What the first battle leaves: the trial gun given and held, the bought gun remembered.
        PlayerStoreData player = PlayerStoreData.Instance;
        int bought = player.SelectedChar.outfit.currentGunID;
        int trial = player.SelectedChar.TryGunID;
        player.BuyGun(trial);
        player.FirstPlayBuyGunID = bought;
        player.FirstPlayTryGunID = trial;
        player.SelectedChar.outfit.currentGunID = trial;

        EngineHost.LoadScene("SelectHero");
        EngineHost.RunFrames(2);

        // Loading SelectHero is enough: within two frames the trial gun is removed, the bought gun
        // is held again, the trial marker is 0 and maxFinishedMapID is 101.
        Assert.False(player.HasGun(trial));
        Assert.Equal(bought, player.SelectedChar.outfit.currentGunID);
        Assert.Equal(0, player.FirstPlayTryGunID);
        Assert.Equal(101, player.maxFinishedMapID);
    }

    [Fact]
    public void DraggingTurnsTheStandUnlessAWindowIsOpen()
    {
        OpenSelectHero();
        float before = Stand.eulerAngles.y;

        Drag(100);
        float turned = Stand.eulerAngles.y;
        Assert.NotEqual(before, turned);

        // A window opened from the scene stops the stand.
        Game.Click("UI Root/Camera/GiftBack");
        Drag(200);
        // With the gift window open, a larger drag leaves the angle exactly as it was.
        Assert.Equal(turned, Stand.eulerAngles.y);
    }

    [Fact]
    public void SettingsButtonOpensTheSettingsWindowAndClosingItFreesTheStand()
    {
        OpenSelectHero();
        const string Setting = "UI Root/Camera/SettingMonoView/";
        Game.Click("UI Root/Camera/btnSetting");
        EngineHost.RunFrames(5);
        Assert.True(Game.Find("UI Root/Camera/SettingMonoView").activeInHierarchy);
        // The settings window disables RotateHero on the main camera; after closing and 30 frames
        // it is enabled again.
        Assert.False(Camera.main.GetComponent<RotateHero>().enabled);

        Game.Click(Setting + "btnMusic");
        // One click on the music button sets the music setting to 0.
        Assert.Equal(0f, PlayerStoreData.Instance.settings.music);
        Game.Click(Setting + "btnClose");
        EngineHost.RunFrames(30);
        Assert.False(Game.Find("UI Root/Camera/SettingMonoView").activeInHierarchy);
        Assert.True(Camera.main.GetComponent<RotateHero>().enabled);
    }

    [Fact]
    public void NicknameWindowTellsAnEmptyNameFromATooLongOne()
    {
        OpenSelectHero();
        const string Name = "UI Root/Camera/PlayerNameView/";
        GameData.eventHandleFunction.ShowPlayerName();
        EngineHost.RunFrames(2);
        UIInput input = Game.Find(Name + "InPlayerName").GetComponent<UIInput>();

        // An empty text and a twelve-letter name give different errors, and the nickname stays
        // empty after both.
        input.text = "";
        Game.Click(Name + "ImgSure");
        Assert.Equal("名字不能为空", Game.Label(Name + "LabError"));
        input.text = "ZOMBIEHUNTER";
        Game.Click(Name + "ImgSure");
        Assert.Equal("名字太长或含有非法字符", Game.Label(Name + "LabError"));
        Assert.Equal(string.Empty, PlayerStoreData.Instance.nickName);
    }

    [Fact]
    public void NicknameWindowTakesItsUntouchedPromptAsAnEmptyName()
    {
        OpenSelectHero();
        const string Name = "UI Root/Camera/PlayerNameView/";
        GameData.eventHandleFunction.ShowPlayerName();
        EngineHost.RunFrames(2);

        // The input's text is never set, so the prompt the window shows is what gets submitted,
        // and it must count as empty.
        Game.Click(Name + "ImgSure");
        Assert.Equal("名字不能为空", Game.Label(Name + "LabError"));
    }
}
