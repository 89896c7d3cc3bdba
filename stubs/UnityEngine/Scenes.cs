// Stand-in for the Unity engine (not Unity's code): scenes. A scene loads from a loaded asset
// bundle at the start of the next frame; its root objects are made by the builder that the
// player registered for it (StandIn.SceneBuilders), then sceneLoaded is raised.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal int handle;
        public string name { get; internal set; }
        /// <summary>
        /// The name stands in for the path here, while Unity gives the scene's asset path.
        /// </summary>
        public string path { get { return name; } }
        public int buildIndex { get { return -1; } }
        public bool isLoaded { get { return handle != 0; } }
        public bool IsValid() { return handle != 0; }
        public int rootCount { get { return GetRootGameObjects().Length; } }
        /// <summary>
        /// Every root the engine holds is returned, whichever scene it came from, and rootCount
        /// counts that same list. Unity gives only the roots of this scene.
        /// </summary>
        public GameObject[] GetRootGameObjects() { return Engine.Roots().ToArray(); }
        public override int GetHashCode() { return handle; }
        public override bool Equals(object o) { return o is Scene s && s.handle == handle; }
        public static bool operator ==(Scene a, Scene b) { return a.handle == b.handle; }
        public static bool operator !=(Scene a, Scene b) { return a.handle != b.handle; }
    }

    public static class SceneManager
    {
        static readonly List<KeyValuePair<string, LoadSceneMode>> pending = new List<KeyValuePair<string, LoadSceneMode>>();
        static Scene active;
        static int nextHandle;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        /// <summary>
        /// At most one scene is counted here, and additive loads add none. Unity's sceneCount
        /// counts every loaded scene.
        /// </summary>
        public static int sceneCount { get { return active.isLoaded ? 1 : 0; } }
        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!AssetBundle.LoadedSceneNames().Contains(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            pending.Add(new KeyValuePair<string, LoadSceneMode>(sceneName, mode));
        }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            LoadScene(sceneName, mode);
            string n = sceneName;
            return new AsyncOperation { doneWhen = () => !pending.Any(p => p.Key == n) };
        }

        internal static void ProcessPendingLoads()
        {
            while (pending.Count > 0)
            {
                var p = pending[0];
                pending.RemoveAt(0);
                Open(p.Key, p.Value);
            }
        }

        internal static void Open(string name, LoadSceneMode mode)
        {
            Scene old = active;
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject root in Engine.Roots())
                    if (!root.dontDestroyOnLoad) Engine.DestroyNow(root);
                if (old.isLoaded) sceneUnloaded?.Invoke(old);
            }
            var scene = new Scene { handle = ++nextHandle, name = name };
            if (mode == LoadSceneMode.Single) active = scene;
            Time.LevelLoaded();
            if (StandIn.SceneBuilders.TryGetValue(name, out Action<Scene> build))
            {
                var before = new HashSet<GameObject>(Engine.Roots());
                Engine.suspended++;
                try { build(scene); }
                finally { Engine.suspended--; }
                foreach (GameObject root in Engine.Roots())
                    if (!before.Contains(root)) Engine.ActivateBuilt(root);
            }
            if (mode == LoadSceneMode.Single) activeSceneChanged?.Invoke(old, scene);
            sceneLoaded?.Invoke(scene, mode);
        }

        internal static void Reset()
        {
            pending.Clear();
            active = default(Scene);
            sceneLoaded = null; sceneUnloaded = null; activeSceneChanged = null;
        }
    }
}
