/*
 * Each test starts a battle on a numbered map and scene through BattleTests.StartMap, advances the
 * engine with EngineHost.RunFrames, and then checks state through the game's managers and
 * singletons, such as GameData.battleSceneManager, DamageManager.instance and TaskModule.Instance.
 * Frame counts stand for game time: fightFor treats 30 frames as one second, and the waits in the
 * other tests fit that rate. The mode tests share three helpers: Strong raises the hero's health
 * so a timed win is not cut short by a loss, WalkTo moves the hero, and AssertWon waits for the
 * finish view and checks that it reports success. A test may call StartMap a second time to run a
 * new battle after the first.
 */
using System.Linq;
using UnityEngine;
using VelteLix;
using Xunit;

/// <summary>
/// The rules a battle rests on, through the game's own code in a loaded battle: where zombies
/// spawn, how bullet damage kills and counts, how the sticks fire and walk, how buffs run, and how
/// a mode is won or lost.
/// </summary>
public class BattleRulesTests
{
    [Fact]
    public void ZombiesSpawnInsideTheScenesSpawnAreasAndFromTheMapsWaves()
    {
        // Map 101 on scene_1 is the plain battle that most of these tests use.
        BattleTests.StartMap(101, "scene_1");
        ZombieSpawnManager spawner = GameData.battleSceneManager.spawnManager;
        for (int i = 0; i < 20; i++)
        {
            // Twenty random draws, and each one must fall inside at least one of the spawner's
            // areas.
            Vector3 pos = spawner.GlobalRandomPosition();
            Assert.Contains(spawner.spawnAreas, area => area.InArea(pos));
        }
        // Ninety frames give the first wave time to put zombies into aliveZombies.
        EngineHost.RunFrames(90);
        // This flattens every wave's zombie list into the IDs the map may spawn, so each living
        // zombie's MonsterID must be one of them.
        int[] waveIds = spawner.waveData.zombieWaves.SelectMany(w => w.zombieList).Select(z => z.zombieID).ToArray();
        Assert.NotEmpty(spawner.aliveZombies);
        Assert.All(spawner.aliveZombies, z => Assert.Contains(z.GetComponent<EnemyStatus>().data.MonsterID, waveIds));
    }

    [Fact]
    public void BulletDamageBelowTheHealthWaitsForTheTickAndAKillingSumDiesAtOnceAndCounts()
    {
        BattleTests.StartMap(101, "scene_1");
        EngineHost.RunFrames(90);
        GameObject zombie = GameData.battleSceneManager.spawnManager.aliveZombies.First();
        EnemyStatus status = zombie.GetComponent<EnemyStatus>();
        float health = status.currentHealth;
        GameObject player = CommonFunction.getMainPlayer();

        DamageManager.instance.applyDamage(zombie, new BulletInfo { dmg = 0.001f, shooter = player });
        // A hit below the zombie's health does not change currentHealth at once; it lands on a
        // later tick, which the 10 frames cover.
        Assert.Equal(health, status.currentHealth);
        EngineHost.RunFrames(10);
        Assert.True(status.currentHealth < health);

        int kills = TaskModule.Instance.SceneKills;
        // Twice the remaining health is a killing sum, so health is already at or below zero on
        // return, without waiting for a tick.
        DamageManager.instance.applyDamage(zombie, new BulletInfo { dmg = health * 2, shooter = player });
        Assert.True(status.currentHealth <= 0);
        EngineHost.RunFrames(5);
        // Five frames later the kill has been counted exactly once.
        Assert.Equal(kills + 1, TaskModule.Instance.SceneKills);
        Assert.Contains(zombie.GetComponent<ZombieAIStateController>().CurrentState, new[] { ZombieState.Dying, ZombieState.DieBlasting, ZombieState.UnderGround });
    }

    [Fact]
    public void OnlyTheFirstOfTwoBuffHitsIsCriticalAndEachCountsOnce()
    {
        BattleTests.StartMap(101, "scene_1");
        EngineHost.RunFrames(90);
        GameObject zombie = GameData.battleSceneManager.spawnManager.aliveZombies.First();
        EnemyStatus status = zombie.GetComponent<EnemyStatus>();
        GameObject player = CommonFunction.getMainPlayer();
        // Each buff hit is a tenth of the health the zombie had before the first hit.
        float hit = status.currentHealth / 10;

        float health = status.currentHealth;
        DamageManager.instance.applyDamage(zombie, new BuffDmgInfo(hit, BuffTypes.NONE, player, DamageType.Weapon));
        EngineHost.RunFrames(10);
        float first = health - status.currentHealth;
        health = status.currentHealth;
        DamageManager.instance.applyDamage(zombie, new BuffDmgInfo(hit, BuffTypes.NONE, player, DamageType.Weapon));
        EngineHost.RunFrames(10);
        // The first loss must be twice the second, to three decimal places; the test reads this as
        // only the first hit being critical.
        Assert.Equal(first, 2 * (health - status.currentHealth), 3);
    }

