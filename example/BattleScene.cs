// The battle scenes (scene_1, scene_2, scene_3 for the first battle, scene_11 for endless). Each
// holds what the battle scripts look up: the BattleSceneManager with the controller of every mode
// its maps run (switched on by the manager for the map played), the zombie spawner with the scene's
// spawn areas and spawners, the camera rig (shake root, follow camera, intro animation, loading
// mask) and its target, and the path finding object. What belongs to one map only (the hero's
// start point, triggers, turrets, way points) comes from the map's SceneItem prefab, which the
// manager spawns.
using System.Collections.Generic;
using Thinksquirrel.Utilities;
using UnityEngine;
using VelteLix;

public static class BattleScene
{
    public static void Register()
    {
        EngineHost.RegisterScene("scene_1", () => Build(20, new[] { Area(-8, -8, 10, 10), Area(8, 8, 10, 10), Area(8, -8, 10, 10) }, false));
        EngineHost.RegisterScene("scene_2", () => Build(20, new[] { Area(-8, 8, 10, 10), Area(8, -8, 10, 10), Area(-8, -8, 10, 10) }, false));
        EngineHost.RegisterScene("scene_3", () => Build(10, new[] { Area(-6, 8, 8, 6), Area(6, 8, 8, 6) }, false));
        EngineHost.RegisterScene("scene_11", () => Build(int.MaxValue, new[] { Area(-10, 10, 10, 10), Area(10, -10, 10, 10) }, true));
    }

    static SpawnArea Area(float x, float z, float w, float d)
    {
        SpawnArea area = new SpawnArea();
        area.centerX = x;
        area.centerZ = z;
        area.widthX = w;
        area.widthZ = d;
        return area;
    }

    /// <summary>totalKills: the zombies a kill map of this scene asks for.</summary>
    static void Build(int totalKills, SpawnArea[] areas, bool endless)
    {
        Scenes.GlobalData();

        Scenes.Node("AstarPath", null, typeof(AstarPath), typeof(MainTick));
        GameObject road = Scenes.Node("Road", null, typeof(BoxCollider));
        road.layer = LayerMask.NameToLayer("Road");
        road.GetComponent<BoxCollider>().size = new Vector3(40, 1, 40);
        road.GetComponent<BoxCollider>().center = new Vector3(0, -0.5f, 0);

        GameObject target = Scenes.Node("CameraTarget", null);
        GameObject rig = Scenes.Node("CameraShakeRoot", null, typeof(CameraShake), typeof(CameraFollow), typeof(Animation),
            typeof(CameraAnimationManager), typeof(UISceneLoadingMask));
        CameraFollow follow = rig.GetComponent<CameraFollow>();
        follow.target = target.transform;
        follow.distance = 8;
        follow.height = 10;
        follow.lookAtH = 1;

        GameObject spawner = Scenes.Node("ZombieSpawner", null, typeof(ZombieSpawnManager));
        spawner.tag = "ZombieSpawner";
        spawner.GetComponent<ZombieSpawnManager>().spawnAreas = new List<SpawnArea>(areas);
        if (endless)
        {
            spawner.AddComponent<ZombieEndlessWaveSpawn>().totalZombieNum = totalKills;
        }
        else
        {
            spawner.AddComponent<ZombieWaveSpawn>().totalZombieNum = totalKills;
            spawner.AddComponent<ZombieContinuousSpawn>();
            spawner.AddComponent<ZombieAttackSpawn>().specialSpawnArea = areas[0];
            spawner.AddComponent<ZombieBossSpawn>();
        }

        GameObject manager = Scenes.Node("BattleSceneManager", null, typeof(BattleSceneManager));
        GameObject info = (GameObject)Resources.Load("Battle/UI/IconSceneInfo");
        manager.AddComponent<KillZombieModeController>().iconInfoUIPrefab = info;
        if (!endless)
        {
            DefendModeController defend = manager.AddComponent<DefendModeController>();
            defend.iconInfoUIPrefab = info;
            defend.defendTime = 60;
            EscapeModeController escape = manager.AddComponent<EscapeModeController>();
            escape.iconInfoUIPrefab = info;
            escape.timeInSec = 90;
            manager.AddComponent<CollectModeController>().infoUIPrefab = info;
            manager.AddComponent<GatherModeController>().infoUIPrefab = info;
            DestroyModeController destroy = manager.AddComponent<DestroyModeController>();
            destroy.infoUIPrefab = info;
            destroy.totalDestroyTargetNum = 2;
            SurvivalModeController survival = manager.AddComponent<SurvivalModeController>();
            survival.iconInfoUIPrefab = info;
            survival.timeInSec = 60;
            survival.madTimeInSec = 40;
            manager.AddComponent<BossModeController>().BossLifeBarPrefab = (GameObject)Resources.Load("Battle/UI/BossLife");
        }
        foreach (MonoBehaviour mode in manager.GetComponents<MonoBehaviour>())
            if (!(mode is BattleSceneManager))
                mode.enabled = false;
    }
}
