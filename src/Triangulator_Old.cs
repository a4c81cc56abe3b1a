/*
 * Splits a simple polygon, given as 2D points, into triangles by ear clipping and returns vertex
 * indices in groups of three. Area fixes the walking direction. Triangulate steps around an index
 * ring V and asks Snip whether each corner is an ear. Snip rejects reflex corners and corners
 * whose triangle contains another remaining point, using InsideTriangle. Each accepted ear is
 * emitted and its tip is removed from V until three points remain.
 */
using System.Collections.Generic;
using UnityEngine;

public class Triangulator
{
    private List<Vector2> m_points = new List<Vector2>();

    public Triangulator(Vector2[] points)
    {
        m_points = new List<Vector2>(points);
    }

    public int[] Triangulate()
    {
        List<int> indices = new List<int>();

        int n = m_points.Count;
        // With fewer than three points there is no triangle, so an empty array is returned.
        if (n < 3)
            return indices.ToArray();

        int[] V = new int[n];
        // A positive signed area means counter-clockwise order. Clockwise input is walked
        // backwards so Snip always sees counter-clockwise corners; for example, with n = 4
        // clockwise, V = {3, 2, 1, 0}.
        if (Area() > 0)
        {
            for (int v = 0; v < n; v++)
                V[v] = v;
        }
        else
        {
            for (int v = 0; v < n; v++)
                V[v] = (n - 1) - v;
        }

        int nv = n;
        // count limits how many corners may be tried without clipping an ear. If 2 * nv tries
        // fail, as with self-intersecting or degenerate input, the triangles found so far are
        // returned.
        int count = 2 * nv;
        int m = 0;
        for (int v = nv - 1; nv > 2; )
        {
            if ((count--) <= 0)
                return indices.ToArray();

            // u, v and w are three consecutive positions in V that wrap to 0 past nv - 1. For
            // example, with nv = 4 and v = 3, this gives u = 3, v = 0 and w = 1.
            int u = v;
            if (nv <= u)
                u = 0;
            v = u + 1;
            if (nv <= v)
                v = 0;
            int w = v + 1;
            if (nv <= w)
                w = 0;

            if (Snip(u, v, w, nv, V))
            {
                int a, b, c, s, t;
                a = V[u];
                b = V[v];
                c = V[w];
                indices.Add(a);
                indices.Add(b);
                indices.Add(c);
                m++;
                // The ear tip is removed by shifting later entries down one place, so the first nv
                // - 1 entries of V stay the remaining polygon.
                for (s = v, t = v + 1; t < nv; s++, t++)
                    V[s] = V[t];
                nv--;
                count = 2 * nv;
            }
        }

        // Reversing turns each triple a, b, c into c, b, a and also reverses the order of the
        // triangles.
        indices.Reverse();
        return indices.ToArray();
    }

    /// <summary>
    /// Uses the shoelace formula: half the sum of cross products of consecutive points, wrapping
    /// from the last point to the first. For example, (0,0), (1,0), (1,1), (0,1) gives 1, while the
    /// same square listed clockwise gives -1.
    /// </summary>
    private float Area()
    {
        int n = m_points.Count;
        float area = 0.0f;
        int p = n - 1;
        int q = 0;
        for (; q < n; p = q++)
        {
            Vector2 pval = m_points[p];
            Vector2 qval = m_points[q];
            area += pval.x * qval.y - qval.x * pval.y;
        }
        return (area * .5f);
    }

    private bool Snip(int u, int v, int w, int n, int[] V)
    {
        int p;
        Vector2 A = m_points[V[u]];
        Vector2 B = m_points[V[v]];
        Vector2 C = m_points[V[w]];
        // A cross product of AB and AC below Epsilon means the corner is reflex or collinear, so
        // it cannot be an ear.
        if (Mathf.Epsilon > (((B.x - A.x) * (C.y - A.y)) - ((B.y - A.y) * (C.x - A.x))))
            return false;
        for (p = 0; p < n; p++)
        {
            if ((p == u) || (p == v) || (p == w))
                continue;
            Vector2 P = m_points[V[p]];
            if (InsideTriangle(A, B, C, P))
                return false;
        }
        return true;
    }

    /// <summary>
    /// For a counter-clockwise triangle, P is inside when it lies left of or on all three edges.
    /// Points exactly on an edge count as inside and so block the ear.
    /// </summary>
    private bool InsideTriangle(Vector2 A, Vector2 B, Vector2 C, Vector2 P)
    {
        float ax, ay, bx, by, cx, cy, apx, apy, bpx, bpy, cpx, cpy;
        float cCROSSap, bCROSScp, aCROSSbp;

        ax = C.x - B.x; ay = C.y - B.y;
        bx = A.x - C.x; by = A.y - C.y;
        cx = B.x - A.x; cy = B.y - A.y;
        apx = P.x - A.x; apy = P.y - A.y;
        bpx = P.x - B.x; bpy = P.y - B.y;
        cpx = P.x - C.x; cpy = P.y - C.y;

        aCROSSbp = ax * bpy - ay * bpx;
        cCROSSap = cx * apy - cy * apx;
        bCROSScp = bx * cpy - by * cpx;

        return ((aCROSSbp >= 0.0f) && (bCROSScp >= 0.0f) && (cCROSSap >= 0.0f));
    }
}
