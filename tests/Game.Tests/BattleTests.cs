/*
 * Drives whole battles through the game's own screens and checks what a player would see. Each
 * test starts the game afresh and then enters a map in one of two ways: as a new player from the
 * start button (StartFirstBattle), or through the Loading scene with map, scene, mode and save
 * fields set (StartMap). After that it acts only by touches, clicks, direct calls on game objects
 * and frame steps. HoldFire, CatchExceptions and DropAtHero are shared steps built on those
 * inputs. Assertions read the save (PlayerStoreData), the live battle state and the windows under
 * UI Root/Camera.
 */
using System.Linq;
using UnityEngine;
using VelteLix;
using Xunit;

/// <summary>
/// The battle jobs as a player runs them: the first battle from the start screen, a map of each
/// mode loaded through the Loading scene, the finish window, the pause window and the shop.
/// </summary>
public class BattleTests
{
    /// <summary>A new player's start button: Loading, then scene_3 (map 6601), through both stick guides.</summary>
    internal static void StartFirstBattle()
    {
        // Game.Start resets the engine and makes a new, empty data folder, so the save here is a
        // new player's.
        Game.Start();
        Game.Click("UI Root/Camera/MainMenuView/ButtonGo");
        // Gives Loading and then scene_3 400 frames to come up. The touch on the left half passes
        // the move-stick guide step and the touch on the right half passes the fire step, as
        // GuideTests checks.
        EngineHost.RunFrames(400);
        EngineHost.Touch(200, 200);
        EngineHost.RunFrames(30);
        EngineHost.Touch(800, 200);
        EngineHost.RunFrames(60);
    }

    /// <summary>
    /// A returning player's map, as the level select (or the menu scene from) leaves it: map, scene
    /// and mode set (and what setUp changes in the save), then Loading.
    /// </summary>
    internal static void StartMap(int map, string scene, GameMode mode = GameMode.SingleMission, string from = null, System.Action setUp = null)
    {
        Game.Start();
        // Loading the `from` scene first and running it for 40 frames means its objects exist when
        // Loading starts, as when a player leaves that scene.
        if (from != null)
        {
            EngineHost.LoadScene(from);
            EngineHost.RunFrames(40);
        }
        // Marks the save as a returning player's: the first game is played, map 101 is finished
        // and no guides are waiting.
        PlayerStoreData.Instance.firstPlayGame = false;
        PlayerStoreData.Instance.maxFinishedMapID = 101;
        PlayerStoreData.Instance.remainGuides.Clear();
        GlobalPlayerInfo.instance.currentMapID = map;
        GlobalPlayerInfo.instance.nextLevelName = scene;
        GlobalPlayerInfo.instance.currentGameMode = mode;
        // setUp runs after those fields are written and before Loading, so it can override them
        // (Level = 10) or pick another hero.
        if (setUp != null)
            setUp();
        EngineHost.LoadScene("Loading");
        EngineHost.RunFrames(400);
    }

