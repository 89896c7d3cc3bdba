// Stand-in for PathologicalGames PoolManager (an asset-store library, not its code), called members
// only: pools by name, each reusing despawned instances of its prefabs, with the limit (oldest
// spawned reused first when limitFIFO) and the culling of idle instances that a PrefabPool asks for.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict : Dictionary<string, SpawnPool>
    {
        public SpawnPool Create(string poolName)
        {
            SpawnPool pool = new GameObject(poolName + "Pool").AddComponent<SpawnPool>();
            pool.poolName = poolName;
            this[poolName] = pool;
            return pool;
        }

        public bool Destroy(string poolName)
        {
            SpawnPool pool;
            if (!TryGetValue(poolName, out pool))
            {
                return false;
            }
            Remove(poolName);
            Object.Destroy(pool.gameObject);
            return true;
        }
    }

    public class PrefabPool
    {
        public Transform prefab;
        public int preloadAmount = 1;
        public bool cullDespawned;
        public int cullAbove = 50;
        public int cullDelay = 60;
        public bool limitInstances;
        public int limitAmount = 100;
        public bool limitFIFO;
        internal readonly List<Transform> spawned = new List<Transform>();
        internal readonly List<Transform> despawned = new List<Transform>();
        internal float lastCull;

        public PrefabPool(Transform prefab)
        {
            this.prefab = prefab;
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        readonly List<PrefabPool> prefabPools = new List<PrefabPool>();

        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            prefabPools.Add(prefabPool);
            prefabPool.lastCull = Time.time;
            for (int i = 0; i < prefabPool.preloadAmount; i++)
            {
                Transform t = NewInstance(prefabPool);
                t.gameObject.SetActive(false);
                prefabPool.despawned.Add(t);
            }
        }

        Transform NewInstance(PrefabPool pp)
        {
            Transform t = ((GameObject)Instantiate(pp.prefab.gameObject)).transform;
            t.name = pp.prefab.name + (pp.spawned.Count + pp.despawned.Count + 1).ToString("000");
            t.SetParent(transform, false);
            return t;
        }

        public Transform Spawn(GameObject prefab) { return Spawn(prefab.transform, Vector3.zero, Quaternion.identity); }
        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot) { return Spawn(prefab.transform, pos, rot); }
        public Transform Spawn(Transform prefab, Transform parent)
        {
            Transform inst = Spawn(prefab, Vector3.zero, Quaternion.identity);
            if (inst != null)
            {
                inst.SetParent(parent, false);
            }
            return inst;
        }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            PrefabPool pp = prefabPools.Find(p => p.prefab == prefab);
            if (pp == null)
            {
                pp = new PrefabPool(prefab) { preloadAmount = 0 };
                CreatePrefabPool(pp);
            }
            Transform inst;
            if (pp.despawned.Count > 0)
            {
                inst = pp.despawned[0];
                pp.despawned.RemoveAt(0);
            }
            else if (pp.limitInstances && pp.spawned.Count >= pp.limitAmount)
            {
                if (!pp.limitFIFO)
                {
                    return null;
                }
                inst = pp.spawned[0];
                pp.spawned.RemoveAt(0);
            }
            else
            {
                inst = NewInstance(pp);
            }
            pp.spawned.Add(inst);
            inst.position = pos;
            inst.rotation = rot;
            inst.gameObject.SetActive(true);
            return inst;
        }

        public void Despawn(Transform instance)
        {
            PrefabPool pp = prefabPools.Find(p => p.spawned.Contains(instance));
            if (pp == null)
            {
                Debug.LogError("SpawnPool " + poolName + ": " + instance.name + " was not spawned here");
                return;
            }
            pp.spawned.Remove(instance);
            pp.despawned.Add(instance);
            instance.gameObject.SetActive(false);
        }

        public void DespawnAll()
        {
            foreach (PrefabPool pp in prefabPools)
            {
                foreach (Transform t in pp.spawned.ToArray())
                {
                    Despawn(t);
                }
            }
        }

        /// <summary>
        /// Destroys every despawned instance above cullAbove in one pass, at most once each
        /// cullDelay seconds; PoolManager caps each culling pass at cullMaxPerPass instances.
        /// </summary>
        void Update()
        {
            foreach (PrefabPool pp in prefabPools)
            {
                if (!pp.cullDespawned || Time.time - pp.lastCull < pp.cullDelay)
                {
                    continue;
                }
                pp.lastCull = Time.time;
                while (pp.despawned.Count > pp.cullAbove)
                {
                    Transform t = pp.despawned[pp.despawned.Count - 1];
                    pp.despawned.RemoveAt(pp.despawned.Count - 1);
                    Destroy(t.gameObject);
                }
            }
        }
    }
}
