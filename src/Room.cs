using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using weltaNor;

public class Room : System.Object
{


	public Dictionary<Room, List<Pillar>> commonRoomPillars = new Dictionary<Room, List<Pillar>>();
	public LinkedList<Pillar> pillars;
	public LinkedList<Wall> walls;
	public bool PARENT_ROOM;
	public int resX;
	public int resZ;
	public string room_name;
	private bool is_closed;
	public bool isRotated;
	public string room_label = null;
	public GameObject labelTextMesh = null;
	public Texture floorTexture;
	public Texture ceilTexture;
	public Product MyCeilTextureProduct;
	public Product MyFloorTextureProduct;
	public bool isConnectedRoom;
	public GameObject floor = null;
	public bool isJustSplitted;
	public bool isParsed;
	public bool isMoved;
	public bool liesCompletelyInside;
	public Room liesinRoom;
	// Ceilings
	public GameObject ceiling = null;

	public float floorYPos;
	private static bool pillarJustCreated = false;
	private static bool createRoomOnOff = false;

	private Pillar currentLast;
	private Pillar currentFirst;

	public Dictionary<Product, List<GameObject>> cartProductsList = new Dictionary<Product, List<GameObject>>();
	public bool showLabel = true;
	public bool showDimension = true;
	public bool ShowRoomWalls = true;
	public bool ShowRoomCiling = true;

	public Room()
	{
		pillars = new LinkedList<Pillar>();
		is_closed = false;
		walls = new LinkedList<Wall>();
		commonRoomPillars = new Dictionary<Room, List<Pillar>>();

		// Every room registers itself in the master list on construction, including temporary
		// rooms made while splitting.
		CreateWallPillar.RoomsMaster.Add(this);

		// roomCnt is incremented on each construction so names keep counting even for rooms later
		// deleted.
		room_name = "Room : " + CreateWallPillar.roomCnt++;
		labelTextMesh = UnityEngine.Object.Instantiate(Resources.Load("RoomLabel", typeof(GameObject))) as GameObject;
		labelTextMesh.GetComponent<Renderer>().enabled = false;
		labelTextMesh.gameObject.name = room_name;
		room_label = room_name;
		floorTexture = Resources.Load("DefaultFloor") as Texture;
		ceilTexture = null;
		ScaleLabel(cameraZoom.scaleLabelFactor);
	}

	public static bool CreateRoomOnOff
	{
		get
		{
			return createRoomOnOff;
		}
		set
		{
			createRoomOnOff = value;
		}
	}

	public static bool PillarJustCreated
	{
		get
		{
			return pillarJustCreated;
		}
		set
		{
			pillarJustCreated = value;
		}
	}

	public bool IsClosed
	{
		get
		{
			return is_closed;
		}
		set
		{
			is_closed = value;
		}
	}

	public void AddAt(Wall newWall, Wall oldWall, bool after)
	{
		var oldWallNode = walls.Find(oldWall);
		var node = new LinkedListNode<Wall>(newWall);

		if (after)
			walls.AddAfter(oldWallNode, node);
		else
			walls.AddBefore(oldWallNode, node);
	}

	public void AddWalls(Wall w)
	{
		if (walls.Count == 0)
		{
			walls.AddFirst(w);
		}
		else
		{
			walls.AddLast(w);
		}
	}

	public void AddWalls(List<Wall> wList)
	{
		foreach (Wall w in wList)
		{
			AddWalls(w);
		}
	}

	public void AddWalls(LinkedList<Wall> wList)
	{
		foreach (Wall w in wList)
		{
			if (walls.Count == 0)
			{
				walls.AddFirst(w);
			}
			else
			{
				walls.AddLast(w);
			}
		}
	}

	public Wall FirstWall()
	{
		if (walls.Count == 0)
		{
			return null;
		}
		return walls.First.Value;
	}

	public Wall LastWall()
	{
		return walls.Last.Value;
	}

	public Wall SecondLastWall()
	{
		if (walls.Count <= 1)
		{
			return null;
		}
		return walls.Last.Previous.Value;
	}

	public void RemoveWalls(Wall w)
	{
		var removed = walls.Remove(w);
	}

	public void ReplaceWall(Wall newW, Wall oldW)
	{
		walls.Find(oldW).Value = newW;
	}

	public int IndexOfWall(Wall findWall)
	{
		int i = 0;
		int foundI = -1;
		foreach (Wall wl in walls)
		{
			if (wl == findWall)
			{
				foundI = i;
				break;
			}
			i++;
		}
		return foundI;
	}

	/// <summary>
	/// Rooms marked as just split are not counted, so a wall shared only with such a room is still
	/// free.
	/// </summary>
	private int RoomsWithWall(Wall wFind, bool isInsideCompleteRoom = false)
	{
		int cnt = 0;

		foreach (Room r in CreateWallPillar.Rooms)
		{
			if (r.walls.Contains(wFind))
			{
				if (!r.isJustSplitted)
					cnt++;
			}
		}

		return cnt;
	}

	public void AddAt(Pillar newNode, int index, bool after)
	{
		Pillar oldNode = null;
		int i = 0;
		foreach (Pillar pillar in pillars)
		{
			if (i == index)
			{
				oldNode = pillar;
				break;
			}
			i++;
		}

		LinkedListNode<Pillar> oldNodeNode = pillars.Find(oldNode);
		// A pillar that appears twice is the shared first/last pillar of a closed room; searching
		// from the end inserts next to the closing copy, except for index 1 where the first copy
		// is the right neighbour.
		if (RoomPillarCount(oldNode) > 1 && index != 1) // pillar count > 1 to handle the special condition with first pillar
		{
			oldNodeNode = pillars.FindLast(oldNode);
		}
		var node = new LinkedListNode<Pillar>(newNode);

		if (after)
			pillars.AddAfter(oldNodeNode, node);
		else
			pillars.AddBefore(oldNodeNode, node);
		newNode.AddRoom(this);
	}

	public void AddAt(Pillar newNode, Pillar oldNode, bool after)
	{

		var oldNodeNode = pillars.Find(oldNode);
		var node = new LinkedListNode<Pillar>(newNode);

		if (after)
			pillars.AddAfter(oldNodeNode, node);
		else
			pillars.AddBefore(oldNodeNode, node);
		newNode.AddRoom(this);
	}

	public void AddFirstPillar(Pillar p)
	{
		pillars.AddFirst(p);
		p.AddRoom(this);
	}

	public void AddPillars(Pillar p)
	{
		if (pillars.Count == 0)
		{
			pillars.AddFirst(p);
		}
		else
		{
			pillars.AddLast(p);
		}

		if (!p.rooms.Contains(this))
		{
			p.rooms.Add(this);
		}

		if (!CreateWallPillar.PillarsMaster.ContainsKey(p.PillarName))
		{
			CreateWallPillar.PillarsMaster.Add(p.PillarName, p);
		}
	}

	public void AddPillars(LinkedList<Pillar> pList)
	{
		foreach (Pillar p in pList)
		{
			if (pillars.Count == 0)
			{
				pillars.AddFirst(p);
			}
			else
			{
				pillars.AddLast(p);
			}
			if (!p.rooms.Contains(this))
			{
				p.rooms.Add(this);
			}
		}
	}

	public void AddPillars(List<Pillar> pList)
	{
		foreach (Pillar p in pList)
		{
			AddPillars(p);
		}
	}

	public bool PillarExists(Pillar p)
	{
		return pillars.Contains(p);
	}

	public Pillar FirstPillar()
	{
		if (pillars != null && pillars.Count > 0)
		{
			return pillars.First.Value;
		}
		return null;
	}

	public void ReplacePillar(Pillar newP, Pillar oldP)
	{
		if (oldP != null && newP != null)
		{
			if (RoomPillarCount(oldP) != 0)
			{
				newP.AddRoom(this);
			}
			// When the replaced pillar occurs twice it is the closing pillar, so both ends of the
			// list are replaced to keep the room closed.
			if (RoomPillarCount(oldP) > 1)
			{
				pillars.First.Value = newP;
				pillars.Last.Value = newP;
			}
			else
			{
				var oldPn = pillars.Find(oldP);
				if (oldPn != null)
				{
					oldPn.Value = newP;
				}
			}
		}
	}

	public void RemovePillars(Pillar p, bool destroy = true)
	{
		var removed = pillars.Remove(p);
		// LinkedList.Remove drops only the first match; a second call removes the closing copy of
		// a closed room's first pillar.
		if (pillars.Contains(p))
		{
			removed = pillars.Remove(p);
		}
		if (destroy)
		{
			CreateWallPillar.PillarsMaster.Remove(p.PillarName);
		}
	}

	public void RemovePillarAt(int i)
	{
		if (i == 0)
		{
			Pillar p = FirstPillar();
			if (RoomPillarCount(p) == 1)
			{
				p.rooms.Remove(this);
			}
			pillars.RemoveFirst();
		}
		else
		{
			Pillar p = lastPillar();
			if (RoomPillarCount(p) == 1)
			{
				p.rooms.Remove(this);
			}
			pillars.RemoveLast();
		}
	}

	public int RoomPillarCount(Pillar pp)
	{
		int cnt = 0;
		foreach (Pillar p in pillars)
		{
			if (p == pp)
				cnt++;
		}
		return cnt;
	}

	public int WallCountForPillar(Pillar p)
	{
		int cnt = 0;
		foreach (Wall w in walls)
		{
			if (w.wallBack == p.transform || w.wallFront == p.transform)
			{
				cnt++;
			}
		}
		return cnt;
	}

	public int IndexOfPillar(Pillar findPillar)
	{
		int i = 0;
		int foundI = -1;
		foreach (Pillar p in pillars)
		{
			if (p == findPillar)
			{
				foundI = i;
			}
			i++;
		}
		return foundI;
	}

	public int PillarCount
	{
		get
		{
			return pillars.Count;
		}
	}

	public Pillar[] last2Pillars()
	{
		// Return the last and second last pillar
		return new Pillar[] { pillars.Last.Value, pillars.Last.Previous.Value };
	}

	public Pillar lastPillar()
	{
		if (pillars.Last != null)
		{
			return pillars.Last.Value;
		}
		return null;
	}

	public int FirstIndexOf(Wall findW)
	{
		Wall[] wrr = new Wall[walls.Count];
		walls.CopyTo(wrr, 0);
		for (int i = 0; i < wrr.Length; i++)
		{
			if (wrr[i] == findW)
			{
				return i;
			}
		}
		return -1;
	}

	public int FirstIndexOf(Pillar findP)
	{
		Pillar[] wrr = new Pillar[pillars.Count];
		pillars.CopyTo(wrr, 0);
		for (int i = 0; i < wrr.Length; i++)
		{
			if (wrr[i] == findP)
			{
				return i;
			}
		}
		return -1;
	}

	public int LastIndexOf(Pillar findP)
	{
		int foundI = -1;
		Pillar[] wrr = new Pillar[pillars.Count];
		pillars.CopyTo(wrr, 0);
		for (int i = wrr.Length - 1; i >= 0; i--)
		{
			if (wrr[i] == findP)
			{
				return i;
			}
		}
		return foundI;
	}

	public void AddLabel(string label, bool isDebug = true)
	{
		room_label = label;
		labelTextMesh.GetComponent<Renderer>().enabled = true;
		Vector2 centroid = centroidOfPolygon();
		float s;
		// bug fix for infinity used math if
		if ((Mathf.Abs(centroid.x) != float.PositiveInfinity) && float.TryParse(centroid.x.ToString(), out s))
		{
			labelTextMesh.transform.position = new Vector3(centroid.x, floor.transform.position.y, centroid.y);
		}
		labelTextMesh.GetComponent<TextMesh>().text = room_label;
	}

	public void EditLabel(string label)
	{
		if (floor != null)
		{
			room_label = label;
			if (showLabel)
			{
				labelTextMesh.GetComponent<Renderer>().enabled = true;
			}
			Vector2 centroid = centroidOfPolygon();
			labelTextMesh.transform.position = new Vector3(centroid.x, floor.transform.position.y, centroid.y);
			labelTextMesh.GetComponent<TextMesh>().text = room_label;
		}
	}

	public void ShowLabel(bool b = true)
	{
		if (floor != null)
		{
			if (b && !SettingsMenu.roomsLabelOn)
			{
				b = false;
			}
			labelTextMesh.GetComponent<Renderer>().enabled = b;
			showLabel = b;
		}

	}

	public void ScaleLabel(Vector3 scaleFactor)
	{
		if (labelTextMesh != null)
		{
			labelTextMesh.transform.localScale = scaleFactor;
			AutoShowHideLabelAndDimensions();
		}
	}

