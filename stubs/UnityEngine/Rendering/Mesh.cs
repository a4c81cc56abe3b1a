// Engine stand-in: Mesh (vertex channels, submeshes, bounds, RecalculateNormals/Bounds) and MeshFilter
// (mesh = a per-filter copy made on first get, sharedMesh = the mesh as assigned).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unity's MeshTopology also has LineStrip (4) and Points (5); only these three exist here, so
	/// CheckIndices never sees the per-index count of 1.
	/// </summary>
	public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3 }

	public sealed class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		Vector3[] m_Normals = new Vector3[0];
		Vector4[] m_Tangents = new Vector4[0];
		Vector2[] m_UV = new Vector2[0], m_UV2 = new Vector2[0], m_UV3 = new Vector2[0], m_UV4 = new Vector2[0];
		Color[] m_Colors = new Color[0];
		List<int[]> m_SubMeshes = new List<int[]> { new int[0] };
		List<MeshTopology> m_Topology = new List<MeshTopology> { MeshTopology.Triangles };
		Bounds m_Bounds;
		[NonSerialized] internal Object m_Owner;     // the MeshFilter whose .mesh made (or was given) this mesh
		[NonSerialized] internal int m_Version;      // bumped on every change of positions or indices (for colliders)

		public Mesh() { }

		public int vertexCount { get { return m_Vertices.Length; } }
		public Bounds bounds { get { return m_Bounds; } set { m_Bounds = value; } }

		public Vector3[] vertices
		{
			get { return (Vector3[])m_Vertices.Clone(); }
			set
			{
				Vector3[] v = value ?? new Vector3[0];
				if (MaxIndex() >= v.Length)
				{
					Debug.LogError("Mesh.vertices is too small. The supplied vertex array has less vertices than are referenced by the triangles array.");
					return;
				}
				if (v.Length != m_Vertices.Length)
				{
					// the other channels keep their presence, resized to the new count
					Resize(ref m_Normals, v.Length); Resize(ref m_Tangents, v.Length); Resize(ref m_Colors, v.Length);
					Resize(ref m_UV, v.Length); Resize(ref m_UV2, v.Length); Resize(ref m_UV3, v.Length); Resize(ref m_UV4, v.Length);
				}
				m_Vertices = (Vector3[])v.Clone();
				m_Version++;
			}
		}
		static void Resize<T>(ref T[] a, int n) { if (a.Length > 0) Array.Resize(ref a, n); }

		bool Channel<T>(ref T[] field, T[] value, string channel)
		{
			if (value == null || value.Length == 0) { field = new T[0]; return true; }
			if (value.Length != m_Vertices.Length)
			{
				Debug.LogError("Mesh." + channel + " is out of bounds. The supplied array needs to be the same size as the Mesh.vertices array.");
				return false;
			}
			field = (T[])value.Clone();
			return true;
		}
		public Vector3[] normals { get { return (Vector3[])m_Normals.Clone(); } set { Channel(ref m_Normals, value, "normals"); } }
		public Vector2[] uv { get { return (Vector2[])m_UV.Clone(); } set { Channel(ref m_UV, value, "uv"); } }
		public Color[] colors { get { return (Color[])m_Colors.Clone(); } set { Channel(ref m_Colors, value, "colors"); } }

		// ---- submeshes ----
		int MaxIndex()
		{
			int max = -1;
			foreach (int[] s in m_SubMeshes) foreach (int i in s) if (i > max) max = i;
			return max;
		}
		public int subMeshCount
		{
			get { return m_SubMeshes.Count; }
			set
			{
				if (value < 0) { Debug.LogError("Mesh.subMeshCount can not be negative"); return; }
				while (m_SubMeshes.Count > value) { m_SubMeshes.RemoveAt(m_SubMeshes.Count - 1); m_Topology.RemoveAt(m_Topology.Count - 1); }
				while (m_SubMeshes.Count < value) { m_SubMeshes.Add(new int[0]); m_Topology.Add(MeshTopology.Triangles); }
				m_Version++;
			}
		}
		// All triangle submeshes one after another; setting it leaves one submesh.
		public int[] triangles
		{
			get
			{
				List<int> all = new List<int>();
				for (int s = 0; s < m_SubMeshes.Count; s++) if (m_Topology[s] == MeshTopology.Triangles) all.AddRange(m_SubMeshes[s]);
				return all.ToArray();
			}
			set
			{
				int[] t = value ?? new int[0];
				if (!CheckIndices(t, MeshTopology.Triangles, 0, "triangles")) return;
				m_SubMeshes = new List<int[]> { (int[])t.Clone() };
				m_Topology = new List<MeshTopology> { MeshTopology.Triangles };
				m_Version++;
				RecalculateBounds();
			}
		}
		bool CheckIndices(int[] t, MeshTopology topology, int baseVertex, string what)
		{
			int per = topology == MeshTopology.Triangles ? 3 : topology == MeshTopology.Quads ? 4 : topology == MeshTopology.Lines ? 2 : 1;
			if (t.Length % per != 0)
			{
				Debug.LogError("Failed setting " + what + ". The number of supplied " + what + " indices must be a multiple of " + per + ".");
				return false;
			}
			foreach (int i in t)
				if (i + baseVertex < 0 || i + baseVertex >= m_Vertices.Length)
				{
					Debug.LogError("Failed setting " + what + ". Some indices are referencing out of bounds vertices. IndexCount: " + t.Length + ", VertexCount: " + m_Vertices.Length);
					return false;
				}
			return true;
		}
		public void SetTriangles(int[] triangles, int submesh) { SetIndices(triangles, MeshTopology.Triangles, submesh, true, 0); }
		public void SetIndices(int[] indices, MeshTopology topology, int submesh, bool calculateBounds, int baseVertex)
		{
			if (submesh < 0 || submesh >= m_SubMeshes.Count) { Debug.LogError("Failed setting triangles. Submesh index is out of bounds."); return; }
			int[] t = indices ?? new int[0];
			if (!CheckIndices(t, topology, baseVertex, topology == MeshTopology.Triangles ? "triangles" : "indices")) return;
			int[] copy = new int[t.Length];
			for (int i = 0; i < t.Length; i++) copy[i] = t[i] + baseVertex;
			m_SubMeshes[submesh] = copy;
			m_Topology[submesh] = topology;
			m_Version++;
			if (calculateBounds) RecalculateBounds();
		}
		public int[] GetTriangles(int submesh)
		{
			if (submesh < 0 || submesh >= m_SubMeshes.Count) { Debug.LogError("Failed getting triangles. Submesh index is out of bounds."); return new int[0]; }
			return m_Topology[submesh] == MeshTopology.Triangles ? (int[])m_SubMeshes[submesh].Clone() : new int[0];
		}

		// ---- recalculation ----
		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0) { m_Bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
			Vector3 min = m_Vertices[0], max = m_Vertices[0];
			foreach (Vector3 v in m_Vertices) { min = Vector3.Min(min, v); max = Vector3.Max(max, v); }
			Bounds b = new Bounds();
			b.SetMinMax(min, max);
			m_Bounds = b;
		}
		// Area-weighted face normals summed per vertex (vertices are not merged by position), as Unity does.
		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[m_Vertices.Length];
			for (int s = 0; s < m_SubMeshes.Count; s++)
			{
				if (m_Topology[s] != MeshTopology.Triangles) continue;
				int[] t = m_SubMeshes[s];
				for (int i = 0; i + 2 < t.Length; i += 3)
				{
					Vector3 a = m_Vertices[t[i]], b = m_Vertices[t[i + 1]], c = m_Vertices[t[i + 2]];
					Vector3 f = Vector3.Cross(b - a, c - a);
					n[t[i]] += f; n[t[i + 1]] += f; n[t[i + 2]] += f;
				}
			}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			m_Normals = n;
		}
		public void Clear() { Clear(true); }
		/// <summary>
		/// keepVertexLayout is ignored and every channel is emptied either way; in Unity, false
		/// also resets the vertex attribute layout.
		/// </summary>
		public void Clear(bool keepVertexLayout)
		{
			m_Vertices = new Vector3[0]; m_Normals = new Vector3[0]; m_Tangents = new Vector4[0]; m_Colors = new Color[0];
			m_UV = new Vector2[0]; m_UV2 = new Vector2[0]; m_UV3 = new Vector2[0]; m_UV4 = new Vector2[0];
			m_SubMeshes = new List<int[]> { new int[0] };
			m_Topology = new List<MeshTopology> { MeshTopology.Triangles };
			m_Bounds = new Bounds(Vector3.zero, Vector3.zero);
			m_Version++;
		}

		internal override Object Internal_CloneAsset()
		{
			Mesh m = (Mesh)base.Internal_CloneAsset();
			m.CopyFrom(this);
			m.m_Owner = null;
			return m;
		}
		internal void CopyFrom(Mesh s)
		{
			m_Vertices = (Vector3[])s.m_Vertices.Clone(); m_Normals = (Vector3[])s.m_Normals.Clone(); m_Tangents = (Vector4[])s.m_Tangents.Clone();
			m_UV = (Vector2[])s.m_UV.Clone(); m_UV2 = (Vector2[])s.m_UV2.Clone(); m_UV3 = (Vector2[])s.m_UV3.Clone(); m_UV4 = (Vector2[])s.m_UV4.Clone();
			m_Colors = (Color[])s.m_Colors.Clone();
			m_SubMeshes = new List<int[]>();
			foreach (int[] t in s.m_SubMeshes) m_SubMeshes.Add((int[])t.Clone());
			m_Topology = new List<MeshTopology>(s.m_Topology);
			m_Bounds = s.m_Bounds;
			m_Version++;
		}
	}

	public sealed class MeshFilter : Component
	{
		internal Mesh m_Mesh;

		public Mesh sharedMesh { get { return m_Mesh ? m_Mesh : null; } set { m_Mesh = value; } }

		// The filter's own copy: made ("<name> Instance") the first time it is asked for, or a new mesh when none is set.
		public Mesh mesh
		{
			get
			{
				if (!m_Mesh)
				{
					m_Mesh = new Mesh();
					m_Mesh.m_Owner = this;
				}
				else if (!ReferenceEquals(m_Mesh.m_Owner, this))
				{
					Mesh copy = new Mesh();
					copy.CopyFrom(m_Mesh);
					copy.name = m_Mesh.name + " Instance";
					copy.m_Owner = this;
					m_Mesh = copy;
				}
				return m_Mesh;
			}
			set
			{
				m_Mesh = value;
				if (value != null) value.m_Owner = this;
			}
		}
	}
}
