using System.Linq;
using UnityEngine;
using VelteLix;
using Xunit;
using Xunit.Abstractions;

public class BattleProbeTmp
{
    readonly ITestOutputHelper _out;
    public BattleProbeTmp(ITestOutputHelper output) { _out = output; }

    [Theory]
    [InlineData(102, "scene_1")]
    [InlineData(104, "scene_1")]
    [InlineData(105, "scene_1")]
    [InlineData(201, "scene_2")]
    [InlineData(202, "scene_2")]
    [InlineData(203, "scene_2")]
    public void ProbeMap(int map, string scene)
    {
        BattleTests.StartMap(map, scene);
        _out.WriteLine("level " + Application.loadedLevelName + " start " + GameData.battleSceneManager.battleStart);
        
        for (int i = 0; i < 30; i++)
        {
            for (int k = 0; k < 9; k++) { EngineHost.Touch(800, 200); EngineHost.RunFrames(10); }
            GameObject player = CommonFunction.getMainPlayer();
            _out.WriteLine("t=" + Time.time.ToString("0") + " ts " + Time.timeScale + " hp " + player.GetComponent<CharacterStatus>().CurrentHp + " kills " + TaskModule.Instance.SceneKills + " alive " + GameData.battleSceneManager.spawnManager.CurrentAliveZombieNum + " finish " + (GameObject.Find("BattleFinishMonoView") != null) + " " + string.Join("|", GameData.battleSceneManager.GetComponent<DefendModeController>() ? "" : ""));
            if (GameObject.Find("BattleFinishMonoView") != null) { _out.WriteLine(GameObject.Find("BattleFinishMonoView/Task_Title1").GetComponent<UILabel>().text); break; }
        }
        foreach (var e in EngineHost.Exceptions.GroupBy(x => x.StackTrace).Select(g => g.First()).Take(6)) _out.WriteLine(e.ToString().Split('\n').Take(4).Aggregate((a, b) => a + "\n" + b));
    }
}
