/*
 * Connects the audit game to the platform SDK and runs the start-up flow. The message classes go
 * to and from JSON through JsonUtility, so their public field names are the keys the SDK sees.
 * AuditGameManager handles SDK messages while it is enabled: a successful init triggers login, a
 * failed login is retried, and a successful one loads the player, who then goes to character
 * creation or to the main panel. Recharge requests are built per SDK type, and a success reply
 * credits the id remembered from the last request.
 */
using Beebyte.Obfuscator;
using LuaFramework;
using System;
using UnityEngine;

namespace AuditGame
{
    [Beebyte.Obfuscator.Skip]
    public class MSG2SDK
    {
        public string enSDKType;
        public string enSDKOperateType;
        public string callBackData;
    }

    [Beebyte.Obfuscator.Skip]
    public class MoyaRechargeMsg2SDK
    {
        public string enSDKType;                 //SDK类型
        public string enSDKOperateType;          //SDK操作类型

        public string serverId;				//service ID
        public string playerId;          //角色ID
        public string productID;			//productID
        public string extra1;               //extra1
        public string extra2;			//extra2
    }

    [Beebyte.Obfuscator.Skip]
    public class MythsRechargeMsg2SDK
    {
        public string enSDKType;                 //SDK类型
        public string enSDKOperateType;          //SDK操作类型

        public string customorderid;
        public string productId;
        public string callBackData;
        public string playerId;          //角色ID
        public string playerName;          //角色名称
        public string vipLevel;                //角色等级级别
        public string playerLevel;            //玩家等级
        public string serverId;				//service ID
        public string Coin;     //格式为：元.角    就是当前礼包的实际售价；
    }

    /// <summary>
    /// Common header of each incoming SDK message. The operate type and result arrive as numeric
    /// strings and are read with int.Parse.
    /// </summary>
    [Beebyte.Obfuscator.Skip]
    public class SDKMsg
    {
        public string enSDKType;                 //SDK类型
        public string enSDKOperateType;          //SDK操作类型
        public string enSDKOperateResult;
    }

	#region All Fight
	[Beebyte.Obfuscator.Skip]
	public class AuditGameManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so it refers to the most recently awakened instance.
        /// </summary>
        public static AuditGameManager Instance;

        private int rechargeId;

        private string account;

        private string packageName;

        // Use this for initialization
        void Awake()
        {
            Instance = this;
        }

        void OnEnable()
        {
            // Subscribing here and removing the handler in OnDisable keeps a disabled manager from
            // handling SDK replies and prevents a second handler after re-enabling.
            SDKManager.OnReceiveMsgFormSDKHandle += ReceiveMsgFromSDK;
        }

        void OnDisable()
        {
            SDKManager.OnReceiveMsgFormSDKHandle -= ReceiveMsgFromSDK;
        }

        void OnDestroy()
        {
            AuditPlayerManager.Instance.SavePlayer();
        }

        void Start()
        {
            AuditPanelManager.Instance.InitPanelManager();
            AuditPanelManager.Instance.loginPanel.Show();
        }

        public void ReceiveMsgFromSDK(string stMsg)
        {
            SDKMsg msg = JsonUtility.FromJson<SDKMsg>(stMsg);
            // The numeric operate type selects the step. In each handled case, result 1 means
            // success.
            OperateType type = (OperateType)int.Parse(msg.enSDKOperateType);
            switch (type)
            {
                case OperateType.enOperateType_AG_Init:
                    {
                        int result = int.Parse(msg.enSDKOperateResult);
                        if (result == 1)
                        {
                            SDKManager.SendLogin();
                        }
                    }
                    break;
                case OperateType.enOperateType_AG_Login:
                    {
                        //如果登录提示失败 则需要重复登录操作
                        if (SDKManager.LoginSuccess)
                        {
                            // Once logged in, further login replies are ignored.
                            break;
                        }
                        int result = int.Parse(msg.enSDKOperateResult);
                        if (result == 1)
                        {
                            SDKManager.LoginSuccess = true;
                            // The same JSON is read again as LoginResultMsg to get the account id.
                            LoginResultMsg loginData = JsonUtility.FromJson<LoginResultMsg>(stMsg);
                            account = loginData.accountid;
                            SDKManager.LoginResult = loginData;
                            Login();
                        }
                        else
                        {
                            // Any result other than success asks the SDK to log in again, so the
                            // request repeats until it succeeds.
                            SDKManager.SendLogin();
                        }
                    }
                    break;
                case OperateType.enOperateType_AG_Recharge:
                    {
                        int result = int.Parse(msg.enSDKOperateResult);
                        if(result == 1)
                        {
                            // Only the id stored by the latest SendRecharge is credited, so one
                            // pending recharge is tracked at a time.
                            AuditPlayerManager.Instance.RechargeSuccess(rechargeId);
                        }
                    }
                    break;
            }

        }

