// Stand-in of the Line2D asset's Line2DRenderer and Line2DPoint: the members src/ calls, written from those callers.
using System;
using System.Collections.ObjectModel;
using UnityEngine;

namespace Line2D
{
	// One point of a line: a world position, the line's width there and its colour there.
	[Serializable]
	public class Line2DPoint
	{
		public Vector3 pos;
		public float width;
		public Color color;

		public Line2DPoint(Vector3 pos, float width, Color color)
		{
			this.pos = pos;
			this.width = width;
			this.color = color;
		}
	}

	// The point list of a Line2DRenderer: every change rebuilds the line's mesh at once, so that
	// meshRenderer.bounds follows the points in the same frame (PortablePillarMeasureTool reads it
	// right after Clear/Add).
	public class Line2DPointList : Collection<Line2DPoint>
	{
		[NonSerialized] internal Line2DRenderer owner;

		protected override void InsertItem(int index, Line2DPoint item) { base.InsertItem(index, item); Changed(); }
		protected override void SetItem(int index, Line2DPoint item) { base.SetItem(index, item); Changed(); }
		protected override void RemoveItem(int index) { base.RemoveItem(index); Changed(); }
		protected override void ClearItems() { base.ClearItems(); Changed(); }

		void Changed()
		{
			if (owner != null)
				owner.Rebuild();
		}
	}

	// Draws a line through its points as a flat ribbon mesh (a quad per segment, each point's
	// width across the line, coloured per point) in world space: the mesh is kept in this object's
	// space so that the ribbon stays on the points when the object moves. The ribbon lies across
	// the main camera's view direction (up, for a top view, when there is no camera).
	[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
	public class Line2DRenderer : MonoBehaviour
	{
		[NonSerialized] Line2DPointList m_points;
		[NonSerialized] Mesh m_mesh;
		[NonSerialized] Matrix4x4 m_builtMatrix;

		public Line2DPointList points
		{
			get
			{
				if (m_points == null)
					m_points = new Line2DPointList { owner = this };
				return m_points;
			}
		}

		public MeshRenderer meshRenderer
		{
			get
			{
				MeshRenderer r = GetComponent<MeshRenderer>();
				if (r == null)
					r = gameObject.AddComponent<MeshRenderer>();
				return r;
			}
		}

		MeshFilter Filter
		{
			get
			{
				MeshFilter f = GetComponent<MeshFilter>();
				if (f == null)
					f = gameObject.AddComponent<MeshFilter>();
				return f;
			}
		}

		void Awake()
		{
			Rebuild();
		}

		void LateUpdate()
		{
			if (transform.localToWorldMatrix != m_builtMatrix)
				Rebuild();
		}

		internal void Rebuild()
		{
			if (m_mesh == null)
			{
				m_mesh = new Mesh();
				m_mesh.name = "Line2D";
			}
			MeshFilter filter = Filter;
			if (filter.sharedMesh != m_mesh)
				filter.sharedMesh = m_mesh;
			m_builtMatrix = transform.localToWorldMatrix;

			int n = points.Count;
			m_mesh.Clear();
			if (n < 2)
			{
				if (n == 1)
				{
					m_mesh.vertices = new Vector3[] { transform.InverseTransformPoint(points[0].pos) };
					m_mesh.RecalculateBounds();
				}
				return;
			}
			Camera cam = Camera.main;
			Vector3 view = cam != null ? cam.transform.forward : Vector3.down;
			Vector3[] verts = new Vector3[n * 2];
			Color[] colors = new Color[n * 2];
			Vector2[] uv = new Vector2[n * 2];
			int[] tris = new int[(n - 1) * 6];
			for (int i = 0; i < n; i++)
			{
				Vector3 dir = i < n - 1 ? points[i + 1].pos - points[i].pos : points[i].pos - points[i - 1].pos;
				if (i > 0 && i < n - 1)
					dir = points[i + 1].pos - points[i - 1].pos;
				Vector3 side = Vector3.Cross(dir, view);
				if (side.sqrMagnitude < 1e-10f)
					side = Vector3.Cross(dir, Vector3.forward);
				if (side.sqrMagnitude < 1e-10f)
					side = Vector3.right;
				side = side.normalized * (points[i].width * 0.5f);
				verts[2 * i] = transform.InverseTransformPoint(points[i].pos - side);
				verts[2 * i + 1] = transform.InverseTransformPoint(points[i].pos + side);
				colors[2 * i] = colors[2 * i + 1] = points[i].color;
				float u = n > 1 ? (float)i / (n - 1) : 0f;
				uv[2 * i] = new Vector2(u, 0f);
				uv[2 * i + 1] = new Vector2(u, 1f);
			}
			for (int i = 0; i < n - 1; i++)
			{
				int a = 2 * i, t = 6 * i;
				tris[t] = a; tris[t + 1] = a + 1; tris[t + 2] = a + 2;
				tris[t + 3] = a + 2; tris[t + 4] = a + 1; tris[t + 5] = a + 3;
			}
			m_mesh.vertices = verts;
			m_mesh.colors = colors;
			m_mesh.uv = uv;
			m_mesh.triangles = tris;
			m_mesh.RecalculateNormals();
			m_mesh.RecalculateBounds();
		}
	}
}
