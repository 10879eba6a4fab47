/*
 * Tests of enemy shot patterns, turrets, the tower, boss phases, laser, lightning and bullet
 * pooling. Most tests start from Quiet, which leaves only the enemies a test spawns itself through
 * the shared "myPool" pool. The engine is advanced by single ticks or by seconds. AssertLayout
 * then checks bullet offsets from the shooter, and AssertHoming checks bullet headings toward the
 * plane. Spawning and despawning go through the same pool, so a despawned object can come back as
 * the next spawn of its prefab.
 */
using System;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

/// <summary>Enemy shot patterns, turrets, towers, the boss's phases, laser, lightning and the pooled bullets.</summary>
public class EnemyAttackTests
{
    static SpawnPool Pool => PoolManager.Pools["myPool"];

    /// <summary>A level with no waves, no tower, the plane's guns quiet and no bullets on the field.</summary>
    static Scenes.Level Quiet(PlayerType plane = PlayerType.PlayerPlane1)
    {
        Scenes.Level level = World.StartLevel(1, plane);
        // Stopping the wave coroutines keeps any other enemies from appearing.
        level.waveController.StopAllCoroutines();
        // The tower is hidden so that its shots and laser do not mix with the bullets being
        // measured.
        level.tower.gameObject.SetActive(false);
        Player(level).GetComponent<Plane1BulletController>().stopShot();
        // Bullets already in flight from either side are returned to the pool, so the counts start
        // from the spawned shooter alone.
        foreach (GameObject b in GameObject.FindGameObjectsWithTag("EnemyBullet").Concat(GameObject.FindGameObjectsWithTag("PlayerBullet")))
            Pool.Despawn(b.transform);
        return level;
    }

    static Transform Player(Scenes.Level level) => level.gameDataManager.getPlayerInstance();

    /// <summary>
    /// The bullet prefab is taken from the plane's first Type1 shot, so a spawned copy behaves like
    /// the plane's own bullet.
    /// </summary>
    static GameObject PlayerBullet(Scenes.Level level) =>
        Player(level).GetComponent<Plane1BulletController>().Type1Shots[0].GetComponent<UbhBaseShot>()._BulletPrefab;

    /// <summary>
    /// The enemy prefab is found by exact name; First throws if none matches. Height is always 0
    /// because play happens on the x-z plane.
    /// </summary>
    static Transform Spawn(Scenes.Level level, string name, float x, float z) =>
        Pool.Spawn(level.waveController.EnemyPrefabs.First(e => e.name == name), new Vector3(x, 0f, z), Quaternion.identity);

    /// <summary>
    /// Distance is measured from the shooter's current position, so moving the shooter changes
    /// which bullets count.
    /// </summary>
    static GameObject[] Bullets(Transform shooter, float within) => GameObject.FindGameObjectsWithTag("EnemyBullet")
        .Where(b => (b.transform.position - shooter.position).magnitude < within).ToArray();

    /// <summary>The enemy bullets within 6 of the shooter sit at these offsets from it (x, z), in any order.</summary>
    static void AssertLayout(Transform shooter, params float[] xz)
    {
        // Both lists are sorted by x rounded to 0.1 and then by z, so bullets in the same column
        // pair up by height; each pair must then lie within 0.1 of each other.
        Vector3[] actual = Bullets(shooter, 6f).Select(b => b.transform.position - shooter.position)
            .OrderBy(d => Math.Round(d.x, 1)).ThenBy(d => d.z).ToArray();
        // The numbers are read in (x, z) pairs; integer division drops any odd trailing value.
        var expected = Enumerable.Range(0, xz.Length / 2).Select(i => new Vector3(xz[2 * i], 0f, xz[2 * i + 1]))
            .OrderBy(d => Math.Round(d.x, 1)).ThenBy(d => d.z).ToArray();
        Assert.True(expected.Length == actual.Length && expected.Zip(actual).All(p => (p.First - p.Second).magnitude < 0.1f),
            "expected " + string.Join(" ", expected) + " got " + string.Join(" ", actual));
    }

