// Stand-in of the Auto Texture Tiling asset's enums and face record: the members src/ calls, written from those callers.
using System;
using UnityEngine;

namespace AutoTiling
{
	// FaceDependent: every group of triangles facing the same way is one face with its own UV
	// scale. CubeProjection: every triangle is projected along the axis nearest its normal.
	public enum UnwrapType { FaceDependent, CubeProjection }

	// The six cube-projection directions. Their numbers are the face indices src/ uses
	// (dragProductsImage: `(int)Direction.Up`), in the wall's material order: top 0, bottom 1,
	// back 2, front 3, right 4, left 5.
	public enum Direction { Up = 0, Down = 1, Back = 2, Forward = 3, Right = 4, Left = 5 }

	// One face of a FaceDependent unwrap: its triangles (indices into the mesh's vertices, three
	// per triangle), their mean normal in the mesh's space, and its UV settings.
	[Serializable]
	public class FaceUnwrapData
	{
		public int[] Triangles = new int[0];
		public Vector3 AverageNormal;
		public Vector2 uvScale = Vector2.one;
		public Vector2 uvOffset;
		public float uvRotation;
		public int materialIndex = -1;      // -1: the triangles keep the submesh they came in
	}
}
