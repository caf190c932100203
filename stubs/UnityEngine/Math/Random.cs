// Stand-in for UnityEngine.Random (engine math), written for this project's scripts.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random generator = new System.Random();
        private static readonly object gate = new object();

        // 0..1, both ends included.
        public static float value
        {
            get
            {
                lock (gate)
                {
                    return (float)(generator.Next() / (double)(int.MaxValue - 1));
                }
            }
        }

        // min..max, both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // min included, max excluded; min when they are equal. With max below min the result
        // lies in (max, min], as in Unity.
        public static int Range(int min, int max)
        {
            if (min == max)
            {
                return min;
            }
            long span = System.Math.Abs((long)max - min);
            long offset;
            lock (gate)
            {
                offset = generator.NextInt64(span);
            }
            return (int)(min < max ? min + offset : min - offset);
        }
    }
}
