// Stand-in for Unity's Quaternion (Euler turns z, then x, then y; eulerAngles read back in 0..360).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity
        {
            get
            {
                return new Quaternion(0f, 0f, 0f, 1f);
            }
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Quaternion Euler(Vector3 e)
        {
            return Euler(e.x, e.y, e.z);
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            float a = x * Mathf.Deg2Rad / 2f, b = y * Mathf.Deg2Rad / 2f, c = z * Mathf.Deg2Rad / 2f;
            Quaternion turnY = new Quaternion(0f, Mathf.Sin(b), 0f, Mathf.Cos(b));
            Quaternion turnX = new Quaternion(Mathf.Sin(a), 0f, 0f, Mathf.Cos(a));
            return turnY * turnX * new Quaternion(0f, 0f, Mathf.Sin(c), Mathf.Cos(c));
        }

        public Vector3 eulerAngles
        {
            get
            {
                float m12 = 2f * (y * z - w * x), ex = (float)Math.Asin(Mathf.Clamp(-m12, -1f, 1f));
                if (Math.Abs(m12) > 0.99999f)
                {
                    return Wrap(ex, Mathf.Atan2(2f * (w * y - x * z), 1f - 2f * (y * y + z * z)), 0f);
                }
                float ey = Mathf.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y));
                return Wrap(ex, ey, Mathf.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z)));
            }
        }

        static Vector3 Wrap(float x, float y, float z)
        {
            return new Vector3(Deg(x), Deg(y), Deg(z));
        }

        static float Deg(float a)
        {
            a = Mathf.Repeat(a * Mathf.Rad2Deg, 360f);
            return a > 359.999f ? 0f : a;
        }
    }
}