	private void AutoShowHideLabelAndDimensions()
	{
		if (floor != null)
		{
			float LabelMax = labelTextMesh.GetComponent<Renderer>().bounds.extents.z * 2;
			float floortMax = floor.GetComponent<Renderer>().bounds.extents.z * 2;
			if (LabelMax > floortMax * 0.5f)
			{
				ShowHideLabelAndDimensions(false);
			}
			else
			{
				ShowHideLabelAndDimensions(true);
			}
		}
	}

	public void ShowHideLabelAndDimensions(bool showhide)
	{
		ShowLabel(showhide);
		if (!showDimension || !SettingsMenu.dimensionsOn)
		{
			showhide = false;
		}
		ShowHideRoomDimensions(showhide, false);
	}

	public void DeleteRoom(bool removeProducts = true)
	{
		List<Pillar> todelPillars = new List<Pillar>();
		List<Wall> todelWalls = new List<Wall>();
		int cnt = pillars.Count;
		// On a closed room the last pillar repeats the first, so it is not visited twice when
		// deciding which pillars to release.
		if (FirstPillar() == lastPillar())
			cnt--;

		int i = 0;
		foreach (Wall w in walls)
		{
			// Only walls owned by this room alone are destroyed; shared walls stay for the
			// neighbouring room.
			if (w.RoomsList().Count == 1)
			{ todelWalls.Add(w); }
		}
		foreach (Pillar p in pillars)
		{
			if (i < cnt)
			{
				// Pillars shared with another live room are only detached from this room, not
				// destroyed.
				if (p.GetNonDeletedRooms().Count > 1)
				{
					p.rooms.Remove(this);
				}
				else if (!todelPillars.Contains(p))
				{
					todelPillars.Add(p);
				}
			}
			i++;
		}
		if (floor != null)
		{
			UnityEngine.Object.Destroy(floor.gameObject);
		}

		// Destroy the ceiling

		if (ceiling != null)
		{
			UnityEngine.Object.Destroy(ceiling.gameObject);
		}

		foreach (Wall w in todelWalls)
		{
			w.DestroyWall();
		}
		foreach (Pillar p in todelPillars)
		{
			p.DestroyPillar();
		}

		if (removeProducts)
		{
			List<GameObject> gos = new List<GameObject>();
			foreach (var item in cartProductsList)
			{
				foreach (var go in item.Value)
				{
					if (go != null && go.GetComponent<dragSceneItems>() != null)
					{
						gos.Add(go);
					}
				}
			}

			for (int i1 = 0; i1 < gos.Count; i1++)
			{
				gos[i1].GetComponent<dragSceneItems>().DeleteProduct();
			}
			cartProductsList.Clear();
			// The product dictionary is set to null after deletion, so AddProduct or
			// GetAllRoomWallProducts on this room afterwards would throw.
			cartProductsList = null;
		}
		UnityEngine.Object.Destroy(labelTextMesh);
		CreateWallPillar.AddDeletedRooms(this);
	}

	public void AddProduct(Product savedProduct, GameObject newProductObject)
	{
		if (!(cartProductsList.ContainsKey(savedProduct)))
		{
			cartProductsList.Add(savedProduct, new List<GameObject>());
		}
		cartProductsList[savedProduct].Add(newProductObject);
	}

	public void RemoveProduct(Product savedProduct, GameObject removeProductObject)
	{
		if (cartProductsList.ContainsKey(savedProduct))
		{
			cartProductsList[savedProduct].Remove(removeProductObject);
			if (cartProductsList[savedProduct].Count == 0)
			{
				cartProductsList.Remove(savedProduct);
			}
		}
	}

	public void DuplicateRoom()
	{
		ActivateTools AT = GameObject.Find("GridCamera").GetComponent<ActivateTools>();
		Room duplicateRoom = AT.freehandConstrucour.GetComponent<CreateWallPillar>().CreateDuplicateRoom(this);
		UndoScene.RecordEvent("pannel", "duplicateDelete", typeof(Room), duplicateRoom, null, true);

		duplicateRoom.DuplicateProducts(this);

		// The duplicate's parts are parented under one temporary object so the whole room can be
		// moved as a unit, then detached and the holder destroyed.
		GameObject roomGo = duplicateRoom.CombineRoomPartsIntoOne();

		// Now put the combined room at a good place for selection
		roomGo.transform.position = new Vector3(-1.169571f, roomGo.transform.position.y, -1.908249f);

		// Finally detach all the parts
		duplicateRoom.DetachRoomParts();
		UnityEngine.Object.Destroy(roomGo);
	}

	public void DuplicateProducts(Room other)
	{
		foreach (var item in other.cartProductsList)
		{

			// Add throws if the key already exists, so this expects the target room to start with
			// no entry for any product of the source room.
			cartProductsList.Add(item.Key, new List<GameObject>());

			foreach (var c in item.Value)
			{
				// Only objects carrying dragSceneItems are cloned; others are skipped but their
				// product key is still added with an empty list.
				if (c.GetComponent<dragSceneItems>() == null)
				{
					continue;
				}

				GameObject cc = UnityEngine.Object.Instantiate(c);
				ActivateTools.staticObjCreater.GetComponent<createDragetitems>().createdObjList.Add(cc);

				cc.GetComponent<dragSceneItems>().productInRoom = this;
				cartProductsList[item.Key].Add(cc);
			}
		}
	}

	public void DetachRoomParts()
	{
		foreach (Wall w in walls)
		{
			w.transform.parent = null;
			w.DimensionsLeft.transform.parent = null;
			w.DimensionsRight.transform.parent = null;
			w.WallCenterMeasureDisplay.transform.parent = null;
		}
		foreach (var item in cartProductsList)
		{
			foreach (var c in item.Value)
			{
				c.transform.parent = null;
			}
		}
		foreach (Pillar p in pillars)
		{
			p.transform.parent = null;
		}
		if (floor != null)
		{
			floor.transform.parent = null;
		}
		labelTextMesh.transform.parent = null;
	}

	public GameObject CombineRoomPartsIntoOne() // for duplication
	{
		GameObject emptyForHolder = new GameObject();

		foreach (Wall w in walls)
		{
			w.transform.parent = emptyForHolder.transform;
			w.DimensionsRight.transform.parent = emptyForHolder.transform;
			w.DimensionsLeft.transform.parent = emptyForHolder.transform;
			w.WallCenterMeasureDisplay.transform.parent = emptyForHolder.transform;
		}
		foreach (var item in cartProductsList)
		{
			foreach (var c in item.Value)
			{
				c.transform.parent = emptyForHolder.transform;
			}
		}
		foreach (Pillar p in pillars)
		{
			p.transform.parent = emptyForHolder.transform;
		}
		if (floor != null)
		{
			floor.transform.parent = emptyForHolder.transform;
		}
		labelTextMesh.transform.parent = emptyForHolder.transform;
		return emptyForHolder;
	}

	public override string ToString()
	{
		string pls = "\n\r-----Pillars : ";
		foreach (Pillar p in pillars)
		{
			pls += p.PillarName + ",";
		}
		string wls = "\n\r ----Walls: ";
		foreach (Wall w in walls)
		{
			wls = wls + w.WallName + ", ";
		}

		return "Room : " + room_name + ":::::: " + "Pillars Count : " + pillars.Count + ", Walls Count : " + walls.Count
			+ "\r\n\r\n============== Pillars & Wall List ==============\r\n" + pls + wls + "\r\n===============\r\n";
	}

	public bool Equals(Room r)
	{
		// Check count of pillars
		if (r.pillars.Count != pillars.Count)
		{
			return false;
		}
		foreach (Pillar p in r.pillars)
		{
			if (!pillars.Contains(p))
			{
				return false;
			}
		}

		if (r.walls.Count != walls.Count)
		{
			return false;
		}

		foreach (Wall w in r.walls)
		{
			if (!walls.Contains(w))
			{
				return false;
			}
		}
		return true;
	}

	public void DestroyRoom()
	{
		foreach (Pillar p in pillars)
		{
			p.rooms.Remove(this);
		}
		if (floor != null)
		{
			UnityEngine.Object.Destroy(floor);
		}

		if (ceiling != null)
		{
			UnityEngine.Object.Destroy(ceiling);
		}
		walls.Clear();

		UnityEngine.Object.Destroy(labelTextMesh);
		CreateWallPillar.AddDeletedRooms(this);
	}

	public bool isPolygon()
	{
		if (pillars.Count == 0)
		{
			return false;
		}
		// A closed outline needs the first pillar repeated at the end and at least three walls; a
		// single wall drawn back onto itself does not count.
		if (pillars.First.Value == pillars.Last.Value)
		{
			int count = walls.Count;
			if (count >= 3)
			{
				return true;
			}
		}
		return false;
	}

	public Vector2 centroidOfPolygon()
	{

		// need to compute the correct centroid to draw the label at the correct position
		Vector2 centroid = UnityEngine.Vector2.zero;
		float signedArea = 0.0f;
		float x0 = 0.0f; // Current vertex X
		float y0 = 0.0f; // Current vertex Y
		float x1 = 0.0f; // Next vertex X
		float y1 = 0.0f; // Next vertex Y
		float a = 0.0f;  // Partial signed area

		// For all vertices except last
		int count = pillars.Count;
		int i = 0;
		Pillar[] parr = new Pillar[pillars.Count];
		pillars.CopyTo(parr, 0);
		i = 0;
		// The pillar list of a closed room repeats its first pillar at the end, so the loop walks
		// count-1 edges and the closing edge below pairs the duplicate with itself, adding zero.
		for (; i < count - 1; ++i) // remember the last and first pillar are same
		{
			x0 = parr[i].transform.position.x;
			y0 = parr[i].transform.position.z;
			x1 = parr[i + 1].transform.position.x;
			y1 = parr[i + 1].transform.position.z;
			a = x0 * y1 - x1 * y0;
			signedArea += a;
			centroid.x += (x0 + x1) * a;
			centroid.y += (y0 + y1) * a;
		}

		// Do last vertex separately to avoid performing an expensive
		// modulus operation in each iteration.
		x0 = parr[i].transform.position.x;
		y0 = parr[i].transform.position.z;
		x1 = parr[0].transform.position.x;
		y1 = parr[0].transform.position.z;
		a = x0 * y1 - x1 * y0;
		signedArea += a;
		centroid.x += (x0 + x1) * a;
		centroid.y += (y0 + y1) * a;

		signedArea *= 0.5f;
		// Shoelace centroid: for a 2x2 square the summed cross terms give signedArea 4 and each
		// axis sum 24, so 24/(6*4)=1 puts the label at (1,1). A degenerate outline gives zero area
		// and an infinite or NaN result, which AddLabel guards against.
		centroid.x /= (6.0f * signedArea);
		centroid.y /= (6.0f * signedArea);
		return centroid;
	}

	private float AreaOfPolygon(List<Pillar> polygonPillars)
	{
		float A = 0.0f;
		for (int p = 0; p < polygonPillars.Count - 1; p++)
		{
			Vector2 PreviousVertex = new Vector2(polygonPillars[p].transform.position.x, polygonPillars[p].transform.position.z);
			Vector2 Vertex = new Vector2(polygonPillars[p + 1].transform.position.x, polygonPillars[p + 1].transform.position.z);
			// Runs over consecutive pairs only; with a closed list whose last pillar equals the
			// first this already includes the closing edge.
			A = A + ((PreviousVertex.x * Vertex.y) - (PreviousVertex.y * Vertex.x));
		}
		A = A / 2;
		return A;
	}

	// Returns the Area of the Polygon made up of all the pillars
	// Tested and Verified with Triangulation of the Polygon
	public float PolygonArea()
	{
		Vector3 total = Vector3.zero;
		// N is the index of the repeated closing pillar; at that step the first vertex is used
		// instead so the polygon closes on v[0].
		int N = pillars.Count - 1;
		Vector3 Vip1 = Vector3.zero;
		Vector3 Vi = Vector3.zero;
		Vector3[] v = new Vector3[3];
		int i = 0;
		foreach (Pillar p in pillars)
		{
			if (i < 3)
			{
				v[i] = p.PillarTransform.position;
			}
			if (i < 1)
			{
				Vi = p.PillarTransform.position;
			}
			else
			{
				if (i == N)
				{
					Vip1 = v[0];
				}
				else
				{
					Vip1 = p.PillarTransform.position;
				}
				Vector3 prod = Vector3.Cross(Vip1, Vi);
				total = total + prod;
				Vi = Vip1;
			}
			// i stops advancing at N, so any pillars past it would reuse the closing step.
			if (i < N)
			{
				i++;
			}
		}
		// Projecting the summed cross products on the plane normal of the first three vertices
		// gives twice the area; Abs removes the dependence on winding.
		Vector3 n = unit_normal(v[0], v[1], v[2]);
		float res = float.IsNaN(n.x) ? total.magnitude : Vector3.Dot(total, n);
		return Mathf.Abs(res / 2);
	}

