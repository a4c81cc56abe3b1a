// Stand-in of Mesh Maker's CSG (MeshMakerNamespace): the members src/ calls, written from those callers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MeshMakerNamespace
{
	// A boolean operation between the meshes of two objects (productinfopannel.CreateWallMask cuts a
	// product's mask box out of a wall). PerformCSG works on both meshes in world space with a BSP
	// tree, and returns a new object in the Target's place (same parent, position, rotation and
	// scale) with a MeshFilter and MeshRenderer holding the result. keepSubmeshes: the Target's
	// faces keep their submeshes and materials and the Brush's faces follow in submeshes of their
	// own (with customMaterial when useCustomMaterial); else the result is one submesh.
	// hideGameObjects switches the renderers of Target and Brush off.
	public class CSG
	{
		public enum Operation { Subtract, Union }

		public static float EPSILON = 1e-5f;

		public GameObject Brush;
		public GameObject Target;
		public Operation OperationType = Operation.Subtract;
		public Material customMaterial;
		public bool useCustomMaterial;
		public bool hideGameObjects;
		public bool keepSubmeshes = true;

		public GameObject PerformCSG()
		{
			if (Target == null || Brush == null)
				throw new InvalidOperationException("CSG needs a Target and a Brush");
			MeshFilter tf = Target.GetComponent<MeshFilter>(), bf = Brush.GetComponent<MeshFilter>();
			if (tf == null || tf.sharedMesh == null || bf == null || bf.sharedMesh == null)
				throw new InvalidOperationException("CSG needs a mesh on the Target and on the Brush");

			int targetSubs = Math.Max(1, tf.sharedMesh.subMeshCount);
			List<Poly> a = Polys(tf.sharedMesh, Target.transform, 0);
			List<Poly> b = Polys(bf.sharedMesh, Brush.transform, targetSubs);
			Node na = new Node(a), nb = new Node(b);
			switch (OperationType)
			{
				case Operation.Subtract:
					na.Invert(); na.ClipTo(nb); nb.ClipTo(na); nb.Invert(); nb.ClipTo(na); nb.Invert();
					na.Build(nb.AllPolygons()); na.Invert();
					break;
				case Operation.Union:
					na.ClipTo(nb); nb.ClipTo(na); nb.Invert(); nb.ClipTo(na); nb.Invert();
					na.Build(nb.AllPolygons());
					break;
				default:
					na.Invert(); nb.ClipTo(na); nb.Invert(); na.ClipTo(nb); nb.ClipTo(na);
					na.Build(nb.AllPolygons()); na.Invert();
					break;
			}
			List<Poly> result = na.AllPolygons();

			// Materials of the result's submeshes.
			Material[] targetMats = RendererMaterials(Target);
			Material[] brushMats = RendererMaterials(Brush);
			int brushSubs = Math.Max(1, bf.sharedMesh.subMeshCount);
			List<Material> mats = new List<Material>();
			if (keepSubmeshes)
			{
				for (int i = 0; i < targetSubs; i++)
					mats.Add(i < targetMats.Length ? targetMats[i] : (targetMats.Length > 0 ? targetMats[targetMats.Length - 1] : null));
				for (int i = 0; i < brushSubs; i++)
					mats.Add(useCustomMaterial ? customMaterial : (i < brushMats.Length ? brushMats[i] : (brushMats.Length > 0 ? brushMats[brushMats.Length - 1] : null)));
			}
			else
				mats.Add(useCustomMaterial ? customMaterial : (targetMats.Length > 0 ? targetMats[0] : null));

			Transform tt = Target.transform;
			int subCount = mats.Count;
			List<Vector3> verts = new List<Vector3>();
			List<Vector2> uvs = new List<Vector2>();
			List<int>[] tris = new List<int>[subCount];
			for (int i = 0; i < subCount; i++) tris[i] = new List<int>();
			foreach (Poly p in result)
			{
				int sub = keepSubmeshes ? Mathf.Clamp(p.sub, 0, subCount - 1) : 0;
				int first = verts.Count;
				foreach (Vert v in p.verts)
				{
					verts.Add(tt.InverseTransformPoint(v.pos.ToVector3()));
					uvs.Add(v.uv);
				}
				for (int i = 1; i + 1 < p.verts.Count; i++)
				{
					tris[sub].Add(first); tris[sub].Add(first + i); tris[sub].Add(first + i + 1);
				}
			}
			Mesh mesh = new Mesh();
			mesh.name = tf.sharedMesh.name + " (CSG)";
			mesh.vertices = verts.ToArray();
			mesh.uv = uvs.ToArray();
			mesh.subMeshCount = subCount;
			for (int i = 0; i < subCount; i++)
				mesh.SetTriangles(tris[i].ToArray(), i);
			mesh.RecalculateNormals();
			mesh.RecalculateBounds();

			GameObject go = new GameObject(Target.name + " (CSG)");
			go.layer = Target.layer;
			go.transform.parent = tt.parent;
			go.transform.localPosition = tt.localPosition;
			go.transform.localRotation = tt.localRotation;
			go.transform.localScale = tt.localScale;
			go.AddComponent<MeshFilter>().sharedMesh = mesh;
			go.AddComponent<MeshRenderer>().sharedMaterials = mats.ToArray();

			if (hideGameObjects)
			{
				foreach (Renderer r in Target.GetComponents<Renderer>()) r.enabled = false;
				foreach (Renderer r in Brush.GetComponents<Renderer>()) r.enabled = false;
			}
			return go;
		}

		static Material[] RendererMaterials(GameObject go)
		{
			Renderer r = go.GetComponent<Renderer>();
			return r != null && r.sharedMaterials != null ? r.sharedMaterials : new Material[0];
		}

		static List<Poly> Polys(Mesh mesh, Transform t, int subOffset)
		{
			Vector3[] v = mesh.vertices;
			Vector2[] uv = mesh.uv;
			bool hasUv = uv != null && uv.Length == v.Length;
			List<Poly> list = new List<Poly>();
			int subs = Math.Max(1, mesh.subMeshCount);
			for (int s = 0; s < subs; s++)
			{
				int[] tri = mesh.GetTriangles(s);
				for (int i = 0; i + 2 < tri.Length; i += 3)
				{
					List<Vert> pv = new List<Vert>(3);
					for (int k = 0; k < 3; k++)
					{
						int idx = tri[i + k];
						pv.Add(new Vert(D3.Of(t.TransformPoint(v[idx])), hasUv ? uv[idx] : Vector2.zero));
					}
					Poly p = Poly.Make(pv, s + subOffset);
					if (p != null)
						list.Add(p);
				}
			}
			return list;
		}

		// ---- the BSP machinery ----

		struct D3
		{
			public double x, y, z;
			public D3(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
			public static D3 Of(Vector3 v) { return new D3(v.x, v.y, v.z); }
			public Vector3 ToVector3() { return new Vector3((float)x, (float)y, (float)z); }
			public static D3 operator -(D3 a, D3 b) { return new D3(a.x - b.x, a.y - b.y, a.z - b.z); }
			public static D3 operator +(D3 a, D3 b) { return new D3(a.x + b.x, a.y + b.y, a.z + b.z); }
			public static D3 operator *(D3 a, double k) { return new D3(a.x * k, a.y * k, a.z * k); }
			public static double Dot(D3 a, D3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
			public static D3 Cross(D3 a, D3 b) { return new D3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
			public double Length { get { return Math.Sqrt(Dot(this, this)); } }
		}

		sealed class Vert
		{
			public D3 pos;
			public Vector2 uv;
			public Vert(D3 pos, Vector2 uv) { this.pos = pos; this.uv = uv; }
			public Vert Lerp(Vert o, double t)
			{
				return new Vert(pos + (o.pos - pos) * t, Vector2.Lerp(uv, o.uv, (float)t));
			}
		}

		sealed class PlaneD
		{
			public D3 n;
			public double w;

			public static PlaneD FromPoints(D3 a, D3 b, D3 c)
			{
				D3 n = D3.Cross(b - a, c - a);
				double len = n.Length;
				if (len < 1e-12)
					return null;
				n = n * (1.0 / len);
				return new PlaneD { n = n, w = D3.Dot(n, a) };
			}

			public PlaneD Flipped() { return new PlaneD { n = n * -1.0, w = -w }; }

			const int Coplanar = 0, Front = 1, Back = 2, Spanning = 3;

			public void Split(Poly poly, List<Poly> coplanarFront, List<Poly> coplanarBack, List<Poly> front, List<Poly> back)
			{
				double eps = EPSILON;
				int polyType = 0;
				int[] types = new int[poly.verts.Count];
				for (int i = 0; i < poly.verts.Count; i++)
				{
					double t = D3.Dot(n, poly.verts[i].pos) - w;
					int type = t < -eps ? Back : (t > eps ? Front : Coplanar);
					polyType |= type;
					types[i] = type;
				}
				switch (polyType)
				{
					case Coplanar:
						(D3.Dot(n, poly.plane.n) > 0 ? coplanarFront : coplanarBack).Add(poly);
						break;
					case Front:
						front.Add(poly);
						break;
					case Back:
						back.Add(poly);
						break;
					default:
						List<Vert> f = new List<Vert>(), b = new List<Vert>();
						int count = poly.verts.Count;
						for (int i = 0; i < count; i++)
						{
							int j = (i + 1) % count;
							int ti = types[i], tj = types[j];
							Vert vi = poly.verts[i], vj = poly.verts[j];
							if (ti != Back) f.Add(vi);
							if (ti != Front) b.Add(ti != Back ? new Vert(vi.pos, vi.uv) : vi);
							if ((ti | tj) == Spanning)
							{
								double t = (w - D3.Dot(n, vi.pos)) / D3.Dot(n, vj.pos - vi.pos);
								Vert v = vi.Lerp(vj, t);
								f.Add(v);
								b.Add(new Vert(v.pos, v.uv));
							}
						}
						if (f.Count >= 3) front.Add(new Poly(f, poly.plane, poly.sub));
						if (b.Count >= 3) back.Add(new Poly(b, poly.plane, poly.sub));
						break;
				}
			}
		}

		sealed class Poly
		{
			public List<Vert> verts;
			public PlaneD plane;
			public int sub;

			public Poly(List<Vert> verts, PlaneD plane, int sub) { this.verts = verts; this.plane = plane; this.sub = sub; }

			public static Poly Make(List<Vert> verts, int sub)
			{
				PlaneD p = PlaneD.FromPoints(verts[0].pos, verts[1].pos, verts[2].pos);
				return p == null ? null : new Poly(verts, p, sub);
			}

			public void Flip()
			{
				verts.Reverse();
				plane = plane.Flipped();
			}

			public Poly Clone()
			{
				List<Vert> v = new List<Vert>(verts.Count);
				foreach (Vert x in verts) v.Add(new Vert(x.pos, x.uv));
				return new Poly(v, plane, sub);
			}
		}

		sealed class Node
		{
			PlaneD plane;
			Node front, back;
			List<Poly> polygons = new List<Poly>();

			public Node(List<Poly> polys)
			{
				if (polys != null && polys.Count > 0)
					Build(polys);
			}

			Node() { }

			public void Invert()
			{
				Stack<Node> stack = new Stack<Node>();
				stack.Push(this);
				while (stack.Count > 0)
				{
					Node node = stack.Pop();
					foreach (Poly p in node.polygons) p.Flip();
					if (node.plane != null) node.plane = node.plane.Flipped();
					Node tmp = node.front; node.front = node.back; node.back = tmp;
					if (node.front != null) stack.Push(node.front);
					if (node.back != null) stack.Push(node.back);
				}
			}

			public List<Poly> ClipPolygons(List<Poly> polys)
			{
				if (plane == null)
					return new List<Poly>(polys);
				List<Poly> f = new List<Poly>(), b = new List<Poly>();
				foreach (Poly p in polys)
					plane.Split(p, f, b, f, b);
				if (front != null) f = front.ClipPolygons(f);
				if (back != null) b = back.ClipPolygons(b);
				else b.Clear();
				f.AddRange(b);
				return f;
			}

			public void ClipTo(Node bsp)
			{
				Stack<Node> stack = new Stack<Node>();
				stack.Push(this);
				while (stack.Count > 0)
				{
					Node node = stack.Pop();
					node.polygons = bsp.ClipPolygons(node.polygons);
					if (node.front != null) stack.Push(node.front);
					if (node.back != null) stack.Push(node.back);
				}
			}

			public List<Poly> AllPolygons()
			{
				List<Poly> all = new List<Poly>();
				Stack<Node> stack = new Stack<Node>();
				stack.Push(this);
				while (stack.Count > 0)
				{
					Node node = stack.Pop();
					foreach (Poly p in node.polygons) all.Add(p.Clone());
					if (node.front != null) stack.Push(node.front);
					if (node.back != null) stack.Push(node.back);
				}
				return all;
			}

			public void Build(List<Poly> polys)
			{
				if (polys.Count == 0)
					return;
				if (plane == null)
					plane = polys[0].plane;
				List<Poly> f = new List<Poly>(), b = new List<Poly>();
				foreach (Poly p in polys)
					plane.Split(p, polygons, polygons, f, b);
				if (f.Count > 0)
				{
					if (front == null) front = new Node();
					front.Build(f);
				}
				if (b.Count > 0)
				{
					if (back == null) back = new Node();
					back.Build(b);
				}
			}
		}
	}
}
