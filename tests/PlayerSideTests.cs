/*
 * Drives a running level through the player's side of play and checks what the HUD, the saved game
 * data and the pooled objects show afterwards. The helpers build a quiet level, then hit the
 * plane, spawn enemies or collect supplies. Each test then steps the game clock with Engine.Run,
 * Engine.Tick or Engine.RunUntil before it asserts. Lives, bombs, score and bullet level are read
 * from the GameDataSingleton shared across scenes. Scene objects come through Scenes.Level, so a
 * test that loads another scene must read the new level's objects afterwards.
 */
using System.Linq;
using PathologicalGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

/// <summary>Death and continue, bomb, super weapon, supplies, pause and settings.</summary>
public class PlayerSideTests
{
    static GameDataSingleton Data => GameDataSingleton.Instance;
    /// <summary>
    /// Every spawn and pickup in these tests goes through the pool named "myPool", so Drop and
    /// Enemy hand back pooled Transforms, and an inactive GameObject means the object was taken
    /// back.
    /// </summary>
    static SpawnPool Pool => PoolManager.Pools["myPool"];

    /// <summary>The level with the plane in it, no waves coming and the tower off, so only the test's own things happen.</summary>
    static Scenes.Level Quiet()
    {
        // Waves are stopped and the tower is turned off before any test code runs, so each enemy,
        // bullet and drop comes only from the test.
        Scenes.Level level = World.StartLevel();
        level.waveController.StopAllCoroutines();
        level.tower.gameObject.SetActive(false);
        return level;
    }

    static Transform Plane(Scenes.Level l) => l.gameDataManager.getPlayerInstance();
    static PlayerController Pc(Scenes.Level l) => Plane(l).GetComponent<PlayerController>();
    static Plane1BulletController Guns(Scenes.Level l) => Plane(l).GetComponent<Plane1BulletController>();

    /// <summary>
    /// Spawns at a position with no rotation; callers follow it with a Tick so collisions and Start
    /// have run before they assert.
    /// </summary>
    static Transform Drop(GameObject template, Vector3 at) => Pool.Spawn(template, at, Quaternion.identity);

    /// <summary>An enemy bullet lands on the plane.</summary>
    static Transform Shoot(Scenes.Level l)
    {
        // The bullet is spawned right on the plane, so the next Tick is enough for the hit to
        // register.
        Transform bullet = Drop(l.enemyBullet, Plane(l).position);
        Engine.Tick();
        return bullet;
    }

    /// <summary>An enemy as its spawner would hand it out, standing still; its Start has run.</summary>
    static Killable Enemy(Scenes.Level l, string name, float x, float z = 3f)
    {
        // The prefab is chosen by exact name from the wave controller's list; First throws if no
        // prefab has that name.
        Transform e = Pool.Spawn(l.waveController.EnemyPrefabs.First(p => p.name == name), new Vector3(x, 0f, z), Quaternion.identity);
        Killable k = e.GetComponent<Killable>();
        // The enemy is given the first spawner as its source, as a spawned enemy would have one.
        k.Ed.SourceSpawner = l.waveController.Spawners[0].GetComponent<WaveSyncroPrefabSpawner>();
        Engine.Tick();
        return k;
    }

    /// <summary>Hits the plane each time it is back and unshielded until no life is left: the continue prompt shows.</summary>
    static Scenes.Level ShotDown(Scenes.Level l)
    {
        PlayerController pc = Pc(l);
        // The cap of 10 shots keeps the loop bounded if lives never reach zero; each pass waits up
        // to 5 seconds for the plane to be back, Alive and unshielded, because hits during respawn
        // or shield cost nothing.
        for (int shots = 0; shots < 10 && Data.getPlayerLife() > 0; shots++)
        {
            Assert.True(Engine.RunUntil(() => pc.CurrentPlayerStates == PlayerStates.Alive && !pc.isShield, 5f));
            Shoot(l);
        }
        Assert.Equal(0, Data.getPlayerLife());
        return l;
    }

