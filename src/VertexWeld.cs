/*
 * When the object starts, moves chosen vertices of two meshes so their edges meet at shared points
 * in the XZ plane. WeldVertices copies the first 24 vertices of each mesh into the fields verts1
 * and verts2 and turns them into world space. It drops small marker cubes on the first eight
 * vertices of each mesh and runs four fixed SetIntersectionPoint calls, which edit both arrays in
 * place. Finally it converts the vertices back to local space and writes them into the meshes.
 * SetIntersectionPoint relies on WeldVertices having filled those fields first.
 */
using System.Collections.Generic;
using UnityEngine;

public class VertexWeld : MonoBehaviour {
	/// <summary>
	/// Needs at least two objects, each with a MeshFilter; only the first two are used.
	/// </summary>
	public List<GameObject> go;

	private Vector3[] verts1;
	private Vector3[] verts2;
	// Use this for initialization
	void Start () {
		WeldVertices(go);
	}
	public void WeldVertices(List<GameObject> go)
        {
		// Reading MeshFilter.mesh gives each object its own mesh instance, so the later writes
		// change only these two objects.
		Mesh go1sharedMesh = go[0].GetComponent<MeshFilter>().mesh;
		Mesh go2sharedMesh = go[1].GetComponent<MeshFilter>().mesh;

      verts1 = go1sharedMesh.vertices;
      verts2 = go2sharedMesh.vertices;

		// Expects each mesh to have at least 24 vertices, because indices 0 to 23 are read
		// directly.
		for (int i = 0; i < 24; i++)
		{
			verts1[i] = go[0].transform.TransformPoint(verts1[i]);
			if(i < 8)
                        {
				// Each marker's name carries the vertex index and world position, so a vertex can
				// be found in the scene hierarchy.
				GameObject ss = GameObject.CreatePrimitive(PrimitiveType.Cube);
				ss.transform.position = verts1[i];
				ss.name = go[0].name + "..1-- " + i + "---" + verts1[i];
				ss.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			}
      }

      for (int j = 0; j < 24; j++)
		{
			verts2[j] = go[1].transform.TransformPoint(verts2[j]);
			if(j < 8)
                        {
				GameObject pp = GameObject.CreatePrimitive(PrimitiveType.Cube);
				pp.transform.position = verts2[j];
				pp.name = go[1].name + ".. 2-- " + j + "---" + verts2[j];
				pp.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			}
      }
			// Each call takes two indices into verts1 that form one line and two indices into
			// verts2 that form another.
			SetIntersectionPoint(0, 1, 6, 0);
			SetIntersectionPoint(2, 3, 4, 2);
			SetIntersectionPoint(4, 5, 5, 3);
			SetIntersectionPoint(6, 7, 7, 1);

			// The points go back to local space because mesh vertices are stored relative to their
			// own transform.
			for (int k = 0; k < 24; k++)
			{
				verts1[k] = go[0].transform.InverseTransformPoint(verts1[k]);
				verts2[k] = go[1].transform.InverseTransformPoint(verts2[k]);
			}

			go1sharedMesh.vertices = verts1;
			go1sharedMesh.RecalculateBounds();
			go1sharedMesh.RecalculateNormals();

			go2sharedMesh.vertices = verts2;
			go2sharedMesh.RecalculateBounds();
			go2sharedMesh.RecalculateNormals();
	}
	private void SetIntersectionPoint(int p1, int p2, int p3, int p4)
	{
		float maxlen = 9.0f;
		Vector3 intersection = new Vector3();

		Vector3 line1point1 = verts1[p1];
		Vector3 line1point2 = verts1[p2];

		Vector3 line2point1 = verts2[p3];
		Vector3 line2point2 = verts2[p4];
		
			float denominator = ((line2point2.z - line2point1.z) * (line1point2.x - line1point1.x) - (line2point2.x - line2point1.x) * (line1point2.z - line1point1.z));
		
			// A zero denominator means the lines are parallel in XZ, so nothing changes.
			if (denominator == 0.0f) { return; }
		float u = (((line2point2.x - line2point1.x) * (line1point1.z - line2point1.z)) - ((line2point2.z - line2point1.z) * (line1point1.x - line2point1.x))) / denominator;
		
			intersection.x = line1point1.x + (u * (line1point2.x - line1point1.x));
			intersection.z = line1point1.z + (u * (line1point2.z - line1point1.z));
			intersection.y = line1point1.y;
			// Points more than 3 units from line1point2 (squared distance 9) are skipped, so
			// nearly parallel edges do not pull vertices far away.
			if ((intersection - line1point2).sqrMagnitude > maxlen) { return; }
			// Every vertex equal to an endpoint moves, not just the indexed one, so split vertices
			// sharing that position stay joined. The loop uses verts1.Length for verts2 as well,
			// so verts2 must be at least as long as verts1.
			for (int i = 0; i < verts1.Length; i++)
			{
				if (verts1[i] == line1point2)
					verts1[i] = intersection;

				if (verts2[i] == line2point1)
					verts2[i] = intersection;
			}
		
	}
	// Update is called once per frame
	void Update () {
		
	}
}
