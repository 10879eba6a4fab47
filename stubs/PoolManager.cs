// Stand-in for the PoolManager asset package: SpawnPool components registered by name in
// PoolManager.Pools, which spawn instances of prefabs (reusing despawned ones) and despawn them
// (deactivating them for reuse), sending OnSpawned and OnDespawned to the instance's object.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly PoolsDict Pools = new PoolsDict();

        static PoolManager()
        {
            Engine.resetHooks.Add(Pools.pools.Clear);
        }
    }

    /// <summary>The live pools by their poolName.</summary>
    public sealed class PoolsDict
    {
        internal readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName]
        {
            get
            {
                if (TryGetValue(poolName, out SpawnPool pool)) return pool;
                throw new KeyNotFoundException("No SpawnPool named '" + poolName + "'");
            }
        }

        public bool TryGetValue(string poolName, out SpawnPool pool) =>
            pools.TryGetValue(poolName ?? "", out pool) && pool != null;
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";

        /// <summary>Each spawned instance's prefab; the despawned instances of each prefab, ready for reuse.</summary>
        readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
        readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();

        void Awake()
        {
            PoolManager.Pools.pools[poolName] = this;
        }

        void OnDestroy()
        {
            if (PoolManager.Pools.pools.TryGetValue(poolName, out SpawnPool p) && ReferenceEquals(p, this))
                PoolManager.Pools.pools.Remove(poolName);
        }

        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot) =>
            Spawn(prefab == null ? null : prefab.transform, pos, rot);

        /// <summary>Reuses a despawned instance of the prefab or makes a new one, places and activates it, then sends OnSpawned.</summary>
        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            if (prefab == null)
            {
                Debug.LogError("SpawnPool " + poolName + ": cannot spawn a null prefab");
                return null;
            }
            Transform inst = null;
            if (despawned.TryGetValue(prefab, out List<Transform> free))
            {
                free.RemoveAll(t => t == null);
                if (free.Count > 0)
                {
                    inst = free[free.Count - 1];
                    free.RemoveAt(free.Count - 1);
                    inst.position = pos;
                    inst.rotation = rot;
                }
            }
            if (inst == null)
            {
                inst = Instantiate(prefab, pos, rot);
                prefabOf[inst] = prefab;
            }
            inst.gameObject.SetActive(true);
            Engine.Send(inst.gameObject, "OnSpawned", this);
            return inst;
        }

        /// <summary>Sends OnDespawned and deactivates an active instance of this pool, keeping it for reuse.</summary>
        public void Despawn(Transform instance)
        {
            if (!IsSpawned(instance))
            {
                Debug.LogWarning("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " is not a spawned instance of this pool");
                return;
            }
            Engine.Send(instance.gameObject, "OnDespawned", this);
            instance.gameObject.SetActive(false);
            Transform prefab = prefabOf[instance];
            if (!despawned.TryGetValue(prefab, out List<Transform> free)) despawned[prefab] = free = new List<Transform>();
            if (!free.Contains(instance)) free.Add(instance);
        }

        /// <summary>True for an instance this pool made that is active now.</summary>
        public bool IsSpawned(Transform instance) =>
            instance != null && prefabOf.ContainsKey(instance) && instance.gameObject.activeSelf;
    }
}
