using System;
using GridFramework.Extensions.Align;
using System.Text;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using weltaNor;

///<summary>
///
///This script is used for Creating wall.
///This includes all required calculations and related functionality associated with manual add/remove/update wall event.
///
///</summary>
public class Wall : MonoBehaviour
{  
	
	public bool isParsed = false;
	public bool isBackCubeParsed = false;
	public bool isFrontCubeParsed = false;
	private const float minDimensionDisplayLengthMt = 0f;
	private const float minDimensionDisplayLengthIn = 0f;
	/// <summary>
	/// World units per displayed unit: Measurement and WallResetMeasurement divide by it and
	/// ChangeWallSize multiplies by the same 4, so a 10-unit span shows as 2.500.
	/// </summary>
	private const float GRID_SPACING = 4;
	/// <summary>
	/// Shared by every wall; the -9999999 sentinel marks it unset, and setWallComponents fills it
	/// once from the first wall's top_scale height.
	/// </summary>
	public static float posY = -9999999f;
	private Transform backScale;
	private Transform frontScale;
	private Transform mainWall;
	public Transform wallBack;
	public Transform wallFront;
	public Transform topScale;
	private Transform left;
	private Transform right;
	public Transform frontTextureLeft;
	public Transform frontTextureRight;
	public Transform backTextureLeft;
	public Transform backTextureRight;
	/// <summary>
	/// Set from the LeftCube and RightCube children; their x scale carries the inner and outer
	/// thickness factor, with the front one kept negative.
	/// </summary>
	public Transform BackCubeScale;
	public Transform FrontCubeScale;
	public Transform BackCube, FrontCube;
	public Transform frontTexture;
	public Transform backTexture;
	public Transform leftDimensionEnd;
	public Transform rightDimensionEnd;
	public GameObject DimensionEndLeftGo;
	public GameObject DimensionEndRightGo;
	public GameObject dimensionLineObj;
	public GameObject WallCenterMeasureDisplay;
	/// <summary>
	/// Thicknesses in millimetres: SetWallThickness stores metres times 1000 here and
	/// TotalWallThickness divides the sum by 1000, so the defaults give 0.1.
	/// </summary>
	public float innerthickness = 50f, outerthickness = 50f;
	/// <summary>
	/// Display strings, not numbers: pillarTopillarWallSize comes from Measurement on front_scale's
	/// length and wallSize from WallResetMeasurement on the pillar distance; ChangeWallSize and
	/// GetWallSizeDifference parse them back, so their "2.500" or "8'2" form must stay splittable.
	/// </summary>
	public string pillarTopillarWallSize = "0", wallSize = "0";
	public Texture frontTextureMat;
	public Texture backTextureMat;
	public Product frontProduct;
	public Product backProduct;
	/// <summary>
	/// Center-line products grouped by Product; each face and cube collider script keeps its own
	/// separate dictionary, which SetWallProducts, GetAllWallProducts and RemoveAllWallProducts
	/// also walk.
	/// </summary>
	public Dictionary<Product, List<GameObject>> cartProductsList = new Dictionary<Product, List<GameObject>>();
	string wall_name;
	Vector3 screenPoint, frontScalePos, forward, offset, offsetMousePos;
	/// <summary>
	/// Openings in this wall; SetWallOpenings refits them after every rotate, and an empty list is
	/// one condition for returning to render queue 3000.
	/// </summary>
	public List<WallOpening> myWallOpenings = new List<WallOpening>();
	public Transform dimensionLine;
	/// <summary>
	/// Vector component indices (0 = x, 2 = z) used with indexers such as position[fwdAxis];
	/// setAxis always sets them as the pair 0/2 or 2/0.
	/// </summary>
	int fwdAxis, rightAxis;
	/// <summary>
	/// Holds "left" from Initialize, then one of "leftX", "rightX", "leftZ", "rightZ" from setAxis;
	/// rotateWallFinal uses it to remap the quadrant before choosing the yaw.
	/// </summary>
	private string posLR;
	public bool isMovable = false;
	public bool islocked = false;
	/// <summary>
	/// Overwritten with the mesh's vertex array on each rotateWallFinal, so the initial 24-slot
	/// array is replaced rather than filled.
	/// </summary>
	public Vector3[] mainWallVertices = new Vector3[24];
	private const float PI = 3.142f;
	public GameObject DimensionsLeft;
	public GameObject DimensionsRight;
	public bool isWallOpening = false;
	public Wall openedOnWallLeft;
	public Wall openedOnWallRight;
	public bool isWelded = false;
	public Material backcubemat, frontcubemat, mainwallmat;
	public bool isfrontmatTransparent, isbackmatTransparent;
	public bool isHidden;
	public bool isHeightIncreased;
	public float wallWorldHeight;
	public float wallLocalHeight;
	public string savedWallName = string.Empty;
	/// <summary>
	/// Grey level on a 0–255 scale; dividing by 255 gives 1, so wall parts start pure white with
	/// full alpha.
	/// </summary>
	float wallComponentColorRGB = 255f;
	/// <summary>
	/// When set, rotateWallFinal refreshes this tool's measurements after every rotate.
	/// </summary>
	public WallDistanceMeasureTool lastWalldistanceTool;
	/// <summary>
	/// solidwallShader is read from the backFrontCube material and transparentShader found by name,
	/// both in SetAfterMainWallComponents; SetWallComponentMaterials switches the cubes between
	/// them.
	/// </summary>
	private Shader solidwallShader, transparentShader;
	public GameObject frontLeftUp;
	public GameObject frontLeftDown;
	public GameObject FrontRightUp;
	public GameObject FrontRightDown;
	public GameObject backLeftUp;
	public GameObject BackLeftDown;
	public GameObject BackRightUp;
	public GameObject BackRightDown;
	LayerMask FloorMask;

	/// <summary>
	/// Static, so it is shared by every wall; both SplitWall overloads set it true and no method of
	/// this class sets it back.
	/// </summary>
	public static bool isJustWallSplitted = false;

	public MeasureLine mlinesL, mlinesR;

	/// <summary>
	/// Pillar-to-pillar distance cached by ActualWallMeasurement; WallResetMeasurement formats
	/// whatever value was stored last.
	/// </summary>
	float WallDistance;
	string lineSize;
	/// <summary>
	/// Reused by WallResetMeasurement and cleared at the start of each call, so text from the last
	/// call never carries over.
	/// </summary>
	private StringBuilder sbuilderWallSize = new StringBuilder(string.Empty);

	/// <summary>
	/// Locks the wall and both end pillars together; LockWall further down sets only the wall's own
	/// flag.
	/// </summary>
	public void SetLockOn()
	{
		islocked = true;
		wallBack.GetComponent<Pillar>().islocked = true;
		wallFront.GetComponent<Pillar>().islocked = true;
	}
	public void SetLockOff()
	{
		islocked = false;
		wallBack.GetComponent<Pillar>().islocked = false;
		wallFront.GetComponent<Pillar>().islocked = false;
	}
	/// <summary>
	/// Initial assignment of necessary variables
	/// </summary>
	void Initialize() {
		// Defaults take x as forward until setAxis runs; FloorMask is copied from the room panel
		// so NormalShowHideDimension can raycast against floors only.
		fwdAxis = 0;
		rightAxis = 2;
		posLR = "left";
		forward = Vector3.zero;
		FloorMask = mousePointer.guiCamera.GetComponent<selectedRoomPannel> ().FloorMask;
	}

	public Transform BackScale
	{
		get
		{
			return backScale;
		}
		set
		{
			backScale = value;
		}
	}

	public Transform FrontScale
	{
		get
		{
			return frontScale;
		}
		set
		{
			frontScale = value;
		}
	}

	public Transform MainWall
	{
		get
		{
			return mainWall;
		}
		set
		{
			mainWall = value;
		}
	}

	public Transform WallBack
	{
		get
		{
			return wallBack;
		}
		set
		{
			wallBack = value;
		}
	}

	public Transform WallFront
	{
		get
		{
			return wallFront;
		}
		set
		{
			wallFront = value;
		}
	}

	public Transform Left
	{
		get
		{
			return left;
		}
		set
		{
			left = value;
		}
	}

	public Transform Right
	{
		get
		{
			return right;
		}
		set
		{
			right = value;
		}
	}

	public string WallName
	{
		get
		{
			return wall_name;
		}
		set
		{
			wall_name = value;
		}
	}

	public Vector3 Forward
	{
		get
		{
			return forward;
		}
		set
		{
			forward = value;
		}
	}

	public int RightAxis
	{
		get
		{
			return rightAxis;
		}
		set
		{
			rightAxis = value;
		}
	}

	public int FwdAxis
	{
		get
		{
			return fwdAxis;
		}
		set
		{
			fwdAxis = value;
		}
	}
	/// <summary>
	/// foundfwd0 true means a ray along wallBack.right met this wall, so x becomes forward with
	/// forward = wallBack.right; otherwise z is forward. posLR records whether the front pillar
	/// sits at a lower ("left") or higher-or-equal ("right") coordinate than the back pillar on
	/// that axis, e.g. back x 4 and front x 1 give "leftX".
	/// </summary>
	public void setAxis(bool foundfwd0)
	{
		if (foundfwd0) {
			// if x axis is collided
			forward = wallBack.right;
			fwdAxis = 0;
			rightAxis = 2;

			if (wallFront.position.x < wallBack.position.x) {
				posLR = "leftX";
			} else {
				posLR = "rightX";
			}
		} else {//if z axis is collided 
			forward = wallBack.forward;
			fwdAxis = 2;
			rightAxis = 0;

			if (wallFront.position.z < wallBack.position.z) {
				posLR = "leftZ";
			} else {
				posLR = "rightZ";
			}
		}
	}
	/// <summary>
	/// Methods which checks whether there any collision occur or not
	/// </summary>
	/// <param name="origin">Origin of collision</param>
	/// <param name="direction">direction of collision</param>
	private bool collidesAt(Vector3 origin, Vector3 direction) {
		// RaycastAll returns every hit along the ray; a hit counts when its collider's name equals
		// mainWall's name, so any other object with that name also matches.
		RaycastHit[] hits = Physics.RaycastAll(origin, direction);
		bool found = false;
		for (int i = 0; i < hits.Length; i++) {
			// if the raycast hits the wall then update forward axis
			if (hits[i].collider.name == MainWall.name) {
				found = true;
				break;
			}
		}
		//check if hit vector is -ve if so then again we need to do some changes
		if(!found){
			// A ray from origin only goes one way, so the opposite direction is tried when the
			// first pass finds nothing; the result is true if either direction meets the wall.
			hits = Physics.RaycastAll(origin, -direction);
			for (int i = 0; i < hits.Length; i++) {
				// if the raycast hits the wall then update forward axis
				if (hits[i].collider.name == MainWall.name) {
					found = true;
					break;
				}
			}

		}
		return found;
	}

	/// <summary>
	/// Method which is using Collides ray casting to set forward Axis of particualr wall
	/// setAxis()=> Function 
	/// </summary>
	public void setForwardAxis() {
		Vector3[] directions = {Vector3.zero, Vector3.zero,Vector3.zero};
		// Trasform direction from local space to world space to account for waller rotation??
		for(int i = 0 ; i < directions.Length ; i++){
			if(i == 0){
				directions[i] = wallBack.right;

			}else if(i == 1){
				directions[i] =  wallBack.forward;

			}else{
				directions[i] = wallBack.up;
			}
		}
		// The loop body runs once, so only wallBack.right is cast: a hit makes x the forward axis,
		// a miss makes z forward.
		for(int i = 0 ; i < 1 ; i++){//Need only one go for RayCast
			bool collided = collidesAt(wallBack.position, directions[i]);
			// if direction is collided at some point then set forward direction accodingly
			setAxis(collided);
		}
	}
	/// <summary>
	/// Straight-line distance over all three axes, the same value Vector3.Distance gives.
	/// </summary>
	private float calcSideLength (Vector3 posA, Vector3 posB){
		float sideLength =  Mathf.Sqrt ( Mathf.Pow(posA.x - posB.x , 2) +Mathf.Pow(posA.y - posB.y , 2) +Mathf.Pow(posA.z - posB.z , 2) );
		return sideLength;
	}
	private float sqr(float a) { 
		return Mathf.Pow(a, 2); 
	}
	/// <summary>
	/// Method to rotate wall according to its forward axis
	/// </summary>
	public void rotateWallFinal() {
		// Builds a right triangle between the pillars: nwb is the corner sharing one coordinate
		// with each pillar, adjacent runs back to nwb, opp nwb to front, hyp back to front.
		// Example with FwdAxis 0, back (0,0,0), front (3,0,4): nwb (3,0,0), adjacent 3, hyp 5, opp
		// 4, and Acos(3/5) gives 53.13 degrees.
		mainWallVertices = mainWall.GetComponent<MeshFilter> ().mesh.vertices;
		Vector3 nwb;
		if (FwdAxis == 2) {
			//z axis
			nwb = new Vector3 (wallBack.position.x, wallFront.position.y, wallFront.position.z);
		} else {
			//x axis
			nwb = new Vector3 (wallFront.position.x, wallFront.position.y, wallBack.position.z);
		}

		Vector3 spawnPos = wallBack.position;
		Vector3 posA = wallFront.position;
		// findQuad places the front pillar relative to the back pillar and posLR then remaps it.
		// In the example front (3,0,4) from (0,0,0) is quad 1, posLR is "rightX" because 3 is not
		// below 0, the quad stays 1, the angle stays 53.13 and the FwdAxis 0 flip below makes the
		// yaw -53.13.
		int quad = findQuad (posA, spawnPos, FwdAxis);
		float adjacent = calcSideLength (nwb, spawnPos);
		float hyp = calcSideLength (spawnPos, posA);
		float opp = calcSideLength (nwb, posA);
		float[] rot = new float[3];
		// Acos returns radians in [0, π], so before the quadrant cases the angle always lies
		// between 0 and 180 degrees.
		rot [1] = Mathf.Acos (adjacent / hyp);
		rot [1] = rot [1] * 180 / Mathf.PI;
		if (Mathf.Sign (rot [1]) < -1) {
			rot [1] = 360 - Mathf.Abs (rot [1]);
		}

		// "rightZ" and "leftZ" both swap quads 2 and 3, "rightX" keeps all four, and "leftX" maps
		// 1 to 3, 2 to 4, 3 to 1 and 4 to 2.
		if (posLR == "rightZ") {
			// reverse quadrants
			switch (quad) {
			case 1:                                                 // doesn't matter for distance
				quad = 1;
				break;
			case 2:                                                 // relative to -ve z so case 2 goes to 3
				quad = 3;
				break;
			case 3:					 // relative to -ve z so case 3 goes to 2
				quad = 2;
				break;
			case 4:					  // doesn't matter for distance
				quad = 4;
				break;
			}
		}

		if (posLR == "rightX") {
			switch (quad) {
			case 1:					//doesn't matter for distance
				quad = 1;
				break;
			case 2:					//doesn't matter for distance
				quad = 2;
				break;
			case 3:					//doesn't matter for distance
				quad = 3;
				break;
			case 4:					//doesn't matter for distance
				quad = 4;
				break;
			}	
		}

		if (posLR == "leftZ") {
			switch (quad) {
			case 1:                                                 // doesn't matter for distance
				quad = 1;
				break;
			case 2:                                                 // relative to -ve z so case 2 goes to 3
				quad = 3;
				break;
			case 3:					 // relative to -ve z so case 3 goes to 2
				quad = 2;
				break;
			case 4:					  // doesn't matter for distance
				quad = 4;
				break;
			}
		}
		if (posLR == "leftX") {
			switch (quad) {
			case 1:				   // switched quad1 to quad3
				quad = 3;
				break;
			case 2:				   // doesn't matter for distance
				quad = 4;
				break;
			case 3:				   // switched quad3 to quad1
				quad = 1;
				break;
			case 4:				  // doesn't matter for distance
				quad = 2;
				break;
			}	
		}
		// Turns the 0–180 angle into a yaw by quadrant: quad 2 mirrors it (180 - a), quad 3 shifts
		// it (a - 180), quad 4 wraps it (360 - a); 53.13 becomes 126.87, -126.87 or 306.87.
		switch (quad) {
		case 1:						// positive x and z axis
			rot [1] = rot [1];
			break;
		case 2:						// negative z axis / positive x axis
			rot [1] = 180 - rot [1];
			break;
		case 3:						// negative z axis / negative x axis
			rot [1] = rot [1] - 180;
			
			break;
		case 4:						// positive z axis / negative x axis
			rot [1] = 360 - rot [1];
			break;
		}


		// Sign flips: an x-forward wall always negates the yaw, while a z-forward wall negates it
		// only in quads 2 and 3 after the remap above.
		if (FwdAxis == 0) {
			// if x axis is forward then reverse rotation
			rot [1] = -rot [1];
		}
		if (quad == 2 || quad == 3) {
			// if z axis is forward and quad is 2 or 3 then reverse rotation
			if (FwdAxis == 2) {
				rot [1] = -rot [1];
			}
		}
		// With both pillars at one point, adjacent/hyp is 0/0 and Acos gives NaN; forcing 0 keeps
		// NaN out of the transform.
		if (adjacent == 0 && opp == 0 && hyp == 0) {
			//if nothing ahas changes then reset rotation
			rot [1] = 0;
		}

		// The yaw goes on front_scale, and its scale along the forward direction becomes hyp so
		// the child chain spans the pillars; setForwardPos leaves the other scale axes as they
		// were.
		frontScale.localEulerAngles = new Vector3 (0f, rot [1], 0f);
		frontScale.localScale = setForwardPos (frontScale.localScale, hyp * Vector3.one, forward);	// change front_scale's scale according to forward

		// front_scale moves onto the front pillar and back_scale onto the back pillar in x and z
		// only, keeping their own heights.
		frontScale.position = new Vector3 (wallFront.position.x, frontScale.position.y, wallFront.position.z);
		backScale.position = new Vector3 (wallBack.position.x, backScale.position.y, wallBack.position.z);


		// These run after the transform updates because labels, products and openings read the new
		// position, yaw and length; the distance tool and center measure then refresh from the
		// same state.
		SetDimensionTextMeshes();
		SetWallProducts();
		SetWallOpenings ();

		if (lastWalldistanceTool != null) {
			lastWalldistanceTool.UpdateToolMeasurements ();
		}
		WallCenterMeasureDisplay.GetComponent<WallCenterMeasureTool> ().UpdateCenterMeasurement ();
	}
	/// <summary>
	/// Figures out which quad the new wall is in relative to the origin of spawn
	/// </summary>
	/// <returns>The quad.</returns>
	/// <param name="pos">Position.</param>
	/// <param name="origin">Origin.</param>
	/// <param name="Axis">Axis.</param>
	private int findQuad(Vector3 pos, Vector3 origin, int Axis) {
		// Checks run in order and a later match overwrites an earlier one, so a boundary point
		// takes the last quadrant whose test includes it: with Axis 0, pos equal to origin ends as
		// quad 4, and pos with the same x and larger z ends as quad 2. An Axis other than 0 or 2
		// returns 0.
		int quad = 0;
		//Axis checking for x- axis
		if (Axis == 0) {
			if (pos.x >= origin.x && pos.z >= origin.z) {
				quad = 1;
			}
			if (pos.x <= origin.x && pos.z >= origin.z) {
				quad = 2;
			}
			if (pos.x <= origin.x && pos.z <= origin.z) {
				quad = 3;
			}
			if (pos.x >= origin.x && pos.z <= origin.z) {
				quad = 4;
			}
		}
		//Axis checking for z- axis
		if (Axis == 2) {
			// For Axis 2 the numbering is mirrored: quad 2 is +x/-z and quad 4 is -x/+z, where
			// Axis 0 has quad 2 at -x/+z and quad 4 at +x/-z.
			if (pos.z >= origin.z && pos.x >= origin.x) {
				quad = 1;
			}
			if (pos.z <= origin.z && pos.x >= origin.x) {
				quad = 2;
			}
			if (pos.z <= origin.z && pos.x <= origin.x) {
				quad = 3;
			}
			if (pos.z >= origin.z && pos.x <= origin.x) {
				quad = 4;
			}
		}
		return quad;
	}
	/// <summary>
	/// Set forward direction of wall
	/// </summary>
	/// <returns>The forward position.</returns>
	/// <param name="old">Old.</param>
	/// <param name="newFwdAxis">New fwd axis.</param>
	/// <param name="forward">Forward.</param>
	public Vector3 setForwardPos(Vector3 old, Vector3 newFwdAxis, Vector3 forward) {
		// Keeps old's components off the forward direction and takes newFwdAxis's components along
		// it: forward (1,0,0), old (1,2,3) and newFwdAxis (5,5,5) give (5,2,3). Vector3.Scale
		// works per component, so a forward vector that is not axis-aligned blends the two inputs.
		Vector3 newF = Vector3.Scale(newFwdAxis, forward);
		Vector3 oldFwd = Vector3.one - forward;
		Vector3 oldf = Vector3.Scale(old, oldFwd);
		Vector3 temp = newF + oldf;
		return temp;
	}
	/// <summary>
	/// Set Object position
	/// </summary>
	/// <param name="pos">Position.</param>
	/// <param name="frontS">If set to <c>true</c> front s.</param>
	public void setObjectPosition(Vector3 pos, bool frontS) {
		// Moves front_scale (frontS true) or back_scale to pos in x and z, taking the height from
		// this wall's root transform.
		if(frontS) {
			frontScale.position = new Vector3(pos.x, transform.position.y, pos.z);
		} else {
			backScale.position = new Vector3(pos.x, transform.position.y, pos.z);
		}
	}

