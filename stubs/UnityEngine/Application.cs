// Stand-in for Unity's UnityEngine.Application (the browser is a printed line; the save folder comes from AJ_DATA_DIR).
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>The player's application services.</summary>
    public static class Application
    {
        /// <summary>Prints "[url] ADDRESS" (stand-in for the browser).</summary>
        public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }

        /// <summary>The folder in AJ_DATA_DIR, else "save" in the working directory; made if missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("AJ_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "save");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }
}
