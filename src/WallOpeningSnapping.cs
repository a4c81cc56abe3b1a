/*
 * Lets the user drag a wall opening along its parent wall with the mouse. OnMouseDown stores both
 * end positions and the parent wall, and uses the grid camera when it is enabled and the 3D camera
 * otherwise. It also remembers how far the front end sits from the cursor projected onto the wall.
 * OnMouseDrag projects the cursor onto the same wall, re-adds that offset and passes the point to
 * the opening, so the opening keeps its distance from the cursor instead of jumping to it.
 * OnMouseUp clears the drag flags and records an undo event when the ends moved.
 */
using UnityEngine;
using GridFramework.Extensions;

public class WallOpeningSnapping : MonoBehaviour {

	Vector3 beforeMouseDownPositionback= Vector3.zero;
	Vector3 beforeMouseDownPositionfront= Vector3.zero;

	Vector3 curScreenPoint;
	Vector3 curPosition;
	public Vector3 offset;
	Vector3 scanPos;
	Camera myCamera;
	Vector3 nearestpoint;
	public weltaNor.Product thisProduct;
	Wall selectedWall;
	public bool shouldMove = false;
	Vector3 lastOnwallPlacement;
	tk2dClippedSprite	thisSprite;
	tk2dClippedSprite	singleDoorGizmoSprite;
	tk2dClippedSprite	doubleDoorGizmoSprite;
	Vector3 onDownPos;
	int ifirst = 0;
	Wall mylastParentWall;

	// Use this for initialization
	void Start () {
		myCamera = mousePointer.gridCam;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	} // end of update


	void OnMouseDown()
	{
		// These positions and the parent wall are the pre-drag state that OnMouseUp compares
		// against and passes to the undo record.
		beforeMouseDownPositionback= this.GetComponent<MainWallOpening>().myParentwallOpening.back.position;
		beforeMouseDownPositionfront= this.GetComponent<MainWallOpening>().myParentwallOpening.front.position;
		mylastParentWall = this.GetComponent<MainWallOpening> ().myParentwallOpening.myParentWall;

		if(mousePointer.gridCam.enabled)
		{
			myCamera = mousePointer.gridCam;
		}
		else
		{
			myCamera= mousePointer._3dcam;
		}

		scanPos = this.GetComponent<MainWallOpening> ().myParentwallOpening.front.position;
		Vector3 screenPoint = myCamera.ScreenToWorldPoint(Input.mousePosition);
		WallOpening myCurrentWallOpening= this.GetComponent<MainWallOpening>().myParentwallOpening;
		screenPoint = myCurrentWallOpening.myParentWall.NearestPoint(screenPoint);
		// The offset is measured against the projected cursor, the same kind of point OnMouseDrag
		// computes, so the first drag frame reproduces the current front position.
		offset = scanPos - screenPoint;
		// ifirst alternates between 0 and 1 on each press.
		if (ifirst < 1) {
			ifirst++;
		} else {
			ifirst = 0;
		}
	} // end of on mouse down


	void OnMouseDrag ()
	{

		WallOpening.isDragging = true;
		Vector3 screenPoint = myCamera.ScreenToWorldPoint(Input.mousePosition);
		ConfigStatics.PrintIt(screenPoint + ",offset : "+offset + ", front pos : " + scanPos);
		ConfigStatics.PrintIt("mouse position : " + screenPoint + ", offset : " + offset);
		WallOpening   myCurrentWallOpening= this.GetComponent<MainWallOpening>().myParentwallOpening;
		// Openings flagged as product openings are not moved by dragging.
		if (!myCurrentWallOpening.isProductOpening) {


			selectedWall = myCurrentWallOpening.myParentWall;
				screenPoint = selectedWall.NearestPoint (screenPoint);
			ConfigStatics.PrintIt ("mouse position nearest wall: " + screenPoint);
				screenPoint = screenPoint + offset;
			ConfigStatics.PrintIt ("mouse position + offset: " + screenPoint);
				myCurrentWallOpening.SetParentWall (selectedWall, screenPoint, false);
	

		}
	}//end of on mouse drag


