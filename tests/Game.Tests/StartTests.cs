/*
 * Starts the game through GameRun for each stage of start-up and waits a bounded number of frames
 * for a scene, object, log line or server record. A wait that runs out fails the test. Some tests
 * change the world first (a broken scene bundle, a stopped cdn, a changed cdn file, a reused
 * working folder) and check how start-up reacts. The update tests also read what the player's
 * servers sent or recorded.
 */
using System.IO;
using System.Linq;
using LuaFramework;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The start: boot, start screen, translations, extraction, update, Lua start, audit switch.</summary>
public class StartTests
{
    /// <summary>
    /// The loading panel is found by its tag, and all panel texts below are read relative to it.
    /// </summary>
    static Transform LoadingPanel() { return GameObject.FindWithTag("UpdataPanel").transform; }
    static string PanelText(string path) { return LoadingPanel().Find(path).GetComponent<UnityEngine.UI.Text>().text; }

    [Fact]
    public void Boot_decrypts_the_main_scene_bundle_and_Main_starts()
    {
        using (var run = new GameRun())
        {
            // Once the main scene bundle is decrypted and loaded, Main appears, the active scene
            // is main and the GameLoader object is gone.
            Assert.True(run.Until(() => Object.FindObjectOfType<Main>() != null, 30));
            Assert.Equal("main", SceneManager.GetActiveScene().name);
            Assert.Null(GameObject.Find("GameLoader"));
        }
    }

    [Fact]
    public void Boot_stops_when_the_scene_bundle_does_not_decrypt()
    {
        using (var run = new GameRun())
        {
            string bundle = Path.Combine(Application.streamingAssetsPath, "txgamecj1.unity3d");
            // Overwrites the bundle with plain, unencrypted bytes, so decryption yields no usable
            // bundle and Main never appears.
            File.WriteAllBytes(bundle, System.Text.Encoding.UTF8.GetBytes("UnityFS\nAssets/Scenes/main.unity\n"));
            Assert.False(run.Until(() => Object.FindObjectOfType<Main>() != null, 30));
            Assert.True(run.Logged("ab为空"));
        }
    }

    [Fact]
    public void Start_screen_shows_translated_titles_gets_the_sdk_init_and_reports_to_the_centre()
    {
        using (var run = new GameRun())
        {
            Assert.True(run.Until(() => SDKManager.InitSuccess && Object.FindObjectOfType<GameManager>() != null, 60));
            Assert.True(run.Until(() => PanelText("TipsText") == "Checking for updates", 300));
            // Contains("recordPoint=10") also matches recordPoint=100 lines, so the three counted
            // records can include the POST checked next.
            Assert.True(run.Until(() => run.Player.Servers.Records.Count(r => r.Contains("recordPoint=10")) >= 3, 300));
            Assert.Contains(run.Player.Servers.Records, r => r.StartsWith("POST") && r.Contains("recordPoint=100"));
            Assert.Contains(run.Player.Servers.Records, r => r.StartsWith("GET") && r.Contains("recordPoint=0"));
            Debug.LogError("a test error");
            // The error log file is read straight after LogError, so the error must already be
            // written to disk by the time the call returns.
            string log = File.ReadAllText(Path.Combine(Application.persistentDataPath, "log_error.txt"));
            Assert.Contains("a test error", log);
        }
    }

    [Fact]
    public void Translations_format_their_arguments_and_name_a_missing_id()
    {
        using (var run = new GameRun())
        {
            Assert.True(run.Until(() => MCTranslator.IsInited, 30));
            // Id 2 fills its argument into the text: "1.00MB/2.00MB" gives "Downloading
            // 1.00MB/2.00MB". An unknown id such as 999 returns a message carrying that id instead
            // of throwing.
            Assert.Equal("Downloading 1.00MB/2.00MB", MCTranslator.GetTranslateContent(2, "1.00MB/2.00MB"));
            Assert.Equal("Retry", MCTranslator.GetTranslateContent(5));
            Assert.Equal("无此ID:999", MCTranslator.GetTranslateContent(999));
        }
    }

