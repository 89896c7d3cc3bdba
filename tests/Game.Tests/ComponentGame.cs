using System.IO;
using LuaFramework;
using UnityEngine;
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
}
