/*
 * Joins two box meshes by moving the end vertices of matching edges onto the point where those
 * edges cross in the XZ plane. WeldAll loads pairs of objects into the shared go list and calls
 * Weld for the two main walls, then for front and back cubes whose bounds overlap. Weld puts the
 * first 24 vertices of each mesh into world space, and GetVVPoints sorts eight of them by octant
 * into four edges along local z. GetBottomTopPairs and SetIntersectionPoint then snap each edge's
 * nearer end to the crossing, and Weld writes the arrays back in local space.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class lastweldfor2wallsatatime : MonoBehaviour
{
    /// <summary>
    /// Only BOTTOM, LEFT, FRONT and BACK are read, in GetSecondPair, and there they serve purely as
    /// array indices 0 to 3 into four-element edge arrays.
    /// </summary>
    private enum VERT_POS
    {
        BOTTOM = 0, LEFT, FRONT, BACK, RIGHT, TOP,
    }


    /// <summary>
    /// Work list for Weld, which reads go[0] as the first mesh and go[1] as the second; WeldAll
    /// fills it with two objects, welds, and clears it before the next pair.
    /// </summary>
    public List<GameObject> go;
    /// <summary>
    /// Local-space vertices of the two meshes being welded, read by GetVVPoints to match corners by
    /// the signs of their coordinates.
    /// </summary>
    private Vector3[] verts1;
    private Vector3[] verts2;

    /// <summary>
    /// World-space copies of the first 24 vertices of each mesh. GetVVPoints and
    /// SetIntersectionPoint edit them in place, and Weld converts them back and assigns these
    /// 24-element arrays as each mesh's whole vertex list.
    /// </summary>
    private Vector3[] verts1withTransform = new Vector3[24];
    private Vector3[] verts2withTransform = new Vector3[24];
    List<GameObject> cubes = new List<GameObject>();


    const bool DEBUG = false;

    Vector2 Point;
    /// <summary>
    /// Label handed to CreateGameObjects with the edge index appended; WeldAll sets it for each
    /// cube pairing.
    /// </summary>
    string suffix = string.Empty;
    public int[] vv = new int[16];

    // Start is called before the first update
    void Start()
    {

    }

    /// <summary>
    /// Logs both wall names and passes the walls to WeldAll in the same order.
    /// </summary>
    public void AddWeldGobj(Wall currentWall, Wall wall, bool endmeet)
    {

        ConfigStatics.PrintIt("-------------------- Welding : Gameobject1 --  " + wall.WallName + " ,  Gameobject2 -- " + currentWall.WallName);

        WeldAll(currentWall, wall);
    }

    /// <summary>
    /// Puts each wall's stored mainWallVertices back into its main wall mesh and recomputes bounds
    /// and normals; only the MainWall meshes are reset, not the front or back cubes.
    /// </summary>
    void UndoWeldFor(Wall currentWall, Wall wall)
    {
        Mesh m1 = currentWall.MainWall.GetComponent<MeshFilter>().mesh;
        Mesh m2 = wall.MainWall.GetComponent<MeshFilter>().mesh;

        m1.vertices = currentWall.mainWallVertices;
        m1.RecalculateBounds();
        m1.RecalculateNormals();


        m2.vertices = wall.mainWallVertices;
        m2.RecalculateBounds();
        m2.RecalculateNormals();
    }

    void WeldAll(Wall currentWall, Wall wall)
    {
        // The first call creates the list; later calls empty it and destroy any objects collected
        // in cubes.
        if (go == null)
        {
            go = new List<GameObject>();
        }
        else
        {
            go.Clear();
            foreach (var c in cubes)
            {
                Destroy(c);
            }
        }
        currentWall.isWelded = true;
        wall.isWelded = true;
        suffix = "-wall";


        // This order makes wall the first mesh and currentWall the second in Weld, so moved
        // vertices take their height from wall's edges.
        go.Add(wall.MainWall.gameObject);
        go.Add(currentWall.MainWall.gameObject);

        Weld("Wall");

        go.Clear();





        // Cubes are paired by overlap. When the two front cubes' renderer bounds intersect, the
        // fronts are welded together and the backs together. Otherwise, a front cube touching the
        // other wall's back cube gives the crossed pairing, and with no overlap this block welds
        // nothing.
        if (wall.FrontCube.GetComponent<Renderer>().bounds.Intersects(currentWall.FrontCube.GetComponent<Renderer>().bounds))
        {
            go.Add(wall.FrontCube.gameObject);
            go.Add(currentWall.FrontCube.gameObject);
            suffix = "-frontcube,frontcube";
            if (go.Count == 2)
            {
                Weld("Wall");
            }
            go.Clear();

            go.Add(wall.BackCube.gameObject);
            go.Add(currentWall.BackCube.gameObject);
            if (go.Count == 2)
            {
                Weld("Wall");
            }
            go.Clear();

        }
        else if (wall.FrontCube.GetComponent<Renderer>().bounds.Intersects(currentWall.BackCube.GetComponent<Renderer>().bounds))
        {
            go.Add(wall.FrontCube.gameObject);
            go.Add(currentWall.BackCube.gameObject);
            suffix = "-frontcube,backcube";
            if (go.Count == 2)
            {
                Weld("Wall");
            }
            go.Clear();


            go.Add(wall.BackCube.gameObject);
            go.Add(currentWall.FrontCube.gameObject);
            if (go.Count == 2)
            {
                Weld("Wall");
            }
            go.Clear();
        }







        // This second check uses collider bounds and runs whether or not the block above matched,
        // so the same cube pair can pass through Weld again, starting from vertices the first pass
        // already moved.
        if (wall.BackCube.GetComponent<Collider>().bounds.Intersects(currentWall.FrontCube.GetComponent<Collider>().bounds))
        {
            go.Add(wall.BackCube.gameObject);
            go.Add(currentWall.FrontCube.gameObject);
            if (go.Count == 2)
            {
                Weld("Wall");
            }
            go.Clear();

            go.Add(wall.FrontCube.gameObject);
            go.Add(currentWall.BackCube.gameObject);
            if (go.Count == 2)
            {
                Weld("Wall");
            }
            go.Clear();
            suffix = "-backcube,frontcube";

        }
        else if (wall.BackCube.GetComponent<Collider>().bounds.Intersects(currentWall.BackCube.GetComponent<Collider>().bounds))
        {
            go.Add(wall.BackCube.gameObject);
            go.Add(currentWall.BackCube.gameObject);

            if (go.Count == 2)
            {
                Weld("Wall");
            }
            go.Clear();

            go.Add(wall.FrontCube.gameObject);
            go.Add(currentWall.FrontCube.gameObject);
            suffix = "-backcube, backcube";

            if (go.Count == 2)
            {
                Weld("Wall");
            }
            go.Clear();
        }

    }



    /// <summary>
    /// Order matters: the vertex fields are filled in world space before GetVVPoints edits them,
    /// then converted back with each object's own InverseTransformPoint before assignment. Reading
    /// MeshFilter.mesh gives each object its own mesh instance, so other objects sharing the mesh
    /// asset are not changed.
    /// </summary>
    public void Weld(string obj = "Wall")
    {
        Mesh m1 = go[0].GetComponent<MeshFilter>().mesh;
        Mesh m2 = go[1].GetComponent<MeshFilter>().mesh;
        verts1 = m1.vertices;
        verts2 = m2.vertices;


        // Exactly 24 vertices are read, so a mesh with fewer throws an IndexOutOfRangeException
        // here.
        for (int i = 0; i < 24; i++)
        {
            verts1withTransform[i] = go[0].transform.TransformPoint(verts1[i]);
        }
        for (int i = 0; i < 24; i++)
        {
            verts2withTransform[i] = go[1].transform.TransformPoint(verts2[i]);
        }
        GetVVPoints();
        // Each array goes back through its own object's transform, since go[0] and go[1] can
        // differ in position, rotation and scale. If no edge was snapped, the arrays make the
        // round trip unchanged apart from float rounding.
        for (int i = 0; i < 24; i++)
        {
            verts1withTransform[i] = go[0].transform.InverseTransformPoint(verts1withTransform[i]);
            verts2withTransform[i] = go[1].transform.InverseTransformPoint(verts2withTransform[i]);

        }
        m1.vertices = verts1withTransform;
        m1.RecalculateBounds();
        m1.RecalculateNormals();

        m2.vertices = verts2withTransform;
        m2.RecalculateBounds();
        m2.RecalculateNormals();
    }


    /// <summary>
    /// Identifies each mesh's eight corners by the signs of their local coordinates, then lists
    /// them as four edges for GetBottomTopPairs.
    /// </summary>
    public void GetVVPoints()
    {
        // Corners of a unit cube centred on the origin; only their signs matter, because EqualSign
        // compares signs and never magnitudes.
        Vector3[] actualCube = new Vector3[8];

        float z, y, t;
        t = 1f;
        z = y = t;
        float x = t;

        // Corners 0 to 3 lie at y = -0.5 and corners 4 to 7 at y = +0.5, each ring going (-x,+z),
        // (+x,+z), (+x,-z), (-x,-z).
        actualCube[0] = new Vector3(-x * 0.5F, -y * 0.5F, z * 0.5F);
        actualCube[1] = new Vector3(x * 0.5F, -y * 0.5F, z * 0.5F);
        actualCube[2] = new Vector3(x * 0.5F, -y * 0.5F, -z * 0.5F);
        actualCube[3] = new Vector3(-x * 0.5F, -y * 0.5F, -z * 0.5F);
        actualCube[4] = new Vector3(-x * 0.5F, y * 0.5F, z * 0.5F);
        actualCube[5] = new Vector3(x * 0.5F, y * 0.5F, z * 0.5F);
        actualCube[6] = new Vector3(x * 0.5F, y * 0.5F, -z * 0.5F);
        actualCube[7] = new Vector3(-x * 0.5F, y * 0.5F, -z * 0.5F);

        // dic1 and dic2 map a corner number to the index of the vertex in that octant, for mesh1
        // and mesh2 respectively.
        Dictionary<int, int> dic1 = new Dictionary<int, int>();
        Dictionary<int, int> dic2 = new Dictionary<int, int>();
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                // Only the first eight vertices are classified, in local space. Rounding to one
                // decimal makes a slightly negative coordinate count as positive, since Mathf.Sign
                // returns 1 for zero; for example, -0.04 rounds to 0 and matches a +x corner.
                Vector3 v = verts2[i];
                v.x = Mathf.Round(v.x * 10.0f) / 10.0f;
                v.y = Mathf.Round(v.y * 10.0f) / 10.0f;
                v.z = Mathf.Round(v.z * 10.0f) / 10.0f;


                if (EqualSign(actualCube[j], v))
                {
                    // Mathf.Sign gives only 1 or -1, so each vertex matches exactly one corner;
                    // two vertices in one octant make Add throw an ArgumentException.
                    dic2.Add(j, i);
                }
            }
        }
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                Vector3 v = verts1[i];
                v.x = Mathf.Round(v.x * 10.0f) / 10.0f;
                v.y = Mathf.Round(v.y * 10.0f) / 10.0f;
                v.z = Mathf.Round(v.z * 10.0f) / 10.0f;

                if (EqualSign(actualCube[j], v))
                {
                    dic1.Add(j, i);
                }
            }
        }

        ConfigStatics.PrintIt(dic1.Count + "------------" + dic2.Count);

        if (dic1.Count != 8 || dic2.Count != 8)
            return;

        // Reads the corners as four edges along local z: 7-4 is the top edge and 0-3 the bottom
        // edge at -x, while 5-6 is the top and 2-1 the bottom at +x. Consecutive entries of mainA
        // and mainB hold those edges' vertex indices in mesh1 and mesh2.
        int[] arr = new int[] { 7, 4, 0, 3, 5, 6, 2, 1 };

        int[] mainA = new int[8];
        int[] mainB = new int[8];

        string s1 = string.Empty, s2 = string.Empty;

        for (int i = 0; i < arr.Length; i++)
        {
            mainA[i] = dic1[arr[i]];
            s1 = s1 + mainA[i] + " , ";

            mainB[i] = dic2[arr[i]];
            s2 = s2 + mainB[i] + " , ";
        }
        GetBottomTopPairs(mainA, mainB);
    }

    /// <summary>
    /// True when all three coordinates have matching signs, with zero counted as positive.
    /// </summary>
    bool EqualSign(Vector3 v1, Vector3 v2)
    {
        if ((Mathf.Sign(v1.x) == Mathf.Sign(v2.x)) && (Mathf.Sign(v1.y) == Mathf.Sign(v2.y)) && (Mathf.Sign(v1.z) == Mathf.Sign(v2.z)))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// For each of the four edges, the same edge of both meshes is intersected as infinite lines in
    /// XZ. A parallel pair is skipped; otherwise each mesh's end nearer the crossing is moved onto
    /// it.
    /// </summary>
    void GetBottomTopPairs(int[] v1, int[] v2)
    {
        Vector3[] verts_T1 = new Vector3[8];
        Vector3[] verts_T2 = new Vector3[8];
        int[] p1 = new int[8];
        int[] p2 = new int[8];
        for (int i = 0; i < 8; i++)
        {
            // The indices select world-space vertices, so the crossing is found where the walls
            // actually sit, even though the edges were chosen by local signs.
            verts_T1[i] = verts1withTransform[v1[i]];
            verts_T2[i] = verts2withTransform[v2[i]];
            p1[i] = v1[i];
            p2[i] = v2[i];
        }

        for (int i = 0; i < 8; i = i + 2)
        {
            Vector3[] points = CheckPairsLR(verts_T1[i], verts_T1[i + 1], verts_T2[i], verts_T2[i + 1],
            p1[i], p1[i + 1], p2[i], p2[i + 1]);
            if (points == null)
                continue;
            ConfigStatics.PrintIt("=---");
            ConfigStatics.PrintIt("points ============= " + points[0] + " , " + points[1] + " , " + points[2] + " , " + points[3]);

            // FindNearestPoint supplies mesh1's far end, mesh1's near end, mesh2's near end and
            // mesh2's far end, in that order, and SetIntersectionPoint moves the middle two.
            SetIntersectionPoint(points[0], points[1], points[2], points[3]);

            CreateGameObjects(points, suffix + ",, " + i);
        }
    }

    /// <summary>
    /// Unlike CheckPair, this accepts a crossing anywhere on the two lines, even beyond the segment
    /// ends, so a wall edge can be extended to meet the other.
    /// </summary>
    Vector3[] CheckPairsLR(Vector3 v11, Vector3 v12, Vector3 v21, Vector3 v22, int p1, int p2, int p3, int p4)
    {
        Vector3 intersection = new Vector3();
        {
            Vector3 A = v11;
            Vector3 B = v12;
            Vector3 C = v21;
            Vector3 D = v22;
            // This is the 2D cross product of the two edge directions in XZ. A value at or near zero,
            // relative to the edge lengths, means the lines are parallel, so the division is avoided.
            float Q_numerator = ((C.z - D.z) * (B.x - A.x) - (C.x - D.x) * (B.z - A.z));
            if (Mathf.Abs(Q_numerator) <= Vector3.kEpsilon * new Vector2(B.x - A.x, B.z - A.z).magnitude * new Vector2(C.x - D.x, C.z - D.z).magnitude)
            {
                return null;
            }
            // Q is the crossing's position along AB: 0 at A, 1 at B, and outside that range past
            // an end. Example in (x,z): A=(0,0), B=(4,0), C=(5,1) and D=(5,6) give a denominator
            // of -20 and Q = -25 / -20 = 1.25, so the crossing is (5,0), one unit past B.
            float Q = (((C.x - D.x) * (A.z - C.z)) - ((C.z - D.z) * (A.x - C.x))) / Q_numerator;

            intersection.x = A.x + Q * (B.x - A.x);
            intersection.z = A.z + Q * (B.z - A.z);
            intersection.y = A.y;
            Vector3[] selp1 = FindNearestPoint(A, B, C, D, intersection);

            return selp1;
        }
    }

    /// <summary>
    /// Tests each of mesh1's two edges from the first four indices against each of mesh2's and acts
    /// only on the first pair whose segments actually cross. That pair is snapped, then the two
    /// remaining edges are snapped through SetIntersectionPointSecondPair.
    /// </summary>
    void GetBottomPairs(int[] v1, int[] v2)
    {
        Vector3[] verts_T1 = new Vector3[4];
        Vector3[] verts_T2 = new Vector3[4];

        int[] p1 = new int[4];
        int[] p2 = new int[4];
        for (int i = 0; i < 4; i++)
        {

            verts_T1[i] = verts1withTransform[v1[i]];
            verts_T2[i] = verts2withTransform[v2[i]];
            p1[i] = v1[i];
            p2[i] = v2[i];
        }
        bool end = false;
        for (int i = 0; i < 4; i = i + 2)
        {
            for (int j = 0; j < 4; j = j + 2)
            {
                Vector3[] points = CheckPair(verts_T1[i], verts_T1[i + 1], verts_T2[j], verts_T2[j + 1],
                p1[i], p1[i + 1], p2[j], p2[j + 1]);
                if (points != null)
                {
                    CreateGameObjects(points, "1b");
                    SetIntersectionPoint(points[0], points[1], points[2], points[3]);


                    SetIntersectionPointSecondPair(i, verts_T1, j, verts_T2, "2b");



                    end = true;
                    break;
                }
            }
            if (end == true)
                break;
        }
    }

    void CreateGameObjects(Vector3[] points, string suffix)
    {
    }

    /// <summary>
    /// Same search as GetBottomPairs, run over the last four indices of each array.
    /// </summary>
    void GetTopPairs(int[] v1, int[] v2)
    {
        Vector3[] verts_T1 = new Vector3[4];
        Vector3[] verts_T2 = new Vector3[4];
        int[] p1 = new int[4];
        int[] p2 = new int[4];

        // Indices 4 to 7 are shifted down to 0 to 3, so the pair loops and GetSecondPair work on
        // the same positions as in GetBottomPairs.
        for (int i = 4; i < 8; i++)
        {
            verts_T1[i - 4] = verts1withTransform[v1[i]];
            verts_T2[i - 4] = verts2withTransform[v2[i]];
            p1[i - 4] = v1[i];
            p2[i - 4] = v2[i];
        }

        bool end = false;
        for (int i = 0; i < 4; i = i + 2)
        {
            for (int j = 0; j < 4; j = j + 2)
            {

                Vector3[] points = CheckPair(verts_T1[i], verts_T1[i + 1], verts_T2[j], verts_T2[j + 1],
                    p1[i], p1[i + 1], p2[j], p2[j + 1]);
                if (points != null)
                {
                    Vector3[] points1T = new Vector3[4];
                    points1T[0] = verts1withTransform[p1[i]];
                    CreateGameObjects(points, "1t");
                    SetIntersectionPoint(points[0], points[1], points[2], points[3]);

                    SetIntersectionPointSecondPair(i, verts_T1, j, verts_T2, "2t");
                    end = true;
                    break;
                }
            }
            if (end == true)
                break;
        }
    }
    /// <summary>
    /// Snaps the edge pair the search did not choose: GetSecondPair turns the found start indices
    /// into the other edge of each four-element array, and CorrectSecondPairOrder intersects those
    /// edges without requiring the segments to cross.
    /// </summary>
    void SetIntersectionPointSecondPair(int i, Vector3[] v1, int j, Vector3[] v2, string tp)
    {
        int[] secondpair = GetSecondPair(i, j);
        Vector3[] temppoints = CorrectSecondPairOrder(v1[secondpair[0]], v1[secondpair[1]], v2[secondpair[2]], v2[secondpair[3]],
        secondpair[0], secondpair[1], secondpair[2], secondpair[3]);
        CreateGameObjects(temppoints, tp);
        SetIntersectionPoint(temppoints[0], temppoints[1], temppoints[2], temppoints[3]);

    }





    /// <summary>
    /// Returns the ordered points only when the line crossing lies within the XZ bounding boxes of
    /// both segments, so edges that would need extending are rejected; an exactly zero denominator
    /// marks parallel lines.
    /// </summary>
    Vector3[] CheckPair(Vector3 v11, Vector3 v12, Vector3 v21, Vector3 v22, int p1, int p2, int p3, int p4)
    {
        Vector3 intersection = new Vector3();
        {
            Vector3 A = v11;
            Vector3 B = v12;
            Vector3 C = v21;
            Vector3 D = v22;
            float Q_numerator = ((C.z - D.z) * (B.x - A.x) - (C.x - D.x) * (B.z - A.z));
            if (Q_numerator == 0f)
            {
                return null;
            }
            float Q = (((C.x - D.x) * (A.z - C.z)) - ((C.z - D.z) * (A.x - C.x))) / Q_numerator;

            intersection.x = A.x + Q * (B.x - A.x);
            intersection.z = A.z + Q * (B.z - A.z);
            intersection.y = A.y;

            bool end1 = PointOnLine(v11, v12, intersection);
            bool end2 = PointOnLine(v21, v22, intersection);

            if (end1 && end2)
            {
                Vector3[] selp1 = FindNearestPoint(A, B, C, D, intersection);

                return selp1;
            }

        }
        return null;
    }


    /// <summary>
    /// Maps a found edge start to the other edge: 0 gives indices 2 and 3, and 2 gives 0 and 1. Any
    /// other input leaves those slots at 0.
    /// </summary>
    int[] GetSecondPair(int p11, int p21)
    {
        int[] arr = new int[4];
        if (p11 == (int)VERT_POS.BOTTOM)
        {
            arr[0] = (int)VERT_POS.FRONT;
            arr[1] = (int)VERT_POS.BACK;
        }
        else if (p11 == (int)VERT_POS.FRONT)
        {
            arr[0] = (int)VERT_POS.BOTTOM;
            arr[1] = (int)VERT_POS.LEFT;
        }


        if (p21 == (int)VERT_POS.BOTTOM)
        {
            arr[2] = (int)VERT_POS.FRONT;
            arr[3] = (int)VERT_POS.BACK;
        }
        else if (p21 == (int)VERT_POS.FRONT)
        {
            arr[2] = (int)VERT_POS.BOTTOM;
            arr[3] = (int)VERT_POS.LEFT;
        }

        return arr;
    }

    /// <summary>
    /// Same line crossing as CheckPair without the segment test, used to order the second pair's
    /// points for SetIntersectionPoint; returns null for exactly parallel lines.
    /// </summary>
    Vector3[] CorrectSecondPairOrder(Vector3 v11, Vector3 v12, Vector3 v21, Vector3 v22,
       int p1, int p2, int p3, int p4)
    {
        Vector3 intersection = new Vector3();

        {
            Vector3 A = v11;
            Vector3 B = v12;
            Vector3 C = v21;
            Vector3 D = v22;
            float Q_numerator = ((C.z - D.z) * (B.x - A.x) - (C.x - D.x) * (B.z - A.z));
            if (Q_numerator == 0f)
            {
                return null;
            }
            float Q = (((C.x - D.x) * (A.z - C.z)) - ((C.z - D.z) * (A.x - C.x))) / Q_numerator;

            intersection.x = A.x + Q * (B.x - A.x);
            intersection.z = A.z + Q * (B.z - A.z);
            intersection.y = A.y;

            {
                Vector3[] points = FindNearestPoint(A, B, C, D, intersection);
                return points;
            }
        }
    }
    /// <summary>
    /// Orders the points as the far then near end of the first segment, followed by the near then
    /// far end of the second, measured from target; on a tie, p1 and p3 are taken as the near ends.
    /// </summary>
    Vector3[] FindNearestPoint(Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4, Vector3 target)
    {
        Vector3[] points = new Vector3[4];

        if (Vector3.Distance(p1, target) > Vector3.Distance(p2, target))
        {
            points[0] = p1;
            points[1] = p2;
        }
        else
        {
            points[0] = p2;
            points[1] = p1;
        }

        if (Vector3.Distance(p3, target) > Vector3.Distance(p4, target))
        {
            points[2] = p4;
            points[3] = p3;
        }
        else
        {
            points[2] = p3;
            points[3] = p4;
        }
        return points;
    }


    /// <summary>
    /// Checks only that q lies inside the axis-aligned XZ box spanned by p and r, ends included,
    /// which for a point already on the line through p and r means it lies on the segment.
    /// </summary>
    bool PointOnLine(Vector3 p, Vector3 r, Vector3 q)
    {
        if ((q[0] <= max(p[0], r[0])) && (q[0] >= min(p[0], r[0])) && (q[2] <= max(p[2], r[2])) && (q[2] >= min(p[2], r[2])))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Recomputes the crossing of lines AB and CD and writes it into every mesh1 world vertex equal
    /// to B and every mesh2 world vertex equal to C. Matching by value moves all copies of that
    /// corner among the 24 vertices, not just the indexed one.
    /// </summary>
    void SetIntersectionPoint(Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4)
    {
        Vector3 intersection = new Vector3();

        {

            Vector3 A = p1;
            Vector3 B = p2;
            Vector3 C = p3;
            Vector3 D = p4;
            float Q_numerator = ((C.z - D.z) * (B.x - A.x) - (C.x - D.x) * (B.z - A.z));
            if (Q_numerator == 0f)
            {
                return;
            }
            float Q = (((C.x - D.x) * (A.z - C.z)) - ((C.z - D.z) * (A.x - C.x))) / Q_numerator;

            intersection.x = A.x + Q * (B.x - A.x);
            intersection.z = A.z + Q * (B.z - A.z);
            // Both moved vertices take A's y, the height of mesh1's far end, because the crossing
            // is solved only in XZ.
            intersection.y = A.y;


            for (int i = 0; i < verts1withTransform.Length; i++)
            {
                if (verts1withTransform[i] == B)
                {
                    verts1withTransform[i] = intersection;
                }
                if (verts2withTransform[i] == C)
                {
                    verts2withTransform[i] = intersection;
                }
            }
        }
    }




    /// <summary>
    /// 2D form of PointOnLine using x and y: true when q is inside the box spanned by p and r, ends
    /// included.
    /// </summary>
    bool onSegment(Vector2 p, Vector2 q, Vector2 r)
    {
        if ((q[0] <= max(p[0], r[0])) && (q[0] >= min(p[0], r[0])) &&
            (q[1] <= max(p[1], r[1])) && (q[1] >= min(p[1], r[1])))
            return true;

        return false;
    }

    float max(float a, float b) { if (a > b) return a; return b; }
    float min(float a, float b) { if (a < b) return a; return b; }

    int orientation(Vector2 p, Vector2 q, Vector2 r)
    {
        // The cross product is rounded to a whole number, so values of magnitude up to 0.5 count
        // as collinear; for example, 0.3 gives 0.
        float val = Mathf.Round((q.y - p.y) * (r.x - q.x) - (q.x - p.x) * (r.y - q.y));

        if (val == 0) return 0; // colinear

        return (val > 0) ? 1 : 2; // clock or counterclock wise
    }
    /// <summary>
    /// Segments p1q1 and p2q2 cross when each straddles the other's line, shown by differing
    /// orientations; the four later checks also accept a collinear endpoint that lies on the other
    /// segment.
    /// </summary>
    bool doIntersect(Vector2 p1, Vector2 q1, Vector2 p2, Vector2 q2)
    {
        int o1 = orientation(p1, q1, p2);
        int o2 = orientation(p1, q1, q2);
        int o3 = orientation(p2, q2, p1);
        int o4 = orientation(p2, q2, q1);

        if (o1 != o2 && o3 != o4)
        {
            return true;
        }

        if (o1 == 0 && onSegment(p1, p2, q1)) return true;

        if (o2 == 0 && onSegment(p1, q2, q1)) return true;

        if (o3 == 0 && onSegment(p2, p1, q2)) return true;

        if (o4 == 0 && onSegment(p2, q1, q2)) return true;

        return false;
    }

}
