// Stand-in for the Unity engine's player loop: the frame loop that calls the MonoBehaviour
// lifecycle (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy; private methods
// too, by reflection), steps coroutines and Invoke/InvokeRepeating, and destroys objects at
// the end of the frame. The host example and the tests drive it with Tick/Run/RunUntil.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static partial class EngineLoop
    {
        internal sealed class Invocation
        {
            public readonly string method; public float at; public readonly float repeat;
            public Invocation(string m, float at, float repeat) { method = m; this.at = at; this.repeat = repeat; }
        }

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<(float at, Action act)> delayed = new List<(float, Action)>();
        static readonly List<Action> endOfFrame = new List<Action>();
        public static event Action BeforeUpdate;
        public static int FrameRate = 30;
        static readonly object gate = new object();

        internal static void Register(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
        internal static void Unroot(GameObject go) => roots.Remove(go);
        internal static IEnumerable<GameObject> Roots() => roots.Where(r => !r.destroyed).ToList();
        internal static IEnumerable<GameObject> AllGameObjects() =>
            Roots().SelectMany(r => r.transform.SelfAndDescendants(true)).Select(t => t.gameObject);
        internal static IEnumerable<Object> AllObjects(Type type, bool includeInactive)
        {
            foreach (var go in AllGameObjects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c) && (includeInactive || !(c is Behaviour b) || b.enabled)) yield return c;
            }
        }
        internal static void Delay(float seconds, Action a) => delayed.Add((Time.time + seconds, a));
        internal static void AtEndOfFrame(Action a) => endOfFrame.Add(a);

        /// <summary>Drops every object of the scene (not those kept with DontDestroyOnLoad unless all is set),
        /// and those an OnDisable or OnDestroy makes meanwhile (a singleton asked for again), as the engine cleans them up.</summary>
        public static void ClearScene(bool all)
        {
            for (int pass = 0; pass < 10 && Roots().Any(r => all || !r.keep); pass++)
                foreach (var r in Roots().ToList()) if (all || !r.keep) DestroyNow(r);
            if (all) { roots.Clear(); behaviours.Clear(); delayed.Clear(); DG.Tweening.DOTween.Clear(); }
        }

        // ---- lifecycle -------------------------------------------------------------
        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                if (c.gameObject.activeInHierarchy) Awake(mb);
            }
            else if (c is Behaviour b && c.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }
        static void Awake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabledField && !mb.destroyed && mb.gameObject.activeInHierarchy && !mb.enabledCalled) { mb.enabledCalled = true; Call(mb, "OnEnable"); }
        }
        internal static void ActiveChanged(GameObject go, bool active)
        {
            var list = go.transform.SelfAndDescendants(true).Where(t => t.gameObject.activeSelf || t == go.transform)
                .SelectMany(t => t.gameObject.components.ToArray()).ToList();
            foreach (var c in list)
            {
                if (c.destroyed || c.gameObject.activeInHierarchy != active) continue;
                if (c is MonoBehaviour mb)
                {
                    if (active) Awake(mb);
                    else
                    {
                        if (mb.enabledCalled && mb.enabledField) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
                        mb.StopAllCoroutinesInternal();
                    }
                }
                else if (c is Behaviour b && b.enabledField) Call(b, active ? "OnEnable" : "OnDisable");
            }
        }
        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (b is MonoBehaviour mb)
            {
                if (enabled) Awake(mb);
                else if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
            }
            else Call(b, enabled ? "OnEnable" : "OnDisable");
        }

        internal static void DestroyLater(Object o) { if (!toDestroy.Contains(o)) toDestroy.Add(o); }
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                // as the engine does: the whole hierarchy is disabled first, then destroyed, parent first
                var all = go.transform.SelfAndDescendants(true).Select(t => t.gameObject).Where(g => !g.destroyed).ToList();
                foreach (var g in all)
                    if (g.activeInHierarchy)
                        foreach (var c in g.components.ToArray())
                            if (c is MonoBehaviour mb && mb.enabledCalled && !mb.destroyed) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
                foreach (var g in all)
                    foreach (var c in g.components.ToArray()) if (!c.destroyed) DestroyComponent(c);
                foreach (var g in all)
                {
                    foreach (var ch in g.transform.children.ToArray()) if (!all.Contains(ch.gameObject)) DestroyNow(ch.gameObject);
                    g.destroyed = true;
                    roots.Remove(g);
                }
                if (go.transform.parentField != null) go.transform.parentField.children.Remove(go.transform);
            }
            else if (o is Transform t) DestroyNow(t.gameObject);
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb && mb.enabledCalled && c.gameObject.activeInHierarchy) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }
        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutinesInternal();
                mb.invokes.Clear();
                if (mb.awoken) Call(mb, "OnDestroy");
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type t, string name, int args)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
                if (m != null) return m;
            }
            return null;
        }
        internal static void Call(Component c, string name)
        {
            if (!(c is MonoBehaviour)) return;
            var key = (c.GetType(), name);
            if (!methodCache.TryGetValue(key, out var m)) methodCache[key] = m = FindMethod(c.GetType(), name, 0);
            if (m == null) return;
            try
            {
                var r = m.Invoke(c, null);
                if (r is IEnumerator it && name == "Start") ((MonoBehaviour)c).StartCoroutine(it);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
        internal static void CallMethod(MonoBehaviour mb, string name, object arg)
        {
            var m = FindMethod(mb.GetType(), name, arg == null ? 0 : 1) ?? FindMethod(mb.GetType(), name, 0);
            if (m == null) return;
            try
            {
                var r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (r is IEnumerator it) mb.StartCoroutine(it);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        // ---- the frame ---------------------------------------------------------------
        /// <summary>Runs one frame: Start, Update, coroutines, Invoke, LateUpdate, end of frame, destroys.</summary>
        public static void Tick()
        {
            // This stub never calls FixedUpdate, while Unity runs it at fixedDeltaTime steps
            // before Update; scripts relying on FixedUpdate do nothing here.
            lock (gate)
            {
                Time.BeginFrame();
                BeforeUpdate?.Invoke();
                foreach (var d in delayed.Where(d => d.at <= Time.time).ToList()) { delayed.Remove(d); Guard(d.act); }
                var live = behaviours.ToList();
                foreach (var mb in live)
                    if (!mb.started && !mb.destroyed && mb.isActiveAndEnabled) { mb.started = true; Call(mb, "Start"); }
                foreach (var mb in behaviours.ToList())
                    if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, "Update");
                foreach (var mb in behaviours.ToList())
                {
                    if (mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
                    foreach (var co in mb.coroutines.ToList()) if (!co.done && !co.atEndOfFrame) co.Step();
                    mb.coroutines.RemoveAll(c => c.done);
                    foreach (var inv in mb.invokes.ToList())
                    {
                        if (inv.at > Time.time || !mb.invokes.Contains(inv)) continue;
                        if (inv.repeat > 0) inv.at += inv.repeat; else mb.invokes.Remove(inv);
                        CallMethod(mb, inv.method, null);
                    }
                }
                foreach (var mb in behaviours.ToList())
                    if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
                DG.Tweening.DOTween.Step(Time.deltaTime, Time.unscaledDeltaTime);
                foreach (var mb in behaviours.ToList())
                {
                    if (mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
                    foreach (var co in mb.coroutines.ToList()) if (!co.done && co.atEndOfFrame) { co.atEndOfFrame = false; co.Step(); }
                    mb.coroutines.RemoveAll(c => c.done);
                }
                foreach (var a in endOfFrame.ToList()) { endOfFrame.Remove(a); Guard(a); }
                foreach (var o in toDestroy.ToList()) { toDestroy.Remove(o); DestroyNow(o); }
            }
        }
        static void Guard(Action a) { try { a(); } catch (Exception e) { Debug.LogException(e); } }

        /// <summary>Runs frames at FrameRate for the given real seconds.</summary>
        public static void Run(float seconds) => RunUntil(() => false, seconds);
        /// <summary>Runs frames until the condition holds or the time is up; true when it held.</summary>
        public static bool RunUntil(Func<bool> done, float timeoutSeconds)
        {
            var end = DateTime.UtcNow.AddSeconds(timeoutSeconds);
            while (true)
            {
                var frameStart = DateTime.UtcNow;
                Tick();
                if (done()) return true;
                if (DateTime.UtcNow >= end) return false;
                var wait = TimeSpan.FromSeconds(1.0 / FrameRate) - (DateTime.UtcNow - frameStart);
                if (wait > TimeSpan.Zero) Thread.Sleep(wait);
            }
        }
    }


    public sealed partial class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, atEndOfFrame;
        internal string methodName;
        object waitingOn;
        internal Coroutine(MonoBehaviour owner, IEnumerator root, object _) { this.owner = owner; this.root = root; stack.Push(root); }
        internal void Stop() { done = true; }

        bool Waiting()
        {
            switch (waitingOn)
            {
                case null: return false;
                case WaitForSeconds w: return Time.time < w.until;
                case WaitForSecondsRealtime r: return r.keepWaiting;
                case CustomYieldInstruction c: return c.keepWaiting;
                case Coroutine co: return !co.done;
                case AsyncOperation op: return !op.isDone;
                default: return false;
            }
        }

        internal void Step()
        {
            if (done) return;
            if (Waiting()) return;
            waitingOn = null;
            while (stack.Count > 0)
            {
                var top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); done = true; return; }
                if (done) return;
                if (!moved) { stack.Pop(); continue; }
                var y = top.Current;
                switch (y)
                {
                    case CustomYieldInstruction c: if (c.keepWaiting) { waitingOn = c; return; } continue;
                    case IEnumerator nested: stack.Push(nested); continue;
                    case WaitForSeconds w: w.until = Time.time + w.seconds; waitingOn = w; return;
                    case WaitForEndOfFrame _: atEndOfFrame = true; return;
                    case Coroutine c: if (!c.done) { waitingOn = c; return; } continue;
                    case AsyncOperation op: if (!op.isDone) { waitingOn = op; return; } continue;
                    // WaitForFixedUpdate falls into this case and resumes on the next frame, while
                    // Unity resumes it after the next FixedUpdate step.
                    default: return; // null, WaitForFixedUpdate, anything else: next frame
                }
            }
            done = true;
        }
    }

    public partial class YieldInstruction { }
    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds; internal float until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed partial class WaitForEndOfFrame : YieldInstruction { }
    public sealed partial class WaitForFixedUpdate : YieldInstruction { }
    public abstract partial class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public sealed partial class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting => Time.realtimeSinceStartup < until;
    }
    public sealed partial class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> p; public WaitUntil(Func<bool> predicate) { p = predicate; }
        public override bool keepWaiting => !p();
    }
    public sealed partial class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> p; public WaitWhile(Func<bool> predicate) { p = predicate; }
        public override bool keepWaiting => p();
    }
    public partial class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; internal set; } = true;
        /// <summary>
        /// Progress here is only 0 or 1; Unity reports values in between while an operation loads.
        /// </summary>
        public virtual float progress => isDone ? 1f : 0f;
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        /// <summary>
        /// Adding a handler runs it at once, even when isDone is false, and removing one does
        /// nothing; in Unity the handler runs when the operation completes and can be removed.
        /// </summary>
        public event Action<AsyncOperation> completed { add { value(this); } remove { } }
    }

    public static partial class Time
    {
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        static double last;
        public static float time { get; private set; }
        /// <summary>
        /// This reads the live clock at each access, while Unity's unscaledTime stays fixed at the
        /// frame's start.
        /// </summary>
        public static float unscaledTime => (float)clock.Elapsed.TotalSeconds;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Returns the raw deltaTime; Unity smooths it over recent frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// Equals time here, while Unity gives the time of the latest fixed step.
        /// </summary>
        public static float fixedTime => time;
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
        /// <summary>
        /// Equals time and is never reset, while Unity restarts it when a scene loads.
        /// </summary>
        public static float timeSinceLevelLoad => time;
        public static int frameCount { get; private set; }
        internal static void BeginFrame()
        {
            double now = clock.Elapsed.TotalSeconds;
            unscaledDeltaTime = frameCount == 0 ? 0f : (float)(now - last);
            last = now;
            // Unity caps deltaTime at Time.maximumDeltaTime after a long stall; this stub has no
            // cap, so a 2-second pause at timeScale 1 gives a deltaTime of 2.
            deltaTime = unscaledDeltaTime * timeScale;
            time += deltaTime;
            frameCount++;
        }
    }
}

namespace UnityEngine
{
}
