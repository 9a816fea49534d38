// Plain stand-in for the Unity engine's API: scenes are built by code registered under their names instead of read from scene files.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    internal sealed class SceneData
    {
        public string name;
    }

    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal readonly SceneData data;
        internal Scene(SceneData data) { this.data = data; }
        public GameObject[] GetRootGameObjects()
        {
            var d = data;
            return PlayerLoop.objects.Where(o => o.sceneData == d && o.transform.parent == null).ToArray();
        }
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly List<SceneData> loaded = new List<SceneData>();
        internal static SceneData active = Add("");

        public static int sceneCount => loaded.Count;

        static SceneData Add(string name) { var s = new SceneData { name = name }; loaded.Add(s); return s; }

        // Host: the code that builds a scene (what the scene file would hold).
        public static void Register(string sceneName, Action builder) => builders[sceneName] = builder;

        public static Scene GetSceneAt(int index) => new Scene(loaded[index]);

        // Runs the builder at once; Awake/OnEnable of the new objects wait until it returns.
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!builders.TryGetValue(sceneName, out var builder))
            {
                Debug.LogError("LoadScene: no builder registered for " + sceneName);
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
        }

        // Loads at the start of the next frame, then is done.
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            PlayerLoop.nextFrame.Add(() => { LoadScene(sceneName, mode); op.Complete(); });
            return op;
        }

        // Destroys the scene's objects at once and completes.
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var s = loaded.FirstOrDefault(x => x.name == sceneName);
            if (s == null) { Debug.LogError("UnloadSceneAsync: no loaded scene named " + sceneName); return null; }
            Unload(s);
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }

        static void Unload(SceneData s)
        {
            foreach (var go in new Scene(s).GetRootGameObjects()) PlayerLoop.DestroyNow(go);
            loaded.Remove(s);
            if (active == s) active = loaded.FirstOrDefault() ?? Add("");
        }
    }
}
