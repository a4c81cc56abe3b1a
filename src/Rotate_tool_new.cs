/*
 * Drag handle that rotates either a room or a product about a pivot object. Update picks the grid
 * or 3D camera and works out the pointer's world position. OnMouseDown confirms the click with a
 * raycast on roateLayerMask, then starts rotating and saves the target's pose. OnMouseDrag moves
 * the handle and turns the pivot, with the target parented to it. OnMouseUp records an undo step
 * for products and releases the target. setRotateTool or setRotateToolForRoom must set target
 * first.
 */
using UnityEngine;
using System.Collections;

public class rotate_tool_new : MonoBehaviour
{

    public Transform target;
    private Vector3 mousePos; // screen 
    private Vector3 worldMousePos; //  in wall mouse 
    private Vector3 roomRotatesvDist;
    private float distance;
    private GameObject eGo;
    private Vector3 savedSize;
    /// <summary>
    /// Static, so the rotating flag is shared by every handle in the scene.
    /// </summary>
    public static bool ifRotating = false;


    public Camera gridCam;
    public GameObject cubeobj;
    public productInfopannel productInfoScript;
    private selectedRoomPannel selectRoomPannelScript;
    public LayerMask roateLayerMask;

    private Camera raycastCam;
    public GameObject fake_rotate_child;
    private Vector3 lastPos;

    private Vector3 beforeMouseDownRotation = Vector3.zero;
    private Vector3 beforeMouseDownPosition = Vector3.zero;

    void Start()
    {
        eGo = new GameObject();
        eGo.name = "rotaterObj";
        distance = 8;
        selectRoomPannelScript = mousePointer.guiCamera.GetComponent<selectedRoomPannel>() as selectedRoomPannel;
        ifRotating = false;
    }


    void Update()
    {

        if (mousePointer.gridCam.enabled)
        {
            if (raycastCam != mousePointer.gridCam)
            {
                raycastCam = mousePointer.gridCam;
            }

        }
        else if (raycastCam != mousePointer._3dcam)
        {
            raycastCam = mousePointer._3dcam;
        }

        // In the grid view the pointer's world position comes from mousePointer. In the 3D view, a
        // raycast on the product drag mask replaces it, and a miss keeps the grid value.
        mousePos = mousePointer.mousepos;
        worldMousePos = mousePointer.mouseToGridWorld;
        if (!mousePointer.gridCam.enabled)
        {
            RaycastHit ht;
            Physics.Raycast(raycastCam.ScreenPointToRay(mousePos), out ht, 1000, productInfoScript.productDrag_3d_layrmsk);
            if (ht.collider != null)
            {
                worldMousePos = ht.point;
            }
        }
	
	}

    void OnMouseDrag()
    {
        if (!ifRotating)
        {
            return;
        }

        if (target == null)
        {
            return;
        }



        // A target with a Floor child is handled as a room and turns about the selected room's
        // position; anything else turns about its own position.
        if (target.GetComponentInChildren<Floor>() != null)
        {
            Vector2 tempvec2;
            Vector3 tempvec3 = Vector3.zero;

            lastPos = transform.position;

            // The room position is read as a Vector2 and then expanded again with its own z.
            tempvec2 = selectedRoomPannel.selectedRoom.transform.position;
            tempvec3 = new Vector3(tempvec2.x, selectedRoomPannel.selectedRoom.transform.position.y, selectedRoomPannel.selectedRoom.transform.position.z);
            Vector3 roomcenterExactOnBackWall = new Vector3(tempvec3.x, tempvec3.y, tempvec3.z + selectedRoomPannel.selectedRoom.GetComponent<Renderer>().bounds.size.z / 2f);

            // Set once per drag and cleared on mouse-up.
            if (roomRotatesvDist == Vector3.zero)
            {
                roomRotatesvDist = roomcenterExactOnBackWall;
            }


            transform.position = new Vector3(worldMousePos.x, target.transform.position.y, worldMousePos.z);

            // The pivot is only turned when the handle has moved since the last drag frame.
            if (transform.position != lastPos)
            {

                eGo.transform.position = tempvec3;
                eGo.transform.LookAt(transform.position);
                target.transform.parent = eGo.transform;
            }
        }
        else
        {
            Bounds bounds = target.GetComponent<Renderer>().bounds;
            Vector3 targetpos = target.transform.position;
            transform.position = new Vector3(worldMousePos.x, transform.position.y, worldMousePos.z);

            // savedSize is the target's size, taken when the tool was set on it.
            if (transform.name == "BackScanRotate_circle")
            {
                distance = savedSize.z * 4 / 6.1f;
            }
            else
            {
                distance = savedSize.z * 8 / 6.1f;
            }
            // Keeps the handle on a circle that follows the target's size: a savedSize.z of 6.1
            // gives a radius of 8, or 4 for BackScanRotate_circle.
            Vector3 vector = (transform.position - targetpos).normalized * distance + targetpos;
            transform.position = new Vector3(vector.x, transform.position.y, vector.z);

            eGo.transform.position = target.transform.position;
            eGo.transform.LookAt(transform.position);
            target.transform.parent = eGo.transform;
        }

    }

