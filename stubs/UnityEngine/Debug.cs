// Stand-in for Unity's UnityEngine.Debug (the console is standard output).
using System;

namespace UnityEngine
{
    /// <summary>Each call prints its message as a line on standard output.</summary>
    public static class Debug
    {
        static void Print(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }

        public static void Log(object message) { Print(message); }
        public static void LogWarning(object message) { Print(message); }
        public static void LogError(object message) { Print(message); }
    }
}
