using UnityEngine;
using System.Collections.Generic;
using weltaNor;


/// <summary>
/// One wall of the new plan model. The wall is a single mesh object made by
/// DrawLine76.MakeDynamicCube*, named "cube" + its lineList index and tagged "Wall". Its six faces
/// carry one material each, in the order 0 top, 1 bottom, 2 back, 3 front, 4 right, 5 left
/// (DrawLine76.SetWallMats). DrawLine76 fills the geometry lists and copies the rest of the state
/// from wall to wall on every rebuild; SaveScene.StoreWallsNew mirrors it into SaveWallNewLocal.
/// In 3D a wall with cut-outs is replaced by a chain of mask objects (CreateMaskLate): each mask
/// has its own Wall_New whose maksedWallMask is the real wall, and every link of the chain points
/// to the next one through maskedWallObj.
/// </summary>
public class Wall_New : MonoBehaviour {

	private const float MM_TO_UNITS = 0.004f;	// 4 scene units are 1 m, as in selectedWallPannel.MovePillarUi
	private const float POINT_TOLERANCE = 0.01f;

	public string WallName;
	// Set by DrawLine76 when the wall is made; the wall panel shows it and CallWallSizeChange
	// keeps the last length typed in.
	public string wallSize = "0";

	// Pillars (spheres) the wall was drawn from and to.
	public Pillar_New PillarA;
	public Pillar_New PillarB;

	public bool isParsed = false;
	public bool islocked = false;
	public bool isMovable = false;
	public bool isHidden = false;
	public bool ifTopTextureDefault = false;

	// Total thickness in mm, saved and restored with the wall.
	public float thickness;
	public float wallMeasureVal;
	// Thickness of each side in mm whatever the display unit. 100 mm matches DrawLine76's default
	// LineWidth of 0.4 units on each side of the centre line.
	public float innerthickness = 100f, outerthickness = 100f;
	// Height as a y-scale: 4 units are 1 m, so 9.6 is 2.4 m (DrawLine76's DisplayHeight).
	public float wallWorldHeight = 9.6f;

	// Texture product of each face, index as the face materials.
	public Product textureItem0s;
	public Product textureItem1s;
	public Product textureItem2s;
	public Product textureItem3s;
	public Product textureItem4s;
	public Product textureItem5s;

	public Texture frontTextureMat;
	public Texture backTextureMat;
	public Product frontProduct;
	public Product backProduct;

	public List<dragSceneItems> allCreatedProductsOnThisWall = new List<dragSceneItems>();
	public List<Texture> allWallTextures = new List<Texture>();
	public List<Material> allWallMaterials = new List<Material>();
	public List<Color> allWallMaterialColor = new List<Color>();

	/// <summary>
	/// cart product methods///////////////
	/// </summary>
	// Products placed on the wall, and texture products of its faces (the wall object stands for
	// the face, as the old face planes did).
	public Dictionary<Product, List<GameObject>> cartProductsList = new Dictionary<Product, List<GameObject>>();
	public Dictionary<Product, List<GameObject>> textureProductList = new Dictionary<Product, List<GameObject>>();

	// The eight corners the mesh is built from, and the two end points of the wall's line.
	public List<Vector3> wallPointList = new List<Vector3>();
	public List<Vector3> wallPillarPointList = new List<Vector3>();
	public Vector3 wallMidPoint;

	// On a mask: the real wall it stands for. On a wall or mask: the next mask made from it.
	public Wall_New maksedWallMask;
	public GameObject maskedWallObj;

	public WallDistanceMeasureTool lastWalldistanceTool;

	public Transform MainWall
	{
		get
		{
			return transform;
		}
	}

	/// <summary>
	/// A click selects the wall for the wall panel: the panel's info icon moves to the wall's
	/// midpoint. Drawing and deleting use the click themselves (DrawLine76.Deal2DModel).
	/// </summary>
	void OnMouseUpAsButton ()
	{
		if (!IsSelectionClick ()) {
			return;
		}
		selectedWallPannel wallPannel = mousePointer.guiCamera.GetComponent<selectedWallPannel> ();
		if (wallPannel == null) {
			return;
		}
		// Set first, so the panel refresh inside SetWallInfoButton shows this wall.
		selectedWallPannel.selectedWall = this;
		wallPannel.SetWallInfoButton (transform);
	}