    /// <summary>
    /// Holds a finger on the fire half until the test holds or the seconds pass; while no zombie is
    /// within reach, a second finger on the move stick (centre 80, 70) walks toward the nearest.
    /// </summary>
    internal static void HoldFire(System.Func<bool> until, int seconds)
    {
        // The fire finger stays down for the whole loop; walking uses a second touch, so lifting
        // it doesn't lift the fire finger.
        int finger = Input.HostTouchDown(800, 200);
        // Each pass runs 30 frames, so the bound counts 30-frame steps. The condition is checked
        // before each step, so one that is already true ends the loop after no steps.
        for (int i = 0; i < seconds && !until(); i++)
        {
            Vector3 hero = CommonFunction.getMainPlayer().transform.position;
            GameObject near = GameData.battleSceneManager.spawnManager.aliveZombies.OrderBy(z => Vector3.Distance(z.transform.position, hero)).FirstOrDefault();
            // With no zombie alive, or the nearest one within 10 units, the hero only keeps firing
            // for this step; `continue` still advances i, so the step counts toward the bound.
            if (near == null || Vector3.Distance(near.transform.position, hero) < 10f)
            {
                EngineHost.RunFrames(30);
                continue;
            }
            // Rotating by minus the camera's yaw turns the world direction into a direction
            // relative to the camera. Its x and z become the stick's offsets, radius 70, from the
            // centre (80, 70). Example: a zombie straight ahead gives dir (0, 0, 1) and a touch at
            // (80, 140); one to the right gives (150, 70).
            Vector3 dir = Quaternion.Euler(0, -GameData.cameraTarget.transform.eulerAngles.y, 0) * (near.transform.position - hero).normalized;
            int walk = Input.HostTouchDown(80 + dir.x * 70, 70 + dir.z * 70);
            EngineHost.RunFrames(30);
            // Lifting the walk finger after every step lets the next step aim at whichever zombie
            // is then nearest.
            Input.HostTouchUp(walk);
        }
        Input.HostTouchUp(finger);
        EngineHost.RunFrames(1);
    }

    /// <summary>From now on, collects the exceptions that the engine reports from the game's code.</summary>
    internal static System.Collections.Generic.List<string> CatchExceptions()
    {
        var thrown = new System.Collections.Generic.List<string>();
        // Replaces any earlier Log handler and keeps only lines starting with "Exception:". The
        // list fills during later frames, so tests assert it is empty at their end.
        EngineHost.Log = line => { if (line.StartsWith("Exception:")) thrown.Add(line); };
        return thrown;
    }

    /// <summary>
    /// Game.Find finds windows active or not, so activeInHierarchy is what tells whether one is
    /// shown.
    /// </summary>
    static GameObject Window(string name)
    {
        return Game.Find("UI Root/Camera/" + name);
    }

    [Fact]
    public void FirstBattleIsWonByKillingItsZombiesAndTheFinishWindowGoesOn()
    {
        StartFirstBattle();
        Assert.Equal("scene_3", Application.loadedLevelName);
        Assert.True(GameData.battleSceneManager.battleStart);
        // Gold and level are read before the fight so the rewards can be compared afterwards.
        int gold = PlayerStoreData.Instance.Gold;
        int level = PlayerStoreData.Instance.Level;

        // Fires for up to 150 steps or until ten kills; the next line then expects the count to be
        // exactly ten.
        HoldFire(() => TaskModule.Instance.SceneKills >= 10, 150);
        Assert.Equal(10, TaskModule.Instance.SceneKills);
        // Gives the finish window 300 frames to open after the last kill.
        EngineHost.RunFrames(300);

        GameObject finish = Window("BattleFinishMonoView");
        Assert.True(finish.activeInHierarchy);
        Assert.Equal("突围成功", finish.transform.Find("Task_Title1").GetComponent<UILabel>().text);
        // right_Label_5 must show the 200 gold reward and right_Label_4 must show 50.
        Assert.Equal("200", finish.transform.Find("right_Label_5").GetComponent<UILabel>().text);
        // The save's gold must have grown by at least the 200 shown, so any other gold gained in
        // the battle doesn't fail the check.
        Assert.True(PlayerStoreData.Instance.Gold >= gold + 200);
        Assert.Equal("50", finish.transform.Find("right_Label_4").GetComponent<UILabel>().text);
        Assert.True(PlayerStoreData.Instance.Level > level);
        // Map 101 is recorded as finished and no try-out gun is left set.
        Assert.Equal(101, PlayerStoreData.Instance.maxFinishedMapID);
        Assert.Equal(0, PlayerStoreData.Instance.FirstPlayTryGunID);

        Game.Click("UI Root/Camera/BattleFinishMonoView/Btn_ok");
        EngineHost.RunFrames(30);
        Assert.Equal("SelectHero", Application.loadedLevelName);
    }

