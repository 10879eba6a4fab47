using UnityEngine;
using PathologicalGames;

/// <summary>
/// The player's plane dying and coming back, and the supplies it picks up.
/// </summary>
public class PlayerKillable : MonoBehaviour
{
    public GameObject ExplosionPrefab;
    public float respawnDelay = 1.5f;

    private PlayerController pc;
    private Plane1BulletController pbc;
    private GameDataManager gameDataManager;
    private GameUIController gum;
    private SpawnPool _poolManager;
    private Vector3 spawnPosition;

    void Awake()
    {
        pc = GetComponent<PlayerController>();
        pbc = GetComponent<Plane1BulletController>();
        gameDataManager = GameObject.FindGameObjectWithTag("GameDataManager").GetComponent<GameDataManager>();
        gum = GameObject.FindGameObjectWithTag("UIRoot").GetComponent<GameUIController>();
    }

    void Start()
    {
        _poolManager = PoolManager.Pools["myPool"];
    }

    void OnSpawned()
    {
        spawnPosition = transform.position;
    }

    /// <summary>
    /// Supplies are known by their tag; an enemy or an enemy bullet kills the plane.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (pc.CurrentPlayerStates == PlayerStates.Dead)
            return;
        switch (other.tag)
        {
            case "Gem1":
                gameDataManager.AddSuppleCount(SupplyType.Gem1);
                break;
            case "Gem2":
                gameDataManager.AddSuppleCount(SupplyType.Gem2);
                break;
            case "Gem3":
                gameDataManager.AddSuppleCount(SupplyType.Gem3);
                break;
            case "BulletSupply":
                gameDataManager.AddSuppleCount(SupplyType.Bullet);
                pbc.Debug_UpgradeBullet();
                break;
            case "LifeSupply":
                gum.AddPlayerLife();
                break;
            case "BombSupply":
                gum.AddBomb();
                break;
            case "EnemyBullet":
                TakeDamage(1);
                break;
            case "Enemy":
                TakeDamage(1);
                return;
            default:
                return;
        }
        _poolManager.Despawn(other.transform);
    }

    /// <summary>
    /// Any damage kills an unshielded plane: a life goes, and the plane comes back while lives are
    /// left, else the continue prompt shows.
    /// </summary>
    public void TakeDamage(int damage)
    {
        if (pc.isShield || pc.CurrentPlayerStates != PlayerStates.Alive)
            return;
        pc.CurrentPlayerStates = PlayerStates.Dead;
        pc.collider.enabled = false;
        pc.playerPlane.gameObject.SetActive(false);
        pbc.stopShot();
        if (ExplosionPrefab != null)
            _poolManager.Spawn(ExplosionPrefab, transform.position, ExplosionPrefab.transform.rotation);
        Singleton<GameDataSingleton>.Instance.reducePlayerLife();
        gum.reducePlayerLifeUI();
        gum.resetSuperBulletTiming();
        if (Singleton<GameDataSingleton>.Instance.getPlayerLife() > 0)
            Invoke("ReSpawnPlayer", respawnDelay);
        else
            gum.showContinueConfirm();
    }

    /// <summary>
    /// Back at the spawn point, alive, shielded, firing and charging again.
    /// </summary>
    public void ReSpawnPlayer()
    {
        transform.position = spawnPosition;
        pc.playerPlane.gameObject.SetActive(true);
        pc.collider.enabled = true;
        pc.CurrentPlayerStates = PlayerStates.Alive;
        pc.showShield();
        pbc.startShot();
        gum.startSuperBullet();
    }
}