    /// <summary>
    /// Atan2(dx, dz) measures the heading from +z toward +x, like the y rotation, and Repeat maps
    /// it into 0..360: a target straight down -z gives 180, one along +x gives 90.
    /// </summary>
    static float AngleTo(Vector3 from, Vector3 to) => Mathf.Repeat(Mathf.Atan2(to.x - from.x, to.z - from.z) * Mathf.Rad2Deg, 360f);

    /// <summary>Every bullet near the shooter is flying and heads for the plane.</summary>
    static void AssertHoming(Transform shooter, Transform player)
    {
        GameObject[] bullets = Bullets(shooter, 6f);
        Assert.NotEmpty(bullets);
        // DeltaAngle handles the wrap at 360, so a heading of 359 against a bearing of 1 counts as
        // 2 degrees off.
        Assert.All(bullets, b => Assert.InRange(Mathf.DeltaAngle(b.transform.rotation.eulerAngles.y, AngleTo(b.transform.position, player.position)), -4f, 4f));
    }

    [Fact]
    public void LinearNwayShotFiresTwoLanesStraightDown()
    {
        Scenes.Level level = Quiet();
        Transform enemy = Spawn(level, "smallplane1", -2f, 3f);
        Engine.Tick();
        // One tick after spawning, two bullets sit 0.3 to each side at the shooter's height; one
        // second later both are 3 lower.
        AssertLayout(enemy, -0.3f, 0f, 0.3f, 0f);
        Engine.Run(1f);
        AssertLayout(enemy, -0.3f, -3f, 0.3f, -3f);
    }

    [Fact]
    public void NwayDoublePrefabShotFansFiveWaysWithTheSecondPrefabInTheMiddle()
    {
        Scenes.Level level = Quiet();
        Transform enemy = Spawn(level, "smallplane2", -2f, 3f);
        Engine.Tick();
        Engine.Run(1f);
        // Five bullets at distance 3 fan at 0, ±15 and ±30 degrees: 3·sin15 ≈ 0.78, 3·cos15 ≈ 2.9,
        // 3·sin30 = 1.5, 3·cos30 ≈ 2.6.
        AssertLayout(enemy, -1.5f, -2.6f, -0.78f, -2.9f, 0f, -3f, 0.78f, -2.9f, 1.5f, -2.6f);
        // Sorted left to right, the outer two come from the first prefab and the middle three from
        // the second; the "(Clone)" suffix is stripped before comparing names.
        Assert.Equal(new[] { "EnemyBullet", "EnemyBullet2", "EnemyBullet2", "EnemyBullet2", "EnemyBullet" },
            Bullets(enemy, 5f).OrderBy(b => b.transform.position.x).Select(b => b.name.Replace("(Clone)", "")));
    }

    [Fact]
    public void HomingMissileShotSpreadsBesideTheShooterThenHomesOnThePlane()
    {
        Scenes.Level level = Quiet();
        Transform enemy = Spawn(level, "smallplane3", -2f, 3f);
        Engine.Tick();
        Engine.Run(0.9f);
        // At 0.9 s the two missiles sit 1.3 to each side and 2.5 below the shooter; 1.1 s later
        // they must be heading for the plane.
        AssertLayout(enemy, -1.3f, -2.5f, 1.3f, -2.5f);
        Engine.Run(1.1f);
        AssertHoming(enemy, Player(level));
    }

    [Fact]
    public void HomingMissilesWithNoTargetAndNoTagLookupStillFire()
    {
        Scenes.Level level = Quiet();
        Transform enemy = Spawn(level, "smallplane3", -2f, 3f);
        // With tag lookup off and no target set, the missiles have nothing to home on.
        enemy.GetComponentInChildren<UbhHomingMissileShot>()._SetTargetFromTag = false;
        Engine.Tick();
        Engine.Run(0.9f);
        AssertLayout(enemy, -1.3f, -2.5f, 1.3f, -2.5f);
        Engine.Run(1.1f);
        // Only bullets still within 6 of the shooter are checked, and each of them must be above
        // 2.4 below it.
        Assert.All(Bullets(enemy, 6f), b => Assert.True(b.transform.position.z > enemy.position.z - 2.4f));
    }

