using System.Linq;
using UnityEngine;
using VelteLix;
using Xunit;
using Xunit.Abstractions;

public class BattleProbeTmp2
{
    readonly ITestOutputHelper _out;
    public BattleProbeTmp2(ITestOutputHelper output) { _out = output; }

    [Fact]
    public void Pistol()
    {
        BattleTests.StartMap(203, "scene_2");
        GameObject player = CommonFunction.getMainPlayer();
        var logs = new System.Collections.Generic.List<string>();
        var old = EngineHost.Log;
        EngineHost.Log = l => logs.Add(Time.time.ToString("0.00") + " " + l);
        for (int k = 0; k < 6; k++) {
            EngineHost.Touch(800, 200);
            for (int f = 0; f < 12; f++) {
                EngineHost.RunFrames(1);
                var pa = player.GetComponent<PlayerAnimation>();
                _out.WriteLine(Time.time.ToString("0.00") + " fire " + player.GetComponent<SinglePlayerController>().fire + " rj " + pa.rightJoystickActive + " fwd " + player.transform.forward + " face " + player.GetComponent<PlayerMovementMoter>().FaceDir + " ammo " + player.GetComponent<Weapon>().CurrentLoaderSize + " shooting " + player.GetComponent<Weapon>().IsShooting);
            }
        }
        EngineHost.Log = old;
        foreach (var l in logs.Take(40)) _out.WriteLine(l);
    }
}
