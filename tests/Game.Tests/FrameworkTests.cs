/*
 * Starts the game, writes Lua scripts and asset-bundle files into its data folder, then drives the
 * framework managers and components the way the Lua game does: panels, LuaBehaviour events,
 * timers, sound, configs, web requests, SDK messages, sockets, tweens, drag pickers, the disk,
 * camera shake and resource caches. Each test opens a GameRun through Started and disposes it when
 * it ends. The helpers reach the LuaManager's private LuaState by reflection, so C# can fetch Lua
 * functions and read globals. Results are read back mostly as "[Lua] " print lines in run.Log,
 * counted with Count, while Frames advances a fixed number of frames between calls.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using LuaFramework;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The LuaFramework components as the Lua game drives them, with scripts
/// written into the game's Lua folder and run by the player's LuaManager. Where a class has no
/// binding, the test makes the C# call the binding would make, with the script's functions.
/// </summary>
public class FrameworkTests
{
    /// <summary>
    /// Fails the test at once if the game never logs Game.OnInitOK, so no manager is used before
    /// Lua is up. The caller owns the returned run and must dispose it.
    /// </summary>
    static GameRun Started()
    {
        var run = new GameRun();
        Assert.True(run.Until(() => run.Logged("Game.OnInitOK")));
        return run;
    }

    static T Manager<T>(string name) where T : class { return AppFacade.Instance.GetManager<T>(name); }

    /// <summary>
    /// Reads the non-public instance field "lua" of the current LuaManager. If that field is
    /// renamed, GetField returns null and GetValue throws a NullReferenceException.
    /// </summary>
    static LuaState State()
    {
        FieldInfo lua = typeof(LuaManager).GetField("lua", BindingFlags.NonPublic | BindingFlags.Instance);
        return (LuaState)lua.GetValue(Manager<LuaManager>(ManagerName.Lua));
    }

    /// <summary>
    /// Names may be dotted, such as "Panels.OnCreate", so functions stored in Lua tables can be
    /// reached.
    /// </summary>
    static LuaFunction Fn(string name) { return State().GetFunction(name); }
    /// <summary>
    /// The assertions expect Lua integers to come back as long, hence comparisons such as 1L
    /// against "LoginPanel.clicks".
    /// </summary>
    static object Lua(string name) { return State()[name]; }

    /// <summary>Writes Lua/Test/name.lua into the game's data folder and runs it as the game runs its Lua.</summary>
    static void DoLua(string name, string code)
    {
        // DoFile receives the path relative to the Lua temp folder, without ".lua". Globals the
        // script defines stay in the shared state for the rest of the run.
        string path = Util.DataPath + AppConst.LuaTempDir + "Test/" + name + ".lua";
        // The Test subfolder may not exist yet on a fresh data folder; CreateDirectory does
        // nothing when it already does.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, code);
        Manager<LuaManager>(ManagerName.Lua).DoFile("Test/" + name);
    }

    /// <summary>A stand-in asset bundle in the data folder: "UnityFS", then the names it holds.</summary>
    static void Bundle(string abName, params string[] assets)
    {
        // abName is the lower-case relative path, such as "ui/loginpanel.unity3d", and may contain
        // folders.
        string path = Util.DataPath + abName;
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, "UnityFS\n" + string.Join("\n", assets) + "\n");
    }

    /// <summary>
    /// Counts while holding the log list's lock. A line counts when it contains the text anywhere,
    /// so a short text such as "[Lua] hold down" also matches longer lines.
    /// </summary>
    static int Count(GameRun run, string text) { lock (run.Log) return run.Log.Count(l => l.Contains(text)); }
    /// <summary>
    /// The predicate is never true, so Until runs exactly n frames; its false result is ignored.
    /// </summary>
    static void Frames(GameRun run, int n) { run.Until(() => false, n); }

    [Fact]
    public void Panels_are_made_once_under_their_layer_or_at_the_root_and_handed_to_Lua()
    {
        using (var run = Started())
        {
            Bundle("ui/loginpanel.unity3d", "LoginPanel");
            Bundle("ui/noticeboard.unity3d", "NoticeBoard");
            DoLua("Panels", @"LoginPanel = {}
function LoginPanel.Awake(go) print('LoginPanel.Awake', go) end
Panels = {}
function Panels.OnCreate(go, flag) print('Panels.OnCreate', go, flag) end");
            var panels = Manager<PanelManager>(ManagerName.Panel);
            // Layer 2 puts the panel under GuiCamera/PopPanel. The second request for "Login" is
            // expected to make no new panel and fire no callback, so only flag 7 reaches Lua.
            panels.CreatePanel("Login", 7, 2, Fn("Panels.OnCreate"));
            panels.CreatePanel("Login", 8, 2, Fn("Panels.OnCreate"));
            // CreateOtherPanel puts the panel at the scene root with no parent; again only the
            // first request, flag 9, is handed to Lua.
            panels.CreateOtherPanel("NoticeBoard", 9, Fn("Panels.OnCreate"));
            panels.CreateOtherPanel("NoticeBoard", 10, Fn("Panels.OnCreate"));

            Transform pop = GameObject.FindWithTag("GuiCamera").transform.Find("PopPanel");
            Assert.Equal(new[] { "LoginPanel" }, pop.Cast<Transform>().Select(t => t.name).ToArray());
            // The recorded bundle name keeps the panel's capitalisation, while the bundle file on
            // disk is lower-case.
            Assert.Equal("ui/LoginPanel.unity3d", pop.GetChild(0).GetComponent<LuaBehaviour>().abName);
            GameObject board = GameObject.Find("/NoticeBoard");
            Assert.Null(board.transform.parent);
            Assert.NotNull(board.GetComponent<LuaBehaviour>());
            Assert.Equal(1, Count(run, "[Lua] LoginPanel.Awake\tLoginPanel (UnityEngine.GameObject)"));
            // print joins its arguments with tabs, so a line reads "[Lua]
            // Panels.OnCreate\t<go>\t<flag>" and field 2 is the flag.
            Assert.Equal(new[] { "7", "9" }, run.Log.Where(l => l.Contains("Panels.OnCreate")).Select(l => l.Split('\t')[2]).ToArray());
        }
    }

    [Fact]
    public void LuaBehaviour_hands_clicks_toggles_presses_and_enable_changes_to_Lua()
    {
        using (var run = Started())
        {
            Bundle("ui/loginpanel.unity3d", "LoginPanel");
            Bundle("ui/icons.unity3d", "sword");
            DoLua("Login", @"LoginPanel = { clicks = 0 }
function LoginPanel.Awake(go) print('LoginPanel.Awake') end
function LoginPanel.OnClick() print('LoginPanel.OnClick') end
function LoginPanel.Bind(view, btn, hold, tog, press, title, icon)
  view:AddClick(btn, function(go) LoginPanel.clicks = LoginPanel.clicks + 1 end)
  view:OnBtnDown(hold, function(go) print('hold down', go) end)
  view:OnBtnUp(hold, function(go) print('hold up', go) end)
  view:AddToggle(tog, function(go, on, t) print('toggle', on, t.tag) end, { tag = 'sound' })
  view:AddPressClick(press, print, print, function(go, t) print('press tap', t.tag) end, { tag = 'buy' })
  view:AddOnEnableHandle(function() print('panel shown') end)
  view:AddOnDisableHandle(function() print('panel hidden') end)
  view:SetText(title, 'Welcome')
  view:SetImage(icon, 'ui/icons', 'sword')
end
function LoginPanel.Unbind(view, btn, tog, hold) view:RemoveClick(btn); view:ClearToggleClick(tog); view:RemoveBtnDown(hold) end
GuideManager = {}
function GuideManager.OnClick(step) print('GuideManager.OnClick', step) end");
            // Layer 1 and a null callback: the panel lands under GuiCamera/Panel and only its Lua
            // Awake runs.
            Manager<PanelManager>(ManagerName.Panel).CreatePanel("Login", 0, 1, null);
            GameObject panel = GameObject.Find("GuiCamera/Panel/LoginPanel");
            GameObject btn = panel.transform.Find("BtnOK").gameObject, hold = panel.transform.Find("BtnHold").gameObject;
            GameObject tog = panel.transform.Find("TogSound").gameObject, press = panel.transform.Find("BtnBuy").gameObject;
            // A guide step on the button makes each accepted click also call GuideManager.OnClick
            // with step 3.
            btn.AddComponent<MCGuideStep>().stepID = 3;
            press.AddComponent<ButtonPressTool>();
            Util.CallMethod("LoginPanel", "Bind", panel.GetComponent<LuaBehaviour>(), btn, hold, tog, press,
                panel.transform.Find("Title").gameObject, panel.transform.Find("Icon").gameObject);
            Assert.True(run.Logged("[Lua] LoginPanel.Awake"));

            Button button = btn.GetComponent<Button>();
            // Two clicks in the same frame count once, for the Lua handler and for the guide step
            // alike. After four frames a third click is accepted, giving 2 clicks and 2 guide
            // calls.
            button.onClick.Invoke();
            button.onClick.Invoke();
            Assert.Equal(1L, Lua("LoginPanel.clicks"));
            Frames(run, 4);
            button.onClick.Invoke();
            Assert.Equal(2L, Lua("LoginPanel.clicks"));
            Assert.Equal(2, Count(run, "[Lua] GuideManager.OnClick\t3"));

            // The listener methods are called directly with a bare pointer event, with no input
            // system routing.
            var pointer = new PointerEventData(EventSystem.current);
            hold.GetComponent<EventTriggerListener>().OnPointerDown(pointer);
            hold.GetComponent<EventTriggerListener>().OnPointerUp(pointer);
            tog.GetComponent<Toggle>().isOn = true;
            press.GetComponent<ButtonPressTool>().OnPointerDown(pointer);
            press.GetComponent<ButtonPressTool>().OnPointerUp(pointer);
            // SendMessage reaches the behaviour's OnClick, which calls the Lua table's OnClick
            // function.
            panel.SendMessage("OnClick");
            // Hiding and showing the panel should fire the disable handler, then the enable
            // handler, each once.
            panel.SetActive(false);
            panel.SetActive(true);
            // "hold up\tBtnHold" is a prefix of the full printed line, so it still matches the "
            // (UnityEngine.GameObject)" suffix.
            foreach (string line in new[] { "hold down\tBtnHold (UnityEngine.GameObject)", "hold up\tBtnHold", "toggle\ttrue\tsound",
                "press tap\tbuy", "LoginPanel.OnClick", "panel hidden", "panel shown" })
                Assert.Equal(1, Count(run, "[Lua] " + line));
            Assert.Equal("Welcome", panel.transform.Find("Title").GetComponent<Text>().text);
            Assert.Equal("sword", panel.transform.Find("Icon").GetComponent<Image>().sprite.name);

            Util.CallMethod("LoginPanel", "Unbind", panel.GetComponent<LuaBehaviour>(), btn, tog, hold);
            // Waits out the same-frame click guard, so a click that is ignored after Unbind shows
            // that the handler was removed, not that the click was throttled.
            Frames(run, 4);
            button.onClick.Invoke();
            tog.GetComponent<Toggle>().isOn = false;
            hold.GetComponent<EventTriggerListener>().OnPointerDown(pointer);
            Assert.Equal(2L, Lua("LoginPanel.clicks"));
            // Only the pointer-down handler was removed; pointer-up on the hold button is not
            // touched here.
            Assert.Equal(0, Count(run, "[Lua] toggle\tfalse"));
            // A removed handler is not called again, so no disposed function is reached.
            Assert.Equal(1, Count(run, "[Lua] hold down"));
            Assert.Equal(0, Count(run, "LuaFunction has been disposed"));
        }
    }

    [Fact]
    public void Timers_fire_Lua_at_their_frame_times_and_a_callback_may_add_or_stop_timers()
    {
        using (var run = Started())
        {
            DoLua("Timers", @"Timers = {}
function Timers.OnTime(p) print('time', p.name) end
function Timers.OnTick(left, key) print('tick', key) end
function Timers.OnEnd(key) print('end', key) end
function Timers.OnFrame() print('frame') end");
            var timers = Manager<TimerManager>(ManagerName.Timer);
            // Frame numbers in heard are elapsed time divided by the frame time, rounded, so "@1"
            // is the first frame after these timers are added.
            float start = Time.time;
            var heard = new List<string>();
            // The TimerManager has no binding here: this hook makes, inside the Lua callbacks,
            // the calls they would make through one.
            Application.LogCallback hook = (text, trace, type) =>
            {
                // Only Lua prints are recorded; the six-character "[Lua] " prefix is cut off.
                if (!text.StartsWith("[Lua] ")) return;
                heard.Add(text.Substring(6) + " @" + Mathf.RoundToInt((Time.time - start) / Time.deltaTime));
                // Reacts to the first "slow" tick only, so "fast" is added once even though the
                // log hook sees every tick.
                if (text == "[Lua] tick\tslow" && heard.Count(h => h.StartsWith("tick\tslow")) == 1)
                    timers.AddLerpTimerEvent("fast", 0.04f, Fn("Timers.OnTick"), Fn("Timers.OnEnd"), true);
                // On the second per-frame callback, "late" starts and "slow" stops. From frame 3,
                // two update functions print "frame" until "each" is removed after frame 6; frames
                // 7 and 8 show only "late".
                if (text == "[Lua] frame" && heard.Count(h => h.StartsWith("frame")) == 2)
                {
                    timers.AddUpdateFunc("late", Fn("Timers.OnFrame"));
                    timers.RemoveLerpTimerEvent("slow");
                }
            };
            Application.logMessageReceived += hook;
            try
            {
                // Builds the Lua table that is passed back as the timer's parameter; OnTime prints
                // its name field.
                State().DoString("Timers.p = { name = 'once' }");
                // With frames of 1/30 s, frame 2 is at 0.067 s and frame 3 at 0.1 s, so the 0.09 s
                // timer fires on frame 3.
                timers.AddTimerEvent("once", 0.09f, Fn("Timers.OnTime"), State().GetTable("Timers.p"), true);
                timers.AddLerpTimerEvent("slow", 0.1f, Fn("Timers.OnTick"), Fn("Timers.OnEnd"), true);
                timers.AddUpdateFunc("each", Fn("Timers.OnFrame"));
                Frames(run, 6);
                timers.RemoveUpdateFunc("each");
                Frames(run, 2);
                // By frame (1/30 s): "once" at the first check past 0.09 s; "slow" ticks once, adds
                // "fast" and is stopped by the second frame's callback, which also adds "late".
                Assert.Equal(new[] { "frame @1", "tick\tslow @1", "frame @2", "tick\tfast @2", "frame @3", "frame @3", "time\tonce @3",
                    "tick\tfast @3", "end\tfast @3", "frame @4", "frame @4", "frame @5", "frame @5", "frame @6", "frame @6", "frame @7", "frame @8" }, heard);

                // Paused: a timer that ignores timeScale still fires in real time. (The stand-in's
                // invokes first catch up, one a frame, with the scaled time already passed.)
                Time.timeScale = 0;
                // Runs enough frames for the pending catch-up invokes to drain before the paused
                // timer is added.
                Frames(run, (int)(Time.time / AppConst.TimerInterval) + 1);
                State().DoString("Timers.q = { name = 'paused' }");
                // Added with its last flag false, this timer is expected to fire within 20 frames
                // although timeScale is 0.
                timers.AddTimerEvent("paused", 0.5f, Fn("Timers.OnTime"), State().GetTable("Timers.q"), false);
                Frames(run, 20);
                Assert.Contains(heard, h => h.StartsWith("time\tpaused"));
                Assert.Empty(StandIn.Exceptions);
            }
            finally { Application.logMessageReceived -= hook; }
        }
    }

    [Fact]
    public void Sound_plays_clips_from_the_sound_bundle_and_nothing_after_its_kind_is_turned_off()
    {
        using (var run = Started())
        {
            Bundle("sound.unity3d", "bgm_main.mp3", "bgm_fight.mp3", "hit.mp3", "hello.mp3");
            var sound = Manager<SoundManager>(ManagerName.Sound);
            // The scene's AudioSource plays the music; Awake adds the voice and five effect sources.
            AudioSource[] sources = sound.GetComponents<AudioSource>();
            AudioSource music = sources[0], voice = sources[1];
            AudioSource[] effects = sources.Skip(2).ToArray();
            sound.PlayBacksound("bgm_main", true);
            sound.PlayEffect("hit");
            sound.PlayVoice("hello");
            Assert.True(music.isPlaying && music.loop);
            Assert.Equal("bgm_main", music.clip.name);
            Assert.True(voice.isPlaying);
            Assert.Equal("hello", voice.clip.name);
            // A single effect request should occupy exactly one effect channel.
            Assert.Equal(new[] { "hit" }, effects.Where(a => a.isPlaying).Select(a => a.clip.name).ToArray());

            // After 40 frames the short clips have ended, but the looping music goes on.
            Frames(run, 40);
            Assert.True(music.isPlaying);
            Assert.False(effects.Any(a => a.isPlaying) || voice.isPlaying);
            // With both kinds off, new music, effect and voice requests are all expected to stay
            // silent.
            sound.SetPlay(false, false);
            sound.PlayBacksound("bgm_fight", true);
            sound.PlayEffect("hit");
            sound.PlayVoice("hello");
            Assert.False(sources.Any(a => a.isPlaying));
            // Turning sound back on resumes bgm_main, not the bgm_fight requested while sound was
            // off, so requests made while off are not kept.
            sound.SetPlay(true, true);
            Assert.True(music.isPlaying);
            Assert.Equal("bgm_main", music.clip.name);
        }
    }

    [Fact]
    public void Config_tables_load_from_their_bundles_and_are_found_by_name()
    {
        using (var run = Started())
        {
            Bundle("config/heroconfig.unity3d", "HeroConfig.asset");
            Bundle("config/itemconfig.unity3d", "ItemConfig.asset");
            // Every config name is registered before Init, which loads them; GetConfig returns the
            // asset by name, and nil plus a logged message for an unknown name.
            DoLua("Configs", @"Configs = {}
function Configs.Load(cfg)
  cfg:AddConfigName('HeroConfig')
  cfg:AddConfigName('ItemConfig')
  cfg:Init()
  return cfg:GetConfig('ItemConfig'), cfg:GetConfig('HeroConfig'), cfg:GetConfig('NoSuchConfig')
end");
            // Lua's three return values come back as a three-element array, in return order.
            object[] got = Util.CallMethod("Configs", "Load", Manager<ConfigManager>(ManagerName.Config));
            Assert.Equal("ItemConfig", ((ScriptableObject)got[0]).name);
            Assert.Equal("HeroConfig", ((ScriptableObject)got[1]).name);
            Assert.Null(got[2]);
            Assert.True(run.Logged("ConfigManager 找不到配置,name:NoSuchConfig"));
        }
    }

    [Fact]
    public void WebTool_hands_a_fetched_body_or_the_error_to_the_named_Lua_function()
    {
        using (var run = Started())
        {
            // Binding port 0 yields a free loopback port. Stopping the listener leaves a URL on
            // which every connection fails.
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            string unreachable = "http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port + "/none";
            closed.Stop();
            string cdn = run.Player.Servers.CdnUrl;
            // Request takes the Lua table and function names as strings, and the body or the error
            // text goes to that function.
            DoLua("Web", @"WebTest = {}
function WebTest.Fetch(url) WebTool.Instance():Request(url, 'WebTest', 'OnBody') end
function WebTest.OnBody(body) print('WebTest.OnBody', body) end");
            Util.CallMethod("WebTest", "Fetch", cdn + "files.txt");
            Assert.True(run.Until(() => Count(run, "WebTest.OnBody") == 1, 300));
            Util.CallMethod("WebTest", "Fetch", unreachable);
            // A failed request still calls OnBody, with the error text in place of a body.
            Assert.True(run.Until(() => Count(run, "WebTest.OnBody") == 2, 300));
            // RequestFunc is the blocking form, for a thread: the result still reaches Lua in Update.
            WebTool.Instance().RequestFunc(new WebTool.WebParam { mURL = cdn + "Lua/Logic/Network.lua", mFunc = "WebTest", mNameFunc = "OnBody" });
            WebTool.Instance().RequestFunc(new WebTool.WebParam { mURL = unreachable, mFunc = "WebTest", mNameFunc = "OnBody" });
            Assert.Equal(2, Count(run, "WebTest.OnBody"));
            Frames(run, 1);
            string[] bodies = run.Log.Where(l => l.Contains("WebTest.OnBody")).ToArray();
            // Log order follows completion order: files.txt, the first error, the fetched script,
            // then the blocking call's error, whose text differs from the first.
            Assert.Contains("Lua/Logic/Game.lua|", bodies[0]);
            Assert.EndsWith("\tCannot connect to destination host", bodies[1]);
            Assert.Contains("function Network.Start()", bodies[2]);
            Assert.Contains("Connection refused", bodies[3]);
        }
    }

    [Fact]
    public void SDK_messages_go_to_the_device_and_its_answers_reach_Lua()
    {
        using (var run = Started())
        {
            // The doubled quotes are the verbatim-string escape, so Lua receives plain JSON. Both
            // SDK answers are expected to come back to LuaSDKManager.ReceiveMsgFromSDK.
            DoLua("Sdk", @"LuaSDKManager = {}
function LuaSDKManager.ReceiveMsgFromSDK(msg) print('LuaSDKManager.ReceiveMsgFromSDK', msg) end
SdkTest = {}
function SdkTest.Run()
  SDKManager.SendLogin()
  SDKManager.SendMsg2SDK('{""enSDKType"":""enSDKType_Myths"",""enSDKOperateType"":""enOperateType_AG_Recharge"",""productId"":""gem60""}')
  return SDKManager.GetVersionCode()
end");
            // GetVersionCode returns 1, read back as a long.
            Assert.Equal(1L, Util.CallMethod("SdkTest", "Run")[0]);
            Assert.True(run.Until(() => Count(run, "LuaSDKManager.ReceiveMsgFromSDK") == 2, 10));
            Assert.Contains(AndroidDevice.Sent, m => m.Contains("\"enSDKOperateType\":\"enOperateType_AG_Login\""));
            Assert.True(run.Logged("\"enSDKOperateType\":\"2\",\"enSDKOperateResult\":\"1\",\"userid\":\"90001\""));
            Assert.True(run.Logged("\"isAudit\":false"));
            Assert.True(run.Logged("{\"enSDKType\":\"enSDKType_Myths\",\"enSDKOperateType\":\"6\",\"enSDKOperateResult\":\"2\"}"));

            GameObject sdk = Object.FindObjectOfType<SDKManager>().gameObject;
            // Two back presses in a row produce one Game.OnApplicationBack. After 31 frames a
            // third press is accepted.
            sdk.SendMessage("OnBackClick", "");
            sdk.SendMessage("OnBackClick", "");
            Assert.Equal(1, Count(run, "[Lua] Game.OnApplicationBack"));
            Frames(run, 31);
            sdk.SendMessage("OnBackClick", "");
            Assert.Equal(2, Count(run, "[Lua] Game.OnApplicationBack"));
            sdk.SendMessage("ReceiveExceptionFromSDK", "java.lang.IllegalStateException");
            Assert.True(run.Logged("SDKManager.ReceiveExceptionFromSDK:java.lang.IllegalStateException"));
        }
    }

    [Fact]
    public void SDK_answers_go_to_the_CSharp_event_in_audit_mode()
    {
        var heard = new List<string>();
        System.Action<string> handler = msg => heard.Add(msg);
        // The handler is attached before the run starts so it also catches the answer sent during
        // startup. The event is static, so finally detaches it and later tests do not see it.
        SDKManager.OnReceiveMsgFormSDKHandle += handler;
        try
        {
            using (var run = new GameRun(audit: true))
            {
                Assert.True(run.Until(() => heard.Count == 1, 60));
                Assert.Contains("\"enSDKOperateType\":\"1\",\"enSDKOperateResult\":\"1\"", heard[0]);
                SDKManager.SendLogin();
                Assert.True(run.Until(() => heard.Count == 2, 10));
                Assert.Contains("\"userid\":\"90001\"", heard[1]);
                // In audit mode, no SDK answer reaches Lua.
                Assert.False(run.Logged("[Lua]"));
            }
        }
        finally { SDKManager.OnReceiveMsgFormSDKHandle -= handler; }
    }

    [Fact]
    public void Socket_messages_reach_Network_OnSocket_or_the_function_they_name()
    {
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        try
        {
            using (var run = Started())
            {
                DoLua("Net", @"NetTest = {}
function NetTest.OnLogin(buffer) print('NetTest.OnLogin', buffer ~= nil) end
function NetTest.OnError(text) print('NetTest.OnError', text) end");
                // The game picks these up and connects; Network.OnSocket 101 is expected once the
                // connection is made.
                AppConst.SocketAddress = "127.0.0.1";
                AppConst.SocketPort = ((IPEndPoint)server.LocalEndpoint).Port;
                Assert.True(run.Until(() => run.Logged("[Lua] Network.OnSocket\t101"), 100));
                using (TcpClient client = server.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    // Key 106 with a function name routes the buffer to that function. Key 105
                    // splits "name@text" and passes the text. Key 104 goes to Network.OnSocket.
                    Send(stream, 106, Text("NetTest.OnLogin"));
                    Send(stream, 105, Text("NetTest.OnError@wrong password"));
                    Send(stream, 104, new byte[] { 1, 2, 3 });
                    Assert.True(run.Until(() => run.Logged("[Lua] Network.OnSocket\t104"), 100));
                }
                // Closing the accepted client should bring Network.OnSocket 103.
                Assert.True(run.Until(() => run.Logged("[Lua] Network.OnSocket\t103"), 100));
                Assert.True(run.Logged("[Lua] NetTest.OnLogin\ttrue"));
                Assert.True(run.Logged("[Lua] NetTest.OnError\twrong password"));
            }
        }
        finally
        {
            // Resets the static address and port, so no later test tries to connect to the stopped
            // listener.
            AppConst.SocketAddress = string.Empty;
            AppConst.SocketPort = 0;
            server.Stop();
        }
    }

    // A socket message: big-endian int length (key and body), big-endian int key, the body.
    static void Send(NetworkStream stream, int key, byte[] body)
    {
        // The length counts the 4 key bytes plus the body. Text("NetTest.OnLogin") is 2 + 15 = 17
        // bytes, so the length field is 21 and the frame is 4 + 4 + 17 = 25 bytes.
        var frame = new List<byte>();
        frame.AddRange(BigEndian(4 + body.Length));
        frame.AddRange(BigEndian(key));
        frame.AddRange(body);
        stream.Write(frame.ToArray(), 0, frame.Count);
    }

    /// <summary>
    /// Shifts take the bytes from high to low, and each cast keeps the low 8 bits. For example, 21
    /// becomes 00 00 00 15 (hex).
    /// </summary>
    static byte[] BigEndian(int value) { return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }; }

    // A string in a message body: big-endian ushort byte count, then UTF-8.
    static byte[] Text(string s)
    {
        byte[] utf8 = Encoding.UTF8.GetBytes(s);
        // The high byte of the count comes first, then the low byte: "NetTest.OnLogin" becomes 00
        // 0F and then its 15 bytes.
        return new[] { (byte)(utf8.Length >> 8), (byte)utf8.Length }.Concat(utf8).ToArray();
    }

    [Fact]
    public void Number_and_slider_tweens_run_over_frames_and_the_slider_finishes_once()
    {
        using (var run = Started())
        {
            var gold = new GameObject("Gold");
            gold.AddComponent<RectTransform>();
            Text label = gold.AddComponent<Text>();
            label.text = "100";
            var number = gold.AddComponent<UINumberChangeTween>();
            // Counts the label from 100 to 160; the loop reads the text each frame until the tween
            // disables itself, for at most 60 frames.
            number.StartNumberTween(160, 0, 0.02f);
            var shown = new List<int>();
            for (int i = 0; i < 60 && number.enabled; i++)
            {
                Frames(run, 1);
                shown.Add(int.Parse(label.text));
            }
            Assert.Equal(160, shown.Last());
            // Needs more than two readings, each strictly higher than the last, and the scale set
            // back to one at the end.
            Assert.True(shown.Count > 2 && shown.Zip(shown.Skip(1), (a, b) => a < b).All(up => up));
            Assert.Equal(Vector3.one, gold.transform.localScale);

            DoLua("Slider", @"Slider = { laps = 0, done = 0 }
function Slider.OnLap() Slider.laps = Slider.laps + 1 end
function Slider.OnDone() Slider.done = Slider.done + 1 end");
            var bar = new GameObject("ExpBar");
            bar.AddComponent<RectTransform>();
            Image fill = bar.AddComponent<Image>();
            var slider = bar.AddComponent<UISliderTween>();
            // The lap and done callbacks are held as Lua functions. The test expects one lap, one
            // done call and a final fill of 0.6 after SetSlider(0.2, 0.6, 1).
            slider.Init(1.5f, Fn("Slider.OnLap"), Fn("Slider.OnDone"));
            slider.SetSlider(0.2f, 0.6f, 1);
            Assert.True(run.Until(() => !slider.enabled, 300));
            Assert.Equal(1L, Lua("Slider.laps"));
            Assert.Equal(1L, Lua("Slider.done"));
            Assert.Equal(0.6f, fill.fillAmount);
        }
    }

    [Fact]
    public void Drag_pickers_snap_to_a_page_and_tell_Lua()
    {
        using (var run = Started())
        {
            DoLua("Pager", @"Pager = {}
function Pager.Setup(drag, scroll)
  drag.mCallBackName = 'Pager'
  drag:AddPagePos({ 0, 0.5, 1 })
  scroll:SetStartPos(0, 1)
  scroll:SetMaxCount(3)
  scroll:AddCallBack(function(page) print('Pager.page', page) end)
end
function Pager.OnEndDrag(page) print('Pager.OnEndDrag', page) end
function Pager.OnDrag(e) print('Pager.OnDrag', e) end");
            ScrollRect list = ScrollList("HeroList");
            DragLuaBehaviour drag = Manager<PanelManager>(ManagerName.Panel).AddDragLuaBehaviour(list.gameObject);
            ScrollRect pages = ScrollList("Chapters");
            var chapters = pages.gameObject.AddComponent<ScrollDragPosition>();
            chapters.contanier = pages.content;
            Util.CallMethod("Pager", "Setup", drag, chapters);

            var pointer = new PointerEventData(EventSystem.current);
            drag.OnBeginDrag(pointer);
            list.horizontalNormalizedPosition = 0.7f;
            drag.OnEndDrag(pointer);
            chapters.OnBeginDrag(pointer);
            // Content dragged to -200 is expected to report page 2 and settle at x = -720.
            pages.content.anchoredPosition = new Vector2(-200, 0);
            chapters.OnEndDrag(pointer);
            Frames(run, 60);
            Assert.True(run.Logged("[Lua] Pager.OnEndDrag\t1"));
            Assert.True(run.Logged("[Lua] Pager.page\t2"));
            Assert.Equal(0.5f, list.horizontalNormalizedPosition, 2);
            Assert.Equal(-720f, pages.content.anchoredPosition.x, 0);

            var layer = new GameObject("DragLayer");
            layer.AddComponent<RectTransform>();
            var events = layer.AddComponent<UIEventSystem>();
            // This call comes before any module is set, so it must not reach Lua; only the call
            // after SetModule prints.
            events.OnDrag(pointer);
            events.SetModule("Pager");
            events.OnDrag(pointer);
            Assert.Equal(1, Count(run, "[Lua] Pager.OnDrag\tUnityEngine.EventSystems.PointerEventData"));
            // The drag layer is expected to carry an Image with alpha 0.
            Assert.Equal(0f, layer.GetComponent<Image>().color.a);
        }
    }

    // A horizontal list 100 wide whose content is 300 wide.
    static ScrollRect ScrollList(string name)
    {
        // A new RectTransform defaults to 100 by 100. The content, at 300 wide, leaves room to
        // scroll horizontally.
        var go = new GameObject(name);
        go.AddComponent<RectTransform>();
        var content = new GameObject("Content");
        var rect = content.AddComponent<RectTransform>();
        rect.sizeDelta = new Vector2(300, 100);
        // With false, the content keeps its local size and position instead of the world ones.
        content.transform.SetParent(go.transform, false);
        ScrollRect scroll = go.AddComponent<ScrollRect>();
        scroll.content = rect;
        return scroll;
    }

    [Fact]
    public void Disk_turns_until_held_and_the_camera_shakes_then_returns()
    {
        using (var run = Started())
        {
            DoLua("Motion", @"Motion = {}
function Motion.Spin(disk) disk:SetSpeed(2, false) end
function Motion.Hold(disk) disk:StopRotate(true) end
function Motion.Shake(shake, camera) shake:SetCamera(camera); shake:Shake(4, 2) end
function Motion.Shaking(shake) return shake.isshakeCamera end");
            var wheel = new GameObject("LuckyWheel");
            wheel.AddComponent<RectTransform>();
            var disk = wheel.AddComponent<RotateDisk>();
            // Before SetSpeed the disk does not turn.
            Frames(run, 2);
            Assert.Equal(0f, wheel.transform.localEulerAngles.z);
            Util.CallMethod("Motion", "Spin", disk);
            Frames(run, 5);
            // Speed 2 turns the disk 2 degrees a frame in the negative direction: five frames give
            // -10, which reads as 350.
            Assert.Equal(350f, wheel.transform.localEulerAngles.z, 2);
            Util.CallMethod("Motion", "Hold", disk);
            Frames(run, 1);
            // StopRotate(true) is expected to put the angle back to 0 on the next frame.
            Assert.Equal(0f, wheel.transform.localEulerAngles.z);

            var camera = new GameObject("FightCamera");
            camera.AddComponent<Camera>();
            camera.transform.localPosition = new Vector3(1, 2, 3);
            var shake = new GameObject("Shaker").AddComponent<ShakeCamera>();
            Util.CallMethod("Motion", "Shake", shake, camera);
            // A new offset at most every 1/30 s: four moves of 2 x 0.1 each way, then back.
            var xs = new List<float>();
            for (int i = 0; i < 12; i++)
            {
                Frames(run, 1);
                xs.Add((float)System.Math.Round(camera.transform.localPosition.x, 3));
            }
            // Repeated readings are dropped, leaving the distinct offsets. Shake(4, 2) moves x by
            // ±0.2 around 1 four times, then back to 1.
            Assert.Equal(new[] { 0.8f, 1.2f, 0.8f, 1.2f, 1f }, xs.Where((x, i) => i == 0 || x != xs[i - 1]).ToArray());
            Assert.Equal(new Vector3(1, 2, 3), camera.transform.localPosition);
            Assert.Equal(false, Util.CallMethod("Motion", "Shaking", shake)[0]);
        }
    }

    [Fact]
    public void Resource_caches_drop_destroyed_entries_and_trim_to_their_size()
    {
        using (var run = Started())
        {
            var cache = new ResBuff(2);
            GameObject a = new GameObject("a"), b = new GameObject("b"), c = new GameObject("c");
            cache.AddRes("a", a);
            cache.AddRes("b", b);
            // DestroyImmediate makes the Unity null check true at once, with no frame step, so
            // HaveRes sees the entry gone.
            Object.DestroyImmediate(b);
            Assert.False(cache.HaveRes("b"));
            cache.AddRes("c", c);
            // Check returns the entries it trims. With b dropped, two live entries fit the size of
            // 2.
            Assert.Empty(cache.Check());
            Assert.True(cache.HaveRes("a") && cache.HaveRes("c"));
            cache.AddRes("d", new GameObject("d"));
            // A third live entry goes over the size, and the oldest, a, is returned.
            Assert.Equal(new[] { a }, cache.Check());
            Assert.Same(c, cache.GetRes("c"));

            // ResSpriteBuff is internal and nothing calls it yet: reached by reflection.
            System.Type type = typeof(ResBuff).Assembly.GetType("LuaFramework.ResSpriteBuff");
            object sprites = System.Activator.CreateInstance(type, 2);
            System.Func<string, object[], object> call = (m, args) => type.GetMethod(m).Invoke(sprites, args);
            // Four sprites that differ only as objects, so destroying one can be told apart.
            Sprite[] icons = Enumerable.Range(0, 4).Select(i => Sprite.Create(null, new Rect(), Vector2.zero)).ToArray();
            for (int i = 0; i < 3; i++) call("AddRes", new object[] { "s" + i, icons[i] });
            Object.DestroyImmediate(icons[1]);
            Assert.Equal(false, call("HaveRes", new object[] { "s1" }));
            call("AddRes", new object[] { "s3", icons[3] });
            call("Check", new object[0]);
            // s1 was destroyed and s0 was trimmed as the oldest once s3 made three, leaving only
            // s2 and s3.
            Assert.Equal(new object[] { null, null, icons[2], icons[3] }, Enumerable.Range(0, 4).Select(i => call("GetRes", new object[] { "s" + i })).ToArray());
        }
    }
}