	public float PolygonAreaFromWall()
	{
		Vector3 total = Vector3.zero;
		int N = walls.Count;
		Vector3 Vip1 = Vector3.zero;
		Vector3 Vi = Vector3.zero;
		Vector3[] v = new Vector3[3];
		int i = 0;
		foreach (Wall w in walls)
		{ // in this case i is taken only as we need to find
		  //three of Pillars for our unit_normal finding
			if (i < 3)
			{
				v[i] = w.transform.position;
			}
			if (i < 1)
			{
				Vi = w.transform.position;
			}
			else
			{
				if (i == N)
				{
					Vip1 = v[0];
				}
				else
				{
					Vip1 = w.transform.position;
				}
				Vector3 prod = Vector3.Cross(Vip1, Vi);
				total = total + prod;
				Vi = Vip1;
			}
			if (i < N)
			{
				i++;
			}
		}
		total = total + Vector3.Cross(v[0], Vi);
		Vector3 n = unit_normal(v[0], v[1], v[2]);
		float res = float.IsNaN(n.x) ? total.magnitude : Vector3.Dot(total, n);
		return Mathf.Abs(res / 2);
	}

	// To find orthogonal normal vector
	public float det(Vector3[] a)
	{
		return a[0][0] * a[1][1] * a[2][2] + a[0][1] * a[1][2] * a[2][0]
				+ a[0][2] * a[1][0] * a[2][1] - a[0][2] * a[1][1] * a[2][0]
				- a[0][1] * a[1][0] * a[2][2] - a[0][0] * a[1][2] * a[2][1];

	}

	public Vector3 unit_normal(Vector3 a, Vector3 b, Vector3 c)
	{
		Vector3[] m1 = { new Vector3(1, a[1], a[2]), new Vector3(1, b[1], b[2]), new Vector3(1, c[1], c[2]) };
		Vector3[] m2 = { new Vector3(a[0], 1, a[2]), new Vector3(b[0], 1, b[2]), new Vector3(c[0], 1, c[2]) };
		Vector3[] m3 = { new Vector3(a[0], a[1], 1), new Vector3(b[0], b[1], 1), new Vector3(c[0], c[1], 1) };

		float detX = det(m1);
		float detY = det(m2);
		float detZ = det(m3);
		// If the first three points are collinear all three determinants are zero and this divides
		// by zero, giving a NaN normal; the area methods then use the length of the summed cross products.
		float o = Mathf.Sqrt(Mathf.Pow(detX, 2) + Mathf.Pow(detY, 2) + Mathf.Pow(detZ, 2));
		return new Vector3(detX / o, detY / o, detZ / o);
	}

	// Floor mesh work
	public void CreateRoomFloor()
	{
		// Remembers the current floor height before the floor object is destroyed and rebuilt.
		if (floor != null)
		{
			floorYPos = floor.transform.position.y;
		}
		// Ceiling products are copied out before the old ceiling is destroyed and handed to the
		// new one, so rebuilding the floor keeps them attached.
		Dictionary<Product, List<GameObject>> tmpCeiling = new Dictionary<Product, List<GameObject>>();

		// First save the current ceiling products

		if (ceiling != null)
		{
			foreach (var item in ceiling.GetComponent<Ceiling>().cartProductsList)
			{
				tmpCeiling.Add(item.Key, item.Value);
			}
		}

		UnityEngine.Object.Destroy(floor); // destroy floor if already created
		UnityEngine.Object.Destroy(ceiling);  // Destroy the ceiling if already created

		// The last pillar duplicates the first on a closed room, so the mesh uses one vertex fewer
		// than the pillar list; a square with five list entries yields four vertices.
		int nVertices = pillars.Count - 1;

		if (isPolygon())
		{
			floor = new GameObject();
			floor.name = room_name;
			floor.transform.position = new Vector3(floor.transform.position.x, ConfigStatics.FLOOR_POSITION, floor.transform.position.z);
			MeshFilter filter = floor.AddComponent<MeshFilter>();
			Mesh mesh = filter.mesh;
			floor.AddComponent<MeshRenderer>();
			floor.AddComponent<Floor>();
			floor.GetComponent<Floor>().myRoom = this;
			Material m = Resources.Load("Mat") as Material;
			floor.GetComponent<Renderer>().material = m;
			floor.GetComponent<Renderer>().material.color = Color.white;

			Rigidbody rb = floor.AddComponent<Rigidbody>();
			rb.isKinematic = true;
			rb.useGravity = false;
			// Initialize the vertices of the Mesh.

			Vector2[] Vertices2D = new Vector2[nVertices];
			Vector3[] Vertices = new Vector3[nVertices];
			int i = 0;
			foreach (Pillar p in pillars)
			{
				Vertices2D[i] = new Vector2(p.transform.position.x, p.transform.position.z);
				Vertices[i] = p.transform.position;
				// Stopping at nVertices-1 keeps the repeated closing pillar out of the vertex
				// arrays, which are sized one short of the list.
				if (i < nVertices - 1)
					i++;
				else
					break; // need to break to avoid last pillar update
			}

			Vector3[] normals = new Vector3[Vertices2D.Length];
			for (int i1 = 0; i1 < normals.Length; i1++)
				normals[i1] = Vector3.up;

			Vector2[] uv = new Vector2[Vertices2D.Length];
			for (int i1 = 0; i1 < uv.Length; i1++)
				uv[i1] = new Vector2(Vertices2D[i1].x, Vertices2D[i1].y);

			// Use the triangulator to get indices for creating triangles
			Triangulator tr = new Triangulator(Vertices2D);
			int[] indices = tr.Triangulate();

			// Assign tris to the mesh
			mesh.vertices = Vertices;
			mesh.normals = normals;
			mesh.uv = uv;
			mesh.triangles = indices;

			// Calculate bounds for the mesh
			mesh.RecalculateBounds();

			floor.AddComponent<MeshCollider>();

			AddLabel(room_label);

			floor.transform.position = new Vector3(floor.transform.position.x, ConfigStatics.FLOOR_POSITION, floor.transform.position.z);

			floor.AddComponent<TextureTilingController>();
			floor.GetComponent<Floor>().SetFloorTexture(floorTexture, floor.GetComponent<Floor>().myRoom.MyFloorTextureProduct);
			TextureTilingController c = floor.GetComponent<TextureTilingController>();
			c.texture = floorTexture;
			c.UpdateTiling();


			// Create the ceiling
			CreateRoomCeiling(nVertices, tmpCeiling);


			SetFloorCeilRenderQueue();

			AutoShowHideLabelAndDimensions();
		}
		else if (labelTextMesh != null)
		{
			labelTextMesh.GetComponent<Renderer>().enabled = false;
		}
	}

	public void SetFloorCeilRenderQueue()
	{
		float initialFloorPos = ConfigStatics.FLOOR_POSITION;
		float shift = 0;
		Vector3 temp = Vector3.zero;
		List<Floor> foundFloors = new List<Floor>();
		// Floors whose colliders overlap a sphere around the label are stacked in 0.01 steps,
		// largest area lowest, so smaller rooms drawn inside bigger ones render above them instead
		// of z-fighting.
		Collider[] hitColliders = Physics.OverlapSphere(labelTextMesh.transform.position, floor.GetComponent<Renderer>().bounds.extents.x / 2f);
		bool floorAndLabelOvelap = false;
		foreach (var hitCollider in hitColliders)
		{
			if (hitCollider.tag.ToLower() == "floor")
			{
				if (hitCollider == floor.GetComponent<Collider>())
				{
					floorAndLabelOvelap = true;
				}
				foundFloors.Add(hitCollider.GetComponent<Floor>());
			}
		}

		foundFloors = foundFloors.OrderByDescending(h => h.myRoom.PolygonArea()).ToList();
		float polyArea = PolygonArea();
		float onPos = -1;
		foreach (Floor f in foundFloors)
		{
			// When this floor is smaller than a found floor and was not itself hit, it takes that
			// floor's slot and the following floors move up by one extra step.
			if (!floorAndLabelOvelap && polyArea > f.myRoom.PolygonArea())
			{
				onPos = shift;
				shift += 0.01f;
			}
			temp = f.transform.position;
			temp.y = initialFloorPos + shift;
			f.transform.position = temp;
			shift += 0.01f;
		}

		if (!floorAndLabelOvelap)
		{
			Vector3 tmp = floor.transform.position;
			// If no larger floor was found, onPos stays -1 and this floor goes above all the
			// floors that were stacked.
			if (onPos == -1)
			{
				tmp.y = initialFloorPos + shift;
			}
			else
			{
				tmp.y = initialFloorPos + onPos;
			}
			floor.transform.position = tmp;


		}
	}

	public void SetFloorYPosition(out float floorYPos, out float ceilYPos)
	{
		floorYPos = 0f;
		ceilYPos = 0f;

		var hits = Physics.RaycastAll(labelTextMesh.transform.position, labelTextMesh.transform.forward, Mathf.Infinity).OrderBy(h => h.distance).ToArray();
		float fPos = 0;
		float cPos = 0;
		foreach (RaycastHit hit in hits)
		{
			if (hit.collider.tag.ToLower() == "floor")
			{
				// The first floor hit sets the base height; each further floor adds another 0.005,
				// so stacked floors stay apart.
				if (fPos == 0)
				{
					fPos = hit.collider.transform.position.y + 0.005f;
					ceilYPos = -4.764904f;
				}
				else
				{
					fPos = fPos + 0.005f;
					// if done by simple 0.005f ,then may be floor and ceiling touch each other and wouldnot be 
					// transparent , because the distance is too low to determine that this floor is below this ceil.
					ceilYPos = ceilYPos - 0.005f;
				}
			}
		}

		floorYPos = fPos;
		// Both outputs are overwritten here with fPos and cPos, so the ceiling values set inside
		// the loop do not reach the caller.
		ceilYPos = cPos;
	}

	private void CreateRoomCeiling(int nVertices, Dictionary<Product, List<GameObject>> cartProductsList)
	{
		// The ceiling is cloned from the finished floor so it shares the same outline; the Floor
		// component is removed so only the Ceiling one refers back to this room.
		ceiling = UnityEngine.Object.Instantiate(floor);
		Floor originalScript = ceiling.GetComponent<Floor>();
		UnityEngine.Object.Destroy(originalScript);
		// The ceiling collider starts disabled so clicks and overlap tests keep hitting the floor.
		ceiling.GetComponent<MeshCollider>().enabled = false;
		ceiling.AddComponent<Ceiling>();
		ceiling.GetComponent<Ceiling>().myRoom = this;
		(ceiling).name = room_name + " ceiling";
		ceiling.transform.position = new Vector3(ceiling.transform.position.x, -4.759904f, ceiling.transform.position.z);
		ceiling.tag = "Ceiling";
		ceiling.layer = 15;
		MeshFilter filter = ceiling.GetComponent<MeshFilter>();
		if (filter != null)
		{
			Mesh mesh = filter.mesh;
			Vector3[] normals = mesh.normals;
			// Normals and the winding of every triangle are both reversed so the copied mesh faces
			// downward and is visible from below.
			for (var i = 0; i < normals.Length; i++)
				normals[i] = -normals[i];
			mesh.normals = normals;

			for (var m = 0; m < mesh.subMeshCount; m++)
			{
				var triangles = mesh.GetTriangles(m);
				for (var i = 0; i < triangles.Length; i += 3)
				{
					var temp = triangles[i + 0];
					triangles[i + 0] = triangles[i + 1];
					triangles[i + 1] = temp;
				}
				mesh.SetTriangles(triangles, m);
			}
		}
		ceiling.transform.position = new Vector3(floor.transform.position.x, -0.62f, floor.transform.position.z);
		ceiling.SetActive(ConfigStatics.isCeilingOn);

		Material m1 = Resources.Load("Mat") as Material;
		ceiling.GetComponent<Renderer>().material = m1;
		ceiling.GetComponent<Renderer>().material.color = Color.white;
		if (ceilTexture != null)
		{
			ceiling.GetComponent<Ceiling>().SetCeilingTexture(ceilTexture, ceiling.GetComponent<Ceiling>().myRoom.MyCeilTextureProduct);
			TextureTilingController c = ceiling.GetComponent<TextureTilingController>();
			c.texture = ceilTexture;
			c.UpdateTiling();
		}
		ceiling.GetComponent<Ceiling>().cartProductsList = cartProductsList;
	}

