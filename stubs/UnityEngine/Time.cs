// Stand-in for Unity's UnityEngine.Time (plain: the host's frames, not the wall clock, so runs repeat).
namespace UnityEngine
{
    /// <summary>
    /// The frame clock. deltaTime = frame length x timeScale; realtimeSinceStartup keeps
    /// counting while timeScale is 0.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float step)
        {
            deltaTime = step * timeScale;
            realtimeSinceStartup += step;
            frameCount++;
        }

        internal static void Reset()
        {
            deltaTime = realtimeSinceStartup = 0;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}
