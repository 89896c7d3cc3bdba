// Stand-in for the Unity engine (not Unity's code): the object registry, the lifecycle calls
// (Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy), coroutines,
// Invoke, Destroy, and one frame loop that its caller steps with a fixed time step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        internal static int suspended;
        internal static bool inEndOfFrame;

        class InvokeEntry { public MonoBehaviour owner; public string method; public float time; public float repeat; }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static IEnumerable<GameObject> Roots()
        {
            return objects.Where(o => !o.destroyed && !o.isAsset && o.transform.parentRef == null).ToArray();
        }
        internal static int RootIndex(GameObject go) { return Roots().ToList().IndexOf(go); }

        internal static IEnumerable<GameObject> AllSceneObjects()
        {
            foreach (GameObject root in Roots())
                foreach (GameObject go in root.SelfAndDescendants(true))
                    yield return go;
        }

        /// <summary>As when the application quits: every object is destroyed, with its OnDisable and OnDestroy.</summary>
        internal static void Reset()
        {
            foreach (GameObject root in Roots()) if (!root.destroyed) DestroyNow(root);
            foreach (GameObject go in objects.ToArray()) if (!go.destroyed) MarkDestroyed(go);
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
            suspended = 0;
        }

        // ---- lifecycle ----
        static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            string key = type.FullName + ":" + name + ":" + argCount;
            lock (methodCache)
            {
                if (methodCache.TryGetValue(key, out MethodInfo cached)) return cached;
                MethodInfo found = null;
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length <= argCount && !m.IsGenericMethodDefinition)
                        {
                            if (found == null || m.GetParameters().Length > found.GetParameters().Length) found = m;
                        }
                methodCache[key] = found;
                return found;
            }
        }

        internal static object InvokeByName(MonoBehaviour mb, string name, object arg, out bool found)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 1);
            found = m != null;
            if (m == null) return null;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }

        internal static bool CallByName(MonoBehaviour mb, string name, object arg)
        {
            InvokeByName(mb, name, arg, out bool found);
            return found;
        }

        static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            if (m == null) return null;
            try { return m.Invoke(mb, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }

        internal static void OnComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            if (suspended > 0 || !mb.gameObject.activeInHierarchy) return;
            Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (!mb.destroyed && mb.enabledFlag && !mb.enabledCalled && mb.gameObject.activeInHierarchy)
            {
                mb.enabledCalled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void OnActiveChanged(GameObject go, bool nowActive)
        {
            if (suspended > 0) return;
            var list = go.SelfAndDescendants(true).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            if (nowActive)
            {
                foreach (MonoBehaviour mb in list)
                    if (!mb.destroyed && mb.gameObject.activeInHierarchy) Wake(mb);
            }
            else
            {
                foreach (MonoBehaviour mb in list)
                {
                    if (mb.destroyed || mb.gameObject.activeInHierarchy) continue;
                    StopCoroutines(mb, c => true);
                    if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
                }
            }
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || suspended > 0 || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabledFlag) Wake(mb);
            else if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
        }

        /// <summary>Builds objects with the lifecycle held back, then wakes what is active.</summary>
        internal static void ActivateBuilt(GameObject root)
        {
            if (root.activeInHierarchy) OnActiveChanged(root, true);
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0, t)));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = go.SelfAndDescendants(true).ToList();
                var mbs = all.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
                foreach (MonoBehaviour mb in mbs)
                    if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
                foreach (MonoBehaviour mb in mbs)
                    if (mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
                if (go.transform.parentRef != null) go.transform.parentRef.children.Remove(go.transform);
                foreach (GameObject o in all) MarkDestroyed(o);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Debug.LogError("Can't destroy Transform component"); return; }
                if (c is MonoBehaviour mb)
                {
                    if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
                    if (mb.awoken) Call(mb, "OnDestroy");
                    StopCoroutines(mb, x => true);
                    behaviours.Remove(mb);
                }
                c.gameObject?.components.Remove(c);
                c.OnDestroyed();
            }
            else obj.OnDestroyed();
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour mb) { StopCoroutines(mb, x => true); behaviours.Remove(mb); }
                c.OnDestroyed();
            }
            go.OnDestroyed();
            objects.Remove(go);
        }

        // ---- invoke ----
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = mb, method = method, time = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)mb && (method == null || i.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour mb, string method)
        {
            return invokes.Any(i => i.owner == (object)mb && (method == null || i.method == method));
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var co = new Coroutine { owner = owner, Root = routine, MethodName = methodName };
            co.stack.Push(routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.owner == (object)owner && match(c)) { c.done = true; coroutines.Remove(c); }
        }

        static void Advance(Coroutine co)
        {
            co.wait = Coroutine.Wait.None;
            while (!co.done)
            {
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { Finish(co); return; }
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object y = top.Current;
                co.readyFrame = Time.frameCount + 1;
                switch (y)
                {
                    case null:
                        co.wait = Coroutine.Wait.Frame; return;
                    case WaitForSeconds w:
                        co.wait = Coroutine.Wait.Time; co.resumeAt = Time.time + w.seconds; return;
                    case WaitForEndOfFrame _:
                        co.wait = Coroutine.Wait.EndOfFrame; co.readyFrame = inEndOfFrame ? Time.frameCount + 1 : Time.frameCount; return;
                    case Coroutine other:
                        if (other.done) continue;
                        co.wait = Coroutine.Wait.Other; co.other = other; return;
                    case AsyncOperation op:
                        co.wait = Coroutine.Wait.Async; co.op = op; return;
                    case IEnumerator nested:
                        co.stack.Push(nested); continue;
                    // WaitForFixedUpdate also lands here. It resumes in the next frame's coroutine
                    // pass after Update, unlike Unity, which resumes it right after the next fixed
                    // step.
                    default:
                        co.wait = Coroutine.Wait.Frame; return;
                }
            }
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                bool ready;
                switch (co.wait)
                {
                    case Coroutine.Wait.Frame: ready = !endOfFrame && Time.frameCount >= co.readyFrame; break;
                    case Coroutine.Wait.Time: ready = !endOfFrame && Time.frameCount >= co.readyFrame && Time.time >= co.resumeAt - 1e-5f; break;
                    case Coroutine.Wait.EndOfFrame: ready = endOfFrame && Time.frameCount >= co.readyFrame; break;
                    case Coroutine.Wait.Other: ready = !endOfFrame && co.other.done; break;
                    case Coroutine.Wait.Async: ready = !endOfFrame && co.op.isDone; break;
                    default: ready = false; break;
                }
                if (ready) Advance(co);
            }
        }

        // ---- the frame ----
        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.enabledFlag && mb.awoken && mb.gameObject.activeInHierarchy) yield return mb;
        }

        internal static void Step(float dt)
        {
            SceneManagement.SceneManager.ProcessPendingLoads();
            Time.Advance(dt);
            AndroidDevice.Deliver();
            foreach (MonoBehaviour mb in Live())
                if (!mb.started && !mb.destroyed)
                {
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator routine && !mb.destroyed && mb.gameObject.activeInHierarchy)
                        StartCoroutine(mb, routine, "Start");
                }
            // As many fixed steps as fit into the time that passed, each with deltaTime = fixedDeltaTime.
            while (Time.fixedDeltaTime > 0 && Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                try { foreach (MonoBehaviour mb in Live()) if (mb.started) Call(mb, "FixedUpdate"); }
                finally { Time.inFixedStep = false; }
            }
            foreach (MonoBehaviour mb in Live()) if (mb.started) Call(mb, "Update");
            foreach (InvokeEntry i in invokes.ToArray())
            {
                if (Time.time < i.time - 1e-5f || !invokes.Contains(i)) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (i.repeat > 0) i.time += i.repeat; else invokes.Remove(i);
                if (i.owner.isActiveAndEnabled || i.repeat <= 0) Call(i.owner, i.method);
            }
            RunCoroutines(false);
            foreach (MonoBehaviour mb in Live()) if (mb.started) Call(mb, "LateUpdate");
            GUI.shown.Clear();
            // OnGUI runs once per frame here. Unity calls it at least twice per frame, once for
            // each GUI event such as layout and repaint, plus once for each input event.
            foreach (MonoBehaviour mb in Live()) if (mb.started) Call(mb, "OnGUI");
            inEndOfFrame = true;
            try { RunCoroutines(true); } finally { inEndOfFrame = false; }
            foreach (var d in destroyQueue.ToArray())
                if (Time.time >= d.Value - 1e-5f)
                {
                    destroyQueue.Remove(d);
                    if (d.Key) DestroyNow(d.Key);
                }
        }

        internal static void SendToAll(string method, object arg)
        {
            foreach (MonoBehaviour mb in Live()) CallByName(mb, method, arg);
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { None, Frame, Time, EndOfFrame, Other, Async }
        internal MonoBehaviour owner;
        internal IEnumerator Root;
        internal string MethodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal Wait wait;
        internal int readyFrame;
        internal float resumeAt;
        internal Coroutine other;
        internal AsyncOperation op;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
    }
}
