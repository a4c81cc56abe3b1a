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
        if (!ren) ren = gameObject.GetComponent<TextMesh>().GetComponent<Renderer>();

        // Assumes this object needs a BoxCollider to be added. Again, best used only by exception.
        if (!box) 
			box = ren.gameObject.AddComponent<BoxCollider>();

        // If both exist, the box border will cover the whole object
        if (box && ren)
        {
            // Renderer bounds are in world space, so the centre is converted to the collider's
            // local space.
            box.center = box.transform.InverseTransformPoint(ren.bounds.center);
            // For a uniform scale s, lossyScale.magnitude is about 1.73s, so dividing by
            // magnitude/1.7 roughly undoes the scale. For example, scale 2 gives 3.46/1.7 ≈ 2.04.
            // The border is then added in local units.
            box.size = box.transform.InverseTransformDirection(ren.bounds.size / (transform.lossyScale.magnitude / 1.7f)) + Vector3.one * boxBorder;
        }
    }
}
