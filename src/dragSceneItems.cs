/*
 * Attached to each placed product, this component lets the pointer move the product across the
 * floor plan, tracks which room owns it, and works out its display size. OnMouseDownFunction
 * selects the product, opens the product panel and records where the pointer grabbed it: the x/z
 * offset in diffrencePos and the vertical wall gap in onDownWalDrgDiffPos. OnMouseDragFunction
 * subtracts those offsets from each new raycast hit to place the item, and hands the height of
 * wall-snapped items in 3D to WallSnapping. OnMouseUpFunction raycasts again to move ceiling items
 * into the room of the ceiling under the pointer, then turns ceiling colliders off after a short
 * delay. Every handler reads thisProduct, so it has to be assigned first, as SetDragSceneScript
 * does, which also fills the size data used by GetFraction and updateScaleOfSelectedObj.
 */
using System.Collections;
using System.Collections.Generic;
using weltaNor;
using UnityEngine;

/// <summary>
/// Holds the drag, selection and size state for one placed product, and relays pointer events to
/// shared scene objects reached through static fields on other classes.
/// </summary>
public class dragSceneItems : MonoBehaviour
{
    public bool shouldMove = true, canBedragged = true;
    public Camera gridCam;
    public Vector3 itempos, mousePos, new3dMousePos;
    public ArrayList savedTickArrayPos = new ArrayList();
    public List<bool> savedTickBoolList = new List<bool>();
    public Product thisProduct;
    GameObject rotater;
    ActivateTools acvtivateToolScript;
    public productInfopannel productInfoScript;
    public string itemAbovefloorUnit = string.Empty;
    private GameObject rotateCircle;
    Vector3 savedMousePos, savedObjPos, DiffrenceObjPos;
    public bool ifProductLocked;
    /// <summary>
    /// Filled in Awake with every material of every child MeshRenderer, each mapped to an empty
    /// string; Dictionary.Add throws if the same Material reference is added twice.
    /// </summary>
    public Dictionary<Material, string> materialTextureList = new Dictionary<Material, string>();
    public bool applyDefaultTetureOnce;
    /// <summary>
    /// The whole-number part of the size chosen in SetDragSceneScript (override or base), in
    /// measureUnit; the matching fractional parts are in the drppitem fields on the next line.
    /// </summary>
    public float pitemHeight, pitemWidth, pitemLength, pitemAbvFloor;
    public float drppitemHeight, drppitemWidth, drppitemLength, drppitemAbvFloor;
    public GameObject myNumber;
    public bool ifMoveVertical;
    public bool isSprite;
    public bool ifRotated;
    public string snapTo = string.Empty;
    /// <summary>
    /// Filled by SetDragSceneScript from the product's base and override sizes; pOverride picks
    /// which one updateScaleOfSelectedObj scales against.
    /// </summary>
    public Size base_size = new Size();
    public Size override_size = new Size();
    public bool pOverride;
    public bool ifMeasureLocked;
    public bool ifpadLocked;
    public bool iflockWarningShowdOnce;
    public string measureUnit = string.Empty;
    public tk2dUIDropDownItem WidthlastSelectedItem;
    public Quaternion savedProductRotation = new Quaternion(0f, 0f, 0f, 0f);
    /// <summary>
    /// diffrencePos is written on press and read during drag; mouseoffsetPos is the drag target,
    /// and it keeps its last value from one drag step to the next.
    /// </summary>
    Vector3 offsetMousePos, offset, diffPos, mouseOrignalPos, mouseWorldPos, mouseoffsetPos, diffrencePos;
    public GameObject rotateObj;
    public Room productInRoom, productInLastRoom;
    public Room_New productInRoom_new, productInLastRoom_new;
    public bool ifProductFlipped;
    public float drpAboveFloor;
    private bool beingDragged = false;
    private Vector3 oldPosition;

    public bool ifProductXFlipped = false, ifProductZFlipped = false;
    public bool ifMoving = false;
    public string objType = string.Empty;
    /// <summary>
    /// onDownWalDrgDiffPos.y keeps the unsigned vertical gap between the item and the wall hit at
    /// press time, for wall-snapped items in 3D.
    /// </summary>
    Vector3 onDownWalHitVector, onDownWalDrgDiffPos;
    public Vector3 createdScale;
    public GameObject sprite2dPairObject, obj3dPairdObject;
    public bool ifMovingByGizmo = false;
    Camera NewRayCastCam;
    public Dictionary<ProductMaterial, ProductTextureUrl> selectedTextureList = new Dictionary<ProductMaterial, ProductTextureUrl>();
    public Room_New inThisRoom;
    public GameObject wallMask;
    public string doorGizmoType = "none";

