/*
 * Returns this object's parent to "myPool" when DespawnEffect is called.
 */
using UnityEngine;
using PathologicalGames;

public class EffectDespawn : MonoBehaviour {

    private SpawnPool _poolManager;

    void Start()
    {
        _poolManager = PoolManager.Pools["myPool"];
    }

    public void DespawnEffect()
    {
        _poolManager.Despawn(this.transform.parent);
    }
}
