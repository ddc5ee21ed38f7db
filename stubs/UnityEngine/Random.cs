// Stand-in for Unity's Random type: a small seeded generator of its own, a 64-bit linear
// congruential step whose upper 32 bits are drawn. The same seed gives the same sequence.
using System;

namespace UnityEngine
{
    public static class Random
    {
        [Serializable]
        public struct State
        {
            internal ulong bits;
        }

        private static State current;

        // The seed's bits are stirred first, so that near seeds start far apart.
        public static void InitState(int seed)
        {
            ulong bits = (uint)seed * 0x9E3779B97F4A7C15UL;
            bits = (bits ^ (bits >> 29)) * 0xBF58476D1CE4E5B9UL;
            current.bits = bits ^ (bits >> 32);
        }

        public static State state
        {
            get { return current; }
            set { current = value; }
        }

        private static uint Next()
        {
            current.bits = current.bits * 6364136223846793005UL + 1442695040888963407UL;
            return (uint)(current.bits >> 32);
        }

        // 0 to 1, both ends included.
        public static float value => (Next() >> 8) / 16777215f;

        // Both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // min included, max excluded; an empty range gives min.
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return (int)(min + (long)(Next() % (ulong)((long)max - min)));
        }
    }
}
