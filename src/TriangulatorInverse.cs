using UnityEngine;

/// <summary>
/// Ear-clipping triangulation like Triangulator, with every triangle wound the other way
/// (the plane seen from below).
/// </summary>
public class TriangulatorInverse
{
    private Vector2[] m_points;

    public TriangulatorInverse(Vector2[] points)
    {
        m_points = points;
    }

    public int[] Triangulate()
    {
        int[] indices = new Triangulator(m_points).Triangulate();
        for (int i = 0; i + 2 < indices.Length; i += 3)
        {
            int t = indices[i + 1];
            indices[i + 1] = indices[i + 2];
            indices[i + 2] = t;
        }
        return indices;
    }
}
