// Stand-in for Unity's Random: seeded random numbers (int ranges exclude max, float ranges include it).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();
        static int seedValue;

        public static int seed { get { return seedValue; } set { seedValue = value; rng = new System.Random(value); } }
        public static float value { get { return Range(0f, 1f); } }

        public static int Range(int min, int max) { return min < max ? rng.Next(min, max) : min; }
        public static float Range(float min, float max) { return min + (float)(rng.Next(0, int.MaxValue) / (double)(int.MaxValue - 1)) * (max - min); }
        public static int RandomRange(int min, int max) { return Range(min, max); }
    }
}