	// when the user ends his  room ,the last and first pillar are same pillar, so handle that
	public void endRoom()
	{
		// End the room
		Pillar p = pillars.Last.Value;
		// The last pillar is the temporary end point of drawing; its single wall is removed and
		// destroyed with it so the room ends on the previous pillar.
		Wall w = p.wallObj[0];
		p.DestroyPillar();
		Pillar p2 = pillars.Last.Value;
		p2.RemoveWall(w);
		var removed = walls.Remove(w);
		w.DestroyWall(false);
		// A single click without dragging leaves one pillar and no wall; that pillar is destroyed
		// only if no other room's wall still uses it.
		if (pillars.Count == 1 && walls.Count == 0) // This will happen if there is a free drawn circle(single pillar) 
		{
			if (pillars.First.Value.wallObj.Count == 0)
			{
				pillars.First.Value.DestroyPillar();
			}
			CreateWallPillar.AddDeletedRooms(this);
		}
		else
		{
			AddRoomToOpenClosedList();
		}
	}

	// only when the last pillars distance is not  less than tolerance
	// if the distance is more than tolerance, then this will be open room
	public void endRoomOnCreate(Pillar other)
	{
		other.SimpleMergePillar(pillars.Last.Value);
		CreateRoomFloor();
		CreateWallPillar.AddClosedRooms(this);
	}

	// During the onclick the user never drags the mouse, so return and destroy the 
	// room if more than 1 wall is there connected, we also need to destroy all the connected walls and pillars
	// end the room from here with tolerance i.e setting last pillar to be same coordinate as first pillar

	// RMB
	public void endRoomOnClick(Pillar other, int force)
	{
		if (other.name != pillars.Last.Value.name)
		{
			other.SimpleMergePillar(pillars.Last.Value);
			// this is for merging the rooms  if requierd
			currentLast = lastPillar();
			currentFirst = FirstPillar();
			// Must run after merging the pillars: a one-wall room whose wall already belongs to
			// another room, or a wall-less room, is dropped.
			if (isUnwantedRoom())
			{
				DestroyRoom();
				return;
			}

			if (pillars.First != null)
			{
				Pillar currentLastS = lastPillar();
				// A pillar with fewer than two walls in this room is an open end that may join an
				// open room drawn earlier.
				if (WallCountForPillar(pillars.First.Value) < 2)
				{
					Room fromr2 = pillars.First.Value.InnerOpenRoomToBeMergedOnCreate(
						pillars.First.Value.GetNonDeletedRooms(), pillars.First.Value);
					if (fromr2 != null)
					{
						SimpleMergeRooms(fromr2, pillars.First.Value);
					Debug.Log("first   "+pillars.First);
					}
				}

				if (WallCountForPillar(currentLastS) < 2)
				{
					Room fromr2 = currentLastS.InnerOpenRoomToBeMergedOnCreate(currentLastS.GetNonDeletedRooms(), currentLastS);
					if (fromr2 != null)
					{
						SimpleMergeRooms(fromr2, currentLastS);
					Debug.Log("simplemerger   r2   last");
					}
				}

			}
			ExtractNonConnectedRoom(other);
			AddRoomToOpenClosedList();
		}
	}

	public void endOnSplit(Pillar other)
	{

		if (WallCountForPillar(pillars.First.Value) < 2)
		{
			Room fromr2 = pillars.First.Value.InnerOpenRoomToBeMergedOnCreate(
				pillars.First.Value.GetNonDeletedRooms(), pillars.First.Value);
			if (fromr2 != null)
			{
				SimpleMergeRooms(fromr2, pillars.First.Value);
			}
		}
		currentLast = lastPillar();
		currentFirst = FirstPillar();
		ExtractNonConnectedRoom(other, true);
		AddRoomToOpenClosedList();
	}

	public void endOnSplitFromMerge(Pillar other)
	{
		ExtractNonConnectedRoom(other, true);
		if (isPolygon())
		{
			CreateWallPillar.AddClosedRooms(this);
		}
		else if (walls.Count == 0)
		{
			CreateWallPillar.AddDeletedRooms(this);
		}
		else
		{
			CreateWallPillar.AddOpenRooms(this);
		}

		CreateRoomFloor();
	}

	public void endRoomOnOverlap()
	{
		// called when a overlapping and no splitting occurs, so the room is automatically open and pillars and walls are removed 0n inside rooms
		// so we need to check if either all deleted or open room
		if (walls.Count == 0)
		{
			CreateWallPillar.AddDeletedRooms(this);
		}
		else
		{
			CreateWallPillar.AddOpenRooms(this);
		}
	}
	// user gets out of the room , need to split the room in two
	public void SplitRoom()
	{
		// handle rooms with walls lying outside i.e also having two rooms connecting to same wall
		bool flag = false; // used to determint where need to connect previous and last wall vertexedge or not
		if (pillars.Count > 1)
		{
			var currentLastPillar = pillars.Last.Value;
			// When the last pillar also occurs earlier in the list, the part before that earlier
			// occurrence is cut off into a new open room.
			if (pillars.First.Value != currentLastPillar && RoomPillarCount(currentLastPillar) > 1)
			{
				LinkedListNode<Pillar> pjj = pillars.Find(currentLastPillar);
				List<LinkedListNode<Pillar>> removedPnrs = new List<LinkedListNode<Pillar>>();

				// Collects nodes from the second-to-last back to the first, so the new room is
				// built by prepending in original order.
				for (; pjj.Previous != null; pjj = pjj.Previous)
				{
					removedPnrs.Add(pjj.Previous);
				}
				Room r = new Room();
				r.AddFirstPillar(currentLastPillar);

				for (int i = 0; i < removedPnrs.Count; i++)
				{
					foreach (KeyValuePair<string, VertexEdge> p1 in removedPnrs[i].Value.adjList)
					{
						LinkedListNode<Wall> wnode = walls.Find(p1.Value.ConnectedToWall);
						if (wnode != null)
						{
							r.walls.AddFirst(wnode.Value);
							walls.Remove(wnode);
						}
					}
					r.AddFirstPillar(removedPnrs[i].Value);
					pillars.Remove(removedPnrs[i]);
				}
				CreateWallPillar.AddOpenRooms(r);
				flag = true;
			}
			// Here the room is clicked/escaped from the last pillar, so create the vertexedge from last to first
			if (walls.Last != null && pillars.Last != null)
			{
				VertexEdge ve = new VertexEdge();
				ve.ConnectedToPillar = pillars.Last.Value;
				ve.ConnectedToWall = walls.Last.Value;
				// Records the edge from the second-to-last to the last pillar once; the key check
				// stops a repeated split from adding it twice.
				if (pillars.Last.Previous.Value.adjList.ContainsKey(pillars.Last.Value.PillarName) == false)
				{
					pillars.Last.Previous.Value.AddAdjList(ve);
				}
			}

			if (!flag)
			{
				CheckIsConnected(currentLastPillar);
			}
		}
		Pillar.PrintAllDetails();
	}

	// Split one pillar moving through multiple rooms
	public void ExtractNonConnectedRoom(Pillar other, bool split = false)
	{
		bool flag = false; // used to determint where need to connect previous and last wall vertexedge or not
		if (pillars.Count > 1)
		{
			if (pillars.First.Value != other && RoomPillarCount(other) > 1)
			{
				LinkedListNode<Pillar> pjj = pillars.Find(other);
				List<LinkedListNode<Pillar>> removedPnrs = new List<LinkedListNode<Pillar>>();

				for (; pjj.Previous != null; pjj = pjj.Previous)
				{
					removedPnrs.Add(pjj.Previous);
				}
				Room r = new Room();
				r.AddFirstPillar(other);

				for (int i = 0; i < removedPnrs.Count; i++)
				{
					foreach (KeyValuePair<string, VertexEdge> p1 in removedPnrs[i].Value.adjList)
					{
						LinkedListNode<Wall> wnode = walls.Find(p1.Value.ConnectedToWall);
						if (wnode != null)
						{
							r.walls.AddFirst(wnode.Value);
							walls.Remove(wnode);
						}
					}
					r.AddFirstPillar(removedPnrs[i].Value);
					pillars.Remove(removedPnrs[i]);
				}
				CreateWallPillar.AddOpenRooms(r);
				flag = true;
			}
			// Here the room is clicked/escaped from the last pillar, so create the vertexedge from last to first
			if (walls.Last != null && pillars.Last != null)
			{
				VertexEdge ve = new VertexEdge();
				ve.ConnectedToPillar = pillars.Last.Value;
				ve.ConnectedToWall = walls.Last.Value;
				if (pillars.Last.Previous.Value.adjList.ContainsKey(pillars.Last.Value.PillarName) == false)
				{
					pillars.Last.Previous.Value.AddAdjList(ve);
				}
			}
			if (!flag)
			{
				CheckIsConnected(other);
			}
		}
	}

	private void CheckIsConnected(Pillar other)
	{
		if (isConnectedRoom && RoomPillarCount(other) == 1)
		{
			LinkedList<Pillar> visitedNodeList = new LinkedList<Pillar>();
			List<VertexEdge> veList = null;
			// create a dummy room of that room and again add it to complete list
			Room insideOuterRoom = null;
			InsideRooms roomInside = new InsideRooms();
			insideOuterRoom = roomInside.InsideAnotherRoom(this);
			DummyRooms savedInnerRoom = null;
			// The enclosing or connected room is emptied and temporarily given this room's outline
			// so the search below runs from it; it is taken out of Rooms so it is not counted as
			// an existing room.
			if (insideOuterRoom != null)
			{
				savedInnerRoom = new DummyRooms();
				savedInnerRoom.SaveRoom(insideOuterRoom);
				insideOuterRoom.RemoveAllWallsPillars();
				insideOuterRoom.AddPillars(pillars);
				insideOuterRoom.AddWalls(walls);
				CreateWallPillar.Rooms.Remove(insideOuterRoom);
			}
			else
			{
				insideOuterRoom = roomInside.ConnectedToInnerRoom(this);
				if (insideOuterRoom != null)
				{
					savedInnerRoom = new DummyRooms();
					savedInnerRoom.SaveRoom(insideOuterRoom);
					insideOuterRoom.RemoveAllWallsPillars();
					insideOuterRoom.AddPillars(pillars);
					insideOuterRoom.AddWalls(walls);
					CreateWallPillar.Rooms.Remove(insideOuterRoom);
				}
			}
			// this is the part which will not get checked because we removed this room
			veList = BreadthFirstSearch(visitedNodeList, lastPillar(), FirstPillar());
			// 1)if veList is empty (BFS == null) then need to set the inner old one
			//  2) if veList is not null, then check if it is unwanted or not , if yes then reset for outer third
			// 3) if veList is not null abd not unwanted then set it as the outer old

			if (veList != null)
			{
				AddVertexEdge(veList);
			}

			// BFScolor flags are global on every pillar and must be reset to WHITE after each
			// search or the next search will skip pillars.
			foreach (KeyValuePair<string, Pillar> p in CreateWallPillar.PillarsMaster)
			{
				p.Value.BFScolor = "WHITE";
			}
			// This room is put in Rooms while the outer room searches so its walls count as used,
			// then removed again afterwards.
			CreateWallPillar.Rooms.Add(this);

			visitedNodeList.Clear();
			if (insideOuterRoom != null)
			{
				List<VertexEdge> onCompleteConnectedRoomPath = insideOuterRoom.BreadthFirstSearch(visitedNodeList,
					insideOuterRoom.lastPillar(), insideOuterRoom.FirstPillar());

				if (onCompleteConnectedRoomPath != null)
				{
					insideOuterRoom.AddVertexEdge(onCompleteConnectedRoomPath);
					insideOuterRoom.CreateRoomFloor();
					CreateWallPillar.AddClosedRooms(insideOuterRoom);
				}
				else if (veList == null)
				{
					//need to reset savedinnerroom
					insideOuterRoom.RemoveAllWallsPillars();
					savedInnerRoom.CopyTo(insideOuterRoom);
					insideOuterRoom.CreateRoomFloor();
					CreateWallPillar.AddClosedRooms(insideOuterRoom);
				}
				else if (insideOuterRoom.isUnwantedRoom())
				{
					DummyRooms originalInner = new DummyRooms();
					originalInner.SaveRoom(insideOuterRoom);
					DummyRooms dRoom = new DummyRooms();
					dRoom.SaveRoom(this);

					insideOuterRoom.RemoveAllWallsPillars();
					dRoom.CopyTo(insideOuterRoom);
					insideOuterRoom.CreateRoomFloor();
					CreateWallPillar.AddClosedRooms(insideOuterRoom);

					// this must be done as we already saved original room , as it was not successful in getting the new one
					// the outer new of the older room

					RemoveAllWallsPillars();
					originalInner.CopyTo(this);
				}
				else
				{
					insideOuterRoom.CreateRoomFloor();
					CreateWallPillar.AddOpenRooms(insideOuterRoom);
				}
			}
			CreateWallPillar.Rooms.Remove(this);
			foreach (KeyValuePair<string, Pillar> p in CreateWallPillar.PillarsMaster)
			{
				p.Value.BFScolor = "WHITE";
			}
		}
	}

