// Part of the engine stand-in: UnityEngine.Vector4, with Unity's formulas (fields x, y, z, w only).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Vector4 : IEquatable<Vector4>, IFormattable
    {
        public const float kEpsilon = 0.00001F;

        public float x;
        public float y;
        public float z;
        public float w;

        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1);
        }
        public override bool Equals(object other) { return other is Vector4 && Equals((Vector4)other); }
        public bool Equals(Vector4 other) { return x == other.x && y == other.y && z == other.z && w == other.w; }

        static readonly Vector4 zeroVector = new Vector4(0F, 0F, 0F, 0F);

        public static Vector4 zero { get { return zeroVector; } }

        public static bool operator ==(Vector4 lhs, Vector4 rhs)
        {
            float diffx = lhs.x - rhs.x;
            float diffy = lhs.y - rhs.y;
            float diffz = lhs.z - rhs.z;
            float diffw = lhs.w - rhs.w;
            float sqrmag = diffx * diffx + diffy * diffy + diffz * diffz + diffw * diffw;
            return sqrmag < kEpsilon * kEpsilon;
        }
        public static bool operator !=(Vector4 lhs, Vector4 rhs) { return !(lhs == rhs); }

        public override string ToString() { return ToString(null, null); }
        /// <summary>
        /// formatProvider is ignored here and each component goes through UnityFormat.F with the
        /// format alone, unlike Unity, which formats each component with the provider.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (string.IsNullOrEmpty(format)) format = "F1";
            return "(" + UnityFormat.F(x, format) + ", " + UnityFormat.F(y, format) + ", " + UnityFormat.F(z, format) + ", " + UnityFormat.F(w, format) + ")";
        }
    }
}
