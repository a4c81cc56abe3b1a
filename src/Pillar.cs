/*
 * Models a pillar that serves as the end point of walls in a grid-based floor-plan editor: it
 * keeps the walls that end at it, the rooms it belongs to, and two name-keyed adjacency maps that
 * link it to neighbouring pillars through the shared wall. Unity mouse callbacks drive editing:
 * OnMouseDown records the start position and the cursor offset, OnMouseDrag moves and grid-snaps
 * the pillar while re-rotating walls and rebuilding room floors, and OnMouseUp reverts the move if
 * walls would cross, or else merges into an overlapping pillar or splits a wall underneath.
 * Merging moves walls, adjacency entries and room membership from the absorbed pillar to this one,
 * destroys it, then joins open rooms that end here. Static fields (isDragging, currentlySelected,
 * isMouseOver, collidedPillar) and CreateWallPillar's global collections are shared by every
 * pillar.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


public class Pillar : MonoBehaviour
{

	/// <summary>
	/// Shared by all pillars; set by OnMouseDrag and ForceMouseUp, cleared on left-button release
	/// and by TriggerStayFunction while the button is not being released.
	/// </summary>
	public static bool isDragging = false;
	/// <summary>
	/// Grid point of the cursor at the last OnMouseOver; Update and OnMouseExit compare it with the
	/// current offset to tell whether the mouse really moved away.
	/// </summary>
	private Vector3 lastMouseOverPosition = Vector3.zero;
	/// <summary>
	/// Last visible pillar under the cursor; cleared in OnMouseExit once the cursor has moved, and
	/// moved onto another pillar by CheckAndMergePillars1.
	/// </summary>
	public static Pillar currentlySelected;
	public string BFScolor = "WHITE";//used in BFS algorithm

	public static Pillar otherP;
	/// <summary>
	/// Set in Awake to this same component, so MyPillar and this are used interchangeably.
	/// </summary>
	private Pillar MyPillar;
	public bool currentDragging;
	public GameObject pillarLabelTextMesh;
	public string savedPillarName = string.Empty;
	/// <summary>
	/// Directed neighbours keyed by the neighbour's pillar_name; each VertexEdge names the
	/// neighbour and the wall joining them. Only AddAdjList on the calling pillar fills it, so a
	/// link appears on one side only.
	/// </summary>
	public Dictionary<string, VertexEdge> adjList;
	/// <summary>
	/// Undirected neighbours, filled on both ends by AddAdjList. Dictionary.Add throws on an
	/// existing key, which is why writers check ContainsKey before adding.
	/// </summary>
	public Dictionary<string, VertexEdge> adjListUndirected;
	public LinkedList<VertexEdge> dfsList;
	/// <summary>
	/// Walls having this pillar as wallBack or wallFront; AddWall does not reject duplicates.
	/// </summary>
	public List<Wall> wallObj;
	/// <summary>
	/// Rooms this pillar belongs to; may still hold rooms listed in CreateWallPillar.DeletedRooms,
	/// which GetNonDeletedRooms filters out.
	/// </summary>
	public List<Room> rooms;
	public bool isCollided = false;
	public bool dragTool=false;
	public GameObject joinedMesh;
	public bool islocked =false;
	public bool isRotated=false;
	private Transform thisTransform;
	/// <summary>
	/// Pillar position minus cursor grid point at mouse-down; OnMouseDrag adds it back so the
	/// pillar keeps its offset from the cursor instead of jumping onto it.
	/// </summary>
	private Vector3 offsetpos;
	public bool isSnapped = false;
	private RaycastHit hit;
	private Vector3 offset;
	private Collider thisCollider;
	private Renderer thisRenderer;
	private Vector3 offsetMousePos;
	private Vector3 lastPos;
	public LayerMask piallarLayerMask;
	public Vector3 snappedGridPos;
	public string pillar_name;
	private CreateWallPillar createWallPillarScript;
	/// <summary>
	/// Position at mouse-down, restored by OnMouseUp when the new position makes walls cross and
	/// stored in the undo record.
	/// </summary>
	private Vector3 beforeMouseUpPosition = Vector3.zero;
	/// <summary>
	/// does this pillar have a closed room;
	/// </summary>
	public bool HasAClosedRoom()
	{
		// True as soon as one of this pillar's rooms is in the closed-room list
		// CreateWallPillar.Rooms; an empty rooms list gives false.
		foreach(Room r in rooms)
		{
			if(CreateWallPillar.Rooms.Contains(r)) return true;
		}
		return false;
	}

	/// <summary>
	/// The name is the key in every adjacency map and in PillarsMaster, so it has to be set before
	/// the pillar is linked or registered.
	/// </summary>
	public string PillarName{
		set{
			pillar_name = value;
		}
		get{
			return pillar_name;
		}
	}

	
	// Use this for initialization
	void Awake()
	{
		// Collections are created in Awake, which Unity runs on instantiation, so AddWall, AddRoom
		// and AddAdjList work even when called before Start.
		wallObj = new List<Wall>();
		rooms = new List<Room>();
		MyPillar = this.GetComponent<Pillar>();
		// Update only turns global snapping on while isSnapped is true.
		isSnapped = true;
		adjList = new Dictionary<string, VertexEdge>();
		adjListUndirected = new Dictionary<string, VertexEdge>();
		dfsList = new LinkedList<VertexEdge>();
		thisTransform = transform;
	}



	void Start()
	{
		hit = new RaycastHit();
		thisCollider = this.GetComponent<Collider>();
		thisRenderer = this.GetComponent<Renderer>();
		// The optional label is a child text object raised 10 units above the pillar; its text is
		// the name with the word "pillar" removed, e.g. "pillar12" shows "12".
		if (ConfigStatics.ShowPillarLabel)
		{
			pillarLabelTextMesh = Instantiate(Resources.Load("RoomLabel")) as GameObject;
			TextMesh pillarNameText = pillarLabelTextMesh.GetComponent<TextMesh>();
			pillarNameText.text = pillar_name.Replace("pillar", string.Empty).Trim();
			pillarNameText.anchor = TextAnchor.LowerRight;
			pillarNameText.fontSize = 24;
			pillarLabelTextMesh.transform.parent = thisTransform;
			pillarLabelTextMesh.transform.position = new Vector3(thisTransform.position.x, thisTransform.position.y + 10f, thisTransform.position.z);
		}
		
		// The CreateWallPillar script reference is fetched from the GUI camera's productXmlParser;
		// OnMouseDown repeats the lookup if it is still null.
		if (createWallPillarScript == null)
		{
			createWallPillarScript = mousePointer.guiCamera.GetComponent<productXmlParser>().CreateWallPillarScript;
		}
	}

	/// <summary>
	/// Stores ve in both of this pillar's maps, then adds a mirror edge (pointing back here, same
	/// wall) only to the neighbour's undirected map. After A.AddAdjList(edge to B): A.adjList[B],
	/// A.adjListUndirected[B] and B.adjListUndirected[A] exist while B.adjList is unchanged.
	/// Existing entries are kept, never overwritten.
	/// </summary>
	public void AddAdjList(VertexEdge ve)
	{
		//if pillar already exists don't ad it again directed
		if (!adjList.ContainsKey(ve.ConnectedToPillar.pillar_name))
		{
			adjList.Add(ve.ConnectedToPillar.PillarName, ve);
		}
		//if pillar already exists don't ad it again undirected
		if (!adjListUndirected.ContainsKey(ve.ConnectedToPillar.pillar_name))
		{
			adjListUndirected.Add(ve.ConnectedToPillar.PillarName, ve);
		}
		//another vertex edge is made so ist accessible from both sides
		VertexEdge ve2 = new VertexEdge();
		ve2.ConnectedToPillar = this;
		ve2.ConnectedToWall = ve.ConnectedToWall;

		if (!(ve.ConnectedToPillar.adjListUndirected.ContainsKey(PillarName)))
		{
			ve.ConnectedToPillar.adjListUndirected.Add(PillarName, ve2);
		}
	}

	/// <summary>
	/// Returns two debug strings: [0] holds directed keys, ";;;;", then their wall names; [1] the
	/// same for the undirected map. Neighbours p1 via w1 and p2 via w2 give "p1, p2, ;;;;w1, w2, ".
	/// </summary>
	public List<string> PrintAdjLists()
	{
		List<string> listall = new List<string>();
		listall.Add(string.Empty);
		listall.Add(string.Empty);
		foreach (KeyValuePair<string, VertexEdge> k in adjList)
		{
			listall[0] = listall[0] + k.Key + ", ";
			listall[1] = listall[1] + k.Value.ConnectedToWall.WallName + ", ";
		}
		// listall[1] served as scratch space for directed wall names, so it is reset before the
		// undirected pass.
		listall[0] = listall[0] + ";;;;" + listall[1];
		string temp000 = string.Empty;
		listall[1] = string.Empty;
		foreach (KeyValuePair<string, VertexEdge> k in adjListUndirected)
		{
			listall[1] = listall[1] + k.Key + ", ";
			temp000 = temp000 + k.Value.ConnectedToWall.WallName + ", ";
		}
		listall[1] = listall[1] + ";;;;" + temp000;
		return listall;
	}

	public void Initiate()
	{
		// Facing axes of attached walls are set before rotateAllWalls rotates them and resets
		// measurements of every other wall.
		setForwardAxisOfFrontForWalls();
		rotateAllWalls();
	}

	public void AddRoom(Room room)
	{
		// MyPillar is this component, so duplicates in this pillar's own list are ignored.
		if (!MyPillar.rooms.Contains(room))
		{
			rooms.Add(room);
		}
	}

	public void AddWall(Wall obj)
	{
		// The wall's forward axis is recalculated as soon as it is attached.
		wallObj.Add(obj);
		obj.setForwardAxis();
	}

	public void RemoveWall(Wall obj)
	{
		// Only the first occurrence is nulled, but RemoveAll then strips every null slot in the
		// list, including any that were already there.
		int removeIndex = wallObj.IndexOf(obj);
		if(removeIndex >= 0) wallObj[removeIndex] = null;

		wallObj.RemoveAll((Wall item) => {
			return item == null;
		});
	}

	//set axis of facing for walls connecting to this pillar
	public void setForwardAxisOfFrontForWalls()
	{
		foreach (Wall obj in wallObj)
		{
			if(obj != null) obj.setForwardAxis();
		}
	}

	//rotate all walls connecting to this pillar
	public void rotateAllWalls()
	{
		// Null entries are skipped; each attached wall is rotated, and afterwards walls not
		// attached to this pillar get their measurements reset.
		foreach (Wall obj in wallObj)
		{
			if(obj != null)
			{
				obj.rotateWallFinal();
				Pillar b1 = obj.wallBack.GetComponent<Pillar>();
				Pillar f1 = obj.wallFront.GetComponent<Pillar>();
				if (b1.joinedMesh != null)
				{
				}
				if (f1.joinedMesh != null)
				{
				}
			}
		}
		ResetMeasurementsOfIndirectWalls();
	}

	/// <summary>
	/// Every wall from CreateWallPillar.GetAllWalls that is not in wallObj receives
	/// resetMeasurement(true).
	/// </summary>
	public void ResetMeasurementsOfIndirectWalls()
	{
		var allWalls = CreateWallPillar.GetAllWalls();
		foreach(Wall w in allWalls)
		{
			if(!wallObj.Contains(w))
			{
				w.resetMeasurement(true);
			}
		}
	}

	/// <summary>
	/// sets the position of the object on the grid plane;
	/// </summary>
	/// <param name="pos"></param>
	public void setObjectPosition(Vector3 pos)
	{
		// Only x and z come from pos; y is forced to a fixed height so the pillar always sits on
		// the grid plane.
		thisTransform.position = new Vector3(pos.x, -0.736549f, pos.z);
	}

	
	public Transform PillarTransform
	{
		get
		{
			// Unity overloads == for destroyed objects, so a destroyed pillar returns null here
			// instead of its cached transform.
			if (this != null)
			{
				return this.thisTransform;
			}
			else
			{
				return null;
			}
		}
	}

	/// <summary>
	/// Whether is there is already a wall between the two pillars of the given wall
	/// </summary>
	/// <param name="w">wall to check</param>
	/// <param name="duplicate">the wall already present</param>
	/// <returns> bool if wall is already present</returns>
	public bool IsDuplicate(Wall w, out Wall duplicate)
	{
		// Endpoints are compared in both orientations, so a wall A→B duplicates B→A. w itself is
		// skipped, and only walls attached to this pillar are searched.
		foreach (Wall ww in wallObj)
		{
			if (ww == w) continue;
			if ((ww.WallBack == w.WallBack && ww.WallFront == w.WallFront)
				|| (ww.WallFront == w.WallBack && ww.WallBack == w.WallFront))
			{
				duplicate = ww;
				return true;
			}
		}
		duplicate = null;
		return false;
	}

	private void RemoveUnwantedRooms()
	{
		// Rooms are collected first and destroyed afterwards so OpenRooms is not being enumerated
		// while rooms are destroyed. Also removed: open rooms with no walls at all.
		List<Room> forDestroy = new List<Room>();
		foreach (Room r in CreateWallPillar.OpenRooms)
		{
			if( r.pillars.Count == 2 && r.walls.Count== 1 && r.walls.First.Value.RoomsList().Count>1) //if there are two pillars and one wall. certainly a two wall room.-facilities
			{
				forDestroy.Add(r);
			}
			else if(r.walls.Count == 0)
			{
				forDestroy.Add(r);
			}
		}
		foreach(Room r in forDestroy)
		{
			r.DestroyRoom();
		}
	}

	/// <summary>
	/// Returns the first room in the list that is open, is not rAlreadySearched, does not lie
	/// inside another room, and touches this pillar through exactly one wall, i.e. this pillar is
	/// an end of the open chain. For chain P1-P2-P3, P1 counts one wall and qualifies; P2 counts
	/// two and does not. The count always uses this pillar, whatever list is passed.
	/// </summary>
	public Room OpenRoomToBeMerged(List<Room> thisPillarRooms, Room rAlreadySearched=null)
	{
		foreach (Room Open_R1 in thisPillarRooms)
		{
			int count = 0;
			InsideRooms insideRooms000 = new InsideRooms();
			if (CreateWallPillar.OpenRooms.Contains(Open_R1)
				&& Open_R1!=rAlreadySearched &&insideRooms000.OpenRoomInsideAnotherRoom(Open_R1) ==null)
			{
				foreach (Wall w in Open_R1.walls)
				{
					if (w.wallBack == MyPillar.transform || w.wallFront == MyPillar.transform)
					{
						count++;
					}
				}
				if (count == 1)
				{
					return Open_R1;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Same end-of-chain test as OpenRoomToBeMerged, but only for open rooms lying inside another
	/// room; rooms without walls are skipped.
	/// </summary>
	public Room InnerOpenRoomToBeMerged(List<Room> thisPillarRooms, Room rAlreadySearched = null)
	{
		foreach (Room Open_R1 in thisPillarRooms)
		{
			if (Open_R1.walls.Count == 0) continue;
			int count = 0;
			InsideRooms insideRooms000 = new InsideRooms();
			Room insideRoom = insideRooms000.OpenRoomInsideAnotherRoom(Open_R1);
			if (CreateWallPillar.OpenRooms.Contains(Open_R1)
				&& Open_R1 != rAlreadySearched &&insideRoom!=null)
			{
				// With a room already chosen, the second candidate must lie inside the same
				// enclosing room; with none chosen, any inner open room ending here qualifies.
				if(rAlreadySearched != null && insideRoom == insideRooms000.OpenRoomInsideAnotherRoom(rAlreadySearched))
				{
					foreach (Wall w in Open_R1.walls)
					{
						if (w.wallBack == MyPillar.transform || w.wallFront == MyPillar.transform)
						{
							count++;
						}
					}
					if (count == 1)
					{
						return Open_R1;
					}
				}
				else if(rAlreadySearched == null)
				{
					foreach (Wall w in Open_R1.walls)
					{
						if (w.wallBack == MyPillar.transform || w.wallFront == MyPillar.transform)
						{
							count++;
						}
					}
					if (count == 1)
					{
						return Open_R1;
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Same inner end-of-chain test for an arbitrary pillar current; when parentRoom is given,
	/// candidates enclosed by a different room are skipped.
	/// </summary>
	public Room InnerOpenRoomToBeMergedOnCreate(List<Room> thisPillarRooms, Pillar current, Room parentRoom=null)
	{
		foreach (Room Open_R1 in thisPillarRooms)
		{
			int count = 0;
			InsideRooms insideRooms000 = new InsideRooms();
			Room insideRoom = insideRooms000.OpenRoomInsideAnotherRoom(Open_R1);
			if ( CreateWallPillar.OpenRooms.Contains(Open_R1)
				 && insideRoom!=null)
			{
				if(parentRoom != null && insideRoom != parentRoom)continue;//continue if inside different room
				//count the walls of the room connected to the pillar (the open room must be connected to the pillar at one place only)
				foreach (Wall w in Open_R1.walls)
				{
					if (w.wallBack == current.transform || w.wallFront == current.transform)
					{
						count++;
					}
				}
				if (count == 1)
				{
					return Open_R1;
				}
			}
		}
		return null;
	}


	/// <summary>
	/// Outer open rooms are joined first, degenerate open rooms are removed, then inner open rooms
	/// are joined, so the inner pass sees the cleaned-up state.
	/// </summary>
	public void MergeRooms(List<Room> thisPillarRooms)
	{
		MergeRooms(thisPillarRooms, true);
		RemoveUnwantedRooms();
		MergeRooms(thisPillarRooms, false);
	}

	/// <summary>
	/// Finds two distinct open rooms that both end at this pillar, oRoom from the given list and
	/// sRoom from this pillar's rooms, copies oRoom's pillars and walls onto sRoom at the end where
	/// this pillar sits, then destroys oRoom. At most one pair is joined per call.
	/// </summary>
	public void MergeRooms(List<Room> thisPillarRooms, bool outer)
	{
		Room oRoom;
		Room sRoom = null;
		oRoom = null;
		if (outer)
		{
			oRoom = OpenRoomToBeMerged(thisPillarRooms, null);
		}
		else 
		{
			oRoom = InnerOpenRoomToBeMerged(thisPillarRooms, null);
		}
		if (oRoom != null)
		{
			if (outer)
			{
				sRoom = OpenRoomToBeMerged(MyPillar.rooms, oRoom);
			}
			else
			{
				sRoom = InnerOpenRoomToBeMerged(MyPillar.rooms, oRoom); //must find only other inside rooms;
			}
		}
		if(oRoom!=null && sRoom != null)
		{
			// An open chain of n pillars has n-1 walls; wall i joins pillar i and i+1. An index of
			// 0 means the chain starts at this pillar, otherwise it is taken to end here.
			Pillar[] open_Pillars1 = oRoom.pillars.ToArray(); int nPillar_Open = oRoom.pillars.Count;
			Wall[] open_Walls1 = oRoom.walls.ToArray(); int nWalls_Open = oRoom.walls.Count;

			int indexF = sRoom.IndexOfPillar(MyPillar);
			int indexS = oRoom.IndexOfPillar(MyPillar);
			int i;
			//use add first to add pillar then add walls...while indexating pillar add behind the current one... while walls it should be at 0 element
			if (indexS == 0 && indexF == 0) //index first then reverse loop to add inreverse order
			{
				// Both chains start here: oRoom's pillars from index 1 are pushed on sRoom's front
				// with the wall behind each placed against sRoom's current first wall. sRoom
				// [M,a,b] and oRoom [M,x,y] become [y,x,M,a,b].
				for(i = 1; i < open_Pillars1.Length; i++)//the first is pillar is skipped cause it is the same pillar
				{
					sRoom.AddFirstPillar(open_Pillars1[i]);
					open_Pillars1[i].AddRoom(sRoom);
					sRoom.AddAt(open_Walls1[i - 1], sRoom.walls.First.Value, false);//walls are behand pillars sinse they are one less
				}
			}
			else if (indexS == 0 && indexF != 0)
			{
				for (i = 1; i < open_Pillars1.Length; i++)//the first is pillar is skipped cause it is the same pillar
				{
					sRoom.AddPillars(open_Pillars1[i]);
					open_Pillars1[i].AddRoom(sRoom);
					sRoom.AddWalls(open_Walls1[i - 1]);
				}
			}
			else if (indexS != 0 && indexF == 0)
			{
				// oRoom ends here: walk back from its second-to-last pillar so the shared pillar
				// is skipped; pillar i comes with wall i, which links it to i+1. oRoom [x,y,M]
				// with walls [x-y, y-M] adds y with y-M, then x with x-y.
				for (i = nPillar_Open - 2; i >= 0; i--)//the first is pillar is skipped cause it is the same pillar
				{
					sRoom.AddFirstPillar(open_Pillars1[i]);
					open_Pillars1[i].AddRoom(sRoom);
					sRoom.AddAt(open_Walls1[i], sRoom.walls.First.Value, false);//walls are behand pillars sinse they are one less
				}
			}
			else if (indexS != 0 && indexF != 0)
			{
				for (i = nPillar_Open - 2; i >= 0; i--)//the first is pillar is skipped cause it is the same pillar
				{
					sRoom.AddPillars(open_Pillars1[i]);
					open_Pillars1[i].AddRoom(sRoom);
					sRoom.AddWalls(open_Walls1[i]);
				}
			}
			// oRoom's content now lives in sRoom, so oRoom is removed.
			oRoom.DestroyRoom();
			{
				// If the merge room's is open an still not in opened rooms, add it in there.
				sRoom.AddRoomToOpenClosedList();
			}
		}
	}

	/// <summary>
	/// Names are joined without separators into "Pillars : …,,,, Walls : …".
	/// </summary>
	string PrintVertexEdgeList(List<VertexEdge> list)
	{
		string walls = string.Empty;
		string pillars = string.Empty;
		foreach (VertexEdge ve in list)
		{
			walls = walls + ve.ConnectedToWall.WallName;
			pillars += ve.ConnectedToPillar.pillar_name;
		}
		walls = "Pillars : " + pillars + ",,,, Walls : " + walls;
		return walls;
	}

	/// <summary>
	/// Unregisters this pillar from PillarsMaster, takes it out of every room (rooms left with no
	/// walls go to the deleted list), strips it from all adjacency maps, then destroys the joined
	/// mesh, label and object.
	/// </summary>
	public void DestroyPillar()
	{
		if (CreateWallPillar.PillarsMaster.ContainsValue(MyPillar))
		{
			// Presence is checked by value, but removal uses this pillar's name as the key.
			CreateWallPillar.PillarsMaster.Remove(PillarName);
		}
		foreach (Room r in rooms)
		{
			r.RemovePillars(MyPillar, true);
			if (r.walls.Count == 0)
			{
				CreateWallPillar.AddDeletedRooms(r);
			}
		}
		RemoveFromAdjList();
		Destroy(joinedMesh);
		Destroy(pillarLabelTextMesh);
		Destroy(this.gameObject);
	}

	/// <summary>
	/// A pillar with no walls is simply destroyed; otherwise it is absorbed by the nearest
	/// undirected neighbour, which takes over its walls and rooms. Neighbours at distance 3 and 5
	/// pick the one at 3.
	/// </summary>
	public void DeletePillar()
	{
		if (wallObj.Count == 0)
		{
			DestroyPillar();
		}
		else
		{
			Pillar toMerge = null;
			float previousMin = float.PositiveInfinity;
			foreach (KeyValuePair<string, VertexEdge> k in adjListUndirected)
			{
				Vector3 possibAdj = k.Value.ConnectedToPillar.transform.position;
				float dist = Vector3.Distance(thisTransform.position, possibAdj);
				if (dist < previousMin)
				{
					previousMin = dist;
					toMerge = k.Value.ConnectedToPillar;
				}
			}
			toMerge.MergePillar(this);
		}
	}

	/// <summary>
	/// Drops the link both ways in both maps; missing keys are ignored by Dictionary.Remove.
	/// </summary>
	public void RemoveAdjList(Pillar p)
	{
		adjList.Remove(p.pillar_name);
		p.adjList.Remove(this.pillar_name);

		adjListUndirected.Remove(p.pillar_name);
		p.adjListUndirected.Remove(this.pillar_name);
	}

	public void RemoveReplaceAdjList(Pillar removefromPillar, Pillar replaceWithPillar, Wall oldW, Wall newW)
	{
		// Re-points the link removefromPillar↔this so it becomes
		// removefromPillar↔replaceWithPillar, swapping oldW for newW wherever an edge used it. The
		// directed part runs only when entries exist; the undirected part requires entries in both
		// pillars' undirected maps and requires replaceWithPillar not already being a key, since
		// the indexer and Add throw otherwise.
		VertexEdge ve = null;
		//first directed graph
		if (removefromPillar.adjList.ContainsKey(this.pillar_name))
		{
			//remove from remove from pillar
			ve = removefromPillar.adjList[this.pillar_name];

			ve.ConnectedToPillar = replaceWithPillar;
			if (ve.ConnectedToWall == oldW)
			{
				ve.ConnectedToWall = newW;
			}
			// The new key is added before the old one is removed, on the same VertexEdge object.
			removefromPillar.adjList.Add(replaceWithPillar.pillar_name, ve); ;
			removefromPillar.adjList.Remove(this.pillar_name);
		}
		if (this.adjList.ContainsKey(removefromPillar.pillar_name))
		{
			//remove from remove from pillar
			ve = this.adjList[removefromPillar.pillar_name];

			//add from this pillar

			if (ve.ConnectedToWall == oldW)
			{
				ve.ConnectedToWall = newW;
			}
			// This pillar's edge to removefromPillar moves unchanged into replaceWithPillar's map
			// under the same key.
			replaceWithPillar.adjList.Add(ve.ConnectedToPillar.pillar_name, ve);
			this.adjList.Remove(removefromPillar.pillar_name);
		}
		//then undirected graph
		ve = removefromPillar.adjListUndirected[this.pillar_name];
		ve.ConnectedToPillar = replaceWithPillar;
		if (ve.ConnectedToWall == oldW)
		{
			ve.ConnectedToWall = newW;
		}
		removefromPillar.adjListUndirected.Add(replaceWithPillar.pillar_name, ve); ;
		removefromPillar.adjListUndirected.Remove(this.pillar_name);

		ve = this.adjListUndirected[removefromPillar.pillar_name];
		if (ve.ConnectedToWall == oldW)
		{
			ve.ConnectedToWall = newW;
		}
		replaceWithPillar.adjListUndirected.Add(ve.ConnectedToPillar.pillar_name, ve);
		this.adjListUndirected.Remove(removefromPillar.pillar_name);
	}

	/// <summary>
	/// Scans every registered pillar and deletes its directed and undirected entries keyed by this
	/// pillar's name.
	/// </summary>
	public void RemoveFromAdjList()
	{
		foreach (KeyValuePair<string, Pillar> p in CreateWallPillar.PillarsMaster)
		{
			// Keys are gathered first because removing from a Dictionary while enumerating it
			// throws.
			List<string> temp0 = new List<string>();
			foreach (KeyValuePair<string, VertexEdge> k in p.Value.adjList)
			{
				if (k.Key == this.PillarName)
				{
					temp0.Add(k.Key);
				}
			}
			for (int i = 0; i < temp0.Count; i++)
			{
				p.Value.adjList.Remove(temp0[i]);
			}
			temp0.Clear();
			foreach (KeyValuePair<string, VertexEdge> k in p.Value.adjListUndirected)
			{
				if (k.Key == this.PillarName)
				{
					temp0.Add(k.Key);
				}
			}
			for (int i = 0; i < temp0.Count; i++)
			{
				p.Value.adjListUndirected.Remove(temp0[i]);
			}
		}
	}
	/// <summary>
	/// First attached wall with otherP at either end, or null. The parameter hides the static field
	/// of the same name.
	/// </summary>
	public Wall wallBetween(Pillar otherP)
	{
		foreach (Wall w in wallObj)
		{
			if (w.WallFront == otherP.transform || w.WallBack == otherP.transform)
			{
				return w;
			}
		}

		return null;
	}

	void OnTriggerExit(Collider other)
	{
		// Leaving any trigger clears the collision state; global snapping is switched off only
		// when the collider left is tagged "Wall" and room creation is off.
		isCollided = false;
		if (!Room.CreateRoomOnOff && other.tag == "Wall")
		{
			CreateWallPillar.snapOnOff = false;
		}

		SetIntersecting(false);
		collidedPillar = null;
	}

	// Update is called once per frame
	void Update()
	{
		// Cursor positions are refreshed each frame; offset is the grid-world point that
		// OnMouseDown and OnMouseDrag rely on.
		offsetMousePos = mousePointer.mousepos;
		offset = mousePointer.mouseToGridWorld;

		// While the cursor ray hits this snapped pillar, global snapping is turned on unless a
		// pillar was just created.
		if (thisCollider.Raycast(mousePointer.screenToPointGridCam, out hit, Mathf.Infinity) && isSnapped)
		{
			if (CreateWallPillar.isJustCreated == false)
			{
				CreateWallPillar.snapOnOff = true;
			}
		}
		// If the cursor has moved since the last OnMouseOver while this visible pillar is
		// selected, the shared hover flag is cleared.
		if ((lastMouseOverPosition != offset) && thisRenderer.enabled && MyPillar == currentlySelected)
		{
			isMouseOver = false;
		}
	}
	/// <summary>
	/// Shared hover flag for all pillars, set in OnMouseOver and cleared by Update or OnMouseExit.
	/// </summary>
	public static bool isMouseOver = false;
	void OnMouseOver()
	{
		// Grey highlight while hovered; OnMouseExit restores the theme colour.
		thisRenderer.material.color = new Color32(122, 122, 122, 255);//change color of the pillar on mouseover
		if (thisRenderer.enabled)
		{
			lastMouseOverPosition = offset;
			isMouseOver = true;
			currentlySelected = MyPillar;
		}

		// OnMouseOver runs every frame, so holding the left button with the delete tool active
		// triggers DeletePillar; isMouseClick mirrors the button state.
		if (Input.GetMouseButton(0))
		{
			if (ActivateTools.deletPillarBool)
			{
				DeletePillar();
			}
			CreateWallPillar.isMouseClick = true;
		}
		else
		{
			CreateWallPillar.isMouseClick = false;
		}
	}

	void OnMouseExit() //remove the color highlitghting when mouse exits
	{
		thisRenderer.material.color = ConfigStatics.pillarThemeColor;

		if (thisRenderer.enabled)
		{
			// Exiting without the cursor's grid point changing keeps hover and selection; any
			// movement clears both.
			if (lastMouseOverPosition == offset)
			{
				isMouseOver = true;
			}
			else
			{
				isMouseOver = false;
				currentlySelected = null;
			}
		}
	}

	void OnMouseDown()
	{
		// Example: pillar at (5,y,5) and cursor at (4,0,6) give offsetpos (1,y,-1); dragging the
		// cursor to (10,0,10) then places the pillar at (11,…,9) before snapping.
		beforeMouseUpPosition = thisTransform.position;
		offsetpos = thisTransform.position - offset;
		if (createWallPillarScript == null)
		{
			createWallPillarScript = mousePointer.guiCamera.GetComponent<productXmlParser>().CreateWallPillarScript;
		}
	}

	void OnMouseDrag()
	{

		isDragging = true;
		currentDragging = true;
		CreateWallPillar.isMouseClick = false;

		// Dragging only moves the pillar with the basic pointer tool and the grid camera active.
		if (ActivateTools.basicPointerBool && mousePointer.gridCam.enabled)
		{
			lastPos = thisTransform.position;
			CreateWallPillar.currentPillar = this.gameObject;
			// The cursor point plus the stored offset gives the target x and z; y is kept, the
			// result is aligned to the grid using the pillar's scale, and setObjectPosition then
			// fixes y.
			offset = offset + offsetpos; thisTransform.position = new Vector3(offset.x, thisTransform.position.y, offset.z);
			snappedGridPos = GridFramework.Extensions.Align.Rectangular.AlignVector3(CreateWallPillar.grid, thisTransform.position, thisTransform.lossyScale);
			thisTransform.position = snappedGridPos;
			setObjectPosition(thisTransform.position);
			// Walls are re-rotated only when snapping actually changed the position, but room
			// floors are rebuilt on every drag frame.
			if (lastPos != thisTransform.position)
			{
				rotateAllWalls();
			}
			foreach(Room r in rooms)
			{
				r.CreateRoomFloor();
			}
		}
	}

	/// <summary>
	///   Whether an opening of a wall of this pillar is colliding with this pillar
	/// </summary>
	/// <returns>``true`` if at least one wall opening end intersects this pillar</returns>
	bool WallOpeningColliding()
	{
		// Compares the collider bounds of both end markers of each opening on each attached wall
		// with this pillar's bounds.
		foreach (Wall w in wallObj)
		{
			foreach (WallOpening opening in w.myWallOpenings)
			{
				if(opening.back.GetComponent<Collider>().bounds.Intersects(thisCollider.bounds)) return true;
				if(opening.front.GetComponent<Collider>().bounds.Intersects(thisCollider.bounds)) return true;
			}
		}
		return false;
	}

	bool CheckAndMergePillars(ref string strToPrint)
	{
		bool foundCollider = false;
		// Values are copied to an array because merging and DestroyPillar remove entries from
		// PillarsMaster. Only the first overlapping pillar is merged in and destroyed.
		Pillar[] pillars = CreateWallPillar.PillarsMaster.Values.ToArray();
		for(int i = 0; i < pillars.Length; i++)
		{
			if(pillars[i] == this) continue;
			if(pillars[i].GetComponent<Collider>().bounds.Intersects(thisCollider.bounds))
			{
				MergePillar(pillars[i]);
				if (pillars[i].gameObject != null)
				{
					pillars[i].DestroyPillar();
				}
				foundCollider = true;
				break;
			}
		}
		return foundCollider;
	}
	
	bool CheckAndSplitWall()
	{
		bool foundCollider = false;
		// Casts 1000 units along the pillar's negative up axis, nearest hits first; the first
		// wall-tagged hit whose wall does not already end at this pillar is split at it.
		foreach (var hitInfo in Physics.RaycastAll(thisTransform.position, -thisTransform.up, 1000).OrderBy(h => h.distance).ToArray())
		{
			if (hitInfo.collider.tag.ToLower().Contains("wall"))
			{
				Wall w1 = hitInfo.collider.transform.root.GetComponent<Wall>();
				if (w1.wallBack != thisTransform && w1.wallFront != thisTransform)
				{
					// forceSplit is raised only for the SplitWall call and lowered right after,
					// and snapping on that wall is switched off for this pillar first.
					w1.MainWall.GetComponent<DetectWallCollision>().SetSnapOff(MyPillar);
					DetectWallCollision.forceSplit = true;
					w1.SplitWall(MyPillar, true);
					foundCollider = true;
					DetectWallCollision.forceSplit = false;
					break;
				}
			}
		}
		return foundCollider;
	}
	
	/// <summary>
	/// On left-button release: revert if walls now cross; otherwise, outside room creation and
	/// vertex tools, merge with an overlapping pillar or else split a wall below. An undo event is
	/// recorded only when nothing merged or split and the pillar moved, and walls are then welded.
	/// </summary>
	void OnMouseUp()
	{
		string strToPrint = string.Empty;
		
		if (Input.GetMouseButtonUp(0))
		{
			bool foundOverlap = false;
			isDragging = false;
			if (selectedWallPannel.selectedWall != null)
			{
				mousePointer.guiCamera.GetComponent<selectedWallPannel>().ShowWallMeasureContent();
			}
			currentDragging = false;
			// The revert restores the mouse-down position, re-rotates walls and rebuilds floors,
			// and returns before the undo record, welding, the counter reset and the measurement
			// refresh.
			if (IntersectsWalls())
			{
				thisTransform.position = beforeMouseUpPosition;
				rotateAllWalls();
				foreach(Room r in rooms) r.CreateRoomFloor();
			    return;
			}
			// Merging is also skipped right after a pillar is created or a wall was split.
			if (!Room.CreateRoomOnOff && !CreateWallPillar.vertexTool && !CreateWallPillar.StraightVertexTool)
			{
				if (CreateWallPillar.currentPillar != null && CreateWallPillar.isJustCreated == false && !Wall.isJustWallSplitted)
				{
					foundOverlap = CheckAndMergePillars(ref strToPrint);
				}
				
				if(!foundOverlap)
				{
					foundOverlap = CheckAndSplitWall();
				}
			}

			if(!foundOverlap && thisTransform.position != beforeMouseUpPosition)
			{
				UndoScene.RecordEvent("pointer", "drag", typeof(Pillar),this,new ExtraInfo(new PillarInfo(beforeMouseUpPosition)),true);
			}

			if (ActivateTools.basicPointerBool && mousePointer.gridCam.enabled)
			{
				//if this pillar doesnt exist anymore...duplicate walls will be left in adj list
				//...below function is important			
				CreateWallPillar.WeldAllWalls(this, false);
			}
		}

		// The overlap counter is reset and every wall measurement tool recalculates its floor.
		_intersecting = 0;
		List<WallDistanceMeasureTool> walls1 = selectedMeasurePannel.wallMeasureToolList;
		foreach (WallDistanceMeasureTool wdmt in walls1)
		{
			wdmt.FindFloor(); //change in wall measurement floor upon change of walls by dragging a pillar.
		}
	}

	/// <summary>
	/// For each attached wall a segment runs from its far pillar to this pillar. A first ray
	/// gathers pillars on the segment; a second ray at the wall's height looks for other walls. A
	/// hit is ignored if it is this wall, a wall ending at this pillar, a wall whose both ends lie
	/// on the segment, or a point within 0.3 on both x and z of either end; any other wall hit
	/// returns true.
	/// </summary>
	public bool IntersectsWalls()
	{
		List<Pillar> pillarsCurrentWall = new List<Pillar>();
		foreach(Wall w in wallObj)
		{
			Vector3 rayStart = Vector3.zero;
			Vector3 rayEnd = thisTransform.position;
			if (w.wallFront == thisTransform) rayStart = w.wallBack.position;
			else rayStart = w.wallFront.position;
			pillarsCurrentWall.Clear();
			// Pillars found here let collinear walls running along the same segment be ignored
			// below.
			foreach (var hitInfo in Physics.RaycastAll(rayStart, rayEnd - rayStart, Vector3.Distance(rayEnd, rayStart)).OrderBy(h => h.distance).ToArray())
			{
				if (hitInfo.collider.tag.ToLower().Contains("pillar"))
				{
					pillarsCurrentWall.Add(hitInfo.collider.GetComponent<Pillar>());
				}
			}
			// Both ends take the wall's height so the second ray runs at the height of the wall
			// geometry.
			rayStart.y = w.MainWall.transform.position.y;
			rayEnd.y = w.MainWall.transform.position.y;
			foreach(var hitInfo in Physics.RaycastAll(rayStart, rayEnd - rayStart, Vector3.Distance(rayEnd, rayStart)).OrderBy(h => h.distance).ToArray())
			{
				// A wall-tagged collider whose root has no Wall component counts as an
				// intersection immediately.
				if(hitInfo.collider == w.GetComponent<Collider>())  continue;
				if (hitInfo.collider.tag.ToLower().Contains("wall"))
				{
					if (hitInfo.collider.transform.root.GetComponent<Wall>() == null) return true;
					if(hitInfo.collider.transform.root.GetComponent<Wall>().wallBack == thisTransform || hitInfo.collider.transform.root.GetComponent<Wall>().wallFront == thisTransform ) continue;
					Wall hitWall = hitInfo.collider.transform.root.GetComponent<Wall>();
					if(pillarsCurrentWall.Contains(hitWall.wallBack.GetComponent<Pillar>()) && pillarsCurrentWall.Contains(hitWall.wallFront.GetComponent<Pillar>()))
					{
					    continue;
					}
					Vector2 previousO = GetOffset(hitInfo.point, rayStart);
					Vector2 afterO = GetOffset(hitInfo.point, rayEnd);
					if (hitInfo.point.x == rayStart.x) if (hitInfo.point.z == rayStart.z) continue;
					if (hitInfo.point.x == rayEnd.x) if (hitInfo.point.z == rayEnd.z) continue;
					// Example: hit (2.1,·,4.2) with end (2,·,4) gives offsets (0.1,0.2), both ≤
					// 0.3, so it is treated as touching the end and ignored.
					if (previousO.x <= 0.3f && previousO.y <= 0.3f) continue;
					if (afterO.x <= 0.3f && afterO.y <= 0.3f) continue;
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// This returns the per-axis gap between the x and z values.
	/// </summary>
	Vector2 GetOffset(Vector3 v3, Vector3 position)
	{
		// Example: (3,0,5) against (1,0,8) gives (2,3).
		Vector2 vector = Vector2.zero;
		vector.x=(v3.x - position.x);
		vector.x = Mathf.Abs(vector.x);
		
		vector.y=(v3.z - position.z);
		vector.y = Mathf.Abs(vector.y);
		return vector;
	}

	/// <summary>
	/// Absorbs pillar in room-creation mode: walls between the two are destroyed, other walls are
	/// moved to end here, and a moved wall that duplicates an existing one is replaced by it in all
	/// rooms and destroyed. Surviving rooms swap in this pillar and rebuild floors, adjacency is
	/// merged, the absorbed pillar is destroyed, and this pillar is destroyed too if no wall is
	/// left.
	/// </summary>
	public void SimpleMergePillar(Pillar pillar)
	{
		// A copy is iterated because RemoveWall changes pillar.wallObj during the loop.
		foreach(Wall w in pillar.wallObj.ToArray())
		{
			if (w.IsBetween(this.gameObject.transform, pillar.gameObject.transform))
			{
				RemoveWall(w);
				pillar.RemoveWall(w);
				w.DestroyWall(false,false);
				continue;
			}
			Transform wFixedPillarTransform;
			if(w.WallBack == pillar.gameObject.transform) { w.WallBack = thisTransform; wFixedPillarTransform = w.WallFront; }
			else { w.WallFront = thisTransform; wFixedPillarTransform = w.WallBack; }
			Wall duplicateW;
			if(IsDuplicate(w, out duplicateW))
			{
				RemoveWall(w);
				wFixedPillarTransform.GetComponent<Pillar>().RemoveWall(w);
				pillar.RemoveWall(w);
				w.ReplaceInAllRooms(duplicateW);
				w.DestroyWall(false, false);
			}
			else
			{
				w.isMovable = false;
				AddWall(w);
				pillar.RemoveWall(w);
				w.rotateWallFinal();
			}
		}
		// Only rooms not marked deleted are updated.
		foreach(Room r in pillar.rooms)
		{
			if(!CreateWallPillar.DeletedRooms.Contains(r))
			{
				r.ReplacePillar(MyPillar, pillar);
				MyPillar.AddRoom(r);
				r.CreateRoomFloor();
			}
		}
		MergeAdjList(pillar, MyPillar);
		ManageOtherPillarsAdjList(pillar, MyPillar);
		print(MyPillar);
		pillar.DestroyPillar();
		if (wallObj.Count == 0)
		{
			DestroyPillar();
		}
		// thisRenderer is cached in Start, which may not have run yet for a pillar merged right
		// after creation.
		if(thisRenderer == null)
		{
			thisRenderer = GetComponent<Renderer>();
		}
		thisRenderer.enabled = true;
		GetComponentInChildren<Renderer>().enabled = true;
	}

	public List<Room> GetNonDeletedRooms()
	{
		// Rooms of this pillar not listed in CreateWallPillar.DeletedRooms.
		List<Room> roomNotDeleted = new List<Room>();
		foreach (Room r in rooms)
		{
			if (!CreateWallPillar.DeletedRooms.Contains(r))
			{
				roomNotDeleted.Add(r);
			}
		}
		return roomNotDeleted;
	}

	public List<Room> GetNonDeletedOpenRooms()
	{
		List<Room> roomNotDeleted = new List<Room>();
		foreach (Room r in rooms)
		{
			if (!CreateWallPillar.DeletedRooms.Contains(r) && CreateWallPillar.OpenRooms.Contains(r))
			{
				roomNotDeleted.Add(r);
			}
		}
		return roomNotDeleted;
	}

	/// <summary>
	///  finds non deleted rooms which contain the pillar except ignore
	/// </summary>
	/// <param name="ignore">pillar to ignore from </param>
	public Dictionary<Room, List<VertexEdge>> ConnectedPillars(Pillar ignore)
	{
		// For each room of this pillar, lists the undirected edges to neighbours in that room,
		// leaving out ignore; wall-less rooms are marked deleted first and skipped. Room [A,B,C]
		// with this = A, neighbours B and D, ignore C → [edge to B].
		Dictionary<Room, List<VertexEdge>> connectedPillars = new Dictionary<Room, List<VertexEdge>>();
		Room[] rms = new Room[rooms.Count];
		rooms.CopyTo(rms);
		foreach (Room r in rms)
		{
			if (r.walls.Count == 0)
			{
				CreateWallPillar.AddDeletedRooms(r);
			}

			if (!CreateWallPillar.DeletedRooms.Contains(r))
			{
				connectedPillars.Add(r, new List<VertexEdge>());
				foreach (KeyValuePair<string, VertexEdge> p in adjListUndirected)
				{
					if (r.pillars.Contains(p.Value.ConnectedToPillar) && p.Value.ConnectedToPillar != ignore)
					{
						connectedPillars[r].Add(p.Value);
					}
				}
			}
		}
		return connectedPillars;
	}

	/// <summary>
	/// Same as the other overload, but over the given rooms instead of this pillar's own list.
	/// </summary>
	public Dictionary<Room, List<VertexEdge>> ConnectedPillars(Pillar ignore, List<Room> rlist)
	{
		Dictionary<Room, List<VertexEdge>> connectedPillars = new Dictionary<Room, List<VertexEdge>>();
		bool a = false;
		foreach (Room r in rlist)
		{
			if (r.walls.Count == 0)
			{
				CreateWallPillar.AddDeletedRooms(r);
			}

			if (!CreateWallPillar.DeletedRooms.Contains(r))
			{
				connectedPillars.Add(r, new List<VertexEdge>());
				foreach (KeyValuePair<string, VertexEdge> p in adjListUndirected)
				{
					if (r.pillars.Contains(p.Value.ConnectedToPillar) && p.Value.ConnectedToPillar != ignore )
					{
						connectedPillars[r].Add(p.Value);
					}
					if (p.Value.ConnectedToPillar == ignore)
					{
						a = true;
					}
				}
			}
		}
		return connectedPillars;
	}

	/// <summary>
	/// Same wall transfer as in SimpleMergePillar; when a moved wall duplicates an existing one,
	/// the duplicate is also passed to DestroyWall.
	/// </summary>
	public void ManageWallsOnMergeWith(Pillar pillar)
	{
		//for direct mergin remove common walls
		foreach (Wall w in pillar.wallObj.ToArray())
		{
			if (w.IsBetween(this.gameObject.transform, pillar.gameObject.transform))
			{
				RemoveWall(w);
				pillar.RemoveWall(w);
				w.DestroyWall(false, false);
				continue;
			}
			Transform wFixedPillarTransform;
			// Whichever end referenced the absorbed pillar now references this one; the other end
			// is kept so that pillar also drops the wall if it turns out to be a duplicate.
			if (w.WallBack == pillar.gameObject.transform) { w.WallBack = thisTransform; wFixedPillarTransform = w.WallFront; }
			else { w.WallFront = thisTransform; wFixedPillarTransform = w.WallBack; }
			Wall duplicateW;
			if (IsDuplicate(w, out duplicateW))
			{
				RemoveWall(w);
				wFixedPillarTransform.GetComponent<Pillar>().RemoveWall(w);
				pillar.RemoveWall(w);
				w.ReplaceInAllRooms(duplicateW);
				w.DestroyWall(false, false, duplicateW);
			}
			else
			{
				w.isMovable = false;
				AddWall(w);
				pillar.RemoveWall(w);
				w.rotateWallFinal();
			}
		}

	}

	/// <summary>
	/// merge the adjlists of two pillars old and new
	/// </summary>
	/// <param name="oldPillar">old pillar</param>
	/// <param name="newPillar">new pillar</param>
	private void MergeAdjList(Pillar oldPillar, Pillar newPillar)
	{
		// Mutual entries go first so the merged pillar does not end up linked to itself.
		bool r = oldPillar.adjList.Remove(newPillar.pillar_name);
		r = newPillar.adjList.Remove(oldPillar.pillar_name);

		r = oldPillar.adjListUndirected.Remove(newPillar.pillar_name);
		r = newPillar.adjListUndirected.Remove(oldPillar.pillar_name);

		// Undirected neighbours of the old pillar that the new one lacks are added with the same
		// VertexEdge object; for neighbours already present, the old edge takes the new one's
		// wall.
		foreach (KeyValuePair<string, VertexEdge> k in oldPillar.adjListUndirected)
		{
			if (!newPillar.adjListUndirected.ContainsKey(k.Key) && k.Key != newPillar.pillar_name)
			{
				newPillar.adjListUndirected.Add(k.Key, k.Value);
			}
			if (newPillar.adjListUndirected.ContainsKey(k.Key))
			{
				oldPillar.adjListUndirected[k.Key].ConnectedToWall = newPillar.adjListUndirected[k.Key].ConnectedToWall;
			}
		}
		// Directed neighbours the new pillar lacks are added, preferring its undirected edge
		// (possibly just copied) and syncing the old edge's wall to it.
		foreach (KeyValuePair<string, VertexEdge> k in oldPillar.adjList)
		{
			if (!newPillar.adjList.ContainsKey(k.Key) && k.Key != newPillar.pillar_name)
			{
				if (newPillar.adjListUndirected.ContainsKey(k.Key))
				{
					newPillar.adjList.Add(k.Key, newPillar.adjListUndirected[k.Key]);
					oldPillar.adjList[k.Key].ConnectedToWall = newPillar.adjListUndirected[k.Key].ConnectedToWall;
				}
				else
				{
					newPillar.adjList.Add(k.Key, k.Value);
				}
			}
		}
	}

	/// <summary>
	/// replace adj with other pillar whose adj was formely oldPillar
	/// </summary>
	/// <param name="oldPillar">pillar to be merged</param>
	/// <param name="newPillar">new pillar</param>
	private void ManageOtherPillarsAdjList(Pillar oldPillar, Pillar newPillar)
	{
		// Each neighbour of the old pillar has its entries for the old pillar replaced by entries
		// for the new one in both maps; the old entries are removed even when a new one already
		// existed.
		foreach (KeyValuePair<string, VertexEdge> k in oldPillar.adjListUndirected)
		{
			Pillar connectedPillar = k.Value.ConnectedToPillar;
			if (!connectedPillar.adjList.ContainsKey(newPillar.pillar_name) && connectedPillar.adjList.ContainsKey(oldPillar.pillar_name))
			{
				// The directed edge takes its wall from the neighbour's undirected entry for the
				// new pillar if there is one, otherwise from its old directed entry.
				VertexEdge adjOld = new VertexEdge();
				adjOld.ConnectedToPillar = newPillar;
				if(connectedPillar.adjListUndirected.ContainsKey(newPillar.pillar_name))
				{
					adjOld.ConnectedToWall = connectedPillar.adjListUndirected[newPillar.pillar_name].ConnectedToWall;
				}
				else
				{
					adjOld.ConnectedToWall = connectedPillar.adjList[oldPillar.pillar_name].ConnectedToWall;
				}
				connectedPillar.adjList.Add(newPillar.pillar_name, adjOld);
			}
			connectedPillar.adjList.Remove(oldPillar.pillar_name);


			if (!connectedPillar.adjListUndirected.ContainsKey(newPillar.pillar_name) && connectedPillar.adjListUndirected.ContainsKey(oldPillar.pillar_name))
			{
				VertexEdge adjOld = new VertexEdge();
				adjOld.ConnectedToPillar = newPillar;
				adjOld.ConnectedToWall = connectedPillar.adjListUndirected[oldPillar.pillar_name].ConnectedToWall;
				connectedPillar.adjListUndirected.Add(newPillar.pillar_name, adjOld);
			}
			connectedPillar.adjListUndirected.Remove(oldPillar.pillar_name);
		}
	}

	/// <summary>
	/// First undirected edge whose wall is the given one, or null.
	/// </summary>
	public VertexEdge FindVertexEdge(Wall wall)
	{
		foreach (KeyValuePair<string, VertexEdge> p in adjListUndirected)
		{
			if (p.Value.ConnectedToWall == wall)
			{
				return p.Value;
			}
		}
		return null;
	}

	public void PrintRooms(List<Room> rLst)
	{
		string roomStr = string.Empty;
		foreach (Room r in rLst)
		{
			roomStr = roomStr + r.ToString() + "\n\r";
		}
	}


	public static void PrintAllDetails()
	{
		string output = string.Empty;
		foreach (Room r in CreateWallPillar.OpenRooms)
		{
			output = output + r.ToString() + "\n\r";
		}
		output = string.Empty;
		foreach (Room r in CreateWallPillar.Rooms)
		{
			output = output + r.ToString() + "\n\r";
		}
	}

	public static void PrintAllAdj(string msg = "")
	{
	}

	/// <summary>
	/// replaces pillar with new pillar in rooms which donot contain the close cycle
	/// </summary>
	/// <param name="otherPillarRooms">old pillar rooms</param>
	/// <param name="pillar">pillar to replace</param>
	/// <param name="connectedPillars">rooms containg polygons made from old pillars other doors</param>
	/// <returns>rooms that were deleted</returns>
	public List<Room> ReplacePillarInRooms(List<Room> otherPillarRooms, Pillar pillar, Dictionary<Room, List<VertexEdge>> connectedPillars)
	{
		// For each room of the absorbed pillar: polygons just swap in this pillar. Rooms that also
		// have connected edges are destroyed and returned if degenerate, otherwise they swap in
		// this pillar.
		List<Room> removeRooms = new List<Room>();
		foreach (Room r in otherPillarRooms)
		{
			if (r.isPolygon())
			{
				r.ReplacePillar(MyPillar, pillar);
				continue;
			}
			/*if group merge*/
			if(r.walls.Count != r.pillars.Count - 1 && r.FirstPillar() == r.lastPillar())
			{
				// A room whose first and last pillar coincide but whose wall count is not one less
				// than its pillar count loses its last pillar and is listed as open.
				r.pillars.RemoveLast();
				CreateWallPillar.AddOpenRooms(r);
			}

			/*closed room*/
			if (connectedPillars.ContainsKey(r))
			{
				// Degenerate rooms are returned so the caller can drop them from its list.
				if (AddToDeletedRooms(r))
				{
					removeRooms.Add(r);
				}
				else
				{
					r.ReplacePillar(MyPillar, pillar);
				}
			}
		}
		return removeRooms;
	}

	public void CheckForNewRooms(Dictionary<Room, List<VertexEdge>> CheckRoomsLater)
	{
		// Each collected edge is handed to a fresh Room, which builds any extra rooms starting
		// from this pillar along that edge.
		foreach (KeyValuePair<Room, List<VertexEdge>> keyvalue in CheckRoomsLater)
		{
			foreach (VertexEdge ve in keyvalue.Value)
			{
				new Room().MergePillarsForExtraRooms(MyPillar, ve);
			}
		}
	}

	/// <summary>
	/// Open rooms ending here are joined twice, first from the given list, then from this pillar's
	/// surviving rooms; walls are welded and degenerate open rooms removed.
	/// </summary>
	public void FinalizeMerge(List<Room> otherPillarRooms)
	{
		MergeRooms(otherPillarRooms);
		MergeRooms(MyPillar.GetNonDeletedRooms());
		CreateWallPillar.WeldAllWalls(this, true);
		RemoveUnwantedRooms();
		PrintAllDetails();
	}

	/// <summary>
	/// merges the given pillar into this pillar
	/// first replace pillar in rooms which dont have close cycle
	/// then merge rooms which do have close cycle
	/// </summary>
	/// <param name="pillar">pillar to merge into this one</param>
	public void MergePillar(Pillar pillar)
	{
		// In room-creation mode, merging uses SimpleMergePillar. Otherwise rooms and per-room
		// neighbour edges of both pillars are captured first, because ConnectedPillars reads the
		// adjacency maps that the wall and adjacency merge below rewrite.
		print(string.Concat("a a  ",pillar));
		if (Room.CreateRoomOnOff)
		{
			SimpleMergePillar(pillar);
			print(string.Concat("b b   ", pillar));
			return;
		}
		Dictionary<Room, List<VertexEdge>> CheckRoomsLater = new Dictionary<Room, List<VertexEdge>>();
		Dictionary<Room, List<VertexEdge>> connectedPillars, connectedPillarsNew;
		// Snapshot of the absorbed pillar's surviving rooms, taken before its walls move.
		List<Room> rlst1 = pillar.GetNonDeletedRooms();

		connectedPillarsNew = MyPillar.ConnectedPillars(pillar);
		connectedPillars = pillar.ConnectedPillars(MyPillar);
		print(string.Concat("c  c  ", pillar));
		//manage the walls from the pillar
		ManageWallsOnMergeWith(pillar);
		// Adjacency is merged after walls move and before rooms are rebuilt.
		MergeAdjList(pillar, MyPillar);
		ManageOtherPillarsAdjList(pillar, MyPillar);


		pillar.PrintRooms(rlst1);


		//first for pillars that dont have closed cycles
		List<Room> rlst2 = ReplacePillarInRooms(rlst1, pillar, connectedPillars);
		// Rooms destroyed by ReplacePillarInRooms are dropped so neither the loop below nor
		// FinalizeMerge touches them.
		foreach (Room r in rlst2) { rlst1.Remove(r); }

		// Each remaining room joins this pillar; degenerate ones are destroyed, polygons and rooms
		// with connected edges are rebuilt through MergeFromMyPillar, which queues extra edges.
		foreach (Room r in rlst1)
		{
			MyPillar.AddRoom(r);

			if (AddToDeletedRooms(r)) continue;
			if (r.isPolygon() || connectedPillars.ContainsKey(r))
			{
				MergeFromMyPillar(r, connectedPillars, connectedPillarsNew, ref CheckRoomsLater);
			}
			PrintAllDetails();
		}
		CheckForNewRooms(CheckRoomsLater);
		// pillar doesn't hold any wall any more So destroy immiedately
		pillar.DestroyPillar();

		// If merging left this pillar with no wall (e.g. its only wall led to the absorbed
		// pillar), it is destroyed and finalizing is skipped.
		if (wallObj.Count == 0)
		{
			DestroyPillar();
			PrintAllDetails();
			return;
		}
		FinalizeMerge(rlst1);
	}

	public void MergeRoomsOnDeleteWall(Pillar pillar, List<Room> rlst)
	{
		// Runs the room-rebuild part of MergePillar over the given rooms without moving walls or
		// adjacency; rlst1 is the same list object as rlst.
		Dictionary<Room, List<VertexEdge>> CheckRoomsLater = new Dictionary<Room, List<VertexEdge>>();
		Dictionary<Room, List<VertexEdge>> connectedPillars, connectedPillarsNew;
		List<Room> rlst1 = rlst;
		connectedPillarsNew = MyPillar.ConnectedPillars(pillar, rlst);
		connectedPillars = pillar.ConnectedPillars(MyPillar, rlst);

		foreach (Room r in rlst1)
		{
			PrintAllDetails();
			if (AddToDeletedRooms(r)) continue;
			if (r.isPolygon() || connectedPillars.ContainsKey(r))
			{
				MergeFromMyPillar(r, connectedPillars, connectedPillarsNew, ref CheckRoomsLater);
			}
		}
		CheckForNewRooms(CheckRoomsLater);
		FinalizeMerge(rlst);
	}

	/// <summary>
	/// add room to deleted rooms if it's walls are 0
	/// or 1 and for 1 check if the room will come again...don;t deleted rooms which would come again
	/// </summary>
	/// <param name="r"></param>
	/// <returns>whether the room was destroyed</returns>
	public bool AddToDeletedRooms(Room r)
	{
		// A room with no walls is always destroyed.
		if (r.walls.Count == 0)
		{
			r.DestroyRoom();
			return true;
		}
		else if (r.walls.Count == 1 && r.walls.First.Value.RoomsList().Count > 1)
		{
			// A room of one wall that already belongs to more than one room is destroyed too.
			r.DestroyRoom();
			return true;
		}
		return false;
	}

	/// <summary>
	/// for each room containing this pillar merge them
	/// </summary>
	/// <param name="r">room</param>
	/// <param name="connectedPillars">rooms and the variables containing non this pillars</param>
	/// <param name="connectedPillarsNew">rooms and the variables containing this pillars</param>
	/// <param name="CheckRoomsLater">add extra new rooms</param>
	public void MergeFromMyPillar(Room r, Dictionary<Room, List<VertexEdge>> connectedPillars, Dictionary<Room, List<VertexEdge>> connectedPillarsNew, ref Dictionary<Room, List<VertexEdge>> CheckRoomsLater)
	{
		// Merges the other pillar's edges into connectedPillarsNew room by room without
		// duplicates; this changes the caller's dictionary, so later rooms in the same loop see
		// the union. r must be a key of it afterwards, or the indexer below throws.
		foreach (KeyValuePair<Room, List<VertexEdge>> keyvalue in connectedPillars)
		{
			foreach (VertexEdge ve in keyvalue.Value)
			{
				if (!connectedPillarsNew.ContainsKey(keyvalue.Key))
				{
					connectedPillarsNew.Add(keyvalue.Key, new List<VertexEdge>());
				}
				if (!connectedPillarsNew[keyvalue.Key].Contains(ve))
				{
					connectedPillarsNew[keyvalue.Key].Add(ve);
				}
			}
		}

		// Extra edges are queued before r is rebuilt from its combined edge list.
		AddToCheckRooms(connectedPillarsNew, ref CheckRoomsLater);
		r.MergePillarsForRoom(MyPillar, connectedPillarsNew[r]);

	}

	public void AddToCheckRooms(Dictionary<Room, List<VertexEdge>> connectedPillarsNew, ref Dictionary<Room, List<VertexEdge>> CheckRoomsLater)
	{
		// The counter is shared by all rooms, so only the very first edge overall is skipped.
		// {R1:[e1,e2], R2:[e3]} queues R1:[e2], R2:[e3]. Every room gets a key even with nothing
		// queued, and repeated calls append again.
		int i = 0;
		foreach (KeyValuePair<Room, List<VertexEdge>> keyvalue in connectedPillarsNew)
		{
			if (!CheckRoomsLater.ContainsKey(keyvalue.Key))
			{
				CheckRoomsLater.Add(keyvalue.Key, new List<VertexEdge>());
			}
			foreach (VertexEdge ve in keyvalue.Value)
			{
				if (i != 0)
				{
					CheckRoomsLater[keyvalue.Key].Add(ve);
				}
				i++;
			}
		}
	}

	/// <summary>
	/// Like MergeFromMyPillar but uses connectedPillars as given, without combining.
	/// </summary>
	public void MergeFromOtherPillar(Room r, Dictionary<Room, List<VertexEdge>> connectedPillars, ref Dictionary<Room, List<VertexEdge>> CheckRoomsLater)
	{
		AddToCheckRooms(connectedPillars, ref CheckRoomsLater);
		r.MergePillarsForRoom(MyPillar, connectedPillars[r]);
	}

	/// <summary>
	/// Axis-aligned bounds overlap with another pillar merges it into this one at once.
	/// </summary>
	public bool CollidesWith(Pillar p)
	{
		if (p != this)
		{
			if (thisCollider.bounds.Intersects(p.GetComponent<Collider>().bounds))
			{
				MergePillar(p);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same bounds test as CollidesWith, with no merge.
	/// </summary>
	public bool CheckCollidesWith(Pillar p)
	{
		if (p != this)
		{
			if (thisCollider.bounds.Intersects(p.GetComponent<Collider>().bounds))
			{
				return true;
			}
		}
		return false;
	}

	public void ShowHidePillar(bool displayPillars)
	{
		// Toggles this renderer and every MeshRenderer below it, which includes the label when one
		// was created in Start.
		thisRenderer.enabled = displayPillars;

		var pillarMeshRend = GetComponentsInChildren<MeshRenderer>();

		foreach (MeshRenderer pillarRenderer in pillarMeshRend)
		{
			pillarRenderer.enabled = displayPillars;
		}
	}

	public bool LiesOnWall(Wall thisW)
	{
		// Tests this pillar's position against the line through the wall's two end pillars.
		return thisW.PointOnLine(thisW.wallBack.position, thisW.wallFront.position, thisTransform.position);
	}

	bool CheckAndMergePillars1(ref string strToPrint)
	{
		bool foundOverlap = false;
		// When this pillar is neither the hovered pillar nor the current one, the hovered pillar
		// is moved onto this one and absorbed.
		if (this != currentlySelected && this != CreateWallPillar.currentPillar)
		{
			currentlySelected.transform.position = thisTransform.position;
			MergePillar(currentlySelected);
			foundOverlap = true;
		}
		return foundOverlap;
	}


	public void OnTriggerEnter(Collider other)
	{
		// Only colliders tagged like this pillar's root count: the overlap counter goes up and the
		// other pillar becomes the shared collidedPillar.
		if (other.tag == thisTransform.root.tag)
		{
			SetIntersecting(true);
			collidedPillar = other.transform.root.GetComponent<Pillar>();
		}
	}
	public void TriggerEnterFunction(Collider other)
	{
		// Waking the rigidbody keeps physics reporting the contact. A merge then needs a wall just
		// split, the left button released this frame, no crossing walls, room creation off, and
		// the other collider being the current, not just created, pillar.
		GetComponent<Rigidbody>().WakeUp();
		isCollided = true;
		//if not moving no need to join into one pillar
		if(!Wall.isJustWallSplitted) return;
		if (!Input.GetMouseButtonUp(0)) return;
		if (IntersectsWalls()) return;
		//if the snap is still on merge the pillars
		if (!Room.CreateRoomOnOff && CreateWallPillar.currentPillar != null)
		{
			Pillar p = other.GetComponent<Pillar>();
			Pillar p1 = CreateWallPillar.currentPillar.GetComponent<Pillar>();
			if (other != this.thisCollider && other.gameObject != this && p != null && p == p1 && !CreateWallPillar.isJustCreated)
			{
				MergePillar(p);
				if (p.gameObject != null)
				{
					p.DestroyPillar();
				}
			}
		}
	}
	public void TriggerStayFunction(Collider other)
	{
		GetComponent<Rigidbody>().WakeUp();
		isCollided = true;
		// Until the button is released, the contact only clears the drag flag; on release it
		// merges like TriggerEnterFunction, checking crossing walls after matching the pillar.
		if(!Input.GetMouseButtonUp(0))
		{
			isDragging = false;
			return;
		}
		if (!Room.CreateRoomOnOff && CreateWallPillar.currentPillar != null)
		{
			Pillar p = other.GetComponent<Pillar>();
			Pillar p1 = CreateWallPillar.currentPillar.GetComponent<Pillar>();
			if (other != this.thisCollider && other.gameObject != this && p != null && p == p1 && !CreateWallPillar.isJustCreated)
			{
				if (IntersectsWalls()) return;
				MergePillar(p);
				if (p.gameObject != null)
				{
					p.DestroyPillar();
				}
			}
		}
	}

	/// <summary>
	/// Repeats OnMouseDown plus one drag step with the cursor taken as the pillar's own position,
	/// so the pillar snaps to the grid where it stands and its walls and floors update.
	/// </summary>
	public void ForceMouseUp()
	{
		beforeMouseUpPosition = thisTransform.position;
		offsetpos = thisTransform.position - offset;

		isDragging = true;
		currentDragging = true;
		CreateWallPillar.isMouseClick = false;

		if (ActivateTools.basicPointerBool && mousePointer.gridCam.enabled)
		{
			lastPos = thisTransform.position;
			CreateWallPillar.currentPillar = this.gameObject;
			// Using the current position instead of cursor plus offset keeps the pillar in place
			// before alignment.
			offset = thisTransform.position;
			thisTransform.position = new Vector3(offset.x, thisTransform.position.y, offset.z);
			snappedGridPos = GridFramework.Extensions.Align.Rectangular.AlignVector3(CreateWallPillar.grid, thisTransform.position, thisTransform.lossyScale);
			thisTransform.position = snappedGridPos;
			setObjectPosition(thisTransform.position);
			if (lastPos != thisTransform.position)
			{
				rotateAllWalls();
			}
			foreach (Room r in rooms)
			{
				r.CreateRoomFloor();
			}
		}
	}
	void ConstructTrigger()
	{
	}
    //trigger
	private int _intersecting;

	/// <summary>
	/// Counts overlapping pillars: +1 per enter, -1 per exit, reset to 0 on mouse up;
	/// collidingPillar reflects only the latest event, not the count.
	/// </summary>
	public void SetIntersecting(bool intersecting)
	{
		collidingPillar = intersecting;
		if(intersecting) _intersecting++;
		else _intersecting--;
		TintRed(_intersecting);
	}
	void TintRed(int intersections)
	{
	}
	/// <summary>
	/// True after the most recent trigger enter, false after the most recent exit.
	/// </summary>
	public bool collidingPillar = false;
	/// <summary>
	/// Shared by all pillars: the pillar last entered by any pillar's trigger, cleared on any exit.
	/// </summary>
	public static Pillar collidedPillar = null;
}
