using UnityEngine;

public class MouseInputInterface : MonoBehaviour {

    public Transform heldObject;
    GameObject currTarget;
    private Vector3 touchOffset;
    private bool dragging;
    private void Start()
    {
        ;
    }
    private void Update()
    {
        
        // The drag holds while the button is down. The first raycast hit locks heldObject, and
        // later hits do not replace it until release.
        if(Input.GetMouseButton(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if(Physics.Raycast(ray, out hit))
            {
                currTarget = hit.transform.gameObject;
                if( currTarget != null && !dragging )
                {
                     
                    dragging = true;
                    heldObject = currTarget.transform;
                }       
            }
            if (heldObject != null)
            {
                Vector3 objWorldPos = Camera.main.WorldToScreenPoint(heldObject.position);
                Vector3 objMousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, objWorldPos.z));
                //获取鼠标位置于物体中心的偏移
                Vector3 offset = objMousePos - heldObject.position;
                // ScreenToWorldPoint(objWorldPos) gives back the object's own position, and offset
                // is the mouse point minus its position, so newPos lands on the mouse point at the
                // object's depth. The grab offset is not kept, so the object snaps its centre to
                // the cursor.
                Vector3 newPos = Camera.main.ScreenToWorldPoint(objWorldPos) + offset;
                heldObject.transform.position = newPos;

            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            heldObject = null;
            dragging = false;
        }
    }
}
