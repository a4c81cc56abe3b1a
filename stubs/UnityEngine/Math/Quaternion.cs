// Part of the engine stand-in: UnityEngine.Quaternion, with Unity's formulas and conventions
// (Euler order: Z, then X, then Y, i.e. q = yaw(Y) * pitch(X) * roll(Z); angles in degrees).
using System;
using System.Xml.Serialization;

namespace UnityEngine
{
    [Serializable]
    public struct Quaternion : IEquatable<Quaternion>, IFormattable
    {
        public const float kEpsilon = 0.000001F;

        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        static readonly Quaternion identityQuaternion = new Quaternion(0F, 0F, 0F, 1F);
        public static Quaternion identity { get { return identityQuaternion; } }

        public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
        {
            return new Quaternion(
                lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
                lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
                lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
                lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            float x = rotation.x * 2F;
            float y = rotation.y * 2F;
            float z = rotation.z * 2F;
            float xx = rotation.x * x;
            float yy = rotation.y * y;
            float zz = rotation.z * z;
            float xy = rotation.x * y;
            float xz = rotation.x * z;
            float yz = rotation.y * z;
            float wx = rotation.w * x;
            float wy = rotation.w * y;
            float wz = rotation.w * z;
            Vector3 res;
            res.x = (1F - (yy + zz)) * point.x + (xy - wz) * point.y + (xz + wy) * point.z;
            res.y = (xy + wz) * point.x + (1F - (xx + zz)) * point.y + (yz - wx) * point.z;
            res.z = (xz - wy) * point.x + (yz + wx) * point.y + (1F - (xx + yy)) * point.z;
            return res;
        }

        /// <summary>
        /// Unity also uses this test for operator ==, which this stub does not define, so comparing
        /// two quaternions with == does not compile here.
        /// </summary>
        static bool IsEqualUsingDot(float dot) { return dot > 1.0f - kEpsilon; }

        public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

        public static float Angle(Quaternion a, Quaternion b)
        {
            float dot = Mathf.Min(Mathf.Abs(Dot(a, b)), 1.0F);
            return IsEqualUsingDot(dot) ? 0.0f : Mathf.Acos(dot) * 2.0F * Mathf.Rad2Deg;
        }

        public static Quaternion Normalize(Quaternion q)
        {
            float mag = Mathf.Sqrt(Dot(q, q));
            if (mag < Mathf.Epsilon) return identity;
            return new Quaternion(q.x / mag, q.y / mag, q.z / mag, q.w / mag);
        }
        public Quaternion normalized { get { return Normalize(this); } }

        // Unity's Inverse is the conjugate.
        public static Quaternion Inverse(Quaternion rotation) { return new Quaternion(-rotation.x, -rotation.y, -rotation.z, rotation.w); }

        // ---- Euler angles ----
        public static Quaternion Euler(float x, float y, float z) { return FromEulerRad(new Vector3(x, y, z) * Mathf.Deg2Rad); }
        public static Quaternion Euler(Vector3 euler) { return FromEulerRad(euler * Mathf.Deg2Rad); }

        static Quaternion FromEulerRad(Vector3 euler)
        {
            float hx = euler.x * 0.5f, hy = euler.y * 0.5f, hz = euler.z * 0.5f;
            float sx = MathF.Sin(hx), cx = MathF.Cos(hx);
            float sy = MathF.Sin(hy), cy = MathF.Cos(hy);
            float sz = MathF.Sin(hz), cz = MathF.Cos(hz);
            // qy * qx * qz
            return new Quaternion(
                cy * sx * cz + sy * cx * sz,
                sy * cx * cz - cy * sx * sz,
                cy * cx * sz - sy * sx * cz,
                cy * cx * cz + sy * sx * sz);
        }

        static Vector3 ToEulerRad(Quaternion q)
        {
            float xx = q.x * q.x, yy = q.y * q.y, zz = q.z * q.z, ww = q.w * q.w;
            float n = xx + yy + zz + ww;
            if (n == 0F) return Vector3.zero;
            // elements of the rotation matrix M = Ry * Rx * Rz (homogeneous form, exact for any non-zero length)
            float m12 = 2F * (q.y * q.z - q.w * q.x) / n;
            float sinX = Mathf.Clamp(-m12, -1F, 1F);
            Vector3 v;
            if (sinX * sinX < 0.999996F)
            {
                v.x = MathF.Asin(sinX);
                v.y = MathF.Atan2(2F * (q.x * q.z + q.w * q.y), ww - xx - yy + zz);
                v.z = MathF.Atan2(2F * (q.x * q.y + q.w * q.z), ww - xx + yy - zz);
            }
            else
            {
                // gimbal lock: not unique, roll folded into yaw
                v.x = MathF.Asin(sinX);
                v.y = MathF.Atan2(-2F * (q.x * q.z - q.w * q.y), ww + xx - yy - zz);
                v.z = 0F;
            }
            return v;
        }

        static Vector3 MakePositive(Vector3 euler)
        {
            float negativeFlip = -0.0001f * Mathf.Rad2Deg;
            float positiveFlip = 360.0f + negativeFlip;
            if (euler.x < negativeFlip) euler.x += 360.0f;
            else if (euler.x > positiveFlip) euler.x -= 360.0f;
            if (euler.y < negativeFlip) euler.y += 360.0f;
            else if (euler.y > positiveFlip) euler.y -= 360.0f;
            if (euler.z < negativeFlip) euler.z += 360.0f;
            else if (euler.z > positiveFlip) euler.z -= 360.0f;
            return euler;
        }

        [XmlIgnore] // Unity's eulerAngles is get/set; kept out of XML so x,y,z,w round-trip exactly
        public Vector3 eulerAngles
        {
            get { return MakePositive(ToEulerRad(this) * Mathf.Rad2Deg); }
            set { this = FromEulerRad(value * Mathf.Deg2Rad); }
        }

        // ---- axis / angle ----
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float mag = axis.magnitude;
            if (mag > 0.000001F)
            {
                float half = angle * Mathf.Deg2Rad * 0.5f;
                float s = MathF.Sin(half) / mag;
                return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(half));
            }
            return identity;
        }

