// Stand-in for Unity's UnityEngine.Random (plain, Unity 4 semantics, a seeded System.Random underneath).
namespace UnityEngine
{
    /// <summary>
    /// Random numbers. Starts from seed 0 so runs repeat; Random.seed sets a new seed, as in Unity 4.
    /// </summary>
    public static class Random
    {
        static int seedValue;
        static System.Random rng = new System.Random(0);

        public static int seed
        {
            get { return seedValue; }
            set { seedValue = value; rng = new System.Random(value); }
        }

        /// <summary>A float in 0..1, both ends included.</summary>
        public static float value { get { return (float)(rng.Next() / (double)(int.MaxValue - 1)); } }

        /// <summary>Both ends included.</summary>
        public static float Range(float min, float max) { return min + (max - min) * value; }

        /// <summary>max is excluded; min is returned when max is not above it.</summary>
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
    }
}
