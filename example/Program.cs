// The host: does the engine's part (loads the scenes, runs the frames) and the player's part (picks a
// plane, difficulty and level as the main menu would, steers, presses the buttons), and prints what the
// labels and panels show.
// dotnet run --project example -- [level 1-8] [plane 1-3] [easy|normal|hard]
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Runs a scripted playthrough from the command line: it reads level, plane and difficulty, sets
/// the scenes up, and lets a Player pick the run in the main menu and play it for up to 1200 game
/// seconds. Player.Play hands Step to the engine loop, and Step chooses by active scene: on the
/// loading scene it presses skip, in a level it steers and reads the screen, and back in the main
/// menu after a level it ends the run. A static sceneLoaded handler forwards each load to the most
/// recently constructed Player, which clears its per-scene tracking. Setup must run before Choose,
/// and Choose before Play.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        // Arguments are positional and optional. int.Parse throws on text that isn't a number, and
        // Math.Clamp pulls the rest into range, so "12" gives level 8 and "0" gives level 1.
        int level = args.Length > 0 ? Math.Clamp(int.Parse(args[0]), 1, 8) : 1;
        // Plane 1-3 is shifted to 0-2 when it is cast to PlayerType below.
        int plane = args.Length > 1 ? Math.Clamp(int.Parse(args[1]), 1, 3) : 1;
        // Enum.Parse ignores case, so "hard" and "HARD" both match; a name not in Level_Difficult
        // throws.
        Level_Difficult difficult = args.Length > 2
            ? (Level_Difficult)Enum.Parse(typeof(Level_Difficult), args[2], true)
            : Level_Difficult.Normal;
        // Has to come first: it hooks Scenes.Build into the engine, and Choose reads Scenes.menu,
        // which only that build fills.
        Scenes.Setup();
        var player = new Player(Console.WriteLine);
        player.Choose(level, (PlayerType)(plane - 1), difficult);
        // The limit is in game seconds. Exit code 0 means the run came back to the main menu; 1
        // means time ran out first.
        bool ended = player.Play(1200f);
        return ended ? 0 : 1;
    }
}

/// <summary>The player's part: the main menu's choices, the flying, the buttons, and what is seen.</summary>
public class Player
{
    readonly Action<string> print;
    /// <summary>
    /// Enemies already announced. It is pruned each frame of ones that are gone or inactive, so a
    /// pooled enemy that comes back is announced again.
    /// </summary>
    readonly HashSet<Killable> entered = new HashSet<Killable>();
    BossStatus? bossStatus;
    /// <summary>
    /// The -1 values mean nothing seen yet, so the first reading always differs. A scene load never
    /// resets continues, so it counts continue prompts over the whole run.
    /// </summary>
    int mostBullets, lastWave = -1, lastLives = -1, bossShot = -1, continues;
    string lastScore, lastTimeDown;
    /// <summary>
    /// played turns true on the first level frame and tells the opening main menu apart from the
    /// return to it at the end. Most of the other flags make a one-shot action happen once per
    /// scene.
    /// </summary>
    bool bombed, hit, played, promptSeen, tallyStarted, nextPressed, warned, winShown, skipPressed, gameOverShown;
    public bool Ended { get; private set; }

    /// <summary>
    /// Through this field, the static sceneLoaded handler reaches only the Player constructed last.
    /// </summary>
    static Player current;

    static Player()
    {
        // Registered once for the type; while no Player exists, the null check skips the event.
        SceneManager.sceneLoaded += (scene, mode) => current?.OnSceneLoaded(scene.name);
    }

    public Player(Action<string> print)
    {
        this.print = print;
        current = this;
    }

    /// <summary>
    /// Prefixes the game time, right-aligned in seven places with two decimals, e.g. 3.5 becomes "[
    /// 3.50s]".
    /// </summary>
    void Say(string text) => print($"[{Time.time,7:0.00}s] {text}");

