// The device's touch screen and keyboard, as commands the player reads one a line: tap PATH (a
// finger on the object: pointer down, up and click through the EventSystem), type PATH TEXT (the
// keyboard: sets the text of the InputField there), wait SECONDS (game time passes) and show PATH
// (the screen's words: every active Text under PATH). PATH is a scene path as GameObject.Find takes
// it; a segment that is a number picks that child by its index. A line it can't run says so and the
// game goes on; every command but wait is followed by one frame, so the screen shows its result.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class PlayerInput
{
    /// <summary>Runs the commands in order until the input ends or the game quits; writes each
    /// command, what show reads and why a line can't run.</summary>
    public static void Run(GamePlayer player, TextReader commands, TextWriter output)
    {
        string line;
        while (!StandIn.QuitRequested && (line = commands.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0) continue;
            output.WriteLine("[input] " + line);
            string[] words = line.Split(new[] { ' ' }, 2);
            string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
            if (words[0] == "wait" && float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0)
            {
                player.RunUntil(() => false, (int)Math.Round(seconds / StandIn.FrameTime));
                continue;
            }
            string error = words[0] == "tap" ? Tap(rest)
                : words[0] == "type" ? Type(rest)
                : words[0] == "show" ? Show(rest, output)
                : words[0] == "wait" ? "wait takes seconds"
                : "no command " + words[0] + " (tap, type, wait, show)";
            if (error != null) output.WriteLine("[input] can't run: " + error);
            player.RunUntil(() => false, 1);
        }
    }

    /// <summary>The active object at the path, or null; a segment that is a number is a child's index.</summary>
    static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        int named = Array.FindIndex(parts, p => Index(p) >= 0);
        if (named < 0) named = parts.Length;
        GameObject found = named > 0 ? GameObject.Find(string.Join("/", parts, 0, named)) : null;
        Transform t = found != null ? found.transform : null;
        for (int i = named; t != null && i < parts.Length; i++)
        {
            int index = Index(parts[i]);
            if (index >= 0) t = index < t.childCount ? t.GetChild(index) : null;
            else t = t.Cast<Transform>().FirstOrDefault(c => c.name == parts[i]);
        }
        return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
    }

    static int Index(string part)
    {
        return int.TryParse(part, NumberStyles.None, CultureInfo.InvariantCulture, out int index) ? index : -1;
    }

    /// <summary>As Unity's input module handles a touch: down to the first object up from the one
    /// touched that takes it (or else the one that takes clicks), up to that one, and a click when
    /// it is also the one that takes clicks.</summary>
    static string Tap(string path)
    {
        GameObject go = Find(path);
        if (go == null) return "no active object at " + path;
        var pointer = new PointerEventData(EventSystem.current) { eligibleForClick = true, rawPointerPress = go, pointerEnter = go };
        GameObject pressed = ExecuteEvents.ExecuteHierarchy(go, pointer, ExecuteEvents.pointerDownHandler)
            ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
        if (pressed == null) return "nothing at " + path + " takes a touch";
        pointer.pointerPress = pressed;
        ExecuteEvents.Execute(pressed, pointer, ExecuteEvents.pointerUpHandler);
        if (pressed == ExecuteEvents.GetEventHandler<IPointerClickHandler>(go))
            ExecuteEvents.Execute(pressed, pointer, ExecuteEvents.pointerClickHandler);
        return null;
    }

    /// <summary>PATH TEXT: the path ends at the first space; the text is the rest, maybe empty.</summary>
    static string Type(string rest)
    {
        int space = rest.IndexOf(' ');
        string path = space < 0 ? rest : rest.Substring(0, space);
        GameObject go = Find(path);
        if (go == null) return "no active object at " + path;
        InputField field = go.GetComponents<InputField>().FirstOrDefault();
        if (field == null) return "no InputField at " + path;
        field.text = space < 0 ? string.Empty : rest.Substring(space + 1);
        return null;
    }

    static string Show(string path, TextWriter output)
    {
        GameObject go = Find(path);
        if (go == null) return "no active object at " + path;
        foreach (Text text in go.GetComponentsInChildren<Text>().Where(t => t.isActiveAndEnabled))
            output.WriteLine("[screen] " + Below(go.transform, text.transform) + ": " + (text.text ?? string.Empty).Replace("\n", "\\n"));
        return null;
    }

    /// <summary>The path from top down to t, as Find takes it: a name that siblings share is given as its index.</summary>
    static string Below(Transform top, Transform t)
    {
        string path = string.Empty;
        for (; t != top; t = t.parent)
        {
            Transform self = t;
            bool shared = t.parent.Cast<Transform>().Count(c => c.name == self.name) > 1;
            path = (shared ? t.GetSiblingIndex().ToString() : t.name) + (path.Length > 0 ? "/" + path : string.Empty);
        }
        return path.Length > 0 ? path : ".";
    }
}
