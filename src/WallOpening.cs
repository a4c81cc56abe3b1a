/*
 * Manages one wall opening made of two draggable end markers (back and front) and a scaled
 * hierarchy that draws the cut. setWallComponents wires up the child hierarchy and a floating
 * length label when the object wakes. Code that moves an end calls rotateWallFinal, which turns
 * the back-to-front vector into a yaw and a length on frontScale and then refreshes the label.
 * MoveWall, ChangewallOpeningSize and SetParentWall reposition the ends and then rerun that same
 * rotate and label path. The static drag, hover and posY fields are shared by every opening.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class WallOpening : MonoBehaviour
{
	public GameObject DimensionsLeft;
	public Transform back;
	public Transform front;
	public Transform backScale;
	public Transform frontScale;

	public static bool isDragging;
	/// <summary>
	/// Sentinel value: setWallComponents replaces it once, on the first opening set up, and every
	/// later opening then reuses the stored height.
	/// </summary>
	public static float posY = -9.999999e+06f;
	public static bool isJustWallSplitted;

	//Grid variables
	const float GRID_SPACING = 4f;
	//
	public string wallOpeningName;
	public Wall myParentWall;
	public bool isProductOpening = false;

	public Transform left;
	public Transform right;
	public Transform topScale;
	public Transform mainwallOpening;
	public Transform BackCubeScale;
	public Transform FrontCubeScale;
	public Transform BackCube;
	public Transform FrontCube;
	RaycastHit hit;
	Vector3 forward;
	Vector3 screenPoint;
	Vector3 frontScalePos;

	public static bool  isMouseOver;
	Vector3 offset;
	Vector3 offsetMousePos;
	public Material backcubemat;
	public Material frontcubemat;


	public int fwdAxis = 0;
	string posLR;


	public float wallOpeningSize;
	private const float PI = 3.142f;


	// Since our WallOpeningTool is dynamic, we should declare variables using MonoBehaviour's Awake().
	// Awake is called when the script instance is being loaded.
	void Awake ()
	{
		// Runs before back and front are assigned from outside, so nothing called here may rely on
		// the two ends.
		transform.position = new Vector3(0,-0.13f,0);
		Initialize();
		setWallComponents ();
	}

	void Initialize()
	{
		fwdAxis = 0;
		posLR = "left";
		forward = Vector3.zero;
	}

	void Start ()
	{
	}

	void Update ()
	{
	}

	/// <summary>
	/// Moves frontScale or backScale to pos on the XZ plane while keeping this object's height.
	/// </summary>
	public void setObjectPosition (Vector3 pos, bool frontS)
	{
		if (frontS) {
			frontScale.position = new Vector3 (pos.x, transform.position.y, pos.z);
		} else {
			backScale.position = new Vector3 (pos.x, transform.position.y, pos.z);
		}
	}

	/// <summary>
	/// Chooses the opening's run axis: X (fwdAxis 0, forward = back.right) or Z (fwdAxis 2, forward
	/// = back.forward). posLR records whether front lies on the lower side of back along that axis,
	/// and rotateWallFinal later uses it to remap quadrants.
	/// </summary>
	public void setAxis (bool foundfwd0)
	{
		if (foundfwd0) {
			forward = back.right;
			fwdAxis = 0;
			if (front.position.x < back.position.x) {
				posLR = "leftX";
			} else {
				posLR = "rightX";
			}
		} else {
			forward = back.forward;
			fwdAxis = 2;
			if (front.position.z < back.position.z) {
				posLR = "leftZ";
			} else {
				posLR = "rightZ";
			}
		}
	}

	/// <summary>
	/// Returns true if a ray from origin, cast along direction or its reverse, hits any collider
	/// whose name equals mainwallOpening's name.
	/// </summary>
	bool collidesAt (Vector3 origin, Vector3 direction)
	{
		RaycastHit[] hits = Physics.RaycastAll (origin, direction);
		bool foundfwd = false;
		for (int i = 0; i < hits.Length; i++) {	
			if (hits [i].collider.name == mainwallOpening.name) {
				foundfwd = true;
				break;
			}
		}
		if (!foundfwd) {	
			hits = Physics.RaycastAll (origin, -direction);
			for (int i = 0; i < hits.Length; i++) {
				if (hits [i].collider.name == mainwallOpening.name) {	
					foundfwd = true;
					break;
				}
			}
		}
		return foundfwd;
	}

	/// <summary>
	/// Casts only along back.right; a hit selects the X axis in setAxis, and a miss selects Z.
	/// </summary>
	public void setForwardAxis ()
	{	
		
		Vector3[]  forwardstemp = new Vector3[3] {Vector3.zero,Vector3.zero,Vector3.zero};
		forwardstemp [0] = back.right;
		forwardstemp [1] = back.forward;
		forwardstemp [2] = back.up;

		//Finding if wallOpening's back is touching any another wallOpening's back , if yes then set orientation left/right otherwise top/bottom
		Vector3 origin;
		bool foundfwd = false;
		origin = back.position;
		foundfwd = collidesAt (origin, forwardstemp [0]);

		setAxis (foundfwd);
	}

	float calcSideLength (Vector3 posA, Vector3 posB)
	{
		float sqr = Mathf.Sqrt (Mathf.Pow (posA.x - posB.x, 2) + Mathf.Pow (posA.y - posB.y, 2) + Mathf.Pow (posA.z - posB.z, 2));
		return sqr;
	}

	float sqr (float a)
	{
		return Mathf.Pow(a, 2);
	}

	/// <summary>
	/// Computes the yaw and length of the opening from the back and front ends. thirdAxis is the
	/// corner of a right triangle whose legs follow the world axes.
	/// </summary>
	public void rotateWallFinal ()
	{
		
		Vector3 thirdAxis;

		if (fwdAxis == 0) //left/right wallOpening
			thirdAxis = new Vector3 (front.position.x, front.position.y, back.position.z);

		else//top/down orientation
			thirdAxis = new Vector3 (back.position.x, front.position.y, front.position.z);

		Vector3 origin = back.position;
		Vector3 pos = front.position;

		// Quadrant of front relative to back; posLR then remaps it before the final angle is
		// picked.
		int quad = findQuad (pos, origin, fwdAxis);

		//calculate length of triangle sides
		float sideA = calcSideLength (thirdAxis, origin);
		// Example, fwdAxis 0, back (0,0,0), front (3,0,4): thirdAxis (3,0,0), sideA 3, sideC 5,
		// hypotenuse 4; Acos(3/5) is about 53.13 degrees.
		float sideC = calcSideLength (origin, pos);
		float hypotenuse = calcSideLength (thirdAxis, pos);

		float[] rotations = new float[3] {0, 0, 0};


		if (fwdAxis == 2) {
			rotations [1] = Mathf.Acos (sideA / sideC);
			rotations [1] = rotations [1] * 180 / Mathf.PI;
			if (Mathf.Sign (rotations [1]) < -1)//for quadrant 3rd
				rotations [1] = 360 - Mathf.Abs (rotations [1]);
		} else {
			rotations [1] = Mathf.Acos (sideA / sideC);
			rotations [1] = rotations [1] * 180 / Mathf.PI;
			if (Mathf.Sign (rotations [1]) < -1)//for quadrant 3rd
				rotations [1] = 360 - Mathf.Abs (rotations [1]);
		}
		// rightZ and leftZ swap quadrants 2 and 3, leftX swaps 1 with 3 and 2 with 4, and rightX
		// leaves the quadrant as it is.
		if (posLR == "rightZ") {
			switch (quad) {
			case 1:
				break;
			case 2:
				quad = 3;
				break;
			case 3:
				quad = 2;
				break;
			case 4:
				break;
			}
		}
		if (posLR == "rightX") {
			switch (quad) {
			case 1:
				break;
			case 2:
				break;
			case 3:
				break;
			case 4:
				break;
			}
		}
		if (posLR == "leftZ") {
			switch (quad) {
			case 1:
				break;
			case 2:
				quad = 3; 
				break;
			case 3:
				quad = 2;
				break;
			case 4:
				break;
			}
		}
		if (posLR == "leftX") {
			switch (quad) {
			case 1:
				quad = 3;
				break;
			case 2:
				quad = 4;
				break;
			case 3:
				quad = 1;
				break;
			case 4:
				quad = 2;
				break;
			}
		}



	
		// Turns the base angle a into a full-circle angle: quad 2 gives 180-a, quad 3 gives a-180,
		// and quad 4 gives 360-a. Quad 0 leaves a unchanged.
		switch (quad) {
		case 1:
			rotations [1] = rotations [1];
			break;
		case 2:
			rotations [1] = 180 - rotations [1]; 

			break;
		case 3:
			rotations [1] = rotations [1] - 180;
			break;
		case 4:
			rotations [1] = 360 - rotations [1];
			break;

		} //switchend

		if (fwdAxis == 0) {
			rotations [1] = -rotations [1];
		}

		if (quad == 2 || quad == 3) {//Logic : for top/down Left side wallOpening is considered , for bottom left and top right Right wallOpening is considered          
			if (fwdAxis == 2) {
				rotations [1] = -rotations [1];
			}
		}
		//If front wallOpening and back wall Opening are on same position we cannot calulate rotations hence set rotation as 0
		if (sideA == 0 && sideC == 0 && hypotenuse == 0)
		{
			rotations[1] = 0;
		}
		frontScale.localEulerAngles = new Vector3 (0, rotations [1], 0);
		// Writes hypotenuse only into the scale component(s) picked out by forward; the other
		// components keep their old values.
		frontScale.localScale = setForwardPos (frontScale.localScale, hypotenuse * Vector3.one, forward);
		frontScale.position = new Vector3 (front.position.x, frontScale.position.y, front.position.z);
		backScale.position = new Vector3 (back.position.x, backScale.position.y, back.position.z);


		SetDimensionTextMeshes();
	}

	/// <summary>
	/// Later tests overwrite earlier ones, so points on a boundary take the last match; pos equal
	/// to origin gives 4 on either axis. Any Axis other than 0 or 2 returns 0.
	/// </summary>
	int findQuad (Vector3 pos, Vector3 origin, int Axis)
	{
		int quad = 0;
		if (Axis == 0) {
			if (pos.x >= origin.x && pos.z >= origin.z)
				quad = 1;
			if (pos.x <= origin.x && pos.z >= origin.z)
				quad = 2;
			if (pos.x <= origin.x && pos.z <= origin.z)
				quad = 3;
			if (pos.x >= origin.x && pos.z <= origin.z)
				quad = 4;
		} else if (Axis == 2) {
			if (pos.z >= origin.z && pos.x >= origin.x)	//movement forward
				quad = 1;
			if (pos.z <= origin.z && pos.x >= origin.x) //movement forward
				quad = 2;
			if (pos.z <= origin.z && pos.x <= origin.x) //movement forward
				quad = 3;
			if (pos.z >= origin.z && pos.x <= origin.x) //movement forward
				quad = 4;
		}
		return quad;
	}

	/// <summary>
	/// Per component: new*forward + old*(1-forward). For forward (1,0,0), old (2,3,5) and new
	/// (7,7,7), the result is (7,3,5).
	/// </summary>
	public Vector3 setForwardPos (Vector3 old, Vector3 newfwdAxis, Vector3 forward)
	{
		Vector3 temp1 = Vector3.Scale (newfwdAxis, forward);
		Vector3 temp2 = Vector3.one - forward;
		Vector3 temp3 = Vector3.Scale (old, temp2);
		Vector3 final = temp1 + temp3;
		return final;
	}

	/// <summary>
	/// Walks a fixed child chain (front_scale, back_scale, top_scale, left, right, wallOpening). A
	/// missing name makes Find return null, and the next line throws.
	/// </summary>
	public void setWallComponents ()
	{
		frontScale = transform.Find("front_scale").transform;
		backScale = frontScale.Find("back_scale").transform;
		topScale = backScale.Find("top_scale").transform;
		left = topScale.Find("left").transform;
		right = left.Find("right").transform;
		mainwallOpening = right.Find("wallOpening").transform;
		mainwallOpening.gameObject.AddComponent<MainWallOpening>();
		mainwallOpening.GetComponent<MainWallOpening>().myParentwallOpening = this;
		mainwallOpening.gameObject.AddComponent<boundingBox>();
		mainwallOpening.gameObject.GetComponent<boundingBox>().lineMaterial = ActivateTools.staticObjCreater.GetComponent<createDragetitems>().boundingLineMat;
		// The bounding box is added switched off, so the outline stays hidden until something
		// enables it.
		mainwallOpening.gameObject.GetComponent<boundingBox>().enabled = false;
		mainwallOpening.gameObject.AddComponent<WallOpeningSnapping>();

		if(posY == -9.999999e+06f)
		{
			posY = topScale.position.y-1.49186f;
		}

		BackCubeScale = mainwallOpening.Find ("LeftCube").transform;
		FrontCubeScale = mainwallOpening.Find ("RightCube").transform;
		BackCube =  BackCubeScale.Find ("BackCube").transform;
		FrontCube =  FrontCubeScale.Find ("FrontCube").transform;
		// Argument 1 makes a new label instance for this opening.
		SetDimensionTextMeshes(1);
	}

	/// <summary>
	/// Shows the back-to-front distance in the label. The division by 4 treats 4 world units as one
	/// metre, matching the size*4 used in ChangewallOpeningSize.
	/// </summary>
	public void resetMeasurement()
	{
		if(back != null || front != null)
		{
			// Distance in metter.
			float dist = Vector3.Distance(back.transform.position,front.transform.position);
			float wallOpeningLength = dist/4;

			if(productInfopannel.measurementUnit == "mt")
			{
				// Metric example: a distance of 10 gives 2.5, the string "2.5", and the label
				// "2.500m". Decimals are cut or padded to three places.
				string result = System.Math.Round (wallOpeningLength, 3, MidpointRounding.AwayFromZero).ToString(System.Globalization.CultureInfo.InvariantCulture);
				string[] splitResult = result.Split('.');
				string last = "000";
				if(splitResult.Length > 1)
				{
					last = splitResult[1];
					last = last.Substring(0, (last.Length > 3)?3:last.Length);
				}
				DimensionsLeft.GetComponent<TextMesh>().text = splitResult[0]+"."+last.PadRight(3,'0')+"m";
				DimensionsLeft.GetComponent<TextMesh>().text = splitResult[0]+"."+last.PadRight(3,'0')+"m";
			}else if(productInfopannel.measurementUnit == "in")
			{
				// Converts to decimal feet. Example: 2.5 m gives 8.2021 ft, inch1 = 0.2021*12 ≈
				// 2.43, which rounds down to 2 and shows 8'2".
				float wallOpeningLengthInMeasurement = wallOpeningLength*3.28084f;
				float newWallOpeningLengthInMeasurement = wallOpeningLengthInMeasurement*100/100;
				string temp = newWallOpeningLengthInMeasurement.ToString(System.Globalization.CultureInfo.InvariantCulture);
				string[] tempSplit =  temp.Split('.');
				
				int inch = 0;
				if(tempSplit.Length>1)
				{
					var inch1 = (newWallOpeningLengthInMeasurement%1)*12;
					var inch2 = inch1%1;
					
					if(inch2<=0.5f)
					{
						inch = Mathf.FloorToInt(inch1);
					}else{
						inch = Mathf.CeilToInt(inch1);
					}
					
					// When rounding gives 12 inches, the feet part goes up by one and the inches
					// go back to 0.
					if(inch == 12)
					{
						tempSplit[0] = (int.Parse(tempSplit[0])+1).ToString();
						inch = 0;
					}
				}
				DimensionsLeft.GetComponent<TextMesh>().text = tempSplit[0]+"'"+inch.ToString()+"\"";
			}
		}
	}

	/// <summary>
	/// Pass 1 only when no label exists yet; 0 reuses the current label. The label is hidden
	/// afterwards if dimensions are turned off in settings.
	/// </summary>
	public void SetDimensionTextMeshes(int i = 0)
	{
		if(i == 1)
		{
			DimensionsLeft = Instantiate(Resources.Load("Dimensions", typeof(GameObject))) as GameObject;
		}
		SetDimensionTextMeshPosition();
		resetMeasurement();
		if (!SettingsMenu.dimensionsOn)	
			ShowHideDimensions(false);
	}

	public void SetDimensionTextMeshPosition()
	{
		if(DimensionsLeft == null)
		{

			DimensionsLeft = Instantiate(Resources.Load("Dimensions", typeof(GameObject))) as GameObject;
		}
			SetDimensionText();
	}

	private void SetDimensionText()
	{
		Transform scalerTransform = DimensionsLeft.transform.Find("DepthMask");
		// Sizes DepthMask to the text width plus 0.5, then deactivates it.
		scalerTransform.localScale = new Vector3(scalerTransform.localScale.x, DimensionsLeft.GetComponent<TextMesh>().GetComponent<Renderer>().bounds.size.x + .5f, scalerTransform.localScale.z);
		scalerTransform.gameObject.SetActive(false);

		Vector3 midpoint = Midpoint();
		// NearestPoint divides by the opening's length, so two ends at the same spot give NaN; the
		// label is then placed at the origin.
		if(float.IsNaN(midpoint.x) || float.IsNaN(midpoint.z))
		{
			midpoint = Vector3.zero;
			DimensionsLeft.transform.position = new Vector3(midpoint.x, 0, midpoint.z);
		}else
		{
			DimensionsLeft.transform.position = new Vector3(midpoint.x, 0, midpoint.z);
		}
		Vector3 fRot = frontScale.transform.localEulerAngles;
		// Keeps the label's yaw within 0 to 180. Example: a wall yaw of 300 gives 390, then |120 -
		// 90| = 30. A yaw of 120 gives 210, minus 180 = 30.
		float newAngle =  fRot.y + 90;
		if (fRot.y > 270)
		{
			newAngle = Mathf.Abs(Mathf.Abs(270 - newAngle) - 90);
		}
		else if (newAngle > 180)
		{
			newAngle -=180;
		}
		DimensionsLeft.transform.localEulerAngles = new Vector3 (90, newAngle, 0);
		ScaleDimensions(cameraZoom.scaleDimensionFactor);
	}

	/// <summary>
	/// Unity runs Destroy at the end of the frame, so the ends and this component can still be used
	/// in the RemoveWallOpening call that follows.
	/// </summary>
	public void DestroyWallOpening()
	{
		WallOpeningTool.wallOpenings.Remove(this);

		WallOpeningEnd.isDragging = false;
		isDragging = false;
		isMouseOver = false;
		WallOpeningEnd.isMouseOver = false;
		Destroy (gameObject);
		Destroy (DimensionsLeft);
		Destroy (back.gameObject);
		Destroy (front.gameObject);
		myParentWall.RemoveWallOpening(this);
	}

	/// <summary>
	/// Moves both ends so the point on the opening nearest pos lands on pos, keeping the length.
	/// Example: back (0,0,0), front (8,0,0), pos (3,0,1): n is (3,0,0), so the ends become (0,0,1)
	/// and (8,0,1).
	/// </summary>
	public void MoveWall(Vector3 pos)
	{
		Vector3 n = NearestPoint(pos);
		Vector3 startPoint = back.position;
		Vector3 endPoint = front.position;
		Vector3 diffS = n - startPoint;
		Vector3 diffE = endPoint - n;
		Vector3 finalstartPoint = (pos) - diffS; 
		Vector3 finalendPoint = (pos) + diffE;

		ConfigStatics.PrintIt("this forward: " + mainwallOpening.forward);

		bool horizontal;
		bool validSize = IsWallSizeAccepted(out horizontal);
		
		back.position = new Vector3(finalstartPoint.x, back.position.y, finalstartPoint.z);
		front.position = new Vector3(finalendPoint.x, front.position.y, finalendPoint.z);
		
		setObjectPosition (front.position, true);	

		front.GetComponent<WallOpeningEnd> ().rotate ();
	}

	/// <summary>
	/// Projects pnt onto the back-to-front segment. t is the fraction along the segment, clamped to
	/// 0..1, so points past either end snap to that end.
	/// </summary>
	public Vector3 NearestPoint (Vector3 pnt)
	{
		Vector3 startPoint = back.position;
		Vector3 endPoint = front.position;

		Vector3 line = endPoint - startPoint;
		Vector3 rp = pnt - startPoint;
		float lineLength = line.magnitude;
		Vector3 linev = line / lineLength;
		Vector3 rpv = rp * (1f / lineLength);


		float t = Vector3.Dot (linev, rpv);

		if (t < 0)	t = 0;
		else if (t > 1)		t = 1;    

		Vector3 d = line * t;
		d += startPoint;

		return d;
	}

	private Vector3 Vector(Vector3 startPos, Vector3 endPos)
	{
		return new Vector3 (endPos.x - startPos.x, endPos.y - startPos.y, endPos.z - startPos.z);
	}

	public Vector3 Midpoint()
	{
		if(back == null || front == null)
		{
			return Vector3.zero;
		}
		Vector3 mid = (back.position + front.position) * 0.5f;
		mid = NearestPoint(mid);
		return mid;
	}

	/// <summary>
	/// True when the ends share x within 0.01 (horizontal set to true) or share z within 0.01
	/// (horizontal false). Otherwise false.
	/// </summary>
	public bool IsWallSizeAccepted(out bool horizontal)
	{
		horizontal = false;
		float tolerance = 0.01f;
		if (back.position.x == front.position.x || Mathf.Abs(back.position.x - front.position.x) <= tolerance)
		{
			horizontal = true;
			return true;
		}
		if (back.position.z == front.position.z || Mathf.Abs(back.position.z - front.position.z) <= tolerance)
		{
			horizontal = false;
			return true;
		}
		return false;
	}

	public WallOpeningEnd wallOpeningEnd()
	{
		return front.GetComponent<WallOpeningEnd>();
	}

	/// <summary>
	/// Both end markers take frontScale's yaw minus 90, so call this after rotateWallFinal has set
	/// that yaw.
	/// </summary>
	public void rotateEnds()
	{
		back.localEulerAngles = frontScale.localEulerAngles - new Vector3(0, 90, 0);
		front.localEulerAngles = frontScale.localEulerAngles - new Vector3(0, 90, 0);
	}

	/// <summary>
	/// Slides front along the back-to-front direction so the length becomes size*4 world units.
	/// Example: size 2 places front 8 units from back.
	/// </summary>
	public void ChangewallOpeningSize(float size)
	{
		WallOpeningEnd end = front.GetComponent<WallOpeningEnd>();
		end.transform.position = (end.transform.position - back.position).normalized * size * 4 + back.position;
		end.rotate();
	}

	public void ChangewallOpeningSizeFromSnap(float size)
	{
		WallOpeningEnd end = front.GetComponent<WallOpeningEnd>();
		if (productInfopannel.measurementUnit == "in")
		{
			// In feet mode the size is converted to metres (1 ft = 0.3048 m) before the ×4
			// scaling.
			size *= 0.3048f;
		}
		end.transform.position = (end.transform.position - back.position).normalized * size * 4 + back.position;
		end.rotate();
	}

	public void ScaleDimensions(Vector3 scaleFactor)
	{
		DimensionsLeft.transform.localScale = scaleFactor;
	}

	/// <summary>
	/// Places the opening on wall thisW around the point offset projected onto the wall. The move
	/// is skipped, leaving everything unchanged, if the result would break the end-distance or
	/// length rules below.
	/// </summary>
	public void SetParentWall(Wall thisW, Vector3 offset, bool callfromdetect = false)
	{
		if (callfromdetect)
		{
			offset += mainwallOpening.GetComponent<WallOpeningSnapping>().offset;
		}
		float openingLength = Vector3.Distance(front.position, back.position);
		Vector3 frontPoint = thisW.NearestPoint(offset);
		if (callfromdetect)
		{
			// When called from detection, this shifts front by half the opening length so the
			// projected point ends up at the opening's centre.
			frontPoint += thisW.FrontScale.transform.forward.normalized * (openingLength / 2);
		}
		Vector3 backPoint = frontPoint - thisW.FrontScale.transform.forward.normalized * openingLength;

		// Keep the opening's ends away from the wall's ends
		float minEndDistance = 0.1f;
		if (!isProductOpening)
		{
			if (Vector3.Distance(frontPoint, thisW.wallBack.position) < minEndDistance
				|| Vector3.Distance(frontPoint, thisW.wallFront.position) < minEndDistance
				|| Vector3.Distance(backPoint, thisW.wallBack.position) < minEndDistance
				|| Vector3.Distance(backPoint, thisW.wallFront.position) < minEndDistance)
			{
				return;
			}
		}

		float frontToWallBack = Vector3.Distance(frontPoint, thisW.wallBack.position);
		float frontToWallFront = Vector3.Distance(frontPoint, thisW.wallFront.position);
		float backToWallBack = Vector3.Distance(backPoint, thisW.wallBack.position);
		float backToWallFront = Vector3.Distance(backPoint, thisW.wallFront.position);
		// For each end, takes its distance to the farther wall end. If that distance is less than
		// the opening length or more than the wall length, the end would lie off the wall.
		float frontMax = Mathf.Max(frontToWallBack, frontToWallFront);
		float backMax = Mathf.Max(backToWallBack, backToWallFront);
		float wallLength = Vector3.Distance(thisW.wallBack.position, thisW.wallFront.position);
		if (frontMax < openingLength || backMax < openingLength || frontMax > wallLength || backMax > wallLength)
		{
			return;
		}

		// Moves this opening between the two walls' lists only when the wall actually changes.
		if (thisW != myParentWall)
		{
			myParentWall.RemoveWallOpening(this);
			myParentWall = thisW;
			myParentWall.AddWallOpening(this);
		}
		front.position = frontPoint;
		back.position = front.position - thisW.FrontScale.transform.forward.normalized * openingLength;
		rotateWallFinal();
		SetDimensionTextMeshes(0);
		float backThickness = myParentWall.BackCubeScale.transform.localScale.x;
		float frontThickness = myParentWall.FrontCubeScale.transform.localScale.x;
		// Applies the parent wall's current back and front thickness to its openings, the front
		// one negated.
		myParentWall.SetWallOpeningsThickness(backThickness, -frontThickness);
	}

	public void ShowHideDimensions(bool showhide)
	{
		// Product openings never show a label, whatever showhide says.
		if (isProductOpening)
		{
			DimensionsLeft.SetActive(false);
		}
		else
		{
			DimensionsLeft.SetActive(showhide);
		}
	}

	public bool isPlaceableOn(Wall thisW)
	{
		// Compares only the z scales of the wall's FrontScale and this opening's frontScale.
		if (thisW.FrontScale.localScale.z > frontScale.localScale.z)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Copies the parent wall's front and back textures onto the matching cubes, switches their
	/// shader and refreshes tiling. Each side is skipped on its own when its texture is null.
	/// </summary>
	public void SetTexture()
	{
		Transform frontCube = FrontCube;
		Texture tex = myParentWall.frontTextureMat;
		if (tex != null)
		{
			frontCube.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
			frontCube.GetComponent<Renderer>().material.shader = Shader.Find("tk2d/SolidVertexColor");
			frontCube.GetComponent<TextureTilingController>().texture = tex;
			frontCube.GetComponent<TextureTilingController>().UpdateTiling();
		}
		Transform backCube = BackCube;
		tex = myParentWall.backTextureMat;
		if (tex != null)
		{
			backCube.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
			backCube.GetComponent<Renderer>().material.shader = Shader.Find("tk2d/SolidVertexColor");
			backCube.GetComponent<TextureTilingController>().texture = tex;
			backCube.GetComponent<TextureTilingController>().UpdateTiling();
		}
	}
}
