/*
 * Welds two wall pieces so their meshes meet at a corner, by moving vertices so matching edges of
 * both meshes end where their edge lines cross on the horizontal XZ plane. WeldAll welds the main
 * wall meshes first. It then tests which of the two walls' back and front texture edges cross, to
 * choose between back-to-back/front-to-front and back-to-front joins. The chosen cube meshes are
 * welded through Weld and the texture planes through WeldPlane. Both welders share the go list,
 * which must hold the two objects to edit. They also share the verts buffers, which carry
 * world-space positions from the transform step through pairing and intersection and back to local
 * space.
 */
using System.Collections.Generic;
using UnityEngine;

public class lastweld:MonoBehaviour
{
    /// <summary>
    /// Holds the two objects being welded during a Weld or WeldPlane call; index 0 and 1 are read
    /// directly, so it needs at least two entries when those run.
    /// </summary>
    public List<GameObject> go;
    /// <summary>
    /// Local-space vertex copies of go[0] and go[1], read by the corner-matching steps to classify
    /// vertices by the signs of their coordinates.
    /// </summary>
    Vector3[] verts1;
    Vector3[] verts2;
    /// <summary>
    /// World-space work buffers for the two meshes; their fixed size of 24 caps how many vertices
    /// Weld and WeldPlane can handle, and SetIntersectionPoint edits them in place before they are
    /// turned back into local space.
    /// </summary>
    Vector3[] verts1withTransform = new Vector3[24];
    Vector3[] verts2withTransform = new Vector3[24];
    List<GameObject> cubes = new List<GameObject>();
    /// <summary>
    /// Label passed through to CreateGameObjects, where markers are built only when the label it
    /// receives equals "yes".
    /// </summary>
    string suffix = string.Empty;
    const bool DEBUG = false;

    /// <summary>
    /// Creates the list on first use; on later calls it empties it and destroys the objects held in
    /// cubes.
    /// </summary>
    void InitializeGO() {
        if (go == null) {
            go = new List<GameObject>();
        } else {
            go.Clear();
            foreach (var item in cubes) {
                Destroy(item);
            }
        }
    }
    public int[] vv = new int[16];

    public void AddWeldGobj(Wall currentWall, Wall wall, bool endmeet,int totalWallsOnPillar=2) { 
    }

    /// <summary>
    /// Marks both walls welded, welds their main meshes, then picks and welds the matching
    /// back/front pieces. totalWalls is passed down and, when it is 2, makes the join steps weld
    /// both pairings instead of only the closer one.
    /// </summary>
    void WeldAll(Wall currentWall, Wall wall,int totalWalls) {
        InitializeGO();
        currentWall.isWelded = true;
        wall.isWelded = true;

        suffix = "-wall"; 
        WeldGoWith(wall.MainWall.gameObject, currentWall.MainWall.gameObject);
        ManageBackFrontCubeFinal(wall, currentWall,totalWalls);
    }

    /// <summary>
    /// Each wall's back and front edges are taken as segments from the left to the right texture
    /// anchor. intersects[0] is wall back vs currentWall back, [1] wall back vs currentWall front,
    /// [2] wall front vs currentWall back, [3] wall front vs currentWall front;
    /// JoinFromIntersection reads them by these positions.
    /// </summary>
    void ManageBackFrontCubeFinal(Wall wall, Wall currentWall,int totalWalls) {
        bool[] intersects = new bool[4];
        Vector3[] points = new Vector3[8];
        points[0] = wall.backTextureLeft.position;
        points[1] = wall.backTextureRight.position;
        points[2] = wall.frontTextureLeft.position;
        points[3] = wall.frontTextureRight.position;

        points[4] = currentWall.backTextureLeft.position;
        points[5] = currentWall.backTextureRight.position;
        points[6] = currentWall.frontTextureLeft.position;
        points[7] = currentWall.frontTextureRight.position;

        Vector3[] intersectPoints = new Vector3[4];
        intersects[0]=  GetIntersectionPoint(points[0], points[1], points[4], points[5], out intersectPoints[0]);
        intersects[1] = GetIntersectionPoint(points[0], points[1], points[6], points[7], out intersectPoints[1]);

        intersects[2] = GetIntersectionPoint(points[2], points[3], points[4], points[5],out intersectPoints[2]);
        intersects[3] = GetIntersectionPoint(points[2], points[3], points[6], points[7],out intersectPoints[3]);

        ConfigStatics.PrintIt("intersects  : " + intersects[0] + ", " + intersects[1] + " , " + intersects[2] + " , " + intersects[3]);
        JoinFromIntersection(intersects, wall, currentWall,totalWalls);

    }