	/// <summary>
	/// Whether a click on the plan selects what it lands on: not over the GUI, not with the drawing or
	/// delete tool, which use the click themselves, and not on a product's gizmo.
	/// </summary>
	public static bool IsSelectionClick ()
	{
		if (mousePointer.touchingGuiBool || mousePointer.guiCamera == null) {
			return false;
		}
		if (DrawLine76.operationMode == "drawMode" || DrawLine76.operationMode == "delMode") {
			return false;
		}
		productInfopannel productInfoScript = mousePointer.guiCamera.GetComponent<productInfopannel> ();
		return productInfoScript == null || !productInfoScript.ifGizmoClicked;
	}

	public void SetLockOn ()
	{
		foreach (Wall_New w in LinkedWalls()) {
			w.islocked = true;
		}
	}

	public void SetLockOff ()
	{
		foreach (Wall_New w in LinkedWalls()) {
			w.islocked = false;
		}
	}

	/// <summary>
	/// Sets the wall length. newWallSize is "feet.inches" in imperial ("10.7" is 10 ft 7 in) and
	/// millimetres in metric; the direction ("Left", "Right", "Up", "Down") picks the end that
	/// moves, with the axes of selectedWallPannel.MovePillarUi (up +x, down -x, left +z, right -z).
	/// The pillar at that end is moved along the wall through DrawLine76.MovePillarByInput, which
	/// re-meshes the walls.
	/// </summary>
	public void CallWallSizeChange (string newWallSize, string selectedDirection)
	{
		Wall_New wall = maksedWallMask != null ? maksedWallMask : this;
		if (wall.wallPillarPointList.Count < 2 || string.IsNullOrEmpty (newWallSize) || string.IsNullOrEmpty (selectedDirection)) {
			return;
		}

		float newLength = 0f;
		if (productInfopannel.measurementUnit == "in") {
			string[] parts = newWallSize.Split ('.');
			float feet = 0f;
			float inches = 0f;
			float.TryParse (parts [0], out feet);
			if (parts.Length > 1) {
				float.TryParse (parts [1], out inches);
			}
			newLength = (feet + inches / 12f) * 0.3048f * 1000f;
		} else {
			float.TryParse (newWallSize, out newLength);
		}
		if (newLength <= 0f) {
			return;
		}

		string direction = selectedDirection.ToLower ();
		Vector3 dir = Vector3.zero;
		if (direction.Contains ("down")) {
			dir = Vector3.left;
		} else if (direction.Contains ("up")) {
			dir = Vector3.right;
		} else if (direction.Contains ("left")) {
			dir = Vector3.forward;
		} else if (direction.Contains ("right")) {
			dir = Vector3.back;
		}
		if (dir == Vector3.zero) {
			return;
		}

		Vector3 a = wall.wallPillarPointList [0];
		Vector3 b = wall.wallPillarPointList [1];
		// The end lying further in the chosen direction moves; the other end stays.
		Vector3 movingEnd = b;
		Vector3 fixedEnd = a;
		if (Vector3.Dot (b - a, dir) < 0f) {
			movingEnd = a;
			fixedEnd = b;
		}
		Vector3 along = movingEnd - fixedEnd;
		along.y = 0f;
		if (along.sqrMagnitude < POINT_TOLERANCE * POINT_TOLERANCE) {
			return;
		}

		DrawLine76 drawLine = GetDrawLine ();
		Pillar_New pillar = wall.FindPillarAt (movingEnd, drawLine);
		if (drawLine == null || pillar == null) {
			print ("no pillar found at the end of " + WallName);
			return;
		}
		Vector3 target = fixedEnd + along.normalized * (newLength * MM_TO_UNITS);
		target.y = pillar.transform.position.y;
		drawLine.MovePillarByInput (target, pillar);

		wallSize = newWallSize;
		wall.wallSize = newWallSize;
		if (lastWalldistanceTool != null) {
			lastWalldistanceTool.UpdateToolMeasurements ();
		}
	}

