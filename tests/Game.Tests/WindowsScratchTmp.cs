using UnityEngine;
using VelteLix;
using Xunit;
public class WindowsScratchTmp
{
    [Fact]
    public void DoubleGunBattle()
    {
        Game.Start();
        SceneTalkManager.instance = new SceneTalkManager();
        RoleTalkManager.instance = new RoleTalkManager();
        PlayerStoreData.Instance.firstPlayGame = false;
        PlayerStoreData.Instance.maxFinishedMapID = 101;
        PlayerStoreData.Instance.remainGuides.Clear();
        PlayerStoreData.Instance.BuyGun(41);
        PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = 41;
        GlobalPlayerInfo.instance.currentMapID = 101;
        GlobalPlayerInfo.instance.nextLevelName = "scene_1";
        GlobalPlayerInfo.instance.currentGameMode = GameMode.NormalStory;
        var logs = new System.Collections.Generic.List<string>();
        var old = EngineHost.Log; EngineHost.Log = s => { logs.Add(s); };
        EngineHost.LoadScene("Loading");
        EngineHost.RunFrames(400);
        int finger = Input.HostTouchDown(800, 200);
        EngineHost.RunFrames(150);
        Input.HostTouchUp(finger);
        EngineHost.Log = old;
        System.IO.File.WriteAllLines("/tmp/wscratch/log.txt", logs);
        Assert.NotNull(CommonFunction.getMainPlayer());
    }
}
