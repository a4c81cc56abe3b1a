// Engine stand-in: Renderer (materials with per-renderer instances, world bounds, isVisible against the cameras),
// MeshRenderer, SpriteRenderer, LineRenderer and Sprite. Nothing is drawn.
using System;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
	/// <summary>
	/// Unity's ShadowCastingMode also has Off (0) and ShadowsOnly (3); this stub has only these two
	/// values.
	/// </summary>
	public enum ShadowCastingMode { On = 1, TwoSided = 2 }
}

namespace UnityEngine
{
	public abstract class Renderer : Component
	{
		internal bool m_Enabled = true;
		internal Material[] m_Materials = new Material[0];

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;

		// ---- materials ----
		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 && m_Materials[0] ? m_Materials[0] : null; }
			set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
		}
		public Material[] sharedMaterials
		{
			get { Material[] a = new Material[m_Materials.Length]; for (int i = 0; i < a.Length; i++) a[i] = m_Materials[i] ? m_Materials[i] : null; return a; }
			set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}
		// The renderer's own copy of the material ("<name> (Instance)"), made the first time it is asked for.
		public Material material
		{
			get { if (m_Materials.Length == 0) m_Materials = new Material[1]; return Instance(0); }
			set { sharedMaterial = value; }
		}
		public Material[] materials
		{
			get
			{
				Material[] a = new Material[m_Materials.Length];
				for (int i = 0; i < a.Length; i++) a[i] = Instance(i);
				return a;
			}
			set { sharedMaterials = value; }
		}
		Material Instance(int i)
		{
			Material m = m_Materials[i];
			if (m && ReferenceEquals(m.m_Owner, this)) return m;
			Material inst;
			if (m) { inst = new Material(m); inst.name = m.name + " (Instance)"; }
			else { inst = new Material(Shader.Find("Standard")); inst.name = "Default-Material (Instance)"; }
			inst.m_Owner = this;
			m_Materials[i] = inst;
			return inst;
		}

		// ---- bounds and visibility ----
		public Bounds bounds
		{
			get
			{
				Bounds b;
				return Internal_WorldBounds(out b) ? b : new Bounds(transform.position, Vector3.zero);
			}
		}
		internal virtual bool Internal_LocalBounds(out Bounds b) { b = default(Bounds); return false; }
		internal virtual bool Internal_WorldBounds(out Bounds b)
		{
			Bounds local;
			if (!Internal_LocalBounds(out local)) { b = default(Bounds); return false; }
			b = Internal_TransformBounds(local, transform.localToWorldMatrix);
			return true;
		}
		internal static Bounds Internal_TransformBounds(Bounds local, Matrix4x4 m)
		{
			Vector3 c = m.MultiplyPoint3x4(local.center), e = local.extents;
			Vector3 we = new Vector3(
				Mathf.Abs(m.m00) * e.x + Mathf.Abs(m.m01) * e.y + Mathf.Abs(m.m02) * e.z,
				Mathf.Abs(m.m10) * e.x + Mathf.Abs(m.m11) * e.y + Mathf.Abs(m.m12) * e.z,
				Mathf.Abs(m.m20) * e.x + Mathf.Abs(m.m21) * e.y + Mathf.Abs(m.m22) * e.z);
			return new Bounds(c, we * 2f);
		}

		// Seen by some enabled camera: its culling mask has the layer and the bounds touch its view frustum.
		public bool isVisible
		{
			get
			{
				if (!m_Enabled || m_GameObject == null || !m_GameObject.activeInHierarchy || m_Destroyed) return false;
				Bounds b;
				if (!Internal_WorldBounds(out b)) return false;
				return Camera.Internal_AnyCameraSees(b, m_GameObject.layer);
			}
		}
	}

	// The bounds come from the object's TextMesh, else its MeshFilter's mesh.
	public class MeshRenderer : Renderer
	{
		internal override bool Internal_LocalBounds(out Bounds b)
		{
			TextMesh tm = m_GameObject.GetComponent<TextMesh>();
			if (tm != null) { b = tm.Internal_LocalBounds(); return true; }
			MeshFilter mf = m_GameObject.GetComponent<MeshFilter>();
			Mesh mesh = mf != null ? mf.sharedMesh : null;
			if (mesh == null) { b = default(Bounds); return false; }
			b = mesh.bounds;
			return true;
		}
	}

	public enum SpriteMeshType { Tight = 1 }

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
		internal override bool Internal_LocalBounds(out Bounds b)
		{
			if (!sprite) { b = default(Bounds); return false; }
			b = sprite.bounds;
			Vector3 c = b.center;
			if (flipX) c.x = -c.x;
			if (flipY) c.y = -c.y;
			b.center = c;
			return true;
		}
	}

	public class LineRenderer : Renderer
	{
		/// <summary>
		/// The line always has these two points: there is no positionCount to change, so
		/// SetPositions only overwrites them. Unity lets the count be set.
		/// </summary>
		Vector3[] m_Positions = { Vector3.zero, new Vector3(0f, 0f, 1f) };

		public bool useWorldSpace { get; set; } = true;
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public float widthMultiplier { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;

		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		// Sets the line's first points (their number is not changed).
		public void SetPositions(Vector3[] positions)
		{
			if (positions == null) return;
			Array.Copy(positions, m_Positions, Math.Min(positions.Length, m_Positions.Length));
		}

		internal override bool Internal_WorldBounds(out Bounds b)
		{
			b = default(Bounds);
			if (m_Positions.Length == 0) return false;
			Matrix4x4 m = transform.localToWorldMatrix;
			Vector3 p0 = useWorldSpace ? m_Positions[0] : m.MultiplyPoint3x4(m_Positions[0]);
			Vector3 min = p0, max = p0;
			foreach (Vector3 p in m_Positions)
			{
				Vector3 w = useWorldSpace ? p : m.MultiplyPoint3x4(p);
				min = Vector3.Min(min, w); max = Vector3.Max(max, w);
			}
			float half = Mathf.Max(startWidth, endWidth) * widthMultiplier * 0.5f;
			b.SetMinMax(min - Vector3.one * half, max + Vector3.one * half);
			return true;
		}
	}

	public sealed class Sprite : Object
	{
		Texture2D m_Texture;
		Rect m_Rect;
		Vector2 m_Pivot;             // in pixels from the rect's bottom-left corner
		float m_PixelsPerUnit;

		Sprite() { }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f, 0, SpriteMeshType.Tight, Vector4.zero); }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot, pixelsPerUnit, 0, SpriteMeshType.Tight, Vector4.zero); }
		// pivot is normalized (0..1) over the rect.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
		{
			if (!texture) return null;
			if (rect.x < 0 || rect.y < 0 || rect.xMax > texture.width || rect.yMax > texture.height || rect.width <= 0 || rect.height <= 0)
				throw new ArgumentException(string.Format(System.Globalization.CultureInfo.InvariantCulture,
					"Could not create sprite ({0:F6}, {1:F6}, {2:F6}, {3:F6}) from a {4}x{5} texture.", rect.x, rect.y, rect.width, rect.height, texture.width, texture.height));
			if (pixelsPerUnit <= 0f) pixelsPerUnit = 100f;
			return new Sprite { m_Texture = texture, m_Rect = rect, m_Pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), m_PixelsPerUnit = pixelsPerUnit };
		}

		public Texture2D texture { get { return m_Texture; } }
		public Bounds bounds
		{
			get
			{
				Vector2 size = new Vector2(m_Rect.width, m_Rect.height) / m_PixelsPerUnit;
				Vector2 c = (new Vector2(m_Rect.width, m_Rect.height) * 0.5f - m_Pivot) / m_PixelsPerUnit;
				return new Bounds(new Vector3(c.x, c.y, 0f), new Vector3(size.x, size.y, 0.2f));
			}
		}
	}
}