	private void SetAfterMainWallComponents()
	{
		// Needs the child names LeftCube/BackCube and RightCube/FrontCube under the Wall mesh;
		// each cube and face collider script is pointed back to this wall and to the scale
		// transform that sizes it, with isBackCube true for the back side and false for the front.
		BackCubeScale = mainWall.Find("LeftCube").transform;
		FrontCubeScale = mainWall.Find("RightCube").transform;
		BackCube = BackCubeScale.Find("BackCube").transform;
		FrontCube = FrontCubeScale.Find("FrontCube").transform;
		FrontCube.GetComponent<DetectInnerOuterCollision>().MyParentWall = this;
		BackCube.GetComponent<DetectInnerOuterCollision>().MyParentWall = this;

		backTexture = BackCube.Find("Back").transform;
		backTextureRight = BackCube.Find("BackRight").transform;
		backTextureLeft = BackCube.Find("BackLeft").transform;

		frontTexture = FrontCube.Find("Front").transform;
		frontTextureRight = FrontCube.Find("FrontRight").transform;
		frontTextureLeft = FrontCube.Find("FrontLeft").transform;

		frontTexture.GetComponent<DetectInnerOuterCollision>().MyParentWall = this;
		backTexture.GetComponent<DetectInnerOuterCollision>().MyParentWall = this;

		BackCube.GetComponent<DetectInnerOuterCollision>().scaleit = BackCubeScale;
		FrontCube.GetComponent<DetectInnerOuterCollision>().scaleit = FrontCubeScale;
		backTexture.GetComponent<DetectInnerOuterCollision>().scaleit = BackCubeScale;
		frontTexture.GetComponent<DetectInnerOuterCollision>().scaleit = FrontCubeScale;

		BackCube.GetComponent<DetectInnerOuterCollision>().isBackCube = true;
		FrontCube.GetComponent<DetectInnerOuterCollision>().isBackCube = false;
		backTexture.GetComponent<DetectInnerOuterCollision>().isBackCube = true;
		frontTexture.GetComponent<DetectInnerOuterCollision>().isBackCube = false;

		Color wallColor = Color.white;
		// 255 / 255 = 1 in every channel, so wallColor is opaque white while wallComponentColorRGB
		// keeps its default.
		wallColor = new Color (wallComponentColorRGB / 255, wallComponentColorRGB / 255, wallComponentColorRGB / 255, 1);
		Material cubeMat = Resources.Load("backFrontCube") as Material;
		BackCube.GetComponent<Renderer>().material = cubeMat;
		BackCube.GetComponent<Renderer>().material.color = wallColor;
		// backcubemat and frontcubemat hold the materials read back from the renderers;
		// ResetTransparentMaterial reassigns them and SetWallComponentMaterials recolors them.
		backcubemat = BackCube.GetComponent<Renderer>().material;
		solidwallShader = cubeMat.shader;
		Material cubeMat1 = Resources.Load("backFrontCube") as Material;
		FrontCube.GetComponent<Renderer>().material = cubeMat1;
		FrontCube.GetComponent<Renderer>().material.color = wallColor;
		frontcubemat = FrontCube.GetComponent<Renderer>().material;

		Material WallMat = Resources.Load("WallMat") as Material;
		mainWall.GetComponent<Renderer>().material = WallMat;
		mainwallmat = mainWall.GetComponent<Renderer>().material;

		// Each texture face gets its own Instantiate copy of WallMatBack or WallMatFront, so
		// setting a texture or color on one face leaves the other faces and other walls as they
		// were.
		Material mat1 = UnityEngine.Object.Instantiate(Resources.Load("WallMatBack")) as Material;
		backTexture.GetComponent<Renderer>().material = mat1;
		backTexture.GetComponent<Renderer>().material.color = wallColor;

		Material mat1L = UnityEngine.Object.Instantiate(Resources.Load("WallMatBack")) as Material;
		backTextureLeft.GetComponent<Renderer>().material = mat1L;
		backTextureLeft.GetComponent<Renderer>().material.color = wallColor;

		Material mat1R = UnityEngine.Object.Instantiate(Resources.Load("WallMatBack")) as Material;
		backTextureRight.GetComponent<Renderer>().material = mat1R;
		backTextureRight.GetComponent<Renderer>().material.color = wallColor;

		Material mat2 = UnityEngine.Object.Instantiate(Resources.Load("WallMatFront")) as Material;
		frontTexture.GetComponent<Renderer>().material = mat2;
		frontTexture.GetComponent<Renderer>().material.color = wallColor;

		Material mat2L = UnityEngine.Object.Instantiate(Resources.Load("WallMatFront")) as Material;
		frontTextureLeft.GetComponent<Renderer>().material = mat2L;
		frontTextureLeft.GetComponent<Renderer>().material.color = wallColor;

		Material mat2R = UnityEngine.Object.Instantiate(Resources.Load("WallMatFront")) as Material;
		frontTextureRight.GetComponent<Renderer>().material = mat2R;
		frontTextureRight.GetComponent<Renderer>().material.color = wallColor;

		// The SetRenderQueue components must be added before SetRenderQueue writes to them; 3000
		// is the value used while the wall has no products or openings.
		AddRenderQueue();

		SetRenderQueue(3000);
		// World and local height both start from the Wall mesh's y scale.
		wallWorldHeight = mainWall.localScale.y;
		wallLocalHeight = mainWall.localScale.y;

		transparentShader = Shader.Find("Transparent/Diffuse");
	}
	/// <summary>
	/// Walks the fixed child chain front_scale → back_scale → top_scale → left → right → Wall; each
	/// Find searches under the previous result, so a renamed child breaks every later step. Awake
	/// calls this, so the fields are wired before any other method here runs.
	/// </summary>
	public void setWallComponents(){
		frontScale = transform.Find("front_scale").transform;
		backScale = frontScale.Find("back_scale").transform;
		topScale = backScale.Find("top_scale").transform;
		left = topScale.Find("left").transform;
		right = left.Find("right").transform;
		mainWall = right.Find("Wall").transform;
		mainWall.GetComponent<DetectWallCollision>().MyParentWall = this.gameObject;
		SetAfterMainWallComponents();

		// Only the first wall to get here fills the shared posY; later walls see it already set.
		if (posY == -9999999f) {
			posY = topScale.position.y - 1.49186f;
		}
		// Argument 1 makes SetDimensionTextMeshes create both side labels and the center display
		// before placing them.
		SetDimensionTextMeshes (1);
	}
	/// <summary>
	/// Recalculates the wall length and updates the dimension labels.
	/// </summary>
	public void resetMeasurement(bool setactive = true)
	{
		// pillarTopillarWallSize always comes from front_scale's length along the forward axis.
		// The labels use that same length only when there is no front pillar, or its renderer is
		// off while room creation is on; otherwise they use the pillar-to-pillar distance through
		// ActualWallMeasurement.
		TextMesh TM_left = DimensionsLeft.GetComponent<TextMesh>();
		TextMesh TM_right = DimensionsRight.GetComponent<TextMesh>();
		WallCenterMeasureDisplay.GetComponent<WallCenterMeasureTool> ().UpdateCenterMeasurement ();
		if(setactive)
		WallCenterMeasureDisplay.SetActive(true);

		pillarTopillarWallSize = Measurement(frontScale.localScale[fwdAxis],false);
		// The null test comes first, so the renderer lookup never runs on a missing front pillar.
		if (wallFront == null || (!wallFront.GetComponent<Renderer>().enabled && Room.CreateRoomOnOff))
		{
			TM_left.text = Measurement(frontScale.localScale[fwdAxis], true);
			TM_right.text = Measurement(frontScale.localScale[fwdAxis], true);
			WallCenterMeasureDisplay.GetComponent<TextMesh>().text = Measurement(frontScale.localScale[fwdAxis], true);
			wallSize = pillarTopillarWallSize;
		}
		else
		{
			// ActualWallMeasurement also writes DimensionsLeft and the center display through
			// WallResetMeasurement and updates wallSize along the way.
			string wallMeasurement;
			TM_left.text = ActualWallMeasurement(DimensionsLeft, out wallMeasurement);
			string wallMeasurement1;
			TM_right.text = ActualWallMeasurement(DimensionsRight, out wallMeasurement1);

			WallCenterMeasureDisplay.GetComponent<TextMesh>().text = ActualWallMeasurement(DimensionsRight, out wallMeasurement1);
		}


		// With wall labels on, the name is appended, e.g. "2.500 m, Wall 3".
		if (ConfigStatics.ShowWallLabel)
		{
			TM_left.text = TM_left.text + ", " + WallName;
			TM_right.text = TM_right.text + ", " + WallName;
		}
	}
	/// <summary>
	/// Trims 'm' characters from both ends, parses the rest, rounds to two places and appends "0m":
	/// "1.257m" becomes 1.26 and then "1.260m". Text that fails to parse leaves newDim at 0.
	/// </summary>
	private string RoundOfDisplayDimension(string currentDimension) {
		string newDimensionTest = currentDimension;
		newDimensionTest =  newDimensionTest.Trim("m".ToCharArray());
		double newDim = 0;
        double.TryParse(newDimensionTest,out newDim);
		newDim = System.Math.Round (newDim, 2);
		string newCurrentDimension = newDim +"0m";
		return newCurrentDimension;
	}
	/// <summary>
	/// Splits on '.' and parses the first two pieces as separate numbers, so "3.25" gives [3, 25]
	/// and "3" gives [3, 0]; float.Parse throws on text that is not a number.
	/// </summary>
	public float[] parseFloat(string valStr) {
		string[] parts = valStr.Split(".".ToCharArray());
		float[] val = new float[2];
		val[0] = float.Parse(parts[0]);
		if(parts.Length > 1) {
			val[1] = float.Parse(parts[1]);
		} else {
			val[1] = 0f;
		}
		return val;
	}
	/// <summary>
	/// Relabels this wall and every opening in the new unit; while the 3D camera is enabled the
	/// labels are hidden again right after resetMeasurement has turned the center display on.
	/// </summary>
	public void ChangeUnitSystem()
	{
		resetMeasurement(true);

		if (mousePointer._3dcam.GetComponent<Camera>().enabled)
		{
			DimensionsLeft.SetActive(false);
			DimensionsRight.SetActive(false);
			WallCenterMeasureDisplay.SetActive(false);
		}
		foreach(WallOpening item in myWallOpenings)
		{
			item.resetMeasurement();
		}
	}
	public void CalculateMeasurement(GameObject currentDimension)
	{
		// Casts four rays (plus and minus right and forward of the measurement direction object)
		// from the label. Hits whose wall's mesh bounds overlap this wall's mesh bounds become end
		// points: with one, the label shows the distance from a pillar of this wall to that point;
		// with two, the distance between the two points.
		print("calculating measuurement");
		Vector3[] points = new Vector3[4];
		points[0] = mousePointer.gridCam.GetComponent<ActivateTools>().objMeasurementDirection.transform.right;
		points[1] = -mousePointer.gridCam.GetComponent<ActivateTools>().objMeasurementDirection.transform.right;
		points[2] = mousePointer.gridCam.GetComponent<ActivateTools>().objMeasurementDirection.transform.forward;
		points[3] = -mousePointer.gridCam.GetComponent<ActivateTools>().objMeasurementDirection.transform.forward;
		// One slot per ray cast, so every ray may record a hit off this wall.
		RaycastHit[] nHits = new RaycastHit[4];
		int nhitCount = 0;
		// The label's collider is on only while this method runs and is switched off again at the
		// end.
		currentDimension.GetComponent<Collider>().enabled = true;
		for (int i = 0; i < points.Length; i++)
		{
			Vector3 directionPlus = currentDimension.transform.position;
			ConfigStatics.DrawRay(directionPlus, points[i], Color.cyan, 10000f);//measurement visible

			RaycastHit[] hits = Physics.RaycastAll(currentDimension.transform.position, points[i], Mathf.Infinity);
			
			foreach (RaycastHit hit in hits)
			{
				// Takes the first Wall-tagged entry in the array, which RaycastAll does not sort
				// by distance; the break follows it even when it is this wall, so such a ray
				// records nothing.
				if (hit.collider.tag.Contains("Wall"))
				{
					if (hit.collider.transform.root.GetComponent<Wall>() != this)
					{
						nHits[nhitCount++] = hit;
					}
                    break;
                }
			}
		}
		Vector3[] points2D = new Vector3[2];
		Vector3[] wallStartPoints = new Vector3[2];
		int currentPointsCount = 0;
		// With no hits the label text is left unchanged; Measurement still runs and shows or hides
		// dimensions by the sign of the length.
		if (nhitCount == 0)
		{
			Measurement(frontScale.localScale[fwdAxis], false);
		}
		else
		{

			for (int i = 0; i < nhitCount; i++)
			{
				// currentPointsCount < 2 caps the end points at two even when more rays hit
				// overlapping walls.
				if (currentPointsCount < 2 && nHits[i].collider.transform.root.GetComponent<Wall>().mainWall.GetComponent<Collider>().bounds.Intersects(mainWall.GetComponent<Collider>().bounds))
				{
					// If the hit wall is attached to the back pillar, the span is measured from
					// the front pillar, otherwise from the back pillar.
					if (wallBack.GetComponent<Pillar>().wallObj.Contains(nHits[i].collider.transform.root.GetComponent<Wall>()))
					{
						wallStartPoints[currentPointsCount] = wallFront.transform.position;
					}
					else
					{
						wallStartPoints[currentPointsCount] = WallBack.transform.position;
					}
					points2D[currentPointsCount++] = nHits[i].point;
				}
            }
			// Case 0 (hits found but none overlapping) falls back to front_scale's own length.
			switch (currentPointsCount)
			{
				case 0:
					currentDimension.GetComponent<TextMesh>().text = Measurement(frontScale.localScale[fwdAxis], true);
					break;
				case 1:
					currentDimension.GetComponent<TextMesh>().text = Measurement(Vector3.Distance(wallStartPoints[0], points2D[0]), true);
					break;
				case 2:
					currentDimension.GetComponent<TextMesh>().text = Measurement(Vector3.Distance(points2D[0], points2D[1]), true);
					break;
			}
		}
		currentDimension.GetComponent<Collider>().enabled = false;
	}
	/// <summary>
	/// When wall is being dragged, this code will be executed to update dimensions
	/// </summary>
	/// <param name="distance">Distance.</param>
	public string Measurement(float distance, bool isDimension = false) {
		// Divides by GRID_SPACING and rounds to three decimals: 10 world units give 2.5, split
		// into "2" and "5", so metres read "2.500" or, as a dimension, "2.500m". A negative length
		// hides the labels; any other length asks for them to be shown, which ShowDimension can
		// still refuse.
		float roundedMeasurement = Mathf.Round((distance/GRID_SPACING)*1000)/1000;
		string[] itemArray = roundedMeasurement.ToString(System.Globalization.CultureInfo.InvariantCulture).Split(new char[] { '.' });
		string txtMeasurement = string.Empty;

        // A unit other than "mt" or "in" falls through both branches and returns an empty string.
        if (productInfopannel.measurementUnit == "mt")
        {
            string firstpart = "000";
			if (itemArray.Length > 1)
				firstpart = itemArray[1];
			if (roundedMeasurement < 0)
				ShowDimension(false);
			else
				ShowDimension();
            if (!isDimension) {
				txtMeasurement = itemArray [0]+ "."+firstpart.PadRight(3, '0');
			}
            else
            {
				txtMeasurement = itemArray [0]+ "." + firstpart.PadRight(3, '0') + "m";
            }
        }
        else if (productInfopannel.measurementUnit == "in")
        {
			// 3.28084 is feet per metre, so 2.5 becomes 8.2021 and rounds to 8.2; the whole part
			// is feet and the fraction times 12 is inches, 0.2 × 12 = 2.4 rounds down, giving
			// "8.2" or 8'2".
			float inch = (roundedMeasurement * 3.28084f);
            float roundedINS = Mathf.Round(inch * 100) / 100;
			if (roundedINS < 0)
				ShowDimension(false);
			else
				ShowDimension();
            string[] subS = roundedINS.ToString(System.Globalization.CultureInfo.InvariantCulture).Split(new char[] { '.' });
			int ft = 0;
            if (subS.Length > 1)
            {
				float vf = (roundedINS % 1) * 12f;
				float quotient = vf % 1;
                // Fractions up to one half round down and larger ones up; 8.99 gives 11.88, which
                // rounds to 12 and is carried below into the next foot as 9'0".
                if (quotient <= 0.5f)
                {
					ft = Mathf.FloorToInt (vf);
                }
                else
                {
					ft = Mathf.CeilToInt (vf);
                }
                if (ft == 12)
                {
                    subS[0] = (int.Parse(subS[0]) + 1).ToString();
                    ft = 0;
                }
            }

            // The plain form puts '.' between feet and inches so ChangeWallSize and
            // GetWallSizeDifference can split it again; the dimension form uses ' and ".
            if (!isDimension) {
				txtMeasurement = subS [0] + "." + ft.ToString();
			} else {
				txtMeasurement = subS[0] + "'" + ft.ToString() + "\"";
            }
        }

        return txtMeasurement;
	}

