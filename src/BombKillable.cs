/*
 * Pooled bomb effect that shakes the main camera each time it is spawned. It then calls BombDamage
 * on every enemy in the game data manager's list every 0.2 seconds for DefaultDamagetime seconds.
 * When the time runs out, it clears the UI's bomb-in-use flag and returns itself to "myPool".
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class BombKillable : MonoBehaviour {

    private GameUIController gameUIController;
    private GameDataManager gameDataManager;

    public float DefaultDamagetime = 2f;
    private WaitForSeconds fewtime;

    private SpawnPool _poolManager;
    private Transform _trans;

    void Awake()
    {
        gameDataManager =  GameObject.FindGameObjectWithTag("GameDataManager").GetComponent<GameDataManager>();
        gameUIController = GameObject.FindGameObjectWithTag("UIRoot").GetComponent<GameUIController>();
        // Created once and reused by every damage tick.
        fewtime = new WaitForSeconds(0.2f);

        _trans = transform;
    }

    void Start()
    {
        _poolManager = PoolManager.Pools["myPool"];
    }
   
	void OnSpawned() 
    {

        StartCoroutine(BoomDamageEnemy());
        Camera.main.GetComponent<Thinksquirrel.CShake.CameraShake>().Shake();
	}

    IEnumerator BoomDamageEnemy()
    {
        float damagetime = DefaultDamagetime;
        
        // The first tick damages enemies immediately, and each later tick waits 0.2 seconds. With
        // the default 2 seconds, this gives about ten ticks.
        while (damagetime > 0)
        {
            damagetime -= 0.2f;
            // Count is read again on each pass, so the loop follows the list's current length.
            for (int i = 0; i < gameDataManager.EnemyList.Count; i++)
            {
                gameDataManager.EnemyList[i].BombDamage();
            }

            yield return fewtime;
        }

        FinishBomb();
    }

    public void FinishBomb()
    {
        gameUIController.isUsingBomb = false;
        StopCoroutine(BoomDamageEnemy());

        _poolManager.Despawn(_trans);
    }
}
