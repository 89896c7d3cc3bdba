using System;
using System.IO;
using System.Linq;

/// <summary>
/// dotnet run --project player -- [--audit] [--frames N] [--work DIR] [--input]
/// Runs the game from its boot scene for N frames (30 a second; 900 by default) in DIR (kept
/// between runs, so a second run finds the resources already extracted); with --input it then
/// runs the commands of its standard input (PlayerInput) until the input ends.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        bool audit = args.Contains("--audit");
        bool input = args.Contains("--input");
        int frames = 900;
        string work = Path.Combine(Path.GetTempPath(), "game-player");
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--frames") frames = int.Parse(args[i + 1]);
            if (args[i] == "--work") work = args[i + 1];
        }
        using (var player = new GamePlayer(work, audit))
        {
            player.Start();
            player.RunUntil(() => false, frames);
            if (input) PlayerInput.Run(player, Console.In, Console.Out);
            Console.WriteLine("[player] stopped after " + UnityEngine.Time.frameCount + " frames, " + UnityEngine.StandIn.Exceptions.Count + " exceptions");
            return UnityEngine.StandIn.Exceptions.Count == 0 ? 0 : 1;
        }
    }
}
