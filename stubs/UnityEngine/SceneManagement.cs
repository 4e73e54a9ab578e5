// Stand-in for Unity's API: UnityEngine.SceneManagement (scenes built in code by registered builders).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine.SceneManagement
{
    internal sealed class SceneData
    {
        public string name;
        public bool loaded;
        public readonly List<GameObject> roots = new List<GameObject>();
        public SceneData(string name, bool loaded) { this.name = name; this.loaded = loaded; }
    }

    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal readonly SceneData data;
        internal Scene(SceneData d) { data = d; }
        public string name => data?.name;
        public bool isLoaded => data != null && data.loaded;
        public bool IsValid() => data != null;
        public GameObject[] GetRootGameObjects() => data == null ? new GameObject[0] : data.roots.Where(g => !g.destroyed).ToArray();
        public static bool operator ==(Scene a, Scene b) => ReferenceEquals(a.data, b.data);
        public static bool operator !=(Scene a, Scene b) => !ReferenceEquals(a.data, b.data);
        public override bool Equals(object o) => o is Scene s && s == this;
        public override int GetHashCode() => data == null ? 0 : data.GetHashCode();
    }

    public static class SceneManager
    {
        /// <summary>
        /// The new scene is built and awoken before this call returns, whereas Unity finishes a
        /// LoadScene in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.LoadSceneNow(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.LoadSceneNow(sceneName, mode);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadSceneLater(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Engine.LoadSceneLater(sceneName, mode);
        /// <summary>
        /// Destroys the scene's objects at once and returns an operation that is already done,
        /// whereas Unity unloads over later frames.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(Scene scene) => Engine.Unload(scene.data);
        public static Scene GetSceneByName(string name) => new Scene(Engine.LoadedScenes().LastOrDefault(s => s.name == name));
        public static Scene GetActiveScene() => new Scene(Engine.activeScene);
    }
}

namespace UnityEngine
{
    public static partial class Engine
    {
        static readonly Dictionary<string, Action> registry = new Dictionary<string, Action>();
        static readonly List<SceneData> scenes = new List<SceneData>();
        static readonly SceneData defaultScene = new SceneData("", true);
        static readonly SceneData ddolScene = new SceneData("DontDestroyOnLoad", true);
        internal static SceneData activeScene = defaultScene;
        static SceneData building;
        static List<MonoBehaviour> buildList;
        static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> pendingLoads = new List<(string, LoadSceneMode, AsyncOperation)>();

        public static void RegisterScene(string name, Action build) => registry[name] = build;

        public static void LoadScene(string name) => LoadSceneNow(name, LoadSceneMode.Single);

        internal static IEnumerable<SceneData> LoadedScenes()
        {
            if (defaultScene.loaded) yield return defaultScene;
            foreach (var s in scenes) if (s.loaded) yield return s;
        }

        internal static IEnumerable<SceneData> AllScenes() => LoadedScenes().Concat(new[] { ddolScene });

        internal static void LoadSceneNow(string name, LoadSceneMode mode)
        {
            if (!registry.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (var s in LoadedScenes().ToList())
                {
                    foreach (var g in s.roots.ToList()) DestroyNow(g);
                    s.loaded = false;
                }
                scenes.RemoveAll(s => !s.loaded);
            }
            var scene = new SceneData(name, true);
            scenes.Add(scene);
            if (mode == LoadSceneMode.Single) activeScene = scene;
            var outerBuilding = building; var outerList = buildList;
            building = scene;
            buildList = new List<MonoBehaviour>();
            var list = buildList;
            try { build(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { building = outerBuilding; buildList = outerList; }
            foreach (var b in list) b.deferred = false;
            foreach (var b in list)
                if (!b.awoken && b.Alive && b.go.activeInHierarchy) { b.awoken = true; Call(b, Lifecycle.Of(b.GetType()).Awake); }
            foreach (var b in list) UpdateState(b);
        }

        internal static AsyncOperation LoadSceneLater(string name, LoadSceneMode mode)
        {
            if (!registry.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            var op = new AsyncOperation();
            pendingLoads.Add((name, mode, op));
            return op;
        }

        static void RunPendingLoads()
        {
            var loads = pendingLoads.ToArray();
            pendingLoads.Clear();
            foreach (var (name, mode, op) in loads)
            {
                op.prog = 0.9f;
                LoadSceneNow(name, mode);
                op.prog = 1f;
                op.done = true;
            }
        }

        internal static AsyncOperation Unload(SceneData s)
        {
            if (s == null || !s.loaded || s == ddolScene)
            {
                Debug.LogError("Scene to unload is invalid");
                return null;
            }
            foreach (var g in s.roots.ToList()) DestroyNow(g);
            s.loaded = false;
            scenes.Remove(s);
            if (activeScene == s) activeScene = scenes.LastOrDefault() ?? defaultScene;
            return new AsyncOperation { prog = 1f, done = true };
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.go;
            if (g == null) return;
            var root = g.tr.Root().go;
            if (root.sceneData == ddolScene) return;
            root.sceneData?.roots.Remove(root);
            root.sceneData = ddolScene;
            ddolScene.roots.Add(root);
        }
    }
}
