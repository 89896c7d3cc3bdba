/*
 * Spawns, caches and drives the models and effects of a battle for Lua scripts, which refer to
 * each object only by an int id. Init must finish loading the UI template before any model is
 * created. The Load methods then fetch assets and call Lua back, and the spawn methods create or
 * reuse objects and register them in two capacity-limited caches keyed by increasing ids. Role
 * operations resolve an id through the model cache to the path object stored by AddFightRoleObj,
 * which gives either a named node or the RoleBehaviour; most of them do nothing when that chain
 * breaks. ReleaseAll destroys whatever the caches report for release, marks the rest unused so
 * they can be reused by name, and allows fight resources to be freed again.
 */
using System.Collections.Generic;
using LuaFramework;
using System.Globalization;
using UnityEngine;
using LuaInterface;
using UnityEngine.UI;

public class FightGameObjectManager : MonoBehaviour
{
    /// <summary>
    /// Set by Awake and cleared by OnDestroy, so GetInstance returns null before the component
    /// wakes and after it is destroyed. When several instances exist, the last one to wake is the
    /// one returned.
    /// </summary>
    private static FightGameObjectManager mInstance;

    /// <summary>
    /// When true, the model Load methods skip the resource manager and call the Lua callback at
    /// once. CreateModel then builds an empty object tree with the expected child names instead of
    /// instancing an asset.
    /// </summary>
    public static bool DebugModel = false;
    /// <summary>
    /// Effect counterpart of DebugModel: LoadEffect and LoadAppendEffect call back at once, and
    /// CreateEffect returns empty objects that carry only AutoDestroy.
    /// </summary>
    public static bool DebugEffect = false;

    #region 置灰效果
    public Material mPetrifactionMat;

    #endregion

    #region 模型创建
    /// <summary>
    /// Template cloned into each model's Boold node. It stays null until the prefab callback
    /// started by Init runs, and CreateModel instantiates it without a null check, so no model
    /// should be created before that callback has run.
    /// </summary>
    private GameObject mFightRoleUI;

    /// <summary>
    /// Parent of every wrapper object made by CreateModel and of every model registered by
    /// SpawnModel.
    /// </summary>
    public Transform modelRoot;
    /// <summary>
    /// Pre-incremented in SpawnModel, so the first model id is 1 and ids only grow; an id is never
    /// handed out twice, even after its model has left the cache.
    /// </summary>
    private int mModelIDCounting = 0;
    /// <summary>
    /// Maps model id to its cache entry. SpawnModel reuses unused entries by name, and ReleaseAll
    /// destroys the objects of the entries that its Check call reports.
    /// </summary>
    private LRUCache<int, FightRoleCacheObj> mTotalModelCache;

    /// <summary>
    /// Read once in Awake to size the model cache. Changing the field later does not resize the
    /// live cache; SetClearModelTime updates both.
    /// </summary>
    public static int mModelCacheCount = 50;
    #endregion

    #region 特效创建
    /// <summary>
    /// Default parent of new effect wrappers, and the place ReleaseAll moves in-use effects back
    /// to.
    /// </summary>
    public Transform effectRoot;
    /// <summary>
    /// Pre-incremented for each new cache entry in CreateEffect. A reused effect keeps its older id
    /// and does not advance the counter.
    /// </summary>
    private int mEffectIDCounting = 0;
    /// <summary>
    /// Maps effect id to spawn entry. CreateEffect scans it for an unused, live entry with the
    /// requested name before it instances a prefab.
    /// </summary>
    private LRUCache<int, FightSpawnObj> mTotalEffectCache;

    /// <summary>
    /// Read once in Awake; SetEffectCacheCount changes it together with the live capacity.
    /// </summary>
    public static int mEffectCacheCount = 200;
    #endregion

    /// <summary>
    /// Assigned in Init. The Load methods and ReleaseAll call it directly, so Init must run before
    /// them.
    /// </summary>
    private ResourceManager resourceManager;


    public static FightGameObjectManager GetInstance()
    {
        return mInstance;
    }

    void Awake()
    {
        mInstance = this;
        // DontDestroyOnLoad keeps the manager and both caches alive across scene loads. Both
        // caches take their capacity from the static counts at this moment.
        DontDestroyOnLoad(this);

        //初始化缓存
        mTotalModelCache = new LRUCache<int, FightRoleCacheObj>(mModelCacheCount);
        mTotalEffectCache = new LRUCache<int, FightSpawnObj>(mEffectCacheCount);
    }

    void OnDestroy()
    {
        mInstance = null;
    }

    public void Init()
    {
        // Fetches the resource manager and starts loading the UI prefab; the template is only
        // usable once the callback below has run.
        resourceManager = LuaHelper.GetResManager();
        //获得战斗单位的UI,这个预设给GameObject添加多个component
        resourceManager.LoadPrefab("FightRoleUIPanel", "FightRoleUIPanel", (objs) =>
        {
            // The first loaded object is the template. It is hidden so that the template itself
            // never shows; only clones of it are parented under models.
            mFightRoleUI = objs[0] as GameObject;
            mFightRoleUI.SetActive(false);
            LuaHelper.GetResManager().SetDontDestroyOnLoad(mFightRoleUI);//be destroyed by manual.
        });
    }

    #region 加载模型
    /// <summary>
    /// 加载战斗对象
    /// </summary>
    /// <param name="names"></param>
    /// <param name="luaFunc"></param>
    public void LoadModel(string[] names, LuaFunction luaFunc, int loadID)
    {
        // Debug path: nothing is loaded and the callback fires synchronously with the same loadID,
        // so Lua sees the same call in both modes.
        if (DebugModel)
        {
            if (luaFunc != null)
            {
                luaFunc.Call(loadID);
            }
        }
        else
        {
            // The loadID is echoed back so the Lua side can tell which batch has finished; the
            // loaded objects passed to the delegate are ignored.
            resourceManager.LoadRole(names, delegate (GameObject[] objs)
            {
                if (luaFunc != null)
                {
                    luaFunc.Call(loadID);
                }
            });
            // Blocks release of fight resources after a load. Only ReleaseAll turns release back
            // on.
            resourceManager.SetCanReleaseFightResource(false);
        }
    }

    /// <summary>
    /// 追加加载战斗对象
    /// </summary>
    /// <param name="names"></param>
    /// <param name="luaFunc"></param>
    public void LoadAppendModel(string[] names, LuaFunction luaFunc)
    {
        // Same flow as LoadModel, except that the Lua callback receives no arguments.
        if (DebugModel)
        {
            if (luaFunc != null)
            {
                luaFunc.Call();
            }
        }
        else
        {
            resourceManager.LoadRole(names, delegate (GameObject[] objs)
            {
                if (luaFunc != null)
                {
                    luaFunc.Call();
                }
            });
            resourceManager.SetCanReleaseFightResource(false);
        }
    }

    /// <summary>
    /// 创建战斗单位,如果模型存在缓存中,直接从缓存中调用
    /// </summary>
    /// <param name="name">捏脸模型不穿衣服时的名字 或 不捏脸时候的名字</param>
    public int SpawnModel(string name)
    {
        // A cached model with this name that is not in use and still exists is claimed, and its id
        // is returned. It keeps its current position, parent and active state. Example:
        // SpawnModel("A") returns id 1; after SetFightRoleUsed(1, false) or ReleaseAll, the next
        // SpawnModel("A") returns 1 again.
        FightRoleCacheObj obj = GetFightRoleCache(name);
        if (obj != null)
        {
            return obj.m_ID;
        }

        //先创建模型
        GameObject model = CreateModel(name);
        // CreateModel leaves an asset wrapper inactive, so it is switched on here, parented to
        // modelRoot and parked at (-200, -200, -200) until the caller positions it.
        model.SetActive(true);
        model.transform.SetParent(modelRoot);
        model.transform.position = new Vector3(-200, -200, -200);
        model.name = name;

        //存入缓存
        int id = ++mModelIDCounting;
        obj = new FightRoleCacheObj(id, name, model);
        mTotalModelCache.Set(id, obj, false);
        return obj.m_ID;
    }

    public FightRoleCacheObj GetFightRoleCache(string name)
    {
        // Linear scan in the cache's enumeration order, where the first match wins. The m_Model
        // check skips entries whose object has been destroyed, because a destroyed Unity object
        // compares equal to null.
        foreach (var item in mTotalModelCache.Values)
        {
            if (item.Value.m_Name.Equals(name) && item.Value.m_IsUse == false && item.Value.m_Model != null)
            {
                // Claiming happens inside the lookup. Calling this method only to test whether a
                // free model exists still marks that model as used.
                item.Value.SetUse(true);
                return item.Value;
            }
        }

        return null;
    }

    private FightRoleCacheObj GetFightRole(int id)
    {
        // Every id-based role operation reaches the cache through this method, by way of
        // GetFightRoleObj or GetFightRoleBehaviour.
        return mTotalModelCache.Get(id);
    }

