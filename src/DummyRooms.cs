/*
 * Holds an ordered outline of pillars and walls for a candidate room, tests it against the rooms
 * registered in CreateWallPillar.Rooms, merges other rooms into it and builds its floor mesh.
 * Pillars and walls come in through the constructors, AddRoom, SaveRoom or Add, and
 * ExtractOpenRoom trims them by index. Containment tests cast physics rays from pillar positions
 * and count hits on "Wall"-tagged colliders, treating an even non-zero count as outside.
 * CreateFloor only builds geometry when isPolygon reports a closed outline, and it then uses the
 * centroid and the registered rooms to place the floor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DummyRooms {

	/// <summary>
	/// Kept in outline order; a closed outline repeats its first pillar as the last entry, which
	/// isPolygon, CreateFloor and centroidOfPolygon all depend on.
	/// </summary>
	public List<Pillar> pillars;
	public List<Wall> walls;
	public string room_name;
	public GameObject floor;
	public GameObject floorCube;

	public DummyRooms()
	{
		pillars = new List<Pillar>();
		walls =  new List<Wall>();
		room_name = "Dummy Room : ";
	}

	public DummyRooms(List<Pillar> listPillars, List<Wall> listWalls)
	{
		// AddRange copies the references into new lists, so later removals here leave the caller's
		// lists unchanged.
		this.pillars = new List<Pillar>();
		this.walls = new List<Wall>();
		this.pillars.AddRange(listPillars);
		this.walls.AddRange(listWalls);
		this.room_name = "Dummy_Room";
	}

	/// <summary>
	/// Returns false as soon as any wall belongs to no room; an empty wall list gives true.
	/// </summary>
	public bool isUnwantedRoom()
	{
		foreach(Wall wall in this.walls)
		{
			if(wall.RoomsList().Count == 0)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Closed means the first and last entries are the same pillar and there are at least three
	/// walls, e.g. pillars A,B,C,A with three walls.
	/// </summary>
	public bool isPolygon()
	{
		if(pillars.Count == 0)
			return false;
		if(pillars[0] == pillars[(pillars.Count - 1)])
		{
			if(walls.Count >= 3)
				return true;
		}
		return false;
	}

	/// <summary>
	/// True when any pillar of this outline is missing from r; an empty outline gives false.
	/// </summary>
	public bool HasOpenRoom(Room r)
	{
		foreach(Pillar p in pillars)
		{
			if(!r.pillars.Contains(p))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Removes the stretch from the first to the last occurrence of r's first pillar from both
	/// lists at the same indices, so wall i must follow pillar i. Example: pillars A,B,C,A,D with
	/// first pillar A give start 0 and end 3, leaving A,D.
	/// </summary>
	public void ExtractOpenRoom(Room r)
	{
		int start = FirstIndexOf(r.FirstPillar());
		int end = this.LastIndexOf(r.FirstPillar());
		if(end > walls.Count || start == -1)
		{ 
			return;
		}
		pillars.RemoveRange(start, (end - start));
		walls.RemoveRange(start, (end - start));
	}

	public int FirstIndexOf(Pillar findP)
	{
		for(int i = 0; i < this.pillars.Count; i++)
		{
			if(pillars[i] == findP)
			{
				return i;
			}
		}
		return -1;
	}

	public int LastIndexOf(Pillar findP)
	{
		int r = -1;
		for(int i = (pillars.Count - 1); i >= 0; i--)
		{
			if(pillars[i] == findP)
				return i;	
		}
		return r;
	}

	/// <summary>
	/// Walks the walls from last to first and stops at the first one whose registered rooms pass
	/// the InsideRooms test against this outline; the log text is printed only on that hit.
	/// </summary>
	public bool isParent()
	{
		string dummyRoom = string.Empty;
		for(int i = (this.walls.Count - 1); i >= 0; i--)
		{
			Wall showW1 = walls[i];
			if(showW1 != null)
			{
				dummyRoom += "\n\r checking wall : " + showW1.name;
				if(this.ObstacleFoundInsideRoom(this.walls[i]))
				{
					dummyRoom += "obstacle found in room";
					ConfigStatics.PrintIt(dummyRoom);
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Appends without checking for duplicates, unlike UnionPillars.
	/// </summary>
	public void AddRoom(Room room)
	{
		foreach(Pillar tPillar in room.pillars)
		{
			pillars.Add(tPillar);
		}
		foreach(Wall tWall in room.walls)
		{
			walls.Add(tWall);
		}
	}

	public bool ObstacleFoundInsideRoom(Wall w)
	{
		// Only rooms that are also in CreateWallPillar.Rooms are tested; with none, the result is
		// false.
		List<Room> currentRooms = w.RoomsList();
		List<Room> rooms = new List<Room>() as List<Room>;
		foreach(Room r in currentRooms)
		{
			if(CreateWallPillar.Rooms.Contains(r))
			{
				rooms.Add(r);
			}
		}
		if(rooms.Count == 0)
			return false;
		foreach(Room r in rooms)
		{
			InsideRooms ch = new InsideRooms();
			if(ch.InsideRoom(this, r))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// For each wall not attached to p, casts a ray from p toward that wall's Left point, limited
	/// to that distance, and inspects "Wall" hits that are not part of this outline.
	/// </summary>
	public bool ObstacleFoundInsideRoom(Pillar p, int wallsfrom)
	{
		for(int i = 0; i < walls.Count; i++)//walls that we are moving forth
		{
			Wall w = walls[i];
			// Walls that start or end at p are skipped because the ray would begin on them.
			if(w.wallBack == p.transform || w.wallFront == p.transform)
			{
				continue;
			}
			Vector3 lefttLeft = w.Left.position - p.transform.position;
			Ray leftRay = new Ray(p.transform.position, lefttLeft.normalized);
			RaycastHit[] rayHits = Physics.RaycastAll(leftRay, Vector3.Distance(w.Left.position, p.transform.position));
			for(int j = 0; j < rayHits.Length; j++)
			{
				if(rayHits[j].collider.tag == "Wall")
				{
					Wall checGameObject = rayHits[j].transform.root.GetComponent<Wall>();
					if((walls.Contains(checGameObject)))
					{
						continue;
					}
					else
					{
						Pillar checkGameObjectP1 = checGameObject.wallBack.GetComponent<Pillar>();
						Pillar checkGameObjectP2 = checGameObject.wallFront.GetComponent<Pillar>();
						// A foreign wall with both end pillars in this outline counts as an
						// obstacle at once.
						if(pillars.Contains(checkGameObjectP1) && pillars.Contains(checkGameObjectP2))
						{
							return true;
						}
						if(pillars.Contains(checkGameObjectP1) || pillars.Contains(checkGameObjectP2))
						{
							Pillar insidePoint = checkGameObjectP1;
							if(pillars.Contains(checkGameObjectP2))
							{
								insidePoint = checkGameObjectP2;
							}
							bool insideF = PointLiesInsideDummyRoom(insidePoint);
							if(insideF)
							{
								List<Room> currentRooms = checGameObject.RoomsList();
								foreach(Room r in currentRooms)
								{
									if(CreateWallPillar.Rooms.Contains(r))
									{
										// Counts this outline's pillars that room r also has; once
										// counting has started, a repeat of the first pillar is
										// skipped so the closing entry is not counted twice. For
										// A,B,C,A with only A in r the count is 1, so this room
										// does not qualify.
										int checkIfAnotherPillarAlsoDefinedInDummyRoom = 0;
										foreach(Pillar pp in this.pillars)
										{
											if(r.pillars.Contains(pp))
											{
												if(checkIfAnotherPillarAlsoDefinedInDummyRoom != 0 && pp == pillars[0])
												{
													continue;
												}
												checkIfAnotherPillarAlsoDefinedInDummyRoom++;											
											}
										}
										if(checkIfAnotherPillarAlsoDefinedInDummyRoom > 1)
										{
											return true;
										}
									}
								}
							}
						}
						// Runs even when the one-pillar branch above found nothing, testing
						// whether either end of the hit wall lies inside.
						bool isInside = WallLiesInsideDummyRoom(checGameObject);
						if(isInside)
						{
							List<Room> currentRooms = checGameObject.RoomsList();
							foreach(Room r in currentRooms)
							{
								if(CreateWallPillar.Rooms.Contains(r))
								{
									int checkIfAnotherPillarAlsoDefinedInDummyRoom = 0;
									foreach(Pillar pp in this.pillars)
									{
										if(r.pillars.Contains(pp))
										{
											if(checkIfAnotherPillarAlsoDefinedInDummyRoom != 0 && pp == pillars[0])
											{
												continue;
											}
											checkIfAnotherPillarAlsoDefinedInDummyRoom++;											
										}
									}
									if(checkIfAnotherPillarAlsoDefinedInDummyRoom > 1)
									{
										return true;
									}
								}
							}
						}							
					}
				}
			}
		}
		return false;
	}


	/// <summary>
	/// Parity test: for each wall, casts an unlimited ray from the point toward the wall's Left end
	/// and counts hits on this outline's walls. Two hits mean outside and give false. Zero or odd
	/// counts on every ray give true.
	/// </summary>
	public bool PointLiesInsideDummyRoom(Pillar p)
	{
		foreach(Wall w in walls)
		{
			Vector3 leftLeft = w.Left.position - p.transform.position;
			Ray leftRay = new Ray(p.transform.position, leftLeft.normalized);
			RaycastHit[] rayHits = Physics.RaycastAll(leftRay, Mathf.Infinity);
			int countWallWhichBelongsToThisDummyRoom = 0;
			for(int i = 0; i < rayHits.Length; i++)
			{
				if(rayHits[i].collider.tag == "Wall")
				{
					Wall checGameObject = rayHits[i].transform.root.GetComponent<Wall>();
					if((walls.Contains(checGameObject)))
					{
						countWallWhichBelongsToThisDummyRoom++;
					}
				}
			}
			if(countWallWhichBelongsToThisDummyRoom > 0 && (countWallWhichBelongsToThisDummyRoom % 2 == 0))
			{
				return false;
			}
		}
		return true;
	}

	public bool WallLiesInsideDummyRoom(Wall checkW)
	{
		// Either end pillar lying inside is enough.
		Pillar p1 = checkW.wallBack.GetComponent<Pillar>();
		if(this.PointLiesInsideDummyRoom(p1))
		{
			return true;
		}
		Pillar p2 = checkW.wallFront.GetComponent<Pillar>();
		if(this.PointLiesInsideDummyRoom(p2))
		{
			return true;
		}
		return false;
	}

	public bool CreateFloor()
	{
		// Destroying the old floor also removes its cube child, so both references are cleared
		// before rebuilding.
		GameObject.Destroy(this.floor);
		this.floor = null;
		this.floorCube = null;

		if(this.isPolygon())
		{
			floor = new GameObject ();
			floor.name = this.room_name;
			//Set Floor Height
			floor.transform.position = new Vector3 (floor.transform.position.x, Wall.posY, floor.transform.position.z);
			MeshFilter filter = floor.AddComponent<MeshFilter> ();
			Mesh mesh = filter.mesh;
			floor.AddComponent<MeshRenderer> ();

			// The arrays get Count-1 slots because the last pillar repeats the first; the loop
			// stops after filling index Count-2. Pillars A,B,C,A give vertices A,B,C.
			Vector2[] old = new Vector2[pillars.Count - 1];
			Vector3[] normalVertices = new Vector3[pillars.Count - 1];
			int index = 0;
			foreach (Pillar pillar in pillars) {
				old [index] = new Vector2 (pillar.PillarTransform.position.x, pillar.PillarTransform.position.z);
				normalVertices [index] = pillar.PillarTransform.position;
				if (index < (pillars.Count - 2)) {
					index++;
				} else {
					break;
				}
			}

			Vector3[] normals = new Vector3[old.Length];
			for (int i = 0; i < normals.Length; i++) {
				normals [i] = Vector3.up;
			}

			Vector2[] uvs = new Vector2[old.Length];
			for (int i = 0; i < uvs.Length; i++) {
				// UVs are the pillars' world x and z, so texture scale follows world units.
				uvs [i] = new Vector2(old [i].x, old[i].y);
			}

			//for single side mesh
			Triangulator tr = new Triangulator(old);
			int[] triangles = tr.Triangulate();

			// The vertices are the pillars' world positions taken as local coordinates of the
			// floor object, which sits at x and z 0 and height Wall.posY.
			mesh.vertices = normalVertices;
			mesh.normals = normals;
			mesh.uv = uvs;
			mesh.triangles = triangles;
			mesh.RecalculateBounds ();

			floor.AddComponent<MeshCollider>();
			{
			GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cube);
			go.transform.parent = floor.transform;
			Vector2 center = this.centroidOfPolygon();
			// The cube is centred on the polygon's centroid in local x and z, at a fixed depth
			// below the floor.
			go.transform.localPosition = new Vector3(center.x, -1.229062f, center.y);
			floorCube = go;
			}

			// If a registered room contains every pillar, the floor is raised 0.01 above that
			// room's floor.
			Room completelyW = this.CheckRoomCompletelyInsideAnotherRoom();
			if(completelyW != null && floor != null && completelyW.floor != null)
			{
				floor.transform.position = new Vector3(floor.transform.position.x, completelyW.floor.transform.position.y + 0.01f, floor.transform.position.z); //fix for floor not appearing on top of level
			}
		}
		
		// Returns false whenever the outline was not closed, since no floor was built.
		if(this.floor == null)
		{
			return false;
		}
		return true;
	}

	public Room CheckRoomCompletelyInsideAnotherRoom()
	{
		foreach(Room r in CreateWallPillar.Rooms)
		{
			if(CompletelyInsideRoom(r))
			{
				return r;
			}
		}
		return null;
	}

	/// <summary>
	/// Applies the same parity test as PointLiesInsideDummyRoom, but for every pillar against r's
	/// walls; an empty outline gives true.
	/// </summary>
	private bool CompletelyInsideRoom(Room r)
	{
		foreach(Pillar p in pillars)
		{
			foreach(Wall w in r.walls)
			{
				Vector3 lefttLeft = w.Left.position - p.transform.position;
				Ray leftRay = new Ray(p.transform.position, lefttLeft.normalized);
				RaycastHit[] rayHits = Physics.RaycastAll(leftRay, Mathf.Infinity);
				int countWallWhichBelongsToThisRoom = 0;
				for(int i = 0; i < rayHits.Length; i++)
				{
					if(rayHits[i].collider.tag == "Wall")
					{
						Wall checGameObject = rayHits[i].transform.root.GetComponent<Wall>();
						if(r.walls.Contains(checGameObject))
						{
							countWallWhichBelongsToThisRoom++;
						}
					}
				}
				if(countWallWhichBelongsToThisRoom > 0 && (countWallWhichBelongsToThisRoom % 2 == 0))
				{
					return false;
				}
			}
		}
		return true;	
	}

	public override string ToString()
	{
		string pillarNames = "\n\r-----Pillars : ";
		foreach(Pillar p in pillars)
		{
			pillarNames += p.PillarName + ",";
		}
		pillarNames += "\n\r ----Walls: ";
		foreach(Wall w in walls)
		{
			pillarNames += w.WallName + ", ";
		}

		string str = "Dummy Room : " + this.room_name + ":::::: " + "Pillars Count : " + pillars.Count + ", Walls Count : " + walls.Count + "\r\n\r\n"+
		"============== Pillars & Wall List ==============\r\n" + pillarNames + "\r\n===============\r\n";
		return string.Format(str);
	}

	/// <summary>
	/// Pillars go through Room.AddPillars, while walls are appended directly to the room's linked
	/// list.
	/// </summary>
	public void CopyTo(Room parentRoom)
	{
		foreach(Pillar pillar in this.pillars)
		{
			parentRoom.AddPillars(pillar);
		}
		foreach(Wall wall in this.walls)
		{
			parentRoom.walls.AddLast(wall);
		}
	}

	public void SaveRoom (Room r) {
		foreach (Pillar pillar in r.pillars) {
			this.pillars.Add (pillar);
		}
		foreach (Wall wall in r.walls) {
			this.walls.Add (wall);
		}
	}

	/// <summary>
	/// Both branches add r's missing pillars and then merge walls, dropping those the two outlines
	/// share.
	/// </summary>
	public void Add (Room r) {
		List<Wall> commonWall;
		if (CommonWallBetweenRooms (r, out commonWall)) {
			this.UnionPillars (r);
			this.UnionWalls (r, commonWall);
		} else {
			this.UnionPillars (r);
			this.UnionWalls (r, commonWall);
		}
	}

	public void UnionPillars (Room room) {
		foreach (Pillar pillar in room.pillars) {
			if (!this.pillars.Contains (pillar)) {
				this.pillars.Add (pillar);
			}
		}
	}

	/// <summary>
	/// Example: walls w1,w2,w3 merged with room walls w3,w4,w5, sharing w3, give w1,w2,w4,w5.
	/// </summary>
	public void UnionWalls (Room room, List<Wall> commonWall) {
		foreach(Wall wall in room.walls)
		{
			if(this.walls.Contains(wall) && commonWall.Contains(wall))
			{
				this.walls.Remove(wall);
				continue;
			}
			if(!this.walls.Contains(wall) && !commonWall.Contains(wall))
				this.walls.Add(wall);
		}
	}

	public bool CommonWallBetweenRooms (Room r2, out List<Wall> commonWall) {
		List<Wall> common = new List<Wall> ();
		foreach(Wall wall in this.walls)
		{
			if(r2.walls.Contains(wall))
			{
				common.Add(wall);
			}
		}
		commonWall = common;
		if(common.Count > 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Shoelace formula on the pillars' x and z. Square (0,0),(2,0),(2,2),(0,2),(0,0) gives summed
	/// a 8, area 4 and centre (24/24, 24/24) = (1,1).
	/// </summary>
	public Vector2 centroidOfPolygon()
	{
		Vector2 center = Vector2.zero;
		float area = 0f;
		float x0 = 0.0f; //Current vertex X
		float y0 = 0.0f; //Current vertex Y
		float x1 = 0.0f; //Next vertex X
		float y1 = 0.0f; //Next vertex Y
		float a = 0.0f;  //Partial signed area

		int pointCount = this.pillars.Count;
		int i = 0;
		Pillar[] allPoints = new Pillar[this.pillars.Count];
		this.pillars.CopyTo(allPoints, 0);
		for (i = 0; i < pointCount-1; ++i )
		{
			x0 = allPoints[i].transform.position.x;
			y0 = allPoints[i].transform.position.z;
			x1 = allPoints[i + 1].transform.position.x;
			y1 = allPoints[i + 1].transform.position.z;
			a = x0*y1 - x1*y0;
			area += a;
			center.x += (x0 + x1)*a;
			center.y += (y0 + y1)*a;
		}
		// After the loop i equals pointCount-1, so this adds the closing edge back to the first
		// pillar; when the last entry repeats the first it contributes 0.
		x0 = allPoints[i].transform.position.x; //Current vertex X
		y0 = allPoints[i].transform.position.z; //Current vertex Y
		x1 = allPoints[0].transform.position.x; //Next vertex X
		y1 = allPoints[0].transform.position.z; //Next vertex Y
		a = x0*y1 - x1*y0;
		area += a;
		center.x += (x0+x1)*a;
		center.y += (y0+y1)*a;
		
		area *= 0.5f;
		center.x /= (6.0f*area);
		center.y /= (6.0f*area);
		return center;		
	}

}
