/*
 * Lets the user drag a room by its floor, then reconciles the moved room with nearby walls and
 * pillars. OnMouseDown records the cursor and clears selections. On the first drag frame that
 * moves, OnMouseDrag creates a helper GameObject go and calls myRoom.MoveRoom with it once; after
 * that it only repositions go. OnMouseUp stops the room, destroys go and calls MergeRooms.
 * MergeRooms either moves the room back when CheckRoom objects, or splits walls under foreign
 * pillars and records an undo entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Floor : MonoBehaviour
{
	public Room myRoom;
	public DummyRooms myDummyRoom;
	Vector3 offsetMousePos;
	Vector3 offset;
	/// <summary>
	/// Last world cursor point applied during a drag; frames whose point has not changed do
	/// nothing.
	/// </summary>
	private Vector3 lastPos = Vector3.zero;
	private Vector3 currentPos = Vector3.zero;
	private GameObject go;
	public bool islocked = false;
	private bool isDragging = false;
	private Vector3 initialPos = Vector3.zero;
	public List<WallDistanceMeasureTool> walldistaceToolList = new List<WallDistanceMeasureTool> ();
	/// <summary>
	/// Position of go when it was created; MergeRooms returns the room here when CheckRoom rejects
	/// the move, and records it as the undo start.
	/// </summary>
	Vector3 beforeMouseDownPosition = Vector3.zero;
	/// <summary>
	/// Position of go at release, read before go is destroyed; it is the undo end point.
	/// </summary>
	Vector3 afterMouseDownPosition = Vector3.zero;

	public GameObject roomDragGameObject {
		get{ return go; }
		set{ go = value; }
	}

	void Start ()
	{
		tag = "Floor";
		gameObject.layer = 12;
		if (SettingsMenu.roomsLock) {
			SetLockOn ();
		}
		if (!SettingsMenu.roomsLabelOn) {
			myRoom.ShowLabel (false);
		}
	}
	
	void OnMouseOver ()
	{

	}

	void OnMouseDown ()
	{
		mousePointer.guiCamera.GetComponent<selectedMeasurePannel> ().UnselectMeasureLine ();

		offsetMousePos = Input.mousePosition;
		offset = CreateWallPillar.gridcam.ScreenToWorldPoint (offsetMousePos);

		currentPos = offset;

		if (initialPos == Vector3.zero) {
			initialPos = new Vector3 (currentPos.x, transform.position.y, currentPos.z);
		}

		if (Input.GetMouseButtonDown (0)) {
			rotateGizmoOfff.HideAllObjectsBoundingBox ();

			ActivateTools.removeROtateTool ();

			ActivateTools.RemoveTransformGizmoStatic ();
		}
	}

	void RotateRoom ()
	{
		Plane hPlane = new Plane (Vector3.up, transform.position);
		Ray ray = CreateWallPillar.gridcam.ScreenPointToRay (Input.mousePosition);
		float distance = 0;

		if (hPlane.Raycast (ray, out distance)) {
			Vector3 targetPoint = ray.GetPoint (distance);
			Quaternion targetRotation = Quaternion.LookRotation (targetPoint - transform.position);
			transform.rotation = targetRotation;
		}
	}

	void ExtractRoomToAllowMove ()
	{
		List<Wall> listOfWallsToLeaveBehind = new List<Wall> ();	
		foreach (Pillar p in myRoom.pillars) {
			foreach (Room r in p.rooms) {
				if (!r.isParsed && r != myRoom) {
					foreach (Wall item in r.walls) {
						if (!listOfWallsToLeaveBehind.Contains (item)) {
							if (myRoom.walls.Contains (item)) {
								listOfWallsToLeaveBehind.Add (item);
							}
						}
					}
				}
			}
		}
	}

	public void SetLockOn (bool b = true)
	{
		islocked = b;
		foreach (Wall w in myRoom.walls) {
			w.islocked = b;
		}
	}

	/// <summary>
	/// True when any pillar of the room holds more than two wallObj entries, for example three;
	/// such a room is neither dragged nor merged. With no pillars it is false.
	/// </summary>
	public bool isConnected ()
	{
		foreach (Pillar p in myRoom.pillars) {
			if (p.wallObj.Count > 2) {
				return true;
			}
		}
		return false;
	}

	void OnMouseDrag ()
	{
		// Set before the guards, so OnMouseUp counts the attempt even when the guards block the
		// move.
		isDragging = true;
		if (ActivateTools.basicPointerBool == true) {
			if (islocked == false) {
				if (mousePointer.gridCam.enabled == true) {
					if (mousePointer.touchingGuiBool != true) {

						Vector3 curScreenPoint = Input.mousePosition;
						Vector3 curPosition = CreateWallPillar.gridcam.ScreenToWorldPoint (curScreenPoint);
						if (curPosition != lastPos) {
							if (!isConnected ()) {
								lastPos = curPosition;
								// The first moving frame creates go at the cursor, saves that
								// point as the drag start and calls MoveRoom once; later frames
								// only reposition go.
								if (go == null) {
									go = new GameObject ();
									beforeMouseDownPosition = curPosition;
									go.transform.position = curPosition;
									myRoom.MoveRoom (go, false);
								} else {
									go.transform.position = new Vector3 (curPosition.x, curPosition.y, curPosition.z);
								}
								foreach (WallDistanceMeasureTool w in walldistaceToolList) {
									w.UpdateToolMeasurements ();
								}
							}
						}
					}
				}
			}
		}
	}

	void OnMouseUp ()
	{
		initialPos = lastPos;
		if (go != null) {
			afterMouseDownPosition = go.transform.position;
			myRoom.StopRoom (false);
			myRoom.SetFloorCeilRenderQueue ();
		}
		Destroy (go);
		go = null;
		// Merging needs a drag attempt, the basic pointer, the grid camera, an unconnected room
		// and no wall drag in progress.
		if ((ActivateTools.basicPointerBool == true) && (mousePointer.gridCam.enabled == true) && !isConnected () && isDragging && !DetectWallCollision.isdragging) {
			ConfigStatics.PrintIt ("thisFloor room name : " + myRoom.room_name);
			MergeRooms ();
		}
		isDragging = false;
	}



	public void MergeRooms ()
	{
		Wall[] copyWalls = new Wall[myRoom.walls.Count];
		myRoom.walls.CopyTo (copyWalls, 0);
		Dictionary<Pillar,List<Pillar>> intersectingPillars = new Dictionary<Pillar, List<Pillar>> ();

		for (int i = 0; i < copyWalls.Length; i++) {
			Wall w = copyWalls [i];
			Vector3 backPos = w.wallBack.position;
			Vector3 frontPos = w.wallFront.position;
			Collider backCollider = w.wallBack.GetComponent<Collider> ();
			Collider frontCollider = w.wallFront.GetComponent<Collider> ();
			// The ray runs from the wall's front pillar toward its back pillar for the wall's
			// length, with hits nearest the front first. The wall's own end pillars and pillars
			// already in myRoom are skipped.
			RaycastHit[] rayhits = Physics.RaycastAll (frontPos, backPos - frontPos, Vector3.Distance (backPos, frontPos)).OrderBy (h => h.distance).ToArray ();
			foreach (RaycastHit hit in rayhits) {
				if (hit.collider.tag.ToLower ().Contains ("pillar")) {
					if (hit.collider == backCollider || hit.collider == frontCollider) {
						continue;
					}
					if (myRoom.pillars.Contains (hit.collider.GetComponent<Pillar> ())) {
						continue;
					}
					// A pillar hit by two walls keeps the end pillars of the first wall that hit it.
					if (intersectingPillars.ContainsKey (hit.collider.GetComponent<Pillar> ())) {
						continue;
					}
					// Each foreign pillar maps to the back (index 0) and front (index 1) end
					// pillars of the wall that crossed it.
					intersectingPillars.Add (hit.collider.GetComponent<Pillar> (), new List<Pillar> ());
					intersectingPillars [hit.collider.GetComponent<Pillar> ()].Add (backCollider.GetComponent<Pillar> ());
					intersectingPillars [hit.collider.GetComponent<Pillar> ()].Add (frontCollider.GetComponent<Pillar> ());
				}
			}
		}
		bool chk = CheckRoom (intersectingPillars.Keys.ToList<Pillar> ());
		ConfigStatics.PrintIt ("Checkroom : " + chk);
		if (chk) {

			// When called from OnMouseUp, go is null here, so a new helper is made at the release
			// point and passed to MoveRoom. It is then moved to the start point before StopRoom,
			// so a release at (2,0,1) and start at (0,0,0) move go by (-2,0,-1). A rejected move
			// records no undo entry.
			if (go == null) {
				go = new GameObject ();
				go.transform.position = afterMouseDownPosition;
				myRoom.MoveRoom (go, false);
			}
			go.transform.position = beforeMouseDownPosition;
			myRoom.StopRoom (false);
			Destroy (go);
			go = null;
			myRoom.SetFloorCeilRenderQueue ();
			return;
		}

		// Room pillars come first, then foreign ones: 4 room pillars and 2 foreign pillars give 6
		// entries, with indices 4 and 5 foreign.
		Pillar[] cpyPillars = new Pillar[myRoom.pillars.Count + intersectingPillars.Count];
		myRoom.pillars.CopyTo (cpyPillars, 0);
		ConfigStatics.PrintIt ("intersecting pillars : " + intersectingPillars.Count);
		intersectingPillars.Keys.ToList<Pillar>().CopyTo (0, cpyPillars, myRoom.pillars.Count, intersectingPillars.Count);
		string str = string.Empty;
		for (int i = 0; i < cpyPillars.Length; i++) {
			str += cpyPillars [i].name + ",";
		}
		ConfigStatics.PrintIt ("str : " + str + "\n\r , total Pillars: " + cpyPillars.Length + " , instersecting pillars : " + intersectingPillars.Count + " , myroom pillars : " + myRoom.pillars.Count);
		int maxnum = myRoom.pillars.Count;
		bool isWallSplit = false;
		for (int i = 0; i < cpyPillars.Length; i++) {
			// Index maxnum - 1, the last room pillar (3 in that example), is skipped, as it is in
			// CheckRoom.
			if (i == maxnum - 1) {
				continue;
			}
			Pillar pillar = cpyPillars [i];
			ConfigStatics.PrintIt ("pillar current : " + pillar.PillarName);

			if (CreateWallPillar.PillarsMaster.ContainsKey (pillar.PillarName)) {
				ConfigStatics.PrintIt ("pillar current : " + pillar.PillarName);
				// Casts down the pillar's local up axis for 10000 units, nearest hits first. The
				// first wall-tagged hit that does not end at this pillar ends the search; its Wall
				// is found through the collider's root transform.
				RaycastHit[] downHits = Physics.RaycastAll (pillar.transform.position, -pillar.transform.up, 10000).OrderBy (h => h.distance).ToArray ();
				bool broke = false;
				foreach (RaycastHit hit in downHits) {
					if (hit.collider.tag.ToLower ().Contains ("pillar")) {
						ConfigStatics.PrintIt ("pillar collider found : " + hit.collider.name);
					}
					if (hit.collider.tag.ToLower ().Contains ("wall")) {

						var hitwall = hit.collider.transform.root.GetComponent<Wall> ();
						if (hitwall.wallBack != pillar.transform && hitwall.wallFront != pillar.transform) {
							var checkisProjectionToBack = pillar.CollidesWith (hitwall.wallBack.GetComponent<Pillar> ());
							var checkisProjectionToFront = pillar.CollidesWith (hitwall.wallFront.GetComponent<Pillar> ());
							ConfigStatics.PrintIt ("p : " + pillar.PillarName + ", " + hitwall.wallBack.name + " : " + checkisProjectionToBack + " , " + hitwall.wallFront.name + " : " + checkisProjectionToFront);
							// The wall is split only if the pillar touches neither of its end
							// pillars; forceSplit is true only around SplitWall.
							if (checkisProjectionToBack == false && checkisProjectionToFront == false) {
								hitwall.MainWall.GetComponent<DetectWallCollision> ().SetSnapOff (pillar);
								DetectWallCollision.forceSplit = true;
								hitwall.SplitWall (pillar, true);
								isWallSplit = true;
								DetectWallCollision.forceSplit = false;
							}
							broke = true;
							break;
						}
					}
				}
				if (!broke) {
					if (intersectingPillars.ContainsKey (pillar)) {
						var b = pillar.CollidesWith (intersectingPillars [pillar] [0]);
						var f = pillar.CollidesWith (intersectingPillars [pillar] [1]);
					}
				}
			}
		}

		// Undo is recorded only when no wall was split and the room actually moved.
		if (!isWallSplit && afterMouseDownPosition != beforeMouseDownPosition) {
			UndoScene.RecordEvent ("pointer", "drag", typeof(Room), myRoom, new ExtraInfo (new RoomInfo (beforeMouseDownPosition, afterMouseDownPosition)), true);
		}
	}

	/// <summary>
	/// Returns true at the first pillar whose IntersectsWalls is true. It checks the room's pillars
	/// except the last, then the given ones; with none to check it returns false.
	/// </summary>
	public bool CheckRoom (List<Pillar> intersectingPillars)
	{
		int i = 0;
		foreach (Pillar pillar in myRoom.pillars) {
			if (i == myRoom.pillars.Count - 1) {
				continue;
			}
			if (pillar.IntersectsWalls ()) {
				return true;
			}
			i++;
		}
		foreach (Pillar pillar in intersectingPillars) {
			if (pillar.IntersectsWalls ()) {
				return true;
			}
		}
		return false;
	}

	public void SetFloorTexture (Texture texture, weltaNor.Product thisProduct)
	{
		
		// Only a different product changes the bookkeeping: the old one is removed, and the new
		// one is added unless it is null or has id 0.
		if (thisProduct != myRoom.MyFloorTextureProduct) {
			if (null != myRoom.MyFloorTextureProduct) {
				ConfigStatics.PrintIt ("-----  my product id : " + myRoom.MyFloorTextureProduct.id);
				myRoom.RemoveProduct (myRoom.MyFloorTextureProduct, gameObject);
			}
			if (null != thisProduct && thisProduct.id != 0) {
				ConfigStatics.PrintIt ("----- thisproduct id : " + thisProduct.id);
				myRoom.AddProduct (thisProduct, gameObject);
			}
		} 
		// Texture, Diffuse shader and unit scale are applied even when the product is unchanged;
		// the tiling controller then gets the texture and updates.
		GetComponent<Renderer> ().material.SetTexture ("_MainTex", texture);
		GetComponent<Renderer> ().material.shader = Shader.Find ("Diffuse");
		GetComponent<Renderer> ().material.mainTextureScale = new Vector2 (1, 1);
		myRoom.floorTexture = texture;

		gameObject.GetComponent<TextureTilingController> ().texture = texture;
		gameObject.GetComponent<TextureTilingController> ().UpdateTiling ();
		myRoom.MyFloorTextureProduct = thisProduct;
	}
}