    /// <summary>The supplies that kill makes appear, gems as "Gem".</summary>
    static string[] Drops(System.Action kill)
    {
        // The supplies already on screen are recorded first, so only objects that appear after
        // kill() are counted, and Gem1, Gem2 and Gem3 are all reported as "Gem".
        var before = Scenes.SupplyTags.SelectMany(GameObject.FindGameObjectsWithTag).ToList();
        kill();
        return Scenes.SupplyTags.SelectMany(GameObject.FindGameObjectsWithTag).Where(g => !before.Contains(g))
            .Select(g => g.tag.StartsWith("Gem") ? "Gem" : g.tag).ToArray();
    }

    [Fact]
    public void AHitCostsALifeThePlaneReturnsAndTheLastCountdownEndsInGameOver()
    {
        Scenes.Level l = Quiet();
        PlayerController pc = Pc(l);
        // The start position is recorded before the plane moves, so the test can check that
        // respawn puts it back there.
        Vector3 home = Plane(l).position;
        CrossPlatformInputManager.SetAxis("Horizontal", 1f);
        Engine.Run(0.2f);
        CrossPlatformInputManager.SetAxis("Horizontal", 0f);
        Assert.NotEqual(home, Plane(l).position);

        Transform bullet = Shoot(l);
        // One hit takes lives from 4 to 3, and the HUD shows one fewer icon than lives, so only
        // two of the first three icons stay on.
        Assert.Equal(3, Data.getPlayerLife());
        Assert.Equal(new[] { true, true, false }, l.ui.LifeGroup.Take(3).Select(g => g.gameObject.activeSelf));
        Assert.NotEqual(PlayerStates.Alive, pc.CurrentPlayerStates);
        Assert.False(bullet.gameObject.activeSelf);
        // The plane is back and Alive within 1.6 seconds, at its start position and with the
        // shield on.
        Engine.Run(1.6f);
        Assert.Equal(PlayerStates.Alive, pc.CurrentPlayerStates);
        Assert.Equal(home, Plane(l).position);
        Assert.True(pc.Shield.activeSelf);

        ShotDown(l);
        Assert.All(l.ui.LifeGroup, g => Assert.False(g.gameObject.activeSelf));
        Assert.True(l.ui.ConfinueConfirm.activeSelf);
        Assert.All(l.ui.ContinueTimes, t => Assert.True(t.activeSelf));
        // The countdown starts at 10, so after 1.1 seconds the label reads "9"; game over appears
        // between 10.6 and 11.6 seconds after the prompt and closes the prompt.
        Engine.Run(1.1f);
        Assert.Equal("9", l.ui.timedownLabel.text);
        Engine.Run(9.5f);
        Assert.False(l.ui.GameOverPanel.activeSelf);
        Engine.Run(1f);
        Assert.True(l.ui.GameOverPanel.activeSelf);
        Assert.False(l.ui.ConfinueConfirm.activeSelf);

        // With 1234 points, choosing not to continue loads MainMenu, where the Normal table
        // (panels[1]) shows that score with level "1-1" at the top.
        Data.AddScore(1234);
        l.ui.NoContinue();
        Engine.Tick();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal("1234", Scenes.menu.panels[1].scoreLabel[0].text);
        Assert.Equal("1-1", Scenes.menu.panels[1].levelLabel[0].text);
    }

