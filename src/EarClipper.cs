/*
 * Triangulates a polygon given as Vector2z points by ear clipping and returns vertex indices in
 * groups of three. Each sweep walks the remaining ring, and when the corner at a middle vertex has
 * the accepted orientation and no other remaining vertex passes IntersectsTriangle2 for it, that
 * triangle is emitted and the middle vertex dropped. EarClipTriangle holds a triangle with its x/z
 * bounding box.
 */
using System.Collections.Generic; 
using UnityEngine;

public class EarClipTriangle
{
	public Vector2z a;
	public Vector2z b;
	public Vector2z c;
	public Rect bounds;

	public EarClipTriangle (Vector2z a, Vector2z b, Vector2z c)
	{
		// The box starts as a point at a and grows to take in b and c; the Rect's y axis holds z.
		bounds = new Rect (a.x, a.z, 0, 0);

		Vector2z[] points = new Vector2z[]{a, b, c};
		for (int i=1; i<3; i++) {
			if (points [i].x < bounds.xMin) {
				bounds.xMin = points [i].x;
			} 
			if (bounds.xMax < points[i].x) {
				bounds.xMax = points [i].x;
			}
			if (points [i].z < bounds.yMin) {
				bounds.yMin = points [i].z;
			}
			if (bounds.yMax < points[i].z) {
				bounds.yMax = points [i].z;
			}
		}
	}
}

public class EarClipper
{
	public static int[] Triangulate (Vector2z[] points)
	{

		var count = points.Length;

		var indices = new List<int> ();
		for (var i = 0; i < count; i++) {
			indices.Add (i);
		}
		var n = indices.Count;

		var triangleIndices = new List<int> ();

		// Under three points an empty array comes back; exactly three skip the loop and give 0, 1,
		// 2.
		if (points.Length < 3)
			return triangleIndices.ToArray ();

		var maxTry = 100;
		while (n > 3) {
			for (var i = 0; i < n; i++) {  
				var index2 = indices [i];
				// These are three consecutive ring entries with wrap-around: with n = 5 and i = 4
				// they are indices[4], indices[0] and indices[1].
				var index1 = i >= n - 1 ? indices [0] : indices [i + 1];
				var index3 = i >= n - 2 ? indices [i + 2 - n] : indices [i + 2];

				var p21 = points [index1].vector2;
				var p22 = points [index2].vector2;
				var p23 = points [index3].vector2;

				var a = Vector2.Distance (p21, p22);
				var b = Vector2.Distance (p22, p23);
				var c = Vector2.Distance (p23, p21);

				// Only the sign of Arc is tested: the acos term is never negative, so a negative
				// orientation skips the corner, and if a side has zero length the value is NaN,
				// which is not below zero, so the corner is still tried.
				var Arc = Mathf.Acos (
					(Mathf.Pow (b, 2) - Mathf.Pow (a, 2) - Mathf.Pow (c, 2))
					/ (2 * a * c))
				          * 57.29578f * Mathf.Sign (Sign (points [index2], points [index1], points [index3]));

				if (Arc < 0)
					continue;
         

				var earFound = true;

				for (var j = 0; j < n; j++) {
					var vertexIndex = indices [j];
					if (vertexIndex == index2 || vertexIndex == index1 || vertexIndex == index3)
						continue;

					if (IntersectsTriangle2 (points [index2], points [index1], points [index3], points [vertexIndex])) {
						earFound = false;
						break;
					}
				}
         
				if (earFound) {
					triangleIndices.Add (index2);
					triangleIndices.Add (index1);
					triangleIndices.Add (index3);

					indices.Remove (index1);
					maxTry = 100;
					n = indices.Count;
					i--;
					break;
				}
			}
			// Each ear resets the budget, while a sweep with no ear spends one, so about a hundred
			// fruitless sweeps end the loop and the first three remaining indices close the
			// result.
			maxTry--;
			if (maxTry < 0) {
				break;
			}
		}
              
		triangleIndices.Add (indices [0]);
		triangleIndices.Add (indices [1]);
		triangleIndices.Add (indices [2]);
		return triangleIndices.ToArray ();
	}

	static bool IntersectsTriangle (Vector2z A, Vector2z B, Vector2z C, Vector2z P)
	{
		var ab = Sign (P, A, B) < 0;
		var bc = Sign (P, B, C) < 0;
		var ca = Sign (P, C, A) < 0;
		return ab == bc && bc == ca;
	}

	static float Sign (Vector2z p1, Vector2z p2, Vector2z p3)
	{ 
		return (p1.x - p3.x) * (p2.z - p3.z) - (p2.x - p3.x) * (p1.z - p3.z);
	}

	static bool IntersectsTriangle2 (Vector2z A, Vector2z B, Vector2z C, Vector2z P)
	{
		var areaABP = (A.x - P.x) * (B.y - P.y) - (B.x - P.x) * (A.y - P.y);
		var areaBCP = (B.x - P.x) * (C.y - P.y) - (C.x - P.x) * (B.y - P.y);
		var areaCAP = (C.x - P.x) * (A.y - P.y) - (A.x - P.x) * (C.y - P.y);
		return Sign (areaABP) == Sign (areaBCP) && Sign (areaBCP) == Sign (areaCAP);
	}

	static int Sign (float n)
	{
		return (int)(Mathf.Abs (n) / n);
	}
}
