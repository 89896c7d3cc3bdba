using System;
using System.Collections;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using UnityEngine.SceneManagement;
using UObject = UnityEngine.Object;

namespace LuaFramework
{
    /// <summary>
    /// Loads assets from the asset bundles under Util.DataPath, with the dependencies the manifest
    /// names. Bundle names are lower case and end with AppConst.ExtName; a name given without it
    /// gets it. Callbacks run before the call returns.
    /// </summary>
    public class ResourceManager : Manager
    {
        AssetBundleManifest m_AssetBundleManifest;
        readonly Dictionary<string, AssetBundle> m_LoadedAssetBundles = new Dictionary<string, AssetBundle>();
        readonly Dictionary<string, GameObject> m_ModelAssets = new Dictionary<string, GameObject>();
        readonly Dictionary<string, GameObject> m_EffectAssets = new Dictionary<string, GameObject>();

        /// <summary>
        /// Reads the manifest from the bundle named manifestName, then calls initOK.
        /// </summary>
        public void Initialize(string manifestName, Action initOK)
        {
            AssetBundle bundle = AssetBundle.LoadFromFile(Util.DataPath + manifestName);
            if (bundle != null)
            {
                m_AssetBundleManifest = bundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
            }
            if (m_AssetBundleManifest == null)
            {
                Debug.LogError("ResourceManager: no manifest in " + manifestName);
            }
            if (initOK != null)
            {
                initOK();
            }
        }

        string GetRealAssetPath(string abName)
        {
            abName = abName.ToLower();
            if (!abName.EndsWith(AppConst.ExtName))
            {
                abName += AppConst.ExtName;
            }
            return abName;
        }

        AssetBundle LoadAssetBundle(string abName)
        {
            AssetBundle bundle;
            if (m_LoadedAssetBundles.TryGetValue(abName, out bundle))
            {
                return bundle;
            }
            if (m_AssetBundleManifest != null)
            {
                foreach (string dependency in m_AssetBundleManifest.GetAllDependencies(abName))
                {
                    LoadAssetBundle(dependency);
                }
            }
            bundle = AssetBundle.LoadFromFile(Util.DataPath + abName);
            if (bundle != null)
            {
                m_LoadedAssetBundles[abName] = bundle;
            }
            return bundle;
        }

        /// <summary>
        /// Loads each named asset of type T from the bundle; a missing one is null in the result.
        /// The result goes to action, and to func when it is given.
        /// </summary>
        public void LoadAsset<T>(string abName, string[] assetNames, bool isKeepInMemory, Action<UObject[]> action, LuaFunction func) where T : UObject
        {
            abName = GetRealAssetPath(abName);
            AssetBundle bundle = LoadAssetBundle(abName);
            UObject[] result = new UObject[assetNames.Length];
            for (int i = 0; i < assetNames.Length; i++)
            {
                result[i] = bundle != null ? bundle.LoadAsset<T>(assetNames[i]) : null;
                if (result[i] == null)
                {
                    Debug.LogError("ResourceManager: no asset " + assetNames[i] + " in " + abName);
                }
            }
            if (action != null)
            {
                action(result);
            }
            if (func != null)
            {
                func.Call((object)result);
            }
        }

        public void LoadPrefab(string abName, string assetName, Action<UObject[]> func)
        {
            LoadAsset<GameObject>(abName, new string[] { assetName }, false, func, null);
        }

        public void LoadAudioClip(string abName, string assetName, Action<UObject[]> func)
        {
            LoadAsset<AudioClip>(abName, new string[] { assetName }, false, func, null);
        }

        public void LoadSprite(string abName, string assetName, Action<Sprite[]> func)
        {
            LoadSprite(new string[] { abName }, new string[] { assetName }, func);
        }

