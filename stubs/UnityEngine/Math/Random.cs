// Part of the engine stand-in: UnityEngine.Random, backed by System.Random with a fixed seed
// (Range(float,float): both ends inclusive).
using System;

namespace UnityEngine
{
    public static class Random
    {
        static readonly object s_Lock = new object();
        static System.Random s_Rng = new System.Random(0x5EED);

        // A float in [0, 1], both ends included.
        static float NextFloat()
        {
            lock (s_Lock) return (float)(s_Rng.Next() / (double)(int.MaxValue - 1));
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = NextFloat();
            return minInclusive + (maxInclusive - minInclusive) * t;
        }
    }
}