	public void SetDimensionTextMeshes(int i = 0)
	{
		// i == 1 always creates fresh labels and a fresh center display, even if some already
		// exist; any other value reuses them. resetMeasurement runs before positioning, so the new
		// text is set when the labels are placed.
		if (i == 1)
		{
			DimensionsLeft = Instantiate(Resources.Load("Dimensions", typeof(GameObject))) as GameObject;
			DimensionsRight = Instantiate(Resources.Load("Dimensions", typeof(GameObject))) as GameObject;
			WallCenterMeasureDisplay = Instantiate(Resources.Load("WallCenterMeasureDisplay", typeof(GameObject))) as GameObject;
			WallCenterMeasureDisplay.GetComponent<WallCenterMeasureTool> ().attachedWall = this;
		}
		resetMeasurement(true);
		SetDimensionTextMeshesPositions();
	}
	/// <summary>
	/// Creates any label still missing, each check on its own, then moves the info button, labels,
	/// products and openings to match the wall.
	/// </summary>
	public void SetDimensionTextMeshesPositions()
	{
		if (DimensionsLeft == null)
		{
			DimensionsLeft = Instantiate(Resources.Load("Dimensions", typeof(GameObject))) as GameObject;
		}
		if (DimensionsRight == null)
		{
			DimensionsRight = Instantiate(Resources.Load("Dimensions", typeof(GameObject))) as GameObject;
		}
		if(WallCenterMeasureDisplay == null)
		{
			WallCenterMeasureDisplay = Instantiate(Resources.Load("WallCenterMeasureDisplay", typeof(GameObject))) as GameObject;
			WallCenterMeasureDisplay.GetComponent<WallCenterMeasureTool>().attachedWall = this;
		}
		mousePointer.guiCamera.GetComponent<selectedWallPannel>().SetWallInfoButtonPosition(this);
		SetDimensionLine();
		SetWallProducts();
		SetWallOpenings();
    	if (!SettingsMenu.dimensionsOn)
		{
			ShowDimension(false);
		}

    }
	/// <summary>
	/// Sizes each label's DepthMask child along y to the rendered text width plus 0.5 and keeps the
	/// mask renderer off.
	/// </summary>
	private void SetDimensionText() {

		Transform DepthMaskLeft = DimensionsLeft.transform.Find("DepthMask");
		Vector3 depthVector = DepthMaskLeft.localScale;
		depthVector.y = DimensionsLeft.GetComponent<TextMesh>().GetComponent<Renderer>().bounds.size.x + 0.5f;
		DepthMaskLeft.localScale = depthVector;
		DepthMaskLeft.GetComponent<Renderer>().enabled = false;

		Transform DepthMaskRight = DimensionsRight.transform.Find("DepthMask");
		Vector3 depthVectorRight = DepthMaskRight.localScale;
		depthVectorRight.y = DimensionsRight.GetComponent<TextMesh>().GetComponent<Renderer>().bounds.size.x + 0.5f;
		DepthMaskRight.localScale = depthVectorRight;
		DepthMaskRight.GetComponent<Renderer>().enabled = false;

		Transform DepthMaskCenter = DimensionsRight.transform.Find("DepthMask");
		Vector3 depthVectorCenter = DepthMaskCenter.localScale;
		depthVectorCenter.y = WallCenterMeasureDisplay.GetComponent<TextMesh>().GetComponent<Renderer>().bounds.size.x + 0.5f;
		DepthMaskCenter.localScale = depthVectorCenter;
		DepthMaskCenter.GetComponent<Renderer>().enabled = false;

	}
	private void SetDimensionLine()
	{
		// When both pillars coincide, NearestPoint divides by a zero length and Midpoint comes
		// back NaN, so such a position is replaced by the origin.
		Vector3 pos = Midpoint();
		if (float.IsNaN(pos.x) || float.IsNaN(pos.z)) { pos = Vector3.zero; }

		DimensionsLeft.transform.position = new Vector3(pos.x, mainWall.position.y, pos.z);
		DimensionsRight.transform.position = new Vector3(pos.x, mainWall.position.y, pos.z);
		WallCenterMeasureDisplay.transform.position = new Vector3(mainWall.position.x, -0.7365494f, mainWall.transform.position.z);
		WallCenterMeasureDisplay.GetComponent<WallCenterMeasureTool>().UpdateCenterMeasurement();
		// Turns front_scale's yaw into a label yaw in [0, 180]: yaw 30 gives 120, yaw 100 gives
		// 190 and then 10, yaw 300 gives |120 - 90| = 30.
		float rotationY = frontScale.transform.localEulerAngles.y + 90;
		if (frontScale.transform.localEulerAngles.y > 270) {
			rotationY = Mathf.Abs( Mathf.Abs(270 - rotationY) - 90);
		} else if (rotationY > 180) {
			rotationY -= 180;
		}
		DimensionsLeft.transform.localEulerAngles = new Vector3 (90, rotationY, 0);
		// The left label moves 0.5 along its own up; the right label is placed 1 back from the
		// left's new spot along the same axis, so the two sit 0.5 either side of the midpoint.
		DimensionsLeft.transform.position = DimensionsLeft.transform.up.normalized * 0.5f + DimensionsLeft.transform.position;

		DimensionsRight.transform.localEulerAngles = new Vector3 (90, rotationY, 0);
		DimensionsRight.transform.position = DimensionsLeft.transform.up.normalized * -1 + DimensionsLeft.transform.position;

		WallCenterMeasureDisplay.transform.localEulerAngles = new Vector3 (90, rotationY, 0);
		// The center display is placed twice at the wall's center, each time at a different fixed
		// height, with UpdateCenterMeasurement after each placement.
		WallCenterMeasureDisplay.transform.position = new Vector3(mainWall.position.x, 30.10f, mainWall.transform.position.z);
		WallCenterMeasureDisplay.GetComponent<WallCenterMeasureTool>().UpdateCenterMeasurement();
		
		if (SettingsMenu.dimensionsOn) {
			if (wallBack != null && wallFront != null) {
				AutoShowHideDimensions ();
			}
		} else {
			DimensionsLeft.SetActive(false);
			DimensionsRight.SetActive(false);
			WallCenterMeasureDisplay.SetActive (false);
		}
		// Only the two side labels follow the camera's scale factor; the center display is not
		// scaled here.
		ScaleDimensions(cameraZoom.scaleDimensionFactor);
	}
	/// <summary>
	/// With the global dimension setting off, everything is hidden. With auto show/hide off, the
	/// center display is forced on. Otherwise all three are hidden first and
	/// NormalShowHideDimension decides, at once or, when directCall is true, after a 0.01 s wait.
	/// </summary>
	public void AutoShowHideDimensions(bool directCall = false) {
		if (!SettingsMenu.dimensionsOn) {
			ShowDimension (false);
			return;
		}
		if (!ConfigStatics.setAutoShowHideDimensionsOn) {
			WallCenterMeasureDisplay.SetActive (true);
		} else {
			DimensionsLeft.SetActive(false);
			DimensionsRight.SetActive(false);
			WallCenterMeasureDisplay.SetActive (false);
			if (directCall) {
				StartCoroutine (OnCreateShowHideDimension ());
			} else {
				NormalShowHideDimension ();
			}
		}
	}

	/// <summary>
	/// A room with showDimension false hides all three for this wall; otherwise the one-argument
	/// overload decides.
	/// </summary>
	public void AutoShowHideDimensions(bool directCall, Room currentRoom)
	{
		if (!currentRoom.showDimension)
		{
			DimensionsLeft.SetActive(false);
			DimensionsRight.SetActive(false);
			WallCenterMeasureDisplay.SetActive(false);
		}
		else
		{
            AutoShowHideDimensions(directCall);
        }
	}

	/// <summary>
	/// Runs the room test 0.01 s later and then refreshes the measurement text.
	/// </summary>
	IEnumerator OnCreateShowHideDimension() {
		yield return new WaitForSeconds (0.01f);
		NormalShowHideDimension ();
		resetMeasurement ();
	}
	/// <summary>
	/// Counts the closed rooms holding this wall. For 0 or 2 the center display is shown. For 1,
	/// rays go down from each side label along minus up of the measurement direction object against
	/// floor layers only, and the display is shown if a hit floor's room holds this wall; with
	/// three or more nothing is turned back on.
	/// </summary>
	void NormalShowHideDimension()
	{
		Collider colliderLeft = DimensionsLeft.GetComponent<Collider>();
		Collider colliderRight = DimensionsRight.GetComponent<Collider>();
		int wallRoomCount = ClosedRoomsList();
		if (wallRoomCount == 0)
		{
			WallCenterMeasureDisplay.SetActive(true);
		}
		else if (wallRoomCount == 2)
		{
			WallCenterMeasureDisplay.SetActive(true);
		}
		else if (wallRoomCount == 1)
		{
			Vector3 directionPlusforce = -mousePointer.gridCam.GetComponent<ActivateTools>().objMeasurementDirection.transform.up;
			// The label colliders are on only during these casts and switched off after.
			colliderLeft.enabled = true;
			colliderRight.enabled = true;
			RaycastHit[] hitsDimension = Physics.RaycastAll(DimensionsLeft.transform.position, directionPlusforce, Mathf.Infinity,FloorMask);
			foreach (RaycastHit hit in hitsDimension)
			{
				if (hit.collider != null)
				{
					if (hit.collider.GetComponent<Floor>().myRoom.walls.Contains(this))
					{
						WallCenterMeasureDisplay.SetActive(true);
						break;
					}
				}
			}
			hitsDimension = Physics.RaycastAll(DimensionsRight.transform.position, directionPlusforce, Mathf.Infinity, FloorMask);

			foreach (RaycastHit hit in hitsDimension)
			{
				if (hit.collider != null)
				{
					if (hit.collider.GetComponent<Floor>().myRoom.walls.Contains(this))
					{
						WallCenterMeasureDisplay.SetActive(true);
						break;
					}
				}
			}
			colliderLeft.enabled = false;
			colliderRight.enabled = false;
		}
	}
	/// <summary>
	/// Clears the local rotation to read extents.x, because Renderer.bounds is a world-space
	/// axis-aligned box and a turned object reports a wider half-width. The object then goes to the
	/// face collider's nearest point, shifted by that half-width along its right vector times
	/// extentDirection (-1 back, +1 front), keeping its height and taking the wall's rotation;
	/// extents.x 0.3 on the back face moves it 0.3 along minus right.
	/// </summary>
	private void SetProductObjPositionRotation(GameObject go, DetectInnerOuterCollision wallCollider,int extentDirection)
	{
		Vector3 ang = go.transform.localEulerAngles;
		go.transform.localEulerAngles = Vector3.zero;

		float goLen = go.GetComponent<Renderer>().bounds.extents.x;
		go.transform.localEulerAngles	=ang;

		Vector3 nearest = wallCollider.NearestPoint(go.transform.position);
		nearest += go.transform.right.normalized*goLen*extentDirection;
		nearest.y = go.transform.position.y;
		go.transform.position = nearest;
		go.transform.rotation = MainWall.rotation;

		// An object flagged ifRotated gets its own x tilt back after the wall's rotation is
		// applied, and its transform gizmo is removed when it has an LE_Object.
		if (go.GetComponent<dragSceneItems>() != null && go.GetComponent<dragSceneItems>().ifRotated)
		{
			go.transform.eulerAngles = new Vector3(ang.x, go.transform.eulerAngles.y, go.transform.eulerAngles.z);
			if(go.GetComponent<LE_Object>()!=null)
			mousePointer.guiCamera.GetComponent<productInfopannel>().RemoveTransformGizmo(go);
        }
		// Sprite products are tipped to x = 90 after taking the wall's rotation.
		if (go.GetComponent<dragSceneItems>() != null && go.GetComponent<dragSceneItems>().isSprite)
		{
           Vector3 d = go.transform.localEulerAngles;
            d.x = 90;
            go.transform.localEulerAngles = d;

        }
    }
    /// <summary>
    /// centerline false, as SetWallThickness passes, leaves center-line products where they are;
    /// face and cube products are refitted every time.
    /// </summary>
    private void SetWallProducts(bool centerline = true)
	{
		Vector3 nearest;

        //for products in center line of wall
		if (centerline)
		{
			foreach (KeyValuePair<Product, List<GameObject>> product in cartProductsList)
			{
				foreach (GameObject go in product.Value)
				{
					if (go == null)
						continue;

					nearest = NearestPoint(go.transform.position);//to move along X and Y axis for center Line objects
					nearest.y = go.transform.position.y;//Keep at the same Y axis

                    go.transform.position = nearest;
					go.transform.rotation = MainWall.rotation;
					if (go.GetComponent<dragSceneItems>().isSprite)
					{
                        Vector3 d = go.transform.localEulerAngles;
						d.x = 90;
						go.transform.localEulerAngles = d;

					}
				}
			}
		}

		// for front and back textures 
		DetectInnerOuterCollision backTextureColliderScript = backTexture.GetComponent<DetectInnerOuterCollision>();
		foreach (KeyValuePair<Product, List<GameObject>> product in backTextureColliderScript.cartProductsList)
		{
			foreach (GameObject go in product.Value)
			{
				if (go == null)
					continue;
				if (go.GetComponent<dragSceneItems>() == null)
					continue;

				// below code sets wall products ( front and back wall faces - paremnt set)
				// this is to retain measurements of the product while scaling wall.( measurements need to remain same even if wall is scaled - thickness)
				SetProductObjPositionRotation (go, backTextureColliderScript, -1);
            }
		}
		DetectInnerOuterCollision frontTextureColliderScript = frontTexture.GetComponent<DetectInnerOuterCollision>();
        foreach (KeyValuePair<Product, List<GameObject>> product in frontTextureColliderScript.cartProductsList)
		{
			foreach (GameObject go in product.Value)
			{
				if (go == null)
					continue;
				if (go.GetComponent<dragSceneItems>() == null)
					continue;

				// below code sets wall products ( front and back wall faces - paremnt set)
				// this is to retain measurements of the product while scaling wall.( measurements need to remain same even if wall is scaled - thickness)
				SetProductObjPositionRotation(go, frontTextureColliderScript,1);
            }
		}
		//for front and back products
		DetectInnerOuterCollision BackCubeScript = BackCube.GetComponent<DetectInnerOuterCollision>();

		// Products held by a cube collider are fitted against the texture-face collider of the
		// same side, so they follow that face after its scale changes.
		foreach (KeyValuePair<Product, List<GameObject>> product in BackCubeScript.cartProductsList)
		{
			foreach (GameObject go in product.Value)
			{
				if (go == null)
					continue;
				SetProductObjPositionRotation(go, backTextureColliderScript, -1);//after thickness Modification
			}
		}
		DetectInnerOuterCollision frontCubeScript = FrontCube.GetComponent<DetectInnerOuterCollision>();

		foreach (KeyValuePair<Product, List<GameObject>> product in frontCubeScript.cartProductsList)
		{
			foreach (GameObject go in product.Value)
			{
				if (go == null)
					continue;
				SetProductObjPositionRotation(go, frontTextureColliderScript, 1);//after thickness Modification
			}
		}
	}
	/// <summary>
	/// Parents every product on the two faces and two cubes to this wall's root, so they move with
	/// the wall.
	/// </summary>
	private void SetFrontBackProducts()
	{
		//move them too
		DetectInnerOuterCollision backTextureColliderScript = backTexture.GetComponent<DetectInnerOuterCollision>();
		foreach (KeyValuePair<Product, List<GameObject>> product in backTextureColliderScript.cartProductsList)
		{
			foreach (GameObject go in product.Value)
			{
				go.transform.parent = gameObject.transform;
			}
		}
		DetectInnerOuterCollision colliderScript = BackCube.GetComponent<DetectInnerOuterCollision>();
		foreach (KeyValuePair<Product, List<GameObject>> product in colliderScript.cartProductsList)
		{
			foreach (GameObject go in product.Value)
			{
				go.transform.parent = gameObject.transform;
			}
		}

		DetectInnerOuterCollision frontTextureColliderScript = frontTexture.GetComponent<DetectInnerOuterCollision>();
		foreach (KeyValuePair<Product, List<GameObject>> product in frontTextureColliderScript.cartProductsList)
		{
			foreach (GameObject go in product.Value)
			{
				go.transform.parent = gameObject.transform;
			}
		}
		DetectInnerOuterCollision colliderfrontScript = FrontCube.GetComponent<DetectInnerOuterCollision>();
		foreach (KeyValuePair<Product, List<GameObject>> product in colliderfrontScript.cartProductsList)
		{
			foreach (GameObject go in product.Value)
			{
				go.transform.parent = gameObject.transform;
			}
		}
	}
	/// <summary>
	/// Keeps each opening's front-to-back length, snaps its front onto this wall's segment and puts
	/// its back that length behind along front_scale's forward; a 2-unit opening stays 2 units long
	/// wherever the wall moved.
	/// </summary>
	private void SetWallOpenings()
	{
		foreach (var item in myWallOpenings)
		{
			float len = Vector3.Distance(item.front.position, item.back.position);
			item.front.position = NearestPoint(item.front.position);
			item.back.position = item.front.position - FrontScale.transform.forward.normalized * len;
            item.rotateWallFinal();

			item.SetDimensionTextMeshes(0);
		}
	}
	/// <summary>
	/// A show request turns into hide when the global setting is off or the grid camera is
	/// disabled. Showing goes through AutoShowHideDimensions only when both pillars exist; the
	/// openings always get the final value.
	/// </summary>
	public void ShowDimension(bool b = true) {
		if(b && !SettingsMenu.dimensionsOn)
			b= false;

		if (!mousePointer.gridCam.enabled)
			b = false;

		if (!b)
		{
			DimensionsLeft.gameObject.SetActive(b);
			DimensionsRight.gameObject.SetActive(b);
			WallCenterMeasureDisplay.SetActive(b);
		}
		else
		{
			if (wallBack != null && wallFront != null)
			{
				AutoShowHideDimensions();
			}
			else
			{
                DimensionsLeft.SetActive(false);
                DimensionsRight.SetActive(false);
                WallCenterMeasureDisplay.SetActive(false);
            }
        }
		ShowHideWallOpenings(b);

		
	}
	/// <summary>
	/// Sets only this wall's flag; SetLockOn also locks both pillars.
	/// </summary>
	public void LockWall() {
			islocked = true;
	}