    /// <summary>
    /// 创建模型
    /// </summary>
    /// <param name="name">非捏脸模型名称/捏脸默认不穿衣服模型名称</param>
    /// <returns></returns>
    public GameObject CreateModel(string name)
    {
        // Returns the outer object: in debug mode the new root, in asset mode a wrapper whose
        // single child is the instance, and an empty object when the asset is not loaded.
        // StartASkill relies on GetChild(0) of the result being the instance.
        GameObject model = null;

        //debug只能通过testscene.lua创建替身模型
        if (DebugModel)
        {
            // Debug tree: the outer object (TransparentModel, ScaleTool) holds an object with
            // RoleBehaviour, which holds root/Bip01/Qua, root/Boold with the UI clone and
            // root/shadow with a ShadowController. These are the root/Boold and root/shadow paths
            // that the asset branch looks up.
            model = new GameObject();
            model.name = name;
            model.AddComponent<TransparentModel>();
            model.AddComponent<ScaleTool>();

            GameObject roleBehaviourObj = new GameObject();
            roleBehaviourObj.AddComponent<RoleBehaviour>();
            roleBehaviourObj.name = name;
            roleBehaviourObj.transform.SetParent(model.transform);

            GameObject root = new GameObject();
            root.name = "root";
            root.transform.SetParent(roleBehaviourObj.transform);
            GameObject bip01 = new GameObject();
            bip01.name = "Bip01";
            bip01.transform.SetParent(root.transform);
            GameObject qua = new GameObject();
            qua.name = "Qua";
            qua.transform.SetParent(bip01.transform);
            GameObject boold = new GameObject();
            boold.name = "Boold";
            boold.transform.SetParent(root.transform);

            // Needs mFightRoleUI from Init. The prefab's local position and rotation are read
            // before SetParent and restored after it, because SetParent keeps the world pose by
            // default and would otherwise change them.
            GameObject canvas = Object.Instantiate(mFightRoleUI);
            canvas.name = "FightRoleUIPanel";
            Transform fightRoleUIT = canvas.transform;
            Vector3 fightRoleUIPos = fightRoleUIT.localPosition;
            Quaternion fightRoleUIRot = fightRoleUIT.localRotation;
            fightRoleUIT.SetParent(boold.transform);
            fightRoleUIT.localPosition = fightRoleUIPos;
            fightRoleUIT.localRotation = fightRoleUIRot;

            //影子
            GameObject shadow = new GameObject();
            shadow.name = "shadow";
            shadow.transform.SetParent(root.transform);
            // A freshly created object has no ShadowController, so one is added here; its height
            // is set to 0.
            ShadowController shadowController = shadow.GetComponent<ShadowController>();
            if (shadowController == null)
            {
                shadowController = shadow.gameObject.AddComponent<ShadowController>();
            }
            shadowController.height = 0;
        }
        else
        {
            // Asset branch, taken only when the resource manager already holds the asset.
            if (LuaHelper.GetResManager().HasModelAsset(name))
            {
                // The instance gets ScaleTool and RoleBehaviour on itself. In the debug tree,
                // RoleBehaviour sits one level below the outer object instead.
                model = GameObject.Instantiate(LuaHelper.GetResManager().GetModelAsset(name));
                model.name = name;
                model.transform.localPosition = Vector3.zero;
                model.AddComponent<ScaleTool>();
                model.AddComponent<RoleBehaviour>();

                Transform modelT = model.transform;

                //血条UI
                Transform bloodT = modelT.FindChild("root/Boold");
                if (bloodT != null)
                {
                    GameObject canvas = Object.Instantiate(mFightRoleUI);
                    canvas.name = "FightRoleUIPanel";
                    Transform fightRoleUIT = canvas.transform;
                    Vector3 fightRoleUIPos = fightRoleUIT.localPosition;
                    Quaternion fightRoleUIRot = fightRoleUIT.localRotation;
                    fightRoleUIT.SetParent(bloodT);
                    fightRoleUIT.localPosition = fightRoleUIPos;
                    fightRoleUIT.localRotation = fightRoleUIRot;
                }

                //影子
                Transform shadowT = modelT.FindChild("root/shadow");
                if (shadowT != null)
                {
                    ShadowController shadowController = shadowT.GetComponent<ShadowController>();
                    if (shadowController == null)
                    {
                        shadowController = shadowT.gameObject.AddComponent<ShadowController>();
                    }
                    shadowController.height = 0;
                }

                // Both the instance and its wrapper are marked to survive scene loads, because
                // they stay in the cache, which outlives a scene.
                LuaHelper.GetResManager().SetDontDestroyOnLoad(model);
                // The instance itself stays active; visibility is driven by the wrapper, which is
                // left inactive below.
                model.SetActive(true);

                //外层节点
                GameObject quad = new GameObject();
                Transform quadT = quad.transform;
                modelT.SetParent(quadT);
                quad.name = name;
                LuaHelper.GetResManager().SetDontDestroyOnLoad(quad);
                GameObjectTool.ChangeTotalLayer(quad, "Role");
                quad.transform.SetParent(modelRoot);
                quad.SetActive(false);
                // Callers receive the wrapper, not the instance, so GetChild(0) of the result is
                // the instantiated asset.
                model = quad;
            }
            else
            {
                // Missing asset: a bare object with no RoleBehaviour and no child nodes.
                // SpawnModel still caches it under a new id.
                model = new GameObject();
            }
        }

        return model;
    }
    #endregion
    #region 加载特效
    /// <summary>
    /// Mirrors LoadModel for effect assets. Lua gets its loadID back, and resource release stays
    /// blocked until ReleaseAll.
    /// </summary>
    public void LoadEffect(string[] names, LuaFunction luaFunc, int loadID)
    {
        if (DebugEffect)
        {
            if (luaFunc != null)
            {
                luaFunc.Call(loadID);
            }
        }
        else
        {
            resourceManager.LoadEffect(names, false, delegate (GameObject[] objs)
            {
                if (luaFunc != null)
                {
                    luaFunc.Call(loadID);
                }
            });
            resourceManager.SetCanReleaseFightResource(false);
        }
    }

    //追加加载
    public void LoadAppendEffect(string[] names, LuaFunction luaFunc)
    {
        // The Lua callback receives no arguments, as in LoadAppendModel.
        if (DebugEffect)
        {
            if (luaFunc != null)
            {
                luaFunc.Call();
            }
        }
        else
        {
            resourceManager.LoadEffect(names, false, delegate (GameObject[] objs)
            {
                if (luaFunc != null)
                {
                    luaFunc.Call();
                }
            });
            resourceManager.SetCanReleaseFightResource(false);
        }
    }


    /// <summary>
    /// 创建特效,如果模型存在缓存中,直接从缓存中调用
    /// </summary>
    /// <param name="name">特效名称</param>
    public int SpawnEffect(string name)
    {
        // Null or empty names return -1 before anything is created; -1 is the failure id that the
        // spawn methods share.
        if (string.IsNullOrEmpty(name))
        {
            return -1;
        }

        int effectId;
        // CreateEffect may hand back a reused object that still sits under another parent. The
        // reset and SetParent below move it back under effectRoot.
        GameObject obj = CreateEffect(name, out effectId);

        Transform objT = obj.transform;
        objT.localEulerAngles = Vector3.zero;
        objT.localScale = Vector3.one;
        obj.SetActive(true);
        obj.transform.SetParent(effectRoot);
        return effectId;
    }


    /// <summary>
    /// Only checks that the asset is loaded; it spawns nothing and does not look at the cache.
    /// </summary>
    public bool HasNeedSpawnEffect(string name)
    {
        return LuaHelper.GetResManager().HasEffectAsset(name);
    }

    /// <summary>
    /// 创建特效,如果模型存在缓存中,直接从缓存中调用
    /// </summary>
    /// <param name="name">特效名称</param>
    public GameObject CreateEffect(string name, out int effectId)
    {
        // There are three ways out: an empty object for DebugEffect or a missing asset, a reused
        // cached object, or a new instance inside a wrapper. The two creating ways put AutoDestroy
        // on the returned object.
        GameObject obj = null;
        AutoDestroy fxScript = null;

        if (DebugEffect)
        {
            // Debug objects are named after the effect and, like every created object, are
            // registered under a new id at the end.
            obj = new GameObject();

            //缓存了,则自动释放效果失效
            fxScript = obj.AddComponent<AutoDestroy>();
            fxScript.gameObject.name = name;
            fxScript.SetName(name);
        }
        else
        {
            // An asset that is not loaded yields the same empty AutoDestroy object as debug mode,
            // so callers still get a valid id.
            if (!LuaHelper.GetResManager().HasEffectAsset(name))
            {
                obj = new GameObject();

                //不缓存了,则自动释放效果失效
                fxScript = obj.AddComponent<AutoDestroy>();
                fxScript.gameObject.name = name;
                fxScript.SetName(name);
            }
            else
            {
                //在缓存中查找对象,没有查找到就创建
                int id = 0;
                FightSpawnObj fightObj = null;
                // Picks the first entry in enumeration order that is unused, still alive and has
                // exactly this name. The stored name is the requested effect name, not the
                // suffixed object name.
                foreach (var item in mTotalEffectCache)
                {
                    if (!item.Value.Value.mIsUse &&
                        item.Value.Value.mObj != null &&
                        item.Value.Value.mName == name)
                    {
                        id = item.Key;
                        fightObj = item.Value.Value;
                        break;
                    }
                }

                // A reused instance returns early, marked in use. It keeps its old id and is not
                // activated or re-registered here, so the caller has to activate it.
                if (fightObj != null)
                {
                    fightObj.mIsUse = true;
                    effectId = id;
                    return mTotalEffectCache.Get(id).mObj;
                }
                else
                {
                    // No free instance exists: the prefab is cloned and wrapped. From here on the
                    // wrapper, not the clone, is what gets activated, positioned and parented.
                    GameObject prefab = LuaHelper.GetResManager().GetEffectAsset(name);
                    GameObject newFX = GameObject.Instantiate(prefab);
                    newFX.name = name;
                    newFX.AddComponent<ParticleSystemHelper>();
                    newFX.AddComponent<AnimationHelper>();


                    GameObject quad = new GameObject();
                    newFX.transform.SetParent(quad.transform);

                    // The wrapper is kept across scene loads, like the model wrappers.
                    LuaHelper.GetResManager().SetDontDestroyOnLoad(quad);

                    newFX.SetActive(true);
                    quad.SetActive(false);
                    quad.transform.SetParent(effectRoot);

                    // The suffix is the cache size at creation: with 12 entries cached, a new
                    // "Fire" becomes "Fire_12", and the wrapper takes the same name. The count can
                    // repeat after entries leave the cache, so these names do not identify an
                    // effect.
                    newFX.name += "_" + mTotalEffectCache.Count;
                    quad.name = newFX.name;

                    // AutoDestroy goes on the wrapper and is flagged as a fight effect; it is
                    // given its effect id once one is assigned below.
                    fxScript = quad.AddComponent<AutoDestroy>();
                    fxScript.SetIsFightEffect(true);

                    newFX.transform.SetParent(quad.transform);
                    obj = quad;
                }
            }
        }

        //激活特效
        obj.SetActive(true);

        // Each created object gets a new id: with the counter at 7, the next created effect gets
        // 8, and the spawn method that called this returns 8.
        effectId = ++mEffectIDCounting;
        if (fxScript != null)
        {
            fxScript.SetFightEffectId(effectId);
        }

        // The entry is stored under the new id, so the release methods and GetEffect can find it
        // by that id.
        mTotalEffectCache.Set(effectId, new FightSpawnObj(obj, effectId, name), false);
        return obj;
    }

