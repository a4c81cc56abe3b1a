using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using weltaNor;


/// <summary>
/// Room of the new plan model. DrawLine76.DrawFloor puts it on each closed loop's floor plane,
/// beside the Floor_New, with the loop's outline in savedPoint; DrawAllRoof pairs it with its
/// Ceiling_New (myCeiling). It keeps the room's label, visibility flags and cart products, and
/// is what the room panel edits (selectedRoomPannel.selectedRoom). On load (LoadScene.
/// LoadRoomssNew) it also sits on a bare "DummyRoom" object.
/// </summary>
public class Room_New : MonoBehaviour {

	public Floor_New FloorofThisRoom;
	public Ceiling_New myCeiling;
	// The outline, one point per wall, in plan coordinates.
	public Vector3[] savedPoint;
	// The walls along the outline, found when the label is placed.
	public List<Wall_New> walls = new List<Wall_New>();

	public string room_name;
	public string room_label;
	public GameObject labelTextMesh;
	public Vector3 savedlabelpos;

	public bool isParsed = false;
	public bool showLabel = true;
	public bool showDimension = true;
	public bool ShowRoomCiling = true;

	public Material floorMaterial;
	public Product MyFloorTextureProduct;

	/// <summary>
	/// cart product methods///////////////
	/// </summary>
	public Dictionary<Product, List<GameObject>> cartProductsList = new Dictionary<Product, List<GameObject>>();

	// The ceiling's material and product are kept by the Ceiling_New (SetCeilingTexture); the room
	// reads them from there.
	public Material ceilMaterial
	{
		get
		{
			return myCeiling != null ? myCeiling.myceilingMaterial : null;
		}
	}

	public Texture ceilTexture
	{
		get
		{
			return ceilMaterial != null ? ceilMaterial.mainTexture : null;
		}
	}

	public Product MyCeilTextureProduct
	{
		get
		{
			return myCeiling != null ? myCeiling.myCeilingProduct : null;
		}
	}

	/// <summary>
	/// Places the room label at the outline's centroid. It waits half a second first, so that
	/// DrawLine76 has named the room and LoadRoomsDelayed (0.3 s) has restored its saved name,
	/// label and flags. A label is made from the "RoomLabel" prefab when the room has none (a saved
	/// label object may have been destroyed with its old floor); DrawLine76 destroys the labels in
	/// allcreatedRoomLabelMesh before it builds the rooms again.
	/// </summary>
	public IEnumerator RepositionRoomLabelLate()
	{
		yield return new WaitForSeconds (0.5f);
		// DrawLine76 runs this coroutine, so it goes on after a rebuild has destroyed the room.
		if (this == null) {
			yield break;
		}

		if (string.IsNullOrEmpty (room_label)) {
			room_label = room_name;
		}

		DrawLine76 drawLine = Wall_New.GetDrawLine ();
		FindWalls (drawLine);
		FindProducts ();

		if (labelTextMesh == null) {
			GameObject labelPrefab = Resources.Load ("RoomLabel", typeof(GameObject)) as GameObject;
			if (labelPrefab == null) {
				yield break;
			}
			labelTextMesh = Instantiate (labelPrefab) as GameObject;
			labelTextMesh.name = room_name;
			if (drawLine != null) {
				drawLine.allcreatedRoomLabelMesh.Add (labelTextMesh);
			}
		}

		Vector2 centroid = centroidOfPolygon ();
		float y = transform.position.y;
		Renderer floorRenderer = GetComponent<Renderer> ();
		if (floorRenderer != null) {
			y = floorRenderer.bounds.max.y;
		}
		labelTextMesh.transform.position = new Vector3 (centroid.x, y, centroid.y);
		savedlabelpos = labelTextMesh.transform.position;

		TextMesh labelText = labelTextMesh.GetComponent<TextMesh> ();
		if (labelText != null) {
			labelText.text = room_label;
		}
		ShowLabel (showLabel);
	}