	/// <summary>
	/// Sets the thickness of each side, in inches when the unit is "in" and in mm otherwise. The
	/// values are kept in mm, and the wall's mesh and corner list are moved so that the inner side
	/// (right of the line from the first to the second pillar point, corners 0 and 3) and the outer
	/// side (corners 1 and 2) lie at those distances from the centre line. A later rebuild by
	/// DrawLine76 uses its own LineWidth again.
	/// </summary>
	public void SetWallThickness (float inner, float outer)
	{
		if (productInfopannel.measurementUnit == "in") {
			inner *= 25.4f;
			outer *= 25.4f;
		}
		inner = Mathf.Max (inner, 0f);
		outer = Mathf.Max (outer, 0f);

		foreach (Wall_New w in LinkedWalls()) {
			w.innerthickness = inner;
			w.outerthickness = outer;
			w.thickness = inner + outer;
			w.ApplyThickness ();
		}

		if (lastWalldistanceTool != null) {
			lastWalldistanceTool.UpdateToolMeasurements ();
		}
	}

	/// <summary>
	/// Sets the height as a y-scale, 4 units a metre (wallWorldHeight; selectedWallPannel.
	/// IncreaseWallHeight turns the panel's field into it). A standing wall's top is moved to that
	/// height over its base, cut-outs below it staying; the flat outline of the build mode keeps its
	/// mesh until DrawLine76 raises the walls again.
	/// </summary>
	public void SetWallHeight (float heightScale)
	{
		foreach (Wall_New w in LinkedWalls()) {
			w.wallWorldHeight = heightScale;
			w.ApplyHeight ();
		}
	}

	/// <summary>
	/// Deletes the wall as the delete tool does on a click (DrawLine76.Deal2DModel, "delMode"): its
	/// pair of points leaves linePointContainer and DrawLine76.delHouseLine rebuilds walls and
	/// pillars, so a pillar left without walls goes too. The products on the wall are deleted, as
	/// the old Wall does. Rooms follow from the loops on the next 3D build.
	/// </summary>
	public void DeleteWall (bool destroy_pillar = true, bool removePillarsFromRoom = false)
	{
		if (maksedWallMask != null) {
			// A mask stands for the real wall.
			maksedWallMask.DeleteWall (destroy_pillar, removePillarsFromRoom);
			return;
		}

		if (selectedWallPannel.selectedWall != null) {
			foreach (Wall_New w in LinkedWalls()) {
				if (selectedWallPannel.selectedWall == w) {
					if (mousePointer.guiCamera != null) {
						mousePointer.guiCamera.GetComponent<selectedWallPannel> ().activateInfoBtn (false);
					}
					selectedWallPannel.selectedWall = null;
					break;
				}
			}
		}

		RemoveAllWallProducts ();
		cartProductsList.Clear ();
		textureProductList.Clear ();

		// The masks made from this wall go with it.
		List<GameObject> masks = new List<GameObject> ();
		foreach (Wall_New w in LinkedWalls()) {
			if (w != this && !masks.Contains (w.gameObject)) {
				masks.Add (w.gameObject);
			}
			if (w.maskedWallObj != null && !masks.Contains (w.maskedWallObj)) {
				masks.Add (w.maskedWallObj);
			}
		}
		foreach (GameObject mask in masks) {
			Destroy (mask);
		}

		DrawLine76 drawLine = GetDrawLine ();
		if (drawLine == null || wallPillarPointList.Count < 2) {
			Destroy (gameObject);
			return;
		}

		Vector3 p1 = wallPillarPointList [0];
		Vector3 p2 = wallPillarPointList [1];
		List<Vector3> points = drawLine.linePointContainer;
		for (int i = 0; i + 1 < points.Count; i += 2) {
			if ((points [i] == p1 && points [i + 1] == p2) || (points [i] == p2 && points [i + 1] == p1)) {
				points.RemoveAt (i);
				points.RemoveAt (i);
				break;
			}
		}
		// delHouseLine destroys every cube, this one included, and builds the rest again.
		drawLine.gameObject.SendMessage ("delHouseLine", points);
	}