    /// <summary>
    /// 丢某世界位置,指定世界位置
    /// </summary>
    /// <param name="name"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="z"></param>
    /// <param name="left"></param>
    /// <returns></returns>
    public int SpawnEffectInWorldPlace(string name, float x, float y, float z, bool useEularAngles, float eularAnglesX, float eularAnglesY, float eularAnglesZ)
    {
        // Places an effect at a world point without changing its parent. A new asset effect stays
        // under effectRoot, an empty object stays at the scene root, and a reused object stays
        // under whatever it was last attached to.
        if (string.IsNullOrEmpty(name))
        {
            return -1;
        }

        int effectId;
        GameObject obj = CreateEffect(name, out effectId);

        Transform objT = obj.transform;
        objT.position = new Vector3(x, y, z);
        // Local rotation and scale are reset, and then the optional Euler angles replace the
        // rotation. The position set above is in world space.
        objT.localEulerAngles = Vector3.zero;
        objT.localScale = Vector3.one;
        if (useEularAngles)
        {
            objT.localEulerAngles = new Vector3(eularAnglesX, eularAnglesY, eularAnglesZ);
        }
        // This call is needed for reused objects, which CreateEffect returns without activating.
        obj.SetActive(true);
        return effectId;
    }

    /// <summary>
    /// 获取特效附着目标的父类
    /// </summary>
    /// <param name="modelID"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    public int SpawnEffectInParent(string name, int modelID, FightRolePathType path, bool useEularAngles, float eularAnglesX, float eularAnglesY, float eularAnglesZ)
    {
        // The name and the attach node are both checked before anything is created, so a bad id or
        // path returns -1 without using up an effect id.
        if (string.IsNullOrEmpty(name))
        {
            return -1;
        }

        GameObject parent = GetFightRoleObj(modelID, path);
        if (parent == null)
        {
            return -1;
        }

        int effectId;
        GameObject obj = CreateEffect(name, out effectId);

        Transform objT = obj.transform;
        // Attached with zero local offsets, so the effect follows the node. No lifetime is set, so
        // it stays until it is released by id or by ReleaseAll.
        objT.SetParent(parent.transform);
        objT.localPosition = Vector3.zero;
        objT.localEulerAngles = Vector3.zero;
        objT.localScale = Vector3.one;
        if (useEularAngles)
        {
            objT.localEulerAngles = new Vector3(eularAnglesX, eularAnglesY, eularAnglesZ);
        }
        obj.SetActive(true);
        return effectId;
    }

    /// <summary>
    /// Same as SpawnEffectInParent, plus an AutoDestroy delay of duration, which is passed along
    /// with the name.
    /// </summary>
    public int SpawnEffectAutoDestroy(string name, int modelID, FightRolePathType path, float duration, bool useEularAngles, float eularAnglesX, float eularAnglesY, float eularAnglesZ)
    {
        if (string.IsNullOrEmpty(name))
        {
            return -1;
        }

        GameObject parent = GetFightRoleObj(modelID, path);
        if (parent == null)
        {
            return -1;
        }


        int effectId;
        GameObject obj = CreateEffect(name, out effectId);
        Transform objT = obj.transform;
        objT.SetParent(parent.transform);

        objT.localPosition = Vector3.zero;
        objT.localEulerAngles = Vector3.zero;
        objT.localScale = Vector3.one;
        if (useEularAngles)
        {
            objT.localEulerAngles = new Vector3(eularAnglesX, eularAnglesY, eularAnglesZ);
        }

        // Both creating paths in CreateEffect put AutoDestroy on the returned object, so this
        // error branch is reached only when the component has gone from a cached object.
        AutoDestroy autoD = obj.GetComponent<AutoDestroy>();
        if (autoD != null)
        {
            autoD.SetDelayTime(name, duration);
        }
        else
        {
            Debug.LogErrorFormat("特效对象缺少AutoDestroy对象,特效名称:{0}", name);
        }

        obj.SetActive(true);
        return effectId;
    }

    /// <summary>
    /// 世界创建
    /// </summary>
    /// <param name="name"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="z"></param>
    /// <param name="duration"></param>
    public int SpawnEffectAutoDestroyInWorldPlace(string name, float x, float y, float z, float duration, bool useEularAngles, float eularAnglesX, float eularAnglesY, float eularAnglesZ)
    {
        // Unlike the other spawn methods, this one has no empty-name check. The route through
        // SpwanEffectInFightRole rejects empty names before it gets here.
        int effectId;
        GameObject obj = CreateEffect(name, out effectId);
        Transform objT = obj.transform;
        objT.position = new Vector3(x, y, z);
        objT.localEulerAngles = Vector3.zero;
        objT.localScale = Vector3.one;

        if (useEularAngles)
        {
            objT.localEulerAngles = new Vector3(eularAnglesX, eularAnglesY, eularAnglesZ);
        }

        //自动释放处理
        AutoDestroy autoD = obj.GetComponent<AutoDestroy>();
        if (autoD != null)
        {
            autoD.SetDelayTime(name, duration);
        }
        else
        {
            Debug.LogErrorFormat("特效对象缺少AutoDestroy对象,特效名称:{0}", name);
        }

        obj.SetActive(true);
        return effectId;
    }

    //1为持续, 2为命中
    public int SpwanEffectInFightRoleByLua(int id, string name, int type, float duration, bool useEularAngles, float eularAnglesX, float eularAnglesY, float eularAnglesZ)
    {
        // The int is cast to EffectRootType without a check; a value that matches no case falls
        // through the switch and yields -1.
        return SpwanEffectInFightRole(id, name, (EffectRootType)type, duration, useEularAngles, eularAnglesX, eularAnglesY, eularAnglesZ);
    }

    //1为持续, 2为命中
    public int SpwanEffectInFightRole(int id, string name, EffectRootType type, float duration, bool useEularAngles, float eularAnglesX, float eularAnglesY, float eularAnglesZ)
    {
        // Returns the effect id, or -1 for an empty name, a missing node or an unhandled type.
        if (string.IsNullOrEmpty(name))
        {
            return -1;
        }

        // Head, Hit and Root attach the effect to the role node, so it moves with the role. The
        // World cases read the node's world position once and leave the effect where it was
        // placed. A positive duration selects the self-destroying variant; zero or less gives a
        // persistent effect that has to be released by id.
        switch (type)
        {
            case EffectRootType.Head:
                {
                    if (duration > 0f)
                    {
                        return SpawnEffectAutoDestroy(name, id, FightRolePathType.Head, duration, useEularAngles, eularAnglesX, eularAnglesY, eularAnglesZ);
                    }
                    else
                    {
                        return SpawnEffectInParent(name, id, FightRolePathType.Head, useEularAngles, eularAnglesX, eularAnglesY, eularAnglesZ);
                    }
                }
            case EffectRootType.Hit:
                {
                    if (duration > 0f)
                    {
                        return SpawnEffectAutoDestroy(name, id, FightRolePathType.Hit, duration, useEularAngles, eularAnglesX, eularAnglesY, eularAnglesZ);
                    }
                    else
                    {
                        return SpawnEffectInParent(name, id, FightRolePathType.Hit, useEularAngles, eularAnglesX, eularAnglesY, eularAnglesZ);
                    }
                }
            case EffectRootType.Root:
                {
                    if (duration > 0f)
                    {
                        // Root maps to the Parent path.
                        return SpawnEffectAutoDestroy(name, id, FightRolePathType.Parent, duration, useEularAngles, eularAnglesX, eularAnglesY, eularAnglesZ);
                    }
                    else
                    {
                        return SpawnEffectInParent(name, id, FightRolePathType.Parent, useEularAngles, eularAnglesX, eularAnglesY, eularAnglesZ);
                    }
                }
            case EffectRootType.HeadWorld:
                {
                    GameObject obj = GetFightRoleObj(id, FightRolePathType.Head);
                    if (obj == null)
                    {
                        return -1;
                    }

                    // Example: a Head node at (2, 1.8, 5) with duration 1.5 spawns the effect at
                    // that point with a 1.5 delay. Later movement of the role does not carry the
                    // effect along.
                    Vector3 objPos = obj.transform.position;
                    if (duration > 0f)
                    {
                        return SpawnEffectAutoDestroyInWorldPlace(name, objPos.x, objPos.y, objPos.z, duration, useEularAngles, eularAnglesX, eularAnglesY, eularAnglesZ);
                    }
                    else
                    {
                        return SpawnEffectInWorldPlace(name, objPos.x, objPos.y, objPos.z, useEularAngles, eularAnglesX, eularAnglesY, eularAnglesZ);
                    }
                }
            case EffectRootType.HitWorld:
                {
                    GameObject obj = GetFightRoleObj(id, FightRolePathType.Hit);
                    if (obj == null)
                    {
                        return -1;
                    }

                    Vector3 objPos = obj.transform.position;
                    if (duration > 0f)
                    {
                        return SpawnEffectAutoDestroyInWorldPlace(name, objPos.x, objPos.y, objPos.z, duration, useEularAngles, eularAnglesX, eularAnglesY, eularAnglesZ);
                    }
                    else
                    {
                        return SpawnEffectInWorldPlace(name, objPos.x, objPos.y, objPos.z, useEularAngles, eularAnglesX, eularAnglesY, eularAnglesZ);
                    }
                }
            case EffectRootType.RootWorld:
                {
                    GameObject obj = GetFightRoleObj(id, FightRolePathType.Parent);
                    if (obj == null)
                    {
                        return -1;
                    }

                    Vector3 objPos = obj.transform.position;
                    if (duration > 0f)
                    {
                        return SpawnEffectAutoDestroyInWorldPlace(name, objPos.x, objPos.y, objPos.z, duration, useEularAngles, eularAnglesX, eularAnglesY, eularAnglesZ);
                    }
                    else
                    {
                        return SpawnEffectInWorldPlace(name, objPos.x, objPos.y, objPos.z, useEularAngles, eularAnglesX, eularAnglesY, eularAnglesZ);
                    }
                }
            case EffectRootType.RootWorldYZero:
                {
                    GameObject obj = GetFightRoleObj(id, FightRolePathType.Parent);
                    if (obj == null)
                    {
                        return -1;
                    }

                    // Same as RootWorld, but y is forced to 0: a role at (2, 0.7, 5) gets its
                    // effect at (2, 0, 5).
                    Vector3 objPos = obj.transform.position;
                    if (duration > 0f)
                    {
                        return SpawnEffectAutoDestroyInWorldPlace(name, objPos.x, 0f, objPos.z, duration, useEularAngles, eularAnglesX, eularAnglesY, eularAnglesZ);
                    }
                    else
                    {
                        return SpawnEffectInWorldPlace(name, objPos.x, 0f, objPos.z, useEularAngles, eularAnglesX, eularAnglesY, eularAnglesZ);
                    }
                }
        }

        // Reached only for enum values that have no case above.
        return -1;
    }

