// Stand-in for the Unity engine (UnityEngine): the runtime (object lists, messages, activation, destroy, frame loop) and the StandIn entry. Not the engine; only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The stand-in's own entry: the host and the tests drive the engine through it.</summary>
    public static class StandIn
    {
        public static void Frame(float step) => Engine.Frame(step);

        public static void Run(float seconds, float step = 1f / 60f)
        {
            int n = (int)Math.Ceiling(seconds / step - 1e-4);
            for (int i = 0; i < n; i++) Engine.Frame(step);
        }

        public static void Reset() => Engine.Reset();

        public static T MakeAsset<T>(T obj) where T : Object
        {
            GameObject g = obj as GameObject ?? (obj as Component)?.go;
            if (g != null) Engine.MakeAsset(g);
            return obj;
        }

        public static void Focus(bool hasFocus)
        {
            foreach (GameObject g in Engine.objects.ToArray())
            {
                if (!g.Live || !g.activeInHierarchy) continue;
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour mb && mb.enabledState)
                        Messages.Call(mb, "OnApplicationFocus", typeof(bool), hasFocus);
            }
        }

        public static void Touch(Vector2? screenPosition) => Input.SetTouch(screenPosition);
        public static void Key(KeyCode key) => Input.QueueKey(key);
        public static IEnumerable<GameObject> Objects => Engine.objects.ToArray();
        public static IEnumerable<Scene> LoadedScenes => SceneManager.Loaded();
    }

    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static MethodInfo Find(Type type, string name, Type[] args)
        {
            if (cache.TryGetValue((type, name), out MethodInfo m)) return m;
            m = null;
            for (Type t = type; t != null && t != typeof(Object) && m == null; t = t.BaseType)
                m = t.GetMethod(name, Flags, null, args, null);
            cache[(type, name)] = m;
            return m;
        }

        internal static void Call(object target, string name)
        {
            MethodInfo m = Find(target.GetType(), name, Type.EmptyTypes);
            if (m != null) Invoke(target, m, Array.Empty<object>());
        }

        internal static void Call(object target, string name, Type argType, object arg)
        {
            MethodInfo m = Find(target.GetType(), name, new[] { argType });
            if (m != null) Invoke(target, m, new[] { arg });
        }

        internal static void Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                object r = m.Invoke(target, args);
                // Any message method that returns IEnumerator is started as a coroutine here,
                // whatever the message. Unity does this only for some messages, such as Start, and
                // not for Update.
                if (r is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>(); // live objects, creation order
        internal static readonly List<GameObject> assets = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> pending = new List<Object>();
        static readonly List<KeyValuePair<Object, double>> timed = new List<KeyValuePair<Object, double>>();
        static HashSet<long> contacts = new HashSet<long>();
        internal static int frame;
        internal static double time;
        internal static double unscaledTime;

        internal static void Register(GameObject g)
        {
            objects.Add(g);
            g.sceneData = SceneManager.SceneForNewObject();
        }

        // ---- activation ----
        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b) || b.destroyed) return;
            if (!b.awoken) { b.awoken = true; Messages.Call(b, "Awake"); }
            if (b.enabled && !b.enabledState && !b.destroyed && b.go.Live && b.go.activeInHierarchy)
            {
                b.enabledState = true;
                Messages.Call(b, "OnEnable");
            }
        }

        internal static void Activate(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (!g.activeInHierarchy || !g.Live) return;
                Wake(c);
            }
            foreach (Transform ch in g.tr.children.ToArray())
                if (ch.go.self && ch.go.activeInHierarchy) Activate(ch.go);
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (c is MonoBehaviour mb) mb.StopRoutines();
                if (c is Behaviour b && b.enabledState) { b.enabledState = false; Messages.Call(b, "OnDisable"); }
            }
            foreach (Transform ch in g.tr.children.ToArray()) Deactivate(ch.go);
        }

        // ---- destroy ----
        internal static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (t > 0f) timed.Add(new KeyValuePair<Object, double>(obj, time + t));
            else if (!pending.Contains(obj)) pending.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                if (g.Live && g.activeInHierarchy) Deactivate(g);
                if (g.Live) SendDestroy(g);
                Transform p = g.tr.parentT;
                if (p != null) { p.children.Remove(g.tr); g.tr.parentT = null; }
                MarkDestroyed(g);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
                if (c is MonoBehaviour mb) mb.StopRoutines();
                if (c is Behaviour b && c.go.Live)
                {
                    if (b.enabledState) { b.enabledState = false; Messages.Call(b, "OnDisable"); }
                    if (b.awoken) Messages.Call(b, "OnDestroy");
                }
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void SendDestroy(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (c is Behaviour b && b.awoken && !b.destroyed) Messages.Call(b, "OnDestroy");
            foreach (Transform ch in g.tr.children.ToArray()) SendDestroy(ch.go);
        }

        static void MarkDestroyed(GameObject g)
        {
            foreach (Transform ch in g.tr.children.ToArray()) MarkDestroyed(ch.go);
            foreach (Component c in g.components)
            {
                if (c is MonoBehaviour mb) mb.StopRoutines();
                c.destroyed = true;
            }
            g.destroyed = true;
            objects.Remove(g);
            assets.Remove(g);
        }

        internal static void DestroyAllSilently(IEnumerable<GameObject> list)
        {
            foreach (GameObject g in new List<GameObject>(list)) if (!g.destroyed) MarkDestroyed(g);
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.go;
            if (g == null || g.destroyed || g.IsAsset) return;
            if (g.tr.parentT != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
            g.sceneData = SceneManager.KeptScene();
        }

        internal static void MakeAsset(GameObject g)
        {
            Transform p = g.tr.parentT;
            if (p != null) { p.children.Remove(g.tr); g.tr.parentT = null; }
            MarkAsset(g);
            g.sceneData = null;
        }

        static void MarkAsset(GameObject g)
        {
            g.isAsset = true;
            objects.Remove(g);
            if (!assets.Contains(g)) assets.Add(g);
            foreach (Component c in g.components)
            {
                if (c is MonoBehaviour mb) mb.StopRoutines();
                if (c is Behaviour b) b.enabledState = false;
            }
            foreach (Transform ch in g.tr.children) MarkAsset(ch.go);
        }

        // ---- frame loop ----
        internal static void Frame(float step)
        {
            frame++;
            Time.unscaledDeltaTime = step;
            Time.deltaTime = step * Time.timeScale;
            // FixedUpdate runs exactly once a frame, with the frame's scaled step, and any value
            // set in fixedDeltaTime is overwritten here. Unity runs FixedUpdate zero or more times
            // a frame at its own fixed step.
            Time.fixedDeltaTime = Time.deltaTime;
            time += Time.deltaTime;
            unscaledTime += step;
            Input.BeginFrame();
            SceneManager.UpdateAsync();

            foreach (MonoBehaviour b in Behaviours()) EnsureStarted(b);
            if (Time.deltaTime > 0f)
            {
                Pass("FixedUpdate");
                Triggers();
            }
            Pass("Update");
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && co.lastFrame != frame && co.Ready()) co.Step();
            Pass("LateUpdate");

            for (int i = timed.Count - 1; i >= 0; i--)
                if (timed[i].Value <= time + 1e-6) { Destroy(timed[i].Key, 0f); timed.RemoveAt(i); }
            for (int guard = 0; pending.Count > 0 && guard < 100; guard++)
            {
                Object[] batch = pending.ToArray();
                pending.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToArray())
                if (g.Live && g.activeInHierarchy)
                    foreach (Component c in g.components) if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        static void EnsureStarted(MonoBehaviour b)
        {
            if (b.started || !b.enabledState || b.destroyed) return;
            b.started = true;
            Messages.Call(b, "Start");
        }

        static void Pass(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                MethodInfo m = Messages.Find(b.GetType(), message, Type.EmptyTypes);
                if (m == null) continue;
                EnsureStarted(b);
                if (b.enabledState && !b.destroyed) Messages.Invoke(b, m, Array.Empty<object>());
            }
        }

        static void Triggers()
        {
            var cols = new List<BoxCollider2D>();
            foreach (GameObject g in objects)
                if (g.Live && g.activeInHierarchy)
                    foreach (Component c in g.components) if (c is BoxCollider2D bc && bc.enabled) cols.Add(bc);
            var now = new HashSet<long>();
            var enters = new List<(BoxCollider2D, BoxCollider2D)>();
            var boxes = new Bounds[cols.Count];
            for (int i = 0; i < cols.Count; i++) boxes[i] = cols[i].bounds;
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    if (cols[i].go == cols[j].go) continue;
                    Bounds a = boxes[i], b = boxes[j];
                    if (a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y)
                    {
                        int x = cols[i].GetInstanceID(), y = cols[j].GetInstanceID();
                        long key = ((long)Math.Min(x, y) << 32) | (uint)Math.Max(x, y);
                        now.Add(key);
                        if (!contacts.Contains(key)) enters.Add((cols[i], cols[j]));
                    }
                }
            contacts = now;
            foreach ((BoxCollider2D a, BoxCollider2D b) in enters)
            {
                SendTrigger(a.go, b);
                SendTrigger(b.go, a);
            }
        }

        static void SendTrigger(GameObject g, Collider2D other)
        {
            if (!g.Live || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour mb && mb.enabledState) Messages.Call(mb, "OnTriggerEnter2D", typeof(Collider2D), other);
        }

        internal static void Reset()
        {
            DestroyAllSilently(objects);
            DestroyAllSilently(assets);
            objects.Clear(); assets.Clear(); coroutines.Clear(); pending.Clear(); timed.Clear(); contacts.Clear();
            frame = 0; time = 0;
            Time.deltaTime = 0; Time.unscaledDeltaTime = 0; Time.fixedDeltaTime = 0.02f; Time.timeScale = 1f;
            SceneManager.ResetAll();
            Input.ResetAll();
            Random.ResetAll();
            Resources.ResetAll();
            PlayerPrefs.ResetAll();
            Screen.width = 1280; Screen.height = 720;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float time => (float)Engine.time;
    }
}
