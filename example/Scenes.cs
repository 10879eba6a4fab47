// The host's scenes: what the scene files and prefabs hold in the engine, made in code with blank art.
// Engine.SceneBuilder calls Build when SceneManager loads a scene; the tests reuse it.
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Builds in code the objects each scene needs, so the game's controllers have something to run
/// against. Setup sets which physics layers collide and hooks Build into the engine; Build then
/// picks the main menu, the loading scene or, for any other name, a level. Each builder adds the
/// shared camera and sound manager through Common and stores its objects in the static menu,
/// loading or level field, which is replaced on every build and read by the player code and tests.
/// In a level, the templates sit under an inactive "Prefabs" object, and the explosions, supplies
/// and bullets are made before the UI, the planes and the enemies that refer to them. EndEffects
/// must be called every frame to end explosion effects.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Only the pairs listed in Setup collide, e.g. player bullets hit enemies, and the magnet
    /// touches supplies.
    /// </summary>
    public const int EnemyLayer = 8, PlayerLayer = 9, PlayerBulletLayer = 10, EnemyBulletLayer = 11, SupplyLayer = 12, MagnetLayer = 13;
    /// <summary>
    /// Each tag gets a supply template with the same name and tag on SupplyLayer, and the magnet
    /// matches all of them.
    /// </summary>
    public static readonly string[] SupplyTags = { "Gem1", "Gem2", "Gem3", "BulletSupply", "LifeSupply", "BombSupply" };

    /// <summary>The objects of the level scene last built.</summary>
    public static Level level;
    /// <summary>The objects of the loading scene last built.</summary>
    public static Loading loading;
    /// <summary>The objects of the main menu last built.</summary>
    public static Menu menu;

    public class Level
    {
        public GameDataManager gameDataManager;
        public WaveController waveController;
        public GameUIController ui;
        public SettingUIController setting;
        public GameObject[] planes;
        public Transform bomb, explosion, hitSpark;
        public Dictionary<string, GameObject> supplies = new Dictionary<string, GameObject>();
        public Killable tower;
        public LaserTower laser;
        public MapScroller map;
        public MagnetController magnet;
        public GameObject enemyBullet;
    }

    public class Loading
    {
        public AsyncLoadScenes loader;
        public LoadSceneAnimation animation;
    }

    public class Menu
    {
        public HighScoreUIController[] panels;
        public LanguageSelection language;
        public UIPopupList popup;
    }

    /// <summary>The engine's project settings: which layers meet, the languages, the virtual axes.</summary>
    public static void Setup()
    {
        // Each pair is written with the smaller layer first, because the loop below visits only b
        // >= a. Every other pair, same-layer pairs included, is set to ignore collisions.
        var meet = new HashSet<(int, int)>
        {
            (EnemyLayer, PlayerBulletLayer), (EnemyLayer, PlayerLayer), (PlayerLayer, EnemyBulletLayer),
            (PlayerLayer, SupplyLayer), (SupplyLayer, MagnetLayer)
        };
        for (int a = 0; a < 32; a++)
            for (int b = a; b < 32; b++)
                Physics.IgnoreLayerCollision(a, b, !meet.Contains((a, b)));
        Localization.Set("English");
        Localization.Set("Chinese");
        Localization.Set("Japanese");
        // From here on, every scene load runs Build.
        Engine.SceneBuilder = Build;
    }

    public static void Build(string scene)
    {
        // Any name other than these two builds a level.
        if (scene == "MainMenu") BuildMenu();
        else if (scene == "AsynclLoadScenes") BuildLoading();
        else BuildLevel();
    }

    // ---- helpers ----
    public static GameObject Make(string name, Transform parent = null, bool active = true, string tag = "Untagged", int layer = 0)
    {
        // SetParent with false keeps the object's local values relative to the parent. The object
        // is deactivated only after it is parented.
        var go = new GameObject(name) { tag = tag, layer = layer };
        if (parent != null) go.transform.SetParent(parent, false);
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The play field lies in the x-z plane at y 0, with z running up the screen.
    /// </summary>
    static GameObject At(GameObject go, float x, float z)
    {
        go.transform.position = new Vector3(x, 0f, z);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

    static UILabel Label(string name, Transform parent) => Add<UILabel>(Make(name, parent));

    /// <summary>
    /// Mono at 44100 samples per second, so 0.2 seconds is 8820 samples.
    /// </summary>
    static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);

    static SphereCollider Sphere(GameObject go, float radius)
    {
        SphereCollider c = Add<SphereCollider>(go);
        c.radius = radius;
        return c;
    }

    /// <summary>
    /// Children are named with an index suffix, e.g. name0 to name8 for a count of 9.
    /// </summary>
    static GameObject[] Children(string name, Transform parent, int count, bool active)
    {
        var list = new GameObject[count];
        for (int i = 0; i < count; i++) list[i] = Make(name + i, parent, active);
        return list;
    }

    static void Common()
    {
        // Tagged MainCamera and placed 20 units up, with an orthographic size of 8.
        GameObject cam = Make("Main Camera", null, true, "MainCamera");
        cam.transform.position = new Vector3(0f, 20f, 0f);
        Camera camera = Add<Camera>(cam);
        camera.orthographicSize = 8f;
        Add<Thinksquirrel.CShake.CameraShake>(cam);
        Add<SoundManager>(Make("SoundManager"));
    }

    // ---- the main menu ----
    static void BuildMenu()
    {
        Common();
        // One panel for each of the first three Level_Difficult values, cast from 0 to 2.
        menu = new Menu { panels = new HighScoreUIController[3] };
        GameObject root = Make("UI Root");
        for (int d = 0; d < 3; d++)
        {
            // The panel starts inactive and is activated only after its label arrays are set, so
            // the controller's deferred Awake and OnEnable see them filled.
            GameObject panel = Make(((Level_Difficult)d) + "Panel", root.transform, false);
            HighScoreUIController hs = Add<HighScoreUIController>(panel);
            hs.difficultPanel = (Level_Difficult)d;
            hs.scoreLabel = new UILabel[12];
            hs.levelLabel = new UILabel[12];
            hs.DateLabel = new UILabel[12];
            for (int i = 0; i < 12; i++)
            {
                hs.scoreLabel[i] = Label("Score" + i, panel.transform);
                hs.levelLabel[i] = Label("Level" + i, panel.transform);
                hs.DateLabel[i] = Label("Date" + i, panel.transform);
            }
            panel.SetActive(true);
            menu.panels[d] = hs;
        }
        GameObject popup = Make("Language", root.transform);
        menu.popup = Add<UIPopupList>(popup);
        // The popup and the language selection share one object.
        menu.language = Add<LanguageSelection>(popup);
    }

    // ---- the loading scene ----
    static void BuildLoading()
    {
        Common();
        GameObject root = Make("LoadScene");
        loading = new Loading();
        loading.animation = Add<LoadSceneAnimation>(root);
        // Nine inactive pictures; Player.Loading reports whichever one is active.
        loading.animation.level = Children("LevelPicture", root.transform, 9, false);
        loading.loader = Add<AsyncLoadScenes>(root);
        // Starts hidden; Player waits for it to become active before pressing it.
        loading.loader.skipButton = Make("SkipButton", root.transform, false);
    }

    // ---- a level ----
    static void BuildLevel()
    {
        Common();
        level = new Level();
        GameObject poolObject = Make("PoolManager");
        // The pool is named "myPool".
        Add<SpawnPool>(poolObject).poolName = "myPool";

        // The ScreenEnd marker sits at z 10, above the spawners at z 9.
        GameObject screenEnd = At(Make("ScreenEnd", null, true, "ScreenEnd"), 0f, 10f);
        // Templates sit under this inactive parent, so they are inactive in the hierarchy and
        // never play themselves.
        GameObject templates = Make("Prefabs", null, false);
        Transform t = templates.transform;

        // explosions, bomb, supplies
        level.explosion = Explosion("Explosion", t);
        level.hitSpark = Explosion("HitSpark", t);
        GameObject bomb = Make("Bomb", t);
        Add<BombKillable>(bomb);
        level.bomb = bomb.transform;
        foreach (string supplyTag in SupplyTags)
        {
            // Each supply template gets a 0.4 sphere and is kept under its tag for the enemies'
            // drop arrays.
            GameObject s = Make(supplyTag, t, true, supplyTag, SupplyLayer);
            Sphere(s, 0.4f);
            level.supplies[supplyTag] = s;
        }

        // bullets
        GameObject playerBullet = Bullet("PlayerBullet", t, "PlayerBullet", PlayerBulletLayer, 0.2f);
        BulletDefinition bd = Add<BulletDefinition>(playerBullet);
        bd.ExploderPrefab = level.hitSpark;
        level.enemyBullet = Bullet("EnemyBullet", t, "EnemyBullet", EnemyBulletLayer, 0.15f);
        // Both enemy bullets share the "EnemyBullet" tag that Player.Fly and Watch search for, and
        // differ only in radius.
        GameObject enemyBullet2 = Bullet("EnemyBullet2", t, "EnemyBullet", EnemyBulletLayer, 0.25f);

        // UI
        level.ui = BuildUI(screenEnd.transform, bomb.transform);

        // the data manager and the player planes
        GameObject dataObject = Make("GameDataManager", null, true, "GameDataManager");
        level.gameDataManager = Add<GameDataManager>(dataObject);
        level.ui.gameDataManager = level.gameDataManager;
        level.planes = new GameObject[3];
        // One arc template serves both the laser tower and the third plane's lightning.
        GameObject arcTemplate = Make("Arc", t);
        Add<ArcReactor_Arc>(arcTemplate);
        for (int p = 0; p < 3; p++)
            level.planes[p] = Plane(p, t, playerBullet, bomb.transform, arcTemplate);
        level.gameDataManager.Playerprefab = level.planes;
        // The spawn point at z -4 matches the planes' start position and the line Player.Fly
        // holds.
        level.gameDataManager.PlaneSpawnFrom = At(Make("PlaneSpawnFrom"), 0f, -4f).transform;

        // enemies
        var enemies = new List<Transform>();
        // EnemyPrefabs ends up with 29 entries: small 1-11 at indexes 0-10, middle 1-10 at 11-20,
        // and bosses 1-8 at 21-28. Each tag is an offset from the first of its kind, e.g.
        // smallplane3 gets S1 + 2.
        for (int i = 1; i <= 11; i++)
            enemies.Add(Enemy("smallplane" + i, t, EnemyType.SMALLENEMY, (EnemyTag)(EnemyTag.S1 + i - 1), i, level.enemyBullet, enemyBullet2));
        for (int i = 1; i <= 10; i++)
            enemies.Add(Enemy("middleplane" + i, t, EnemyType.MIDDLEENEMY, (EnemyTag)(EnemyTag.M1 + i - 1), i, level.enemyBullet, enemyBullet2));
        for (int i = 1; i <= 8; i++)
            enemies.Add(Enemy("boss" + i, t, EnemyType.BOSSENEMY, (EnemyTag)(EnemyTag.B1 + i - 1), i, level.enemyBullet, enemyBullet2));

        // spawners, paths and the wave controller
        GameObject waveObject = Make("WaveController", null, true, "WaveController");
        // Nine spawn columns. Index 8, the boss path, uses fixed points and ignores its x.
        float[] spawnX = { -3f, -1.5f, 0f, 1.5f, 3f, -4f, 4f, -2f, 0f };
        var spawners = new Transform[9];
        var paths = new DOTweenPath[9];
        for (int i = 0; i < 9; i++)
        {
            GameObject sp = At(Make("Spawner" + i), spawnX[i], 9f);
            Add<WaveSyncroPrefabSpawner>(sp);
            spawners[i] = sp.transform;
            paths[i] = Path(i, spawnX[i]);
        }
        // The boss HP bar starts hidden.
        GameObject bar = Make("BossHPProgressBar", null, false);
        level.waveController = Add<WaveController>(waveObject);
        level.waveController.Paths = paths;
        level.waveController.EnemyPrefabs = enemies.ToArray();
        level.waveController.Spawners = spawners;
        level.waveController.gameUIController = level.ui;
        level.waveController.BossHPProgressBar = Add<UIProgressBar>(bar);

        // the map with a tower, its turret and the base that turns with it, the laser on the tower's line, and the magnet
        level.map = Add<MapScroller>(Make("Map"));
        level.map.mapLength = 30f;
        // The tower scrolls with the map, starting at (3, 5) on the enemy layer, and is hit only
        // by player bullets.
        GameObject tower = At(Make("Tower1", level.map.transform, true, "Enemy", EnemyLayer), 3f, 5f);
        Sphere(tower, 0.6f);
        EnemyDefinition towerDef = Add<EnemyDefinition>(tower);
        towerDef.enemyType = EnemyType.TWOER;
        towerDef.enemyTag = EnemyTag.T1;
        level.tower = Add<Killable>(tower);
        level.tower.Ed = towerDef;
        level.tower.ExplosionPrefab = level.explosion.gameObject;
        level.tower.matchingTags = new List<string> { "PlayerBullet" };
        // The tower's turret fires pattern 1 and turns to face its target, and the base gets the
        // turret's transform.
        GameObject turret = Turret(tower.transform, level.enemyBullet, enemyBullet2, 1, true);
        Add<ChangeTowerRotate>(Make("TowerBase", tower.transform)).Turret = turret.transform;
        GameObject arcs = Make("LaserArcs");
        GameObject laserObject = At(Make("LaserTower", level.map.transform), -4f, 5f);
        level.laser = Add<LaserTower>(laserObject);
        level.laser.arcPrefab = arcTemplate;
        // The laser runs from (-4, 5) to the tower, and its arcs are placed under the separate
        // LaserArcs object.
        level.laser.end = tower.transform;
        level.laser.endPoint = tower.transform;
        level.laser.globalSpaceTransform = arcs.transform;
        // A 20-unit-wide box at z -9 on the magnet layer; per Setup, it meets only the supply
        // layer.
        GameObject magnet = At(Make("Magnet", null, true, "Untagged", MagnetLayer), 0f, -9f);
        Add<BoxCollider>(magnet).size = new Vector3(20f, 1f, 1f);
        level.magnet = Add<MagnetController>(magnet);
        level.magnet.matchingTags = new List<string>(SupplyTags);
    }

    /// <summary>
    /// For each effect, the game time it was first seen.
    /// </summary>
    static readonly Dictionary<GameObject, float> effectStarts = new Dictionary<GameObject, float>();

    /// <summary>The explosions' animation event: an effect ends half a second after it shows.</summary>
    public static void EndEffects()
    {
        // The first frame an effect is seen records its time. A later frame at least 0.5 seconds
        // on despawns it through its child's EffectDespawn and forgets it, so an effect seen at
        // 2.0 s ends on the first frame at or after 2.5 s.
        foreach (GameObject e in GameObject.FindGameObjectsWithTag("Explosion"))
            if (!effectStarts.ContainsKey(e)) effectStarts[e] = Time.time;
            else if (Time.time - effectStarts[e] >= 0.5f)
            {
                effectStarts.Remove(e);
                e.GetComponentInChildren<EffectDespawn>().DespawnEffect();
            }
        // Entries for effects that are destroyed or inactive are dropped, so a pooled effect
        // reused later starts a fresh timer.
        foreach (GameObject e in effectStarts.Keys.ToArray())
            if (e == null || !e.activeInHierarchy) effectStarts.Remove(e);
    }

    static Transform Explosion(string name, Transform parent)
    {
        // The "Explosion" tag is what EndEffects searches for, and the Effect child holds the
        // EffectDespawn it calls.
        GameObject e = Make(name, parent, true, "Explosion");
        Add<EffectDespawn>(Make("Effect", e.transform));
        return e.transform;
    }

    static GameObject Bullet(string name, Transform parent, string tag, int layer, float radius)
    {
        // The collider, the bullet component and a Renderer child carrying DestroyBullet.
        GameObject b = Make(name, parent, true, tag, layer);
        Sphere(b, radius);
        Add<UbhBullet>(b);
        GameObject look = Make("Renderer", b.transform);
        Add<Renderer>(look);
        Add<DestroyBullet>(look);
        return b;
    }

    static GameUIController BuildUI(Transform screenEnd, Transform bomb)
    {
        GameObject root = Make("UI Root", null, true, "UIRoot");
        Transform r = root.transform;
        GameUIController ui = Add<GameUIController>(root);
        ui.PauseButton = Make("PauseButton", r);
        ui.ResumeButton = Make("ResumeButton", r, false);
        ui.ResumeButton2 = Make("ResumeButton2", r, false);
        ui.SettingPanel = Make("SettingPanel", r, false);
        level.setting = Add<SettingUIController>(ui.SettingPanel);
        ui.MainMenuButton = Make("MainMenuButton", r);
        ui.PausePanel = Make("PausePanel", r, false);
        ui.WinPanel = Make("WinPanel", r, false);
        // Eight win items, but only the first seven get labels; Player waits for the eighth to
        // become active before pressing next.
        ui.Winitems = Children("WinItem", ui.WinPanel.transform, 8, false);
        ui.WinitemsLabel = new UILabel[7];
        for (int i = 0; i < 7; i++) ui.WinitemsLabel[i] = Label("WinLabel" + i, ui.Winitems[i].transform);
        ui.ConfinueConfirm = Make("ContinueConfirm", r, false);
        ui.GameOverPanel = Make("GameOverPanel", r, false);
        ui.WarningAnimaition = Make("Warning", r, false);
        GameObject progress = Make("SuperBulletProgress", r);
        ui.SuperBulletProgress = Add<UISprite>(progress);
        // The super weapon starts uncharged, with a 12 cooldown.
        ui.SuperBulletProgress.fillAmount = 0f;
        ui.SuperBulletCd = 12f;
        ui.SuperBulletButton = Make("SuperBulletButton", r, false);
        ui.Bomb = Children("BombIcon", r, 6, false);
        ui.BombButton = Add<UIButton>(Make("BombButton", r));
        ui.bombprefab = bomb;
        ui.HighScore = Label("HighScore", r);
        ui.CurrentScore = Label("CurrentScore", r);
        ui.LifeGroup = new UISprite[8];
        // Eight life icons, all inactive until the game shows them.
        for (int i = 0; i < 8; i++) ui.LifeGroup[i] = Add<UISprite>(Make("Life" + i, r, false));
        ui.ScreenEnd = screenEnd;
        ui.ContinueTimes = Children("ContinueTime", ui.ConfinueConfirm.transform, 2, false);
        ui.timedownLabel = Label("TimeDown", ui.ConfinueConfirm.transform);
        ui.LeftRightHand = new GameObject[4];
        // Hand anchors at x -3, -4, 3 and 4 (i 0 to 3), all at z -7.
        for (int i = 0; i < 4; i++) ui.LeftRightHand[i] = At(Make("HandAnchor" + i, r), i < 2 ? -3f - i : 3f + i - 2, -7f);
        ui.CullingBG = Make("CullingBG", r);
        ui.BGM = Clip("bgm", 60f);
        ui.Button = Clip("button", 0.2f);
        ui.Warning = Clip("warning", 0.5f);
        ui.winitemclip = Clip("winitem", 0.3f);
        ui.totalScore = Clip("totalscore", 1f);
        ui.winclip = Clip("win", 2f);
        ui.ContinueLabel = Make("ContinueLabel", ui.ConfinueConfirm.transform);
        ui.addOneLifeButton = Make("AddOneLifeButton", ui.ConfinueConfirm.transform);
        return ui;
    }

    /// <summary>A player plane: guns for each bullet type and level, the super shots, shield and model.</summary>
    static GameObject Plane(int index, Transform parent, GameObject bullet, Transform bomb, GameObject arcTemplate)
    {
        GameObject plane = Make("PlayerPlane" + (index + 1), parent, true, "Player", PlayerLayer);
        // Starts at z -4, on the spawn point.
        plane.transform.position = new Vector3(0f, 0f, -4f);
        PlayerController pc = Add<PlayerController>(plane);
        pc.collider = Sphere(plane, 0.4f);
        pc.playerPlane = Make("Model", plane.transform).transform;
        pc.Shield = Make("Shield", plane.transform, false);
        PlayerKillable pk = Add<PlayerKillable>(plane);
        pk.ExplosionPrefab = level.explosion.gameObject;
        Plane1BulletController pbc = Add<Plane1BulletController>(plane);
        pbc.BombPrefab = bomb;
        // For each bullet type there are six gun levels: type 1 fires 1 to 6 straight bullets,
        // type 2 fans of 2 to 7 bullets 8 degrees apart, and type 3 1 to 6 homing missiles aimed
        // at objects tagged "Enemy".
        pbc.Type1Shots = Guns(plane.transform, "Type1", bullet, level => Linear(level + 1, 0f));
        pbc.Type2Shots = Guns(plane.transform, "Type2", bullet, level => Fan(level + 2, 0f, 8f));
        pbc.Type3Shots = Guns(plane.transform, "Type3", bullet, level => Homing(level + 1, "Enemy"));
        // The third plane uses one lightning object for all three super shots; the others get a
        // fan of 9 bullets 10 degrees apart for type 1 and 8 straight bullets for the rest.
        if (index == 2)
        {
            GameObject lightning = Make("Lightning", plane.transform, false);
            LightningBullet lb = Add<LightningBullet>(lightning);
            lb.arcPrefab = arcTemplate;
            lb.globalSpaceTransform = lightning.transform;
            lb.bulletefx = Clip("lightning", 1f);
            pbc.SuperShots = new[] { lightning, lightning, lightning };
        }
        else
        {
            pbc.SuperShots = new GameObject[3];
            for (int type = 0; type < 3; type++)
            {
                GameObject super = Make("Super" + type, plane.transform, false);
                UbhShotCtrl ctrl = Add<UbhShotCtrl>(super);
                UbhBaseShot shot = type == 1 ? Fan(9, 0f, 10f)(super) : Linear(8, 0f)(super);
                shot._BulletPrefab = bullet;
                shot._SecondBulletPrefab = bullet;
                ctrl._ShotList = new List<UbhShotCtrl.ShotInfo> { new UbhShotCtrl.ShotInfo { _ShotObj = shot, _AfterDelay = 0.1f } };
                pbc.SuperShots[type] = super;
            }
        }
        return plane;
    }

    static UbhShotCtrl[] Guns(Transform plane, string name, GameObject bullet, System.Func<int, System.Func<GameObject, UbhBaseShot>> pattern)
    {
        // Six inactive gun objects indexed by level, each firing its pattern with a 0.2 delay
        // after.
        var guns = new UbhShotCtrl[6];
        for (int level = 0; level < 6; level++)
        {
            GameObject gun = Make(name + "Level" + level, plane, false);
            UbhShotCtrl ctrl = Add<UbhShotCtrl>(gun);
            UbhBaseShot shot = pattern(level)(gun);
            shot._BulletPrefab = bullet;
            shot._SecondBulletPrefab = bullet;
            ctrl._ShotList = new List<UbhShotCtrl.ShotInfo> { new UbhShotCtrl.ShotInfo { _ShotObj = shot, _AfterDelay = 0.2f } };
            guns[level] = ctrl;
        }
        return guns;
    }

    /// <summary>
    /// The returned builder adds the shot to the object it is given. Player shots set the bullet
    /// and way counts equal; straight bullets travel at 12 and are 0.4 apart.
    /// </summary>
    static System.Func<GameObject, UbhBaseShot> Linear(int count, float angle) => go =>
    {
        UbhLinearNwayShot s = Add<UbhLinearNwayShot>(go);
        s._BulletNum = count;
        s._WayNum = count;
        s._BulletSpeed = 12f;
        s._CenterAngle = angle;
        s._BetweenDistance = 0.4f;
        return s;
    };

    /// <summary>
    /// Fan bullets travel at 10, spread by the given angle.
    /// </summary>
    static System.Func<GameObject, UbhBaseShot> Fan(int count, float angle, float between) => go =>
    {
        UbhNwayDoublePrefabShot s = Add<UbhNwayDoublePrefabShot>(go);
        s._BulletNum = count;
        s._WayNum = count;
        s._BulletSpeed = 10f;
        s._CenterAngle = angle;
        s._BetweenAngle = between;
        return s;
    };

    /// <summary>
    /// Homing missiles travel at 10, turn at up to 360 and are spread by 0.2.
    /// </summary>
    static System.Func<GameObject, UbhBaseShot> Homing(int count, string targetTag) => go =>
    {
        UbhHomingMissileShot s = Add<UbhHomingMissileShot>(go);
        s._BulletNum = count;
        s._WayNum = count;
        s._BulletSpeed = 10f;
        s._MissleDispersion = 0.2f;
        s._HomingAngleSpeed = 360f;
        s._TargetTagName = targetTag;
        return s;
    };

    /// <summary>
    /// An enemy template named after its data item. Small enemies fire straight lines or fans, middle
    /// ones fire from their fire points, bosses have four phase shots.
    /// </summary>
    static Transform Enemy(string name, Transform parent, EnemyType type, EnemyTag enemyTag, int number, GameObject bullet, GameObject bullet2)
    {
        GameObject e = Make(name, parent, true, "Enemy", EnemyLayer);
        // The hit sphere is 1.5 for bosses, 0.8 for middle enemies and 0.5 for small ones.
        Sphere(e, type == EnemyType.BOSSENEMY ? 1.5f : type == EnemyType.MIDDLEENEMY ? 0.8f : 0.5f);
        EnemyDefinition ed = Add<EnemyDefinition>(e);
        ed.enemyType = type;
        ed.enemyTag = enemyTag;
        // Only middle enemies are marked as supply carriers.
        ed.isSupply = type == EnemyType.MIDDLEENEMY;
        Killable k = Add<Killable>(e);
        k.Ed = ed;
        k.ExplosionPrefab = level.explosion.gameObject;
        k.matchingTags = new List<string> { "PlayerBullet" };
        k.GemSupplyPrefab = new[] { level.supplies["Gem1"].transform, level.supplies["Gem2"].transform, level.supplies["Gem3"].transform };
        Transform bulletSupply = level.supplies["BulletSupply"].transform, lifeSupply = level.supplies["LifeSupply"].transform;
        // Each drop array repeats the one template three times.
        k.BulletSupplyPrefab = new[] { bulletSupply, bulletSupply, bulletSupply };
        k.LifeSupplyPrefab = new[] { lifeSupply, lifeSupply, lifeSupply };
        k.BoomSupplyPrefab = level.supplies["BombSupply"].transform;
        if (type == EnemyType.BOSSENEMY)
        {
            k.EnemyAnimation = Add<Animation>(e);
            ed._BossShot = new UbhShotCtrl[4];
            for (int phase = 0; phase < 4; phase++)
            {
                GameObject shotObject = Make("BossShot" + phase, e.transform, true, "Enemy");
                UbhShotCtrl ctrl = Add<UbhShotCtrl>(shotObject);
                // Boss phases use patterns 2 to 5 with a 2-second delay after each volley.
                UbhBaseShot shot = EnemyShot(shotObject, phase + 2, bullet, bullet2);
                ctrl._ShotList = new List<UbhShotCtrl.ShotInfo> { new UbhShotCtrl.ShotInfo { _ShotObj = shot, _AfterDelay = 2f } };
                ed._BossShot[phase] = ctrl;
            }
        }
        else
            Turret(e.transform, bullet, bullet2, type == EnemyType.MIDDLEENEMY ? 6 + number % 2 : number % 4, number % 2 == 0);
        return e.transform;
    }

    /// <summary>A turret that aims and fires while on screen.</summary>
    static GameObject Turret(Transform owner, GameObject bullet, GameObject bullet2, int pattern, bool lookAt)
    {
        GameObject turret = Make("Turret", owner, true, "Enemy");
        Add<Renderer>(turret);
        UbhShotCtrl ctrl = Add<UbhShotCtrl>(turret);
        UbhBaseShot shot = EnemyShot(turret, pattern, bullet, bullet2);
        // Fires its pattern with 2.5 seconds after each volley; LookUPTest gets the controller and
        // whether to face the target.
        ctrl._ShotList = new List<UbhShotCtrl.ShotInfo> { new UbhShotCtrl.ShotInfo { _ShotObj = shot, _AfterDelay = 2.5f } };
        LookUPTest look = Add<LookUPTest>(turret);
        look.ctrl = ctrl;
        look.isLookAt = lookAt;
        return turret;
    }

    /// <summary>The enemy shot patterns, aimed down the screen at the player.</summary>
    static UbhBaseShot EnemyShot(GameObject go, int pattern, GameObject bullet, GameObject bullet2)
    {
        UbhBaseShot shot;
        // Patterns 0 and 1 fire 2 parallel bullets 0.6 apart, 2 a fan of 5 bullets 15 degrees
        // apart, 3 two slow-turning homing shots, 4 six missiles, 5 and 6 homing shots from two
        // fire points, and any other value straight missiles from fire points.
        switch (pattern)
        {
            case 0:
            case 1:
                UbhLinearNwayShot linear = Add<UbhLinearNwayShot>(go);
                linear._WayNum = 2;
                linear._BetweenDistance = 0.6f;
                shot = linear;
                shot._BulletNum = 2;
                break;
            case 2:
                UbhNwayDoublePrefabShot fan = Add<UbhNwayDoublePrefabShot>(go);
                fan._WayNum = 5;
                fan._BetweenAngle = 15f;
                shot = fan;
                shot._BulletNum = 5;
                break;
            case 3:
                UbhHomingMissileShot homing = Add<UbhHomingMissileShot>(go);
                homing._WayNum = 2;
                homing._HomingAngleSpeed = 30f;
                shot = homing;
                shot._BulletNum = 2;
                break;
            case 4:
                UbhLinearMissleShot missile = Add<UbhLinearMissleShot>(go);
                missile._WayNum = 6;
                shot = missile;
                shot._BulletNum = 6;
                break;
            case 5:
            case 6:
                UbhHomingPathShot homingPath = Add<UbhHomingPathShot>(go);
                homingPath._WayNum = 2;
                homingPath._HomingAngleSpeed = 30f;
                homingPath.homingfires = FirePoints(go.transform);
                shot = homingPath;
                shot._BulletNum = 2;
                break;
            default:
                UbhLinearPathMissleShot linearPath = Add<UbhLinearPathMissleShot>(go);
                linearPath._WayNum = 2;
                linearPath.homingfires = FirePoints(go.transform);
                shot = linearPath;
                shot._BulletNum = 2;
                break;
        }
        // Every enemy shot travels at 3 and uses the small bullet first and the larger one as its
        // second prefab.
        shot._BulletSpeed = 3f;
        shot._BulletPrefab = bullet;
        shot._SecondBulletPrefab = bullet2;
        return shot;
    }

    static Transform[] FirePoints(Transform owner)
    {
        GameObject left = Make("FireLeft", owner), right = Make("FireRight", owner);
        // Fire points sit 0.8 to each side of the owner and 0.3 below it.
        left.transform.localPosition = new Vector3(-0.8f, 0f, -0.3f);
        right.transform.localPosition = new Vector3(0.8f, 0f, -0.3f);
        return new[] { left.transform, right.transform };
    }

    /// <summary>
    /// Nine paths, for path IDs 0-4, 7, 9, 11 and 13: down the screen and out at the bottom, the one
    /// for 11 a container of two legs, the one for 13 (the boss) stopping in the upper half.
    /// </summary>
    static DOTweenPath Path(int index, float x)
    {
        GameObject p = Make("EnemyPath" + index);
        DOTweenPath path = Add<DOTweenPath>(p);
        // Index 7 leaves the root path empty and gives its two child paths the waypoints: a swerve
        // right and then a drop off the bottom.
        if (index == 7)
        {
            DOTweenPath first = Add<DOTweenPath>(Make("Leg1", p.transform));
            first.wps = new List<Vector3> { new Vector3(x, 0f, 4f), new Vector3(x + 3f, 0f, 2f) };
            DOTweenPath second = Add<DOTweenPath>(Make("Leg2", p.transform));
            second.wps = new List<Vector3> { new Vector3(x - 2f, 0f, -2f), new Vector3(x - 2f, 0f, -12f) };
        }
        else if (index == 8)
            path.wps = new List<Vector3> { new Vector3(0f, 0f, 6f), new Vector3(-2f, 0f, 5f), new Vector3(2f, 0f, 5f), new Vector3(0f, 0f, 5.5f) };
        else
            path.wps = new List<Vector3> { new Vector3(x, 0f, 5f), new Vector3(-x * 0.5f, 0f, 0f), new Vector3(x, 0f, -12f) };
        return path;
    }
}