    [Fact]
    public void HomingPathShotGlidesToItsFirePointsThenHomesOnThePlane()
    {
        Scenes.Level level = Quiet();
        Transform enemy = Spawn(level, "middleplane2", -2f, 3f);
        Engine.Tick();
        Engine.Run(0.5f);
        // The bullets reach half their glide at 0.5 s and their fire points at ±0.8, -0.3 at 1 s.
        AssertLayout(enemy, -0.4f, -0.15f, 0.4f, -0.15f);
        Engine.Run(0.5f);
        AssertLayout(enemy, -0.8f, -0.3f, 0.8f, -0.3f);
        Engine.Run(1f);
        AssertHoming(enemy, Player(level));
    }

    [Fact]
    public void LinearPathMissleShotGlidesToItsFirePointsThenFliesStraightDown()
    {
        Scenes.Level level = Quiet();
        Transform enemy = Spawn(level, "middleplane1", -2f, 3f);
        Engine.Tick();
        Engine.Run(1f);
        AssertLayout(enemy, -0.8f, -0.3f, 0.8f, -0.3f);
        Engine.Run(1f);
        // One second after reaching their fire points, both missiles are 3 lower, moving straight
        // down.
        AssertLayout(enemy, -0.8f, -3.3f, 0.8f, -3.3f);
    }

    [Fact]
    public void LinearMissleShotFormsSixThenFliesStraightDown()
    {
        Scenes.Level level = Quiet();
        Transform boss = Spawn(level, "boss1", 0f, 6f);
        UbhShotCtrl[] shots = boss.GetComponent<EnemyDefinition>()._BossShot;
        // The boss's first-phase shot is turned off, and the third shot is then started by hand.
        shots[0].gameObject.SetActive(false);
        Engine.Run(2f);
        shots[2].gameObject.SetActive(true);
        shots[2].StartShotRoutine();
        Engine.Run(1f);
        // Six missiles form two at ±2 level with the boss and four at ±1 and ±3 one unit below;
        // one second later all six are 3 lower.
        AssertLayout(boss, -2f, 0f, 2f, 0f, -1f, -1f, 1f, -1f, -3f, -1f, 3f, -1f);
        Engine.Run(1f);
        AssertLayout(boss, -2f, -3f, 2f, -3f, -1f, -4f, 1f, -4f, -3f, -4f, 3f, -4f);
    }

    [Fact]
    public void TurretAimsAtThePlaneAndFiresOnlyWhileOnScreen()
    {
        Scenes.Level level = Quiet();
        Transform enemy = Spawn(level, "smallplane2", -2f, 3f), turret = enemy.GetComponentInChildren<LookUPTest>().transform;
        Engine.Tick();
        Engine.Tick();
        // After two ticks the turret's yaw must be within 1 degree of the bearing to the plane.
        Assert.InRange(Mathf.DeltaAngle(turret.rotation.eulerAngles.y, AngleTo(turret.position, Player(level).position)), -1f, 1f);
        Assert.Equal(5, Bullets(enemy, 1f).Length);
        // At z 12 the enemy counts as off screen; over 3 s no bullet may appear within 3 of it.
        enemy.position = new Vector3(-2f, 0f, 12f);
        Engine.Run(3f);
        Assert.Empty(Bullets(enemy, 3f));
        // Back on screen, one tick is enough for the next five-way volley.
        enemy.position = new Vector3(-2f, 0f, 3f);
        Engine.Tick();
        Assert.Equal(5, Bullets(enemy, 1f).Length);
    }

