/*
 * Turns mouse input on a rectangular grid into rooms made of pillars joined by walls. Each frame
 * Update converts the cursor into a world point (offset), and the active vertex tool uses it. A
 * left click on empty ground starts a room as a pillar, wall and hidden free pillar. Later clicks
 * fix the free pillar and grow a new wall from it, and a right click or a click onto another
 * pillar ends the room. The methods share static state such as currentRoom, currentWall,
 * currentPillar, snapOnOff and the room lists, which Pillar, Room and DetectWallCollision also
 * read. Predefined shapes, duplicates and saved rooms set offset from code and reuse the same
 * position, snap and createWall steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Align = GridFramework.Extensions.Align;

public class CreateWallPillar : MonoBehaviour
{
	/// <summary>
	/// World point under the cursor, from gridcam each frame. The predefined, duplicate and
	/// saved-room builders overwrite it as the target for the next pillar, so createWall and
	/// SetPillarPosition always read this field, not the mouse.
	/// </summary>
	private Vector3 offset;

	/// <summary>
	/// Screen-space mouse position that offset is converted from.
	/// </summary>
	private Vector3 offsetMousePos;

	private bool cont;

	/// <summary>
	/// Running number for wall names; createWall uses it and then increments it once per wall.
	/// </summary>
	public static int wallCnt;

	public static int roomCnt;

	private static float posY;

	/// <summary>
	/// Camera for ScreenToWorldPoint in Update and the builders; Initialize assigns it, so Update
	/// depends on Initialize having run.
	/// </summary>
	public static Camera gridcam;

	/// <summary>
	/// Grid that every Align.Rectangular.AlignVector3 call snaps against; Initialize finds it by
	/// its scene object name.
	/// </summary>
	public static GridFramework.Grids.RectGrid grid;

	/// <summary>
	/// Whether new and moved pillars snap to the grid. SetSnap and the CreateNewRoom variants can
	/// clear it. The predefined, duplicate and saved builders save it, force their own value and
	/// restore it afterwards.
	/// </summary>
	public static bool snapOnOff;

	public static bool wallCollides;

	/// <summary>
	/// GameObject of the free end pillar of the wall being drawn, that is, the front pillar that
	/// the latest createWall made.
	/// </summary>
	public static GameObject currentPillar;

	/// <summary>
	/// True right after a wall or room is started; SetPillarPosition and SetStraightPillarPosition
	/// clear it once the free pillar begins following the cursor.
	/// </summary>
	public static bool isJustCreated;

	/// <summary>
	/// Set by MouseDown when a click appends a wall and cleared when the left button is released
	/// while drawing.
	/// </summary>
	public static bool isMouseClick;

	/// <summary>
	/// Room being drawn; the room-ending methods set it back to null.
	/// </summary>
	public static Room currentRoom;

	/// <summary>
	/// Most recent wall created by either createWall overload.
	/// </summary>
	public static Wall currentWall;

	/// <summary>
	/// Wall that was current before the latest createWall(Transform) call. MouseDown and the
	/// builders weld it to currentWall, and a new room clears it so the first wall is not welded to
	/// a wall of another room.
	/// </summary>
	public Wall lastWall;

	public static bool dragTool;

	/// <summary>
	/// Free-placement tool flag; Update runs PerformSimpleVertexTool while it is set. Initialize
	/// turns it on, and VertexOn, VertexOff and OffAll switch it.
	/// </summary>
	public static bool vertexTool;

	/// <summary>
	/// Axis-locked tool flag; Update runs PerformStraightVertexTool while it is set.
	/// </summary>
	public static bool StraightVertexTool;

	/// <summary>
	/// Value of offset from the previous frame, used to detect cursor movement.
	/// </summary>
	public Vector3 lastMousePosition;

	private Wall detected;

	public LayerMask l;

	/// <summary>
	/// The room's last pillar (the free one), which the position methods move and snap.
	/// </summary>
	private Pillar lastPillar;

	/// <summary>
	/// Incremented each time a room is ended through these methods.
	/// </summary>
	private int cnt = 1;

	/// <summary>
	/// Position of lastPillar before this frame's move, read by MovePillar and MoveStraightPillar.
	/// </summary>
	private Vector3 lastPos;

	public static bool deleteit;

	/// <summary>
	/// Closed rooms; AddClosedRooms adds to it, and the ceiling and label helpers walk it.
	/// </summary>
	public static List<Room> Rooms;

	/// <summary>
	/// Rooms left open; AddOpenRooms and EndOpenRoom add to it.
	/// </summary>
	public static List<Room> OpenRooms;

	/// <summary>
	/// Rooms removed by AddDeletedRooms, each held once.
	/// </summary>
	public static List<Room> DeletedRooms;

	/// <summary>
	/// Every room, searched by name in FindInRoomMaster; AddDeletedRooms removes from it.
	/// </summary>
	public static List<Room> RoomsMaster;

	/// <summary>
	/// Room this instance is currently building; both createWall overloads add their pillars and
	/// walls to it.
	/// </summary>
	private Room newRoom;

	/// <summary>
	/// Pillars keyed by PillarName. GetAllWalls, WeldAllWalls, AddDeletedRooms and the
	/// pillar-overlap check walk or search it.
	/// </summary>
	public static Dictionary<string, Pillar> PillarsMaster;

	/// <summary>
	/// Inactive pillar instance made once in Initialize.
	/// </summary>
	public static GameObject goObjToDetectCollision;

	/// <summary>
	/// Result of ScaleAllRoomLabels: true when any room label should be hidden.
	/// </summary>
	public static bool anyroomhide;

	/// <summary>
	/// Wall-length field from the wall panel; createWall(Transform) reads its screen height to
	/// choose which dropdown to show.
	/// </summary>
	private UITextField portableTextField;

	private selectedWallPannel selectWallPanelScript;

	public Vector3 createdPillarSnappedPos;

	/// <summary>
	/// Prefab whose aligned position SetSnap stores in snappedPillarPos.
	/// </summary>
	public Pillar pillarPrefab;

	/// <summary>
	/// Grid-aligned position of pillarPrefab, recomputed by each SetSnap call.
	/// </summary>
	public static Vector3 snappedPillarPos;

	private DrawLine76 drawLineScript;

	public bool xAxis;

	private bool vertexWelded;

	/// <summary>
	/// Set by PredefinedRooms; while it is true, AddClosedRooms hides the room's dimensions instead
	/// of showing each wall's.
	/// </summary>
	public static bool isPredefinedRoom;

	/// <summary>
	/// Running number for pillar names; createWall(bool) uses two numbers and createWall(Transform)
	/// uses one.
	/// </summary>
	public static int pillarCnt = 0;

	private void Awake()
	{
	}

	private void Start()
	{
		// Start links this script to the panel on the GUI camera and takes the panel's length
		// field, enabling it the first time.
		this.drawLineScript = mousePointer.newGlobalCam.GetComponent<DrawLine76>();
		this.selectWallPanelScript = mousePointer.guiCamera.GetComponent<selectedWallPannel>();
		this.selectWallPanelScript.createWallPillarScript = this;
		if (this.portableTextField == null)
		{
			this.portableTextField = this.selectWallPanelScript.wallPortableLengthField;
			this.portableTextField.controlIsEnabled = true;
		}
	}

	/// <summary>
	/// Any room still being drawn is ended open first, so it is not carried into the newly chosen
	/// tool. VertexOff and OffAll do the same before they switch the flags.
	/// </summary>
	public void VertexOn()
	{
		if (Room.CreateRoomOnOff)
		{
			this.RoomEnd(null);
		}
		CreateWallPillar.vertexTool = true;
		CreateWallPillar.StraightVertexTool = false;
	}

	public void VertexOff()
	{
		if (Room.CreateRoomOnOff)
		{
			this.RoomEnd(null);
		}
		CreateWallPillar.vertexTool = false;
		CreateWallPillar.StraightVertexTool = true;
	}

	public void OffAll()
	{
		if (Room.CreateRoomOnOff)
		{
			this.RoomEnd(null);
		}
		CreateWallPillar.vertexTool = false;
		CreateWallPillar.StraightVertexTool = false;
	}

	private void Update()
	{
		// The previous offset is saved before it is recomputed, so the comparison below is between
		// consecutive frames.
		this.lastMousePosition = this.offset;
		this.offsetMousePos = Input.mousePosition;
		this.offset = CreateWallPillar.gridcam.ScreenToWorldPoint(this.offsetMousePos);
		// Any cursor movement clears the just-split flag. The click guards therefore block only a
		// click at the spot where a wall was just split.
		if (this.offset != this.lastMousePosition)
		{
			Wall.isJustWallSplitted = false;
		}
		// Drawing is skipped while the pointer is over the GUI or the basic pointer is active. It
		// is also skipped while the grid camera is off or the opening or split tool is on. offset
		// is still kept current above.
		if (mousePointer.touchingGuiBool || ActivateTools.basicPointerBool || !mousePointer.gridCam.enabled || DetectWallCollision.wallopeningtool || DetectWallCollision.wallsplittool)
		{
			return;
		}
		// A middle click builds predefined shape 5 with a base distance of 10 by 10 at the cursor.
		if (Input.GetMouseButtonDown(2))
		{
			this.PredefinedRooms(5, new Vector2(10f, 10f));
		}
		if (CreateWallPillar.StraightVertexTool)
		{
			this.PerformStraightVertexTool();
		}
		if (CreateWallPillar.vertexTool)
		{
			this.PerformSimpleVertexTool();
		}
	}

	/// <summary>
	/// Axis-locked drawing. It can start a room on empty ground, move the free pillar along the
	/// axis of the current wall's back pillar, or start a connected room from a clicked pillar.
	/// </summary>
	private void PerformStraightVertexTool()
	{
		// A hover flag with no selected pillar is cleared, because the click-on-pillar branch
		// below reads Pillar.currentlySelected.
		if (Pillar.isMouseOver && Pillar.currentlySelected == null)
		{
			Pillar.isMouseOver = false;
			Pillar.currentlySelected = null;
		}
		// Work goes on unless the cursor is on a wall and a pillar at once.
		if (!DetectWallCollision.isMouseOn || !Pillar.isMouseOver)
		{
			// A click on empty ground with no room in progress starts a new room at offset.
			if (Input.GetMouseButtonDown(0) && !Room.CreateRoomOnOff && !DetectWallCollision.isMouseOn && !Pillar.isMouseOver && !Wall.isJustWallSplitted)
			{
				this.CreateNewRoom(true);
			}
			else if (Room.CreateRoomOnOff)
			{
				// While a room is in progress, each frame moves the free pillar, then handles
				// clicks, which can add a wall or end the room.
				this.SetStraightPillarPosition();
				this.MoveStraightPillar();
				this.MouseOperations();
			}
			else if (!Room.CreateRoomOnOff && Input.GetMouseButtonDown(0) && Pillar.isMouseOver)
			{
				// A click on an existing pillar starts a room whose first wall grows from that
				// pillar.
				this.CreateNewRoomWithBackPillar(true);
				this.CreateConnectedRoomWithoutCollision();
				CreateWallPillar.isJustCreated = false;
				CreateWallPillar.isMouseClick = false;
			}
		}
	}

	/// <summary>
	/// Does what a click on a pillar does, starting from Pillar.currentlySelected, which must be
	/// set.
	/// </summary>
	public void ForceCreateNewWall()
	{
		this.CreateNewRoomWithBackPillar(true);
		this.CreateConnectedRoomWithoutCollision();
		CreateWallPillar.isJustCreated = false;
		CreateWallPillar.isMouseClick = false;
	}

	/// <summary>
	/// Moves the free pillar to the cursor and snaps it, then locks one coordinate to the current
	/// wall's back pillar. The coordinate with the smaller difference is locked, and a tie locks x.
	/// Example: back pillar at x=0, z=0 and cursor at x=1, z=5 give num=-1 and num2=-5; |−1|≤|−5|,
	/// so x is set to 0 and the wall runs along z. Snapping happens before the lock, so the locked
	/// coordinate copies the back pillar exactly.
	/// </summary>
	private void SetStraightPillarPosition()
	{
		CreateWallPillar.isJustCreated = false;
		this.lastPillar = this.newRoom.lastPillar();
		this.lastPos = this.lastPillar.transform.position;
		this.lastPillar.transform.position = new Vector3(this.offset.x, this.lastPos.y, this.offset.z);
		float num = CreateWallPillar.currentWall.wallBack.position.x - this.offset.x;
		float num2 = CreateWallPillar.currentWall.wallBack.position.z - this.offset.z;
		this.SetSnap();
		if (Mathf.Abs(num) <= Mathf.Abs(num2))
		{
			this.lastPillar.transform.position = new Vector3(CreateWallPillar.currentWall.wallBack.position.x, this.lastPos.y, this.lastPillar.transform.position.z);
		}
		else
		{
			this.lastPillar.transform.position = new Vector3(this.lastPillar.transform.position.x, this.lastPos.y, CreateWallPillar.currentWall.wallBack.position.z);
		}
	}

	private void MoveStraightPillar()
	{
		// lastPos is compared with this component's own position. When they differ, the walls on
		// lastPillar are updated through rotateAllWalls and Room.PillarJustCreated is cleared.
		if (this.lastPos != base.transform.position)
		{
			this.lastPillar.rotateAllWalls();
			Room.PillarJustCreated = false;
		}
	}

	/// <summary>
	/// Free-placement drawing with the same three branches as PerformStraightVertexTool. Here the
	/// free pillar follows the cursor in x and z without an axis lock, and is then snapped.
	/// </summary>
	private void PerformSimpleVertexTool()
	{
		if (Pillar.isMouseOver && Pillar.currentlySelected == null)
		{
			Pillar.isMouseOver = false;
			Pillar.currentlySelected = null;
		}
		if (!DetectWallCollision.isMouseOn || !Pillar.isMouseOver)
		{
			if (Input.GetMouseButtonDown(0) && !Room.CreateRoomOnOff && !DetectWallCollision.isMouseOn && !Pillar.isMouseOver && !Wall.isJustWallSplitted)
			{
				this.CreateNewRoom(true);
			}
			else if (Room.CreateRoomOnOff)
			{
				this.SetPillarPosition();
				this.SetSnap();
				this.MovePillar();
				this.MouseOperations();
			}
			else if (!Room.CreateRoomOnOff && Input.GetMouseButtonDown(0) && Pillar.isMouseOver)
			{
				this.CreateNewRoomWithBackPillar(true);
				this.CreateConnectedRoomWithoutCollision();
				CreateWallPillar.isJustCreated = false;
				CreateWallPillar.isMouseClick = false;
			}
		}
	}

	/// <summary>
	/// Starts a new room from nothing. createWall(bool) places both a back pillar and a hidden free
	/// pillar at offset. Snapping is turned off when the click is on an unsnapped pillar or follows
	/// a wall split, so the start point is not moved off that spot.
	/// </summary>
	private void CreateNewRoom(bool recordEvent = true)
	{
		this.newRoom = new Room();
		this.lastWall = null;
		if (Pillar.isMouseOver && !Pillar.currentlySelected.isSnapped)
		{
			CreateWallPillar.snapOnOff = false;
		}
		if (Wall.isJustWallSplitted)
		{
			CreateWallPillar.snapOnOff = false;
		}
		Room.CreateRoomOnOff = true;
		CreateWallPillar.currentRoom = this.newRoom;
		CreateWallPillar.isJustCreated = true;
		this.createWall(recordEvent);
	}

	/// <summary>
	/// Continues drawing from the selected pillar of an existing room. If that pillar is first, the
	/// room's order is reversed so it becomes last. Example: pillars A,B,C and walls w1,w2 become
	/// C,B,A and w2,w1. The loop reads walls up to index pillars−2, so the room needs at least
	/// pillars−1 walls.
	/// </summary>
	private void AddtoExistingRoom(Room existingRoom)
	{
		Pillar currentlySelected = Pillar.currentlySelected;
		if (existingRoom.IndexOfPillar(currentlySelected) == 0)
		{
			Pillar[] array = new Pillar[existingRoom.pillars.Count];
			Wall[] array2 = new Wall[existingRoom.walls.Count];
			existingRoom.pillars.CopyTo(array, 0);
			existingRoom.walls.CopyTo(array2, 0);
			existingRoom.pillars.Clear();
			existingRoom.walls.Clear();
			for (int i = 0; i < array.Length; i++)
			{
				existingRoom.pillars.AddFirst(array[i]);
				if (i != array.Length - 1)
				{
					existingRoom.walls.AddFirst(array2[i]);
				}
			}
		}
		this.newRoom = existingRoom;
		Pillar.currentlySelected.AddRoom(this.newRoom);
		ConfigStatics.PrintIt(Pillar.currentlySelected.PillarName + " , " + this.newRoom.room_name);
		if (Pillar.isMouseOver && !Pillar.currentlySelected.isSnapped)
		{
			CreateWallPillar.snapOnOff = false;
		}
		Room.CreateRoomOnOff = true;
		CreateWallPillar.currentRoom = this.newRoom;
		CreateWallPillar.isJustCreated = true;
		this.createWall(Pillar.currentlySelected.PillarTransform, true);
	}

	/// <summary>
	/// Starts a room whose first pillar is the selected existing pillar. The room is marked
	/// connected, and the first wall is drawn out from that pillar.
	/// </summary>
	private void CreateNewRoomWithBackPillar(bool recordEvent = true)
	{
		this.newRoom = new Room();
		Pillar.currentlySelected.AddRoom(this.newRoom);
		this.newRoom.AddFirstPillar(Pillar.currentlySelected);
		if (Pillar.isMouseOver && !Pillar.currentlySelected.isSnapped)
		{
			CreateWallPillar.snapOnOff = false;
		}
		Room.CreateRoomOnOff = true;
		CreateWallPillar.currentRoom = this.newRoom;
		CreateWallPillar.currentRoom.isConnectedRoom = true;
		CreateWallPillar.isJustCreated = true;
		this.createWall(Pillar.currentlySelected.PillarTransform, recordEvent);
		// createWall(Transform) copied the previous current wall, from some other room, into
		// lastWall. Clearing it stops the next MouseDown from welding this room's first wall to
		// that wall.
		this.lastWall = null;
	}

	/// <summary>
	/// Moves the room's last pillar to the cursor in x and z, keeping its own height. lastPos keeps
	/// the old spot for MovePillar.
	/// </summary>
	public void SetPillarPosition()
	{
		CreateWallPillar.isJustCreated = false;
		this.lastPillar = this.newRoom.lastPillar();
		this.lastPos = this.lastPillar.transform.position;
		this.lastPillar.transform.position = new Vector3(this.offset.x, this.lastPos.y, this.offset.z);
	}

	public void MovePillar()
	{
		if (this.lastPos != base.transform.position)
		{
			this.lastPillar.rotateAllWalls();
			Room.PillarJustCreated = false;
		}
	}

	private void PrintAllAdjList()
	{
	}

	/// <summary>
	/// Snaps the free pillar if snapping is still allowed, then commits its final position through
	/// setObjectPosition. Hovering an unsnapped pillar or having the cursor on a wall turns
	/// snapping off. Nothing in this method sets it back to true, so the flag stays off for later
	/// calls until another method restores it.
	/// </summary>
	public void SetSnap()
	{
		CreateWallPillar.snappedPillarPos = Align.Rectangular.AlignVector3(CreateWallPillar.grid, this.pillarPrefab.transform.position, this.pillarPrefab.transform.lossyScale);
		if (Pillar.isMouseOver && !Pillar.currentlySelected.isSnapped)
		{
			CreateWallPillar.snapOnOff = false;
		}
		else if (CreateWallPillar.snapOnOff)
		{
			CreateWallPillar.snapOnOff = true;
		}
		if (DetectWallCollision.isMouseOn)
		{
			CreateWallPillar.snapOnOff = false;
		}
		if (CreateWallPillar.snapOnOff)
		{
			this.lastPillar.snappedGridPos = Align.Rectangular.AlignVector3(CreateWallPillar.grid, this.lastPillar.transform.position, this.pillarPrefab.transform.lossyScale);
			this.lastPillar.transform.position = this.lastPillar.snappedGridPos;
		}
		MonoBehaviour.print(CreateWallPillar.snappedPillarPos);
		this.lastPillar.setObjectPosition(this.lastPillar.transform.position);
	}

	/// <summary>
	/// Handles clicks while a room is drawn. A left press without a pillar drag runs MouseDown, a
	/// release clears the click flags, and a right press ends the room open.
	/// </summary>
	private void MouseOperations()
	{
		if (Input.GetMouseButtonDown(0) && !Pillar.isDragging)
		{
			this.MouseDown();
		}
		if (Input.GetMouseButtonUp(0) && Room.CreateRoomOnOff)
		{
			CreateWallPillar.isMouseClick = false;
			Wall.isJustWallSplitted = false;
		}
		if (Input.GetMouseButtonDown(1))
		{
			this.RoomEnd(null);
			this.cnt++;
		}
	}

	/// <summary>
	/// Casts a ray down the free pillar's negative up axis and checks the hits nearest first. The
	/// first wall-tagged hit is used if it is on a wall not attached to that pillar and the pillar
	/// touches neither of its end pillars. That ends the room at the overlap and splits the wall at
	/// the pillar. forceSplit is on only for the SplitWall call.
	/// </summary>
	private void VertexToolCheckOverlappingWalls()
	{
		RaycastHit[] array = (from h in Physics.RaycastAll(CreateWallPillar.currentPillar.transform.position, -CreateWallPillar.currentPillar.transform.up, 1000f)
		orderby h.distance
		select h).ToArray<RaycastHit>();
		foreach (RaycastHit raycastHit in array)
		{
			// The tag test ignores case and matches any tag that contains "wall".
			if (raycastHit.collider.tag.ToLower().Contains("wall"))
			{
				Wall component = raycastHit.collider.transform.root.GetComponent<Wall>();
				if (component.wallBack != CreateWallPillar.currentPillar.transform && component.wallFront != CreateWallPillar.currentPillar.transform)
				{
					bool flag = CreateWallPillar.currentPillar.GetComponent<Pillar>().CheckCollidesWith(component.wallBack.GetComponent<Pillar>());
					bool flag2 = CreateWallPillar.currentPillar.GetComponent<Pillar>().CheckCollidesWith(component.wallFront.GetComponent<Pillar>());
					if (!flag && !flag2)
					{
						component.MainWall.GetComponent<DetectWallCollision>().SetSnapOff(CreateWallPillar.currentPillar.GetComponent<Pillar>());
						this.RoomEndOnOverlap();
						DetectWallCollision.forceSplit = true;
						component.SplitWall(CreateWallPillar.currentPillar.GetComponent<Pillar>(), true);
						DetectWallCollision.forceSplit = false;
						Room.CreateRoomOnOff = false;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// For each pillar that intersects the current wall and is registered in PillarsMaster, casts a
	/// ray down to find walls under it. If one lies on a wall it is not attached to, without
	/// touching that wall's ends, the room is ended open. The inner break leaves the hit loop and
	/// the check below leaves the pillar loop.
	/// </summary>
	private void VertexToolCheckOvelappingPillars()
	{
		List<Pillar> intersectingPillars = CreateWallPillar.currentWall.MainWall.GetComponent<DetectWallCollision>().GetIntersectingPillars();
		Pillar[] array = new Pillar[intersectingPillars.Count];
		// The loop runs over an array copy, so changes to the returned list during the loop do not
		// affect it.
		intersectingPillars.CopyTo(array);
		foreach (Pillar pillar in array)
		{
			if (CreateWallPillar.PillarsMaster.ContainsKey(pillar.PillarName))
			{
				RaycastHit[] array3 = (from h in Physics.RaycastAll(pillar.transform.position, -pillar.transform.up, 1000f)
				orderby h.distance
				select h).ToArray<RaycastHit>();
				foreach (RaycastHit raycastHit in array3)
				{
					if (raycastHit.collider.tag.ToLower().Contains("wall"))
					{
						Wall component = raycastHit.collider.transform.root.GetComponent<Wall>();
						if (component.wallBack != pillar.transform && component.wallFront != pillar.transform)
						{
							bool flag = pillar.CheckCollidesWith(component.wallBack.GetComponent<Pillar>());
							bool flag2 = pillar.CheckCollidesWith(component.wallFront.GetComponent<Pillar>());
							if (!flag && !flag2)
							{
								this.RoomEnd(null);
								Room.CreateRoomOnOff = false;
								break;
							}
						}
					}
				}
				if (!Room.CreateRoomOnOff)
				{
					break;
				}
			}
		}
	}

	/// <summary>
	/// Handles a left click while drawing. It first runs the overlap checks, which may end the
	/// room. Otherwise it welds the new corner, then either adds the next wall from the pillar just
	/// placed or ends the room onto a pillar.
	/// </summary>
	public void MouseDown()
	{
		if (CreateWallPillar.currentWall != null)
		{
			// The current wall's mesh vertices are cached before any check or weld changes them.
			CreateWallPillar.currentWall.mainWallVertices = CreateWallPillar.currentWall.MainWall.GetComponent<MeshFilter>().mesh.vertices;
			// The overlap checks run only when the free pillar intersects no wall or no room is
			// being drawn. The wall check is skipped when the pillar check has already ended the
			// room.
			if (!CreateWallPillar.currentPillar.GetComponent<Pillar>().IntersectsWalls() || !Room.CreateRoomOnOff)
			{
				this.VertexToolCheckOvelappingPillars();
				if (Room.CreateRoomOnOff)
				{
					this.VertexToolCheckOverlappingWalls();
				}
			}
		}
		if (Room.CreateRoomOnOff)
		{
			// With two walls in a row, the earlier wall's measurement is reset and the two are
			// welded at their shared pillar. When there is no earlier wall but the first wall's
			// back pillar already has other walls, as for a connected room, all walls at that
			// pillar are welded.
			if (CreateWallPillar.currentWall != null && this.lastWall != null)
			{
				this.lastWall.resetMeasurement(true);
				this.SetVertexWeldObj(CreateWallPillar.currentWall, this.lastWall, false);
			}
			else if (CreateWallPillar.currentWall != null && CreateWallPillar.currentWall.wallBack.GetComponent<Pillar>().wallObj.Count > 1)
			{
				this.WeldAllWallsOfPillar(CreateWallPillar.currentWall.wallBack.GetComponent<Pillar>());
				MonoBehaviour.print(string.Concat(new object[]
				{
					"5 5",
					CreateWallPillar.currentWall.wallBack.transform.position
				}));
			}
			bool flag = false;
			Vector3 mousePosition = Input.mousePosition;
			Vector3 origin = CreateWallPillar.gridcam.ScreenToWorldPoint(mousePosition);
			RaycastHit raycastHit;
			if (Physics.Raycast(origin, Vector3.down, out raycastHit, 10000f))
			{
				if (raycastHit.collider.tag == "Pillar" && raycastHit.collider.gameObject != CreateWallPillar.currentPillar)
				{
					flag = true;
				}
				else
				{
					flag = false;
				}
			}
			MonoBehaviour.print(flag);
			// If the click is not on a pillar and the free pillar collides with none, it becomes
			// fixed and a new wall grows from it. Otherwise the room ends onto the collided
			// pillar, or onto the hovered one if there was no collision.
			if (!Pillar.isMouseOver && !CreateWallPillar.currentPillar.GetComponent<Pillar>().collidingPillar)
			{
				CreateWallPillar.isJustCreated = true;
				CreateWallPillar.isMouseClick = true;
				MonoBehaviour.print(string.Concat(new object[]
				{
					this.lastPillar.name,
					"   ",
					this.lastPillar.transform.position
				}));
				this.createWall(this.lastPillar.transform, true);
			}
			else
			{
				if (Pillar.collidedPillar != null)
				{
					this.RoomEnd(Pillar.collidedPillar);
				}
				else
				{
					this.RoomEnd(Pillar.currentlySelected);
				}
				if (CreateWallPillar.currentPillar != null)
				{
					MonoBehaviour.print(string.Concat(new object[]
					{
						"11  ",
						CreateWallPillar.currentPillar.transform.position
					}));
				}
			}
		}
		else if (CreateWallPillar.currentPillar != null)
		{
			CreateWallPillar.currentPillar.GetComponent<Renderer>().enabled = true;
		}
		if (this.lastPillar != null && this.lastPillar.wallObj.Count > 1)
		{
			MonoBehaviour.print(this.lastPillar.name);
		}
	}

	/// <summary>
	/// Ends the room after an overlap split. Unlike RoomEnd, it adds no undo operation and leaves
	/// the panel's current wall as it is.
	/// </summary>
	public void RoomEndOnOverlap()
	{
		this.newRoom.endRoomOnOverlap();
		Pillar.isMouseOver = false;
		this.PrintAllAdjList();
		Room.CreateRoomOnOff = false;
		Pillar.isMouseOver = false;
		this.PrintAllAdjList();
		CreateWallPillar.currentRoom = null;
		this.lastWall = null;
		this.cnt++;
	}

	/// <summary>
	/// Ends the room being drawn. With null the room stays open through endRoom. The undo operation
	/// added there is removed again at once. With a pillar the room ends on that pillar, and if it
	/// has more than one wall its last and first walls are welded as the closing corner. Afterwards
	/// no room is current.
	/// </summary>
	public void RoomEnd(Pillar other)
	{
		Room.CreateRoomOnOff = false;
		if (other == null)
		{
			UndoScene.AddOperation("room end null");
			UndoScene.RemoveLastOperation();
			this.newRoom.endRoom();
		}
		else
		{
			UndoScene.AddOperation("room end to other pillar");
			this.newRoom.endRoomOnClick(other, 0);
			if (CreateWallPillar.currentRoom.walls.Count > 1)
			{
				this.SetVertexWeldObj(CreateWallPillar.currentRoom.LastWall(), CreateWallPillar.currentRoom.FirstWall(), true);
			}
		}
		Pillar.isMouseOver = false;
		this.PrintAllAdjList();
		CreateWallPillar.currentRoom = null;
		this.lastWall = null;
		this.cnt++;
		this.selectWallPanelScript.currentCreatedWall = null;
	}

	/// <summary>
	/// Ends the room and adds it straight to Rooms, without the endRoomOnClick path.
	/// </summary>
	private void RoomMiddleEnd()
	{
		Room.CreateRoomOnOff = false;
		this.newRoom.endRoom();
		CreateWallPillar.Rooms.Add(this.newRoom);
		CreateWallPillar.currentRoom = null;
		this.cnt++;
		this.selectWallPanelScript.currentCreatedWall = null;
	}

	/// <summary>
	/// Ends a room without calling endRoom. Its last pillar, hidden when created, is shown, and the
	/// room goes to OpenRooms.
	/// </summary>
	private void EndOpenRoom()
	{
		Room.CreateRoomOnOff = false;
		this.newRoom.lastPillar().GetComponent<Renderer>().enabled = true;
		CreateWallPillar.OpenRooms.Add(this.newRoom);
		CreateWallPillar.currentRoom = null;
		this.selectWallPanelScript.currentCreatedWall = null;
	}

	/// <summary>
	/// Ends the room through endRoomOnCreate onto the given pillar; it does not clear lastWall or
	/// touch the panel.
	/// </summary>
	public void ClosedRoomEnd(Pillar other)
	{
		Room.CreateRoomOnOff = false;
		this.newRoom.endRoomOnCreate(other);
		Pillar.isMouseOver = false;
		CreateWallPillar.currentRoom = null;
	}

	private void CreateConnectedRoomWithoutCollision()
	{
		CreateWallPillar.currentRoom.isConnectedRoom = true;
	}

	/// <summary>
	/// Merges the pillar under key "remove" into the one under "common" and takes the removed
	/// pillar out of the current room. It then links "common" to the free pillar through the
	/// current wall. Both keys must be present, or the dictionary throws KeyNotFoundException.
	/// </summary>
	public void CreateConnectedRoom(Dictionary<string, Pillar> pillar)
	{
		pillar["common"].SimpleMergePillar(pillar["remove"]);
		CreateWallPillar.currentRoom.RemovePillars(pillar["remove"], true);
		VertexEdge item = new VertexEdge
		{
			ConnectedToPillar = CreateWallPillar.currentPillar.GetComponent<Pillar>(),
			ConnectedToWall = CreateWallPillar.currentWall
		};
		pillar["common"].AddAdjList(item);
		CreateWallPillar.currentRoom.isConnectedRoom = true;
		this.selectWallPanelScript.currentCreatedWall = null;
	}

	/// <summary>
	/// Makes the first wall of a room: a visible back pillar at offset, a wall, and a hidden front
	/// pillar at the wall's FrontScale point. The front pillar is the free pillar later moved by
	/// the cursor. Names take pillarCnt before it is incremented. With pillarCnt=7 the objects are
	/// "pillar : 7" and "pillar : 8", and the counter ends at 9.
	/// </summary>
	private void createWall(bool recordEvent = true)
	{
		UndoScene.AddOperation("create wall");
		GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("Pillar", typeof(GameObject))) as GameObject;
		gameObject.name = "pillar : " + CreateWallPillar.pillarCnt;
		Pillar component = gameObject.GetComponent<Pillar>();
		// Position is set once from offset and again after the optional snap, so the Pillar
		// records the final position.
		component.setObjectPosition(this.offset);
		component.PillarName = "pillar " + CreateWallPillar.pillarCnt++;
		if (CreateWallPillar.snapOnOff)
		{
			component.snappedGridPos = Align.Rectangular.AlignVector3(CreateWallPillar.grid, component.transform.position, component.transform.lossyScale);
			component.transform.position = component.snappedGridPos;
		}
		component.setObjectPosition(component.transform.position);
		GameObject gameObject2 = UnityEngine.Object.Instantiate(Resources.Load("WALL", typeof(GameObject))) as GameObject;
		Wall component2 = gameObject2.GetComponent<Wall>();
		// The wall is placed at offset first so that FrontScale has a position for the front
		// pillar. It is placed again with true once its front pillar is assigned.
		component2.setObjectPosition(this.offset, false);
		gameObject2.name = "wall " + CreateWallPillar.wallCnt;
		component2.WallBack = component.PillarTransform;
		GameObject gameObject3 = UnityEngine.Object.Instantiate(Resources.Load("Pillar", typeof(GameObject))) as GameObject;
		gameObject3.GetComponent<MeshRenderer>().enabled = false;
		gameObject3.name = "pillar : " + CreateWallPillar.pillarCnt;
		Pillar component3 = gameObject3.GetComponent<Pillar>();
		component3.setObjectPosition(component2.FrontScale.position);
		if (CreateWallPillar.snapOnOff)
		{
			component3.snappedGridPos = Align.Rectangular.AlignVector3(CreateWallPillar.grid, component3.transform.position, component3.transform.lossyScale);
			component3.transform.position = component3.snappedGridPos;
		}
		component3.PillarName = "pillar " + CreateWallPillar.pillarCnt++;
		component3.setObjectPosition(component3.transform.position);
		component2.WallFront = component3.PillarTransform;
		component2.setObjectPosition(component2.WallFront.position, true);
		component2.WallName = "Wall " + CreateWallPillar.wallCnt++;
		// Both pillars get the wall and the room gets both pillars. Only the back pillar gets the
		// room and the adjacency edge to the front pillar through the wall.
		component.AddWall(component2);
		component3.AddWall(component2);
		this.newRoom.AddPillars(component);
		this.newRoom.AddPillars(component3);
		component.AddRoom(this.newRoom);
		this.newRoom.AddWalls(component2);
		CreateWallPillar.currentPillar = gameObject3;
		CreateWallPillar.currentWall = component2;
		VertexEdge item = new VertexEdge
		{
			ConnectedToPillar = component3,
			ConnectedToWall = component2
		};
		component.AddAdjList(item);
		// With recordEvent, the undo stack gets a "pencil" event whose inverse is a delete of this
		// wall. The builders pass false so their walls are not recorded one by one.
		if (recordEvent)
		{
			UndoScene.RecordEvent("pencil", "delete", typeof(Wall), component2, null, true);
		}
		this.selectWallPanelScript.currentCreatedWall = component2;
	}

	/// <summary>
	/// Adds one wall from back to a new hidden free pillar, which always snaps to the grid here,
	/// whatever snapOnOff is. The room bookkeeping goes to pillar, the room's last pillar or else
	/// the selected one, while the wall's back end is back. The two match only when back is that
	/// pillar's transform.
	/// </summary>
	public void createWall(Transform back, bool recordEvent = true)
	{
		UndoScene.AddOperation("create wall with backpillar");
		GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("WALL", typeof(GameObject))) as GameObject;
		Wall component = gameObject.GetComponent<Wall>();
		component.setObjectPosition(back.position, false);
		gameObject.name = "wall " + CreateWallPillar.wallCnt;
		Pillar pillar;
		if (this.newRoom.lastPillar() != null)
		{
			pillar = this.newRoom.lastPillar();
		}
		else
		{
			pillar = Pillar.currentlySelected;
		}
		// The pillar the wall starts from was hidden while it was the free pillar, so it is shown
		// now that it is fixed.
		pillar.GetComponent<MeshRenderer>().enabled = true;
		component.WallBack = back;
		GameObject gameObject2 = UnityEngine.Object.Instantiate(Resources.Load("Pillar", typeof(GameObject))) as GameObject;
		Pillar component2 = gameObject2.GetComponent<Pillar>();
		gameObject2.GetComponent<MeshRenderer>().enabled = false;
		gameObject2.name = "pillar : " + CreateWallPillar.pillarCnt;
		component2.setObjectPosition(component.FrontScale.position);
		component2.snappedGridPos = Align.Rectangular.AlignVector3(CreateWallPillar.grid, component2.transform.position, component2.transform.lossyScale);
		component2.transform.position = component2.snappedGridPos;
		component2.PillarName = "pillar " + CreateWallPillar.pillarCnt++;
		component2.setObjectPosition(component2.transform.position);
		component.WallFront = component2.PillarTransform;
		component.setObjectPosition(component.WallFront.position, true);
		component.WallName = "Wall " + CreateWallPillar.wallCnt++;
		this.newRoom.AddWalls(component);
		pillar.AddWall(component);
		pillar.AddRoom(this.newRoom);
		component2.AddWall(component);
		this.newRoom.AddPillars(component2);
		CreateWallPillar.currentPillar = gameObject2;
		// The outgoing current wall becomes lastWall, so the next MouseDown welds it to the new
		// wall.
		this.lastWall = CreateWallPillar.currentWall;
		CreateWallPillar.currentWall = component;
		VertexEdge item = new VertexEdge
		{
			ConnectedToPillar = component2,
			ConnectedToWall = component
		};
		pillar.AddAdjList(item);
		if (recordEvent)
		{
			UndoScene.RecordEvent("pencil", "delete", typeof(Wall), component, null, true);
		}
		// With inch units, the length field's screen height picks the dropdown. Above -46.93465
		// the downward list is used, and below -48.77 the upward one. Between the two the earlier
		// choice stays. Other units hide both.
		if (productInfopannel.measurementUnit == "in")
		{
			if (this.portableTextField.transform.position.y > -46.93465f)
			{
				this.selectWallPanelScript.portableDropUp.gameObject.SetActive(false);
				this.selectWallPanelScript.portableDropUp.CollapseList();
				this.selectWallPanelScript.portableDropDown.CollapseList();
				this.selectWallPanelScript.portableDropDown.gameObject.SetActive(true);
				this.selectWallPanelScript.selectedPortableDropDown = this.selectWallPanelScript.portableDropDown;
			}
			else if (this.portableTextField.transform.position.y < -48.77f)
			{
				this.selectWallPanelScript.portableDropUp.gameObject.SetActive(true);
				this.selectWallPanelScript.portableDropUp.CollapseList();
				this.selectWallPanelScript.portableDropDown.CollapseList();
				this.selectWallPanelScript.portableDropDown.gameObject.SetActive(false);
				this.selectWallPanelScript.selectedPortableDropDown = this.selectWallPanelScript.portableDropUp;
			}
		}
		else
		{
			this.selectWallPanelScript.portableDropDown.gameObject.SetActive(false);
			this.selectWallPanelScript.portableDropUp.gameObject.SetActive(false);
		}
		this.selectWallPanelScript.currentCreatedWall = component;
	}

	/// <summary>
	/// Builds a preset room at the cursor. Each shape is a list of steps, a direction plus a
	/// fraction of the base distance, which CreatePredefinedRoom follows. distance is multiplied by
	/// 4, so the middle-click 10 by 10 becomes 40 by 40. Snapping is off during the build and
	/// restored after. Any other shapeType builds nothing and returns a list holding one null
	/// entry.
	/// </summary>
	public List<Room> PredefinedRooms(int shapeType, Vector2 distance)
	{
		CreateWallPillar.isPredefinedRoom = true;
		bool flag = CreateWallPillar.snapOnOff;
		distance *= 4f;
		CreateWallPillar.snapOnOff = false;
		CreateWallPillar.WallDirection[] walldet;
		Room room = null;
		Room room2 = null;
		switch (shapeType)
		{
		case 0:
			walldet = new CreateWallPillar.WallDirection[4];
			for (int i = 0; i < walldet.Length; i++)
			{
				walldet[i] = new CreateWallPillar.WallDirection();
			}
			walldet[0].SetValues(CreateWallPillar.Direction.Right, 1f);
			walldet[1].SetValues(CreateWallPillar.Direction.Down, 1f);
			walldet[2].SetValues(CreateWallPillar.Direction.Left, 1f);
			walldet[3].SetValues(CreateWallPillar.Direction.Up, 1f);
			room = this.CreatePredefinedRoom(walldet, distance, 0);
			// For shape 0 the pillar coordinates are logged in room order.
			int num = 0;
			foreach (Pillar pillar in room.pillars)
			{
				ConfigStatics.PrintIt(string.Concat(new object[]
				{
					"pillar ",
					num,
					" : ",
					pillar.transform.position[0],
					", ",
					pillar.transform.position[1],
					", ",
					pillar.transform.position[2]
				}));
				num++;
			}
			break;
		case 1:
			walldet = new CreateWallPillar.WallDirection[8];
			for (int j = 0; j < walldet.Length; j++)
			{
				walldet[j] = new CreateWallPillar.WallDirection();
			}
			walldet[0].SetValues(CreateWallPillar.Direction.Right, 1f);
			walldet[1].SetValues(CreateWallPillar.Direction.Down, 0.335f);
			walldet[2].SetValues(CreateWallPillar.Direction.Right, 0.335f);
			walldet[3].SetValues(CreateWallPillar.Direction.Down, 0.33f);
			walldet[4].SetValues(CreateWallPillar.Direction.Left, 0.335f);
			walldet[5].SetValues(CreateWallPillar.Direction.Down, 0.335f);
			walldet[6].SetValues(CreateWallPillar.Direction.Left, 1f);
			walldet[7].SetValues(CreateWallPillar.Direction.Up, 1f);
			room = this.CreatePredefinedRoom(walldet, distance, 0);
			break;
		case 2:
			walldet = new CreateWallPillar.WallDirection[8];
			for (int k = 0; k < walldet.Length; k++)
			{
				walldet[k] = new CreateWallPillar.WallDirection();
			}
			walldet[0].SetValues(CreateWallPillar.Direction.Down, 0.335f);
			walldet[1].SetValues(CreateWallPillar.Direction.Left, 0.335f);
			walldet[2].SetValues(CreateWallPillar.Direction.Down, 0.33f);
			walldet[3].SetValues(CreateWallPillar.Direction.Right, 0.335f);
			walldet[4].SetValues(CreateWallPillar.Direction.Down, 0.335f);
			walldet[5].SetValues(CreateWallPillar.Direction.Right, 1f);
			walldet[6].SetValues(CreateWallPillar.Direction.Up, 1f);
			walldet[7].SetValues(CreateWallPillar.Direction.Left, 1f);
			room = this.CreatePredefinedRoom(walldet, distance, 0);
			break;
		case 3:
			walldet = new CreateWallPillar.WallDirection[5];
			for (int l = 0; l < walldet.Length; l++)
			{
				walldet[l] = new CreateWallPillar.WallDirection();
			}
			walldet[0].SetValues(CreateWallPillar.Direction.Down, 0.5f);
			walldet[1].SetValues(CreateWallPillar.Direction.Left, 1f);
			walldet[2].SetValues(CreateWallPillar.Direction.Up, 1f);
			walldet[3].SetValues(CreateWallPillar.Direction.Right, 1f);
			walldet[4].SetValues(CreateWallPillar.Direction.Down, 0.5f);
			room = this.CreatePredefinedRoom(walldet, distance, 0);
			// Shape 3 adds a second room: a single step of half the distance starting from the
			// first room's first pillar and ending onto it. That room's first pillar is then
			// shown.
			walldet = new CreateWallPillar.WallDirection[1];
			for (int m = 0; m < walldet.Length; m++)
			{
				walldet[m] = new CreateWallPillar.WallDirection();
			}
			walldet[0].SetValues(CreateWallPillar.Direction.Left, 0.5f);
			room2 = this.CreatePredefinedRoom(walldet, distance, room.FirstPillar(), true);
			room2.FirstPillar().GetComponent<Renderer>().enabled = true;
			break;
		case 4:
			walldet = new CreateWallPillar.WallDirection[6];
			for (int n = 0; n < walldet.Length; n++)
			{
				walldet[n] = new CreateWallPillar.WallDirection();
			}
			walldet[0].SetValues(CreateWallPillar.Direction.Right, 0.5f);
			walldet[1].SetValues(CreateWallPillar.Direction.Down, 0.5f);
			walldet[2].SetValues(CreateWallPillar.Direction.Right, 0.5f);
			walldet[3].SetValues(CreateWallPillar.Direction.Down, 0.5f);
			walldet[4].SetValues(CreateWallPillar.Direction.Left, 1f);
			walldet[5].SetValues(CreateWallPillar.Direction.Up, 1f);
			room = this.CreatePredefinedRoom(walldet, distance, 0);
			break;
		case 5:
			walldet = new CreateWallPillar.WallDirection[6];
			for (int num2 = 0; num2 < walldet.Length; num2++)
			{
				walldet[num2] = new CreateWallPillar.WallDirection();
			}
			walldet[0].SetValues(CreateWallPillar.Direction.Down, 0.5f);
			walldet[1].SetValues(CreateWallPillar.Direction.Right, 0.5f);
			walldet[2].SetValues(CreateWallPillar.Direction.Down, 0.5f);
			walldet[3].SetValues(CreateWallPillar.Direction.Right, 0.5f);
			walldet[4].SetValues(CreateWallPillar.Direction.Up, 1f);
			walldet[5].SetValues(CreateWallPillar.Direction.Left, 1f);
			room = this.CreatePredefinedRoom(walldet, distance, 0);
			break;
		}
		CreateWallPillar.snapOnOff = flag;
		List<Room> list = new List<Room>();
		list.Add(room);
		if (room2 != null)
		{
			list.Add(room2);
		}
		// One undo event covers the whole preset; room2 may be null when the shape made only one
		// room.
		UndoScene.RecordEvent("predefinedRoom", "deletePredefinedRoom", typeof(Room), room, new ExtraInfo(new RoomInfo(room2)), true);
		return list;
	}

	/// <summary>
	/// Units other than "mt" treat distance as feet: ×0.3048, plus 0.4. Metres add only 0.4, so 40
	/// becomes 12.592 or 40.4. The room starts at the cursor with snapping forced on so its first
	/// pillars are grid-aligned, then snapping is turned off.
	/// </summary>
	private Room CreatePredefinedRoom(CreateWallPillar.WallDirection[] walldet, Vector2 distance, int lastPillar = 0)
	{
		if (productInfopannel.measurementUnit != "mt")
		{
			distance[0] = distance[0] * 0.3048f + 0.4f;
			distance[1] = distance[1] * 0.3048f + 0.4f;
		}
		else
		{
			MonoBehaviour.print(string.Concat(new object[]
			{
				"Orignal   ",
				distance[0],
				"  ",
				distance[1]
			}));
			distance[0] = distance[0] + 0.4f;
			distance[1] = distance[1] + 0.4f;
		}
		this.offsetMousePos = Input.mousePosition;
		this.offset = CreateWallPillar.gridcam.ScreenToWorldPoint(this.offsetMousePos);
		CreateWallPillar.snapOnOff = true;
		this.CreateNewRoom(false);
		CreateWallPillar.snapOnOff = false;
		Room result = this.newRoom;
		Pillar pillar = null;
		for (int i = 0; i < walldet.Length; i++)
		{
			// The reference pillar is the second to last, the fixed back of the wall being drawn,
			// because the last is the free pillar. Steps are relative to its axes: Right is
			// −forward and Left is +forward, scaled by distance x; Up is +right and Down is
			// −right, scaled by distance y.
			pillar = CreateWallPillar.currentRoom.pillars.Last.Previous.Value;
			switch (walldet[i].wallDirection)
			{
			case CreateWallPillar.Direction.Left:
				this.offset = pillar.transform.position - -pillar.transform.forward.normalized * (distance[0] * walldet[i].distancePercent);
				break;
			case CreateWallPillar.Direction.Right:
				this.offset = -pillar.transform.forward.normalized * (distance[0] * walldet[i].distancePercent) + pillar.transform.position;
				break;
			case CreateWallPillar.Direction.Up:
				this.offset = pillar.transform.right.normalized * (distance[1] * walldet[i].distancePercent) + pillar.transform.position;
				break;
			case CreateWallPillar.Direction.Down:
				this.offset = pillar.transform.position - pillar.transform.right.normalized * (distance[1] * walldet[i].distancePercent);
				break;
			}
			// Every step but the last fixes the free pillar and starts the next wall. The last
			// step only places the free pillar and welds it to the previous wall, leaving the
			// closing to RoomEnd.
			if (i == walldet.Length - 1)
			{
				this.SetStraightPillarPosition();
				this.SetSnap();
				this.MoveStraightPillar();
				if (CreateWallPillar.currentWall != null && this.lastWall != null)
				{
					this.SetVertexWeldObj(CreateWallPillar.currentWall, this.lastWall, false);
				}
			}
			else
			{
				this.CreatePredefinedStraightRoomPillars();
			}
		}
		ConfigStatics.PrintIt(CreateWallPillar.currentRoom.ToString());
		ConfigStatics.PrintIt(lastPillar);
		// The room is ended onto the pillar at index lastPillar; 0 closes it on the first pillar.
		// If no pillar has that index, RoomEnd is not called.
		if (lastPillar == 0)
		{
			this.RoomEnd(this.newRoom.FirstPillar());
		}
		else
		{
			int num = 0;
			foreach (Pillar other in this.newRoom.pillars)
			{
				if (num == lastPillar)
				{
					this.RoomEnd(other);
					break;
				}
				num++;
			}
		}
		return result;
	}

	/// <summary>
	/// Builds a run of walls off an existing pillar and ends onto it. Feet are converted by ×0.3048
	/// with no 0.4 added. The first wall starts along the pillar's +forward at distance x × the
	/// first step's fraction. Example: x=40 in feet gives 12.192, and a 0.5 step starts 6.096 from
	/// the pillar.
	/// </summary>
	private Room CreatePredefinedRoom(CreateWallPillar.WallDirection[] walldet, Vector2 distance, Pillar lastPillar, bool reverse = false)
	{
		if (productInfopannel.measurementUnit != "mt")
		{
			distance.x = distance.x * 0.3048f;
			distance.y = distance.y * 0.3048f;
		}
		this.offset = lastPillar.transform.position - -lastPillar.transform.forward.normalized * (distance.x * walldet[0].distancePercent);
		CreateWallPillar.snapOnOff = false;
		this.CreateNewRoom(false);
		Room result = this.newRoom;
		Pillar pillar = null;
		for (int i = 0; i < walldet.Length; i++)
		{
			pillar = CreateWallPillar.currentRoom.pillars.Last.Previous.Value;
			switch (walldet[i].wallDirection)
			{
			case CreateWallPillar.Direction.Left:
				this.offset = pillar.transform.position - -pillar.transform.forward.normalized * (distance.x * walldet[i].distancePercent);
				break;
			case CreateWallPillar.Direction.Right:
				this.offset = -pillar.transform.forward.normalized * (distance.x * walldet[i].distancePercent) + pillar.transform.position;
				break;
			case CreateWallPillar.Direction.Up:
				this.offset = pillar.transform.right.normalized * (distance.y * walldet[i].distancePercent) + pillar.transform.position;
				break;
			case CreateWallPillar.Direction.Down:
				this.offset = pillar.transform.position - pillar.transform.right.normalized * (distance.y * walldet[i].distancePercent);
				break;
			}
			if (i == walldet.Length - 1)
			{
				this.SetStraightPillarPosition();
				this.SetSnap();
				this.MoveStraightPillar();
				if (CreateWallPillar.currentWall != null && this.lastWall != null)
				{
					this.SetVertexWeldObj(CreateWallPillar.currentWall, this.lastWall, false);
				}
			}
			else
			{
				this.CreatePredefinedStraightRoomPillars();
			}
		}
		this.RoomEnd(lastPillar);
		return result;
	}

	/// <summary>
	/// Starts, but does not finish, a room at the first saved pillar's position with snapping off.
	/// The room is returned still being drawn, and snapping is not restored.
	/// </summary>
	public Room CreateSavedRoom(SaveXML.SaveRoom r, SaveXML.SaveRoomNewLocal sr)
	{
		Vector3 vector = new Vector3(r.pillars[0].transform.position.x, r.pillars[0].transform.position.y, r.pillars[0].transform.position.z);
		CreateWallPillar.snapOnOff = false;
		this.offset = vector;
		this.CreateNewRoom(true);
		Room result = this.newRoom;
		return result;
	}

	/// <summary>
	/// Turns snapping off and returns whatever room this instance last built, without creating one.
	/// </summary>
	public Room CreateSavedRoom(SaveXML.SaveRoomNewLocal sr)
	{
		CreateWallPillar.snapOnOff = false;
		Room result = this.newRoom;
		return result;
	}

	/// <summary>
	/// Starts a room at the first saved pillar with snapping off. The loop only reassigns offset to
	/// each following saved pillar, ending at pillar walls.Count, which needs at least
	/// walls.Count+1 saved pillars. A closed save ends onto the first pillar; otherwise the room is
	/// filed as open.
	/// </summary>
	public Room CreateSavedConnectedRooms(SaveXML.SaveRoom r)
	{
		bool isClosed = r.isClosed;
		Vector3 vector = new Vector3(r.pillars[0].transform.position.x, r.pillars[0].transform.position.y, r.pillars[0].transform.position.z);
		bool flag = CreateWallPillar.snapOnOff;
		CreateWallPillar.snapOnOff = false;
		this.offset = vector;
		this.CreateNewRoom(true);
		Room result = this.newRoom;
		for (int i = 0; i < r.walls.Count; i++)
		{
			this.offset = new Vector3(r.pillars[i + 1].transform.position.x, r.pillars[i + 1].transform.position.y, r.pillars[i + 1].transform.position.z);
		}
		ConfigStatics.PrintIt(CreateWallPillar.currentRoom.ToString());
		if (isClosed)
		{
			this.ClosedRoomEnd(this.newRoom.FirstPillar());
		}
		else
		{
			this.EndOpenRoom();
		}
		CreateWallPillar.snapOnOff = flag;
		return result;
	}

	/// <summary>
	/// Rebuilds a room over the positions of an existing one. It starts at its first pillar, then
	/// visits pillar i+1 for each wall i, and closes onto the new first pillar. Pillars are copied
	/// before drawing starts. The room needs at least walls.Count+1 pillars, or array[i+1] throws.
	/// With no walls only the starting wall is made.
	/// </summary>
	public Room CreateDuplicateRoom(Room existingRoom)
	{
		Pillar[] array = new Pillar[existingRoom.pillars.Count];
		existingRoom.pillars.CopyTo(array, 0);
		bool flag = CreateWallPillar.snapOnOff;
		CreateWallPillar.snapOnOff = false;
		this.offset = existingRoom.pillars.First.Value.transform.position;
		this.CreateNewRoom(false);
		Room result = this.newRoom;
		for (int i = 0; i < existingRoom.walls.Count; i++)
		{
			this.offset = array[i + 1].transform.position;
			if (i == existingRoom.walls.Count - 1)
			{
				this.SetPillarPosition();
				this.SetSnap();
				this.MovePillar();
			}
			else
			{
				this.CreatePredefinedRoomPillars();
			}
		}
		int num = 0;
		ConfigStatics.PrintIt(CreateWallPillar.currentRoom.ToString());
		ConfigStatics.PrintIt(num);
		// num is 0 here, so the copy is always closed onto its first pillar.
		if (num == 0)
		{
			this.RoomEnd(this.newRoom.FirstPillar());
		}
		CreateWallPillar.snapOnOff = flag;
		return result;
	}

	/// <summary>
	/// Same rebuild from separate pillar and wall lists; existingPillars needs walls.Count+1
	/// entries, or the indexer throws ArgumentOutOfRangeException.
	/// </summary>
	public Room CreateDuplicateRoom(List<Pillar> existingPillars, List<Wall> existingWalls)
	{
		bool flag = CreateWallPillar.snapOnOff;
		CreateWallPillar.snapOnOff = false;
		this.offset = existingPillars[0].transform.position;
		this.CreateNewRoom(false);
		Room result = this.newRoom;
		for (int i = 0; i < existingWalls.Count; i++)
		{
			this.offset = existingPillars[i + 1].transform.position;
			if (i == existingWalls.Count - 1)
			{
				this.SetPillarPosition();
				this.SetSnap();
				this.MovePillar();
			}
			else
			{
				this.CreatePredefinedRoomPillars();
			}
		}
		int num = 0;
		ConfigStatics.PrintIt(CreateWallPillar.currentRoom.ToString());
		ConfigStatics.PrintIt(num);
		if (num == 0)
		{
			this.RoomEnd(this.newRoom.FirstPillar());
		}
		CreateWallPillar.snapOnOff = flag;
		return result;
	}

	/// <summary>
	/// One free-placement step for builders: move the free pillar to offset, snap it, weld the last
	/// two walls, then grow the next wall from it. New walls are not recorded for undo.
	/// </summary>
	private void CreatePredefinedRoomPillars()
	{
		this.SetPillarPosition();
		this.MovePillar();
		this.SetSnap();
		if (CreateWallPillar.currentWall != null && this.lastWall != null)
		{
			this.SetVertexWeldObj(CreateWallPillar.currentWall, this.lastWall, false);
		}
		this.createWall(this.lastPillar.transform, false);
	}

	/// <summary>
	/// Axis-locked builder step; SetStraightPillarPosition already calls SetSnap, so no separate
	/// snap call is needed.
	/// </summary>
	private void CreatePredefinedStraightRoomPillars()
	{
		this.SetStraightPillarPosition();
		this.MoveStraightPillar();
		if (CreateWallPillar.currentWall != null && this.lastWall != null)
		{
			this.SetVertexWeldObj(CreateWallPillar.currentWall, this.lastWall, false);
		}
		this.createWall(this.lastPillar.transform, false);
	}

	/// <summary>
	/// Draws a preset run of walls from the selected pillar, but only when the selected wall
	/// belongs to at most one room. With two or more rooms it restores snapping and returns, and
	/// with none list[0] throws. Shape 0 fills three of its four steps. The fourth keeps the
	/// defaults, Left at the full distance, because Left is the enum's zero value.
	/// </summary>
	public void PredefinedCurvedWalls(int shapeType, float distance)
	{
		bool flag = CreateWallPillar.snapOnOff;
		CreateWallPillar.snapOnOff = false;
		ConfigStatics.PrintIt(DetectWallCollision.currentlySelected.RoomsList().Count);
		CreateWallPillar.WallDirection[] walldet;
		List<Room> list = DetectWallCollision.currentlySelected.RoomsList();
		if (list.Count > 1)
		{
			CreateWallPillar.snapOnOff = flag;
			return;
		}
		ConfigStatics.PrintIt(list.Count);
		Room room = list[0];
		switch (shapeType)
		{
		case 0:
			walldet = new CreateWallPillar.WallDirection[4];
			for (int i = 0; i < walldet.Length; i++)
			{
				walldet[i] = new CreateWallPillar.WallDirection();
			}
			walldet[0].SetValues(CreateWallPillar.Direction.Up, 1f);
			walldet[1].SetValues(CreateWallPillar.Direction.Right, 1f);
			walldet[2].SetValues(CreateWallPillar.Direction.Down, 1f);
			this.CreatePredefinedCurvedWall(walldet, distance, 0);
			break;
		case 1:
			walldet = new CreateWallPillar.WallDirection[8];
			for (int j = 0; j < walldet.Length; j++)
			{
				walldet[j] = new CreateWallPillar.WallDirection();
			}
			walldet[0].SetValues(CreateWallPillar.Direction.Right, 1f);
			walldet[1].SetValues(CreateWallPillar.Direction.Down, 0.335f);
			walldet[2].SetValues(CreateWallPillar.Direction.Right, 0.335f);
			walldet[3].SetValues(CreateWallPillar.Direction.Down, 0.33f);
			walldet[4].SetValues(CreateWallPillar.Direction.Left, 0.335f);
			walldet[5].SetValues(CreateWallPillar.Direction.Down, 0.335f);
			walldet[6].SetValues(CreateWallPillar.Direction.Left, 1f);
			walldet[7].SetValues(CreateWallPillar.Direction.Up, 1f);
			this.CreatePredefinedCurvedWall(walldet, distance, 0);
			break;
		case 2:
			walldet = new CreateWallPillar.WallDirection[8];
			for (int k = 0; k < walldet.Length; k++)
			{
				walldet[k] = new CreateWallPillar.WallDirection();
			}
			walldet[0].SetValues(CreateWallPillar.Direction.Down, 0.335f);
			walldet[1].SetValues(CreateWallPillar.Direction.Left, 0.335f);
			walldet[2].SetValues(CreateWallPillar.Direction.Down, 0.33f);
			walldet[3].SetValues(CreateWallPillar.Direction.Right, 0.335f);
			walldet[4].SetValues(CreateWallPillar.Direction.Down, 0.335f);
			walldet[5].SetValues(CreateWallPillar.Direction.Right, 1f);
			walldet[6].SetValues(CreateWallPillar.Direction.Up, 1f);
			walldet[7].SetValues(CreateWallPillar.Direction.Left, 1f);
			this.CreatePredefinedCurvedWall(walldet, distance, 0);
			break;
		case 3:
			walldet = new CreateWallPillar.WallDirection[6];
			for (int l = 0; l < walldet.Length; l++)
			{
				walldet[l] = new CreateWallPillar.WallDirection();
			}
			walldet[0].SetValues(CreateWallPillar.Direction.Right, 0.5f);
			walldet[1].SetValues(CreateWallPillar.Direction.Down, 0.5f);
			walldet[2].SetValues(CreateWallPillar.Direction.Left, 1f);
			walldet[3].SetValues(CreateWallPillar.Direction.Up, 1f);
			walldet[4].SetValues(CreateWallPillar.Direction.Right, 1f);
			walldet[5].SetValues(CreateWallPillar.Direction.Down, 0.5f);
			this.CreatePredefinedCurvedWall(walldet, distance, 1);
			break;
		case 4:
			walldet = new CreateWallPillar.WallDirection[6];
			for (int m = 0; m < walldet.Length; m++)
			{
				walldet[m] = new CreateWallPillar.WallDirection();
			}
			walldet[0].SetValues(CreateWallPillar.Direction.Right, 0.5f);
			walldet[1].SetValues(CreateWallPillar.Direction.Down, 0.5f);
			walldet[2].SetValues(CreateWallPillar.Direction.Right, 0.5f);
			walldet[3].SetValues(CreateWallPillar.Direction.Down, 0.5f);
			walldet[4].SetValues(CreateWallPillar.Direction.Left, 1f);
			walldet[5].SetValues(CreateWallPillar.Direction.Up, 1f);
			this.CreatePredefinedCurvedWall(walldet, distance, 0);
			break;
		case 5:
			walldet = new CreateWallPillar.WallDirection[6];
			for (int n = 0; n < walldet.Length; n++)
			{
				walldet[n] = new CreateWallPillar.WallDirection();
			}
			walldet[0].SetValues(CreateWallPillar.Direction.Down, 0.5f);
			walldet[1].SetValues(CreateWallPillar.Direction.Right, 0.5f);
			walldet[2].SetValues(CreateWallPillar.Direction.Down, 0.5f);
			walldet[3].SetValues(CreateWallPillar.Direction.Right, 0.5f);
			walldet[4].SetValues(CreateWallPillar.Direction.Up, 1f);
			walldet[5].SetValues(CreateWallPillar.Direction.Left, 1f);
			this.CreatePredefinedCurvedWall(walldet, distance, 0);
			break;
		}
		CreateWallPillar.snapOnOff = flag;
	}

	/// <summary>
	/// Starts from Pillar.currentlySelected, which must be set. Unlike CreatePredefinedRoom, steps
	/// move offset along world axes and add up from the cursor point: Left +z, Right −z, Up +x,
	/// Down −x. Example: distance 2 with Up at 1 adds 2 to x.
	/// </summary>
	private void CreatePredefinedCurvedWall(CreateWallPillar.WallDirection[] walldet, float distance, int lastPillar = 0)
	{
		this.offsetMousePos = Input.mousePosition;
		this.offset = CreateWallPillar.gridcam.ScreenToWorldPoint(this.offsetMousePos);
		this.CreateNewRoomWithBackPillar(false);
		for (int i = 0; i < walldet.Length; i++)
		{
			switch (walldet[i].wallDirection)
			{
			case CreateWallPillar.Direction.Left:
				this.offset = new Vector3(this.offset.x, this.offset.y, this.offset.z + distance * walldet[i].distancePercent);
				break;
			case CreateWallPillar.Direction.Right:
				this.offset = new Vector3(this.offset.x, this.offset.y, this.offset.z - distance * walldet[i].distancePercent);
				break;
			case CreateWallPillar.Direction.Up:
				this.offset = new Vector3(this.offset.x + distance * walldet[i].distancePercent, this.offset.y, this.offset.z);
				break;
			case CreateWallPillar.Direction.Down:
				this.offset = new Vector3(this.offset.x - distance * walldet[i].distancePercent, this.offset.y, this.offset.z);
				break;
			}
			if (i == walldet.Length - 1)
			{
				this.SetPillarPosition();
				this.SetSnap();
				this.MovePillar();
			}
			else
			{
				this.CreatePredefinedCurvedWallPillars();
			}
		}
		// The last wall is added to the room again before the room is ended on pillar index
		// lastPillar, as in CreatePredefinedRoom.
		CreateWallPillar.currentRoom.AddWalls(CreateWallPillar.currentWall);
		ConfigStatics.PrintIt(lastPillar);
		if (lastPillar == 0)
		{
			this.RoomEnd(this.newRoom.FirstPillar());
		}
		else
		{
			int num = 0;
			foreach (Pillar other in this.newRoom.pillars)
			{
				if (num == lastPillar)
				{
					this.RoomEnd(other);
					break;
				}
				num++;
			}
		}
	}

	private void CreatePredefinedCurvedWallPillars()
	{
		this.SetPillarPosition();
		this.SetSnap();
		this.MovePillar();
		this.createWall(this.lastPillar.transform, false);
	}

	/// <summary>
	/// Moves a room into OpenRooms and shows the dimensions of each wall. The room is first taken
	/// out of both room lists, so one earlier entry is removed and the room is not listed as both
	/// open and closed.
	/// </summary>
	public static void AddOpenRooms(Room removedPillarRoom)
	{
		CreateWallPillar.RemoveRoomFromOtherLists(removedPillarRoom);
		CreateWallPillar.OpenRooms.Add(removedPillarRoom);
		if (removedPillarRoom.walls != null && removedPillarRoom.walls.Count > 0)
		{
			using (LinkedList<Wall>.Enumerator enumerator = removedPillarRoom.walls.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Wall wall = enumerator.Current;
					wall.AutoShowHideDimensions(true);
				}
			}
		}
	}

	/// <summary>
	/// Unlinks the room from every registered pillar in both directions and clears its walls. Its
	/// floor and label objects are destroyed, and the room is kept once in DeletedRooms.
	/// </summary>
	public static void AddDeletedRooms(Room removedPillarRoom)
	{
		CreateWallPillar.RemoveRoomFromOtherLists(removedPillarRoom);
		CreateWallPillar.RoomsMaster.Remove(removedPillarRoom);
		foreach (Pillar pillar in CreateWallPillar.PillarsMaster.Values)
		{
			pillar.rooms.Remove(removedPillarRoom);
			removedPillarRoom.JustRemovePillarFromRoom(pillar);
		}
		removedPillarRoom.walls.Clear();
		if (removedPillarRoom.floor != null)
		{
			UnityEngine.Object.Destroy(removedPillarRoom.floor);
		}
		if (removedPillarRoom.labelTextMesh != null)
		{
			UnityEngine.Object.Destroy(removedPillarRoom.labelTextMesh);
		}
		if (!CreateWallPillar.DeletedRooms.Contains(removedPillarRoom))
		{
			CreateWallPillar.DeletedRooms.Add(removedPillarRoom);
		}
	}

	/// <summary>
	/// Moves a room into Rooms. Normally each wall shows its dimensions for this room. After a
	/// preset build the room's dimensions are hidden instead. The return inside the using block
	/// exits after the wall loop, so only the preset case reaches the last line.
	/// </summary>
	public static void AddClosedRooms(Room addRoom)
	{
		CreateWallPillar.RemoveRoomFromOtherLists(addRoom);
		CreateWallPillar.Rooms.Add(addRoom);
		if (!CreateWallPillar.isPredefinedRoom)
		{
			using (LinkedList<Wall>.Enumerator enumerator = addRoom.walls.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Wall wall = enumerator.Current;
					wall.AutoShowHideDimensions(true, addRoom);
				}
				return;
			}
		}
		addRoom.ShowHideRoomDimensions(false, false);
	}

	private static void RemoveRoomFromOtherLists(Room removeRoom)
	{
		CreateWallPillar.OpenRooms.Remove(removeRoom);
		CreateWallPillar.Rooms.Remove(removeRoom);
	}

	/// <summary>
	/// Collects walls by walking every pillar in PillarsMaster. A wall shared by two pillars is
	/// added once because of the Contains check, and a wall on no registered pillar is not found.
	/// </summary>
	public static List<Wall> GetAllWalls()
	{
		List<Wall> list = new List<Wall>();
		foreach (KeyValuePair<string, Pillar> keyValuePair in CreateWallPillar.PillarsMaster)
		{
			foreach (Wall wall in keyValuePair.Value.wallObj)
			{
				if (!list.Contains(wall))
				{
					list.Add(wall);
				}
			}
		}
		return list;
	}

	public static List<GameObject> GetAllDimensions()
	{
		List<GameObject> list = new List<GameObject>();
		List<Wall> allWalls = CreateWallPillar.GetAllWalls();
		foreach (Wall wall in allWalls)
		{
			if (wall.DimensionsLeft != null)
			{
				list.Add(wall.DimensionsLeft);
			}
			if (wall.DimensionsRight != null)
			{
				list.Add(wall.DimensionsRight);
			}
		}
		return list;
	}

	/// <summary>
	/// Returns the first room in RoomsMaster with that name, or null.
	/// </summary>
	public static Room FindInRoomMaster(string liesinRoom)
	{
		foreach (Room room in CreateWallPillar.RoomsMaster)
		{
			if (room.room_name == liesinRoom)
			{
				return room;
			}
		}
		return null;
	}

	private void SetVertexWeldObj(Wall wall1, Wall wall2, bool endmeet = false)
	{
		// Welding is handed to the lastweld component on the GUI camera; the final 2 is the number
		// of walls meeting at the joint.
		mousePointer.guiCamera.GetComponent<lastweld>().AddWeldGobj(wall1, wall2, endmeet, 2);
	}

	/// <summary>
	/// First welds every connected pair among all walls, counting each joint as two walls. Then, at
	/// each pillar, it sorts the walls by the distance of their MainWall from the first wall's
	/// MainWall and welds neighbours. With more than two walls it also welds last to first.
	/// Example: sorted a,c,b gives a–c, c–b and b–a, each with count 3. A pillar with no walls does
	/// nothing.
	/// </summary>
	public static void WeldAllWalls(object obj, bool isPillar = false)
	{
		List<Wall> allWalls = CreateWallPillar.GetAllWalls();
		for (int i = 0; i < allWalls.Count - 1; i++)
		{
			for (int j = i + 1; j < allWalls.Count; j++)
			{
				if (i != j)
				{
					if (allWalls[i].IsConnectedTo(allWalls[j]))
					{
						allWalls[i].Weld(allWalls[j], 2);
					}
				}
			}
		}
		using (Dictionary<string, Pillar>.ValueCollection.Enumerator enumerator = CreateWallPillar.PillarsMaster.Values.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Pillar pillar = enumerator.Current;
				allWalls = (from x in pillar.wallObj
				orderby Vector3.Distance(x.MainWall.position, pillar.wallObj[0].MainWall.position)
				select x).ToList<Wall>();
				for (int i = 0; i < allWalls.Count - 1; i++)
				{
					allWalls[i].Weld(allWalls[i + 1], pillar.wallObj.Count);
				}
				if (pillar.wallObj.Count > 2)
				{
					allWalls[allWalls.Count - 1].Weld(allWalls[0], pillar.wallObj.Count);
				}
			}
		}
	}

	/// <summary>
	/// Only the pairwise pass of WeldAllWalls, without the per-pillar ring.
	/// </summary>
	public static void WeldAllWalls_Old(object obj, bool isPillar = false)
	{
		List<Wall> allWalls = CreateWallPillar.GetAllWalls();
		for (int i = 0; i < allWalls.Count - 1; i++)
		{
			for (int j = i + 1; j < allWalls.Count; j++)
			{
				if (i != j)
				{
					if (allWalls[i].IsConnectedTo(allWalls[j]))
					{
						allWalls[i].Weld(allWalls[j], 2);
					}
				}
			}
		}
	}

	/// <summary>
	/// The per-pillar pass of WeldAllWalls for one pillar. It is used when a new room starts from a
	/// pillar that already has walls.
	/// </summary>
	private void WeldAllWallsOfPillar(Pillar p)
	{
		List<Wall> list = (from x in p.wallObj
		orderby Vector3.Distance(x.MainWall.position, p.wallObj[0].MainWall.position)
		select x).ToList<Wall>();
		for (int i = 0; i < list.Count - 1; i++)
		{
			list[i].Weld(list[i + 1], p.wallObj.Count);
		}
		if (p.wallObj.Count > 2)
		{
			list[list.Count - 1].Weld(list[0], p.wallObj.Count);
		}
	}

	/// <summary>
	/// Sets up shared state before drawing: camera, grid, default snapping and the free-placement
	/// tool. The pillar registry and all room lists are replaced with new empty ones, so earlier
	/// contents are dropped.
	/// </summary>
	public void Initialize()
	{
		CreateWallPillar.gridcam = mousePointer.gridCam;
		CreateWallPillar.grid = GameObject.Find("Rectangular Grid").GetComponent<GridFramework.Grids.RectGrid>();
		CreateWallPillar.snapOnOff = true;
		CreateWallPillar.dragTool = false;
		CreateWallPillar.vertexTool = true;
		CreateWallPillar.StraightVertexTool = false;
		CreateWallPillar.PillarsMaster = new Dictionary<string, Pillar>();
		CreateWallPillar.Rooms = new List<Room>();
		CreateWallPillar.OpenRooms = new List<Room>();
		CreateWallPillar.DeletedRooms = new List<Room>();
		CreateWallPillar.RoomsMaster = new List<Room>();
		CreateWallPillar.goObjToDetectCollision = (UnityEngine.Object.Instantiate(Resources.Load("pillar")) as GameObject);
		CreateWallPillar.goObjToDetectCollision.SetActive(false);
	}

	/// <summary>
	/// Scales each wall's dimensions by scaleFactor; its openings use
	/// cameraZoom.scaleDimensionFactor instead of the argument.
	/// </summary>
	public static void ScaleAllDimensions(Vector3 scaleFactor)
	{
		List<Wall> allWalls = CreateWallPillar.GetAllWalls();
		foreach (Wall wall in allWalls)
		{
			wall.ScaleDimensions(scaleFactor);
			foreach (WallOpening wallOpening in wall.myWallOpenings)
			{
				wallOpening.ScaleDimensions(cameraZoom.scaleDimensionFactor);
			}
		}
	}

	/// <summary>
	/// Labels are scaled only while the 3D camera is off. If the 3D camera is on, or any closed
	/// room hides its label, labels and dimensions of all closed and open rooms are hidden.
	/// Otherwise only the open rooms' ones are shown.
	/// </summary>
	public static void ScaleAllRoomLabels(Vector3 scaleFactor)
	{
		CreateWallPillar.anyroomhide = false;
		if (mousePointer._3dcam.enabled)
		{
			CreateWallPillar.anyroomhide = true;
		}
		else
		{
			CreateWallPillar.anyroomhide = false;
			foreach (Room room in CreateWallPillar.Rooms)
			{
				room.ScaleLabel(scaleFactor);
				if (!room.showLabel)
				{
					CreateWallPillar.anyroomhide = true;
				}
			}
		}
		if (CreateWallPillar.anyroomhide)
		{
			foreach (Room room2 in CreateWallPillar.Rooms)
			{
				room2.ShowHideLabelAndDimensions(false);
			}
			using (List<Room>.Enumerator enumerator = CreateWallPillar.OpenRooms.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Room room3 = enumerator.Current;
					room3.ShowHideLabelAndDimensions(false);
				}
				return;
			}
		}
		foreach (Room room4 in CreateWallPillar.OpenRooms)
		{
			room4.ShowHideLabelAndDimensions(true);
		}
	}

	public static void EnableAllCeilingsCollider(bool show)
	{
		foreach (Room room in CreateWallPillar.Rooms)
		{
			room.EnableCeilingCollider(show);
		}
	}

	/// <summary>
	/// Sets convex on the ceiling colliders of closed rooms and on every ceiling listed in
	/// DrawLine76.
	/// </summary>
	public static void EnableAllCeilingtoConvex(bool show)
	{
		foreach (Room room in CreateWallPillar.Rooms)
		{
			room.EnableCeilingConvexCollider(show);
		}
		foreach (Ceiling_New ceiling in mousePointer.newGlobalCam.GetComponent<DrawLine76>().ceilNewList)
		{
			ceiling.GetComponent<MeshCollider>().convex = show;
		}
	}

	/// <summary>
	/// Sets the point the next pillar placement will use; Update overwrites it from the mouse on
	/// the next frame.
	/// </summary>
	public void changeOffset(Vector3 pos)
	{
		this.offset = pos;
	}

	/// <summary>
	/// Builds or updates a box at a pillar that fills the corner between its first two walls. Its
	/// width and depth come from the distances from the pillar to wall A's backLeftUp and wall B's
	/// BackRightUp corners, and its height from wall B's corner heights. A pillar with fewer than
	/// two walls only gets the box moved onto it.
	/// </summary>
	public void CreateFillCube(Pillar InPillar, GameObject InOBj = null, bool isLastWall = false)
	{
		MonoBehaviour.print(" InPillar.name  " + InPillar.name);
		// With no box given, a cube primitive is made and stored as the pillar's joinedMesh.
		if (InOBj == null)
		{
			MonoBehaviour.print("null create");
			InOBj = GameObject.CreatePrimitive(PrimitiveType.Cube);
			InOBj.transform.position = InPillar.transform.position;
			InPillar.joinedMesh = InOBj;
		}
		else
		{
			InOBj.transform.position = InPillar.transform.position;
		}
		if (InPillar.wallObj.Count <= 1)
		{
			return;
		}
		Wall wall = InPillar.wallObj[0];
		Wall wall2 = InPillar.wallObj[1];
		if (isLastWall)
		{
			wall = InPillar.wallObj[0];
			wall2 = InPillar.wallObj[1];
		}
		Vector3 position = wall.backLeftUp.transform.position;
		Vector3 position3 = wall2.BackRightUp.transform.position;
		Vector3 position4 = wall2.BackRightDown.transform.position;
		MonoBehaviour.print(string.Concat(new string[]
		{
			"WallA   ",
			wall.name,
			"  WallB  ",
			wall2.name
		}));
		InOBj.transform.position = new Vector3(InPillar.transform.position.x, (position3.y + position4.y) / 2f, InPillar.transform.position.z);
		MeshFilter component = InOBj.GetComponent<MeshFilter>();
		// Reading MeshFilter.mesh gives this object its own mesh instance. Clear empties it so the
		// new arrays replace the cube's data, and the bounds are recomputed at the end.
		Mesh mesh = component.mesh;
		mesh.Clear();
		// Distances are measured on x, from absolute values rounded to 3 decimals. Example: pillar
		// x 2.0, A corner 2.1 and B corner 2.3 give num4 0.1 and num5 0.3.
		float num = Mathf.Abs((float)Math.Round((double)position.x, 3, MidpointRounding.AwayFromZero));
		float num2 = Mathf.Abs((float)Math.Round((double)position3.x, 3, MidpointRounding.AwayFromZero));
		float num3 = Mathf.Abs((float)Math.Round((double)InPillar.transform.position.x, 3, MidpointRounding.AwayFromZero));
		float num4 = num - num3;
		float num5 = num2 - num3;
		// If a corner's y rotation is not about 0 or 180, that wall runs along x. The distance is
		// then measured on z instead and the box is turned 90° about y.
		if (Mathf.RoundToInt(wall.backLeftUp.transform.eulerAngles.y) != 0)
		{
			if (Mathf.Abs(wall.backLeftUp.transform.eulerAngles.y) != 180f)
			{
				MonoBehaviour.print("Going 0   " + wall.backLeftUp.transform.eulerAngles.y);
				num = Mathf.Abs((float)Math.Round((double)position.z, 3, MidpointRounding.AwayFromZero));
				num2 = Mathf.Abs((float)Math.Round((double)position3.z, 3, MidpointRounding.AwayFromZero));
				num3 = Mathf.Abs((float)Math.Round((double)InPillar.transform.position.z, 3, MidpointRounding.AwayFromZero));
				MonoBehaviour.print("AleftUpAbs " + num);
				num4 = Mathf.Abs(num - num3);
				MonoBehaviour.print(" ABackLeftTOPillar  " + num4);
				InOBj.transform.eulerAngles = new Vector3(InOBj.transform.eulerAngles.x, 90f, InOBj.transform.eulerAngles.z);
			}
		}
		if (Mathf.RoundToInt(wall2.BackRightUp.transform.eulerAngles.y) != 0)
		{
			if (Mathf.Abs(wall2.BackRightUp.transform.eulerAngles.y) != 180f)
			{
				MonoBehaviour.print(string.Concat(new object[]
				{
					"Going 0 ",
					wall2.BackRightUp.transform.eulerAngles.y,
					"   Wall Nme ",
					wall2.WallName
				}));
				num = Mathf.Abs((float)Math.Round((double)position.z, 3, MidpointRounding.AwayFromZero));
				num2 = Mathf.Abs((float)Math.Round((double)position3.z, 3, MidpointRounding.AwayFromZero));
				num3 = Mathf.Abs((float)Math.Round((double)InPillar.transform.position.z, 3, MidpointRounding.AwayFromZero));
				MonoBehaviour.print("BRightUpAbs " + num2);
				num5 = Mathf.Abs(num2 - num3);
				MonoBehaviour.print(" BBackRightUpTOPillar  " + num5);
				InOBj.transform.eulerAngles = new Vector3(InOBj.transform.eulerAngles.x, 90f, InOBj.transform.eulerAngles.z);
			}
		}
		float num6 = Mathf.Abs((float)Math.Round((double)num4, 2, MidpointRounding.AwayFromZero));
		float num7 = Mathf.Abs((float)Math.Round((double)num5, 2, MidpointRounding.AwayFromZero));
		// Defaults: depth is half of B's distance and width is twice A's. With num4 0.1 and num5
		// 0.3, the depth is 0.15 and the width 0.2.
		float num8 = Mathf.Abs(num5 / 2f);
		float num9 = Mathf.Abs(num4) * 2f;
		MonoBehaviour.print("RoundedBRightPillarUp  " + num7 + " RoundedABackLeftUpPillar  " + num6);
		if (num5 + 0.1f > num4)
		{
			num8 = Mathf.Abs(num5 / 2f);
			num9 = Mathf.Abs(num4) * 2f;
		}
		else if (num5 + 0.1f > num4)
		{
			num8 = Mathf.Abs(num5 * 2f);
			num9 = Mathf.Abs(num4) / 2f;
		}
		// For the last wall the axes swap: width is twice B's distance and depth twice A's, so 0.6
		// and 0.2 in the example.
		if (isLastWall)
		{
			num9 = Mathf.Abs(num5 * 2f);
			num8 = Mathf.Abs(num4) * 2f;
			MonoBehaviour.print(string.Concat(new object[]
			{
				" ==last wall==l;    length  ",
				num9,
				"  height",
				num8
			}));
		}
		// Height is the vertical span of wall B's right edge; the box was centred at the middle of
		// that span above.
		float num12 = position3.y - position4.y;
		MonoBehaviour.print(string.Concat(new object[]
		{
			"OrgnalPillar ",
			InPillar.transform.position.z,
			"Orignal Left Up   ",
			position.z,
			"  orignal Bright up  ",
			position3.z
		}));
		MonoBehaviour.print(string.Concat(new object[]
		{
			"Pillar Abs Pos  ",
			num3,
			"  AleftUpAbs   ",
			num,
			"  BRightUpAbs  ",
			num2
		}));
		MonoBehaviour.print("==Distance BackLeftUp  to Pillar==  " + num4);
		MonoBehaviour.print("Distance B BackRight up  " + num5);
		// The eight corners of a box of width num9, height num12 and depth num8, centred on the
		// object.
		Vector3 vector = new Vector3(-num9 * 0.5f, -num12 * 0.5f, num8 * 0.5f);
		Vector3 vector2 = new Vector3(num9 * 0.5f, -num12 * 0.5f, num8 * 0.5f);
		Vector3 vector3 = new Vector3(num9 * 0.5f, -num12 * 0.5f, -num8 * 0.5f);
		Vector3 vector4 = new Vector3(-num9 * 0.5f, -num12 * 0.5f, -num8 * 0.5f);
		Vector3 vector5 = new Vector3(-num9 * 0.5f, num12 * 0.5f, num8 * 0.5f);
		Vector3 vector6 = new Vector3(num9 * 0.5f, num12 * 0.5f, num8 * 0.5f);
		Vector3 vector7 = new Vector3(num9 * 0.5f, num12 * 0.5f, -num8 * 0.5f);
		Vector3 vector8 = new Vector3(-num9 * 0.5f, num12 * 0.5f, -num8 * 0.5f);
		// 24 vertices, four per face, so each face gets its own flat normal and full UV square.
		// The faces come in order: bottom, left, forward, back, right, top.
		Vector3[] vertices = new Vector3[]
		{
			vector,
			vector2,
			vector3,
			vector4,
			vector8,
			vector5,
			vector,
			vector4,
			vector5,
			vector6,
			vector2,
			vector,
			vector7,
			vector8,
			vector4,
			vector3,
			vector6,
			vector7,
			vector3,
			vector2,
			vector8,
			vector7,
			vector6,
			vector5
		};
		Vector3 up = Vector3.up;
		Vector3 down = Vector3.down;
		Vector3 forward = Vector3.forward;
		Vector3 back = Vector3.back;
		Vector3 left = Vector3.left;
		Vector3 right = Vector3.right;
		Vector3[] normals = new Vector3[]
		{
			down,
			down,
			down,
			down,
			left,
			left,
			left,
			left,
			forward,
			forward,
			forward,
			forward,
			back,
			back,
			back,
			back,
			right,
			right,
			right,
			right,
			up,
			up,
			up,
			up
		};
		Vector2 vector9 = new Vector2(0f, 0f);
		Vector2 vector10 = new Vector2(1f, 0f);
		Vector2 vector11 = new Vector2(0f, 1f);
		Vector2 vector12 = new Vector2(1f, 1f);
		Vector2[] uv = new Vector2[]
		{
			vector12,
			vector11,
			vector9,
			vector10,
			vector12,
			vector11,
			vector9,
			vector10,
			vector12,
			vector11,
			vector9,
			vector10,
			vector12,
			vector11,
			vector9,
			vector10,
			vector12,
			vector11,
			vector9,
			vector10,
			vector12,
			vector11,
			vector9,
			vector10
		};
		// Two triangles per face: for each face starting at vertex b, (b+3, b+1, b) and (b+3, b+2,
		// b+1).
		int[] triangles = new int[]
		{
			3,
			1,
			0,
			3,
			2,
			1,
			7,
			5,
			4,
			7,
			6,
			5,
			11,
			9,
			8,
			11,
			10,
			9,
			15,
			13,
			12,
			15,
			14,
			13,
			19,
			17,
			16,
			19,
			18,
			17,
			23,
			21,
			20,
			23,
			22,
			21
		};
		mesh.vertices = vertices;
		mesh.normals = normals;
		mesh.uv = uv;
		mesh.triangles = triangles;
		mesh.RecalculateBounds();
	}

	/// <summary>
	/// One step of a preset: a direction and the fraction of the base distance to move, 1 by
	/// default.
	/// </summary>
	private class WallDirection
	{
		public CreateWallPillar.Direction wallDirection;

		public float distancePercent = 1f;

		public void SetValues(CreateWallPillar.Direction direction, float distance)
		{
			this.wallDirection = direction;
			this.distancePercent = distance;
		}
	}

	/// <summary>
	/// Directions for preset steps; each builder maps them to axes in its own way, and Left is the
	/// default value.
	/// </summary>
	public enum Direction
	{
		Left,
		Right,
		Up,
		Down
	}
}
