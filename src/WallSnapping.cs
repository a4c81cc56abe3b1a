/*
 * Snaps a dragged product onto walls and sizes the wall openings it cuts. A press
 * (OnMouseDownFunction) caches the camera, the product's screen depth and cursor offset, the probe
 * transform wallSnapCube and a temporary pivot. Each drag step (OnMouseDragFunction) turns the
 * cursor, or a given point, into curPosition and moves wallSnapCube there. It then asks the probe
 * for the closest object, registers the product with that wall, raycasts from the product toward
 * the wall's pillar line and passes the hit to PerformSnapping, which chooses centre-line or face
 * placement. The snap state (snappingOnWall, onTheWall, nearestpoint, shouldMove,
 * lastOnwallPlacement, faceIndex) lives in fields these steps share, so Initialize and a press
 * must come before any drag. Face lookup projects wall triangles through a camera under
 * wallSnapCube and tests them with a barycentric check.
 */
using System.Collections.Generic;
using AutoTiling;
using weltaNor;
using UnityEngine;

/// <summary>
/// Expects dragSceneItems, a Renderer (a MeshRenderer in most methods) and a MeshFilter on the same
/// GameObject, and usually an LE_Object whose edit handle is kept on the product; most of these are
/// fetched with GetComponent at the point of use.
/// </summary>
public class WallSnapping : MonoBehaviour
{
    /// <summary>
    /// Screen-space position of the product at the press; its z is reused as the depth when later
    /// cursor positions are turned back into world points.
    /// </summary>
    private Vector3 screenPoint;
    private Vector3 curScreenPoint;
    private Vector3 curPosition;
    /// <summary>
    /// World-space gap between the product and the cursor at the press, added back while dragging
    /// so the product keeps its grab point instead of jumping to the cursor.
    /// </summary>
    private Vector3 offset;
    private Vector3 scanPos;
    private Camera myCamera;
    /// <summary>
    /// Point on the hit wall face where the product's back should sit, worked out in
    /// PerformSnapping and read by SetWallFaceSnap and the clamp range checks.
    /// </summary>
    private Vector3 nearestpoint;
    public Product thisProduct;
    public Wall_New snappingOnWall;
    /// <summary>
    /// Set true when a wall hit leads to a centre-line or face snap, and set false by
    /// DoNotTouchTheObj when the drag ray finds no Wall-tagged collider.
    /// </summary>
    public bool shouldMove = false;
    /// <summary>
    /// Product position recorded after every snap placement.
    /// </summary>
    public Vector3 lastOnwallPlacement;
    public dragSceneItems dragsceneScript;
    tk2dClippedSprite thisSprite;
    public WallOpening mask;
    public WallOpening myCube;
    /// <summary>
    /// Transform of the collider used for face snapping; SetWallFaceSnap keeps the first
    /// Wall-tagged one and PlaceObjectOnWallFace reads its tag.
    /// </summary>
    public Transform lastSideWall;
    private productInfopannel productInfoScript;
    List<Material> toChangeWallMats = new List<Material>();
    private Transform parentSprite;
    /// <summary>
    /// Probe moved under the cursor during a drag: its WallSnapCube finds the closest wall, its
    /// rays measure wall distances and its child camera projects wall triangles to the screen.
    /// Taken from productInfopannel on each press.
    /// </summary>
    public Transform wallSnapCube;
    /// <summary>
    /// Level-editor object whose m_editHandle is moved to the product after each placement so the
    /// handle follows it.
    /// </summary>
    private LE_Object TransformGizmoObject;
    private float offsetY = -0.65974f;
    public tk2dUIDropDownMenu portableDropDown, portableDropUp;
    /// <summary>
    /// Average normal of the face picked last by SetSelectedTrianglesFor; static, so one value is
    /// shared by every instance.
    /// </summary>
    public static Vector3 currentSelectedTriangleNormal;
    /// <summary>
    /// Product position at the start of SetObjRotation.
    /// </summary>
    private Vector3 lastPos;

    /// <summary>
    /// Caches the LE_Object if the object has one; SetObjandWallSnapPosition fetches it later when
    /// it is still missing.
    /// </summary>
    private void Start()
    {
        if (GetComponent<LE_Object>() != null)
        {
            TransformGizmoObject = GetComponent<LE_Object>() ;
        }
    }

    private void Update()
    {
        
    }

    /// <summary>
    /// Captures everything a drag needs: the pivot object, the info panel and its snap probe, the
    /// product data, the camera, the product's screen depth and the grab offset. Does nothing in
    /// the "3D" camera mode, so no state is refreshed there. Example: product at (2,1,0) and cursor
    /// mapping to (2.3,1,0) at the same depth give offset (-0.3,0,0), so later cursor points plus
    /// this offset put the product back under the same spot of the cursor.
    /// </summary>
    public void OnMouseDownFunction()
    {
        if (DrawLine76.currentCameraMode == "3D")
        {
            return;
        }

        // The pivot is made once and reused by later presses; it starts at the product offset by
        // its bounds extents on x and y.
        if (TempParentOBj == null)
        {
            TempParentOBj = new GameObject("tempObj");
            Vector3 extentTemp = GetComponent<MeshRenderer>().bounds.extents;
            TempParentOBj.transform.position = transform.position + new Vector3(extentTemp.x, extentTemp.y, 0f);
        }
        // The panel is looked up once from the GUI camera, but wallSnapCube is re-read from it on
        // every press.
        if (productInfoScript == null)
        {
            productInfoScript = mousePointer.guiCamera.GetComponent<productInfopannel>();
            wallSnapCube = productInfoScript.wallSnapCube;
        }
        else
        {
            wallSnapCube = productInfoScript.wallSnapCube;
        }
        if(thisProduct == null)
        {
            thisProduct = GetComponent<dragSceneItems>().thisProduct;
        }
        myCamera = mousePointer.newGlobalCam;
        scanPos = transform.position;
        screenPoint = myCamera.WorldToScreenPoint(scanPos);
        // Cursor point taken at the product's own screen depth, so the subtraction gives a pure
        // grab offset.
        offset = scanPos - myCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        RaycastHit hit;
        // Ray from the cursor against the wall layer mask; on a hit, the pivot's screen position
        // and its gap to the hit point are kept in screenPointOff and offSetOff.
        if (Physics.Raycast(mousePointer.newGlobalCam.ScreenPointToRay(Input.mousePosition), out hit, float.PositiveInfinity, mousePointer.gridCam.GetComponent<mousePointer>().wallRaycastMask))
        {
            if (hit.collider == null)
            {
                return;
            }      
            screenPointOff = UnityEngine.Camera.main.WorldToScreenPoint(TempParentOBj.transform.position);
            offSetOff = TempParentOBj.transform.position - hit.point;
        }

    }
    public void OnMouseUpFunction()
    {
    }

    /// <summary>
    /// Returns the product width as a feet.inches number in which the inch digits follow the point,
    /// not a decimal fraction of a foot. Imperial sizes add pitemWidth and drppitemWidth as inches;
    /// other units treat pitemWidth as millimetres and return decimal feet rounded to one place.
    /// </summary>
    float GetProductWidthFtIn()
    {
        float productWidth = 0;
        ConfigStatics.PrintIt("drag scene unit : " + dragsceneScript.measureUnit);
        if (dragsceneScript.measureUnit == "imperial")
        {
            productWidth = dragsceneScript.pitemWidth + dragsceneScript.drppitemWidth;
            // Inches to feet; e.g. 30 + 0 inches gives 2.5 ft.
            productWidth /= 12f;
            float temp = Mathf.FloorToInt(productWidth);
            // Fractional foot back to inches: 2.5 ft leaves 0.5 × 12 = 6 inches.
            float inches = (productWidth % 1f) * 12f;
            int roundInches = 0;
            var decimalPart = inches % 1f;
            // Exactly .5 rounds down, so 6.5 inches becomes 6 while 6.6 becomes 7.
            if (decimalPart<= 0.5f)
            {
                roundInches = Mathf.FloorToInt(inches);
            }
            else
            {
                roundInches = Mathf.CeilToInt(inches);
            }
            // 11.7 inches rounds up to 12, which is carried as one more foot; e.g. 2 ft 11.7 in
            // becomes 3 ft 0 in.
            if (roundInches == 12)
            {
                temp++;
                roundInches = 0;
            }
            ConfigStatics.PrintIt("feet : "+temp);
            // Dividing by 10 to the number of inch digits puts them after the point: 2 ft 6 in
            // gives 2 + 6/10 = 2.6, and 2 ft 11 in gives 2 + 11/100 = 2.11.
            productWidth = temp + roundInches / Mathf.Pow(10, roundInches.ToString().Length);
        }
        else
        {
            ConfigStatics.PrintIt("mm : "+dragsceneScript.pitemWidth);
            // Millimetres to feet; e.g. 1000 mm × 0.00328084 = 3.28084, rounded by the next line
            // to 3.3.
            float temp = dragsceneScript.pitemWidth * 0.00328084f;
            productWidth = Mathf.Round(temp * 10f) / 10f;
        }

        return productWidth;
    }