    void OnMouseDown()
    {

        RaycastHit ht;
        if (gridCam.enabled)
        {
            // Both branches cast from raycastCam, the camera that Update last chose.
            Physics.Raycast(raycastCam.ScreenPointToRay(Input.mousePosition), out ht, 1000, roateLayerMask);
        }
        else
        {
            Physics.Raycast(raycastCam.ScreenPointToRay(Input.mousePosition), out ht, 1000, roateLayerMask);
        }

        if (ht.collider != null)
        {
            OnMouseDownFunction();
        }
    }


    void OnMouseDownFunction()
    {


        ifRotating = true;
        productInfoScript.raycast3Dhelper.gameObject.SetActive(true);
        // The raycast helper is placed half a unit below the handle's height and stays visible
        // until mouse-up.
        productInfoScript.raycast3Dhelper.position = new Vector3(productInfoScript.raycast3Dhelper.position.x, transform.position.y - .5f, productInfoScript.raycast3Dhelper.position.z);

        if (target != null)
        {
            // For the room, RotateRoom is invoked as if its rotate button were clicked, before the
            // pose is saved.
            if (target.name == "selectedRoom" && selectedRoomPannel.selectedRoom != null)
            {
                selectRoomPannelScript.RotateRoom(selectRoomPannelScript.roomRotateBtn.GetComponent<tk2dUIItem>());
                beforeMouseDownRotation = target.transform.localEulerAngles;
                beforeMouseDownPosition = target.transform.position;
            }
            else
            {
                ConfigStatics.PrintIt(target.name);
                beforeMouseDownRotation = target.transform.localEulerAngles;
                beforeMouseDownPosition = target.transform.position;
            }
        }
    }

    /// <summary>
    /// Waits 0.01 seconds, then resets the measurements of every wall of the room.
    /// </summary>
    IEnumerator ResetWallMeasurements(Room r)
    {
        yield return new WaitForSeconds(0.01f);
        foreach (Wall w in r.walls)
        {
            w.resetMeasurement(true);
        }
    }

    void OnMouseUp()
    {
        // A product turned by the handle: its pose at mouse-down is the rotation's undo.
        if (ifRotating && target != null && target.GetComponent<dragSceneItems>() != null)
            UndoScene.RecordEvent("pannel", "rotate", typeof(weltaNor.Product), target.gameObject, new ExtraInfo(new ProductInfo(beforeMouseDownRotation, beforeMouseDownPosition, "rotate")), true);
        ifRotating = false;
        if (target != null)
        {

            // Un-parenting keeps the target's world pose while the pivot keeps its last rotation.
            // Parenting also keeps world pose, so the next drag does not make the target jump.
            target.transform.parent = null;
        }
        roomRotatesvDist = Vector3.zero;
        productInfoScript.raycast3Dhelper.gameObject.SetActive(false);
    }

    public void setRotateTool(GameObject incomingtarget)
    {
        target = incomingtarget.transform;
        // The handle keeps to a radius that follows the target's size (see OnMouseDrag), on the
        // side it was left, at the target's height.
        savedSize = incomingtarget.GetComponent<Renderer>().bounds.size;
        distance = savedSize.z * (transform.name == "BackScanRotate_circle" ? 4 : 8) / 6.1f;
        Vector3 vector = (transform.position - target.position).normalized * distance + target.position;
        transform.position = new Vector3(vector.x, target.position.y, vector.z);
    }

    public void setRotateToolForRoom(GameObject incomingtarget, Vector3 incomingVector)
    {
        target = incomingtarget.transform;
        // Uses the current distance, which is 8 after Start unless setRotateTool or a product drag
        // has changed it.
        Vector3 vector = (transform.position - incomingVector).normalized * distance + incomingVector;
        transform.position = new Vector3(vector.x, incomingtarget.transform.position.y, vector.z);
        ConfigStatics.PrintIt(transform.position);
    }

    public void resetRotateTool(GameObject incomingtarget)
    {
    }
}