    [Fact]
    public void First_start_extracts_the_package_and_a_second_start_skips_it()
    {
        // Passing this folder makes GameRun leave it in place, so the second run starts on the
        // data extracted by the first. The finally block deletes it.
        string work = Path.Combine(Path.GetTempPath(), "game-tests", System.Guid.NewGuid().ToString("N"));
        try
        {
            using (var run = new GameRun(workDir: work))
            {
                Assert.True(run.Until(() => run.Logged("Game.OnInitOK")));
                Assert.True(run.Logged("开始解压资源"));
                foreach (string f in new[] { "files.txt", "OutSideFile.txt", "version.txt", "Lua/Logic/Game.lua", "StreamingAssets" })
                    Assert.True(File.Exists(run.DataPath + f), f);
                Assert.Contains("Lua/Logic/Network.lua", File.ReadAllText(run.DataPath + "OutSideFile.txt"));
            }
            using (var run = new GameRun(workDir: work))
            {
                Assert.True(run.Until(() => run.Logged("Game.OnInitOK")));
                // The extraction log line is missing on the second start, so extraction was
                // skipped.
                Assert.False(run.Logged("开始解压资源"));
            }
        }
        finally { Directory.Delete(work, true); }
    }

    [Fact]
    public void Update_downloads_only_the_changed_file_and_checks_it()
    {
        string cdn = Path.Combine(Path.GetTempPath(), "game-tests", System.Guid.NewGuid().ToString("N"));
        // File.Copy in CopyDir does not overwrite, so the target must be a fresh folder, which the
        // new Guid gives.
        CopyDir(Path.Combine(System.AppContext.BaseDirectory, "cdn"), cdn);
        // Appending to Game.lua changes its MD5, so it alone differs from the packaged file list.
        File.AppendAllText(Path.Combine(cdn, "Lua/Logic/Game.lua"), "\nprint('updated Game.lua')\n");
        try
        {
            using (var run = new GameRun(cdnFolder: cdn))
            {
                var sent = new System.Collections.Generic.List<string>();
                // Set after construction, because GameRun clears Servers.Log when it starts.
                run.Player.Servers.Log = new LineWriter(sent);
                Assert.True(run.Until(() => run.Logged("Game.OnInitOK")));
                Assert.True(run.Logged("updated Game.lua"));
                Assert.Equal(new[] { "[server] cdn sends Lua/Logic/Game.lua" }, sent.Where(l => l.Contains("cdn sends")).ToArray());
                // files.txt must hold the new MD5 of the changed file, showing the downloaded copy
                // was checked and recorded.
                Assert.Contains(Util.MCMD5File(Path.Combine(cdn, "Lua/Logic/Game.lua")), File.ReadAllText(run.DataPath + "files.txt"));
            }
        }
        finally { Directory.Delete(cdn, true); }
    }

    [Fact]
    public void Update_with_the_cdn_stopped_shows_the_retry_popup()
    {
        using (var run = new GameRun())
        {
            // Stops the servers right after start, so the update check cannot reach the cdn.
            run.Player.Servers.Dispose();
            Assert.True(run.Until(() => GameObject.FindWithTag("UpdataPanel") != null && LoadingPanel().Find("Popup").gameObject.activeSelf, 900));
            Assert.Equal("Notice", PanelText("Popup/AtlasText/TitleName"));
            Assert.Equal("Retry", PanelText("Popup/AtlasText/QuXiaoText"));
            Assert.False(run.Logged("Game.OnInitOK"));
        }
    }

    [Fact]
    public void Lua_starts_and_Game_OnInitOK_arrives()
    {
        using (var run = new GameRun())
        {
            Assert.True(run.Until(() => run.Logged("Game.OnInitOK")));
            // Lua print separates its values with tabs, giving this exact logged line.
            Assert.True(run.Logged("[Lua] Game.OnInitOK\ttrue\tfalse\tfalse"));
            Assert.True(run.Logged("[Lua] Network.Start"));
            Assert.Empty(StandIn.Exceptions);
        }
    }

    [Fact]
    public void Audit_mode_loads_the_audit_scene()
    {
        using (var run = new GameRun(audit: true))
        {
            Assert.True(run.Until(() => SceneManager.GetActiveScene().name == "GameScene", 60));
            Assert.NotNull(Object.FindObjectOfType<Main>());
            // In audit mode Main remains but the scene has no Canvas.
            Assert.Null(GameObject.Find("Canvas"));
        }
    }

    /// <summary>
    /// Copies every file under from to the same relative path under to, creating directories as
    /// needed.
    /// </summary>
    static void CopyDir(string from, string to)
    {
        foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string dest = Path.Combine(to, Path.GetRelativePath(from, f));
            Directory.CreateDirectory(Path.GetDirectoryName(dest));
            File.Copy(f, dest);
        }
    }

    /// <summary>
    /// Collects each line the servers log. Only WriteLine(string) is overridden, so other writes
    /// stay in the StringWriter buffer.
    /// </summary>
    sealed class LineWriter : StringWriter
    {
        readonly System.Collections.Generic.List<string> lines;
        public LineWriter(System.Collections.Generic.List<string> lines) { this.lines = lines; }
        public override void WriteLine(string value) { lock (lines) lines.Add(value); }
    }
}
