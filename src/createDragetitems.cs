/*
 * Places catalog products into the 3D scene and applies finish products to room surfaces. For a
 * model product, createAnItem resolves the file paths and hands off to CreateItemExtension. That
 * method gets a GameObject either by converting OBJ/MTL data through ObjReader or by loading a
 * prefab from an asset bundle cached by AssetBundleManager. It then positions the object under the
 * pointer, attaches drag, bounding-box, collider and snapping components, scales it from the
 * product's sizes and registers it with the floor or ceiling room it lands on. On platforms
 * outside the listed players, OBJ and MTL text comes back from the hosting page through
 * ReceiveFileData and ReceiveMtlFileData, which resume creation once both texts for a filesLoaded
 * entry exist. Fields such as createdObject, dragsceneScript, itemPos, mousePos and the
 * lastCreated pair are shared by every creation, so a nested or later creation overwrites them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class createDragetitems : MonoBehaviour {

    public GameObject draggedObj;
    /// <summary>
    /// The most recent quad from Create2DImage and the most recent non-mask 3D object from
    /// CreateItemExtension. AssignPairInfo links whatever these hold when it runs, so another
    /// creation in between changes which two objects get paired.
    /// </summary>
    public GameObject lastCreated2dObjPair, lastCreated3dObjPair;
    public Vector3 itemPos;
    public dragSceneItems dragsceneScript;
    weltaNor.Product createdProduct;

    public Camera ThreeDCamera;
    string objFileName;
    Material standardMaterial;
    public ObjReader ObjReaderOBjRef;
    ObjReader ObjReaderOBj;
    /// <summary>
    /// Uniform factor UpdateMesh applies to every vertex of bundle-loaded meshes; a vertex at (100,
    /// 0, 50) becomes (7.3, 0, 3.65).
    /// </summary>
    float scale = 0.073f;
    public tk2dSprite tickSprite;
    public tk2dSpriteCollectionData newPlannerData;
    public Material boundingLineMat;
    public GameObject windowMaskPrefab;
    GameObject createdObject;
    public List<Vector3> MaskBoundingBoxPoints;
    public Material maskedMat;
    public Vector3[] newVertices;
    public Vector2[] newUV;
    public int[] newTriangles;
    public Material transparentMat;
    public LayerMask wallDragUnMask;
    public Shader customDiffuse;
    public string url;
    public int version = 0;
    public Shader toMaskShader;
    public Material depthMaskMat;
    AssetBundle bundle;
    /// <summary>
    /// Every object built by CreateItemExtension or Create2DImage, including mask objects;
    /// ScaleAllProductNumbers walks this list and expects each entry to carry a dragSceneItems
    /// component.
    /// </summary>
    public List<GameObject> createdObjList = new List<GameObject>();
    /// <summary>
    /// Pending and finished OBJ/MTL text loads for the page-callback route; an entry is added
    /// before any text arrives, and its texts stay empty until the receive callbacks fill them.
    /// </summary>
    public List<ObjFiles> filesLoaded = new List<ObjFiles>();
   /// <summary>
   /// Sprite textures keyed by trimmed URL; DownloadSpriteItem inserts a placeholder before
   /// downloading, so a second request for the same URL finds the key and reuses that texture.
   /// </summary>
   public Dictionary<string, Texture2D> objSpritesCollection = new Dictionary<string, Texture2D>();
    public Shader standardShader, standardSpecularShader, legacyTransparrent;
    /// <summary>
    /// Incremented by LoadDefaultBundleShader each time a bundle's LoadAllAssetsAsync completes.
    /// </summary>
    int times = 0;
    private LayerMask uiLayerMask;
    public Vector3 mousePos, imgPos;

    public string texturepath;
    /// <summary>
    /// UpdateMesh recalculates normals only when this is true; it defaults to false.
    /// </summary>
    bool recalculateNormals;

    /// <summary>
    /// Caches the 3D camera and the UI layer mask from the static pointer objects; the GUI raycast
    /// in createTextureItem relies on uiLayerMask, so Start has to have run before any texture
    /// drop.
    /// </summary>
    void Start () {
        ThreeDCamera = mousePointer.newGlobalCam;
        uiLayerMask = mousePointer.guiCamera.GetComponent<productInfopannel>().uiLayerMask;
    }

    void Update()
    {
        
    }

    /// <summary>
    /// One OBJ/MTL load on the page-callback route. An empty text means "not received yet", which
    /// is what ObjFileAlreadyLoaded and both receive callbacks test, and thisinPRoduct is the
    /// product to build once both texts are in.
    /// </summary>
    public class ObjFiles
    {
        public string fileUrl;
        public string fileText;
        public string mtlText;
        public string mtlURL;
        public weltaNor.Product thisinPRoduct;
        public ObjFiles(string file_path, string mtl_path,weltaNor.Product currentProduct)
        {
            fileUrl = file_path;
            fileText = string.Empty;
            mtlText = string.Empty;
            mtlURL = mtl_path;
            thisinPRoduct = currentProduct;

        }
    }

    /// <summary>
    /// Entry point for dropping a model product; it fixes up the product's paths and routes to
    /// CreateItemExtension directly, through cached text, or through page callbacks. The pointer
    /// and image positions are also saved to fields because the callback route resumes later from
    /// them.
    /// </summary>
    public IEnumerator createAnItem(Vector3 InputMousePosition, Vector3 imagePos, weltaNor.Product thisProduct, bool isDuplicate = false) {
        
        // "wall_face" products are turned into free-standing ones; an empty snapto later puts the
        // item at a fixed height above the floor instead of snapping it.
        if (thisProduct.snapto == "wall_face")
        {
            thisProduct.snapto = string.Empty;
        }

        objFileName = thisProduct.filePath.Trim(new char[] { '\n', '\r', ' ' }).Trim();
        mousePos = InputMousePosition;
        imgPos = imagePos;

        string mtlFilePath = string.Empty;
        string texture1 = string.Empty;
        string texturePath = string.Empty;

        if (thisProduct.mtlfilePath != null) {
            mtlFilePath = thisProduct.mtlfilePath.Trim(new char[] { '\n', '\r', ' ' }).Trim();
            if (thisProduct.defaultTextures != null && thisProduct.defaultTextures.Count > 0)
            {
                texture1 = thisProduct.defaultTextures[0].Trim(new char[] { '\n', '\r', ' ' }).Trim();
                // Keeps the folder part of the first default texture, including the last slash:
                // "tex/oak/a.png" gives "tex/oak/". With no slash LastIndexOf returns -1 and the
                // result is empty.
                texturePath = texture1.Substring(0, texture1.LastIndexOf("/") + 1);
                // Stored in the field because ReceiveFileData and ReceiveMtlFileData pass
                // texturepath when they resume creation; it is only overwritten when the product
                // has default textures.
                texturepath = texturePath;
            }
        }

        if (ConfigStatics.ClientBuild)
        {
            if (ConfigStatics.ClientBuild || !ConfigStatics.TestUsingDummyXML)
            {
                // Desktop, WebGL and Windows Store players pass file paths (isText false) to
                // CreateItemExtension and wait for it to finish; any other platform goes through
                // text loaded by the hosting page.
                if (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WebGLPlayer || Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86)
                {
                    yield return StartCoroutine(CreateItemExtension(InputMousePosition, imagePos, thisProduct, objFileName, mtlFilePath, texturePath, false, isDuplicate));
                } else {
                    int index;
                    // When both texts for this OBJ path are already cached, the item is built from
                    // the text at once. This call is started without being awaited and always
                    // passes false for the duplicate flag.
                    if (ObjFileAlreadyLoaded(objFileName, out index))
                    {
                        StartCoroutine(CreateItemExtension(mousePos, imgPos, thisProduct, filesLoaded[index].fileText, filesLoaded[index].mtlText, texturepath, true, false));
                    } else {
                        // Registers the pending entry first so that GetOBJFile can find it when
                        // the page answers. Both files are then requested, and creation continues
                        // in ReceiveFileData or ReceiveMtlFileData, whichever arrives second.
                        ObjFiles files = new ObjFiles(objFileName, mtlFilePath, thisProduct);
                       
                        filesLoaded.Add(files);
                
                        Application.ExternalCall("readfile", objFileName);
                        Application.ExternalCall("readmtlfile", mtlFilePath);
                    }
                }
            }
        } else {
            // Non-client builds always take the file-path route and wait for creation to finish.
            yield return StartCoroutine(CreateItemExtension(InputMousePosition, imagePos, thisProduct, objFileName, mtlFilePath, texturePath, false, false));
        }
     
    }

    /// <summary>
    /// Builds one placed item and registers it with the scene. When isText is true, objFileName and
    /// mtlFilePath carry the file contents rather than paths. When isItDuplicate is true, the item
    /// is placed next to imagePos instead of under the pointer.
    /// </summary>
    public IEnumerator CreateItemExtension(Vector3 InputMousePosition, Vector3 imagePos, weltaNor.Product thisProduct, string objFileName, string mtlFilePath, string texturePath , bool isText, bool isItDuplicate = false)
    {

        productInfopannel mainMenuPanal = mousePointer.guiCamera.GetComponent<productInfopannel>();



        // All of the work depends on an ObjReader reference being assigned; without one the
        // coroutine ends without creating anything.
        if (ObjReaderOBjRef != null) {
            GameObject itemCreated = null;

            // A missing or "0" bundle id selects OBJ conversion; any other id is the name of a
            // prefab inside the product's asset bundle.
            if (thisProduct.product_bundleId == null || thisProduct.product_bundleId == "0")
            {
                ObjReader.ObjData dataObj = ObjReaderOBjRef.CustomConvertFileAsync(objFileName, mtlFilePath, texturePath, ConfigStatics.ClientBuild, ConfigStatics.TestUsingDummyXML, transparentMat, isText);

                // The converter returns at once with an ObjData that is filled in over time, so
                // the coroutine polls isDone once per frame.
                while (!dataObj.isDone)
                {
                    yield return null;
                }

                // If the conversion produced no objects, creation stops before anything is added
                // to createdObjList; otherwise only the first converted object is used.
                if (dataObj.gameObjects == null)
                {
                    yield break;
                }
                itemCreated = dataObj.gameObjects[0];
                createdObject = itemCreated;
            }
            else
            {
                // The manifest's direct dependencies are loaded one after another, each awaited,
                // so that shared materials and shaders are in memory before the product's own
                // bundle is opened.
                string[] dependedAssetBundles = productXmlParser.GlobalManifest.GetDirectDependencies(thisProduct.asset_bundle_name);

                if (dependedAssetBundles.Length > 0)
                {
                    string tempStr = thisProduct.assetTextureBundle;
                    string[] depndntBundles = tempStr.Trim().Split(',');

                    foreach (string bundleName in dependedAssetBundles)
                    {
                        yield return StartCoroutine(LoadDefaultBundleShader(bundleName, string.Empty, false, thisProduct));
                    }
                }

                url = thisProduct.bundleLink;

                string dummyUrl = ConfigStatics.serverIP + "media/product/asset_bundles/***folder***/";
                string PlatType = "windows_store";
                if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
                {
                    PlatType = "pc";
                }
                else if (Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86)
                {
                    PlatType = "windows_store";
                }
                else if (Application.platform == RuntimePlatform.WebGLPlayer)
                {
                    url = ConfigStatics.serverIP + "media/player/Raw/asset_bundles/***folder***/";
                    PlatType = "webgl";
                }
                dummyUrl = dummyUrl.Replace("***folder***", PlatType);
                // The final URL is serverIP + "media/product/asset_bundles/" + platform folder +
                // "/" + bundle name; on WindowsPlayer a bundle "sofa" gives serverIP +
                // "media/product/asset_bundles/pc/sofa". Platforms not listed keep the
                // "windows_store" folder.
                url = dummyUrl+ thisProduct.asset_bundle_name;
                version = 0;
              
                // Looks in the manager's cache by URL and version 0; on a miss it downloads, looks
                // again, and ends the coroutine if the bundle still cannot be found.
                bundle = AssetBundleManager.getAssetBundle(url, version);
                if (!bundle)
                {

                    yield return StartCoroutine(
                            AssetBundleManager.downloadAssetBundle(url, version, thisProduct.asset_bundle_name)
                        );
                    bundle = AssetBundleManager.getAssetBundle(url, version);
                    if (bundle == null)
                    {
                        yield break;
                    }
                }

                if (bundle == null)
                    yield break;

                AssetBundle assetBundle = bundle;

                // Loads the prefab named by product_bundleId asynchronously and instantiates it.
                AssetBundleRequest loadAsset = assetBundle.LoadAssetAsync(thisProduct.product_bundleId, typeof(GameObject));

                yield return loadAsset;

                GameObject asset = loadAsset.asset as GameObject;
                itemCreated = Instantiate(loadAsset.asset) as GameObject;
                

                // Each material whose shader name contains "specular" (in any case) gets
                // standardSpecularShader, and every other material gets standardShader. This
                // expects a Renderer on the prefab's root.
                Material[] AllMat = itemCreated.GetComponent<Renderer>().materials;

                foreach (Material mat in AllMat)
                {
                    if (mat.shader.name.ToLower().Contains("specular"))
                    {
                        mat.shader = standardSpecularShader;
                    }
                    else
                    {
                        mat.shader = standardShader;
                    }
                }

                createdObject = itemCreated;
                // Only bundle prefabs have their vertices scaled by the scale field; OBJ
                // conversions keep their size.
                UpdateMesh(createdObject);
            }

            // The object is listed before it is placed, so ScaleAllProductNumbers also reaches
            // items whose creation ends early further down.
            createdObjList.Add(itemCreated);
            if (!isItDuplicate)
            {

                RaycastHit hit;
                // The ray has no layer mask; if it hits nothing, itemPos keeps the value from the
                // previous creation.
                Physics.Raycast(mousePointer.newGlobalCam.ScreenPointToRay(InputMousePosition), out hit);

                if (hit.collider != null)
                {
                    itemPos = hit.point;
                }
            }
            else
            {
                 // A duplicate goes half a unit along x and z from imagePos: (2, 0, 3) becomes
                 // (2.5, 0, 3.5).
                 itemPos = imagePos + new Vector3(0.5f, 0, 0.5f);
            }

            // The hit height is discarded and y is set to the floor base plus the product offset;
            // the height above the floor is added further down.
            itemCreated.transform.position = new Vector3(itemPos.x, ConfigStatics.FLOOR_POSITION + ConfigStatics.FLOOR_PRODUCT_OFFSET, itemPos.z);
            dragsceneScript = itemCreated.AddComponent<dragSceneItems>();
            itemCreated.GetComponent<dragSceneItems>().snapTo = thisProduct.snapto;
            boundingBox boundingBoxScript = itemCreated.AddComponent<boundingBox>();
            
            // The mask product gets none of the interaction components. It is only recorded on the
            // panel, which is where createMaskObj picks it up after its nested creation.
            if (thisProduct != productXmlParser.maskProduct)
            {
                itemCreated.AddComponent<BoxCollider>();
                itemCreated.AddComponent<LE_Object>();
                itemCreated.GetComponent<dragSceneItems>().snapTo = thisProduct.snapto;

                // Items on a wall centre line cannot be moved vertically by the level-editor
                // object.
                if (thisProduct.snapto.ToLower() == "wall_centre_line")
                {
                    itemCreated.GetComponent<LE_Object>().IsMovableOnY = false;
                }

                itemCreated.AddComponent<ShowToolTip>();

                lastCreated3dObjPair = itemCreated;
                // Any snap mode containing "wall" gets both snapping components. The product is
                // assigned before Initialize runs, so Initialize can read it.
                if (thisProduct.snapto.ToLower().Contains("wall"))
                {
                    itemCreated.AddComponent<WallSnapping>();

                    itemCreated.GetComponent<WallSnapping>().thisProduct = thisProduct;
                    itemCreated.AddComponent<WallSnapping_New>();

                    itemCreated.GetComponent<WallSnapping>().Initialize();

                    Material[] materials = itemCreated.GetComponent<MeshRenderer>().materials;
                    Material[] sharedMaterials = itemCreated.GetComponent<MeshRenderer>().sharedMaterials;

                    // Standard-shader materials whose _Mode is 3, the Standard shader's
                    // Transparent rendering mode, are switched to the legacy transparent shader.
                    foreach (Material mat in sharedMaterials)
                    {
                        if (mat.shader == standardShader)
                        {
                            if (mat.GetFloat("_Mode") == 3)
                            {
                                mat.shader = legacyTransparrent;
                            }
                        }
                    }

                }

                MeshRenderer itemRenederer = itemCreated.GetComponent<MeshRenderer>();
                Material[] allMat = itemRenederer.sharedMaterials;

                foreach(Material mat in allMat)
                {
                }
               
                
                // The render queue ends up at 3003 whether or not the object already had a
                // SetRenderQueue component.
                if (itemCreated.GetComponent<SetRenderQueue>() == null)
                {
                    itemCreated.AddComponent<SetRenderQueue>();
                    itemCreated.GetComponent<SetRenderQueue>().UpdateQue(3003);
                }
                else
                {
                    itemCreated.GetComponent<SetRenderQueue>().UpdateQue(3003);
                }

                dragsceneScript = itemCreated.GetComponent<dragSceneItems>();
                boundingBoxScript.lineMaterial = boundingLineMat;
                boundingBoxScript.enabled = false;
                // With no argument, CreateProductNumber places the label over createdObject, which
                // at this point is itemCreated.
                dragsceneScript.myNumber = CreateProductNumber();

                itemCreated.layer = 14;

            } else {
                mainMenuPanal.lastCreatedMaskObj = itemCreated;
            }

            if (thisProduct != null)
            {
                dragsceneScript.SetDragSceneScript(thisProduct);
                // Width drives the x scale, length the y scale and height the z scale, each
                // resolved from the base size and its override.
                float itenActualWidth = dragsceneScript.updateScaleOfSelectedObj(dragsceneScript.base_size.width, dragsceneScript.override_size.width);
                float itenActualDepth = dragsceneScript.updateScaleOfSelectedObj(dragsceneScript.base_size.length, dragsceneScript.override_size.length);
                float itenActualHeight = dragsceneScript.updateScaleOfSelectedObj(dragsceneScript.base_size.height, dragsceneScript.override_size.height);

                itemCreated.transform.localScale = new Vector3(itenActualWidth, itenActualDepth, itenActualHeight);

                if (thisProduct.bundleLink != "0")
                {
                    itemCreated.transform.localScale = new Vector3(itenActualWidth, itenActualDepth, itenActualHeight);
                }

                dragsceneScript.objType = thisProduct.itemType;
                if (thisProduct.product_height != null)
                {

                    // float.Parse throws FormatException if the fraction text is not a number,
                    // which would stop this coroutine part-way through.
                    dragsceneScript.pitemAbvFloor = thisProduct.product_height.val;
                    dragsceneScript.itemAbovefloorUnit = thisProduct.product_height.format;

                    if (thisProduct.product_height.fraction != null)
                    {
                        dragsceneScript.drppitemAbvFloor = float.Parse(thisProduct.product_height.fraction);
                    }
                }

                // Worked example: a metric product_height of 250 adds 1.0 through AboveFloorCalc,
                // so y becomes FLOOR_POSITION + FLOOR_PRODUCT_OFFSET + 1.0.
                float aboveFloor = ConfigStatics.FLOOR_POSITION + ConfigStatics.FLOOR_PRODUCT_OFFSET + AboveFloorCalc(dragsceneScript, thisProduct);

                itemCreated.transform.position = new Vector3(itemCreated.transform.position.x, aboveFloor, itemCreated.transform.position.z);

                if (mousePointer._3dcam.enabled)
                {
                }


                if (thisProduct.item_2D != null)
                {
                    dragsceneScript.doorGizmoType = "none";
                }
                else
                {
                    dragsceneScript.doorGizmoType = "none";
                }

                if (mainMenuPanal.selectedGo != null)
                {
                }

                // The transform gizmo is removed from the previous selection before the panel
                // switches to the new product.
                if (mainMenuPanal.selectedGo != null)
                {
                    mainMenuPanal.RemoveTransformGizmo(mainMenuPanal.selectedGo);
                }
                

                mainMenuPanal.updatePannel(thisProduct, createdObject);

                mainMenuPanal.CheckScaleOnUnitChange();
                mainMenuPanal.UpdateMeasurmentOnCreate();

                if (thisProduct.snapto.ToLower() == "wall_centre_line")
                {
                    print(" **creatin gm ask for product**   " + thisProduct.itemType);
                    // The mask is created by a nested createAnItem that reuses this component's
                    // fields. After it returns, createdObject, dragsceneScript and itemPos
                    // describe the mask object rather than itemCreated.
                    yield return StartCoroutine(createMaskObj(itemCreated));
                }

                mainMenuPanal.changeAttributes();

                // When the info panel is open, the current selection shows its bounding box.
                if (mainMenuPanal.isPanelup)
                {
                    mainMenuPanal.selectedGo.GetComponent<boundingBox>().enabled = true;
                }

                if (thisProduct.snapto.ToLower().Contains("wall"))
                {
                    // A simulated mouse down, drag and up runs the wall-snapping logic once. It
                    // uses a drag target one unit lower on every axis, so (5, 0.2, 3) becomes (4,
                    // -0.8, 2).
                    Vector3 xyz = createdObject.transform.position - Vector3.one;

                    if (createdObject.GetComponent<WallSnapping>() != null)
                    {
                        createdObject.GetComponent<WallSnapping>().OnMouseDownFunction();
                        createdObject.GetComponent<WallSnapping>().OnMouseDragFunction(xyz, false);
                        createdObject.GetComponent<WallSnapping>().OnMouseUpFunction();
                    }

                    if (thisProduct.snapto.ToLower() == "wall_centre_line")
                    {

                        itemCreated.GetComponent<dragSceneItems>().ResetYPosIn2D();
                    }
                }

                if ( createdObject != null)
                {
                    // A sprite-image product gets linked to its 2D quad after a short delay
                    // through AssignPairInfo, which uses lastCreated2dObjPair and
                    // lastCreated3dObjPair.
                    if (thisProduct.itemType == "sprite_image_obj")
                    {
                        StartCoroutine(AssignPairInfo());
                    }
                }
               
            }

            ///Raycasting the new object

            LayerMask cloneMask;

            // The mask for the second ray follows the snap mode: exactly "ceiling" uses the
            // panel's ceiling mask, anything containing "wall" uses wallDragUnMask, and everything
            // else uses the shared clone mask.
            if (thisProduct.snapto.Trim() == "ceiling")
            {
                cloneMask = mousePointer.guiCamera.GetComponent<productInfopannel>().cielingLayerMask;
            }
            else if (thisProduct.snapto.Trim().Contains("wall"))
            {
                cloneMask = wallDragUnMask;
            }
            else
            {
                cloneMask = rotateGizmoOfff.cloneMask;
            }

            RaycastHit hit2;
            Physics.Raycast(mousePointer.newGlobalCam.ScreenPointToRay(InputMousePosition), out hit2, 10000, cloneMask);


            if (hit2.collider != null)
            {

                // For a hit on layer 12, the item is first taken out of any old room's cart list.
                // It is then registered with the Floor_New room it landed on and lifted to that
                // floor's height.
                if (hit2.collider.gameObject.layer == 12)
                {
                    if (dragsceneScript.productInRoom != null)
                    {
                        // If this product's entry holds just this one instance, the whole entry is
                        // removed; otherwise only this GameObject is removed from the entry's
                        // list.
                        if (dragsceneScript.productInRoom.cartProductsList[dragsceneScript.thisProduct].Count == 1)
                        {
                            dragsceneScript.productInRoom.cartProductsList.Remove(dragsceneScript.thisProduct);
                        }
                        else
                        {
                            dragsceneScript.productInRoom.cartProductsList[dragsceneScript.thisProduct].Remove(dragsceneScript.gameObject);
                        }
                    }
                    // A product dropped on a floor of the new plan is one of that floor's room's
                    // products (wall products are the wall's, see WallSnapping).
                    Floor_New dropFloor = hit2.collider.GetComponent<Floor_New>();
                    if (dropFloor != null && dropFloor.room != null && !thisProduct.snapto.Contains("wall") && thisProduct != productXmlParser.maskProduct)
                    {
                        dragsceneScript.productInRoom_new = dropFloor.room;
                        dropFloor.room.AddProduct(thisProduct, itemCreated);
                    }


                    // The height becomes the hit floor's own y plus the offset and the height
                    // above the floor, so stacked floors put the item on the correct level.
                    itemCreated.transform.position = new Vector3(itemCreated.transform.position.x, hit2.collider.transform.position.y + ConfigStatics.FLOOR_PRODUCT_OFFSET + AboveFloorCalc(dragsceneScript, thisProduct), itemCreated.transform.position.z);

                    if (thisProduct.snapto == string.Empty)  // to keep the obj above floor if it not ment to be snapped to floor/ceiling/wall
                    {
                        // Example: with an empty snap mode and a metric height of 250, y becomes
                        // FLOOR_PRODUCT_OFFSET + 1.0, whatever the hit floor's height is.
                        itemCreated.transform.position = new Vector3(itemCreated.transform.position.x, ConfigStatics.FLOOR_PRODUCT_OFFSET + AboveFloorCalc(dragsceneScript, thisProduct), itemCreated.transform.position.z);
                    }

                }
                else
                {
                    if (hit2.collider.tag.ToLower().Contains("wall"))
                    {
                        // A hit on anything tagged with "wall" ends creation here, after all
                        // components and the panel update are already in place.
                        yield break;
                    }

                    // A hit on layer 15 registers the product with the Ceiling_New component found
                    // there and records that ceiling's room.
                    if (hit2.collider.gameObject.layer == 15)
                    {
                        ConfigStatics.PrintIt("createdragetitems", "obj creating on the Cieling");

                        Ceiling_New useRoom = hit2.collider.gameObject.GetComponent<Ceiling_New>();
                        if (useRoom != null)
                        {
                            useRoom.AddProduct(thisProduct, createdObject);
                            dragsceneScript.productInRoom_new = useRoom.myRoom;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Downloads the bundle at the current url and version fields into the manager's cache, then
    /// stores the cached bundle in the bundle field.
    /// </summary>
    IEnumerator DownloadAB() {

        yield return StartCoroutine(
              AssetBundleManager.downloadAssetBundle(url, version, string.Empty)
              );

        bundle = AssetBundleManager.getAssetBundle(url, version); 
    }

    /// <summary>
    /// Applies a finish product to the surface under the current pointer, not under imagePos.
    /// Floor, ceiling and wall hits each load dependency bundles first and then the product's own
    /// material bundle. A second ray against the UI can also apply the product to the selected wall
    /// through its thumbnail.
    /// </summary>
    public IEnumerator createTextureItem(Vector3 imagePos, weltaNor.Product thisProduct, int faceIndex = 0)
    {

        print("to create product  " + thisProduct.id);
        ConfigStatics.PrintIt("createdragetitems", "creating texture item");

        // Client builds, and builds not using dummy XML, take the decorate texture path; otherwise
        // the thumbnail path is stored.
        if (ConfigStatics.ClientBuild || !ConfigStatics.TestUsingDummyXML)
        {
            objFileName = thisProduct.decorate_texture_path.Trim(new char[] { '\n', '\r', ' ' }).Trim();
        }
        else
        {
            objFileName = thisProduct.thumbnailPath.Trim(new char[] { '\n', '\r', ' ' }).Trim();
        }

        RaycastHit hit;
        // The ray has no layer mask, so the nearest collider of any layer decides which surface is
        // used.
        Physics.Raycast(mousePointer.newGlobalCam.ScreenPointToRay(Input.mousePosition), out hit, 10000);

        if(hit.collider !=null)
        {
            if (hit.collider.gameObject.layer == 12)
            {
                // A floor hit applies the product only if its snap mode mentions "floor" and the
                // collider has a Floor_New component.
                if (thisProduct.snapto.Trim().Contains("floor"))
                {
                    Floor_New hitFloor = hit.collider.gameObject.GetComponent<Floor_New>();
                    if (hitFloor != null)
                    {
                        string[] depndntBundleArray = productXmlParser.GlobalManifest.GetDirectDependencies(thisProduct.asset_bundle_name);

                        if (depndntBundleArray.Length > 0)
                        {
                            string tempStr = thisProduct.assetTextureBundle;
                            string[] depndntBundles = tempStr.Trim().Split(',');

                            foreach (string bundleName in depndntBundleArray)
                            {
                                print("Depended Bundle  " + bundleName);
                                yield return StartCoroutine(LoadDefaultBundleShader(bundleName, string.Empty, false, thisProduct));
                            }
                        }

                        // The product's own bundle is started without being awaited. Its material
                        // reaches the floor through getThumLogo once the bundle has loaded.
                        StartCoroutine(LoadDefaultBundleShader(thisProduct.asset_bundle_name, string.Empty, true, thisProduct, null, hitFloor));
                    }
                }

            }
            else if (hit.collider.gameObject.layer == 15)
            {
                if (thisProduct.snapto.Trim().Contains("ceiling"))
                {
                    Ceiling_New hitCeiling = hit.collider.gameObject.GetComponent<Ceiling_New>();
                    // A ceiling already showing this product is left untouched, which avoids
                    // reloading the same material.
                    if (hitCeiling != null && hitCeiling.myCeilingProduct != thisProduct)
                    {

                        string[] depndntBundleArray = productXmlParser.GlobalManifest.GetDirectDependencies(thisProduct.asset_bundle_name);

                        if (depndntBundleArray.Length > 0)
                        {
                            string tempStr = thisProduct.assetTextureBundle;
                            string[] depndntBundles = tempStr.Trim().Split(',');

                            foreach (string bundleName in depndntBundleArray)
                            {
                                print("Depended Bundle  " + bundleName);
                                yield return StartCoroutine(LoadDefaultBundleShader(bundleName, string.Empty, false, thisProduct));
                            }
                        }


                        StartCoroutine(LoadDefaultBundleShader(thisProduct.asset_bundle_name, string.Empty, true, thisProduct, null, null, hitCeiling));
                    }

                }

            }
            else if(hit.collider.tag == "Wall" && thisProduct.snapto.Trim().Contains("wall"))
            {
                print("Creating wal texture ");

                
                Texture thumb = null;
                Texture decorateTexture = null;

                if (ConfigStatics.ClientBuild || !ConfigStatics.TestUsingDummyXML)
                {

                }

                string tempStr = thisProduct.asset_bundle_name;
                // asset_bundle_name may list several bundles separated by commas. "a,b" loads "a"
                // and "b", but "a, b" keeps the leading space in " b", because only the whole
                // string is trimmed.
                string[] depndntBundles = tempStr.Trim().Split(',');

                Wall_New selectedWall = hit.transform.GetComponent<Wall_New>();


                foreach (string bundleName in depndntBundles)
                {
                    string[] depndntBundleArray = productXmlParser.GlobalManifest.GetDirectDependencies(bundleName);

                    if (depndntBundleArray.Length > 0)
                    {
                        foreach (string depndntBundle in depndntBundleArray)
                        {
                            print("Depended Bundle  " + depndntBundle);
                            yield return StartCoroutine(LoadDefaultBundleShader(depndntBundle, string.Empty, false, thisProduct));
                        }
                    }
                    print("texture bundle  " + bundleName);
                    // Each bundle's dependencies are awaited before the bundle itself is started;
                    // the bundle's material then lands on the face given by faceIndex.
                    StartCoroutine(LoadDefaultBundleShader(bundleName, string.Empty, true, thisProduct, selectedWall, null, null, faceIndex));
                }

                string decoratePath = thisProduct.decorate_texture_path.Trim(new char[] { '\n', '\r', ' ' }).Trim();
            }
           }

        RaycastHit hit1;
        // The second ray runs whether or not the first one applied anything, so one drop can
        // texture both a wall under the pointer and the selected wall.
        Physics.Raycast(mousePointer.guiCamera.ScreenPointToRay(Input.mousePosition), out hit1, 10000,uiLayerMask);
        if(hit1.collider !=null)
        {
            // Dropping onto a texture thumbnail while a wall is selected updates the thumbnail and
            // loads every bundle in assetTextureBundle for that wall; no dependency bundles are
            // loaded on this path.
            if(thisProduct.snapto.Trim().Contains("wall") && hit1.collider.tag == "textureThumbNail" && selectedWallPannel.selectedWall != null)
            {
                Wall_New selectedWall = selectedWallPannel.selectedWall;
                hit1.collider.gameObject.GetComponent<WallTextureThumbnail>().ChangeTexture(thisProduct);

                string tempStr = thisProduct.assetTextureBundle;
                string[] depndntBundles = tempStr.Trim().Split(',');
                foreach (string bundleName in depndntBundles)
                {
                    print("texture bundle  " + bundleName);
                    StartCoroutine(LoadDefaultBundleShader(bundleName, string.Empty, true, thisProduct, selectedWall, null, null, faceIndex));
                }
            }
        }
    }

    /// <summary>
    /// Applies the material to the wall face. A wall object named "New Model" that has a mask wall
    /// also gets the material on that mask, so the two stay the same.
    /// </summary>
    IEnumerator createWallDecorateTexture(Material importedmaterial,Wall_New selectedWall, weltaNor.Product thisProduct, int faceIndex)
    {
        selectedWall.SetWallTexture(importedmaterial, thisProduct, faceIndex);
        if(selectedWall.gameObject.name == "New Model" && selectedWall.maksedWallMask != null)
            {
                selectedWall.maksedWallMask.SetWallTexture(importedmaterial, thisProduct, faceIndex);
            }
        yield return null;
    }

    /// <summary>
    /// Gives the orbit camera's target the created object's rotation and then starts gliding the
    /// target to the object.
    /// </summary>
    void MoveCameraToObj()
    {
        mousePointer._3dcam.GetComponent<threeDCameraTool>().target.transform.eulerAngles = createdObject.transform.eulerAngles;

        StartCoroutine(CamLerpToObj());
    }

    /// <summary>
    /// Moves the camera target 5% of the remaining distance each frame and stops once both
    /// positions round to the same whole-number vector. On one axis a gap of 10 shrinks as 10 ×
    /// 0.95^n, which falls below 0.5 after about 59 frames.
    /// </summary>
    IEnumerator CamLerpToObj() {
        Transform camTarget = mousePointer._3dcam.GetComponent<threeDCameraTool>().target.transform;
        Vector3 tempItemVector = new Vector3(Mathf.RoundToInt(createdObject.transform.position.x), Mathf.RoundToInt(createdObject.transform.position.y), Mathf.RoundToInt(createdObject.transform.position.z));
        Vector3 tempCamVector = new Vector3(Mathf.RoundToInt(camTarget.position.x), Mathf.RoundToInt(camTarget.position.y), Mathf.RoundToInt(camTarget.position.z));

        while (tempCamVector != tempItemVector)
        {
            mousePointer._3dcam.GetComponent<threeDCameraTool>().target.transform.position = Vector3.Lerp(mousePointer._3dcam.GetComponent<threeDCameraTool>().target.transform.position, createdObject.transform.position, 0.05f);
            tempItemVector = new Vector3(Mathf.RoundToInt(createdObject.transform.position.x), Mathf.RoundToInt(createdObject.transform.position.y), Mathf.RoundToInt(createdObject.transform.position.z));
            tempCamVector = new Vector3(Mathf.RoundToInt(camTarget.position.x), Mathf.RoundToInt(camTarget.position.y), Mathf.RoundToInt(camTarget.position.z));
            yield return null;
        }

        yield break;
    }

    /// <summary>
    /// Changes the render queue in two steps three seconds apart: the queue field is set to 3002
    /// and then 3001, and each step calls UpdateQue(3004).
    /// </summary>
    IEnumerator lateUpdateRendrQue() {
        yield return new WaitForSeconds(3);
        createdObject.AddComponent<SetRenderQueue>().queue = 3002;
        createdObject.GetComponent<SetRenderQueue>().UpdateQue(3004);

        yield return new WaitForSeconds(3);
        createdObject.GetComponent<SetRenderQueue>().queue = 3001;
        createdObject.GetComponent<SetRenderQueue>().UpdateQue(3004);

    }

	/// <summary>
	/// Converts the product's height above the floor into world units: metres multiplied by 4.
	/// Imperial values are inches, (val + fraction) × 0.0254 × 4, so 10 and "0.5" give 1.0668. Any
	/// other unit is read as millimetres, val / 1000 × 4, so 250 gives 1.0. The unit is read from
	/// dragsceneScript, so callers set itemAbovefloorUnit before calling.
	/// </summary>
	public float AboveFloorCalc(dragSceneItems dragsceneScript, weltaNor.Product thisProduct) {

        if (thisProduct.product_height != null)
        {
            if (dragsceneScript.itemAbovefloorUnit == "imperial")
            {
                float itemActualHeightinCMs = 0;
                if (thisProduct.product_height.fraction != null)
                {
                    // A null fraction counts as zero; non-numeric text makes float.Parse throw.
                    itemActualHeightinCMs = float.Parse(thisProduct.product_height.fraction);
                }

                return (thisProduct.product_height.val + itemActualHeightinCMs) * 4f * 0.0254f;
            }
            else
            {
                return ((thisProduct.product_height.val) * 4f / 1000f);
            }
        }

        return 0;
    }

    /// <summary>
    /// Builds a flat textured quad for a product's 2D plan view, sized from the item's width and
    /// length and placed like the 3D items. It is selected in the panel, and its sprite is
    /// downloaded or taken from the cache. The quad is recorded as a delete event for undo.
    /// </summary>
    public void Create2DImage(weltaNor.Item2D item,Vector3 imagePos, weltaNor.Product thisProduct, Vector3 inMousePos)
    {
        GameObject itemCreated = GameObject.CreatePrimitive(PrimitiveType.Quad);
        itemCreated.name = "2dItem";

        LayerMask cloneMask;


        if (thisProduct.snapto.Trim() == "ceiling")
        {
            cloneMask = mousePointer.guiCamera.GetComponent<productInfopannel>().cielingLayerMask;
        }
        else if (thisProduct.snapto.Trim().Contains("wall"))
        {
            cloneMask = wallDragUnMask;
        }
        else
        {
            cloneMask = rotateGizmoOfff.cloneMask;
        }


        // With the grid camera active, the image position is converted straight to world space.
        // Otherwise a masked ray from the pointer picks the spot, and a miss keeps the previous
        // itemPos.
        if (CreateWallPillar.gridcam.enabled)
        {
            itemPos = CreateWallPillar.gridcam.ScreenToWorldPoint(imagePos);
        }
        else
        {
            RaycastHit hit;
            Physics.Raycast(mousePointer.newGlobalCam.ScreenPointToRay(inMousePos), out hit, 1000, cloneMask);

            if (hit.collider != null)
            {
                itemPos = hit.point;
            }
        }

        itemCreated.transform.position = new Vector3(itemPos.x, ConfigStatics.FLOOR_POSITION + ConfigStatics.FLOOR_PRODUCT_OFFSET, itemPos.z);
        Vector3 itemScale = itemCreated.transform.localScale;

        if (item.measurement_unit == "imperial")
        {
            Vector2 invalue;
            // Imperial sizes are inches plus a numeric fraction, converted to metres and
            // multiplied by 4: a width of 30 gives 30 × 0.0254 × 4 = 3.048.
            invalue.x = item.width.val + item.width.fraction;
            invalue.y = item.length.val + item.length.fraction;

            Vector2 convert = invalue * 0.0254f;
            itemScale.x = (convert.x) * 4f;
            itemScale.y = (convert.y) * 4f;
        }
        else
        {
            // Metric sizes are millimetres without any fraction: 600 gives 0.6 × 4 = 2.4.
            itemScale.x = (item.width.val / 1000f) * 4f;
            itemScale.y = (item.length.val / 1000f) * 4f;
        }

        itemCreated.transform.localScale = itemScale;

        float turns = 90;

        // The quad is tilted 90 degrees on x and y so it lies flat on the floor, with its x scale
        // as width and its y scale as length.
        itemCreated.transform.localEulerAngles = new Vector3(turns, turns, 0);

        // The primitive quad comes with a MeshCollider. That collider is swapped for a BoxCollider
        // given a depth of 8 in local z, so the flat quad can still be picked by rays.
        if (itemCreated.GetComponent<MeshCollider>() != null)
        {
            Destroy(itemCreated.GetComponent<MeshCollider>());
        }

        itemCreated.AddComponent<dragSceneItems>();
        itemCreated.AddComponent<BoxCollider>();
        itemCreated.GetComponent<dragSceneItems>().snapTo = thisProduct.snapto;
        itemCreated.GetComponent<BoxCollider>().size = new Vector3(itemCreated.GetComponent<BoxCollider>().size.x, itemCreated.GetComponent<BoxCollider>().size.y, 8);
        // A queue of 4000 draws the quad after the 3D items, whose queues are in the 3000s.
        itemCreated.AddComponent<SetRenderQueue>().UpdateQue(4000);
        itemCreated.GetComponent<SetRenderQueue>().queue = 4000;
        itemCreated.AddComponent<LE_Object>();
        itemCreated.GetComponent<dragSceneItems>().thisProduct = thisProduct;

        if (thisProduct.snapto.ToLower().Contains("wall"))
        {
            if (thisProduct.snapto.ToLower() == "wall_centre_line")
            {
            }
        }

        createdObjList.Add(itemCreated);
        dragsceneScript = itemCreated.GetComponent<dragSceneItems>();
        boundingBox boundingBoxScript = itemCreated.AddComponent<boundingBox>();
        boundingBoxScript.lineMaterial = boundingLineMat;
        boundingBoxScript.enabled = false;

        if (thisProduct != null)
        {
            dragsceneScript.myNumber = CreateProductNumber(itemCreated);

            dragsceneScript.isSprite = true;
            dragsceneScript.SetDragSceneScript(thisProduct);


            itemCreated.layer = 14;


            if (thisProduct.product_height != null)
            {
                print("above 2");
                dragsceneScript.pitemAbvFloor = thisProduct.product_height.val;
                dragsceneScript.itemAbovefloorUnit = thisProduct.product_height.format;

                if(thisProduct.product_height.fraction != null)
                    {
                    dragsceneScript.drppitemAbvFloor = float.Parse(thisProduct.product_height.fraction);
                }
            }

            float aboveFloor = ConfigStatics.FLOOR_POSITION + ConfigStatics.FLOOR_PRODUCT_OFFSET + AboveFloorCalc(dragsceneScript,thisProduct );

            itemCreated.transform.position = new Vector3(itemCreated.transform.position.x, aboveFloor, itemCreated.transform.position.z);

            // In 3D view the quad starts hidden; sprite-image quads stay hidden until
            // AssignPairInfo decides which of the pair to show.
            if (mousePointer._3dcam.enabled)
            {
                itemCreated.SetActive(false);
            }

            if (thisProduct.item_2D != null)
            {
                dragsceneScript.doorGizmoType = "none";
            }
            else
            {
                dragsceneScript.doorGizmoType = "none";
            }


            // The panel's selected object becomes createdObject, the most recent 3D item, while
            // its drag script becomes this quad's.
            mousePointer.guiCamera.GetComponent<productInfopannel>().selectedGo = createdObject;
            mousePointer.guiCamera.GetComponent<productInfopannel>().dragsceneScript = dragsceneScript;

            string spriteUrl = item.url.Trim(new char[] { '\n', '\r', ' ' }).Trim();

            // A cached URL reuses its texture; otherwise a download starts and its texture is
            // applied to this quad when it arrives.
            if(objSpritesCollection.ContainsKey(spriteUrl))
            {
                itemCreated.GetComponent<Renderer>().material.mainTexture = objSpritesCollection[spriteUrl];
            }
            else
            {
                StartCoroutine(DownloadSpriteItem(item, itemCreated));
            }


            if (itemCreated != null)
            {
                lastCreated2dObjPair = itemCreated;
                if (thisProduct.itemType == "sprite_image_obj")
                {
                    itemCreated.SetActive(false);
                }

                if (dragsceneScript.snapTo.ToLower().Contains("wall"))
                {
                }
            }

        }

        RaycastHit hit1;
        // This ray starts from imagePos through ThreeDCamera, not from the pointer, and uses the
        // same snap mask.
        Physics.Raycast(ThreeDCamera.ScreenPointToRay(imagePos), out hit1, 1000, cloneMask);

        if (hit1.collider != null)
        {
            if (hit1.collider.gameObject.layer == 12)
            {

                // Expects a Floor_New component on any layer-12 hit; without one this line throws.
                dragsceneScript.inThisRoom = hit1.collider.gameObject.GetComponent<Floor_New>().room;
                itemCreated.transform.position = new Vector3(itemCreated.transform.position.x, hit1.collider.gameObject.transform.position.y + ConfigStatics.FLOOR_PRODUCT_OFFSET + AboveFloorCalc(dragsceneScript, thisProduct), itemCreated.transform.position.z);

                if (thisProduct.snapto == string.Empty)  // to keep the obj above floor if it not ment to be snapped to floor/ceiling/wall
                {
                    // This reads the y of the floor that was hit.
                    itemCreated.transform.position = new Vector3(itemCreated.transform.position.x, hit1.collider.gameObject.transform.position.y + ConfigStatics.FLOOR_PRODUCT_OFFSET + AboveFloorCalc(dragsceneScript, thisProduct), itemCreated.transform.position.z);
                }

            }
            else
            {
                if (hit1.collider.tag.ToLower().Contains("wall"))
                {

                }
                else
                {
                    // Ceiling hits here use the Ceiling component and register createdObject, the
                    // most recent 3D item, rather than the quad.
                    if (hit1.collider.gameObject.layer == 15)
                    {
                        ConfigStatics.PrintIt("createdragetitems", "obj creating on the Cieling");

                        Ceiling useRoom = hit1.collider.gameObject.GetComponent<Ceiling>();
                        if (useRoom != null)
                        {
                            useRoom.AddProduct(thisProduct, createdObject);
                            dragsceneScript.productInRoom = useRoom.myRoom;
                        }
                    }
                }
            }
        }

        // The flat rotation is set again after all the position changes.
        itemCreated.transform.localEulerAngles = new Vector3(turns, turns, 0);

        // The creation is recorded as a delete event, so undoing it removes the quad.
        UndoScene.RecordEvent("pointer", "delete", typeof(weltaNor.Product), itemCreated, null, true);
    }

    IEnumerator DownloadSpriteItem(weltaNor.Item2D item, GameObject spriteObj)
    {
        // The placeholder is registered before the request starts, so a second quad with the same
        // URL finds the key and does not start another download.
        Texture2D texture = new Texture2D(800, 800);
        string img = item.url.Trim(new char[] { '\n', '\r', ' ' }).Trim();
        objSpritesCollection.Add(img, texture);
        // Spaces are escaped as %20 before the request; chunked transfer is turned off for this
        // request.
        UnityWebRequest www1 = UnityWebRequestTexture.GetTexture(img.Replace(" ", "%20"));
        www1.chunkedTransfer = false;
        yield return www1.SendWebRequest();
        // The downloaded texture replaces the placeholder in the cache and is applied to the quad
        // that started the download.
        texture = ((DownloadHandlerTexture)www1.downloadHandler).texture;
        objSpritesCollection[img] = texture;
        spriteObj.GetComponent<Renderer>().material.mainTexture = texture;
    }

    /// <summary>
    /// Waits 0.1 seconds, then cross-links the last 3D object and the last quad through their
    /// dragSceneItems. It shows the quad and hides the 3D object, with its wall masks, when the
    /// grid camera is on, and does the reverse otherwise.
    /// </summary>
    public IEnumerator AssignPairInfo()
    {
        yield return new WaitForSeconds(0.1f);
        lastCreated2dObjPair.SetActive(true);
        lastCreated2dObjPair.GetComponent<dragSceneItems>().obj3dPairdObject =lastCreated3dObjPair;
        lastCreated3dObjPair.GetComponent<dragSceneItems>().sprite2dPairObject = lastCreated2dObjPair;
        ConfigStatics.PrintIt("createdragetitems", "===lastCreated2dObjPair=====   " + lastCreated3dObjPair.GetComponent<dragSceneItems>().sprite2dPairObject.name);
        if (lastCreated3dObjPair.GetComponent<dragSceneItems>().thisProduct.snapto == "wall_centre_line")
        {
        }

        if (mousePointer.gridCam.enabled)
        {
            lastCreated3dObjPair.SetActive(false);
            if (lastCreated3dObjPair.GetComponent<WallSnapping>() != null)
            {
                lastCreated3dObjPair.GetComponent<WallSnapping>().ShowHideMasks(false);
            }
            lastCreated2dObjPair.SetActive(true);
        }
        else
        {
            lastCreated3dObjPair.SetActive(true);
            lastCreated2dObjPair.SetActive(false);

        }
    }

    /// <summary>
    /// Finds the first entry for this OBJ path whose OBJ and MTL texts have both arrived. On a miss
    /// it returns false with index 0, so callers check the result before using the index.
    /// </summary>
    bool ObjFileAlreadyLoaded(string fileUrl, out int index)
    {
        index = 0;

        for (int i = 0; i < filesLoaded.Count; i++)
        {
            if (filesLoaded[i].fileUrl == fileUrl && filesLoaded[i].fileText != string.Empty && filesLoaded[i].mtlText != string.Empty)
            {
                index = i;
                return true;
            }
        }

        index = 0;
        return false;

    }
    /// <summary>
    /// Returns the first entry whose OBJ path, or MTL path when isMTL is true, matches exactly, or
    /// null when none does. The receive callbacks use the result without a null check.
    /// </summary>
    ObjFiles GetOBJFile(string fileUrl, bool isMTL = false)
    {
        for (int i = 0; i < filesLoaded.Count; i++)
        {
            if (isMTL)
            {
                if (filesLoaded[i].mtlURL == fileUrl)
                {
                    return filesLoaded[i];
                }
            }
            else
            {
                if (filesLoaded[i].fileUrl == fileUrl)
                {
                    return filesLoaded[i];
                }
            }
        }
        return null;
    }

    public void ReceiveFileData(object dataArr) {
        // The page sends "path~~~~contents"; "a.obj~~~~v 0 0 0" gives the path "a.obj" and the
        // data "v 0 0 0". Anything after a second separator is dropped.
        string[] dArr = (dataArr as string).Split(new string[] { "~~~~" }, StringSplitOptions.None);
        string getUrl = dArr[0].Trim(new char[] { '\n', '\r', ' ' }).Trim();
        string data = dArr[1];

        ObjFiles files = GetOBJFile(getUrl);
        files.fileText = data;
        // Whichever text arrives second starts creation, using the pointer and image positions
        // saved by the last createAnItem call.
        if (files.mtlText != string.Empty)
        {
            StartCoroutine(CreateItemExtension(mousePos, imgPos, files.thisinPRoduct, data, files.mtlText, texturepath, true));
        }
    }

    public void ReceiveMtlFileData(object dataArr)
    {
        string[] dArr = (dataArr as string).Split(new string[] { "~~~~" }, StringSplitOptions.None);
        string getUrl = dArr[0].Trim(new char[] { '\n', '\r', ' ' }).Trim();
        string data = dArr[1];
        ObjFiles files = GetOBJFile(getUrl,true);
        files.mtlText = data;
        // Same as for OBJ text: creation starts here only when the OBJ text for the entry is
        // already stored.
        if (files.fileText != string.Empty)
        {
            StartCoroutine(CreateItemExtension(mousePos, imgPos, files.thisinPRoduct, files.fileText ,data, texturepath, true));
        }
    }

    /// <summary>
    /// Sets every listed object's number label to the given scale; objects without a label are
    /// skipped.
    /// </summary>
    public void ScaleAllProductNumbers(Vector3 scaleFactor)
    {
        foreach (GameObject obj in createdObjList)
        {
            if (obj.GetComponent<dragSceneItems>().myNumber != null)
            {
                obj.GetComponent<dragSceneItems>().myNumber.transform.localScale = scaleFactor;
            }
        }
    }

    /// <summary>
    /// Instantiates the "ProductNumber" resource one unit above the top of the object's renderer
    /// bounds. A bounds centre y of 1 with a y extent of 0.5 puts it at 2.5. The label starts
    /// hidden, and a null argument means createdObject.
    /// </summary>
    public GameObject CreateProductNumber(GameObject currentObj = null) {

        if(currentObj == null)
        {
            currentObj = createdObject;
        }

        GameObject productNumber = Instantiate(Resources.Load("ProductNumber")) as GameObject;

        Vector3 tempPos = currentObj.GetComponent<Renderer>().bounds.center;
        tempPos.y = currentObj.GetComponent<Renderer>().bounds.center.y + currentObj.GetComponent<Renderer>().bounds.extents.y + 1;

        productNumber.transform.position = tempPos;
        
        productNumber.SetActive(false);

        return productNumber;
    }

    /// <summary>
    /// Hangs the created object from the ceiling of the room whose Floor was touched. A ceiling at
    /// 10 and a y extent of 0.5 put the pivot at 10 − 1.5 = 8.5.
    /// </summary>
    void SnaptToCeiling(GameObject touchedOn)
    {
        float position = 0f;

        position = touchedOn.GetComponent<Floor>().myRoom.ceiling.transform.position.y;

        Bounds myBounds = createdObject.GetComponent<Renderer>().bounds;
        createdObject.transform.position = new Vector3(createdObject.transform.position.x, position - (myBounds.extents.y * 3), createdObject.transform.position.z);

    }

    /// <summary>
    /// Builds a depth mask at the centre of the created object's bounds, turned 90 degrees about y
    /// and parented to the object. Bounds x, y, z become the mask's z, y, x size, with depth taken
    /// from x. The mask is then moved half the object's x size along +x, and the bounds corners are
    /// stored.
    /// </summary>
    void CreateWindowDepthMask()
    {
        Bounds myBoundingB = createdObject.GetComponent<Renderer>().bounds;

        Vector3 MaskPosition = myBoundingB.center;

        GameObject maskingPrefabObj = Instantiate(windowMaskPrefab, MaskPosition, Quaternion.identity);

        maskingPrefabObj.transform.eulerAngles = new Vector3(0, 90, 0);

        maskingPrefabObj.transform.parent = createdObject.transform;

        maskingPrefabObj.GetComponent<tk2dUIMask>().size = new Vector3(myBoundingB.size.z, myBoundingB.size.y, myBoundingB.size.x);
        maskingPrefabObj.GetComponent<tk2dUIMask>().depth = myBoundingB.size.x;

        maskingPrefabObj.GetComponent<tk2dUIMask>().Build();

        maskingPrefabObj.transform.position = new Vector3(maskingPrefabObj.transform.position.x + (myBoundingB.size.x / 2), maskingPrefabObj.transform.position.y, maskingPrefabObj.transform.position.z);

        MaskBoundingBoxPoints = boundingBox.CalculateBoundingBoxCorners(createdObject.GetComponent<Renderer>().bounds);

    }

    void CreateMaskMesh()
    {
        GameObject MaskObj = new GameObject();
        MaskObj.name = " MaskObj";

        MaskObj.AddComponent<MeshRenderer>();
        Mesh mesh = new Mesh();

        Vector3[] vertices = new Vector3[MaskBoundingBoxPoints.Count];
        mesh.vertices = vertices;

        //Normals
        Vector3[] normals = mesh.normals;
        //create the bend
        for (int i = 0; i < vertices.Length; i++)
        {
            vertices[i] += normals[i] * Mathf.Sin(Time.time);
        }

        mesh.vertices = vertices;

        MaskObj.AddComponent<MeshFilter>().mesh = mesh;

        MaskObj.GetComponent<MeshFilter>().mesh = mesh;

        // The mesh ends up with the geometry in newVertices, newUV and newTriangles; the triangle
        // indices have to point into newVertices, and the UV array has to match its length.
        mesh.vertices = newVertices;
        mesh.uv = newUV;
        mesh.triangles = newTriangles;

        ConfigStatics.PrintIt("createdragetitems", "vertics count " + mesh.vertexCount);



        MaskObj.transform.parent = createdObject.transform;
    }

    /// <summary>
    /// Creates a hidden mask object for a wall-centre-line item and sizes it from the item's
    /// measurements. It links the mask to the item and re-snaps the item to the wall with a
    /// simulated drag.
    /// </summary>
    public IEnumerator createMaskObj(GameObject toCreate)
    {

        productInfopannel productInfoScript = mousePointer.guiCamera.GetComponent<productInfopannel>();

        // The mask product is created at the item's position and awaited; its creation stores the
        // new object in the panel's lastCreatedMaskObj.
        yield return StartCoroutine(createAnItem(toCreate.transform.position, toCreate.transform.position, productXmlParser.maskProduct));

        if (productInfoScript.lastCreatedMaskObj != null)
        {
            productInfoScript.lastCreatedMaskObj.transform.position = toCreate.transform.position;

            // Selecting the wall item first lets CheckScaleOnUnitChange fill the fields from its
            // sizes. The depth field is copied from the width field. Selecting the mask afterwards
            // makes UpdateMeasurmentOnApply apply those values to the mask.
            productInfoScript.selectedGo = toCreate;

            productInfoScript.CheckScaleOnUnitChange();

        ((AutoSpriteControlBase)productInfoScript.depthEzField).Text = ((AutoSpriteControlBase)productInfoScript.widthEzField).Text;
            productInfoScript.selectedGo = productInfoScript.lastCreatedMaskObj;
            productInfoScript.dragsceneScript = productInfoScript.lastCreatedMaskObj.GetComponent<dragSceneItems>();
            productInfoScript.UpdateMeasurmentOnApply();

           
            toCreate.GetComponent<dragSceneItems>().wallMask = productInfoScript.lastCreatedMaskObj;


           
            productInfoScript.lastCreatedMaskObj.GetComponent<MeshRenderer>().enabled = false;
            // createdObject is the mask at this point, because the nested creation overwrote it,
            // so the drag target is one unit below the mask on every axis.
            Vector3 xyz = createdObject.transform.position - Vector3.one;

            if (toCreate.GetComponent<WallSnapping>() == null)
            {
                toCreate.AddComponent<WallSnapping>();
            }

            toCreate.GetComponent<WallSnapping>().OnMouseDownFunction();
            toCreate.GetComponent<WallSnapping>().OnMouseDragFunction(xyz, false);
            toCreate.GetComponent<WallSnapping>().OnMouseUpFunction();
        }
    }

    public void SetMaskOnObj()
    {
    }

    /// <summary>
    /// Adds maskedMat as one extra material after the existing ones: two materials become three,
    /// with maskedMat at index 2. The object's render queue is then set to 3009.
    /// </summary>
    void AddMaskMat()
    {
        Material[] existingMaterial = createdObject.GetComponent<Renderer>().materials;
        Material[] addMaskMaterial = new Material[existingMaterial.Length + 1];

        addMaskMaterial[existingMaterial.Length] = maskedMat;

        for (int i = 0; i < existingMaterial.Length; i++)
        {
            addMaskMaterial[i] = existingMaterial[i];
        }

        createdObject.GetComponent<Renderer>().materials = addMaskMaterial;

        createdObject.AddComponent<SetRenderQueue>().queue = 3009;
        createdObject.GetComponent<SetRenderQueue>().UpdateQue(3009);

    }

    //// scale the vertices of the mesh down so it could appear smaller ////

    public void UpdateMesh(GameObject toUpdate) {
        Vector3[] originalVertices = null;

        Mesh mesh = toUpdate.GetComponent<MeshFilter>().mesh;

        if (originalVertices == null)
        {
            originalVertices = mesh.vertices;
        }

        // Every vertex is multiplied by scale on each axis, and each call scales the current mesh
        // again: two calls give 0.073 × 0.073 = 0.005329.
        Vector3[] vertices = new Vector3[originalVertices.Length];

        for (int i = 0; i < vertices.Length; i++)
        {
            Vector3 vertic = originalVertices[i];
            vertic.x = vertic.x * scale;
            vertic.y = vertic.y * scale;
            vertic.z = vertic.z * scale;
            vertices[i] = vertic;
        }
        mesh.vertices = vertices;

        if (recalculateNormals)
        {
            mesh.RecalculateNormals();
        }

        // Bounds are recalculated so renderer bounds, used later by CreateProductNumber, match the
        // smaller mesh.
        mesh.RecalculateBounds();
    }



    /// <summary>
    /// Ensures a bundle is cached and, when downloadingDecorateMaterials is true, applies its
    /// material named by the product's bundle id. The first surface argument that is set wins,
    /// checked in the order wall, floor, ceiling. With no surface, the material is loaded but not
    /// applied. With the flag false, the bundle is only loaded so that later bundles can use its
    /// contents.
    /// </summary>
    public IEnumerator LoadDefaultBundleShader(string bundleName, string ObjectName, bool downloadingDecorateMaterials, weltaNor.Product inProduct, Wall_New inWall = null, Floor_New inFloor = null, Ceiling_New inceiling = null, int index = 0)
    {

        // The default URL points at the local streaming-assets folder with the "pc" folder. The
        // three platform groups below replace it with the server's raw bundle path and their own
        // folder, so WebGL and bundle "x" give serverIP +
        // "media/player/Raw/asset_bundles/webgl/x".
        string url = "file:" + Application.streamingAssetsPath + "/asset_bundles/***folder***/" + bundleName;
        string PlatType = "pc";

        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            url = ConfigStatics.serverIP + "media/player/Raw/asset_bundles/***folder***/" + bundleName;
            PlatType = "pc";
        }
        else if (Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86)
        {
            url = ConfigStatics.serverIP + "media/player/Raw/asset_bundles/***folder***/" + bundleName;
            PlatType = "windows_store";
        }
        else if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            url = ConfigStatics.serverIP + "media/player/Raw/asset_bundles/***folder***/" + bundleName;
            PlatType = "webgl";
        }

        url = url.Replace("***folder***", PlatType);
        int version = 0;

        AssetBundle bundle = AssetBundleManager.getAssetBundle(url, version);
        if (bundle == null)
        {
            yield return StartCoroutine(
              AssetBundleManager.downloadAssetBundle(url, version, bundleName)
              );

            bundle = AssetBundleManager.getAssetBundle(url, version);
        }

        AssetBundle assetBundle = bundle;

        if (downloadingDecorateMaterials)
        {
            // Instantiating the loaded material gives the floor and ceiling a copy to work with
            // rather than the bundle's own asset.
            Material mat = Instantiate(assetBundle.LoadAsset(inProduct.product_bundleId, typeof(Material))) as Material;
            print("mat color  " + mat.color);

            print("material " + mat.name);
            if (inWall != null)
            {
                ExtractMaterialForDecoration(assetBundle, inProduct, inWall, index);  // to set Decorated Texture 
            }
            else if (inFloor != null)
            {
                StartCoroutine(inFloor.getThumLogo(mat, null, inProduct));
            }
            else if(inceiling != null)
                {
                inceiling.SetCeilingTexture(mat, inProduct);
            }
        }

        // All assets of the bundle are loaded and awaited before the counter goes up.
        AssetBundleRequest request = assetBundle.LoadAllAssetsAsync();
        yield return request;

        times++;

    }

    /// <summary>
    /// Loads and instantiates the product's material from the bundle again, then starts applying it
    /// to the given wall face.
    /// </summary>
    void ExtractMaterialForDecoration(AssetBundle assetBundle, weltaNor.Product inProduct, Wall_New inWall, int index)
    {

        Material mat = Instantiate(assetBundle.LoadAsset(inProduct.product_bundleId, typeof(Material))) as Material;
        StartCoroutine(createWallDecorateTexture(mat, inWall, inProduct,index));

    }

    void ExtractMaterialForFloorDecoration(AssetBundle assetBundle, weltaNor.Product inProduct, Floor inWall, int index)
    {
        Material mat = Instantiate(assetBundle.LoadAsset(inProduct.product_bundleId, typeof(Material))) as Material;
    }

}
