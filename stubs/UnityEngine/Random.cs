// Stand-in for Unity's UnityEngine.Random: one seeded generator for the whole game.
namespace UnityEngine
{
    /// <summary>
    /// Random numbers from one System.Random; InitState reseeds it.
    /// </summary>
    public static class Random
    {
        private static System.Random _random = new System.Random();

        public static void InitState(int seed)
        {
            _random = new System.Random(seed);
        }

        public static float value { get { return (float)_random.NextDouble(); } }

        /// <summary>
        /// An int from min up to but not including max; min when max is not above it.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max > min ? _random.Next(min, max) : min;
        }

        /// <summary>
        /// A float from min to max, both included.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }
}
