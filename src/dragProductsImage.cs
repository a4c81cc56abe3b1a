/*
 * Lets the user drag a product thumbnail out of a scrolling list and drop it into the scene as a
 * 3D item, a texture or a 2D image. OnMouseDown clones the thumbnail and attaches a tick sprite
 * that starts as "wrong". OnMouseDrag moves the clone with the cursor, raycasts through the scene
 * camera against the floor or ceiling mask, and switches the tick between right and wrong by the
 * product's itemType, its snapto and the tags it hits. DetectFaceOfPolygon runs on both drag and
 * drop and fills the shared face fields (faceIndex, currentSelectedFace, the selected triangles
 * and their normal). OnMouseUp raycasts again, starts the matching creation coroutine on
 * createDragetitems, destroys the clone and schedules the ceiling colliders to be switched off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AutoTiling;

public class dragProductsImage : MonoBehaviour {  
	/// <summary>
	/// The clone made in OnMouseDown. It is destroyed at the end of OnMouseUp, or by
	/// DestroyImageIfNull when there is no product.
	/// </summary>
	public Transform draggedImage;
    public Vector3 mousePosToWorld, mousePos;
	public Transform thisObj;
	public GameObject scrollContent;		
	public Camera guiCamera;
	/// <summary>
	/// Static screen position of the clone, computed on drop and passed to every creation call.
	/// </summary>
	public static Vector3 draggedImgPos;
	public GameObject infoContainer;
	public TextMesh  ProductNameTexmsh,ProductDescriptionTexmsh;
	/// <summary>
	/// Set true when a drag starts and false when a drop lands on a collider.
	/// </summary>
	public bool productDown;
	/// <summary>
	/// Assigned through saveProductName. While it is null, pressing and dragging do nothing and the
	/// clone is destroyed.
	/// </summary>
	private weltaNor.Product savedProduct;	
	private createDragetitems create3DitemScript;
	tk2dSprite clickedTHissprite;
	ProductInfoPopup popupscript;
	/// <summary>
	/// Written only in the wall branch of OnMouseDrag when the scene ray hits something, so
	/// otherwise it keeps its earlier value. On drop it is read only for wall-snapping
	/// "sprite_image_obj" products.
	/// </summary>
	bool shouldCreateSnappedObj;
	productInfopannel productInfoPannelScript;
	public static Vector3 currentSelectedTriangleNormal;
	public Direction currentSelectedFace;
	/// <summary>
	/// Mesh-local vertex positions of the highlighted face, three per triangle, pushed slightly out
	/// along the normals.
	/// </summary>
	public List<Vector3> currentSelectedTriangles;
	/// <summary>
	/// Shared face index: DetectFaceOfPolygon, both switches in OnMouseUp and
	/// SetSelectedTrianglesFor all read or overwrite it, and it ends up in createTextureItem.
	/// </summary>
	int faceIndex = 1;
	bool foundFace = true;
	/// <summary>
	/// Needs objects named "scrollContent" and "ObjReader" in the scene; the ObjReader's
	/// createDragetitems supplies the tick sprite and the creation coroutines.
	/// </summary>
	void  Start ()
	{
		scrollContent = GameObject.Find ("scrollContent");
		productDown = false;
		create3DitemScript = GameObject.Find ("ObjReader").GetComponent<createDragetitems>();
		shouldCreateSnappedObj = false;
		productInfoPannelScript = mousePointer.guiCamera.GetComponent<productInfopannel>();
	}
	void OnMouseDown()
	{
		// No drag starts in "build" camera mode; OnMouseDrag makes the same check.
		if(DrawLine76.currentCameraMode == "build")
		{
			return;
		}
		if(savedProduct != null )
		{
			productDown = true;  
			thisObj = transform;	

			// The original thumbnail stays in the list, and only the copy follows the cursor.
			draggedImage = Instantiate (thisObj,thisObj.transform.position,Quaternion.identity);

			GameObject clickedTHis = Instantiate(create3DitemScript.tickSprite.gameObject,thisObj.transform.position,Quaternion.identity) as GameObject;
			clickedTHissprite = clickedTHis.GetComponent<tk2dSprite>();
			clickedTHissprite.Collection = create3DitemScript.newPlannerData;
			clickedTHissprite.SetSprite("tick_demo_Wrong");
			// Moves the tick 4 units toward negative z from the clone before it is parented to it.
			clickedTHissprite.transform.position = new Vector3(clickedTHissprite.transform.position.x,clickedTHissprite.transform.position.y,clickedTHissprite.transform.position.z - 4f);
			clickedTHis.transform.parent = draggedImage;
			
			popupscript = draggedImage.GetComponent<ProductInfoPopup>();
			// The clone drops its ProductInfoPopup component, so only the original keeps that
			// behaviour.
			Destroy(popupscript);
			draggedImage.transform.parent = scrollContent.transform;
			// The clone gets a fixed local z under scrollContent, and OnMouseDrag keeps its world
			// z at the same constant.
			draggedImage.transform.localPosition = new Vector3(draggedImage.transform.localPosition.x, draggedImage.transform.localPosition.y, -3.55183f);
			// A high sorting order draws the clone over sprites that have lower orders.
			draggedImage.GetComponent<tk2dSprite>().SortingOrder = 200;						
				
			if(savedProduct.snapto == "ceiling")
			{
				// Ceiling colliders are enabled, and made solid so that a drop from above meets
				// them, only while a ceiling product is dragged. SwitchOffCeilingCollider turns
				// them off after the drop.
				CreateWallPillar.EnableAllCeilingsCollider(true);
				CreateWallPillar.EnableAllCeilingtoConvex(true);
			}
        }
	}

	/// <summary>
	/// The scene camera used for the drop raycasts, as opposed to mousePointer.guiCamera, which the
	/// list and clone use.
	/// </summary>
	Camera GetRaycastCam()
	{
		Camera cam = mousePointer.newGlobalCam;
		return cam;
	}
	/// <summary>
	/// Returns true, after destroying any clone, when there is no product, so callers can abort
	/// before they read savedProduct.
	/// </summary>
	bool DestroyImageIfNull()
	{
		if(savedProduct == null)
		{
			if(draggedImage!= null)
			{
				Destroy(draggedImage.gameObject);
			}
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Only an exact snapto of "ceiling" picks the ceiling mask; every other value, including wall
	/// snaps, uses the floor mask. savedProduct must be non-null here.
	/// </summary>
	LayerMask GetDragOnMask()
	{
		LayerMask mask;
		if(savedProduct.snapto == "ceiling")
		{
			mask = productInfoPannelScript.cielingLayerMask;
		}
		else
		{
			mask = productInfoPannelScript.floorLayerMask;
		}	
		return mask;
	}

	void OnMouseDrag()
	{		
		RaycastHit hitDum;
		// Unmasked ray through the GUI camera, up to 1000 units. Below, a non-null hitDum.collider
		// only serves as a flag that the cursor is over something in that camera's view.
		Physics.Raycast(mousePointer.guiCamera.ScreenPointToRay(Input.mousePosition),out hitDum,1000f);	
		if(DrawLine76.currentCameraMode == "build")
		{
			return;
		}	     
        mousePos = Input.mousePosition;
        mousePosToWorld = mousePointer.guiCamera.ScreenToWorldPoint(mousePos);
		Camera dragCam = GetRaycastCam();
		if(DestroyImageIfNull())
		{
			return;
		}
		LayerMask dragLayerMask =  GetDragOnMask();	
		RaycastHit hit;
		// When nothing on the mask is under the cursor, hit.collider stays null and most branches
		// below leave the tick unchanged.
		Physics.Raycast(dragCam.ScreenPointToRay(Input.mousePosition),out hit,Mathf.Infinity,(int)dragLayerMask );
		
		// Refreshes the face under the cursor on every drag frame, so the drop can reuse
		// currentSelectedFace.
		DetectFaceOfPolygon();

		if(savedProduct != null && draggedImage != null)
		{			

			draggedImage.transform.position = new Vector3(mousePosToWorld.x,mousePosToWorld.y,-3.55183f);			

            // The null test comes first so that ToLower is never called on a null itemType. This
            // branch covers plain "obj" and sprite types, and the else branch covers the rest,
            // such as "texture".
            if (savedProduct.itemType == null || savedProduct.itemType.ToLower() == "obj" || savedProduct.itemType.ToLower().Contains("sprite"))
            {	                
                if (savedProduct.snapto.ToLower().Contains("wall"))
                {
                    if (hit.collider != null)
                    {
                        if (hit.collider.tag.ToLower().Contains("wall") || hit.collider.tag == "Floor" || hit.collider.tag == "Ceiling")
                        {
							// In 3D mode a "wall_centre_line" product returns here, before the UI
							// raycast below, so the tick and shouldCreateSnappedObj keep their
							// previous state.
							if(DrawLine76.currentCameraMode == "3D" && savedProduct.snapto == "wall_centre_line")
							{
								return;
							}
                            // Comparing the current sprite name first avoids calling SetSprite on
                            // every drag frame.
                            if (clickedTHissprite.CurrentSprite.name != "tick_demo_right")
                            {
                                clickedTHissprite.SetSprite("tick_demo_right");
                            }                            
                            shouldCreateSnappedObj = true;
                        }
                        else                        
                        {
                            if (clickedTHissprite.CurrentSprite.name != "tick_demo_Wrong")
                            {
                                clickedTHissprite.SetSprite("tick_demo_Wrong");
                            }
                            shouldCreateSnappedObj = false;
                        }
                    }
                }else
                {
                    // Non-wall products are valid only over colliders tagged Floor or Ceiling.
                    if (hit.collider != null )
                    {
                        if (hit.collider.tag == "Floor" || hit.collider.tag == "Ceiling")
                        {
                            if (clickedTHissprite.CurrentSprite.name != "tick_demo_right")
                            {
                                clickedTHissprite.SetSprite("tick_demo_right");
                            }
                        }
                        else
                        {
                            if (clickedTHissprite.CurrentSprite.name != "tick_demo_Wrong")
                            {
                                clickedTHissprite.SetSprite("tick_demo_Wrong");
                            }
                        }

                    }
                }
            }else
            {
                if (hit.collider != null)
                {
                    
                    // Wall-tagged colliders and any hit through the GUI camera both go here.
                    // Otherwise the product's snapto must contain the collider's tag.
                    if (hit.collider.gameObject.tag.ToLower().Contains("wall") || hitDum.collider != null)
                    {
                        if(savedProduct.snapto.Contains("wall"))
                        {
                            if (clickedTHissprite.CurrentSprite.name != "tick_demo_right")
                            {
                                clickedTHissprite.SetSprite("tick_demo_right");
                            }
                        }else
                        {
                            if (clickedTHissprite.CurrentSprite.name != "tick_demo_Wrong")
                            {
                                clickedTHissprite.SetSprite("tick_demo_Wrong");
                            }
                        }
                        if (hitDum.collider != null)
                        {
                            // Hits on layers 8 or 5 force "wrong" whenever the GUI ray also hit,
                            // overriding the snapto result just above.
                            if (hit.collider.gameObject.layer == 8 || hit.collider.gameObject.layer == 5)
                            {
                                //Dont Allow
                                if (clickedTHissprite.CurrentSprite.name != "tick_demo_Wrong")
                                {
                                    clickedTHissprite.SetSprite("tick_demo_Wrong");
                                }
                            }
                        }
                    }else
                    {
                        // The tag is lowercased before the check, so snapto "floor" matches tag
                        // "Floor" and gives a right tick.
                        if (savedProduct.snapto.Contains(hit.collider.gameObject.tag.ToLower()))
                        {
                            if (clickedTHissprite.CurrentSprite.name != "tick_demo_right")
                            {
                                clickedTHissprite.SetSprite("tick_demo_right");
                            }
                        }
                        else
                        {
                            if (clickedTHissprite.CurrentSprite.name != "tick_demo_Wrong")
                            {
                                clickedTHissprite.SetSprite("tick_demo_Wrong");
                            }
                        }
                    }
                }
            }
            
			RaycastHit temp;
            // This UI check runs last and so overrides the tick for wall-snapping products: a
            // "texturethumbnail" tag gives right, and any other UI hit gives wrong.
            Physics.Raycast(mousePointer.guiCamera.ScreenPointToRay(Input.mousePosition), out temp,Mathf.Infinity, (int)productInfoPannelScript.uiLayerMask);
            if (temp.collider != null && savedProduct.snapto.Contains("wall"))
            {
                if (temp.collider.gameObject.tag.ToLower().Contains("texturethumbnail"))
                {
                    if (clickedTHissprite.CurrentSprite.name != "tick_demo_right")
                    {
                        clickedTHissprite.SetSprite("tick_demo_right");
                    }
                }
                else
                {

                    if (clickedTHissprite.CurrentSprite.name != "tick_demo_Wrong")
                    {
                        clickedTHissprite.SetSprite("tick_demo_Wrong");
                    }
                }


            }
        }
	}

	void OnMouseUp()
	{
		RaycastHit tempHit1;
		// Unmasked GUI-camera ray; later it only decides isOnCapsule from the layer of the
		// collider it hit.
		Physics.Raycast(mousePointer.guiCamera.ScreenPointToRay(Input.mousePosition), out tempHit1,1000f);
		if(DestroyImageIfNull())
		{
			return;
		}	
		// DetectFaceOfPolygon reads mousePos, which only OnMouseDrag writes, so the face comes
		// from the last drag frame.
		DetectFaceOfPolygon();
		Camera dragCam = GetRaycastCam();
		LayerMask dragLayerMask =  GetDragOnMask();		    
		RaycastHit temp;
		Physics.Raycast(mousePointer.guiCamera.ScreenPointToRay(Input.mousePosition), out temp,Mathf.Infinity, (int)productInfoPannelScript.uiLayerMask);
		 
		RaycastHit hit;
		Physics.Raycast(dragCam.ScreenPointToRay(Input.mousePosition), out hit,Mathf.Infinity,(int)dragLayerMask);
		
		// The drop acts only when the scene ray meets a collider on the floor or ceiling mask; in
		// every case the clone is destroyed further down.
		if(hit.collider != null && hit.collider.name != null)
		{
			if(savedProduct != null && draggedImage!= null)
			{
				productDown = false;	
				Vector3 draggedImage3Dpos = draggedImage.transform.position;
				
				// The clone's screen position comes from the GUI camera when the grid camera is
				// on, and from the 3D camera otherwise.
				if(CreateWallPillar.gridcam.enabled == true)
				{					  
					draggedImgPos = mousePointer.guiCamera.WorldToScreenPoint(draggedImage3Dpos);
				}else
				{					
					draggedImgPos = create3DitemScript.ThreeDCamera.WorldToScreenPoint(draggedImage3Dpos);					
				}
                // For plain items the drop checks only tags, not the tick: wall items need a Floor
                // hit, and the rest need Floor or Ceiling.
                if (savedProduct.itemType == null || savedProduct.itemType.ToLower() == "obj")
                {

                    if (savedProduct.snapto.ToLower().Contains("wall"))
                    {
                        if (hit.collider.tag == "Floor")
                        {
                            StartCoroutine(create3DitemScript.createAnItem(Input.mousePosition, draggedImgPos, savedProduct,false));
                        }
                    }else
                    {
                        if (hit.collider.tag == "Floor" || hit.collider.tag == "Ceiling")
                        {
                            StartCoroutine(create3DitemScript.createAnItem(Input.mousePosition, draggedImgPos, savedProduct, false));
                        }
                    }
                    
                }else if(savedProduct.itemType.Trim()  == "texture" && savedProduct.snapto.Contains("wall") && hit.collider.tag.ToLower().Contains("wall") )
                {
                    // First path: with a right tick and a UI hit, the UI object's name picks the
                    // face. Names other than the six listed keep the previous faceIndex.
                    if (temp.collider != null)
                    {

                        print(savedProduct.snapto + " texture " + hit.collider.tag);
                        if (clickedTHissprite.CurrentSprite.name == "tick_demo_right")
                        {
                            string itemName = temp.collider.gameObject.name;
                            print("Trimmed name  " + itemName);
                            switch (itemName)
                            {
                                case "Top":
                                    faceIndex = (int)Direction.Up;
                                    break;
                                case "Bottom":
                                    faceIndex = (int)Direction.Down;
                                    break;
                                case "Back":
                                    faceIndex = (int)Direction.Back;
                                    break;
                                case "Front":
                                    faceIndex = (int)Direction.Forward;
                                    break;
                                case "Right":
                                    faceIndex = (int)Direction.Right;
                                    break;
                                case "Left":
                                    faceIndex = (int)Direction.Left;
                                    break;
                                default:
                                    break;

                            }

                            print("on index   "+faceIndex);

                            StartCoroutine(create3DitemScript.createTextureItem(draggedImgPos, savedProduct, faceIndex));

                            
                        }
                    }

                    // Being over layer 5 or 8 through the GUI camera counts as on a capsule and
                    // blocks the second path.
                    bool isOnCapsule = false;
                    if (tempHit1.collider == null)
                    {
                        isOnCapsule = false;
                    }
                    else if(tempHit1.collider.gameObject.layer == 5 ||   tempHit1.collider.gameObject.layer == 8)
                    {
                        isOnCapsule = true;
                    }
                    else
                    {
                        isOnCapsule = false;
                    }


                    // Second path: a hit tagged exactly "Wall" uses the face found by
                    // DetectFaceOfPolygon. This can start a second createTextureItem on the same
                    // drop after the name-based one.
                    if (hit.collider.gameObject.tag == "Wall" && isOnCapsule == false)
                    {
                        switch (currentSelectedFace)
                        {
                            case Direction.Up:
                                faceIndex = (int)Direction.Up;
                                break;
                            case Direction.Down:
                                faceIndex = (int)Direction.Down;
                                break;
                            case Direction.Back:
                                faceIndex = (int)Direction.Back;
                                break;
                            case Direction.Forward:
                                faceIndex = (int)Direction.Forward;
                                break;
                            case Direction.Right:
                                faceIndex = (int)Direction.Right;
                                break;
                            case Direction.Left:
                                faceIndex = (int)Direction.Left;
                                break;
                            default:
                                break;
                        }
                        StartCoroutine(create3DitemScript.createTextureItem(draggedImgPos, savedProduct, faceIndex));
                    }
                }else if(savedProduct.itemType.Trim()  == "texture" && savedProduct.snapto.Contains(hit.collider.tag.ToLower()) )
				{
					print("TEST TEXTURE");
					if(clickedTHissprite.CurrentSprite.name == "tick_demo_right")
					{
						print("image product");             
						StartCoroutine(create3DitemScript.createTextureItem(draggedImgPos,savedProduct,(int)Direction.Up));
					}
				}else if (savedProduct.itemType.Trim().Contains("sprite"))
				{
                    // Wall sprites are created only as "sprite_image_obj" and only when the drag
                    // set shouldCreateSnappedObj.
                    if (savedProduct.snapto.ToLower().Contains("wall"))
                    {
                        if (shouldCreateSnappedObj == true && savedProduct.itemType.Trim() == "sprite_image_obj")
                        {
                            StartCoroutine(create3DitemScript.createAnItem(Input.mousePosition, draggedImgPos, savedProduct, false));
                        }
                    }
                    else
                    {
                        if (hit.collider.tag == "Floor" || hit.collider.tag == "Ceiling")
                        {
                            // Floor and ceiling sprites always get a 2D image; "sprite_image_obj"
                            // products also get a 3D item at the same point.
                            create3DitemScript.Create2DImage(savedProduct.item_2D, draggedImgPos, savedProduct, Input.mousePosition);
                            if (savedProduct.itemType.Trim() == "sprite_image_obj")
                            {
                                StartCoroutine(create3DitemScript.createAnItem(Input.mousePosition, draggedImgPos, savedProduct , false));
                            }
                        }
                        
                    }
				}
				// Started for every drop that reached this point; the coroutine itself checks
				// whether the product was a ceiling one.
				StartCoroutine(SwitchOffCeilingCollider());
			}      	

		}

		// Runs on every release, whether or not anything was created.
		if(draggedImage != null)
		{
			Destroy(draggedImage.gameObject);
		}    

	}

	/// <summary>
	/// Waits one second after the drop, then switches off the ceiling colliders and their convex
	/// state that OnMouseDown switched on, but only if savedProduct still snaps exactly to
	/// "ceiling".
	/// </summary>
	IEnumerator  SwitchOffCeilingCollider()
	{
        yield return new WaitForSeconds(1f);
		if(savedProduct.snapto == "ceiling")
		{
			CreateWallPillar.EnableAllCeilingsCollider(false);
			CreateWallPillar.EnableAllCeilingtoConvex(false);
		}		
	}
    
    void  OnMouseOver()
	{
	}

	void  OnMouseExit()
	{
	}

	/// <summary>
	/// Must be called before a drag; it sets the product that every later press, drag and drop
	/// reads.
	/// </summary>
	public void  saveProductName ( weltaNor.Product draggedProduct  )
	{
        savedProduct = draggedProduct;        
	}

	/// <summary>
	/// Splits snapTo on commas. It returns true when the tag of this GameObject's own Collider
	/// contains a trimmed, lowercased entry, or when both the tag and the entry contain "wall". For
	/// example, snapTo "floor, wall" with tag "Wall" matches on the second entry.
	/// </summary>
	bool CheckColliderIsSnappable(string colliderTag,string snapTo)
	{			
		string[] SnapToArray = snapTo.Split(',');		
		for(int i = 0 ; i < SnapToArray.Length ;i++)
		{
			if(GetComponent<Collider>().tag.ToLower().Contains(SnapToArray[i].Trim().ToLower()))
			{
				return true;
			}
			else if(GetComponent<Collider>().tag.ToLower().Contains("wall") && SnapToArray[i].Trim().ToLower().Contains("wall"))
			{
				return true;
			}
		}
		return false;
	}
    

    /// <summary>
    /// Raycasts from the scene camera through mousePos. Only hits tagged "Wall" that carry an
    /// AutoTextureTiling, or failing that a DynamicTextureTiling, are used to choose the face and
    /// triangles under the cursor.
    /// </summary>
    void DetectFaceOfPolygon()
    {
        RaycastHit hit;
        if (Physics.Raycast(mousePointer.newGlobalCam.ScreenPointToRay(mousePos), out hit))
        {

            if (hit.collider == null)
            {
                return;
            }
            else
            {
                if (hit.collider.gameObject.tag == "Wall")
                {
                    AutoTextureTiling ATT = hit.collider.transform.GetComponent<AutoTextureTiling>();
                    AutoTextureTiling childATT = hit.transform.GetComponent<AutoTextureTiling>();
                    if (!ATT)
                    {
                        // Assigning a DynamicTextureTiling to this variable works because that
                        // type derives from AutoTextureTiling.
                        ATT = hit.transform.GetComponent<DynamicTextureTiling>();
                        if (ATT == null)
                        {
                            return;
                        }
                    }

                    // The inverse rotation turns the world hit normal into the mesh's local frame
                    // before it is mapped to a cube direction.
                    if (ATT.unwrapMethod == UnwrapType.CubeProjection)
                    {
                        //get the face direction from the local normal (cube).
                        currentSelectedFace = AutoTextureTiling.GetCubeProjectionDirectionForNormal(Quaternion.Inverse(ATT.transform.rotation) * hit.normal);

                        int selectedIndex = -1;
                        List<Direction> faceOrder = new List<Direction>();
                        faceOrder.Add(Direction.Left);
                        faceOrder.Add(Direction.Right);
                        faceOrder.Add(Direction.Forward);
                        faceOrder.Add(Direction.Back);
                        faceOrder.Add(Direction.Up);
                        faceOrder.Add(Direction.Down);
                        for (int i = 0; i < faceOrder.Count; i++)
                        {
                            if (faceOrder[i] == currentSelectedFace)
                            {
                                selectedIndex = i;
                                break;
                            }
                        }
                        
                        // A face found in faceOrder keeps its own entry, so currentSelectedFace is
                        // unchanged; a face not in the list (index -1) falls back to the last
                        // entry, Down.
                        int otherIndex = selectedIndex;
                        if (otherIndex < 0)
                        {
                            otherIndex = faceOrder.Count - 1;
                        }
                        else if (otherIndex >= faceOrder.Count)
                        {
                            otherIndex = 0;
                        }

                        currentSelectedFace = faceOrder[otherIndex];

                        //get the triangles to highlight it.
                        SetSelectedTrianglesForCube(ATT);
                    }
                    // Faces from the unwrap data are then tested in screen space, so the last
                    // triangle under the cursor can replace the cube result.
                    if (ATT.faceUnwrapData == null)
                    {
                        return; // if no unwrap data escape
                    }
                    for (int j = 0; j < ATT.faceUnwrapData.Length; j++)
                    {
                        for (int k = 0; k < ATT.faceUnwrapData[j].Triangles.Length; k += 3)
                        {
                            int t0 = ATT.faceUnwrapData[j].Triangles[k];
                            int t1 = ATT.faceUnwrapData[j].Triangles[k + 1];
                            int t2 = ATT.faceUnwrapData[j].Triangles[k + 2];

                            // Vertices are scaled, rotated and offset by the transform directly,
                            // then projected; the Vector2 conversion drops the screen depth.
                            Vector2 p0 = mousePointer.newGlobalCam.WorldToScreenPoint(ATT.transform.position + ATT.transform.rotation * Vector3.Scale(ATT.meshFilter.sharedMesh.vertices[t0], ATT.transform.lossyScale));
                            Vector2 p1 = mousePointer.newGlobalCam.WorldToScreenPoint(ATT.transform.position + ATT.transform.rotation * Vector3.Scale(ATT.meshFilter.sharedMesh.vertices[t1], ATT.transform.lossyScale));
                            Vector2 p2 = mousePointer.newGlobalCam.WorldToScreenPoint(ATT.transform.position + ATT.transform.rotation * Vector3.Scale(ATT.meshFilter.sharedMesh.vertices[t2], ATT.transform.lossyScale));
                            Vector2 c = (p0 + p1 + p2) / 3.0f;
                            // Only triangles wound clockwise on screen (y up) give a negative
                            // cross z and are tested, so those seen from behind are skipped.
                            if (Vector3.Cross(p0 - c, p1 - c).z < 0.0f)
                            {

                                if (IsScreenPointInTriangle(p0, p1, p2, (Vector2)mousePos))
                                {
                                    // Later matches overwrite earlier ones, so the last matching
                                    // triangle in face and index order decides faceIndex.
                                    faceIndex = j;
                                    foundFace = true;
                                    SetSelectedTrianglesFor(ATT);
                                }
                            }
                        }
                    }
                }
            }    
        }
    }

    /// <summary>
    /// Collects every triangle whose averaged vertex normal maps to currentSelectedFace. Each
    /// vertex is pushed out by 0.005 along its normal divided by lossyScale, which becomes about
    /// 0.005 in world units once scaled: with scale x 2 and normal (1,0,0), the local offset is
    /// 0.0025.
    /// </summary>
    public void SetSelectedTrianglesForCube(AutoTiling.AutoTextureTiling att)
    {
        currentSelectedTriangles = new List<Vector3>();
        Vector3 normal = Vector3.zero;
        int count = 0;
        for (int i = 0; i < att.meshFilter.sharedMesh.triangles.Length; i += 3)
        {
            Vector3 triNormal = Vector3.zero;

            Vector3[] vertices = new Vector3[3];

            for (int j = 0; j < 3; j++)
            {
                int index = att.meshFilter.sharedMesh.triangles[i + j];
                Vector3 loopNormal = att.meshFilter.sharedMesh.normals[index];
                triNormal += loopNormal;

                loopNormal = new Vector3(loopNormal.x / att.transform.lossyScale.x, loopNormal.y / att.transform.lossyScale.y, loopNormal.z / att.transform.lossyScale.z);

                vertices[j] = att.meshFilter.sharedMesh.vertices[index] + (loopNormal * 0.005f);
            }
            if (AutoTextureTiling.GetCubeProjectionDirectionForNormal(triNormal / 3) == currentSelectedFace)
            {
                count += 3;
                normal += triNormal;
                currentSelectedTriangles.AddRange(vertices);
            }
        }
        // count goes up by three per triangle, matching the three normals summed into triNormal,
        // so the result is the mean vertex normal of the chosen face.
        currentSelectedTriangleNormal = normal / (float)count;
    }
    
    int ClickIndex(string faceSide)
    {
        faceIndex = 10;
        return faceIndex;
    }

    /// <summary>
    /// Barycentric test: s, t and u are the point's weights against the three corners, and it is
    /// inside or on an edge when all are non-negative. Example: corners (0,0), (1,0), (0,1) and
    /// point (0.25,0.25) give denominator 1, s 0.5, t 0.25 and u 0.25, so it is inside.
    /// </summary>
    public bool IsScreenPointInTriangle(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p)
    {
        float denominator = (p2.y - p3.y) * (p1.x - p3.x) + (p3.x - p2.x) * (p1.y - p3.y);

        float s = ((p2.y - p3.y) * (p.x - p3.x) + (p3.x - p2.x) * (p.y - p3.y)) / denominator;

        float t = ((p3.y - p1.y) * (p.x - p3.x) + (p1.x - p3.x) * (p.y - p3.y)) / denominator;

        float u = 1 - s - t;

        return s >= 0 && s <= 1 && t >= 0 && t <= 1 && u >= 0;
    }

    /// <summary>
    /// Builds the highlight from the unwrap face at faceIndex and returns quietly when the index is
    /// outside the face array. The offset of 0.001 along the normal is divided by lossyScale in the
    /// same way as for cubes.
    /// </summary>
    public void SetSelectedTrianglesFor(AutoTiling.AutoTextureTiling att)
    {
        if (faceIndex < 0 || faceIndex >= att.faceUnwrapData.Length)
        {
            return;
        }

        // One entry per triangle index, so the list holds three vertices per triangle in the
        // face's index order.
        Vector3[] vertices = new Vector3[att.faceUnwrapData[faceIndex].Triangles.Length];

        for (int i = 0; i < att.faceUnwrapData[faceIndex].Triangles.Length; i++)
        {
            int index = att.faceUnwrapData[faceIndex].Triangles[i];
            Vector3 normal = att.meshFilter.sharedMesh.normals[index];

            normal = new Vector3(normal.x / att.transform.lossyScale.x, normal.y / att.transform.lossyScale.y, normal.z / att.transform.lossyScale.z);

            vertices[i] = att.meshFilter.sharedMesh.vertices[index] + (normal * 0.001f);
        }

        currentSelectedTriangles = new List<Vector3>(vertices);

        currentSelectedTriangleNormal = att.faceUnwrapData[faceIndex].AverageNormal;
    }
}
