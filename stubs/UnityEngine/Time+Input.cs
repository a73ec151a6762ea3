// Stand-in for the Unity engine: Time, Random, Input, Screen, Application, SystemInfo, Debug (all simulated by EngineRunner).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        // One frame lasts 1 / Application.targetFrameRate seconds (60 while it is unset).
        public static float deltaTime { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60); } }
        public static float unscaledDeltaTime { get { return deltaTime; } }
        public static float time { get { return (float)now; } }
        public static float realtimeSinceStartup { get { return (float)now; } }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int Range(int min, int max) { return min >= max ? min : rng.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)(rng.Next() / (double)(int.MaxValue - 1)) * (max - min); }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    // The host presses a key or the screen for exactly one frame (EngineRunner.PressKey / PressScreen).
    public static class Input
    {
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), pendingKeys = new HashSet<KeyCode>();
        internal static bool mouseDown, pendingMouse;
        internal static Vector3 pendingPosition;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        /// <summary>
        /// Only button 0 can report a press in this stub, while Unity also reports the right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 720 by 1280 in this stub, whereas Unity reports the real
        /// display or window size.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate { get; set; } = -1;
        public static void Quit() { Console.WriteLine("quit"); EngineRunner.QuitRequested = true; }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get; set; } = "PC";
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("exception: " + exception); }
    }
}