    /// <summary>
    /// Returns straight away for sprite products and for products that snap to a wall face.
    /// </summary>
    public void SetMask(Vector3 maskPos)
    {
        if (dragsceneScript.isSprite || dragsceneScript.snapTo == "wall_face")
        {
            return;
        }
    }

    /// <summary>
    /// Prepares the product's wall opening and sizes it from the product. With no opening passed
    /// in, it sets up the field chosen by isCube: myCube gets fresh frame materials on both cubes,
    /// while mask first drops the latest undo entry. Either one then has its back and front hidden,
    /// its main collider disabled, its dimensions hidden and is marked as a product opening. The
    /// height, and later the width, come from pitem dimensions in metres.
    /// </summary>
    public void SetWallOpenings(WallOpening openingObj, Vector3 maskPos, bool isCube = false)
    {
        if (openingObj == null)
        {
            if (isCube)
            {
                // Instantiating the loaded material gives each cube its own copy, so later texture
                // changes on one cube leave the asset and the other cube alone.
                myCube.BackCube.GetComponent<Renderer>().material = (Material)Object.Instantiate(Resources.Load("frameMat")) as Material;
                myCube.backcubemat = myCube.BackCube.GetComponent<Renderer>().material;
                myCube.BackCube.gameObject.AddComponent<TextureTilingController>();
                myCube.FrontCube.GetComponent<Renderer>().material = (Material)Object.Instantiate(Resources.Load("frameMat")) as Material;
                myCube.FrontCube.gameObject.AddComponent<TextureTilingController>();
                myCube.frontcubemat = myCube.FrontCube.GetComponent<Renderer>().material;

                openingObj = myCube;
            }
            else
            {
                UndoScene.RemoveLastOperation(); 
                openingObj = mask;
            }
            openingObj.back.gameObject.SetActive(false);
            openingObj.front.gameObject.SetActive(false);
            openingObj.mainwallOpening.GetComponent<Collider>().enabled = false;
            openingObj.ShowHideDimensions(false);
            openingObj.isProductOpening = true;
        }
        else
        {
            // When an opening is passed, its value is not used further; the field picked by isCube
            // is resized instead.
            openingObj = isCube ? myCube : mask;
        }

        
        // Top edge of the product's world bounds (centre plus half height), used as the opening's
        // top.
        maskPos.y = GetComponent<Renderer>().bounds.center.y + GetComponent<Renderer>().bounds.extents.y;
        if(DrawLine76.currentCameraMode == "2D" || DrawLine76.currentCameraMode == "build")
        {
            if(isCube)
            {
                myCube.SetTexture();
            }
            // The front scale is placed at the product's top edge both before and after its height
            // changes below.
            Vector3 temp = openingObj.frontScale.position;
            temp.y = maskPos.y;
            openingObj.frontScale.position = temp;

            float productHeight = 0;
            if (dragsceneScript.measureUnit == "imperial")
            {
                // Imperial height is pitemHeight plus drppitemHeight in inches, turned to metres
                // at 0.0254 per inch.
                float heightTemp = (dragsceneScript.pitemHeight + dragsceneScript.drppitemHeight);
                productHeight = heightTemp * 0.0254f;
            }
            else
            {
                productHeight = dragsceneScript.pitemHeight / 1000f;
            }
            // Height in metres scaled by 1.77 for the local y scale; e.g. 36 inches gives 0.9144 m
            // and a scale of about 1.618.
            float tempPitemHeight = productHeight * 1.77f;
            openingObj.frontScale.localScale = new Vector3(openingObj.frontScale.localScale.x, tempPitemHeight, openingObj.frontScale.localScale.z);
            maskPos.y = GetComponent<Renderer>().bounds.center.y + GetComponent<Renderer>().bounds.extents.y;
            temp = openingObj.frontScale.position;
            temp.y = maskPos.y;
            openingObj.frontScale.position = temp;
        }
        else
        {
            // Outside the "2D" and "build" modes the opening takes the height scale and local y of
            // its parent wall's front scale instead of the product's size.
            openingObj.frontScale.localScale = new Vector3(openingObj.frontScale.localScale.x, openingObj.myParentWall.FrontScale.localScale.y, openingObj.frontScale.localScale.z);
            openingObj.frontScale.localPosition = new Vector3(openingObj.frontScale.localPosition.x, openingObj.myParentWall.FrontScale.localPosition.y, openingObj.frontScale.localPosition.z);
        }

        float productWidth = 0;
        float tempWidth = 0;
        if (dragsceneScript.measureUnit == "imperial")
        {
            float widthTemp = (dragsceneScript.pitemWidth + dragsceneScript.drppitemWidth);
            productWidth = widthTemp * 0.0254f;
        }
        else
        {
            productWidth = dragsceneScript.pitemWidth / 1000f;
        }
        // Width in metres times 1.49 goes on the opening's local z; e.g. 900 mm gives 0.9 × 1.49 =
        // 1.341, and 36 inches gives 0.9144 × 1.49 ≈ 1.362.
        tempWidth = productWidth * 1.49f;
        openingObj.mainwallOpening.localScale = new Vector3(openingObj.mainwallOpening.localScale.x, openingObj.mainwallOpening.localScale.y, tempWidth);
    }

    public void SetMaskOld()
    {
        toChangeWallMats.Clear();
    }

    /// <summary>
    /// Detaches the panel's masked cube from its parent.
    /// </summary>
    private void RemoveMask()
    {
        selectedWallPannel.maskedCubeGo.transform.parent = null;
    }

    /// <summary>
    /// For horizontal moves only (ifMoveVertical false), builds a pair of limits around the wall's
    /// pivot, offset by the product's half extent along the axis its yaw points across. It then
    /// moves the edit handle to the product and records the product position as
    /// lastOnwallPlacement.
    /// </summary>
    public void CheckBeforMoving(Wall_New inSnappedOnWall, Vector3 inNearestPoint)
    {
        if (!dragsceneScript.ifMoveVertical)
        {
            Bounds theBounds = GetComponent<Renderer>().bounds;
            Vector3 offset = theBounds.extents;

            float beforCalOffset = 0;
            Vector3 PosiOffset = inSnappedOnWall.transform.position;
            Vector3 NegiOffset = inSnappedOnWall.transform.position;
            // Yaw rounded to whole degrees. eulerAngles.y lies in [0, 360), so a yaw of 359.6
            // rounds to 360, which is why 360 sits next to 0 and 1 in the checks below.
            int objangle = Mathf.RoundToInt(transform.eulerAngles.y);

            // Example: wall pivot at x = 5, yaw 90 and a half width of 0.4 on x give PosiOffset.x
            // = 4.6 and NegiOffset.x = 5.4; at yaw 270 the two swap. Any other yaw, such as 45,
            // leaves both limits at the wall pivot.
            if (objangle == 90 || objangle == 270)
            {
                beforCalOffset = offset.x;
                if (objangle == 270)
                {
                    PosiOffset.x += beforCalOffset;
                    NegiOffset.x -= beforCalOffset;
                }
                if (objangle == 90)
                {
                    PosiOffset.x -= beforCalOffset;
                    NegiOffset.x += beforCalOffset;
                }
            }
            else
            {
                if (objangle == 180 || (objangle < 2 && objangle >= 0) || objangle == 360)
                {
                    beforCalOffset = offset.z;
                    if (objangle == 180)
                    {
                        PosiOffset.z += beforCalOffset;
                        NegiOffset.z -= beforCalOffset;
                    }
                    if (objangle < 2 && objangle >= 0 || objangle == 360)
                    {
                        PosiOffset.z -= beforCalOffset;
                        NegiOffset.z += beforCalOffset;
                    }
                }
            }
            // The order of the clamp limits follows which side of the wall pivot the nearestpoint
            // field lies on, checked separately for x and z.
            if (nearestpoint.x > inSnappedOnWall.transform.position.x)
            {
                inNearestPoint.x = Mathf.Clamp(inNearestPoint.x, NegiOffset.x, PosiOffset.x);
            }
            else
            {
                inNearestPoint.x = Mathf.Clamp(inNearestPoint.x, PosiOffset.x, NegiOffset.x);
            }

            if (nearestpoint.z > inSnappedOnWall.transform.position.z)
            {
                inNearestPoint.z = Mathf.Clamp(inNearestPoint.z, NegiOffset.z, PosiOffset.z);
            }
            else
            {
                inNearestPoint.z = Mathf.Clamp(inNearestPoint.z, PosiOffset.z, NegiOffset.z);
            }
           
            if (TransformGizmoObject.m_editHandle != null)
            {
                TransformGizmoObject.m_editHandle.transform.position = transform.position;
            }
            lastOnwallPlacement = gameObject.transform.position;
        }
    }

