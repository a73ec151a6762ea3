// Stand-in for the Unity engine: PlayerPrefs, kept in a file the host names (read at first use, written on every change).
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, int> data;

        // The save file; setting it drops the cached data. While unset, values live in memory only.
        public static string FilePath { get { return path; } set { path = value; data = null; } }

        static Dictionary<string, int> Data()
        {
            if (data != null) return data;
            data = new Dictionary<string, int>();
            if (path != null && File.Exists(path))
                foreach (var line in File.ReadAllLines(path))
                {
                    int eq = line.LastIndexOf('=');
                    if (eq > 0) data[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
                }
            return data;
        }
        static void Write()
        {
            if (path == null) return;
            var lines = new List<string>();
            foreach (var pair in data) lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(path, lines);
        }

        public static int GetInt(string key, int defaultValue = 0) { return Data().TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Data()[key] = value; Write(); }
        public static bool HasKey(string key) { return Data().ContainsKey(key); }
        public static void DeleteKey(string key) { if (Data().Remove(key)) Write(); }
        public static void Save() { Data(); Write(); }
    }
}