	public void UnlockWall() {
		islocked = false;
	}
	/// <summary>
	/// Destroys the two side labels and the center display that SetDimensionTextMeshes created.
	/// </summary>
	private void RemoveDimensionTextMeshes() {
		Destroy(DimensionsLeft);
		Destroy(DimensionsRight);
		Destroy(WallCenterMeasureDisplay);
	}
	/// <summary>
	/// Detaches the wall from rooms and pillars and destroys it. removePillarsFromRoom also drops,
	/// from each room, the pillar right after this wall's index in the room's pillar order. With
	/// dupliWall given, products are kept and re-snapped instead of deleted.
	/// </summary>
	public void DestroyWall(bool destroy_pillar = true,bool removePillarsFromRoom = false, Wall dupliWall = null) {

		if (selectedWallPannel.selectedWall == this)
		{
			mousePointer.guiCamera.GetComponent<selectedWallPannel>().activateInfoBtn(false);
			selectedWallPannel.selectedWall = null;
		}

		// A room listed on both pillars is handled once: after the first loop removes the wall,
		// Contains fails in the second.
		foreach (Room r in wallBack.GetComponent<Pillar>().rooms)
        {
			if (r.walls.Contains(this.gameObject.GetComponent<Wall>()))
			{
				if (removePillarsFromRoom) {
					int wallIndex = r.IndexOfWall (this);
					// get only x+1
					Pillar[] rPillars = new Pillar[r.pillars.Count];
					r.pillars.CopyTo (rPillars, 0);
					// The array copy gives index access to the pillar collection; a wall at index
					// 2 removes the pillar at index 3.
					r.pillars.Remove (rPillars [wallIndex + 1]);
				}
				r.walls.Remove(this.gameObject.GetComponent<Wall>());
			}
		}
		foreach (Room r in wallFront.GetComponent<Pillar>().rooms)
		{
			if (r.walls.Contains(this.gameObject.GetComponent<Wall>()))
			{
				if (removePillarsFromRoom) {
					int wallIndex = r.IndexOfWall (this);
					// get only x+1
					Pillar[] rPillars = new Pillar[r.pillars.Count];
					r.pillars.CopyTo (rPillars, 0);
					r.pillars.Remove (rPillars [wallIndex + 1]);
				}
				r.walls.Remove(this.gameObject.GetComponent<Wall>());
			}
        }
		// The pillars drop this wall before the check below, which destroys a pillar once its wall
		// list is empty.
		wallBack.GetComponent<Pillar>().wallObj.Remove(this.gameObject.GetComponent<Wall>());
		wallFront.GetComponent<Pillar>().wallObj.Remove(this.gameObject.GetComponent<Wall>());
		List<GameObject> wallProducts = RemoveAllWallProducts (dupliWall);
		// Unity defers Destroy until after the current update, so the cleanup below still runs on
		// this component.
		Destroy(this.gameObject);
		cartProductsList.Clear();

        Destroy(DimensionsLeft);
		Destroy(DimensionsRight);
		Destroy(WallCenterMeasureDisplay);
		DestroyAllWallOpenings();
		if (destroy_pillar) {
			//destroy back pillar if pillar has no walls
			if (wallBack.GetComponent<Pillar> ().wallObj.Count == 0) {
				wallBack.GetComponent<Pillar> ().DestroyPillar ();
			}
			//destroy front pillar if pillar has no walls
			if (wallFront.GetComponent<Pillar> ().wallObj.Count == 0) {
				wallFront.GetComponent<Pillar> ().DestroyPillar ();
			}
		}
		// The collected products are re-snapped by replaying WallSnapping's mouse down, drag to
		// their current position, and mouse up.
		if (dupliWall != null) {
			foreach (GameObject prod in wallProducts) {
				prod.GetComponent<WallSnapping>().Initialize();
				prod.GetComponent<WallSnapping>().OnMouseDownFunction();
				prod.GetComponent<WallSnapping>().OnMouseDragFunction(prod.transform.position,false);
				prod.GetComponent<WallSnapping>().OnMouseUpFunction();
			}
		}
	}
	/// <summary>
	/// Unlike DestroyWall, this also removes the adjacency edge between the two pillars, repairs or
	/// destroys the rooms that used the wall, and always deletes the wall's products.
	/// </summary>
	public void DeleteWall(bool destroy_pillar = true,bool removePillarsFromRoom = false) {
		if (selectedWallPannel.selectedWall == this)
		{
			mousePointer.guiCamera.GetComponent<selectedWallPannel>().activateInfoBtn(false);
		}
		// Rooms are gathered before any removal, since RoomsList finds them through this wall's
		// membership.
		List<Room> roomsList = RoomsList();
		Pillar pillarFront = wallFront.GetComponent<Pillar>();
		Pillar pillarBack = wallBack.GetComponent<Pillar>();

		pillarBack.wallObj.Remove(this.gameObject.GetComponent<Wall>());
		pillarFront	.wallObj.Remove(this.gameObject.GetComponent<Wall>());

		pillarBack.RemoveAdjList(pillarFront);
		List<int> currentRoomIndexOfWall = new List<int>();
		//remove wall from room also
		foreach (Room room in roomsList) {
			// The index is recorded before removal so ValidateAfterWallRemove knows where the gap
			// is; entry i belongs to roomsList[i]. Only the one-room and two-room cases below
			// repair rooms; with three or more each room just loses the wall here.
			currentRoomIndexOfWall.Add(room.FirstIndexOf (this));
			room.walls.Remove(this.gameObject.GetComponent<Wall>());
		}
		//if only one room exist 
		if (roomsList.Count == 1)
		{
			if (roomsList[0].isUnwantedRoom()) {
				roomsList[0].DestroyRoom();
			} else {
				roomsList[0].ValidateAfterWallRemove(currentRoomIndexOfWall[0]);
			}
		}
		//if there are 2 rooms then merge the rooms together likes to be one if it has same walls
		else if (roomsList.Count == 2) {
			// Both rooms are validated and any unwanted one destroyed first; their wall lists are
			// compared only when both survive.
			bool step1=false;
			bool step2=false;
			roomsList[0].ValidateAfterWallRemove(currentRoomIndexOfWall[0]);
			roomsList[1].ValidateAfterWallRemove(currentRoomIndexOfWall[1]);
			if (roomsList[0].isUnwantedRoom())
			{
				roomsList[0].DestroyRoom();
				step1=true;
			} 
			if (roomsList[1].isUnwantedRoom())
			{
				roomsList[1].DestroyRoom();
				step2=true;
			}
			// check if the rooms are merging together
			if(!step1 && !step2)
			{
			bool firstgood = false;  bool secondgood = false;
			Wall previousWall = null;
			Wall newWall = null;
			// previousWall is room 0's first wall that room 1 also holds; newWall is room 0's
			// first wall that room 1 lacks. The scan stops once both are found.
			foreach(Wall wall in roomsList[0].walls){
				if (roomsList[1].walls.Contains(wall) && firstgood == false) {
					firstgood = true;
					previousWall = wall;
				}
				if ((!roomsList[1].walls.Contains(wall) && secondgood == false)) {
					secondgood = true;
					newWall = wall;
				}
				if (firstgood && secondgood) 
					break;
			}
			// When both were found, room 0 is cleared and restarted from newWall and its two
			// pillars as an open room.
			if (secondgood && firstgood) {
				roomsList[0].RemoveAllWallsPillars();
				roomsList[0].walls.AddFirst(newWall);
				roomsList[0].AddPillars(newWall.wallBack.GetComponent<Pillar>());
				roomsList[0].AddPillars(newWall.wallFront.GetComponent<Pillar>());
				CreateWallPillar.AddOpenRooms(roomsList[0]);
			}
			// Room 1 is rebuilt the same way from the shared wall, marked connected and closed at
			// its last pillar through endOnSplitFromMerge; a result that is not a polygon and is
			// unwanted is destroyed.
			if (firstgood) {
				roomsList[1].RemoveAllWallsPillars();
				roomsList[1].walls.AddFirst(previousWall);
				roomsList[1].AddPillars(previousWall.wallBack.GetComponent<Pillar>());
				roomsList[1].AddPillars(previousWall.wallFront.GetComponent<Pillar>());

				CreateWallPillar.AddOpenRooms(roomsList[1]);
				Room room1 = roomsList[1];
				room1.isConnectedRoom = true;
				room1.endOnSplitFromMerge(room1.lastPillar());

				if (!room1.isPolygon()) {
					if(room1.isUnwantedRoom())
						room1.DestroyRoom();
				}
			}
			if (secondgood) {
				Room room = roomsList[0];
				room.isConnectedRoom = true;
				room.endOnSplitFromMerge(room.lastPillar());
				if (!room.isPolygon()) {
					if(room.isUnwantedRoom())
					{
						room.DestroyRoom();
					}
				}
			}
			// A last check destroys either room if the rebuild left it unwanted.
			if (roomsList[0].isUnwantedRoom()) {
				roomsList[0].DestroyRoom();
			}
			if (roomsList[1].isUnwantedRoom()) {
				roomsList[1].DestroyRoom();
			}

			}
		}
		//destroy back pillar if pillar has no walls
		if (pillarBack.wallObj.Count == 0) {
			pillarBack.DestroyPillar ();
		}
		//destroy front pillar if pillar has no walls
		if (pillarFront.wallObj.Count == 0) {
			pillarFront.DestroyPillar ();
		}
		// No dupliWall is passed, so RemoveAllWallProducts deletes the products instead of
		// returning them.
		List<GameObject> wallProducts = RemoveAllWallProducts ();
		cartProductsList.Clear();
		Destroy (this.gameObject);

		Destroy(DimensionsLeft);
		Destroy(DimensionsRight);
		Destroy(WallCenterMeasureDisplay);
		DestroyAllWallOpenings();
		Pillar.PrintAllDetails();

	}

	/// <summary>
	/// Gathers non-null objects from the wall's own list and the four face and cube lists; an
	/// object listed more than once appears more than once. Without dupliWall it deletes each one
	/// that has dragSceneItems and returns null; with dupliWall it returns the list and deletes
	/// nothing.
	/// </summary>
	private List<GameObject> RemoveAllWallProducts(Wall dupliWall = null)
	{
		List<GameObject> allrproducts = new List<GameObject>();
		foreach (KeyValuePair<Product,List<GameObject>> item in cartProductsList)
		{
				foreach (GameObject go in item.Value)
				{
					if (go == null)
						continue;
				allrproducts.Add (go);
				}
		}

		DetectInnerOuterCollision backTextureColliderScript = backTexture.GetComponent<DetectInnerOuterCollision>();
		foreach (KeyValuePair<Product, List<GameObject>> item in backTextureColliderScript.cartProductsList)
		{
			foreach (GameObject go in item.Value)
			{
				if (go == null)
					continue;
				allrproducts.Add(go);
			}
		}
		DetectInnerOuterCollision BackCubeScript = BackCube.GetComponent<DetectInnerOuterCollision>();
		foreach (KeyValuePair<Product, List<GameObject>> item in BackCubeScript.cartProductsList)
		{
			foreach (GameObject go in item.Value)
			{
				if (go == null)
					continue;
				allrproducts.Add(go);
			}
		}
		DetectInnerOuterCollision frontTextureColliderScript = frontTexture.GetComponent<DetectInnerOuterCollision>();
		foreach (KeyValuePair<Product, List<GameObject>> item in frontTextureColliderScript.cartProductsList)
		{
			foreach (GameObject go in item.Value)
			{
				if (go == null)
					continue;
				allrproducts.Add(go);
			}
		}
		DetectInnerOuterCollision FrontCubeScript = FrontCube.GetComponent<DetectInnerOuterCollision>();
		foreach (KeyValuePair<Product, List<GameObject>> item in FrontCubeScript.cartProductsList)
		{
			foreach (GameObject go in item.Value)
			{
				if (go == null)
					continue;
				allrproducts.Add(go);
			}
		}
		if (dupliWall == null) {
			for (int i = 0; i < allrproducts.Count; i++) {
				if (allrproducts [i].GetComponent <dragSceneItems> ()) {
					allrproducts [i].GetComponent<dragSceneItems> ().DeleteProduct ();
				}
			}
		} else {
			return allrproducts;
		}
		return null;

	}
	/// <summary>
	/// handles below thing 
	/// CASE wallObj.Count != 2
	/// </summary>
	/// <param name="dupliWall">Dupli wall.</param>
	public void ReplaceInAllRooms(Wall dupliWall)
	{
		// Every room from RoomsList holds this wall, so Find locates its node and the node's value
		// is swapped in place, keeping the wall's position in the room's order; rooms that already
		// hold dupliWall are skipped.
		List<Room> rooms = RoomsList();
		foreach (Room room in rooms) {
			if (!room.walls.Contains(dupliWall))
				room.walls.Find(this).Value = dupliWall;
		}
	}
    public void DestroyAllWallOpenings()
	{
		for (int i = 0; i < myWallOpenings.Count; i++) {
			myWallOpenings [i].DestroyWallOpening ();
		}
	}
	/// <summary>
	/// True when p1 and p2 are this wall's two pillars, in either order.
	/// </summary>
	public bool IsBetween(Transform p1, Transform p2) {
		if (p1 == wallBack && p2 == wallFront)
			return true;
		if (p2 == wallBack && p1 == wallFront)
			return true;
		return false;
	}
	/// <summary>
	/// The same translation as MoveWall, without grid snapping, axis locking or welding.
	/// </summary>
	public void MoveWallOld(Vector3 pos)
	{
		Vector3 nearestPos = NearestPoint(pos);
		Vector3 offBack = WallBack.position;
		Vector3 offFront = WallFront.position;
		Vector3 giveDisBack = nearestPos - offBack;
		Vector3 giveDisFront = offFront - nearestPos;
		Vector3 newPos = pos - giveDisBack;
		Vector3 newPos2 = pos + giveDisFront;
		wallBack.position = new Vector3(newPos.x, wallBack.position.y, newPos.z);
		wallFront.position = new Vector3(newPos2.x, wallFront.position.y, newPos2.z);
		setObjectPosition(wallFront.position, true);
		wallBack.GetComponent<Pillar>().rotateAllWalls();
		wallFront.GetComponent<Pillar>().rotateAllWalls();
	}
	public void MoveWall(Vector3 pos) {
		// The grabbed point is the wall's nearest point to the snapped pos; both pillars shift so
		// that point lands on pos while the wall keeps its length. Example: back (0,0,0), front
		// (8,0,0), pos (3,0,2) give nearest (3,0,0), offsets (3,0,0) and (5,0,0), and new ends
		// (0,0,2) and (8,0,2).
		pos = Rectangular.AlignVector3(CreateWallPillar.grid, pos);
		Vector3 nearestPos = NearestPoint(pos);
		Vector3 offBack = WallBack.position;
		Vector3 offFront = WallFront.position;
		Vector3 giveDisBack = nearestPos - offBack;
		Vector3 giveDisFront = offFront - nearestPos;
		Vector3 newPos = pos - giveDisBack;
		Vector3 newPos2 = pos + giveDisFront;

		bool isHorizontal;
        // For an axis-aligned wall only the coordinate across the wall changes, so a drag cannot
        // slide it along its own length: in the example z matches, horizontal is false and only z
        // moves to 2. A slanted wall moves in both x and z.
        bool yeah = IsWallSizeAccepted(out isHorizontal);
        if (yeah)
        {
            if (isHorizontal)
            {
                wallBack.position = new Vector3(newPos.x, wallBack.position.y, wallBack.position.z);
                wallFront.position = new Vector3(newPos2.x, wallFront.position.y, wallFront.position.z);
            }
            else
            {
                wallBack.position = new Vector3(wallBack.position.x, wallBack.position.y, newPos.z);
                wallFront.position = new Vector3(wallFront.position.x, wallFront.position.y, newPos2.z);
            }
        }
        else
        {
            wallBack.position = new Vector3(newPos.x, wallBack.position.y, newPos.z);
            wallFront.position = new Vector3(newPos2.x, wallFront.position.y, newPos2.z);
        }
        // front_scale follows the front pillar before both pillars re-rotate their walls, and
        // welding over all walls runs last.
        setObjectPosition(wallFront.position, true);
        wallBack.GetComponent<Pillar>().rotateAllWalls();
        wallFront.GetComponent<Pillar>().rotateAllWalls();
        CreateWallPillar.WeldAllWalls(null,false);
	}

