/*
 * Draggable text label of a wall or portable-pillar measuring tool. A click shows the measure
 * panel for this label, hides all gizmos, sets the owning tool's LE_Object to NO_EDIT and
 * refreshes its measurement (and floor, for the wall tool), then updates the panel's lock display.
 * A drag moves the label in the XZ plane only while ifLocked is false; while locked,
 * WallDistanceMeasureTool snaps it into place on each update.
 */
using UnityEngine;
using UnityEngine.UI;


public class WallMeasuretoolText : MonoBehaviour
{




    public WallDistanceMeasureTool thisWallMeasureTool;
    public PortablePillarMeasureTool thisPortableMeasureTool;

    private Vector3 distance;
    private Vector3 scanPos;

    private selectedMeasurePannel selectedMeasurePanelScript;

    public bool ifMovedOnce;
    /// <summary>
    /// Starts locked, so a new label stays where its tool places it until it is unlocked.
    /// </summary>
    public bool ifLocked = true;
    void Start()
    {
        selectedMeasurePanelScript = mousePointer.guiCamera.GetComponent<selectedMeasurePannel>();
    }


    void OnMouseDown()
    {
        scanPos = gameObject.transform.position;
        Vector3 position = mousePointer.newGlobalCam.WorldToScreenPoint(scanPos);
        // Offset from the cursor to the label, so that a drag keeps the label at its grab offset.
        distance = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.WorldToScreenPoint(transform.position).z)) - transform.position;



        selectedMeasurePanelScript.ShowMeasurePannel(null, this);
        selectedMeasurePanelScript.HideAllGizmos();
        if (thisWallMeasureTool != null)
        {
            thisWallMeasureTool.GetComponent<LE_Object>().EditMode = LE_EObjectEditMode.NO_EDIT;
            thisWallMeasureTool.UpdateToolMeasurements();
            thisWallMeasureTool.FindFloor();
        }

        if (thisPortableMeasureTool != null)
        {
            thisPortableMeasureTool.UpdateToolMeasurements();
            thisPortableMeasureTool.GetComponent<LE_Object>().EditMode = LE_EObjectEditMode.NO_EDIT;
        }

        selectedMeasurePanelScript.UpdateLockStatus(this);
    }

    private void OnMouseDrag()
    {
        Vector3 position = mousePointer.newGlobalCam.WorldToScreenPoint(transform.position);
        Vector3 curPos = mousePointer.newGlobalCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, position.z));

        // The cursor is converted to world space even when locked, but the label moves only when
        // unlocked, and its height stays fixed.
        if (!ifLocked)
        {
            transform.position = new Vector3(curPos.x - distance.x, transform.position.y, curPos.z - distance.z);

        }

    }


}
