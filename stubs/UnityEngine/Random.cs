// Stand-in for Unity's Random type, written from Unity's documented behaviour.
using System;

namespace UnityEngine
{
    // Xorshift128 generator with Unity's public API.
    public static class Random
    {
        [Serializable]
        public struct State
        {
            private int s0;
            private int s1;
            private int s2;
            private int s3;

            internal State(uint a, uint b, uint c, uint d)
            {
                s0 = (int)a;
                s1 = (int)b;
                s2 = (int)c;
                s3 = (int)d;
            }

            internal uint A => (uint)s0;
            internal uint B => (uint)s1;
            internal uint C => (uint)s2;
            internal uint D => (uint)s3;
        }

        private static uint x;
        private static uint y;
        private static uint z;
        private static uint w;

        static Random()
        {
            InitState(0x1F2E3D4C);
        }

        public static void InitState(int seed)
        {
            x = (uint)seed;
            y = x * 1812433253u + 1u;
            z = y * 1812433253u + 1u;
            w = z * 1812433253u + 1u;
        }

        public static State state
        {
            get { return new State(x, y, z, w); }
            set
            {
                x = value.A;
                y = value.B;
                z = value.C;
                w = value.D;
            }
        }

        private static uint NextUInt()
        {
            uint t = x ^ (x << 11);
            x = y;
            y = z;
            z = w;
            w = w ^ (w >> 19) ^ t ^ (t >> 8);
            return w;
        }

        // Uniform in 0..1, both ends included.
        public static float value => (NextUInt() & 0x7FFFFFu) / 8388607f;

        // Both ends included.
        public static float Range(float min, float max)
        {
            float t = value;
            return min + (max - min) * t;
        }

        // min included, max excluded; if min > max the result is in (max, min].
        public static int Range(int min, int max)
        {
            if (min == max)
            {
                return min;
            }
            if (min < max)
            {
                ulong span = (ulong)((long)max - min);
                return (int)(min + (long)(NextUInt() % span));
            }
            ulong backSpan = (ulong)((long)min - max);
            return (int)(min - (long)(NextUInt() % backSpan));
        }
    }
}