	/// <summary>
	/// Finds the point on the wall segment nearest to the given point
	/// </summary>
	/// <returns>The point.</returns>
	/// <param name="pnt">Position.</param>
	public Vector3 NearestPoint(Vector3 pnt)
	{
		// Projects pnt onto the back-to-front segment in 3D and clamps to its ends: back (0,0,0),
		// front (4,0,0) and pnt (6,0,3) give 1.5 lengths, clamped to 1, so (4,0,0); pnt (1,0,3)
		// gives 0.25 and (1,0,0). Coincident pillars give a zero length and NaN components.
		Vector3 wallBackPnt = WallBack.position;
		Vector3 wallFrontPnt = WallFront.position;
		Vector3 BA = wallFrontPnt - wallBackPnt;
		Vector3 PA = pnt - wallBackPnt;
		float magBA = Vector3.Magnitude(BA);
		Vector3 DirBA = BA / magBA;
		Vector3 ScalePA = PA * (1f / magBA);
		float segmentPos = Vector3.Dot(DirBA, ScalePA);

		if (segmentPos < 0)
		{
			segmentPos = 0;
		}
		else if (segmentPos > 1)
		{
			segmentPos = 1;
		}
		Vector3 res = BA * segmentPos;
		res += wallBackPnt;
		return res;
	}



	/// <summary>
	/// Finds the perpendicular intersection of wall
	/// </summary>
	/// <returns>The intersect.</returns>
	/// <param name="externalPnt">External point.</param>
	/// 
	private Vector3 PerpendicularIntersect(Vector3 externalPnt) {
		// Foot of the perpendicular from externalPnt onto the unclamped line through both pillars,
		// in x and z only. With front (0,0), back (4,0) and point (2,3): r = (0·2 − 4·3) / 16 =
		// −0.75, so x = 2 and z = 3 + (−0.75)·4 = 0, giving (2, y, 0).
		Vector2 perAP = new Vector2(wallFront.position.x, wallFront.position.z);
		Vector2 point = new Vector2(wallBack.position.x, wallBack.position.z);
		Vector2 perExternalPnt = new Vector2(externalPnt.x, externalPnt.z);

		float r_numerator = (point.y-perAP.y)*(perExternalPnt.x-perAP.x) - (point.x - perAP.x)*(perExternalPnt.y-perAP.y);
		float r_denomenator = Mathf.Pow(point.y - perAP.y, 2f)  + Mathf.Pow(point.x - perAP.x, 2f) ;
		float r = r_numerator / r_denomenator;

		float px = perExternalPnt.x - r * (point.y - perAP.y);
		float py = perExternalPnt.y + r * (point.x - perAP.x);

		Vector3 dif = new Vector3(px, externalPnt.y, py);
		return dif;
	}
	/// <summary>
	/// Returns the point on the line through linePnt with Slope() at externalPnt's x, at the back
	/// pillar's height; with fwdAxis 0 and rightAxis 2 that slope is Δz/Δx. Slope 0.5 through x 2,
	/// z 1 gives intercept 0, so x 6 maps to z 3.
	/// </summary>
	private Vector3 Perpendicular(Vector3 externalPnt, Vector3 linePnt) {
		float slope = Slope();

		float x1 = linePnt.x;
		float z1 = linePnt.z;
		float inter = z1 - slope * x1;

		float newZ = slope * externalPnt.x + inter;
		return new Vector3(externalPnt.x, WallBack.position.y, newZ);
	}
	/// <summary>
	/// Change along rightAxis over change along fwdAxis between the pillars; equal fwdAxis
	/// coordinates divide by zero and give infinity or NaN.
	/// </summary>
	private float Slope() {
		Vector3 back = WallBack.position;
		Vector3 front = WallFront.position;
		float slope = (back[rightAxis] - front[rightAxis]) / (back[fwdAxis] - front[fwdAxis]);
		return slope;
	}
	/// <summary>
	/// Component-wise endPos minus startPos.
	/// </summary>
	private Vector3 Vector(Vector3 startPos, Vector3 endPos) {
		return new Vector3(endPos.x - startPos.x, endPos.y - startPos.y, endPos.z - startPos.z);
	}
	private void SplitPrintAdj() {
	}
	/// <summary>
	/// Shortens this wall to end at backpillar, then creates a new wall from backpillar to the old
	/// front pillar p. The edge from the back pillar to p is replaced by one to backpillar, and an
	/// edge from backpillar to p is added for the new wall.
	/// </summary>
	Wall SplitCreateAnotherWall(Pillar backpillar, Vector3 pos, Pillar p) {

		// front_scale must move and wallFront change before rotateWallFinal, which reads both to
		// rebuild length and yaw.
		setObjectPosition(backpillar.PillarTransform.position, true);
		wallFront = backpillar.PillarTransform;
		rotateWallFinal();

		//create edges
		VertexEdge e1 = new VertexEdge();
		e1.ConnectedToWall = this.GetComponent<Wall>();
		e1.ConnectedToPillar = backpillar;
		wallBack.GetComponent<Pillar>().AddAdjList(e1);
		//remove old edge
		wallBack.GetComponent<Pillar>().RemoveAdjList(p);
		//first wall done
		GameObject w = Instantiate(Resources.Load("WALL", typeof(GameObject))) as GameObject;
		// For an active prefab, Instantiate runs the new wall's Awake before returning, so its
		// child chain and labels are wired before setObjectPosition.
		Wall wall = w.GetComponent<Wall>();
		wall.setObjectPosition(pos, false);
		(w).name = "wall " + CreateWallPillar.wallCnt;

		//assign new front need to make
		wall.WallFront = p.PillarTransform;
		wall.WallBack = backpillar.PillarTransform;
		wall.setObjectPosition(wall.WallFront.position, true);

		//add details in new pillars
		wall.WallName = "Wall " + CreateWallPillar.wallCnt++;
		// backpillar gets both walls and p swaps the old wall for the new one, so each pillar's
		// wall list matches the walls that now end on it.
		backpillar.AddWall(this.GetComponent<Wall>());
		//for the purpose of count
		backpillar.AddWall(wall);
		p.RemoveWall(this.GetComponent<Wall>());
		//for the purpose of count
		p.AddWall(wall);

		//remove old edges
		p.RemoveAdjList(wallBack.GetComponent<Pillar>());
		backpillar.isSnapped = false;
		//set details of new wall
		wall.setForwardAxis();
		// rotateWallFinal reads FwdAxis and posLR, which setForwardAxis just chose for the new
		// wall's pillars.
		wall.rotateWallFinal();
		//create edges
		VertexEdge e2 = new VertexEdge();
		e2.ConnectedToWall = wall;
		e2.ConnectedToPillar = p;
		backpillar.AddAdjList(e2);


		return wall;
	}
	/// <summary>
	/// Reuses the pillar being placed by room creation, moves it onto this wall's nearest point and
	/// makes it visible.
	/// </summary>
	Pillar SplitGetBackPillar(Vector3 pos) {
		pos = NearestPoint(pos);
		Pillar backpillar = CreateWallPillar.currentPillar.GetComponent<Pillar>();
		backpillar.setObjectPosition(pos);
		backpillar.gameObject.GetComponent<Renderer>().enabled = true;
		return backpillar;
	}
	/// <summary>
	/// Creates and names a new pillar, gives it a fixed height, moves it to pos and then onto this
	/// wall's nearest point, and registers it in PillarsMaster under its name.
	/// </summary>
	Pillar SplitCreateBackPillar(Vector3 pos) {
		GameObject po = Instantiate(Resources.Load("Pillar", typeof(GameObject))) as GameObject;
		po.name = "pillar : " + CreateWallPillar.pillarCnt;
		Pillar pillar = po.GetComponent<Pillar>();
		pillar.transform.position = new Vector3(pillar.transform.position.x,-0.7365494f,pillar.transform.position.z);
		pillar.setObjectPosition(pos);
		pillar.PillarName = "pillar " + CreateWallPillar.pillarCnt++;
		pos = NearestPoint(pillar.transform.position);
		pillar.setObjectPosition(pos);
		CreateWallPillar.PillarsMaster.Add(pillar.PillarName, pillar);
		return pillar;
	}
	/// <summary>
	/// Ends the room being drawn at backpillar, then turns room creation off and clears the current
	/// pillar and room statics, so later readers see null.
	/// </summary>
	public void SplitEndCurrentRoom(Pillar backpillar) {
		//end room here
		CreateWallPillar.currentRoom.endOnSplit(backpillar);
		//stop creating current room
		Room.CreateRoomOnOff = false;
		CreateWallPillar.currentPillar = null;
		CreateWallPillar.currentRoom = null;
	}
	/// <summary>
	/// For closed and then open rooms holding this wall, inserts the new wall next to this wall and
	/// backpillar at the new wall's index, then rebuilds the floor. Because backpillar.AddRoom runs
	/// first, the rooms check stops any room from being handled twice.
	/// </summary>
	public void SplitManageAllRooms(Pillar backpillar, Wall wall) {
		Wall curWall = this.GetComponent<Wall>();
		foreach (Room room in CreateWallPillar.Rooms) {
			if (room.walls.Contains(curWall) && !backpillar.rooms.Contains(room)) {
				backpillar.AddRoom(room);
				room.AddAt(wall, curWall, true);
				room.AddAt(backpillar, room.IndexOfWall(wall), false);
				room.CreateRoomFloor();
			}
		}
		foreach (Room room in CreateWallPillar.OpenRooms) {
			if (room.walls.Contains(curWall) && !backpillar.rooms.Contains(room)) {
				backpillar.AddRoom(room);
				room.AddAt(wall, curWall, true);
				room.AddAt(backpillar, room.IndexOfWall(wall), false);
				room.CreateRoomFloor();
			}
		}
	}
	void SplitInitialize() {
		isMovable = false;
	}
	/// <summary>
	/// Only the room being drawn, and only when it already holds this wall, receives backpillar
	/// next to p and the new wall next to this wall.
	/// </summary>
	private void SplitManageCurrentRoom(Pillar backpillar, Pillar p, Wall wall) {
		if (CreateWallPillar.currentRoom.walls.Contains(this.GetComponent<Wall>())) {
			CreateWallPillar.currentRoom.AddAt(backpillar, p, false);
			CreateWallPillar.currentRoom.AddAt(wall, this.GetComponent<Wall>(), true);
		}
	}
	/// <summary>
	/// Splitting process method can be called from normal wall creation event
	/// OR
	///     from split wall popup from Wall
	/// </summary>
	/// <returns>The wall room create on.</returns>
	public Pillar SplitWallRoomCreateOn(Vector3 pos) {
		// The new pillar must exist before the new wall is built from it, rooms must list the new
		// wall before the current room is ended, and products re-snap last, after both halves are
		// in place.
		SplitInitialize();
		Pillar p = wallFront.GetComponent<Pillar>();

		// SplitGetBackPillar  :   returns back Pillar
		// SplitCreateAnotherWall   : returns another wall
		// SplitManageCurrentRoom : returns ( Pillar, wall)
		// SplitManageAllRooms : another wall in existing rooms
		// SplitEndCurrentRoom : new wall splits existing room and new wall and pillar has to be added to it

		Pillar backpillar = SplitGetBackPillar(pos);	//New pillar is also dragged with mouse so Position Should be same before it is overwritten in SplitCreateAnotherWall
		Wall wall = SplitCreateAnotherWall(backpillar, pos, p);
		SplitManageCurrentRoom(backpillar, p, wall);
		SplitManageAllRooms(backpillar, wall);

		SplitEndCurrentRoom(backpillar);
		PlaceProductsOnCorrectWall();
		return backpillar;
	}
	/// <summary>
	/// Split wall with room create off, used while Pressing "G" walkin mode - SPLIT WALL BUT NO ROOMS CREATED
	/// </summary>
	/// <returns>The wall room create off.</returns>
	public Pillar SplitWallRoomCreateOff(Vector3 pos) {
		// Unlike the create-on path, the pillar is new, the current room is left alone, and
		// products re-snap before the rooms are updated.
		SplitInitialize();
		Pillar p = wallFront.GetComponent<Pillar>();

		// SplitCreateBackPillar  :   returns back Pillar
		// SplitCreateAnotherWall   : returns another wall
		// SplitManageAllRooms : another wall in existing rooms

		Pillar backpillar = SplitCreateBackPillar(pos);	//New pillar is also dragged with mouse so Position Should be same before it is overwritten in SplitCreateAnotherWall
		Wall wall = SplitCreateAnotherWall(backpillar, pos, p);
		PlaceProductsOnCorrectWall();
		SplitManageAllRooms(backpillar, wall);

		return backpillar;
	}
	/// <summary>
	/// Replays mouse down, drag to the object's current position, and mouse up through
	/// WallSnapping; objects without WallSnapping are left as they are.
	/// </summary>
	private void SetProductObjWallSnapping(GameObject go) {
		if (go.GetComponent<WallSnapping>() != null)
		{
			go.GetComponent<WallSnapping>().OnMouseDownFunction();
			go.GetComponent<WallSnapping>().OnMouseDragFunction(go.transform.position,false);
			go.GetComponent<WallSnapping>().OnMouseUpFunction();
		}
	}
	/// <summary>
	/// Method handles placing products on correct wall,
	/// you can test checking back texture products collider count before and after this method
	/// </summary>
	private void PlaceProductsOnCorrectWall() {
		// Every product gathered from this wall is re-snapped in turn.
		List<GameObject> WallProducts = GetAllWallProducts ();
		for (int i = 0; i < WallProducts.Count; i++) {
			SetProductObjWallSnapping(WallProducts[i]);
		}
	}