    /// <summary>
    /// Same limit building as CheckBeforMoving but without the ifMoveVertical check.
    /// SetWallFaceSnap calls it right after moving the product, so the edit handle and
    /// lastOnwallPlacement take the new face position.
    /// </summary>
    public void CheckBeforMovingForSideSnap(Wall_New inSnappedOnWall, Vector3 inNearestPoint)
    {
        Bounds theBounds = GetComponent<Renderer>().bounds;
        Vector3 offset = theBounds.extents;

        float beforCalOffset = 0;
       
        Vector3 PosiOffset = inSnappedOnWall.transform.position;
        Vector3 NegiOffset = inSnappedOnWall.transform.position;

        // As in CheckBeforMoving, only rounded yaws of 90 and 270 use the x extent and 0, 1, 180
        // and 360 use the z extent.
        int objangle = Mathf.RoundToInt(transform.eulerAngles.y);

        if (objangle == 90 || objangle == 270)
        {
            beforCalOffset = offset.x;
            if (objangle == 270)
            {
                PosiOffset.x += beforCalOffset;
                NegiOffset.x -= beforCalOffset;
            }
            if (objangle == 90)
            {
                PosiOffset.x -= beforCalOffset;
                NegiOffset.x += beforCalOffset;
            }
        }
        else
        {
            if (objangle == 180 || (objangle < 2 && objangle >= 0) || objangle == 360)
            {
                beforCalOffset = offset.z;
                if (objangle == 180)
                {
                    PosiOffset.z += beforCalOffset;
                    NegiOffset.z -= beforCalOffset;
                }
                if (objangle < 2 && objangle >= 0 || objangle == 360)
                {
                    PosiOffset.z -= beforCalOffset;
                    NegiOffset.z += beforCalOffset;
                }
            }
        }
        if (nearestpoint.x > inSnappedOnWall.transform.position.x)
        {
            inNearestPoint.x = Mathf.Clamp(inNearestPoint.x, NegiOffset.x, PosiOffset.x);
        }
        else
        {
            inNearestPoint.x = Mathf.Clamp(inNearestPoint.x, PosiOffset.x, NegiOffset.x);
        }

        if (nearestpoint.z > inSnappedOnWall.transform.position.z)
        {
            inNearestPoint.z = Mathf.Clamp(inNearestPoint.z, NegiOffset.z, PosiOffset.z);
        }
        else
        {
            inNearestPoint.z = Mathf.Clamp(inNearestPoint.z, PosiOffset.z, NegiOffset.z);
        }

        
        if (TransformGizmoObject.m_editHandle != null)
        {
            TransformGizmoObject.m_editHandle.transform.position = transform.position;
        }
        lastOnwallPlacement = gameObject.transform.position;
    }

    /// <summary>
    /// Moves the product so one side lines up with nearestpoint: the position becomes nearestpoint
    /// shifted back along the product's right axis by half its world-space x extent. Example:
    /// extent x 0.5, right (1,0,0) and nearestpoint (3,0,2) give (2.5,0,2). Needs lastSideWall to
    /// be set, since its collider's tag is read first.
    /// </summary>
    public void PlaceObjectOnWallFace(RaycastHit hit, Transform face, Vector3 nearestpoint)
    {
        Vector3 eulerAngle = transform.localEulerAngles;
        float offsetX = GetComponent<Renderer>().bounds.extents.x;
      
        if (lastSideWall.GetComponent<Collider>().tag == "Wall" || lastSideWall.GetComponent<Collider>().tag == "Wall")
        {
            Vector3 modifiedPos = ((transform.right.normalized) * -offsetX) + nearestpoint;
            transform.position = modifiedPos;
            lastOnwallPlacement = transform.position;
            if (TransformGizmoObject.m_editHandle != null)
            {
                TransformGizmoObject.m_editHandle.transform.position = transform.position;
            }
        }
        else
        {
            if (lastSideWall.GetComponent<Collider>().tag == "Wall" || lastSideWall.GetComponent<Collider>().tag == "Wall")
            {
                Vector3 modifiedPos = ((transform.right.normalized) * offsetX) + nearestpoint;
                transform.position = modifiedPos;
                if (TransformGizmoObject.m_editHandle != null)
                {
                    TransformGizmoObject.m_editHandle.transform.position = transform.position;
                }
                lastOnwallPlacement = transform.position;
            }
        }
    }

    /// <summary>
    /// Must run before dragging: it sets the camera and the dragSceneItems reference used by every
    /// snap step, caches LE_Object and removes any openings left from before.
    /// </summary>
    public void Initialize()
    {
        myCamera = mousePointer.newGlobalCam;
        dragsceneScript = GetComponent<dragSceneItems>();
        if (GetComponent<LE_Object>() != null)
        {
            TransformGizmoObject = GetComponent<LE_Object>();
        }
         DestroyComponents();

    }

    /// <summary>
    /// Closest point to pnt on the segment from startPos to endPos. The dot product of the unit
    /// direction with v divided by the length is the fraction t along the segment, clamped to [0,1]
    /// so the result never passes an end. Example: start (0,0,0), end (4,0,0), pnt (1,0,3) give t =
    /// 0.25 and (1,0,0); pnt (6,0,1) gives t = 1.5, clamped to the end (4,0,0). The ends must
    /// differ, since a zero length gives NaN components.
    /// </summary>
    public Vector3 NearestPoint(Vector3 startPos, Vector3 endPos, Vector3 pnt)
    {
        Vector3 lineDir = endPos - startPos;
        Vector3 v = pnt - startPos;

        float lineLength = Vector3.Magnitude(lineDir);

        Vector3 lineNormDir = lineDir / lineLength;
        Vector3 vNormed = v * (1 / lineLength);

        float dotp = (Vector3.Dot(lineNormDir, vNormed));

        if (dotp < 0)
        {
            dotp = 0;
        }
        else if (dotp > 1)
        {
            dotp = 1;
        }

        Vector3 theOnlyFUckingVector = (lineDir * dotp);
        theOnlyFUckingVector = theOnlyFUckingVector + startPos;
        return theOnlyFUckingVector;
    }

    /// <summary>
    /// Destroys both product openings; only mask is checked for null, so myCube must be set
    /// whenever mask is.
    /// </summary>
    public void DestroyComponents()
    {
        if (mask == null)
        {
            return;
        }
        mask.DestroyWallOpening();
        myCube.DestroyWallOpening();
      
    }


	private float aboveFloor;

    /// <summary>
    /// Returns the product position with only y replaced by the cursor's height (cursor at the
    /// press depth plus the grab offset), and only while snappingOnWall is set; otherwise the
    /// position comes back unchanged.
    /// </summary>
    public Vector3 SetYPos()
    {
        curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        curPosition = myCamera.ScreenToWorldPoint(curScreenPoint) + offset;
        Vector3 tempPos = transform.position;
        if (snappingOnWall != null)
        {
            tempPos.y = curPosition.y;
        }
        return tempPos;
    }