    [Fact]
    public void ShootBoomSpendsABombAndHurtsEveryListedEnemyForTwoSeconds()
    {
        Scenes.Level l = Quiet();
        // The boss is listed first: BombKillable skips the enemy after each one it kills (see report).
        Killable boss = Enemy(l, "boss1", 3f, 4f), small = Enemy(l, "smallplane1", -3f);
        // The camera shake and the camera's start position are read before the bomb goes off, so
        // the test can check that the shake ends and the camera is put back.
        Thinksquirrel.CShake.CameraShake shake = Camera.main.GetComponent<Thinksquirrel.CShake.CameraShake>();
        Vector3 cameraHome = Camera.main.transform.position;

        l.ui.ShootBoom();
        // The bomb count goes from 4 to 3, and the bomb icons match the count, so the fourth icon
        // turns off.
        Assert.Equal(3, Data.getBombCount());
        Assert.Equal(new[] { true, true, true, false }, l.ui.Bomb.Take(4).Select(b => b.activeSelf));
        Assert.True(l.ui.isUsingBomb);
        Assert.True(shake.isShaking);
        Assert.True(Pc(l).isShield);
        Assert.False(small.gameObject.activeSelf);
        Assert.DoesNotContain(small, l.gameDataManager.EnemyList);
        // The small plane dies at once and is taken out of EnemyList, worth 100 points; the boss
        // is hurt over time, with the bar at 0.98 right away and 0.96 a quarter second later.
        Assert.Equal(100, Data.getTotalScore());
        Assert.Equal(0.98f, l.waveController.BossHPProgressBar.value, 3);
        Engine.Run(0.25f);
        Assert.Equal(0.96f, l.waveController.BossHPProgressBar.value, 3);
        // A second ShootBoom while isUsingBomb is set does not spend another bomb.
        l.ui.ShootBoom();
        Assert.Equal(3, Data.getBombCount());

        Engine.Run(1.5f);
        Assert.True(l.ui.isUsingBomb);
        Assert.Equal(0.82f, l.waveController.BossHPProgressBar.value, 3);
        Engine.Run(0.5f);
        // The bomb ends after about two seconds; the boss bar stops at 0.8 and stays there, and
        // only the boss remains in EnemyList.
        Assert.False(l.ui.isUsingBomb);
        Assert.Equal(0.8f, l.waveController.BossHPProgressBar.value, 3);
        Engine.Run(1f);
        Assert.Equal(0.8f, l.waveController.BossHPProgressBar.value, 3);
        Assert.Equal(new[] { boss }, l.gameDataManager.EnemyList);
        Assert.False(shake.isShaking);
        Assert.Equal(cameraHome, Camera.main.transform.position);

        // Four AddBomb calls take the count from 2 to 6 and turn on every bomb icon.
        for (int i = 0; i < 4; i++) l.ui.AddBomb();
        Assert.Equal(6, Data.getBombCount());
        Assert.All(l.ui.Bomb, b => Assert.True(b.activeSelf));
    }

    [Fact]
    public void TheSuperGaugeFillsItsButtonFiresItDrainsAndItRecharges()
    {
        Scenes.Level l = Quiet();
        GameUIController ui = l.ui;
        GameObject super = Guns(l).SuperShots[0];
        // From an empty gauge, the button stays hidden for the first 11 seconds and shows within
        // the next 2, so a full charge takes between 11 and 13 seconds.
        Assert.False(Engine.RunUntil(() => ui.SuperBulletButton.activeSelf, 11f));
        Assert.True(Engine.RunUntil(() => ui.SuperBulletButton.activeSelf, 2f));
        Assert.Equal(1f, ui.SuperBulletProgress.fillAmount);

        // Firing hides the button and turns on the super shot; the gauge then drains to between
        // 0.4 and 0.8 in a second, and the shot turns off within two more seconds.
        ui.shotSuperBullet();
        Assert.False(ui.SuperBulletButton.activeSelf);
        Assert.True(super.activeSelf);
        Engine.Run(1f);
        Assert.InRange(ui.SuperBulletProgress.fillAmount, 0.4f, 0.8f);
        Assert.True(super.activeSelf);
        Assert.True(Engine.RunUntil(() => !super.activeSelf, 2f));
        float empty = ui.SuperBulletProgress.fillAmount;
        // After the shot, the gauge recharges by 0.1 to 0.2 in 2 seconds, and the button stays
        // hidden until the gauge is full again.
        Engine.Run(2f);
        Assert.InRange(ui.SuperBulletProgress.fillAmount - empty, 0.1f, 0.2f);
        Assert.False(ui.SuperBulletButton.activeSelf);
    }

