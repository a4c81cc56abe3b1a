/*
 * Drag handle for one end of a WallOpening. In pointer mode, dragging slides it along the parent
 * wall and moves it back if it would touch a wall end or another opening's end. Letting go on top
 * of the opening's other end deletes the opening; otherwise the move is recorded for undo.
 */
using UnityEngine;

public class WallOpeningEnd : MonoBehaviour
{
	public WallOpening myOpening;
	public string endName;
	public static bool isDragging;
	Vector3 offset;
	Vector3 offsetMousePos;
	Vector3 lastPos;

	public Vector3 snappedWallopeningEndPos = Vector3.zero;
	Vector3 beforeMouseDownpos = Vector3.zero;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		offsetMousePos = Input.mousePosition;
		// Keeps the mouse's world position from the grid camera updated every frame.
		offset = CreateWallPillar.gridcam.ScreenToWorldPoint (offsetMousePos);
	}

	public void setObjectPosition (Vector3 pos)
	{
		// With snapping off, the end is set to a fixed height; with snapping on, it keeps its
		// current height.
		if (!CreateWallPillar.snapOnOff)
			transform.position = new Vector3 (pos.x, -0.7365494f, pos.z);
		else
			transform.position = new Vector3 (pos.x, transform.position.y, pos.z);
	}

	void OnMouseDown(){
		isDragging = true;
		// Saves the start position so OnMouseUp can record it for undo.
		beforeMouseDownpos = transform.position;
	}

	void OnMouseDrag()
	{
		isDragging = true;
		offsetMousePos = Input.mousePosition; 
		offset = CreateWallPillar.gridcam.ScreenToWorldPoint(offsetMousePos);
		if (ActivateTools.basicPointerBool)
		{
			lastPos = transform.position;
			// Limits the drag to the parent wall by projecting the mouse point onto it.
			offset = myOpening.myParentWall.NearestPoint(offset);
			transform.position = new Vector3(offset.x, transform.position.y, offset.z);
			
			bool back = this.GetComponent<Collider> ().bounds.Intersects (myOpening.myParentWall.wallBack.GetComponent<Collider> ().bounds);
			bool front = this.GetComponent<Collider> ().bounds.Intersects (myOpening.myParentWall.wallFront.GetComponent<Collider> ().bounds);
			bool colwallOpening = IntersectsOtherWallOpenings ();

			if (front || back || colwallOpening)
			{
				transform.position = lastPos;
			}

			// Rebuilds the opening only if the end actually moved.
			if (lastPos != transform.position)
				rotate();
		}
	}
	
	bool IntersectsOtherWallOpenings()
	{
		foreach(WallOpening w in myOpening.myParentWall.myWallOpenings)
		{
			if(w == myOpening)
			{
				continue;
			}
			if(w.back.GetComponent<Collider>().bounds.Intersects(this.GetComponent<Collider>().bounds)){
				return true;
			}else if(w.front.GetComponent<Collider>().bounds.Intersects(this.GetComponent<Collider>().bounds)){
				return true;
			}
		}
		return false;
	}
	public static bool isMouseOver = false;
	void OnMouseUp(){

		isDragging = false;
		// Ends that overlap on release mean an opening of about zero length, so it is removed
		// instead of recorded.
		if (myOpening.front.GetComponent<Collider> ().bounds.Intersects (myOpening.back.GetComponent<Collider> ().bounds)) {
			myOpening.DestroyWallOpening ();
		} else if (transform.position != beforeMouseDownpos) {
			UndoScene.RecordEvent("pointer", "drag", typeof(WallOpeningEnd), this, new ExtraInfo( new WallOpeningEndInfo(beforeMouseDownpos)), true);
		}
	}

	void OnMouseOver(){
		isMouseOver = true;
	}

	void OnMouseExit(){
		isMouseOver = false;
	}

	public void rotate ()
	{
		// Order matters: rotateEnds reads the yaw that rotateWallFinal has just written.
		myOpening.rotateWallFinal ();
		myOpening.rotateEnds ();
	}

}