	private void AddVertexEdge(List<VertexEdge> vedge)
	{
		string pr = string.Empty;
		string wwd = string.Empty;
		foreach (VertexEdge ve in vedge)
		{
			// Only edges whose wall is not already in the room are appended, so a path that
			// revisits the room's walls does not duplicate them.
			if (!walls.Contains(ve.ConnectedToWall))
			{
				AddPillars(ve.ConnectedToPillar);
				pr += ve.ConnectedToPillar.PillarName;
				ve.ConnectedToPillar.AddRoom(this);
				AddWalls(ve.ConnectedToWall);
				wwd += ve.ConnectedToWall.WallName;
			}
		}
	}
	// Expected output  r2 rooms mereged in one
	public void SimpleMergeRooms(Room r1, Pillar MyPillar)
	{
		Room r2 = this;
		int myPillarIndex = r2.IndexOfPillar(MyPillar);
		int myPillarIndex2 = r1.IndexOfPillar(MyPillar);
		Pillar[] ppr1 = new Pillar[r1.pillars.Count];
		Wall[] wwr1 = new Wall[r1.walls.Count];
		r1.pillars.CopyTo(ppr1, 0);
		r1.walls.CopyTo(wwr1, 0);

		// SImilar to dragging? so merge accordingly
		int i;
		// Four cases by whether the shared pillar is the start or end of each room; index 0 means
		// start, any other index means end, and walls are added so they stay between their
		// pillars.
		if (myPillarIndex2 == 0 && myPillarIndex == 0) // Start and Start
		{
			for (i = 1; i < ppr1.Length; i++)
			{
				r2.AddFirstPillar(ppr1[i]);
				ppr1[i].AddRoom(r2);
				r2.AddAt(wwr1[i - 1], r2.walls.First.Value, false);
				Debug.Log("a");
			}
		}

		if (myPillarIndex2 == 0 && myPillarIndex != 0) // Start and End
		{
			for (i = 1; i < ppr1.Length; i++)
			{
				r2.AddPillars(ppr1[i]);
				ppr1[i].AddRoom(r2);
				r2.AddWalls(wwr1[i - 1]);
				Debug.Log("c");
			}
		}

		if (myPillarIndex2 != 0 && myPillarIndex == 0) // End and Start
		{
			// Walks r1 backward from its second-to-last pillar so its end pillar, the shared one,
			// is not added twice.
			for (i = ppr1.Length - 2; i >= 0; i--)
			{
				// not adding last pillar, try adding , first as it is the one that is common and is being used
				r2.AddFirstPillar(ppr1[i]);
				ppr1[i].AddRoom(r2);
				r2.AddAt(wwr1[i], r2.walls.First.Value, false);
				Debug.Log("d");
			}
		}
		if (myPillarIndex2 != 0 && myPillarIndex != 0) // End and End
		{
			for (i = ppr1.Length - 2; i >= 0; i--)
			{
				// not adding last pillar, try adding , first as it is the one that is common and is being used
				r2.AddPillars(ppr1[i]);
				ppr1[i].AddRoom(r2);
				r2.AddWalls(wwr1[i]);
				Debug.Log("b");
			}
		}
		// r1 is destroyed after its pillars and walls are moved, which only detaches it from its
		// pillars and clears its wall list.
		r1.DestroyRoom();
	}

	public void ManageAllOpenRooms()
	{
		foreach (Room r in CreateWallPillar.OpenRooms)
		{
			bool contains = true;
			foreach (Pillar p in pillars)
			{
				if (!r.pillars.Contains(p))
				{
					contains = false;
					break;
				}
			}
			if (contains)
			{
				int first = r.FirstIndexOf(currentFirst);
				int last = r.LastIndexOf(currentLast);
				// Indices may come in either order depending on the direction the open room was
				// drawn; the smaller one is always the start of the removed span.
				if (first > last)
				{
					r.RemoveRange(last + 1, first);
				}
				else
				{
					r.RemoveRange(first + 1, last);
				}

				r.ValidateOpenRoom();
			}
		}
	}

	public void RemoveRange(int start, int end)
	{
		List<Pillar> del_pillars = new List<Pillar>();
		List<Wall> del_walls = new List<Wall>();
		Pillar[] parr = new Pillar[pillars.Count];
		pillars.CopyTo(parr, 0);
		// The wall array is sized by the pillar count, one more than the walls of an open room, so
		// the last slot stays null.
		Wall[] warr = new Wall[pillars.Count];
		walls.CopyTo(warr, 0);
		for (int i = start; i < end; i++)
		{
			del_pillars.Add(parr[i]);
		}

		foreach (Pillar p in del_pillars)
		{
			RemovePillars(p, false);
		}

		// Walls start one before the first removed pillar because each removed pillar takes the
		// wall leading into it: removing pillars 2..3 removes walls 1..3.
		for (int i = start - 1; i < end; i++)
		{
			del_walls.Add(warr[i]);
		}

		foreach (Wall w in del_walls)
		{
			RemoveWalls(w);
		}
	}

	public void AddRoomToOpenClosedList()
	{
		// Cretae the floor here for deleting after click to the room
		// Create the Floor of the room
		UndoScene.AddOperation("room floor created/destroyed : " + room_name);
		CreateRoomFloor();
		// Floor is rebuilt before classification so a newly closed room gets its mesh and ceiling
		// right away.
		UndoScene.AddOperation("room created : " + room_name);
		if (isPolygon())
		{
			CreateWallPillar.AddClosedRooms(this);
			ManageAllOpenRooms();
		}
		else if (walls.Count == 0)
		{
			CreateWallPillar.AddDeletedRooms(this);
		}
		else
		{
			CreateWallPillar.AddOpenRooms(this);
			Pillar p1 = lastPillar();
			// Open rooms sharing either end pillar are merged into one.
			pillars.First.Value.MergeRooms(pillars.First.Value.GetNonDeletedOpenRooms());
			p1.MergeRooms(p1.GetNonDeletedOpenRooms());
		}
		RemoveUnwantedRooms();
		Pillar.PrintAllDetails();
	}

	private void RemoveUnwantedRooms()
	{
		List<Room> DestroyRooms = new List<Room>();
		foreach (Room r in CreateWallPillar.OpenRooms)
		{
			// A two-pillar room whose only wall already belongs to another room adds nothing and
			// is removed.
			if (r.pillars.Count == 2 && r.walls.Count == 1 && r.walls.First.Value.RoomsList().Count > 1)
			{
				DestroyRooms.Add(r);
			}
		}
		foreach (Room r in DestroyRooms)
		{
			r.DestroyRoom();
		}
	}

	// these open rooms are bad case, we need to delete them
	// this case comes when you have 2 walls only in a room such that
	// the 2 pillar belong to different room , and the 1 wall belong to more than one room
	// eg in Room test1, if you split Room test2 from this room the so that the rescursion mechanssim
	// will make the rooms with 2 pillar and one wall , the 1 wall being attached to other room
	// these type of rooms will be unwanted and results in bug
	public bool isUnwantedRoom()
	{
		if (pillars.Count == 2 && walls.Count == 1 && walls.First.Value.RoomsList().Count > 1)
		{
			return true;
		}
		else if (walls.Count == 0)
		{
			return true;
		}
		return false;
	}

	private string PrintPillarList(List<Pillar> pList)
	{
		string str = string.Empty;
		foreach (Pillar p in pList)
		{
			str += p.PillarName + ",";
		}
		return str;
	}

	public static string PrintRoomList(List<Room> roomList)
	{
		string str = string.Empty;
		foreach (Room r in roomList)
		{
			str += r.room_name + ",";
		}
		return str;
	}

	private string PrintVertexEdge(List<VertexEdge> ve)
	{
		string str = "Pillars : ";
		foreach (VertexEdge v in ve)
		{
			str += v.ConnectedToPillar.PillarName + ",";
		}
		str += "-------------- Walls :";
		foreach (VertexEdge v in ve)
		{
			if (v.ConnectedToWall != null)
			{
				str += v.ConnectedToWall.WallName + ",";
			}
		}
		return str;
	}

	private string PrintWallList(List<Wall> wList)
	{
		string str = string.Empty;
		foreach (Wall w in wList)
		{
			if (w != null)
			{
				str += w.WallName + ",";
			}
		}
		return str;
	}

	private List<VertexEdge> ListFromLinkedlist(LinkedList<VertexEdge> ve)
	{
		List<VertexEdge> vList = new List<VertexEdge>();
		foreach (VertexEdge v in ve)
		{
			vList.Add(v);
		}
		return vList;
	}

	private List<Wall> GetVertexEdgeWalls(List<VertexEdge> veEdge)
	{
		List<Wall> wList = new List<Wall>();
		foreach (VertexEdge ve in veEdge)
		{
			wList.Add(ve.ConnectedToWall);
		}
		return wList;
	}

	private List<Pillar> GetVertexEdgePillars(List<VertexEdge> veEdge)
	{
		List<Pillar> pList = new List<Pillar>();
		foreach (VertexEdge ve in veEdge)
		{
			pList.Add(ve.ConnectedToPillar);
		}
		return pList;
	}

	// Find if possible to open room available
	private List<VertexEdge> BreadthFirstSearch(LinkedList<Pillar> Queue, Pillar sourcePillar, Pillar requiredPillar)
	{
		LinkedList<VertexEdge> visiting = new LinkedList<VertexEdge>();
		// The search starts along the wall into the source pillar from its predecessor; the source
		// must not be the first list entry or Previous is null.
		Wall wallsource = sourcePillar.wallBetween(pillars.Find(sourcePillar).Previous.Value);
		visiting.AddLast(new VertexEdge(wallsource, sourcePillar)); // Pillar is the source pillar

		// Create a list like this [[v1],[v2,v3],[v2,v4,v5],[v2,v4,v6,v7]]
		Dictionary<string, LinkedList<VertexEdge>> visitedPillars = new Dictionary<string, LinkedList<VertexEdge>>();
		// Builds a name-to-edges map from every pillar's undirected adjacency, used as the graph
		// for the search.
		foreach (KeyValuePair<string, Pillar> p in CreateWallPillar.PillarsMaster)
		{
			visitedPillars.Add(p.Key, new LinkedList<VertexEdge>());
			foreach (KeyValuePair<string, VertexEdge> ve in p.Value.adjListUndirected)
			{
				visitedPillars[p.Key].AddLast(ve.Value);
			}
		}

		List<LinkedList<VertexEdge>> allPossiblePaths = new List<LinkedList<VertexEdge>>();
		// Basically gets the list of all possible wall combinations that can lead closed room
		allPossiblePaths = breadthFirstloop(visitedPillars, visiting, sourcePillar, requiredPillar, allPossiblePaths);
		List<List<VertexEdge>> correctPillars = new List<List<VertexEdge>>();
		foreach (LinkedList<VertexEdge> path in allPossiblePaths)
		{
			List<Wall> vellist = GetVertexEdgeWalls(ListFromLinkedlist(path));
			bool found = true;

			// Paths that use the same wall twice are dropped before area selection.
			foreach (Wall w in vellist)
			{
				List<Wall> f = vellist.FindAll(delegate (Wall findWall)
				{
					return findWall.Equals(w);
				});
				if (f.Count > 1)
				{
					found = false;
					break;
				}
			}
			if (found)
			{
				correctPillars.Add(ListFromLinkedlist(path));
			}
		}

		int index = FindCorrectBFSPath(correctPillars, sourcePillar);
		if (index > -1)
		{
			// FindCorrectBFSPath indexes the filtered list, so the result is read from that
			// same list.
			return correctPillars[index];
		}
		return null;
	}

