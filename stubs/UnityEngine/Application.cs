// Stand-in for the Unity engine (not Unity's code): Application, Time, Debug, PlayerPrefs, Screen,
// SystemInfo, Random, and StandIn, the one class that is not Unity's: what the player and the
// tests use to set the paths and to step the frame loop.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Control of the stand-in engine, for the player and the tests (not a Unity API).</summary>
    public static class StandIn
    {
        /// <summary>Seconds each frame lasts; the loop is stepped with this fixed time step.</summary>
        public static float FrameTime = 1f / 30f;
        /// <summary>Where Debug output goes; null keeps it quiet.</summary>
        public static TextWriter Output = Console.Out;
        /// <summary>Exceptions that reached the engine (lifecycle calls and coroutines) since the last Reset.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>Makes the root objects of a scene when it loads, by scene name.</summary>
        public static readonly Dictionary<string, Action<SceneManagement.Scene>> SceneBuilders = new Dictionary<string, Action<SceneManagement.Scene>>();
        public static bool QuitRequested { get; internal set; }

        public static void SetPaths(string dataPath, string streamingAssetsPath, string persistentDataPath)
        {
            Application.dataPath = dataPath;
            Application.streamingAssetsPath = streamingAssetsPath;
            Application.persistentDataPath = persistentDataPath;
            Application.temporaryCachePath = Path.Combine(persistentDataPath, "cache");
            PlayerPrefs.Load();
        }

        public static void SetPlatform(RuntimePlatform platform) { Application.platform = platform; }

        /// <summary>Opens the first scene, the one in the build settings, with its builder.</summary>
        public static void StartScene(string name) { SceneManagement.SceneManager.Open(name, SceneManagement.LoadSceneMode.Single); }

        public static void Step() { Engine.Step(FrameTime); }
        public static void Step(int frames) { for (int i = 0; i < frames; i++) Engine.Step(FrameTime); }

        /// <summary>Steps frames until the condition holds; false when maxFrames pass first.
        /// realMillisPerFrame lets threads and sockets of the game move between frames.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames, int realMillisPerFrame = 0)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                if (realMillisPerFrame > 0) System.Threading.Thread.Sleep(realMillisPerFrame);
                Engine.Step(FrameTime);
            }
            return condition();
        }

        /// <summary>A placeholder object for scene or prefab content that is not written (see GameObject).</summary>
        public static GameObject MakePlaceholder(string name, Transform parent = null, bool rect = true)
        {
            var go = new GameObject(name, false, true, rect);
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>A prefab-like asset: not in the scene, no lifecycle, cloned by Instantiate.</summary>
        public static GameObject MakeAsset(string name, bool placeholder = true)
        {
            return new GameObject(name, true, placeholder, true);
        }

        /// <summary>Builds objects without lifecycle calls; the active ones wake when build returns.</summary>
        public static T Build<T>(Func<T> build) where T : Object
        {
            Engine.suspended++;
            T made;
            try { made = build(); }
            finally { Engine.suspended--; }
            GameObject root = made as GameObject ?? (made as Component)?.gameObject;
            if (root != null) Engine.ActivateBuilt(root);
            return made;
        }

        /// <summary>Destroys every object, clears time, scenes and logs: a fresh engine for the next run.</summary>
        public static void Reset()
        {
            Engine.Reset();
            SceneManagement.SceneManager.Reset();
            AssetBundle.UnloadAllAssetBundles(true);
            Time.Reset();
            AndroidDevice.Reset();
            Exceptions.Clear();
            QuitRequested = false;
            Application.ResetEvents();
            Random.InitState(0);
            Screen.width = 1280; Screen.height = 720;
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }
    public enum SystemLanguage { Chinese = 6, English = 10, Thai = 36, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;

        public static string dataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "standin", "data");
        public static string streamingAssetsPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "standin", "data", "StreamingAssets");
        public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "standin", "persistent");
        public static string temporaryCachePath { get; internal set; } = Path.Combine(Path.GetTempPath(), "standin", "cache");
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;
        public static string version { get; set; } = "1.0.0";
        public static string bundleIdentifier { get { return identifier; } }
        public static string identifier { get; set; } = "com.example.game";
        public static string productName { get; set; } = "Game";
        [Obsolete] public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
        /// <summary>
        /// Fixed here; Unity reports the version of the engine the player runs on.
        /// </summary>
        public static string unityVersion { get { return "5.6.7f1"; } }
        /// <summary>
        /// Fixed values: in the editor outside Play mode, Unity's isPlaying is false, and its
        /// isEditor is true inside the editor.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        /// <summary>
        /// Sets a flag and has the engine send OnApplicationQuit, but the process keeps running;
        /// Unity closes the player and ignores the call in the editor.
        /// </summary>
        public static void Quit()
        {
            StandIn.QuitRequested = true;
            Engine.SendToAll("OnApplicationQuit", null);
        }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        internal static void ResetEvents() { logMessageReceived = null; logMessageReceivedThreaded = null; }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            // Both events fire on the thread that logged; Unity raises logMessageReceived only on
            // the main thread.
            logMessageReceived?.Invoke(condition, stackTrace, type);
            logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
        }
    }

    public static class Time
    {
        static float frameDelta;
        internal static bool inFixedStep;
        public static float time { get; private set; }
        /// <summary>In FixedUpdate, the fixed step, as in Unity.</summary>
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Advances only by stepped frame time, so it stands still while the loop is not stepped;
        /// Unity's counts wall-clock time.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime { get; internal set; }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        /// <summary>
        /// Advance does not clamp by this, so a long step passes in full; Unity caps deltaTime at
        /// maximumDeltaTime.
        /// </summary>
        public static float maximumDeltaTime { get; set; } = 0.333f;
        static float levelLoadTime;

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            frameDelta = dt * timeScale;
            time += frameDelta;
            unscaledTime += dt;
            realtimeSinceStartup += dt;
        }
        internal static void LevelLoaded() { levelLoadTime = time; }
        internal static void Reset()
        {
            time = frameDelta = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = fixedTime = 0;
            frameCount = 0; timeScale = 1f; levelLoadTime = 0;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Always true; Unity's isDebugBuild is true only in development builds and the editor.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        static void Write(LogType type, object message, string trace)
        {
            string text = message == null ? "Null" : message.ToString();
            TextWriter w = StandIn.Output;
            if (w != null) lock (w) w.WriteLine("[" + type + "] " + text);
            // Listeners get an empty stack trace except from LogException; Unity passes the
            // calling stack for other messages too, subject to its stack trace settings.
            Application.RaiseLog(text, trace ?? string.Empty, type);
        }
        public static void Log(object message) { Write(LogType.Log, message, null); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogError(object message) { Write(LogType.Error, message, null); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception exception)
        {
            lock (StandIn.Exceptions) StandIn.Exceptions.Add(exception);
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace, exception.StackTrace);
        }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed", null); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message, null); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void Break() { }
    }

    /// <summary>Kept in a JSON file under the persistent data path, written on each change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Load()
        {
            lock (values)
            {
                values = File.Exists(FilePath)
                    ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                    : new Dictionary<string, JsonElement>();
            }
        }
        static void Set(string key, object value)
        {
            lock (values)
            {
                values[key] = JsonSerializer.SerializeToElement(value);
                // Writes the file on every change; Unity keeps changes in memory until Save or the
                // application quits.
                Save();
            }
        }
        public static void Save()
        {
            lock (values)
            {
                Directory.CreateDirectory(Application.persistentDataPath);
                File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
            }
        }
        public static bool HasKey(string key) { lock (values) return values.ContainsKey(key); }
        public static void DeleteKey(string key) { lock (values) { values.Remove(key); Save(); } }
        public static void DeleteAll() { lock (values) { values.Clear(); Save(); } }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            lock (values) return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
        }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            lock (values) return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue)
        {
            lock (values) return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static float dpi { get { return 320f; } }
        public static int sleepTimeout { get; set; }
        public static bool fullScreen { get; set; } = true;
        /// <summary>
        /// Applies at once; Unity applies a new resolution when the current frame ends.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    /// <summary>
    /// Fixed values in place of the device's, and deviceUniqueIdentifier can be set here, where
    /// Unity's is read-only.
    /// </summary>
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get; set; } = "standin-device-0001";
        public static string deviceModel { get { return "StandIn Phone"; } }
        public static string deviceName { get { return "standin"; } }
        public static string operatingSystem { get { return "Android OS 9 / API-28"; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static int systemMemorySize { get { return 4096; } }
        public static int graphicsMemorySize { get { return 1024; } }
        public static string graphicsDeviceName { get { return "StandIn GPU"; } }
    }

    /// <summary>Seeded, so runs repeat.</summary>
    public static class Random
    {
        /// <summary>
        /// Seeded with 0 from the start, where Unity picks a seed at startup; a given seed also
        /// gives a different sequence from Unity's.
        /// </summary>
        static System.Random rng = new System.Random(0);
        public static void InitState(int seed) { rng = new System.Random(seed); }
        [Obsolete] public static int seed { set { InitState(value); } }
        public static float value { get { return (float)rng.NextDouble(); } }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        /// <summary>
        /// Stays below max, apart from float rounding, since NextDouble stays below 1; Unity's
        /// float Range includes both ends.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static Vector2 insideUnitCircle
        {
            get { float a = Range(0f, Mathf.PI * 2), r = Mathf.Sqrt(value); return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r); }
        }
        public static Vector3 insideUnitSphere { get { return onUnitSphere * Mathf.Pow(value, 1f / 3f); } }
        public static Vector3 onUnitSphere
        {
            get { float z = Range(-1f, 1f), a = Range(0f, Mathf.PI * 2), r = Mathf.Sqrt(1 - z * z); return new Vector3(r * Mathf.Cos(a), r * Mathf.Sin(a), z); }
        }
        /// <summary>
        /// Three uniform Euler angles do not give a uniform spread of rotations, which Unity's
        /// Random.rotation gives.
        /// </summary>
        public static Quaternion rotation { get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); } }
    }
}
