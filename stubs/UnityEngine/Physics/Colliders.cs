// Engine stand-in: Collider, BoxCollider, SphereCollider, CapsuleCollider, MeshCollider and Rigidbody, with
// real shapes in world space (the transform's position, rotation and lossy scale, as PhysX sees them).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Derives from Behaviour in this stub; Unity's Collider derives from Component and declares
	/// enabled itself, so what Behaviour adds (isActiveAndEnabled) exists only here.
	/// </summary>
	public class Collider : Behaviour
	{
		internal bool m_IsTrigger;
		internal bool m_Fitted;                 // sized to the object's mesh, or set by code (Unity does it once, when added)
		[NonSerialized] internal bool m_Listed; // in the physics scene (enabled on an active object)

		public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

		public Rigidbody attachedRigidbody { get { return m_GameObject != null ? m_GameObject.GetComponentInParent<Rigidbody>() : null; } }

		// Unity reports empty bounds for a collider that is disabled or on an inactive object.
		public Bounds bounds
		{
			get
			{
				if (!Internal_Live) return new Bounds(Vector3.zero, Vector3.zero);
				Internal_EnsureFitted();
				return Internal_Bounds(Internal_Pose);
			}
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			if (!Internal_Live || ray.direction.sqrMagnitude < 1e-12f || !(maxDistance >= 0f)) return false;
			Internal_EnsureFitted();
			return Internal_Raycast(ray.origin, ray.direction, maxDistance, out hitInfo);
		}

		public Vector3 ClosestPoint(Vector3 position)
		{
			if (!Internal_Live) return position;
			Internal_EnsureFitted();
			return Internal_ClosestPoint(position, Internal_Pose);
		}

		public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }

		// ---- engine side ----
		internal bool Internal_Live { get { return !m_Destroyed && m_Enabled && m_GameObject != null && !m_GameObject.m_IsAsset && m_GameObject.activeInHierarchy; } }
		internal ShapePose Internal_Pose { get { Transform t = transform; return new ShapePose(t.position, t.rotation, t.lossyScale); } }

		internal override void Internal_Awake() { Internal_EnsureFitted(); }
		internal override void Internal_OnEnable() { Physics.Internal_Add(this); }
		internal override void Internal_OnDisable() { Physics.Internal_Remove(this); }
		internal override void Internal_OnDestroy() { Physics.Internal_Remove(this); Physics.Internal_Forget(this); }

		internal void Internal_EnsureFitted()
		{
			if (m_Fitted || m_GameObject == null) return;
			m_Fitted = true;
			Bounds b;
			if (Internal_LocalRenderBounds(out b)) Internal_Fit(b);
		}
		internal virtual void Internal_Fit(Bounds local) { }

		// The local bounds of the object's renderer (its mesh, text or sprite), else of its MeshFilter's mesh:
		// what Unity fits a new collider to.
		internal bool Internal_LocalRenderBounds(out Bounds b)
		{
			Renderer r = m_GameObject.GetComponent<Renderer>();
			if (r != null && r.Internal_LocalBounds(out b)) return true;
			MeshFilter mf = m_GameObject.GetComponent<MeshFilter>();
			if (mf != null && mf.sharedMesh != null) { b = mf.sharedMesh.bounds; return true; }
			b = new Bounds();
			return false;
		}

		// Spheres and capsules are a segment swept by a radius (a sphere's segment is a point).
		internal virtual bool Internal_Segment(ShapePose p, out Vector3 a, out Vector3 b, out float r) { a = b = p.position; r = 0f; return false; }

		internal virtual Bounds Internal_Bounds(ShapePose p)
		{
			Vector3 a, b; float r;
			if (!Internal_Segment(p, out a, out b, out r)) return new Bounds(p.position, Vector3.zero);
			return Geometry.SegmentBounds(a, b, r);
		}
		internal virtual bool Internal_Raycast(Vector3 o, Vector3 d, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 a, b, n; float r, t;
			if (!Internal_Segment(Internal_Pose, out a, out b, out r)) return false;
			bool ok = (a - b).sqrMagnitude < 1e-12f ? Geometry.RaySphere(o, d, a, r, out t, out n) : Geometry.RayCapsule(o, d, a, b, r, out t, out n);
			if (!ok || t > maxDistance) return false;
			hit = Internal_Hit(o, d, t, n);
			return true;
		}
		internal virtual Vector3 Internal_ClosestPoint(Vector3 point, ShapePose p)
		{
			Vector3 a, b; float r;
			if (!Internal_Segment(p, out a, out b, out r)) return point;
			Vector3 s = Geometry.ClosestOnSegment(point, a, b);
			Vector3 off = point - s;
			return off.magnitude <= r ? point : s + off.normalized * r;
		}
		// Distance from a point to the shape (0 inside a solid shape).
		internal virtual float Internal_Distance(Vector3 point, ShapePose p) { return (Internal_ClosestPoint(point, p) - point).magnitude; }

		internal RaycastHit Internal_Hit(Vector3 o, Vector3 d, float t, Vector3 n)
		{
			RaycastHit h = new RaycastHit();
			h.m_Point = o + d * t; h.m_Normal = n; h.m_Distance = t; h.m_Collider = this; h.m_FaceID = -1;
			return h;
		}
	}

	public class BoxCollider : Collider
	{
		internal Vector3 m_Center = Vector3.zero;
		internal Vector3 m_Size = Vector3.one;

		public Vector3 center { get { Internal_EnsureFitted(); return m_Center; } set { m_Fitted = true; m_Center = value; } }
		public Vector3 size { get { Internal_EnsureFitted(); return m_Size; } set { m_Fitted = true; m_Size = value; } }

		internal override void Internal_Fit(Bounds local) { m_Center = local.center; m_Size = local.size; }

		internal void Internal_World(ShapePose p, out Vector3 c, out Quaternion q, out Vector3 e)
		{
			c = p.Point(m_Center); q = p.rotation; e = Geometry.Abs(Vector3.Scale(p.scale, m_Size * 0.5f));
		}
		internal override Bounds Internal_Bounds(ShapePose p)
		{
			Vector3 c, e; Quaternion q;
			Internal_World(p, out c, out q, out e);
			return Geometry.BoxBounds(c, q, e);
		}
		internal override bool Internal_Raycast(Vector3 o, Vector3 d, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 c, e, n; Quaternion q; float t;
			Internal_World(Internal_Pose, out c, out q, out e);
			if (!Geometry.RayBox(o, d, c, q, e, out t, out n) || t > maxDistance) return false;
			hit = Internal_Hit(o, d, t, n);
			return true;
		}
		internal override Vector3 Internal_ClosestPoint(Vector3 point, ShapePose p)
		{
			Vector3 c, e; Quaternion q;
			Internal_World(p, out c, out q, out e);
			return Geometry.ClosestOnBox(point, c, q, e);
		}
	}

	public class SphereCollider : Collider
	{
		internal Vector3 m_Center = Vector3.zero;
		internal float m_Radius = 0.5f;

		public Vector3 center { get { Internal_EnsureFitted(); return m_Center; } set { m_Fitted = true; m_Center = value; } }
		public float radius { get { Internal_EnsureFitted(); return m_Radius; } set { m_Fitted = true; m_Radius = value; } }

		internal override void Internal_Fit(Bounds local)
		{
			m_Center = local.center;
			Vector3 e = local.extents;
			m_Radius = Mathf.Max(e.x, Mathf.Max(e.y, e.z));
		}
		internal override bool Internal_Segment(ShapePose p, out Vector3 a, out Vector3 b, out float r)
		{
			a = b = p.Point(m_Center);
			r = Mathf.Abs(m_Radius) * Geometry.MaxAbs(p.scale);
			return true;
		}
	}

	public class CapsuleCollider : Collider
	{
		internal Vector3 m_Center = Vector3.zero;
		internal float m_Radius = 0.5f;
		internal float m_Height = 2f;
		internal int m_Direction = 1;

		public Vector3 center { get { Internal_EnsureFitted(); return m_Center; } set { m_Fitted = true; m_Center = value; } }
		public float radius { get { Internal_EnsureFitted(); return m_Radius; } set { m_Fitted = true; m_Radius = value; } }
		public float height { get { Internal_EnsureFitted(); return m_Height; } set { m_Fitted = true; m_Height = value; } }
		public int direction { get { return m_Direction; } set { m_Direction = value; } }

		internal override void Internal_Fit(Bounds local)
		{
			m_Center = local.center;
			Vector3 e = local.extents;
			int d = Mathf.Clamp(m_Direction, 0, 2);
			m_Height = e[d] * 2f;
			m_Radius = Mathf.Max(e[(d + 1) % 3], e[(d + 2) % 3]);
		}
		internal override bool Internal_Segment(ShapePose p, out Vector3 a, out Vector3 b, out float r)
		{
			int d = Mathf.Clamp(m_Direction, 0, 2);
			Vector3 s = Geometry.Abs(p.scale);
			r = Mathf.Abs(m_Radius) * Mathf.Max(s[(d + 1) % 3], s[(d + 2) % 3]);
			float half = Mathf.Max(0f, Mathf.Abs(m_Height) * s[d] * 0.5f - r);
			Vector3 axis = Vector3.zero; axis[d] = 1f;
			Vector3 c = p.Point(m_Center);
			axis = p.rotation * axis;
			a = c - axis * half; b = c + axis * half;
			return true;
		}
	}

	public class MeshCollider : Collider
	{
		internal Mesh m_Mesh;
		internal bool m_Convex;

		// The mesh data as last read (per mesh version) and its vertices in world space (per pose).
		[NonSerialized] Mesh m_CachedMesh;
		[NonSerialized] int m_CachedVersion;
		[NonSerialized] Vector3[] m_Local;
		[NonSerialized] int[] m_Tris;
		[NonSerialized] Vector3 m_Min, m_Max;
		[NonSerialized] Vector3[] m_World;
		[NonSerialized] ShapePose m_WorldPose;

		// Unity gives a new MeshCollider the MeshFilter's mesh of its object; assigning sharedMesh replaces it.
		public Mesh sharedMesh { get { Internal_EnsureFitted(); return m_Mesh ? m_Mesh : null; } set { m_Fitted = true; m_Mesh = value; } }
		public bool convex { get { return m_Convex; } set { m_Convex = value; } }

		internal override void Internal_Fit(Bounds local)
		{
			MeshFilter mf = m_GameObject.GetComponent<MeshFilter>();
			if (mf != null) m_Mesh = mf.sharedMesh;
		}

		bool Local()
		{
			Mesh m = m_Mesh;
			if (m == null) { m_CachedMesh = null; m_Local = null; return false; }
			if (!ReferenceEquals(m, m_CachedMesh) || m.m_Version != m_CachedVersion || m_Local == null)
			{
				m_CachedMesh = m; m_CachedVersion = m.m_Version;
				m_Local = m.vertices; m_Tris = m.triangles; m_World = null;
				m_Min = m_Max = Vector3.zero;
				if (m_Local.Length > 0)
				{
					m_Min = m_Max = m_Local[0];
					foreach (Vector3 v in m_Local) { m_Min = Vector3.Min(m_Min, v); m_Max = Vector3.Max(m_Max, v); }
				}
			}
			return m_Local.Length > 0 && m_Tris.Length >= 3;
		}

		// The mesh's vertices in world space; sign is -1 when the pose mirrors (the front faces flip with it).
		internal bool Internal_WorldMesh(ShapePose p, out Vector3[] world, out int[] tris, out float sign)
		{
			world = null; tris = null; sign = 1f;
			if (!Local()) return false;
			if (m_World == null || !(m_WorldPose.position.Equals(p.position) && m_WorldPose.rotation.Equals(p.rotation) && m_WorldPose.scale.Equals(p.scale)))
			{
				Matrix4x4 mat = p.Matrix;
				Vector3[] w = new Vector3[m_Local.Length];
				for (int i = 0; i < w.Length; i++) w[i] = mat.MultiplyPoint3x4(m_Local[i]);
				m_World = w; m_WorldPose = p;
			}
			world = m_World; tris = m_Tris;
			sign = p.scale.x * p.scale.y * p.scale.z < 0f ? -1f : 1f;
			return true;
		}

		// The local bounds of the vertices, carried through the pose (PhysX's bounds of a mesh shape).
		internal bool Internal_LocalBox(ShapePose p, out Vector3 c, out Quaternion q, out Vector3 e)
		{
			c = p.position; q = p.rotation; e = Vector3.zero;
			if (!Local()) return false;
			c = p.Point((m_Min + m_Max) * 0.5f);
			e = Geometry.Abs(Vector3.Scale(p.scale, (m_Max - m_Min) * 0.5f));
			return true;
		}

		internal override Bounds Internal_Bounds(ShapePose p)
		{
			Vector3 c, e; Quaternion q;
			if (!Internal_LocalBox(p, out c, out q, out e)) return new Bounds(Vector3.zero, Vector3.zero);
			return Geometry.BoxBounds(c, q, e);
		}

		// Front faces only (the triangle's winding faces the ray), as Unity's queries with queriesHitBackfaces off.
		internal override bool Internal_Raycast(Vector3 o, Vector3 d, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			ShapePose p = Internal_Pose;
			Vector3 bc, be, bn; Quaternion bq; float bt;
			if (!Internal_LocalBox(p, out bc, out bq, out be)) return false;
			Vector3 lo = Quaternion.Inverse(bq) * (o - bc);
			be += Vector3.one * 1e-4f;
			bool startsIn = Mathf.Abs(lo.x) <= be.x && Mathf.Abs(lo.y) <= be.y && Mathf.Abs(lo.z) <= be.z;
			if (!startsIn && (!Geometry.RayBox(o, d, bc, bq, be, out bt, out bn) || bt > maxDistance)) return false;
			Vector3[] w; int[] tris; float sign;
			if (!Internal_WorldMesh(p, out w, out tris, out sign)) return false;
			float best = maxDistance; int bestTri = -1; float bu = 0f, bv = 0f; Vector3 bestN = Vector3.zero;
			for (int i = 0; i + 2 < tris.Length; i += 3)
			{
				int i0 = tris[i], i1 = tris[i + 1], i2 = tris[i + 2];
				if ((uint)i0 >= (uint)w.Length || (uint)i1 >= (uint)w.Length || (uint)i2 >= (uint)w.Length) continue;
				Vector3 a = w[i0], b = w[i1], c = w[i2];
				Vector3 n = Vector3.Cross(b - a, c - a) * sign;
				// A convex collider is a solid hull: its faces are hit from either side.
				if (Vector3.Dot(n, d) >= 0f) { if (!m_Convex) continue; n = -n; }
				float t, u, v;
				if (!Geometry.RayTriangle(o, d, a, b, c, out t, out u, out v) || t > best) continue;
				best = t; bestTri = i / 3; bu = u; bv = v; bestN = n;
			}
			if (bestTri < 0) return false;
			hit = Internal_Hit(o, d, best, bestN.normalized);
			hit.m_FaceID = bestTri;
			Vector2[] uv = m_Mesh.uv;
			if (uv != null && uv.Length == w.Length)
			{
				int k = bestTri * 3;
				hit.m_UV = uv[tris[k]] * (1f - bu - bv) + uv[tris[k + 1]] * bu + uv[tris[k + 2]] * bv;
			}
			return true;
		}

		// Unity answers ClosestPoint for convex mesh colliders only; a concave one gives the point back.
		internal override Vector3 Internal_ClosestPoint(Vector3 point, ShapePose p)
		{
			if (!m_Convex) return point;
			Vector3[] w; int[] tris; float sign;
			if (!Internal_WorldMesh(p, out w, out tris, out sign)) return point;
			bool inside = true;
			Vector3 best = point; float bestD = float.PositiveInfinity;
			for (int i = 0; i + 2 < tris.Length; i += 3)
			{
				Vector3 a = w[tris[i]], b = w[tris[i + 1]], c = w[tris[i + 2]];
				if (Vector3.Dot(Vector3.Cross(b - a, c - a) * sign, point - a) > 0f) inside = false;
				Vector3 q = Geometry.ClosestOnTriangle(point, a, b, c);
				float dd = (q - point).sqrMagnitude;
				if (dd < bestD) { bestD = dd; best = q; }
			}
			return inside ? point : best;
		}

		// Distance to the surface (a concave mesh is a shell; a convex one is solid).
		internal override float Internal_Distance(Vector3 point, ShapePose p)
		{
			if (m_Convex) return (Internal_ClosestPoint(point, p) - point).magnitude;
			Vector3[] w; int[] tris; float sign;
			if (!Internal_WorldMesh(p, out w, out tris, out sign)) return float.PositiveInfinity;
			float best = float.PositiveInfinity;
			for (int i = 0; i + 2 < tris.Length; i += 3)
			{
				float dd = (Geometry.ClosestOnTriangle(point, w[tris[i]], w[tris[i + 1]], w[tris[i + 2]]) - point).sqrMagnitude;
				if (dd < best) best = dd;
			}
			return Mathf.Sqrt(best);
		}
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		/// <summary>
		/// Only FreezeRotation is defined here; Unity's enum also has None, the per-axis
		/// FreezePosition and FreezeRotation flags, FreezePosition and FreezeAll, so only this flag
		/// can be set or tested.
		/// </summary>
		FreezeRotation = 112
	}

	// Holds its settings; it only takes part in trigger and collision messages (nothing is simulated).
	public class Rigidbody : Component
	{
		internal bool m_IsKinematic;
		internal bool m_UseGravity = true;
		internal RigidbodyConstraints m_Constraints;

		public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }
		public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
		public bool freezeRotation
		{
			get { return (m_Constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
			set { m_Constraints = value ? m_Constraints | RigidbodyConstraints.FreezeRotation : m_Constraints & ~RigidbodyConstraints.FreezeRotation; }
		}
		/// <summary>
		/// Empty here, unlike Unity, which wakes a sleeping body; with nothing simulated, there is
		/// no sleep state to change.
		/// </summary>
		public void WakeUp() { }
	}
}