	/// <summary>
	/// Shows or hides the wall (isHidden is the opposite of show), together with its masks.
	/// </summary>
	public void ShowHideWall (bool show)
	{
		foreach (Wall_New w in LinkedWalls()) {
			w.isHidden = !show;
			Renderer r = w.GetComponent<Renderer> ();
			if (r != null) {
				r.enabled = show;
			}
		}
	}

	/// <summary>
	/// cart product methods///////////////
	/// Registers a product placed on the wall: in the cart list and, through its dragSceneItems,
	/// in allCreatedProductsOnThisWall. The face index is the face the product was placed against.
	/// </summary>
	public void AddProduct (Product savedProduct, GameObject newProductObject, int faceIndex)
	{
		if (savedProduct == null || newProductObject == null) {
			return;
		}
		AddToList (cartProductsList, savedProduct, newProductObject);

		dragSceneItems dragItem = newProductObject.GetComponent<dragSceneItems> ();
		if (dragItem != null && !allCreatedProductsOnThisWall.Contains (dragItem)) {
			allCreatedProductsOnThisWall.Add (dragItem);
		}
	}

	public void RemoveProduct (Product savedProduct, GameObject removeProductObject, int faceIndex = 0)
	{
		if (savedProduct != null) {
			RemoveFromList (cartProductsList, savedProduct, removeProductObject);
		}
		if (removeProductObject != null) {
			dragSceneItems dragItem = removeProductObject.GetComponent<dragSceneItems> ();
			if (dragItem != null) {
				allCreatedProductsOnThisWall.Remove (dragItem);
			}
		}
	}

	/// <summary>
	/// Puts a (bundle) material on one face, 0 to 5; any other index is ignored. The face's texture
	/// product becomes thisProduct (textureItem0s..5s) and is kept in textureProductList, and the
	/// face's material, colour and texture entries follow, so SetWallMats and saving keep it.
	/// </summary>
	public void SetWallTexture (Material inMaterial, Product thisProduct, int faceIndex)
	{
		if (faceIndex < 0 || faceIndex > 5) {
			return;
		}

		Product lastProduct = GetTextureItem (faceIndex);
		if (thisProduct != lastProduct) {
			if (lastProduct != null) {
				RemoveFromList (textureProductList, lastProduct, gameObject);
			}
			if (thisProduct != null && thisProduct.id != 0) {
				AddToList (textureProductList, thisProduct, gameObject);
			}
		}
		SetTextureItem (faceIndex, thisProduct);

		if (inMaterial != null) {
			if (faceIndex < allWallMaterials.Count) {
				allWallMaterials [faceIndex] = inMaterial;
			}
			if (faceIndex < allWallMaterialColor.Count) {
				allWallMaterialColor [faceIndex] = inMaterial.color;
			}
			// allWallTextures follows the face materials.
			for (int i = allWallTextures.Count; i < allWallMaterials.Count; i++) {
				allWallTextures.Add (allWallMaterials [i] != null ? allWallMaterials [i].mainTexture : null);
			}
			if (faceIndex < allWallTextures.Count) {
				allWallTextures [faceIndex] = inMaterial.mainTexture;
			}

			Renderer r = GetComponent<Renderer> ();
			if (r != null) {
				Material[] mats = r.sharedMaterials;
				if (faceIndex < mats.Length) {
					mats [faceIndex] = inMaterial;
					r.sharedMaterials = mats;
				}
			}
		}

		if (selectedWallPannel.selectedWall == this && mousePointer.guiCamera != null) {
			mousePointer.guiCamera.GetComponent<selectedWallPannel> ().UpdateWallTexureInPannel ();
		}
	}

	private Product GetTextureItem (int faceIndex)
	{
		switch (faceIndex) {
		case 0:
			return textureItem0s;
		case 1:
			return textureItem1s;
		case 2:
			return textureItem2s;
		case 3:
			return textureItem3s;
		case 4:
			return textureItem4s;
		case 5:
			return textureItem5s;
		}
		return null;
	}