	/// <summary>
	/// Shows or hides the label and its first child (the label background). It shows only while
	/// room labels are on in the settings (SettingsMenu.roomsLabelOn).
	/// </summary>
	public void ShowLabel(bool b = true)
	{
		showLabel = b;
		if (labelTextMesh == null) {
			return;
		}
		bool visible = b && SettingsMenu.roomsLabelOn;
		Renderer labelRenderer = labelTextMesh.GetComponent<Renderer> ();
		if (labelRenderer != null) {
			labelRenderer.enabled = visible;
		}
		if (labelTextMesh.transform.childCount > 0) {
			labelTextMesh.transform.GetChild (0).gameObject.SetActive (visible);
		}
	}

	public void EditLabel(string label)
	{
		room_label = label;
		if (labelTextMesh != null) {
			TextMesh labelText = labelTextMesh.GetComponent<TextMesh> ();
			if (labelText != null) {
				labelText.text = room_label;
			}
			ShowLabel (showLabel);
		}
	}

	/// <summary>
	/// Shows or hides the length labels of the room's walls (roomDimension true shows them), as
	/// the old Room's. Whether dimensions show at all follows the camera's culling mask.
	/// </summary>
	public void ShowHideRoomDimensions(bool roomDimension, bool changeShowDimension = true)
	{
		if (changeShowDimension) {
			showDimension = roomDimension;
		}
		// A wall's two length labels (DrawLine76.makeText4) lie either side of its middle.
		foreach (GameObject label in Wall_New.GetDrawLine ().textPointList) {
			Vector3 middle = (label.transform.GetChild (0).position + label.transform.GetChild (1).position) / 2f;
			Ray down = new Ray (new Vector3 (middle.x, 1000f, middle.z), Vector3.down);
			RaycastHit hit;
			foreach (Wall_New w in walls) {
				if (w != null && w.GetComponent<Collider> ().Raycast (down, out hit, 2000f)) {
					label.SetActive (roomDimension);
				}
			}
		}
	}

	/// <summary>
	/// Shows or hides the room's ceiling object. Its collider is left on: products and materials
	/// are dropped onto the ceiling through it (createDragetitems, layer 15).
	/// </summary>
	public void ShowHideCeiling(bool show, bool isColliderOn = false)
	{
		if (myCeiling != null) {
			myCeiling.gameObject.SetActive (show);
		}
	}

	/// <summary>
	/// Centroid of the outline on the plan (x, z), by the shoelace formula as the old Room's. A
	/// flat outline gives the average of its points.
	/// </summary>
	public Vector2 centroidOfPolygon()
	{
		if (savedPoint == null || savedPoint.Length == 0) {
			Vector3 p = transform.position;
			Renderer floorRenderer = GetComponent<Renderer> ();
			if (floorRenderer != null) {
				p = floorRenderer.bounds.center;
			}
			return new Vector2 (p.x, p.z);
		}

		Vector2 centroid = Vector2.zero;
		Vector2 average = Vector2.zero;
		float signedArea = 0f;
		int count = savedPoint.Length;
		for (int i = 0; i < count; i++) {
			float x0 = savedPoint [i].x;
			float y0 = savedPoint [i].z;
			float x1 = savedPoint [(i + 1) % count].x;
			float y1 = savedPoint [(i + 1) % count].z;
			float a = x0 * y1 - x1 * y0;
			signedArea += a;
			centroid.x += (x0 + x1) * a;
			centroid.y += (y0 + y1) * a;
			average.x += x0;
			average.y += y0;
		}
		signedArea *= 0.5f;
		if (Mathf.Abs (signedArea) < 0.000001f) {
			return average / count;
		}
		centroid.x /= (6.0f * signedArea);
		centroid.y /= (6.0f * signedArea);
		return centroid;
	}

	/// <summary>
	/// Area of the outline on the plan (x, z), in the units the old Room's PolygonArea gives.
	/// </summary>
	public float PolygonArea()
	{
		float area = 0f;
		for (int i = 0; savedPoint != null && i < savedPoint.Length; i++) {
			Vector3 a = savedPoint [i], b = savedPoint [(i + 1) % savedPoint.Length];
			area += a.x * b.z - b.x * a.z;
		}
		return Mathf.Abs (area) / 2f;
	}