	/// <summary>
	/// Same five sources as RemoveAllWallProducts, but face entries without dragSceneItems are
	/// skipped; an object in several lists still appears several times.
	/// </summary>
	public List<GameObject> GetAllWallProducts()
	{
        List<GameObject> WallProducts = new List<GameObject>();
		foreach (KeyValuePair<Product, List<GameObject>> item in cartProductsList)
		{
			foreach (GameObject go in item.Value)
			{
				if (go == null)
					continue;
				WallProducts.Add(go);
			}
		}

		DetectInnerOuterCollision backTextureColliderScript = backTexture.GetComponent<DetectInnerOuterCollision>();
		foreach (KeyValuePair<Product, List<GameObject>> item in backTextureColliderScript.cartProductsList)
		{
			foreach (GameObject go in item.Value)
			{
				if (go == null)
					continue;
				if (go.GetComponent<dragSceneItems>() == null)
					continue;
				WallProducts.Add(go);
			}
		}
		DetectInnerOuterCollision BackCubeScript = BackCube.GetComponent<DetectInnerOuterCollision>();
		foreach (KeyValuePair<Product, List<GameObject>> item in BackCubeScript.cartProductsList)
		{
			foreach (GameObject go in item.Value)
			{
				if (go == null)
					continue;
				WallProducts.Add(go);
			}
		}
		DetectInnerOuterCollision frontTextureColliderScript = frontTexture.GetComponent<DetectInnerOuterCollision>();
		foreach (KeyValuePair<Product, List<GameObject>> item in frontTextureColliderScript.cartProductsList)
		{
			foreach (GameObject go in item.Value)
			{
				if (go == null)
					continue;
				if (go.GetComponent<dragSceneItems>() == null)
					continue;
				WallProducts.Add(go);
			}
		}
		DetectInnerOuterCollision FrontCubeScript = FrontCube.GetComponent<DetectInnerOuterCollision>();
		foreach (KeyValuePair<Product, List<GameObject>> item in FrontCubeScript.cartProductsList)
		{
			foreach (GameObject go in item.Value)
			{
				if (go == null)
					continue;
				WallProducts.Add(go);
			}
		}
		return WallProducts;
	}

	/// <summary>
	/// Runs only while the split, vertex or straight-vertex tool or forceSplit is active, and never
	/// on an opening. Room creation mode picks the split path, and the resulting pillar is recorded
	/// for undo.
	/// </summary>
	public void SplitWall(Vector3 pos) {
		if(!DetectWallCollision.wallsplittool && !CreateWallPillar.vertexTool && !CreateWallPillar.StraightVertexTool && !DetectWallCollision.forceSplit) 
			return;
		if (isWallOpening)
			return;
		Pillar pillar = null;
		if (!Room.CreateRoomOnOff) {
			pillar = SplitWallRoomCreateOff(pos);
			print(" wall split create off ");
		} else {
			pillar = SplitWallRoomCreateOn(pos);
			print(" wall split create on ");
		}
        UndoScene.RecordEvent("splitTool", "delete", typeof(Pillar),pillar,null,true);
        isJustWallSplitted = true;
	}
	/// <summary>
	/// Splits at p's position with room creation off, then merges p into the new pillar.
	/// </summary>
	public void SplitWall(Pillar p,bool merge) {
        Pillar pillar = null;
        pillar = SplitWallRoomCreateOff(p.transform.position);
        isJustWallSplitted = true;
		p.MergePillar (pillar);
		print ("check wall split merge");
    }
    /// <summary>
    /// Determines whether this instance is wall between the specified P1 P2.
    /// </summary>
    /// <returns><c>true</c> if this instance is wall between the specified P1 P2; otherwise, <c>false</c>.</returns>
    /// <param name="P1">P1.</param>
    /// <param name="P2">P2.</param>
    /// <param name="wallplaceReplace">0 if wall Back m 1 if wall front</param>
	public bool isWallBetween(Pillar P1, Pillar P2, out int wallplaceReplace, out Pillar replacePillar)
	{
		// Classifies each pillar as this wall's back, front or neither. Exactly one endpoint match
		// returns false with wallplaceReplace 0 (the match was back) or 1 (front) and
		// replacePillar set to the other pillar; P1 = wallBack with P2 elsewhere gives 0 and P2.
		// Both matching, or neither, returns true with -1 and a null replacePillar.
		POS P1Pos = POS.P1_NOTWALL;
		POS P2Pos = POS.P2_NOTWALL;
		//if true then pillar 1 is wall
		if (wallBack == P1.transform || wallFront == P1.transform) {
			//1
			if (wallBack == P1.transform) {
				P1Pos = POS.P1_WALLBACK;
			} else {
				//2
				P1Pos = POS.P1_WALLFRONT;
			}
		}
		if (wallBack == P2.transform || wallFront == P2.transform) {
			if (wallBack == P2.transform) {
				P2Pos = POS.P2_WALLBACK;
			} else {
				P2Pos = POS.P2_WALLFRONT;
			}
		}
		//below conditions to check which pillar was wall back or wall front and replaces it accordingly to replace method
		replacePillar = null;
		if (P1Pos == POS.P1_WALLBACK && P2Pos == POS.P2_NOTWALL) {
			wallplaceReplace = 0;
			replacePillar = P2;
			return false;
		}
		if (P1Pos == POS.P1_WALLFRONT && P2Pos == POS.P2_NOTWALL) {
			wallplaceReplace = 1;
			replacePillar = P2;
			return false;
		}
		if (P1Pos == POS.P1_NOTWALL && P2Pos == POS.P2_WALLBACK) {
			wallplaceReplace = 0;
			replacePillar = P1;
			return false;
		}
		if (P1Pos == POS.P1_NOTWALL && P2Pos == POS.P2_WALLFRONT) {
			wallplaceReplace = 1;
			replacePillar = P1;
			return false;
		}

		wallplaceReplace = -1;
		return true;
	}

	public Wall CreateDuplicateWall(Room myRoom)
	{
		// Thin wrapper over createDupliWall.
		Wall newW = createDupliWall(myRoom);
		return newW;
	}
	/// <summary>
	/// Creates the duplicate wall and updates in the room
	/// </summary>
	/// <returns>The dupli wall.</returns>
	/// <param name="newRoom">New room.</param>
	public Wall createDupliWall(Room newRoom) {
		// Builds a copy of this wall on two new pillars at the same ends and swaps it into newRoom
		// alone: the room's pillars and this wall are replaced, walls of that room sharing an end
		// move onto the new pillars with their adjacency rewritten, and the old pillars drop the
		// room. Other rooms keep this wall and its pillars.
		GameObject po = Instantiate (Resources.Load ("Pillar", typeof(GameObject))) as GameObject;
		po.name = "pillar : " + CreateWallPillar.pillarCnt;
		Pillar pillar1 = po.GetComponent<Pillar>();
		pillar1.setObjectPosition (wallBack.position);
		pillar1.PillarName = "pillar " + CreateWallPillar.pillarCnt++;


		GameObject w = Instantiate (Resources.Load ("WALL", typeof(GameObject))) as GameObject;
		Wall wall = w.GetComponent<Wall>();
		wall.setObjectPosition (pillar1.transform.position, false);
		(w).name = "wall " + CreateWallPillar.wallCnt++;
		wall.WallBack = pillar1.PillarTransform;


		GameObject po1 = Instantiate (Resources.Load ("Pillar", typeof(GameObject))) as GameObject;
		po1.name = "pillar : " + CreateWallPillar.pillarCnt;
		Pillar pillar2 = po1.GetComponent<Pillar>();
		pillar2.setObjectPosition (wallFront.position);
		pillar2.PillarName = "pillar " + CreateWallPillar.pillarCnt++;
		wall.WallFront = pillar2.PillarTransform;
		wall.setObjectPosition (wall.WallFront.position, true);
		// The object name took the counter before its increment and WallName takes it after, so a
		// counter of 5 gives "wall 5" and "Wall 6".
		wall.WallName = "Wall " + CreateWallPillar.wallCnt;

		//update Rooms for new Pillars
		Pillar d1 = wallBack.GetComponent<Pillar>();
		Pillar d2 = wallFront.GetComponent<Pillar>();
		newRoom.ReplacePillar (pillar1, d1);
		newRoom.ReplacePillar (pillar2, d2);
		newRoom.ReplaceWall (wall, this.GetComponent<Wall>());
		// After ReplaceWall the copy already ends on the new pillars, so only the room's other
		// walls match here; a wall matched at its back is not checked at its front.
		foreach (Wall w1 in newRoom.walls) {
			if (w1.wallBack == wallBack) {
				w1.wallBack = pillar1.transform;
				d1.RemoveReplaceAdjList(w1.wallFront.GetComponent<Pillar>(), pillar1, this, wall);
			} else if (w1.wallFront == wallFront) {
				w1.wallFront = pillar2.transform;
				d2.RemoveReplaceAdjList(w1.WallBack.GetComponent<Pillar>(), pillar2, this, wall);
			}
		}
		d1.rooms.Remove (newRoom);
		d2.rooms.Remove (newRoom);

		//add pillar and wall
		pillar1.AddWall (wall);
		pillar2.AddWall (wall);
		CreateWallPillar.PillarsMaster.Add (pillar1.PillarName, pillar1);
		CreateWallPillar.PillarsMaster.Add (pillar2.PillarName, pillar2);
		pillar1.AddRoom (newRoom);
		pillar2.AddRoom (newRoom);

		wall.rotateWallFinal ();
		return wall;
	}
	public override string ToString() {
		return string.Format("[Wall: BackScale={0}, FrontScale={1}, MainWall={2}, WallBack={3}, WallFront={4}, Left={5}, Right={6}, WallName={7}, Forward={8}, RightAxis={9}, FwdAxis={10}]", BackScale, FrontScale, MainWall, WallBack, WallFront, Left, Right, WallName, Forward, RightAxis, FwdAxis);
	}
	/// <summary>
	/// Union of the rooms on both pillars that still hold this wall and are not in DeletedRooms; a
	/// room on both pillars appears once, and a missing pillar contributes nothing.
	/// </summary>
	public List<Room> RoomsList()
	{
		List<Room> RoomsList = new List<Room>();
		if (wallBack != null)
        {
			foreach (Room room in wallBack.GetComponent<Pillar>().rooms)
			{
				if (room.walls.Contains(this) && !CreateWallPillar.DeletedRooms.Contains(room))
				{
					RoomsList.Add(room);
				}
			}
		}
		if (wallFront != null)
        {
			foreach (Room room in wallFront.GetComponent<Pillar>().rooms)
			{
				if (room.walls.Contains(this) && !CreateWallPillar.DeletedRooms.Contains(room))
				{
					if (!RoomsList.Contains(room))
						RoomsList.Add(room);
				}
			}
		}
		return RoomsList;
	}

	/// <summary>
	/// Puts the root at a fixed position, sets the axis defaults and wires the children;
	/// setWallComponents also creates the labels, so later methods can use them.
	/// </summary>
	void Awake(){
		transform.position = new Vector3 (0, -0.1396562f, 0);
		Initialize ();
		setWallComponents();
	}
	/// <summary>
	/// Hides the dimensions from the start when they are turned off globally.
	/// </summary>
	void Start() {
		if (!SettingsMenu.dimensionsOn) {
			ShowDimension (false);
		}
	}

	/// <summary>
	/// Halfway point between the pillars passed through NearestPoint; coincident pillars make that
	/// call return NaN, which SetDimensionLine replaces.
	/// </summary>
	public Vector3 Midpoint()
	{
        if (wallBack == null || wallFront == null)
        {
            return Vector3.zero;
        }
        Vector3 collision;
		collision = new Vector3 ();
		collision = wallBack.position + wallFront.position;
		collision *= 0.5f;
		collision = NearestPoint (collision);
		return collision;
	}
	/// <summary>
	/// Counts the wall's rooms that are also in CreateWallPillar.Rooms, the closed-room list.
	/// </summary>
	public int ClosedRoomsList() {
		int counter = 0;
		List<Room> roomsList = RoomsList();
		foreach (Room room in roomsList) {
			if (CreateWallPillar.Rooms.Contains(room)) {
				counter++;
			}
		}
		return counter;
	}
	/// <summary>
	/// Returns list of all Closed rooms attached to wall.
	/// </summary>
	/// <returns>ClosedRoomsList</returns>
	public List<Room> ClosedRooms()
	{
		List<Room> ro= RoomsList();
		List<Room> newRooms = new List<Room>();
		foreach (Room r in ro) {
			if (CreateWallPillar.Rooms.Contains (r))
				newRooms.Add (r);
			}
		return newRooms;
	}
	/// <summary>
	/// The undo record takes the old texture before anything changes. Face product registration
	/// changes only when the product differs: the old one is removed, and the new one added unless
	/// it is null or has id 0. The texture is stored and applied either way.
	/// </summary>
	public void SetWallTexture(Texture thumb, Product thisProduct, bool front = true)
	{
		if (front)
		{
			UndoScene.RecordEvent("pointer", "decorate", typeof(Wall), this, new ExtraInfo(new WallInfo(frontTextureMat, thisProduct, front)), true);
			if (thisProduct != frontProduct)
			{
				if (frontProduct != null)
					frontTexture.GetComponent<DetectInnerOuterCollision>().RemoveProduct(frontProduct, frontTexture.gameObject);
				if (thisProduct != null && thisProduct.id != 0)
					frontTexture.GetComponent<DetectInnerOuterCollision>().AddProduct(thisProduct, frontTexture.gameObject);
			}

			frontTextureMat = thumb;
			frontProduct = thisProduct;
			// thisProduct may be null, as the checks just above allow.
			PlaceTexture(frontTexture, thumb, isfrontmatTransparent, thisProduct != null && thisProduct.is_transparent,true);
		}
		else
		{// for back texture

			UndoScene.RecordEvent("pointer", "decorate", typeof(Wall), this, new ExtraInfo(new WallInfo(backTextureMat, thisProduct, front)), true);

			if (thisProduct != backProduct)
			{
				if (backProduct != null)
					backTexture.GetComponent<DetectInnerOuterCollision>().RemoveProduct(backProduct, backTexture.gameObject);
				if (thisProduct != null && thisProduct.id != 0)
                    backTexture.GetComponent<DetectInnerOuterCollision>().AddProduct(thisProduct, backTexture.gameObject);
			}

			backTextureMat = thumb;
			backProduct = thisProduct;
			PlaceTexture(backTexture, thumb, isbackmatTransparent, thisProduct != null && thisProduct.is_transparent,false);
		}
	}

	/// <summary>
	/// Sets the face's main texture on the Diffuse shader, retiles, refreshes its render queue,
	/// updates the panel when this wall is selected, and passes the texture on to the center-line
	/// frames on the same side.
	/// </summary>
	public void PlaceTexture(Transform wall_transform, Texture thumb,bool is_wall_transform_transparent,bool istransparent, bool isfront)
	{
		wall_transform.GetComponent<Renderer>().material.SetTexture("_MainTex", thumb);
		wall_transform.GetComponent<Renderer>().material.shader = Shader.Find("Diffuse");
		wall_transform.GetComponent<TextureTilingController>().texture = thumb;
		wall_transform.GetComponent<TextureTilingController>().UpdateTiling();
		wall_transform.GetComponent<SetRenderQueue>().UpdateCurrentQue();

		if (selectedWallPannel.selectedWall == this)
		{
			mousePointer.guiCamera.GetComponent<selectedWallPannel>().UpdateWallTexureInPannel();
		}
		SetTextureOfWallCenterLineFrames (thumb, isfront);
	}
	/// <summary>
	/// Center-line products with a WallSnapping cube get the texture on that cube's matching side,
	/// with the tk2d/SolidVertexColor shader and retiling.
	/// </summary>
	private void SetTextureOfWallCenterLineFrames(Texture thumb, bool isfront)
	{
		foreach (KeyValuePair<Product, List<GameObject>> item in cartProductsList)
		{
			foreach (GameObject go in item.Value)
			{
				if (go == null)
					continue;
				if (go.GetComponent<WallSnapping>().myCube == null)
					continue;
				if (isfront)
				{
					Transform FChild = go.GetComponent<WallSnapping>().myCube.FrontCube;
					FChild.GetComponent<Renderer>().material.SetTexture("_MainTex", thumb);
					FChild.GetComponent<Renderer>().material.shader = Shader.Find("tk2d/SolidVertexColor");
					FChild.GetComponent<TextureTilingController>().texture = thumb;
					FChild.GetComponent<TextureTilingController>().UpdateTiling();
				}
				else
				{
					Transform FChild = go.GetComponent<WallSnapping>().myCube.BackCube;
					FChild.GetComponent<Renderer>().material.SetTexture("_MainTex", thumb);
					FChild.GetComponent<Renderer>().material.shader = Shader.Find("tk2d/SolidVertexColor");
					FChild.GetComponent<TextureTilingController>().texture = thumb;
					FChild.GetComponent<TextureTilingController>().UpdateTiling();

				}
			}
		}
	}

