/*
 * Lets the user drag one end of a pillar measuring tool across the screen. OnMouseDown records the
 * handle's screen depth and the grab offset, sets the tool's LE_Object to NO_EDIT and disables the
 * drag cube's DragMeasureLine. Each OnMouseDrag, unless the tool is locked, moves the handle under
 * the mouse, turns both end handles to face the measurement display and asks the tool to recompute
 * its measurements. OnMouseUp re-enables the line dragging and moves the drag cube to the left
 * line's centre.
 */
using UnityEngine;

public class DragMeasureToolPillars : MonoBehaviour {
	
	public PortablePillarMeasureTool MainCube;
	private	Vector3 screenPoint;
	private Vector3 offset;

	Vector3 scanPos;

	WallMeasuretoolText thisMeasureText;

	productInfopannel  productInfoPanelScript;
	selectedMeasurePannel selectedMeasurePannelScript;
	// Use this for initialization
	void Start () {

		thisMeasureText = MainCube.LineMeasurementDisplay.GetComponent<WallMeasuretoolText>(); 

		productInfoPanelScript 	= mousePointer.guiCamera.GetComponent<productInfopannel>();
		selectedMeasurePannelScript = mousePointer.guiCamera.GetComponent<selectedMeasurePannel>();
	}

	void OnMouseDrag()
	{
		if (!MainCube.isLocked) {
			Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z); //Where the mouse is on screen along with the origional distance from screen point z
			Vector3 curPosition = mousePointer.newGlobalCam.ScreenToWorldPoint (curScreenPoint) + offset; //Where the mouse is in the worldspace, also adding on script center offset
			transform.position = curPosition;

			if (transform == MainCube.left) {
			} else if (transform == MainCube.right) {
			}

			Quaternion targetRotation;
			Vector3 relativePos;
			Vector3 leftVeco = MainCube.right.eulerAngles;
			Vector3 rightVeco = MainCube.left.eulerAngles; 

			relativePos = (MainCube.LineMeasurementDisplay.transform.position- MainCube.left.position).normalized;
			targetRotation =  Quaternion.LookRotation(relativePos); 
			// A 360 degree step is larger than any rotation can need, so this snaps straight to
			// the target.
			MainCube.left.rotation = Quaternion.RotateTowards(MainCube.left.rotation, targetRotation, 360f); 
			// Only the yaw from the look rotation is kept; x and z come from the saved angles.
			MainCube.left.eulerAngles = new Vector3( rightVeco.x, MainCube.left.eulerAngles.y ,leftVeco.z) ;

			relativePos = (MainCube.LineMeasurementDisplay.transform.position- MainCube.right.position).normalized;
			targetRotation =  Quaternion.LookRotation(relativePos); 
			MainCube.right.rotation = Quaternion.RotateTowards(MainCube.right.rotation, targetRotation, 360f); 
			MainCube.right.eulerAngles = new Vector3( leftVeco.x, MainCube.right.eulerAngles.y ,leftVeco.z) ;

			// Runs after both ends are re-aimed, so the readout uses their new positions and
			// angles.
			MainCube.UpdateToolMeasurements();

			if(productInfoPanelScript.isPanelup==true)
			{
			}
		}


	}

	void OnMouseDown()
	{

		scanPos = transform.position;
		screenPoint = mousePointer.newGlobalCam.WorldToScreenPoint(scanPos);
		// Example: handle centre at x=2, mouse projecting to x=1.5 gives offset 0.5, so the handle
		// keeps its grab point instead of jumping to the cursor.
		offset = scanPos - mousePointer.newGlobalCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z)); //Finds offset and distance from script center to mouse pos
	
		// OnMouseUp re-enables the line script but leaves EditMode at NO_EDIT.
		MainCube.GetComponent<LE_Object> ().EditMode = LE_EObjectEditMode.NO_EDIT;
		MainCube.createdDragCube.GetComponent<DragMeasureLine>().enabled = false;

	}

	void OnMouseUp()
	{

		MainCube.createdDragCube.GetComponent<DragMeasureLine>().enabled = true;
		// The drag cube goes to a fixed height of 35 above the left line's bounds centre.
		MainCube.createdDragCube.transform.position = new Vector3 (MainCube.leftLine.bounds.center.x, 35, MainCube.leftLine.bounds.center.z);

	}
}