        //向SDK发送充值指令
        public void SendRecharge(int id)
        {
            // The id is kept for the success reply and is 1-based: id 1 reads rechargeConfList[0].
            // For SDK types other than the two below, nothing is sent.
            rechargeId = id;
            int index = id - 1;
            AuditRechargeConf conf = AuditFightManager.Instance.rechargeConfList[index];
            string stMsg = string.Empty;
            string sdkType = SDKManager.GetSDKType();
            if (sdkType == "enSDKType_Moya")
            {
                MoyaRechargeMsg2SDK msg = new MoyaRechargeMsg2SDK();
                msg.enSDKType = sdkType;
                // Outgoing operate types are the enum's name as text, while incoming ones are read
                // as numbers.
                msg.enSDKOperateType = OperateType.enOperateType_AG_Recharge.ToString();
                msg.playerId = AuditPlayerManager.Instance.GetPlayer().account;
                msg.serverId = "99999";
                msg.extra1 = string.Empty;
                // A per-device order counter lives in PlayerPrefs under orderid. A stored 41
                // becomes 42, is saved back and is placed after the timestamp, followed by _ and
                // the recharge id; a value that cannot be parsed counts as 0.
                string sOrderID = PlayerPrefs.GetString("orderid", "0");
                int orderID;
                int.TryParse(sOrderID, out orderID);
                orderID += 1;
                sOrderID = orderID.ToString();
                PlayerPrefs.SetString("orderid", sOrderID);

                msg.extra2 = DateTime.Now.ToString("y-MM-dd H:mm:ss") + sOrderID + "_" + rechargeId;
                // The Moya product id is the app bundle identifier, a dot and the config's
                // IOSOrderId; the Myths branch sends IOSOrderId alone.
                msg.productID = Application.bundleIdentifier + "." + conf.IOSOrderId;
                stMsg = JsonUtility.ToJson(msg);
                SDKManager.SendMsg2SDK(stMsg);
            }
            else if (sdkType == "enSDKType_Myths")
            {
                MythsRechargeMsg2SDK msg = new MythsRechargeMsg2SDK();
                msg.enSDKType = sdkType;
                msg.enSDKOperateType = OperateType.enOperateType_AG_Recharge.ToString();
                AuditPlayer player = AuditPlayerManager.Instance.GetPlayer();
                msg.playerId = player.account;
                msg.playerName = player.nickName;
                msg.playerLevel = player.level.ToString();
                msg.vipLevel = "0";
                msg.serverId = "99999";
                msg.callBackData = string.Empty;
                // Coin carries the config's RMB price as text.
                msg.Coin = conf.RMB.ToString();
                string sOrderID = PlayerPrefs.GetString("orderid", "0");
                int orderID;
                int.TryParse(sOrderID, out orderID);
                orderID += 1;
                sOrderID = orderID.ToString();
                PlayerPrefs.SetString("orderid", sOrderID);
                msg.customorderid = DateTime.Now.ToString("y_MM_dd_H_mm_ss") + sOrderID + "_" + rechargeId;
                msg.productId = conf.IOSOrderId;
                stMsg = JsonUtility.ToJson(msg);
                SDKManager.SendMsg2SDK(stMsg);
            }
        }

        public void Login()
        {
            GameManager.UploadGameRecordInfo("104");
            // The account comes from the SDK login when there is one, otherwise from an account
            // already stored, otherwise from a fixed default.
            if (SDKManager.LoginSuccess)
            {
                account = SDKManager.LoginResult.accountid;
            }
            if (string.IsNullOrEmpty(account))
            {
                account = "10000";
            }
            AuditPlayer player = AuditPlayerManager.Instance.LoadPlayer(account);
            // New players get the account set, the creation panel and a welcome mail; existing
            // players go straight in.
            if (player.isNewPlayer)
            {
                player.account = account;
                AuditPanelManager.Instance.createPlayerPanel.Show();
                AuditPlayerManager.Instance.SendNewPlayerMail();
            }
            else
            {
                EnterGame();
            }
        }

        public void EnterGame()
        {
            // The reward and daily-data checks run before the main panel opens.
            AuditPlayerManager.Instance.CheckLoopReward();
		    AuditPlayerManager.Instance.CheckEveyDayData();
            AuditPanelManager.Instance.mainPanel.Show();
        }

        //充值测试
        public void TestSDKRecharge()
        {
            // Credits the last requested recharge without going through the SDK.
            AuditPlayerManager.Instance.RechargeSuccess(rechargeId);
        }
    }
	#endregion
}
