// Stand-in for Unity's UnityEngine.Random: a pseudo-random source (System.Random underneath).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random rng = new System.Random();

        public static float value { get { return (float)rng.NextDouble(); } }

        /// <summary>Float range is inclusive of both ends.</summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)rng.NextDouble() * (maxInclusive - minInclusive);
        }

        /// <summary>Int range excludes the upper end; an empty range gives min.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive <= minInclusive) return minInclusive;
            return rng.Next(minInclusive, maxExclusive);
        }
    }
}
