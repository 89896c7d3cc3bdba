using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Keeps one SpawnPool per prefab name, created on demand by Add and kept across scene loads; the
/// single instance is reached through GetInstance.
/// </summary>
public class FightSpawnPool : MonoBehaviour
{
	private  static FightSpawnPool mInstance;
    public Dictionary<string, SpawnPool> mSpawnPool = new Dictionary<string, SpawnPool> ();

    public static FightSpawnPool GetInstance()
    {
        return mInstance;
    }

    void Awake()
    {
        GameObject.DontDestroyOnLoad(gameObject);
        // The last Awake wins; GetInstance returns null before Awake and after OnDestroy.
        mInstance = this;
    }

    void OnDestroy()
    {
        mInstance = null;            
    }

    /// <summary>
    /// Pools are keyed by obj.name, so two prefabs with the same name share one pool and the second
    /// Add does nothing.
    /// </summary>
    public void Add(GameObject obj)
    {
        SpawnPool pool = null;
        if (mSpawnPool.ContainsKey(obj.name)) {
            pool = mSpawnPool [obj.name];
        }
        // The SpawnPool already exists
        if (pool != null) {
            return;
        }
        pool = PoolManager.Pools.Create (obj.name);
        if (mSpawnPool.ContainsKey(obj.name)) {
            mSpawnPool [obj.name] = pool;
        }else{
            mSpawnPool.Add (obj.name, pool);            
        }
        // The pool object must survive scene loads like this manager, or the dictionary would keep
        // a destroyed pool.
        GameObject.DontDestroyOnLoad(pool.gameObject);
        PrefabPool prefabPool = new PrefabPool(obj.transform); 
        prefabPool.preloadAmount = 0;                            // spawn instance when inited
        prefabPool.cullDespawned = true;            // open the "cull" process
        // With cullAbove at 0, every idle instance is a candidate for culling once cullDelay has
        // passed.
        prefabPool.cullAbove = 0;                   // idle instances in pool can not exceed this number
        prefabPool.cullDelay = 300;                 // idle instances will be culled after this time
        prefabPool.limitInstances = true;           // open the "limit" process
        prefabPool.limitAmount = 50;                // at most 50 instances in pool
        // Past 50 live instances, the oldest spawned one is reused instead of creating a new one.
        prefabPool.limitFIFO = true;                // if this limit reached,delete the first spawn instance
        pool.CreatePrefabPool(prefabPool);			          	
    }
    public void Remove(string objName)
    {
        if (!mSpawnPool.ContainsKey(objName)) {
            return;
        }
        SpawnPool pool = mSpawnPool[objName];
        if (pool == null) {
            return;
        }
        // The pool is destroyed before its key is removed, and the key used is poolName, which Add
        // set to the prefab name.
        PoolManager.Pools.Destroy (pool.poolName);
        mSpawnPool.Remove (pool.poolName);
    }

    /// <summary>
    /// Returns null when obj is null, when Add was never called for its name, or when the pool
    /// refuses to spawn.
    /// </summary>
    public GameObject Spawn(GameObject obj)
    {
        if (obj == null) {
            return null;
        }
        if (!mSpawnPool.ContainsKey(obj.name)) {
            return null;
        }
        SpawnPool pool = mSpawnPool[obj.name];
        if (pool == null) {
            return null;
        }
        // keep the local rotation and localScale of the original prefab.Because the rotation and localScale values of the Transform will change when instantiate.
        Transform tform = obj.transform;
        Transform xfm = pool.Spawn (tform,Vector3.zero,Quaternion.identity);
        if (xfm == null) {
            return null;
        }
        // Position is reset to zero locally because the spawned transform may already sit under a
        // parent from an earlier despawn.
        xfm.localPosition = Vector3.zero;
        xfm.localRotation = tform.localRotation;
        xfm.localScale = tform.localScale;
        return xfm.gameObject;
    }

    public void Despawn(string objName,GameObject instance)
    {
        if (instance == null) {
            return;
        }
        if (!mSpawnPool.ContainsKey(objName)) {
            return;
        }
        if (instance == null) {
            return;
        }
        SpawnPool pool = mSpawnPool[objName];
        if (pool == null) {
            return;
        }
        // Reparenting under the pool first keeps a despawned instance from being destroyed along
        // with its old parent.
        instance.transform.parent = pool.transform;
        pool.Despawn (instance.transform);
    }

    /// <summary>
    /// Pools stay registered; only their live instances are returned.
    /// </summary>
    public void DespawnAll()
    {
        foreach(KeyValuePair<string, SpawnPool> item in mSpawnPool){
            SpawnPool pool = item.Value;
            if (pool == null) {
                continue;
            }
            pool.DespawnAll ();
        }
    }
}