    [Fact]
    public void ZombiesSpawnChaseAndHurtAPlayerWhoDoesNotShoot()
    {
        StartFirstBattle();
        // Runs 600 frames with no input; by then the zombies must have reached the hero and hurt
        // him.
        EngineHost.RunFrames(600);
        GameObject player = CommonFunction.getMainPlayer();
        CharacterStatus status = player.GetComponent<CharacterStatus>();
        Assert.True(status.CurrentHp < status.MaxHp);
        Assert.Contains(GameData.battleSceneManager.spawnManager.aliveZombies,
            z => Vector3.Distance(z.transform.position, player.transform.position) < 2.5f);
        Assert.Equal(0, TaskModule.Instance.SceneKills);
    }

    [Fact]
    public void DeathOffersResurrectionAndGivingUpLeavesTheBattle()
    {
        // Left idle for 1500 frames on map 101, the hero must be dead and the resurrection window
        // open.
        StartMap(101, "scene_1");
        EngineHost.RunFrames(1500);
        Assert.True(CommonFunction.isPlayerDead(CommonFunction.getMainPlayer()));
        GameObject resurrection = Window("ResurrectionView");
        Assert.True(resurrection.activeInHierarchy);

        Game.Click("UI Root/Camera/ResurrectionView/btn_Close");
        EngineHost.RunFrames(10);
        Assert.Equal("SelectLevel", Application.loadedLevelName);
    }

    [Fact]
    public void ReviveForDiamondsPutsTheFallenHeroBackInTheBattle()
    {
        StartMap(101, "scene_1");
        EngineHost.RunFrames(1500);
        GameObject player = CommonFunction.getMainPlayer();
        Assert.True(CommonFunction.isPlayerDead(player));
        // Diamonds are read before reviving so that the exact cost can be checked.
        int diamond = PlayerStoreData.Instance.Diamond;

        Game.Click("UI Root/Camera/ResurrectionView/btn_Resurrection");
        EngineHost.RunFrames(30);
        Assert.False(CommonFunction.isPlayerDead(player));
        Assert.False(Window("ResurrectionView").activeInHierarchy);
        Assert.Equal(diamond - CsConst.BASE_RESURRECTION_COST, PlayerStoreData.Instance.Diamond);
        Assert.Equal("scene_1", Application.loadedLevelName);
        // The HUD shows the revived hero's HP over his maximum.
        CharacterStatus status = player.GetComponent<CharacterStatus>();
        // The HUD label is "current/max"; for example, a hero at 300 of 300 reads "300/300".
        Assert.Equal(status.CurrentHp + "/" + status.MaxHp, GameData.battleSceneNGUI.labCurrentHp.text);
        // The battle goes on: time runs and the hero fires again.
        EngineHost.RunFrames(120);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(player.GetComponent<PadInput>().enabled);
        int kills = TaskModule.Instance.SceneKills;
        // The bound is the kill count read just before, so the first new kill ends the loop.
        HoldFire(() => TaskModule.Instance.SceneKills > kills, 60);
        Assert.True(TaskModule.Instance.SceneKills > kills);
    }

