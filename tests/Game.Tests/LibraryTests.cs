/*
 * Checks three pieces of the game's shared code on their own, each after Game.Start. The first
 * test builds the not-enough notice by hand with Scenes helpers and closes it from either button.
 * The second runs an iTween move that must end at its target and fire the callback registered
 * under an id. The third checks that GameUtil.clone gives a separate copy with equal values.
 */
using System.Collections.Generic;
using UnityEngine;
using VelteLix;
using Xunit;

public class LibraryTests
{
    /// <summary>The not-enough notice closes from its buttons' UIEventListener handlers.</summary>
    [Fact]
    public void ClickReachesTheListenerThatTheWarnSet()
    {
        Game.Start();
        // The notice's fields are filled before any frame runs, so the component's first-frame
        // setup finds its labels and buttons. The two buttons get a BoxCollider so that clicks can
        // reach them.
        GameObject panel = new GameObject("NotEnoughWarn");
        NotEnoughWarn warn = panel.AddComponent<NotEnoughWarn>();
        warn.WarnMode = Scenes.Label("WarnMode", panel.transform);
        warn.BuyMode = Scenes.Node("BuyMode", panel.transform);
        warn.btnSure = Scenes.Node("btnSure", panel.transform, typeof(BoxCollider));
        warn.btnCancel = Scenes.Node("btnCancel", panel.transform, typeof(BoxCollider));
        Scenes.Label("Label", warn.btnSure.transform);
        Scenes.Label("Label", warn.btnCancel.transform);
        // One frame lets the component start before ShowSelf is called on it.
        EngineHost.RunFrames(1);

        warn.ShowSelf(new NotEnoughtInfo { WarnType = WarnType.NotEnought });
        // The NotEnought type fills the WarnMode label with the WranBuyToken script of the
        // SelectCharacter scene.
        Assert.Equal(StaticGameScripts.GetSceneScript("SelectCharacter").GetScript("WranBuyToken"),
            warn.WarnMode.GetComponent<UILabel>().text);
        Game.Click("NotEnoughWarn/btnSure");
        // The panel is deactivated, not destroyed, so the same component can be shown again below.
        Assert.False(panel.activeSelf);

        // The notice is shown a second time so the cancel button is also tested from an open
        // panel.
        warn.ShowSelf(new NotEnoughtInfo { WarnType = WarnType.NotEnought });
        Game.Click("NotEnoughWarn/btnCancel");
        Assert.False(panel.activeSelf);
    }

    /// <summary>An iTween move ends at its target and calls the game's callback by id.</summary>
    [Fact]
    public void TweenFinishesAndCallsBack()
    {
        Game.Start();
        GameObject go = new GameObject("Mover");
        iTweenCallBack callBack = go.AddComponent<iTweenCallBack>();
        List<Events> called = new List<Events>();
        Events evt = new Events();
        // The action is stored under the id "arrived". The tween's oncompleteparams passes that id
        // to callBackMethod, and the later assertion shows the stored evt reaching the action.
        callBack.addCallBack("arrived", e => called.Add(e), evt);
        iTween.MoveTo(go, iTween.Hash("position", new Vector3(3, 0, 0), "time", 0.5f,
            "oncomplete", "callBackMethod", "oncompleteparams", "arrived"));
        EngineHost.RunFrames(10);
        // After ten frames the 0.5 s move has not finished, so nothing has been called yet.
        Assert.Empty(called);
        EngineHost.RunFrames(10);
        Assert.Equal(new Vector3(3, 0, 0), go.transform.position);
        // After ten more frames the move has ended exactly on its target, and the callback ran
        // once with the very Events instance given to addCallBack.
        Assert.Same(evt, Assert.Single(called));
    }

    /// <summary>GameUtil.clone copies through JSON: equal values, no shared instance.</summary>
    [Fact]
    public void CloneWritesAndReadsJson()
    {
        Game.Start();
        CharacterStoreData hero = PlayerStoreData.Instance.charData[0];
        // clone returns object, hence the cast.
        CharacterStoreData copy = (CharacterStoreData)GameUtil.clone(hero);
        Assert.NotSame(hero, copy);
        Assert.Equal(hero.charID, copy.charID);
        Assert.Equal(hero.outfit.currentGunID, copy.outfit.currentGunID);
        // The nested outfit is checked as well: a copy that shares outfit with the hero would pass
        // the first NotSame check but fail this one.
        Assert.NotSame(hero.outfit, copy.outfit);
    }
}