    [Fact]
    public void TowerTurnsWithItsTurretAndDiesInPlace()
    {
        Scenes.Level level = World.StartLevel();
        Transform tower = level.tower.transform, player = Player(level);
        Transform towerBase = tower.GetComponentInChildren<ChangeTowerRotate>().transform;
        Engine.Run(0.1f);
        // The tower's base turns to the plane's bearing within 0.1 s.
        Assert.InRange(Mathf.DeltaAngle(towerBase.rotation.eulerAngles.y, AngleTo(tower.position, player.position)), -1f, 1f);
        player.position = new Vector3(3f, 0f, -4f);
        Engine.Run(0.1f);
        // With the plane moved, the base turns to yaw 180, straight down -z.
        Assert.InRange(Mathf.DeltaAngle(towerBase.rotation.eulerAngles.y, 180f), -1f, 1f);
        LookUPTest turret = tower.GetComponentInChildren<LookUPTest>();
        // Once the turret stops tracking and is set to 30 degrees, the base follows the turret,
        // not the plane.
        turret.isLookAt = false;
        turret.transform.rotation = Quaternion.Euler(0f, 30f, 0f);
        Engine.Run(0.1f);
        Assert.InRange(Mathf.DeltaAngle(towerBase.rotation.eulerAngles.y, 30f), -1f, 1f);
        Assert.Contains(level.tower, level.gameDataManager.EnemyList);
        int score = GameDataSingleton.Instance.getTotalScore();
        // 9 damage leaves the tower standing and 1 more destroys it, for a total of 10. Its death
        // removes it from EnemyList, adds 500 to the score and leaves an explosion at its
        // position.
        level.tower.TakeDamage(9);
        Assert.True(tower.gameObject.activeSelf);
        level.tower.TakeDamage(1);
        Assert.False(tower.gameObject.activeSelf);
        Assert.DoesNotContain(level.tower, level.gameDataManager.EnemyList);
        Assert.Equal(score + 500, GameDataSingleton.Instance.getTotalScore());
        Assert.Contains(GameObject.FindGameObjectsWithTag("Explosion"), e => e.name == "Explosion(Clone)" && e.transform.position.Equals(tower.position));
    }

    [Fact]
    public void BossChangesPhaseAtEachPhaseHPWithItsBarAnimationAndNextShot()
    {
        Scenes.Level level = Quiet();
        Transform boss = Spawn(level, "boss1", 2.5f, 4f);
        Killable killable = boss.GetComponent<Killable>();
        EnemyDefinition ed = boss.GetComponent<EnemyDefinition>();
        UIProgressBar bar = level.waveController.BossHPProgressBar;
        Engine.Tick();
        // At the start only the first of the four boss shots is active.
        Assert.Equal(new[] { true, false, false, false }, ed._BossShot.Select(s => s.gameObject.activeSelf));
        killable.TakeDamage(249);
        Assert.Equal(BossStatus.Status1, ed.bossStatus);
        Assert.True(bar.gameObject.activeSelf);
        // 249 damage leaves the bar at 0.751, that is 1 − 249/1000, so the boss has 1000 HP and
        // changes phase every 250.
        Assert.Equal(0.751f, bar.value, 3);
        string[] clips = { "action1", "action2", "action2" };
        for (int phase = 1; phase < 4; phase++)
        {
            // The first pass adds 1 damage to reach 250; the later passes add 250 each. After
            // each, the bar reads 1 − phase/4, every shot is off, and that phase's clip plays.
            killable.TakeDamage(phase == 1 ? 1 : 250);
            Assert.Equal((BossStatus)phase, ed.bossStatus);
            Assert.True(killable.EnemyAnimation.IsPlaying(clips[phase - 1]));
            Assert.Equal(1f - phase / 4f, bar.value, 3);
            Assert.All(ed._BossShot, s => Assert.False(s.gameObject.activeSelf));
            // RunUntil reports whether the condition came true within the time, here whether the
            // next shot switches on within 1.5 s.
            Assert.True(Engine.RunUntil(() => ed._BossShot[phase].gameObject.activeSelf, 1.5f));
            Engine.Tick();
            // After one more tick, the new shot must be the only active one and must already have
            // bullets close to the boss.
            Assert.Equal(new[] { phase }, Enumerable.Range(0, 4).Where(i => ed._BossShot[i].gameObject.activeSelf));
            Assert.NotEmpty(Bullets(boss, 0.9f));
        }
        int score = GameDataSingleton.Instance.getTotalScore();
        // The last 250 brings the total to 1000: the boss is gone, the bar is empty and the score
        // rises by 10000.
        killable.TakeDamage(250);
        Assert.False(boss.gameObject.activeSelf);
        Assert.Equal(0f, bar.value);
        Assert.Equal(score + 10000, GameDataSingleton.Instance.getTotalScore());
    }