	private void SetTextureItem (int faceIndex, Product thisProduct)
	{
		switch (faceIndex) {
		case 0:
			textureItem0s = thisProduct;
			break;
		case 1:
			textureItem1s = thisProduct;
			break;
		case 2:
			textureItem2s = thisProduct;
			break;
		case 3:
			textureItem3s = thisProduct;
			break;
		case 4:
			textureItem4s = thisProduct;
			break;
		case 5:
			textureItem5s = thisProduct;
			break;
		}
	}

	private static void AddToList (Dictionary<Product, List<GameObject>> list, Product savedProduct, GameObject productObject)
	{
		if (!list.ContainsKey (savedProduct)) {
			list.Add (savedProduct, new List<GameObject> ());
		}
		list [savedProduct].Add (productObject);
	}

	private static void RemoveFromList (Dictionary<Product, List<GameObject>> list, Product savedProduct, GameObject productObject)
	{
		if (list.ContainsKey (savedProduct)) {
			list [savedProduct].Remove (productObject);
			if (list [savedProduct].Count == 0) {
				list.Remove (savedProduct);
			}
		}
	}

	/// <summary>
	/// Deletes every product standing on the wall. DeleteProduct takes each one off this wall's
	/// lists, so a copy is walked.
	/// </summary>
	private void RemoveAllWallProducts ()
	{
		List<dragSceneItems> products = new List<dragSceneItems> (allCreatedProductsOnThisWall);
		foreach (KeyValuePair<Product, List<GameObject>> item in cartProductsList) {
			foreach (GameObject go in item.Value) {
				if (go == null) {
					continue;
				}
				dragSceneItems dragItem = go.GetComponent<dragSceneItems> ();
				if (dragItem != null && !products.Contains (dragItem)) {
					products.Add (dragItem);
				}
			}
		}
		foreach (dragSceneItems dragItem in products) {
			if (dragItem == null) {
				continue;
			}
			WallSnapping wallSnap = dragItem.GetComponent<WallSnapping> ();
			// DeleteProduct reaches the wall through onTheWall.
			if (wallSnap != null && wallSnap.onTheWall == null) {
				wallSnap.onTheWall = this;
			}
			dragItem.DeleteProduct ();
		}
		allCreatedProductsOnThisWall.Clear ();
	}

	/// <summary>
	/// The real wall first, then the masks made from it, following maskedWallObj.
	/// </summary>
	private List<Wall_New> LinkedWalls ()
	{
		List<Wall_New> walls = new List<Wall_New> ();
		Wall_New wall = maksedWallMask != null ? maksedWallMask : this;
		while (wall != null && !walls.Contains (wall)) {
			walls.Add (wall);
			wall = wall.maskedWallObj != null ? wall.maskedWallObj.GetComponent<Wall_New> () : null;
		}
		if (!walls.Contains (this)) {
			walls.Add (this);
		}
		return walls;
	}

	/// <summary>
	/// Moves the mesh vertices and the corner list sideways so each side lies at its thickness from
	/// the line between the two pillar points; positions along the wall and heights stay.
	/// </summary>
	private void ApplyThickness ()
	{
		if (wallPillarPointList.Count < 2) {
			return;
		}
		Vector3 a = wallPillarPointList [0];
		Vector3 dir = wallPillarPointList [1] - a;
		dir.y = 0f;
		if (dir.sqrMagnitude < POINT_TOLERANCE * POINT_TOLERANCE) {
			return;
		}
		dir.Normalize ();
		Vector3 right = new Vector3 (dir.z, 0f, -dir.x);
		// At least 1 mm, so both sides stay apart from the centre line.
		float innerUnits = Mathf.Max (innerthickness, 1f) * MM_TO_UNITS;
		float outerUnits = Mathf.Max (outerthickness, 1f) * MM_TO_UNITS;

		// A new list: DrawLine76 may have handed the wall its own list of corners.
		List<Vector3> corners = new List<Vector3> ();
		foreach (Vector3 p in wallPointList) {
			corners.Add (MoveToSide (p, a, dir, right, innerUnits, outerUnits));
		}
		wallPointList = corners;

		MeshFilter filter = GetComponent<MeshFilter> ();
		if (filter == null || filter.sharedMesh == null) {
			return;
		}
		Mesh mesh = filter.mesh;
		Vector3[] vertices = mesh.vertices;
		for (int i = 0; i < vertices.Length; i++) {
			Vector3 world = transform.TransformPoint (vertices [i]);
			vertices [i] = transform.InverseTransformPoint (MoveToSide (world, a, dir, right, innerUnits, outerUnits));
		}
		SetVertices (mesh, vertices);
	}

