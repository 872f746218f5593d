/*
 * Checks the shared game framework on the start scene: the back-key confirm and its event
 * listener, module windows made on demand, object pool reuse and the top message's timed slide.
 */
using UnityEngine;
using VelteLix;
using Xunit;

public class FrameworkTests
{
    /// <summary>The back key asks through the alert window; its answer reaches GlobalPlayerInfo's listener.</summary>
    [Fact]
    public void BackKeyConfirmListensUntilDeclinedAndQuitsOnYes()
    {
        Game.Start();
        EngineHost.RunFrames(40);
        // Escape after 40 frames opens the confirm, whose listener stays registered while it asks.
        // No removes the listener without quitting; a second Escape answered Yes requests a quit.
        EngineHost.Key("Escape");
        EngineHost.RunFrames(3);
        Assert.True(AlertModule.instance.hasEventListener(Events.ALERT_EVENT));
        Game.Click("UI Root/Camera/AlertView/NoButton");
        Assert.False(AlertModule.instance.hasEventListener(Events.ALERT_EVENT));
        Assert.False(EngineHost.QuitRequested);

        EngineHost.RunFrames(40);
        EngineHost.Key("Escape");
        EngineHost.RunFrames(3);
        Game.Click("UI Root/Camera/AlertView/YesButton");
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void ModuleWindowIsMadeFromItsPrefabOnceThenFound()
    {
        Game.Start();
        // Without the create flag nothing is found; with it the module is made once and later
        // found. An unknown name gives null even with the flag.
        Assert.Null(ModuleManager.getModule("AlertView"));
        MonoModuleInterface made = ModuleManager.getModule("AlertView", true);
        Assert.IsType<AlertModule>(made);
        Assert.Same(made, ModuleManager.getModule("AlertView"));
        Assert.Null(ModuleManager.getModule("NoSuchView", true));
    }

    [Fact]
    public void DespawnedObjectIsReusedBySpawn()
    {
        Game.Start();
        GameObject first = GamePool.spawn("UI/UITextEffect");
        GamePool.despawn(first);
        Assert.False(first.activeSelf);
        // The despawned object comes back; the next spawn makes a new one because the pool is
        // empty again.
        Assert.Same(first, GamePool.spawn("UI/UITextEffect"));
        Assert.NotSame(first, GamePool.spawn("UI/UITextEffect"));
    }

    /// <summary>A top message slides in by tween, stays three seconds by coroutine, then slides out and hides.</summary>
    [Fact]
    public void TopMessageSlidesInWaitsAndHides()
    {
        Game.Start();
        CommonFunction.pushMessage("hello", true, false, true);
        EngineHost.RunFrames(15);
        GameObject top = Game.Find("UI Root/Camera/PushMessageView/TopContainer");
        Assert.True(top.activeInHierarchy);
        Assert.Equal("hello", Game.Label("UI Root/Camera/PushMessageView/MessageLabel"));
        // The container must sit at half the screen height, to 3 decimal places.
        Assert.Equal(CommonFunction.ScreenH / 2, top.transform.localPosition.y, 3);
        // After 105 frames the message is still shown; 20 frames later it is hidden.
        EngineHost.RunFrames(90);
        Assert.True(top.activeSelf);
        EngineHost.RunFrames(20);
        Assert.False(top.activeSelf);
    }
}