    /// <summary>
    /// Intersects the two segments in the XZ plane, ignoring height. The denominator is the 2D
    /// cross product of the direction vectors, so exactly zero means parallel and gives false with
    /// point left at zero. Example: A(0,0,0) B(2,0,0) C(1,0,-1) D(1,0,1) gives denominator 4, scale
    /// 0.5 and result (1,0,0), which lies inside both segments, so it returns true.
    /// </summary>
    bool GetIntersectionPoint(Vector3 p1, Vector3 p2, 
    Vector3 p3, Vector3 p4, out Vector3 point) {
        Vector3 A = p1;
        Vector3 B = p2;
        Vector3 C = p3;
        Vector3 D = p4;
        //get the point of intersection
        point = Vector3.zero;
        float denominator = (D.z - C.z) * (B.x - A.x) - (D.x - C.x) * (B.z - A.z);
        if (denominator == 0) {
            return false;
        }
        Vector3 result;
        float scale = ( ((D.x - C.x) * (A.z - C.z) - (D.z - C.z) * (A.x - C.x)) / denominator);
        result.x = A.x + scale * (B.x - A.x);
        result.z = A.z + scale * (B.z - A.z);
        // Height is copied from A, so the result sits at the first segment's level.
        result.y = A.y;

        // The result already lies on both infinite lines, so checking it against each segment's
        // bounding box is enough to tell whether it falls within both segments.
        bool firstcheck = PointOnLine(A, B, result);
        bool secondfirstcheck = PointOnLine(C, D, result);
       

        if (firstcheck == true && secondfirstcheck == true) { 
            point = result;
            return true;
        } 
        return false;
    }
    enum VERT_POS { BOTTOM, LEFT, FRONT, BACK, RIGHT, TOP }
    /// <summary>
    /// Tests whether q lies inside the XZ bounding box of p and r; indexes 0 and 2 are x and z.
    /// Bounds are inclusive, so a crossing exactly at an endpoint counts.
    /// </summary>
    bool PointOnLine(Vector3 p, Vector3 r, Vector3 q) {
        if ((q[0] <= max(p[0], r[0]) && q[0] >= min(p[0], r[0]) ) &&
            (q[2] <= max(p[2], r[2]) && q[2] >= min(p[2], r[2])))
            return (true);

        return false;
    }
    float max(float a, float b) {
        if (a > b) {
            return a;
        }
        return b;

    }
    float min(float a, float b) {
        if (a < b) {
            return a;
        }
        return b;
    }
    /// <summary>
    /// Checks are ordered: first the cases where one edge is crossed by both edges of the other
    /// wall, resolved by distance in JoinNearest (arguments swapped when the crossed edge belongs
    /// to currentWall). Then single crossings, where back-back or front-front joins same and
    /// back-front or front-back joins opposite. If [0] and [3] both hold, the [0] branch wins and
    /// joins same. With no crossing it falls back to JoinNearest on wall's back edge.
    /// </summary>
    void JoinFromIntersection(bool[] intersects, Wall wall, Wall currentWall, int totalWalls) {
        if (intersects[0] == true && intersects[1] == true) {
            JoinNearest(wall, currentWall, true,totalWalls);
        } else if (intersects[2] == true && intersects[3] == true) {
            JoinNearest(wall, currentWall, false,totalWalls);
        } else if (intersects[0] == true && intersects[2] == true) {
            JoinNearest(currentWall, wall, true,totalWalls);
        } else if (intersects[1] == true && intersects[3] == true) {
            JoinNearest(currentWall, wall, false,totalWalls);
        } else if (intersects[0] == true || intersects[1] == true) {
            if (intersects[0] == true) {
                JoinbackfrontSame(wall, currentWall,totalWalls);
            } else if (intersects[1] == true) {
                JoinbackfrontOpposite(wall, currentWall, totalWalls);
            }
        } else if (intersects[2] == true || intersects[3] == true) {
            if (intersects[2] == true) {
                JoinbackfrontOpposite(wall, currentWall,totalWalls);
            } else if (intersects[3] == true) {
                JoinbackfrontSame(wall, currentWall,totalWalls);
            }
        } else {
            JoinNearest(wall, currentWall, true, totalWalls);
        }
    }
    /// <summary>
    /// Extends the chosen edge of wall into an infinite line, intersects it with currentWall's back
    /// and front lines, and compares how far each crossing lies from wall's matching cube. For the
    /// back edge a nearer back-line crossing means same; for the front edge a nearer back-line
    /// crossing means opposite. A parallel pair yields Vector3.zero from IntersectionPoint, so its
    /// distance is measured to the world origin.
    /// </summary>
    void JoinNearest(Wall wall, Wall currentWall, bool isBackCube, int totalWalls) {
        if (isBackCube) {
            var wall1BackCube = wall.BackCube.position;
            var intersectBackCube = IntersectionPoint(wall.backTextureLeft.position, wall.backTextureRight.position, 
                currentWall.backTextureLeft.position, currentWall.backTextureRight.position);
            var intersectFrontCube = IntersectionPoint(wall.backTextureLeft.position, wall.backTextureRight.position,
                currentWall.frontTextureLeft.position, currentWall.frontTextureRight.position);

            if (Vector3.Distance(intersectBackCube , wall1BackCube) 
                < Vector3.Distance(intersectFrontCube , wall1BackCube)) {
                JoinbackfrontSame(wall, currentWall,totalWalls);
            } else {
                ConfigStatics.PrintIt("---------- nearest opposite");
                JoinbackfrontOpposite(wall, currentWall,totalWalls);
            }
        } else {
            // The name is reused here but holds the front cube position.
            var wall1BackCube = wall.FrontCube.position;
            var intersectBackCube = IntersectionPoint(wall.frontTextureLeft.position, wall.frontTextureRight.position,
                currentWall.backTextureLeft.position, currentWall.backTextureRight.position);
            var intersectFrontCube = IntersectionPoint(wall.frontTextureLeft.position, wall.frontTextureRight.position,
                currentWall.frontTextureLeft.position, currentWall.frontTextureRight.position);

            ConfigStatics.PrintIt("distance front back :  " + Vector3.Distance(intersectBackCube, wall1BackCube) + "," +
                Vector3.Distance(intersectFrontCube, wall1BackCube));
            if (Vector3.Distance(intersectBackCube, wall1BackCube)
                < Vector3.Distance(intersectFrontCube, wall1BackCube)) {
                ConfigStatics.PrintIt("----------nearest opposite");
                JoinbackfrontOpposite(wall, currentWall, totalWalls);
            } else {
                JoinbackfrontSame(wall, currentWall,totalWalls);
            }
        }
    }
    /// <summary>
    /// Same line formula as GetIntersectionPoint but without the segment test, so crossings beyond
    /// the segment ends are returned; exactly parallel lines return Vector3.zero.
    /// </summary>
    Vector3 IntersectionPoint(Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4) {
        Vector3 A = p1;
        Vector3 B = p2;
        Vector3 C = p3;
        Vector3 D = p4;

        float denominator = (D.z - C.z) * (B.x - A.x) - (D.x - C.x) * (B.z - A.z);
        if (denominator == 0) {
            return Vector3.zero;
        }
        Vector3 result;
        float scale = (((D.x - C.x) * (A.z - C.z) - (D.z - C.z) * (A.x - C.x)) / denominator);
        result.x = A.x + scale * (B.x - A.x);
        result.z = A.z + scale * (B.z - A.z);
        result.y = A.y;
        return result;
    }
    /// <summary>
    /// Weld reads its pair from go, so the list is loaded with exactly these two objects first and
    /// cleared afterward so no later call sees them; wallPart becomes go[0] and currentWallPart
    /// go[1].
    /// </summary>
    void WeldGoWith(GameObject wallPart,GameObject currentWallPart) {
        go.Clear();
        go.Add(wallPart);
        go.Add(currentWallPart);
        Weld();
        go.Clear();
    }
    /// <summary>
    /// Same loading pattern as WeldGoWith, for the flat texture meshes handled by WeldPlane.
    /// </summary>
    void WeldPlaneGoWith(GameObject wallPart, GameObject currentWallPart) {
        go.Clear();
        go.Add(wallPart);
        go.Add(currentWallPart);
        WeldPlane();
        go.Clear();
    }
    /// <summary>
    /// Pairs wall's back with currentWall's front, or wall's front with currentWall's back,
    /// whichever pair of cubes is closer, welding both the cube meshes and the texture planes. With
    /// totalWalls equal to 2 both pairings are welded; with any other count and equal distances
    /// neither branch runs.
    /// </summary>
    void JoinbackfrontOpposite(Wall wall, Wall currentWall, int totalWalls) {
        ConfigStatics.PrintIt("join opposite");
        var dist = Vector3.Distance(wall.BackCube.position , currentWall.FrontCube.position);
        var dist1 = Vector3.Distance(wall.FrontCube.position , currentWall.BackCube.position);
        if (dist < dist1 ||totalWalls==2) {
            WeldGoWith(wall.BackCube.gameObject, currentWall.FrontCube.gameObject);
            WeldPlaneGoWith(wall.backTexture.gameObject, currentWall.frontTexture.gameObject);
        }
        if (dist > dist1 || totalWalls == 2) {
            WeldGoWith(wall.FrontCube.gameObject, currentWall.BackCube.gameObject);
            WeldPlaneGoWith(wall.frontTexture.gameObject, currentWall.backTexture.gameObject);
        }
    } 
    /// <summary>
    /// Same as JoinbackfrontOpposite but pairs front with front and back with back, choosing the
    /// closer pair unless totalWalls is 2.
    /// </summary>
    public void JoinbackfrontSame(Wall wall, Wall currentWall, int totalWalls) {
        ConfigStatics.PrintIt("join same");
        var dist = Vector3.Distance(wall.FrontCube.position , currentWall.FrontCube.position);
        var dist2 = Vector3.Distance(wall.BackCube.position , currentWall.BackCube.position);
        if (dist < dist2 || totalWalls == 2) {
            WeldGoWith(wall.FrontCube.gameObject, currentWall.FrontCube.gameObject);
            WeldPlaneGoWith(wall.frontTexture.gameObject, currentWall.frontTexture.gameObject);
        }
        if (dist2 < dist || totalWalls == 2) {
            WeldGoWith(wall.BackCube.gameObject, currentWall.BackCube.gameObject);
            WeldPlaneGoWith(wall.backTexture.gameObject, currentWall.backTexture.gameObject);
        }
    } 
    /// <summary>
    /// Expects each mesh in go to hold 24 vertices, the size of the work buffers: only those are
    /// moved to world space, edited by GetVVPoints and written back. Working in world space lets
    /// vertices of two differently placed objects be intersected directly; converting back through
    /// each object's own transform leaves the transforms themselves unchanged.
    /// </summary>
    public void Weld( string obj = "Wall") { 
        var m3 = go[0].GetComponent<MeshFilter>().mesh;
        var m4 = go[1].GetComponent<MeshFilter>().mesh;
        verts1 = m3.vertices;
        verts2 = m4.vertices;
        for (int i = 0; i < 24; i++) {
            verts1withTransform[i] = go[0].transform.TransformPoint(verts1[i]);
            verts2withTransform[i] = go[1].transform.TransformPoint(verts2[i]);
        }
        GetVVPoints();
        for (int i = 0; i < 24; i++) {
            verts1withTransform[i] = go[0].transform.InverseTransformPoint(verts1withTransform[i]);
            verts2withTransform[i] = go[1].transform.InverseTransformPoint(verts2withTransform[i]);
        }

        m3.vertices = verts1withTransform;
        // Bounds and normals are recomputed because vertices moved; without this, culling and
        // lighting would use the old shape.
        m3.RecalculateBounds();
        m3.RecalculateNormals();

        m4.vertices = verts2withTransform;
        m4.RecalculateBounds();
        m4.RecalculateNormals(); 
    }
    /// <summary>
    /// Identifies the corners of each box mesh by the signs of its local coordinates, matching each
    /// of the first eight vertices to a corner of a unit cube centred at the origin. Only signs
    /// matter, so the box can be any size as long as it is centred on its pivot. If two vertices
    /// share a sign pattern, or any corner stays unmatched, it returns and the meshes keep their
    /// shape.
    /// </summary>
    public void GetVVPoints() {
        Vector3[] pp = new Vector3[8];
        float t = 1f;
        float w, h;
        float d = t;
        h = t;
        w = t;
        pp[0] = new Vector3(-w * 0.5f, -h * 0.5f, d * 0.5f);
        pp[1] = new Vector3(w * 0.5f, -h * 0.5f, d * 0.5f);
        pp[2] = new Vector3(w * 0.5f, -h * 0.5f, -d * 0.5f);
        pp[3] = new Vector3(-w * 0.5f, -h * 0.5f, -d * 0.5f);

        pp[4] = new Vector3(-w * 0.5f, h * 0.5f, d * 0.5f);
        pp[5] = new Vector3(w * 0.5f, h * 0.5f, d * 0.5f);
        pp[6] = new Vector3(w * 0.5f, h * 0.5f, -d * 0.5f);
        pp[7] = new Vector3(-w * 0.5f, h * 0.5f, -d * 0.5f);

        var v1 = new Dictionary<int, int>();
        var v2 = new Dictionary<int, int>();
        for (int i = 0; i < 8; i++) {
            for (int j = 0; j < 8; j++) {
                var vert = verts2[i];
                // Rounding to tenths turns near-zero coordinates into zero, which Mathf.Sign
                // counts as positive; for example -0.04 rounds to zero and is treated as the
                // positive side.
                vert.x = Mathf.Round(vert.x * 10.0f) / 10.0f;
                vert.y = Mathf.Round(vert.y * 10.0f) / 10.0f;
                vert.z = Mathf.Round(vert.z * 10.0f) / 10.0f;

                if (EqualSign(pp[j], vert)) {
                    if (v2.ContainsKey(j)) {
                        return;
                    }
                    v2.Add(j, i);
                } else {

                }
            }
        }

        for (int i = 0; i < 8; i++) {
            for (int j = 0; j < 8; j++) {
                var vert = verts1[i];
                vert.x = Mathf.Round(vert.x * 10.0f) / 10.0f;
                vert.y = Mathf.Round(vert.y * 10.0f) / 10.0f;
                vert.z = Mathf.Round(vert.z * 10.0f) / 10.0f;

                if (EqualSign(pp[j], vert)) {
                    if (v1.ContainsKey(j)) {
                        return;
                    }
                    v1.Add(j, i);
                } else {

                }
            }
        }
        if (v1.Count != 8 || v2.Count != 8) {
            return;
        }
        // Each consecutive pair in v names two corners of pp that differ only in z sign, for
        // example 7 (-,+,-) and 4 (-,+,+), so the four pairs are the box's four edges running
        // along local z, top and bottom on each x side.
        int[] v = { 7, 4, 0, 3, 5, 6, 2, 1 };
        int[] v1val = new int[8];
        int[] v2val = new int[8];
        var val = string.Empty;
        var val1 = string.Empty;

        for (int i = 0; i < v.Length; i++) {
            // v1val and v2val list vertex indices of the two meshes in the same corner order, so
            // equal positions in them refer to matching corners.
            v1val[i] = v1[v[i]];
            val = val + (v1val[i] + " , ");
            v2val[i] = v2[v[i]];
            val1 = val1 + (v2val[i] + " , ");
        }
        GetBottomTopPairs(v1val, v2val);
    }
    /// <summary>
    /// True when each coordinate of the two vectors has the same Mathf.Sign, which treats zero as
    /// positive.
    /// </summary>
    bool EqualSign(Vector3 v1, Vector3 v2) {
        if (Mathf.Sign(v1.x) == Mathf.Sign(v2.x) && Mathf.Sign(v1.y) == Mathf.Sign(v2.y) && Mathf.Sign(v1.z) == Mathf.Sign(v2.z)) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// All world positions are read before any edit, so each pair is intersected using the original
    /// edge positions. For each edge pair the two edge lines are crossed in XZ and the near end of
    /// each edge is moved to that crossing; a near-parallel pair gives null and is left as is.
    /// </summary>
    void GetBottomTopPairs(int[] v1, int[] v2) {
        Vector3[] wallPoints = new Vector3[8];
        Vector3[] wall1Points = new Vector3[8];
        int[] wallPointsIndex = new int[8];
        int[] wall1PointsIndex = new int[8];
        for (int i = 0; i < 8; i++) {
            wallPoints[i] = verts1withTransform[v1[i]];
            wall1Points[i] = verts2withTransform[v2[i]];
            wallPointsIndex[i] = v1[i];
            wall1PointsIndex[i] = v2[i];
        }

        for (int i = 0; i < 8; i += 2) {
            var temp = CheckPairsLR(wallPoints[i], wallPoints[i + 1], wall1Points[i], wall1Points[i + 1],
                wallPointsIndex[i], wallPointsIndex[i + 1],
                wall1PointsIndex[i], wall1PointsIndex[i + 1]);

            if (temp != null) {
                SetIntersectionPoint(temp[0], temp[1], temp[2], temp[3]);
            }
            CreateGameObjects(temp, suffix + ",, " + i);
        }
    }

    /// <summary>
    /// The parallel test is relative: it rejects a pair when the cross product is within kEpsilon
    /// times the product of the 2D edge lengths, that is when the sine of the angle between them is
    /// tiny, so long and short edges are judged alike.
    /// </summary>
    Vector3[]  CheckPairsLR(Vector3 wall1Vertex1, Vector3 wall1Vertex2, Vector3 wall2Vertex1, Vector3 wall2Vertex2,
        int vertex1, int vertex2, int vertex3,int vertex4) {
        Vector3 A = wall1Vertex1;
        Vector3 B = wall1Vertex2;
        Vector3 C = wall2Vertex1;
        Vector3 D = wall2Vertex2;
        //get the point of intersection


        float denominator = (D.z - C.z) * (B.x - A.x) - (D.x - C.x) * (B.z - A.z);
        if (Mathf.Abs(denominator) <= Vector3.kEpsilon * new Vector2(B.x - A.x, B.z - A.z).magnitude * new Vector2(D.x - C.x, D.z - C.z).magnitude) {
            return null;
        }
        Vector3 result;
        float scale =  (  ((D.x - C.x) * (A.z - C.z) - (D.z - C.z) * (A.x - C.x)) / denominator);
        result.x = A.x + scale * (B.x - A.x);
        result.z = A.z + scale * (B.z - A.z);
        result.y = A.y;
        //        C
        //      /
        //    A-----t---B
        //             \
        //              D

        Vector3[] nearestPoints = FindNearestPoint(wall1Vertex1, wall1Vertex2, wall2Vertex1, wall2Vertex2, result);
        // Returns the four endpoints reordered around the crossing rather than the crossing
        // itself; SetIntersectionPoint recomputes it.
        return nearestPoints;
    }
    /// <summary>
    /// Orders the points as first edge far, first edge near, second edge near, second edge far
    /// relative to target. Ties put p2 before p1 and p3 before p4. Example: target (3,0,0), p1
    /// (0,0,0), p2 (2,0,0), p3 (3,0,1), p4 (3,0,5) gives p1, p2, p3, p4.
    /// </summary>
    Vector3[] FindNearestPoint(Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4, Vector3 target) {
        Vector3[] s = new Vector3[4];
        if (Vector3.Distance(p1,target) > Vector3.Distance(p2,target)) {
            s[0] = p1;
            s[1] = p2;
        } else {
            s[0] = p2;
            s[1] = p1;
        }
        if(Vector3.Distance(p3,target) > Vector3.Distance(p4,target)) {
            s[2] = p4;
            s[3] = p3;
        } else {
            s[2] = p3;
            s[3] = p4;
        }
        return s;
    }
    /// <summary>
    /// p2 and p3 are the near endpoints from FindNearestPoint; the crossing of lines p1p2 and p3p4
    /// replaces every buffer entry equal to p2 in the first mesh and to p3 in the second, so
    /// coincident copies of a corner all move. Continuing the example, (2,0,0) and (3,0,1) both
    /// become (3,0,0), closing the gap. The height comes from p1, so the second mesh's moved vertex
    /// takes the first mesh's height.
    /// </summary>
    void SetIntersectionPoint(Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4) {
        Vector3 A = p1;
        Vector3 B = p2;
        Vector3 C = p3;
        Vector3 D = p4;

        float denominator = (D.z - C.z) * (B.x - A.x) - (D.x - C.x) * (B.z - A.z);
        // CheckPairsLR already rejected near-parallel pairs of these same lines, so this check
        // only guards an exact zero.
        if (denominator == 0) {
            return;
        }
        Vector3 result;
        float scale = (((D.x - C.x) * (A.z - C.z) - (D.z - C.z) * (A.x - C.x)) / denominator);
        result.x = A.x + scale * (B.x - A.x);
        result.z = A.z + scale * (B.z - A.z);
        result.y = A.y;
        for (int i = 0; i < verts1withTransform.Length; i++) {
            if (verts1withTransform[i] == p2) {
                verts1withTransform[i] = result;
            }
            if (verts2withTransform[i] == p3) {
                verts2withTransform[i] = result;
            }
        }
    }
    /// <summary>
    /// Places four small marker cubes at the points only when suffix equals "yes"; otherwise points
    /// is not read, so a null array passes through harmlessly.
    /// </summary>
    void CreateGameObjects(Vector3[] points , string suffix) {
        if (suffix == "yes") {
            GameObject g = GameObject.CreatePrimitive(PrimitiveType.Cube);
            g.transform.position = points[0];
            g.name = "go1" + suffix + " 1: " + points[0];
            g.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

            GameObject h = GameObject.CreatePrimitive(PrimitiveType.Cube);
            h.transform.position = points[1];
            h.name = "go1" + suffix + " 2: " + points[1];
            h.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

            GameObject i = GameObject.CreatePrimitive(PrimitiveType.Cube);
            i.transform.position = points[2];
            i.name = "go2" + suffix + " 3: " + points[2];
            i.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

            GameObject j = GameObject.CreatePrimitive(PrimitiveType.Cube);
            j.transform.position = points[3];
            j.name = "go2" + suffix + " 4: " + points[3];
            j.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        }
    }

    /// <summary>
    /// Planar counterpart of Weld that uses each mesh's real vertex count, which must not exceed
    /// the 24-slot buffers. After editing, only the first Length entries are copied into new
    /// arrays, so each mesh gets back exactly as many vertices as it had.
    /// </summary>
    public void WeldPlane(string obj = "Wall") {
        var m3 = go[0].GetComponent<MeshFilter>().mesh;
        
        var m4 = go[1].GetComponent<MeshFilter>().mesh;
        verts1 = m3.vertices;
        verts2 = m4.vertices;
        ConfigStatics.PrintIt("vertex count : " + verts1.Length + "," + m3.vertices.Length);
        var dd = string.Empty;
        var dd2 = string.Empty;
        for (int i = 0; i < verts1.Length; i++) {
            verts1withTransform[i] = go[0].transform.TransformPoint(verts1[i]);
            dd = dd + " \n\r" + verts1[i];
        }
        for (int i = 0; i < verts2.Length; ++i) {
            verts2withTransform[i] = go[1].transform.TransformPoint(verts2[i]);
            dd2 = dd2 + "\n\r" + verts2[i];
        }
        ConfigStatics.PrintIt("lastweld", "go1 : verts :  " + dd + "\n\rgo2 : verts : " + dd2);
        GetVVPlanePoints();
        for (int i = 0; i < verts1.Length; i++) {
            verts1withTransform[i] = go[0].transform.InverseTransformPoint(verts1withTransform[i]);
            verts2withTransform[i] = go[1].transform.InverseTransformPoint(verts2withTransform[i]);
        }

        var planeVerts1 = new Vector3[verts1.Length];
        System.Array.Copy(verts1withTransform, planeVerts1, verts1.Length);
        m3.vertices = planeVerts1;
        m3.RecalculateBounds();
        m3.RecalculateNormals();

        var planeVerts2 = new Vector3[verts2.Length];
        System.Array.Copy(verts2withTransform, planeVerts2, verts2.Length);
        m4.vertices = planeVerts2;
        m4.RecalculateBounds();
        m4.RecalculateNormals();
    }
    /// <summary>
    /// Matches the first four vertices of each plane to the corners of a unit square in local XY.
    /// Because pp has z of zero and Mathf.Sign treats zero as positive, a vertex matches only if
    /// its z rounds to zero or above; a duplicate or missing corner returns without welding.
    /// </summary>
    public void GetVVPlanePoints() {
        Vector3[] pp = new Vector3[4];
        float t = 1f;
        float w, h;
        float d = t;
        h = t;
        w = t;
        pp[0] = new Vector3(-w * 0.5f, -h * 0.5f, (0f));
        pp[1] = new Vector3(w * 0.5f, -h * 0.5f, (0f));
        pp[2] = new Vector3(w * 0.5f,h * 0.5f, (0f));
        pp[3] = new Vector3(-w * 0.5f, h * 0.5f, (0f));

        var v1 = new Dictionary<int, int>();
        var v2 = new Dictionary<int, int>();
        for (int i = 0; i < 4; i++) {
            for (int j = 0; j < 4; j++) {
                var vert = verts2[i];
                vert.x = Mathf.Round(vert.x * 10.0f) / 10.0f;
                vert.y = Mathf.Round(vert.y * 10.0f) / 10.0f;
                vert.z = Mathf.Round(vert.z * 10.0f) / 10.0f;

                if (EqualSign(pp[j], vert)) {
                    if (v2.ContainsKey(j)) {
                        return;
                    }
                    v2.Add(j, i);
                } else {
                    
                }
            }
        }

        for (int i = 0; i < 4; i++) {
            for (int j = 0; j < 4; j++) {
                var vert = verts1[i];
                vert.x = Mathf.Round(vert.x * 10.0f) / 10.0f;
                vert.y = Mathf.Round(vert.y * 10.0f) / 10.0f;
                vert.z = Mathf.Round(vert.z * 10.0f) / 10.0f;

                if (EqualSign(pp[j], vert)) {
                    if (v1.ContainsKey(j)) {
                        return;
                    }
                    v1.Add(j, i);
                } else {
                    
                }
            }
        }
        if (v1.Count != 4 || v2.Count != 4) {
            return;
        }
        // Pairs (0,1) and (2,3) are the bottom and top edges, each running along local x, unlike
        // the z-running edges of the box case.
        int[] v = { 0, 1, 2,3 };
        int[] v1val = new int[4];
        int[] v2val = new int[4];
        var val = string.Empty;
        var val1 = string.Empty;

        for (int i = 0; i < v.Length; i++) {
            v1val[i] = v1[v[i]];
            val = val + (v1val[i] + " , ");
            v2val[i] = v2[v[i]];
            val1 = val1 + (v2val[i] + " , ");
        }
        GetBottomTopPairsForPlane(v1val, v2val);
    }

    /// <summary>
    /// Same edge-crossing steps as GetBottomTopPairs, over the plane's two edges.
    /// </summary>
    void GetBottomTopPairsForPlane(int[] v1, int[] v2) {
            Vector3[] wallPoints = new Vector3[4];
            Vector3[] wall1Points = new Vector3[4];
            int[] wallPointsIndex = new int[4];
            int[] wall1PointsIndex = new int[4];
            for (int i = 0; i < 4; i++) {
                wallPoints[i] = verts1withTransform[v1[i]];
                wall1Points[i] = verts2withTransform[v2[i]];
                wallPointsIndex[i] = v1[i];
                wall1PointsIndex[i] = v2[i];
            }


            for (int i = 0; i < 4; i+=2) {
            var temp = CheckPairsLR(wallPoints[i], wallPoints[i+1], wall1Points[i], wall1Points[i+1],
                        wallPointsIndex[i], wallPointsIndex[i + 1], 
                        wall1PointsIndex[i], wall1PointsIndex[i + 1]);

                if (temp != null) {
                    SetIntersectionPoint(temp[0], temp[1], temp[2], temp[3]);
                }
                CreateGameObjects(temp, suffix + ",, " + i);
            }
    }
}