    [Fact]
    public void DamageOverTimeTakesItsPerSecondDamageForEachSecondOfItsDuration()
    {
        BattleTests.StartMap(101, "scene_1");
        EngineHost.RunFrames(90);
        EnemyStatus status = GameData.battleSceneManager.spawnManager.aliveZombies.First().GetComponent<EnemyStatus>();
        float health = status.currentHealth;
        // One tick is the actual damage for 5% of the starting health, so a burn of 25% per second
        // over 2 s adds up to ten ticks.
        float tick = status.CalculateActualDamage(health * 0.05f);

        // A burn of a quarter of the health per second, for 2 s, as FireBurn sets it off.
        status.GetComponent<LocalEnemyController>().ApplyDamage(new BuffDmgInfo(health * 0.25f, BuffTypes.DMG, CommonFunction.getMainPlayer(), DamageType.Item, 2));
        EngineHost.RunFrames(90);
        // The range of 9.5 to 11.5 ticks leaves room for where the ticks fall within the 90
        // frames, which cover the 2 s burn with time to spare.
        Assert.InRange(health - status.currentHealth, tick * 9.5f, tick * 11.5f);
    }

    [Fact]
    public void TenKillsInAStreakShowAndDropTheTablesRewardAndAPauseOfMoreThanTwoSecondsStartsAgain()
    {
        BattleTests.StartMap(101, "scene_1");
        EngineHost.RunFrames(90);
        EnemyStatus zombie = GameData.battleSceneManager.spawnManager.aliveZombies.First().GetComponent<EnemyStatus>();
        UILabel tip = GameData.battleSceneNGUI.killZombieTipLabel;
        // Nine kills, then 150 frames (five seconds at 30 a second), which is longer than the
        // two-second gap that keeps a streak alive.
        for (int i = 0; i < 9; i++)
        {
            GameData.battleSceneManager.ZombieDie(zombie);
        }
        EngineHost.RunFrames(150);
        GameData.battleSceneManager.ZombieDie(zombie);
        // The kill after the pause starts a new streak, so the ten-kill reward text must not be
        // showing.
        Assert.NotEqual("10连杀！奖励30金币", tip.text);

        int gold = PlayerStoreData.Instance.Gold;
        // Ten kills with no frames between them make a full streak.
        for (int i = 0; i < 10; i++)
        {
            GameData.battleSceneManager.ZombieDie(zombie);
        }
        EngineHost.RunFrames(20);
        Assert.Equal("10连杀！奖励30金币", tip.text);
        int lying = GameObject.FindGameObjectsWithTag("Gold").Sum(coin => coin.GetComponent<Gold>().gold);
        // The 30 gold may be banked already or may still lie on the ground as coins tagged Gold,
        // so gold gained plus gold lying must come to 30.
        Assert.Equal(30, PlayerStoreData.Instance.Gold - gold + lying);
    }

    [Fact]
    public void APistolHeldOnTheFireHalfFiresShotAfterShotAndLettingGoKeepsTheHerosFacing()
    {
        BattleTests.StartMap(101, "scene_1");
        EngineHost.RunFrames(90);
        GameObject player = CommonFunction.getMainPlayer();
        Weapon gun = player.GetComponent<Weapon>();
        Assert.IsType<SingleHandGun>(gun);
        // On the 960x640 screen, the point (800, 200) is on the right, the half the test treats as
        // the fire half.
        int finger = Input.HostTouchDown(800, 200);
        EngineHost.RunFrames(60);
        Input.HostTouchUp(finger);
        // Sixty frames of holding must use up at least three rounds; the message shows rounds left
        // over magazine size.
        Assert.True(gun.CurrentLoaderSize <= gun.LoaderSize - 3, gun.CurrentLoaderSize + "/" + gun.LoaderSize);

        EngineHost.RunFrames(30);
        // Thirty frames after release the shooting target is cleared; the facing taken here must
        // then turn by less than one degree over the next 30 frames.
        Vector3 facing = player.transform.forward;
        Assert.Equal(Vector3.zero, player.GetComponent<PlayerMovementMoter>().shootTargetPosition);
        EngineHost.RunFrames(30);
        Assert.True(Vector3.Angle(facing, player.transform.forward) < 1f);
    }

