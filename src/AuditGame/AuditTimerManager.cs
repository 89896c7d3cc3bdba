/*
 * Runs named one-shot callbacks after a delay, checked on a fixed 20 ms tick measured in unscaled
 * time. Other panels reach it through the static _mInstance set in Awake. They register a key, a
 * delay, a callback and an int parameter with AddTimerEvent, and can cancel with RemoveTimerEvent.
 * Each timer measures its delay against Time.time or Time.realtimeSinceStartup, depending on
 * effectByTimeScale. Once a timer is due it is removed, and its callback is called once with
 * Param.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace AuditGame
{
    class AuditTimeInfo
    {
        //开始时间
        public float statrTime;
        //是否受到TimeScale影响
        public bool effectByTimeScale;
        //执行时间
        public float callTime;
        //回调方法
        public Action<int> func;
        // 是否执行过
        public bool isCall;

        public Action endfunc;
        //参数(调用时传回)
        public int Param;
    }

    public class AuditTimerManager : MonoBehaviour
    {
        public static AuditTimerManager _mInstance;

        private float interval = 0.0f;
        // 是否在运行及累计的真实时间(不受TimeScale影响)
        private bool running = false;
        private float elapsed = 0.0f;

        public float Interval
        {
            get { return interval; }
            set { interval = value; }
        }
        private Dictionary<string, AuditTimeInfo> mTimeMap = new Dictionary<string, AuditTimeInfo>();
        private void Awake()
        {
            _mInstance = this;
        }
        void Start()
        {
            // 固定每20ms执行一次
            this.StartTimer(0.02f);
        }
        private void StartTimer(float value)
        {
            this.interval = value;
            // Starting elapsed at interval makes the first Update call Run right away instead of
            // waiting one interval.
            this.elapsed = value;
            this.running = true;
        }

        private void Update()
        {
            if (!running)
            {
                return;
            }
            elapsed += Time.unscaledDeltaTime;
            if (elapsed >= interval)
            {
                // Resetting to zero rather than subtracting interval makes each tick period at
                // least 20 ms, plus however far the frame time overshoots it.
                elapsed = 0.0f;
                Run();
            }
        }

        public void StopTimer()
        {
            running = false;
        }
        private void Run()
        {
            // Due keys are collected first because the dictionary cannot be changed while it is
            // being enumerated.
            List<string> removeKey = new List<string>();
            foreach (KeyValuePair<string, AuditTimeInfo> kvp in mTimeMap)
            {
                AuditTimeInfo info = kvp.Value;
                float diff = 0.0f;
                if (info.effectByTimeScale)
                {
                    diff = Time.time - info.statrTime;
                }
                else
                {
                    diff = Time.realtimeSinceStartup - info.statrTime;
                }
                if (diff >= info.callTime && info.isCall == false)
                {
                    removeKey.Add(kvp.Key);
                }

            }
            for (int i = 0; i < removeKey.Count; i++)
            {
                string key = removeKey[i];
                AuditTimeInfo info = null;
                if (this.mTimeMap.ContainsKey(key))
                {
                    info = this.mTimeMap[key];
                }
                // The entry is removed before the callback runs, so a callback can add a timer
                // under the same key without hitting the duplicate check.
                RemoveTimerEvent(key);
                if (info != null)
                {
                    info.isCall = true;
                    info.func(info.Param);
                }
            }
        }

        /// <summary>
        /// 添加定时器执行的回调，用于不需要同时执行特大量逻辑的情况
        /// </summary>
        /// <param name="key">用于索引定时器用的key.eg：ActivityManagerSkLeftTimer</param>
        /// <param name="fTime">设置定时器间隔时间，单位：秒</param>
        /// <param name="func">回调方法</param>
        public void AddTimerEvent(string key, float fTime, Action<int> func, int index, bool effectByTimeScale)
        {
            // A duplicate key is logged and ignored, and the existing timer keeps its original
            // start time and callback.
            if (this.mTimeMap.ContainsKey(key))
            {
                Debug.LogError("TimerManager.AddTimerEvent,重复订阅定时器，key:" + key);
                return;
            }
            AuditTimeInfo info = new AuditTimeInfo();
            info.callTime = fTime;
            info.func = func;
            info.Param = index;
            if (effectByTimeScale == true)
            {
                info.statrTime = Time.time;
            }
            else
            {
                info.statrTime = Time.realtimeSinceStartup;
            }
            info.effectByTimeScale = effectByTimeScale;
            info.isCall = false;
            this.mTimeMap[key] = info;
            // This is only a logged error; timers past 50 are still added.
            if (mTimeMap.Count >= 50)
            {
                Debug.LogError("TimerManager,定时器超过50个！");
            }

        }

        /// <summary>
        /// 移除定时器
        /// </summary>
        /// <param name="key"></param>
        public void RemoveTimerEvent(string key)
        {
            if (this.mTimeMap.ContainsKey(key))
            {
                this.mTimeMap.Remove(key);
            }
        }

    }
}
