// Plain stand-in for the Unity engine's API: scenes are built by code registered under their names instead of read from scene files.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    internal sealed class SceneData
    {
        public string name;
        public bool loaded = true;
    }

    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal readonly SceneData data;
        internal Scene(SceneData data) { this.data = data; }
        public string name => data?.name;
        public bool isLoaded => data != null && data.loaded;
        public GameObject[] GetRootGameObjects()
        {
            var d = data;
            return PlayerLoop.objects.Where(o => o.sceneData == d && o.transform.parent == null).ToArray();
        }
        public static bool operator ==(Scene a, Scene b) => a.data == b.data;
        public static bool operator !=(Scene a, Scene b) => a.data != b.data;
        public override bool Equals(object o) => o is Scene s && s.data == data;
        public override int GetHashCode() => data?.GetHashCode() ?? 0;
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly List<SceneData> loaded = new List<SceneData>();
        internal static SceneData active = Add("");

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static int sceneCount => loaded.Count;

        static SceneData Add(string name) { var s = new SceneData { name = name }; loaded.Add(s); return s; }

        // Host: the code that builds a scene (what the scene file would hold).
        public static void Register(string sceneName, Action builder) => builders[sceneName] = builder;

        public static Scene GetActiveScene() => new Scene(active);
        public static Scene GetSceneAt(int index) => new Scene(loaded[index]);
        public static Scene GetSceneByName(string name) => new Scene(loaded.FirstOrDefault(s => s.name == name));

        // Runs the builder at once; Awake/OnEnable of the new objects wait until it returns.
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!builders.TryGetValue(sceneName, out var builder))
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been registered.");
                return;
            }
            if (mode == LoadSceneMode.Single)
                foreach (var s in loaded.ToArray()) Unload(s);
            var scene = Add(sceneName);
            if (mode == LoadSceneMode.Single) active = scene;
            var previous = PlayerLoop.building;
            PlayerLoop.building = scene;
            PlayerLoop.Defer();
            try { builder(); }
            catch (Exception e) { Debug.LogException(e); }
            finally
            {
                PlayerLoop.building = previous;
                PlayerLoop.Flush(scene);
            }
            sceneLoaded?.Invoke(new Scene(scene), mode);
        }

        // Loads at the start of the next frame, then is done.
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            void Go()
            {
                if (!op.allowSceneActivation) { PlayerLoop.nextFrame.Add(Go); return; }
                LoadScene(sceneName, mode);
                op.Complete();
            }
            PlayerLoop.nextFrame.Add(Go);
            return op;
        }

        // Destroys the scene's objects at once and completes.
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var s = loaded.FirstOrDefault(x => x.name == sceneName);
            if (s == null) { Debug.LogError("Scene to unload is invalid"); return null; }
            Unload(s);
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(Scene scene) => UnloadSceneAsync(scene.name);

        static void Unload(SceneData s)
        {
            foreach (var go in new Scene(s).GetRootGameObjects()) PlayerLoop.DestroyNow(go);
            s.loaded = false;
            loaded.Remove(s);
            if (active == s) active = loaded.FirstOrDefault() ?? Add("");
            sceneUnloaded?.Invoke(new Scene(s));
        }
    }
}
