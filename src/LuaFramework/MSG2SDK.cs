/*
 * Plain data classes of public string fields with no methods, each starting with enSDKType and
 * enSDKOperateType; the two recharge classes repeat those fields instead of inheriting MSG2SDK.
 */
using Beebyte.Obfuscator;

namespace LuaFramework
{
    [Skip]
    public class MSG2SDK
    {
        public string enSDKType;
        public string enSDKOperateType;
        public string callBackData;
    }

    [Skip]
    public class MoyaRechargeMsg2SDK
    {
        public string enSDKType;
        public string enSDKOperateType;
        public string serverId;     
        public string playerId;     
        public string productID;    
        public string extra1;
        public string extra2;
    }

    [Skip]
    public class MythsRechargeMsg2SDK
    {
        public string enSDKType;
        public string enSDKOperateType;
        public string customorderid;     
        public string productId;     
        public string callBackData;    
        public string playerId;
        public string playerName;
        /// <summary>
        /// Levels and Coin are strings too, so numbers must be turned into text before they are
        /// set.
        /// </summary>
        public string vipLevel;
        public string playerLevel;
        public string serverId;     
        public string Coin;
    }
}
