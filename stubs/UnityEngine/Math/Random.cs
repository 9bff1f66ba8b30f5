// Stand-in for UnityEngine.Random (random numbers), backed by System.Random.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        // An int in [min, max); min when the range is empty.
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            lock (rng)
            {
                return rng.Next(min, max);
            }
        }

        // A float in [min, max].
        public static float Range(float min, float max)
        {
            double t;
            lock (rng)
            {
                t = rng.NextDouble();
            }
            return (float)(min + (max - min) * t);
        }
    }
}
