// Stand-in for UnityEngine.Random: the members the game's scripts call, doing what Unity does with them.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random generator = new System.Random();
        private static readonly object gate = new object();

        // Integer range: min inclusive, max exclusive.
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            lock (gate)
            {
                return generator.Next(min, max);
            }
        }

        // Float range: both ends inclusive.
        public static float Range(float min, float max)
        {
            double t;
            lock (gate)
            {
                t = generator.Next(0, 16777217) / 16777216.0;
            }
            return (float)(min + (max - min) * t);
        }
    }
}
