using System.Linq;
using UnityEngine;
using VelteLix;
using Xunit;
using Xunit.Abstractions;

public class BattleTests
{
    readonly ITestOutputHelper _out;
    public BattleTests(ITestOutputHelper output) { _out = output; }

    [Fact]
    public void Probe()
    {
        Game.Start();
        SceneTalkManager.instance = new SceneTalkManager();
        RoleTalkManager.instance = new RoleTalkManager();
        Game.Click("UI Root/Camera/MainMenuView/ButtonGo");
        EngineHost.RunFrames(400);
        _out.WriteLine(string.Join(", ", EngineHost.RootObjects.Select(r => r.name)));
        foreach (var r in EngineHost.RootObjects.Where(r => r.name == "UI Root")) _out.WriteLine("uiroot: " + string.Join(", ", r.transform.Find("Camera").Cast<Transform>().Select(t => t.name)));
        EngineHost.Touch(200, 200);
        EngineHost.RunFrames(30);
        EngineHost.Touch(800, 200);
        EngineHost.RunFrames(60);
        int finger = Input.HostTouchDown(800, 200);
        for (int i = 0; i < 60 && TaskModule.Instance.SceneKills < 10; i++)
            EngineHost.RunFrames(30);
        Input.HostTouchUp(finger);
        _out.WriteLine("kills " + TaskModule.Instance.SceneKills + " t " + Time.time);
        var old = EngineHost.Log;
        for (int k = 0; k < 12; k++) { EngineHost.RunFrames(30); GameObject v = GameObject.Find("BattleFinishMonoView"); _out.WriteLine("  t " + Time.time + " ts " + Time.timeScale + " v " + (v != null) + (v != null ? " " + v.transform.Find("right_Label_5").GetComponent<UILabel>().text + " ok " + v.transform.Find("Btn_ok").gameObject.activeSelf : "")); }
        foreach (Transform t in GameObject.Find("UI Root/Camera").transform) _out.WriteLine("win " + t.name + " " + t.gameObject.activeSelf);
        _out.WriteLine("tryOut " + GameData.tryOutGunID);
        GameObject view = GameObject.Find("BattleFinishMonoView");
        _out.WriteLine("view " + view + " active " + (view != null && view.activeInHierarchy) + " timeScale " + Time.timeScale);
        if (view != null) foreach (UILabel l in view.GetComponentsInChildren<UILabel>()) _out.WriteLine("  " + l.name + " = " + l.text);
        if (view != null) { _out.WriteLine("ok " + view.transform.Find("Btn_ok").gameObject.activeInHierarchy); UICamera.Click(view.transform.Find("Btn_ok").gameObject); }
        EngineHost.RunFrames(60);
        _out.WriteLine("level " + Application.loadedLevelName + " gold " + PlayerStoreData.Instance.Gold + " exp " + PlayerStoreData.Instance.Exp + " maxFinished " + PlayerStoreData.Instance.maxFinishedMapID);
        foreach (var e in EngineHost.Exceptions.GroupBy(x => x.StackTrace).Select(g => g.First()).Take(8)) _out.WriteLine(e.ToString());
    }
}