    /// <summary>
    /// Shows or hides both openings together, and only when both exist.
    /// </summary>
    public void ShowHideMasks(bool show)
    {

      
        if (myCube == null || mask == null)
        {
            return;
        }
        myCube.gameObject.SetActive(show);
        mask.gameObject.SetActive(show);
    }

    /// <summary>
    /// Chooses where face detection gets its hit: true uses the hit passed in from the snap logic,
    /// false casts a fresh ray from the cursor. Not serialized, so every instance starts at true.
    /// </summary>
    [System.NonSerialized]
    public bool shouldWallSnapHitRay = true;

    /// <summary>
    /// One drag step, in an order each step depends on: curPosition first, then the probe moved to
    /// it, then the closest object from the probe, then wall registration, which sets
    /// snappingOnWall before its pillar points are used for the ray. Passing Vector3.zero as
    /// mousePos means "use the cursor".
    /// </summary>
    public void OnMouseDragFunction(Vector3 mousePos, bool WallDragSnap = false)
    {
        SetCurPosition(mousePos);
        SetObjandWallSnapPosition();

        if (wallSnapCube != null)
        {
            GameObject tempSelectedCollider = wallSnapCube.GetComponent<WallSnapCube>().FindClosestObjects();
            if (tempSelectedCollider != null)
            {
                // Registration runs for any closest object, but SetSnappedWallCollided only acts
                // on Wall-tagged ones, and only those go on to be snapped.
                SnapObjToWall(tempSelectedCollider);
                if (tempSelectedCollider.tag == "Wall")
                {
                    // The ray from the product to the nearest point of the wall's line meets the
                    // face on the product's side.
                    RaycastHit hitMin;
                    Physics.Raycast(transform.position, NearestPoint(snappingOnWall.wallPillarPointList[0], snappingOnWall.wallPillarPointList[1], transform.position) - transform.position, out hitMin, Mathf.Infinity, mousePointer.gridCam.GetComponent<mousePointer>().wallRaycastMask);
                    // If the ray missed, hitMin keeps a null collider and PerformSnapping clears
                    // shouldMove.
                    PerformSnapping(hitMin, WallDragSnap);
                }
            }
            else
            {
                print("nowall found");
            }
        }
    }

    /// <summary>
    /// Turns the cursor into a world point at the press depth plus the grab offset, unless a
    /// non-zero world point is supplied, which is used as it is.
    /// </summary>
    private void SetCurPosition(Vector3 mousePos)
    {
        if (mousePos == Vector3.zero)
        {
            curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
            curPosition = myCamera.ScreenToWorldPoint(curScreenPoint) + offset;
        }
        else
        {
            curPosition = mousePos;
        }
    }

    /// <summary>
    /// Keeps the edit handle on the product, fetches LE_Object and the info panel if they are still
    /// missing, and moves the snap probe under curPosition.
    /// </summary>
    private void SetObjandWallSnapPosition()
    {
        //position of wall tags while object is being moved. inside this, since we need to take axes into account when moving the wall tag
        //otherwise gizmo stays in one position there is not position change at all
        if(!dragsceneScript.ifMoveVertical)
        {
            if (TransformGizmoObject == null && GetComponent<LE_Object>() != null)
            {
                TransformGizmoObject = GetComponent<LE_Object>();
            }
            if (TransformGizmoObject.m_editHandle != null)
            {
                TransformGizmoObject.m_editHandle.transform.position = transform.position;
            }
        }
        else
        {
            if (DrawLine76.currentCameraMode == "2D" || DrawLine76.currentCameraMode == "build")
            {
                if (TransformGizmoObject.m_editHandle != null)
                {
                    TransformGizmoObject.m_editHandle.transform.position = transform.position;
                }
            }
            else
            {
                if (TransformGizmoObject.m_editHandle != null)
                {
                    TransformGizmoObject.m_editHandle.transform.position = transform.position;
                }
            }
        }
        if(productInfoScript == null)
        {
            productInfoScript = mousePointer.guiCamera.GetComponent<productInfopannel>();
        }

        if (wallSnapCube != null)
        {
            // The probe keeps a fixed height of FLOOR_POSITION + 1 whatever the cursor height, so
            // only x and z follow the drag.
            wallSnapCube.position = new Vector3(curPosition.x, ConfigStatics.FLOOR_POSITION + 1, curPosition.z);
        }
    }

    /// <summary>
    /// Casts four rays of length 0.8 from the probe along its forward, back, right and left axes
    /// and returns the hit with the smallest distance from the probe. Ray 0 always seeds the
    /// minimum and a tie keeps the earlier ray. A ray that misses leaves a default hit with a null
    /// collider and a point at the world origin, and that distance is compared like any other.
    /// </summary>
    private RaycastHit DetectNearestWallByRayCast()
    {
        RaycastHit[] hitArray = new RaycastHit[4];

        Ray[] rayArray = new Ray[4];
        rayArray[0] = new Ray(wallSnapCube.position, wallSnapCube.forward);
        rayArray[1] = new Ray(wallSnapCube.position, -wallSnapCube.forward);
        rayArray[2] = new Ray(wallSnapCube.position, wallSnapCube.right);
        rayArray[3] = new Ray(wallSnapCube.position, -wallSnapCube.right);
        float multiRaycastingMinDist = 0f;
        float dist = 0;
        int hitArrayindex = 0;
        for (int raycounter = 0; raycounter < hitArray.Length; raycounter++)
        {
            Physics.Raycast(rayArray[raycounter], out hitArray[raycounter], 0.8f, mousePointer.gridCam.GetComponent<mousePointer>().wallRaycastMask);
            dist = Vector3.Distance(wallSnapCube.position, hitArray[raycounter].point);
            if (dist < multiRaycastingMinDist || raycounter == 0)
            {
                multiRaycastingMinDist = dist;
                hitArrayindex = raycounter;
                if (raycounter == 0)
                {
                    print("i is 0 ");
                    if (hitArray[raycounter].collider != null)
                    {
                        print("first hit on  " + hitArray[raycounter].collider.gameObject.name + "distance min  " + multiRaycastingMinDist);
                    }
                    else
                    {
                        print("hit point  " + hitArray[raycounter].point);
                    }
                }
                if (hitArray[raycounter].collider != null)
                {
                    print("this hit object  " + hitArray[raycounter].collider.gameObject.name + "Distance   " + dist + "   i   " + raycounter + "this hit object   " + hitArray[raycounter].collider.transform.position);
                }
            }
            Debug.DrawRay(rayArray[raycounter].origin, rayArray[raycounter].direction);
        }
        return hitArray[hitArrayindex];
    }

    /// <summary>
    /// Only a Wall-tagged collider leads to snapping; a null or other collider clears shouldMove
    /// and leaves the product where it is.
    /// </summary>
    private void PerformSnapping(RaycastHit hitMin, bool wallDragSnapBool)
    {
        if (hitMin.collider != null)
        {
            if (hitMin.collider.gameObject.tag == "Wall")
            {
                // Example for nearestpoint below: hit at (3,1,5), normal (0,0,1), mesh bounds min
                // z of -0.1 and lossyScale.z of 2 give (3,1,5) + (0,0,0.2) = (3,1,5.2).
                print("hit wall  " + hitMin.collider.gameObject.name);
                // The product's back (the least z of its mesh) goes on the face.
                nearestpoint = hitMin.point - hitMin.normal * GetComponent<MeshFilter>().sharedMesh.bounds.min.z * transform.lossyScale.z;
                // Products whose snapto is "wall_centre_line" take the centre-line path; any other
                // value, including an empty one, is face-snapped.
                if (thisProduct.snapto == "wall_centre_line")
                {
                    SetWallCenterLineSnap(hitMin);
                }
                else
                {
                    SetWallFaceSnap(hitMin);
                }
            }
            else
            {
                DoNotTouchTheObj();
            }
        }
        else
        {
            DoNotTouchTheObj();
        }
    }