    #endregion

    /// <summary>
    /// 释放全部
    /// </summary>
    public void ReleaseAll()
    {
        //检测战斗单位缓存
        List<FightRoleCacheObj> needReleaseObj = mTotalModelCache.Check();
        // Check decides which model entries are dropped. Their objects are destroyed here, with a
        // guard for objects that are already gone.
        foreach (var obj in needReleaseObj)
        {
            if (obj.m_Model != null)
            {
                Object.Destroy(obj.m_Model);
            }
        }

        //检测战斗特效缓存
        List<FightSpawnObj> needReleaseEffect = mTotalEffectCache.Check();
        foreach (var obj in needReleaseEffect)
        {
            if (obj.mObj != null)
            {
                Object.Destroy(obj.mObj);
            }
        }

        //所有模型都不用
        foreach (var item in mTotalModelCache)
        {
            // Surviving models are only marked unused: they stay active and keep their parent, and
            // the next SpawnModel with the same name hands them out again.
            FightRoleCacheObj role = item.Value.Value;
            if (role.m_Model != null)
            {
                role.SetUse(false);
            }
        }

        // In-use effects are moved back to effectRoot and hidden, so reused effects start from
        // effectRoot. Effects already marked unused are left where they are.
        foreach (var item in mTotalEffectCache)
        {
            GameObject obj = item.Value.Value.mObj;
            if (obj == null)
            {
                continue;
            }

            FightSpawnObj spawnObj = item.Value.Value;
            if (spawnObj.mIsUse == false)
            {
                continue;
            }

            spawnObj.mIsUse = false;
            spawnObj.mObj.transform.SetParent(effectRoot);
            spawnObj.mObj.SetActive(false);
        }

        // Re-enables the resource release that the non-debug Load calls switched off.
        resourceManager.SetCanReleaseFightResource(true);
    }

    /// <summary>
    /// Runs up to four independent parts, each skipped when its inputs are missing: a timed effect,
    /// a timed model copy under modelParent, a timed effect on modelParent, and a camera shake.
    /// </summary>
    public void StartASkill(string effectName, float duration, string modelName, GameObject modelParent, string modelParentAniName, string aniName, string modelEffectName, GameObject effectParent, float modelEffectDuration, GameObject camera)
    {
        if (!string.IsNullOrEmpty(effectName))
        {
            //创建特效
            int spawnEffectID = SpawnEffect(effectName);
            //播放特效
            GameObject effect = GetEffect(spawnEffectID);
            // GetEffect returns null when SpawnEffect returned -1, and that null skips this part.
            if (effect != null)
            {
                Transform effectT = effect.transform;

                // Without an effectParent, the effect stays under effectRoot, where SpawnEffect
                // placed it.
                if (effectParent != null)
                {
                    effectT.SetParent(effectParent.transform);
                    effectT.localPosition = Vector3.zero;
                    effectT.localEulerAngles = Vector3.zero;
                    effectT.localScale = Vector3.one;
                }

                AutoDestroy autoD = effect.GetComponent<AutoDestroy>();
                if (autoD != null)
                {
                    autoD.SetDelayTime(effectName, duration);
                }
                else
                {
                    Debug.LogErrorFormat("特效对象缺少AutoDestroy对象,特效名称:{0}", effectName);
                }
            }
        }


        if (!string.IsNullOrEmpty(modelName) &&
           modelParent != null)
        {
            //创建模型
            if (LuaHelper.GetResManager().HasModelAsset(modelName))
            {
                // This model bypasses the model cache: it gets no id, is not found by GetModel and
                // is not touched by ReleaseAll. Its AutoDestroy, added to the wrapper, uses the
                // first effect's duration.
                GameObject model = CreateModel(modelName);
                AutoDestroy modelAutoD = model.GetComponent<AutoDestroy>();
                if (modelAutoD == null)
                {
                    modelAutoD = model.AddComponent<AutoDestroy>();
                }
                modelAutoD.SetDelayTime(modelName, duration);

                Transform modelT = model.transform;
                modelT.SetParent(modelParent.transform);
                modelT.localScale = Vector3.one;
                modelT.localEulerAngles = Vector3.zero;
                modelT.localPosition = Vector3.zero;

                // GetChild(0) is the asset instance inside the wrapper that CreateModel returns.
                // The instance plays aniName, while the wrapper plays modelParentAniName.
                Transform otherT = model.transform.GetChild(0);
                if (otherT != null)
                {
                    GameObjectTool.PlayAni(otherT.gameObject, aniName, 1.0f, WrapMode.Once);
                }

                model.SetActive(true);

                // Sets an absolute scale of 0.5 on modelParent, so repeated calls do not shrink it
                // further.
                modelParent.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                GameObjectTool.PlayAni(model, modelParentAniName, 1.0f, WrapMode.Once);
            }
        }

        //模型的特效
        if (!string.IsNullOrEmpty(modelEffectName) && modelParent != null)
        {
            //创建特效
            int spawnEffectID = 0;
            // CreateEffect does not activate reused objects, so the SetActive(true) at the end of
            // this block is needed.
            GameObject effect = CreateEffect(modelEffectName, out spawnEffectID);
            //播放特效

            Transform effectT = effect.transform;
            effectT.SetParent(modelParent.transform);
            effectT.localPosition = Vector3.zero;
            effectT.localEulerAngles = Vector3.zero;
            effectT.localScale = Vector3.one;
            AutoDestroy autoD = effect.GetComponent<AutoDestroy>();
            if (autoD != null)
            {
                autoD.SetDelayTime(modelEffectName, modelEffectDuration);
            }
            else
            {
                Debug.LogErrorFormat("特效对象缺少AutoDestroy对象,特效名称:{0}", modelEffectName);
            }
            effect.SetActive(true);
        }

        //相机震动效果
        if (camera != null)
        {
            // The camera object must carry ShakeCamera; otherwise GetComponent returns null and
            // the next call throws.
            ShakeCamera sCamera = camera.GetComponent<ShakeCamera>();
            sCamera.SetCamera(camera);
            sCamera.Shake(10, 10);
        }
    }

    /// <summary>
    /// Sets the model cache capacity, both in the static default and on the live cache.
    /// </summary>
    public void SetClearModelTime(int value)
    {
        mModelCacheCount = value;
        mTotalModelCache.Capacity = value;
    }

    /// <summary>
    /// Effect counterpart of SetClearModelTime: it updates the static default and the live effect
    /// cache capacity.
    /// </summary>
    public void SetEffectCacheCount(int value)
    {
        mEffectCacheCount = value;
        mTotalEffectCache.Capacity = value;
    }

    /// <summary>
    /// Returns the Parent node, which is the node that the born and respawn methods move to a world
    /// position.
    /// </summary>
    public GameObject GetModelParent(int id)
    {
        return GetFightRoleObj(id, FightRolePathType.Parent);
    }
    /// <summary>
    /// Stores the named child paths of a spawned model; the path and behaviour lookups below read
    /// what this stores. Unknown ids and destroyed models are ignored without any message.
    /// </summary>
    public void AddFightRoleObj(int id, int campType, string rolePath, string hitPath, string headPath, string uiPath, string bloodPath, string enemyBloodPath, string hudPath)
    {
        FightRoleCacheObj fightRole = GetFightRole(id);
        if (fightRole == null || fightRole.m_Model == null)
        {
            return;
        }

        fightRole.AddFightRolePathObj(id, fightRole.m_Model, campType, rolePath, hitPath, headPath, uiPath, bloodPath, enemyBloodPath, hudPath);
    }

    #region 外部方法
    /// <summary>
    /// Returns the stored object, which for asset models is the wrapper made by CreateModel.
    /// </summary>
    public GameObject GetModel(int id)
    {
        FightRoleCacheObj roleCacheObj = mTotalModelCache.Get(id);
        if (roleCacheObj == null)
        {
            return null;
        }
        else
        {
            return roleCacheObj.m_Model;
        }
    }

    /// <summary>
    /// Ids start at 1, so the -1 returned by a failed spawn never matches an entry.
    /// </summary>
    public GameObject GetEffect(int id)
    {
        FightSpawnObj obj = mTotalEffectCache.Get(id);
        if (obj == null)
        {
            return null;
        }
        else
        {
            return obj.mObj;
        }
    }
    /// <summary>
    /// Shared lookup behind most methods below. It returns null for an unknown id, a destroyed
    /// model or a model without a path object, and the callers then do nothing.
    /// </summary>
    public GameObject GetFightRoleObj(int id, FightRolePathType type)
    {
        FightRoleCacheObj fightRole = GetFightRole(id);
        if (fightRole == null || fightRole.m_Model == null)
        {
            return null;
        }

        FightRolePathObj pathObj = fightRole.m_FightRole;
        if (pathObj == null)
        {
            return null;
        }
        else
        {
            return pathObj.Get(type);
        }
    }

    /// <summary>
    /// Checks membership before Get. The rest matches GetFightRoleObj, but it returns the
    /// RoleBehaviour held by the path object.
    /// </summary>
    public RoleBehaviour GetFightRoleBehaviour(int id)
    {
        if (!mTotalModelCache.ContainsKey(id))
        {
            return null;
        }

        FightRoleCacheObj fightRole = GetFightRole(id);
        if (fightRole == null || fightRole.m_Model == null)
        {
            return null;
        }

        FightRolePathObj pathObj = fightRole.m_FightRole;
        if (pathObj == null)
        {
            return null;
        }
        else
        {
            return pathObj.GetBehaviour();
        }
    }

