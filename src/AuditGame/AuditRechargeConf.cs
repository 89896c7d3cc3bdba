using System;
using UnityEngine;
using LuaInterface;

namespace AuditGame
{
    /// <summary>
    /// One recharge product: store id, price in RMB and dollars, and the diamonds bought and given.
    /// </summary>
    [Serializable]
    public class AuditRechargeConf {
        /// <summary>
        /// 对应IOS越狱版中商店编号
        /// </summary>
        public string IOSOrderId;
        /// <summary>
        /// 订单
        /// </summary>
        public int OrderNo;
        /// <summary>
        /// 订单状态
        /// </summary>
        public int OrderState;

        /// <summary>
        /// 人民币
        /// </summary>
        public int RMB;
        /// <summary>
        /// 名称
        /// </summary>
        public string OrderName;

        /// <summary>
        /// 描述
        /// </summary>
        public string OrderDesc;


        /// <summary>
        /// 价格单位
        /// </summary>
        public string Unit;

        /// <summary>
        /// 美元
        /// </summary>
        public float Dollar;

        /// <summary>
        /// 购买钻石
        /// </summary>
        public int Diamond;

        /// <summary>
        /// 赠送钻石
        /// </summary>
        public int Gold;


        public string iconName;
    }

}
