// Stand-in for the Tapjoy ad SDK: connects at once; a placement's content is ready after a request and "shown" by printing `ad: NAME`.
using System;
using System.Collections.Generic;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        public static event Action OnConnectSuccess;
        public static event Action OnVideoStart;
        public static event Action OnVideoComplete;
        public static event Action<string> OnVideoError;

        public static bool IsConnected { get; private set; }

        public static void Connect(string sdkKey)
        {
            // The sdkKey is ignored, and OnConnectSuccess fires before Connect returns. The real
            // SDK connects in the background and reports success later.
            IsConnected = true;
            OnConnectSuccess?.Invoke();
        }

        internal static void PlayVideo()
        {
            OnVideoStart?.Invoke();
            OnVideoComplete?.Invoke();
        }
    }

    public class TJPlacement
    {
        readonly string name;
        bool ready;

        TJPlacement(string name) { this.name = name; }

        public static TJPlacement CreatePlacement(string placementName) { return new TJPlacement(placementName); }
        public void RequestContent() { ready = true; }
        public bool IsContentReady() { return ready; }

        public void ShowContent()
        {
            ready = false;
            Console.WriteLine("ad: " + name);
            // OnVideoStart and OnVideoComplete both fire inside ShowContent, one right after the
            // other. In the real SDK the video plays in between.
            Tapjoy.PlayVideo();
        }
    }

    public class TapjoyRuntimeCallbacks
    {
        public virtual string GetFyberUserId() { return null; }
    }
}

namespace TapjoyUnity.Internal
{
    using UnityCompat;

    public static class ApiBindingAndroid
    {
        public static void Install() { }
    }

    /// <summary>Filled by TapjoyUnityInit; keeps the scenes it is told about so they can be read back.</summary>
    public static class UnityDependency
    {
        public static Func<int> sceneCount;
        public static Func<SceneCompat> GetActiveScene;
        public static Func<int, SceneCompat> GetSceneAt;
        public static Func<object, string> ToJson;

        public static SceneCompat ActiveScene { get; private set; }
        public static readonly List<SceneCompat> LoadedScenes = new List<SceneCompat>();

        public static void OnActiveSceneChanged(SceneCompat oldScene, SceneCompat newScene) { ActiveScene = newScene; }
        public static void OnSceneLoaded(SceneCompat scene, int mode) { LoadedScenes.Add(scene); }
        public static void OnSceneUnloaded(SceneCompat scene) { LoadedScenes.RemoveAll(s => s.name == scene.name); }
    }
}

namespace UnityCompat
{
    public class SceneCompat
    {
        public readonly UnityEngine.SceneManagement.Scene scene;
        public readonly bool isValid;
        public readonly int buildIndex;
        public readonly string name;
        public readonly string path;

        public SceneCompat(UnityEngine.SceneManagement.Scene scene, bool isValid, int buildIndex, string name, string path)
        {
            this.scene = scene; this.isValid = isValid; this.buildIndex = buildIndex; this.name = name; this.path = path;
        }
    }
}
