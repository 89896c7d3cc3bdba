/*
 * Declares three enums with fixed integer values: the outcome of an SDK operation, the kind of
 * operation, and which SDK is in use.
 */
using LuaFramework;
using LuaInterface;
using UnityEngine;

namespace LuaFramework
{
    [Beebyte.Obfuscator.Skip]
    enum enSDKOperateResult
    {
        /// <summary>
        /// Values start at 1, so the default zero value of this enum matches no member.
        /// </summary>
        enOperateResult_OK = 1,
        enOperateResult_Fail = 2,
        enOperateResult_OtherStatus = 3, //其他情况的状态，例如:ios未返回sdk用户登录成功,报错用户未登录 	
        enOperateResult_OtherExc = 4			//其他原因导致的异常
    }

    [Beebyte.Obfuscator.Skip]
    enum OperateType
    {

        /// <summary>
        /// This enum also starts at 1, and its values run without gaps up to 13.
        /// </summary>
        enOperateType_AG_Init = 1,
        enOperateType_AG_Login = 2,
        enOperateType_AG_UserInfo = 3,	//用来反馈用户相关的sdk信息
        enOperateType_AG_SwitchAccount = 4,
        enOperateType_AG_ShowLogin = 5,
        enOperateType_AG_Recharge = 6,
        enOperateType_AG_ExitGame = 7,
        enOperateType_AG_CountEvent = 8,		// SDK方法统计事件
        enOperateType_AG_FaceBookShare = 9,	// facebook的分享动作
        enOperateType_AG_CommonProblem = 10,	// 常见问题
        enOperateType_AG_ContactService = 11,	// 联系客服
        enOperateType_AG_PriceList = 12,		// AG的SDK价目表
        enOperateType_AG_Start = 13,		// 可以添加别的SDK
    }

    [Beebyte.Obfuscator.Skip]
    enum enSDKType
    {
        enSDKType_Null = 0,	// 无sdk类型
        /// <summary>
        /// Members from here on count up by one from 0, so inserting a member shifts every later
        /// value.
        /// </summary>
        enSDKType_AGame,
        enSDKType_YiJie,
        enSDKType_KuaiJie,
        enSDKType_HuLuXia,
        enSDKType_HaoFu,
        enSDKType_MoreFun,
        enSDKType_WoXingGame,
        enSDKType_Moya,
        enSDKType_MoyaMycard,
        enSDKType_Myths,
        enSDKType_Max
    }

}
