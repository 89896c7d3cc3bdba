using System.Collections.Generic;
using LuaFramework;
using UnityEngine;

/// <summary>
/// 战斗界面的预设体缓存,主要用于特效
/// </summary>
public class FightSpawnObj
{
    /// <summary>
    /// 预设体ID
    /// </summary>
    public int mId;
    /// <summary>
    /// 游戏物体
    /// </summary>
    public GameObject mObj;
    /// <summary>
    /// 使用状态
    /// </summary>
    public bool mIsUse;
    /// <summary>
    /// 预设体名字
    /// </summary>
    public string mName;

    public FightSpawnObj(GameObject obj, int id, string objectName)
    {
        mId = id;
        mObj = obj;
        mName = objectName;
       mIsUse = true;
    }
}

/// <summary>
/// 战斗界面的缓存类
/// </summary>
public class FightSpawnList
{
    /// <summary>
    /// 缓存物体类的缓存类对象数组
    /// </summary>
    public List<FightSpawnObj> mList;
    /// <summary>
    /// 模型对象
    /// </summary>
    public GameObject mObj;
    /// <summary>
    /// 缓存的预设体名称
    /// </summary>
    public string mName;
    /// <summary>
    /// 默认缓存数量
    /// </summary>
    public int mCacheCount;

    public FightSpawnList(string name, int cacheCount, GameObject obj)
    {
        mName = name;
        mCacheCount = cacheCount;
        mObj = obj;
        mList = new List<FightSpawnObj>();        
    }

    /// <summary>
    /// 产生预设体
    /// </summary>
    public GameObject Spawn()
    {
        for (int i = 0; i < mList.Count; i++)
        {
            FightSpawnObj obj = mList[i];
            // The first idle instance that still exists is reused as it is; one that was shown is
            // destroyed by its AutoDestroy on Despawn. Spawn does not reactivate it, so the caller
            // has to.
            if (!obj.mIsUse && obj.mObj != null)
            {
                obj.mIsUse = true;
                return obj.mObj;
            }
        }
        //创建预设体
        GameObject cloneObj = GameObject.Instantiate(mObj);
        cloneObj.name = mName;
        cloneObj.AddComponent<ParticleSystemHelper>();
        cloneObj.AddComponent<AnimationHelper>();
        // Each clone sits under its own inactive wrapper that survives scene loads and lives under
        // the effect root, so the clone stays hidden until the wrapper or clone is activated
        // elsewhere.
        GameObject parent = new GameObject();
        cloneObj.transform.SetParent(parent.transform);
        LuaHelper.GetResManager().SetDontDestroyOnLoad(parent);
        cloneObj.SetActive(true);
        parent.SetActive(false);
        parent.transform.SetParent(FightGameObjectManager.GetInstance().effectRoot);
        // The pool count is added to the name, giving "name_0", "name_1" and so on; the wrapper
        // gets the same name.
        cloneObj.name = cloneObj.name + "_" + mList.Count;
        parent.name = cloneObj.name;
        AutoDestroy autoDestroy = cloneObj.AddComponent<AutoDestroy>();
        autoDestroy.SetName(mName);
        cloneObj.transform.SetParent(parent.transform);
        FightSpawnObj fightSpawnObj = new FightSpawnObj(cloneObj, 0, mName);
        mList.Add(fightSpawnObj);
        return cloneObj;
    }

    /// <summary>
    /// 释放归还
    /// </summary>
    public void Despawn(GameObject obj)
    {
        for (int i = 0; i < mList.Count; i++)
        {
            FightSpawnObj use = mList[i];
            // Matches by reference; an object that does not belong to this pool is ignored.
            if (use.mObj == obj)
            {
                use.mObj.SetActive(false);
                use.mIsUse = false;
                break;
            }
        }
    }

    public void Destroy()
    {

    }

    public void Release()
    {

    }

}