	// Check if path exists in path list
	private bool PathExists(LinkedList<VertexEdge> visited, List<LinkedList<VertexEdge>> paths)
	{
		foreach (LinkedList<VertexEdge> l in paths)
		{
			if (isEqual(visited, l))
			{
				return true;
			}
		}
		return false;
	}
	private bool isEqual(LinkedList<VertexEdge> v1, LinkedList<VertexEdge> v2)
	{
		foreach (VertexEdge w in v1)
		{
			if (!v2.Contains(w))
			{
				return false;
			}
		}
		if (v1.Count == v2.Count)
		{
			return true;
		}
		return false;
	}
	public bool isEqual(DummyRooms dRoom)
	{
		foreach (Wall w in walls)
		{
			if (!dRoom.walls.Contains(w))
			{
				return false;
			}
		}
		foreach (Pillar p in pillars)
		{
			if (!dRoom.pillars.Contains(p))
			{
				return false;
			}
		}
		if (walls.Count != dRoom.walls.Count || pillars.Count != dRoom.pillars.Count)
		{
			return false;
		}
		return true;
	}
	// Method is going to path
	private bool CheckPathExists(LinkedList<VertexEdge> current, List<LinkedList<VertexEdge>> pathsList)
	{
		if (pathsList.Count == 0)
		{
			return false;
		}
		List<VertexEdge> veList = ListFromLinkedlist(current);
		List<Pillar> currentPillarsList = GetVertexEdgePillars(veList);
		List<Wall> currentWallsList = GetVertexEdgeWalls(veList);
		LinkedList<VertexEdge> ll = pathsList[0];
		List<VertexEdge> vlist = ListFromLinkedlist(ll);
		List<Pillar> pillarsList = GetVertexEdgePillars(vlist);
		List<Wall> wallsList = GetVertexEdgeWalls(vlist);
		bool pillarsComparision = ComparePillarsList(pillarsList, currentPillarsList);
		bool wallsComparision = CompareWallsList(wallsList, currentWallsList);
		if (pillarsComparision && wallsComparision)
		{
			return true;
		}
		return false;
	}
	private List<LinkedList<VertexEdge>> breadthFirstloop(Dictionary<string, LinkedList<VertexEdge>> graph,
									 LinkedList<VertexEdge> visited1, Pillar start, Pillar end,
									 List<LinkedList<VertexEdge>> paths)
	{
		LinkedList<LinkedList<VertexEdge>> queue = new LinkedList<LinkedList<VertexEdge>>();
		queue.AddFirst(visited1);
		LinkedList<VertexEdge> current;
		bool pathExsits = false; // Check if any path exists
		while (queue.Count > 0)
		{
			current = queue.First.Value;
			queue.RemoveFirst();
			LinkedList<VertexEdge> neighbourPillarsVE = graph[current.Last.Value.ConnectedToPillar.PillarName];
			foreach (VertexEdge v in neighbourPillarsVE)
			{
				// Skipping edges already in the path prevents cycles inside one branch.
				if (current.Contains(v))
				{
					continue;
				}
				if (v.ConnectedToPillar == end)
				{ // closed path is reached
					current.AddLast(v);
					pathExsits = CheckPathExists(current, paths);
					if (pathExsits)
					{
						break;
					}
					else
					{
						paths.Add(new LinkedList<VertexEdge>());
						foreach (VertexEdge ve in current)
						{
							paths[paths.Count - 1].AddLast(ve);
						}
						// The first entry only seeds the search with the source pillar and is not
						// part of the found outline.
						paths[paths.Count - 1].RemoveFirst(); // remove the initial vertex with only wall and pillar
						current.RemoveLast();
						// Only one closing edge is taken per expanded path before the search
						// continues.
						break; // Need to find the closed room
					}
				}
			}
			if (pathExsits)
			{
				break;
			}
			foreach (VertexEdge v in neighbourPillarsVE)
			{

				// Edges reaching the end pillar are handled by the closing pass above and are not
				// queued again.
				if (current.Contains(v) || v.ConnectedToPillar == end)
				{
					continue; // explore next connect
				}
				else
				{
					current.AddLast(v);
				}
				// A branch is queued only while it stays valid, which prunes paths through already
				// shared walls or repeated pillars.
				if (IsGoingOnCorrectPath(ListFromLinkedlist(current)))
				{
					queue.AddLast(new LinkedList<VertexEdge>());
					foreach (VertexEdge ve in current)
					{
						queue.Last.Value.AddLast(ve);
					}
				}
				current.RemoveLast();
			}
		}
		return paths;
	}
	private bool IsGoingOnCorrectPath(List<VertexEdge> veList)
	{
		// Drops the seed entry; the caller passes a fresh copy so the queued path keeps it.
		veList.RemoveAt(0);
		List<Pillar> tempPillarsL = new List<Pillar>();
		tempPillarsL.AddRange(pillars);
		tempPillarsL.AddRange(GetVertexEdgePillars(veList));

		List<Wall> tempWallL = new List<Wall>();
		tempWallL.AddRange(walls);
		tempWallL.AddRange(GetVertexEdgeWalls(veList));

		/// if last wall got connected to two rooms while traversing
		/// if there is Orthogonal Wall for last  two walls
		/// if last pillar ireates duplicate walls
		/// if last last wall irerates duplicate walls
		bool wallsConnectedTo2Rooms = WallsAlreadyConnectedTo2Rooms(GetVertexEdgeWalls(veList));
		bool OrthogonalWall = HasDuplicateWalls(tempWallL);
		bool Pillars2Duplicates = Has2DuplicatePillars(tempPillarsL);
		if (!wallsConnectedTo2Rooms && !OrthogonalWall && !Pillars2Duplicates)
		{   // pillar count should never go beyond the original nonclose room list
			return true;
		}
		return false;
	}

	private int FindCorrectBFSPath(List<List<VertexEdge>> CorrectPaths, Pillar sourcePillar)
	{
		List<List<VertexEdge>> calculateAreaList = new List<List<VertexEdge>>();
		int c = 0; // Approach it by counter for debug purpose
		int possibleIndex = -1;
		float processedArea = 0;
		foreach (List<VertexEdge> veList in CorrectPaths)
		{
			List<Pillar> tempPillarsL = new List<Pillar>();
			tempPillarsL.AddRange(pillars);
			tempPillarsL.AddRange(GetVertexEdgePillars(veList));
			List<Wall> tempWallL = new List<Wall>();
			tempWallL.AddRange(walls);
			tempWallL.AddRange(GetVertexEdgeWalls(veList));
			// if last wall got connected to two rooms while traversing
			bool wallsConnectedTo2Rooms = WallsAlreadyConnectedTo2Rooms(GetVertexEdgeWalls(veList));
			bool existingRoom = AnExistingRoom(tempPillarsL, tempWallL); // if this condition is true , we need to find some other path
			bool currentRoom = IsCurrentRoom(GetVertexEdgeWalls(veList));
			// if last pillar creates duplicate walls
			// if last last wall creates duplicate walls
			bool OrthogonalWall = HasDuplicateWalls(tempWallL);
			bool Pillars2Duplicates = Has2DuplicatePillars(tempPillarsL);

			if (!wallsConnectedTo2Rooms && !existingRoom && !currentRoom
				&& !OrthogonalWall && !Pillars2Duplicates)
			{
				bool parentOf2orMoreRooms = IsParentOf2orMoreRooms(tempPillarsL, tempWallL, pillars.Count);
				if (!parentOf2orMoreRooms)
				{
					calculateAreaList.Add(veList);
					// Among valid outlines the one with the smallest area wins, so the tightest
					// enclosing room is chosen.
					float sa = Mathf.Abs(AreaOfPolygon(tempPillarsL));
					if (possibleIndex == -1)
					{
						processedArea = sa;
						possibleIndex = c;
					}
					else
					{
						if (processedArea > sa)
						{
							processedArea = sa;
							possibleIndex = c;
						}
					}

				}
			}
			c++;
		}
		return possibleIndex;
	}

	/// <summary>
	/// Check if the possible correct BFS path is actually a good path , without retracing etc
	/// </summary>
	private bool IsCorrectBFSPath(List<VertexEdge> veList, Pillar sourcePillar)
	{
		veList.RemoveAt(0);
		List<Pillar> tempPillarsL = new List<Pillar>();
		tempPillarsL.AddRange(pillars);
		tempPillarsL.AddRange(GetVertexEdgePillars(veList));
		List<Wall> tempWallL = new List<Wall>();
		tempWallL.AddRange(walls);
		tempWallL.AddRange(GetVertexEdgeWalls(veList));
		// if last wall got connected to two rooms while traversing
		bool wallsConnectedTo2Rooms = WallsAlreadyConnectedTo2Rooms(GetVertexEdgeWalls(veList));
		bool existingRoom = AnExistingRoom(tempPillarsL, tempWallL); // if this condition is true , we need to find some other path
		bool currentRoom = IsCurrentRoom(GetVertexEdgeWalls(veList));
		// if last pillar creates duplicate walls
		// if last last wall creates duplicate walls
		bool OrthogonalWall = HasDuplicateWalls(tempWallL);
		bool Pillars2Duplicates = Has2DuplicatePillars(tempPillarsL);
		if (!wallsConnectedTo2Rooms && !existingRoom && !currentRoom
			&& !OrthogonalWall && !Pillars2Duplicates)
		{
			bool parentOf2orMoreRooms = IsParentOf2orMoreRooms(tempPillarsL, tempWallL, pillars.Count);
			if (!parentOf2orMoreRooms)
			{
				return true;
			}
		}
		return false;
	}

	private List<int> FindAllCorrectBFSPaths(List<List<VertexEdge>> CorrectPaths, Pillar sourcePillar)
	{
		List<List<VertexEdge>> calculateAreaList = new List<List<VertexEdge>>();
		List<int> possibleIndexes = new List<int>();
		int c = 0;
		foreach (List<VertexEdge> veList in CorrectPaths)
		{
			List<Pillar> tempPillarsL = new List<Pillar>();
			tempPillarsL.AddRange(pillars);
			tempPillarsL.AddRange(GetVertexEdgePillars(veList));
			List<Wall> tempWallL = new List<Wall>();
			tempWallL.AddRange(walls);
			tempWallL.AddRange(GetVertexEdgeWalls(veList));
			// if last wall got connected to two rooms while traversing
			bool wallsConnectedTo2Rooms = WallsAlreadyConnectedTo2Rooms(GetVertexEdgeWalls(veList));
			bool existingRoom = AnExistingOpenRoom(tempPillarsL, tempWallL); // if this condition is true , we need to find some other path
			bool currentRoom = IsCurrentRoom(GetVertexEdgeWalls(veList));

			bool parentOf2orMoreRooms = IsParentOf2orMoreRooms(tempPillarsL, tempWallL, pillars.Count);

			if (!wallsConnectedTo2Rooms && !existingRoom && !currentRoom && !parentOf2orMoreRooms)
			{
				calculateAreaList.Add(veList);
				possibleIndexes.Add(c);
			}
			c++;
		}
		return possibleIndexes;
	}


	// if this is called by complete closed room , then return false
	private bool IsCurrentRoom(List<Wall> list)
	{
		foreach (Wall w in walls)
		{
			if (!list.Contains(w))
			{
				return false;
			}
		}
		if (list.Count == walls.Count)
		{
			return true;
		}
		return false;
	}

	private bool IsParentOf2orMoreRooms(List<Pillar> listPillars, List<Wall> listWalls, int walkFromPillar)
	{
		DummyRooms discoverRoom = new DummyRooms(listPillars, listWalls);
		if (!discoverRoom.isParent())
		{
			return false;
		}
		return true;
	}

	private bool CompareWallsList(List<Wall> listWalls, List<Wall> unionWall)
	{
		if (listWalls.Count != unionWall.Count)
		{
			return false;
		}
		foreach (Wall w in listWalls)
		{
			if (!unionWall.Contains(w))
			{
				return false;
			}
		}
		return true;
	}

	private bool ComparePillarsList(List<Pillar> listPillars, List<Pillar> unionPillar)
	{
		if (listPillars.Count != unionPillar.Count)
		{
			return false;
		}
		foreach (Pillar p in listPillars)
		{
			if (!unionPillar.Contains(p))
			{
				return false;
			}
		}
		return true;
	}