    /// <summary>
    /// True only for a collider tagged "Wall".
    /// </summary>
    private bool ColliderIsAWall(Collider hitCollider)
    {
        if (hitCollider.tag == "Wall")
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Registers the product with the given wall; despite the default of null, a non-null object is
    /// needed because SetSnappedWallCollided reads its tag at once.
    /// </summary>
    private void SnapObjToWall(GameObject nearestCollidedwall = null)
    {
        RemoveCurrentProductFromLastWall();
        SetSnappedWallCollided(nearestCollidedwall);
    }

    private void RemoveCurrentProductFromLastWall()
    {
    }

    /// <summary>
    /// Keeps the product in the list of just one wall. When the hit wall differs from onTheWall,
    /// the product is taken out of the old wall's list (with RemoveProduct for faceIndex) and put
    /// into the new one with AddProduct; the same wall changes nothing, and no previous wall simply
    /// adds it. faceIndex is whatever DetectFaceOfPolygon found last, or 0 if it has not run.
    /// </summary>
    private void SetSnappedWall(RaycastHit hitMin)
    {
        if (hitMin.collider.tag == "Wall")
        {

            print("Found wall");
         
            snappingOnWall = hitMin.collider.GetComponent<Wall_New>();

            if (onTheWall != null)
            {

                print("got wall on snap    "  + onTheWall.WallName);
                if (onTheWall != hitMin.collider.GetComponent<Wall_New>())
                {
                    print("Not same wall     old wall  " + onTheWall.WallName + "    new wall    " + snappingOnWall.WallName);
                    if (onTheWall.allCreatedProductsOnThisWall.Contains(dragsceneScript))
                    {
                        onTheWall.allCreatedProductsOnThisWall.Remove(dragsceneScript);
                        // removing the products from last wall
                        onTheWall.RemoveProduct(thisProduct, gameObject, faceIndex);
                    }
                    // Removing the product from the new wall first makes the Contains check below
                    // fail, so AddProduct runs exactly once per wall change even if the new list
                    // already held it.
                    hitMin.collider.GetComponent<Wall_New>().allCreatedProductsOnThisWall.Remove(dragsceneScript);
                    onTheWall = hitMin.collider.GetComponent<Wall_New>();
                    print("updated On the wall  " + onTheWall.WallName);
                    if (!onTheWall.allCreatedProductsOnThisWall.Contains(dragsceneScript))
                    {
                        print("add if not same wall   " + onTheWall.WallName);
                        onTheWall.allCreatedProductsOnThisWall.Add(dragsceneScript);
                        // adding the products to new wall
                        onTheWall.AddProduct(thisProduct, gameObject, faceIndex);
                    }
                }
            }
            else
            {
                onTheWall = hitMin.collider.GetComponent<Wall_New>();
                if (!onTheWall.allCreatedProductsOnThisWall.Contains(dragsceneScript))
                {
                    print("On the wall is null   " + onTheWall.WallName);
                    onTheWall.allCreatedProductsOnThisWall.Add(dragsceneScript);
                    // adding the products to new wall
                    onTheWall.AddProduct(thisProduct, gameObject, faceIndex);
                }
                
            }
        }
    }

    /// <summary>
    /// Same wall bookkeeping as SetSnappedWall, driven by the object the probe found.
    /// snappingOnWall is updated on every Wall-tagged call, even when the wall has not changed.
    /// </summary>
    private void SetSnappedWallCollided(GameObject closestCollidedWall)
    {
        if (closestCollidedWall.tag == "Wall")
        {
            snappingOnWall = closestCollidedWall.GetComponent<Wall_New>();

            if (onTheWall != null)
            {
                if (onTheWall != closestCollidedWall.GetComponent<Wall_New>())
                {
                    if (onTheWall.allCreatedProductsOnThisWall.Contains(dragsceneScript))
                    {
                        onTheWall.allCreatedProductsOnThisWall.Remove(dragsceneScript);
                        // removing the products from last wall
                        onTheWall.RemoveProduct(thisProduct, gameObject, faceIndex);
                    }
                    // Clearing the new wall's list entry first guarantees the add and AddProduct
                    // below run once.
                    closestCollidedWall.GetComponent<Wall_New>().allCreatedProductsOnThisWall.Remove(dragsceneScript);
                    onTheWall = closestCollidedWall.GetComponent<Wall_New>();
                    if (!onTheWall.allCreatedProductsOnThisWall.Contains(dragsceneScript))
                    {
                        onTheWall.allCreatedProductsOnThisWall.Add(dragsceneScript);
                        // adding the products to new wall
                        onTheWall.AddProduct(thisProduct, gameObject, faceIndex);
                    }
                }
            }
            else
            {
                onTheWall = closestCollidedWall.GetComponent<Wall_New>();
                if (!onTheWall.allCreatedProductsOnThisWall.Contains(dragsceneScript))
                {
                    onTheWall.allCreatedProductsOnThisWall.Add(dragsceneScript);
                    // adding the products to new wall
                    onTheWall.AddProduct(thisProduct, gameObject, faceIndex);
                }

            }
        }
    }

    /// <summary>
    /// Centre-line placement: marks the product as moving, sets sprite items named "2dItem" to an x
    /// rotation of 90 degrees, passes the hit point to the range check and records the resulting
    /// position.
    /// </summary>
    private void SetWallCenterLineSnap(RaycastHit hitMin)
    {
        Vector3 maskPos = hitMin.point;


        if (hitMin.collider.tag == "Wall" || hitMin.collider.tag == "Wall")
        {
            shouldMove = true;
        }
        if (thisProduct.itemType.Contains("sprite") && transform.name.Contains("2dItem"))
        {
            Vector3 tempRotation = transform.eulerAngles;
            tempRotation.x = 90f;
            transform.eulerAngles = tempRotation;
        }
        if (mousePointer.newGlobalCam.enabled)
        {
            CheckBeforMoving(snappingOnWall, maskPos);
        }
        else
        {
            CheckBeforMoving(snappingOnWall, maskPos);
        }
        lastOnwallPlacement = transform.position;
    }

    /// <summary>
    /// Index into the wall's faceUnwrapData of the face under the hit; also passed to the wall's
    /// AddProduct and RemoveProduct.
    /// </summary>
    int faceIndex;
    bool foundFace;
    Vector3 hitV1;
    Vector3 hitV2;
    Vector3 hitV3;
    /// <summary>
    /// Vertices of the picked face in the wall mesh's local space, each pushed slightly out along
    /// its normal; one entry per triangle index, so shared vertices repeat.
    /// </summary>
    public List<Vector3> currentSelectedTriangles;
    /// <summary>
    /// Vertices of the face treated as opposite the picked one, built the same way.
    /// </summary>
    public List<Vector3> OppositeSelectedTriangles;

    /// <summary>
    /// Finds the face under the hit, then moves the pivot object to a corner chosen by the
    /// product's yaw and parents the product under it. It updates wall registration and makes the
    /// wall mask copy the product's pose. Stops early when no face vertices are known yet;
    /// TempParentOBj must exist, which needs a press outside the "3D" mode.
    /// </summary>
    private void SetObjRotation(RaycastHit hitPos,bool wallDragsnap)
    {
        Vector3 testHitPoint = hitPos.point;
        Bounds brgB =  hitPos.collider.gameObject.GetComponent<MeshRenderer>().bounds;
        float testDistance = (Vector3.Distance(GetComponent<MeshRenderer>().bounds.center,GetComponent<MeshRenderer>().bounds.max));

        lastPos = transform.position;
        
        
        DetectFaceOfPolygon(hitPos);

		// Both lists stay null until SetSelectedTrianglesFor has run once, so nothing below runs
		// before a face has been found.
		if(currentSelectedTriangles == null){return;}if(OppositeSelectedTriangles == null){return;}
        // The hit collider must be a MeshCollider; triangleIndex × 3 is the first of the three
        // index entries for the hit triangle.
        Mesh colMesh = hitPos.collider.GetComponent<MeshCollider>().sharedMesh;
        Vector3[] verts = colMesh.vertices;
        int[] tris= colMesh.triangles;
        Vector3 p0= verts[tris[hitPos.triangleIndex*3  ]];
        Vector3 p1 = verts[tris[hitPos.triangleIndex * 3 + 1]];
        Vector3 p2 = verts[tris[hitPos.triangleIndex * 3 + 2]];
        
        if (currentSelectedTriangles.Count > 0)
        {

            Vector3 Pvpi = (currentSelectedTriangles[0] - OppositeSelectedTriangles[1]) * 0.5f + OppositeSelectedTriangles[1];

            float sx = currentSelectedTriangles[0].x;
            float sy = currentSelectedTriangles[0].y;
            float sz = currentSelectedTriangles[0].z;
            Vector3 triVar = currentSelectedTriangles[0];
            triVar.x = currentSelectedTriangles[0].x;
            Vector3 triMan = new Vector3(triVar.x, currentSelectedTriangles[0].y, currentSelectedTriangles[0].z);

            float dkx = OppositeSelectedTriangles[1].x;
            float dky = OppositeSelectedTriangles[1].y;
            float dkz = OppositeSelectedTriangles[1].z;

            Vector3 baseMinusOpposite = new Vector3(sx, sy, sz);
            Vector3 baseMIOP = new Vector3(dkx, dky, dkz);
            float tempvx = ((sx - dkx) * 0.5f) + dkx;

            Vector3 yVC;

            yVC = new Vector3();

            Pvpi = ((baseMinusOpposite - baseMIOP) * 0.5f) + baseMIOP;
            Vector3[] getCenter = new Vector3[2];
            getCenter[0] = currentSelectedTriangles[0];
            getCenter[1] = OppositeSelectedTriangles[1];
            Vector3 fixedCenter = CenterOfVectors(getCenter);
            Vector3 getRotated = new Vector3(0, transform.eulerAngles.y, 0);
            Vector3 getPerspRotated = new Vector3(0, transform.eulerAngles.y, 0);
            // getRotated and getPerspRotated are both (0, yaw, 0), so the midpoint Pjnh.y is
            // simply the product's yaw in [0, 360).
            Vector3 Pjnh = ((getRotated - getPerspRotated) * 0.5f) + getPerspRotated;

            // The product is detached before the pivot is moved, so resetting and moving the pivot
            // does not drag the product; it is re-parented once the pivot is in place.
            transform.parent = null;
            TempParentOBj.transform.eulerAngles = Vector3.zero;
            TempParentOBj.transform.localScale = Vector3.one;
            Vector3 euler = transform.eulerAngles;
            TempParentOBj.transform.position = transform.position;
            Vector3 extentAxis = GetComponent<MeshRenderer>().bounds.extents;
            // The pivot's vertical offset comes from the panel's globalAboveFloorWallSnap: the
            // full value in "3D" mode, minus half of it otherwise.
            if (DrawLine76.currentCameraMode == "3D")
            {
                extentAxis = new Vector3(extentAxis.x, productInfoScript.globalAboveFloorWallSnap, extentAxis.z);
            }
            else
            {
                extentAxis = new Vector3(extentAxis.x, -(productInfoScript.globalAboveFloorWallSnap/2f), extentAxis.z);
            }

            if (thisProduct.snapto == "wall_centre_line")
            {
                //-----------------------------------------Centre SNAP-----------------------------------------
                Debug.Log("Centre snap");

                if (Mathf.RoundToInt(Pjnh.y) == 0 || Mathf.RoundToInt(Pjnh.y) == 360)
                {
                    Debug.Log("check 1 ");
                }
                else
                {
					
                    if (Mathf.RoundToInt(Pjnh.y) == 90)
                    {
                        Debug.Log("check 2 ");
                    }
                    else
                    {
						if (Mathf.RoundToInt (Pjnh.y) == 180) {
							Debug.Log ("check 3 ");
						}
                        else
                        {
                            if (Mathf.RoundToInt(Pjnh.y) == 270)
                            {
                                Debug.Log("check 4 ");
                            }
                            else
                            {
                                if (Pjnh.y > 0 && Pjnh.y < 45)
                                {
                                    Debug.Log("check 5 a ");
                                }
                                else
                                {
                                    if (Pjnh.y > 45 && Pjnh.y < 90)
                                    {
                                        Debug.Log("check 5  b");
                                    }
                                    else
                                    {
                                        if (Pjnh.y > 270 && Pjnh.y < 360)
                                        {
                                            Debug.Log("check 6 ");
                                        }
                                        else
                                        {
                                            if (Pjnh.y > 90 && Pjnh.y < 135)
                                            {
                                                Debug.Log("check 7 a");
                                            }
                                            else
                                            {
                                                if (Pjnh.y > 135 && Pjnh.y < 180)
                                                {
                                                    Debug.Log("check 7 b");
                                                }
                                                else
                                                {
                                                    if (Pjnh.y > 180 && Pjnh.y < 225)
                                                    {
                                                        Debug.Log(" check 8 ");
                                                    }
                                                    else
                                                    {
                                                        if (Pjnh.y > 225 && Pjnh.y < 270)
                                                        {
                                                            Debug.Log(" check 8 ");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else// side snap
            {
                Debug.Log("Side snap");
                // Side snap puts the pivot at a corner by yaw bucket. Example: yaw 90 gives
                // position + (0, y, -z/8), so a z extent of 0.8 moves it 0.1 back on z. Yaws of
                // exactly 45, 135 or 225 match no branch and leave the pivot at the product's
                // position set above.
                if (Mathf.RoundToInt(Pjnh.y) == 0 || Mathf.RoundToInt(Pjnh.y) == 360)
                {
                    Debug.Log("check 1 ");
                    TempParentOBj.transform.position = transform.position + new Vector3(extentAxis.x * 1, extentAxis.y, 0);
                }
                else
                {

                    if (Mathf.RoundToInt(Pjnh.y) == 90)
                    {
                        Debug.Log("check 2 ");
                        TempParentOBj.transform.position = transform.position - new Vector3(0, -extentAxis.y, extentAxis.z / 8);
                    }
                    else
                    {
                        if (Mathf.RoundToInt(Pjnh.y) == 180)
                        {
                            Debug.Log("check 3 ");
                            TempParentOBj.transform.position = transform.position - new Vector3(extentAxis.x * 1, -extentAxis.y, 0);
                        }
                        else
                        {
                            if (Mathf.RoundToInt(Pjnh.y) == 270)
                            {
                                Debug.Log("check 4 ");
                                TempParentOBj.transform.position = transform.position + new Vector3(0, extentAxis.y, extentAxis.z / 8);
                            }
                            else
                            {
                                if (Pjnh.y > 0 && Pjnh.y < 45)
                                {
                                    Debug.Log("check 5 a ");
                                    TempParentOBj.transform.position = transform.position + new Vector3(extentAxis.x/1, extentAxis.y, 0);
                                }
                                else
                                {
                                    if (Pjnh.y > 45 && Pjnh.y < 90)
                                    {
                                        Debug.Log("check 5  b");
                                        TempParentOBj.transform.position = transform.position - new Vector3(0, -extentAxis.y, extentAxis.z / 4);
                                    }
                                    else
                                    {
                                        if (Pjnh.y > 270 && Pjnh.y < 360)
                                        {
                                            Debug.Log("check 6 ");
                                            TempParentOBj.transform.position = transform.position + new Vector3(0, extentAxis.y, extentAxis.z / 8);
                                        }
                                        else
                                        {
                                            if (Pjnh.y > 90 && Pjnh.y < 135)
                                            {
                                                Debug.Log("check 7 a");
                                                TempParentOBj.transform.position = transform.position - new Vector3(0, -extentAxis.y, extentAxis.z / 4);
                                            }
                                            else
                                            {
                                                if (Pjnh.y > 135 && Pjnh.y < 180)
                                                {
                                                    Debug.Log("check 7 b");
                                                    TempParentOBj.transform.position = transform.position - new Vector3(extentAxis.x / 1, -extentAxis.y, 0);
                                                }
                                                else
                                                {
                                                    if (Pjnh.y > 180 && Pjnh.y < 225)
                                                    {
                                                        Debug.Log(" check 8 ");
                                                        TempParentOBj.transform.position = transform.position - new Vector3(extentAxis.x * 1, -extentAxis.y, 0);
                                                    }
                                                    else
                                                    {
                                                        if (Pjnh.y > 225 && Pjnh.y < 270)
                                                        {
                                                            Debug.Log(" check 8 ");
                                                            TempParentOBj.transform.position = transform.position + new Vector3(0, extentAxis.y, extentAxis.z / 8);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Setting the parent keeps the product's world position, so later moves or turns of
            // the pivot carry the product around the chosen corner.
            transform.parent = TempParentOBj.transform;
            
            Bounds Bellb = (transform.GetComponent<MeshRenderer>()).bounds;
            Vector3 Cellb = Bellb.extents;
            // lastPos was set to the product position at the start, so this only applies when the
            // product sits at the world origin.
            if (lastPos == Vector3.zero)
            {
                lastPos = TempParentOBj.transform.position;
            }
            // With the snap ray in use, the passed hit drives the same one-wall registration as
            // SetSnappedWallCollided; otherwise a fresh cursor ray against the wall mask is cast.
            if (shouldWallSnapHitRay)
            {
                RaycastHit hit = hitPos;
                if (hit.collider == null)
                {
                    return;
                }
                if (hit.collider.gameObject.tag == "Wall")
                {
                    if (onTheWall != null)
                    {
                        if (onTheWall != hit.collider.GetComponent<Wall_New>())
                        {
                            if (onTheWall.allCreatedProductsOnThisWall.Contains(dragsceneScript))
                            {
                                onTheWall.allCreatedProductsOnThisWall.Remove(dragsceneScript);
                                // removing the products from last wall
                                onTheWall.RemoveProduct(thisProduct, gameObject, faceIndex);
                            }
                            hit.collider.GetComponent<Wall_New>().allCreatedProductsOnThisWall.Remove(dragsceneScript);
                            onTheWall = hit.collider.GetComponent<Wall_New>();
                            if (!onTheWall.allCreatedProductsOnThisWall.Contains(dragsceneScript))
                            {
                                onTheWall.allCreatedProductsOnThisWall.Add(dragsceneScript);
                                // adding the products to new wall
                                onTheWall.AddProduct(thisProduct, gameObject, faceIndex);
                            }
                        }
                    }
                    else
                    {
                        onTheWall = hit.collider.GetComponent<Wall_New>();
                        if (!onTheWall.allCreatedProductsOnThisWall.Contains(dragsceneScript))
                        {
                            onTheWall.allCreatedProductsOnThisWall.Add(dragsceneScript);
                            // adding the products to new wall
                            onTheWall.AddProduct(thisProduct, gameObject, faceIndex);
                        }
                    }
                }
            }
            else
            {
                RaycastHit raycastNewHit;
                if (Physics.Raycast(mousePointer.newGlobalCam.ScreenPointToRay(Input.mousePosition), out raycastNewHit, float.PositiveInfinity, mousePointer.gridCam.GetComponent<mousePointer>().wallRaycastMask))
                {
                    if (raycastNewHit.collider == null)
                    {
                        return;
                    }
                }
            }
        }
        else
        {
            // No face vertices means no pivot move, registration or wall mask update on this call.
            return;
        }

        // The wall mask, when the product has one, takes the product's final position and
        // rotation.
        if (dragsceneScript != null && dragsceneScript.wallMask != null)
        {
            dragsceneScript.wallMask.transform.position = transform.position;
            dragsceneScript.wallMask.transform.eulerAngles = transform.eulerAngles;
        }
    }

    /// <summary>
    /// Average of the given points; null or empty input gives Vector3.zero. Example: (0,0,0) and
    /// (2,4,6) give (1,2,3).
    /// </summary>
    public Vector3 CenterOfVectors(Vector3[] vectors)
    {
        Vector3 sum = Vector3.zero;
        if (vectors == null || vectors.Length == 0)
        {
            return sum;
        }

        foreach (Vector3 vec in vectors)
        {
            sum += vec;
        }
        return sum / (float)vectors.Length;
    }

    /// <summary>
    /// Pivot object created on the first press outside "3D" mode and reused after.
    /// </summary>
    GameObject TempParentOBj;
    Collider lastCollider;

    public GameObject duplicateMask;

    /// <summary>
    /// Wall whose product list currently holds this product; the registration methods compare new
    /// walls against it.
    /// </summary>
    public Wall_New onTheWall;
    /// <summary>
    /// Pivot screen position and pivot-to-hit gap captured at the press.
    /// </summary>
    private Vector3 screenPointOff;
    private Vector3 offSetOff;

    /// <summary>
    /// Turns the product to face away from the face it is snapped to, unless the user has rotated
    /// it, and moves it to nearestpoint. The first Wall-tagged hit is kept in lastSideWall, while
    /// any other collider replaces it each time.
    /// </summary>
    private void SetWallFaceSnap(RaycastHit hitMin)
    {
        shouldMove = true;
        if (!dragsceneScript.ifRotated)
        {
            // LookRotation with the hit normal points the product's forward (+z) along the normal.
            transform.rotation = Quaternion.LookRotation(hitMin.normal);
        }
        Vector3 newPos;
        if (thisProduct.itemType.Contains("sprite") && transform.name.Contains("2dItem"))
        {
            Vector3 tempRotation = transform.eulerAngles;
            tempRotation.x = 90f;
            transform.eulerAngles = tempRotation;
        }
        if (hitMin.collider.tag == "Wall")
        {
            if (lastSideWall == null)
            {
                lastSideWall = hitMin.collider.transform;
            }
        }
        else
        {
            lastSideWall = hitMin.collider.transform;
        }
        // Only x and z follow the face point; the product keeps its current height.
        newPos = new Vector3(nearestpoint.x, transform.position.y, nearestpoint.z);
        transform.position = newPos;
        // Runs after the move, so the range check records the new position as lastOnwallPlacement.
        CheckBeforMovingForSideSnap(snappingOnWall, nearestpoint);
    }

    private void DoNotTouchTheObj()
    {
        shouldMove = false;
    }

    public void ShowMeasuringLines()
    {
    }

    /// <summary>
    /// Finds which unwrapped face of the hit wall holds the hit point. The probe's child camera is
    /// first aimed at the hit; then every triangle of every face is turned from mesh space to world
    /// space (position + rotation × scaled vertex) and then to that camera's screen. On a match it
    /// stores faceIndex, sets foundFace and fills the triangle lists. Returns early for a null hit,
    /// a non-Wall collider or a wall without unwrap data.
    /// </summary>
    public void DetectFaceOfPolygon(RaycastHit hitPos)
    {
        RaycastHit hit2;
        if (shouldWallSnapHitRay)
        {
            hit2 = hitPos;
        }
        else
        {
            Physics.Raycast(mousePointer.newGlobalCam.ScreenPointToRay(Input.mousePosition), out hit2, float.PositiveInfinity, mousePointer.gridCam.GetComponent<mousePointer>().wallRaycastMask);
        }
        
        if (hit2.collider == null)
        {
            return;
        }
        if (hit2.collider.gameObject.tag == "Wall")
        {

            AutoTextureTiling att = hit2.collider.transform.GetComponent<AutoTextureTiling>();
            Bounds Bellb = (transform.GetComponent<MeshRenderer>()).bounds;
            Vector3 Cellb = Bellb.extents;
            wallSnapCube.GetComponentInChildren<Camera>().transform.LookAt(hit2.point);
            if (!att)
            {
                // DynamicTextureTiling is stored in the AutoTextureTiling variable, so either
                // component supplies faceUnwrapData.
                att = hit2.transform.GetComponent<DynamicTextureTiling>();
            }
            if (att == null || att.faceUnwrapData == null)
            {// determines wether the texture materian missing on the wall.
                return;
            }
            Vector3 HitPoint = hit2.point;
            AutoTextureTiling attHelper = hit2.transform.GetComponent<AutoTextureTiling>();
            for (int faceCounter = 0; faceCounter < att.faceUnwrapData.Length; faceCounter++)
            {
                for (int triCounter = 0; triCounter < att.faceUnwrapData[faceCounter].Triangles.Length; triCounter += 3)
                {
                    int index = att.faceUnwrapData[faceCounter].Triangles[triCounter];
                    int index1 = att.faceUnwrapData[faceCounter].Triangles[triCounter + 1];
                    int index2 = att.faceUnwrapData[faceCounter].Triangles[triCounter + 2];

                    Vector2 p1 = (Vector2)wallSnapCube.GetComponentInChildren<Camera>().WorldToScreenPoint(att.transform.position + att.transform.rotation * Vector3.Scale(att.meshFilter.sharedMesh.vertices[index], att.transform.lossyScale));
                    Vector2 p2 = (Vector2)wallSnapCube.GetComponentInChildren<Camera>().WorldToScreenPoint(att.transform.position + att.transform.rotation * Vector3.Scale(att.meshFilter.sharedMesh.vertices[index1], att.transform.lossyScale));
                    Vector2 p3 = (Vector2)wallSnapCube.GetComponentInChildren<Camera>().WorldToScreenPoint(att.transform.position + att.transform.rotation * Vector3.Scale(att.meshFilter.sharedMesh.vertices[index2], att.transform.lossyScale));

                    Vector3 hpp1 = att.transform.position + att.transform.rotation * Vector3.Scale(att.meshFilter.sharedMesh.vertices[index], att.transform.lossyScale);
                    Vector3 hpp2 = att.transform.position + att.transform.rotation * Vector3.Scale(att.meshFilter.sharedMesh.vertices[index1], att.transform.lossyScale);
                    Vector3 hpp3 = att.transform.position + att.transform.rotation * Vector3.Scale(att.meshFilter.sharedMesh.vertices[index2], att.transform.lossyScale);

                    // Screen-space centroid of the triangle, used as the origin for the winding
                    // test.
                    Vector2 selectedHitPoint = (p1 + p2 + p3) / 3;

                    Mesh colMesh = hit2.collider.GetComponent<MeshCollider>().sharedMesh;
                    Vector3[] verts = colMesh.vertices;
                    int[] tris = colMesh.triangles;
                    Vector3 p0 = verts[tris[hit2.triangleIndex * 3]];
                    Vector3 p1i = verts[tris[hit2.triangleIndex * 3 + 1]];
                    Vector3 p2i = verts[tris[hit2.triangleIndex * 3 + 2]];

                    // The z of the cross product of two centroid-to-corner vectors gives the
                    // on-screen winding; only triangles wound clockwise on screen (screen y points
                    // up) go on to the point test.
                    if (Vector3.Cross(p1 - selectedHitPoint, p2 - selectedHitPoint).z < 0)
                    {
                        if(shouldWallSnapHitRay)
                        {
                            Vector3 HitPoint2 = hitPos.point;

                            // The hit point is projected through the same camera so it can be
                            // compared in screen space with the triangle corners.
                            if (IsScreenPointInTriangle(p1, p2, p3, wallSnapCube.GetComponentInChildren<Camera>().WorldToScreenPoint(HitPoint2)))
                            {  
                                faceIndex = faceCounter;
                                foundFace = true;
                                SetSelectedTrianglesFor(att);
                                // break leaves only the triangle loop, so later faces are still
                                // tested and a later match replaces faceIndex.
                                break;

                            }
                        }
                        else
                        {
                            // Without the wall snap ray, the point is moved to the closest point
                            // on the wall collider before it is projected through the snap cube
                            // camera.
                            Vector3 nearestVertice = hit2.collider.ClosestPoint(hitPos.point);
                            Vector3 NearestPointOnVertice = hit2.collider.ClosestPointOnBounds(hitPos.point);
                            Vector3 PhysicsClosestPoint = Physics.ClosestPoint(hitPos.point, hitPos.collider,hitPos.collider.transform.position, hitPos.collider.transform.rotation);

                            // In this branch the triangle lists are rebuilt for the current
                            // faceIndex before the test, so until a match they describe the face
                            // found earlier.
                            SetSelectedTrianglesFor(att);
                            if (IsScreenPointInTriangle(p1, p2, p3, wallSnapCube.GetComponentInChildren<Camera>().WorldToScreenPoint(nearestVertice)))
                            {
                                faceIndex = faceCounter;
                                foundFace = true;
                                break;
                            }
                        }
                    }
                }

            }
        }
    }


        /// <summary>
        /// Barycentric test in 2D: b and c are the weights of p1 and p2 and a = 1 - b - c the
        /// weight of p3, and the point is inside when all are non-negative, so points on an edge
        /// count. Example: p1 (0,0), p2 (4,0), p3 (0,4), p (1,1) give a denominator of 16, b = 0.5,
        /// c = 0.25, a = 0.25, so true. A degenerate triangle has a zero denominator; its infinite
        /// or NaN weights fail the checks, so it returns false.
        /// </summary>
        public bool IsScreenPointInTriangle(Vector2 p1, Vector2 p2, Vector2 p3,  Vector2 p)
        {
            float denominator = ((p2.y - p3.y) * (p1.x - p3.x) + (p3.x - p2.x) * (p1.y - p3.y));   
            float b = ((p2.y - p3.y) * (p.x - p3.x) + (p3.x - p2.x) * (p.y - p3.y)) / denominator;
            float c = ((p3.y - p1.y) * (p.x - p3.x) + (p1.x - p3.x) * (p.y - p3.y)) / denominator;
            float a = 1 - b - c;

            return b >= 0 && b <= 1 && c >= 0 && c <= 1 && a >= 0;  
       }


        /// <summary>
        /// Copies the vertices of face faceIndex and of its paired face into the two lists and
        /// publishes the face's average normal. The pair is face 4 when faceIndex is 1 and face 1
        /// otherwise, so faceUnwrapData needs at least five entries when faceIndex is 1. An
        /// out-of-range faceIndex leaves the lists as they were.
        /// </summary>
        public void SetSelectedTrianglesFor(AutoTextureTiling att)
    {
        if (faceIndex < 0 || faceIndex >= att.faceUnwrapData.Length)
        {
            return;
        }
        Vector3[] currentFaceTriangles = new Vector3[att.faceUnwrapData[faceIndex].Triangles.Length];
        var vaultFace = faceIndex;

        if (faceIndex == 1)
        {
            vaultFace = 4;
        }
        else
        {
            vaultFace = 1;
        }
        Vector3[] oppositeFaceTriangles = new Vector3[att.faceUnwrapData[vaultFace].Triangles.Length];
        for (int triCounter = 0; triCounter < att.faceUnwrapData[faceIndex].Triangles.Length; triCounter++) 
        {
            int tempNorm = att.faceUnwrapData[faceIndex].Triangles[triCounter];
            Vector3 tempNormalforvetices = att.meshFilter.sharedMesh.normals[tempNorm];
            // The normal is divided by the wall's scale on each axis so the 0.001 push, once the
            // mesh scale is applied, is about 0.001 world units; e.g. scale z of 0.2 and normal
            // (0,0,1) give a local push of 0.005 on z.
            tempNormalforvetices = new Vector3( tempNormalforvetices.x / att.transform.lossyScale.x, tempNormalforvetices.y / att.transform.lossyScale.y, tempNormalforvetices.z / att.transform.lossyScale.z);
            currentFaceTriangles[triCounter] = att.meshFilter.sharedMesh.vertices[tempNorm] + (tempNormalforvetices * 0.001f);
        }
        for (int triCounter = 0; triCounter < att.faceUnwrapData[vaultFace].Triangles.Length; triCounter++)
        {
            int tempNorm = att.faceUnwrapData[vaultFace].Triangles[triCounter];
            Vector3 tempNormalforvetices = att.meshFilter.sharedMesh.normals[tempNorm];
            tempNormalforvetices = new Vector3(tempNormalforvetices.x / att.transform.lossyScale.x, tempNormalforvetices.y / att.transform.lossyScale.y, tempNormalforvetices.z / att.transform.lossyScale.z);
            oppositeFaceTriangles[triCounter] = (att.meshFilter.sharedMesh.vertices[tempNorm] ) + (tempNormalforvetices * 0.001f);
        }

        currentSelectedTriangles = new List<Vector3>(currentFaceTriangles);
        OppositeSelectedTriangles = new List<Vector3>(oppositeFaceTriangles);
        // Static, so every instance sees the normal of the last face picked by any product.
        currentSelectedTriangleNormal = att.faceUnwrapData[faceIndex].AverageNormal;
    }
}