    /// <summary>
    /// Same lookup chain as GetFightRoleBehaviour, but it returns the HUD text factory.
    /// </summary>
    public HUDTextFactory GetFightRoleHUDTextFactory(int id)
    {
        if (!mTotalModelCache.ContainsKey(id))
        {
            return null;
        }

        FightRoleCacheObj fightRole = GetFightRole(id);
        if (fightRole == null || fightRole.m_Model == null)
        {
            return null;
        }

        FightRolePathObj pathObj = fightRole.m_FightRole;
        if (pathObj == null)
        {
            return null;
        }
        else
        {
            return pathObj.GetHUDTextFactory();
        }
    }

    /// <summary>
    /// pathType is cast to FightRolePathType without a check. w is used only by the quaternion
    /// cases, and z is ignored by the RectTransform size and pivot cases.
    /// </summary>
    public void SetFightRoleVector(int id, int pathType, TransformOperateType type,
        float x, float y, float z, float w)
    {
        GameObject roleObj = GetFightRoleObj(id, (FightRolePathType)pathType);
        if (roleObj == null)
        {
            return;
        }

        Transform roleObjT = roleObj.transform;
        RectTransform rt = null;
        switch (type)
        {
            case TransformOperateType.Position:
                roleObjT.position = new Vector3(x, y, z);
                break;
            case TransformOperateType.Rotation:
                // The four components are assigned as given; for example, (0, 1, 0, 0) is a half
                // turn about y.
                roleObjT.rotation = new Quaternion(x, y, z, w);
                break;
            case TransformOperateType.EulerAngles:
                roleObjT.eulerAngles = new Vector3(x, y, z);
                break;
            case TransformOperateType.LocalPosition:
                roleObjT.localPosition = new Vector3(x, y, z);
                break;
            case TransformOperateType.LocalRotation:
                roleObjT.localRotation = new Quaternion(x, y, z, w);
                break;
            case TransformOperateType.LocalEulerAngles:
                roleObjT.localEulerAngles = new Vector3(x, y, z);
                break;
            case TransformOperateType.LocalScale:
                roleObjT.localScale = new Vector3(x, y, z);
                break;
            case TransformOperateType.RTPosition:
                // The RT cases need a RectTransform on the node; otherwise GetComponent returns
                // null and the assignment throws.
                rt = roleObjT.GetComponent<RectTransform>();
                rt.anchoredPosition3D = new Vector3(x, y, z);
                break;
            case TransformOperateType.RTSizeDelta:
                rt = roleObjT.GetComponent<RectTransform>();
                rt.sizeDelta = new Vector2(x, y);
                break;
            case TransformOperateType.RTPivot:
                rt = roleObjT.GetComponent<RectTransform>();
                rt.pivot = new Vector2(x, y);
                break;
        }
    }


    /// <summary>
    /// 获取对象属性
    /// </summary>
    /// <param name="id"></param>
    /// <param name="pathType"></param>
    /// <param name="type"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="z"></param>
    public void GetFightRoleVector(int id, int pathType, TransformOperateType type, out float x, out float y, out float z, out float w)
    {
        // The outputs start at zero, so a missing node returns (0, 0, 0, 0), and the vector cases
        // leave w at 0.
        x = 0;
        y = 0;
        z = 0;
        w = 0;

        GameObject roleObj = GetFightRoleObj(id, (FightRolePathType)pathType);
        if (roleObj == null)
        {
            return;
        }

        Transform roleObjT = roleObj.transform;
        RectTransform rt = null;
        Vector3 tmpVect3 = Vector3.zero;
        switch (type)
        {
            case TransformOperateType.Position:
                {
                    tmpVect3 = roleObjT.position;
                    x = tmpVect3.x;
                    y = tmpVect3.y;
                    z = tmpVect3.z;
                }
                break;
            case TransformOperateType.Rotation:
                {
                    Quaternion tmp = roleObjT.rotation;
                    x = tmp.x;
                    y = tmp.y;
                    z = tmp.z;
                    w = tmp.w;
                }
                break;
            case TransformOperateType.EulerAngles:
                {
                    tmpVect3 = roleObjT.eulerAngles;
                    x = tmpVect3.x;
                    y = tmpVect3.y;
                    z = tmpVect3.z;
                }
                break;
            case TransformOperateType.LocalPosition:
                {
                    tmpVect3 = roleObjT.localPosition;
                    x = tmpVect3.x;
                    y = tmpVect3.y;
                    z = tmpVect3.z;
                }
                break;
            case TransformOperateType.LocalRotation:
                {
                    Quaternion tmp = roleObjT.localRotation;
                    x = tmp.x;
                    y = tmp.y;
                    z = tmp.z;
                    w = tmp.w;
                }
                break;
            case TransformOperateType.LocalEulerAngles:
                {
                    tmpVect3 = roleObjT.localEulerAngles;
                    x = tmpVect3.x;
                    y = tmpVect3.y;
                    z = tmpVect3.z;
                }
                break;
            case TransformOperateType.LocalScale:
                {
                    tmpVect3 = roleObjT.localScale;
                    x = tmpVect3.x;
                    y = tmpVect3.y;
                    z = tmpVect3.z;
                }
                break;
            case TransformOperateType.RTPosition:
                {
                    rt = roleObjT.GetComponent<RectTransform>();
                    tmpVect3 = rt.anchoredPosition3D;
                    x = tmpVect3.x;
                    y = tmpVect3.y;
                    z = tmpVect3.z;
                }
                break;
            case TransformOperateType.RTSizeDelta:
                {
                    rt = roleObjT.GetComponent<RectTransform>();
                    // A Vector2 converts to a Vector3 with z set to 0. For example, a pivot of
                    // (0.5, 1) comes back as x 0.5, y 1, with z and w at 0.
                    tmpVect3 = rt.sizeDelta;
                    x = tmpVect3.x;
                    y = tmpVect3.y;
                }
                break;
            case TransformOperateType.RTPivot:
                {
                    rt = roleObjT.GetComponent<RectTransform>();
                    tmpVect3 = rt.pivot;
                    x = tmpVect3.x;
                    y = tmpVect3.y;
                }
                break;
        }
    }

    /// <summary>
    /// percent is a fill fraction written to Image.fillAmount, which Unity clamps to 0..1; 0.25
    /// shows a quarter bar. Nothing happens unless there is a Blood node carrying an Image.
    /// </summary>
    public void SetFightRoleHP(int id, float percent)
    {
        GameObject bloodObj = GetFightRoleObj(id, FightRolePathType.Blood);
        if (bloodObj == null)
        {
            return;
        }

        Image fillImage = bloodObj.GetComponent<Image>();
        if (fillImage == null)
        {
            return;
        }

        fillImage.fillAmount = percent;
    }

    /// <summary>
    /// 角色出生
    /// </summary>
    /// <param name="roleModel"></param>
    /// <param name="bornEffect"></param>
    ///bornEffectParent 0-身体， 1-头顶 
    public void SetFightRoleBorn(int id, int camp, float x, float y, float z,
        GameObject camera, string bornEffect, int bornEffectParent, float bornEffectDuration, float bornScaleDutation)
    {
        // Moves the Parent node to the world position, then turns the Role node to yaw 180 for the
        // enemy camp and 0 otherwise, keeping its x and z angles.
        GameObject roleParentObj = GetFightRoleObj(id, FightRolePathType.Parent);
        if (roleParentObj != null)
        {
            roleParentObj.transform.position = new Vector3(x, y, z);
        }

        GameObject roleObj = GetFightRoleObj(id, FightRolePathType.Role);
        if (roleObj != null)
        {
            Transform roleT = roleObj.transform;

            Vector3 rotate = roleT.eulerAngles;
            rotate.y = 0;
            if (camp == (int)RoleCampType.Enemy)
            {
                rotate.y = 180;
            }
            roleT.eulerAngles = rotate;

            Vector3 scale = roleT.localScale;
            // ScaleTool.Show receives a zero start scale and the node's current scale as end
            // values, with bornScaleDutation as the length.
            ScaleTool scaleTool = roleObj.GetComponent<ScaleTool>();
            if (scaleTool != null)
            {
                scaleTool.Show(roleObj, 0, 0, 0, scale.x, scale.y, scale.z, bornScaleDutation);
            }
        }

        //面向摄像机
        SetFightRoleLookAtCamera(id, camera);

        // bornEffectParent is cast to FightRolePathType, not EffectRootType, so it names a role
        // node directly. An empty bornEffect makes this call return -1 without creating an effect.
        SpawnEffectAutoDestroy(bornEffect, id, (FightRolePathType)bornEffectParent, bornEffectDuration, false, 0, 0, 0);
    }

    /// <summary>
    /// Same steps as SetFightRoleBorn, but without the scale animation.
    /// </summary>
    public void SetFightBossBorn(int id, int camp, float x, float y, float z,
        GameObject camera, string bornEffect, int bornEffectParent, float bornEffectDuration)
    {
        GameObject roleParentObj = GetFightRoleObj(id, FightRolePathType.Parent);
        if (roleParentObj != null)
        {
            roleParentObj.transform.position = new Vector3(x, y, z);
        }

        GameObject roleObj = GetFightRoleObj(id, FightRolePathType.Role);
        if (roleObj != null)
        {
            Transform roleT = roleObj.transform;

            Vector3 rotate = roleT.eulerAngles;
            rotate.y = 0;
            if (camp == (int)RoleCampType.Enemy)
            {
                rotate.y = 180;
            }
            roleT.eulerAngles = rotate;
        }

        //面向摄像机
        SetFightRoleLookAtCamera(id, camera);

        //特效
        SpawnEffectAutoDestroy(bornEffect, id, (FightRolePathType)bornEffectParent, bornEffectDuration, false, 0, 0, 0);
    }

    /// <summary>
    /// 角色重生
    /// </summary>
    /// <param name="roleModel"></param>
    /// <param name="bornEffect"></param>
    public void SetFightRoleRespawn(int id, int camp, float x, float y, float z,
        GameObject camera, string bornEffect, int bornEffectParent, float bornEffectDuration)
    {
        // Repeats the steps of SetFightBossBorn: position, camp facing, UI facing the camera, then
        // a timed effect.
        GameObject roleParentObj = GetFightRoleObj(id, FightRolePathType.Parent);
        if (roleParentObj != null)
        {
            roleParentObj.transform.position = new Vector3(x, y, z);
        }

        GameObject roleObj = GetFightRoleObj(id, FightRolePathType.Role);
        if (roleObj != null)
        {
            Transform roleT = roleObj.transform;

            Vector3 rotate = roleT.eulerAngles;
            rotate.y = 0;
            if (camp == (int)RoleCampType.Enemy)
            {
                rotate.y = 180;
            }
            roleT.eulerAngles = rotate;
        }

        //面向摄像机
        SetFightRoleLookAtCamera(id, camera);

        //特效
        SpawnEffectAutoDestroy(bornEffect, id, (FightRolePathType)bornEffectParent, bornEffectDuration, false, 0, 0, 0);
    }