	/// <summary>
	/// A click selects the room for the room panel. Drawing and deleting use the click themselves.
	/// </summary>
	void OnMouseUpAsButton ()
	{
		if (!Wall_New.IsSelectionClick ()) {
			return;
		}
		selectedRoomPannel roomPannel = mousePointer.guiCamera.GetComponent<selectedRoomPannel> ();
		if (roomPannel != null) {
			roomPannel.SetRoomInfoButton (this);
		}
	}

	void OnDestroy ()
	{
		// The label goes with its room; DrawLine76 rebuilds rooms with new floors.
		if (labelTextMesh != null) {
			DrawLine76 drawLine = Wall_New.GetDrawLine ();
			if (drawLine != null) {
				drawLine.allcreatedRoomLabelMesh.Remove (labelTextMesh);
			}
			Destroy (labelTextMesh);
		}
	}

	/// <summary>
	/// cart product methods///////////////
	/// </summary>
	public void AddProduct(Product savedProduct, GameObject newProductObject)
	{
		if (savedProduct == null) {
			return;
		}
		if (!cartProductsList.ContainsKey (savedProduct)) {
			cartProductsList.Add (savedProduct, new List<GameObject> ());
		}
		cartProductsList [savedProduct].Add (newProductObject);
	}

	public void RemoveProduct(Product savedProduct, GameObject removeProductObject)
	{
		if (savedProduct != null && cartProductsList.ContainsKey (savedProduct)) {
			cartProductsList [savedProduct].Remove (removeProductObject);
			if (cartProductsList [savedProduct].Count == 0) {
				cartProductsList.Remove (savedProduct);
			}
		}
	}

	/// <summary>
	/// The walls whose two pillar points are neighbouring points of the outline.
	/// </summary>
	private void FindWalls(DrawLine76 drawLine)
	{
		walls.Clear ();
		if (drawLine == null || savedPoint == null || savedPoint.Length < 2) {
			return;
		}
		foreach (object o in drawLine.cubeList) {
			GameObject cube = o as GameObject;
			if (cube == null) {
				continue;
			}
			Wall_New wall = cube.GetComponent<Wall_New> ();
			if (wall == null || wall.wallPillarPointList.Count < 2) {
				continue;
			}
			for (int i = 0; i < savedPoint.Length; i++) {
				Vector3 p = savedPoint [i];
				Vector3 q = savedPoint [(i + 1) % savedPoint.Length];
				Vector3 a = wall.wallPillarPointList [0];
				Vector3 b = wall.wallPillarPointList [1];
				if ((Wall_New.SamePlanPoint (a, p) && Wall_New.SamePlanPoint (b, q)) || (Wall_New.SamePlanPoint (a, q) && Wall_New.SamePlanPoint (b, p))) {
					walls.Add (wall);
					break;
				}
			}
		}
	}

	/// <summary>
	/// The products standing on this floor that no room holds become the room's, as a drop on the
	/// floor makes them (createDragetitems): a rebuild makes new rooms, and a loaded plan's products
	/// come back without a room.
	/// </summary>
	private void FindProducts()
	{
		Collider floorCollider = GetComponent<Collider> ();
		RaycastHit hit;
		foreach (dragSceneItems item in FindObjectsOfType<dragSceneItems> ()) {
			Vector3 p = item.transform.position;
			if (floorCollider != null && item.productInRoom_new == null && item.thisProduct != null && !item.thisProduct.snapto.Contains ("wall") && item.thisProduct != productXmlParser.maskProduct
				&& floorCollider.Raycast (new Ray (new Vector3 (p.x, p.y + 1000f, p.z), Vector3.down), out hit, 2000f)) {
				item.productInRoom_new = this;
				AddProduct (item.thisProduct, item.gameObject);
			}
		}
	}
}
