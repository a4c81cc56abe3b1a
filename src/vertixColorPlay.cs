/*
 * Builds a 2-unit cube from six separate 4-vertex faces, each filled with one random vertex color,
 * and assigns it to the object's MeshFilter and, if present, its MeshCollider. ChangeColor gives a
 * new random color to the face that holds a given triangle.
 */
using UnityEngine;

public class VertixColorPlay : MonoBehaviour
{
    private Mesh mesh;
    // Use this for initialization
    void Start()
    {
        MeshFilter mf = GetComponent<MeshFilter>();
        // Without a MeshFilter the object is left unchanged and mesh stays null.
        if( mf == null )
        {
            // it's a static version... exit
            return;
        }
        mesh = MakeCube(2.0f);
        mf.mesh = mesh;

        MeshCollider mc = GetComponent<MeshCollider>();
        if( mc != null )
        {
            // The collider uses the same mesh, so hit triangle indices match the ones ChangeColor
            // expects.
            mc.sharedMesh = mesh;
        }
    }

    // call this method from your collision detection code
    public void ChangeColor(int iTriangle)
    {
        Color color = new Color( UnityEngine.Random.Range(0.0f,1.0f),
            UnityEngine.Random.Range(0.0f,1.0f),
            UnityEngine.Random.Range(0.0f,1.0f),
            1.0f);
        Color[] colors = mesh.colors;
        // Both triangles of face k start at vertex 4k, so either triangle recolors that whole
        // face; iTriangle 3 reads triangles[9] = 4 and recolors vertices 4–7, the top face.
        int iVertex = mesh.triangles[iTriangle * 3];
        for( int i=iVertex; i<iVertex + 4; i++)
        {
            colors[i] = color;
        }
        mesh.colors = colors;
    }

    private Mesh MakeCube(float fSize)
    {
        float fHalf = fSize / 2.0f;
        Mesh mesh = new Mesh();
        mesh.vertices = new Vector3[]
        {
            // front
            new Vector3(-fHalf, fHalf, -fHalf),
            new Vector3(fHalf, fHalf, -fHalf),
            new Vector3(fHalf, -fHalf, -fHalf),
            new Vector3(-fHalf, -fHalf, -fHalf),
            // top
            new Vector3(-fHalf, fHalf, fHalf),
            new Vector3(fHalf, fHalf, fHalf),
            new Vector3(fHalf, fHalf, -fHalf),
            new Vector3(-fHalf, fHalf,-fHalf),
            // back
            new Vector3(-fHalf, -fHalf, fHalf),
            new Vector3(fHalf, -fHalf, fHalf),
            new Vector3(fHalf, fHalf, fHalf),
            new Vector3(-fHalf, fHalf, fHalf),
            // bottom
            new Vector3(-fHalf, -fHalf, -fHalf),
            new Vector3(fHalf, -fHalf, -fHalf),
            new Vector3(fHalf, -fHalf, fHalf),
            new Vector3(-fHalf, -fHalf, fHalf),
            // left
            new Vector3(-fHalf, fHalf, fHalf),
            new Vector3(-fHalf, fHalf, -fHalf),
            new Vector3(-fHalf, -fHalf, -fHalf),
            new Vector3(-fHalf, -fHalf, fHalf),
            // right
            new Vector3(fHalf, fHalf, -fHalf),
            new Vector3(fHalf, fHalf, fHalf),
            new Vector3(fHalf, -fHalf, fHalf),
            new Vector3(fHalf, -fHalf, -fHalf),
        };
        // 24 vertices give 6 faces, each split into 2 triangles of 3 indices, so 36 entries in
        // all.
        int[] triangles = new int[( mesh.vertices.Length / 4) * 2 * 3];
        int iTriangle = 0;
        for( int iVertex =0; iVertex < mesh.vertices.Length; iVertex+=4)
        {
            // Each quad v, v+1, v+2, v+3 is split along its v to v+2 diagonal into two triangles.
            triangles[iTriangle++] = iVertex;
            triangles[iTriangle++] = iVertex + 1;
            triangles[iTriangle++] = iVertex + 2;

            triangles[iTriangle++] = iVertex;
            triangles[iTriangle++] = iVertex + 2;
            triangles[iTriangle++] = iVertex + 3;
        }

        mesh.triangles = triangles;
        Color defaultColor = Color.red;
        Color[] colors = new Color[mesh.vertices.Length];
        for( int i=0; i<colors.Length; i++ )
        {
            // A new random color is drawn at the first vertex of every face, so the initial red is
            // replaced at i = 0 and each face is a single color.
            if( i % 4 == 0 )
            {
                defaultColor = new Color( UnityEngine.Random.Range(0.0f,1.0f),
                    UnityEngine.Random.Range(0.0f,1.0f),
                    UnityEngine.Random.Range(0.0f,1.0f),
                    1.0f);
            }
            colors[i] = defaultColor;
        }
        mesh.colors = colors;
        mesh.RecalculateNormals();
        return mesh;
    }
}
