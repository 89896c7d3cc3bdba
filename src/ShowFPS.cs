/*
 * Draws a debug overlay with IMGUI: memory figures, an averaged FPS readout, a scrollable error
 * list and test buttons. Update refreshes the cached strings only for the panels that are on, and
 * OnGUI draws them. Shaking the device cycles six panel presets and vibrates. Instance exposes the
 * component from Start until it is destroyed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class ShowFPS : MonoBehaviour
{

    Texture2D writeT;
    List<string> error = new List<string>();
    static ShowFPS m_Instance = null;
    public static ShowFPS Instance
    {
        get { return m_Instance; }
    }

    void Start()
    {
        writeT = new Texture2D(1280, 720);
        m_Instance = this;

        timeleft = updateInterval;
    }

    public void AddError(string content)
    {
        // The newest message goes first; once the list reaches 70 the oldest is dropped, so at
        // most 69 are kept.
        error.Insert(0, content);
        if (error.Count >= 70)
        {
            error.RemoveAt(error.Count - 1);
        }
    }
    void OnDestroy()
    {
        m_Instance = null;
    }
    string sUserMemory;

    string sProfilerInfo;
    uint MonoUsedM;
    uint AllMemory;
    object LuaMemory = 0;

    public bool OnMemoryGUI = false; //开启状态栏
    public bool OnErrorGUI = false;
    public bool OnFPSGUI = false;
    public bool Nothing = false;
    public bool OnTestToolGUI =true;

    /// <summary>
    /// Acceleration is sampled every frame so the shake check compares consecutive frames; the
    /// other refreshes run only while their panel is on.
    /// </summary>
    void Update()
    {
        UpdateAcceleration();
        if (OnMemoryGUI)
        {
            UpdateUsed();
        }
        if (OnFPSGUI)
        {
            UpdateFPS();
        }
        if (OnErrorGUI)
        {
            UpdateLog();
        }
    }

	void UpdateUsed()
	{
        sUserMemory = "";
		// Byte counts are divided by 1000000 for M and by 1000 for k, with integer division
		// truncating.
		MonoUsedM = UnityEngine.Profiling.Profiler.GetMonoUsedSize() / 1000000;
		AllMemory = UnityEngine.Profiling.Profiler.GetTotalAllocatedMemory() / 1000000;
		sUserMemory += "Mono占用:" + MonoUsedM + "M\n";
		sUserMemory += "所有内存:" + AllMemory + "M\n";
		sUserMemory += "UnUsedReserved:" + UnityEngine.Profiling.Profiler.GetTotalUnusedReservedMemory() / 1000000 + "M\n";
        sUserMemory += "Lua内存:" + LuaMemory.ToString() + "M\n";
        sProfilerInfo = "";
		sProfilerInfo += " MonoHeap:" + UnityEngine.Profiling.Profiler.GetMonoHeapSize() / 1000 + "k\n";
		sProfilerInfo += " MonoUsed:" + UnityEngine.Profiling.Profiler.GetMonoUsedSize() / 1000 + "k\n";
		sProfilerInfo += " Allocated:" + UnityEngine.Profiling.Profiler.GetTotalAllocatedMemory() / 1000 + "k\n";
		sProfilerInfo += " Reserved:" + UnityEngine.Profiling.Profiler.GetTotalReservedMemory() / 1000 + "k\n";
		sProfilerInfo += " UnusedReserved:" + UnityEngine.Profiling.Profiler.GetTotalUnusedReservedMemory() / 1000 + "k\n";
		sProfilerInfo += " UsedHeap:" + UnityEngine.Profiling.Profiler.usedHeapSize / 1000 + "k";
	}

    [Range(0, 100)]
    public  int MaxMonoUsedM = 50;
    [Range(0, 400)]
    public  int MaxAllMemory = 200;
	[Range(0, 150)]
	public int MaxFPS;
    /// <summary>
    /// Length in seconds of each FPS averaging window.
    /// </summary>
    float updateInterval = 0.5F;
    float accum = 0; // FPS accumulated over the interval
    float frames = 0; // Frames drawn over the interval
    float timeleft; // Left time for current interval
    float fps;
    string sFPS;
    float old_y;
    float new_y;
    float max_y = 0;
    float min_y = 0;
    float d_y;
    void UpdateFPS()
    {
        timeleft -= Time.deltaTime;
        // Each frame adds its rate scaled by timeScale, and the sum is averaged at the end of the
        // window: 30 frames of 1/60 s at timeScale 1 sum to 1800, giving 'FPS: 60.00', and at
        // timeScale 0.5 they give 30.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
        if (timeleft <= 0.0)
        {
            fps = accum / frames;
           
            sFPS = "FPS: " + fps.ToString("f2");
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }

    void UpdateAcceleration()
    {
        // d_y is the change in the accelerometer y reading since the previous frame; OnGUI treats
        // a value above 2 as a shake.
        new_y = Input.acceleration.y;
        d_y = new_y - old_y;
        old_y = new_y;
    }
    public string log = "";
    public float scrollVelocity;
    public float timeTouchPhaseEnded;
    public float inertiaDuration = .5f;
    public Vector2 lastDeltaPos;
    public Vector2 scrollPosition = Vector2.zero;
    void UpdateLog()
    {
        // While the first touch moves, the log follows its delta. On release, a last delta over 20
        // sets a velocity of half that delta over the touch's deltaTime, truncated to a whole
        // number: 40 over 0.02 s gives 1000.
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                scrollPosition.y += Input.GetTouch(0).deltaPosition.y;
                lastDeltaPos = Input.GetTouch(0).deltaPosition;
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                if (Mathf.Abs(lastDeltaPos.y) > 20)
                {
                    scrollVelocity = (int)(lastDeltaPos.y * 0.5 / Input.GetTouch(0).deltaTime);
                }
                timeTouchPhaseEnded = Time.time;
            }
        }
        else
        {
            if (scrollVelocity != 0)
            {
                // With no touch, the velocity eases toward 0 as t grows and is cleared once t
                // reaches inertiaDuration.
                float t = (Time.time - timeTouchPhaseEnded) / inertiaDuration;
                float frameVelocity = Mathf.Lerp(scrollVelocity, 0, t);
                scrollPosition.y += frameVelocity * Time.deltaTime;

                if (t >= inertiaDuration)
                {
                    scrollVelocity = 0;
                }
            }
        }
    }

    void OnGUI(){
        // The fixed memory and FPS box is drawn whenever Nothing is false.
        if (!Nothing)
        {
            GUIStyle boxStyle = new GUIStyle();
            boxStyle.normal.background = writeT;
            boxStyle.normal.textColor = Color.white;
            GUI.Box(new Rect(1000, 250, 250, 500), "内存和FPS", boxStyle);
            GUIStyle info = new GUIStyle();
            info.fontSize = 20;
            info.normal.textColor = Color.black;
            GUI.Label(new Rect(1000, 300, 200,60), sUserMemory, info);
            GUI.Label(new Rect(1000, 400, 100,30), sFPS, info);
            GUI.Label(new Rect(1000, 500, 200, 60), log, info);
        }
        if (OnFPSGUI)
        {
            GUIStyle info = new GUIStyle();
            info.fontSize = 20;
            GUI.Label(new Rect(0, 0, 100, 30), sFPS, info);
        }

        if (OnErrorGUI)
        {
            GUIStyle style = new GUIStyle();
            style.normal.background = writeT;
            style.normal.textColor = Color.white;
            GUI.Box(new Rect(0, 0, 1280, 720), "错误日志", style);

            // The content height is 450 per message with the vertical scrollbar always shown;
            // UpdateLog's touch handling also moves scrollPosition.
            scrollPosition = GUI.BeginScrollView(new Rect(0, 0, 1280, 720), scrollPosition, new Rect(0, 0, 1280, error.Count * 450),false,true);
            GUILayout.BeginVertical();
            GUIStyle info = new GUIStyle();
            info.fontSize = 20;
            info.normal.textColor = Color.black;
            for (int i = 0; i < error.Count; i++)
            {
                GUILayout.Label(error[i], info, GUILayout.Width(720));
            }
            GUILayout.EndVertical();
            GUI.EndScrollView();
        }

        if (OnTestToolGUI)
        {
            if (GUI.Button(new Rect(200, 0, 100, 100), "禁用大数字"))
            {
                BigNumber.Enable = false;
            }
            if (GUI.Button(new Rect(300, 0, 100, 100), "启用大数字"))
            {
                BigNumber.Enable = true;
            }
            if (GUI.Button(new Rect(800, 0, 100, 100), "查看内存"))
            {
                callAndroid();
            }
        }
        // OnGUI can run several times per frame, so lastTime limits preset switches to one per
        // MAX_TIME second.
        if (d_y > 2 && ((Time.time - lastTime) > MAX_TIME))
        {
            lastTime = Time.time;
            count++;
            // count starts at 0, so shakes apply presets 1 (FPS and test buttons), 2 (FPS and
            // error log), 3 (FPS), 4 (FPS and memory), 5 (everything off, Nothing set), 0 (FPS),
            // and then repeat.
            if (count % 6 == 0)
            {
                OnMemoryGUI = false;
                OnErrorGUI = false;
                OnFPSGUI = true;
                OnTestToolGUI = false;
                Nothing = false;
            }
            else if (count % 6 == 1)
            {
                OnMemoryGUI = false;
                OnErrorGUI = false;
                OnFPSGUI = true;
                OnTestToolGUI = true;
                Nothing = false;
            }
            else if (count % 6 == 2)
            {
                OnMemoryGUI = false;
                OnErrorGUI = true;
                OnFPSGUI = true;
                OnTestToolGUI = false;
                Nothing = false;
            }
            else if (count % 6 == 3)
            {
                OnMemoryGUI = false;
                OnErrorGUI = false;
                OnFPSGUI = true;
                OnTestToolGUI = false;
                Nothing = false;
            }
            else if (count % 6 == 4)
            {
                OnMemoryGUI = true;
                OnErrorGUI = false;
                OnFPSGUI =true;
                OnTestToolGUI = false;
                Nothing = false;
            }
            else if (count % 6 == 5)
            {
                OnMemoryGUI = false;
                OnErrorGUI = false;
                OnFPSGUI = false;
                OnTestToolGUI = false;
                Nothing = true;
            }
            Handheld.Vibrate();
        }
    }
    float MAX_TIME=1f;
    float lastTime = 0;
    int count = 0;
    private float lastCallAndroidTime = 0.0f;
    private void callAndroid()
    {
        // The text is split on '-' and read as total, free and used memory in that order; an empty
        // result leaves log empty.
        string str = getMemory();
        log = "";
        if (str != string.Empty)
        {
            string[] arr = str.Split('-');
            log += "所有内存：" + arr[0] + "\n";
            log += "剩余内存：" + arr[1] + "\n";
            log += "占用内存：" + arr[2] + "\n";
        }
    }

    /// <summary>
    /// Calls getMemoryInfo on the current Android activity; any exception is swallowed and the
    /// empty string is returned.
    /// </summary>
    public string getMemory()
    {
        string str = string.Empty;
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    str = jo.Call<string>("getMemoryInfo");
                }
            }
        }
        catch (Exception) { }
        return str;
    }
}
