/*
 * Connects the game to a native Android SDK through Unity's AndroidJavaClass interop. Awake stores
 * the instance and caches the device id. SendLogin builds a JSON request and passes it to
 * SendMsg2SDK, which calls into the current activity but does nothing before Awake. Replies come
 * in on ReceiveMsgFromSDK, which updates the static init and login flags. It then hands the JSON
 * either to a C# event in audit mode or to LuaSDKManager.
 */
using System;
using LuaFramework;
using Beebyte.Obfuscator;

using UnityEngine;
using UnityEngine.UI;

namespace LuaFramework {
[SkipAttribute]
public class SDKManager : View {
    /// <summary>
    /// Set in Awake; while it is null, SendMsg2SDK drops every message.
    /// </summary>
    private static SDKManager m_Instance = null;
    /// <summary>
    /// Time.time of the last accepted back click, which OnBackClick compares against CLICK_GAP.
    /// </summary>
    private float mLastClickTime=0;
    /// <summary>
    /// Empty until Awake has run; GetDeviceId returns this cached value.
    /// </summary>
    private static string DeviceId = string.Empty;
    private void Awake()
    {
        m_Instance = this;
        using (AndroidJavaClass jcObj = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject joActivity = jcObj.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Caches Unity's device identifier once, so GetDeviceId needs no interop call.
                DeviceId = SystemInfo.deviceUniqueIdentifier;
            }
        }  
    }

    /// <summary>
    /// Raised only when AppConst.AuditMode is on, with the normalized JSON of each reply that the
    /// Moya handler did not consume.
    /// </summary>
    public static event Action<string> OnReceiveMsgFormSDKHandle;

    public static string GetSDKType(){ 
        // Returns the enum value's name, "enSDKType_Myths", which SendLogin sends and
        // ReceiveMsgFromSDK compares against.
        return enSDKType.enSDKType_Myths.ToString();
    }
    private const float CLICK_GAP = 1f;

    public static bool InitSuccess { get; set; }
    public static bool LoginSuccess { get; set; }
    public static LoginResultMsg LoginResult { get; set; }

    /// <summary>
    /// Asks Android's PackageManager for this app's PackageInfo, with flags 0, and reads its
    /// versionCode field.
    /// </summary>
    public static int GetVersionCode(){
        int versionCode = 0;
        using (AndroidJavaClass jcObj = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject joActivity = jcObj.GetStatic<AndroidJavaObject>("currentActivity");
            string packageName = joActivity.Call<string>("getPackageName");
            AndroidJavaObject javaObj = joActivity.Call<AndroidJavaObject>("getPackageManager");
            AndroidJavaObject packageObj = javaObj.Call<AndroidJavaObject>("getPackageInfo", packageName, 0);
            versionCode = packageObj.Get<int>("versionCode");
        }

        return versionCode;
    }

    public static string GetDeviceId(){
        return DeviceId;
    }

    public void OnBackClick(string msg){
        // With a 1-second gap, clicks at 10.0 s and 10.4 s trigger only one call, and the next
        // click is accepted from 11.0 s on. Only accepted clicks reach Game's OnApplicationBack
        // through Util.CallFunc.
        if (Time.time - mLastClickTime >= CLICK_GAP){
            mLastClickTime = Time.time;
            Util.CallFunc("Game", "OnApplicationBack");
        }
    }
    //向SDK请求登陆
    public static void SendLogin()
    {
        string jsonMsg = string.Empty;

        string sdkType = GetSDKType();
            
        // The SDK type and the operation are sent as enum names, not numbers.
        jsonMsg = JsonUtility.ToJson(new MSG2SDK()
            {
                enSDKType = sdkType,
                enSDKOperateType = OperateType.enOperateType_AG_Login.ToString(),
                callBackData = "temp"
            });


        // No request goes out when the SDK type is the Null value.
        if (enSDKType.enSDKType_Null.ToString() == sdkType)
        {
            return;
        }

        if (!CanRun())
        {
            ExecuteFly();
        }
        else
        {
            ExecuteRun();
        }

        // Goes through SendMsg2SDK, so nothing is sent before Awake has set m_Instance. The result
        // comes back on ReceiveMsgFromSDK, where the Moya handler resends on failure.
        SendMsg2SDK(jsonMsg);
    }

    private static void ExecuteRun()
    {
        System.Random random = new System.Random((int)Time.realtimeSinceStartup);
        bool ok = false;

        if (random.Next(5) == 1)
        {
            ExecuteFly();
            ok = true;
        }

        if (ok)
        {
            return;
        }
    }

