/*
 * Routes each incoming socket message to a Lua function chosen by its command number. For command
 * 106 it also records how long each Lua function took to handle the message. Execute reads a
 * KeyValuePair of command number and ByteBuffer from the message body. The timing log lives in a
 * static dictionary that grows with every 106 dispatch, and Print and PrintAll dump it as
 * error-level logs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Diagnostics;
using LuaFramework;

public class SocketCommand : ControllerCommand
{
    /// <summary>
    /// One timing sample: the elapsed milliseconds and the local start time.
    /// </summary>
    public class SocketData
    {
        public double Time;
        public DateTime mDateTime;
    }
    /// <summary>
    /// Shared by all instances and keyed by "Module.Function".
    /// </summary>
    public static Dictionary<string, List<SocketData>> TOTAL_TIME = new Dictionary<string, List<SocketData>>();

    public SocketCommand()
    {
    }
    public override void Execute(IMessage message)
    {
        DateTime startTime = System.DateTime.Now;
        object data = message.Body;
        // A null body is ignored. Any other body must be a KeyValuePair<int, ByteBuffer>, or the
        // cast throws.
        if (data == null) { return; }
        KeyValuePair<int, ByteBuffer> buffer = (KeyValuePair<int, ByteBuffer>)data;
        if (buffer.Key == 106)//根据命令号，分发消息
        {
            // Command 106 carries its target as a "Module.Function" string such as "Bag.OnList".
            // The same buffer is passed on so that the Lua side reads the rest of the payload.
            string msg = buffer.Value.ReadString();
            string[] strArr = msg.Split('.');
            // A name with any other number of dots, such as "A.B.C", is logged and dropped without
            // timing.
            if (strArr.Length != 2) { Util.LogError("网络消息函数参数不等于2 msg = " + msg); return; }
            Util.CallFunc(strArr[0], strArr[1], buffer.Value);
            string funcName = strArr[0] + "." + strArr[1];
            if (TOTAL_TIME.ContainsKey(funcName))
            {
                var info = TOTAL_TIME[funcName];
                // Measured after the Lua call returns, so the sample covers the whole handler.
                double timeUse = (System.DateTime.Now - startTime).TotalMilliseconds;
                SocketData mdata = new SocketData();
                mdata.Time = timeUse;
                mdata.mDateTime = startTime;
                info.Add(mdata);
            }
            else
            {
                var info = new List<SocketData>();
                double timeUse = (System.DateTime.Now - startTime).TotalMilliseconds;
                SocketData mdata = new SocketData();
                mdata.Time = timeUse;
                mdata.mDateTime = startTime;
                info.Add(mdata);
                TOTAL_TIME.Add(funcName, info);
            }
        }
        else if (buffer.Key == 105)//强制错误，弹错误框
        {
            // Command 105 has the form "Module.Function@text". Only the text between the first and
            // second @ is passed to Lua.
            string msg = buffer.Value.ReadString();
            string[] msgArr = msg.Split('@');
            if (msgArr.Length < 2) { Util.LogError("网络消息参数个数错误 msg = "); return; }
            //function , msg id , msg error,exit game id
            string[] strArr = msgArr[0].Split('.');
            if (strArr.Length != 2) { Util.LogError("网络消息函数参数不等于2 msg = "); return; }
            Util.CallFunc(strArr[0], strArr[1], msgArr[1]);
        }
        else
        {
            // Any other command goes to Network.OnSocket with its number and buffer.
            Util.CallFunc("Network", "OnSocket", buffer.Key, buffer.Value);
        }
    }
    public static void Print()
    {
        string str = string.Empty;
        foreach (var item in TOTAL_TIME)
        {
            var values = item.Value;
            int count = values.Count;
            double total = 0;
            for (int i = 0; i < count; i++)
            {
                total += values[i].Time;
            }
            // The average is total / count. Every entry created in Execute starts with one sample,
            // so count is at least 1. For example, three calls of 2, 4 and 6 ms give a total of 12
            // and an average of 4.
            str += "函数:" + item.Key + "|调用次数:" + count + "|共耗时:" + total + "|平均耗时(毫秒):" + total / count + "\n";
        }
        UnityEngine.Debug.LogError(str);
    }
    public static void PrintAll()
    {
        string str = string.Empty;
        foreach (var item in TOTAL_TIME)
        {
            str += "=================================================函数:" + item.Key + "\n";
            var values = item.Value;
            int count = values.Count;
            for (int i = 0; i < count; i++)
            {
                // Lists the start time of each call under its function heading.
                str += "|调用时间" + item.Value[i].mDateTime + "\n";
            }
        }
        UnityEngine.Debug.LogError(str);
    }
}
