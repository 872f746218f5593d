/*
 * Follows the opening story and the first battle's talk by running frames and reading labels. The
 * story fades its lines in over time, then loads MainMenu and removes the view, and its close
 * button goes to the menu at once. The first battle shows the map's talk lines one after another,
 * closes the talk and then brings up the battle guide.
 */
using UnityEngine;
using VelteLix;
using Xunit;

public class StoryTests
{
    [Fact]
    public void OpeningStoryFadesInItsLinesThenTheMenuComesAndCloseSkipsIt()
    {
        Game.Start();
        string story = "UI Root/Camera/StoryView/StoryContainer/";
        Assert.Equal(StaticGameScripts.GetSceneScript("Story").GetScript("Begin11"), Game.Label(story + "Line1"));
        EngineHost.RunFrames(90);
        // After 90 frames the first line is fully shown while the third is still hidden.
        Assert.True(Game.Find(story + "Line1").GetComponent<UILabel>().alpha > 0.99f);
        Assert.True(Game.Find(story + "Line3").GetComponent<UILabel>().alpha < 0.01f);
        EngineHost.RunFrames(360);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Null(Game.Find("UI Root/Camera/StoryView"));

        Game.Start();
        Game.Click("UI Root/Camera/StoryView/CloseButton");
        EngineHost.RunFrames(5);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void FirstBattleOpensWithTheMapsTalkLineByLineAndThenTheFightStarts()
    {
        Game.Start();
        Game.Click("UI Root/Camera/MainMenuView/ButtonGo");
        UILabel line = null;
        // Checks every 5 frames, up to 60 times, until the talk label exists and is active.
        for (int i = 0; i < 60 && (line == null || !line.gameObject.activeInHierarchy); i++)
        {
            EngineHost.RunFrames(5);
            GameObject found = Game.Find("UI Root/Camera/Anchor/TalkPanel/LeftLabel");
            line = found != null ? found.GetComponent<UILabel>() : null;
        }
        Assert.True(SceneTalkManager.instance.isTalking);
        Assert.Equal("这里到处都是僵尸，得小心点。", line.text);

        // 75 frames move the talk to its next line.
        EngineHost.RunFrames(75);
        Assert.Equal("先清理掉眼前这些家伙！", line.text);

        // The last step closes the talk; the battle goes on to its start.
        EngineHost.RunFrames(120);
        Assert.False(SceneTalkManager.instance.isTalking);
        Assert.False(Game.Find("UI Root/Camera/Anchor/TalkPanel").activeSelf);
        EngineHost.RunFrames(200);
        Assert.NotNull(GuideManager.Instance.GetGuide(GuideIdentifier.BattlePlayOperation));
    }
}
