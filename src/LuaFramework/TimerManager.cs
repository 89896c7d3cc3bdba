/*
 * Schedules Lua callbacks from three string-keyed tables. One-shot timers in mTimeMap are checked
 * by Run, which Update calls whenever the unscaled time it adds up reaches interval; lerp timers
 * in mTimeMapLerp count down in RunFrame, which StartTimer sets to repeat every interval;
 * functions in mUpdateFunc are called once per frame by Update. StartTimer, called from Start,
 * must run before Run or RunFrame fire. Callbacks may add or remove entries mid-pass, so each pass
 * walks a key list or a copy and checks the entry is still there.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;
using Beebyte.Obfuscator;

namespace LuaFramework
{
    // 定时器的属性
    class TimeInfo
    {
        public float statrTime;         // 开始时间
        public bool effectByTimeScale;  // 是否会受到Time.timeScale的影响
        /// <summary>
        /// Delay in seconds for a one-shot timer; for a lerp timer, the remaining time RunFrame
        /// counts down.
        /// </summary>
        public float callTime;          // 回调的时间
        public LuaFunction func;        // 回调函数
        /// <summary>
        /// For one-shot timers it is set once the callback fires; for lerp timers it means still
        /// counting down, starting true.
        /// </summary>
        public bool isCall;             // 判断当前是否已经回调过
        public LuaTable luaParams;      // 调用Lua中对应函数传的参数
        public LuaFunction endfunc;     // 调用Lua中的结束函数
    }

    public class TimerManager : Manager
    {
        // 调用Update的间隔
        private float interval = 0;
        // Run ticks in real time, so timers not affected by timeScale fire while it is 0.
        private bool running = false;
        private float elapsed = 0;
        // 普通类型计时，timer
        private Dictionary<string, TimeInfo> mTimeMap = new Dictionary<string, TimeInfo>();
        // 逐帧调用的timer
        private Dictionary<string, TimeInfo> mTimeMapLerp = new Dictionary<string, TimeInfo>();
        // 调用的update
        private Dictionary<string, LuaFunction> mUpdateFunc = new Dictionary<string, LuaFunction>();

        void Start()
        {
            //初始化始化时间间隔
            StartTimer(AppConst.TimerInterval);
        }

        public float Interval
        {
            get { return interval; }
            set { interval = value; }
        }


        /// <summary>
        /// 初始化定时器
        /// </summary>
        /// <param name="value"></param>
        public void StartTimer(float value)
        {
            //定时器时间可修改
            interval = value;
            // RunFrame is found by name here, so its name must stay as written, which is why it
            // carries the Skip attribute.
            elapsed = value;
            running = true;
            // The first RunFrame call comes with no delay, then one every interval; later changes
            // to Interval do not alter this period.
            InvokeRepeating("RunFrame", 0, interval);
        }

        /// <summary>
        /// 结束定时器
        /// </summary>
        public void StopTimer()
        {
            // Only the Run ticks from Update stop; RunFrame keeps being invoked and per-frame
            // functions keep running.
            running = false;
        }

        /// <summary>
        /// 开启定时器
        /// </summary>
        /// <param name="key"></param>
        /// <param name="fTime"></param>
        /// <param name="func"></param>
        /// <param name="luaParams"></param>
        /// <param name="effectByTimeScale">是否会受Time.timeScale的影响</param>
        public void AddTimerEvent(string key, float fTime, LuaFunction func, LuaTable luaParams, bool effectByTimeScale)
        {
            // A duplicate key is logged and the existing timer stays unchanged.
            if (mTimeMap.ContainsKey(key))
            {
                Util.LogError("TimerManager.AddTimerEvent,重复订阅定时器，key:" + key);
                return;
            }

            TimeInfo info = new TimeInfo();
            info.callTime = fTime;
            info.func = func;
            // The start time comes from the same clock Run will read for this timer.
            if (effectByTimeScale)
            {
                info.statrTime = Time.time;
            }
            else
            {
                info.statrTime = Time.realtimeSinceStartup;
            }
            info.effectByTimeScale = effectByTimeScale;
            info.luaParams = luaParams;
            info.isCall = false;

            mTimeMap[key] = info;

            // A warning only: the timer is already added, and each add at 50 or more logs again.
            if (mTimeMap.Count >= 50)
            {
                Util.LogError("TimerManager,定时器超过50个！");
            }
        }

        /// <summary>
        /// 移除定时器
        /// </summary>
        /// <param name="key"></param>
        public void RemoveTimerEvent(string key)
        {
            if (mTimeMap.ContainsKey(key))
            {
                mTimeMap.Remove(key);
            }
        }

        // 定时器的执行函数，一段时间执行一次
        [SkipAttribute]
        private void Run()
        {
            List<string> callList = new List<string>();
            foreach (KeyValuePair<string, TimeInfo> kv in mTimeMap)
            {
                TimeInfo info = kv.Value;
                float time = 0;
                // Example: a timer added at Time.time 10 with fTime 2 fires on the first Run at or
                // after 12, so it can be up to one tick late.
                if (info.effectByTimeScale)
                {
                    time = Time.time - info.statrTime;
                }
                else
                {
                    time = Time.realtimeSinceStartup - info.statrTime;
                }
                // 开始时间到当前时间的时差
                if (time >= info.callTime && !info.isCall)
                {
                    callList.Add(kv.Key);
                }
            }
            // 为了过滤当函数中有对map的修改异常，这里加了开关处理。
            for (int i = 0; i < callList.Count; i++)
            {
                string key = callList[i];
                TimeInfo info = null;
                // An earlier callback in this pass may have removed the key, in which case it is
                // skipped.
                if (mTimeMap.ContainsKey(key))
                {
                    info = mTimeMap[key];
                }
                // Removed before the call, so the callback may add a timer with the same key again
                // without hitting the duplicate check.
                RemoveTimerEvent(key);
                if (info != null)
                {
                    info.isCall = true;
                    info.func.Call<LuaTable>(info.luaParams);
                }
            }
        }

        // 定时器的执行函数，一段时间执行一次
        [SkipAttribute]
        private void RunFrame()
        {
            List<string> callList = new List<string>();
            // A copy, since the Lua callbacks may add or stop timers; a stopped one is skipped.
            foreach (KeyValuePair<string, TimeInfo> kv in new List<KeyValuePair<string, TimeInfo>>(mTimeMapLerp))
            {
                TimeInfo info = kv.Value;
                if (info.isCall && mTimeMapLerp.ContainsKey(kv.Key))
                {
                    // Remaining time drops a fixed 0.02 per RunFrame call, whatever the real
                    // interval; fTime 0.1 gives func about 0.08, 0.06, 0.04, 0.02 and then a value
                    // near 0, float rounding deciding whether one more step is needed.
                    info.callTime = info.callTime - 0.02f;
                    info.func.Call(info.callTime, kv.Key);
                    // The call that takes it to zero or below is the last; the timer is then
                    // removed and endfunc gets the key.
                    if (info.callTime <= 0)
                    {
                        info.isCall = false;
                        callList.Add(kv.Key);
                    }
                }
            }
            // 为了过滤当函数中有对map的修改异常，这里加了开关处理。
            for (int i = 0; i < callList.Count; i++)
            {
                string key = callList[i];
                TimeInfo info = null;
                // If func removed its own timer, endfunc is not called.
                if (mTimeMapLerp.ContainsKey(key))
                {
                    info = mTimeMapLerp[key];
                }
                RemoveLerpTimerEvent(key);
                if (info != null)
                {
                    info.endfunc.Call(key);
                }
            }
        }


        private void Update()
        {
            // Runs once per rendered frame, independent of the tick interval. Over a copy, as in
            // RunFrame.
            foreach (KeyValuePair<string, LuaFunction> kv in new List<KeyValuePair<string, LuaFunction>>(mUpdateFunc))
            {
                if (mUpdateFunc.ContainsKey(kv.Key))
                {
                    // Entries removed during this pass are skipped; ones added wait for the next
                    // frame.
                    kv.Value.Call();
                }
            }
            // elapsed starts at interval, so the first Update after StartTimer runs Run at once.
            // Resetting to 0 drops overshoot: with interval 0.1 and 0.033 s frames, Run fires
            // every fourth frame, about every 0.132 s.
            if (running)
            {
                elapsed += Time.unscaledDeltaTime;
                if (elapsed >= interval)
                {
                    elapsed = 0;
                    Run();
                }
            }
        }


        #region lerp timer
        /// <summary>
        /// 增加timer 逐帧执行
        /// </summary>
        /// <param name="key"></param>
        /// <param name="func">传入参数时间和id</param>
        public void AddLerpTimerEvent(string key, float fTime, LuaFunction func, LuaFunction end, bool effectByTimeScale)
        {
            if (mTimeMapLerp.ContainsKey(key))
            {
                Util.LogError("TimerManager.AddTimerEvent,重复订阅定时器，key:" + key);
                return;
            }

            TimeInfo info = new TimeInfo();
            info.callTime = fTime;
            info.func = func;
            if (effectByTimeScale)
            {
                info.statrTime = Time.time;
            }
            else
            {
                info.statrTime = Time.realtimeSinceStartup;
            }
            info.effectByTimeScale = effectByTimeScale;
            info.endfunc = end;
            // True marks the timer as counting down, which RunFrame needs to pick it up.
            info.isCall = true;

            mTimeMapLerp[key] = info;
        }

        /// <summary>
        /// 移除定时器
        /// </summary>
        /// <param name="key"></param>
        public void RemoveLerpTimerEvent(string key)
        {
            if (mTimeMapLerp.ContainsKey(key))
            {
                mTimeMapLerp.Remove(key);
            }
        }
        #endregion

        #region update timer
        /// <summary>
        /// 每帧调用的函数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="luaFunc"></param>
        public void AddUpdateFunc(string key, LuaFunction luaFunc)
        {
            // A duplicate key is ignored silently, keeping the first function.
            if (mUpdateFunc.ContainsKey(key))
            {
                return;
            }
            mUpdateFunc.Add(key, luaFunc);
        }

        /// <summary>
        /// 移除一帧调用的函数
        /// </summary>
        /// <param name="key"></param>
        public void RemoveUpdateFunc(string key)
        {
            if (!mUpdateFunc.ContainsKey(key))
            {
                return;
            }
            mUpdateFunc.Remove(key);
        }
        #endregion
    }
}
