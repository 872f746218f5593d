/*
 * Checks the start screen's settings view and its challenge hints through clicks. Switching music
 * off changes the saved setting, the GlobalData SoundFXController's volume and the button sprite,
 * and it survives a restart from the same data. The about button toggles between the version label
 * and the switches. The challenge buttons fill one shared hint panel, which its close button
 * hides.
 */
using UnityEngine;
using VelteLix;
using Xunit;

public class MenuTests
{
    const string Setting = "UI Root/Camera/SettingMonoView/";

    static void OpenSettings()
    {
        Game.Click("UI Root/Camera/StartSence/btnSetting");
        // Five frames let the settings view open.
        EngineHost.RunFrames(5);
    }

    [Fact]
    public void SettingsMusicSwitchIsSavedForTheNextStart()
    {
        // Start returns the data folder used again for the restart below.
        string data = Game.Start();
        OpenSettings();
        Assert.True(Game.Find("UI Root/Camera/SettingMonoView").activeInHierarchy);
        Assert.Equal(StaticGameScripts.GetSceneScript("Setting").GetScript("Music"),
            Game.Label(Setting + "Label_mousic"));
        Assert.Equal("ON", Game.Find(Setting + "btnMusic").GetComponent<UIButton>().normalSprite);

        Game.Click(Setting + "btnMusic");
        // Turning music off stores 0 in the settings and drops the sound controller's volume to 0.
        // The button's sprite changes from ON to OFF.
        Assert.Equal(0f, PlayerStoreData.Instance.settings.music);
        Assert.Equal(0f, Game.Find("GlobalData").GetComponent<SoundFXController>().Volume);
        Assert.Equal("OFF", Game.Find(Setting + "btnMusic").GetComponent<UIButton>().normalSprite);
        Game.Click(Setting + "btnClose");
        // The 90 frames let the view close and the setting be saved.
        EngineHost.RunFrames(90);
        Assert.False(Game.Find("UI Root/Camera/SettingMonoView").activeInHierarchy);

        Game.Start(data);
        // Right after the restart, before the view is opened, the volume is already 0, so the
        // saved setting is applied at start.
        Assert.Equal(0f, Game.Find("GlobalData").GetComponent<SoundFXController>().Volume);
        OpenSettings();
        Assert.Equal("OFF", Game.Find(Setting + "btnMusic").GetComponent<UIButton>().normalSprite);
        // The sound switch was never touched, so it still reads ON.
        Assert.Equal("ON", Game.Find(Setting + "btnSound").GetComponent<UIButton>().normalSprite);
    }

    [Fact]
    public void SettingsAboutPageShowsTheVersionAndTurnsBack()
    {
        Game.Start();
        OpenSettings();
        Game.Click(Setting + "btnAbout");
        Assert.Equal("V" + GameData.Version, Game.Label(Setting + "VersionLabel"));
        Assert.True(Game.Find(Setting + "VersionLabel").activeInHierarchy);
        // The about page replaces the switches: the version label shows and btnMusic is hidden.
        Assert.False(Game.Find(Setting + "btnMusic").activeInHierarchy);
        // A second press turns the view back to the switches.
        Game.Click(Setting + "btnAbout");
        Assert.False(Game.Find(Setting + "VersionLabel").activeInHierarchy);
        Assert.True(Game.Find(Setting + "btnMusic").activeInHierarchy);
    }

    [Fact]
    public void ChallengeHintsShowTheirTextAndClose()
    {
        Game.Start();
        GameObject hint = Game.Find("UI Root/Camera/StartSence/ChellgeMode");
        // The hint starts with its UIPanel disabled.
        Assert.False(hint.GetComponent<UIPanel>().enabled);

        Game.Click("UI Root/Camera/StartSence/btnMutiGame");
        Assert.True(hint.GetComponent<UIPanel>().enabled);
        Assert.Equal(StaticGameScripts.GetSceneScript("Global").GetScript("NotOpenPro"),
            Game.Label("UI Root/Camera/StartSence/ChellgeMode/Tishi"));

        // The endless button reuses the same hint panel and only replaces its text.
        Game.Click("UI Root/Camera/StartSence/btnEndless");
        Assert.Equal(StaticGameScripts.GetSceneScript("MainMenu").GetScript("UnlockEndlessModeCondition"),
            Game.Label("UI Root/Camera/StartSence/ChellgeMode/Tishi"));

        Game.Click("UI Root/Camera/StartSence/ChellgeMode/Close");
        Assert.False(hint.GetComponent<UIPanel>().enabled);
        Assert.False(hint.GetComponent<BoxCollider>().enabled);
        // Closing turns off both the panel and its collider and leaves the hint at local y 300.
        Assert.Equal(300f, hint.transform.localPosition.y);
    }
}
