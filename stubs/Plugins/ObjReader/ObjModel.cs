// Stand-in of ObjReader's (Starscene) OBJ/MTL reading: the parsing behind ObjReader and ObjImporter, written from their callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// The contents of an OBJ text: positions, texture coordinates, normals and the triangulated faces
// (polygons as fans) sorted by material (usemtl), plus the mtllib names and the o/g names seen.
internal sealed class ObjModel
{
	internal sealed class Corner { public int v, vt = -1, vn = -1; }

	internal readonly List<Vector3> positions = new List<Vector3>();
	internal readonly List<Vector2> uvs = new List<Vector2>();
	internal readonly List<Vector3> normals = new List<Vector3>();
	internal readonly List<string> materialOrder = new List<string>();
	internal readonly Dictionary<string, List<Corner[]>> triangles = new Dictionary<string, List<Corner[]>>();
	internal readonly List<string> mtlLibs = new List<string>();
	internal readonly List<string> objectNames = new List<string>();

	static float F(string s)
	{
		float f;
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
	}

	static int Index(string s, int count)
	{
		int i;
		if (!int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) || i == 0)
			return -1;
		return i > 0 ? i - 1 : count + i;      // negative: counted back from the last one
	}

	internal static ObjModel Parse(string text)
	{
		ObjModel m = new ObjModel();
		string material = "";
		string pending = "";
		foreach (string rawLine in (text ?? "").Split('\n'))
		{
			string line = rawLine.Trim();
			if (line.EndsWith("\\"))
			{
				pending += line.Substring(0, line.Length - 1) + " ";
				continue;
			}
			line = (pending + line).Trim();
			pending = "";
			int hash = line.IndexOf('#');
			if (hash >= 0)
				line = line.Substring(0, hash).Trim();
			if (line.Length == 0)
				continue;
			string[] p = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			switch (p[0])
			{
				case "v":
					if (p.Length >= 4) m.positions.Add(new Vector3(F(p[1]), F(p[2]), F(p[3])));
					break;
				case "vt":
					if (p.Length >= 3) m.uvs.Add(new Vector2(F(p[1]), F(p[2])));
					else if (p.Length == 2) m.uvs.Add(new Vector2(F(p[1]), 0f));
					break;
				case "vn":
					if (p.Length >= 4) m.normals.Add(new Vector3(F(p[1]), F(p[2]), F(p[3])));
					break;
				case "f":
				{
					List<Corner> poly = new List<Corner>();
					for (int i = 1; i < p.Length; i++)
					{
						string[] parts = p[i].Split('/');
						Corner c = new Corner();
						c.v = Index(parts[0], m.positions.Count);
						if (parts.Length > 1 && parts[1].Length > 0) c.vt = Index(parts[1], m.uvs.Count);
						if (parts.Length > 2 && parts[2].Length > 0) c.vn = Index(parts[2], m.normals.Count);
						if (c.v < 0 || c.v >= m.positions.Count)
							continue;
						if (c.vt >= m.uvs.Count) c.vt = -1;
						if (c.vn >= m.normals.Count) c.vn = -1;
						poly.Add(c);
					}
					if (poly.Count < 3)
						break;
					List<Corner[]> list;
					if (!m.triangles.TryGetValue(material, out list))
					{
						list = new List<Corner[]>();
						m.triangles[material] = list;
						m.materialOrder.Add(material);
					}
					for (int i = 1; i + 1 < poly.Count; i++)
						list.Add(new[] { poly[0], poly[i], poly[i + 1] });
					break;
				}
				case "usemtl":
					material = p.Length > 1 ? line.Substring(6).Trim() : "";
					break;
				case "mtllib":
					if (p.Length > 1) m.mtlLibs.Add(line.Substring(6).Trim());
					break;
				case "o":
				case "g":
					if (p.Length > 1) m.objectNames.Add(line.Substring(1).Trim());
					break;
			}
		}
		return m;
	}

	// One mesh with a submesh per material, in the order the materials first appear. OBJ is
	// right-handed: x is mirrored and the winding turned, as Unity's importer does.
	internal Mesh BuildMesh(string name)
	{
		Mesh mesh = new Mesh();
		mesh.name = name;
		List<Vector3> v = new List<Vector3>();
		List<Vector2> uv = new List<Vector2>();
		List<Vector3> n = new List<Vector3>();
		bool allNormals = true;
		Dictionary<long, int> seen = new Dictionary<long, int>();
		List<int[]> subs = new List<int[]>();
		foreach (string mat in materialOrder)
		{
			List<int> idx = new List<int>();
			foreach (Corner[] tri in triangles[mat])
			{
				for (int k = 2; k >= 0; k--)
				{
					Corner c = tri[k];
					long key = ((long)c.v << 42) ^ ((long)(c.vt + 1) << 21) ^ (long)(c.vn + 1);
					int at;
					if (!seen.TryGetValue(key, out at))
					{
						at = v.Count;
						Vector3 pos = positions[c.v];
						v.Add(new Vector3(-pos.x, pos.y, pos.z));
						uv.Add(c.vt >= 0 ? uvs[c.vt] : Vector2.zero);
						if (c.vn >= 0)
						{
							Vector3 nn = normals[c.vn];
							n.Add(new Vector3(-nn.x, nn.y, nn.z));
						}
						else
						{
							n.Add(Vector3.zero);
							allNormals = false;
						}
						seen[key] = at;
					}
					idx.Add(at);
				}
			}
			subs.Add(idx.ToArray());
		}
		mesh.vertices = v.ToArray();
		mesh.uv = uv.ToArray();
		mesh.subMeshCount = Math.Max(1, subs.Count);
		for (int s = 0; s < subs.Count; s++)
			mesh.SetTriangles(subs[s], s);
		if (allNormals && v.Count > 0)
			mesh.normals = n.ToArray();
		else
			mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		return mesh;
	}
}

// The materials of an MTL text: diffuse colour (Kd), opacity (d, or 1 - Tr) and diffuse texture
// (map_Kd) per newmtl.
internal sealed class MtlLibrary
{
	internal sealed class Entry
	{
		public string name;
		public Color diffuse = Color.white;
		public float opacity = 1f;
		public string diffuseMap;
	}

	internal readonly Dictionary<string, Entry> entries = new Dictionary<string, Entry>();

	static float F(string s)
	{
		float f;
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
	}

	internal static MtlLibrary Parse(string text)
	{
		MtlLibrary lib = new MtlLibrary();
		Entry cur = null;
		foreach (string rawLine in (text ?? "").Split('\n'))
		{
			string line = rawLine.Trim();
			int hash = line.IndexOf('#');
			if (hash >= 0)
				line = line.Substring(0, hash).Trim();
			if (line.Length == 0)
				continue;
			string[] p = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			string key = p[0];
			if (key == "newmtl")
			{
				cur = new Entry { name = line.Substring(6).Trim() };
				lib.entries[cur.name] = cur;
				continue;
			}
			if (cur == null)
				continue;
			switch (key)
			{
				case "Kd":
					if (p.Length >= 4) cur.diffuse = new Color(F(p[1]), F(p[2]), F(p[3]), 1f);
					break;
				case "d":
					if (p.Length >= 2) cur.opacity = Mathf.Clamp01(F(p[p.Length - 1]));
					break;
				case "Tr":
					if (p.Length >= 2) cur.opacity = Mathf.Clamp01(1f - F(p[p.Length - 1]));
					break;
				case "map_Kd":
					// Options (-s, -o, ...) come before the file name, which is the last word(s).
					if (p.Length >= 2) cur.diffuseMap = p[p.Length - 1];
					break;
			}
		}
		return lib;
	}
}
