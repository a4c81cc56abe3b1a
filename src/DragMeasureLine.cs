/*
 * Moves a measuring tool across the scene when this handle is dragged with the mouse, and keeps
 * the tool's readings current. OnMouseDown records the offset from the handle to the cursor,
 * OnMouseDrag moves the handle and the tool together in X and Z, and OnMouseUp has the tool reset
 * its box collider.
 */
using UnityEngine;

public class DragMeasureLine : MonoBehaviour
{
    /// <summary>
    /// OnMouseDrag drives this tool when it is set and turns to parentPortableMeasureTool only when
    /// this is null; a locked tool ignores the drag.
    /// </summary>
    public WallDistanceMeasureTool parentMeasureTool;
    public PortablePillarMeasureTool parentPortableMeasureTool;
    private Vector3 distance;
    Vector3 scanPos;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnMouseDrag()
    {
		Transform measureTool;

        if (parentMeasureTool == null)
        {
			measureTool = parentPortableMeasureTool.transform;
            if (parentPortableMeasureTool.isLocked == true)
            {
                return;
            }
        }
		else
        {
			measureTool = parentMeasureTool.transform;
        }
        if (parentMeasureTool != null)
        {
            if (parentMeasureTool.isLocked == true)
            {
                return;
            }
        }
        
        // The cursor is projected at the handle's own screen depth, so the world point sits as far
        // from the camera as the handle.
        Vector3 objToScrn = mousePointer.newGlobalCam.WorldToScreenPoint(transform.position);
        Vector3 mouseOnWorld = mousePointer.newGlobalCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, objToScrn.z));
        // Y is kept, so the handle only moves horizontally. For example, handle x 2 and cursor x
        // 2.5 at press give distance.x 0.5, and a cursor at x 4 then puts the handle at x 3.5.
        transform.position = new Vector3(mouseOnWorld.x - distance.x, transform.position.y, mouseOnWorld.z - distance.z);
        if(parentMeasureTool != null)
        {
			measureTool.position = transform.position;
			parentMeasureTool.UpdateToolMeasurements();
        }
        else
        {
			measureTool.position = transform.position;
			parentPortableMeasureTool.UpdateToolMeasurements();
		}
        RaycastHit hit;
        Physics.Raycast(transform.position, Vector3.down, out hit);
    }

    private void OnMouseDown()
    {
        scanPos = transform.position;
        Vector3 objToScrn = mousePointer.newGlobalCam.WorldToScreenPoint(scanPos);
        distance = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.WorldToScreenPoint(transform.position).z)) - transform.position;
        if (parentPortableMeasureTool != null)
        {
            // Parenting the portable tool's ends to this handle makes them follow it during the
            // drag; OnMouseUp unparents them so they stay where they were dropped.
            parentPortableMeasureTool.left.parent = transform;
            parentPortableMeasureTool.right.parent = transform;
        }
    }

    private void OnMouseUp()
    {
        if (parentMeasureTool != null)
        {
            parentMeasureTool.ResetBoxCollider();
        }

        if (parentPortableMeasureTool != null)
        {
            parentPortableMeasureTool.left.transform.parent = null;
            parentPortableMeasureTool.right.transform.parent = null;
            parentPortableMeasureTool.ResetBoxCollider();
        }
    }
}
