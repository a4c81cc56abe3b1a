// Stand-in of Grid Framework's nearest-point extensions for rectangular grids: the members src/ calls, written from those callers.
using UnityEngine;
using GridFramework.Grids;

namespace GridFramework.Extensions.Nearest
{
	public static class Rectangular
	{
		// The centre of the cell that holds the point: in world space for CoordinateSystem.World,
		// otherwise in grid coordinates (cells, centres at .5).
		public static Vector3 NearestCell(this RectGrid grid, Vector3 point, RectGrid.CoordinateSystem system)
		{
			Vector3 g = grid.WorldToGrid(point);
			Vector3 cell = new Vector3(Mathf.Floor(g.x) + 0.5f, Mathf.Floor(g.y) + 0.5f, Mathf.Floor(g.z) + 0.5f);
			return system == RectGrid.CoordinateSystem.World ? grid.GridToWorld(cell) : cell;
		}
	}
}
