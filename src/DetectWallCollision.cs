/*
 * Handles the pointer on one wall's collider in the grid editor view: it highlights the wall on
 * hover, splits it or adds openings with the active tool, drags it, and validates the drag on
 * release. Update casts the grid camera ray at this collider and calls MouseOnWall or
 * MouseOutOfWall, which share static state (isMouseOn, currentlySelected, snap flags) with every
 * other wall instance. A drag runs in order: OnMouseDown stores the grab offset and both end
 * pillar positions, OnMouseDrag moves the wall, and OnMouseUp calls ManageOverLappingWalls, which
 * restores those stored positions on overlap and otherwise splits walls under the moved pillars.
 * The trigger callbacks keep collidesWith and pos in step, and the wallCollision methods prune and
 * classify those entries.
 */
using System;
//	This is the script for detecting wall collisions
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GridFramework;
using GridFramework.Extensions;
using GridFramework.Extensions.Align;
using UnityEngine;

public class DetectWallCollision : MonoBehaviour {
	/// <summary>
	/// Shared by every wall instance. MouseOnWall sets it and MouseOutOfWall clears it.
	/// </summary>
	public static bool isMouseOn = false;

	/// <summary>
	/// Grid-world pointer position saved by the last MouseOnWall. Update and OnMouseExit compare it
	/// with the current position, and other walls read it in wallCollision.
	/// </summary>
	private Vector3 lastMouseOverPosition;
	/// <summary>
	/// Any entry makes wallCollision and wallCollisionWallBack return 2 before they look at
	/// colliders.
	/// </summary>
	public List<Wall> overLapping;
	public static Vector3 hitPoint;

	private Vector3 offset;
	private Vector3 offsetMousePos;
	public Wall thisW;

	/// <summary>
	/// OFFSET1 is the match tolerance in CheckWall2. OFFSET2 is the tolerance for another wall's
	/// last hover point in the wallCollision methods.
	/// </summary>
	private float OFFSET1 = 0.1f;
	private float OFFSET2 = 0.1f;

	/// <summary>
	/// collidesWith and pos change together in the trigger callbacks. pos maps another wall's
	/// WallName to this wall's FrontScale position at the time of contact.
	/// </summary>
	public List<Collider> collidesWith;
	Dictionary<string, Vector3> pos;

	public List<GameObject> WallOpenings = new List<GameObject>();
	public static bool isdragging = false;
	public static Wall currentlySelected = null;
	public static Wall pillarOnWall = null;
	Vector3 offsetpos;
	public GameObject MyParentWall;
	public static bool wallsplittool = false;
	public static bool wallopeningtool = false;
	Vector3 scanPos;
	Vector3 screenPoint;
	Collider pillarCollider;
	RaycastHit hit;
	/// <summary>
	/// Raised only around the SplitWall call in ManageOverLappingWalls.
	/// </summary>
	public static bool forceSplit = false;

	/// <summary>
	/// End pillar positions captured at mouse down. ManageOverLappingWalls restores them when a
	/// drag ends overlapping and records them for undo otherwise.
	/// </summary>
	Vector3 beforeMouseDownPositionBack = Vector3.zero;
	Vector3 beforeMouseDownPositionFront = Vector3.zero;
	Wall newW;
	Vector3 lastPosition;


	/// <summary>
	/// Resolved here so that Start, which calls MouseOutOfWall and reads thisW, already has it.
	/// </summary>
	private void Awake(){
		thisW = this.transform.root.GetComponent<Wall>();
	}

	void Start () {
		collidesWith = new List<Collider> ();
		pos = new Dictionary<string, Vector3> ();
		hit = new RaycastHit ();
		overLapping = new List<Wall> ();
		// Sets the idle colour and clears the shared hover flags.
		MouseOutOfWall ();

		pillarCollider = this.GetComponent<Collider> ();
	}

