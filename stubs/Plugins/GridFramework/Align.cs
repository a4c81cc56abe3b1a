// Stand-in of Grid Framework's alignment extensions for rectangular grids: the members src/ calls, written from those callers.
using UnityEngine;
using GridFramework.Grids;

namespace GridFramework.Extensions.Align
{
	// Snapping to a RectGrid. Called both as static methods (Align.Rectangular.AlignVector3(grid, p))
	// and as extensions (grid.AlignVector3(p)).
	public static class Rectangular
	{
		// The nearest grid vertex to the point.
		public static Vector3 AlignVector3(this RectGrid grid, Vector3 position)
		{
			return grid.NearestVertexW(position);
		}

		// Aligns an object of the given size (its lossy scale): along each grid axis where the size
		// spans an even number of cells (or less than one) the centre goes on a vertex, where it
		// spans an odd number it goes on a cell's middle, so that the object's faces lie on grid
		// lines.
		public static Vector3 AlignVector3(this RectGrid grid, Vector3 position, Vector3 scale)
		{
			Vector3 g = grid.WorldToGrid(position);
			Vector3 s = grid.Spacing;
			Vector3 size = Quaternion.Inverse(grid.transform.rotation) * scale;
			Vector3 cells = new Vector3(Mathf.Abs(size.x) / s.x, Mathf.Abs(size.y) / s.y, Mathf.Abs(size.z) / s.z);
			return grid.GridToWorld(new Vector3(Snap(g.x, cells.x), Snap(g.y, cells.y), Snap(g.z, cells.z)));
		}

		static float Snap(float coordinate, float cells)
		{
			int n = Mathf.RoundToInt(cells);
			if (n % 2 == 1)
				return Mathf.Floor(coordinate) + 0.5f;
			return Mathf.Round(coordinate);
		}

		// Moves the transform so that it sits aligned for its own size, and turns it to the grid's
		// rotation.
		public static void AlignTransform(this RectGrid grid, Transform t)
		{
			AlignTransform(grid, t, true);
		}

		public static void AlignTransform(this RectGrid grid, Transform t, bool rotate)
		{
			if (t == null)
				return;
			if (rotate)
				t.rotation = grid.transform.rotation;
			t.position = AlignVector3(grid, t.position, t.lossyScale);
		}
	}
}
