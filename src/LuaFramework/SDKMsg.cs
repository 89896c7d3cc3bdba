/*
 * Data classes for SDK results: SDKMsg holds the SDK type, operation and result as strings, and
 * LoginResultMsg adds login fields.
 */
using Beebyte.Obfuscator;

namespace LuaFramework
{
    [Skip]
    public class SDKMsg
    {
        public string enSDKType;
        public string enSDKOperateType;
        public string enSDKOperateResult;
    }

    [Skip]
    public class LoginResultMsg : SDKMsg
    {
        public string userid;
        public string accountid;
        public string deviceId;
        public string packageName;
        public string sessionid;
        public bool isAudit;
    }
}
