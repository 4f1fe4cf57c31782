// Stand-in for Unity.Mathematics (the com.unity.mathematics package): the static `math` functions
// the game calls, computed with System.Math.
using System;

namespace Unity.Mathematics
{
    /// <summary>
    /// Only scalar overloads are here. The package also defines these functions for its vector
    /// types such as float3.
    /// </summary>
    public static class math
    {
        public static int min(int x, int y) { return x < y ? x : y; }
        public static uint min(uint x, uint y) { return x < y ? x : y; }
        public static long min(long x, long y) { return x < y ? x : y; }
        public static ulong min(ulong x, ulong y) { return x < y ? x : y; }
        public static float min(float x, float y) { return float.IsNaN(y) || x < y ? x : y; }
        public static double min(double x, double y) { return double.IsNaN(y) || x < y ? x : y; }

        public static int max(int x, int y) { return x > y ? x : y; }
        public static uint max(uint x, uint y) { return x > y ? x : y; }
        public static long max(long x, long y) { return x > y ? x : y; }
        public static ulong max(ulong x, ulong y) { return x > y ? x : y; }
        public static float max(float x, float y) { return float.IsNaN(y) || x > y ? x : y; }
        public static double max(double x, double y) { return double.IsNaN(y) || x > y ? x : y; }

        public static int abs(int x) { return x < 0 ? -x : x; }
        public static long abs(long x) { return x < 0 ? -x : x; }
        public static float abs(float x) { return Math.Abs(x); }
        public static double abs(double x) { return Math.Abs(x); }

        public static float ceil(float x) { return MathF.Ceiling(x); }
        public static double ceil(double x) { return Math.Ceiling(x); }
        public static float floor(float x) { return MathF.Floor(x); }
        public static double floor(double x) { return Math.Floor(x); }

        public static float pow(float x, float y) { return MathF.Pow(x, y); }
        public static double pow(double x, double y) { return Math.Pow(x, y); }
        public static float sqrt(float x) { return MathF.Sqrt(x); }
        public static double sqrt(double x) { return Math.Sqrt(x); }
        public static float log(float x) { return MathF.Log(x); }
        public static double log(double x) { return Math.Log(x); }

        public static float sin(float x) { return MathF.Sin(x); }
        public static double sin(double x) { return Math.Sin(x); }
        public static float cos(float x) { return MathF.Cos(x); }
        public static double cos(double x) { return Math.Cos(x); }
        public static float tan(float x) { return MathF.Tan(x); }
        public static double tan(double x) { return Math.Tan(x); }
        public static float atan2(float y, float x) { return MathF.Atan2(y, x); }
        public static double atan2(double y, double x) { return Math.Atan2(y, x); }
    }
}
