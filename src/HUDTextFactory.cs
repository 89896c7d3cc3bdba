/*
 * Spawns pooled HUDText labels under this object and ticks them every frame, despawning each one
 * once it reports it has ended. Awake creates the list, and InitFactory must run before any
 * Create, because Create spawns through the SpawnPool that InitFactory sets up. Each new label
 * first pushes the existing ones up through AllUp, so labels stack upward with the newest at the
 * origin.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

public class HUDTextFactory : MonoBehaviour
{
    public static int TOTAL_COUNT = 0;
    public Transform mPrefab;
    private SpawnPool mSpawnPool;
    private List<HUDText> mTotalHUD;

    public static bool DEBUG;

    void Awake()
    {
        mTotalHUD = new List<HUDText>();
    }

    public void InitFactory()
    {
        TOTAL_COUNT++;
        string name = this.name;
        // The object carries the counter suffix only while the SpawnPool is fetched or added; the
        // original name is restored right after.
        this.name = this.name + TOTAL_COUNT;
        mSpawnPool = this.gameObject.GetComponent<SpawnPool>();
        if (mSpawnPool == null)
        {
            mSpawnPool = this.gameObject.AddComponent<SpawnPool>();
        }
        this.name = name;
        PrefabPool pool = new PrefabPool(mPrefab);
        // There is no preload, despawned copies are culled after 60 s, and at most 50 instances
        // exist, with FIFO limiting.
        pool.preloadAmount = 0;
        pool.cullDespawned = true;
        pool.cullAbove = 0;
        pool.cullDelay = 60;
        pool.limitInstances = true;
        pool.limitAmount = 50;
        pool.limitFIFO = true;
        mSpawnPool.CreatePrefabPool(pool);
    }

    public void AllUp()
    {
        for (int i = 0; i < mTotalHUD.Count; i++)
        {
            mTotalHUD[i].Up();
        }
    }

    public void Create(string content, int type, float scaleTime, float speed, float duration)
    {
        if (DEBUG)
        {
            // With DEBUG set, no label is spawned at all.
            return;
        }
        Transform t = mSpawnPool.Spawn(mPrefab, this.transform);
        t.SetAsLastSibling();
        t.gameObject.SetActive(true);
        t.localPosition = Vector3.zero;
        t.localScale = Vector3.one;
        t.localEulerAngles = Vector3.zero;
        HUDText hud = new HUDText(t, content, type, scaleTime, speed, duration);
        AllUp();
        mTotalHUD.Add(hud);
        hud.Start();
    }

    public void Create(string content, int type)
    {
        // Defaults: the pop lasts 0.5 s, the label rises at 10 units per second and it lasts 3 s.
        Create(content, type, 0.5f, 10, 3);
    }

    public void CreateGoldHUD(string content, int type)
    {
        // A scale time of 0 makes the label skip the pop animation and appear at normal size right
        // away.
        Create(content, type, 0, 50, 1, 1f, 16);
    }

    public void Create(string content, int type, float scaleTime, float speed, float duration, float scaleSize, int textSize)
    {
        if (DEBUG)
        {
            return;
        }
        Transform t = mSpawnPool.Spawn(mPrefab, this.transform);
        t.gameObject.SetActive(true);
        t.localPosition = Vector3.zero;
        t.localScale = Vector3.one;
        t.localEulerAngles = Vector3.zero;
        HUDText hud = new HUDText(t, content, type, scaleTime, speed, duration, scaleSize, textSize);
        AllUp();
        mTotalHUD.Add(hud);
        hud.Start();
    }

    void Update()
    {
        // Walking backwards lets RemoveAt drop finished labels without skipping the next entry.
        for (int i = mTotalHUD.Count - 1; i >= 0; i--)
        {
            HUDText hud = mTotalHUD[i];
            if (hud.IsEnd())
            {
                Transform t = hud.GetTransform();
                if (t != null)
                {
                    mSpawnPool.Despawn(t);
                }
                mTotalHUD.RemoveAt(i);
            }
            else
            {
                hud.Update();
            }
        }
    }

    /// <summary>
    /// Despawns every instance and clears mTotalHUD, so no entry keeps running afterwards.
    /// </summary>
    public void Release()
    {
        mSpawnPool.DespawnAll();
        mTotalHUD.Clear();
    }
}
