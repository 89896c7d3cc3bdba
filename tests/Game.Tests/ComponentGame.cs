using System.IO;
using LuaFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// The components' tests run in the started game: a test's Lua script is the caller, written
/// under Util.DataPath + "Lua/" and run by the player's LuaManager as the game runs its own;
/// asset bundles the game would fetch are written where ResourceManager reads them.
/// </summary>
static class ComponentGame
{
    public static GameRun Start()
    {
        var run = new GameRun();
        Assert.True(run.Until(() => run.Logged("Game.OnInitOK")));
        return run;
    }

    public static void Lua(string name, string script)
    {
        Directory.CreateDirectory(Util.DataPath + "Lua/Test");
        File.WriteAllText(Util.DataPath + "Lua/Test/" + name + ".lua", script);
        AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua).DoFile("Test/" + name);
    }

    public static object[] Call(string module, string func, params object[] args)
    {
        return Util.CallMethod(module, func, args);
    }

    /// <summary>A bundle file holding the named assets (each loads as a blank placeholder).</summary>
    public static void Bundle(string bundle, params string[] lines)
    {
        string path = Util.DataPath + bundle;
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, "UnityFS\n" + string.Join("\n", lines) + "\n");
    }

    public static void Frames(GameRun run, int n) { run.Until(() => false, n); }

    public static PointerEventData Pointer(float x, float y)
    {
        return new PointerEventData(EventSystem.current) { position = new Vector2(x, y) };
    }

    /// <summary>One frame with the left mouse button going down, held or up at (x, y).</summary>
    public static void Mouse(GameRun run, float x, float y, bool down, bool up)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.mouseButtonsDown[0] = down;
        Input.mouseButtonsUp[0] = up;
        Input.mouseButtons[0] = !up;
        Frames(run, 1);
        Input.mouseButtonsDown[0] = Input.mouseButtonsUp[0] = Input.mouseButtons[0] = false;
    }

    public static int Count(GameRun run, string text)
    {
        lock (run.Log) return run.Log.FindAll(l => l.Contains(text)).Count;
    }
}
