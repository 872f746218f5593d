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
        EngineHost.Touch(200, 200);
        EngineHost.RunFrames(30);
        EngineHost.Touch(800, 200);
        EngineHost.RunFrames(60);
        var logs = new System.Collections.Generic.List<string>();
        var old = EngineHost.Log;
        EngineHost.Log = l => { logs.Add(Time.time.ToString("0.00") + " " + l); };
        Input.HostTouchDown(800, 200);
        for (int i = 0; i < 40; i++)
        {
            EngineHost.RunFrames(30);
            GameObject player = CommonFunction.getMainPlayer();
            string line = "t=" + Time.time.ToString("0.0") + " player " + player.transform.position + " hp " + player.GetComponent<CharacterStatus>().CurrentHp + " kills " + TaskModule.Instance.SceneKills + " ammo " + player.GetComponent<Weapon>().CurrentLoaderSize + " shooting " + player.GetComponent<Weapon>().IsShooting + " wen " + player.GetComponent<Weapon>().enabled + " fire " + player.GetComponent<SinglePlayerController>().fire + " fwd " + player.transform.forward + " aim " + player.GetComponent<IKTarget>().AimIKTarget.transform.position + " close " + player.GetComponent<IKTarget>().close + " en " + player.GetComponent<IKTarget>().aimIKEnabled;
            foreach (GameObject z in GameObject.FindGameObjectsWithTag("Zombie"))
                line += "\n   " + z.name + " " + z.transform.position + " " + z.GetComponent<ZombieAIStateController>().CurrentState + " hp " + z.GetComponent<EnemyStatus>().currentHealth;
            _out.WriteLine(line);
            if (i == 8) for (int f = 0; f < 6; f++) { EngineHost.RunFrames(1); foreach (Bullet b in Object.FindObjectsOfType<Bullet>()) _out.WriteLine("  f" + f + " bullet " + b.transform.position + " fwd " + b.transform.forward + " en " + b.enabled + " col " + b.collider.enabled + " act " + b.gameObject.activeInHierarchy); }
        }
        foreach (var l in logs.Where(l => l.Contains("find zombie") || l.Contains("Blood") || l.Contains("ApplyD") || l.Contains("hit")).Take(60)) _out.WriteLine(l);
        EngineHost.Log = old;
        foreach (var e in EngineHost.Exceptions.GroupBy(x => x.StackTrace).Select(g => g.First()).Take(8)) _out.WriteLine(e.ToString());
    }
}
