// Stand-in for Unity's UnityEngine.Resources and TextAsset (files in the "Resources" folder beside the program).
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>A text file loaded from Resources.</summary>
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>Loads assets from the "Resources" folder beside the program.</summary>
    public static class Resources
    {
        /// <summary>
        /// "Levels" finds Resources/Levels.* (any extension) and gives it as a TextAsset; null when
        /// there is no such file.
        /// </summary>
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string want = Path.GetFileName(path);
            foreach (string file in Directory.GetFiles(dir))
                if (Path.GetFileNameWithoutExtension(file) == want)
                    return new TextAsset { name = want, text = File.ReadAllText(file) };
            return null;
        }
    }
}