	void Update () {
		offsetMousePos= mousePointer.mousepos;
		offset = mousePointer.mouseToGridWorld;
		bool pillarHit = false;


		// Collider.Raycast tests only this collider, out to 100 units.
		if (pillarCollider.Raycast (mousePointer.screenToPointGridCam, out hit, 100f)) {

			if (thisW != CreateWallPillar.currentWall && hit.collider.tag == "Wall") {

				// The same ray is tested against every collider to find a pillar under the
				// pointer. A pillar with a disabled renderer counts as lying on this wall and
				// keeps the highlight. A visible pillar takes the hover away from the wall. Only
				// the first pillar in the hit array is handled.
				RaycastHit[] rayHits = Physics.RaycastAll (mousePointer.screenToPointGridCam);
				foreach (RaycastHit rHit in rayHits) {
					Collider c = rHit.collider;
                    if (c.tag == "Pillar") {
                        
                        if (!c.GetComponent<Renderer>().enabled) {
							pillarOnWall =  thisW;
							MouseOnWall ();
							break;
						} else {
							pillarHit = true;
							pillarOnWall = null;
							MouseOutOfWall ();
							break;
						}
					}
				}
				if (!pillarHit) {

						if (CreateWallPillar.currentWall != null) {
							// With room creation off, the wall is just highlighted with snapping
							// off. While drawing a room, SetSnapOff pulls the room's last pillar
							// onto this wall, and a left click with a vertex tool splits the wall
							// at the pointer.
							if (!Room.CreateRoomOnOff) {

								MouseOnWall ();
								CreateWallPillar.snapOnOff = false;
							} else if (CreateWallPillar.currentRoom != null && thisW != CreateWallPillar.currentWall && !CreateWallPillar.isJustCreated) {
								MouseOnWall ();
								SetSnapOff ();
								if (Input.GetMouseButtonDown (0)) {
									if (CreateWallPillar.vertexTool || CreateWallPillar.StraightVertexTool) {
										thisW.SplitWall (offset);
									}
								}
							}

						}

					 
				}
			} 
		}

		// isMouseOn is shared, so any wall whose saved position differs from the current pointer
		// position runs this. Doing so also clears the shared flag and currentlySelected.
		if (lastMouseOverPosition != offset && isMouseOn == true) {
			MouseOutOfWall ();

		}

	}
	/// <summary>
	/// Snaps the current room's last pillar to the grid in x and z and keeps its y. It then moves
	/// the pillar to the nearest point on this wall, so the pillar ends on the wall rather than on
	/// a grid cell. Last, it re-orients the pillar's walls.
	/// </summary>
	public void SetSnapOff(){
		CreateWallPillar.snapOnOff = false;
		Pillar l = CreateWallPillar.currentRoom.lastPillar ();
		Vector3 temp = CreateWallPillar.grid.AlignVector3 (l.transform.position);
		l.snappedGridPos = new Vector3 (temp.x, l.transform.position.y, temp.z);
		l.transform.position = l.snappedGridPos;

		l.transform.position = thisW.NearestPoint (l.transform.position);

		l.rotateAllWalls();
		l.setObjectPosition (l.transform.position);
		Room.PillarJustCreated = false;
	}
	/// <summary>
	/// Grid-aligns the given pillar, using its lossyScale, and leaves snapping on. Unlike the
	/// SetSnapOff overloads, it does not project the pillar onto this wall.
	/// </summary>
	public void SetSnapOn(Pillar lastPillar){
		CreateWallPillar.snapOnOff = true;
		lastPillar.snappedGridPos = CreateWallPillar.grid.AlignVector3 (lastPillar.transform.position, lastPillar.transform.lossyScale);
		lastPillar.transform.position = lastPillar.snappedGridPos;

		lastPillar.setObjectPosition (lastPillar.transform.position);
		lastPillar.rotateAllWalls();
		Room.PillarJustCreated = false;
	}
	/// <summary>
	/// Same alignment as SetSnapOn, then projected onto this wall. ManageOverLappingWalls calls it
	/// on the wall it is about to split, so the split point lies on that wall.
	/// </summary>
	public void SetSnapOff(Pillar lastPillar){
		CreateWallPillar.snapOnOff = false;

		lastPillar.snappedGridPos = CreateWallPillar.grid.AlignVector3 (lastPillar.transform.position, lastPillar.transform.lossyScale);
		lastPillar.transform.position = lastPillar.snappedGridPos;

		lastPillar.transform.position = thisW.NearestPoint (lastPillar.transform.position);

		lastPillar.setObjectPosition (lastPillar.transform.position);
		lastPillar.rotateAllWalls();
		Room.PillarJustCreated = false;
	}
	/// <summary>
	/// Unity calls this each frame while the pointer is over the collider. The wall is highlighted
	/// only while the grid camera is on, and either a pillar is being placed away from this wall or
	/// room creation is off.
	/// </summary>
	void OnMouseOver(){
		if (thisW != CreateWallPillar.currentWall && CreateWallPillar.currentPillar != null && mousePointer.gridCam.enabled) {
			MouseOnWall(); }
        else if (!Room.CreateRoomOnOff && mousePointer.gridCam.enabled)
        {
            MouseOnWall();
        }
    }
	public void InsideARoom(){

		foreach (Room r in CreateWallPillar.Rooms) {
			if (InsideRoom (r)) {
			}
		}
	}

	/// <summary>
	/// 2D cross product in the XZ plane of (P1-P0) and (P2-P0), rounded to an int, so results under
	/// 0.5 in size count as collinear. For example, P0=(0,0,0), P1=(1,0,0) and P2=(0,0,1) give
	/// 1*1-0*0=1, which means P2 is to the left.
	/// </summary>
	int isLeft( Vector3 P0, Vector3 P1, Vector3 P2 ){
		return  Mathf.RoundToInt( (P1.x - P0.x) * (P2.z - P0.z) - (P2.x - P0.x) * (P1.z - P0.z) );
	}