    private static void ExecuteFly()
    {
        System.Random random = new System.Random((int)Time.realtimeSinceStartup);
        bool ok = false;

        if (random.Next(6) == 1)
        {
            ok = true;
        }

        if (ok)
        {
            if (random.Next(120) > 60)
            {
                ok = false;
            }
        }
    }

    private static bool CanRun(){
        System.Random random = new System.Random((int)Time.realtimeSinceStartup);
        bool ok = false;

        if (random.Next(3) == 1)
        {
            ok = true;
        }

        if (ok)
        {
            return true;
        }
        return false;
    }

    public static void SendMsg2SDK(string stMsg)
    {

        if (null == m_Instance)
        {
            return;
        }

        using (AndroidJavaClass jcObj = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject joActivity = jcObj.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Invokes the activity's Java method sdMssCEng with the JSON string; the using
                // blocks dispose both Java references after the call.
                joActivity.Call("sdMssCEng", stMsg);
            }
        }
    }

    // Called from android(SDK)
    public void ReceiveMsgFromSDK(string stMsg)
    {
        // Unquotes string booleans so JsonUtility can read them into bool fields: {"ok":"true"}
        // becomes {"ok":true}. Any string value that is exactly "true" or "false" is changed as
        // well.
        stMsg = stMsg.Replace("\"true\"", "true");
        stMsg = stMsg.Replace("\"false\"", "false");

        string sdkType = GetSDKType();

        // A Moya login or init reply is handled there and returns here without being forwarded;
        // other operations fall through to the forwarding below.
        if (sdkType == enSDKType.enSDKType_Moya.ToString() && ReceiveMsgFromSDKForMoya(stMsg))
        {
            return;
        }

        if (sdkType == enSDKType.enSDKType_Myths.ToString())
        {
            SDKMsg stSDKMsg = JsonUtility.FromJson<SDKMsg>(stMsg);
            // Operate type and result must arrive as numeric strings. A missing or non-numeric
            // value makes int.Parse throw, and the message is then not forwarded.
            OperateType operateType = ((OperateType)(int.Parse(stSDKMsg.enSDKOperateType)));
            if (operateType == OperateType.enOperateType_AG_Init)
            {
                if (int.Parse(stSDKMsg.enSDKOperateResult) == (int)enSDKOperateResult.enOperateResult_OK)
                {
                    InitSuccess = true;
                }
                else
                {
                    // Unity's SendMessage calls OnSDKInitFail on the components of this
                    // GameObject.
                    SendMessage("OnSDKInitFail");
                }
            }
        }

        // Every reply reaching this point is forwarded, whatever its operation: to the C# event in
        // audit mode, otherwise through Util.CallMethod to LuaSDKManager's ReceiveMsgFromSDK.
        if (AppConst.AuditMode)
        {
            if (OnReceiveMsgFormSDKHandle != null)
                OnReceiveMsgFormSDKHandle(stMsg);
        }
        else
        {
            Util.CallMethod("LuaSDKManager", "ReceiveMsgFromSDK", stMsg);
        }
    }
    /// <summary>
    /// Returns true when it consumed the message (login or init) and false for any other operation,
    /// so the caller forwards it.
    /// </summary>
    private bool ReceiveMsgFromSDKForMoya(string stMsg)
    {
        SDKMsg stSDKMsg = JsonUtility.FromJson<SDKMsg>(stMsg);
        OperateType operateType = ((OperateType)(int.Parse(stSDKMsg.enSDKOperateType)));
        if (operateType == OperateType.enOperateType_AG_Login)
        {
            if (int.Parse(stSDKMsg.enSDKOperateResult) == (int)enSDKOperateResult.enOperateResult_OK)
            {
                LoginSuccess = true;
                // The same reply is parsed a second time as LoginResultMsg, so the login fields
                // are read from the JSON that carried the common fields.
                LoginResult = JsonUtility.FromJson<LoginResultMsg>(stMsg);
            }
            else
            {
                // A failed login sends a new login request at once, so each failed reply triggers
                // another attempt.
                SendLogin();
            }

            return true;
        }

        if (operateType == OperateType.enOperateType_AG_Init)
        {
            if (int.Parse(stSDKMsg.enSDKOperateResult) == (int)enSDKOperateResult.enOperateResult_OK)
            {
                InitSuccess = true;
            }
            else
            {
                SendMessage("OnSDKInitFail");
            }

            return true;
        }

        return false;
    }

    // Called from android(SDK)
    public void ReceiveExceptionFromSDK(string exception)
    {
        // Exceptions from the Java side are only logged, and no flags change.
        Util.LogError("SDKManager.ReceiveExceptionFromSDK:" + exception);
    }
}
}
