/*
 * Builds wall openings on a wall: each opening is a prefab with a WallOpening component plus two
 * end markers carrying WallOpeningEnd, one as its back and one as its front. The create methods
 * take the placement point from the offset field. Update refreshes offset each frame from the
 * mouse through the grid camera, and the public CreateGet methods overwrite it with a given point.
 * After names, links and render queue are set, both ends are projected onto the parent wall. The
 * opening is then sized, registered with the wall and kept in the static wallOpenings list.
 */
using UnityEngine;
using System.Collections.Generic;
using GridFramework.Grids;
using GridFramework.Extensions;
using GridFramework.Extensions.Align;



public class WallOpeningTool : MonoBehaviour {

	Vector3				offset;
	Vector3				lastPos;
	Vector3				offsetMousePos;
	static float posY = 0;
	/// <summary>
	/// Shared naming counters; each created opening uses one openingCnt value and two openingEndCnt
	/// values.
	/// </summary>
	public static int	openingCnt, openingEndCnt;
	bool				snapOnOff = false;
	public	static bool	wallOpeningTool = false;
	bool				isJustCreated;
	WallOpening			newOpening;
	WallOpeningEnd		openingEnd;
	/// <summary>
	/// Static, so all instances share one list; Awake replaces it with an empty one.
	/// </summary>
	public static List<WallOpening>	wallOpenings;
	selectedWallPannel wallPannelScript;


	void Awake()
	{
		wallOpenings = new List<WallOpening>();
	}

	// Use this for initialization
	void Start ()
	{
		wallPannelScript = mousePointer.guiCamera.GetComponent<selectedWallPannel>();	
	}

	// Update is called once per frame
	void Update ()
	{
		offsetMousePos = Input.mousePosition;
		// This keeps offset at the cursor's current world point, which createOpening uses when it
		// is reached through PerformWallOpeningTool.
		offset = CreateWallPillar.gridcam.ScreenToWorldPoint(offsetMousePos);
		if(mousePointer.touchingGuiBool == true)
		{
			return;
		}

	}//end of update


	public void PerformWallOpeningTool (Wall parentWall)
	{
		ConfigStatics.PrintIt (WallOpeningEnd.isDragging  + "," + WallOpening.isDragging + "," + WallOpening.isMouseOver + "," + WallOpeningEnd.isMouseOver);
		CreateNewOpening (parentWall);
	} //end of perform wall opening tool


	/// <summary>
	/// Uses the given point instead of the last cursor position and returns the created opening.
	/// </summary>
	public WallOpening CreateGetNewOpening(Wall parentWall, Vector3 mousePos)
	{
		newOpening = new WallOpening ();
		offset = mousePos;
		createOpening (parentWall);
		return newOpening;
	} // end of create.. opening

	public WallOpening CreateGetNewOpeningWithCube(Wall parentWall, Vector3 mousePos)
	{
		newOpening = new WallOpening ();
		offset = mousePos;
		createOpeningWithCube (parentWall);
		return newOpening;
	} // end of create.. opening



	void CreateNewOpening (Wall parentWall)
	{
		newOpening = new WallOpening ();
		createOpening (parentWall);

	}//end of create new opening