    /// <summary>
    /// The main menu: its high-score tables and language list are read, a language is picked, then
    /// the run's settings and the loading scene, as the menu's buttons do.
    /// </summary>
    public void Choose(int level, PlayerType plane, Level_Difficult difficult)
    {
        SceneManager.LoadScene("MainMenu");
        // One tick lets the menu scene be built before ShowMenu reads Scenes.menu.
        Engine.Tick();
        ShowMenu();
        // Picks the second entry of the popup's item list.
        Scenes.menu.popup.value = Scenes.menu.popup.items[1];
        Say("picked language " + Localization.language);
        NewRun(level, plane, difficult);
        Say($"chose level {level}, {plane}, {difficult}");
        // Step presses this scene's skip button once the button shows.
        SceneManager.LoadScene("AsynclLoadScenes");
    }

    /// <summary>The run's settings that the main menu's buttons make.</summary>
    public static void NewRun(int level, PlayerType plane, Level_Difficult difficult)
    {
        GameDataSingleton data = GameDataSingleton.Instance;
        data.resetPlayScenesData();
        data.setSelectPlayerType(plane);
        data.setSelectBulletType(Bullet_type.Type1);
        data.resetBullet();
        data.setCurrentDifficult(difficult);
        data.setIntoLevelNum(level);
        // Kept as text too; Loading prints it when the skip button appears.
        data.currentLevel = level.ToString();
    }

    /// <summary>Plays level after level until the run ends in the main menu: after level 8, or without a continue.</summary>
    public bool Play(float maxSeconds)
    {
        // The predicate calls Step once per frame and stops the loop as soon as Ended is set.
        Engine.RunUntil(() => { Step(); return Ended; }, maxSeconds);
        if (!Ended) Say("stopped: time is up");
        return Ended;
    }

    void OnSceneLoaded(string scene)
    {
        Say($"scene \"{scene}\" starting");
        // Per-scene tracking starts over, while continues and played are kept across levels.
        lastWave = lastLives = bossShot = -1;
        entered.Clear();
        mostBullets = 0;
        bossStatus = null;
        lastScore = lastTimeDown = null;
        tallyStarted = nextPressed = warned = bombed = winShown = skipPressed = gameOverShown = false;
    }

    /// <summary>One frame of the player's eyes and hands.</summary>
    public void Step()
    {
        string scene = SceneManager.GetActiveScene().name;
        // The first main menu, seen during Choose, is ignored; returning to it after a level has
        // been played ends the run.
        if (scene == "MainMenu") { if (played) { ShowMenu(); Ended = true; } return; }
        if (scene == "AsynclLoadScenes") { Loading(); return; }
        // Frames before the level scene's UI exists are skipped.
        if (Scenes.level == null || Scenes.level.ui == null) return;
        played = true;
        // Explosion effects are ended half a second after they appear, before the plane is steered
        // and the screen is read.
        Scenes.EndEffects();
        Fly();
        Watch();
    }

    void Loading()
    {
        // Acts once per loading scene, and only after the skip button becomes active.
        if (Scenes.loading == null || skipPressed || !Scenes.loading.loader.skipButton.activeSelf) return;
        // FindIndex gives -1 when no picture is active, which prints as picture 0.
        int picture = Array.FindIndex(Scenes.loading.animation.level, go => go.activeSelf);
        Say($"loading level {GameDataSingleton.Instance.currentLevel} (picture {picture + 1}), skip button shows: pressing it");
        skipPressed = true;
        Scenes.loading.loader.LoadScene();
    }

    /// <summary>Flies low on the screen under the nearest enemy, and sidesteps enemy bullets close above.</summary>
    void Fly()
    {
        Transform plane = Scenes.level.gameDataManager.getPlayerInstance();
        if (plane == null) return;
        Vector3 p = plane.position;
        // The target is the nearest active enemy in x that is ahead of the plane and below z 7.5;
        // with no target the plane heads to x 0.
        Killable target = Scenes.level.gameDataManager.EnemyList
            .Where(k => k != null && k.gameObject.activeInHierarchy && k.Trans.position.z < 7.5f && k.Trans.position.z > p.z)
            .OrderBy(k => Math.Abs(k.Trans.position.x - p.x)).FirstOrDefault();
        float x = target != null ? target.Trans.position.x : 0f;
        // A threat is an enemy bullet within 1 unit in x, from 0.5 behind to 3 ahead; the lowest
        // of them counts.
        GameObject threat = GameObject.FindGameObjectsWithTag("EnemyBullet")
            .Where(b => Math.Abs(b.transform.position.x - p.x) < 1f && b.transform.position.z > p.z - 0.5f && b.transform.position.z < p.z + 3f)
            .OrderBy(b => b.transform.position.z).FirstOrDefault();
        // && binds before ||, so the plane moves 2 left when the bullet is to its right and x is
        // above -2.5, or whenever x is above 2.5; otherwise it moves 2 right. At x 0 with a bullet
        // at 0.3 the aim is -2; at x -3 with a bullet at -2.8 it is -1.
        if (threat != null) x = threat.transform.position.x > p.x && p.x > -2.5f || p.x > 2.5f ? p.x - 2f : p.x + 2f;
        // Gain 2, clamped to ±1: the stick is fully over from half a unit away, and 0.2 units away
        // gives 0.4.
        CrossPlatformInputManager.SetAxis("Horizontal", Mathf.Clamp((x - plane.position.x) * 2f, -1f, 1f));
        // Holds the plane on z -4, its spawn line: at z -3 the value is -2, clamped to -1.
        CrossPlatformInputManager.SetAxis("Vertical", Mathf.Clamp((-4f - plane.position.z) * 2f, -1f, 1f));
    }

