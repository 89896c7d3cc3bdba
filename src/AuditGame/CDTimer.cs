/*
 * Runs a whole-second countdown by re-arming a one-second event on the shared AuditTimerManager
 * after every tick. Each tick passes the remaining seconds, the object and the index to the
 * refresh callback, and the end callback fires once the count reaches zero.
 */
using UnityEngine;

namespace AuditGame
{
    public class CDTimer
    {
        int CDSeconds;  //总共多少秒
        System.Action<int, GameObject, int> RefreshFunc;   //刷新方法
        System.Action<int> EndFunc;   //结束方法
        string TimerKey;       //计时器Key
        GameObject Obj;        //刷新物体
        int Index;
        // 开始CD计时器
        /// <param name="timerKey">计时器名称</param>
        /// <param name="seconds">总共秒数</param>
        /// <param name="go">刷新时间物体</param>
        /// <param name="index">索引</param>
        /// <param name="refreshFunc">刷新方法</param>
        /// <param name="endFunc">结束方法</param>
        public void StartCDTimer(string timerKey, int seconds, GameObject go, int index, System.Action<int, GameObject, int> refreshFunc, System.Action<int> endFunc) 
        {
            CDSeconds = seconds;
            RefreshFunc = refreshFunc;
            EndFunc = endFunc;
            TimerKey = timerKey;
            Obj = go;
            Index = index;

             // RefreshTimer ignores the number it is called with and uses the stored Index
             // instead.
             AuditTimerManager._mInstance.AddTimerEvent(timerKey, 1.0f, RefreshTimer, 10, false);
        }

        void RefreshTimer(int index)
        {
            // The count drops before it is reported, so a 3-second countdown shows 2, 1 and 0 and
            // then calls EndFunc.
            CDSeconds--;
            RefreshFunc(CDSeconds, Obj, Index);

            if (CDSeconds <= 0)
            {
                EndFunc(Index);
                AuditTimerManager._mInstance.RemoveTimerEvent(TimerKey);
            }
            else
            {
                AuditTimerManager._mInstance.AddTimerEvent(TimerKey, 1.0f, RefreshTimer, 10, false);
            }
        } 
    }
}