	// The mesh takes the moved vertices, and its collider the mesh again.
	private void SetVertices (Mesh mesh, Vector3[] vertices)
	{
		mesh.vertices = vertices;
		mesh.RecalculateBounds ();
		MeshCollider meshCollider = GetComponent<MeshCollider> ();
		if (meshCollider != null) {
			meshCollider.sharedMesh = null;
			meshCollider.sharedMesh = mesh;
		}
	}

	private void ApplyHeight ()
	{
		MeshFilter filter = GetComponent<MeshFilter> ();
		if (filter == null || filter.sharedMesh == null) {
			return;
		}
		Mesh mesh = filter.mesh;
		Vector3[] vertices = mesh.vertices;
		if (vertices.Length == 0) {
			return;
		}
		float bottom = float.MaxValue, top = float.MinValue;
		foreach (Vector3 v in vertices) {
			float y = transform.TransformPoint (v).y;
			bottom = Mathf.Min (bottom, y);
			top = Mathf.Max (top, y);
		}
		// DrawLine76 draws the build mode's walls 0.1 high.
		if (top - bottom <= 0.1f + POINT_TOLERANCE) {
			return;
		}
		for (int i = 0; i < vertices.Length; i++) {
			Vector3 world = transform.TransformPoint (vertices [i]);
			if (top - world.y < POINT_TOLERANCE) {
				world.y = bottom + wallWorldHeight;
				vertices [i] = transform.InverseTransformPoint (world);
			}
		}
		SetVertices (mesh, vertices);
	}

	private static Vector3 MoveToSide (Vector3 p, Vector3 a, Vector3 dir, Vector3 right, float innerUnits, float outerUnits)
	{
		Vector3 rel = p - a;
		rel.y = 0f;
		float side = Vector3.Dot (rel, right);
		if (Mathf.Abs (side) < 0.00001f) {
			return p;
		}
		float along = Vector3.Dot (rel, dir);
		float offset = side > 0f ? innerUnits : -outerUnits;
		Vector3 moved = a + dir * along + right * offset;
		return new Vector3 (moved.x, p.y, moved.z);
	}

	/// <summary>
	/// The pillar sphere standing on a plan point (spheres sit 0.1 above their point), else
	/// PillarA or PillarB when one of them is there.
	/// </summary>
	private Pillar_New FindPillarAt (Vector3 point, DrawLine76 drawLine)
	{
		if (drawLine != null) {
			foreach (object o in drawLine.dianObjectList) {
				GameObject go = o as GameObject;
				if (go != null && SamePlanPoint (go.transform.position, point)) {
					Pillar_New pillar = go.GetComponent<Pillar_New> ();
					if (pillar != null) {
						return pillar;
					}
				}
			}
		}
		if (PillarA != null && SamePlanPoint (PillarA.transform.position, point)) {
			return PillarA;
		}
		if (PillarB != null && SamePlanPoint (PillarB.transform.position, point)) {
			return PillarB;
		}
		return null;
	}

	public static bool SamePlanPoint (Vector3 a, Vector3 b)
	{
		return Mathf.Abs (a.x - b.x) < POINT_TOLERANCE && Mathf.Abs (a.z - b.z) < POINT_TOLERANCE;
	}

	public static DrawLine76 GetDrawLine ()
	{
		if (mousePointer.newGlobalCam != null && mousePointer.newGlobalCam.GetComponent<DrawLine76> () != null) {
			return mousePointer.newGlobalCam.GetComponent<DrawLine76> ();
		}
		if (Camera.main != null) {
			return Camera.main.GetComponent<DrawLine76> ();
		}
		return null;
	}
}
