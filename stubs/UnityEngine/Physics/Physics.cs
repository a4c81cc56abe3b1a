// Engine stand-in: Physics (raycasts, linecasts, overlaps, closest points against the live colliders), RaycastHit,
// Collision, and the per-frame trigger and collision messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's enum, this one has no Collide member, so a query cannot ask to hit triggers
	/// while queriesHitTriggers is false.
	/// </summary>
	public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1 }

	public struct RaycastHit
	{
		internal Vector3 m_Point, m_Normal;
		internal float m_Distance;
		internal int m_FaceID;
		internal Vector2 m_UV;
		internal Collider m_Collider;

		public Collider collider { get { return m_Collider; } }
		public Vector3 point { get { return m_Point; } set { m_Point = value; } }
		public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
		public float distance { get { return m_Distance; } set { m_Distance = value; } }
		public int triangleIndex { get { return m_FaceID; } }
		public Vector2 textureCoord { get { return m_UV; } }
		public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
		// Unity: the rigidbody's transform when the collider belongs to one, else the collider's.
		public Transform transform
		{
			get
			{
				Rigidbody body = rigidbody;
				if (body != null) return body.transform;
				return m_Collider != null ? m_Collider.transform : null;
			}
		}
	}

	// What OnCollisionEnter/Exit receive.
	public class Collision
	{
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = ~0;

		public static bool queriesHitTriggers { get; set; } = true;

		// ---------------- the physics scene ----------------
		static readonly List<Collider> s_Colliders = new List<Collider>();
		static readonly HashSet<(int, int)> s_Ignored = new HashSet<(int, int)>();

		internal static void Internal_Add(Collider c)
		{
			if (c.m_Listed || c.m_GameObject == null || c.m_GameObject.m_IsAsset) return;
			c.m_Listed = true;
			s_Colliders.Add(c);
		}
		internal static void Internal_Remove(Collider c)
		{
			if (!c.m_Listed) return;
			c.m_Listed = false;
			s_Colliders.Remove(c);
		}
		internal static void Internal_Forget(Collider c)
		{
			if (s_Ignored.Count > 0) s_Ignored.RemoveWhere(k => k.Item1 == c.m_InstanceID || k.Item2 == c.m_InstanceID);
		}

		static (int, int) Key(Collider a, Collider b) { int x = a.m_InstanceID, y = b.m_InstanceID; return x < y ? (x, y) : (y, x); }

		// The colliders that queries see: enabled, on active objects.
		internal static List<Collider> Internal_Live()
		{
			List<Collider> l = new List<Collider>(s_Colliders.Count);
			foreach (Collider c in s_Colliders) if (c.Internal_Live) l.Add(c);
			return l;
		}

		static bool Passes(Collider c, int layerMask, QueryTriggerInteraction q)
		{
			if (((1 << c.m_GameObject.m_Layer) & layerMask) == 0) return false;
			if (c.m_IsTrigger)
			{
				if (q == QueryTriggerInteraction.Ignore) return false;
				if (q == QueryTriggerInteraction.UseGlobal && !queriesHitTriggers) return false;
			}
			return true;
		}

		// One hit per collider within maxDistance, nearest first.
		internal static List<RaycastHit> Internal_Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, QueryTriggerInteraction q, bool nearestOnly)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			if (direction.sqrMagnitude < 1e-12f || !(maxDistance >= 0f)) return hits;
			Vector3 d = direction.normalized;
			float limit = maxDistance;
			foreach (Collider c in Internal_Live())
			{
				if (!Passes(c, layerMask, q)) continue;
				c.Internal_EnsureFitted();
				RaycastHit h;
				if (!c.Internal_Raycast(origin, d, limit, out h)) continue;
				if (nearestOnly)
				{
					if (hits.Count == 0) hits.Add(h); else if (h.m_Distance < hits[0].m_Distance) hits[0] = h;
					limit = hits[0].m_Distance;
				}
				else hits.Add(h);
			}
			if (hits.Count > 1) StableSortByDistance(hits);
			return hits;
		}
		static void StableSortByDistance(List<RaycastHit> hits)
		{
			for (int i = 1; i < hits.Count; i++)
			{
				RaycastHit h = hits[i];
				int j = i - 1;
				while (j >= 0 && hits[j].m_Distance > h.m_Distance) { hits[j + 1] = hits[j]; j--; }
				hits[j + 1] = h;
			}
		}

		// ---------------- Raycast ----------------
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			return Internal_Cast(origin, direction, maxDistance, layerMask, queryTriggerInteraction, true).Count > 0;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			List<RaycastHit> hits = Internal_Cast(origin, direction, maxDistance, layerMask, queryTriggerInteraction, true);
			hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
			return hits.Count > 0;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
		}

		// ---------------- RaycastAll (nearest first) ----------------
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			return Internal_Cast(origin, direction, maxDistance, layerMask, queryTriggerInteraction, false).ToArray();
		}
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			return RaycastAll(ray.origin, ray.direction, maxDistance, layerMask, queryTriggerInteraction);
		}

		// ---------------- Linecast ----------------
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			Vector3 dir = end - start;
			return Raycast(start, dir, out hitInfo, dir.magnitude, layerMask, queryTriggerInteraction);
		}

		// ---------------- overlaps and closest points ----------------
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			List<Collider> found = new List<Collider>();
			Bounds probe = new Bounds(position, Vector3.one * (radius * 2f));
			foreach (Collider c in Internal_Live())
			{
				if (!Passes(c, layerMask, queryTriggerInteraction)) continue;
				c.Internal_EnsureFitted();
				ShapePose p = c.Internal_Pose;
				if (!c.Internal_Bounds(p).Intersects(probe)) continue;
				if (c.Internal_Distance(position, p) <= radius) found.Add(c);
			}
			return found.ToArray();
		}

		// The point of the collider nearest to `point`, with the collider placed at position/rotation (its scale kept).
		public static Vector3 ClosestPoint(Vector3 point, Collider collider, Vector3 position, Quaternion rotation)
		{
			if (collider == null) return point;
			collider.Internal_EnsureFitted();
			return collider.Internal_ClosestPoint(point, new ShapePose(position, rotation, collider.transform.lossyScale));
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
		{
			if (collider1 == null || collider2 == null) return;
			if (ignore) s_Ignored.Add(Key(collider1, collider2)); else s_Ignored.Remove(Key(collider1, collider2));
		}

		// ---------------- trigger and collision messages ----------------
		class Contact { public Collider a, b; public bool trigger; }
		static readonly Dictionary<(int, int), Contact> s_Contacts = new Dictionary<(int, int), Contact>();

		// Once a frame: OnTriggerEnter/Exit(Collider) and OnCollisionEnter/Exit(Collision) for the pairs whose
		// shapes began or stopped overlapping. Unity reports a pair only when a rigidbody takes part: triggers with
		// any rigidbody (kinematic too), solid pairs with a non-kinematic one. A pair that stops counting because a
		// collider was disabled, deactivated or destroyed leaves without an exit message, as in Unity.
		internal static void Internal_Step()
		{
			List<Collider> live = Internal_Live();
			int n = live.Count;
			Rigidbody[] bodies = new Rigidbody[n];
			bool anyBody = false;
			for (int i = 0; i < n; i++) { bodies[i] = live[i].attachedRigidbody; if (bodies[i] != null) anyBody = true; }
			Dictionary<(int, int), Contact> now = new Dictionary<(int, int), Contact>();
			if (anyBody)
			{
				Bounds[] bounds = new Bounds[n];
				for (int i = 0; i < n; i++) { live[i].Internal_EnsureFitted(); bounds[i] = live[i].Internal_Bounds(live[i].Internal_Pose); }
				for (int i = 0; i < n; i++)
				{
					if (bodies[i] == null) continue;
					for (int j = 0; j < n; j++)
					{
						if (j == i || (bodies[j] != null && j < i)) continue;
						Collider a = live[i], b = live[j];
						if (bodies[j] == bodies[i]) continue;
						bool trigger = a.m_IsTrigger || b.m_IsTrigger;
						if (!trigger && bodies[i].m_IsKinematic && (bodies[j] == null || bodies[j].m_IsKinematic)) continue;
						(int, int) key = Key(a, b);
						if (s_Ignored.Contains(key) || !bounds[i].Intersects(bounds[j]) || !Overlap(a, b)) continue;
						now[key] = new Contact { a = a, b = b, trigger = trigger };
					}
				}
			}
			List<(Contact c, bool enter)> events = new List<(Contact, bool)>();
			foreach (var kv in now)
			{
				Contact old;
				if (!s_Contacts.TryGetValue(kv.Key, out old) || old.trigger != kv.Value.trigger) events.Add((kv.Value, true));
			}
			foreach (var kv in s_Contacts)
			{
				Contact c = kv.Value;
				if (now.ContainsKey(kv.Key) && now[kv.Key].trigger == c.trigger) continue;
				if (!c.a.Internal_Live || !c.b.Internal_Live) continue;
				if (StillCounts(c)) events.Add((c, false));
			}
			s_Contacts.Clear();
			foreach (var kv in now) s_Contacts[kv.Key] = kv.Value;
			foreach (var e in events) Send(e.c, e.enter);
		}

		// A pair that is still eligible (so its end is a real separation, worth an exit message).
		static bool StillCounts(Contact c)
		{
			Rigidbody ra = c.a.attachedRigidbody, rb = c.b.attachedRigidbody;
			if (ra == null && rb == null || ra == rb) return false;
			bool trigger = c.a.m_IsTrigger || c.b.m_IsTrigger;
			if (trigger != c.trigger || s_Ignored.Contains(Key(c.a, c.b))) return false;
			if (!trigger && (ra == null || ra.m_IsKinematic) && (rb == null || rb.m_IsKinematic)) return false;
			return true;
		}

		static void Send(Contact c, bool enter)
		{
			string name = c.trigger ? (enter ? "OnTriggerEnter" : "OnTriggerExit") : (enter ? "OnCollisionEnter" : "OnCollisionExit");
			SendTo(c.a, c.b, name, c.trigger);
			SendTo(c.b, c.a, name, c.trigger);
		}
		static void SendTo(Collider self, Collider other, string name, bool trigger)
		{
			if (self.m_Destroyed || self.m_GameObject == null || self.m_GameObject.m_Destroyed) return;
			object arg = other;
			// This Collision carries no data, unlike Unity's, which gives the other collider, the
			// contact points and the relative velocity.
			if (!trigger) arg = new Collision();
			GameObject go = self.m_GameObject;
			Player.SendEngineMessage(go, name, arg);
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.m_GameObject != go && !body.m_GameObject.m_Destroyed) Player.SendEngineMessage(body.m_GameObject, name, arg);
		}

		// Whether two collider shapes overlap (touching counts). Concave meshes are taken by their bounds, except
		// against spheres, which are tested against the triangles.
		internal static bool Overlap(Collider a, Collider b)
		{
			ShapePose pa = a.Internal_Pose, pb = b.Internal_Pose;
			if (a is MeshCollider && !(b is MeshCollider)) { Collider t = a; a = b; b = t; ShapePose tp = pa; pa = pb; pb = tp; }
			BoxCollider boxA = a as BoxCollider, boxB = b as BoxCollider;
			Vector3 a0, a1, b0, b1; float ra, rb;
			bool segA = a.Internal_Segment(pa, out a0, out a1, out ra), segB = b.Internal_Segment(pb, out b0, out b1, out rb);
			Vector3 ca, ea, cb, eb; Quaternion qa, qb;
			if (b is MeshCollider)
			{
				if (segA && (a0 - a1).sqrMagnitude < 1e-12f) return b.Internal_Distance(a0, pb) <= ra;
				return true;    // the bounds already overlap
			}
			if (boxA != null && boxB != null)
			{
				boxA.Internal_World(pa, out ca, out qa, out ea);
				boxB.Internal_World(pb, out cb, out qb, out eb);
				return Geometry.BoxBox(ca, qa, ea, cb, qb, eb);
			}
			if (segA && segB)
			{
				Vector3 x, y;
				Geometry.ClosestSegmentSegment(a0, a1, b0, b1, out x, out y);
				return (x - y).magnitude <= ra + rb;
			}
			if (boxA != null && segB) { boxA.Internal_World(pa, out ca, out qa, out ea); return Geometry.SegmentBoxDistance(b0, b1, ca, qa, ea) <= rb; }
			if (boxB != null && segA) { boxB.Internal_World(pb, out cb, out qb, out eb); return Geometry.SegmentBoxDistance(a0, a1, cb, qb, eb) <= ra; }
			// Other pairs of shapes count as overlapping once their bounds meet. Unity tests their
			// exact shapes instead.
			return true;
		}
	}
}
