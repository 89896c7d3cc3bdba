// Stand-in for the Unity engine (not Unity's code): WWW (file paths, file:// and http:// on
// loopback only), async operations, asset bundles and Resources.
// An asset bundle here is a text file: the line "UnityFS", then one name a line: assets, scenes
// (names ending ".unity") and, for a manifest bundle, "bundle: dependency dependency".
// An asset loaded from a bundle is a blank placeholder of the asked type and name, unless its line
// is "name|Type|{json}": then it is made as that type with its serialized fields read from the JSON
// (a data asset such as a ScriptableObject config).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<byte[]> task;
        string failure;

        public string url { get; private set; }
        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        /// <summary>
        /// The headers are dropped here and never sent, unlike Unity, which adds them to the
        /// request.
        /// </summary>
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            task = Fetch(url, postData);
        }

        async Task<byte[]> Fetch(string address, byte[] postData)
        {
            try
            {
                if (address.StartsWith("http://") || address.StartsWith("https://"))
                {
                    var uri = new Uri(address);
                    // Only loopback hosts are reached here, unlike Unity, which resolves any host.
                    if (!uri.IsLoopback) throw new IOException("Cannot resolve destination host");
                    HttpResponseMessage response = postData == null
                        ? await http.GetAsync(uri).ConfigureAwait(false)
                        : await http.PostAsync(uri, new ByteArrayContent(postData)).ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                        throw new IOException((int)response.StatusCode + " " + response.ReasonPhrase);
                    return await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                }
                string path = address.StartsWith("file://") ? address.Substring("file://".Length) : address;
                if (!File.Exists(path)) throw new IOException("Couldn't open file " + path);
                return File.ReadAllBytes(path);
            }
            catch (Exception e)
            {
                failure = e is HttpRequestException || e is TaskCanceledException ? "Cannot connect to destination host" : e.Message;
                return null;
            }
        }

        public bool isDone { get { return task.IsCompleted; } }
        public override bool keepWaiting { get { return !isDone; } }
        /// <summary>
        /// Progress is fixed at 0.5 until the request is done, unlike Unity, which reports how much
        /// has downloaded.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0.5f; } }
        public string error { get { return isDone ? failure : null; } }
        public byte[] bytes { get { return isDone ? task.Result ?? new byte[0] : new byte[0]; } }
        public int bytesDownloaded { get { return bytes.Length; } }
        public string text
        {
            get
            {
                byte[] b = bytes;
                int start = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, start, b.Length - start);
            }
        }
        public AssetBundle assetBundle { get { return AssetBundle.LoadFromMemory(bytes); } }
        /// <summary>
        /// A new blank 2x2 texture is made on each access and the downloaded bytes are ignored,
        /// unlike Unity, which decodes the image data.
        /// </summary>
        public Texture2D texture { get { var t = new Texture2D(2, 2); t.name = url; return t; } }
        /// <summary>
        /// This is empty here, unlike Unity, whose Dispose aborts the request and frees its
        /// resources.
        /// </summary>
        public void Dispose() { }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }
    }

    public class WWWForm
    {
        readonly List<string> fields = new List<string>();
        public Dictionary<string, string> headers { get; } = new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
        public void AddField(string fieldName, string value) { fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Func<bool> doneWhen = () => true;
        public bool isDone { get { return doneWhen(); } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
        public Object[] allAssets { get; internal set; }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class AssetBundleManifest : Object
    {
        internal readonly Dictionary<string, string[]> bundles = new Dictionary<string, string[]>();
        public string[] GetAllAssetBundles() { return bundles.Keys.ToArray(); }
        public string[] GetDirectDependencies(string assetBundleName)
        {
            return bundles.TryGetValue(assetBundleName, out string[] deps) ? deps : new string[0];
        }
        public string[] GetAllDependencies(string assetBundleName)
        {
            var all = new List<string>();
            var todo = new Queue<string>(GetDirectDependencies(assetBundleName));
            while (todo.Count > 0)
            {
                string d = todo.Dequeue();
                if (all.Contains(d)) continue;
                all.Add(d);
                foreach (string dd in GetDirectDependencies(d)) todo.Enqueue(dd);
            }
            return all.ToArray();
        }
        /// <summary>
        /// A default Hash128 is returned for any name, unlike Unity, which returns the bundle's
        /// content hash.
        /// </summary>
        public Hash128 GetAssetBundleHash(string assetBundleName) { return new Hash128(); }
    }

    public struct Hash128 { public override string ToString() { return "00000000000000000000000000000000"; } }

    public class AssetBundle : Object
    {
        static readonly List<AssetBundle> loaded = new List<AssetBundle>();
        readonly List<string> assetNames = new List<string>();
        readonly List<string> scenePaths = new List<string>();
        readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        readonly Dictionary<string, KeyValuePair<string, string>> typedAssets = new Dictionary<string, KeyValuePair<string, string>>();
        AssetBundleManifest manifest;

        internal static IEnumerable<string> LoadedSceneNames()
        {
            return loaded.SelectMany(b => b.scenePaths).Select(p => Path.GetFileNameWithoutExtension(p));
        }

        static AssetBundle Parse(byte[] data, string bundleName)
        {
            string text = data == null ? null : Encoding.UTF8.GetString(data);
            if (text == null || !text.StartsWith("UnityFS"))
            {
                Debug.LogError("Failed to decompress data for the AssetBundle 'Memory'.");
                return null;
            }
            var bundle = new AssetBundle { name = bundleName ?? string.Empty };
            foreach (string raw in text.Split('\n').Skip(1))
            {
                string line = raw.Trim();
                if (line.Length == 0) continue;
                string[] typed = line.Split(new[] { '|' }, 3);
                if (typed.Length == 3)
                {
                    // "name|Type|{json}": an asset of that type with the serialized fields given.
                    bundle.assetNames.Add(typed[0]);
                    bundle.typedAssets[typed[0]] = new KeyValuePair<string, string>(typed[1], typed[2]);
                    continue;
                }
                int colon = line.IndexOf(':');
                if (colon > 0)
                {
                    bundle.manifest = bundle.manifest ?? new AssetBundleManifest { name = "AssetBundleManifest" };
                    bundle.manifest.bundles[line.Substring(0, colon).Trim()] =
                        line.Substring(colon + 1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                }
                else if (line.EndsWith(".unity")) bundle.scenePaths.Add(line);
                else bundle.assetNames.Add(line);
            }
            loaded.Add(bundle);
            return bundle;
        }

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            return Parse(File.ReadAllBytes(path), Path.GetFileName(path));
        }
        /// <summary>
        /// The crc is ignored, unlike Unity, which checks it against the archive.
        /// </summary>
        public static AssetBundle LoadFromFile(string path, uint crc) { return LoadFromFile(path); }
        /// <summary>
        /// The file is loaded at once and the request is already done, unlike Unity, which loads in
        /// the background.
        /// </summary>
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return new AssetBundleCreateRequest { assetBundle = LoadFromFile(path) }; }
        public static AssetBundle LoadFromMemory(byte[] binary) { return Parse(binary, null); }
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return new AssetBundleCreateRequest { assetBundle = LoadFromMemory(binary) }; }
        [Obsolete] public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return LoadFromMemory(binary); }
        public static void UnloadAllAssetBundles(bool unloadAllObjects) { foreach (AssetBundle b in loaded.ToArray()) b.Unload(unloadAllObjects); }
        public static AssetBundle[] GetAllLoadedAssetBundles() { return loaded.ToArray(); }

        public bool isStreamedSceneAssetBundle { get { return scenePaths.Count > 0; } }
        public string[] GetAllAssetNames() { return assetNames.ToArray(); }
        public string[] GetAllScenePaths() { return scenePaths.ToArray(); }
        public bool Contains(string assetName) { return Match(assetName) != null; }

        string Match(string assetName)
        {
            if (string.IsNullOrEmpty(assetName)) return null;
            return assetNames.FirstOrDefault(n => string.Equals(n, assetName, StringComparison.OrdinalIgnoreCase)
                || string.Equals(Path.GetFileNameWithoutExtension(n), assetName, StringComparison.OrdinalIgnoreCase)
                || string.Equals(Path.GetFileName(n), assetName, StringComparison.OrdinalIgnoreCase));
        }

        public T LoadAsset<T>(string assetName) where T : Object { return (T)LoadAsset(assetName, typeof(T)); }
        public Object LoadAsset(string assetName) { return LoadAsset(assetName, typeof(Object)); }
        public Object LoadAsset(string assetName, Type type)
        {
            if (manifest != null && assetName == "AssetBundleManifest" && type.IsAssignableFrom(typeof(AssetBundleManifest))) return manifest;
            string found = Match(assetName);
            if (found == null) return null;
            string key = found + "|" + type.FullName;
            if (!assets.TryGetValue(key, out Object asset))
            {
                asset = typedAssets.TryGetValue(found, out KeyValuePair<string, string> typedAsset) ? MakeTyped(typedAsset, type, found)
                    : Placeholders.MakeAsset(type, Path.GetFileNameWithoutExtension(found));
                assets[key] = asset;
            }
            return asset;
        }
        static Object MakeTyped(KeyValuePair<string, string> typedAsset, Type asked, string name)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typedAsset.Key)).FirstOrDefault(t => t != null);
            if (type == null || !asked.IsAssignableFrom(type)) return null;
            Object asset = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : (Object)Activator.CreateInstance(type, true);
            JsonUtility.FromJsonOverwrite(typedAsset.Value, asset);
            asset.name = Path.GetFileNameWithoutExtension(name);
            return asset;
        }
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object { return LoadAssetAsync(name, typeof(T)); }
        public AssetBundleRequest LoadAssetAsync(string name) { return LoadAssetAsync(name, typeof(Object)); }
        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            Object a = LoadAsset(name, type);
            return new AssetBundleRequest { asset = a, allAssets = a == null ? new Object[0] : new[] { a } };
        }
        public T[] LoadAllAssets<T>() where T : Object { return LoadAllAssets(typeof(T)).Cast<T>().ToArray(); }
        public Object[] LoadAllAssets() { return LoadAllAssets(typeof(Object)); }
        public Object[] LoadAllAssets(Type type) { return assetNames.Select(n => LoadAsset(n, type)).Where(a => a != null).ToArray(); }
        public T[] LoadAssetWithSubAssets<T>(string name) where T : Object { T a = LoadAsset<T>(name); return a == null ? new T[0] : new[] { a }; }
        public Object[] LoadAssetWithSubAssets(string name, Type type) { Object a = LoadAsset(name, type); return a == null ? new Object[0] : new[] { a }; }
        public AssetBundleRequest LoadAssetWithSubAssetsAsync(string name, Type type) { return LoadAssetAsync(name, type); }
        public AssetBundleRequest LoadAllAssetsAsync() { return new AssetBundleRequest { allAssets = LoadAllAssets() }; }
        public AssetBundleRequest LoadAllAssetsAsync(Type type) { return new AssetBundleRequest { allAssets = LoadAllAssets(type) }; }
        public void Unload(bool unloadAllLoadedObjects)
        {
            loaded.Remove(this);
            if (unloadAllLoadedObjects) foreach (Object a in assets.Values) if (a is GameObject g) Engine.DestroyNow(g); else a.destroyed = true;
            assets.Clear();
            destroyed = true;
        }
    }

    /// <summary>Blank stand-ins for art and assets that are not written.</summary>
    internal static class Placeholders
    {
        internal static Object MakeAsset(Type type, string name)
        {
            if (type == typeof(Object) || type == typeof(GameObject)) return StandIn.MakeAsset(name);
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = StandIn.MakeAsset(name);
                return go.GetComponent(type) ?? go.AddComponent(type);
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                ScriptableObject so = ScriptableObject.CreateInstance(type);
                so.name = name;
                return so;
            }
            if (type.IsAbstract) return null;
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        /// <summary>
        /// A placeholder is made for any path and null is never returned, unlike Unity, which
        /// returns null when nothing is found.
        /// </summary>
        public static Object Load(string path, Type type) { return Placeholders.MakeAsset(type, Path.GetFileName(path)); }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return new ResourceRequest { asset = Load<T>(path) }; }
        /// <summary>
        /// This always returns an empty array, unlike Unity, which loads every asset of the type
        /// under the path.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }
        /// <summary>
        /// This does nothing here, unlike Unity, which unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }
}