	void createOpening (Wall parentWall)
	{
		
		GameObject tempObject1 = (GameObject)Instantiate (Resources.Load ("PillarWallOpeningTool"));
		tempObject1.name = "WallOpeningEnd : " + openingEndCnt;
		tempObject1.AddComponent<WallOpeningEnd> ();
		WallOpeningEnd wallOpeningEndComp = tempObject1.GetComponent<WallOpeningEnd> ();
		wallOpeningEndComp.setObjectPosition (offset);
		// The post-increment makes endName use the same number as the GameObject name before the
		// counter advances.
		wallOpeningEndComp.endName = "WallOpeningEnd : " + openingEndCnt++;
		
		
		// With snapping on, the end is aligned to CreateWallPillar.grid using its world scale, and
		// the aligned position is then passed to setObjectPosition below.
		if (snapOnOff)
		{
			wallOpeningEndComp.snappedWallopeningEndPos = Rectangular.AlignVector3 (CreateWallPillar.grid, wallOpeningEndComp.transform.position, wallOpeningEndComp.transform.lossyScale);
			wallOpeningEndComp.transform.position = wallOpeningEndComp.snappedWallopeningEndPos;
		}
		wallOpeningEndComp.setObjectPosition (wallOpeningEndComp.transform.position);
		
		
		GameObject tempObject = (GameObject)Instantiate (Resources.Load ("WallOpening"));
		tempObject.AddComponent<WallOpening> ();
		newOpening = tempObject.GetComponent<WallOpening> ();
		
		// The opening starts at the parent wall's x and z and keeps the prefab's own height;
		// setObjectPosition is then given the placement point.
		newOpening.transform.position = new Vector3 (parentWall.transform.position.x, newOpening.transform.position.y, parentWall.transform.position.z);
		
		newOpening.setObjectPosition (offset, false);
		tempObject.name = "WallOpening " + openingCnt;
		newOpening.myParentWall= parentWall;
		newOpening.mainwallOpening.gameObject.AddComponent<SetRenderQueue>();
		// Render queue 3010 is stored on the component and applied through UpdateQue.
		newOpening.mainwallOpening.gameObject.GetComponent<SetRenderQueue>().queue = 3010;
		newOpening.mainwallOpening.gameObject.GetComponent<SetRenderQueue>().UpdateQue(3010);
		newOpening.back = wallOpeningEndComp.transform;


		
		
		
		
		Vector3 temp1 = newOpening.frontScale.localScale;
		newOpening.frontScale.localScale = temp1;
		ConfigStatics.PrintIt (parentWall.DimensionsLeft.transform.forward);
		GameObject endObject = (GameObject)Instantiate (Resources.Load ("PillarWallOpeningTool"));
		endObject.name = "WallOpeningEnd : " + openingEndCnt;
		endObject.AddComponent<WallOpeningEnd> ();
		WallOpeningEnd currentObject = endObject.GetComponent<WallOpeningEnd> ();
		// The front end starts where the opening's frontScale child is after the positioning
		// above.
		currentObject.setObjectPosition (newOpening.frontScale.position);
		if (snapOnOff) {
			currentObject.snappedWallopeningEndPos = Rectangular.AlignVector3 (CreateWallPillar.grid, currentObject.transform.position, currentObject.transform.lossyScale);
			currentObject.transform.position = currentObject.snappedWallopeningEndPos;
		}


	

				currentObject.endName = "WallOpeningEnd: " + openingEndCnt++;
				newOpening.front = currentObject.transform;
			
				// This second call passes the front end's position with true, and it can only run
				// after front is assigned.
				newOpening.setObjectPosition (newOpening.front.position, true);
		// The first line copies backScale's height to frontScale, and the second copies that same
		// value back, so both end at backScale's original y.
		newOpening.frontScale.position = new Vector3 (newOpening.frontScale.position.x, newOpening.backScale.position.y, newOpening.frontScale.position.z);
		newOpening.backScale.position = new Vector3 (newOpening.backScale.position.x, newOpening.frontScale.position.y, newOpening.backScale.position.z);
				newOpening.wallOpeningName = "WallOpening: " + openingCnt++;
				currentObject.myOpening = newOpening;
				newOpening.back.GetComponent<WallOpeningEnd> ().myOpening = newOpening;
		newOpening.setForwardAxis();
		wallOpenings.Add (newOpening);
		// Projecting both ends onto the wall line keeps the opening on the wall even when the
		// cursor was off it.
		// The front end goes ahead of the back one along the wall, as WallOpening.SetParentWall keeps them when the
		// opening is dragged.
		currentObject.transform.position = parentWall.NearestPoint (newOpening.back.transform.position + parentWall.FrontScale.forward);
		newOpening.back.transform.position = parentWall.NearestPoint (newOpening.back.transform.position);
		currentObject.rotate ();


		ConfigStatics.PrintIt ("front scale position : " + newOpening.frontScale.position.y + " ,  backscale position : " + newOpening.backScale.position.y);
		// The opening is sized to 0.4 only after both ends sit on the wall.
		newOpening.ChangewallOpeningSize (0.4f);

		parentWall.AddWallOpening (newOpening);
		// Reads back the last opening in the list, which is the one added above unless
		// AddWallOpening changed the list.
		newOpening = wallOpenings [wallOpenings.Count - 1];
		// Records an undo event for the new opening with the action "delete".
		UndoScene.RecordEvent ("wallOpening",  "delete", typeof(WallOpening), newOpening, null, true);
	} // end of create opening



