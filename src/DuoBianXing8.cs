/*
 * Builds a flat mesh from a polygon given in the XZ plane: the points are projected to 2D,
 * triangulated, put back at y 0 with UVs stretched over the bounding box, and handed to the
 * object's mesh components. MakePlane fills only a MeshFilter and MeshCollider already present and
 * sets the height to 0.1, while MakePlaneInverse uses TriangulatorInverse, sets upward normals
 * itself, adds a MeshFilter and MeshRenderer and sets the height to 0.004. Each build also records
 * the polygon's width and depth in maxWidth and maxHeight.
 */
using UnityEngine;

public class DuoBianXing8 : MonoBehaviour
{
    /// <summary>
    /// Set by BuildUV2 to the polygon's extent along x and z, e.g. 10 and 10 for the default
    /// square.
    /// </summary>
    public float maxWidth;
    public float maxHeight;

	/// <summary>
	/// Default 10 by 10 square with corners from (10,0,10) to (20,0,20); y is dropped when
	/// building.
	/// </summary>
	public Vector3[] poly = new Vector3[]
	{
		new Vector3(10,0,10),
		new Vector3(10,0,20),
		new Vector3(20,0,20),
		new Vector3(20,0,10)
	};

    public void setPoly(Vector3[] poly)
    {
        // Keeps the caller's array itself, so later changes to it show in the next build.
        this.poly = poly;
    }

    public void MakePlane()
    {
        // Fewer than three points cannot form a triangle, so nothing is built and the components
        // keep their old mesh.
        if (poly == null || poly.Length < 3)
            return;

        Vector2[] v2 = new Vector2[poly.Length];
        for (int i = 0; i < poly.Length; i++)
        {
            Vector3 v3 = poly[i];
            v2[i] = new Vector2(v3.x, v3.z);
        }

        Triangulator tr = new Triangulator(v2);
        int[] indices = tr.Triangulate();

        Vector3[] vertices = new Vector3[v2.Length];

        for (int i = 0; i < vertices.Length; i++)
        {
            // Vertices keep the input order, so the triangulator's indices refer to them directly.
            vertices[i] = new Vector3(v2[i].x, 0, v2[i].y);
        }

        Mesh msh = new Mesh();
        msh.vertices = vertices;
        msh.triangles = indices;

        msh.uv = BuildUV2(vertices);

        // Normals and bounds are derived from the triangles, so they are recalculated only after
        // triangles and UVs are set.
        msh.RecalculateNormals();
        msh.RecalculateBounds();

        if (gameObject.GetComponent<MeshFilter>())
        {
            MeshFilter filter = gameObject.GetComponent<MeshFilter>();
            filter.mesh = msh;
        }
        if (gameObject.GetComponent<MeshCollider>())
        {
            MeshCollider col = gameObject.GetComponent<MeshCollider>();
            if (col != null)
            {
                col.sharedMesh = msh;
            }
        }
        if (gameObject.GetComponent<MeshRenderer>())
        {
            Renderer rend = gameObject.GetComponent<MeshRenderer>();
        }

        // Only y changes, lifting the plane to 0.1 while x and z stay put.
        gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0.1f, gameObject.transform.position.z);
    
     }

	public void MakePlaneInverse () 
	{
		if(poly==null || poly.Length<3)
			return;

        Vector2[] v2 = new Vector2[poly.Length];
        for (int i = 0; i < poly.Length; i++)
        {
            Vector3 v3 = poly[i];
            v2[i] = new Vector2(v3.x, v3.z);
        }

        TriangulatorInverse tr = new TriangulatorInverse(v2); 
        int[] indices = tr.Triangulate();  

        Vector3[] vertices = new Vector3[v2.Length];
        Vector3[] normals = new Vector3[vertices.Length];

        for (int i = 0; i < vertices.Length; i++)
        {
            vertices[i] = new Vector3(v2[i].x, 0, v2[i].y);
            normals[i] = Vector3.up;
        }
        
        Mesh msh = new Mesh();
        msh.vertices = vertices;
        msh.normals = normals;
        msh.triangles = indices;

        msh.uv = BuildUV2(vertices);

        msh.RecalculateBounds();

        // A new MeshFilter and MeshRenderer are added on each call rather than looked up.
        MeshFilter filter = gameObject.AddComponent(typeof(MeshFilter)) as MeshFilter;
        filter.mesh = msh;

        Renderer rend = gameObject.AddComponent<MeshRenderer>();

        MeshCollider col = gameObject.GetComponent<MeshCollider>();
        if (col != null)
        {
            col.sharedMesh = msh;
        }

        gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0.004f, gameObject.transform.position.z);

    }

    private Vector2[] BuildUV(Vector3[] vertices)
    {
        float xMin = float.PositiveInfinity;
        float zMin = float.PositiveInfinity;
        float xMax = float.NegativeInfinity;
        float zMax = float.NegativeInfinity;
        foreach (Vector3 v in vertices)
        {
            if (v.x < xMin) xMin = v.x;
            if (v.y < zMin) zMin = v.y;
            if (v.x > xMax) xMax = v.x;
            if (v.y > zMax) zMax = v.y;
        }
        float w = xMax - xMin;
        float h = zMax - zMin;
        Vector2[] uvs = new Vector2[vertices.Length];
        for (int i = 0; i < vertices.Length; i++)
        {
            uvs[i].x = (vertices[i].x - xMin) / w;
            uvs[i].y = (vertices[i].y - zMin) / h;
        }
        return uvs;
    }

    /// <summary>
    /// Normalises each vertex by the x/z bounding box: for the default square xMin and zMin are 10
    /// and w and h are 10, so (20,0,10) maps to (1,0). A polygon with no extent on an axis divides
    /// zero by zero there, giving NaN.
    /// </summary>
    private Vector2[] BuildUV2(Vector3[] vertices)
    {
        float xMin = float.PositiveInfinity;
        float zMin = float.PositiveInfinity;
        float xMax = float.NegativeInfinity;
        float zMax = float.NegativeInfinity;
        foreach (Vector3 v in vertices)
        {
            if (v.x < xMin) xMin = v.x;
            if (v.z < zMin) zMin = v.z;
            if (v.x > xMax) xMax = v.x;
            if (v.z > zMax) zMax = v.z;
        }
        float w = xMax - xMin;
        float h = zMax - zMin;

        maxWidth = w;
        maxHeight = h;

        Vector2[] uvs = new Vector2[vertices.Length];
        for (int i = 0; i < vertices.Length; i++)
        {
            uvs[i].x = (vertices[i].x - xMin) / w;
            uvs[i].y = (vertices[i].z - zMin) / h;
        }
        return uvs;
    }

}