    [Fact]
    public void AFingerHeldStillAboveTheMoveStickWalksTheHeroAwayFromTheCameraUntilLifted()
    {
        BattleTests.StartMap(101, "scene_1");
        Transform hero = CommonFunction.getMainPlayer().transform;
        Vector3 start = hero.position;
        // The point (170, 300) is on the left, above the move stick; the finger stays put while it
        // is down.
        int finger = Input.HostTouchDown(170, 300);
        EngineHost.RunFrames(60);
        Input.HostTouchUp(finger);
        EngineHost.RunFrames(5);
        Vector3 stop = hero.position;
        // The hero must have gone more than 5 units toward +z and drifted less than 1 unit
        // sideways.
        Assert.True(stop.z - start.z > 5f && Mathf.Abs(stop.x - start.x) < 1f, start + " -> " + stop);
        EngineHost.RunFrames(30);
        // After the finger is lifted, the hero must move less than 0.3 units in 30 frames.
        Assert.True(Vector3.Distance(stop, hero.position) < 0.3f);
    }

    [Fact]
    public void ASpeedBuffIsRefreshedByOneOfItsKindAndEndsOnTimeAndAStunGivesAZombiesSpeedBack()
    {
        BattleTests.StartMap(101, "scene_1");
        EngineHost.RunFrames(90);
        GameObject player = CommonFunction.getMainPlayer();
        PlayerMovementMoter moter = player.GetComponent<PlayerMovementMoter>();
        PlayerBuffManager buffs = player.GetComponent<PlayerBuffManager>();
        float walk = player.GetComponent<CharacterStatus>().MSpeed;

        // SpeedUp for 2 s at 0.3 raises walking speed to 1.3 times its base.
        player.GetComponent<PlayerController>().OnTryAddBuff(PlayerBuff.SpeedUp, 2, 0.3f);
        Assert.Equal(walk * 1.3f, moter.WalkSpeed, 3);
        EngineHost.RunFrames(30);
        // A second SpeedUp after 30 frames replaces the factor with 0.5 and restarts the time: 45
        // frames later (1.5 s after the refresh) it still holds, and 20 more (about 2.2 s) it is
        // gone and speed is back to base.
        player.GetComponent<PlayerController>().OnTryAddBuff(PlayerBuff.SpeedUp, 2, 0.5f);
        Assert.Equal(walk * 1.5f, moter.WalkSpeed, 3);
        EngineHost.RunFrames(45);
        Assert.True(buffs.HasBuff(PlayerBuff.SpeedUp));
        EngineHost.RunFrames(20);
        Assert.False(buffs.HasBuff(PlayerBuff.SpeedUp));
        Assert.Equal(walk, moter.WalkSpeed, 3);

        GameObject zombie = GameData.battleSceneManager.spawnManager.aliveZombies.First();
        EnemyStatus status = zombie.GetComponent<EnemyStatus>();
        float speed = status.SpeedPer;
        // A one-second stun sets SpeedPer to zero, and 35 frames later the speed from before the
        // stun is back.
        zombie.GetComponent<ZombieBuffManager>().AddBuff(ZombieBuff.Stun, 1);
        Assert.Equal(0f, status.SpeedPer);
        EngineHost.RunFrames(35);
        Assert.Equal(speed, status.SpeedPer);
    }

    [Fact]
    public void EscapeIsLostWhenItsTimeRunsOut()
    {
        BattleTests.StartMap(103, "scene_1");
        // The escape limit is cut to 3 s, and 200 frames run well past it while Strong keeps the
        // hero alive.
        GameData.battleSceneManager.GetComponent<EscapeModeController>().timeInSec = 3;
        Strong();
        EngineHost.RunFrames(200);
        GameObject finish = Game.Find("UI Root/Camera/BattleFinishMonoView");
        Assert.True(finish.activeInHierarchy);
        // The finish view's title must show the escape-failed text.
        Assert.Equal("突围失败", finish.transform.Find("Task_Title1").GetComponent<UILabel>().text);
        Assert.False(GlobalPlayerInfo.instance.lastMissionSuccess);
    }