    /// <summary>
    /// 停止角色移动
    /// </summary>
    public void StopFightRoleMove(int id)
    {
        // This and the similar methods below resolve the RoleBehaviour and do nothing when the id
        // has none.
        RoleBehaviour roleBehaviour = GetFightRoleBehaviour(id);
        if (roleBehaviour == null)
        {
            return;
        }

        roleBehaviour.StopMove();
    }

    /// <summary>
    /// 角色击退
    /// </summary>
    /// <param name="roleModel"></param>
    /// <param name="repelHeight"></param>
    /// <param name="repelLength"></param>
    /// <param name="repelDuration"></param>
    public void SetFightRoleRepel(int id, float height, float length, float duration)
    {
        // Height, length and duration are passed to RoleBehaviour.Repel unchanged.
        RoleBehaviour roleBehaviour = GetFightRoleBehaviour(id);
        if (roleBehaviour == null)
        {
            return;
        }

        roleBehaviour.Repel(height, length, duration);
    }

    /// <summary>
    /// 停止角色击退
    /// </summary>
    /// <param name="roleModel"></param>
    public void StopFightRoleRepel(int id)
    {
        RoleBehaviour roleBehaviour = GetFightRoleBehaviour(id);
        if (roleBehaviour == null)
        {
            return;
        }

        roleBehaviour.StopRepel();
    }

    /// <summary>
    /// 角色受击
    /// </summary>
    /// <param name="roleModel"></param>
    /// <param name="fxString"></param>
    /// <param name="audioFxString"></param>
    /// <param name="bloodProgress"></param>
    public void SetFightRolePlayHurt(int id, string hurtEffectName, int hurtEffectParent, float hurtEffectDuration,
        string dieEffectName, int dieEffectParent, float dieEffectDuration,
        string soundName, float soundVolume, float bloodProgress)
    {
        //播放特效
        SpwanEffectInFightRole(id, hurtEffectName, (EffectRootType)hurtEffectParent, hurtEffectDuration, false, 0, 0, 0);
        // Both effects take EffectRootType codes, unlike the born methods, which take path types.
        // An empty name skips its effect, because SpwanEffectInFightRole returns -1 for it.
        SpwanEffectInFightRole(id, dieEffectName, (EffectRootType)dieEffectParent, dieEffectDuration, false, 0, 0, 0);

        //播放音效
        if (!string.IsNullOrEmpty(soundName))
        {
            LuaHelper.GetSoundManager().PlayEffect(soundName, soundVolume);
        }

        //播放肉血
        SetFightRoleHP(id, bloodProgress);
    }

    //设置角色透明
    public bool IsFightRoleTakeCemera(int id, string cameraPath)
    {
        // Returns true only when the Parent node has a descendant at the relative path cameraPath.
        // It only reads the hierarchy.
        GameObject roleObj = GetFightRoleObj(id, FightRolePathType.Parent);
        if (roleObj == null)
        {
            return false;
        }

        if (roleObj.transform.FindChild(cameraPath) == null)
        {
            return false;
        }

        return true;
    }

    public void SetFightRoleTransparent(int id, bool flag)
    {
        GameObject roleObj = GetFightRoleObj(id, FightRolePathType.Role);
        if (roleObj == null)
        {
            return;
        }

        // TransparentModel is added on first use, so the toggle also works on models that were
        // created without it.
        TransparentModel transparent = roleObj.GetComponent<TransparentModel>();
        if (transparent == null)
        {
            transparent = roleObj.AddComponent<TransparentModel>();
        }

        if (flag)
        {
            transparent.Transparent();
        }
        else
        {
            transparent.Resume();
        }
    }

    public void SetFightRolePetrifaction(int id, bool flag)
    {
        GameObject roleObj = GetFightRoleObj(id, FightRolePathType.Role);
        if (roleObj == null)
        {
            return;
        }

        // Shares the TransparentModel component with SetFightRoleTransparent; petrification and
        // transparency are switched by separate calls on it.
        TransparentModel transparent = roleObj.GetComponent<TransparentModel>();
        if (transparent == null)
        {
            transparent = roleObj.AddComponent<TransparentModel>();
        }

        if (flag)
        {
            transparent.Petrifaction();
        }
        else
        {
            transparent.ResumePetrifaction();
        }
    }


    public void SetFightRolePlayAni(int id, string aniName, float speed, WrapMode mode)
    {
        GameObject obj = GetFightRoleObj(id, FightRolePathType.Role);
        if (obj == null)
        {
            return;
        }

        //没有动画就直接赋值
        Animation ani = obj.GetComponent<Animation>();
        if (ani == null)
        {
            return;
        }

        // An unknown clip name leaves the role untouched. Wrap mode and speed are written to the
        // clip state before each Play.
        AnimationState state = ani[aniName];
        if (state == null)
        {
            return;
        }

        state.wrapMode = mode;
        state.speed = speed;
        ani.Play(aniName);
    }

    public bool IsFightRolePlaying(int id, string aniName)
    {
        GameObject obj = GetFightRoleObj(id, FightRolePathType.Role);
        if (obj == null)
        {
            return false;
        }

        //没有动画就直接赋值
        Animation ani = obj.GetComponent<Animation>();
        if (ani == null)
        {
            return false;
        }

        // Also returns false for a missing node or a node without a legacy Animation.
        return ani.IsPlaying(aniName);
    }

    /// <summary>
    /// 停止播放动作
    /// </summary>
    /// <param name="roleModel"></param>
    public void StopFightRoleAni(int id)
    {
        RoleBehaviour roleBehaviour = GetFightRoleBehaviour(id);
        if (roleBehaviour == null)
        {
            return;
        }

        roleBehaviour.StopAni();
    }

    /// <summary>
    /// 角色跳字
    /// type:1-伤害，2-暴击，3-加血
    /// </summary>
    /// <param name="roleModel"></param>
    /// <param name="content"></param>
    /// <param name="type"></param>
    public void HUDText(int id, string content, int type, float scaleTime, float speed, float duration)
    {
        // Nothing is shown for roles whose path object gives no HUD text factory.
        HUDTextFactory hudText = GetFightRoleHUDTextFactory(id);
        if (hudText == null)
        {
            return;
        }

        hudText.Create(content, type, scaleTime, speed, duration);
    }

    /// <summary>
    /// 一直看着场景摄像机
    /// </summary>
    /// <param name="roleModel"></param>
    public void SetFightRoleLookAtCamera(int id, GameObject camera)
    {
        GameObject uiObj = GetFightRoleObj(id, FightRolePathType.UI);
        if (uiObj == null)
        {
            return;
        }

        // Only sets LookAt.target on the UI node; a null camera sets the target to null.
        LookAt lookAt = uiObj.GetComponent<LookAt>();
        if (lookAt == null)
        {
            return;
        }

        lookAt.target = camera;
    }

    public void SetFightRoleArrLookAtCamera(int[] ids, GameObject camera)
    {
        // ids must not be null. Each id goes through the single-role method, so unknown ids are
        // skipped.
        for (int i = 0; i < ids.Length; i++)
        {
            int id = ids[i];
            SetFightRoleLookAtCamera(id, camera);
        }
    }

    /// <summary>
    /// 角色传送
    /// </summary>
    /// <param name="roleModel"></param>
    /// <param name="delay"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="z"></param>
    /// <param name="effectName"></param>
    /// <param name="rootType">0-身体， 1-头顶</param>
    public void SetFightRoleTeleport(int id, float delay, float x, float y, float z,
        string effectName, int rootType, float effectDuration)
    {
        RoleBehaviour roleBehaviour = GetFightRoleBehaviour(id);
        if (roleBehaviour == null)
        {
            return;
        }

        // All teleport work, including the delay and the effect, happens in RoleBehaviour;
        // rootType is passed on as is.
        roleBehaviour.Teleport(delay, x, y, z, effectName, rootType, effectDuration);
    }

    /// <summary>
    /// 停止创建特效
    /// </summary>
    /// <param name="roleModel"></param>
    public void StopFightRoleTeleport(int id)
    {
        RoleBehaviour roleBehaviour = GetFightRoleBehaviour(id);
        if (roleBehaviour == null)
        {
            return;
        }

        roleBehaviour.StopTeleport();
    }

    /// <summary>
    /// 播放BOSS出场动画
    /// </summary>
    /// <param name="childPath"></param>
    /// <param name="actionName"></param>
    /// <returns></returns>
    public void PlayFightBossBornAni(int id, string childPath, string roleAniName,
        string modelAniName, float speed, WrapMode mode, out bool success, out float duration)
    {
        // The outputs start as failure and zero length, so an early return reports that nothing
        // was played.
        duration = 0;
        success = false;

        GameObject parent = GetFightRoleObj(id, FightRolePathType.Role);
        if (parent == null)
        {
            return;
        }

        Transform parentT = parent.transform;
        Transform child = parentT.FindChild(childPath);
        if (child == null)
        {
            return;
        }

        // success becomes true as soon as the role clip has started, even when the child holds no
        // model.
        GameObjectTool.PlayAni(parent, roleAniName, speed, mode);

        //自动隐藏
        duration = GameObjectTool.GetAniTime(parent, roleAniName);

        success = true;

        // When the child node holds a model, that model's clip length replaces the role's: a role
        // clip of 2 and a child clip of 3 give a duration of 3, and with no model the role's 2 is
        // returned. The child clip is started only if it is not already playing.
        if (child.childCount <= 0)
        {
            return;
        }

        Transform model = child.GetChild(0);
        if (model == null)
        {
            return;
        }

        if (!GameObjectTool.IsPlayingAni(model.gameObject, modelAniName))
        {
            GameObjectTool.PlayAni(model.gameObject, modelAniName, speed, mode);
        }

        //自动隐藏
        duration = GameObjectTool.GetAniTime(model.gameObject, modelAniName);
    }

