/*
 * Pooled bullet that holds its attack points and an optional explosion prefab. Its trail is
 * cleared on disable so that a reused bullet starts without its old trail.
 */
using UnityEngine;
using PathologicalGames;

public class BulletDefinition : MonoBehaviour {
    public Transform ExploderPrefab;
    public int AttackPoints = 1;

    public TrailRenderer trail;
    Transform myTransform;

    private SpawnPool _poolManager;

    void Awake() {
        myTransform = transform;
    }

    void Start()
    {
        _poolManager = PoolManager.Pools["myPool"];
    }

    public void PlayExploderPrefab(Transform other)
    {
        if (ExploderPrefab != null)
        {
            // The explosion spawns only on frames divisible by three.
            if( Time.frameCount % 3 == 0 )
            {
                _poolManager.Spawn(ExploderPrefab, myTransform.position, ExploderPrefab.rotation);                
            }            
        }        
        _poolManager.Despawn(other);
        other.position = Vector3.zero;
    }
    void OnDisable(){
    	if (trail != null){
    		trail.Clear();
    	}
    }
}