	/// <summary>
	/// Only renderers change; colliders are not touched, and isHidden records the state.
	/// </summary>
	public void ShowHideWall(bool show) {
		isHidden = !show;
		mainWall.GetComponent<Renderer>().enabled = show;
		FrontCube.GetComponent<Renderer>().enabled = show;
		BackCube.GetComponent<Renderer>().enabled = show;
		frontTextureLeft.GetComponent<Renderer>().enabled = show;
		frontTextureRight.GetComponent<Renderer>().enabled = show;
		backTextureLeft.GetComponent<Renderer>().enabled = show;
		backTextureRight.GetComponent<Renderer>().enabled = show;
		frontTexture.GetComponent<Renderer>().enabled = show;
		backTexture.GetComponent<Renderer>().enabled = show;
	}
	/// <summary>
	/// To check that is it a wall size or not.
	/// </summary>
	/// <returns><c>true</c>, if wall size was accepted, <c>false</c> otherwise.</returns>
	/// <param name="horizontal">If set to <c>true</c> horizontal.</param>
	public bool IsWallSizeAccepted(out bool horizontal)
    {
		//returns true if its wall
		horizontal = false;
		// Within 0.01, equal x means the wall runs along z (horizontal true) and equal z means it
		// runs along x (horizontal false); x is tested first, so a zero-length wall reports
		// horizontal true, and a slanted wall returns false.
		float tolerance = 0.01f;
		if (wallBack.position.x == wallFront.position.x || Mathf.Abs(wallBack.position.x - wallFront.position.x) <= tolerance)
		{
			horizontal = true;
			return true;
		}
		if (wallBack.position.z == wallFront.position.z || Mathf.Abs(wallBack.position.z - wallFront.position.z) <= tolerance)
		{
			horizontal = false;
			return true;
		}
		return false;
    }
    /// <summary>
    /// Changes the size of the wall.
    /// </summary>
    /// <param name="newWallSize">New wall size.</param>
    /// <param name="horizontal">If set to <c>true</c> horizontal.</param>
    /// <param name="direction">Direction.</param>
    /// <param name="ifFromPopup">If set to <c>true</c> if from popup.</param>
	public void ChangeWallSize(string newWallSize, bool horizontal, CreateWallPillar.Direction direction, bool ifFromPopup = false)
	{
        //measurements from ui.slider value - not from wall dimensions
		int runCount = 0;
		// Repeats until the formatted wallSize equals the requested text, at most 10 times; each
		// pass recomputes wallSize, moves one pillar by the difference and relabels.
		while (wallSize != newWallSize && runCount < 10)
		{
            // WallResetMeasurement formats WallDistance, the value ActualWallMeasurement stored
            // last.
            WallResetMeasurement();
            float newSize = 0f;
			// This local hides the fwdAxis field, so the wall's stored axis is untouched; it
			// becomes 2 for horizontal walls, moving z, and 0 otherwise.
			int fwdAxis = 0;
			Vector3 backPos = wallBack.position, frontPos = wallFront.position;
			Pillar selectedPillar = wallBack.GetComponent<Pillar>();
			// The back pillar moves by default and the front one when called from the popup; the
			// direction checks below can switch to the front pillar.
			if (ifFromPopup)
            {
				selectedPillar = wallFront.GetComponent<Pillar>();
			}
            // In "in" the text is feet, '.', inches, as Measurement writes it: "8.2" gives (8 +
            // 2/12) × 0.3048 = 2.489 metres.
            if (productInfopannel.measurementUnit == "in")
            {
                string[] parsedNewWallSize = newWallSize.Split(new char[] { '.' });
                float inches = float.Parse(parsedNewWallSize[0]);
                float feet = 0f;
                if (parsedNewWallSize.Length > 1)
                {
                    feet = float.Parse(parsedNewWallSize[1]);
                }
                newSize = (inches + feet / 12) * 0.3048f;
            }
            else
            {
                newSize = float.Parse(newWallSize);
            }

            float slidervalue = 0f;
            if(productInfopannel.measurementUnit == "in")
            {
                // wallSize here looks like "8'2", so both '.' and the apostrophe split it.
                string[] wallRealDimfloat = wallSize.ToString().Split(".'".ToCharArray());
                float inches = float.Parse(wallRealDimfloat[0]);
                float feet = 0f;
                if (wallRealDimfloat.Length > 1)
                {
                    feet = float.Parse(wallRealDimfloat[1]);
                }
                float inchfeets = inches + feet / 12;
                slidervalue = inchfeets * 0.3048f;
            }
            else
            {
                slidervalue = float.Parse(wallSize);
            }
            // Left and Down negate the difference below, so a larger requested size moves the
            // chosen pillar toward lower coordinates.
            float difference = newSize-slidervalue ;
            print("diff  " + difference);
            print("=======");
            // The front pillar is chosen when its coordinate is greater (Left, Up) or smaller
            // (Right, Down) than the back pillar's; otherwise the earlier choice stays.
            if (horizontal == true)
            {
                if (direction == CreateWallPillar.Direction.Left)
                {
                    if(frontPos.z > backPos.z)
                    {
                        selectedPillar = wallFront.GetComponent<Pillar>();
                    }
                    difference *= (-1);
                }
                else if (direction == CreateWallPillar.Direction.Right)
                {
                    if(frontPos.z < backPos.z)
                    { 
                        selectedPillar = wallFront.GetComponent<Pillar>();
                    }
                }
                fwdAxis = 2;
            }
            if (horizontal == false)
            {
            if (direction == CreateWallPillar.Direction.Up)
                {
                    if (frontPos.x > backPos.x)
                    {
                        selectedPillar = wallFront.GetComponent<Pillar>();
                    }
                }
                else if (direction == CreateWallPillar.Direction.Down)
                {
                    if (frontPos.x < backPos.x)
                    {
                        selectedPillar = wallFront.GetComponent<Pillar>();
                    }
                    difference *= (-1);
                }
                fwdAxis = 0;
            }
            Vector3 newFixedPos = selectedPillar.transform.position;
            Vector3 newPos = Vector3.one;
            // The sign of each coordinate is stored and the absolute value is shifted by the
            // difference times that sign, so the pillar moves the same way on both sides of the
            // origin.
            if (newFixedPos.x < 0)
                newPos.x = -1;
            if (newFixedPos.y < 0)
                newPos.y = -1;
            if (newFixedPos.z < 0)
                newPos.z = -1;
            newFixedPos.x = Mathf.Abs(newFixedPos.x);
            newFixedPos.y = Mathf.Abs(newFixedPos.y);
            newFixedPos.z = Mathf.Abs(newFixedPos.z);

            // The net effect is adding 4 × difference, the literal 4 matching GRID_SPACING: z = -3
            // with difference 0.5 becomes 3, then 3 + 2·(−1) = 1, then −1, the same +2 that takes
            // z = 3 to 5.
            newFixedPos[fwdAxis] += difference*4 * newPos[fwdAxis];
            newFixedPos.x *= newPos.x;
            newFixedPos.y *= newPos.y;
            newFixedPos.z *= newPos.z;
            selectedPillar.transform.position = newFixedPos;
			// After the move every wall on that pillar re-rotates and each room that has a floor
			// rebuilds it.
			selectedPillar.rotateAllWalls();
			foreach (Room r in selectedPillar.rooms)
			{
				if (r.floor != null)
					r.CreateRoomFloor();
			}
            if (!ifFromPopup)
            {
                resetMeasurement(true);
            }
            runCount++;
        }
    }
   /// <summary>
   /// Sets the wall thickness.
   /// </summary>
   /// <param name="inner">Inner.</param>
   /// <param name="outer">Outer.</param>
   /// <param name="resetRelatedWallsDimension">If set to <c>true</c> reset related walls dimension.</param>
	public void SetWallThickness(float inner, float outer, bool resetRelatedWallsDimension = true) {
		// Input is inches or millimetres, converted to metres, while innerthickness and
		// outerthickness keep millimetres. Each side's scale is (m × 4 − 0.1) / 0.2 above 0.05 m
		// and 0.45 at or below it: 100 mm gives 0.1 m, 0.4 − 0.1 = 0.3, / 0.2 = 1.5; 4 in gives
		// 0.1016 m, stored as 101.6, scale 1.532.
		float limit = 0.05f;
		// The undo record holds the thickness from before this change.
		UndoScene.RecordEvent("pannel", "thickness", typeof(Wall), this, new ExtraInfo(new WallInfo(innerthickness, outerthickness)), true);
        if (productInfopannel.measurementUnit == "in")
        {
            inner *= 0.0254f;
            outer *= 0.0254f;
        }
        else
        {
            inner *= 0.001f;
            outer *= 0.001f;
        }
        innerthickness = inner * 1000;
		outerthickness = outer * 1000;
        if (limit >= inner)
        { inner = 0.45f; }
        else
        {
            inner *= 4;
            inner = inner - 0.1f;
            inner = inner / 0.2f;
        }
        if (limit >= outer)
        { outer = 0.45f; }
        else
        {
            outer *= 4;
            outer = outer - 0.1f;
            outer = outer / 0.2f;
        }
		BackCubeScale.transform.localScale = new Vector3(inner, 1, 1);//back
		// The front cube's x scale is negative, so it grows to the opposite side from the back
		// cube.
		FrontCubeScale.transform.localScale = new Vector3(-outer, 1, 1);//front
		SetWallOpeningsThickness (inner, outer);
		// false leaves center-line products in place; only face and cube products refit to the new
		// thickness.
		SetWallProducts(false);
		if (resetRelatedWallsDimension) {
			ResetRelatedWallsDimensions ();
		}
	}
    /// <summary>
    /// Relabels every other wall on either pillar once, deduplicated through totalWalls and
    /// skipping this wall.
    /// </summary>
    public void ResetRelatedWallsDimensions() {
		if (wallBack == null || wallFront == null) {
			return;
		}
		List<Wall> totalWalls = new List<Wall>();
		foreach (Wall w in wallBack.GetComponent<Pillar>().wallObj) {
			if (!totalWalls.Contains (w)) {
				totalWalls.Add (w);
			}
		}
		foreach (Wall w in wallFront.GetComponent<Pillar>().wallObj) {
			if (!totalWalls.Contains (w)) {
				totalWalls.Add (w);
			}
		}
		foreach (Wall w in totalWalls) {
			if (w != this) {
				w.resetMeasurement ();
			}
		}
    }
    /// <summary>
    /// Sets the wall openings thickness.
    /// </summary>
    /// <param name="inner">Inner.</param>
    /// <param name="outer">Outer.</param>
	public void SetWallOpeningsThickness(float inner, float outer)
    {
        // Openings get the wall's scales plus 0.1, the front one negative like the wall's: 1.5 and
        // 1.5 become 1.6 and -1.6.
        foreach (WallOpening wo in myWallOpenings)
        {
			wo.BackCubeScale.transform.localScale = new Vector3(inner + 0.1f, 1, 1);
			wo.FrontCubeScale.transform.localScale = new Vector3(-(outer + 0.1f), 1, 1);
        }
    }
    /// <summary>
    /// Highlights the inner outer.
    /// </summary>
    /// <param name="highlightOn">If set to <c>true</c> highlight on.</param>
    /// <param name="inner">If set to <c>true</c> inner.</param>
	public void HighlightInnerOuter(bool highlightOn, bool inner = true)
	{
		// inner true turns the front cube black and paints the body and back cube in the theme
		// color; false does the reverse. Turning the highlight off sets all three to black.
		Color willBeColor = Color.black;
		if (highlightOn)
		{
            willBeColor = Color.black;
            if (inner)
			{
				FrontCube.GetComponent<Renderer>().material.color = willBeColor;
				mainWall.GetComponent<Renderer>().material.color = ConfigStatics.themeColor;
				BackCube.GetComponent<Renderer>().material.color = ConfigStatics.themeColor;
            }
			else
			{
				BackCube.GetComponent<Renderer>().material.color = willBeColor;
				mainWall.GetComponent<Renderer>().material.color = ConfigStatics.themeColor;
				FrontCube.GetComponent<Renderer>().material.color = ConfigStatics.themeColor;
            }
		}
		else
		{
			mainWall.GetComponent<Renderer>().material.color = Color.black;
			BackCube.GetComponent<Renderer>().material.color = Color.black;
			FrontCube.GetComponent<Renderer>().material.color = Color.black;
		}
	}

	/// <summary>
	/// Creates the list on the first use of a product key; any product moves the wall to queue
	/// 3020.
	/// </summary>
	public void AddProduct(Product savedProduct, GameObject newProductObject)
	{
		if (!cartProductsList.ContainsKey(savedProduct))
		{
			cartProductsList.Add(savedProduct, new List<GameObject>());
		}
		cartProductsList[savedProduct].Add(newProductObject);
		this.SetRenderQueue(3020);
	}