    [Fact]
    public void AFireBottleBoughtInTheBattleShopBurnsTheZombiesAroundWhereItLandsThenBurnsOut()
    {
        StartMap(101, "scene_1");
        var thrown = CatchExceptions();
        // Opens the shop, clicks the two buttons of the shop item at that path, then clicks the
        // background to close the shop.
        Game.Click("UI Root/Camera/Anchor/MainPanel/btnShop");
        EngineHost.RunFrames(5);
        Game.Click("UI Root/Camera/BattleShopMonoView/UIGridShop/BattleShopItem(Clone)#1/bt1");
        Game.Click("UI Root/Camera/BattleShopMonoView/UIGridShop/BattleShopItem(Clone)#1/bt2");
        Game.Click("UI Root/Camera/BattleShopMonoView/BG");
        // Waits up to 60 steps of 10 frames for a zombie within 6 units of where the hero stands.
        Vector3 hero = CommonFunction.getMainPlayer().transform.position;
        for (int i = 0; i < 60 && !GameData.battleSceneManager.spawnManager.aliveZombies.Any(z => Vector3.Distance(z.transform.position, hero) < 6f); i++)
            EngineHost.RunFrames(10);
        // Snapshots the zombies and their health before the throw; Zip later pairs each zombie
        // with its earlier health, so one burnt zombie is enough to pass.
        EnemyStatus[] zombies = GameData.battleSceneManager.spawnManager.aliveZombies.Select(z => z.GetComponent<EnemyStatus>()).ToArray();
        float[] health = zombies.Select(z => z.currentHealth).ToArray();

        Game.Click("UI Root/Camera/Anchor/MainPanel/Item0");
        EngineHost.RunFrames(60);
        GameObject fire = Game.Find("FireBurn(Clone)");
        Assert.True(fire.activeSelf);
        // Within 60 frames the thrown bottle is back in the pool while its fire still burns.
        Assert.True(GamePool.inGCPool(Game.Find("GamePool/ItemSkill_2001(Clone)")));
        Assert.Contains(true, zombies.Zip(health, (z, before) => z.currentHealth < before));
        EngineHost.RunFrames(150);
        // After 150 more frames the fire itself is back in the pool.
        Assert.True(GamePool.inGCPool(fire));
        Assert.Empty(thrown);
    }

    [Fact]
    public void ALandmineTakenAgainFromThePoolArmsAndGoesOffAgain()
    {
        StartMap(101, "scene_1");
        var thrown = CatchExceptions();
        EngineHost.RunFrames(90);
        for (int i = 0; i < 2; i++)
        {
            // Each round takes the first zombie whose collider is enabled, rather than one kept
            // from the round before.
            GameObject zombie = GameData.battleSceneManager.spawnManager.aliveZombies.First(z => z.collider.enabled);
            // The second spawn can get back the mine that went off in the first round, since
            // despawned objects are reused. The two mines are placed at z 30 and then z 10.
            GameObject mine = GamePool.spawn("Skill/Landmine", true);
            mine.transform.position = new Vector3(30, 0, 30 - 20 * i);
            // The mine gets 40 frames before a zombie is moved onto it.
            EngineHost.RunFrames(40);
            zombie.transform.position = mine.transform.position;
            EngineHost.RunFrames(2);
            // Within 2 frames of the zombie arriving, the mine must have gone off and returned to
            // the pool.
            Assert.True(GamePool.inGCPool(mine));
        }
        Assert.Empty(thrown);
    }

    [Fact]
    public void ADefendBattleLostWhileTheHeroFiresEndsWithNoException()
    {
        StartMap(102, "scene_1");
        var thrown = CatchExceptions();
        // Two kills first, so the battle is well under way.
        HoldFire(() => TaskModule.Instance.SceneKills >= 2, 60);
        // A fire finger is held down through the loss, so the battle ends while the hero is
        // shooting.
        int finger = Input.HostTouchDown(800, 200);
        EngineHost.RunFrames(5);
        GameObject zombie = GameData.battleSceneManager.spawnManager.aliveZombies.First();
        // One huge hit, dealt as from a live zombie, destroys the turret and loses the battle.
        GameObject.Find("DefendTurret").GetComponent<DefendTurret>().OnDamageApplying(1000000, zombie);
        EngineHost.RunFrames(90);
        Input.HostTouchUp(finger);
        Assert.True(Window("BattleFinishMonoView").activeInHierarchy);
        Assert.Empty(thrown);
    }