    [Fact]
    public void EachSupplyIsPickedUpAndCounted()
    {
        Scenes.Level l = Quiet();
        // Each supply is dropped on the plane, and one Tick is enough for it to be picked up and
        // returned to the pool.
        foreach (string tag in Scenes.SupplyTags)
        {
            Transform s = Drop(l.supplies[tag], Plane(l).position);
            Engine.Tick();
            Assert.False(s.gameObject.activeSelf, tag);
        }
        // Each gem kind and the bullet supply are counted once; the bullet level goes from 0 to 1,
        // which turns on Type1Shots[1]; lives go from 4 to 5 and bombs from 4 to 5, each lighting
        // one more icon.
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { SupplyType.Gem1, SupplyType.Gem2, SupplyType.Gem3, SupplyType.Bullet }.Select(l.gameDataManager.getSuppleCount));
        Assert.Equal(1, Data.getBulletLevel());
        Assert.True(Guns(l).Type1Shots[1].gameObject.activeSelf);
        Assert.Equal(5, Data.getPlayerLife());
        Assert.True(l.ui.LifeGroup[3].gameObject.activeSelf);
        Assert.Equal(5, Data.getBombCount());
        Assert.True(l.ui.Bomb[4].activeSelf);
    }

    [Fact]
    public void PauseResumeSettingsHandFadesAndExit()
    {
        Scenes.Level l = Quiet();
        GameUIController ui = l.ui;
        GoogleMobileAdBanner banner = GoogleMobileAd.GetBanner(1);
        CrossPlatformInputManager.SetAxis("Horizontal", 1f);
        // The horizontal input stays held while the game is paused, so the unchanged position and
        // Time.time show that the pause stops both movement and game time.
        ui.pauseGame();
        Vector3 at = Plane(l).position;
        float time = Time.time;
        Engine.Run(1f);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(ui.PausePanel.activeSelf && ui.ResumeButton.activeSelf && !ui.PauseButton.activeSelf);
        // The banner from GetBanner(1) is on screen only while the game is paused.
        Assert.True(banner.IsOnScreen);
        Assert.Equal(at, Plane(l).position);
        Assert.Equal(time, Time.time);
        ui.resumeGame();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(!ui.PausePanel.activeSelf && !ui.ResumeButton.activeSelf && ui.PauseButton.activeSelf);
        Assert.False(banner.IsOnScreen);

        ui.SettingGame();
        Assert.True(ui.SettingPanel.activeSelf);
        ui.closeSetting();
        Assert.False(ui.SettingPanel.activeSelf);
        // closeSetting and closeSettingPanel both hide the settings panel.
        ui.SettingGame();
        ui.closeSettingPanel();
        Assert.False(ui.SettingPanel.activeSelf);

        // Hand 1 puts the bomb button at LeftRightHand[2] and the super gauge at LeftRightHand[3];
        // hand 0 uses LeftRightHand[0] and [1].
        l.setting.SetLeftRightHand(1);
        Assert.Equal(1, Data.getLeftRightHand());
        Assert.Equal(ui.LeftRightHand[2].transform.position, ui.BombButton.transform.position);
        Assert.Equal(ui.LeftRightHand[3].transform.position, ui.SuperBulletProgress.transform.position);

        TweenAlpha fade = null;
        ui.CullingBGFadeOut();
        Engine.Run(0.6f);
        // The fade component is read after the fade-out has started; it reaches 0.5 alpha within
        // 0.6 seconds, and the fade-in brings it back to 0 in the same time.
        Assert.Equal(0.5f, (fade = ui.CullingBG.GetComponent<TweenAlpha>()).value, 3);
        ui.CullingBGFadeIn();
        Engine.Run(0.6f);
        Assert.Equal(0f, fade.value, 3);

        // The bullet level is raised and the game paused before exit, so the test can check that
        // ExitGame resets the level to 0 and time scale to 1.
        ui.Debug_UpgradeBullet();
        ui.pauseGame();
        ui.ExitGame();
        Engine.Tick();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, Data.getBulletLevel());
    }

    [Fact]
    public void TheContinueChoicesAndAdResultsGiveFullLivesOrOneLife()
    {
        // Each entry gives the continue action, the lives it should give and the analytics hit it
        // should log. An ad that is not loaded still gives full lives (4). A loaded ad gives 4
        // only if it is watched to the end; skipped or failed gives 1, as does declining.
        var choices = new (System.Action<GameUIController> choose, int lives, string hit)[]
        {
            (ui => ui.ClickYesContinue(), 4, "RewardedVideo/Watch But not Loaded/Level1"),
            (ui => { Advertisement.ReadyForTest(ShowResult.Finished); ui.ClickYesContinue(); }, 4, "RewardedVideo/Watch And Loaded/Level1"),
            (ui => { Advertisement.ReadyForTest(ShowResult.Skipped); ui.ClickYesContinue(); }, 1, "RewardedVideo/Watch And Loaded/Level1"),
            (ui => { Advertisement.ReadyForTest(ShowResult.Failed); ui.ClickYesContinue(); }, 1, "RewardedVideo/Watch And Loaded/Level1"),
            (ui => ui.ClickYesContinueButOne(), 1, "RewardedVideo/Not Watch/Level1"),
        };
        foreach (var (choose, lives, hit) in choices)
        {
            // Each case starts a new level and loses every life in it, so no continue count or ad
            // state carries over from the case before.
            Scenes.Level l = ShotDown(Quiet());
            choose(l.ui);
            Assert.Equal(lives, Data.getPlayerLife());
            Assert.Equal(lives - 1, l.ui.LifeGroup.Count(g => g.gameObject.activeSelf));
            // After any choice, the rewarded ad zone is no longer ready, so each case must set up
            // its own ad result.
            Assert.False(Advertisement.IsReady("rewardedVideoZone"));
            Assert.Contains(hit, GoogleAnalytics.Client.hits);
            Assert.Equal(1, Data.getContinueTimes());
            Assert.False(l.ui.ConfinueConfirm.activeSelf);
            Assert.Equal(PlayerStates.Alive, Pc(l).CurrentPlayerStates);
            Assert.True(Pc(l).isShield);
            // Running past the 10-second countdown shows that the choice stopped the countdown.
            Engine.Run(11f);
            Assert.False(l.ui.GameOverPanel.activeSelf);
        }
    }

    [Fact]
    public void TheMarkersShowTheContinuesLeftAndWithNoneLeftItIsGameOverAtOnce()
    {
        Scenes.Level l = ShotDown(Quiet());
        // Two continue markers are shown at first; one turns off after each continue used.
        Assert.All(l.ui.ContinueTimes, t => Assert.True(t.activeSelf));
        l.ui.ClickYesContinueButOne();
        ShotDown(l);
        Assert.Equal(new[] { true, false }, l.ui.ContinueTimes.Select(t => t.activeSelf));
        // The countdown starts again from 10 on the second death.
        Engine.Run(1.1f);
        Assert.Equal("9", l.ui.timedownLabel.text);
        l.ui.ClickYesContinueButOne();
        // With no continues left, the third death goes straight to game over without the prompt.
        ShotDown(l);
        Assert.False(l.ui.ConfinueConfirm.activeSelf);
        Assert.True(l.ui.GameOverPanel.activeSelf);
    }

    [Fact]
    public void ADeadShieldedOrWaitingPlaneLosesNoMoreLives()
    {
        Scenes.Level l = Quiet();
        PlayerKillable pk = Plane(l).GetComponent<PlayerKillable>();
        Vector3 at = Plane(l).position;
        // The bullet and enemy are put on the plane before the enemy's Tick, so the bullet hit
        // lands first (4 to 3). The collision with the dead plane then costs nothing and leaves
        // the enemy alive.
        Drop(l.enemyBullet, at);
        Killable enemy = Enemy(l, "smallplane1", at.x, at.z);
        Assert.Equal(3, Data.getPlayerLife());
        Assert.True(enemy.gameObject.activeSelf);
        // Direct damage while the plane is dead, and again after respawn while the shield is up,
        // leaves the lives at 3.
        pk.TakeDamage(1);
        Assert.Equal(3, Data.getPlayerLife());
        Engine.Run(1.6f);
        pk.TakeDamage(1);
        Assert.Equal(3, Data.getPlayerLife());

        ShotDown(l);
        // Damage while the continue prompt waits keeps lives at 0, not below, and declining the ad
        // still gives 1 life.
        pk.TakeDamage(1);
        Assert.Equal(0, Data.getPlayerLife());
        l.ui.ClickYesContinueButOne();
        Assert.Equal(1, Data.getPlayerLife());
    }

    [Fact]
    public void APlaneThatIsNotAliveNeitherMovesNorPauses()
    {
        Scenes.Level l = Quiet();
        // The plane is hit first, so it is not Alive when the input and pauseGame are sent.
        Shoot(l);
        Vector3 at = Plane(l).position;
        CrossPlatformInputManager.SetAxis("Horizontal", 1f);
        l.ui.pauseGame();
        Engine.Run(1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(l.ui.PausePanel.activeSelf);
        Assert.Equal(at, Plane(l).position);
    }

    [Fact]
    public void NoBombGoesOffWithoutAPlaneOrWithoutBombs()
    {
        // Scene "1" is loaded directly after World.Fresh, so for a short time there is no player
        // instance; ShootBoom then neither spends a bomb (it stays at 4) nor starts.
        World.Fresh();
        SceneManager.LoadScene("1");
        Engine.Tick();
        Scenes.Level l = Scenes.level;
        l.ui.ShootBoom();
        Assert.Equal(4, Data.getBombCount());
        Assert.False(l.ui.isUsingBomb);

        Assert.True(Engine.RunUntil(() => Plane(l) != null, 2f));
        while (Data.getBombCount() > 0) Data.reduceBombCount();
        l.ui.ShootBoom();
        Assert.False(l.ui.isUsingBomb);
        Assert.False(l.ui.BombButton.isEnabled);
        l.ui.AddBomb();
        Assert.True(l.ui.BombButton.isEnabled);
        Assert.True(l.ui.Bomb[0].activeSelf);
    }

    [Fact]
    public void TheBulletLevelStaysWithinZeroToFiveAndEachChangeSwitchesTheGunThatFires()
    {
        Scenes.Level l = Quiet();
        Plane1BulletController g = Guns(l);
        // Lists each gun that is currently active across all three bullet types; exactly one
        // should fire at a time.
        UbhShotCtrl[] Firing() => g.Type1Shots.Concat(g.Type2Shots).Concat(g.Type3Shots).Where(s => s.gameObject.activeSelf).ToArray();
        // Seven upgrades stop at level 5 and seven downgrades stop at 0, and each change switches
        // the active gun to Type1Shots at that level.
        for (int i = 0; i < 7; i++) l.ui.Debug_UpgradeBullet();
        Assert.Equal(5, Data.getBulletLevel());
        Assert.Equal(new[] { g.Type1Shots[5] }, Firing());
        for (int i = 0; i < 7; i++) l.ui.Debug_DegradeBullet();
        Assert.Equal(new[] { g.Type1Shots[0] }, Firing());
        l.ui.Debug_changeBullet();
        Assert.Equal(new[] { g.Type2Shots[0] }, Firing());
        l.ui.Debug_changeBullet();
        // Three changes cycle the type back to Type1.
        l.ui.Debug_changeBullet();
        Assert.Equal(Bullet_type.Type1, Data.getSelectBulletType());

        l.ui.FillSuperBulletNow();
        Assert.True(Engine.RunUntil(() => l.ui.SuperBulletButton.activeSelf, 1f));
        l.ui.shotSuperBullet();
        // Changing type while the super shot fires still lets every super shot turn off within 3
        // seconds.
        l.ui.Debug_changeBullet();
        Engine.Run(3f);
        Assert.All(g.SuperShots, s => Assert.False(s.activeSelf));

        // An upgrade while the plane is dead turns on no gun; after respawn the gun at the new
        // type and level fires (Type2Shots[1], since the type was changed once more above).
        Shoot(l);
        l.ui.Debug_UpgradeBullet();
        Assert.Empty(Firing());
        Engine.Run(1.6f);
        Assert.Equal(new[] { g.Type2Shots[1] }, Firing());
    }

    [Fact]
    public void ADeathEmptiesTheGaugeToFullFiresFromFullAndFillNowFillsAtOnce()
    {
        Scenes.Level l = Quiet();
        GameUIController ui = l.ui;
        GameObject super = Guns(l).SuperShots[0];
        // After 6 seconds of charging, a death sets the gauge back to 0; it then refills from
        // zero, reaching 0.05 to 0.12 after 2.5 seconds.
        Engine.Run(6f);
        Shoot(l);
        Assert.Equal(0f, ui.SuperBulletProgress.fillAmount);
        Engine.Run(2.5f);
        Assert.InRange(ui.SuperBulletProgress.fillAmount, 0.05f, 0.12f);

        // After FillSuperBulletToFull, the gauge stops changing within a quarter second, and
        // shotSuperBullet still fires from there, starting the drain from 1.
        ui.FillSuperBulletToFull();
        Engine.Run(0.25f);
        float stopped = ui.SuperBulletProgress.fillAmount;
        Engine.Run(1f);
        Assert.Equal(stopped, ui.SuperBulletProgress.fillAmount, 3);
        ui.shotSuperBullet();
        Assert.Equal(1f, ui.SuperBulletProgress.fillAmount);
        Engine.Run(0.5f);
        Assert.InRange(ui.SuperBulletProgress.fillAmount, 0.7f, 0.9f);
        Assert.True(super.activeSelf);
        Assert.False(ui.SuperBulletButton.activeSelf);

        Assert.True(Engine.RunUntil(() => !super.activeSelf, 3f));
        // FillSuperBulletNow fills the gauge to 1 and shows the button within a quarter second.
        ui.FillSuperBulletNow();
        Engine.Run(0.25f);
        Assert.Equal(1f, ui.SuperBulletProgress.fillAmount);
        Assert.True(ui.SuperBulletButton.activeSelf);
    }

    [Fact]
    public void SmallMiddleAndBossEnemiesDropTheirSupplies()
    {
        Scenes.Level l = Quiet();
        string[] middle = { "BulletSupply", "LifeSupply", "Gem", "BombSupply" };
        // MiddleEnemySupply values 0 to 3 each drop the one supply named in middle; 4 drops
        // nothing, and so does a middle enemy with isSupply false.
        for (int kind = 0; kind < 5; kind++)
        {
            Killable m = Enemy(l, "middleplane1", -3f);
            m.Ed.isSupply = true;
            m.Ed.MiddleEnemySupply = kind;
            Assert.Equal(kind < 4 ? new[] { middle[kind] } : new string[0], Drops(() => m.TakeDamage(1000)));
        }
        Killable plain = Enemy(l, "middleplane1", -3f);
        plain.Ed.isSupply = false;
        Assert.Empty(Drops(() => plain.TakeDamage(1000)));

        // Twelve small kills each drop either nothing or one gem; the range 1 to 11 checks that a
        // drop happens sometimes but not every time.
        var small = Enumerable.Range(0, 12).Select(i => Drops(() => Enemy(l, "smallplane1", 3f).TakeDamage(1000))).ToList();
        Assert.All(small, d => Assert.True(d.Length == 0 || d.SequenceEqual(new[] { "Gem" })));
        Assert.InRange(small.Count(d => d.Length == 1), 1, 11);

        Killable boss = Enemy(l, "boss1", 0f, 5f);
        // Running damage totals of 249, 251, 501 and 751: the first hit drops no BulletSupply, and
        // each hit that takes the total past 250, 500 and 750 drops one.
        var hits = new (int damage, int ammo)[] { (249, 0), (2, 1), (250, 1), (250, 1) };
        foreach (var (damage, ammo) in hits)
            Assert.Equal(ammo, Drops(() => boss.TakeDamage(damage)).Count(t => t == "BulletSupply"));
        // The last 249 takes the total to 1000, and the boss drops three gems.
        Assert.Equal(new[] { "Gem", "Gem", "Gem" }, Drops(() => boss.TakeDamage(249)));
    }

    [Fact]
    public void TheMagnetTakesBackOnlyMatchingTags()
    {
        Scenes.Level l = Quiet();
        // Only "Gem1" is listed, so the magnet takes back the Gem1 drop and leaves the Gem2 drop
        // in play at the same spot.
        l.magnet.matchingTags = new System.Collections.Generic.List<string> { "Gem1" };
        Vector3 at = l.magnet.transform.position;
        Transform gem1 = Drop(l.supplies["Gem1"], at), gem2 = Drop(l.supplies["Gem2"], at);
        Engine.Tick();
        Assert.False(gem1.gameObject.activeSelf);
        Assert.True(gem2.gameObject.activeSelf);
    }

    [Fact]
    public void TheSavedHandPlacesTheNextHudAndOnlyTheLiveHudFollowsTheEvent()
    {
        Scenes.Level old = Quiet();
        // The hand is set in the first level before scene "2" loads, so the new HUD takes its
        // layout from the saved setting.
        old.setting.SetLeftRightHand(1);
        SceneManager.LoadScene("2");
        Engine.Tick();
        GameUIController ui = Scenes.level.ui;
        Assert.Equal(ui.LeftRightHand[2].transform.position, ui.BombButton.transform.position);
        Scenes.level.setting.SetLeftRightHand(0);
        Assert.Equal(ui.LeftRightHand[0].transform.position, ui.BombButton.transform.position);
        Assert.Equal(ui.LeftRightHand[1].transform.position, ui.SuperBulletProgress.transform.position);
        // The old level's UI keeps the hand-1 layout after the change to hand 0, so only the
        // loaded level's HUD responds.
        Assert.Equal(old.ui.LeftRightHand[2].transform.position, old.ui.BombButton.transform.position);
    }
}