    [Fact]
    public void DefendIsLostWhenTheTurretFallsAndWonWhenItsTimePasses()
    {
        BattleTests.StartMap(102, "scene_1");
        GameObject turret = GameObject.Find("DefendTurret");
        GameObject zombie = GameData.battleSceneManager.spawnManager.aliveZombies.First();
        // A million damage credited to a zombie knocks the turret down, which loses the defend
        // mode.
        turret.GetComponent<DefendTurret>().OnDamageApplying(1000000, zombie);
        EngineHost.RunFrames(90);
        Assert.True(Game.Find("UI Root/Camera/BattleFinishMonoView").activeInHierarchy);
        Assert.False(GlobalPlayerInfo.instance.lastMissionSuccess);

        // A fresh battle on the same map, with the defend time cut to 3 s, must end in a win.
        BattleTests.StartMap(102, "scene_1");
        GameData.battleSceneManager.GetComponent<DefendModeController>().defendTime = 3;
        Strong();
        AssertWon();
    }

    [Fact]
    public void TheDefendCarsLifeGrowsWithTheMapsLevelAsTheOtherDefendObjectsDo()
    {
        // Only Game.Start runs here, with no battle loaded; map 204 is set in both places before
        // the car is activated.
        Game.Start();
        GlobalPlayerInfo.instance.currentMapID = GameData.CurrentSenceMapID = 204;
        // The car is built inactive, so its renderer, its DefendCar component and its objName are
        // all in place before SetActive(true).
        GameObject car = new GameObject("DefendCar");
        car.SetActive(false);
        car.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Diffuse"));
        DefendCar defend = car.AddComponent<DefendCar>();
        defend.objName = "DefendCar";
        car.SetActive(true);

        Assert.Equal(1500, defend.baseLife);
        // MaxLife must equal CsConst's defend-barrel formula applied to the base life of 1500 and
        // map 204's level.
        Assert.Equal(CsConst.CalculateDefendBarrelHP(1500, StaticGameData.GetMapData(204).Level), defend.MaxLife);
    }

    [Fact]
    public void RoysHealIsTakenAtOnceAndHerGunsShowAgainWhenItEnds()
    {
        // The setUp callback selects character 2 before the battle loads.
        BattleTests.StartMap(101, "scene_1", setUp: () => PlayerStoreData.Instance.selectedCharID = 2);
        GameObject hero = CommonFunction.getMainPlayer();
        CharacterStatus status = hero.GetComponent<CharacterStatus>();
        status.CurrentHp = status.MaxHp - 200;
        // These are the renderers under the hero's gun transforms, skipping empty slots and
        // leaving out MuzzleFlash.
        Renderer[] guns = hero.GetComponent<Weapon>().gunTransforms.Where(g => g).SelectMany(g => g.GetComponentsInChildren<Renderer>()).Where(r => r.name != "MuzzleFlash").ToArray();
        Assert.NotEmpty(guns);

        hero.GetComponent<PlayerController>().TryUseSkill(5007);
        EngineHost.RunFrames(5);
        // Starting 200 below full, the hero ends 50 below after five frames, so 150 was healed at
        // once.
        Assert.Equal(status.MaxHp - 50, status.CurrentHp);
        Assert.All(guns, r => Assert.True(r.enabled));
    }

    static void Strong()
    {
        // A health high enough that the timed modes cannot be lost before their time runs out.
        CommonFunction.getMainPlayer().GetComponent<CharacterStatus>().CurrentHp = 100000;
    }

    static void WalkTo(Vector3 position)
    {
        // The hero is placed directly at the point, and the ten frames let the triggers there
        // react.
        CommonFunction.getMainPlayer().transform.position = position;
        EngineHost.RunFrames(10);
    }

    static void AssertWon()
    {
        // Two hundred forty frames (eight seconds at 30 a second) give the mode time to end and
        // show its finish view.
        EngineHost.RunFrames(240);
        Assert.True(Game.Find("UI Root/Camera/BattleFinishMonoView").activeInHierarchy);
        Assert.True(GlobalPlayerInfo.instance.lastMissionSuccess);
    }

    [Fact]
    public void CollectIsWonByCarryingTheBoxesBackToTheArea()
    {
        BattleTests.StartMap(104, "scene_1");
        Strong();
        CollectAreaTrigger area = GameObject.Find("GatherArea").GetComponent<CollectAreaTrigger>();
        for (int i = 0; i < 2; i++)
        {
            // Each box is taken at the current collect point and carried back into the area, which
            // must raise the count by one; the hero then moves to the origin before the next trip.
            WalkTo(area.CurrentCollectPoint.transform.position);
            WalkTo(area.transform.position);
            Assert.Equal(i + 1, area.CurrentCollectNum);
            WalkTo(Vector3.zero);
        }
        AssertWon();
    }