	/// <summary>
	/// Follows the same sequence as createOpening, but with the WallOpeningWithCube prefab and a
	/// "WallOpeningCube" object name. The back end is only re-positioned when snapping, the front
	/// end is projected from its own position, and no undo event is recorded.
	/// </summary>
	void createOpeningWithCube (Wall parentWall)
	{
		
		GameObject tempObject1 = (GameObject)Instantiate (Resources.Load ("PillarWallOpeningTool"));
		tempObject1.name = "WallOpeningEnd : " + openingEndCnt;
		tempObject1.AddComponent<WallOpeningEnd> ();
		WallOpeningEnd wallOpeningEndComp = tempObject1.GetComponent<WallOpeningEnd> ();
		wallOpeningEndComp.setObjectPosition (offset);
		wallOpeningEndComp.endName = "WallOpeningEnd : " + openingEndCnt++;
		
		
		if (snapOnOff)
		{
			wallOpeningEndComp.snappedWallopeningEndPos = Rectangular.AlignVector3 (CreateWallPillar.grid, wallOpeningEndComp.transform.position, wallOpeningEndComp.transform.lossyScale);
			wallOpeningEndComp.transform.position = wallOpeningEndComp.snappedWallopeningEndPos;
			wallOpeningEndComp.setObjectPosition (wallOpeningEndComp.transform.position);
		}
		
		
		GameObject tempObject = (GameObject)Instantiate (Resources.Load ("WallOpeningWithCube"));
		tempObject.AddComponent<WallOpening> ();
		newOpening = tempObject.GetComponent<WallOpening> ();
		
		newOpening.transform.position = new Vector3 (parentWall.transform.position.x, newOpening.transform.position.y, parentWall.transform.position.z);
		
		newOpening.setObjectPosition (offset, false);
		tempObject.name = "WallOpeningCube " + openingCnt;
		newOpening.myParentWall= parentWall;
		newOpening.mainwallOpening.gameObject.AddComponent<SetRenderQueue>();
		newOpening.mainwallOpening.gameObject.GetComponent<SetRenderQueue>().queue = 3010;
		newOpening.mainwallOpening.gameObject.GetComponent<SetRenderQueue>().UpdateQue(3010);
		newOpening.back = wallOpeningEndComp.transform;


		
		
		
		
		Vector3 temp1 = newOpening.frontScale.localScale;
		newOpening.frontScale.localScale = temp1;
		ConfigStatics.PrintIt (parentWall.DimensionsLeft.transform.forward);
		GameObject endObject = (GameObject)Instantiate (Resources.Load ("PillarWallOpeningTool"));
		endObject.name = "WallOpeningEnd : " + openingEndCnt;
		endObject.AddComponent<WallOpeningEnd> ();
		WallOpeningEnd currentObject = endObject.GetComponent<WallOpeningEnd> ();
		currentObject.setObjectPosition (newOpening.frontScale.position);
		if (snapOnOff) {
			currentObject.snappedWallopeningEndPos = Rectangular.AlignVector3 (CreateWallPillar.grid, currentObject.transform.position, currentObject.transform.lossyScale);
			currentObject.transform.position = currentObject.snappedWallopeningEndPos;
		}
		
		
		
		
		currentObject.endName = "WallOpeningEnd: " + openingEndCnt++;
		newOpening.front = currentObject.transform;
		
		newOpening.setObjectPosition (newOpening.front.position, true);
		newOpening.frontScale.position = new Vector3 (newOpening.frontScale.position.x, newOpening.backScale.position.y, newOpening.frontScale.position.z);
		newOpening.backScale.position = new Vector3 (newOpening.backScale.position.x, newOpening.frontScale.position.y, newOpening.backScale.position.z);
		newOpening.wallOpeningName = "WallOpening: " + openingCnt++;
		currentObject.myOpening = newOpening;
		newOpening.back.GetComponent<WallOpeningEnd> ().myOpening = newOpening;
		newOpening.setForwardAxis();
		wallOpenings.Add (newOpening);
		// Each end is projected from where it currently is, unlike createOpening, which places the
		// front relative to the back end.
		currentObject.transform.position = parentWall.NearestPoint (currentObject.transform.position);
		newOpening.back.transform.position = parentWall.NearestPoint (newOpening.back.transform.position);
		currentObject.rotate ();
		
		
		ConfigStatics.PrintIt ("front scale position : " + newOpening.frontScale.position.y + " ,  backscale position : " + newOpening.backScale.position.y);
		newOpening.ChangewallOpeningSize (0.4f);
		
		parentWall.AddWallOpening (newOpening);
		newOpening = wallOpenings [wallOpenings.Count - 1];
	} // end of create opening


	/// <summary>
	/// Sets the opening height to a quarter of the wall's world height, rounded to three decimals;
	/// a wall 3.0 high gives 0.75. The value is written into the wall panel's height field, then
	/// the panel's height routine is called. Requires Start to have found the panel first.
	/// </summary>
	public void AdjustOpeningHeight(Wall toMatchWall, WallOpening opening, string callingFrom = "self")
	{
		float doorHeight = 0;
		float wallHeight = toMatchWall.MainWall.transform.lossyScale.y;
		doorHeight = wallHeight / 4;
		doorHeight = (float)System.Math.Round (doorHeight, 3);
		wallPannelScript.wallHeightField.Text = doorHeight.ToString ();
		wallPannelScript.IncreaseWallOpeningHeight(wallPannelScript.wallHeightField, wallPannelScript.wallHeightinchDropDown, "wallOpen", null, opening);
		
	} // end of Adjust Opening Height
} // end of class
