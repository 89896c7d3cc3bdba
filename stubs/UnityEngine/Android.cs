// Stand-in for the Android device and its SDK (not Unity's or the SDK maker's code).
// The activity answers getPackageName, getPackageManager/getPackageInfo/versionCode, and
// sdMssCEng, which stands for the SDK: it answers init and login with success (a sign-in
// stand-in) and a recharge with unpaid, unless a test's own call sets AndroidDevice.RechargePaid.
// Answers come back as Unity's messages do: at the next frame, by SendMessage to the object that
// holds the game's SDK manager.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>The device's settings and what its SDK was sent (not a Unity API).</summary>
    public static class AndroidDevice
    {
        public static int VersionCode = 1;
        public static string SdkType = "enSDKType_Myths";
        /// <summary>Only a test's own call may set this; the SDK answers a recharge unpaid otherwise.</summary>
        public static bool RechargePaid;
        /// <summary>Every message the game sent to the SDK.</summary>
        public static readonly List<string> Sent = new List<string>();

        // The SDK's side of the protocol: operation names it is sent, the codes it answers with.
        const int Init = 1, Login = 2, Recharge = 6;
        const int ResultOk = 1, ResultFail = 2;
        static readonly Queue<string> answers = new Queue<string>();
        static bool initSent;

        internal static void OnActivityOpened()
        {
            if (initSent) return;
            initSent = true;
            Answer(Init, ResultOk, null);
        }

        static void Print(string line)
        {
            System.IO.TextWriter w = StandIn.Output;
            if (w != null) lock (w) w.WriteLine("[sdk] " + line);
        }

        internal static void Receive(string json)
        {
            lock (Sent) Sent.Add(json);
            Print("got " + json);
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                JsonElement root = doc.RootElement;
                string op = root.TryGetProperty("enSDKOperateType", out JsonElement o) ? o.GetString() : string.Empty;
                if (op == "enOperateType_AG_Login" || op == Login.ToString())
                    Answer(Login, ResultOk, new Dictionary<string, object>
                    {
                        { "userid", "90001" }, { "accountid", "90001" }, { "sessionid", "standin-session" },
                        { "deviceId", SystemInfo.deviceUniqueIdentifier }, { "packageName", Application.identifier }, { "isAudit", "false" },
                    });
                else if (op == "enOperateType_AG_Recharge" || op == Recharge.ToString())
                    Answer(Recharge, RechargePaid ? ResultOk : ResultFail, null);
            }
        }

        static void Answer(int op, int result, Dictionary<string, object> extra)
        {
            var msg = new Dictionary<string, object>
            {
                { "enSDKType", SdkType }, { "enSDKOperateType", op.ToString() }, { "enSDKOperateResult", result.ToString() },
            };
            if (extra != null) foreach (var kv in extra) msg[kv.Key] = kv.Value;
            string text = JsonSerializer.Serialize(msg);
            Print("answers " + text);
            lock (answers) answers.Enqueue(text);
        }

        /// <summary>Delivers waiting answers; the frame loop calls it once a frame.</summary>
        internal static void Deliver()
        {
            while (true)
            {
                string msg;
                lock (answers)
                {
                    if (answers.Count == 0) return;
                    GameObject receiver = Receiver();
                    if (receiver == null) return;
                    msg = answers.Dequeue();
                    receiver.SendMessage("ReceiveMsgFromSDK", msg, SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        static GameObject Receiver()
        {
            return Engine.AllSceneObjects().FirstOrDefault(go => go.activeInHierarchy
                && go.components.Any(c => c.GetType().Name == "SDKManager" && !c.destroyed));
        }

        internal static void Reset()
        {
            RechargePaid = false; initSent = false;
            lock (Sent) Sent.Clear();
            lock (answers) answers.Clear();
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        internal readonly string kind;
        internal readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args) { kind = className; }

        public void Call(string methodName, params object[] args) { Call<object>(methodName, args); }
        public T Call<T>(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "getPackageName": return (T)(object)Application.identifier;
                case "getPackageManager": return (T)(object)new AndroidJavaObject("android.content.pm.PackageManager");
                case "getPackageInfo":
                    var info = new AndroidJavaObject("android.content.pm.PackageInfo");
                    info.fields["versionCode"] = AndroidDevice.VersionCode;
                    info.fields["versionName"] = Application.version;
                    info.fields["packageName"] = args.Length > 0 ? args[0] : Application.identifier;
                    return (T)(object)info;
                case "sdMssCEng":
                    AndroidDevice.Receive((string)args[0]);
                    return default(T);
                default:
                    throw new AndroidJavaException("java.lang.NoSuchMethodError: no method with name='" + methodName + "' in " + kind);
            }
        }
        public T Get<T>(string fieldName)
        {
            if (fields.TryGetValue(fieldName, out object v)) return (T)v;
            throw new AndroidJavaException("java.lang.NoSuchFieldError: no field with name='" + fieldName + "' in " + kind);
        }
        public void Set<T>(string fieldName, T val) { fields[fieldName] = val; }
        public T GetStatic<T>(string fieldName)
        {
            if (kind == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                AndroidDevice.OnActivityOpened();
                return (T)(object)new AndroidJavaObject("android.app.Activity");
            }
            throw new AndroidJavaException("java.lang.NoSuchFieldError: no static field with name='" + fieldName + "' in " + kind);
        }
        public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Call<T>(methodName, args); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }
}