    void Watch()
    {
        GameUIController ui = Scenes.level.ui;
        WaveController waves = Scenes.level.waveController;
        // A wave is noted only once the queue has entries, and printed only while its number lies
        // between 1 and the queue count.
        if (waves.currentWave != lastWave && waves.getEnemyQueueCount() > 0)
        {
            lastWave = waves.currentWave;
            if (lastWave > 0 && lastWave <= waves.getEnemyQueueCount()) Say($"wave {Math.Min(lastWave, waves.getEnemyQueueCount())} of {waves.getEnemyQueueCount()} spawned");
        }
        // Score changes are not printed while the win panel shows, and empty text is skipped.
        if (!ui.WinPanel.activeSelf && ui.CurrentScore.text != lastScore && ui.CurrentScore.text != "")
        {
            lastScore = ui.CurrentScore.text;
            Say($"score {lastScore} (high score {ui.HighScore.text})");
        }
        entered.RemoveWhere(k => k == null || !k.gameObject.activeInHierarchy);
        foreach (Killable enemy in Scenes.level.gameDataManager.EnemyList.Where(k => k != null && k.gameObject.activeInHierarchy))
        {
            // HashSet.Add returns true only the first time, so each non-boss enemy is announced
            // once while it stays active.
            if (entered.Add(enemy) && enemy.Ed.enemyType != EnemyType.BOSSENEMY)
                Say($"{enemy.name.Replace("(Clone)", "")} in, firing {enemy.GetComponentInChildren<UbhBaseShot>().GetType().Name}");
            if (enemy.Ed.enemyType != EnemyType.BOSSENEMY) continue;
            if (enemy.Ed.bossStatus != bossStatus)
            {
                bossStatus = enemy.Ed.bossStatus;
                Say($"boss {bossStatus}, HP bar {Scenes.level.waveController.BossHPProgressBar.value:0.00}");
            }
            // The first active phase shot, printed when it changes; -1 means none is on.
            int shotOn = Array.FindIndex(enemy.Ed._BossShot, s => s.gameObject.activeSelf);
            if (shotOn >= 0 && shotOn != bossShot)
            {
                bossShot = shotOn;
                Say($"boss phase {shotOn + 1} shot on, firing {enemy.Ed._BossShot[shotOn]._ShotList[0]._ShotObj.GetType().Name}");
            }
        }
        int bullets = GameObject.FindGameObjectsWithTag("EnemyBullet").Length;
        // Prints whenever the count reaches ten past the last floored multiple of ten. From 0, 13
        // bullets prints and sets 10, and the next print needs 20 or more.
        if (bullets >= mostBullets + 10)
        {
            mostBullets = bullets / 10 * 10;
            Say($"{bullets} enemy bullets in the air");
        }
        Transform plane = Scenes.level.gameDataManager.getPlayerInstance();
        if (hit && plane != null && plane.GetComponent<PlayerController>().CurrentPlayerStates == PlayerStates.Alive)
        {
            hit = false;
            Say("plane back, shielded");
        }
        int lives = GameDataSingleton.Instance.getPlayerLife();
        if (lives != lastLives)
        {
            int icons = ui.LifeGroup.Count(l => l.gameObject.activeSelf);
            // A drop in lives marks a hit. The first reading after a scene load, when lastLives is
            // -1, is stored without being printed.
            if (lastLives > lives) hit = true;
            if (lastLives >= 0) Say($"{(hit ? "plane hit: " : "")}lives {lives}, life icons shown {icons}");
            lastLives = lives;
        }
        if (ui.WarningAnimaition.activeSelf && !warned)
        {
            warned = true;
            Say("boss warning");
        }
        // bossStatus holds the status last seen on a boss in the loop above; the bomb is pressed
        // once, at Status4.
        if (bossStatus == BossStatus.Status4 && !bombed)
        {
            bombed = true;
            Say($"boss's last phase: pressing bomb ({GameDataSingleton.Instance.getBombCount()} bombs)");
            ui.ShootBoom();
        }
        // Pressed on every frame the button shows, until the win panel has appeared.
        if (ui.SuperBulletButton.activeSelf && !winShown)
        {
            Say("super weapon charged: pressing it");
            ui.shotSuperBullet();
        }
        if (ui.WinPanel.activeSelf && !winShown)
        {
            winShown = true;
            Say("win panel shows: pressing for the tally");
            ui.showWinItems();
            Say("tally: lives " + ui.WinitemsLabel[0].text + ", bombs " + ui.WinitemsLabel[1].text + ", bullets " + ui.WinitemsLabel[2].text +
                ", gems " + ui.WinitemsLabel[3].text + "/" + ui.WinitemsLabel[4].text + "/" + ui.WinitemsLabel[5].text + ", total " + ui.WinitemsLabel[6].text);
            tallyStarted = true;
        }
        // The tally is done when the last win item, the eighth, which has no label, becomes
        // active.
        if (tallyStarted && !nextPressed && ui.Winitems[ui.Winitems.Length - 1].activeSelf)
        {
            nextPressed = true;
            Level_Difficult difficult = GameDataSingleton.Instance.getCurrentDifficult();
            Say($"tally done: score {ui.CurrentScore.text}, tally left {ui.WinitemsLabel[6].text}");
            Say($"level {GameDataSingleton.Instance.getLevelData(difficult)} unlocked for {difficult}, plane stage {GameDataSingleton.Instance.getPlaneSeletorStage()}, difficulty stage {GameDataSingleton.Instance.getDifficultyStage()}: pressing next");
            ui.GotoNextScene();
        }
        // promptSeen clears whenever the prompt hides, so each new prompt starts afresh, and its
        // first frame only records the countdown.
        if (!ui.ConfinueConfirm.activeSelf) promptSeen = false;
        else if (!promptSeen)
        {
            promptSeen = true;
            lastTimeDown = ui.timedownLabel.text;
            Say($"continue? ({GameDataSingleton.Instance.getContinueTimes()} left)");
        }
        else
        {
            if (ui.timedownLabel.text != lastTimeDown)
            {
                lastTimeDown = ui.timedownLabel.text;
                Say($"counting down: {lastTimeDown}");
                // At a countdown of 7, the run's first prompt is accepted with one life and every
                // later one is declined.
                if (lastTimeDown == "7")
                {
                    continues++;
                    if (continues == 1)
                    {
                        Say("pressing continue with one life");
                        ui.ClickYesContinueButOne();
                    }
                    else
                    {
                        Say("pressing no continue");
                        ui.NoContinue();
                    }
                }
            }
        }
        // Once per scene, the game-over panel is answered with no continue.
        if (ui.GameOverPanel.activeSelf && !gameOverShown)
        {
            gameOverShown = true;
            Say("game over: pressing no continue");
            ui.NoContinue();
        }
    }

    void ShowMenu()
    {
        // Twelve rows per panel: rank, score right-aligned in 8 places, levels left-aligned in 5,
        // then the date label.
        foreach (HighScoreUIController panel in Scenes.menu.panels)
        {
            Say($"high scores, {panel.difficultPanel}:");
            for (int i = 0; i < panel.scoreLabel.Length; i++)
                print($"    {i + 1,2}. {panel.scoreLabel[i].text,8}  levels {panel.levelLabel[i].text,-5} {panel.DateLabel[i].text}");
        }
        Say("languages: " + string.Join(", ", Scenes.menu.popup.items) + "; selected " + Scenes.menu.popup.value);
    }
}
