// Stand-in for Unity's UnityEngine.Screen (a fixed 1024 x 768 screen, origin bottom left).
namespace UnityEngine
{
    /// <summary>The screen: 1024 x 768 pixels.</summary>
    public static class Screen
    {
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
    }
}
