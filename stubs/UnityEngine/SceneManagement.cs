// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes and their loading. Not the engine; only what the game's scripts call.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        internal SceneManagement.LoadSceneMode mode;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    internal sealed class SceneData
    {
        internal int handle;
        internal string name;
        internal int buildIndex;
        internal bool isLoaded;
    }

    public struct Scene : IEquatable<Scene>
    {
        readonly int handle;
        internal Scene(int handle) { this.handle = handle; }
        internal SceneData Data => SceneManager.ByHandle(handle);
        public string name => Data?.name;
        public int buildIndex => Data?.buildIndex ?? -1;
        public bool isLoaded => Data?.isLoaded ?? false;
        public bool IsValid() => Data != null;
        public GameObject[] GetRootGameObjects()
        {
            var l = new List<GameObject>();
            SceneData d = Data;
            foreach (GameObject g in Engine.objects) if (g.tr.parentT == null && g.sceneData == d) l.Add(g);
            return l.ToArray();
        }
        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
        public bool Equals(Scene o) => handle == o.handle;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => handle;
        public override string ToString() => name;
    }

    public static class SceneManager
    {
        static readonly List<SceneData> all = new List<SceneData>();
        static readonly List<SceneData> loaded = new List<SceneData>();
        static readonly Dictionary<string, int> buildIndexes = new Dictionary<string, int>();
        static readonly List<AsyncOperation> ops = new List<AsyncOperation>();
        static SceneData active, loading, kept;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static SceneData ByHandle(int h) => h > 0 && h <= all.Count ? all[h - 1] : null;
        static Scene Wrap(SceneData d) => d == null ? default : new Scene(d.handle);

        static SceneData NewScene(string name, int buildIndex)
        {
            var d = new SceneData { handle = all.Count + 1, name = name, buildIndex = buildIndex, isLoaded = true };
            all.Add(d);
            loaded.Add(d);
            return d;
        }

        internal static SceneData SceneForNewObject()
        {
            if (loading != null) return loading;
            if (active == null) active = NewScene("Untitled", -1);
            return active;
        }

        internal static SceneData KeptScene() => kept ?? (kept = NewScene("DontDestroyOnLoad", -1));
        internal static IEnumerable<Scene> Loaded() { var l = new List<Scene>(); foreach (SceneData d in loaded) l.Add(Wrap(d)); return l; }

        static int IndexFor(string name)
        {
            // In Unity, build indexes come from the build settings and a scene that is not listed
            // fails to load. Here any name loads and gets the next index, counted from 0 in order
            // of first use.
            if (!buildIndexes.TryGetValue(name, out int i)) buildIndexes[name] = i = buildIndexes.Count;
            return i;
        }
        static string NameFor(int buildIndex)
        {
            foreach (KeyValuePair<string, int> kv in buildIndexes) if (kv.Value == buildIndex) return kv.Key;
            return null;
        }

        public static Scene GetActiveScene() => Wrap(active);

        /// <summary>
        /// Unity finishes a LoadScene on the next frame. Here the old scene's objects are destroyed
        /// and sceneLoaded runs before the call returns, and nothing is read from a scene file, so
        /// the new scene holds only objects created by handlers or afterwards.
        /// </summary>
        public static void LoadScene(string sceneName) => Load(sceneName, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex)
        {
            string n = NameFor(sceneBuildIndex);
            if (n == null) Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded.");
            else Load(n, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation { sceneName = sceneName, mode = mode };
            ops.Add(op);
            return op;
        }

        // Each frame: progress rises by 0.3 up to 0.9; once at 0.9 and allowed, the next frame loads the scene.
        internal static void UpdateAsync()
        {
            foreach (AsyncOperation op in ops.ToArray())
            {
                if (op.progress >= 0.9f && op.allowSceneActivation)
                {
                    ops.Remove(op);
                    Load(op.sceneName, op.mode);
                    op.progress = 1f;
                    op.isDone = true;
                }
                else op.progress = Math.Min(0.9f, op.progress + 0.3f);
            }
        }

        static void Load(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject g in Engine.objects.ToArray())
                    if (!g.destroyed && g.tr.parentT == null && g.sceneData != kept) Engine.DestroyNow(g);
                foreach (SceneData d in loaded.ToArray()) if (d != kept) { d.isLoaded = false; loaded.Remove(d); }
            }
            SceneData s = NewScene(name, IndexFor(name));
            if (mode == LoadSceneMode.Single || active == null) active = s;
            SceneData before = loading;
            loading = s;
            try { sceneLoaded?.Invoke(Wrap(s), mode); }
            finally { loading = before; }
        }

        public static bool UnloadScene(int sceneBuildIndex)
        {
            foreach (SceneData d in loaded) if (d.buildIndex == sceneBuildIndex && d != kept) { Unload(d); return true; }
            return false;
        }
        public static bool UnloadScene(string sceneName)
        {
            foreach (SceneData d in loaded) if (d.name == sceneName && d != kept) { Unload(d); return true; }
            return false;
        }

        static void Unload(SceneData d)
        {
            foreach (GameObject g in Engine.objects.ToArray())
                if (!g.destroyed && g.tr.parentT == null && g.sceneData == d) Engine.DestroyNow(g);
            d.isLoaded = false;
            loaded.Remove(d);
            if (active == d) active = loaded.Find(x => x != kept);
        }

        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            if (go == null || scene.Data == null || !scene.isLoaded) throw new ArgumentException("Invalid GameObject or scene.");
            if (go.tr.parentT != null) throw new ArgumentException("Gameobject is not a root in a scene");
            go.sceneData = scene.Data;
        }

        internal static void ResetAll()
        {
            all.Clear(); loaded.Clear(); buildIndexes.Clear(); ops.Clear();
            active = loading = kept = null;
            sceneLoaded = null;
        }
    }
}