    public void SetFightRoleAttackBehavior(int id, bool lookAtTarget, int targetID, string aniName, float aniSpeed, WrapMode mode,
        string effectName, float duration, int rootType, string soundName)
    {
        // The attacker's and the target's Role nodes must both exist. If either is missing, no
        // animation, effect or sound is played.
        GameObject roleObj = GetFightRoleObj(id, FightRolePathType.Role);
        if (roleObj == null)
        {
            return;
        }

        Transform roleT = roleObj.transform;

        //目标对象
        GameObject targetRoleObj = GetFightRoleObj(targetID, FightRolePathType.Role);
        if (targetRoleObj == null)
        {
            return;
        }
        Transform targetRoleT = targetRoleObj.transform;

        //强制看着目标
        if (lookAtTarget)
        {
            GameObjectTool.LookAt(roleObj, targetRoleObj);
        }
        else
        {
            //检查敌方属性
            Vector3 roleRotate = roleT.eulerAngles;
            // Without lookAtTarget, the facing snaps to one of two directions: a y in [0, 90) or
            // [270, 360] becomes 0, and the rest becomes 180. eulerAngles already reports 0..360,
            // so 300 becomes 0 and 100 becomes 180.
            float roleRotateY = roleRotate.y % 360;
            if ((roleRotateY >= 0 && roleRotateY < 90) ||
                (roleRotateY >= 270 && roleRotateY <= 360))
            {
                roleRotate.y = 0;
            }
            else
            {
                roleRotate.y = 180;
            }
            roleT.eulerAngles = roleRotate;
        }

        //播放动画
        SetFightRolePlayAni(id, aniName, aniSpeed, mode);

        //朝目标方向
        Vector3 targetRolePos = targetRoleObj.transform.position;
        Vector3 pos = roleObj.transform.position;
        Vector3 dir = targetRolePos - pos;
        // Only the yaw of the rotation that takes Vector3.back to the target direction is kept; a
        // target straight along +x from the role gives a yaw of 270. The effect receives this yaw
        // through the useEularAngles path.
        Vector3 eulerAngles = Quaternion.FromToRotation(Vector3.back, dir).eulerAngles;
        eulerAngles.x = 0;
        eulerAngles.z = 0;

        //播放攻击特效
        SpwanEffectInFightRole(id, effectName, (EffectRootType)rootType, duration, true, eulerAngles.x, eulerAngles.y, eulerAngles.z);

        //播放攻击音效
        if (!string.IsNullOrEmpty(soundName))
        {
            // The attack sound plays without a volume argument, unlike the hurt sound.
            LuaHelper.GetSoundManager().PlayEffect(soundName);
        }
    }

    /// <summary>
    /// Same as the overload above, with one more flag, useX.
    /// </summary>
    public void SetFightRoleAttackBehavior(int id, bool lookAtTarget, int targetID, string aniName, float aniSpeed, WrapMode mode,
        string effectName, float duration, int rootType, string soundName, bool useX)
    {
        GameObject roleObj = GetFightRoleObj(id, FightRolePathType.Role);
        if (roleObj == null)
        {
            return;
        }

        Transform roleT = roleObj.transform;

        //目标对象
        GameObject targetRoleObj = GetFightRoleObj(targetID, FightRolePathType.Role);
        if (targetRoleObj == null)
        {
            return;
        }
        Transform targetRoleT = targetRoleObj.transform;

        //强制看着目标
        if (lookAtTarget)
        {
            GameObjectTool.LookAt(roleObj, targetRoleObj);
        }
        else
        {
            //检查敌方属性
            Vector3 roleRotate = roleT.eulerAngles;
            float roleRotateY = roleRotate.y % 360;
            if ((roleRotateY >= 0 && roleRotateY < 90) ||
                (roleRotateY >= 270 && roleRotateY <= 360))
            {
                roleRotate.y = 0;
            }
            else
            {
                roleRotate.y = 180;
            }
            roleT.eulerAngles = roleRotate;
        }

        //播放动画
        SetFightRolePlayAni(id, aniName, aniSpeed, mode);

        //朝目标方向
        Vector3 targetRolePos = targetRoleObj.transform.position;
        Vector3 pos = roleObj.transform.position;
        // With useX false, the target is moved onto the attacker's x, so only the y and z offsets
        // steer the effect. A target at a lower z then gives a yaw of 0.
        if (!useX) targetRolePos.x = pos.x;
        Vector3 dir = targetRolePos - pos;
        Vector3 eulerAngles = Quaternion.FromToRotation(Vector3.back, dir).eulerAngles;
        eulerAngles.x = 0;
        eulerAngles.z = 0;

        //播放攻击特效
        SpwanEffectInFightRole(id, effectName, (EffectRootType)rootType, duration, true, eulerAngles.x, eulerAngles.y, eulerAngles.z);

        //播放攻击音效
        if (!string.IsNullOrEmpty(soundName))
        {
            LuaHelper.GetSoundManager().PlayEffect(soundName);
        }
    }


    /// <summary>
    /// 角色死亡
    /// </summary>
    /// <param name="roleModel"></param>
    /// <param name="effect"></param>
    public int SetFightRoleDieBehavior(int id, string effectName, bool isBoss, int rootType, float duration, float missTime,
        string aniName, string rolePath, float speed, WrapMode mode, string rewardEffect)
    {
        // Returns the result of RoleBehaviour.Die, or -1 when the id has no behaviour.
        RoleBehaviour roleBehaviour = GetFightRoleBehaviour(id);
        if (roleBehaviour == null)
        {
            return -1;
        }

        return roleBehaviour.Die(effectName, isBoss, rootType, duration, missTime, aniName, rolePath, speed, mode, rewardEffect);
    }

    public void SetFightRoleDie(int id)
    {

    }

    public void StopFightRoleDieBehavior(int id)
    {
        RoleBehaviour roleBehaviour = GetFightRoleBehaviour(id);
        if (roleBehaviour == null)
        {
            return;
        }

        roleBehaviour.StopDie();
    }

    /// <summary>
    /// 设置对象是否使用
    /// </summary>
    /// <param name="modelObj"></param>
    /// <param name="isUse"></param>
    public void SetFightRoleUsed(int roleId, bool used)
    {
        // Marking a model unused lets the next SpawnModel with the same name take it over; marking
        // it used keeps it out of that reuse.
        FightRoleCacheObj roleObj = mTotalModelCache[roleId];
        if (roleObj == null)
        {
            return;
        }

        roleObj.SetUse(used);
    }

    /// <summary>
    /// 设置角色类型
    /// </summary>
    /// <param name="modelObj"></param>
    /// <param name="isUse"></param>
    public void SetFightRoleType(int roleId, int roleType)
    {
        // Stores roleType on the behaviour's FightRoleType; ids without a behaviour are ignored.
        RoleBehaviour roleBehaviour = GetFightRoleBehaviour(roleId);
        if (roleBehaviour == null)
        {
            return;
        }

        roleBehaviour.FightRoleType = roleType;
    }
    #endregion

    #region 站立
    /// <summary>
    /// 一直播放站立
    /// </summary>
    /// <param name="roleModel"></param>
    /// <param name="standAniName"></param>
    /// <param name="standAniSpeed"></param>
    /// <param name="standAniWrapMode"></param>
    /// <param name="childPath"></param>
    public void SetFightRoleStandBehavior(int id, string standAniName, float speed, WrapMode mode, string childPath)
    {
        // Movement and repel are stopped before the stand clip plays on the Role node.
        RoleBehaviour roleBehaviour = GetFightRoleBehaviour(id);
        if (roleBehaviour == null)
        {
            return;
        }

        roleBehaviour.StopMove();
        roleBehaviour.StopRepel();//这个应该和动作没有关系
        SetFightRolePlayAni(id, standAniName, speed, mode);
        if (string.IsNullOrEmpty(childPath))
        {
            return;
        }


        GameObject standRoleObj = GetFightRoleObj(id, FightRolePathType.Role);
        if (standRoleObj == null)
        {
            return;
        }

        // When childPath is set, the same clip also plays, with the same speed and mode, on the
        // first child of that node, if the node has one.
        Transform standChild = standRoleObj.transform.FindChild(childPath);
        if (standChild == null || standChild.childCount <= 0)
        {
            return;
        }

        Transform standModel = standChild.GetChild(0);
        if (standModel != null)
        {
            GameObjectTool.PlayAni(standModel.gameObject, standAniName, speed, mode);
        }
    }
    #endregion

    #region 移动
    /// <summary>
    /// 朝某方向移动
    /// </summary>
    /// <param name="roleModel"></param>
    /// <param name="runAniString"></param>
    /// <param name="runAniSpeed"></param>
    /// <param name="runAniWrapMode"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="z"></param>
    public void SetFightRoleMoveBehavior(int id, string runAniName, float speed, WrapMode mode, float x, float y, float z)
    {
        // Only z decides the facing: the yaw is 180 when the role's z is at or beyond the target
        // z, and 0 otherwise. A role at z 5 with a target at z 2 gets 180; a role at z 2 with a
        // target at z 5 gets 0. x and y are not used here.
        GameObject roleObj = GetFightRoleObj(id, FightRolePathType.Role);
        if (roleObj == null)
        {
            return;
        }

        Transform roleT = roleObj.transform;
        Vector3 pos = roleT.position;

        //转向
        Vector3 eulerAngle = roleT.eulerAngles;
        eulerAngle.y = 0;
        if (pos.z >= z)
        {
            eulerAngle.y = 180;
        }
        roleObj.transform.eulerAngles = eulerAngle;

        //这里为了根据帧数变化优化，要求策划端配对应帧数的设置
        //播放奔跑动画
        if (IsFightRolePlaying(id, runAniName) == false)
        {
            // The run clip is started only when it is not already playing, so calling this every
            // frame does not restart it.
            SetFightRolePlayAni(id, runAniName, speed, mode);
        }
    }

