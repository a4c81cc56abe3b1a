// Stand-in of the Auto Texture Tiling asset's AutoTextureTiling: the members src/ calls, written from those callers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AutoTiling
{
	// Gives the mesh of its MeshFilter UVs that tile with the object's size, and sorts its
	// triangles into submeshes by face so that each face can carry its own material:
	// - CubeProjection: each triangle goes to the Direction nearest its normal; that direction's
	//   scale, offset, rotation and material index apply (useUnifiedScaling: topScale for all).
	// - FaceDependent: triangles are grouped into faces by normal (faceUnwrappingNormalTolerance);
	//   each face (faceUnwrapData[i]) is mapped on its own plane with its uvScale/uvOffset/uvRotation
	//   and uses the material index that ApplyFaceMaterial gave it.
	// UVs are positions in the object's scaled space times the scale, plus the offset. A material
	// index of -1 keeps a triangle in the submesh it had. The unwrap is applied in Start and by
	// UpdateUnwrap(); DynamicTextureTiling re-applies it whenever the mesh or a setting changes.
	public class AutoTextureTiling : MonoBehaviour
	{
		public UnwrapType unwrapMethod = UnwrapType.CubeProjection;
		public float faceUnwrappingNormalTolerance = 0.1f;
		public bool useUnifiedScaling;

		public Vector2 topScale = Vector2.one, bottomScale = Vector2.one, backScale = Vector2.one,
			frontScale = Vector2.one, rightScale = Vector2.one, leftScale = Vector2.one;
		public Vector2 topOffset, bottomOffset, backOffset, frontOffset, rightOffset, leftOffset;
		public float topRotation, bottomRotation, backRotation, frontRotation, rightRotation, leftRotation;
		public int topMaterialIndex = -1, bottomMaterialIndex = -1, backMaterialIndex = -1,
			frontMaterialIndex = -1, rightMaterialIndex = -1, leftMaterialIndex = -1;

		[SerializeField] FaceUnwrapData[] m_FaceUnwrapData;

		[NonSerialized] MeshFilter m_MeshFilter;
		[NonSerialized] Mesh m_FacesMesh;
		[NonSerialized] int m_FacesVertexCount = -1;
		[NonSerialized] float m_FacesTolerance;

		public MeshFilter meshFilter
		{
			get
			{
				if (m_MeshFilter == null)
					m_MeshFilter = GetComponent<MeshFilter>();
				return m_MeshFilter;
			}
		}

		// The faces of a FaceDependent unwrap (null in CubeProjection or without a mesh). Rebuilt
		// when the mesh changes; a face keeps its settings by index.
		public FaceUnwrapData[] faceUnwrapData
		{
			get
			{
				if (unwrapMethod != UnwrapType.FaceDependent)
					return null;
				Mesh mesh = meshFilter != null ? meshFilter.sharedMesh : null;
				if (mesh == null)
					return null;
				if (m_FacesMesh != mesh || m_FacesVertexCount != mesh.vertexCount || m_FacesTolerance != faceUnwrappingNormalTolerance || m_FaceUnwrapData == null)
					RebuildFaces(mesh);
				return m_FaceUnwrapData;
			}
			set { m_FaceUnwrapData = value; }
		}

		protected virtual void Start()
		{
			UpdateUnwrap();
		}

		// The cube direction of a normal: the axis of its largest component, by sign.
		public static Direction GetCubeProjectionDirectionForNormal(Vector3 normal)
		{
			float ax = Mathf.Abs(normal.x), ay = Mathf.Abs(normal.y), az = Mathf.Abs(normal.z);
			if (ay >= ax && ay >= az)
				return normal.y >= 0f ? Direction.Up : Direction.Down;
			if (ax >= az)
				return normal.x >= 0f ? Direction.Right : Direction.Left;
			return normal.z >= 0f ? Direction.Forward : Direction.Back;
		}

		// Puts face `faceIndex` (FaceDependent) on material `materialIndex` of the renderer.
		public void ApplyFaceMaterial(int faceIndex, int materialIndex)
		{
			FaceUnwrapData[] faces = faceUnwrapData;
			if (faces == null || faceIndex < 0 || faceIndex >= faces.Length)
				return;
			faces[faceIndex].materialIndex = materialIndex;
			UpdateUnwrap();
		}

		public Vector2 GetScale(Direction d)
		{
			if (useUnifiedScaling)
				return topScale;
			switch (d)
			{
				case Direction.Up: return topScale;
				case Direction.Down: return bottomScale;
				case Direction.Back: return backScale;
				case Direction.Forward: return frontScale;
				case Direction.Right: return rightScale;
				default: return leftScale;
			}
		}

		Vector2 GetOffset(Direction d)
		{
			switch (d)
			{
				case Direction.Up: return topOffset;
				case Direction.Down: return bottomOffset;
				case Direction.Back: return backOffset;
				case Direction.Forward: return frontOffset;
				case Direction.Right: return rightOffset;
				default: return leftOffset;
			}
		}

		float GetRotation(Direction d)
		{
			switch (d)
			{
				case Direction.Up: return topRotation;
				case Direction.Down: return bottomRotation;
				case Direction.Back: return backRotation;
				case Direction.Forward: return frontRotation;
				case Direction.Right: return rightRotation;
				default: return leftRotation;
			}
		}

		int GetMaterialIndex(Direction d)
		{
			switch (d)
			{
				case Direction.Up: return topMaterialIndex;
				case Direction.Down: return bottomMaterialIndex;
				case Direction.Back: return backMaterialIndex;
				case Direction.Forward: return frontMaterialIndex;
				case Direction.Right: return rightMaterialIndex;
				default: return leftMaterialIndex;
			}
		}

		static Vector3 TriangleNormal(Vector3[] v, Vector3[] n, int a, int b, int c)
		{
			Vector3 cross = Vector3.Cross(v[b] - v[a], v[c] - v[a]);
			if (cross.sqrMagnitude > 1e-12f)
				return cross.normalized;
			if (n != null && n.Length == v.Length)
			{
				Vector3 s = n[a] + n[b] + n[c];
				if (s.sqrMagnitude > 1e-12f)
					return s.normalized;
			}
			return Vector3.up;
		}

		// Groups the mesh's triangles into faces by normal; existing faces keep their index and
		// settings.
		void RebuildFaces(Mesh mesh)
		{
			Vector3[] v = mesh.vertices;
			Vector3[] n = mesh.normals;
			int[] tris = mesh.triangles;
			float cosLimit = 1f - Mathf.Max(0f, faceUnwrappingNormalTolerance);
			List<Vector3> refs = new List<Vector3>();
			List<Vector3> sums = new List<Vector3>();
			List<List<int>> groups = new List<List<int>>();
			for (int t = 0; t + 2 < tris.Length; t += 3)
			{
				Vector3 tn = TriangleNormal(v, n, tris[t], tris[t + 1], tris[t + 2]);
				int g = -1;
				for (int i = 0; i < refs.Count; i++)
				{
					if (Vector3.Dot(refs[i], tn) >= cosLimit) { g = i; break; }
				}
				if (g < 0)
				{
					g = refs.Count;
					refs.Add(tn);
					sums.Add(Vector3.zero);
					groups.Add(new List<int>());
				}
				sums[g] += tn;
				groups[g].Add(tris[t]); groups[g].Add(tris[t + 1]); groups[g].Add(tris[t + 2]);
			}
			// Faces that were there before keep their index (matched by normal), new ones follow.
			FaceUnwrapData[] old = m_FaceUnwrapData;
			List<FaceUnwrapData> result = new List<FaceUnwrapData>();
			bool[] taken = new bool[groups.Count];
			if (old != null)
			{
				foreach (FaceUnwrapData f in old)
				{
					if (f == null) continue;
					int best = -1; float bestDot = cosLimit;
					for (int g = 0; g < groups.Count; g++)
					{
						if (taken[g]) continue;
						float d = Vector3.Dot(f.AverageNormal, sums[g].normalized);
						if (d >= bestDot) { bestDot = d; best = g; }
					}
					if (best < 0) continue;
					taken[best] = true;
					f.Triangles = groups[best].ToArray();
					f.AverageNormal = sums[best].normalized;
					result.Add(f);
				}
			}
			for (int g = 0; g < groups.Count; g++)
			{
				if (taken[g]) continue;
				FaceUnwrapData f = new FaceUnwrapData();
				f.Triangles = groups[g].ToArray();
				f.AverageNormal = sums[g].normalized;
				result.Add(f);
			}
			FaceUnwrapData[] faces = result.ToArray();
			m_FaceUnwrapData = faces;
			m_FacesMesh = mesh;
			m_FacesVertexCount = mesh.vertexCount;
			m_FacesTolerance = faceUnwrappingNormalTolerance;
		}

		static Vector2 Place(Vector2 p, Vector2 scale, Vector2 offset, float rotationDegrees)
		{
			Vector2 s = new Vector2(p.x * scale.x, p.y * scale.y);
			if (rotationDegrees != 0f)
			{
				float r = rotationDegrees * Mathf.Deg2Rad, cos = Mathf.Cos(r), sin = Mathf.Sin(r);
				s = new Vector2(s.x * cos - s.y * sin, s.x * sin + s.y * cos);
			}
			return s + offset;
		}

		static Vector2 Project(Vector3 p, Direction d)
		{
			switch (d)
			{
				case Direction.Up: return new Vector2(p.x, p.z);
				case Direction.Down: return new Vector2(p.x, -p.z);
				case Direction.Forward: return new Vector2(-p.x, p.y);
				case Direction.Back: return new Vector2(p.x, p.y);
				case Direction.Right: return new Vector2(p.z, p.y);
				default: return new Vector2(-p.z, p.y);
			}
		}

		static Vector2 ProjectOnPlane(Vector3 p, Vector3 normal)
		{
			Vector3 u = Mathf.Abs(normal.y) > 0.9f ? Vector3.right : Vector3.Cross(Vector3.up, normal).normalized;
			Vector3 w = Vector3.Cross(normal, u).normalized;
			return new Vector2(Vector3.Dot(p, u), Vector3.Dot(p, w));
		}

		// Applies the unwrap to the mesh now: UVs, submeshes by material index, and a vertex copy
		// wherever faces of different keys shared a vertex.
		public void UpdateUnwrap()
		{
			MeshFilter mf = meshFilter;
			if (mf == null || mf.sharedMesh == null)
				return;
			Mesh mesh = mf.mesh;
			Vector3[] verts = mesh.vertices;
			if (verts == null || verts.Length == 0)
				return;
			Vector3[] normals = mesh.normals;
			Color[] colors = mesh.colors;
			bool hasNormals = normals != null && normals.Length == verts.Length;
			bool hasColors = colors != null && colors.Length == verts.Length;

			// Every triangle with its submesh, its key (direction or face) and its material.
			int subCount = Mathf.Max(1, mesh.subMeshCount);
			List<int> triIdx = new List<int>(), triSub = new List<int>();
			for (int s = 0; s < subCount; s++)
			{
				int[] t = mesh.GetTriangles(s);
				for (int i = 0; i + 2 < t.Length; i += 3)
				{
					triIdx.Add(t[i]); triIdx.Add(t[i + 1]); triIdx.Add(t[i + 2]);
					triSub.Add(s);
				}
			}
			int triCount = triSub.Count;
			int[] key = new int[triCount];
			int[] mat = new int[triCount];
			FaceUnwrapData[] faces = null;
			if (unwrapMethod == UnwrapType.FaceDependent)
			{
				faces = faceUnwrapData;
				Dictionary<long, int> faceOfTri = new Dictionary<long, int>();
				if (faces != null)
				{
					for (int f = 0; f < faces.Length; f++)
					{
						int[] ft = faces[f].Triangles;
						for (int i = 0; i + 2 < ft.Length; i += 3)
							faceOfTri[TriKey(ft[i], ft[i + 1], ft[i + 2])] = f;
					}
				}
				for (int t = 0; t < triCount; t++)
				{
					int f;
					if (!faceOfTri.TryGetValue(TriKey(triIdx[3 * t], triIdx[3 * t + 1], triIdx[3 * t + 2]), out f))
						f = -1;
					key[t] = f;
					mat[t] = f >= 0 && faces[f].materialIndex >= 0 ? faces[f].materialIndex : triSub[t];
				}
			}
			else
			{
				for (int t = 0; t < triCount; t++)
				{
					Direction d = GetCubeProjectionDirectionForNormal(TriangleNormal(verts, hasNormals ? normals : null, triIdx[3 * t], triIdx[3 * t + 1], triIdx[3 * t + 2]));
					key[t] = (int)d;
					int m = GetMaterialIndex(d);
					mat[t] = m >= 0 ? m : triSub[t];
				}
			}

			// A vertex used under two keys gets a copy for the second one.
			List<Vector3> nv = new List<Vector3>(verts);
			List<Vector3> nn = hasNormals ? new List<Vector3>(normals) : null;
			List<Color> nc = hasColors ? new List<Color>(colors) : null;
			int[] owner = new int[verts.Length];
			for (int i = 0; i < owner.Length; i++) owner[i] = int.MinValue;
			Dictionary<long, int> copies = new Dictionary<long, int>();
			List<int> vertKey = new List<int>(new int[verts.Length]);
			int[] newTris = new int[triIdx.Count];
			for (int t = 0; t < triCount; t++)
			{
				for (int c = 0; c < 3; c++)
				{
					int vi = triIdx[3 * t + c];
					int k = key[t];
					int target;
					if (owner[vi] == int.MinValue || owner[vi] == k)
					{
						owner[vi] = k;
						vertKey[vi] = k;
						target = vi;
					}
					else
					{
						long ck = ((long)vi << 32) ^ (uint)k;
						if (!copies.TryGetValue(ck, out target))
						{
							target = nv.Count;
							nv.Add(verts[vi]);
							if (nn != null) nn.Add(normals[vi]);
							if (nc != null) nc.Add(colors[vi]);
							vertKey.Add(k);
							copies[ck] = target;
						}
					}
					newTris[3 * t + c] = target;
				}
			}

			// UVs.
			Vector3 scale = transform.lossyScale;
			Vector2[] uv = new Vector2[nv.Count];
			Vector2[] oldUv = mesh.uv;
			for (int i = 0; i < nv.Count; i++)
			{
				int k = vertKey[i];
				Vector3 p = Vector3.Scale(nv[i], scale);
				if (unwrapMethod == UnwrapType.FaceDependent)
				{
					if (faces != null && k >= 0 && k < faces.Length)
					{
						FaceUnwrapData f = faces[k];
						uv[i] = Place(ProjectOnPlane(p, f.AverageNormal), f.uvScale, f.uvOffset, f.uvRotation);
					}
					else if (oldUv != null && i < oldUv.Length)
						uv[i] = oldUv[i];
				}
				else
				{
					Direction d = (Direction)k;
					uv[i] = Place(Project(p, d), GetScale(d), GetOffset(d), GetRotation(d));
				}
			}

			// Submeshes by material index.
			int maxMat = 0;
			for (int t = 0; t < triCount; t++) if (mat[t] > maxMat) maxMat = mat[t];
			List<int>[] subTris = new List<int>[maxMat + 1];
			for (int s = 0; s <= maxMat; s++) subTris[s] = new List<int>();
			for (int t = 0; t < triCount; t++)
			{
				subTris[mat[t]].Add(newTris[3 * t]); subTris[mat[t]].Add(newTris[3 * t + 1]); subTris[mat[t]].Add(newTris[3 * t + 2]);
			}

			mesh.subMeshCount = 1;
			mesh.triangles = new int[0];
			mesh.vertices = nv.ToArray();
			if (nn != null) mesh.normals = nn.ToArray();
			if (nc != null) mesh.colors = nc.ToArray();
			mesh.uv = uv;
			mesh.subMeshCount = maxMat + 1;
			for (int s = 0; s <= maxMat; s++)
				mesh.SetTriangles(subTris[s].ToArray(), s);
			if (nn == null)
				mesh.RecalculateNormals();
			mesh.RecalculateBounds();

			if (unwrapMethod == UnwrapType.FaceDependent)
				RebuildFaces(mesh);
			OnUnwrapApplied(mesh);
		}

		static long TriKey(int a, int b, int c)
		{
			// The same triangle in any rotation of its corners.
			int min = Math.Min(a, Math.Min(b, c));
			int x, y;
			if (min == a) { x = b; y = c; } else if (min == b) { x = c; y = a; } else { x = a; y = b; }
			return ((long)min << 42) ^ ((long)x << 21) ^ (long)y;
		}

		internal virtual void OnUnwrapApplied(Mesh mesh) { }
	}
}