    [Fact]
    public void APooledBossComesBackWithFullPhaseHPAndLeavesTheEnemyListWhenDespawned()
    {
        Scenes.Level level = Quiet();
        Transform boss = Spawn(level, "boss1", 2.5f, 4f);
        Killable killable = boss.GetComponent<Killable>();
        killable.TakeDamage(240);
        Pool.Despawn(boss);
        // Despawning must take the boss out of EnemyList; the next spawn reuses the same instance
        // and must list it once.
        Assert.DoesNotContain(killable, level.gameDataManager.EnemyList);
        Assert.Same(boss, Spawn(level, "boss1", 2.5f, 4f));
        Assert.Single(level.gameDataManager.EnemyList, k => k == killable);
        // If the earlier 240 damage had carried over, these 20 would bring the total to 260, past
        // the 250 phase mark.
        killable.TakeDamage(20);
        Assert.Equal(BossStatus.Status1, boss.GetComponent<EnemyDefinition>().bossStatus);
    }

    [Fact]
    public void LaserAndLightningMakeTheirArcWithoutAGlobalSpaceParent()
    {
        Scenes.Level level = World.StartLevel(1, PlayerType.PlayerPlane3);
        LightningBullet lightning = Player(level).GetComponentInChildren<LightningBullet>(true);
        level.laser.currentArc = null;
        // The arcs and their global-space parents are cleared; after one tick each arc must be
        // rebuilt and start at its own object's position.
        level.laser.globalSpaceTransform = lightning.globalSpaceTransform = null;
        lightning.gameObject.SetActive(true);
        Engine.Tick();
        Assert.Equal(level.laser.transform.position, level.laser.currentArc.shapePoints[0]);
        Assert.Equal(lightning.transform.position, lightning.currentArc.shapePoints[0]);
    }

    [Fact]
    public void LaserHurtsThePlaneOnItsLineHidesWithItsTowerAndReopensWhenTheMapComesRound()
    {
        Scenes.Level level = World.StartLevel();
        level.waveController.StopAllCoroutines();
        GameDataSingleton data = GameDataSingleton.Instance;
        int lives = data.getPlayerLife();
        Engine.Run(0.2f);
        // At its start position the plane is off the laser's line and loses no life.
        Assert.Equal(lives, data.getPlayerLife());
        // Placed 0.2 below the laser's z, the plane must lose exactly one life within 0.2 s.
        Player(level).position = new Vector3(0f, 0f, level.laser.transform.position.z - 0.2f);
        Engine.Run(0.2f);
        Assert.Equal(lives - 1, data.getPlayerLife());
        // 10 damage destroys the tower, and with it the laser hides.
        level.tower.TakeDamage(10);
        Engine.Tick();
        Assert.False(level.laser.gameObject.activeSelf);
        Assert.DoesNotContain(level.tower, level.gameDataManager.EnemyList);
        // The run continues until the map has scrolled one full length; the laser must still be
        // off at that moment, then come back within 1 s with the tower listed again.
        Engine.RunUntil(() => level.map.transform.position.z < 0.5f - level.map.mapLength, 30f);
        Assert.False(level.laser.gameObject.activeSelf);
        Assert.True(Engine.RunUntil(() => level.laser.gameObject.activeSelf, 1f));
        Assert.Contains(level.tower, level.gameDataManager.EnemyList);
        Engine.Run(0.5f);
        Assert.True(level.laser.gameObject.activeSelf);
        // The returned tower again takes a total of 10 damage to destroy.
        level.tower.TakeDamage(9);
        Assert.True(level.tower.gameObject.activeSelf);
        level.tower.TakeDamage(1);
        Assert.False(level.tower.gameObject.activeSelf);
    }

