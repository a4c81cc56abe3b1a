/*
 * Turns the drawn wall segments into rooms and builds their floor and ceiling meshes. getAllHuiLu
 * finds the smallest closed wall loops as sorted index strings, and getPointSequence turns each
 * string into an ordered corner array. DrawAllFloor and DrawAllRoof consume those arrays. Before
 * rebuilding, they snapshot the live floors, ceilings and rooms through SaveScene, then destroy
 * the old objects and copy the saved settings back onto the new ones by list index. Because
 * ceilings are linked to roomNewList by index, floors must be rebuilt before roofs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AutoTiling;
using SaveXML;
using UnityEngine;

public partial class DrawLine76 : MonoBehaviour
{
	private void huiDiao(ArrayList lineList, ArrayList allHuiLu)
	{
		ArrayList arrayList = new ArrayList();
		int num = 0;
		for (int i = 0; i < allHuiLu.Count; i++)
		{
			ArrayList arrayList2 = (ArrayList)allHuiLu[i];
			// The last line of the path, whose far endpoint (vector2) is the open end to extend
			// from; vector is its near endpoint.
			ArrayList arrayList3 = (ArrayList)lineList[(int)arrayList2[arrayList2.Count - 1]];
			Vector3 vector = new Vector3();
			Vector3 vector2 = new Vector3();
			// A one-line path is walked from endpoint 0 toward endpoint 1, which matches the
			// closing test in getAllHuiLu.
			if (arrayList2.Count == 1)
			{
				vector = (Vector3)arrayList3[0];
				vector2 = (Vector3)arrayList3[1];
			}
			else
			{
				ArrayList arrayList4 = (ArrayList)lineList[(int)arrayList2[arrayList2.Count - 2]];
				// The near end of the last line is the corner it shares with the line before it;
				// the other endpoint of the last line becomes the open end.
				for (int j = 0; j < 2; j++)
				{
					int num2 = 0;
					Vector3 vector3 = (Vector3)arrayList4[j];
					for (int k = 0; k < 2; k++)
					{
						Vector3 vector4 = (Vector3)arrayList3[k];
						if (vector3 == vector4)
						{
							vector = vector4;
							if (k == 0)
							{
								vector2 = (Vector3)arrayList3[1];
							}
							if (k == 1)
							{
								vector2 = (Vector3)arrayList3[0];
							}
							num2 = 1;
							break;
						}
					}
					if (num2 == 1)
					{
						break;
					}
				}
				ArrayList arrayList5 = (ArrayList)lineList[(int)arrayList2[0]];
				Vector3 vector5 = (Vector3)arrayList5[0];
				Vector3 vector6 = (Vector3)arrayList5[1];
				// When the open end touches either endpoint of the first line, the path has closed
				// (or come back to its start wall), so it is copied on unchanged and not extended.
				if (vector2 == vector5 || vector2 == vector6)
				{
					ArrayList arrayList6 = new ArrayList();
					ArrayList arrayList7 = (ArrayList)allHuiLu[i];
					for (int l = 0; l < arrayList7.Count; l++)
					{
						arrayList6.Add(arrayList7[l]);
					}
					arrayList.Add(arrayList6);
					continue;
				}
			}
			ArrayList arrayList8 = new ArrayList();
			// Collects every wall touching the open end that can extend this path; each qualifying
			// wall yields its own branch below.
			for (int m = 0; m < lineList.Count; m++)
			{
				ArrayList arrayList9 = (ArrayList)lineList[m];
				Vector3 vector7 = new Vector3();
				int num3 = 0;
				for (int n = 0; n < 2; n++)
				{
					Vector3 vector8 = (Vector3)arrayList9[n];
					if (vector8 == vector2)
					{
						if (n == 0)
						{
							vector7 = (Vector3)arrayList9[1];
							// A wall whose other end is the near corner only leads back along the
							// last wall, so it is skipped.
							if (vector == vector7)
							{
								break;
							}
						}
						if (n == 1)
						{
							vector7 = (Vector3)arrayList9[0];
							if (vector == vector7)
							{
								break;
							}
						}
						int num4 = (int)arrayList2[0];
						ArrayList arrayList10 = (ArrayList)lineList[num4];
						Vector3 vector9 = (Vector3)arrayList10[0];
						// Rejects a wall whose far end is already a corner of any line in the
						// path, which prevents inner cycles; reaching endpoint 0 of the first line
						// is still allowed, since that closes the loop.
						for (int num5 = 0; num5 < arrayList2.Count; num5++)
						{
							int num6 = (int)arrayList2[num5];
							ArrayList arrayList11 = (ArrayList)lineList[num6];
							Vector3 vector10 = (Vector3)arrayList11[0];
							Vector3 vector11 = (Vector3)arrayList11[1];
							if (vector7 != vector9 && (vector7 == vector10 || vector7 == vector11))
							{
								num3 = 1;
								break;
							}
						}
						if (num3 == 0)
						{
							arrayList8.Add(m);
						}
						break;
					}
				}
			}
			// A dead-end path is kept as it is; getAllHuiLu discards it later because it does not
			// close.
			if (arrayList8.Count == 0)
			{
				ArrayList arrayList12 = new ArrayList();
				ArrayList arrayList13 = (ArrayList)allHuiLu[i];
				for (int num7 = 0; num7 < arrayList13.Count; num7++)
				{
					arrayList12.Add(arrayList13[num7]);
				}
				arrayList.Add(arrayList12);
				continue;
			}
			// Each candidate wall yields one copy of the path with that wall appended, so a corner
			// where three walls meet splits the path into two branches.
			num = 1;
			for (int num8 = 0; num8 < arrayList8.Count; num8++)
			{
				ArrayList arrayList14 = new ArrayList();
				ArrayList arrayList15 = (ArrayList)allHuiLu[i];
				for (int num9 = 0; num9 < arrayList15.Count; num9++)
				{
					arrayList14.Add(arrayList15[num9]);
				}
				arrayList14.Add(arrayList8[num8]);
				arrayList.Add(arrayList14);
			}
		}
		// num is set only when some path grew. Paths never revisit a corner, so their length is
		// bounded and the recursion stops.
		if (num == 1)
		{
			allHuiLu.Clear();
			for (int num10 = 0; num10 < arrayList.Count; num10++)
			{
				allHuiLu.Add(arrayList[num10]);
			}
			huiDiao(lineList, allHuiLu);
		}
	}

	/// <summary>
	/// Sorts a[left..right] in ascending order in place; both bounds are inclusive. The pivot
	/// a[left] is lifted out, and values from the right and left ends fill the hole until the two
	/// cursors meet. For [3,1,2] the first pass gives [2,1,3], and sorting [0..1] then gives
	/// [1,2,3]. When left &gt; right nothing happens, and a single element is left as it is.
	/// </summary>
	private void quickSort(int[] a, int left, int right)
	{
		int num = left;
		int num2 = right;
		if (left > right)
		{
			return;
		}
		int num3 = a[left];
		while (num != num2)
		{
			while (a[num2] >= num3 && num2 > num)
			{
				num2--;
			}
			if (num2 > num)
			{
				a[num++] = a[num2];
			}
			while (a[num] <= num3 && num2 > num)
			{
				num++;
			}
			if (num2 > num)
			{
				a[num2--] = a[num];
			}
		}
		a[num] = num3;
		quickSort(a, left, num - 1);
		quickSort(a, num + 1, right);
	}

	/// <summary>
	/// The same in-place ascending sort as quickSort, for doubles.
	/// </summary>
	private void quickSort2(double[] a, int left, int right)
	{
		int num = left;
		int num2 = right;
		if (left > right)
		{
			return;
		}
		double num3 = a[left];
		while (num != num2)
		{
			while (a[num2] >= num3 && num2 > num)
			{
				num2--;
			}
			if (num2 > num)
			{
				a[num++] = a[num2];
			}
			while (a[num] <= num3 && num2 > num)
			{
				num++;
			}
			if (num2 > num)
			{
				a[num2--] = a[num];
			}
		}
		a[num] = num3;
		quickSort2(a, left, num - 1);
		quickSort2(a, num + 1, right);
	}

	/// <summary>
	/// Point-in-polygon test on the X/Z plane by ray casting toward +x: an odd number of edge
	/// crossings means inside. For the square x,z in 0..10 and p at (5,5), only the edge x=10
	/// crosses to the right of p, so the count is 1 and p is inside. A point lying exactly on an
	/// edge can come out either way, which is why callers check isOnHuiLu first.
	/// </summary>
	private bool isInHuiLu(Vector3 p, int[] huiLuPoint, ArrayList lineList)
	{
		int num = 0;
		for (int i = 0; i < huiLuPoint.Length; i++)
		{
			ArrayList arrayList = (ArrayList)lineList[huiLuPoint[i]];
			Vector3 vector = (Vector3)arrayList[0];
			Vector3 vector2 = (Vector3)arrayList[1];
			float num2;
			float num3 = 0f;
			if (vector.z < vector2.z)
			{
				num2 = vector.z;
				num3 = vector2.z;
			}
			else
			{
				num2 = vector2.z;
				num3 = vector.z;
			}
			// A wall parallel to the ray (both ends at the same z) can never be crossed and would
			// divide by zero below.
			if (vector.z == vector2.z)
			{
				continue;
			}
			// The z range is half-open, [min, max). A corner shared by two edges is then counted
			// for only one of them, so a ray through a vertex is not counted twice.
			if (p.z < num2)
			{
				continue;
			}
			if (p.z >= num3)
			{
				continue;
			}
			// The x where the edge meets the line z = p.z, by linear interpolation between the
			// edge's endpoints.
			double num4 = (double)(p.z - vector.z) * (double)(vector2.x - vector.x) / (double)(vector2.z - vector.z) + (double)vector.x;
			if (num4 > (double)p.x)
			{
				num++;
			}
		}
		return num % 2 == 1;
	}

	/// <summary>
	/// True only when p matches an endpoint of one of the loop's lines under Unity's Vector3 ==. A
	/// point lying in the middle of an edge is not detected.
	/// </summary>
	private bool isOnHuiLu(Vector3 p, int[] huiLuPoint, ArrayList lineList)
	{
		bool result = false;
		for (int i = 0; i < huiLuPoint.Length; i++)
		{
			ArrayList arrayList = (ArrayList)lineList[huiLuPoint[i]];
			Vector3 vector = (Vector3)arrayList[0];
			Vector3 vector2 = (Vector3)arrayList[1];
			if (p == vector || p == vector2)
			{
				result = true;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Finds the rooms: every closed loop of walls that holds no other wall or corner inside it.
	/// lineList is rebuilt from linePointContainer, and huiLu gets one comma-separated string of
	/// lineList indices per loop. It never yields, so a caller waiting on it goes on in the same
	/// frame, before lineList can change again.
	/// </summary>
	private IEnumerator getAllHuiLu(List<Vector3> linePointContainer, ArrayList huiLu)
	{
		updateLineList(linePointContainer);
		huiLu.Clear();
		ArrayList allHuiLu = new ArrayList();
		// Every wall starts one path of its own, so each loop is found from each of its walls and
		// is deduplicated below.
		for (int i = 0; i < lineList.Count; i++)
		{
			ArrayList path = new ArrayList();
			path.Add(i);
			allHuiLu.Add(path);
		}
		huiDiao(lineList, allHuiLu);
		List<int[]> loops = new List<int[]>();
		List<string> keys = new List<string>();
		for (int i = 0; i < allHuiLu.Count; i++)
		{
			ArrayList path = (ArrayList)allHuiLu[i];
			// A closed wall loop needs at least three walls.
			if (path.Count < 3)
			{
				continue;
			}
			// Walks the path from endpoint 1 of its first line; it is a loop when the walk ends on
			// endpoint 0 of that line.
			ArrayList firstLine = (ArrayList)lineList[(int)path[0]];
			Vector3 end = (Vector3)firstLine[1];
			for (int j = 1; j < path.Count; j++)
			{
				ArrayList line = (ArrayList)lineList[(int)path[j]];
				end = (Vector3)line[0] == end ? (Vector3)line[1] : (Vector3)line[0];
			}
			if (end != (Vector3)firstLine[0])
			{
				continue;
			}
			// Sorting the indices gives one key per set of walls, so the same loop found from
			// different start walls or directions is kept once. For example, [3,0,1,2] and
			// [0,1,2,3] both give "0,1,2,3".
			int[] sorted = new int[path.Count];
			for (int j = 0; j < path.Count; j++)
			{
				sorted[j] = (int)path[j];
			}
			quickSort(sorted, 0, sorted.Length - 1);
			string key = string.Join(",", sorted);
			if (!keys.Contains(key))
			{
				keys.Add(key);
				loops.Add(sorted);
			}
		}
		for (int i = 0; i < loops.Count; i++)
		{
			int[] loop = loops[i];
			bool holdsMore = false;
			// A loop is dropped as soon as any wall outside it lies inside it.
			for (int j = 0; j < lineList.Count && !holdsMore; j++)
			{
				if (Array.IndexOf(loop, j) >= 0)
				{
					continue;
				}
				ArrayList line = (ArrayList)lineList[j];
				Vector3 a = (Vector3)line[0];
				Vector3 b = (Vector3)line[1];
				// A wall counts as inside if an endpoint that is not one of the loop's corners
				// lies inside, or if its midpoint lies inside. The midpoint test catches a divider
				// joining two corners of the loop: in a rectangle split by such a wall, the outer
				// loop is dropped and the two halves are kept.
				holdsMore = (!isOnHuiLu(a, loop, lineList) && isInHuiLu(a, loop, lineList))
					|| (!isOnHuiLu(b, loop, lineList) && isInHuiLu(b, loop, lineList))
					|| isInHuiLu((a + b) * 0.5f, loop, lineList);
			}
			if (!holdsMore)
			{
				// keys and loops are filled together, so keys[i] is the string form of loops[i].
				huiLu.Add(keys[i]);
			}
		}
		yield break;
	}

	/// <summary>
	/// Turns each comma-separated loop string into its corners in walking order. It starts at
	/// endpoint 1 of the first listed line, then repeatedly finds a remaining line touching the
	/// current corner and steps to that line's other end. For the square key "0,1,2,3" this gives
	/// [B,C,D,A], one corner per wall. The result has one Vector3 array per string, in the same
	/// order as huiLuList.
	/// </summary>
	private ArrayList getPointSequence(ArrayList huiLuList, ArrayList alineList)
	{
		ArrayList arrayList = new ArrayList();
		try
		{
			for (int i = 0; i < huiLuList.Count; i++)
			{
				string text = (string)huiLuList[i];
				string[] collection = text.Split(',');
				ArrayList arrayList2 = new ArrayList(collection);
				Vector3[] array = new Vector3[collection.Length];
				int num = 0;
				ArrayList arrayList3 = (ArrayList)alineList[int.Parse((string)arrayList2[0])];
				Vector3 vector = (Vector3)arrayList3[1];
				array[num++] = vector;
				// The first line is removed so the walk cannot step back along it.
				arrayList2.RemoveAt(0);
				for (int j = 0; j < arrayList2.Count; j++)
				{
					int index = int.Parse((string)arrayList2[j]);
					ArrayList arrayList4 = (ArrayList)alineList[index];
					Vector3 vector2 = (Vector3)arrayList4[0];
					Vector3 vector3 = (Vector3)arrayList4[1];
					if (vector2 == vector)
					{
						vector = vector3;
						array[num++] = vector;
						arrayList2.RemoveAt(j);
						// Each used line is removed and the scan starts again from the front,
						// since the next wall may appear anywhere in the key's sorted order.
						j = -1;
						continue;
					}
					if (vector3 == vector)
					{
						vector = vector2;
						array[num++] = vector;
						arrayList2.RemoveAt(j);
						j = -1;
						continue;
					}
				}
				arrayList.Add(array);
			}
			if (arrayList.Count > 0)
			{
				Vector3[] array2 = (Vector3[])arrayList[0];
				// For the first room with more than three corners, manYouCenter is the midpoint of
				// corners 0 and 2. For a rectangle these are opposite corners, so it is the
				// center.
				if (array2.Length > 3)
				{
					Vector3 vector4 = array2[0];
					Vector3 vector5 = array2[2];
					manYouCenter = new Vector3((vector4.x + vector5.x) / 2f, (vector4.y + vector5.y) / 2f, (vector4.z + vector5.z) / 2f);
					if (Camera.main.GetComponent<Camera3D2>().enabled)
					{
						// Only when the Camera3D2 component is enabled is its initial rotation
						// set, depending on whether isRecover is "0".
						if (isRecover.Equals("0"))
						{
							Camera.main.GetComponent<Camera3D2>().initRotation = new Vector3(86f, 90f, 0.01f);
						}
						else
						{
							Camera.main.GetComponent<Camera3D2>().initRotation = new Vector3(0f, 0f, 0f);
						}
					}
				}
			}
		}
		catch (Exception ex)
		{
			// Any failure is logged and passed to dealException; the corner arrays finished so far
			// are still returned.
			Debug.Log(ex);
			dealException();
		}
		return arrayList;
	}

	/// <summary>
	/// Builds a flat polygon mesh from poly at height yValue on layer 9, with a texture chosen by
	/// showModel.
	/// </summary>
	public GameObject DrawSinglePlane(Vector3[] poly, string name, float yValue)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.AddComponent<MeshFilter>();
		gameObject.AddComponent<MeshCollider>();
		gameObject.AddComponent<MeshRenderer>();
		gameObject.AddComponent<DuoBianXing8>();
		DuoBianXing8 duoBianXing = gameObject.AddComponent<DuoBianXing8>();
		duoBianXing.setPoly(poly);
		duoBianXing.MakePlane();

		gameObject.GetComponent<Renderer>().material.SetFloat("_Glossiness", 0f);
		if (showModel.Equals("2D"))
		{
			gameObject.GetComponent<Renderer>().material.mainTexture = (Texture)defaultTexture2D;
		}
		else
		{
			gameObject.GetComponent<Renderer>().material.mainTexture = (Texture)defaultTopTexture;
			gameObject.GetComponent<Renderer>().material.color = Color.white;
		}

		gameObject.transform.position = new Vector3(gameObject.transform.position.x, yValue, gameObject.transform.position.z);

		// The material colour is set again here from currentCameraMode, replacing the colour
		// chosen above, so it is black whenever the mode is not "3D".
		if (currentCameraMode != "3D")
		{
			gameObject.GetComponent<MeshRenderer>().material.color = Color.black;
		}
		else
		{
			gameObject.GetComponent<MeshRenderer>().material.color = Color.white;
		}
		gameObject.layer = 9;
		return gameObject;
	}

	/// <summary>
	/// Creates the floor for one room: a Plane primitive named "floor" + nameNum, on layer 12 with
	/// tag "Floor". The polygon mesh is built by DuoBianXing8, with cube-projected texture tiling.
	/// The object is added to allCreatedRooms.
	/// </summary>
	private GameObject DrawFloor(Vector3[] poly, int nameNum)
	{
		GameObject gameObject = GameObject.CreatePrimitive(PrimitiveType.Plane);
		gameObject.name = "floor" + nameNum;
		gameObject.layer = 12;
		gameObject.tag = "Floor";
		Floor_New floor_New = gameObject.AddComponent<Floor_New>();
		Room_New room_New = gameObject.AddComponent<Room_New>();
		// The floor and room components reference each other, and the room keeps its outline in
		// savedPoint.
		floor_New.room = room_New;
		room_New.FloorofThisRoom = floor_New;
		room_New.savedPoint = poly;
		DuoBianXing8 duoBianXing = gameObject.AddComponent<DuoBianXing8>();
		duoBianXing.setPoly(poly);
		duoBianXing.MakePlane();
		DynamicTextureTiling dynamicTextureTiling = gameObject.AddComponent<DynamicTextureTiling>();
		dynamicTextureTiling.unwrapMethod = UnwrapType.CubeProjection;
		dynamicTextureTiling.topScale = new Vector2(10f, 10f);
		dynamicTextureTiling.useUnifiedScaling = true;
		if (room_New != null)
		{
			StartCoroutine(room_New.RepositionRoomLabelLate());
		}
		// Textures are looked up by object name. Since the name comes from the loop index, a
		// stored texture follows the room's position in the outline list, not the room itself.
		if (floorTextureTable.ContainsKey(gameObject.name))
		{
			Texture2D texture2D = (Texture2D)floorTextureTable[gameObject.name];
			ArrayList arrayList = (ArrayList)floorTextureSizeTable[gameObject.name];
			float num = (float)arrayList[0];
			float num2 = (float)arrayList[1];
			gameObject.GetComponent<Renderer>().material.mainTexture = (Texture)texture2D;
		}
		else
		{
			// With no stored texture, the default floor texture is used and recorded under this
			// name with id -1.
			gameObject.GetComponent<Renderer>().material.mainTexture = (Texture)defaultFloorTexture;
			floor_New.myFloorTexture = gameObject.GetComponent<Renderer>().material.mainTexture;
			saveFloorIDTexture(gameObject.name, -1);
		}
		allCreatedRooms.Add(room_New);
		return gameObject;
	}

	/// <summary>
	/// Copies saved names, labels, ceiling visibility and display flags onto the rebuilt rooms.
	/// </summary>
	private void LoadRoomDetails(List<SaveRoomNewLocal> savedRoomList, List<Room_New> incomingRoomList)
	{
		// Index i of incomingRoomList is used for each saved room that has one.
		for (int i = 0; i < Math.Min(savedRoomList.Count, incomingRoomList.Count); i++)
		{
			incomingRoomList[i].isParsed = savedRoomList[i].isParsed;
			incomingRoomList[i].room_name = savedRoomList[i].room_name;
			incomingRoomList[i].room_label = savedRoomList[i].room_label;
			incomingRoomList[i].ShowRoomCiling = savedRoomList[i].showRoomCeiling;
			incomingRoomList[i].ShowHideCeiling(savedRoomList[i].showRoomCeiling, false);
			incomingRoomList[i].showDimension = savedRoomList[i].showDimension;
			incomingRoomList[i].showLabel = savedRoomList[i].showLabel;
			incomingRoomList[i].labelTextMesh = savedRoomList[i].roomlabelObject;
			incomingRoomList[i].savedlabelpos = new Vector3(savedRoomList[i].savedLabelPos.x, savedRoomList[i].savedLabelPos.y, savedRoomList[i].savedLabelPos.z);
			// room_name has just been restored, so the panel's selection is matched against the
			// saved name and re-pointed to the new room object.
			if (selectedRoomPannel.selectedRoomName == incomingRoomList[i].room_name)
			{
				selectedRoomPannel.selectedRoom = incomingRoomList[i];
			}
		}
	}

	/// <summary>
	/// Creates the ceiling for one room from poly using MakePlaneInverse, on layer 15, with a grey
	/// tint and the same tiling setup as floors.
	/// </summary>
	private GameObject DrawRoof(Vector3[] poly, int nameNum)
	{
		GameObject gameObject = new GameObject("roof" + nameNum);
		MeshCollider meshCollider = gameObject.AddComponent<MeshCollider>();
		DuoBianXing8 duoBianXing = gameObject.AddComponent<DuoBianXing8>();
		duoBianXing.setPoly(poly);
		duoBianXing.MakePlaneInverse();
		// Raised to wallHeight + floorHeight so the ceiling sits on top of the walls.
		gameObject.transform.position = new Vector3(gameObject.transform.position.x, wallHeight + floorHeight, gameObject.transform.position.z);
		gameObject.GetComponent<Renderer>().material.mainTexture = (Texture)wallTopTexture;
		gameObject.GetComponent<Renderer>().material.color = new Color32(171, 171, 171, byte.MaxValue);
		gameObject.GetComponent<Renderer>().material.SetFloat("_Glossiness", 0f);
		gameObject.layer = 15;

		DynamicTextureTiling dynamicTextureTiling = gameObject.AddComponent<DynamicTextureTiling>();
		dynamicTextureTiling.unwrapMethod = UnwrapType.CubeProjection;
		dynamicTextureTiling.topScale = new Vector2(10f, 10f);
		dynamicTextureTiling.useUnifiedScaling = true;

		return gameObject;
	}

	/// <summary>
	/// Snapshots the live floors and their rooms through SaveScene. Null entries are skipped, so
	/// snapshot index i refers to the i-th surviving floor.
	/// </summary>
	public void SaveLocalFloors()
	{
		List<Floor_New> list = new List<Floor_New>();
		List<Room_New> list2 = new List<Room_New>();
		if (floorList.Count > 0)
		{
			for (int i = 0; i < floorList.Count; i++)
			{
				GameObject gameObject = (GameObject)floorList[i];
				if (gameObject != null)
				{
					list.Add(gameObject.GetComponent<Floor_New>());
					list2.Add(gameObject.GetComponent<Room_New>());
				}
			}
			savedFloorList = mousePointer.guiCamera.GetComponent<SaveScene>().StoreFloorNew(list);
			saveRoomList = mousePointer.guiCamera.GetComponent<SaveScene>().SaveRoomsNew(list2);
			// A saved room gets its saved floor by index only when both snapshots have the same
			// count.
			if (savedFloorList.Count == saveRoomList.Count)
			{
				for (int j = 0; j < saveRoomList.Count; j++)
				{
					saveRoomList[j].floor = savedFloorList[j];
				}
			}
		}
	}

	/// <summary>
	/// Snapshots the live ceilings and pairs them by index with saveRoomList, as last set by the
	/// floor snapshot. Saving floors first keeps the two lists aligned.
	/// </summary>
	public void SaveLocalCeilings()
	{
		List<Ceiling_New> list = new List<Ceiling_New>();
		List<Room_New> list2 = new List<Room_New>();
		if (floorList.Count > 0)
		{
			for (int i = 0; i < floorList.Count; i++)
			{
				GameObject gameObject = (GameObject)floorList[i];
				if (gameObject != null)
				{
					list2.Add(gameObject.GetComponent<Room_New>());
				}
			}
		}
		if (roofList.Count > 0)
		{
			for (int j = 0; j < roofList.Count; j++)
			{
				GameObject gameObject2 = (GameObject)roofList[j];
				if (gameObject2 != null)
				{
					MonoBehaviour.print(" a " + gameObject2.name);
					list.Add(gameObject2.GetComponent<Ceiling_New>());
				}
			}
			savedCeilingList = mousePointer.guiCamera.GetComponent<SaveScene>().StoreCeilingNew(list);
			if (savedCeilingList.Count == saveRoomList.Count)
			{
				for (int k = 0; k < saveRoomList.Count; k++)
				{
					saveRoomList[k].ceiling = savedCeilingList[k];
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds every floor from pointList, one per corner array. Live floors are snapshotted
	/// first, then destroyed, and saved floor settings are restored onto the new floors by index.
	/// All the work runs in the first step; the coroutine then waits one frame.
	/// </summary>
	private IEnumerator DrawAllFloor(ArrayList pointList)
	{
		try
		{
			List<Floor_New> list = new List<Floor_New>();
			List<Room_New> list2 = new List<Room_New>();
			if (floorList.Count > 0)
			{
				for (int j = 0; j < floorList.Count; j++)
				{
					GameObject gameObject = (GameObject)floorList[j];
					if (gameObject != null)
					{
						list.Add(gameObject.GetComponent<Floor_New>());
						list2.Add(gameObject.GetComponent<Room_New>());
					}
				}
				MonoBehaviour.print("Check floor det 11    " + savedFloorList.Count);
				// The floor snapshot is replaced only when live floors exist; otherwise the
				// earlier snapshot (for example from delAllFloor) is kept for restoring.
				if (list.Count > 0)
				{
					savedFloorList = mousePointer.guiCamera.GetComponent<SaveScene>().StoreFloorNew(list);
					MonoBehaviour.print("Check floor det 22    " + savedFloorList.Count);
				}
				saveRoomList = mousePointer.guiCamera.GetComponent<SaveScene>().SaveRoomsNew(list2);
				if (savedFloorList.Count == saveRoomList.Count)
				{
					for (int k = 0; k < saveRoomList.Count; k++)
					{
						saveRoomList[k].floor = savedFloorList[k];
					}
				}
			}
			for (int l = 0; l < floorList.Count; l++)
			{
				GameObject gameObject2 = (GameObject)floorList[l];
				if (gameObject2)
				{
					UnityEngine.Object.Destroy(gameObject2);
				}
			}

			List<Floor_New> list3 = new List<Floor_New>();
			roomNewList.Clear();

			for (int i = 0; i < pointList.Count; i++)
			{
				Vector3[] poly = (Vector3[])pointList[i];
				GameObject gameObject3 = DrawFloor(poly, i);
				Room_New component = gameObject3.GetComponent<Room_New>();
				roomNewList.Add(component);
				floorList.Add(gameObject3);
				// room_name is the object name, "floor" plus the outline index.
				component.room_name = gameObject3.name;

				Floor_New floor_NewComponent = gameObject3.GetComponent<Floor_New>();
				list3.Add(floor_NewComponent);
			}
			// Saved floors are matched to new floors by index, so restored settings follow outline
			// order. Saved entries beyond the new outlines (a room was removed) are left out.
			for (int i = 0; i < Math.Min(savedFloorList.Count, list3.Count); i++)
			{
				Floor_New floor_New = list3[i];
				if (savedFloorList != null && savedFloorList[i] != null)
				{
					floor_New.islocked = savedFloorList[i].islocked;
					if (savedFloorList[i].textureImage != null)
					{
						floor_New.myFloorTexture = savedFloorList[i].textureImage;
					}
					if (savedFloorList[i].floorMaterial != null)
					{
						floor_New.myFloorMaterial = savedFloorList[i].floorMaterial;
					}
					// When a material is known, whether restored or already on the floor, it is
					// put on the renderer together with the saved texture product.
					if (floor_New.myFloorMaterial != null)
					{
						floor_New.GetComponent<MeshRenderer>().material = floor_New.myFloorMaterial;
						floor_New.MyTextureProduct = savedFloorList[i].MyTextureProduct;
						floor_New.myFloorMaterial = savedFloorList[i].floorMaterial;
					}
				}

				// Room details are applied later, through LoadRoomsDelayed, rather than in this
				// loop.
				if (saveRoomList.Count > 0)
				{
					StartCoroutine(LoadRoomsDelayed(saveRoomList, roomNewList));

				}
			}
		}
		catch (Exception ex)
		{
			Debug.Log(ex);
			dealException();
		}
		yield return null;
	}

	/// <summary>
	/// Waits 0.3 seconds of game time after being started, then restores the saved room details
	/// onto the rebuilt rooms.
	/// </summary>
	private IEnumerator LoadRoomsDelayed(List<SaveRoomNewLocal> saveRoomList, List<Room_New> roomNewList)
	{
		yield return new WaitForSeconds(0.3f);
		LoadRoomDetails(saveRoomList, roomNewList);
	}

	/// <summary>
	/// Snapshots the live floors and rooms, pairs saved floors and saved ceilings to saved rooms by
	/// index when the counts match, then destroys every floor and clears floorList and roomNewList.
	/// When no live floor remains, the earlier snapshots are kept.
	/// </summary>
	private void delAllFloor()
	{
		List<Floor_New> list = new List<Floor_New>();
		List<Room_New> list2 = new List<Room_New>();
		for (int i = 0; i < floorList.Count; i++)
		{
			GameObject gameObject = (GameObject)floorList[i];
			if (gameObject != null)
			{
				list.Add(gameObject.GetComponent<Floor_New>());
				list2.Add(gameObject.GetComponent<Room_New>());
			}
		}
		if (list.Count > 0)
		{
			savedFloorList = mousePointer.guiCamera.GetComponent<SaveScene>().StoreFloorNew(list);
			saveRoomList = mousePointer.guiCamera.GetComponent<SaveScene>().SaveRoomsNew(list2);
		}
		if (savedFloorList.Count == saveRoomList.Count)
		{
			for (int j = 0; j < saveRoomList.Count; j++)
			{
				saveRoomList[j].floor = savedFloorList[j];
			}
		}
		if (savedCeilingList.Count == saveRoomList.Count)
		{
			for (int k = 0; k < saveRoomList.Count; k++)
			{
				saveRoomList[k].ceiling = savedCeilingList[k];
			}
		}
		for (int l = 0; l < floorList.Count; l++)
		{
			GameObject gameObject2 = (GameObject)floorList[l];
			if ((bool)gameObject2)
			{
				UnityEngine.Object.Destroy(gameObject2);
			}
		}
		floorList.Clear();
		roomNewList.Clear();
	}

	/// <summary>
	/// Rebuilds every ceiling from pointList. It snapshots the live ceilings, pairs them with saved
	/// rooms, destroys the old roofs, creates one roof per corner array and restores saved ceiling
	/// materials by index.
	/// </summary>
	private void DrawAllRoof(ArrayList pointList)
	{
		List<Ceiling_New> list = new List<Ceiling_New>();
		List<Room_New> list2 = new List<Room_New>();
		if (floorList.Count > 0)
		{
			for (int i = 0; i < floorList.Count; i++)
			{
				GameObject gameObject = (GameObject)floorList[i];
				if (gameObject != null)
				{
					list2.Add(gameObject.GetComponent<Room_New>());
				}
			}
		}
		if (roofList.Count > 0)
		{
			for (int j = 0; j < roofList.Count; j++)
			{
				GameObject gameObject2 = (GameObject)roofList[j];
				if (gameObject2 != null)
				{
					MonoBehaviour.print("a " + gameObject2.name);
					list.Add(gameObject2.GetComponent<Ceiling_New>());
				}
			}
			if (list.Count > 0)
			{
				savedCeilingList = mousePointer.guiCamera.GetComponent<SaveScene>().StoreCeilingNew(list);
			}
		}
		if (savedCeilingList.Count == saveRoomList.Count)
		{
			for (int k = 0; k < saveRoomList.Count; k++)
			{
				saveRoomList[k].ceiling = savedCeilingList[k];
			}
		}
		for (int l = 0; l < roofList.Count; l++)
		{
			GameObject gameObject3 = (GameObject)roofList[l];
			if ((bool)gameObject3)
			{
				UnityEngine.Object.Destroy(gameObject3);
			}
		}
		List<Ceiling_New> list3 = new List<Ceiling_New>();
		roofList.Clear();
		ceilNewList.Clear();
		for (int m = 0; m < pointList.Count; m++)
		{
			Vector3[] poly = (Vector3[])pointList[m];
			GameObject gameObject4 = DrawRoof(poly, m);
			// The Ceiling_New component is added here, after DrawRoof, and named after its roof
			// object.
			Ceiling_New ceiling_New = gameObject4.AddComponent<Ceiling_New>();
			list3.Add(ceiling_New);
			roofList.Add(gameObject4);
			ceilNewList.Add(ceiling_New);
			ceiling_New.name = gameObject4.name;
		}
		for (int n = 0; n < Math.Min(savedCeilingList.Count, list3.Count); n++)
		{
			Ceiling_New ceiling_New2 = list3[n];
			if ((object)savedCeilingList != null && savedCeilingList[n] != null)
			{
				if (savedCeilingList[n].ceilMaterial != null)
				{
					ceiling_New2.myceilingMaterial = savedCeilingList[n].ceilMaterial;
				}
				if (ceiling_New2.myceilingMaterial != null)
				{
					ceiling_New2.GetComponent<MeshRenderer>().material = ceiling_New2.myceilingMaterial;
					ceiling_New2.myCeilingProduct = savedCeilingList[n].MyTextureProduct;
					ceiling_New2.myceilingMaterial = savedCeilingList[n].ceilMaterial;
				}
			}
		}
		// Links room i to ceiling i. This needs at least as many ceilings as rooms, so call it
		// with the same pointList that DrawAllFloor used.
		for (int num = 0; num < roomNewList.Count; num++)
		{
			roomNewList[num].myCeiling = ceilNewList[num];
			ceilNewList[num].myRoom = roomNewList[num];
		}
	}

	/// <summary>
	/// Snapshots any live ceilings into savedCeilingList, then destroys all roof objects and clears
	/// roofList and ceilNewList.
	/// </summary>
	private void delAllRoof()
	{
		List<Ceiling_New> list = new List<Ceiling_New>();
		for (int i = 0; i < roofList.Count; i++)
		{
			GameObject gameObject = (GameObject)roofList[i];
			if (gameObject != null)
			{
				list.Add(gameObject.GetComponent<Ceiling_New>());
			}
		}
		MonoBehaviour.print("roof list  " + roofList.Count);
		if (list.Count > 0)
		{
			savedCeilingList = mousePointer.guiCamera.GetComponent<SaveScene>().StoreCeilingNew(list);
		}
		for (int j = 0; j < roofList.Count; j++)
		{
			GameObject gameObject2 = (GameObject)roofList[j];
			UnityEngine.Object.Destroy(gameObject2);
		}
		roofList.Clear();
		ceilNewList.Clear();
	}

	/// <summary>
	/// Returns new arrays with each polygon's corners in reverse order, which reverses its winding;
	/// pointList itself is not changed. For example, [B,C,D,A] becomes [A,D,C,B].
	/// </summary>
	private ArrayList ChangeSequence(ArrayList pointList)
	{
		ArrayList arrayList = new ArrayList();
		for (int i = 0; i < pointList.Count; i++)
		{
			Vector3[] array = (Vector3[])pointList[i];
			Vector3[] array2 = new Vector3[array.Length];
			for (int j = 0; j < array.Length; j++)
			{
				Vector3 vector = array[j];
				array2[array.Length - 1 - j] = vector;
			}
			arrayList.Add(array2);
		}
		return arrayList;
	}

	/// <summary>
	/// True when the points are less than 0.01 apart, because the squared distance is compared with
	/// 0.0001. Points 0.005 apart give 0.000025, so they count as equal.
	/// </summary>
	public bool V3Equal(Vector3 a, Vector3 b)
	{
		return Vector3.SqrMagnitude(a - b) < 0.0001;
	}

	/// <summary>
	/// Adds a corner marker for point unless dianList already holds a point in the same rounded-up
	/// cell. It returns -1 when a sphere was created and 1 when the point was a duplicate.
	/// </summary>
	private int addPointObject(Vector3 point)
	{
		int num = -1;
		try
		{
			for (int i = 0; i < dianList.Count; i++)
			{
				Vector3 v = (Vector3)dianList[i];
				// Each coordinate is rounded up before comparing, so 2.3 and 2.9 match (both 3).
				// However, 2.9 and 3.1 do not match (3 and 4), even though they are closer.
				if (new Vector3(Mathf.Ceil(point.x), Mathf.Ceil(point.y), Mathf.Ceil(point.z)) == new Vector3(Mathf.Ceil(v.x), Mathf.Ceil(v.y), Mathf.Ceil(v.z)))
				{
					num = 1;
					break;
				}
			}
			if (num == -1)
			{
				dianList.Add(point);
				GameObject gameObject = GameObject.CreatePrimitive(PrimitiveType.Sphere);
				gameObject.transform.position = new Vector3(point.x, point.y + 0.1f, point.z);
				gameObject.transform.localScale = new Vector3(dianX, dianY, dianZ);
				gameObject.AddComponent<Pillar_New>();
				lastCreatedSphere = gameObject.GetComponent<Pillar_New>();
				// Each sphere gets its own copy of the material, so changing one sphere's colour
				// leaves the others alone.
				gameObject.GetComponent<MeshRenderer>().material = UnityEngine.Object.Instantiate(PillarOrangeMat);
				dianObjectList.Add(gameObject);
				gameObject.layer = 9;
			}
		}
		catch (Exception ex)
		{
			Debug.Log(ex);
			dealException();
		}
		return num;
	}

	/// <summary>
	/// Every stored wall end at oldPoint moves to newPoint, so all walls sharing that corner stay
	/// joined.
	/// </summary>
	private void changeLinePointContainer(Vector3 oldPoint, Vector3 newPoint)
	{
		for (int i = 0; i < linePointContainer.Count; i++)
		{
			Vector3 vector = linePointContainer[i];
			if (vector == oldPoint)
			{
				linePointContainer[i] = newPoint;
			}
		}
	}

	/// <summary>
	/// Moves every matching corner in dianList, the list that addPointObject checks for duplicates.
	/// </summary>
	private void changeDianList(Vector3 oldPoint, Vector3 newPoint)
	{
		for (int i = 0; i < dianList.Count; i++)
		{
			Vector3 vector = (Vector3)dianList[i];
			if (vector == oldPoint)
			{
				dianList[i] = newPoint;
			}
		}
	}

	public void RefreshCanvasArea()
	{
	}
}
