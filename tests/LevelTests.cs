/*
 * Level tests, from a full scripted play-through to single wave, spawner, hit and tally rules.
 * Most tests start a level through World.StartLevel and then either act on the wave controller,
 * spawners and UI directly or let a Player step each frame. Engine.RunUntil advances frames until
 * its condition holds or the time runs out, and returns which happened. Scores and unlocks are
 * read back from GameDataSingleton.
 */
using System.Collections.Generic;
using System.Linq;
using GameDataEditor;
using PathologicalGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Playing a level from the start, the win and the next level; the wave rules.</summary>
public class LevelTests
{
    /// <summary>
    /// Spawners are returned in the wave controller's order; the path test relies on that index.
    /// </summary>
    static List<WaveSyncroPrefabSpawner> Spawners(Scenes.Level level) =>
        level.waveController.Spawners.Select(s => s.GetComponent<WaveSyncroPrefabSpawner>()).ToList();

    /// <summary>
    /// With the plane's guns stopped, enemies die only from the damage a test applies.
    /// </summary>
    static void HoldFire(Scenes.Level level) =>
        level.gameDataManager.getPlayerInstance().GetComponent<Plane1BulletController>().stopShot();

    [Fact]
    public void ALevelPlaysFromTheStartCommandToTheWin()
    {
        World.Fresh();
        var seen = new List<string>();
        // Every line the player reports is collected in seen, so the later checks search those
        // lines.
        var player = new Player(seen.Add);
        player.Choose(1, PlayerType.PlayerPlane2, Level_Difficult.Normal);
        int explosions = 0;
        bool won = Engine.RunUntil(() =>
        {
            player.Step();
            // Keeps the largest number of explosions seen in any one frame.
            explosions = System.Math.Max(explosions, GameObject.FindGameObjectsWithTag("Explosion").Length);
            // Scenes.level or its UI can be null while a scene loads, so the check is null-safe.
            return Scenes.level?.ui != null && Scenes.level.ui.WinPanel.activeSelf;
        }, 300f);

        Assert.True(won);
        Assert.Contains(seen, l => l.Contains("boss phase 4 shot on"));
        Assert.DoesNotContain(Scenes.level.gameDataManager.EnemyList, k => k.Ed.enemyType == EnemyType.BOSSENEMY);
        Assert.Equal("PlayerPlane2(Clone)", Scenes.level.gameDataManager.getPlayerInstance().name);
        // Each line is cut from "wave" onward so that its prefix does not matter; the five waves
        // must appear in order.
        var waves = seen.Where(l => l.Contains(" of 5 spawned")).Select(l => l.Substring(l.IndexOf("wave"))).ToList();
        Assert.Equal(new[] { "wave 1 of 5 spawned", "wave 2 of 5 spawned", "wave 3 of 5 spawned", "wave 4 of 5 spawned", "wave 5 of 5 spawned" }, waves);
        Assert.Contains(seen, l => l.Contains("boss warning"));
        Assert.True(explosions > 0);
        int score = GameDataSingleton.Instance.getTotalScore();
        Assert.True(score >= 10000, "the boss's score counts");
        Assert.Equal(score.ToString(), Scenes.level.ui.CurrentScore.text);
        Assert.Equal(score.ToString(), Scenes.level.ui.HighScore.text);
    }