        /// <summary>
        /// Sprite i comes from bundle abNames[i].
        /// </summary>
        public void LoadSprite(string[] abNames, string[] assetNames, Action<Sprite[]> func)
        {
            Sprite[] sprites = new Sprite[assetNames.Length];
            for (int i = 0; i < assetNames.Length; i++)
            {
                LoadAsset<Sprite>(abNames[i], new string[] { assetNames[i] }, false, (objs) => { sprites[i] = objs[0] as Sprite; }, null);
            }
            if (func != null)
            {
                func(sprites);
            }
        }

        /// <summary>
        /// Loads the fight models, each from the bundle of its name, and keeps them for
        /// GetModelAsset.
        /// </summary>
        public void LoadRole(string[] names, Action<GameObject[]> func)
        {
            func(LoadFightAssets(names, m_ModelAssets, false));
        }

        /// <summary>
        /// Loads the effects, each from the bundle of its name, and keeps them for GetEffectAsset;
        /// with instantiate the callback gets new copies instead of the assets.
        /// </summary>
        public void LoadEffect(string[] names, bool instantiate, Action<GameObject[]> func)
        {
            func(LoadFightAssets(names, m_EffectAssets, instantiate));
        }

        GameObject[] LoadFightAssets(string[] names, Dictionary<string, GameObject> cache, bool instantiate)
        {
            GameObject[] result = new GameObject[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                string name = names[i];
                GameObject asset;
                if (!cache.TryGetValue(name, out asset))
                {
                    LoadPrefab(name, name, (objs) => { asset = objs[0] as GameObject; });
                    if (asset != null)
                    {
                        cache[name] = asset;
                    }
                }
                result[i] = instantiate && asset != null ? Instantiate(asset) : asset;
            }
            return result;
        }

        public bool HasModelAsset(string name)
        {
            return m_ModelAssets.ContainsKey(name);
        }

        public GameObject GetModelAsset(string name)
        {
            GameObject asset;
            m_ModelAssets.TryGetValue(name, out asset);
            return asset;
        }

        public bool HasEffectAsset(string name)
        {
            return m_EffectAssets.ContainsKey(name);
        }

        public GameObject GetEffectAsset(string name)
        {
            GameObject asset;
            m_EffectAssets.TryGetValue(name, out asset);
            return asset;
        }

        /// <summary>
        /// False keeps the fight models and effects loaded; true releases them.
        /// </summary>
        public void SetCanReleaseFightResource(bool canRelease)
        {
            if (!canRelease)
            {
                return;
            }
            foreach (string name in m_ModelAssets.Keys)
            {
                UnloadAssetBundle(name, false);
            }
            foreach (string name in m_EffectAssets.Keys)
            {
                UnloadAssetBundle(name, false);
            }
            m_ModelAssets.Clear();
            m_EffectAssets.Clear();
        }

        /// <summary>
        /// Loads the level's bundle and adds the level to the open scenes; done runs once it is in.
        /// </summary>
        public void LoadLevelAdd(string levelName, Action done)
        {
            LoadAssetBundle(GetRealAssetPath(levelName));
            AsyncOperation op = SceneManager.LoadSceneAsync(levelName, LoadSceneMode.Additive);
            if (done != null)
            {
                StartCoroutine(WaitLevel(op, done));
            }
        }

        IEnumerator WaitLevel(AsyncOperation op, Action done)
        {
            yield return op;
            done();
        }

        public void SetDontDestroyOnLoad(GameObject go)
        {
            DontDestroyOnLoad(go);
        }

        /// <summary>
        /// Unloads the bundle; with isThorough the assets loaded from it are destroyed too.
        /// </summary>
        public void UnloadAssetBundle(string abName, bool isThorough)
        {
            abName = GetRealAssetPath(abName);
            AssetBundle bundle;
            if (!m_LoadedAssetBundles.TryGetValue(abName, out bundle))
            {
                return;
            }
            m_LoadedAssetBundles.Remove(abName);
            bundle.Unload(isThorough);
        }
    }
}
