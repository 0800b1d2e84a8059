// Stands in for the Unity engine: Vector3, Mathf and Random, as far as the scripts use them.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator *(float d, Vector3 a)
        {
            return new Vector3(d * a.x, d * a.y, d * a.z);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            float x = a.x - b.x, y = a.y - b.y, z = a.z - b.z;
            return (float)Math.Sqrt(x * x + y * y + z * z);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public static class Mathf
    {
        public static bool Approximately(float a, float b)
        {
            return Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8);
        }

        public static float Clamp(float value, float min, float max)
        {
            // When min exceeds max this returns max, while Unity's Mathf.Clamp returns min.
            return Math.Min(Math.Max(value, min), max);
        }

        public static int Min(int a, int b)
        {
            return Math.Min(a, b);
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp(t, 0, 1);
        }

        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }

        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            // Seeds System.Random, so a given seed yields other numbers here than in Unity, whose
            // own generator differs.
            random = new System.Random(seed);
        }

        /// <summary>
        /// The upper bound is exclusive.
        /// </summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }
}
