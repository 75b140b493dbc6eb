// Stand-in for Unity's UnityEngine.Mathf (plain, float maths).
using System;

namespace UnityEngine
{
    /// <summary>Float maths, as Unity's Mathf.</summary>
    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Atan(float f) { return (float)Math.Atan(f); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
        public static float Clamp01(float v) { return v < 0f ? 0f : v > 1f ? 1f : v; }
    }
}
