/*
 * On start, an empty parent is made at a fixed position, and the transparent prefab and the window
 * model (turned 268.35° about Y) are instantiated there. The transparent piece is scaled to the
 * x/y size of the combined renderer bounds of the model prefab and its direct children, 0.1 deep,
 * and both copies are then parented. GetDimensions measures vertex extents, and its result is only
 * logged.
 */
using UnityEngine;

public class WindowManager : MonoBehaviour {

    GameObject window_parent;
    public GameObject myWindow_fbxmodel;
    public GameObject windowTransprefab;
    GameObject mywindowTrans;
    GameObject mywindowModel;

    void Start () {

        window_parent = new GameObject("Window_Parent");
        window_parent.transform.position = new Vector3(-0.2542922f, 1.609159f, -5.45f);

        Vector3 meshBounds = myWindow_fbxmodel.GetComponent<Renderer>().bounds.size;

        mywindowTrans = Instantiate(windowTransprefab, new Vector3(window_parent.transform.position.x, window_parent.transform.position.y, window_parent.transform.position.z), Quaternion.identity);
        mywindowModel = Instantiate(myWindow_fbxmodel, new Vector3(window_parent.transform.position.x, window_parent.transform.position.y, window_parent.transform.position.z), Quaternion.Euler(0,268.35f,0));

        Vector3 vv = GetDimensions(myWindow_fbxmodel);
        Debug.Log(vv.x + " , " + vv.y + " , " + vv.z);

        Bounds outerBounds = myWindow_fbxmodel.GetComponent<Renderer>().bounds;
        // Only direct children are included, and each must have a Renderer for GetComponent to
        // return one.
        foreach (Transform child in myWindow_fbxmodel.transform)
        {
            outerBounds.Encapsulate(child.gameObject.GetComponent<Renderer>().bounds);
        }



        Debug.Log(" X: Y " + outerBounds.size.x + "," + outerBounds.size.y);

        mywindowTrans.transform.localScale = new Vector3(outerBounds.size.x, outerBounds.size.y, 0.1f);
        // Parenting happens after placement and scaling; Unity's parent setter keeps world pose.
        mywindowModel.transform.parent = window_parent.transform;
        mywindowTrans.transform.parent = window_parent.transform;

    }

    Vector3 GetDimensions(GameObject obj)
    {
        // Starting at +∞ and −∞ lets the first vertex set both extremes.
        Vector3 extremeMin = Vector3.one * Mathf.Infinity;
        Vector3 extremeMax = Vector3.one * Mathf.NegativeInfinity;
        Mesh mesh = obj.GetComponent<MeshFilter>().mesh;
        foreach (Vector3 vertex in mesh.vertices)
        {
            extremeMin = Vector3.Min(extremeMin, vertex);
            extremeMax = Vector3.Max(extremeMax, vertex);
        }

        Vector3 dimensions = extremeMax - extremeMin;
        // Example: vertices (-1,0,0) and (2,3,1) span (3,3,1); with localScale (2,1,1) the result
        // is (6,3,1).
        return Vector3.Scale(dimensions, obj.transform.localScale);
    }
}