        // ---- from/to and look rotations (Unity's native algorithms) ----
        public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
        {
            float lhsMag = fromDirection.magnitude;
            float rhsMag = toDirection.magnitude;
            if (lhsMag < Vector3.kEpsilon || rhsMag < Vector3.kEpsilon) return identity;
            return FromToUnit(fromDirection / lhsMag, toDirection / rhsMag);
        }

        static Quaternion FromToUnit(Vector3 from, Vector3 to)
        {
            float[,] m = new float[3, 3];
            const float EPSILON = 0.000001f;
            Vector3 v = Vector3.Cross(from, to);
            float e = Vector3.Dot(from, to);
            if (e > 1.0f - EPSILON)
            {
                return identity;
            }
            else if (e < -1.0f + EPSILON)
            {
                Vector3 left = new Vector3(0F, from.z, -from.y);
                if (Vector3.Dot(left, left) < EPSILON) left = new Vector3(-from.z, 0F, from.x);
                float invlen = 1.0f / MathF.Sqrt(Vector3.Dot(left, left));
                left *= invlen;
                Vector3 up = Vector3.Cross(left, from);
                float fxx = -from.x * from.x, fyy = -from.y * from.y, fzz = -from.z * from.z;
                float fxy = -from.x * from.y, fxz = -from.x * from.z, fyz = -from.y * from.z;
                float uxx = up.x * up.x, uyy = up.y * up.y, uzz = up.z * up.z;
                float uxy = up.x * up.y, uxz = up.x * up.z, uyz = up.y * up.z;
                float lxx = -left.x * left.x, lyy = -left.y * left.y, lzz = -left.z * left.z;
                float lxy = -left.x * left.y, lxz = -left.x * left.z, lyz = -left.y * left.z;
                m[0, 0] = fxx + uxx + lxx; m[0, 1] = fxy + uxy + lxy; m[0, 2] = fxz + uxz + lxz;
                m[1, 0] = m[0, 1]; m[1, 1] = fyy + uyy + lyy; m[1, 2] = fyz + uyz + lyz;
                m[2, 0] = m[0, 2]; m[2, 1] = m[1, 2]; m[2, 2] = fzz + uzz + lzz;
            }
            else
            {
                float h = 1.0f / (1.0f + e);
                float hvx = h * v.x, hvz = h * v.z, hvxy = hvx * v.y, hvxz = hvx * v.z, hvyz = hvz * v.y;
                m[0, 0] = e + hvx * v.x; m[0, 1] = hvxy - v.z; m[0, 2] = hvxz + v.y;
                m[1, 0] = hvxy + v.z; m[1, 1] = e + h * v.y * v.y; m[1, 2] = hvyz - v.x;
                m[2, 0] = hvxz - v.y; m[2, 1] = hvyz + v.x; m[2, 2] = e + hvz * v.z;
            }
            return FromMatrix(m);
        }

