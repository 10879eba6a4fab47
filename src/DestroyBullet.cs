/*
 * When this renderer leaves every camera's view, clears the trail and returns the parent to the
 * "myPool" spawn pool, then moves it to the origin.
 */
using UnityEngine;
using PathologicalGames;

public class DestroyBullet : MonoBehaviour
{
    public TrailRenderer trail;

    private Transform _Trans;
    void Awake()
    {
        _Trans = transform;

    }
    SpawnPool _poolManager;
    void Start()
    {
        _poolManager = PoolManager.Pools["myPool"];
    }

    void OnBecameInvisible()
    {
        // Parents that are already inactive are skipped, so an object the pool has already
        // deactivated is not despawned a second time.
        if( _Trans.parent.gameObject.activeSelf )
        {
            if (trail != null)
            {
                trail.Clear();
            }
            _poolManager.Despawn(_Trans.parent);
            _Trans.parent.position = Vector3.zero;
        }
    }
}
