// Stand-in of Grid Framework's RectGrid: the members src/ calls, written from those callers.
using UnityEngine;

namespace GridFramework.Grids
{
	// A rectangular grid: vertices lie at whole multiples of Spacing from the grid object's
	// position, measured along the grid object's own axes (its rotation applies; its scale does
	// not, the spacing is in world units). CreateWallPillar finds it on "Rectangular Grid".
	public class RectGrid : MonoBehaviour
	{
		// World (the cast `(CoordinateSystem)1` in DrawLine76.MouseInput) asks for world-space results.
		public enum CoordinateSystem { World = 1 }

		[SerializeField] Vector3 _spacing = Vector3.one;

		// Each component stays above zero, as a grid needs.
		public Vector3 Spacing
		{
			get { return _spacing; }
			set { _spacing = new Vector3(Positive(value.x), Positive(value.y), Positive(value.z)); }
		}

		static float Positive(float v)
		{
			return v > 0.0001f ? v : 0.0001f;
		}

		Vector3 Origin { get { return transform != null ? transform.position : Vector3.zero; } }
		Quaternion Rotation { get { return transform != null ? transform.rotation : Quaternion.identity; } }

		// Grid coordinates (in cells) of a world point.
		public Vector3 WorldToGrid(Vector3 world)
		{
			Vector3 local = Quaternion.Inverse(Rotation) * (world - Origin);
			Vector3 s = Spacing;
			return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
		}

		// The world point of grid coordinates (in cells).
		public Vector3 GridToWorld(Vector3 grid)
		{
			Vector3 s = Spacing;
			return Origin + Rotation * new Vector3(grid.x * s.x, grid.y * s.y, grid.z * s.z);
		}

		// The nearest grid vertex to a world point, in world space.
		public Vector3 NearestVertexW(Vector3 world)
		{
			Vector3 g = WorldToGrid(world);
			return GridToWorld(new Vector3(Mathf.Round(g.x), Mathf.Round(g.y), Mathf.Round(g.z)));
		}
	}
}
