// Stand-in for the Unity engine: Resources (host-registered assets, then files in the Resources folder next to the assembly) and TextAsset.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        public static void Register(string path, Object asset) { registered[path] = asset; }

        // Path without extension: .xml/.txt → TextAsset, .wav/.ogg → a blank AudioClip named after the file; else null.
        public static Object Load(string path)
        {
            if (registered.TryGetValue(path, out var asset)) return asset;
            string file = Path.Combine(Path.GetDirectoryName(typeof(Resources).Assembly.Location), "Resources", path), name = Path.GetFileName(path);
            foreach (var ext in new[] { ".xml", ".txt" })
                if (File.Exists(file + ext)) return new TextAsset(File.ReadAllText(file + ext)) { name = name };
            foreach (var ext in new[] { ".wav", ".ogg" })
                if (File.Exists(file + ext)) return new AudioClip { name = name };
            return null;
        }
    }
}