	public System.Collections.Generic.List<Pillar> UnionPillars(Room room)
	{
		List<Pillar> pRoom = new List<Pillar>();
		foreach (Pillar p in pillars)
		{
			if (!pRoom.Contains(p))
			{
				pRoom.Add(p);
			}
		}
		foreach (Pillar p2 in room.pillars)
		{
			if (!pRoom.Contains(p2))
			{
				pRoom.Add(p2);
			}
		}
		return pRoom;
	}

	public System.Collections.Generic.List<Wall> UnionWalls(Room room, List<Wall> commonWall)
	{
		List<Wall> pRoom = new List<Wall>();
		foreach (Wall p in walls)
		{
			if (!pRoom.Contains(p) && !commonWall.Contains(p))
			{
				pRoom.Add(p);
			}
		}
		foreach (Wall p2 in room.walls)
		{
			if (!pRoom.Contains(p2) && !commonWall.Contains(p2))
			{
				pRoom.Add(p2);
			}
		}
		return pRoom;
	}

	public bool CommonWallBetweenRooms(Room r2, out List<Wall> commonWall)
	{
		var cwall = new List<Wall>();
		foreach (Wall w in walls)
		{
			if (r2.walls.Contains(w))
			{
				cwall.Add(w);
			}
		}
		commonWall = cwall;
		if (cwall.Count > 0)
		{
			return true;
		}
		return false;
	}

	private int WallCount(LinkedList<Wall> wlist, Wall w)
	{
		int c1 = 0;
		foreach (Wall w1 in wlist)
		{
			if (w1 == w)
			{
				c1++;
			}
		}
		return c1;
	}

	private int WallCount(List<Wall> wlist, Wall w)
	{
		int c1 = 0;
		foreach (Wall w1 in wlist)
		{
			if (w1 == w)
			{
				c1++;
			}
		}
		return c1;
	}

	private bool Has2DuplicatePillars(List<Pillar> plist)
	{
		foreach (Pillar p in plist)
		{
			// The first pillar is skipped because in a closed outline it legitimately occurs
			// twice.
			if (p != plist[0])
			{
				if (PillarCountList(plist, p) > 1)
				{
					return true;
				}
			}
		}
		return false;
	}

	private int PillarCountList(List<Pillar> plist, Pillar pfind)
	{
		int c1 = 0;
		foreach (Pillar p1 in plist)
		{
			if (p1 == pfind)
			{
				c1++;
			}
		}
		return c1;
	}

	// use this to find if two walls perpendicular to each other with same pillar exists on the pillar list
	public bool HasDuplicateWalls()
	{
		foreach (Wall w in walls)
		{
			if (WallCount(walls, w) > 1)
			{
				return true;
			}
		}
		return false;
	}

	// use this to find if two walls perpendicular to each other with same pillar exists on the pillar list
	private bool HasDuplicateWalls(List<Wall> wlist)
	{
		foreach (Wall w in wlist)
		{
			if (WallCount(wlist, w) > 1)
			{
				return true;
			}
		}
		return false;
	}

	// if these rooms already have this wall connected to them , that means there is no other wall
	//possible left , return true then
	private bool WallsAlreadyConnectedTo2Rooms(List<Wall> checkWalls)
	{
		foreach (Wall w in checkWalls)
		{
			// A wall already used by two rooms cannot border a third room.
			if (RoomsWithWall(w) > 1)
			{
				return true;
			}
		}
		return false;
	}

	// does this combinsations of walls and pillars exist in any room already ?
	private bool AnExistingRoom(List<Pillar> checkPillars, List<Wall> checkWalls)
	{
		foreach (Room r in CreateWallPillar.Rooms)
		{

			if (r != null && r.ExistAllPillars(checkPillars) && r.ExistAllWalls(checkWalls))
			{
				return true;
			}
		}
		return false;
	}

	private bool AnExistingOpenRoom(List<Pillar> checkPillars, List<Wall> checkWalls)
	{
		foreach (Room r in CreateWallPillar.OpenRooms)
		{

			if (r != null && r.ExistAllPillars(checkPillars) && r.ExistAllWalls(checkWalls))
			{
				return true;
			}
		}
		return false;
	}

	private bool ExistAllWalls(List<Wall> checkWalls)
	{
		foreach (Wall w in walls)
		{
			if (!checkWalls.Contains(w))
			{
				return false;
			}
		}
		// Both checks are needed: every wall of this room is in the list and the counts match, so
		// the sets are equal only when neither holds extras.
		if (checkWalls.Count == walls.Count)
		{
			return true;
		}
		return false;
	}

	private bool ExistAllPillars(List<Pillar> checkPillars)
	{
		foreach (Pillar p in pillars)
		{
			if (!checkPillars.Contains(p))
			{
				return false;
			}
		}
		if (checkPillars.Count == pillars.Count)
		{
			return true;
		}
		return false;
	}

	public void JustRemovePillarFromRoom(Pillar p)
	{
		var removed = pillars.Remove(p);
		if (pillars.Contains(p))
		{
			removed = pillars.Remove(p);
		}
		p.rooms.Remove(this);
	}

	public void JustAddPillarToRoom(Pillar p)
	{
		if (pillars.Count == 0)
		{
			pillars.AddFirst(p);
		}
		else
		{
			pillars.AddLast(p);
		}
		if (!p.rooms.Contains(this))
		{
			p.rooms.Add(this);
		}
	}

	private void ReplacePillarAt(int posp, Pillar pillarReplaceWith)
	{
		int i = 0;
		for (LinkedListNode<Pillar> p = pillars.First; p != null; p = p.Next)
		{
			if (i == posp)
			{
				if (RoomPillarCount(p.Value) == 1)
				{
					p.Value.rooms.Remove(this);
				}
				p.Value = pillarReplaceWith;
				pillarReplaceWith.AddRoom(this);
				break;
			}
			i++;
		}
	}

	private void CheckRouteToConnectedPillars(Pillar firstPillar, List<VertexEdge> connectedPillars)
	{
		Room r = new Room();
		for (int i = 0; i < connectedPillars.Count; i++)
		{
			// Each connected edge is tried as its own candidate room; a failed attempt is stripped
			// and the same room object is reused for the next edge.
			r.AddPillars(firstPillar);
			r.isConnectedRoom = true;
			r.AddPillars(connectedPillars[i].ConnectedToPillar);
			r.AddWalls(connectedPillars[i].ConnectedToWall);
			r.endOnSplit(r.lastPillar());
			if (r.isPolygon() && r.isValid())
			{
				if (i != connectedPillars.Count - 1)
				{
					r = new Room();
				}
			}
			else
			{
				if (i == connectedPillars.Count - 1)
				{
					r.DestroyRoom();
				}
				else
				{
					r.RemovePillars(firstPillar, false);
					r.RemovePillars(connectedPillars[i].ConnectedToPillar, false);
					r.RemoveWalls(connectedPillars[i].ConnectedToWall);
				}
			}
		}
	}

	/// <summary>
	/// Used to find if room opening in a door (both) can make a closed room with the open room
	/// </summary>
	public List<List<VertexEdge>> findWallsConnectedtoOpenRoom(Pillar sourcePillar)
	{
		// construct a list of vertexEdges in a dictionary
		// generate list of possible vertexedges - basically recursion template
		// find the correct vertexedges connecting the lines
		Dictionary<string, List<VertexEdge>> vList = new Dictionary<string, List<VertexEdge>>();
		List<List<VertexEdge>> evList = new List<List<VertexEdge>>();
		LinkedList<Pillar> Queue = new LinkedList<Pillar>();
		Queue.AddFirst(sourcePillar);
		Pillar currentPillar = null;
		foreach (KeyValuePair<string, Pillar> p in CreateWallPillar.PillarsMaster)
		{
			p.Value.BFScolor = "WHITE";
		}
		sourcePillar.BFScolor = "GRAY";
		while (Queue.Count > 0)
		{
			currentPillar = Queue.First.Value;
			Queue.RemoveFirst();
			foreach (KeyValuePair<string, VertexEdge> ve in currentPillar.adjListUndirected)
			{
				// Edges back to this room's first pillar are skipped so the search does not return
				// along the room itself.
				if (ve.Key == FirstPillar().PillarName)
					continue;
				// A neighbour with a single edge is a dead end, so the path to it is recorded as a
				// candidate and not explored further.
				if (ve.Value.ConnectedToPillar.adjListUndirected.Count == 1)
				{
					List<VertexEdge> l1 = new List<VertexEdge>();
					if (vList.ContainsKey(currentPillar.PillarName))
					{
						l1.AddRange(vList[currentPillar.PillarName]);
					}
					l1.Add(ve.Value);
					if (!vList.ContainsKey(ve.Value.ConnectedToPillar.PillarName))
					{
						vList.Add(ve.Value.ConnectedToPillar.PillarName, l1);
					}
					evList.Add(l1);
				}
				else if (ve.Value.ConnectedToPillar.BFScolor == "WHITE")
				{
					ve.Value.ConnectedToPillar.BFScolor = "GRAY";
					Queue.AddLast(ve.Value.ConnectedToPillar);
					List<VertexEdge> l1 = new List<VertexEdge>();
					if (vList.ContainsKey(currentPillar.PillarName))
					{
						l1.AddRange(vList[currentPillar.PillarName]);
					}
					l1.Add(ve.Value);
					// Add throws if the key exists; the GRAY flag normally ensures each pillar is
					// added only once.
					vList.Add(ve.Value.ConnectedToPillar.PillarName, l1);
				}
			}
			currentPillar.BFScolor = "BLACK";
		}
		List<int> finalList = FindAllCorrectBFSPaths(evList, sourcePillar);
		List<List<VertexEdge>> currFinal = new List<List<VertexEdge>>();

		foreach (int ff in finalList)
		{
			currFinal.Add(evList[ff]);
		}
		if (finalList.Count > 0)
		{
			return currFinal; // if possible return the list of closed room forming collection
		}
		return null; // else return null
	}

	public void ValidateOpenRoom()
	{
		Pillar[] valP = new Pillar[pillars.Count];
		pillars.CopyTo(valP, 0);
		walls.Clear();
		// Rebuilds the wall list from the pillar order so each wall sits between its two pillars.
		for (int i = 1; i < valP.Length; i++)
		{
			Wall wall1 = valP[i - 1].wallBetween(valP[i]);
			walls.AddLast(wall1);
		}
	}

	public void Validate()
	{
		Pillar[] valP = new Pillar[pillars.Count];
		pillars.CopyTo(valP, 0);

		foreach (Pillar p in valP)
		{
			JustRemovePillarFromRoom(p);
		}
		int i = 0;
		foreach (Wall w in walls)
		{
			if (i == 0)
			{
				// Pillars are rebuilt from wall ends: the first wall supplies the start, then each
				// wall its front pillar, so walls must be in order with back before front.
				AddFirstPillar(w.wallBack.GetComponent<Pillar>());
			}
			AddPillars(w.wallFront.GetComponent<Pillar>());
			i++;
		}
	}

	public void MergePillarsForRoom(Pillar findPillar, List<VertexEdge> connectedPillars)
	{
		string s = "room";
		DummyRooms d = new DummyRooms();
		d.AddRoom(this);
		// Theory n1 :If last wall is connected to more than 1 room, then this room is valid only if all the pillars are connected, the room can be destroyed from here
		// which also requires checking for last_pillar too
		if (walls.Count == 1 && walls.Last.Value.RoomsList().Count > 1)
		{
			DestroyRoom();
			return;
		}

		RemoveAllWallsPillars();
		Room r = this;
		r.AddPillars(findPillar);
		r.AddPillars(connectedPillars[0].ConnectedToPillar);
		r.AddWalls(connectedPillars[0].ConnectedToWall);
		CreateWallPillar.AddOpenRooms(this); // need to addd this also ,else it will be never added to the corresponding list

		r.isConnectedRoom = true;
		r.endOnSplitFromMerge(r.lastPillar());
		if (r.isPolygon())
		{
			if (d.HasOpenRoom(r))
			{
				// Extract this room from open rooms
				d.ExtractOpenRoom(this);
				if (!d.isPolygon())
				{
					Room rr = new Room();
					rr.AddFromDummyRoom(d);
				}
			}
		}
		else
		{
			if (r.isUnwantedRoom())
			{
				r.DestroyRoom();
				return;
			}
			r.RemoveAllWallsPillars(); //removes all pillars and walls and redistributes them
			r.AddValidate(d);
		}
	}