    /// <summary>
    /// A measurement split into a whole part and a fraction part; the measured value is val + frac.
    /// </summary>
    public class Vector
    {
        public float val;

        public float frac;
    }

    /// <summary>
    /// Three measurements with a unit string, which updateScaleOfSelectedObj compares against
    /// "metric" and "imperial".
    /// </summary>
    public class Size
    {
        public Vector height, width, length;

        public string unit = string.Empty;

        public Size()
        {
            height = new Vector();
            width = new Vector();
            length = new Vector();
        }
    }

    /// <summary>
    /// Takes its cameras and helper scripts from static fields on other classes, so those have to
    /// be set before this component wakes. The gridCam assignment has to run before its
    /// ActivateTools component is looked up.
    /// </summary>
    private void Awake()
    {
        gridCam = CreateWallPillar.gridcam;
        acvtivateToolScript = gridCam.GetComponent<ActivateTools>();
        productInfoScript = mousePointer.guiCamera.GetComponent<productInfopannel>();
        rotateObj = acvtivateToolScript.rotater;
        NewRayCastCam = mousePointer.newGlobalCam;
        shouldMove = true;
        canBedragged = false;
        // Keeps the scale the object had when it was created.
        createdScale = transform.localScale;
        MeshRenderer[] meshrendList = gameObject.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer meshRend in meshrendList)
        {
            foreach (Material mat in meshRend.materials)
            {
                materialTextureList.Add(mat, string.Empty);
            }
        }
    }

    // Update is called once per frame
    private void Update()
    {

    }

    /// <summary>
    /// Runs once per drag step. It returns at once while the pointer is over the GUI. A locked
    /// product is not moved, but its edit handle is still realigned at the end.
    /// </summary>
    public void OnMouseDragFunction()
    {
        if (mousePointer.touchingGuiBool)
            return;

        if (!ifProductLocked)
        {
            // Nearest-wall detection is run again on every drag step, before the item moves.
            mousePointer.guiCamera.GetComponent<ProductMeasurement>().DetectNearestWalls(transform);
            mouseOrignalPos = Input.mousePosition;
            mouseWorldPos = NewRayCastCam.ScreenToWorldPoint(mouseOrignalPos);
            RaycastHit hit;
            // Only the 2D camera mode raycasts against every layer; all other modes limit the hit
            // to productDrag_3d_layrmsk.
            if (DrawLine76.currentCameraMode == "2D" && DrawLine76.currentCameraMode != "build")
            {
                mouseWorldPos = NewRayCastCam.ScreenToWorldPoint(mouseOrignalPos);
                Physics.Raycast(NewRayCastCam.ScreenPointToRay(Input.mousePosition), out hit, 1000f);
            }
            else
            {
                Physics.Raycast(NewRayCastCam.ScreenPointToRay(Input.mousePosition), out hit, 1000f, productInfoScript.productDrag_3d_layrmsk);
            }
            // Whatever the mode, the drag target comes from the raycast hit point, which is the
            // zero vector when the ray hits nothing.
            mouseWorldPos = hit.point;
            // Subtracts the signed offset captured on press. Example: item at x=2, pressed at x=2.5
            // gives an offset of 0.5; dragging to x=4 places the item at 3.5. When the pointer is
            // level with the item on an axis, the last offset for that axis is kept.
            if (mouseWorldPos.x > transform.position.x)
            {
                mouseoffsetPos.x = mouseWorldPos.x - diffrencePos.x;
            }
            else if (mouseWorldPos.x < transform.position.x)
            {
                mouseoffsetPos.x = mouseWorldPos.x - diffrencePos.x;
            }
            if (mouseWorldPos.z > transform.position.z)
            {
                mouseoffsetPos.z = mouseWorldPos.z - diffrencePos.z;
            }
            else if (mouseWorldPos.z < transform.position.z)
            {
                mouseoffsetPos.z = mouseWorldPos.z - diffrencePos.z;
            }
            // A missed raycast, or a zero offset on either axis, is treated as no usable hit, so
            // the item does not move to the world origin when the raycast misses and hit.point is zero.
            if (hit.collider != null && mouseoffsetPos.x != 0 && mouseoffsetPos.z != 0)
            {
                // Every mode other than 3D moves the item on x and z and keeps its current height;
                // wall-snapped items also drag their wallMask with them.
                if (DrawLine76.currentCameraMode != "3D")
                {
                    if (thisProduct.snapto.Contains("wall"))
                    {
                        transform.position = new Vector3(mouseoffsetPos.x, transform.position.y, mouseoffsetPos.z);
                        if (wallMask != null)
                            wallMask.transform.position = transform.position;

                    }
                    else
                    {
                        transform.position = new Vector3(mouseoffsetPos.x, transform.position.y, mouseoffsetPos.z);
                    }

                    // For sprite and model pairs, the partner copies only the x coordinate. The
                    // sprite partner takes priority when both are set, as in MovePairs.
                    if (thisProduct.itemType == "sprite_image_obj")
                    {
                        if (sprite2dPairObject != null)
                        {
                            sprite2dPairObject.transform.position = new Vector3(transform.position.x, sprite2dPairObject.transform.position.y, sprite2dPairObject.transform.position.z);
                        }
                        else if (obj3dPairdObject != null)
                        {
                            obj3dPairdObject.transform.position = new Vector3(transform.position.x, obj3dPairdObject.transform.position.y, obj3dPairdObject.transform.position.z);
                        }
                    }
                }
                else
                {
                    if (hit.collider != null)
                    {
                        // In 3D, a wall-snapped item moves only while ifMoveVertical is set;
                        // otherwise this step leaves it where it is.
                        if (thisProduct.snapto.Contains("wall"))
                        {
                            RaycastHit hitwall;
                            // A second ray, limited to the wall layer mask, finds the wall point
                            // under the pointer.
                            Physics.Raycast(mousePointer.newGlobalCam.ScreenPointToRay(Input.mousePosition), out hitwall, 1000f, productInfoScript.productWallDrag_3d_layrmsk);
                            Vector3 hitPoint = transform.position;
                            if (hitwall.collider != null)
                            {
                                onDownWalHitVector = hitwall.point;
                                // The press-time gap is re-applied toward the item. Example: item
                                // at y=1, pressed at y=1.3, stored gap 0.3; a later hit at y=1.8
                                // gives 1.5, and a hit at y=0.4 gives 0.7. At equal height the raw
                                // hit is used.
                                if (onDownWalHitVector.y > transform.position.y)
                                {
                                    onDownWalHitVector.y = onDownWalHitVector.y - onDownWalDrgDiffPos.y;
                                }
                                else if (onDownWalHitVector.y < transform.position.y)
                                {
                                    onDownWalHitVector.y = onDownWalHitVector.y + onDownWalDrgDiffPos.y;
                                }
                                hitPoint = onDownWalHitVector;
                            }
                            if (ifMoveVertical)
                            {
                                // The wall hit is passed on only through new3dMousePos. The height
                                // applied comes from WallSnapping.SetYPos, while x and z come from
                                // the drag offset.
                                new3dMousePos = hitPoint;
                                //This logic is imortant for y axis manupulation
                                Vector3 concadWallUp = GetComponent<WallSnapping>().SetYPos();
                                transform.position = new Vector3(mouseoffsetPos.x, concadWallUp.y, mouseoffsetPos.z);
                                if (thisProduct.snapto == "wall_centre_line")
                                {
                                    print("check for set mask " );
                                    GetComponent<WallSnapping>().SetMask(transform.position);
                                }

                                // Refreshes the panel's numbers and the selected object's
                                // measurement after each vertical wall move.
                                productInfoScript.UpdateWorldToTextFloat(this);
                                productInfoScript.UpdateMeasurmentOnApply(null);//update only the measurement of seleected view object
							}
                        }
                        else
                        {
                             transform.position = new Vector3(mouseoffsetPos.x, transform.position.y, mouseoffsetPos.z);
                        }
                    }
                }
            }

            // In every mode except 3D, the measure lines are redrawn on each drag step.
            if (DrawLine76.currentCameraMode != "3D")
            {
                ShowHideMeasureLines(true);
            }
        }
        // The edit handle follows non-wall items, whether or not the item is locked.
        if (GetComponent<LE_Object>() != null && GetComponent<LE_Object>().m_editHandle != null)
        {
            if (!thisProduct.snapto.Contains("wall"))
                GetComponent<LE_Object>().m_editHandle.transform.position = transform.position;
        }
    }

    /// <summary>
    /// Runs on press. It selects the item, sets up the tools and helpers, records the grab offsets
    /// and, in group moves, makes this item the root that carries the group.
    /// </summary>
    public void OnMouseDownFunction()
    {
        if (mousePointer.touchingGuiBool)
            return;

		print("on down select scene");
		// ifMoving stays true until OnMouseUpFunction clears it.
		ifMoving = true;
        GetComponent<boundingBox>().enabled = true;
        // Both branches use the same camera. Outside 2D, the raycast helper is shown half a unit
        // below the item; OnMouseUpFunction moves it back to RaycastHelperPos and hides it.
        if (DrawLine76.currentCameraMode == "2D" && DrawLine76.currentCameraMode != "build")
        {
            gridCam = mousePointer.newGlobalCam;
        }
        else
        {
            gridCam = mousePointer.newGlobalCam;
            productInfoScript.raycast3Dhelper.gameObject.SetActive(true);
            productInfoScript.raycast3Dhelper.position = new Vector3(productInfoScript.raycast3Dhelper.position.x, transform.position.y - 0.5f, productInfoScript.raycast3Dhelper.position.z);
        }
        // When a different object was selected before and this is not a group move, that object's
        // gizmo is removed and it is put back on layer 14.
        if (productInfoScript.lastSelected != null && productInfoScript.lastSelected != gameObject)
        {
            if (!productInfoScript.moveMultipleList)
            {

                if (productInfoScript.lastSelected.GetComponent<LE_Object>() != null)
                {
                    productInfoScript.RemoveTransformGizmo(productInfoScript.lastSelected);
                    productInfoScript.lastSelected.layer = 14;
                    if ((productInfoScript.selectedGo != null) && (productInfoScript.selectedGo != gameObject))
                    {
                        productInfoScript.RemoveTransformGizmo(productInfoScript.selectedGo);
                    }
                }
            }
        }
        // Needs an LE_Object on this object. In 3D, wall_centre_line items get NO_EDIT; other
        // modes also recalibrate the handle colliders and reset the height through ResetYPosIn2D.
        if (DrawLine76.currentCameraMode == "3D")
        {
            if (GetComponent<dragSceneItems>().thisProduct.snapto == "wall_centre_line")
            {
                GetComponent<LE_Object>().EditMode = LE_EObjectEditMode.NO_EDIT;
            }
            else
            {
                GetComponent<LE_Object>().EditMode = productInfoScript.EditMode;
            }
        }
        else
        {
            GetComponent<LE_Object>().EditMode = productInfoScript.EditMode;
            GetComponent<LE_Object>().CalibrateHandleColliders();
            ResetYPosIn2D();
        }
        // The panel slide-in animations play only while isPanelup is false, so repeated presses
        // don't replay them.
        if (!productInfoScript.isPanelup)
        {
            productInfoScript.removeDropDown();
            productInfoScript.productPannel.GetComponent<Animation>().Play("productPannelAnim");
            productInfoScript.buttonPannel.GetComponent<Animation>().Play("productPannelAnim1");
            productInfoScript.isPanelup = true;
        }

        productInfoScript.updatePannel(thisProduct, gameObject);
        RaycastHit hit;
        RaycastHit hitWall;
        // In 2D the grab offset is measured from the camera's ScreenToWorldPoint of the pointer;
        // in the other modes it is measured from the raycast hit.
        if (DrawLine76.currentCameraMode == "2D")
        {
            mouseOrignalPos = Input.mousePosition;
            mouseWorldPos = NewRayCastCam.ScreenToWorldPoint(mouseOrignalPos);
            Physics.Raycast(NewRayCastCam.ScreenPointToRay(Input.mousePosition), out hit, 1000f);
        }
        else
        {
            Physics.Raycast(NewRayCastCam.ScreenPointToRay(Input.mousePosition), out hit, 1000f, productInfoScript.productDrag_3d_layrmsk);
            mouseWorldPos = hit.point;
            Physics.Raycast(NewRayCastCam.ScreenPointToRay(Input.mousePosition), out hitWall, 1000f, productInfoScript.productWallDrag_3d_layrmsk);
            // The gap is stored as a positive magnitude, and the drag step works out its sign.
            // When the heights are equal, the previous gap is kept.
            if (hitWall.collider != null)
            {
                onDownWalHitVector = hitWall.point;
                if (onDownWalHitVector.y > transform.position.y)
                {
                    onDownWalDrgDiffPos.y = onDownWalHitVector.y - transform.position.y;
                }
                else if (onDownWalHitVector.y < transform.position.y)
                {
                    onDownWalDrgDiffPos.y = transform.position.y - onDownWalHitVector.y;
                }
            }
        }
        // With no hit, the offset from the previous press stays in place.
        if (hit.collider != null)
        {
            // On press, stores the signed per-axis offset from the item to the hit point; the
            // drag handler subtracts it from the pointer, so the grab point keeps its distance
            // instead of the item jumping to the cursor.
            if (mouseWorldPos.x > transform.position.x)
            {
                diffrencePos.x = mouseWorldPos.x - transform.position.x;
            }
            else if (mouseWorldPos.x < transform.position.x)
            {
                diffrencePos.x = mouseWorldPos.x - transform.position.x;
            }
            if (mouseWorldPos.z > transform.position.z)
            {
                diffrencePos.z = mouseWorldPos.z - transform.position.z;
            }
            else if (mouseWorldPos.z < transform.position.z)
            {
                diffrencePos.z = mouseWorldPos.z - transform.position.z;
            }

        }
        // For unlocked non-wall items, the rotate tool is parked 10 units along z from the item.
        // Wall items drop the rotate tool and instead align the wall-drag helper to the item's
        // position and yaw.
        if (!thisProduct.snapto.Contains("wall"))
        {
            if (!ifProductLocked)
                rotateObj.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 10f);
        }
        else
        {

            ActivateTools.removeROtateTool();
            productInfoScript.raycastWallDrg3Dhelper.position = transform.position;
            productInfoScript.raycastWallDrg3Dhelper.eulerAngles = new Vector3(productInfoScript.raycastWallDrg3Dhelper.eulerAngles.x, transform.eulerAngles.y, productInfoScript.raycastWallDrg3Dhelper.eulerAngles.z);
        }

        // Group move. An item that already has children or a parent is taken out of
        // multipleProductParent's hierarchy. Otherwise the group's previous root is moved into the
        // group, and the group is parented under this item so it moves with it.
        if (productInfoScript.moveMultipleList)
        {
            ActivateTools.removeROtateTool();
            if (gameObject.transform.childCount > 0 || gameObject.transform.parent!=null)
            {
                Transform[] ar = productInfoScript.multipleProductParent.GetComponentsInChildren<Transform>();
                foreach (Transform t in ar)
                {
                    if (gameObject == t.gameObject)
                    {
                        gameObject.transform.parent = null;
                    }
                }
                if (productInfoScript.multipleProductParent.transform.parent == transform)
                {
                    productInfoScript.multipleProductParent.transform.parent = null;
                }
            }
            else
            {
                if (productInfoScript.multipleProductParent.transform.parent != null)
                {
                    Transform oldParent = productInfoScript.multipleProductParent.transform.parent;
                    productInfoScript.multipleProductParent.transform.parent = null;
                    oldParent.transform.parent = productInfoScript.multipleProductParent.transform;
                }
                transform.parent = null;

                productInfoScript.multipleProductParent.transform.parent = transform;

            }

        }

        // The rotate tool's renderers stay hidden while the item is held; OnMouseUpFunction calls
        // setRotateTool again for non-wall items.
        rotateObj.GetComponent<Renderer>().enabled = false;

        MeshRenderer[] shpLists = rotateObj.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer shp in shpLists)
        {
            shp.enabled = false;
        }
        // While a ceiling item is held, all ceiling colliders are enabled so the release raycast
        // against cielingLayerMask can hit a ceiling; SwitchOffCeilingCollider disables them 0.1 s
        // after release.
        if (thisProduct.snapto.Trim() == "ceiling")
        {
            CreateWallPillar.EnableAllCeilingsCollider(true);
            if (thisProduct.itemType != "obj")
                CreateWallPillar.EnableAllCeilingtoConvex(true);
        }
        mousePointer.guiCamera.GetComponent<selectedMeasurePannel>().UnselectMeasureLine();
        productInfoScript.ChangeMeasurments();
    }

    /// <summary>
    /// Runs on release. It hides the measure lines, restores the rotate tool for non-wall items and
    /// updates which room owns the item.
    /// </summary>
    public void OnMouseUpFunction()
    {
        ifMoving = false;
        ShowHideMeasureLines(false);

        if (!thisProduct.snapto.Contains("wall"))
        {
            rotateObj.GetComponent<rotate_tool_new>().setRotateTool(transform.gameObject);
        }
        LayerMask cloneMask;
        if (thisProduct.snapto.Trim() == "ceiling")
        {
            cloneMask = mousePointer.guiCamera.GetComponent<productInfopannel>().cielingLayerMask;
        }
        else
        {
            cloneMask = rotateGizmoOfff.cloneMask;
        }
        RaycastHit hit;
        // The release ray reaches 10000 units outside 3D and 1000 units in 3D.
        if (DrawLine76.currentCameraMode != "3D")
        {
            Physics.Raycast(mousePointer.newGlobalCam.ScreenPointToRay(Input.mousePosition), out hit, 10000f, cloneMask);
        }
        else
        {
            Physics.Raycast(mousePointer.newGlobalCam.ScreenPointToRay(Input.mousePosition), out hit, 1000f, cloneMask);
        }
        // A hit on a layer-15 ceiling that belongs to another room moves the item into that room.
        // A hit on anything else leaves the room unchanged.
        if (hit.collider != null)
        {
            if ((hit.collider.gameObject.layer == 15) && thisProduct.snapto == "ceiling")
            {
                if (hit.collider.gameObject.GetComponent<Ceiling>() != null)
                {
                    if (hit.collider.gameObject.GetComponent<Ceiling>().myRoom != productInRoom)
                    {
                        if (productInRoom != null)
                        {
                            // When this object is the only one listed for its product, the whole
                            // entry is dropped; otherwise only this object is removed. The indexer
                            // throws if thisProduct is not a key.
                            if (productInRoom.cartProductsList[thisProduct].Count == 1)
                            {
                                productInRoom.cartProductsList.Remove(thisProduct);
                            }
                            else
                            {
                                productInRoom.cartProductsList[thisProduct].Remove(gameObject);
                            }
                        }
                        productInRoom = hit.collider.gameObject.GetComponent<Ceiling>().myRoom;
                        hit.collider.gameObject.GetComponent<Ceiling>().myRoom.AddProduct(thisProduct, gameObject);
                    }
                }
            }
        }
        else
        {
            // With no hit at all, the item leaves its current room and productInRoom is cleared.
            if (productInRoom != null)
            {
                if (productInRoom.cartProductsList[thisProduct].Count == 1)
                {
                    productInRoom.cartProductsList.Remove(thisProduct);
                }
                else
                {
                    productInRoom.cartProductsList[thisProduct].Remove(gameObject);
                }
                productInRoom = null;
            }
        }

        productInfoScript.raycast3Dhelper.position = productInfoScript.RaycastHelperPos;
        productInfoScript.raycast3Dhelper.gameObject.SetActive(false);
        StartCoroutine(SwitchOffCeilingCollider());
        mousePointer.guiCamera.GetComponent<ProductMeasurement>().HideAllProductMeasureLines();
    }

    /// <summary>
    /// Returns 0.545 when no override is set. Otherwise it returns 0.545 × override / base, with
    /// each side taken as val + frac. Example: base 10, override 15 in the same unit gives 0.8175.
    /// A metric base with an imperial override multiplies the override by 25.4, so base 508 with
    /// override 20 gives 0.545.
    /// </summary>
    public float updateScaleOfSelectedObj(Vector baseVal, Vector override_val)
    {
        float base_val = baseVal.val + baseVal.frac;
        float override_Val = override_val.val + override_val.frac;
        float scale = 0.0f;
        if (!pOverride)
        {
            scale = 0.545f;

        }
        else
        {
            if (override_size.unit == base_size.unit)
            {
                scale = (0.545f / base_val) * override_Val;

            }
            else
            {
                if (base_size.unit == "metric" && override_size.unit == "imperial")
                {
                    override_Val = override_Val * 25.4f;
                    scale = (0.545f / base_val) * override_Val;
                }
                else
                {
                    // Any other pair of differing units, such as an empty unit string, leaves
                    // scale at 0; a base total of 0 makes the division return infinity or NaN.
                    if (base_size.unit == "imperial" && override_size.unit == "metric")
                    {
                        override_Val = override_Val / 25.4f;
                        scale = (0.545f / base_val) * override_Val;
                    }
                }
            }
        }
        return scale;

    }

    /// <summary>
    /// Copies the product's base and override sizes, then chooses the pitem and drppitem values and
    /// measureUnit from whichever size isSizeOverride selects, and copies islocked into
    /// ifpadLocked.
    /// </summary>
    public void SetDragSceneScript(Product thisPRoduct)
    {
        thisProduct = thisPRoduct;
        base_size.height.val = thisPRoduct.product_size.size_height.val;
        base_size.height.frac = GetFraction(thisPRoduct.product_size.size_height.fraction);

        base_size.width.val = thisPRoduct.product_size.size_Width.val;
        base_size.width.frac = GetFraction(thisPRoduct.product_size.size_Width.fraction);

        base_size.length.val = thisPRoduct.product_size.size_length.val;
        base_size.length.frac = GetFraction(thisPRoduct.product_size.size_length.fraction);

        base_size.unit = thisPRoduct.product_size.size_measurement_format;

        pOverride = thisPRoduct.isSizeOverride;

        override_size.height.val = thisPRoduct.product_override_size.size_height.val;
        override_size.height.frac = GetFraction(thisPRoduct.product_override_size.size_height.fraction);

        override_size.width.val = thisPRoduct.product_override_size.size_Width.val;
        override_size.width.frac = GetFraction(thisPRoduct.product_override_size.size_Width.fraction);

        override_size.length.val = thisPRoduct.product_override_size.size_length.val;
        override_size.length.frac = GetFraction(thisPRoduct.product_override_size.size_length.fraction);

        override_size.unit = thisPRoduct.product_override_size.size_measurement_format;
        if (!pOverride)
        {
            pitemHeight = thisPRoduct.product_size.size_height.val;
            pitemWidth = thisPRoduct.product_size.size_Width.val;
            pitemLength = thisPRoduct.product_size.size_length.val;
            drppitemHeight = GetFraction(thisProduct.product_size.size_height.fraction);
            drppitemWidth = GetFraction(thisProduct.product_size.size_Width.fraction);
            drppitemLength = GetFraction(thisProduct.product_size.size_length.fraction);
            measureUnit = thisPRoduct.product_size.size_measurement_format;
        }
        else
        {
            pitemHeight = thisPRoduct.product_override_size.size_height.val;
            pitemWidth = thisPRoduct.product_override_size.size_Width.val;
            pitemLength = thisPRoduct.product_override_size.size_length.val;
            drppitemHeight = GetFraction(thisProduct.product_override_size.size_height.fraction);
            drppitemWidth = GetFraction(thisProduct.product_override_size.size_Width.fraction);
            drppitemLength = GetFraction(thisProduct.product_override_size.size_length.fraction);
            measureUnit = thisPRoduct.product_override_size.size_measurement_format;
        }

        ifpadLocked = thisProduct.islocked;
    }

    /// <summary>
    /// Turns a size fraction string into a float: "3/4" gives 0.75, "0.5" gives 0.5, and null or
    /// blank gives 0. Parts after a second slash are ignored, so "1/2/3" gives 0.5. float.Parse
    /// throws on non-numeric text, and "1/0" gives infinity.
    /// </summary>
    public float GetFraction(string fraction)
    {
        if (fraction == null || fraction.Trim() == string.Empty)
        {
            return 0.0f;
        }
        string[] split = fraction.Split('/');
        if (split.Length > 1)
        {
            return float.Parse(split[0]) / float.Parse(split[1]);
        }
        else
        {
            return float.Parse(split[0]);
        }
    }


    void OnCollisionEnter()
    {
    }


    void OnCollisionExit()
    {
    }

    /// <summary>
    /// Puts the item at floor level plus the panel's above-floor height for it, and keeps a
    /// wall_centre_line mask in step. The height is skipped when there is no panel, but the pair
    /// visibility below is still applied.
    /// </summary>
    public void ResetYPosIn3D()
    {
        if (productInfoScript != null)
        {
            transform.position = new Vector3(transform.position.x, ConfigStatics.FLOOR_POSITION + productInfoScript.UpdateAbvFloorPosofSelectedObj(pitemAbvFloor, drppitemAbvFloor, this), transform.position.z);
            if (thisProduct.snapto == "wall_centre_line" && wallMask != null)
            {
                wallMask.transform.position = transform.position;
            }
        }
        // A sprite and model pair shows its model in 3D.
        if (sprite2dPairObject != null || obj3dPairdObject != null)
            gameObject.SetActive(!isSprite);
    }

    /// <summary>
    /// Needs productInfoScript to be set, which Awake does. wall_centre_line items sit at half of
    /// the shared wall-snap height; other items use their own above-floor height.
    /// </summary>
    public void ResetYPosIn2D()
    {
        // A sprite and model pair shows its sprite in 2D.
        if (sprite2dPairObject != null || obj3dPairdObject != null)
            gameObject.SetActive(isSprite);
        if (thisProduct.snapto == "wall_centre_line")
        {
            transform.position = new Vector3(transform.position.x, ConfigStatics.FLOOR_POSITION + productInfoScript.globalAboveFloorWallSnap / 2f, transform.position.z);
        }
        else
        {
            transform.position = new Vector3(transform.position.x, ConfigStatics.FLOOR_POSITION + productInfoScript.UpdateAbvFloorPosofSelectedObj(pitemAbvFloor, drppitemAbvFloor, this), transform.position.z);
        }
    }


    public void SetItemAboveFloor()
    {
    }

    /// <summary>
    /// Waits 0.1 s so the release raycast in OnMouseUpFunction runs while the ceiling colliders are
    /// still on, then turns the colliders and the convex setting off, for ceiling items only.
    /// </summary>
    IEnumerator SwitchOffCeilingCollider()
    {
        yield return new WaitForSeconds(0.1f);
        if (thisProduct.snapto == "ceiling")
        {
            CreateWallPillar.EnableAllCeilingsCollider(false);
            CreateWallPillar.EnableAllCeilingtoConvex(false);

        }
    }

    /// <summary>
    /// Clears the selection tools if this item is selected, removes it from both room types and
    /// from the wall it snaps to, drops it from the created-object list, and then destroys it.
    /// Unity carries out the destruction at the end of the frame.
    /// </summary>
    public void DeleteProduct()
    {
        if (productInfoScript.selectedGo == gameObject)
        {
            productInfoScript.removeDropDown();
            ActivateTools.removeROtateTool();
            ActivateTools.RemoveTransformGizmoStatic();
            productInfoScript.selectedGo = null;
        }
        if (productInRoom != null)
        {
            productInRoom.RemoveProduct(thisProduct, gameObject);
        }
        if (productInRoom_new != null)
        {
            productInRoom_new.RemoveProduct(thisProduct, gameObject);
        }
        if (GetComponent<WallSnapping>() != null)
        {
            WallSnapping wallSnap = GetComponent<WallSnapping>();
            if (thisProduct.snapto == "wall_centre_line")
            {
                wallSnap.DestroyComponents();
            }
            wallSnap.onTheWall.RemoveProduct(thisProduct, gameObject);
            wallSnap.onTheWall.allCreatedProductsOnThisWall.Remove(this);
        }
        productInfoScript.objReader.GetComponent<createDragetitems>().createdObjList.Remove(gameObject);
        Destroy(gameObject);
    }

    /// <summary>
    /// With the default 0 it toggles vertical moving; any other value turns it off, so
    /// MoveVerticalToggele(1) always leaves it false.
    /// </summary>
    public void MoveVerticalToggele(int setVal = 0)
    {
        if (setVal == 0)
        {
            if (!ifMoveVertical)
            {
                ifMoveVertical = true;
            }
            else
            {
                ifMoveVertical = false;
            }
        }
        else
        {
            ifMoveVertical = false;
        }
    }

    /// <summary>
    /// Brings the paired sprite or model to this item's x coordinate; the same rule is used inline
    /// during a drag.
    /// </summary>
    public void MovePairs()
    {
        if (thisProduct.itemType == "sprite_image_obj")
        {
            if (sprite2dPairObject != null)
            {
                sprite2dPairObject.transform.position = new Vector3(transform.position.x, sprite2dPairObject.transform.position.y,
                    sprite2dPairObject.transform.position.z);
            }
            else if (obj3dPairdObject != null)
            {
                obj3dPairdObject.transform.position = new Vector3(transform.position.x, obj3dPairdObject.transform.position.y,
                    obj3dPairdObject.transform.position.z);
            }
        }
    }

    /// <summary>
    /// After a gizmo move, it replays the wall snapping press and drag at the item's current
    /// position, so a wall-snapped item is snapped again; centre-line items also get their mask
    /// moved.
    /// </summary>
    public void WallSnapByGizmo()
    {
        if (thisProduct.snapto.Contains("wall"))
        {
            WallSnapping wallSnap = GetComponent<WallSnapping>();
            if (wallSnap != null)
            {
                wallSnap.OnMouseDownFunction();
                wallSnap.OnMouseDragFunction(transform.position);
                if (thisProduct.snapto == "wall_centre_line")
                {
                    wallSnap.SetMask(transform.position);
                }
            }
        }
    }

    public void ResetHandleCollider()
    {
        GetComponent<LE_Object>().CalibrateHandleColliders();
    }


    /// <summary>
    /// The 2D measure lines are handled only outside 3D, and they are not drawn for items that have
    /// a WallSnapping component; the product measure lines are shown or hidden in every mode.
    /// </summary>
    public void ShowHideMeasureLines(bool visibleState)
    {
        if (DrawLine76.currentCameraMode != "3D")
        {
            if (visibleState)
            {
                if (GetComponent<WallSnapping>() == null)
                    mousePointer.gridCam.GetComponent<ShowMeasurements>().ShowLines(gameObject);
            }
            else
            {
                mousePointer.gridCam.GetComponent<ShowMeasurements>().HideLines();
            }
        }
        if (visibleState)
        {
            mousePointer.guiCamera.GetComponent<ProductMeasurement>().DetectNearestWalls(transform);
        }
        else
        {
            mousePointer.guiCamera.GetComponent<ProductMeasurement>().HideAllProductMeasureLines();
        }
     
    }
}
