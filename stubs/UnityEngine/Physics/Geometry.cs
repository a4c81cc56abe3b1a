// Engine stand-in: the geometry behind the physics queries (rays, closest points, overlaps of boxes, spheres,
// capsules and triangles), in world space, as PhysX answers them for Unity.
namespace UnityEngine
{
	// A collider's pose: the transform's world position and rotation and its lossy scale (no shear, as PhysX).
	internal struct ShapePose
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 scale;
		public ShapePose(Vector3 p, Quaternion r, Vector3 s) { position = p; rotation = r; scale = s; }
		public Vector3 Point(Vector3 local) { return position + rotation * Vector3.Scale(scale, local); }
		public Matrix4x4 Matrix { get { return Matrix4x4.TRS(position, rotation, scale); } }
	}

	internal static class Geometry
	{
		internal const float Eps = 1e-6f;

		internal static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }
		internal static float MaxAbs(Vector3 v) { return Mathf.Max(Mathf.Abs(v.x), Mathf.Max(Mathf.Abs(v.y), Mathf.Abs(v.z))); }

		// ---- world AABBs ----
		internal static Bounds BoxBounds(Vector3 c, Quaternion q, Vector3 e)
		{
			Vector3 ax = q * Vector3.right, ay = q * Vector3.up, az = q * Vector3.forward;
			Vector3 w = Abs(ax) * e.x + Abs(ay) * e.y + Abs(az) * e.z;
			return new Bounds(c, w * 2f);
		}
		internal static Bounds SegmentBounds(Vector3 a, Vector3 b, float r)
		{
			Bounds bb = new Bounds(a, Vector3.zero);
			bb.Encapsulate(b);
			bb.Expand(r * 2f);
			return bb;
		}

		// ---- rays (d is a unit vector; t is the distance along it) ----

		// Oriented box: no hit when the ray starts inside. The normal is that of the face entered.
		internal static bool RayBox(Vector3 o, Vector3 d, Vector3 c, Quaternion q, Vector3 e, out float t, out Vector3 normal)
		{
			t = 0f; normal = Vector3.zero;
			Quaternion iq = Quaternion.Inverse(q);
			Vector3 lo = iq * (o - c), ld = iq * d;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = -1; float sign = 0f;
			bool inside = true;
			for (int i = 0; i < 3; i++)
			{
				float oi = lo[i], di = ld[i], ei = e[i];
				if (oi < -ei || oi > ei) inside = false;
				if (Mathf.Abs(di) < 1e-9f)
				{
					if (oi < -ei || oi > ei) return false;
					continue;
				}
				float t0 = (-ei - oi) / di, t1 = (ei - oi) / di;
				float s = -1f;
				if (t0 > t1) { float x = t0; t0 = t1; t1 = x; s = 1f; }
				if (t0 > tmin) { tmin = t0; axis = i; sign = s; }
				if (t1 < tmax) tmax = t1;
				if (tmin > tmax) return false;
			}
			if (inside || axis < 0 || tmin < 0f) return false;
			t = tmin;
			Vector3 n = Vector3.zero; n[axis] = sign;
			normal = q * n;
			return true;
		}

		// Sphere: no hit when the ray starts inside.
		internal static bool RaySphere(Vector3 o, Vector3 d, Vector3 c, float r, out float t, out Vector3 normal)
		{
			t = 0f; normal = Vector3.zero;
			Vector3 m = o - c;
			float cc = Vector3.Dot(m, m) - r * r;
			if (cc < 0f) return false;
			float b = Vector3.Dot(m, d);
			if (b > 0f) return false;
			float disc = b * b - cc;
			if (disc < 0f) return false;
			t = Mathf.Max(0f, -b - Mathf.Sqrt(disc));
			Vector3 p = o + d * t;
			normal = r > 0f ? (p - c) / r : -d;
			normal = normal.normalized;
			return true;
		}

		// Capsule (segment a-b swept by r): no hit when the ray starts inside.
		internal static bool RayCapsule(Vector3 o, Vector3 d, Vector3 a, Vector3 b, float r, out float t, out Vector3 normal)
		{
			t = 0f; normal = Vector3.zero;
			if ((o - ClosestOnSegment(o, a, b)).sqrMagnitude < r * r) return false;
			float best = float.PositiveInfinity;
			Vector3 ab = b - a;
			float len2 = ab.sqrMagnitude;
			if (len2 > Eps * Eps)
			{
				// the cylinder between the caps
				float len = Mathf.Sqrt(len2);
				Vector3 axis = ab / len;
				Vector3 m = o - a;
				Vector3 dp = d - axis * Vector3.Dot(d, axis), mp = m - axis * Vector3.Dot(m, axis);
				float A = Vector3.Dot(dp, dp), B = Vector3.Dot(dp, mp), C = Vector3.Dot(mp, mp) - r * r;
				if (A > 1e-12f)
				{
					float disc = B * B - A * C;
					if (disc >= 0f)
					{
						float tc = (-B - Mathf.Sqrt(disc)) / A;
						if (tc >= 0f)
						{
							float h = Vector3.Dot(m + d * tc, axis);
							if (h >= 0f && h <= len) best = tc;
						}
					}
				}
			}
			float ts; Vector3 ns;
			if (RaySphere(o, d, a, r, out ts, out ns) && ts < best) best = ts;
			if (len2 > Eps * Eps && RaySphere(o, d, b, r, out ts, out ns) && ts < best) best = ts;
			if (float.IsPositiveInfinity(best)) return false;
			t = best;
			Vector3 p = o + d * t;
			normal = (p - ClosestOnSegment(p, a, b)).normalized;
			return true;
		}

		// Triangle (both faces; the caller culls): Möller–Trumbore with barycentrics u (v1) and v (v2).
		internal static bool RayTriangle(Vector3 o, Vector3 d, Vector3 v0, Vector3 v1, Vector3 v2, out float t, out float u, out float v)
		{
			t = u = v = 0f;
			Vector3 e1 = v1 - v0, e2 = v2 - v0;
			Vector3 p = Vector3.Cross(d, e2);
			float det = Vector3.Dot(e1, p);
			if (Mathf.Abs(det) < 1e-12f) return false;
			float inv = 1f / det;
			Vector3 s = o - v0;
			u = Vector3.Dot(s, p) * inv;
			if (u < -1e-6f || u > 1f + 1e-6f) return false;
			Vector3 qv = Vector3.Cross(s, e1);
			v = Vector3.Dot(d, qv) * inv;
			if (v < -1e-6f || u + v > 1f + 1e-6f) return false;
			t = Vector3.Dot(e2, qv) * inv;
			return t >= 0f;
		}

		// ---- closest points ----
		internal static Vector3 ClosestOnSegment(Vector3 p, Vector3 a, Vector3 b)
		{
			Vector3 ab = b - a;
			float l2 = ab.sqrMagnitude;
			if (l2 < 1e-12f) return a;
			float s = Mathf.Clamp01(Vector3.Dot(p - a, ab) / l2);
			return a + ab * s;
		}

		internal static Vector3 ClosestOnBox(Vector3 p, Vector3 c, Quaternion q, Vector3 e)
		{
			Vector3 l = Quaternion.Inverse(q) * (p - c);
			l = new Vector3(Mathf.Clamp(l.x, -e.x, e.x), Mathf.Clamp(l.y, -e.y, e.y), Mathf.Clamp(l.z, -e.z, e.z));
			return c + q * l;
		}

		internal static Vector3 ClosestOnTriangle(Vector3 p, Vector3 a, Vector3 b, Vector3 c)
		{
			Vector3 ab = b - a, ac = c - a, ap = p - a;
			float d1 = Vector3.Dot(ab, ap), d2 = Vector3.Dot(ac, ap);
			if (d1 <= 0f && d2 <= 0f) return a;
			Vector3 bp = p - b;
			float d3 = Vector3.Dot(ab, bp), d4 = Vector3.Dot(ac, bp);
			if (d3 >= 0f && d4 <= d3) return b;
			float vc = d1 * d4 - d3 * d2;
			if (vc <= 0f && d1 >= 0f && d3 <= 0f) return a + ab * (d1 / (d1 - d3));
			Vector3 cp = p - c;
			float d5 = Vector3.Dot(ab, cp), d6 = Vector3.Dot(ac, cp);
			if (d6 >= 0f && d5 <= d6) return c;
			float vb = d5 * d2 - d1 * d6;
			if (vb <= 0f && d2 >= 0f && d6 <= 0f) return a + ac * (d2 / (d2 - d6));
			float va = d3 * d6 - d5 * d4;
			if (va <= 0f && (d4 - d3) >= 0f && (d5 - d6) >= 0f) return b + (c - b) * ((d4 - d3) / ((d4 - d3) + (d5 - d6)));
			float denom = 1f / (va + vb + vc);
			return a + ab * (vb * denom) + ac * (vc * denom);
		}

		// Closest points of two segments (p1-q1, p2-q2).
		internal static void ClosestSegmentSegment(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2, out Vector3 c1, out Vector3 c2)
		{
			Vector3 d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
			float a = Vector3.Dot(d1, d1), e = Vector3.Dot(d2, d2), f = Vector3.Dot(d2, r);
			float s, t;
			if (a <= 1e-12f && e <= 1e-12f) { c1 = p1; c2 = p2; return; }
			if (a <= 1e-12f) { s = 0f; t = Mathf.Clamp01(f / e); }
			else
			{
				float c = Vector3.Dot(d1, r);
				if (e <= 1e-12f) { t = 0f; s = Mathf.Clamp01(-c / a); }
				else
				{
					float b = Vector3.Dot(d1, d2), denom = a * e - b * b;
					s = denom != 0f ? Mathf.Clamp01((b * f - c * e) / denom) : 0f;
					t = (b * s + f) / e;
					if (t < 0f) { t = 0f; s = Mathf.Clamp01(-c / a); }
					else if (t > 1f) { t = 1f; s = Mathf.Clamp01((b - c) / a); }
				}
			}
			c1 = p1 + d1 * s; c2 = p2 + d2 * t;
		}

		// Distance from a segment to an oriented box, by alternating projections (exact for convex shapes in the limit).
		internal static float SegmentBoxDistance(Vector3 a, Vector3 b, Vector3 c, Quaternion q, Vector3 e)
		{
			Vector3 p = (a + b) * 0.5f, k = p;
			for (int i = 0; i < 16; i++)
			{
				k = ClosestOnBox(p, c, q, e);
				Vector3 np = ClosestOnSegment(k, a, b);
				if ((np - p).sqrMagnitude < 1e-12f) { p = np; break; }
				p = np;
			}
			k = ClosestOnBox(p, c, q, e);
			return (p - k).magnitude;
		}

		// Separating-axis test of two oriented boxes.
		internal static bool BoxBox(Vector3 ca, Quaternion qa, Vector3 ea, Vector3 cb, Quaternion qb, Vector3 eb)
		{
			Vector3[] A = { qa * Vector3.right, qa * Vector3.up, qa * Vector3.forward };
			Vector3[] B = { qb * Vector3.right, qb * Vector3.up, qb * Vector3.forward };
			float[,] R = new float[3, 3], AR = new float[3, 3];
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 3; j++) { R[i, j] = Vector3.Dot(A[i], B[j]); AR[i, j] = Mathf.Abs(R[i, j]) + 1e-6f; }
			Vector3 d = cb - ca;
			Vector3 t = new Vector3(Vector3.Dot(d, A[0]), Vector3.Dot(d, A[1]), Vector3.Dot(d, A[2]));
			for (int i = 0; i < 3; i++)
				if (Mathf.Abs(t[i]) > ea[i] + eb[0] * AR[i, 0] + eb[1] * AR[i, 1] + eb[2] * AR[i, 2]) return false;
			for (int j = 0; j < 3; j++)
				if (Mathf.Abs(t[0] * R[0, j] + t[1] * R[1, j] + t[2] * R[2, j]) > ea[0] * AR[0, j] + ea[1] * AR[1, j] + ea[2] * AR[2, j] + eb[j]) return false;
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 3; j++)
				{
					int i1 = (i + 1) % 3, i2 = (i + 2) % 3, j1 = (j + 1) % 3, j2 = (j + 2) % 3;
					float ra = ea[i1] * AR[i2, j] + ea[i2] * AR[i1, j];
					float rb = eb[j1] * AR[i, j2] + eb[j2] * AR[i, j1];
					if (Mathf.Abs(t[i2] * R[i1, j] - t[i1] * R[i2, j]) > ra + rb) return false;
				}
			return true;
		}
	}
}
