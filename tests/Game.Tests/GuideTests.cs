/*
 * Plays the first battle from the start button and follows the stick guides step by step. It then
 * restarts on the same data folder to check that finished guides are remembered. Each step is
 * checked by the guide label's text, taken from the Guide scene's script by key.
 */
using UnityEngine;
using VelteLix;
using Xunit;

public class GuideTests
{
    const string Guide = "UI Root/Camera/NewGuideView/";

    static string Tip(string key)
    {
        return StaticGameScripts.GetSceneScript("Guide").GetScript(key);
    }

    [Fact]
    public void FirstBattleTeachesTheSticksStepByStepAndOnlyOnce()
    {
        string data = Game.Start();
        Game.Click("UI Root/Camera/MainMenuView/ButtonGo");
        EngineHost.RunFrames(400);
        GuideManager guides = GuideManager.Instance;
        Assert.NotNull(guides.GetGuide(GuideIdentifier.BattlePlayOperation));
        Assert.True(Game.Find("UI Root/Camera/NewGuideView").activeSelf);
        Assert.Equal(Tip("GuideFingerTip0"), Game.Label(Guide + "descLabel"));

        // A finger on the left stick ends the move step; the fire step follows.
        EngineHost.Touch(200, 200);
        EngineHost.RunFrames(30);
        Assert.Null(guides.GetGuide(GuideIdentifier.BattlePlayOperation));
        Assert.NotNull(guides.GetGuide(GuideIdentifier.BattlePlayOperationFire));
        Assert.Equal(Tip("GuideFingerTip0-1"), Game.Label(Guide + "descLabel"));

        EngineHost.Touch(800, 200);
        EngineHost.RunFrames(60);
        Assert.False(guides.Activated);
        // Finishing removes the move step from the waiting guides and records the fire step as
        // done.
        Assert.False(PlayerStoreData.Instance.HasGuide((int)GuideIdentifier.BattlePlayOperation));
        Assert.Contains(GuideIdentifier.BattlePlayOperationFire, PlayerStoreData.Instance.guideIdentifierList);

        // The next start remembers the guides done: entering a battle starts none.
        EngineHost.RunFrames(90);
        // Restarting on the same data folder, rather than a new one, means what is checked next
        // comes from the saved data.
        Game.Start(data);
        Assert.False(PlayerStoreData.Instance.HasGuide((int)GuideIdentifier.BattlePlayOperation));
        GuideManager.Instance.OnEnterBattleScene();
        Assert.False(GuideManager.Instance.Activated);
    }
}