    [Fact]
    public void LightningHurtsOnlyTheFirstEnemyOnItsLineWhileItsSoundPlays()
    {
        Scenes.Level level = Quiet(PlayerType.PlayerPlane3);
        // front and behind share the line x 0 at z 2 and 5; aside sits off it at x 1.5.
        Transform front = Spawn(level, "smallplane1", 0f, 2f), behind = Spawn(level, "smallplane1", 0f, 5f), aside = Spawn(level, "smallplane1", 1.5f, 2f);
        level.ui.FillSuperBulletNow();
        Assert.True(Engine.RunUntil(() => level.ui.SuperBulletButton.activeSelf, 2f));
        level.ui.shotSuperBullet();
        LightningBullet lightning = Player(level).GetComponentInChildren<LightningBullet>();
        // The AudioSource playing the lightning's clip is found so its playback can be followed.
        AudioSource sound = SoundManager.instance.GetComponentsInChildren<AudioSource>().First(s => s.clip == lightning.bulletefx);
        Assert.True(sound.isPlaying);
        // The front enemy must die before the one behind it, which is still alive at that moment.
        Assert.True(Engine.RunUntil(() => !front.gameObject.activeSelf, 0.3f));
        Assert.True(behind.gameObject.activeSelf);
        Assert.True(Engine.RunUntil(() => !behind.gameObject.activeSelf, 0.3f));
        Assert.True(Engine.RunUntil(() => !lightning.gameObject.activeSelf, 5f));
        // The enemy off the line survives, and the sound stops once the lightning has ended.
        Assert.True(aside.gameObject.activeSelf);
        Assert.False(sound.isPlaying);
    }

    [Fact]
    public void APlayerBulletThatHitsGoesBackToThePoolWithASparkOnEveryThirdFrame()
    {
        Scenes.Level level = Quiet();
        Transform enemy = Spawn(level, "middleplane1", -2f, 3f);
        // Sparks are Explosion-tagged objects whose name starts with HitSpark.
        Func<int> sparks = () => GameObject.FindGameObjectsWithTag("Explosion").Count(e => e.name.StartsWith("HitSpark"));
        Engine.Tick();
        for (int i = 0; i < 6; i++)
        {
            int before = sparks();
            // A bullet spawned on the enemy must be back in the pool, parked at zero, one tick
            // later. A spark appears only when the frame count is a multiple of 3. The extra tick
            // makes each pass take two frames, so the six passes cover both kinds of frame.
            Transform bullet = Pool.Spawn(PlayerBullet(level), enemy.position, Quaternion.identity);
            Engine.Tick();
            Assert.False(bullet.gameObject.activeSelf);
            Assert.Equal(Vector3.zero, bullet.position);
            Assert.Equal(Time.frameCount % 3 == 0 ? before + 1 : before, sparks());
            Engine.Tick();
        }
        // The six hits are not enough to destroy this enemy.
        Assert.True(enemy.gameObject.activeSelf);
    }

    [Fact]
    public void BulletsLeavingTheViewAndSpentExplosionsGoBackToThePool()
    {
        Scenes.Level level = World.StartLevel();
        level.waveController.StopAllCoroutines();
        // The plane's lowest bullet must leave the view within 2 s; it comes back parked at zero
        // and is the instance the pool hands out next.
        GameObject shot = GameObject.FindGameObjectsWithTag("PlayerBullet").OrderBy(b => b.transform.position.z).First();
        Assert.True(Engine.RunUntil(() => !shot.activeSelf, 2f));
        Assert.Equal(Vector3.zero, shot.transform.position);
        Assert.Same(shot.transform, Pool.Spawn(PlayerBullet(level), Vector3.zero, Quaternion.identity));

        Transform enemy = Spawn(level, "smallplane1", -2f, 3f);
        Engine.Tick();
        // 3 damage is enough to destroy this enemy and leave an explosion at its position.
        enemy.GetComponent<Killable>().TakeDamage(3);
        GameObject explosion = GameObject.FindGameObjectsWithTag("Explosion").Single(e => e.transform.position.Equals(enemy.position));
        Engine.Tick();
        // DespawnEffect hides the explosion, and the pool hands the same object out again.
        explosion.GetComponentInChildren<EffectDespawn>().DespawnEffect();
        Assert.False(explosion.activeSelf);
        Assert.Same(explosion.transform, Pool.Spawn(level.explosion, Vector3.zero, Quaternion.identity));
    }
}