	public void AddValidate(DummyRooms d)
	{
		AddPillars(d.pillars[0]);
		List<Pillar> ppilll = new List<Pillar>();
		ppilll.Add(d.pillars[0]);
		for (int i = 0; i < d.walls.Count; i++)
		{
			// Walking stops at the first wall the current pillar does not reach, leaving the room
			// with the connected prefix only.
			if (ppilll[i].FindVertexEdge(d.walls[i]) == null)
			{
				break;
			}
			Pillar p = ppilll[i].FindVertexEdge(d.walls[i]).ConnectedToPillar;
			AddPillars(p);
			ppilll.Add(p);
			walls.AddLast(d.walls[i]);
		}
	}

	// This function to work over Open Rooms, merging two rooms need it
	public void ValidateAfterWallRemove(int indexOfWall)
	{
		if (indexOfWall == 0)
		{
			RemovePillarAt(0); // remoce the first
			AddRoomToOpenClosedList();
		}
		else if (indexOfWall == walls.Count)
		{
			// RemovePillarAt treats any non-zero index as the last pillar.
			RemovePillarAt(pillars.Count);// remove the last
			AddRoomToOpenClosedList();
		}
		else
		{
			DummyRooms d = new DummyRooms();
			d.AddRoom(this);

			Room r = this; // just a naming convienence
			Pillar p = null;

			r.RemoveAllWallsPillars();
			r.AddPillars(d.pillars[0]);
			List<Pillar> ppilll = new List<Pillar>();
			ppilll.Add(d.pillars[0]);
			int i = 0;
			for (i = 0; i < d.walls.Count; i++)
			{
				if (ppilll[i].FindVertexEdge(d.walls[i]) != null)
				{
					p = ppilll[i].FindVertexEdge(d.walls[i]).ConnectedToPillar;
					r.AddPillars(p);
					ppilll.Add(p);
					r.walls.AddLast(d.walls[i]);
				}
				else
				{
					// The walk broke at a missing wall: the connected part becomes its own room
					// and the rest continues in a new one starting at the pillar after the gap.
					r.AddRoomToOpenClosedList();
					r = new Room();
					// we need to remove last pillar and walls added , shift it to the new pillars and walls pipleine
					ppilll.RemoveAt(ppilll.Count - 1);
					ppilll.Add(d.pillars[i + 1]);
					r.AddPillars(d.pillars[i + 1]);
					break; // break is correct so that we can dn the remaining work
				}
			}
			for (int j = i; j < d.walls.Count; j++)
			{
				// No null check here; every remaining wall must be reachable from the previous
				// pillar or this throws.
				p = ppilll[j].FindVertexEdge(d.walls[j]).ConnectedToPillar;
				r.AddPillars(p);
				ppilll.Add(p);
				r.walls.AddLast(d.walls[j]);
			}
			r.AddRoomToOpenClosedList();
		}
	}

	// Required for opening a single room by using a single pillar (DND)
	public void AddFromDummyRoom(DummyRooms dRoom)
	{
		AddPillars(dRoom.pillars);
		AddWalls(dRoom.walls);
		CreateWallPillar.AddOpenRooms(this);
	}

	public void MergePillarsForExtraRooms(Pillar findPillar, VertexEdge connectedPillars)
	{
		Room r = this;
		r.AddPillars(findPillar);
		r.AddPillars(connectedPillars.ConnectedToPillar);
		r.AddWalls(connectedPillars.ConnectedToWall);
		r.isConnectedRoom = true;
		r.endOnSplitFromMerge(r.lastPillar());
		if (r.isPolygon())
		{
		}
		else if (r.isUnwantedRoom())
		{
			r.DestroyRoom();
			return;
		}
	}

	public void RemoveAllWallsPillars(Pillar pillar, out List<Pillar> removedPillars,
								   out List<Wall> removedWalls)
	{
		// These locals hide the fields so the loops iterate copies while the fields themselves are
		// changed.
		List<Pillar> pillars = GetPillarsList();
		List<Wall> walls = GetWallsList();
		removedPillars = new List<Pillar>();
		removedWalls = new List<Wall>();

		foreach (Pillar p in pillars)
		{
			JustRemovePillarFromRoom(p);
			removedPillars.Add(p);
		}

		foreach (Wall w in walls)
		{
			RemoveWalls(w);
			if (w != null)
			{
				removedWalls.Add(w);
			}
		}
	}

	public void RemoveAllWallsPillars()
	{
		List<Pillar> pillars = GetPillarsList();
		List<Wall> walls = GetWallsList();

		foreach (Pillar p in pillars)
		{
			JustRemovePillarFromRoom(p);
		}

		foreach (Wall w in walls)
		{
			RemoveWalls(w);
		}
	}

	public List<Pillar> GetPillarsList()
	{
		List<Pillar> ll = new List<Pillar>();
		foreach (Pillar p in pillars)
		{
			ll.Add(p);
		}
		return ll;
	}

	public List<Wall> GetWallsList()
	{
		List<Wall> wl = new List<Wall>();
		foreach (Wall w in walls)
		{
			wl.Add(w);
		}
		return wl;
	}

	// Basically this function checks whether the wall arrangement is correct or not
	// by comparing the same step wall to the pillar step wall , which must be the case
	public bool isValid()
	{
		Pillar[] parr = new Pillar[pillars.Count];
		pillars.CopyTo(parr, 0);
		Wall[] warr = new Wall[walls.Count];
		walls.CopyTo(warr, 0);

		if (FirstPillar() == lastPillar()) // Check if closed room
		{
			// Each wall must be the wall between its two neighbouring pillars and no wall may
			// appear twice.
			for (int i = 0; i < parr.Length - 1; i++)
			{
				if (parr[i].wallBetween(parr[i + 1]) != warr[i])
				{
					return false;
				}
			}
			for (int i = 0; i < warr.Length; i++)
			{
				for (int j = i + 1; j < warr.Length; j++)
				{
					if (warr[i] == warr[j])
					{
						return false;
					}
				}
			}
			return true;
		}
		return false;
	}

	public void ShowHideRoomDimensions(bool roomDimension, bool changeShowDimension = true)
	{
		if (changeShowDimension)
		{
			showDimension = roomDimension;
		}

		if (!SettingsMenu.dimensionsOn)
		{
			roomDimension = false;
		}
		foreach (Wall w in walls)
		{
			w.ShowDimension(roomDimension);
		}
	}

	public void ShowHideCeiling(bool show, bool isColliderOn = false)
	{
		if (ceiling != null)
		{
			ceiling.SetActive(show);
			ceiling.GetComponent<Collider>().enabled = isColliderOn;
		}
	}
	public void EnableCeilingCollider(bool enable)
	{
		if ((ceiling != null))
		{
			ceiling.GetComponent<Collider>().enabled = enable;
		}
	}

	public void EnableCeilingConvexCollider(bool enable)
	{
		if ((ceiling != null))
		{
			ceiling.GetComponent<MeshCollider>().convex = enable;
		}
	}

	public void SetLabelColor(bool set)
	{
		if (set)
		{
			foreach (Wall w in walls)
			{
				w.MainWall.GetComponent<Renderer>().material.color = ConfigStatics.themeColor;
				w.FrontCube.GetComponent<Renderer>().material.color = ConfigStatics.themeColor;
				w.BackCube.GetComponent<Renderer>().material.color = ConfigStatics.themeColor;
			}
		}
		else
		{
			foreach (Wall w in walls)
			{
				if (ConfigStatics.Wall2DColorBlack)
				{
					w.MainWall.GetComponent<Renderer>().material.color = Color.black;
					w.FrontCube.GetComponent<Renderer>().material.color = Color.black;
					w.BackCube.GetComponent<Renderer>().material.color = Color.black;
				}
				else
				{
					w.MainWall.GetComponent<Renderer>().material.color = Color.grey;
					w.FrontCube.GetComponent<Renderer>().material.color = Color.grey;
					w.BackCube.GetComponent<Renderer>().material.color = Color.grey;
				}
			}
		}
	}

	/// <summary>
	/// call this whne on selection of the room, it shifts all the children to the provided object and moves that object
	/// this replaces calling the individual methods of single pillar, floor texture, wall, or anyother category
	/// </summary>
	public void MoveRoom(GameObject go, bool isRotate)
	{
		// get every item of the floor, wall , pillars of the room

		var allProductsToMove = GetAllRoomWallProducts(isRotate);
		for (int i = 0; i < allProductsToMove.Count; i++)
		{
			if (allProductsToMove[i] != null)
			{
				// Parenting to the moving object makes all parts follow it; StopRoom must clear
				// the parent again.
				allProductsToMove[i].transform.parent = go.transform;
			}
		}

		foreach (var w in walls)
		{
			// Update the room dimesion and center measurements
			w.WallCenterMeasureDisplay.GetComponent<WallCenterMeasureTool>().UpdateCenterMeasurement();

		}
	}

	/// <summary>
	/// call this when user presses the left mouse button, and deals the same as the room move methods but this sets the parent to null
	/// </summary>
	public void StopRoom(bool isRotate)
	{
		// get every item of the floor, wall , pillars of the room
		var allProductsToMove = GetAllRoomWallProducts(isRotate);


		for (int i = 0; i < allProductsToMove.Count; i++)
		{
			if (allProductsToMove[i] != null)
			{
				allProductsToMove[i].transform.parent = null;
			}
		}
		if (isRotate)
		{
			foreach (Pillar p in pillars)
			{
				// Pillars turned with the holder are reset to no rotation after release.
				p.transform.localEulerAngles = Vector3.zero;
			}
		}
		foreach (var w in walls)
		{
			// Update the room dimesion and center measurements
			w.WallCenterMeasureDisplay.GetComponent<WallCenterMeasureTool>().UpdateCenterMeasurement();

		}
	}

	/// <summary>
	/// Returns all the product gameobjects in the room and the probable ones that might belong to this room but not parented by the room 
	/// such as selecteedwal info
	/// </summary>
	/// <returns></returns>
	private List<GameObject> GetAllRoomWallProducts(bool isRotate)
	{
		var allItems = new List<GameObject>();

		// ceiling is read below without a null check, so this needs a room that already has a
		// floor and ceiling.
		allItems.Add(ceiling);
		allItems.Add(floor);

		foreach (var item in cartProductsList)
		{
			foreach (var c in item.Value)
			{
				allItems.Add(c);
			}
		}

		// Ceiling items
		foreach (var item in ceiling.GetComponent<Ceiling>().cartProductsList)
		{
			foreach (var c in item.Value)
			{
				allItems.Add(c);
			}
		}

		foreach (Pillar p in pillars)
		{
			allItems.Add(p.gameObject);
		}

		// During rotation walls and their attachments are not reparented, so only the floor,
		// ceiling, products and pillars turn.
		if (!isRotate)
		{
			foreach (Wall w in walls)
			{
				allItems.Add(w.gameObject);
				allItems.Add(w.DimensionsLeft);
				allItems.Add(w.DimensionsRight);
				allItems.Add(w.WallCenterMeasureDisplay);
				// This is the case when the selected Wall infor needs to be also shifted over the creeen, as the new room shifts the info
				// to the new room as the selected wall belongs to this method
				if (selectedWallPannel.selectedWall != null && selectedWallPannel.selectedWall == w)
				{
					allItems.Add(mousePointer.guiCamera.GetComponent<selectedWallPannel>().info);
				}
				foreach (var o in w.myWallOpenings)
				{
					allItems.Add(o.back.gameObject);
					allItems.Add(o.front.gameObject);
					allItems.Add(o.gameObject);
					allItems.Add(o.DimensionsLeft);
				}

				foreach (var item in w.cartProductsList)
				{
					foreach (var c in item.Value)
					{
						allItems.Add(c);
					}
				}

				foreach (var item in w.backTexture.GetComponent<DetectInnerOuterCollision>().cartProductsList)
				{
					foreach (var c in item.Value)
					{
						// The texture object is listed among its own products and is skipped so it
						// is not moved on its own.
						if(c != w.backTexture.gameObject)
						allItems.Add(c);
					}
				}

				foreach (var item in w.frontTexture.GetComponent<DetectInnerOuterCollision>().cartProductsList)
				{
					foreach (var c in item.Value)
					{
						if (c != w.frontTexture.gameObject)
							allItems.Add(c);
					}
				}
				foreach (var item in w.BackCube.GetComponent<DetectInnerOuterCollision>().cartProductsList)
				{
					foreach (var c in item.Value)
					{
						allItems.Add(c);
					}
				}

				foreach (var item in w.FrontCube.GetComponent<DetectInnerOuterCollision>().cartProductsList)
				{
					foreach (var c in item.Value)
					{
						allItems.Add(c);
					}
				}
			}
			allItems.Add(labelTextMesh);
		}
		return allItems;
	}
}