    [Fact]
    public void PauseButtonStopsTheBattleAndContinueGoesOn()
    {
        StartMap(101, "scene_1");
        Game.Click("UI Root/Camera/Anchor/MainPanel/btnPause");
        EngineHost.RunFrames(5);
        Assert.True(Window("BattlePauseMonoView").activeInHierarchy);
        Assert.Equal(0f, Time.timeScale);
        // Time.time must not move over 30 paused frames.
        float time = Time.time;
        EngineHost.RunFrames(30);
        Assert.Equal(time, Time.time);

        Game.Click("UI Root/Camera/BattlePauseMonoView/Btn_continue");
        EngineHost.RunFrames(10);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Time.time > time);
    }

    [Fact]
    public void ShopButtonOpensTheBattleShop()
    {
        StartMap(101, "scene_1");
        Game.Click("UI Root/Camera/Anchor/MainPanel/btnShop");
        EngineHost.RunFrames(5);
        Assert.True(Window("BattleShopMonoView").activeInHierarchy);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void GunButtonListsTheOwnedGunsAndClosingResumes()
    {
        StartMap(101, "scene_1");
        // Buying gun 71 adds to gunPack, and the list must show one row for each owned gun.
        PlayerStoreData.Instance.BuyGun(71);
        Game.Click("UI Root/Camera/Anchor/MainPanel/btnGunList");
        EngineHost.RunFrames(5);
        GameObject shop = Window("BattleGunShopMonoView");
        Assert.True(shop.activeInHierarchy);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(PlayerStoreData.Instance.gunPack.Count, shop.transform.Find("UIGridShop").childCount);

        Game.Click("UI Root/Camera/BattleGunShopMonoView/BG");
        EngineHost.RunFrames(10);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void EscapeIsWonAtTheDestination()
    {
        StartMap(103, "scene_1");
        GameObject player = CommonFunction.getMainPlayer();
        // Moves the hero straight onto the Destination object of escape map 103.
        player.transform.position = GameObject.Find("Destination").transform.position;
        EngineHost.RunFrames(200);
        Assert.True(Window("BattleFinishMonoView").activeInHierarchy);
        Assert.True(GlobalPlayerInfo.instance.lastMissionSuccess);
    }

    /// <summary>Entered straight from hero select, as the endless button does.</summary>
    [Fact]
    public void TheHeroShownOnHeroSelectComesBackFromThePoolAsTheBattlesPlayerOnItsOwnLayer()
    {
        StartMap(101, "scene_1", from: "SelectHero");
        GameObject player = CommonFunction.getMainPlayer();
        Assert.Equal(LayerMask.NameToLayer("myPlayer"), player.layer);
        // A bullet ray cast forward from one unit above the hero's position must not hit the hero
        // himself.
        RaycastHit hit = CommonFunction.GetBulletHit(player.transform.position + Vector3.up, Vector3.forward);
        Assert.NotEqual(player.transform, hit.transform);
    }

    [Fact]
    public void EndlessKillsScoreAndWhenThePlayerDiesThePointsGoToTheRecordAndTheRanking()
    {
        StartMap(1101, "scene_11", GameMode.EndlessChallenge);
        // Three kills give the points checked next; the hero is then left idle for 3000 frames
        // until he dies.
        HoldFire(() => TaskModule.Instance.SceneKills >= 3, 60);
        int points = TaskModule.Instance.ScenePoints;
        Assert.True(points > 0);
        EngineHost.RunFrames(3000);
        Assert.True(Window("BattleFinishMonoView").activeInHierarchy);

        Game.Click("UI Root/Camera/BattleFinishMonoView/Btn_ok");
        // After OK, the record must hold no fewer points than were counted mid-battle, and the
        // ranking's score must equal that record.
        Assert.True(PlayerStoreData.Instance.SelectedChar.endlessRecord.points >= points);
        Assert.Equal(PlayerStoreData.Instance.SelectedChar.endlessRecord.points, (int)RankListManager.instance.score);
    }

    [Fact]
    public void EndlessGoesOnWithItsFirstWavesAgainAfterItsLastOne()
    {
        StartMap(1101, "scene_11", GameMode.EndlessChallenge);
        var thrown = CatchExceptions();
        // 100000 HP keeps the hero alive through every wave.
        CommonFunction.getMainPlayer().GetComponent<CharacterStatus>().CurrentHp = 100000;
        ZombieSpawnManager spawner = GameData.battleSceneManager.spawnManager;
        ZombieEndlessWaveSpawn waves = spawner.GetComponent<ZombieEndlessWaveSpawn>();
        int waveCount = spawner.waveData.zombieWaves.Count;
        // Each step kills every alive zombie and runs 30 frames. The loop ends once one wave past
        // the last has played, or after 200 steps.
        for (int i = 0; i < 200 && waves.playedWaveCount <= waveCount; i++)
        {
            // ToArray iterates a copy, so changes to the live list while damage is applied don't
            // disturb the loop.
            foreach (GameObject zombie in spawner.aliveZombies.ToArray())
                DamageManager.instance.applyDamage(zombie, new BulletInfo { dmg = 1000000, shooter = CommonFunction.getMainPlayer() });
            EngineHost.RunFrames(30);
        }
        // Exactly waveCount + 1 waves: after the last wave, the next one played starts the list
        // again.
        Assert.Equal(waveCount + 1, waves.playedWaveCount);
        Assert.Empty(thrown);
    }

    /// <summary>A pickup of the drop table, dropped where the hero stands, as a killed zombie drops it.</summary>
    static GameObject DropAtHero(int itemID)
    {
        // Fails unless some drop table lists the item, so tests drop only items that zombies can
        // drop.
        Assert.Contains(StaticGameData.DropItemObjMap.Values, o => o.DropItems.Exists(d => d.ItemID == itemID));
        // A bare DropItem on a new object at the hero's position takes the place of the killed
        // zombie.
        DropItem zombie = new GameObject("Zombie").AddComponent<DropItem>();
        zombie.transform.position = CommonFunction.getMainPlayer().transform.position;
        GameObject drop = zombie.CreateItemDrop(itemID);
        // Gives the hero 5 frames to pick up the drop.
        EngineHost.RunFrames(5);
        return drop;
    }

    /// <summary>
    /// Sums the gold asked for instead of dropping it, so a test can read the amount directly.
    /// </summary>
    class GoldDrops : DropItemMethodBase
    {
        public int gold;
        public GoldDrops(DropItem dropScript) : base(dropScript) {}
        public override void TryDropGold(int goldAmount) { gold += goldAmount; }
    }

    [Fact]
    public void AnObjectWithNoDropTableStillDropsItsGold()
    {
        StartMap(101, "scene_1");
        DropItem box = new GameObject("Box").AddComponent<DropItem>();
        box.itemName = "Box";
        // goldProb 1 and ActualDropGold 16 make the drop certain and give it a known amount.
        box.goldProb = 1;
        box.ActualDropGold = 16;
        GoldDrops drops = new GoldDrops(box);
        box.dropMethod = drops;
        box.OnDropItem();
        Assert.Equal(16, drops.gold);
    }

    [Fact]
    public void DroppedPickupsAreEatenForTheirEffect()
    {
        // Roy, whose try-out gun the gun pickup holds.
        StartMap(101, "scene_1", setUp: () => PlayerStoreData.Instance.selectedCharID = 2);
        GameObject hero = CommonFunction.getMainPlayer();
        CharacterStatus status = hero.GetComponent<CharacterStatus>();
        PlayerBuffManager buffs = hero.GetComponent<PlayerBuffManager>();

        // Starts 150 HP below maximum. Pickup 2101 must add 100, giving max - 50, and is inactive
        // afterwards.
        status.CurrentHp = status.MaxHp - 150;
        Assert.False(DropAtHero(2101).activeSelf);
        Assert.Equal(status.MaxHp - 50, status.CurrentHp);
        int maxHp = status.MaxHp;
        DropAtHero(2102);
        Assert.True(buffs.HasBuff(PlayerBuff.ExtraHp));
        Assert.True(status.MaxHp > maxHp);
        DropAtHero(2106);
        Assert.True(buffs.HasBuff(PlayerBuff.GatherGold));
        // Pickup 2105 changes the main player, so getMainPlayer is read again and must give
        // Roy-Double with gun 41.
        DropAtHero(2105);
        Assert.Equal("Roy-Double", CommonFunction.getMainPlayer().name);
        Assert.Equal(41, CommonFunction.getMainPlayer().GetComponent<CharacterStatus>().gamingCharData.gunID);
    }

    [Fact]
    public void AGoldBuffRaisesTheGoldThatTheHeroCollects()
    {
        StartMap(101, "scene_1");
        PlayerController hero = CommonFunction.getMainPlayer().GetComponent<PlayerController>();
        // With ExtraGold at 0.5, collecting 100 adds 100 + 100 × 0.5 = 150.
        hero.OnTryAddBuff(PlayerBuff.ExtraGold, 10, 0.5f);
        int gold = PlayerStoreData.Instance.Gold;

        hero.OnTryCollectGold(100);
        Assert.Equal(gold + 150, PlayerStoreData.Instance.Gold);
    }

    [Fact]
    public void TheCoverOfATrialGunClosesItselfForEverySuitcase()
    {
        StartMap(203, "scene_2", setUp: () => PlayerStoreData.Instance.Level = 10);
        for (int i = 0; i < 2; i++)
        {
            // Each round's suitcase must show TempCover and then have it back in the pool after 90
            // frames. A further 360 frames pass before the second suitcase.
            DropAtHero(2107);
            GameObject cover = Game.Find("UI Root/Camera/Anchor/MainPanel/TempCover");
            Assert.True(cover.activeSelf);
            EngineHost.RunFrames(90);
            Assert.True(GamePool.inGCPool(cover));
            EngineHost.RunFrames(30 * 12);
        }
    }

    [Fact]
    public void TheSuitcaseOfTheBossMapLendsItsGunToAWeakerOneAndPaysAStrongerOne()
    {
        StartMap(203, "scene_2", setUp: () => PlayerStoreData.Instance.Level = 10);
        // The first suitcase swaps the hero for the firegun version, and the battle manager's
        // player must be that new object.
        DropAtHero(2107);
        GameObject hero = CommonFunction.getMainPlayer();
        Assert.Equal("Coken-firegun", hero.name);
        Assert.Same(hero, GameData.battleSceneManager.player);
        var thrown = CatchExceptions();
        // The condition is always false, so the hero fires all 3 steps, 90 frames.
        HoldFire(() => false, 3);
        EngineHost.RunFrames(30);
        Assert.Contains(GameData.battleSceneManager.spawnManager.aliveZombies, z => z.GetComponent<EnemyStatus>().currentHealth < z.GetComponent<EnemyStatus>().MaxHP);
        Assert.Empty(thrown);
        Assert.True(GameData.battleSceneNGUI.ExperWeaponTime.gameObject.activeInHierarchy);
        // 330 frames later the loan has ended: the pistol is back, time runs normally and the
        // timer is hidden.
        EngineHost.RunFrames(30 * 11);
        Assert.Equal("Coken-Pistol", CommonFunction.getMainPlayer().name);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(GameData.battleSceneNGUI.ExperWeaponTime.gameObject.activeInHierarchy);

        // With the default gun at grade 4, another suitcase must pay ReimburseGold and leave the
        // pistol in place.
        PlayerStoreData.Instance.GetGun(GameConstants.DefaultGunID).grade = 4;
        int gold = PlayerStoreData.Instance.Gold;
        DropAtHero(2107);
        Assert.Equal(gold + CsConst.ReimburseGold, PlayerStoreData.Instance.Gold);
        Assert.Equal("Coken-Pistol", CommonFunction.getMainPlayer().name);
    }
}
