// Stand-in for Unity's Mathf.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;

        public static float Sin(float f)
        {
            return (float)Math.Sin(f);
        }
        public static float Cos(float f)
        {
            return (float)Math.Cos(f);
        }
        public static float Atan2(float y, float x)
        {
            return (float)Math.Atan2(y, x);
        }
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
        public static int Min(int a, int b)
        {
            return Math.Min(a, b);
        }
        public static int Max(int a, int b)
        {
            return Math.Max(a, b);
        }
        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }
        public static float Clamp01(float f)
        {
            return Clamp(f, 0f, 1f);
        }
        public static float Clamp(float f, float min, float max)
        {
            if (f < min)
            {
                return min;
            }
            return f > max ? max : f;
        }
        public static float Repeat(float t, float length)
        {
            // Unity also clamps the result to 0..length; this stub does not.
            return t - (float)Math.Floor(t / length) * length;
        }
    }
}
