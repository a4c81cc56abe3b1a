using UnityEngine;

public class AddBoxToRenderer : MonoBehaviour
{
    public float boxBorder;
    private Renderer ren;
    private BoxCollider box;

    // Update is called once per frame
    void Update()
    {
        // Assumes a Renderer exists; best used by exception only as GetComponent is expensive in terms of performance.
        if (!ren) ren = gameObject.GetComponent<Renderer>();

        // Assumes this object needs a BoxCollider to be added. Again, best used only by exception.
        if (!box) 
			box = ren.gameObject.AddComponent<BoxCollider>();

        // If both exist, the box border will cover the whole object
        if (box && ren)
        {
            // Renderer bounds are in world space, so the centre is converted to the collider's
            // local space.
            box.center = box.transform.InverseTransformPoint(ren.bounds.center);
            // InverseTransformVector undoes rotation and per-axis scale, and each component is
            // kept positive. The border is then added in local units.
            Vector3 localSize = box.transform.InverseTransformVector(ren.bounds.size);
            box.size = new Vector3(Mathf.Abs(localSize.x), Mathf.Abs(localSize.y), Mathf.Abs(localSize.z)) + Vector3.one * boxBorder;
        }
    }
}
