// A stand-in for the Unity engine (not the real engine): the frame loop that the start and the
// tests drive, messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy), coroutines, Time,
// Input and Debug. What a player would see or hear goes to EngineHost.Output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<(float at, Action action)> scheduled = new List<(float, Action)>();
        internal static event Action Tick, Cleared;

        public const float FrameTime = 1f / 30f;

        // Where the game's visible and audible events are told; the start prints them.
        public static Action<string> Output = _ => { };

        // Tests set this so that an exception in a script fails them; the start only prints it.
        public static bool Rethrow;

        public static bool QuitRequested { get; internal set; }

        internal static void Print(string line) => Output(line);

        static List<GameObject> building;
        internal static bool Building(GameObject go)
        {
            building?.Add(go);
            return building != null;
        }

        // Runs a builder whose new objects stay out of the scene, as a prefab asset does; returns
        // the roots it made.
        public static GameObject[] Build(Action build)
        {
            var outer = building;
            building = new List<GameObject>();
            try { build(); return building.Where(g => g.transform.parent == null).ToArray(); }
            finally { building = outer; }
        }

        // Loads a scene as Unity does: every object exists before the first Awake.
        public static void LoadScene(Action build)
        {
            foreach (var root in Build(build)) root.EnterScene();
        }

        // Any object of the scene by name, active or not.
        public static GameObject Find(string name) => scene.FirstOrDefault(g => g.name == name);

        /// <summary>
        /// Only Start and Update are sent each frame, along with scheduled actions and coroutines,
        /// unlike Unity, which also calls FixedUpdate, LateUpdate and OnGUI.
        /// </summary>
        public static void Step()
        {
            Time.frameCount++;
            // Every frame is the same length here, unlike Unity, where deltaTime follows how long
            // the frame really took.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            // Real time also advances by one fixed frame per step, unlike Unity, where it follows
            // the wall clock.
            Time.realtimeSinceStartup += FrameTime;
            while (pendingStart.Count > 0)
            {
                var batch = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (var mb in batch)
                {
                    if (mb.started || mb.destroyed) continue;
                    if (!mb.isActiveAndEnabled) { waitingStart.Add(mb); continue; }
                    mb.started = true;
                    Call(mb, "Start", null);
                }
            }
            pendingStart.AddRange(waitingStart);
            waitingStart.Clear();
            foreach (var mb in scene.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray())
                if (mb.started && mb.isActiveAndEnabled) Call(mb, "Update", null);
            foreach (var s in scheduled.Where(s => s.at <= Time.time).ToArray())
            {
                scheduled.Remove(s);
                Guard(s.action);
            }
            foreach (var c in coroutines.ToArray())
                if (c.startFrame < Time.frameCount) Advance(c);
            coroutines.RemoveAll(c => c.done);
            Tick?.Invoke();
            foreach (var o in pendingDestroy.ToArray()) DestroyNow(o);
            pendingDestroy.Clear();
            Input.EndFrame();
        }

        static readonly List<MonoBehaviour> waitingStart = new List<MonoBehaviour>();

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Ceiling(seconds / FrameTime - 1e-4); i > 0; i--) Step();
        }

        // Destroys everything in the scene at once, for a new scene.
        public static void Clear()
        {
            foreach (var g in scene.Where(g => g.transform.parent == null).ToArray()) DestroyNow(g);
            scene.Clear();
            coroutines.Clear();
            pendingStart.Clear();
            waitingStart.Clear();
            scheduled.Clear();
            pendingDestroy.Clear();
            Resources.Clear();
            Cleared?.Invoke();
            Time.timeScale = 1f;
            QuitRequested = false;
        }

        internal static void Schedule(float at, Action action) => scheduled.Add((at, action));

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Console.Error.WriteLine("Exception: " + e);
                if (Rethrow) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
            }
        }

        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        static MethodInfo Find(Type type, string name, bool arity)
        {
            if (methods.TryGetValue((type, name, arity), out var m)) return m;
            for (var t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length == (arity ? 1 : 0) ? 0 : 1).FirstOrDefault();
            return methods[(type, name, arity)] = m;
        }

        // Calls a message by name, as Unity does: private or inherited, an IEnumerator one as a coroutine.
        internal static void Call(MonoBehaviour mb, string name, object arg)
        {
            var m = Find(mb.GetType(), name, arg != null);
            if (m == null) return;
            var ps = m.GetParameters();
            if (ps.Length == 1 && arg is IConvertible && !ps[0].ParameterType.IsInstanceOfType(arg)) arg = Convert.ChangeType(arg, ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
            Guard(() =>
            {
                var result = m.Invoke(mb, ps.Length == 0 ? null : new[] { arg });
                if (result is IEnumerator e) StartCoroutine(mb, e);
            });
        }

        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null); }
            if (mb.enabled && mb.gameObject.activeInHierarchy) Enable(mb);
        }

        internal static void Enable(MonoBehaviour mb)
        {
            if (mb.enableCalled) return;
            mb.enableCalled = true;
            Call(mb, "OnEnable", null);
            if (!mb.started) pendingStart.Add(mb);
        }

        // Disabling a script leaves its coroutines running, as in Unity; deactivating its object stops them.
        internal static void Disable(MonoBehaviour mb)
        {
            if (!mb.enableCalled) return;
            mb.enableCalled = false;
            Call(mb, "OnDisable", null);
        }

        internal static void Activate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (go.activeInHierarchy) Awaken(c);
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray()) { StopCoroutines(mb); Disable(mb); }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.gameObject.activeInHierarchy) Disable(mb);
                    if (mb.awoken) Call(mb, "OnDestroy", null);
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            var go = obj as GameObject ?? (obj as Transform)?.gameObject;
            if (go == null) { obj.destroyed = true; return; }
            if (go.activeInHierarchy) Deactivate(go);
            foreach (var t in go.transform.SelfAndDescendants().ToArray())
            {
                foreach (var comp in t.gameObject.components.ToArray())
                {
                    if (comp is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy", null);
                    comp.destroyed = true;
                }
                t.gameObject.destroyed = true;
                scene.Remove(t.gameObject);
            }
            go.transform.parentValue?.children.Remove(go.transform);
            go.transform.parentValue = null;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, startFrame = Time.frameCount };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (var c in coroutines) if (c.owner == mb) c.done = true;
        }

        static void Advance(Coroutine c)
        {
            if (c.done) return;
            if (c.owner == null || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
            if (c.waitUntil > Time.time + 1e-4f) return;
            if (c.waitFor != null && !c.waitFor.done) return;
            if (c.waitOp != null && !c.waitOp.isDone) return;
            c.waitFor = null;
            c.waitOp = null;
            while (c.stack.Count > 0 && !c.done)
            {
                var top = c.stack.Peek();
                bool more = false;
                Guard(() => more = top.MoveNext());
                if (!more) { c.stack.Pop(); continue; }
                switch (top.Current)
                {
                    case IEnumerator nested: c.stack.Push(nested); continue;
                    case WaitForSeconds w: c.waitUntil = Time.time + w.seconds; return;
                    case Coroutine other: c.waitFor = other; return;
                    case AsyncOperation op: c.waitOp = op; return;
                    default: return;
                }
            }
            c.done = true;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal int startFrame;
        internal float waitUntil;
        internal Coroutine waitFor;
        internal AsyncOperation waitOp;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        public virtual bool isDone => true;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; } = EngineHost.FrameTime;
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode { None, Space, A }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        // The host and the tests set the tilt, as a device's accelerometer would.
        public static Vector3 acceleration { get; set; }

        // The host and the tests press and release keys.
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed) held.Remove(key);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// An unknown key name gives false here, unlike Unity, which throws an ArgumentException.
        /// </summary>
        public static bool GetKeyDown(string name) => Enum.TryParse<KeyCode>(name, true, out var key) && GetKeyDown(key);
        internal static void EndFrame() => down.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }
}
