// Stand-in for the Unity engine (not Unity's code): immediate-mode GUI, Handheld, RenderSettings,
// RectTransformUtility and the Profiler. OnGUI runs once a frame; nothing is drawn. GUI.Button
// answers true when the left button went up this frame over its rect (GUI space: y from the top).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Records the text of every label, box and button into GUI.shown and draws nothing. GUI.Button
    /// reports a click only when the left button was released over its rect, with mouse y flipped
    /// into top-down GUI space. Handheld counts vibrations and logs movie paths instead of acting.
    /// </summary>
    public class GUIStyleState { public Color textColor { get; set; } = Color.white; public Texture2D background { get; set; } }
    public class GUIStyle
    {
        public GUIStyle() { }
        /// <summary>
        /// Copies only size, alignment and text colour, where Unity's copy constructor copies the
        /// whole style.
        /// </summary>
        public GUIStyle(GUIStyle other) { fontSize = other.fontSize; alignment = other.alignment; normal.textColor = other.normal.textColor; }
        public int fontSize { get; set; }
        public TextAnchor alignment { get; set; }
        public bool wordWrap { get; set; }
        public bool richText { get; set; } = true;
        public FontStyle fontStyle { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }
    public class GUISkin : Object
    {
        public GUIStyle label { get; set; } = new GUIStyle();
        public GUIStyle button { get; set; } = new GUIStyle();
        public GUIStyle box { get; set; } = new GUIStyle();
    }
    public sealed class GUILayoutOption { internal GUILayoutOption() { } }

    public static class GUI
    {
        public static GUISkin skin { get; set; } = new GUISkin();
        public static Color color { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        /// <summary>What the labels and boxes showed in the last OnGUI pass.</summary>
        public static readonly List<string> shown = new List<string>();

        static bool ClickedIn(Rect r)
        {
            Vector3 m = Input.mousePosition;
            return enabled && Input.GetMouseButtonUp(0) && r.Contains(new Vector2(m.x, Screen.height - m.y));
        }
        public static void Label(Rect position, string text) { shown.Add(text); }
        public static void Label(Rect position, string text, GUIStyle style) { shown.Add(text); }
        public static void Box(Rect position, string text) { shown.Add(text); }
        public static void Box(Rect position, string text, GUIStyle style) { shown.Add(text); }
        public static bool Button(Rect position, string text) { shown.Add(text); return ClickedIn(position); }
        public static bool Button(Rect position, string text, GUIStyle style) { shown.Add(text); return ClickedIn(position); }
        /// <summary>
        /// Returns the scroll position unchanged, so nothing ever scrolls here.
        /// </summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical) { return scrollPosition; }
        public static void EndScrollView() { }
    }

    public static class GUILayout
    {
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        public static void Label(string text, params GUILayoutOption[] options) { GUI.shown.Add(text); }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.shown.Add(text); }
        /// <summary>
        /// Always false in this stub, unlike Unity, which returns true when the button is clicked.
        /// </summary>
        public static bool Button(string text, params GUILayoutOption[] options) { GUI.shown.Add(text); return false; }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
    public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }

    public static class Handheld
    {
        /// <summary>How often the device vibrated, and the movies it was asked to play.</summary>
        public static int vibrations;
        public static readonly List<string> movies = new List<string>();
        public static void Vibrate() { vibrations++; }
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            movies.Add(path);
            // Reports success without playing anything.
            return true;
        }
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { return PlayFullScreenMovie(path, bgColor, controlMode, FullScreenMovieScalingMode.AspectFit); }
    }

    public enum FogMode { Linear = 1, Exponential, ExponentialSquared }
    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static bool fog { get; set; }
        public static Color fogColor { get; set; }
        public static float fogDensity { get; set; }
        public static FogMode fogMode { get; set; }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = Vector3.zero;
            if (cam == null)
            {
                worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
                return true;
            }
            Ray ray = cam.ScreenPointToRay(screenPoint);
            Vector3 n = rect.rotation * Vector3.back;
            float denom = Vector3.Dot(n, ray.direction);
            if (Mathf.Abs(denom) < 1e-6f) return false;
            float t = Vector3.Dot(rect.position - ray.origin, n) / denom;
            if (t < 0) return false;
            worldPoint = ray.GetPoint(t);
            return true;
        }
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out Vector3 world)) return false;
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            return ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out Vector2 p) && rect.rect.Contains(p);
        }
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam == null ? new Vector2(worldPoint.x, worldPoint.y) : (Vector2)cam.WorldToScreenPoint(worldPoint);
        }
    }
}

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static uint usedHeapSize { get { return (uint)GC.GetTotalMemory(false); } }
        public static uint GetMonoHeapSize() { return (uint)GC.GetGCMemoryInfo().HeapSizeBytes; }
        public static uint GetMonoUsedSize() { return (uint)GC.GetTotalMemory(false); }
        public static uint GetTotalAllocatedMemory() { return (uint)GC.GetTotalAllocatedBytes(); }
        public static uint GetTotalReservedMemory() { return (uint)Environment.WorkingSet; }
        public static uint GetTotalUnusedReservedMemory() { return (uint)Math.Max(0, Environment.WorkingSet - GC.GetTotalMemory(false)); }
    }
}
