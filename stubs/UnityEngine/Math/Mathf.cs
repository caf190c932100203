// Stand-in for UnityEngine.Mathf (engine math), written for this project's scripts.
namespace UnityEngine
{
    public static class Mathf
    {
        public const float Deg2Rad = (float)(System.Math.PI / 180.0);
        public const float Rad2Deg = (float)(180.0 / System.Math.PI);

        public static float Abs(float f)
        {
            return System.Math.Abs(f);
        }

        public static float Min(float a, float b)
        {
            return a < b ? a : b;
        }

        public static float Max(float a, float b)
        {
            return a > b ? a : b;
        }

        public static float Tan(float f)
        {
            return (float)System.Math.Tan(f);
        }

        public static float Sqrt(float f)
        {
            return (float)System.Math.Sqrt(f);
        }

        public static float Log(float f, float p)
        {
            return (float)System.Math.Log(f, p);
        }

        public static float Ceil(float f)
        {
            return (float)System.Math.Ceiling(f);
        }

        public static int FloorToInt(float f)
        {
            return (int)System.Math.Floor(f);
        }

        // Halves go to the even number, as in Unity: 0.5 gives 0, 1.5 gives 2.

        // 1 for zero and positive numbers, -1 for negative ones.
        public static float Sign(float f)
        {
            return f >= 0f ? 1f : -1f;
        }

        public static float Clamp(float value, float min, float max)
        {
            if (value < min)
            {
                return min;
            }
            return value > max ? max : value;
        }

        public static int Clamp(int value, int min, int max)
        {
            if (value < min)
            {
                return min;
            }
            return value > max ? max : value;
        }

        public static float Clamp01(float value)
        {
            return Clamp(value, 0f, 1f);
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp01(t);
        }

        // Where value lies between a and b, clamped to 0..1; 0 when a equals b.
        public static float InverseLerp(float a, float b, float value)
        {
            return a != b ? Clamp01((value - a) / (b - a)) : 0f;
        }

    }
}
