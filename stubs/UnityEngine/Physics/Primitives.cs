// Engine stand-in: GameObject.CreatePrimitive as Unity builds it: Unity's name, a MeshFilter with the built-in mesh
// of that shape (shared, as Unity's built-in meshes are), a MeshRenderer with Default-Material, and Unity's collider.
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Primitives
	{
		static readonly Dictionary<PrimitiveType, Mesh> s_Meshes = new Dictionary<PrimitiveType, Mesh>();
		static Material s_DefaultMaterial;

		internal static GameObject Create(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			MeshFilter filter = go.AddComponent<MeshFilter>();
			filter.sharedMesh = BuiltinMesh(type);
			MeshRenderer renderer = go.AddComponent<MeshRenderer>();
			renderer.sharedMaterial = DefaultMaterial;
			switch (type)
			{
				case PrimitiveType.Cube:
					BoxCollider box = go.AddComponent<BoxCollider>();
					box.center = Vector3.zero; box.size = Vector3.one;
					break;
				case PrimitiveType.Sphere:
					SphereCollider sphere = go.AddComponent<SphereCollider>();
					sphere.center = Vector3.zero; sphere.radius = 0.5f;
					break;
				case PrimitiveType.Capsule:
				case PrimitiveType.Cylinder:
					CapsuleCollider capsule = go.AddComponent<CapsuleCollider>();
					capsule.center = Vector3.zero; capsule.radius = 0.5f; capsule.height = 2f; capsule.direction = 1;
					break;
				default:
					go.AddComponent<MeshCollider>().sharedMesh = filter.sharedMesh;
					break;
			}
			return go;
		}

		internal static Material DefaultMaterial
		{
			get
			{
				if (s_DefaultMaterial == null)
				{
					s_DefaultMaterial = new Material(Shader.Find("Standard"));
					s_DefaultMaterial.name = "Default-Material";
				}
				return s_DefaultMaterial;
			}
		}

		internal static Mesh BuiltinMesh(PrimitiveType type)
		{
			Mesh m;
			if (s_Meshes.TryGetValue(type, out m) && m != null) return m;
			List<Vector3> v = new List<Vector3>(), n = new List<Vector3>();
			List<Vector2> uv = new List<Vector2>();
			List<int> t = new List<int>();
			switch (type)
			{
				case PrimitiveType.Cube: Cube(v, n, uv, t); break;
				case PrimitiveType.Plane: Plane(v, n, uv, t); break;
				case PrimitiveType.Quad: Quad(v, n, uv, t); break;
				case PrimitiveType.Sphere: Rings(v, n, uv, t, 0f, 0.5f, 24, 16); break;
				case PrimitiveType.Capsule: Rings(v, n, uv, t, 0.5f, 0.5f, 24, 16); break;
				case PrimitiveType.Cylinder: Cylinder(v, n, uv, t, 24); break;
			}
			m = new Mesh();
			m.name = type.ToString();
			m.vertices = v.ToArray();
			m.normals = n.ToArray();
			m.uv = uv.ToArray();
			m.triangles = t.ToArray();
			m.RecalculateBounds();
			s_Meshes[type] = m;
			return m;
		}

		// Unity's cube: 24 vertices (4 per face), 12 triangles, in Unity's vertex order.
		static void Cube(List<Vector3> v, List<Vector3> n, List<Vector2> uv, List<int> t)
		{
			float h = 0.5f;
			v.AddRange(new[] {
				new Vector3(h, -h, h), new Vector3(-h, -h, h), new Vector3(h, h, h), new Vector3(-h, h, h),
				new Vector3(h, h, -h), new Vector3(-h, h, -h), new Vector3(h, -h, -h), new Vector3(-h, -h, -h),
				new Vector3(h, h, h), new Vector3(-h, h, h), new Vector3(h, h, -h), new Vector3(-h, h, -h),
				new Vector3(h, -h, -h), new Vector3(h, -h, h), new Vector3(-h, -h, h), new Vector3(-h, -h, -h),
				new Vector3(-h, -h, h), new Vector3(-h, h, h), new Vector3(-h, h, -h), new Vector3(-h, -h, -h),
				new Vector3(h, -h, -h), new Vector3(h, h, -h), new Vector3(h, h, h), new Vector3(h, -h, h) });
			Vector3 f = Vector3.forward, b = Vector3.back, u = Vector3.up, d = Vector3.down, l = Vector3.left, r = Vector3.right;
			n.AddRange(new[] { f, f, f, f, u, u, b, b, u, u, b, b, d, d, d, d, l, l, l, l, r, r, r, r });
			uv.AddRange(new[] {
				new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1),
				new Vector2(0, 1), new Vector2(1, 1), new Vector2(0, 1), new Vector2(1, 1),
				new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 0), new Vector2(1, 0),
				new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0),
				new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0),
				new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0) });
			t.AddRange(new[] { 0, 2, 3, 0, 3, 1, 8, 4, 5, 8, 5, 9, 10, 6, 7, 10, 7, 11, 12, 13, 14, 12, 14, 15, 16, 17, 18, 16, 18, 19, 20, 21, 22, 20, 22, 23 });
		}

		// Unity's plane: 10 x 10 units in XZ, 11 x 11 vertices, facing up; uv (0,0) at the (+5, +5) corner.
		static void Plane(List<Vector3> v, List<Vector3> n, List<Vector2> uv, List<int> t)
		{
			for (int i = 0; i <= 10; i++)
				for (int j = 0; j <= 10; j++)
				{
					v.Add(new Vector3(5f - j, 0f, 5f - i));
					n.Add(Vector3.up);
					uv.Add(new Vector2(j / 10f, i / 10f));
				}
			for (int i = 0; i < 10; i++)
				for (int j = 0; j < 10; j++)
				{
					int a = i * 11 + j, b = a + 1, c = a + 11, d = c + 1;
					t.AddRange(new[] { a, c, b, b, c, d });
				}
		}

		// Unity's quad: 1 x 1 in XY, facing -Z.
		static void Quad(List<Vector3> v, List<Vector3> n, List<Vector2> uv, List<int> t)
		{
			v.AddRange(new[] { new Vector3(-0.5f, -0.5f, 0f), new Vector3(0.5f, -0.5f, 0f), new Vector3(-0.5f, 0.5f, 0f), new Vector3(0.5f, 0.5f, 0f) });
			n.AddRange(new[] { Vector3.back, Vector3.back, Vector3.back, Vector3.back });
			uv.AddRange(new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) });
			t.AddRange(new[] { 0, 3, 1, 3, 0, 2 });
		}

		// A sphere of radius r (halfBody 0) or a capsule (its hemispheres moved apart by halfBody along Y).
		static void Rings(List<Vector3> v, List<Vector3> n, List<Vector2> uv, List<int> t, float halfBody, float r, int lon, int lat)
		{
			int half = lat / 2;
			List<(float theta, float offset)> rows = new List<(float, float)>();
			for (int i = 0; i <= half; i++) rows.Add((Mathf.PI * 0.5f * i / half, halfBody));
			for (int i = halfBody > 0f ? 0 : 1; i <= half; i++) rows.Add((Mathf.PI * 0.5f + Mathf.PI * 0.5f * i / half, -halfBody));
			float top = halfBody + r;
			foreach (var row in rows)
				for (int j = 0; j <= lon; j++)
				{
					float phi = 2f * Mathf.PI * j / lon;
					Vector3 dir = new Vector3(Mathf.Sin(row.theta) * Mathf.Cos(phi), Mathf.Cos(row.theta), Mathf.Sin(row.theta) * Mathf.Sin(phi));
					Vector3 p = dir * r + new Vector3(0f, row.offset, 0f);
					v.Add(p); n.Add(dir);
					uv.Add(new Vector2((float)j / lon, (p.y + top) / (2f * top)));
				}
			int stride = lon + 1;
			for (int i = 0; i + 1 < rows.Count; i++)
				for (int j = 0; j < lon; j++)
				{
					int a = i * stride + j, b = a + 1, c = a + stride, d = c + 1;
					if (i > 0) t.AddRange(new[] { a, b, c });
					if (i + 2 < rows.Count) t.AddRange(new[] { b, d, c });
				}
		}

		// Unity's cylinder: height 2, radius 0.5, along Y, with capped ends.
		static void Cylinder(List<Vector3> v, List<Vector3> n, List<Vector2> uv, List<int> t, int lon)
		{
			float r = 0.5f;
			for (int k = 0; k < 2; k++)
				for (int j = 0; j <= lon; j++)
				{
					float phi = 2f * Mathf.PI * j / lon;
					Vector3 dir = new Vector3(Mathf.Cos(phi), 0f, Mathf.Sin(phi));
					v.Add(dir * r + new Vector3(0f, k == 0 ? 1f : -1f, 0f)); n.Add(dir);
					uv.Add(new Vector2((float)j / lon, k == 0 ? 1f : 0f));
				}
			int stride = lon + 1;
			for (int j = 0; j < lon; j++)
			{
				int a = j, b = j + 1, c = j + stride, d = c + 1;
				t.AddRange(new[] { a, b, c, b, d, c });
			}
			for (int k = 0; k < 2; k++)
			{
				float y = k == 0 ? 1f : -1f;
				int center = v.Count;
				v.Add(new Vector3(0f, y, 0f)); n.Add(new Vector3(0f, y, 0f)); uv.Add(new Vector2(0.5f, 0.5f));
				for (int j = 0; j <= lon; j++)
				{
					float phi = 2f * Mathf.PI * j / lon;
					v.Add(new Vector3(Mathf.Cos(phi) * r, y, Mathf.Sin(phi) * r)); n.Add(new Vector3(0f, y, 0f));
					uv.Add(new Vector2(0.5f + Mathf.Cos(phi) * 0.5f, 0.5f + Mathf.Sin(phi) * 0.5f));
				}
				for (int j = 0; j < lon; j++)
				{
					int p = center + 1 + j, q = p + 1;
					if (k == 0) t.AddRange(new[] { center, q, p }); else t.AddRange(new[] { center, p, q });
				}
			}
		}
	}
}
