// The start: does the Unity player's part and no more. It sets the engine stand-in's paths to a
// working folder with the game's StreamingAssets, starts the game-server stand-in on loopback and
// points AppConst.CenterIp/CenterPort/WebUrl at it, makes the root objects of each scene as the
// scene would hold them (their art is placeholders), and steps the frames.
using System;
using System.IO;
using GameServer;
using LuaFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class GamePlayer : IDisposable
{
    public const string BootScene = "boot";
    public readonly string WorkDir;
    public GameServers Servers { get; private set; }
    readonly bool audit;
    readonly string cdnFolder;

    public GamePlayer(string workDir, bool audit, string cdnFolder = null)
    {
        WorkDir = Path.GetFullPath(workDir);
        this.audit = audit;
        this.cdnFolder = cdnFolder ?? Path.Combine(AppContext.BaseDirectory, "cdn");
    }

    /// <summary>Opens the boot scene; the frames that follow load the game.</summary>
    public void Start()
    {
        StandIn.Reset();
        string data = Path.Combine(WorkDir, "data");
        string streaming = Path.Combine(data, "StreamingAssets");
        string persistent = Path.Combine(WorkDir, "persistent");
        Directory.CreateDirectory(streaming);
        Directory.CreateDirectory(persistent);
        foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "StreamingAssets")))
            File.Copy(file, Path.Combine(streaming, Path.GetFileName(file)), true);
        StandIn.SetPaths(data, streaming, persistent);

        Servers = new GameServers(cdnFolder);
        AppConst.CenterIp = "127.0.0.1";
        AppConst.CenterPort = ":" + Servers.Port;
        AppConst.WebUrl = Servers.CdnUrl;
        // Stands for the device's audit answer, which the #else branch of Main.CheckAudit does not ask.
        AppConst.AuditMode = audit;

        StandIn.SceneBuilders[BootScene] = scene => new GameObject("GameLoader").AddComponent<GameLoader>();
        StandIn.SceneBuilders[AppConst.MainSceneName] = BuildMainScene;
        StandIn.SceneBuilders[AppConst.SmallGameSceneName] = GameScene.Build;
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("[player] scene " + scene.name + " loaded");
        StandIn.StartScene(BootScene);
    }

    /// <summary>The roots of scene "main": the UI canvas with the loading panel, the event system,
    /// the object the managers go on (its AudioSource plays the background music), Main with the
    /// web tool that Lua reaches through WebTool.Instance().</summary>
    static void BuildMainScene(Scene scene)
    {
        var canvas = new GameObject("Canvas");
        canvas.AddComponent<RectTransform>();
        canvas.AddComponent<Canvas>();
        var gui = new GameObject("GuiCamera");
        gui.tag = "GuiCamera";
        gui.AddComponent<RectTransform>();
        gui.AddComponent<Camera>();
        gui.transform.SetParent(canvas.transform, false);
        foreach (string layer in new[] { "Panel", "PopPanel", "BG" })
        {
            var go = new GameObject(layer);
            go.AddComponent<RectTransform>();
            go.transform.SetParent(gui.transform, false);
        }
        GameObject updatePanel = StandIn.MakePlaceholder("UpdataPanel", gui.transform);
        updatePanel.tag = "UpdataPanel";
        updatePanel.AddComponent<Canvas>();
        updatePanel.AddComponent<UpdateUI>();
        StandIn.MakePlaceholder("Popup", updatePanel.transform).SetActive(false);
        new GameObject("EventSystem").AddComponent<EventSystem>();
        new GameObject("GameManager").AddComponent<AudioSource>();
        var main = new GameObject("Main");
        main.AddComponent<Main>();
        main.AddComponent<WebTool>();
    }

    /// <summary>Steps frames, letting the game's threads and sockets move between them, until the
    /// condition holds or the game quits; false when maxFrames pass first. Prints what the loading
    /// panel shows when it changes.</summary>
    public bool RunUntil(Func<bool> condition, int maxFrames)
    {
        for (int i = 0; i < maxFrames; i++)
        {
            if (StandIn.QuitRequested) return false;
            if (condition()) return true;
            System.Threading.Thread.Sleep(2);
            StandIn.Step();
            Watch();
        }
        return condition() && !StandIn.QuitRequested;
    }

    string shown = string.Empty;

    void Watch()
    {
        GameScene.Watch();
        GameObject panel = GameObject.FindWithTag("UpdataPanel");
        if (panel == null) return;
        string now = Text(panel, "TipsText");
        Transform popup = panel.transform.Find("Popup");
        if (popup != null && popup.gameObject.activeSelf)
            now += " | popup: " + Text(panel, "Popup/AtlasText/TitleName") + " - " + Text(panel, "Popup/AtlasText/TiShiText");
        if (now == shown) return;
        shown = now;
        Console.WriteLine("[player] loading panel: " + now);
    }

    static string Text(GameObject panel, string path)
    {
        Transform t = panel.transform.Find(path);
        UnityEngine.UI.Text text = t != null ? t.GetComponent<UnityEngine.UI.Text>() : null;
        return text != null ? text.text : string.Empty;
    }

    public void Dispose()
    {
        StandIn.Reset();
        if (Servers != null) Servers.Dispose();
    }
}