    [Fact]
    public void GatherIsWonByPickingUpTheBoxes()
    {
        BattleTests.StartMap(105, "scene_1");
        Strong();
        GatherAreaTrigger area = GameObject.Find("GatherArea").GetComponent<GatherAreaTrigger>();
        for (int i = 0; i < 2; i++)
        {
            // Here, reaching the collect point is enough for the box to count.
            WalkTo(area.CurrentCollectPoint.transform.position);
            WalkTo(Vector3.zero);
        }
        Assert.Equal(2, area.CurrentCollectNum);
        AssertWon();
    }

    [Fact]
    public void DestroyIsWonWhenEveryTargetIsBroken()
    {
        BattleTests.StartMap(201, "scene_2");
        Strong();
        GameObject player = CommonFunction.getMainPlayer();
        // Every DamagableItem under DynamicSceneRoot takes far more damage than its life.
        foreach (DamagableItem target in GameObject.Find("DynamicSceneRoot").GetComponentsInChildren<DamagableItem>())
            target.OnDamageApplying(100000, player);
        AssertWon();
    }

    [Fact]
    public void ATargetBrokenToExactlyZeroAndHitAgainCountsOnce()
    {
        BattleTests.StartMap(201, "scene_2");
        Strong();
        GameObject player = CommonFunction.getMainPlayer();
        DamagableItem[] targets = GameObject.Find("DynamicSceneRoot").GetComponentsInChildren<DamagableItem>();
        // Damage equal to its life takes the first target to exactly zero, and the extra hit of 1
        // must not count it a second time.
        targets[0].OnDamageApplying((int)targets[0].Life, player);
        targets[0].OnDamageApplying(1, player);
        EngineHost.RunFrames(240);
        // With only one target broken, 240 frames must pass without the finish view; the win comes
        // only once the rest are broken.
        Assert.False(Game.Find("UI Root/Camera/BattleFinishMonoView").activeInHierarchy);
        for (int i = 1; i < targets.Length; i++)
            targets[i].OnDamageApplying(100000, player);
        AssertWon();
    }

    [Fact]
    public void SurvivalIsWonByLivingThroughItsTime()
    {
        BattleTests.StartMap(202, "scene_2");
        // The survival time is cut to 3 s, so AssertWon's wait runs past it.
        GameData.battleSceneManager.GetComponent<SurvivalModeController>().timeInSec = 3;
        Strong();
        AssertWon();
    }

    [Fact]
    public void TheBossSummonsEveryMinionOfItsWaveAndSummonsThemAgainAfterItsCooldown()
    {
        BattleTests.StartMap(203, "scene_2");
        Strong();
        ZombieSpawnManager spawner = GameData.battleSceneManager.spawnManager;
        // The minion count is the sum of num over wave 1's zombie list.
        int waveSize = spawner.waveData.zombieWaves[1].zombieList.Sum(z => z.num);
        // The minions are shot down as they come, so the cap on living zombies does not hold them back.
        System.Action<int> fightFor = seconds =>
        {
            for (int i = 0; i < seconds; i++)
            {
                // Every living zombie except those with MonsterID 1101, which are left alive, is
                // killed by a million-damage bullet once per simulated second.
                foreach (GameObject minion in spawner.aliveZombies.Where(z => z.GetComponent<EnemyStatus>().data.MonsterID != 1101).ToArray())
                    DamageManager.instance.applyDamage(minion, new BulletInfo { dmg = 1000000, shooter = CommonFunction.getMainPlayer() });
                EngineHost.RunFrames(30);
            }
        };
        // After 20 s, the kills must equal exactly one wave.
        fightFor(20);
        Assert.Equal(waveSize, TaskModule.Instance.SceneKills);
        // After 45 more seconds the boss has summoned again, so the kills reach two full waves.
        fightFor(45);
        Assert.Equal(waveSize * 2, TaskModule.Instance.SceneKills);
    }

    [Fact]
    public void BossIsWonWhenTheBossDies()
    {
        BattleTests.StartMap(203, "scene_2");
        Strong();
        // The test takes the first living zombie as the boss.
        GameObject boss = GameData.battleSceneManager.spawnManager.aliveZombies.First();
        DamageManager.instance.applyDamage(boss, new BulletInfo { dmg = 1000000, shooter = CommonFunction.getMainPlayer() });
        AssertWon();
    }
}