	void OnMouseUp ()
	{
		shouldMove = false;
		WallOpening.isDragging = false;

		WallOpeningEnd frontEnd = this.GetComponent<MainWallOpening> ().myParentwallOpening.front.GetComponent<WallOpeningEnd> ();
		WallOpeningEnd backEnd = this.GetComponent<MainWallOpening> ().myParentwallOpening.back.GetComponent<WallOpeningEnd> ();
		// Undo is recorded only when both ends differ from their pre-drag positions; a press
		// without movement records nothing.
		if (frontEnd.transform.position != beforeMouseDownPositionfront
		    && backEnd.transform.position != beforeMouseDownPositionback) 
		{
			// The extra info carries the wall and front position from before the drag.
			UndoScene.RecordEvent ("pointer", "drag", typeof(WallOpening), this.GetComponent<MainWallOpening>().myParentwallOpening, new ExtraInfo (new WallOpeningInfo (mylastParentWall, beforeMouseDownPositionfront)), true);
		}
	}//end of on mouse up

	/// <summary>
	/// Clamps a point so the object stays within the wall's FrontScale and BackScale ends. Each end
	/// is first shifted by the renderer's half extent along the axis that matches the object's
	/// rounded Y rotation. The object is then moved to the clamped point.
	/// </summary>
	void CheckBeforMoving (Wall inSnappedOnWall, Vector3 inNearestPoint)
	{
		Bounds currentBounds = this.GetComponent<Renderer> ().bounds;
		Vector3 extent = currentBounds.extents;
		float length = 0;

		Vector3 leftExtreme  = inSnappedOnWall.FrontScale.position;
		Vector3 rightExtreme = inSnappedOnWall.BackScale.position;

		int localRotation = Mathf.RoundToInt(this.transform.eulerAngles.y);
		print (localRotation);
		// At 90 and 270 degrees the x half extent shifts x; at 0, 1, 180 and 360 the z half extent
		// shifts z; any other angle leaves the wall ends as they are.
		if (localRotation == 90 || localRotation == 270) {
			length = extent.x;
			if (localRotation == 270) {
				leftExtreme.x = leftExtreme.x + length;
				rightExtreme.x = rightExtreme.x - length;
			
			}
			
			if (localRotation == 90) {
				rightExtreme.x = rightExtreme.x + length;
				leftExtreme.x = leftExtreme.x - length;
			}
		} else if (localRotation == 180 || (localRotation < 2 && localRotation >= 0) || localRotation == 360) {
			print ("rounded euler" + localRotation);
			length = extent.z;
			if (localRotation == 180) {

				leftExtreme.z = leftExtreme.z + length;
				rightExtreme.z = rightExtreme.z - length;
			}
			if (localRotation < 2 && localRotation >= 0 || localRotation == 360) {
				rightExtreme.z = rightExtreme.z + length;
				leftExtreme.z = leftExtreme.z - length;
			}

		}


		// Which extreme becomes the lower clamp bound depends on which side of the wall's
		// BackScale the nearestpoint field lies, decided on each axis separately.
		if (nearestpoint.x > inSnappedOnWall.BackScale.position.x) {
			inNearestPoint.x = Mathf.Clamp (inNearestPoint.x, rightExtreme.x, leftExtreme.x);
		} else {
			inNearestPoint.x = Mathf.Clamp (inNearestPoint.x, leftExtreme.x, rightExtreme.x); 
		}

		if (nearestpoint.z > inSnappedOnWall.BackScale.position.z) {
			inNearestPoint.z = Mathf.Clamp (inNearestPoint.z, rightExtreme.z, leftExtreme.z);
		} else {
			inNearestPoint.z = Mathf.Clamp (inNearestPoint.z, leftExtreme.z, rightExtreme.z); 
		}
		gameObject.transform.position = inNearestPoint;
	}
}