	/// <summary>
	/// Empty lists are dropped so Count reflects products still present; queue 3000 returns only
	/// when no products and no openings remain.
	/// </summary>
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
		if(cartProductsList.Count==0 && myWallOpenings.Count == 0)
		   this.SetRenderQueue(3000);
	}

	/// <summary>
	/// Uses this wall's axis indices on wall w: slope is the change along rightAxis over the change
	/// along fwdAxis, and inter the rightAxis value where fwdAxis is 0. The point passes if
	/// slope·point.x + inter is within 0.01 of point.y, point.x lies in the fwdAxis range and
	/// point.y in the rightAxis range.
	/// </summary>
	public bool PointliesOn(Vector2 point, Wall w)
    {
		Vector3 waPos = w.WallBack.position;
		Vector3 waPos2 = w.WallFront.position;
		float x = waPos[rightAxis], x2 = waPos2[rightAxis];
		float z = waPos[fwdAxis], z2 = waPos2[fwdAxis];
		float zp = point.y, xp = point.x;
		float minZ, maxZ, minx, maxx;
		float slope;

		float zdif = z - z2, xdif = x - x2;
		slope = xdif / zdif;
		float inter = x2 - slope * z2;

		if (z2 < z) {
			minZ = z2;
			maxZ = z;
		} else {
			minZ = z;
			maxZ = z2;
		}
		if (x2 < x) {
			minx = x2;
			maxx = x;
		} else {
			minx = x;
			maxx = x2;
		}
		if (slope * xp + inter > zp-0.01 && slope * xp + inter < zp + 0.01) {
			if (xp >= minZ && xp <= maxZ && zp >= minx && zp <= maxx) {
				return true;
			}
			return false;
		}
		else {
			
			return false;
		}
    }
	/// <summary>
	/// The back pillar's rightAxis value minus slope times its fwdAxis value: the intercept of the
	/// line with that slope through the back pillar.
	/// </summary>
	public float Intercept(float slope) {
		float transformPosY = wallBack.transform.position[rightAxis];
		float transformPosZ = wallBack.transform.position[fwdAxis];
		float inter = transformPosY - slope * transformPosZ;
		return inter;
	}
    /// <summary>
    /// Welds the pillar of both wall into .One
    /// </summary>
    /// <param name="wall2">Wall2.</param>
	public void Weld(Wall wall2, int totalWallsOnPillar = 2) {
		// Welding is handed to the lastweld component on the GUI camera with this wall, wall2 and
		// the wall count.
		mousePointer.guiCamera.GetComponent<lastweld>().AddWeldGobj(this,wall2,false,totalWallsOnPillar);
	}
	#region polytool

	/// <summary>
	/// Total the wall thickness.
	/// </summary>
	/// <returns>The wall thickness.</returns>
	public float TotalWallThickness()
	{
		// Millimetres to metres: the 50 + 50 defaults give 0.1.
		return (innerthickness + outerthickness) / 1000;
	}
	public void ScaleDimensions(Vector3 scaleFactor)
    {
		DimensionsLeft.transform.localScale = scaleFactor;
		DimensionsRight.transform.localScale = scaleFactor;
    }
	#endregion
	/// <summary>
	/// True when the two walls share at least one pillar transform, in any pairing of ends.
	/// </summary>
	public bool IsConnectedTo(Wall wall2)
    {
		if (wallBack == wall2.wallBack)
			return true;
		if (wallBack == wall2.wallFront)
			return true;
		if (wallFront == wall2.wallBack)
			return true;
		if (wallFront == wall2.wallFront)
			return true;

		return false;
	}
	/// <summary>
	/// Removes the wall opening.
	/// </summary>
	/// <param name="wallOpening">Wall opening.</param>
	public void RemoveWallOpening(WallOpening wallOpening)
	{
		// The queue returns to 3000 once the opening list is empty.
		myWallOpenings.Remove (wallOpening);
		if (myWallOpenings.Count == 0)
        {
			this.SetRenderQueue(3000);
		}
	}
    /// <summary>
    /// Adds the wall opening.
    /// </summary>
    /// <param name="wallOpening">Wall opening.</param>
    public void AddWallOpening(WallOpening wallOpening)
    {
		// FrontCubeScale's x is negative, so it is negated back to a positive outer value: -1.5
		// becomes 1.5, and every opening's front scale then becomes -1.6.
		if (!myWallOpenings.Contains(wallOpening))
        {
			this.SetRenderQueue(3020);
			myWallOpenings.Add(wallOpening);

			float leftWidth = BackCubeScale.transform.localScale.x;
			float rightWidth = FrontCubeScale.transform.localScale.x;
			SetWallOpeningsThickness(leftWidth, -rightWidth);
            //opening width will be set to match the wall width on creation
        }
    }
	/// <summary>
	/// Adds the render queue.
	/// </summary>
    public void AddRenderQueue()
    {
		// Must run before SetRenderQueue, which reads these five components; each call adds
		// another copy of each component.
		mainWall.gameObject.AddComponent<SetRenderQueue>();
		BackCube.gameObject.AddComponent<SetRenderQueue>();
		FrontCube.gameObject.AddComponent<SetRenderQueue>();

		backTexture.gameObject.AddComponent<SetRenderQueue>();
		frontTexture.gameObject.AddComponent<SetRenderQueue>();
	}
	/// <summary>
	/// Sets the render queue.
	/// </summary>
	/// <param name="val">Value.</param>
	public void SetRenderQueue(int val)
    {
		// Body and cubes get val and the two texture faces val + 1, e.g. 3000 and 3001, so the
		// faces sort after the body.
		mainWall.gameObject.GetComponent<SetRenderQueue>().queue = val;
		mainWall.gameObject.GetComponent<SetRenderQueue>().UpdateQue(val);

		BackCube.gameObject.GetComponent<SetRenderQueue>().queue = val;
		BackCube.gameObject.GetComponent<SetRenderQueue>().UpdateQue(val);

		FrontCube.gameObject.GetComponent<SetRenderQueue>().queue = val;
		FrontCube.gameObject.GetComponent<SetRenderQueue>().UpdateQue(val);

		backTexture.gameObject.GetComponent<SetRenderQueue>().queue = val + 1;
		backTexture.gameObject.GetComponent<SetRenderQueue>().UpdateQue(val + 1);

		frontTexture.gameObject.GetComponent<SetRenderQueue>().queue = val + 1;
		frontTexture.gameObject.GetComponent<SetRenderQueue>().UpdateQue(val + 1);
	}
	/// <summary>
	/// Determines whether this instance has open room.
	/// </summary>
	/// <returns><c>true</c> if this instance has open room; otherwise, <c>false</c>.</returns>
	public bool HasOpenRoom()
    {
		// True as soon as one of the wall's rooms is in CreateWallPillar.OpenRooms.
		List<Room> roomsList = RoomsList();
		foreach(Room r in roomsList)
        {
			if (CreateWallPillar.OpenRooms.Contains(r))
				return true;
        }
		return false;
	}
	/// <summary>
	/// Shows the hide wall openings.
	/// </summary>
	/// <param name="showhide">If set to <c>true</c> showhide.</param>
	public void ShowHideWallOpenings(bool showhide)
    {
		// A destroyed opening compares equal to null in Unity; it is removed and i steps back so
		// the entry that slides into its slot is not skipped.
		for(int i=0;i< myWallOpenings.Count;i++)
        {
			WallOpening wallOpening = myWallOpenings[i];
			if (wallOpening == null)
			{
				myWallOpenings.Remove(wallOpening);
				i--;
			}
			else
				wallOpening.ShowHideDimensions(showhide);
		}
    }

	/// <summary>
	/// true puts the cubes on the transparent shader and sets the body, the cubes and the saved
	/// materials to the white grey level; false puts all three on the solid shader in black or grey
	/// per Wall2DColorBlack. The queues are refreshed either way.
	/// </summary>
	public void SetWallComponentMaterials(bool set)
    {
		Renderer frontCubeRenderer = FrontCube.GetComponent<Renderer>();
		Renderer backCubeRenderer = BackCube.GetComponent<Renderer>();
		Renderer mainWallMat = MainWall.GetComponent<Renderer>();
		if (set)
		{
			Color wallColor = new Color(wallComponentColorRGB / 255, wallComponentColorRGB / 255, wallComponentColorRGB / 255, 1f);

			frontCubeRenderer.material.shader = transparentShader;
			backCubeRenderer.material.shader = transparentShader;

			backCubeRenderer.material.color = wallColor;
			frontCubeRenderer.material.color = wallColor;
			mainWallMat.material.color = wallColor;
            mainwallmat.color = wallColor;
            backcubemat.color = wallColor;
            frontcubemat.color = wallColor;
        }

		else
		{
			frontCubeRenderer.material.shader = solidwallShader ;
			backCubeRenderer.material.shader = solidwallShader;
			mainWallMat.material.shader = solidwallShader;
			backCubeRenderer.material.color = ConfigStatics.Wall2DColorBlack ? Color.black : Color.grey;
			frontCubeRenderer.material.color = ConfigStatics.Wall2DColorBlack ? Color.black : Color.grey;
			mainWallMat.material.color = ConfigStatics.Wall2DColorBlack ? Color.black : Color.grey;
            mainwallmat.color = ConfigStatics.Wall2DColorBlack ? Color.black : Color.grey;
            backcubemat.color = ConfigStatics.Wall2DColorBlack ? Color.black : Color.grey;
            frontcubemat.color = ConfigStatics.Wall2DColorBlack ? Color.black : Color.grey;
        }

		FrontCube.GetComponent<SetRenderQueue>().UpdateCurrentQue();
		BackCube.GetComponent<SetRenderQueue>().UpdateCurrentQue();
		MainWall.GetComponent<SetRenderQueue>().UpdateCurrentQue();
    }

	/// <summary>
	/// Determines whether this instance is intersects others the specified currentPillar.
	/// </summary>
	/// <returns><c>true</c> if this instance is intersects others the specified currentPillar; otherwise, <c>false</c>.</returns>
	/// <param name="currentPillar">Current pillar.</param>
	public bool IntersectsOthers(Pillar currentPillar)
    {
		// Intersects this wall's line with each other wall's line in x and z, skipping parallel
		// pairs whose denominator is 0; m is the position along the other wall. This wall
		// (0,0)→(4,0) and another (2,−2)→(2,2) give denominator −16, m = −8 / −16 = 0.5 and the
		// point (2,0).
		List<Wall> walls = CreateWallPillar.GetAllWalls();
		foreach (Wall w in walls)
		{
			if (w == this)
			{
				continue;
			}
			Vector3 intersection;
			intersection = new Vector3();
			Vector3 posWallBack = w.wallBack.position;
			Vector3 posWallFront = w.wallFront.position;
			Vector3 posThisBack = wallBack.position;
			Vector3 posThisFront = wallFront.position;
			float denominator = (posThisFront.z - posThisBack.z) * (posWallFront.x - posWallBack.x) - (posThisFront.x - posThisBack.x) * (posWallFront.z - posWallBack.z);
			if (denominator == 0)
			    continue;

			float m = ((posThisFront.x - posThisBack.x) * (posWallBack.z - posThisBack.z) - (posThisFront.z - posThisBack.z) * (posWallBack.x - posThisBack.x)) / denominator;

			intersection.x = posWallBack.x + m * (posWallFront.x - posWallBack.x);
			intersection.z = posWallBack.z + m * (posWallFront.z - posWallBack.z);
			intersection.y = posWallBack.y;
			bool temp = PointOnLine(wallBack.position, wallFront.position, intersection);
			bool temp1 = PointOnLine(w.wallBack.position, w.wallFront.position, intersection);
			// A point inside both walls' boxes counts only when it differs from currentPillar in
			// both x and z and lies more than 0.5 away on x or z; in the example a currentPillar
			// at (0,0) shares z 0 and is not counted, while one at (5,5) with gaps 3 and 5 returns
			// true.
			if (temp && temp1)
			{
				if (intersection.x != currentPillar.transform.position.x)
				{
					if (intersection.z != currentPillar.transform.position.z)
					{
						Vector2 offset = GetOffset(intersection, currentPillar.transform.position);
						if (offset.x > 0.5f || offset.y > 0.5f)
							return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Tests only whether q lies inside the x–z box spanned by p and r, edges included;
	/// IntersectsOthers supplies collinearity by building q as a line intersection.
	/// </summary>
	public bool PointOnLine(Vector3 p, Vector3 r, Vector3 q)
	{
		// check if q within box formed by p - r
		if (q[0] <= max(p[0], r[0]) && q[0] >= min(p[0], r[0])  &&
			q[2] <= max(p[2], r[2]) && q[2] >= min(p[2], r[2] ) )
		{
			
			return true;
		}
		return false;
	}
	float max(float a, float b)
    {
		if (a > b)
			return a;
		return b;
    }
	float min(float a, float b)
	{
		if (a < b)
			return a;
		return b;
	}
	/// <summary>
	/// Absolute x and z gaps packed as (x, z) in a Vector2.
	/// </summary>
	private Vector2 GetOffset(Vector3 v3, Vector3 position) {
		Vector2 val = Vector2.zero;
		val.x = v3.x - position.x;
		val.x = Mathf.Abs(val.x);
		val.y = v3.z - position.z;
		val.y = Mathf.Abs(val.y);
		return val;
	}
    /// <summary>
    /// Reverses SetTransparentMaterial: the faces get back the material and texture held by their
    /// TextureTilingController and are retiled, the body and cubes get the saved materials, and the
    /// center-line products' cubes and masks are switched back on.
    /// </summary>
    public void ResetTransparentMaterial()
    {
		Renderer bt = backTexture.GetComponent<Renderer>();
		Renderer ft = frontTexture.GetComponent<Renderer>();

		TextureTilingController ttbt = backTexture.GetComponent<TextureTilingController>();
		TextureTilingController ttft = frontTexture.GetComponent<TextureTilingController>();

		bt.material = ttbt.thiswallMaterial;
		bt.material.mainTexture = ttbt.texture;

		ft.material = ttft.thiswallMaterial;
		ft.material.mainTexture = ttft.texture;
		ttft.UpdateTiling();
		ttbt.UpdateTiling();

		BackCube.GetComponent<Renderer>().material = backcubemat;
		FrontCube.GetComponent<Renderer>().material = frontcubemat;
		MainWall.GetComponent<Renderer>().material = mainwallmat;
		foreach (KeyValuePair<Product, List<GameObject>> item in cartProductsList)
		{
			foreach (GameObject go in item.Value)
			{
				if (go == null)
					continue;
				WallSnapping ws = go.GetComponent<WallSnapping>();
				if (ws.myCube == null)
					continue;
				ws.myCube.gameObject.SetActive(true);
				ws.mask.gameObject.SetActive(true);
            }
		}

	}
	/// <summary>
	/// Puts the one given material on all five parts and clears the main texture on the faces and
	/// cubes.
	/// </summary>
	public void SetTransparentMaterial(Material transMaterial)
	{
		backTexture.GetComponent<Renderer>().material = transMaterial;
		backTexture.GetComponent<Renderer>().material.mainTexture = null;
		frontTexture.GetComponent<Renderer>().material = transMaterial;
		frontTexture.GetComponent<Renderer>().material.mainTexture = null;

		MainWall.GetComponent<Renderer>().material = transMaterial;

		FrontCube.GetComponent<Renderer>().material = transMaterial;
		FrontCube.GetComponent<Renderer>().material.mainTexture = null;

		BackCube.GetComponent<Renderer>().material = transMaterial;
		BackCube.GetComponent<Renderer>().material.mainTexture = null;
	}

	/// <summary>
	/// Calls the wall size change.
	/// </summary>
	/// <param name="newWallSize">New wall size.</param>
	/// <param name="selectedDirection">Selected direction.</param>
	/// <param name="ifFromPopup">If set to <c>true</c> if from popup.</param>
	public void CallWallSizeChange(string newWallSize, string selectedDirection, bool ifFromPopup = false)
    {
        // Left and Right size a horizontal wall, Up and Down a vertical one; any other text does
        // nothing.
        switch (selectedDirection)
        {
            case "Left":
                ChangeWallSize(newWallSize, true, CreateWallPillar.Direction.Left,ifFromPopup);
                break;
            case "Right":
                ChangeWallSize(newWallSize, true, CreateWallPillar.Direction.Right,ifFromPopup);
                break;
            case "Up":
                ChangeWallSize(newWallSize, false, CreateWallPillar.Direction.Up,ifFromPopup);
                break;
            case "Down":
                ChangeWallSize(newWallSize, false, CreateWallPillar.Direction.Down,ifFromPopup);
                break;
        }
    }
	/// <summary>
	/// Gets the wall size difference.
	/// </summary>
	/// <returns>The wall size difference.</returns>
	public float GetWallSizeDifference()
    {
        //measurements from pillar.transform- not from wall dimensions

        string wallWidth = wallSize;
        // pillarTopillarWallSize minus wallSize, in metres or in feet with inches as twelfths:
        // "8.6" and "8'2" give 8.5 − 8.1667 = 0.333.
        float wallWidthFloat = 0;
        float wallSizeFloat = 0;
        if (productInfopannel.measurementUnit == "in")
        {
			string[] wallRealDimfloat = pillarTopillarWallSize.ToString().Split(".'".ToCharArray());
			string[] wallDimfloat = wallWidth.ToString().Split(".'".ToCharArray());
            float inches = float.Parse(wallRealDimfloat[0]);
            float feet = 0f;
            if (wallRealDimfloat.Length > 1)
            {
                feet = float.Parse(wallRealDimfloat[1]);
            }

            float inchW = float.Parse(wallDimfloat[0]);
            float feetW = 0f;
            if (wallDimfloat.Length > 1)
            {
                feetW = float.Parse(wallDimfloat[1]);
            }
            feet /= 12;
            feetW /= 12;
            wallWidthFloat = inchW + feetW;
            wallSizeFloat = inches + feet;
        }
        else
        {
            wallWidthFloat = float.Parse(wallWidth);
            wallSizeFloat = float.Parse(pillarTopillarWallSize);
        }
        float difference =wallSizeFloat - wallWidthFloat;
        return difference;
    }
	/// <summary>
	/// Actual wall measurement between the two pillars, used for the dimension labels
	/// </summary>
	/// <returns>The wall measurement.</returns>
	/// <param name="dimension">Dimension.</param>
    public string ActualWallMeasurement(GameObject dimension, out string dimension_float)
	{
        // Stores the pillar-to-pillar distance for WallResetMeasurement and hands back its label
        // text both as the return value and through dimension_float.
        WallDistance = Vector3.Distance(WallBack.transform.position, WallFront.transform.position);
        string wallSizeForLabel;
        wallSizeForLabel = WallResetMeasurement();
        dimension_float = wallSizeForLabel;
        return wallSizeForLabel;
    }

	/// <summary>
	/// Walks the hits nearest first and returns the first inner or outer cube hit on another wall
	/// that shares a pillar with this one, with fbool true; with none it returns the zero vector
	/// and false. Hits on this wall's own cubes are passed over.
	/// </summary>
	public Vector3 GetNewHitPos(Ray r, out bool fbool) {
		fbool = false;
		Vector3 v = Vector3.zero;
		Wall curW = this;
		RaycastHit[] r1s = Physics.RaycastAll (r, Mathf.Infinity).OrderBy(h=>h.distance).ToArray();
		foreach (RaycastHit r_1 in r1s) {
			if (r_1.collider.tag == "WallInnerCube" || r_1.collider.tag == "WallOuterCube") {
				if (r_1.collider.transform.root.GetComponent<Wall> () == curW) {
					continue;
				}
				if (curW.wallBack.GetComponent<Pillar> ().wallObj.Contains (r_1.collider.transform.root.GetComponent<Wall> ())) {
					v = r_1.point;
					fbool = true;
					break;
				} else if (curW.wallFront.GetComponent<Pillar> ().wallObj.Contains (r_1.collider.transform.root.GetComponent<Wall> ())) {
					v = r_1.point;
					fbool = true;
					break;
				}
			}
		}
		return v;
	}
	/// <summary>
	/// Where a pillar sits relative to this wall's ends, as isWallBetween classifies it.
	/// </summary>
	private enum POS {
		P1_WALLBACK = 0,
		P1_WALLFRONT = 1,
		P2_WALLBACK = 2,
		P2_WALLFRONT = 3,
		P1_P2_WALL = 4,
		P1_P2_NOTWALL = 5,
		P1_NOTWALL = 6,
		P2_NOTWALL = 7,
	};

	/// <summary>
	/// Resets the measurement.
	/// </summary>
	/// <returns>The measurement.</returns>
	public string WallResetMeasurement()
	{
        // mt example: WallDistance 10 gives 2.5, rounded half away from zero to three places,
        // split into "2" and "5" and padded to "2.500"; wallSize keeps "2.500" and the labels get
        // "2.500 m". Digits past the third are cut before padding.
        sbuilderWallSize.Remove(0,sbuilderWallSize.Length) ;
        float tmp = WallDistance / GRID_SPACING;
        if (productInfopannel.measurementUnit == "mt")
        {
            string s = System.Math.Round((double)tmp, 3, MidpointRounding.AwayFromZero).ToString();
            string[] itemArray = s.Split(new char[] { '.' });
            string firstpart = "000";
            if(itemArray.Length>1)
            {
                firstpart = itemArray[1];
                firstpart = firstpart.Substring(0, firstpart.Length > 3 ? 3 : firstpart.Length);
            }
            sbuilderWallSize.Append(itemArray[0]).Append(".").Append(firstpart.PadRight(3, '0'));
            wallSize = sbuilderWallSize.ToString();//3D
            sbuilderWallSize.Append(" m");
            string txtMeasurement = sbuilderWallSize.ToString();
            DimensionsLeft.GetComponent<TextMesh>().text = txtMeasurement;
            lineSize = txtMeasurement;
            WallCenterMeasureDisplay.GetComponent<TextMesh>().text = txtMeasurement;
        }
        else if(productInfopannel.measurementUnit == "in")
        {
            // in example: 2.5 × 3.28084 = 8.2021 is not rounded first here, so 0.2021 × 12 = 2.43
            // rounds down to 2; wallSize, first set to the raw number, is overwritten with "8'2"
            // and the labels get 8'2".
            float inches = tmp * 3.28084f;
            float roundedINS = ((inches * 100) / 100);
            string[] subS = roundedINS.ToString(System.Globalization.CultureInfo.InvariantCulture).Split(new char[] { '.' });

            int ft = 0;
            wallSize = roundedINS.ToString();
            if (subS.Length > 1)
            {
                float vf = ((roundedINS % 1) * 12f);
                float quotient = vf % 1;
                if (quotient <= 0.5f)
                {
                    ft = Mathf.FloorToInt(vf);
                }
                else
                {
                    ft = Mathf.CeilToInt(vf);
                }
                if (ft == 12)
                {
                    subS[0] = (int.Parse(subS[0]) + 1).ToString();
                    ft = 0;
                }
            }
            string ftString = ft.ToString();
            sbuilderWallSize.Remove(0, sbuilderWallSize.Length);
            sbuilderWallSize.Append(subS[0]).Append("'").Append(ftString);
            string txtMeasurement = sbuilderWallSize.ToString();
            wallSize = txtMeasurement;
            sbuilderWallSize.Append("\"");
            txtMeasurement = sbuilderWallSize.ToString();
            DimensionsLeft.GetComponent<TextMesh>().text = txtMeasurement;
            WallCenterMeasureDisplay.GetComponent<TextMesh>().text = txtMeasurement;
            lineSize = txtMeasurement;
        }
        // Returns lineSize; for a unit other than mt or in it still holds the previous call's
        // text.
        return lineSize;
    }
}
