using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One start of the game through the player, in its own working folder, with the log kept.
/// The game runs once per process; AppFacade forgets its start-up command after the first start,
/// and SMFontColor keeps the first font config it read, so a new run drops both.
/// </summary>
public sealed class GameRun : IDisposable
{
    public readonly GamePlayer Player;
    public readonly string WorkDir;
    public readonly List<string> Log = new List<string>();
    readonly bool ownDir;

    public GameRun(bool audit = false, string workDir = null, string cdnFolder = null)
    {
        typeof(AppFacade).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(SMFontColor).GetField("m_FontConfig", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        ownDir = workDir == null;
        WorkDir = workDir ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        StandIn.Output = null;
        Player = new GamePlayer(WorkDir, audit, cdnFolder);
        Player.Start();
        Player.Servers.Log = null;
        Application.logMessageReceived += (condition, trace, type) => { lock (Log) Log.Add(type + ": " + condition); };
    }

    public bool Until(Func<bool> condition, int maxFrames = 900) { return Player.RunUntil(condition, maxFrames); }
    public bool Logged(string text) { lock (Log) return Log.Any(l => l.Contains(text)); }
    public string DataPath { get { return LuaFramework.Util.DataPath; } }

    public void Dispose()
    {
        Player.Dispose();
        if (ownDir) try { Directory.Delete(WorkDir, true); } catch (IOException) { }
    }
}
