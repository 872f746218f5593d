/*
 * Checks the first screen of a new start and the start button for a returning player. A new
 * profile has its first hero unlocked and the second locked. Once firstPlayGame is false, ButtonGo
 * keeps the game in BeginScene and shows a text containing GameEndDate.
 */
using UnityEngine;
using VelteLix;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartSceneShowsItsTextsAndMakesANewProfile()
    {
        Game.Start();
        Assert.Equal("BeginScene", Application.loadedLevelName);
        Assert.Equal(StaticGameScripts.GetSceneScript("SelectCharacter").GetScript("Yes"),
            Game.Label("UI Root/Camera/StartSence/Btn_SureM/Label"));
        Assert.True(Game.Find("UI Root/Camera/MainMenuView/ButtonGo").activeInHierarchy);
        Assert.False(PlayerStoreData.Instance.charData[0].isLocked);
        Assert.True(PlayerStoreData.Instance.charData[1].isLocked);
    }

    [Fact]
    public void StartButtonAfterTheFirstBattleMeetsTheExpiryCheck()
    {
        Game.Start();
        PlayerStoreData.Instance.firstPlayGame = false;
        Game.Click("UI Root/Camera/MainMenuView/ButtonGo");
        EngineHost.RunFrames(30);
        Assert.Equal("BeginScene", Application.loadedLevelName);
        Assert.Contains(GameConstants.GameEndDate, Game.Texts());
    }
}
