/*
 * Drives mouse interaction on a measure line's visible mesh. Hovering turns it red and sets a
 * shared static hover flag, and a right-click while hovering calls ChangeLineSize(10) on the
 * parent line. A left-click with the grid camera and basic pointer active opens the measure panel
 * for that line. Dragging moves the parent line to the cursor's world point, and
 * MeasureLine.isDragging stays true from press until release.
 */
using UnityEngine;
using UnityEngine.UI;
public class MainDimensionLine : MonoBehaviour
{
    public MeasureLine myParentLine;
    public selectedMeasurePannel selectedMeasurPannelScript;
    public static bool isMouseOver = false;

    // Use this for initialization
    void Start()
    {
        selectedMeasurPannelScript = mousePointer.guiCamera.GetComponent<selectedMeasurePannel>();
    }

    void OnMouseOver()
    {
        isMouseOver = true;
        if (Input.GetMouseButtonDown(1))
        {
            myParentLine.ChangeLineSize(10.0f);
        }
        GetComponent<Renderer>().material.color = Color.red;
    }

    void OnMouseExit()
    {
        isMouseOver = false;
        GetComponent<Renderer>().material.color = Color.black;
    }

    void OnMouseDown()
    {
        MeasureLine.isDragging = true;
        if (mousePointer.gridCam.enabled && ActivateTools.basicPointerBool)
        {
            selectedMeasurPannelScript.SetMeasureInfoButton(myParentLine);
        }
    }


    void OnMouseDrag()
    {
        Vector3 tempMousePosition = Input.mousePosition;
        Vector3 x = CreateWallPillar.gridcam.ScreenToWorldPoint(tempMousePosition);
        MeasureLine.isDragging = true;

        if (ActivateTools.basicPointerBool || MeasuringTool.measureLineTool)
        {

            if ((myParentLine != null) && mousePointer.gridCam.enabled && !myParentLine.islocked)
            {
                RaycastHit hitInfo;
                var ray = mousePointer.gridCam.ScreenPointToRay(Input.mousePosition);
                bool tt = Physics.Raycast(ray, out hitInfo, 1000f);
                // The line moves only if the ray under the cursor hits nothing within 1000 units
                // or hits a collider whose tag lacks "Wall", so holding the cursor over a wall
                // leaves the line in place.
                if (hitInfo.collider == null || !hitInfo.collider.tag.Contains("Wall"))
                    myParentLine.MoveWall(x);
            }
        }
    }



    void OnMouseUp()
    {
        MeasureLine.isDragging = false;
    }
}
