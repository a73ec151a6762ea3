// Stand-in for the Unity engine: SceneManagement (one scene at a time, loaded by EngineRunner.LoadScene) and JsonUtility.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        bool valid;
        public string name { get; }
        public string path { get { return valid ? "Assets/Scenes/" + name + ".unity" : null; } }
        public int buildIndex { get { return valid ? 0 : -1; } }
        internal Scene(string name) { this.name = name; valid = true; }
        public bool IsValid() { return valid; }
        public GameObject[] GetRootGameObjects() { return EngineRunner.objects.FindAll(g => g.transform.parent == null).ToArray(); }
    }

    public static class SceneManager
    {
        internal static Scene active;
        internal static bool loaded;
        public static event Action<Scene, Scene> activeSceneChanged;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static int sceneCount { get { return loaded ? 1 : 0; } }
        public static Scene GetActiveScene() { return active; }
        /// <summary>
        /// The index is ignored in this stub, which returns the active scene for any value, unlike
        /// Unity, which throws for an index outside the loaded scenes.
        /// </summary>
        public static Scene GetSceneAt(int index) { return active; }
        internal static void RaiseUnloaded(Scene s) { sceneUnloaded?.Invoke(s); }
        internal static void RaiseLoaded(Scene old, Scene s) { sceneLoaded?.Invoke(s, LoadSceneMode.Single); activeSceneChanged?.Invoke(old, s); }
    }
}

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            return System.Text.Json.JsonSerializer.Serialize(obj, obj.GetType(), new System.Text.Json.JsonSerializerOptions { IncludeFields = true });
        }
    }
}