    /// <summary>
    /// 朝某方向移动
    /// </summary>
    /// <param name="roleModel"></param>
    /// <param name="runAniString"></param>
    /// <param name="runAniSpeed"></param>
    /// <param name="runAniWrapMode"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="z"></param>
    public void SetFightRoleMoveBehaviorRun(int id, float runSpeed, float frequency, float realSpeed, float x, float y, float z)
    {
        // Both the behaviour and the Role node are needed: the node gives the facing and the start
        // of the step, and the behaviour performs the move.
        RoleBehaviour roleBehaviour = GetFightRoleBehaviour(id);
        if (roleBehaviour == null)
        {
            return;
        }

        GameObject roleObj = GetFightRoleObj(id, FightRolePathType.Role);
        if (roleObj == null)
        {
            return;
        }

        Transform roleT = roleObj.transform;
        Vector3 curPos = roleT.position;

        //转向
        Vector3 eulerAngle = roleT.eulerAngles;
        eulerAngle.y = 0;
        if (curPos.z >= z)
        {
            eulerAngle.y = 180;
        }
        roleObj.transform.eulerAngles = eulerAngle;

        //这里为了根据帧数变化优化，要求策划端配对应帧数的设置
        Vector3 nextPos = roleT.position;
        // The step is computed in the ground plane: y is zeroed on both points, and the direction
        // is normalized and scaled by runSpeed * frequency / 1000. With runSpeed 4 and frequency
        // 50, the step is 0.2 units toward (x, z). At zero distance, Normalize leaves a zero
        // vector, so the next point is the current one.
        nextPos.y = 0;

        Vector3 targetPos = new Vector3(x, 0, z);
        Vector3 dir = targetPos - nextPos;
        dir.Normalize();
        dir *= runSpeed;
        dir = dir * frequency / 1000;
        nextPos += dir;
        // The role's own height is restored before MoveTo, which receives realSpeed separately
        // from the step length.
        nextPos.y = roleT.position.y;
        roleBehaviour.MoveTo(nextPos.x, nextPos.y, nextPos.z, realSpeed);
    }

    public void StopFightRoleMoveBehavior(int id)
    {
        RoleBehaviour roleBehaviour = GetFightRoleBehaviour(id);
        if (roleBehaviour == null)
        {
            return;
        }

        roleBehaviour.StopMove();
    }
    //////////////////////////////////////////////////////////////////////////
    public void CreateFlyItem(int id, int targetID, string shotPosStr, int flyItemID,
        string itemName, int flyType, float duration)
    {
        // The launch offset is applied from the source's Parent node, and the item flies to the
        // target's Hit node.
        GameObject srcObj = GetFightRoleObj(id, FightRolePathType.Parent);
        if (srcObj == null)
        {
            return;
        }

        Transform srcT = srcObj.transform;

        GameObject targetObj = GetFightRoleObj(targetID, FightRolePathType.Hit);
        if (targetObj == null)
        {
            return;
        }

        // shotPosStr must be non-null and hold exactly three '|'-separated numbers, such as
        // "0|1.2|0.5"; any other count returns early. A part that fails to parse stays 0, and
        // because of the invariant culture, '.' is the decimal mark.
        string[] splitArray = shotPosStr.Split('|');
        float[] offsetArray = new float[3];
        if (splitArray.Length != 3)
        {
            return;
        }

        for (int i = 0; i < 3; i++)
        {
            float tmp = 0;
            if (float.TryParse(splitArray[i], NumberStyles.Float, CultureInfo.InvariantCulture, out tmp))
            {
                offsetArray[i] = tmp;
            }
        }

        Vector3 offset = new Vector3(offsetArray[0], offsetArray[1], offsetArray[2]);

        Vector3 srcPos = srcT.position;
        Vector3 targetPos = targetObj.transform.position;
        // When the source lies beyond the target in z, the offset's z is mirrored, so "0|1.2|0.5"
        // becomes (0, 1.2, -0.5). TransformPoint then applies the source's position, rotation and
        // scale.
        if (srcPos.z > targetPos.z)
        {
            offset.z = offset.z * -1;
        }
        Vector3 worldPos = srcT.TransformPoint(offset);

        //飞行道具
        int flyItemEffectID = SpawnEffect(itemName);
        // An empty itemName makes SpawnEffect return -1, and the resulting null from GetEffect is
        // passed on to BehaviorFlyItemManager.
        GameObject flyObj = GetEffect(flyItemEffectID);

        // Unrecognised flyType values fall back to the straight-line item.
        switch ((FlyItemType)flyType)
        {
            case FlyItemType.Line:
                BehaviorFlyItemManager.GetInstance().CreateLineFlyItem(flyObj, itemName, flyItemID, worldPos.x, worldPos.y, worldPos.z, targetObj, duration);
                break;
            case FlyItemType.Parabola:
                BehaviorFlyItemManager.GetInstance().CreateParabolaFlyItem(flyObj, itemName, flyItemID, worldPos.x, worldPos.y, worldPos.z, targetObj, duration);
                break;
            case FlyItemType.Chain:
                BehaviorFlyItemManager.GetInstance().CreateChainFlyItem(flyObj, itemName, flyItemID, worldPos.x, worldPos.y, worldPos.z, targetObj, duration);
                break;
            default:
                BehaviorFlyItemManager.GetInstance().CreateLineFlyItem(flyObj, itemName, flyItemID, worldPos.x, worldPos.y, worldPos.z, targetObj, duration);
                break;
        }
    }

    public void CreateCrossFlyItem(int id, int flyItemID, string shotPosStr, float speed,
      string itemName, int flyType, float dist)
    {
        GameObject srcObj = GetFightRoleObj(id, FightRolePathType.Parent);
        if (srcObj == null)
        {
            return;
        }

        Transform srcT = srcObj.transform;

        string[] splitArray = shotPosStr.Split('|');
        float[] offsetArray = new float[3];
        if (splitArray.Length != 3)
        {
            return;
        }

        for (int i = 0; i < 3; i++)
        {
            float tmp = 0;
            if (float.TryParse(splitArray[i], NumberStyles.Float, CultureInfo.InvariantCulture, out tmp))
            {
                offsetArray[i] = tmp;
            }
        }

        Vector3 offset = new Vector3(offsetArray[0], offsetArray[1], offsetArray[2]);
        // There is no target here, so the sign of speed decides the mirror: a negative speed flips
        // the offset's z.
        if (speed < 0)
        {
            offset.z = offset.z * -1;
        }

        Vector3 worldPos = srcT.TransformPoint(offset);

        //飞行道具
        int flyItemEffectID = SpawnEffect(itemName);
        GameObject flyObj = GetEffect(flyItemEffectID);

        //设置位置,特效名称
        //只有直飞模式
        BehaviorFlyItemManager.GetInstance().
            CreateCrossFlyItem(flyObj, flyItemID, worldPos.x, worldPos.y, worldPos.z, speed, dist);
    }

    public void CreateTrailFlyItem(int fromID, int toID, string shotPosStr, string flyItemName, float duration, float hit, float time)
    {
        //起始位置
        GameObject srcObj = GetFightRoleObj(fromID, FightRolePathType.Parent);
        if (srcObj == null)
        {
            return;
        }

        Transform srcT = srcObj.transform;

        //目标位置
        GameObject targetObj = GetFightRoleObj(toID, FightRolePathType.Hit);
        if (targetObj == null)
        {
            return;
        }

        string[] splitArray = shotPosStr.Split('|');
        float[] offsetArray = new float[3];
        if (splitArray.Length != 3)
        {
            return;
        }

        for (int i = 0; i < 3; i++)
        {
            float tmp = 0;
            if (float.TryParse(splitArray[i], NumberStyles.Float, CultureInfo.InvariantCulture, out tmp))
            {
                offsetArray[i] = tmp;
            }
        }

        Vector3 offset = new Vector3(offsetArray[0], offsetArray[1], offsetArray[2]);

        Vector3 srcPos = srcT.position;
        Vector3 targetPos = targetObj.transform.position;
        if (srcPos.z > targetPos.z)
        {
            offset.z = offset.z * -1;
        }
        Vector3 worldPos = srcT.TransformPoint(offset);

        //飞行道具
        int flyItemEffectID = SpawnEffect(flyItemName);
        GameObject flyObj = GetEffect(flyItemEffectID);

        // Uses the same offset rules as CreateFlyItem; this variant also passes the effect id on.
        BehaviorFlyItemManager.GetInstance().CreateTrailFlyItem(flyObj, targetObj, flyItemName, flyItemEffectID, worldPos.x, worldPos.y, worldPos.z, duration, hit, time);
    }

    public int AddFightRoleBuffEffect(int id, string effectName, int rootType)
    {
        // A zero duration selects the persistent branch of SpwanEffectInFightRole. The returned id
        // is the one RemoveFightRoleBuffEffect expects.
        return SpwanEffectInFightRole(id, effectName, (EffectRootType)rootType, 0, false, 0, 0, 0);
    }

    public void RemoveFightRoleBuffEffect(int effectObjID)
    {
        FightSpawnObj fightSpawnObj = mTotalEffectCache.Get(effectObjID);
        if (fightSpawnObj == null)
        {
            return;
        }

        // The entry is marked unused before the object checks, so CreateEffect can pick it again.
        // The object is not reparented or deactivated here; it is only passed to
        // AutoDestroy.Release.
        fightSpawnObj.mIsUse = false;

        GameObject fightSpawnObjObj = fightSpawnObj.mObj;
        if (fightSpawnObjObj == null)
        {
            return;
        }

        AutoDestroy autoD = fightSpawnObjObj.GetComponent<AutoDestroy>();
        if (autoD != null)
        {
            autoD.Release();
        }
    }

    //////////////////////////////////////////////////////////////////////////
    #endregion

    public void SetSpeed(float speed)
    {
        // Applies the speed only to models that are marked in use and have a behaviour. Unused
        // cached models keep the last speed they were given.
        foreach (var item in mTotalModelCache.Values)
        {
            if (item == null)
            {
                continue;
            }

            if (!item.Value.m_IsUse)
            {
                continue;
            }

            FightRolePathObj pathObj = item.Value.m_FightRole;
            if (pathObj == null)
            {
                continue;
            }

            RoleBehaviour behaviour = pathObj.mBehaviour;
            if (behaviour == null)
            {
                continue;
            }

            behaviour.SetSpeed(speed);
        }
    }

    public void ReleaseEffect(int fightEffectId)
    {
        // Marks the effect reusable and hides it, but leaves its parent unchanged, unlike
        // ReleaseAll, which also moves it back to effectRoot.
        FightSpawnObj fightObj = mTotalEffectCache[fightEffectId];
        if (fightObj == null)
        {
            return;
        }

        //不再使用
        fightObj.mIsUse = false;

        //关闭
        fightObj.mObj.SetActive(false);
    }
}