    [Fact]
    public void WinningLevelEightTalliesRecordsAndReturnsToTheMainMenu()
    {
        // Level 8 on Normal, with 3000 score and one Gem2 supply added before the win.
        Scenes.Level level = World.StartLevel(8, PlayerType.PlayerPlane1, Level_Difficult.Normal);
        GameDataSingleton.Instance.AddScore(3000);
        level.gameDataManager.AddSuppleCount(SupplyType.Gem2);
        level.waveController.Win();
        Assert.True(Engine.RunUntil(() => level.ui.WinPanel.activeSelf, 10f));
        Assert.False(level.gameDataManager.getPlayerInstance().GetComponent<PlayerController>().collider.enabled);
        // On a win the plane's collider is turned off and the plane is moved to (0, 0, 10).
        Assert.Equal(new Vector3(0f, 0f, 10f), level.gameDataManager.getPlayerInstance().position);

        level.ui.showWinItems();
        Assert.Equal("4000", level.ui.WinitemsLabel[0].text);
        Assert.Equal("2000", level.ui.WinitemsLabel[1].text);
        Assert.Equal("200", level.ui.WinitemsLabel[4].text);
        // The row total is 4000 + 2000 + 200 = 6200; once the tally finishes, the score is 3000 +
        // 6200 = 9200.
        Assert.Equal("6200", level.ui.WinitemsLabel[6].text);
        GameObject next = level.ui.Winitems[level.ui.Winitems.Length - 1];
        Assert.True(Engine.RunUntil(() => next.activeSelf, 30f));
        Assert.Equal(9200, GameDataSingleton.Instance.getTotalScore());
        Assert.Equal("9200", level.ui.CurrentScore.text);
        Assert.Equal(2, GameDataSingleton.Instance.getPlaneSeletorStage());
        Assert.Equal(2, GameDataSingleton.Instance.getDifficultyStage());
        Assert.Equal(0, GameDataSingleton.Instance.getTopHightScoreByDifficult(Level_Difficult.Normal));

        // GotoNextScene goes through the loading scene, which shows level 8's animation, and then
        // on to the main menu, whose record panel must show 9200 and "8-8".
        level.ui.GotoNextScene();
        Engine.Tick();
        Assert.Equal("AsynclLoadScenes", SceneManager.GetActiveScene().name);
        Assert.True(Engine.RunUntil(() => Scenes.loading.loader.skipButton.activeSelf, 10f));
        Assert.True(Scenes.loading.animation.level[8].activeSelf);
        Scenes.loading.loader.LoadScene();
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "MainMenu", 3f));
        Assert.Equal("9200", Scenes.menu.panels[1].scoreLabel[0].text);
        Assert.Equal("8-8", Scenes.menu.panels[1].levelLabel[0].text);
        Assert.Equal("0", Scenes.menu.panels[1].scoreLabel[1].text);
    }

    [Fact]
    public void WinningAnEarlierLevelUnlocksAndLoadsTheNext()
    {
        Scenes.Level level = World.StartLevel(3, PlayerType.PlayerPlane1, Level_Difficult.Hard);
        level.waveController.Win();
        Assert.True(Engine.RunUntil(() => level.ui.WinPanel.activeSelf, 10f));
        // Winning level 3 on Hard unlocks level 4 for Hard, while the plane selector stage stays
        // 0.
        Assert.Equal(4, GameDataSingleton.Instance.getLevelData(Level_Difficult.Hard));
        Assert.Equal(0, GameDataSingleton.Instance.getPlaneSeletorStage());

        level.ui.GotoNextScene();
        Assert.True(Engine.RunUntil(() => Scenes.loading != null && SceneManager.GetActiveScene().name == "AsynclLoadScenes" && Scenes.loading.loader.skipButton.activeSelf, 10f));
        Assert.True(Scenes.loading.animation.level[3].activeSelf);
        Scenes.loading.loader.LoadScene();
        // The loading scene is still active 0.9 s after LoadScene, and level "4" must arrive
        // within the next 0.5 s.
        Engine.Run(0.9f);
        Assert.Equal("AsynclLoadScenes", SceneManager.GetActiveScene().name);
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "4", 0.5f));
        Assert.Equal(0, GameDataSingleton.Instance.getTopHightScoreByDifficult(Level_Difficult.Hard));
    }

    [Fact]
    public void AWaveWaitsForItsEnemiesAndMovesOnAtItsCompletePercent()
    {
        Scenes.Level level = World.StartLevel(1);
        HoldFire(level);
        WaveController waves = level.waveController;
        // Waits for wave 1 with its three small enemies on the field.
        Assert.True(Engine.RunUntil(() => waves.currentWave == 1 && level.gameDataManager.EnemyList.Count(k => k.Ed.enemyType == EnemyType.SMALLENEMY) == 3, 10f));
        List<Killable> first = level.gameDataManager.EnemyList.Where(k => k.Ed.enemyType == EnemyType.SMALLENEMY).ToList();
        first[0].TakeDamage(100);
        first[1].TakeDamage(100);
        Engine.Run(0.5f);
        // With two of the three dead, the wave has not moved on after 0.5 s.
        Assert.Equal(1, waves.currentWave);
        foreach (WaveSyncroPrefabSpawner s in Spawners(level))
            foreach (LevelQueueInfo q in s.queueinfoList.Where(q => q.queueID == 1))
                q.completePercent = 50;
        first[2].TakeDamage(100);
        Assert.True(Engine.RunUntil(() => waves.currentWave == 2, 0.3f));

        Assert.True(Engine.RunUntil(() => level.gameDataManager.EnemyList.Count(k => k.Ed.enemyType == EnemyType.SMALLENEMY) == 6, 10f));
        var bySpawner = level.gameDataManager.EnemyList.Where(k => k.Ed.enemyType == EnemyType.SMALLENEMY).GroupBy(k => k.Ed.SourceSpawner).ToList();
        // The six enemies of the next wave come from two spawners. One death from the first
        // spawner does not advance the wave; one from the second spawner does.
        Assert.Equal(2, bySpawner.Count);
        bySpawner[0].First().TakeDamage(100);
        Engine.Run(0.5f);
        Assert.Equal(2, waves.currentWave);
        bySpawner[1].First().TakeDamage(100);
        Assert.True(Engine.RunUntil(() => waves.currentWave == 3, 0.3f));
    }

    [Fact]
    public void QueuesReachTheSpawnerOfTheirPathAndOthersAreDropped()
    {
        Scenes.Level level = World.StartLevel(1, setup: () =>
        {
            // The paths are set before the level is built: L1_1 goes to path 5, which no spawner
            // has, so every queue with ID 0 must be dropped.
            GDEDataManager.SetInt("L1_1_Path", 5);
            GDEDataManager.SetInt("L1_2_Path", 13);
            GDEDataManager.SetInt("L1_3_Path", 9);
        });
        // The path each spawner index serves: path 13 is spawner 8 and path 9 is spawner 6.
        int[] pathOfSpawner = { 0, 1, 2, 3, 4, 7, 9, 11, 13 };
        List<WaveSyncroPrefabSpawner> spawners = Spawners(level);
        for (int i = 0; i < spawners.Count; i++)
            Assert.All(spawners[i].queueinfoList, q => Assert.Equal(pathOfSpawner[i], q.path));
        Assert.DoesNotContain(spawners.SelectMany(s => s.queueinfoList), q => q.queueID == 0);
        Assert.Contains(spawners[8].queueinfoList, q => q.queueID == 1 && q.PlaneTag == "smallplane2");
        Assert.Contains(spawners[6].queueinfoList, q => q.queueID == 1 && q.PlaneTag == "smallplane3");
        Assert.Equal(new Vector3(0f, 0f, 9f), level.waveController.getSpawnerPoint(13));
        // Path 5 still resolves to a path object even though no spawner uses it.
        Assert.Same(level.waveController.enemyPaths[0], level.waveController.getPath(5));
        Assert.True(level.waveController.getPath(11).isMultiPath);
    }

    [Fact]
    public void AWaveFasterThanAFrameSpawnsNoMoreThanItsSize()
    {
        Scenes.Level level = World.StartLevel(1);
        level.waveController.StopAllCoroutines();
        WaveSyncroPrefabSpawner spawner = Spawners(level)[0];
        // Three planes over 0.01 s is less than a frame; after one tick exactly 3 must have
        // spawned.
        spawner.queueinfoList.Add(new LevelQueueInfo { queueID = 50, queueCount = 3, totalTime = 0.01f, PlaneTag = "smallplane1", completePercent = 100 });
        level.waveController.currentWave = 50;
        Assert.True(spawner.WaveChange(false));
        Engine.Tick();
        Assert.Equal(3, spawner.SpawnedWaveMembers.Count);
    }

    [Fact]
    public void ARandomQueueShortensItsDelayByThePreviousRandomQueueButNotBelowOneSecond()
    {
        Scenes.Level level = World.StartLevel(1);
        level.waveController.StopAllCoroutines();
        WaveSyncroPrefabSpawner spawner = Spawners(level)[0];
        var queues = new[] { (5f, 3f), (5f, 2f), (2f, 1f) }.Select((d, i) => new LevelQueueInfo
        {
            queueID = 50 + i, queueType = "q", queueCount = 1, DelayTime = d.Item1, totalTime = d.Item2, PlaneTag = "smallplane1", completePercent = 100
        }).ToList();
        spawner.queueinfoList.AddRange(queues);
        for (int i = 0; i < 3; i++)
        {
            level.waveController.currentWave = 50 + i;
            Assert.True(spawner.WaveChange(false));
        }
        // Each delay is cut by the previous random queue's total time: the first stays 5, the
        // second is 5 − 3 = 2, and the third is 2 − 2 = 0, raised to the floor of 1.
        Assert.Equal(new[] { 5f, 2f, 1f }, queues.Select(q => q.DelayTime));
        level.waveController.currentWave = 60;
        // Wave 60 has no queue on this spawner, so WaveChange reports false.
        Assert.False(spawner.WaveChange(false));
    }

    [Fact]
    public void AnEnemyTakesHitsOnlyFromItsMatchingTagsAndNotDuringItsRetriggerCooldown()
    {
        Scenes.Level level = World.StartLevel(1);
        HoldFire(level);
        SpawnPool pool = PoolManager.Pools["myPool"];
        Transform bulletTemplate = level.planes[0].GetComponentInChildren<UbhBaseShot>(true)._BulletPrefab.transform;
        // The enemy is placed at z 20, away from the play area, and may be hit at most once every
        // 3 frames.
        Killable enemy = pool.Spawn(level.waveController.EnemyPrefabs[0], new Vector3(0f, 0f, 20f), Quaternion.identity).GetComponent<Killable>();
        enemy.limitPerXFrame = 3;
        // Each bullet spawns away from the enemy and gets one tick before use; Hit counts a bullet
        // as used when it has been deactivated.
        Collider Bullet()
        {
            Transform b = pool.Spawn(bulletTemplate, new Vector3(0f, 0f, 30f), Quaternion.identity);
            Engine.Tick();
            return b.GetComponent<Collider>();
        }
        bool Hit(Collider bullet)
        {
            enemy.TriggerEnter(bullet);
            return !bullet.gameObject.activeSelf;
        }

        Assert.True(Hit(Bullet()));
        // A second bullet one frame later falls inside the 3-frame cooldown; late gets an extra
        // tick and is accepted.
        Assert.False(Hit(Bullet()));
        Collider late = Bullet();
        Engine.Tick();
        Assert.True(Hit(late));
        enemy.matchingTags.Remove("PlayerBullet");
        Engine.Run(0.1f);
        // Without the PlayerBullet tag the enemy ignores the bullet; with the tag restored, the
        // next hit is the one that destroys it.
        Assert.False(Hit(Bullet()));
        enemy.matchingTags.Add("PlayerBullet");
        Assert.True(Hit(Bullet()));
        Assert.False(enemy.gameObject.activeSelf);

        Killable timed = pool.Spawn(level.waveController.EnemyPrefabs[1], new Vector3(0f, 0f, 20f), Quaternion.identity).GetComponent<Killable>();
        timed.retriggerLimitMode = RetriggerLimitMode.TimeBased;
        timed.limitPerSeconds = 0.5f;
        enemy = timed;
        Assert.True(Hit(Bullet()));
        // In time-based mode a second hit is refused until 0.5 s have passed.
        Assert.False(Hit(Bullet()));
        Engine.Run(0.5f);
        Assert.True(Hit(Bullet()));
    }

    [Fact]
    public void TheTallyPaysInStepsOfTenThousandThenThousandThenHundred()
    {
        Scenes.Level level = World.StartLevel(1);
        // With LifeScore 30025 and BombScore 0 the tally starts at 120100, and every point of it
        // must end up in the total score.
        level.gameDataManager.LifeScore = 30025;
        level.gameDataManager.BombScore = 0;
        level.waveController.Win();
        Assert.True(Engine.RunUntil(() => level.ui.WinPanel.activeSelf, 10f));
        level.ui.showWinItems();
        var left = new List<int> { int.Parse(level.ui.WinitemsLabel[6].text) };
        GameObject next = level.ui.Winitems[level.ui.Winitems.Length - 1];
        Engine.RunUntil(() =>
        {
            int now = int.Parse(level.ui.WinitemsLabel[6].text);
            // Only changed values are recorded, so each entry marks one payment step.
            if (now != left[left.Count - 1]) left.Add(now);
            return next.activeSelf;
        }, 30f);
        var steps = left.Zip(left.Skip(1), (a, b) => a - b).ToList();
        Assert.Equal(120100, left[0]);
        Assert.Equal(new[] { 10000, 10000, 10000, 1000 }, steps.Take(4));
        // The tally pays in 10000s, then 1000s, then 100s: the step before the first 100 is 1000,
        // and the last step is 100.
        Assert.Equal(1000, steps[steps.IndexOf(100) - 1]);
        Assert.Equal(100, steps[steps.Count - 1]);
        Assert.Equal(0, left[left.Count - 1]);
        Assert.Equal(120100, GameDataSingleton.Instance.getTotalScore());
    }
}