        public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }

        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            float mag = forward.magnitude;
            if (mag < Vector3.kEpsilon) return identity; // Unity logs "Look rotation viewing vector is zero"
            Vector3 zAxis = forward / mag;
            Vector3 xAxis = Vector3.Cross(upwards, zAxis);
            float xMag = xAxis.magnitude;
            if (xMag >= Vector3.kEpsilon)
            {
                xAxis /= xMag;
                Vector3 yAxis = Vector3.Cross(zAxis, xAxis);
                if (Mathf.Abs(yAxis.sqrMagnitude - 1.0F) <= 0.000001F)
                {
                    float[,] m = new float[3, 3];
                    m[0, 0] = xAxis.x; m[1, 0] = xAxis.y; m[2, 0] = xAxis.z;
                    m[0, 1] = yAxis.x; m[1, 1] = yAxis.y; m[2, 1] = yAxis.z;
                    m[0, 2] = zAxis.x; m[1, 2] = zAxis.y; m[2, 2] = zAxis.z;
                    return FromMatrix(m);
                }
            }
            // forward parallel to upwards: the rotation from +Z to forward
            return FromToUnit(Vector3.forward, zAxis);
        }

        // Rotation matrix (row, column) to quaternion, as Unity's MatrixToQuaternion.
        internal static Quaternion FromMatrix(float[,] kRot)
        {
            Quaternion q = new Quaternion();
            float fTrace = kRot[0, 0] + kRot[1, 1] + kRot[2, 2];
            float fRoot;
            if (fTrace > 0.0f)
            {
                fRoot = MathF.Sqrt(fTrace + 1.0f);
                q.w = 0.5f * fRoot;
                fRoot = 0.5f / fRoot;
                q.x = (kRot[2, 1] - kRot[1, 2]) * fRoot;
                q.y = (kRot[0, 2] - kRot[2, 0]) * fRoot;
                q.z = (kRot[1, 0] - kRot[0, 1]) * fRoot;
            }
            else
            {
                int[] sNext = { 1, 2, 0 };
                int i = 0;
                if (kRot[1, 1] > kRot[0, 0]) i = 1;
                if (kRot[2, 2] > kRot[i, i]) i = 2;
                int j = sNext[i];
                int k = sNext[j];
                fRoot = MathF.Sqrt(kRot[i, i] - kRot[j, j] - kRot[k, k] + 1.0f);
                float[] apkQuat = new float[3];
                apkQuat[i] = 0.5f * fRoot;
                fRoot = 0.5f / fRoot;
                q.w = (kRot[k, j] - kRot[j, k]) * fRoot;
                apkQuat[j] = (kRot[j, i] + kRot[i, j]) * fRoot;
                apkQuat[k] = (kRot[k, i] + kRot[i, k]) * fRoot;
                q.x = apkQuat[0]; q.y = apkQuat[1]; q.z = apkQuat[2];
            }
            return Normalize(q);
        }

        // ---- interpolation ----
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) { return LerpUnclamped(a, b, Mathf.Clamp01(t)); }

        public static Quaternion LerpUnclamped(Quaternion a, Quaternion b, float t)
        {
            Quaternion r;
            if (Dot(a, b) < 0.0F)
                r = new Quaternion(a.x + t * (-b.x - a.x), a.y + t * (-b.y - a.y), a.z + t * (-b.z - a.z), a.w + t * (-b.w - a.w));
            else
                r = new Quaternion(a.x + t * (b.x - a.x), a.y + t * (b.y - a.y), a.z + t * (b.z - a.z), a.w + t * (b.w - a.w));
            return Normalize(r);
        }

        public static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t)
        {
            float dot = Dot(a, b);
            Quaternion tmp;
            if (dot < 0.0f)
            {
                dot = -dot;
                tmp = new Quaternion(-b.x, -b.y, -b.z, -b.w);
            }
            else tmp = b;

            if (dot < 0.95f)
            {
                float angle = MathF.Acos(dot);
                float sinadiv = 1.0f / MathF.Sin(angle);
                float sinat = MathF.Sin(angle * t);
                float sinaomt = MathF.Sin(angle * (1.0f - t));
                return new Quaternion(
                    (a.x * sinaomt + tmp.x * sinat) * sinadiv,
                    (a.y * sinaomt + tmp.y * sinat) * sinadiv,
                    (a.z * sinaomt + tmp.z * sinat) * sinadiv,
                    (a.w * sinaomt + tmp.w * sinat) * sinadiv);
            }
            return LerpUnclamped(a, tmp, t);
        }

        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float angle = Angle(from, to);
            if (angle == 0.0f) return to;
            return SlerpUnclamped(from, to, Mathf.Min(1.0f, maxDegreesDelta / angle));
        }

        // ---- object members ----
        public override int GetHashCode()
        {
            return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1);
        }
        public override bool Equals(object other) { return other is Quaternion && Equals((Quaternion)other); }
        public bool Equals(Quaternion other) { return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z) && w.Equals(other.w); }

        public override string ToString() { return ToString(null, null); }
        /// <summary>
        /// The formatProvider argument is ignored and the invariant culture is always used; Unity
        /// uses the given provider, falling back to the invariant culture only when it is null.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (string.IsNullOrEmpty(format)) format = "F1";
            return "(" + UnityFormat.F(x, format) + ", " + UnityFormat.F(y, format) + ", " + UnityFormat.F(z, format) + ", " + UnityFormat.F(w, format) + ")";
        }
    }
}