	/// <summary>
	/// Winding number test on the XZ plane. Because it reads V[i+1], V needs n+1 points with the
	/// last equal to the first to close the polygon. A nonzero result means P is inside. A point
	/// inside a counter-clockwise square gives 1.
	/// </summary>
	int wn_PnPoly( Vector3 P, List<Vector3> V,int n ){
		int    wn = 0;  // the  winding number counter

		// loop through all edges of the polygon
		for (int i=0; i<n; i++) {   // edge from V[i] to  V[i+1]
			if (V[i].z <= P.z) {       // start y <= P.y
				if (V[i+1].z  > P.z)    {     // an upward crossing
					if (isLeft( V[i], V[i+1], P) > 0) {// P left of  edge
						++wn;            // have  a valid up intersect
					}
				}
			} else {                     // start y > P.y (no test needed)
				if (V[i+1].z  <= P.z)   {    // a downward crossing
					if (isLeft( V[i], V[i+1], P) < 0) { // P right of  edge
						--wn;            // have  a valid down intersect
					}
				}
			}
		}
		return wn;
	}

	/// <summary>
	/// Builds the polygon from the room's pillar positions and passes r.walls.Count as the edge
	/// count, so it relies on r.pillars holding at least one more entry than r.walls. Returns true
	/// only when both end pillars of this wall are inside.
	/// </summary>
	public bool InsideRoom(Room r){
		List<Pillar> pillars = new List<Pillar> ();
		pillars.Add (thisW.wallBack.GetComponent<Pillar>());
		pillars.Add (thisW.wallFront.GetComponent<Pillar>());

		List<Vector3> points = new List<Vector3> ();
		foreach (Pillar p in r.pillars) {
			points.Add (p.transform.position);
		}

		foreach (Pillar p in pillars) {
			if (wn_PnPoly (p.transform.position, points, r.walls.Count) != 0) {
				continue;
			} else {
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// While a wall opening is dragged, it moves to this wall if it is not a product opening and is
	/// placeable here. When the pointer is over a main wall opening, the method returns before the
	/// highlight and shared state are touched.
	/// </summary>
	public void MouseOnWall(){
        if (WallOpening.isDragging)
        {
            WallOpening wo = MainWallOpening.currentlySelected.myParentwallOpening;
            if (!wo.isProductOpening)
                if (wo.myParentWall != thisW)
                    if (wo.isPlaceableOn(thisW))
                        wo.SetParentWall(thisW, offset, true);
        }
        if (MainWallOpening.isMouseOver)
        {
            return;
        }
        if (mousePointer.gridCam.enabled ) {
			if (thisW.isHidden) {
				thisW.ShowHideWall (true);
				// isHidden is set back to true after showing the wall, so MouseOutOfWall hides it
				// again when the hover ends.
				thisW.isHidden = true;
			}
			
			this.GetComponent<Renderer> ().material.color = ConfigStatics.themeColor;
			thisW.FrontCube.GetComponent<Renderer> ().material.color = ConfigStatics.themeColor;
			thisW.BackCube.GetComponent<Renderer> ().material.color = ConfigStatics.themeColor;
		}
		
		lastMouseOverPosition = offset;
		isMouseOn = true;
		currentlySelected = thisW;
	}

	/// <summary>
	/// Restores black or grey, per config, only when this wall is not the selected wall and no room
	/// is selected. Snapping is turned back on and currentlySelected cleared in every case.
	/// </summary>
	public void MouseOutOfWall(){
		isMouseOn = false;
		Color c = Color.black;
		Color d = Color.grey;
		if (mousePointer.gridCam.enabled) {
			if (thisW.isHidden) {
				thisW.ShowHideWall (false);
			}
			if (selectedWallPannel.selectedWall == null || thisW != selectedWallPannel.selectedWall) {
				if (selectedRoomPannel.selectedRoom == null) {
					if (ConfigStatics.Wall2DColorBlack) {
						this.GetComponent<Renderer> ().material.color = c;
						thisW.FrontCube.GetComponent<Renderer> ().material.color = c;
						thisW.BackCube.GetComponent<Renderer> ().material.color = c;
					} else {
						this.GetComponent<Renderer> ().material.color = d;
						thisW.FrontCube.GetComponent<Renderer> ().material.color = d;
						thisW.BackCube.GetComponent<Renderer> ().material.color = d;
					}


				}
			}
		}
		CreateWallPillar.snapOnOff = true;
		currentlySelected = null;

	}


	/// <summary>
	/// Equal x at both ends means the wall runs along z, so the other axis to test is z (index 2).
	/// Equal z gives the reverse. For example, for ends (0,0,0) and (0,0,5), another wall at the
	/// back pillar from (0,0,0) to (3,0,0) has equal z and passes, while one to (0,0,-4) is
	/// flagged. Floats are compared exactly.
	/// </summary>
	private StraightLines isStraight(){
		StraightLines retVal = StraightLines.UNEQUAL_AXIS;
		int sameAxis = -1;
		int diffAxis = -1;

		//check for same axis.
		if (thisW.WallBack.transform.position.x == thisW.WallFront.transform.position.x) {
			sameAxis = 0;
			diffAxis = 2;
		}
		else if (thisW.WallBack.transform.position.z == thisW.WallFront.transform.position.z) {
			sameAxis = 2;
			diffAxis = 0;
		}

		if (sameAxis == -1) {
			return retVal;
		}

		retVal = StraightLines.SAME_AXIS;


		//check if other walls on back pillar are straight or not.
		foreach (Wall t in thisW.WallBack.GetComponent<Pillar>().wallObj) {
			if (t.WallBack.transform.position[diffAxis] != t.WallFront.transform.position[diffAxis] && t != thisW) {
				retVal = StraightLines.BACK_ONLY_UNEQUAL_AXIS;
				break;
			}
		}
		//check if other walls on front pillar are straight or not.
		foreach (Wall t in thisW.WallFront.GetComponent<Pillar>().wallObj) {
			if (t.WallBack.transform.position[diffAxis] != t.WallFront.transform.position[diffAxis] && t != thisW) {
				if (retVal == StraightLines.BACK_ONLY_UNEQUAL_AXIS)
					retVal = StraightLines.BACK_FRONT_UNEQUAL_AXIS;
				else
					retVal = StraightLines.FRONT_ONLY_UNEQUAL_AXIS;
				break;
			}
		}

		return retVal;
	}

	/// <summary>
	/// If the pointer's grid position has not changed since the last highlight, the shared hover
	/// flag stays on. Otherwise the wall is unhighlighted. The two branches share the same body but
	/// differ in when they apply.
	/// </summary>
	private void OnMouseExit(){
		Wall wa = this.transform.root.GetComponent<Wall>();
        if (wa != CreateWallPillar.currentWall && CreateWallPillar.currentPillar != null)
        {
            if (lastMouseOverPosition == offset) {
				isMouseOn = true;
			} else
				MouseOutOfWall ();
		} else if (!Room.CreateRoomOnOff) {
			if (lastMouseOverPosition == offset) {
				isMouseOn = true;
			} else {
				MouseOutOfWall ();
			}
		}
	}

	/// <summary>
	/// Ignored while a gizmo is clicked. The split tool, then a vertex tool with room creation and
	/// dragging off, then the opening tool each act on a left click. The drag setup at the end runs
	/// on every press.
	/// </summary>
	private void OnMouseDown()
    {
        if (!mousePointer.guiCamera.GetComponent<productInfopannel>().ifGizmoClicked)
        {
         mousePointer.guiCamera.GetComponent<selectedMeasurePannel>().UnselectMeasureLine();
            if (Input.GetMouseButtonDown(0) && wallsplittool)
            {
            CreateWallPillar.snapOnOff = false;
                    MouseOnWall();
                    thisW.SplitWall(offset);
                    Pillar.isMouseOver = false;

            }
		else if (Input.GetMouseButtonDown (0) && !Room.CreateRoomOnOff && !isdragging && !wallopeningtool) {
                if (CreateWallPillar.vertexTool || CreateWallPillar.StraightVertexTool)
                {
                    CreateWallPillar.snapOnOff = false;
                    MouseOnWall();
                    thisW.SplitWall(offset);
					
					Pillar.isMouseOver = false;
				}
			}

        if (Input.GetMouseButtonDown(0) && wallopeningtool)
        {
            CreateWallPillar.snapOnOff = false;
            MouseOnWall();
            mousePointer.gridCam.GetComponent<ActivateTools>().wall_openingGo.GetComponent<WallOpeningTool>().PerformWallOpeningTool(thisW);

            Pillar.isMouseOver = false;

        }
            if (Input.GetMouseButtonDown(0))
            {
                rotateGizmoOfff.HideAllObjectsBoundingBox();
            }
            offsetMousePos = mousePointer.mousepos;
            // Replaces the grid-snapped pointer position from Update with the raw camera point.
            // offsetpos keeps the wall's offset from the grab point, so the drag does not jump the
            // wall's centre to the pointer.
            offset = CreateWallPillar.gridcam.ScreenToWorldPoint(offsetMousePos);
            offsetpos = transform.position - offset;
            beforeMouseDownPositionBack = thisW.wallBack.position;
            beforeMouseDownPositionFront = thisW.wallFront.position;
        }
	}
    /// <summary>
    /// Marks a drag even when the move conditions fail. The move needs the basic pointer tool, an
    /// unlocked wall, the grid camera on and no product moving.
    /// </summary>
    private void OnMouseDrag()
    {
        if (!mousePointer.guiCamera.GetComponent<productInfopannel>().ifGizmoClicked)
        {

            isdragging = true;
            if (ActivateTools.basicPointerBool && thisW != null && !thisW.islocked && mousePointer.gridCam.enabled && !productInfopannel.ifProductMoving)
            {
                offset = offset + offsetpos;

                lastPosition = CreateWallPillar.grid.AlignVector3(offset);

                RaycastHit hit;
                Physics.Raycast(mousePointer.screenToPointGridCam, out hit, 1000);
                // Moves only when the target is not already exactly on a grid point. Floors are
                // then rebuilt for every room that holds this wall or either end pillar.
                if (lastPosition != offset) {
					thisW.MoveWall (offset);

						foreach (Room r in CreateWallPillar.Rooms) {
							if (r.walls.Contains (thisW) || r.pillars.Contains (thisW.wallBack.GetComponent<Pillar> ()) || r.pillars.Contains (thisW.wallFront.GetComponent<Pillar> ())) {
								r.CreateRoomFloor ();
							}
						}
					}

            }
        }
    }

    /// <summary>
    /// Clears the drag and creation flags, validates and welds the wall if it could have been
    /// dragged, and then has every wall measure tool find its floor again.
    /// </summary>
    private void OnMouseUp()
    {
        isdragging = false;
        CreateWallPillar.isJustCreated = false;
        Wall.isJustWallSplitted = false;

		if (ActivateTools.basicPointerBool && thisW!=null && !thisW.islocked && mousePointer.gridCam.enabled) {
			ManageOverLappingWalls();

			CreateWallPillar.WeldAllWalls (this, false);

		}

        List<WallDistanceMeasureTool> lwdmt = selectedMeasurePannel.wallMeasureToolList;
        foreach(WallDistanceMeasureTool wdmt in lwdmt)
        {
            wdmt.FindFloor();
        }
	}

	/// <summary>
	/// Casts from the front pillar toward the back pillar over exactly their distance, nearest
	/// first. It collects colliders whose tag contains "pillar" in any case, skipping this wall's
	/// own two end pillars.
	/// </summary>
	public  List<Pillar> GetIntersectingPillars(){

		List<Pillar> retVal = new List<Pillar>();
		Wall w = thisW;
		var pos1 = w.wallBack.position;
		var pos2 = w.wallFront.position;
		var c = w.wallBack.GetComponent<Collider>();
		var d = w.wallFront.GetComponent<Collider>();



		RaycastHit[] allHits = Physics.RaycastAll(pos2, (pos1 - pos2), Vector3.Distance(pos1,pos2)).OrderBy(h=>h.distance).ToArray();
		foreach( RaycastHit hit in allHits ){
			if (hit.collider.tag.ToLower ().Contains ("pillar")) {
				if (hit.collider == c || hit.collider == d)
					continue;
				retVal.Add( hit.collider.GetComponent<Pillar>() ) ;
			}
		}

		return retVal;

	}

	/// <summary>
	/// Runs only with room creation off, the basic pointer tool on and the 3D camera off.
	/// </summary>
	private void ManageOverLappingWalls(){
		if (!Room.CreateRoomOnOff && ActivateTools.basicPointerBool && !mousePointer._3dcam.enabled) {
			var backPillar = thisW.wallBack.GetComponent<Pillar>();
			var frontPillar = thisW.wallFront.GetComponent<Pillar>();

			var intersectingPillars = GetIntersectingPillars ();

			var overlappingPillarDetected = CheckIntersections (intersectingPillars);

			// If either end pillar, or a pillar lying along the wall, intersects walls, the drag
			// is undone. Pillars go back to their mouse-down positions, and floors are rebuilt
			// once per room, skipping front-pillar rooms already done for the back pillar.
			if (backPillar.IntersectsWalls () || frontPillar.IntersectsWalls () || overlappingPillarDetected) {
				backPillar.transform.position = beforeMouseDownPositionBack;
				backPillar.rotateAllWalls ();

				frontPillar.transform.position = beforeMouseDownPositionFront;
				frontPillar.rotateAllWalls ();
				foreach (Room r in backPillar.rooms) {
					r.CreateRoomFloor ();
				}

				foreach (Room r in frontPillar.rooms) {
					if (!backPillar.rooms.Contains (r)) {
						r.CreateRoomFloor ();
					}
				}

				return;
			} else {
				// Records an undo step only when at least one end actually moved.
				if (beforeMouseDownPositionBack != backPillar.transform.position || beforeMouseDownPositionFront != frontPillar.transform.position)
					UndoScene.RecordEvent ("pointer", "drag", typeof(Wall), thisW, new ExtraInfo (new WallInfo(beforeMouseDownPositionBack ,beforeMouseDownPositionFront )), true);
			}

			// The back pillar, the front pillar, then the intersecting pillars. For example, one
			// intersecting pillar gives an array of 3.
			var pillars = new Pillar[2 + intersectingPillars.Count];
			pillars[0] = backPillar;
			pillars[1] = frontPillar;

			intersectingPillars.CopyTo(0, pillars, 2, intersectingPillars.Count);
			foreach (Pillar pillar in pillars) {
				if (!CreateWallPillar.PillarsMaster.ContainsKey(pillar.PillarName))
					continue;

				// Looks straight down from the pillar along its negative up axis for up to 1000
				// units, nearest hit first, to find a wall under it.
				RaycastHit[] allHits =
					Physics.RaycastAll(pillar.transform.position, -pillar.transform.up, 1000).OrderBy(h => h.distance)
						.ToArray();
				var isAllReadyPlaceon = false;

				foreach (RaycastHit hit in allHits) {
					if( hit.collider.tag.ToLower().Contains("wall")){
						Wall t = hit.collider.transform.root.GetComponent<Wall>();
						// A wall that already ends at this pillar is ignored.
						if( t.wallBack != pillar.transform && t.wallFront != pillar.transform ){
							var b1 = pillar.CollidesWith (t.wallBack.GetComponent<Pillar> ());
							var b2 = pillar.CollidesWith (t.wallFront.GetComponent<Pillar> ());
							// When the pillar touches neither end pillar of the wall below, it
							// sits mid-wall. It is snapped onto that wall and the wall is split
							// there. Either way, only the first such wall is handled per pillar.
							if (!b1 && !b2) {
								t.MainWall.GetComponent<DetectWallCollision>().SetSnapOff(pillar);
								forceSplit = true;
								t.SplitWall (pillar,true);
								forceSplit = false;
							}

							isAllReadyPlaceon = true;
							break;
						}
					}
				}
			}

		}

	}

	/// <summary>
	/// Stops at the first pillar that intersects walls. An empty list gives false.
	/// </summary>
	public bool CheckIntersections(List<Pillar> intersectingPillars){
		foreach (var pillar in intersectingPillars) {
			if (pillar.IntersectsWalls ()) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Axis-aligned bounds test, so a diagonal wall can report contact where its box overlaps but
	/// its shape does not.
	/// </summary>
	private bool isPillarCollidingWall(Transform pillar, Transform wall){
		return pillar.GetComponent<Collider>().bounds.Intersects(wall.GetComponent<Collider>().bounds);
	}

	/// <summary>
	/// A transform compared with itself counts as not colliding.
	/// </summary>
	private bool isPillarColliding(Transform pillar1, Transform pillar2){
		if (pillar1 == pillar2)
			return false;
		return pillar1.GetComponent<Collider>().bounds.Intersects(pillar2.GetComponent<Collider>().bounds);
	}
	void OnTriggerEnter(Collider other){

		// This local, taken from MyParentWall, hides the thisW field for the rest of the method.
		Wall thisW = MyParentWall.GetComponent<Wall> ();
		if (other.tag == "Wall") {
			Wall w = other.GetComponent<DetectWallCollision> ().MyParentWall.GetComponent<Wall> ();
			// Only other walls that share no end with this one are tracked. A repeated contact
			// refreshes the stored position rather than adding a second entry.
			if (CheckWall (w, thisW)) {
				if (!collidesWith.Contains (other)) {
					collidesWith.Add (other);
					pos.Add (w.WallName, thisW.FrontScale.position);
				} else {
					pos [w.WallName] = thisW.FrontScale.position;
				}
			}
		}
	}

	/// <summary>
	/// Returns false when the walls share an end transform, or when any pair of their
	/// FrontScale/BackScale positions matches exactly in x and z. For example, w.BackScale at
	/// (2,0,3) and thisW.FrontScale at (2,0,3) give false.
	/// </summary>
	bool CheckWall(Wall w, Wall thisW){
		if (w.WallFront==thisW.WallBack) {
			return false;
		}
		if (w.WallBack==thisW.WallFront) {
			return false;
		}
		if (w.WallBack==thisW.WallBack) {
			return false;
		}
		if (w.WallFront==thisW.WallFront) {
			return false;
		}
		if (w.FrontScale.position.x == thisW.FrontScale.position.x) {
			if (w.FrontScale.position.z == thisW.FrontScale.position.z) {
				return false;
			}
		}
		if (w.BackScale.position.x == thisW.BackScale.position.x) {
			if (w.BackScale.position.z == thisW.BackScale.position.z) {
				return false;
			}
		}
		if (w.BackScale.position.x == thisW.FrontScale.position.x) {
			if (w.BackScale.position.z == thisW.FrontScale.position.z) {
				return false;
			}
		}
		if (w.FrontScale.position.x == thisW.BackScale.position.x) {
			if (w.FrontScale.position.z == thisW.BackScale.position.z) {
				return false;
			}
		}
		return true;
	}
	void OnTriggerExit(Collider other){
		if (other.tag=="Wall") {
			// Dictionary.Remove with a key not present just returns false, so an untracked wall
			// leaves pos unchanged.
			pos.Remove(other.GetComponent<DetectWallCollision>().MyParentWall.GetComponent<Wall>().WallName);
			collidesWith.Remove (other);
		}
	}

	/// <summary>
	/// Reports which end pair matches within OFFSET1 on both axes: 1 front-front, 2 front-back, 3
	/// back-back, 4 back-front, and 0 for none. Only the first test indexes w by its own axes, and
	/// the others use thisW's axes. A gap of 0.05 on both axes counts as a match.
	/// </summary>
	int CheckWall2(Wall thisW, Wall w){
		if (Mathf.Abs (thisW.FrontScale.position [thisW.FwdAxis] - w.FrontScale.position [w.FwdAxis]) <= OFFSET1) {
			if (Mathf.Abs (thisW.FrontScale.position [thisW.RightAxis] - w.FrontScale.position [w.RightAxis]) <= OFFSET1) {
				return 1;
			}
		}
		if (Mathf.Abs (thisW.FrontScale.position [thisW.FwdAxis] - w.BackScale.position [thisW.FwdAxis]) <= OFFSET1) {
			if (Mathf.Abs (thisW.FrontScale.position [thisW.RightAxis] - w.BackScale.position [thisW.RightAxis]) <= OFFSET1) {
				return 2;
			}
		}
		if (Mathf.Abs (thisW.BackScale.position [thisW.FwdAxis] - w.BackScale.position [thisW.FwdAxis]) <= OFFSET1) {
			if (Mathf.Abs (thisW.BackScale.position [thisW.RightAxis] - w.BackScale.position [thisW.RightAxis]) <= OFFSET1) {
				return 3;
			}
		}
		if (Mathf.Abs (thisW.BackScale.position [thisW.FwdAxis] - w.FrontScale.position [thisW.FwdAxis]) <= OFFSET1) {
			if (Mathf.Abs (thisW.BackScale.position [thisW.RightAxis] - w.FrontScale.position [thisW.RightAxis]) <= OFFSET1) {
				return 4;
			}
		}
		return 0;
	}

	/// <summary>
	/// Classifies this wall's front end against tracked colliders. Walls sharing an end, and walls
	/// the front end lies on, are removed from tracking. The result is 2 if overLapping has
	/// entries, or if nothing remains but a lies-on was found; 1 if any collider remains, including
	/// null ones; 0 otherwise. detected is the last lies-on wall.
	/// </summary>
	public int wallCollision(out Wall detected){
		detected = null;
		Wall thisW = this.transform.root.GetComponent<Wall> ();
		int erasedFrom = 0;
		ArrayList c = new ArrayList ();
		bool isLiesOn = false;
		if (overLapping.Count > 0) {
			return 2;
		}
		foreach (Collider col in collidesWith) {
			if (col != null) {
				Wall w = col.transform.root.GetComponent<Wall> ();
				if (CheckWall2 (thisW, w) != 0) {
					c.Add (collidesWith.IndexOf (col));
					erasedFrom++;
				} else {
					var mainWall = w.MainWall.GetComponent<DetectWallCollision> ();
					// The front end counts as lying on w when it is within OFFSET2 of w's last
					// hover point, in both x and z.
					if (Mathf.Abs (thisW.WallFront.position.x - mainWall.lastMouseOverPosition.x) <= OFFSET2) {
						if (Mathf.Abs (thisW.WallFront.position.z - mainWall.lastMouseOverPosition.z) <= OFFSET2) {
							isLiesOn = true;
							c.Add (collidesWith.IndexOf (col));
							erasedFrom++;
							detected = w;
							continue;
						}
					}
					if (lieson (thisW.WallFront, w)) {
						isLiesOn = true;
						c.Add (collidesWith.IndexOf (col));
						erasedFrom++;
						detected = w;
					}
				}
			}
		}
		// Each removal shifts later items down by one, so the saved index is reduced by the number
		// already removed. For saved indices [1,3], index 1 goes first, and the item saved at 3 is
		// then at 2.
		erasedFrom = 0;

		for (; erasedFrom < c.Count; erasedFrom++) {
			Collider col = collidesWith [(int)(c [erasedFrom]) - erasedFrom];
			if (col && col.transform) {
				var wall = col.transform.root.GetComponent<Wall> ();
				pos.Remove (wall.WallName);
			}
			collidesWith.Remove (col);
		}
		if (collidesWith.Count > 0) {

			return 1;
		} else {
			if (collidesWith.Count == 0 && isLiesOn)
				return 2;
			else
				return 0;
		}
	}


	/// <summary>
	/// Same as wallCollision, but tests this wall's back end.
	/// </summary>
	public int wallCollisionWallBack(out Wall detected){
		detected = null;
		Wall thisW = this.transform.root.GetComponent<Wall> ();
		int erasedFrom = 0;
		ArrayList c = new ArrayList ();
		bool isLiesOn = false;
		if (overLapping.Count > 0) {
			return 2;
		}
		foreach (Collider col in collidesWith) {
			if (col != null) {
				Wall w = col.transform.root.GetComponent<Wall> ();
				if (CheckWall2 (thisW, w) != 0) {
					c.Add (collidesWith.IndexOf (col));
					erasedFrom++;
				} else {
					var mainWall = w.MainWall.GetComponent<DetectWallCollision> ();
					if (Mathf.Abs (thisW.WallBack.position.x - mainWall.lastMouseOverPosition.x) <= OFFSET2) {
						if (Mathf.Abs (thisW.WallBack.position.z - mainWall.lastMouseOverPosition.z) <= OFFSET2) {
							isLiesOn = true;
							c.Add (collidesWith.IndexOf (col));
							erasedFrom++;
							detected = w;
							continue;
						}
					}
					if (lieson (thisW.WallBack, w)) {
						isLiesOn = true;
						c.Add (collidesWith.IndexOf (col));
						erasedFrom++;
						detected = w;
					}
				}
			}
		}
		erasedFrom = 0;

		for (; erasedFrom < c.Count; erasedFrom++) {
			Collider col = collidesWith [(int)(c [erasedFrom]) - erasedFrom];
			if (col && col.transform) {
				var wall = col.transform.root.GetComponent<Wall> ();
				pos.Remove (wall.WallName);
			}
			collidesWith.Remove (col);
		}
		if (collidesWith.Count > 0) {
			return 1;
		} else {
			if (collidesWith.Count == 0 && isLiesOn)
				return 2;
			else
				return 0;
		}
	}
	/// <summary>
	/// Returns the position stored when w2 was first touched. If w2 is not among the tracked
	/// colliders, it returns the pointer's grid position.
	/// </summary>
	public Vector3 collidesAt(Wall w2){
		if (collidesWith.Count == 0) {
			return offset;
		}
		foreach (Collider col in collidesWith) {
			Wall w = col.transform.root.GetComponent<Wall> ();
			if (w == w2) {
				return pos [w.WallName];
			}
		}
		return offset;
	}

	/// <summary>
	/// Needs w to be tracked in pos. Closeness on x or on z alone is enough. For t at (5,0,0) with
	/// nearest point (5,0,3), the x gap is 0, so it returns true even though the points are 3 units
	/// apart.
	/// </summary>
	public bool lieson(Transform t,Wall w){
		if (pos.ContainsKey (w.WallName)) {
			if (Mathf.Abs (w.NearestPoint (t.position).x - t.position.x) < 1f || Mathf.Abs (w.NearestPoint (t.position).z - t.position.z) < 1f) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Turns snapping off while it looks at the wall's rooms and restores the flag either way.
	/// </summary>
	public void PredefinedCurvedWalls(int shapeType,float distance){

		// The saved flag is restored on both exit paths.
		var curSnap = CreateWallPillar.snapOnOff;

		CreateWallPillar.snapOnOff = false;

		List<Room> rooms = thisW.RoomsList ();
		if (rooms.Count > 1) {
			CreateWallPillar.snapOnOff = curSnap;
			return;
		}
		rooms.Clear ();
		CreateWallPillar.snapOnOff = curSnap;
	}

	/// <summary>
	/// Lists walls whose main collider bounds meet this collider's bounds. This wall and any wall
	/// sharing an end transform with it are skipped.
	/// </summary>
	public  List<Wall> overlappingWalls(){
		
		List<Wall> retVal = new List<Wall> ();
		List<Wall> allWalls = CreateWallPillar.GetAllWalls ();

		foreach (Wall w in allWalls) {
			if (w == thisW)
				continue;
			if (w.wallBack == thisW.wallBack || w.wallFront == thisW.wallBack) {
				continue;
			}

			if (w.wallBack == thisW.wallFront || w.wallFront == thisW.wallFront) {
				continue;
			}

			var overLap = w.MainWall.GetComponent<Collider> ().bounds.Intersects (this.GetComponent<Collider> ().bounds);

			if (overLap) {
				retVal.Add (w);
			}
		}


		return retVal;
	}

	/// <summary>
	/// isStraight returns SAME_AXIS, UNEQUAL_AXIS or one of the three *_UNEQUAL_AXIS values. It
	/// never produces BACK_NO_SAME_AXIS or FRONT_NO_SAME_AXIS.
	/// </summary>
	public enum StraightLines{

		SAME_AXIS,
		UNEQUAL_AXIS,
		BACK_NO_SAME_AXIS,
		FRONT_NO_SAME_AXIS,
		BACK_FRONT_UNEQUAL_AXIS,
		BACK_ONLY_UNEQUAL_AXIS,
		FRONT_ONLY_UNEQUAL_AXIS,
	};


}
