/*
 * Drives the product side panel: when a placed product is selected, updatePannel fills its title,
 * price, supplier and thumbnail, and the panel tools then delete, flip, duplicate, lock,
 * retexture, resize, lift and rotate that object. Most tool methods act on the shared selectedGo
 * and its dragSceneItems component (dragsceneScript), so updatePannel or ChangeMeasurments must
 * set those before the tools run. Each size is stored as a whole value plus a 1/64-inch dropdown
 * fraction, in the product's own imperial or metric unit. It is converted to the display unit held
 * in the static measurementUnit and turned into local scale through a base-size ratio. Textures
 * and thumbnails are downloaded in UnityWebRequest coroutines and cached by path, and many edits
 * are recorded with UndoScene before they are applied.
 */
#pragma warning disable

using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using weltaNor;
using MeshMakerNamespace;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System;
using System.Runtime.InteropServices;
using System.Linq;
using UnityEngine.Networking;
using System.Text.RegularExpressions;

public class productInfopannel : MonoBehaviour
{
    public TextMesh ProductTitleMesh;
    public TextMesh ProductDescriptionMesh;
    public TextMesh ProductSupNameMesh;
    public TextMesh ProductPriceMesh;
    public TextMesh ProductPriceperUnitMesh;
    public tk2dSpriteFromTexture productDp;
    public tk2dSpriteFromTexture supplierLogo;
    /// <summary>
    /// Static, so other scripts see the product last shown by updatePannel or changeAttributes;
    /// DeleteProductHelper reads its snapto to decide how to detach a wall product.
    /// </summary>
    public static Product displayedProduct;
    public Texture texture;
    public tk2dUIItem moreinfoButton;
    public tk2dUIItem ChangeColorbutton;
    public GameObject productPannel;
    public bool isPanelup;
    public GameObject buttonPannel;
    public GameObject tooltiphelper;
    public GameObject moreInfoButton;
    public GameObject colorPickPopup;
    public GameObject selectedGo;
    /// <summary>
    /// Fetched in Start from the grid camera; the flip and duplicate tools set its ifRotateGizmoOn
    /// flag.
    /// </summary>
    ActivateTools activateToolScript;

    public tk2dClippedSprite AttribbutonsPrefab;
    public TextMesh AttribbTitlePrefab;
    public tk2dClippedSprite AttribbuttHelper;
    public TextMesh AttribbTitleHelper;
    public tk2dSpriteFromTexture thumbHelper;
    public tk2dSpriteFromTexture thumbPrefab;
    /// <summary>
    /// Holds the thumbnails made by createThumb in creation order, so tickOnce can pick one by
    /// index and removeThumbs or removeDropDown can destroy them all.
    /// </summary>
    public ArrayList createdThumbList = new ArrayList();
    /// <summary>
    /// Holds one tk2dClippedSprite button per material part, made by ShowDropDownMenu;
    /// changeAttributes builds buttons only while this is empty, and removeDropDown empties it.
    /// </summary>
    public ArrayList createdDropDownList = new ArrayList();
    public tk2dClippedSprite lockSprite;
    public tk2dClippedSprite padlockSprite;
    public tk2dClippedSprite measure_Clippedsprite;
    public tk2dClippedSprite attribute_sprite;
    /// <summary>
    /// Anchor for the attribute buttons, re-read from AttribbuttHelper before each button is
    /// placed.
    /// </summary>
    private Vector3 buttonPos;
    /// <summary>
    /// Vertical spacing between attribute buttons; Start overwrites the inspector value with 0.31.
    /// </summary>
    public float buttonDist=1f;
    /// <summary>
    /// Horizontal spacing between texture thumbnails; Start sets it to 0.6.
    /// </summary>
    private float thumbDist=1f;
    /// <summary>
    /// Y of the current thumbnail row; createThumb resets it for index 0 and lowers it at each row
    /// break.
    /// </summary>
    private float thumbYPos;
    /// <summary>
    /// Count of attribute buttons placed so far; each new button goes buttonDist × into below the
    /// anchor, and removeDropDown resets it to 0.
    /// </summary>
    public int into=0;
    /// <summary>
    /// Column of the next thumbnail in the current row; reset at each row break and whenever
    /// thumbnails are removed.
    /// </summary>
    public int spriteInto=0;
    private Color buttonColor= Color.black;
    private string buttonSpriteName=string.Empty;
    /// <summary>
    /// True while the attribute buttons are shown; changeAttributes skips rebuilding while it is
    /// set, and removeDropDown clears it.
    /// </summary>
    private bool ifDropdownOn;

    public tk2dUIScrollableArea PannelScrollArea;
    public tk2dUIScrollbar pannelScrollBar;
    public GameObject thumbObj;
    public GameObject ThumbParent;
    public GameObject textmask;
    public GameObject Attribute;
    public GameObject WarningWindow;
    public tk2dSpriteFromTexture tickSprite;

    /// <summary>
    /// Height of the attribute button stack (buttonDist × into), passed to ReAdjustScrollArea as
    /// the scroll content length.
    /// </summary>
    float demo=0f;

    public tk2dUIItem selectedDropDownBtn;
    public GameObject measureContent;

    public tk2dUITextInput heightFeild;
    public tk2dUITextInput lengthFeild;
    public tk2dUITextInput widthFeild;
    public tk2dUITextInput abvfloorFeild;
    public dragSceneItems dragsceneScript;

    public tk2dUIDropDownMenu widthDrpdwn;
    public tk2dUIDropDownMenu heightDrpdwn;
    public tk2dUIDropDownMenu depthDrpdwn;
    public tk2dUIDropDownMenu AbvFloorDrpdwn;
    public tk2dUIDropDownMenu lastListedDropDown;
    public tk2dUIDropDownMenu wallHeightDropdown;

    public UITextField widthEzField;
    public UITextField depthEzField;
    public UITextField heightEzField;
    public UITextField abvFloorEzField;

    /// <summary>
    /// Per-item dropdown heights, computed in Start by dividing each dropdown's inspector height by
    /// 6.35 before ActivateDropdownFirstTime overwrites those heights; every refill sets height to
    /// this value × item count + 0.05.
    /// </summary>
    private float tempdepth;
    private float tempheight;
    private float tempWidth;

    /// <summary>
    /// One product-panel page button; updatePannel shows every pageButton and
    /// removeProductAttributes hides them.
    /// </summary>
    [System.Serializable]
    public class Tools
    {
        public string _name;
        public GameObject pageButton;
    }
    public List<Tools> productPannelTools;

    public tk2dUIScrollableArea widthList;
    public tk2dUIScrollableArea heightList;
    public tk2dUIScrollableArea depthList;
    public tk2dUIScrollableArea abvList;
    public List<TextMesh> inchUnitList;
    public List<TextMesh> meterUnitList;
    /// <summary>
    /// Labels for the inch-fraction dropdowns, rebuilt by UpdateInchList as "0" followed by 63
    /// fractions in 1/64 steps, so index i stands for i/64 of an inch.
    /// </summary>
    public List<string> InchList = new List<string> ();
    public List<GameObject> InchDrpDownList;
    public GameObject objReader;
    public GameObject multipleProductParent;
    public bool moveMultipleList;
    public tk2dUIItem favoriteButton;
    public List<GameObject> multipleProductList;
    public Vector3 baseFloorPos;
    public  LayerMask cielingLayerMask = new LayerMask ();
    public LayerMask floorLayerMask = new LayerMask ();
    public Vector3 RaycastHelperPos = new Vector3 (150.2325f, -13.2219f, -121.6018f);
    /// <summary>
    /// Decimal value of each InchList entry at the same index: starting from an empty list, Start
    /// appends 0 and createDuplicateAarray appends 1/64 through 63/64, so an inch dropdown's Index
    /// can be read straight from this list.
    /// </summary>
    public List<float> duplicateDecimeleList;
    public GameObject AddTOFavouritePopupGo;

    [HideInInspector]
    public LayerMask productDrag_3d_layrmsk;
    public LayerMask productWallDrag_3d_layrmsk;
    public LayerMask productHitLayerMask;
    /// <summary>
    /// Overlays shown together with permanentLockFreezeGO, and only while inches are displayed,
    /// covering the inch dropdowns of a locked product.
    /// </summary>
    public List<GameObject> freezeInchList = new List<GameObject>();

    public Transform raycast3Dhelper;
    public Transform raycastWallDrg3Dhelper;

    public tk2dClippedSprite singleDoorOpenSprite;
    public tk2dClippedSprite doubleDoorOpenSprite;
    public Transform wallSnapCube;
    public TextMesh noAttributeWarning;
    public TextMesh Sprite2DmeasureWarning;
    public GameObject moveVerticalButton;
    public GameObject permanentLockFreezeGO;
    public Material caretMat;

    //transform tools
    public static bool ifProductMoving = false;
    public bool ifGizmoClicked;
    public Transform gizmoRotater;
    /// <summary>
    /// Longest supplier name shown; updatePannel cuts longer names to this many characters.
    /// </summary>
    const int MAX_SUPPLIER_NAME_LENGTH = 32;

    /// <summary>
    /// Transform mode chosen in the panel; it is pushed to the selected object's LE_Object, except
    /// that wall_centre_line products in 3D always get NO_EDIT.
    /// </summary>
    LE_EObjectEditMode m_editMode;

    public LE_EObjectEditMode EditMode
    {
        get
        {
            return m_editMode;
        }
        set
        {
            m_editMode = value;
        }

    }
    /// <summary>
    /// LE_Object of the product selected in updatePannel; LockGameObject writes EditMode to it
    /// directly.
    /// </summary>
    LE_Object GizmoScript;
    public tk2dUIItem MousePointerButton;


    // rotate Container
    public GameObject RotateContent;
    public tk2dClippedSprite RotateMenuButton;
    public UITextField xDegrees;
    public UITextField yDegrees;
    public UITextField zDegrees;

    public Image ToolTipBg;
    public Text toolTipText;

    public TextMesh productCode;
    public GameObject lastCreatedMaskObj;

    public GameObject aboveFloorFreezeInch;
    public GameObject aboveFloorFreezeText;

    public GameObject duplicateFreeze;
    public GameObject productButtonFreezeparent;
    public GameObject transformRotateLeftUpFreeze;

    public List<tk2dClippedSprite> productTransformTools = new List<tk2dClippedSprite>();
    public List<GameObject> RotationFeildFreeze = new List<GameObject>();
    public List<GameObject> measureToolSettingsBarList = new List<GameObject>();

    public ScrollRect oldImageScrollView;
    public Transform ScrollContentHolder;
    public Image dummyScrollImage;
    public Canvas mainUiCanvas;

    /// <summary>
    /// Object selected by the previous updatePannel call; comparing against it decides whether the
    /// panel content is rebuilt, and it loses its gizmo and goes back to layer 14 when another
    /// object is chosen.
    /// </summary>
    public GameObject lastSelected;

    private float xVal;

    /// <summary>
    /// Static display unit: "in" shows whole inches plus a 1/64 dropdown, "mt" shows whole
    /// millimetres; setUnitSystem switches it.
    /// </summary>
    public static string measurementUnit = "mt";
    public float globalAboveFloorWallSnap = 4.7f;
    public List<Texture> testWallTextureList = new List<Texture>();


    public List<GameObject> allMaskedWallObj = new List<GameObject>();


    public LayerMask uiLayerMask = new LayerMask();
    public List<tk2dSpriteFromTexture> wallThumbnailSpriteTexture = new List<tk2dSpriteFromTexture>();


    /// <summary>
    /// Downloaded material textures keyed by the untrimmed path, so getTextureForMat fetches each
    /// path only once while this component lives.
    /// </summary>
    private Dictionary<string,Texture2D> matTextures = new Dictionary<string,Texture2D>();
    /// <summary>
    /// Downloaded thumbnails keyed by path; getThumLogo also stores its 180×180 placeholder when a
    /// download fails, so that path is served from the cache afterwards.
    /// </summary>
    private Dictionary<string,Texture2D> thumLogo = new Dictionary<string,Texture2D>();

    /// <summary>
    /// Starts with no edit mode, so the first updatePannel switches the mode to MOVE.
    /// </summary>
    void Awake()
    { EditMode = LE_EObjectEditMode.NO_EDIT; }

    /// <summary>
    /// Order matters here: UpdateInchList must run before createDuplicateAarray reads InchList, and
    /// the per-item heights must be read before ActivateDropdownFirstTime resizes the dropdowns.
    /// </summary>
    void Start()
    {
        Caching.ClearCache();
        UpdateInchList();
        colorPickPopup.SetActive(false);
        measureContent.SetActive(false);
        WarningWindow.SetActive(false);
		// Depends on the static mousePointer.gridCam already being assigned when this Start runs.
		activateToolScript = mousePointer.gridCam.GetComponent<ActivateTools> ();
        buttonDist = 0.31f;
        thumbDist = 0.6f;
        buttonPos = AttribbuttHelper.transform.position;
        spriteInto = 0;
        ifDropdownOn = false;
        pannelScrollBar.gameObject.SetActive(false);
        textmask.SetActive(false);
        Attribute.SetActive(false);
        // Thumbnails cloned from thumbPrefab send their click messages to this panel's GameObject.
        thumbPrefab.GetComponent<tk2dUIItem>().sendMessageTarget = gameObject;
        tempdepth = depthDrpdwn.height / 6.35f;
        tempheight = heightDrpdwn.height / 6.35f;
        tempWidth = widthDrpdwn.height / 6.35f;
        // Entry 0 stands for the "0" dropdown label, which createDuplicateAarray skips because it
        // has no '/'.
        duplicateDecimeleList.Add(0);
        createDuplicateAarray();
		UpdateInchList();

        ActivateDropdownFirstTime();
    }

    /// <summary>
    /// Polls the keyboard each frame while a product is selected: keys 1, 2 and 3 reapply the
    /// current EditMode to the gizmo, and X, Y and Z rotate the product while the rotate menu is
    /// open.
    /// </summary>
    void Update()
    {
		
		if(selectedGo!=null){
			if (Input.GetKeyDown (KeyCode.Alpha1) || Input.GetKeyDown (KeyCode.Alpha2) || Input.GetKeyDown (KeyCode.Alpha3)) {

				if (selectedGo.GetComponent<LE_Object>() != null) {
					// The handle is destroyed before the mode is reassigned; wall_centre_line
					// products in 3D get NO_EDIT instead of the panel mode.
					selectedGo.GetComponent<LE_Object>().DestroyHandle();
					if(DrawLine76.currentCameraMode == "3D"){

						if(selectedGo.GetComponent<dragSceneItems>().thisProduct.snapto == "wall_centre_line"){
							selectedGo.GetComponent<LE_Object>().EditMode = LE_EObjectEditMode.NO_EDIT;
						}else{
							selectedGo.GetComponent<LE_Object>().EditMode = EditMode;
						}
					}
					else
					{
						selectedGo.GetComponent<LE_Object>().EditMode = EditMode;
					}
				}


			}

			if (RotateContent.activeSelf) {

				if (Input.GetKeyDown (KeyCode.X) || 
					Input.GetKeyDown (KeyCode.Y) || 
					Input.GetKeyDown (KeyCode.Z)) {

					RotateObjectByKeys ();

				}

			}
		}


    }

    /// <summary>
    /// Fills every inch dropdown with InchList and sizes the four measurement dropdowns once at
    /// startup; ChangeMeasurments repeats the same steps each time the measure tab opens.
    /// </summary>
    void ActivateDropdownFirstTime()
    {
        UpdateInchList();
		for (int a = 0; a < InchDrpDownList.Count; a++) {
			InchDrpDownList [a].GetComponent<tk2dUIDropDownMenu> ().ItemList.Clear ();
			InchDrpDownList [a].GetComponent<tk2dUIDropDownMenu> ().ItemList = InchList;
			InchDrpDownList [a].GetComponent<tk2dUIDropDownMenu> ().UpdateList ();
		}

        depthDrpdwn.ItemList.Clear();
        // UpdateInchList runs after each Clear, so InchList holds all 64 entries again when it is
        // assigned, even if the list just cleared was that same list.
        UpdateInchList();
        depthDrpdwn.ItemList = InchList;
        // With 64 entries the height is tempdepth × 64 + 0.05; an inspector height of 6.35 gives
        // tempdepth 1 and a new height of 64.05.
        depthDrpdwn.height = (tempdepth) * depthDrpdwn.ItemList.Count + 0.05f;
        depthDrpdwn.UpdateList();
        depthList.ContentLength = 7.82f;

        heightDrpdwn.ItemList.Clear();
        UpdateInchList();
        heightDrpdwn.ItemList = InchList;
        heightDrpdwn.height = tempheight * heightDrpdwn.ItemList.Count + 0.05f;
        heightDrpdwn.UpdateList();
        heightList.ContentLength = 7.82f;

        widthDrpdwn.ItemList.Clear();
        UpdateInchList();
        widthDrpdwn.ItemList = InchList;
        widthDrpdwn.height = tempWidth * widthDrpdwn.ItemList.Count + 0.05f;
        widthDrpdwn.UpdateList();
        widthList.ContentLength = 7.82f;

        AbvFloorDrpdwn.ItemList.Clear();
        UpdateInchList();
        AbvFloorDrpdwn.ItemList = InchList;
		AbvFloorDrpdwn.height = tempWidth*AbvFloorDrpdwn.ItemList.Count + 0.05f;
        AbvFloorDrpdwn.UpdateList();
    }

    /// <summary>
    /// Shows thisProduct for selectedObj: un-highlights selected pillars, hides the room, wall,
    /// measure and back-scan panels and shows the product tool buttons. Text, thumbnail, gizmo and
    /// lock state are rebuilt only when selectedObj differs from lastSelected, so reselecting the
    /// same object only refreshes the favourite heart.
    /// </summary>
    public void updatePannel(Product thisProduct, GameObject selectedObj)
    {
        selectedWallPannel wallInfoClass = GetComponent<selectedWallPannel>();
        if (wallInfoClass.selectedPillars.Count > 0)
        {
            foreach (Pillar_New pillar in wallInfoClass.selectedPillars)
            {
                // Pillars picked in the wall panel get their base colour back before the product
                // panel takes over.
                pillar.GetComponent<MeshRenderer>().material.color = wallInfoClass.basePillarColor;
            }
            wallInfoClass.selectedPillars.Clear();
        }

        displayedProduct = thisProduct;
        GetComponent<selectedRoomPannel>().hideAllRoomInfo();
        GetComponent<selectedWallPannel>().hideAllWallInfo();
        GetComponent<selectedMeasurePannel>().HideAllMeasureMenu();

        GetComponent<BackScanPannel>().HideBackPannelAllContents();
        foreach (Tools tool in productPannelTools)
        {
            tool.pageButton.SetActive(true);
        }
        bool objHasChanged = false;
        if (lastSelected != selectedObj)
        {
            RemoveTransformGizmo(lastSelected);
            if (lastSelected != null)
            {
                // The previously selected object goes back to layer 14 and the new one is moved to
                // layer 23 below.
                lastSelected.gameObject.layer = 14;
            }
            lastSelected = selectedObj;
            objHasChanged = true;
        }
        if (!thisProduct.is_favorite)
        {
            favoriteButton.GetComponent<tk2dClippedSprite>().SetSprite("heart_normal");
        }
        else
        {
			favoriteButton.GetComponent<tk2dClippedSprite>().SetSprite("heart_hover");
        }
        if (objHasChanged)
        {
            // If attributes were showing, the old buttons are torn down and rebuilt for the new
            // product, but only when it has material parts.
            if (ifDropdownOn)
            {
                removeDropDown();
                selectedGo = selectedObj;
                selectedGo.gameObject.layer = 23;
                dragsceneScript = selectedGo.GetComponent<dragSceneItems>();
                if (thisProduct.prodMaterials.Count > 0)
                {
                    changeAttributes();
                }
            }
            else
            {
                selectedGo = selectedObj;
                dragsceneScript = selectedGo.GetComponent<dragSceneItems>();
                selectedGo.gameObject.layer = 23;
            }
			// gizmo

			if (EditMode == LE_EObjectEditMode.NO_EDIT) {
				EditMode = LE_EObjectEditMode.MOVE;
				SetTransformButtonState (LE_EObjectEditMode.MOVE);
			}
			GizmoScript = selectedGo.GetComponent<LE_Object>();
			if(GizmoScript != null){
				if(DrawLine76.currentCameraMode == "3D"){
					if(thisProduct.snapto == "wall_centre_line"){
						GizmoScript.EditMode = LE_EObjectEditMode.NO_EDIT;
					}else{
						GizmoScript.EditMode = EditMode;
					}
				}
				else
				{
					GizmoScript.EditMode = EditMode;
				}
			}

			// In 3D, wall_centre_line products get freeze overlays over the transform buttons and
			// the above-floor field; the inch overlay appears only when inches are displayed.
			if(DrawLine76.currentCameraMode == "3D"){
				if(thisProduct.snapto == "wall_centre_line"){
					productButtonFreezeparent.SetActive(true);
					transformRotateLeftUpFreeze.SetActive(true);

					if (measurementUnit == "in") {
						aboveFloorFreezeInch.SetActive (true);
					}


					aboveFloorFreezeText.SetActive (true);
				}else{
					productButtonFreezeparent.SetActive(false);
					transformRotateLeftUpFreeze.SetActive(false);

					aboveFloorFreezeInch.SetActive (false);
					aboveFloorFreezeText.SetActive (false);
				}
			}else{
				productButtonFreezeparent.SetActive(false);
				transformRotateLeftUpFreeze.SetActive(false);

				aboveFloorFreezeInch.SetActive (false);
				aboveFloorFreezeText.SetActive (false);
			}


            // When the measure tab is open (its sprite is in the hover state), the measure fields
            // are refreshed for the new product, and the pad lock is either released or the fields
            // are disabled.
            if (measure_Clippedsprite.CurrentSprite.name == "measure_hover")
            {
                ChangeMeasurments();
                depthDrpdwn.enabled = true;
                depthDrpdwn.isExpanded = true;
                lengthFeild.inputLabel.text = string.Empty + dragsceneScript.pitemLength;
                widthFeild.inputLabel.text = string.Empty + dragsceneScript.pitemWidth;
                heightFeild.inputLabel.text = string.Empty + dragsceneScript.pitemHeight;
                // An unlocked pad goes through WarningPopupOk, which enables every measure field
                // and clears the freeze overlay.
                if (!dragsceneScript.ifpadLocked)
                {
                    WarningPopupOk();
                }
                else if (dragsceneScript.ifpadLocked)
                {
                    widthFeild.enabled = false;
                    heightFeild.enabled = false;
                    lengthFeild.enabled = false;
                    abvfloorFeild.enabled = false;
                    padlockSprite.SetSprite("Lock_blue");
                }

            }
            // The title gets a leading space; Title3dTrim sets the trimmed text first, then the
            // raw text is assigned and TextSizeChange limits it to two lines.
            string _displayString = " " + thisProduct.title;

            ProductTitleMesh.GetComponent<Title3dTrim>().setText(_displayString, string.Empty, true,true);
            string displayString = " "+thisProduct.title;
            string displayString_single_line = displayString;
            ProductTitleMesh.text = displayString_single_line;
            ProductTitleMesh.gameObject.GetComponent<TextSizeChange>().ShowTextForLines(2);

            ProductDescriptionMesh.text = "Id: " + thisProduct.id;
            ProductPriceMesh.text = "Price: " + thisProduct.price;
            ProductPriceperUnitMesh.text = "(" + thisProduct.pricePerUnit + " )";
            productCode.text = "Product Code: " + thisProduct.productCode;
            string inputStr = string.Empty + thisProduct.manuf_name;

            string truncatedName = string.Empty;
            if (thisProduct.manuf_name != null)
            {
                // A 40-character manufacturer name is cut to its first 32 characters; a null name
                // leaves the supplier text empty.
                truncatedName = thisProduct.manuf_name.Length > MAX_SUPPLIER_NAME_LENGTH ? thisProduct.manuf_name.Substring(0, MAX_SUPPLIER_NAME_LENGTH) : thisProduct.manuf_name;
            }
            ProductSupNameMesh.GetComponent<Title3dTrim>().setText(inputStr, "Supplier: " + truncatedName,false,true);
            getProductLogo(thisProduct.thumbnailPath, productDp);
            moreInfoButton.GetComponent<pannelToolFunctions>().selectedProduct = thisProduct;

            // The lock icon mirrors ifProductLocked on the newly selected object.
            if (!selectedObj.GetComponent<dragSceneItems>().ifProductLocked)
            {
                lockSprite.SetSprite("Lock");
            }
            else
            {
                lockSprite.SetSprite("Lock_blue");
            }
        }
    }

    /// <summary>
    /// Trims newlines and spaces from the thumbnail path and hands the download to productXmlParser
    /// on the GUI camera, which fills whichSprite.
    /// </summary>
    public void getProductLogo(string logo, tk2dSpriteFromTexture whichSprite)
    {
        logo = logo.Trim(new char[] { '\n', '\r', ' ', });

        StartCoroutine(mousePointer.guiCamera.GetComponent <productXmlParser> ().GetTProducthumbImage(logo.Trim(),whichSprite));
    }

    /// <summary>
    /// Downloads a texture into whichSprite; the 195×97 texture made first is replaced by the
    /// downloaded one once the request returns.
    /// </summary>
    public IEnumerator getSupplierLogo(string logo, tk2dSpriteFromTexture whichSprite)
    {
        Texture2D texture=new Texture2D(195,97);
        logo = logo.Trim(new char[] { '\n', '\r', ' ', });
        UnityWebRequest www1 = UnityWebRequestTexture.GetTexture(logo.Trim());
        www1.chunkedTransfer = false;
        yield return www1.SendWebRequest();
        ConfigStatics.PrintIt("productinfopannel",www1.url);
        texture = ((DownloadHandlerTexture)www1.downloadHandler).texture;

        whichSprite.texture = texture;
        whichSprite.ForceBuildWithTexture(texture);

    }

    /// <summary>
    /// Handlers are attached on enable and detached on disable, so a disabled panel gets no OnDown
    /// events and re-enabling does not add them twice.
    /// </summary>
    void OnEnable()
    {
        moreinfoButton.OnDown += displyMoreInfo;
        ChangeColorbutton.OnDown += ChangeColorFunction;
    }

    void OnDisable()
    {
        moreinfoButton.OnDown -= displyMoreInfo;
        ChangeColorbutton.OnDown -= ChangeColorFunction;
    }

    void displyMoreInfo()
    {

    }

    void ChangeColorFunction()
    {

    }

    /// <summary>
    /// Plays the lowering animations only when the panel is up, turns the main canvas
    /// GraphicRaycaster back on and clears wall-panel pillar highlights, skipping null entries.
    /// </summary>
    public void PannelMoveDown()
    {
       

        if (isPanelup)
        {
            productPannel.GetComponent<Animation>().Play("pannelDown");
            buttonPannel.GetComponent<Animation>().Play("pannelDown1");
            isPanelup = false;
            mainUiCanvas.GetComponent<GraphicRaycaster>().enabled = true;
            selectedWallPannel wallInfoClass = gameObject.GetComponent<selectedWallPannel>();
            if (wallInfoClass.selectedPillars.Count > 0)
            {
                foreach (Pillar_New pillar in wallInfoClass.selectedPillars)
                {
                    if (pillar != null)
                    {
                        pillar.GetComponent<MeshRenderer>().material.color = wallInfoClass.basePillarColor;
                    }
                }
                wallInfoClass.selectedPillars.Clear();
            }
        }




    }

    /// <summary>
    /// Raises the panel once; while it is up the main canvas GraphicRaycaster is off, so that
    /// canvas takes no pointer events.
    /// </summary>
    public void pannelMoveUp()
    {
        if (!isPanelup)
        {
            productPannel.GetComponent<Animation>().Play("productPannelAnim");
            buttonPannel.GetComponent<Animation>().Play("productPannelAnim1");
            isPanelup = true;
            mainUiCanvas.GetComponent<GraphicRaycaster>().enabled = false;

        }
    }

    /// <summary>
    /// Shows or hides all measure-tool setting bars together.
    /// </summary>
    public void ShowMeasureSettingPanel(bool state)
    {
        foreach (GameObject go in measureToolSettingsBarList)
        {
            go.SetActive(state);

        }
    }

    //bottom pannel tools functions
    public void DeleteProduct()
    {
        // A sprite_image_obj has a paired object (the 3D twin of a sprite, or the sprite twin of a
        // 3D object), which is deleted first by pointing selectedGo at it.
        removeDropDown();
        GameObject prevGo = selectedGo;
        if (selectedGo.GetComponent<dragSceneItems>().thisProduct.itemType == "sprite_image_obj")
        {
            if (selectedGo.GetComponent<dragSceneItems>().isSprite)
            {
                selectedGo = selectedGo.GetComponent<dragSceneItems>().obj3dPairdObject;
            }
            else
            {
                selectedGo = selectedGo.GetComponent<dragSceneItems>().sprite2dPairObject;
            }
            DeleteProductHelper();
            // DeleteProductHelper sets selectedGo to null, so the original is restored here before
            // the second call deletes it.
            selectedGo = prevGo;
        }
        DeleteProductHelper();
        ActivateTools.removeROtateTool();
        ActivateTools.RemoveTransformGizmoStatic();
    }

    /// <summary>
    /// Unregisters selectedGo from the room, new-room and wall bookkeeping it references, removes
    /// it from createDragetitems.createdObjList, destroys it and sets selectedGo to null; does
    /// nothing when selectedGo is null.
    /// </summary>
    void DeleteProductHelper()
    {
        if (selectedGo != null)
        {
            ActivateTools.removeROtateTool();
            if (selectedGo.GetComponent<dragSceneItems>().productInRoom != null)
            {
                selectedGo.GetComponent<dragSceneItems>().productInRoom.RemoveProduct(selectedGo.GetComponent<dragSceneItems>().thisProduct, selectedGo);
            }
            if (selectedGo.GetComponent<dragSceneItems>().productInRoom_new != null)
            {
                selectedGo.GetComponent<dragSceneItems>().productInRoom_new.RemoveProduct(selectedGo.GetComponent<dragSceneItems>().thisProduct, selectedGo);
            }
            if (selectedGo.GetComponent<WallSnapping>() != null)
            {
                // A wall_centre_line product lets WallSnapping remove its own components; other
                // wall products are removed from the side wall's DetectInnerOuterCollision list
                // when that wall has one.
                if (displayedProduct.snapto == "wall_centre_line")
                {
                    selectedGo.GetComponent<WallSnapping>().DestroyComponents();
                }
                else if (selectedGo.GetComponent<WallSnapping>().lastSideWall != null && selectedGo.GetComponent<WallSnapping>().lastSideWall.GetComponent<DetectInnerOuterCollision>() != null)
                {
					selectedGo.GetComponent<WallSnapping>().lastSideWall.GetComponent<DetectInnerOuterCollision>().RemoveProduct(selectedGo.GetComponent<dragSceneItems>().thisProduct, selectedGo);
                }
                // Every wall product is registered on the wall it snapped to (WallSnapping).
                if (selectedGo.GetComponent<WallSnapping>().onTheWall != null)
                {
					selectedGo.GetComponent<WallSnapping>().onTheWall.RemoveProduct(selectedGo.GetComponent<dragSceneItems>().thisProduct, selectedGo, 0);
					selectedGo.GetComponent<WallSnapping>().onTheWall.allCreatedProductsOnThisWall.Remove(selectedGo.GetComponent<dragSceneItems>());
                }
            }
            // Removed from createdObjList before Destroy, so the list keeps no destroyed entries.
            objReader.GetComponent<createDragetitems>().createdObjList.Remove(selectedGo);
            ActivateTools.RemoveTransformGizmoStatic();
            Destroy(selectedGo.gameObject);
            selectedGo = null;
        }
    }
    /// <summary>
    /// Mirrors the selected product and toggles ifProductZFlipped: sprites are mirrored on y and 3D
    /// models on z, so a model with scale (1, 2, 3) becomes (1, 2, −3). The undo record holds the
    /// scale and flag from before the flip, and updateDepth reapplies the z sign when it
    /// recalculates scale.
    /// </summary>
    public void FlipProductHorizontal()
    {
        if (selectedGo != null)
        {
            ActivateTools.removeROtateTool();
            Vector3 selectedObjScale = selectedGo.transform.localScale;
            UndoScene.RecordEvent("pannel", "flipHorizontal", typeof(Product), selectedGo, new ExtraInfo(new ProductInfo(selectedObjScale, dragsceneScript.ifProductZFlipped, true)), true);
            if (selectedGo.GetComponent<dragSceneItems>().isSprite)
            {
                selectedGo.transform.localScale = new Vector3(selectedObjScale.x, -selectedObjScale.y, selectedObjScale.z);
            }
            else
            {
                selectedGo.transform.localScale = new Vector3(selectedObjScale.x, selectedObjScale.y, -selectedObjScale.z);
            }
            if (!dragsceneScript.ifProductZFlipped)
            {
                dragsceneScript.ifProductZFlipped = true;
            }
            else
            {
                dragsceneScript.ifProductZFlipped = false;
            }
            if (!activateToolScript.ifRotateGizmoOn)
            {
                activateToolScript.ifRotateGizmoOn = true;
            }
            ConfigStatics.PrintIt("productinfopannel",dragsceneScript.ifProductZFlipped);
        }
    }

    /// <summary>
    /// Mirrors the selected product on x, so scale (1, 2, 3) becomes (−1, 2, 3), and toggles
    /// ifProductXFlipped; updateWidth reapplies this sign when it recalculates the x scale.
    /// </summary>
    public void FlipProductVertical()
    {
        if (selectedGo != null)
        {
            ActivateTools.removeROtateTool();
            Vector3 selectedObjScale = selectedGo.transform.localScale;
            UndoScene.RecordEvent("pannel", "flipVertical", typeof(Product), selectedGo, new ExtraInfo(new ProductInfo(selectedObjScale, dragsceneScript.ifProductXFlipped, false)), true);
            selectedGo.transform.localScale = new Vector3(-selectedObjScale.x, selectedObjScale.y, selectedObjScale.z);
            if (!dragsceneScript.ifProductXFlipped)
            {
                dragsceneScript.ifProductXFlipped = true;
            }
            else
            {
                dragsceneScript.ifProductXFlipped = false;
            }
            if (!activateToolScript.ifRotateGizmoOn)
            {
                activateToolScript.ifRotateGizmoOn = true;

            }
            ConfigStatics.PrintIt("productinfopannel",dragsceneScript.ifProductXFlipped);
        }
    }

    /// <summary>
    /// Duplicates the selected product through createDragetitems.createAnItem at the same position;
    /// for a sprite_image_obj currently shown as its sprite, the paired 3D object is the one looked
    /// up for saving.
    /// </summary>
    public void DuplicateGameObj()
    {
        if (selectedGo != null)
        {
            ActivateTools.removeROtateTool();
            ActivateTools.RemoveTransformGizmoStatic();
            GameObject duplicateObject = selectedGo;
            SaveScene saveSceneClass = mousePointer.guiCamera.GetComponent<SaveScene>();
            if (selectedGo.GetComponent<dragSceneItems>().thisProduct.itemType == "sprite_image_obj")
            {
                if (selectedGo.GetComponent<dragSceneItems>().isSprite)
                {
                    duplicateObject = selectedGo.GetComponent<dragSceneItems>().obj3dPairdObject;
                }
            }
            GameObject priviousProduct = selectedGo;
            SaveXML.SaveDragSceneItems potentialCopy = saveSceneClass.GetDragSceneItem(duplicateObject.GetComponent<dragSceneItems>(), duplicateObject);

            StartCoroutine(objReader.GetComponent<createDragetitems>().createAnItem(selectedGo.transform.position, selectedGo.transform.position, selectedGo.GetComponent<dragSceneItems>().thisProduct, true));
            // StartCoroutine runs createAnItem up to its first yield before returning, so
            // selectedGo differs from the original here only if that part changed the selection;
            // the new selection is then offset by 0.5 on x and z.
            if (selectedGo != priviousProduct)
            {
                selectedGo.transform.position = priviousProduct.transform.position + new Vector3(0.5f, 0, 0.5f);
            }

            if (!activateToolScript.ifRotateGizmoOn)
            {
                activateToolScript.ifRotateGizmoOn = true;
            }
        }
    }

    /// <summary>
    /// Toggles ifProductLocked and shouldMove together, recording both old values for undo. Locking
    /// removes the gizmo; unlocking restores MOVE mode except for wall_centre_line products.
    /// GizmoScript must already be set by updatePannel, since it is written without a check.
    /// </summary>
    public void LockGameObject(tk2dUIItem lockItem)
    {
        ActivateTools.removeROtateTool();
        UndoScene.RecordEvent("pannel", "lock", typeof(Product), dragsceneScript.gameObject, new ExtraInfo(new ProductInfo(dragsceneScript.ifProductLocked, dragsceneScript.shouldMove)), true);
        if (!dragsceneScript.ifProductLocked)
        {
            dragsceneScript.ifProductLocked = true;
            lockItem.GetComponent<tk2dClippedSprite>().SetSprite("Lock_blue");
            RemoveTransformGizmo(dragsceneScript.gameObject);
        }
        else
        {
            dragsceneScript.ifProductLocked = false;
            lockItem.GetComponent<tk2dClippedSprite>().SetSprite("Lock");

            if (dragsceneScript.snapTo != "wall_centre_line")
            {
                EditMode = LE_EObjectEditMode.MOVE;
                SetTransformButtonState(LE_EObjectEditMode.MOVE);
            }

        }
        GizmoScript.EditMode = EditMode;
        if (!dragsceneScript.shouldMove)
        {
            dragsceneScript.shouldMove = true;
        }
        else if (dragsceneScript.shouldMove)
        {
            dragsceneScript.shouldMove = false;

        }
    }

    //attribute Pannel functions
    public void changeAttributes()
    {
        // Builds the attribute tab for the product on dragsceneScript: one button per material
        // part, then the first part's thumbnails. The measure and rotate menus are closed first,
        // and products without parts show noAttributeWarning instead.
        displayedProduct = dragsceneScript.thisProduct;
        Sprite2DmeasureWarning.gameObject.SetActive(false);
        measure_Clippedsprite.SetSprite("measure_normal");
        attribute_sprite.SetSprite("attributes_hover");
        HideRotateMenu();
        measureContent.SetActive(false);
        if (displayedProduct.prodMaterials.Count > 0)
        {
            if (tickSprite != null)
            {
                tickSprite.gameObject.SetActive(true);
            }
            if (!ifDropdownOn)
            {
                // Buttons are built only when none exist, so calling again while buttons are
                // present adds no duplicates.
                if (createdDropDownList.Count == 0)
                {
                    for (int i = 0; i < displayedProduct.prodMaterials.Count; i++)
                    {
                        // Each part button gets white text on the blue background sprite; the zero
                        // tickVector passes no saved tick position.
                        buttonColor = Color.white;
                        buttonSpriteName = "blue_pannel-bg";
                        Vector3 tickVector;
                        tickVector = new Vector3();
                        bool recivedSavedBool = false;
                        ShowDropDownMenu(displayedProduct.prodMaterials[i].partname, displayedProduct.prodMaterials[i],tickVector,recivedSavedBool);
                    }
                }
                // Three parts with buttonDist 0.31 give a stack of 0.93, which ReAdjustScrollArea
                // uses as the content length.
                ReAdjustScrollArea(demo);
                createFirstThumb();
                ifDropdownOn = true;
                noAttributeWarning.gameObject.SetActive(false);
            }

        }
        else
        {
            noAttributeWarning.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Instantiates one part button with its title at anchor y − buttonDist × into, parents it
    /// beside AttribbuttHelper, stores the ProductMaterial on its productTextureList and appends it
    /// to createdDropDownList. A tickedPos whose x is 0 counts as no saved tick and leaves the
    /// button's tick state alone.
    /// </summary>
    public void ShowDropDownMenu(string buttonTitle, weltaNor.ProductMaterial thistexture, Vector3 tickedPos, bool recivedSavedBool)
    {
        Attribute.SetActive(true);
        if (isPanelup)
        {
            textmask.SetActive(true);
        }
        buttonPos = AttribbuttHelper.transform.position;
        tk2dClippedSprite boutton = (tk2dClippedSprite)Instantiate(AttribbutonsPrefab, new Vector3(buttonPos.x, buttonPos.y - (buttonDist * into), buttonPos.z), Quaternion.identity);
        boutton.SetSprite(buttonSpriteName);
        boutton.color = Color.black;
        TextMesh attribbTitle = (TextMesh)Instantiate(AttribbTitlePrefab, new Vector3(buttonPos.x, buttonPos.y - (buttonDist * into), buttonPos.z), Quaternion.identity);
        attribbTitle.transform.parent = boutton.transform;
        attribbTitle.transform.localPosition = new Vector3(attribbTitle.transform.localPosition.x, attribbTitle.transform.localPosition.y, -0.18f);
        boutton.transform.parent = AttribbuttHelper.transform.parent.transform;
        attribbTitle.GetComponent<Renderer>().material.color = buttonColor;
        boutton.GetComponent<productTextureList>().saveTexture(thistexture,displayedProduct);
        createdDropDownList.Add(boutton);
        boutton.transform.localScale = AttribbuttHelper.transform.localScale;

        boutton.gameObject.GetComponent<tk2dUIItem>().sendMessageTarget = boutton.gameObject;
        if (tickedPos.x != 0)
        {
            boutton.GetComponent<productTextureList>().savedTickPos = tickedPos;
            boutton.GetComponent<productTextureList>().saveTickPosOnce = recivedSavedBool;
        }
        into += 1;
        demo = (buttonDist * into);
        attribbTitle.text = buttonTitle;
    }

    /// <summary>
    /// Creates the thumbnail for option index of the clicked part and lays thumbnails out in rows.
    /// The save_actualTextureList added to it keeps the texture path, colour name, owning button,
    /// part name and chosen ProductTextureUrl for changeProductTexture.
    /// </summary>
    public void createThumb(string thumbPath, string texturePath, string colorName, tk2dUIItem clickedItem,int index,GameObject drpDown,string selectedMatId)
    {
        Vector3 helperPos = thumbHelper.transform.localPosition;

        tk2dSpriteFromTexture thumb = (tk2dSpriteFromTexture)Instantiate(thumbPrefab, new Vector3(helperPos.x, helperPos.y, helperPos.z), Quaternion.identity);


        thumb.gameObject.AddComponent<save_actualTextureList>();
        thumb.gameObject.GetComponent<save_actualTextureList>().savedTexturePath = texturePath;
        thumb.gameObject.GetComponent<save_actualTextureList>().NameToDisplay = colorName;
        thumb.gameObject.GetComponent<save_actualTextureList>().drpDownObj = drpDown;
        thumb.gameObject.GetComponent<save_actualTextureList>().partName = clickedItem.GetComponent<productTextureList>().thisSavedtexure.partname;
        thumb.gameObject.GetComponent<save_actualTextureList>().selectedMat = clickedItem.GetComponent<productTextureList>().thisSavedtexure.prodTextureUrls[index];
        thumb.GetComponent<MeshRenderer>().GetComponent<Renderer>().enabled = true;

        thumb.transform.parent = thumbHelper.transform.parent.transform;



        // A row break happens when index + 1 is a multiple of 7: index 6 lowers the row by (7 / 6
        // as int = 1) × 0.4, and index 13 by a further 2 × 0.4. Each break restarts the column at
        // 0, so indices 0–5 fill the first row and later rows hold 7.
        if ((index + 1) % 7==0)
        {
            ConfigStatics.PrintIt("productinfopannel","z pos : "+helperPos.z);
            thumbYPos += Mathf.FloorToInt((index + 1) / 6) * 0.4f * -1;
            spriteInto = 0;
        }
        else if (index == 0)
        {
            // Index 0 starts the grid at the helper's y.
            thumbYPos = helperPos.y;
        }
        thumb.transform.localPosition = new Vector3(helperPos.x + (thumbDist * spriteInto), thumbYPos, helperPos.z);
        createdThumbList.Add(thumb);

        StartCoroutine(getThumLogo(thumbPath, thumb));

        spriteInto += 1;
        productTextureList thisClicked = clickedItem.GetComponent<productTextureList>();
        // The first thumbnail whose materialId equals selectedMatId stores its position as the
        // button's tick position, once per button.
        if (!thisClicked.saveTickPosOnce)
        {
            if (selectedMatId == thumb.gameObject.GetComponent<save_actualTextureList>().selectedMat.materialId)
            {
                thisClicked.savedTickPos = thumb.transform.localPosition;
                thisClicked.saveTickPosOnce = true;
            }
        }
    }


    /// <summary>
    /// Takes a thumbnail from thumLogo or downloads it, then assigns it to whichSprite if that
    /// sprite still exists; on a cache hit the coroutine finishes without yielding.
    /// </summary>
    public IEnumerator getThumLogo(string logoPath, tk2dSpriteFromTexture whichSprite)
    {
        Texture2D texture=new Texture2D(180,180);
        if(thumLogo.ContainsKey(logoPath)){
            texture = thumLogo[logoPath];
        }
        else{
        string logo = logoPath.Trim(new char[] { '\n', '\r', ' ', });
        logo = logo.Trim();
        UnityWebRequest www1 = UnityWebRequestTexture.GetTexture(logo.Trim());
        www1.chunkedTransfer = false;
        yield return www1.SendWebRequest();
        // File name without extension, so ".../wood.png" gives "wood"; it names the placeholder
        // texture.
        string s = logo.Substring(logo.LastIndexOf("/") + 1); 
        int indexOfDot = s.LastIndexOf(".");
        int substrLenafterdot = s.Substring(indexOfDot).Length;

        string fileName = s.Substring(0, s.Length - substrLenafterdot);
        texture.name = fileName;
      
            // On an error the 180×180 placeholder is kept and cached under logoPath.
            if (www1.error == null)
                texture = ((DownloadHandlerTexture)www1.downloadHandler).texture;

            if (!thumLogo.ContainsKey(logoPath))
            {
                thumLogo.Add(logoPath, texture);
            }
        }
            if (whichSprite != null)
            {
                whichSprite.texture = texture;
                whichSprite.ForceBuildWithTexture(texture);
            }

    }
    /// <summary>
    /// Closes the attribute tab: destroys all thumbnails and part buttons and resets the layout
    /// counters. It also rewrites dragsceneScript's saved tick lists with each button's tick
    /// position and flag, in button order.
    /// </summary>
    public void removeDropDown()
    {
        Attribute.SetActive(false);
        textmask.SetActive(false);
        pannelScrollBar.gameObject.SetActive(false);
        attribute_sprite.SetSprite("Attributes");
        if (createdThumbList.Count > 0)
        {
            for (int i = 0; i < createdThumbList.Count; i++)
            {
                tk2dSpriteFromTexture boton = (tk2dSpriteFromTexture)createdThumbList[i];
                Destroy(boton.gameObject);
            }
            spriteInto = 0;
            createdThumbList.Clear();
        }
        if (dragsceneScript != null)
        {
            dragsceneScript.savedTickArrayPos.Clear();
            dragsceneScript.savedTickBoolList.Clear();
        }
        for (int i = 0; i < createdDropDownList.Count; i++)
        {
           
            tk2dClippedSprite boton = (tk2dClippedSprite)createdDropDownList[i];
            // One entry per part button, in the same order as createdDropDownList.
            dragsceneScript.savedTickArrayPos.Add((Vector3)boton.GetComponent<productTextureList>().savedTickPos);
            dragsceneScript.savedTickBoolList.Add((bool)boton.GetComponent<productTextureList>().saveTickPosOnce);

            Destroy(boton.gameObject);
        }
        into = 0;
        createdDropDownList.Clear();
        ifDropdownOn = false;
        if (tickSprite != null)
        {
            tickSprite.gameObject.SetActive(false);
        }
        noAttributeWarning.gameObject.SetActive(false);
    }

    /// <summary>
    /// Destroys only the thumbnails and resets the column counter, leaving the part buttons in
    /// place.
    /// </summary>
    public void removeThumbs()
    {
        if (createdThumbList.Count > 0)
        {
            for (int i = 0; i < createdThumbList.Count; i++)
            {
                tk2dSpriteFromTexture thumb = (tk2dSpriteFromTexture)createdThumbList[i];
                Destroy(thumb.gameObject);
            }
            spriteInto = 0;
            createdThumbList.Clear();
        }
    }

    /// <summary>
    /// Sizes the attribute scroll area to the stack height: disY 0.93 gives content length 0.93,
    /// and a scrollbar thumb length and ThumbParent y scale of 1 / 0.93 ≈ 1.075. The sign of disY
    /// is ignored.
    /// </summary>
    void ReAdjustScrollArea(float disY)
    {
        float maxValueinPannel = 1f;
        PannelScrollArea.ContentLength = Mathf.Abs(disY);
        pannelScrollBar.thumbLength = (maxValueinPannel / Mathf.Abs(disY)) * maxValueinPannel;
        ThumbParent.transform.localScale = new Vector3(thumbObj.transform.localScale.x, (maxValueinPannel / Mathf.Abs(disY)), 1);
    }

    /// <summary>
    /// Opens the first part's thumbnails. The first time a product's attributes are shown, each
    /// part's texture is applied: the choice saved in selectedTextureList if present, else the
    /// part's first texture URL. applyDefaultTetureOnce then stops this from repeating.
    /// </summary>
    void createFirstThumb()
    {
        if (createdDropDownList.Count > 0)
        {
            tk2dClippedSprite button = (tk2dClippedSprite)createdDropDownList[0];
            button.GetComponent<productTextureList>().createThumbSelf(button.gameObject.GetComponent<tk2dUIItem>());

            if (!dragsceneScript.applyDefaultTetureOnce)
            {
                ConfigStatics.PrintIt("productinfopannel", "check1");
                for (int i = 0; i < createdDropDownList.Count; i++)
                {
                    tk2dClippedSprite dropDwnItem = (tk2dClippedSprite)createdDropDownList[i];
                    productTextureList productList = dropDwnItem.gameObject.GetComponent<productTextureList>();
                    int index =-1;
                    string path = string.Empty;
                    Dictionary<weltaNor.ProductMaterial,weltaNor.ProductTextureUrl> dic= selectedGo.GetComponent<dragSceneItems>().selectedTextureList;
                    if (dic.ContainsKey(productList.thisSavedtexure))
                    {
                        path = dic[productList.thisSavedtexure].textureurl;
                        productList.savedurl.colorName = dic[productList.thisSavedtexure].colorName;
                        ConfigStatics.PrintIt("productinfopannel", "found ");
                        for (int j = 0; j < productList.thisSavedtexure.prodTextureUrls.Count; j++)
                        {
                            ConfigStatics.PrintIt("productinfopannel", "material ids : " + productList.thisSavedtexure.prodTextureUrls[j].materialId + ", " + dic[productList.thisSavedtexure].materialId);
                            // index stays −1 when the saved materialId matches none of the part's
                            // URLs, and changeProductTextureOnce then places no tick.
                            if (productList.thisSavedtexure.prodTextureUrls[j].materialId == dic[productList.thisSavedtexure].materialId)
                            {
                                index = j;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // A part with no saved choice uses its first ProductTextureUrl at index 0,
                        // so prodTextureUrls must not be empty here.
                        path = productList.thisSavedtexure.prodTextureUrls[0].textureurl;
                        productList.savedurl.colorName = productList.thisSavedtexure.prodTextureUrls[0].colorName;
                        index = 0;
                    }

                    changeProductTextureOnce(path, index, i);
                }
                dragsceneScript.applyDefaultTetureOnce = true;
            }

        }
    }

    /// <summary>
    /// Opens the product's more_info link in a new browser window through Application.ExternalEval.
    /// Backslashes are doubled before quotes are escaped, so the backslashes added for quotes are
    /// not doubled again and the link stays inside the single-quoted string.
    /// </summary>
    void RedirectToSupplier()
    {
        string link = displayedProduct.more_info.Trim().Replace("\\", "\\\\").Replace("'", "\\'");
        Application.ExternalEval("window.open('" + link + "','_blank')");
    }

    /// <summary>
    /// Sets changedMat's main texture from matTextures, or from a download on a miss that is then
    /// cached under matPath; a cache hit completes without yielding.
    /// </summary>
    public IEnumerator getTextureForMat(Material changedMat, string matPath)
    {
        Texture2D texture=new Texture2D(100,100);
        if (matTextures.ContainsKey (matPath)) {
            texture = matTextures [matPath];
        } else {

            string path = matPath.Trim(new char[] { '\n', '\r', ' ', });
            path = path.Trim();
            UnityWebRequest www1 = UnityWebRequestTexture.GetTexture(path.Trim());
            www1.chunkedTransfer = false;
            yield return www1.SendWebRequest();

            string s = path.Substring(path.LastIndexOf("/") + 1);  //returns the string i am trying to capture - MyTargetString.jpg
            int indexOfDot = s.LastIndexOf("."); //returns the index of the dot - that is on ".jpg"
            int substrLenafterdot = s.Substring(indexOfDot).Length; //returns lenght of substring starting from the dot (or characters after the dot). In this case the length of ".jpg" which is 4 characters

            string fileName =  s.Substring(0, s.Length - substrLenafterdot);

            texture.name = fileName;
            texture = ((DownloadHandlerTexture)www1.downloadHandler).texture;
            if (!matTextures.ContainsKey (matPath)) {
                matTextures.Add (matPath, texture);
            }
        }
        changedMat.mainTexture = texture;
    }

    /// <summary>
    /// Puts the tick sprite over thumbnail index. On first use the thumbnail is cloned, stripped of
    /// its click and data components and given the tick_thumb texture from Resources. The tick
    /// position is written to slot 0 of dragsceneScript's saved lists.
    /// </summary>
    void tickOnce(tk2dUIItem toCloneSprite,int index)
    {

        if (createdThumbList.Count > 0)
        {

            tk2dSpriteFromTexture thumb = (tk2dSpriteFromTexture)createdThumbList[index];
            if (tickSprite == null)
            {
                // Created once and reused; removeDropDown and ChangeMeasurments only hide it.
                tickSprite = (tk2dSpriteFromTexture)Instantiate(thumb, thumb.transform.localPosition, Quaternion.identity);
                Destroy(tickSprite.GetComponent<tk2dUIItem>());
                Destroy(tickSprite.GetComponent<save_actualTextureList>());
                tickSprite.texture = (Texture)Resources.Load("tick_thumb");
                tickSprite.ForceBuild();
            }
            tickSprite.transform.parent = thumb.transform.parent.transform;
            if (dragsceneScript.savedTickArrayPos.Count == 0)
            {
                dragsceneScript.savedTickArrayPos.Add(tickSprite.transform.localPosition);
                dragsceneScript.savedTickBoolList.Add(true);
            }
            else
            {
                dragsceneScript.savedTickArrayPos[0] = tickSprite.transform.localPosition;
                dragsceneScript.savedTickBoolList[0] = true;
            }

           ConfigStatics.PrintIt("productinfopannel",tickSprite.transform.parent.name+" , "+tickSprite.transform.parent.position+" ,  "+tickSprite.transform.localPosition);
            tickSprite.GetComponent<tk2dSprite>().SortingOrder  = 1;
        }

    }

    //measureContainer functions and variables

    public void ChangeMeasurments()
    {

		// Opens the measure tab for selectedGo: sets freeze overlays, closes the attribute tab,
		// and chooses between the size fields and the 2D-sprite warning. It then swaps inch or
		// metric labels, refills the inch dropdowns and writes the stored sizes into the text
		// fields. Nothing happens without a selection.
		if (selectedGo != null) {
            dragsceneScript = selectedGo.GetComponent<dragSceneItems>();
            HideRotateMenu();
			// Permanently locked or pad-locked products get the freeze overlay; the inch overlays
			// follow it only when inches are displayed.
			if (dragsceneScript.thisProduct.permanent_lock || dragsceneScript.ifpadLocked) {
				permanentLockFreezeGO.SetActive (true);

                if (measurementUnit == "in")
                {
                    for (int i = 0; i < freezeInchList.Count; i++)
                    {
                        freezeInchList[i].SetActive(true);
                    }
                }
                else
                {
                    for (int i = 0; i < freezeInchList.Count; i++)
                    {
                        freezeInchList[i].SetActive(false);
                    }
                }
			} else {
				permanentLockFreezeGO.SetActive (false);
			}

			// In 3D a wall_centre_line product is frozen as well, even when unlocked.
			if(DrawLine76.currentCameraMode == "3D" && dragsceneScript.snapTo == "wall_centre_line"){
				permanentLockFreezeGO.SetActive(true);

                if(measurementUnit == "in")
                {
                    for (int i = 0; i < freezeInchList.Count; i++)
                    {
                        freezeInchList[i].SetActive(true);
                    }
                }
                else
                {
                    for (int i = 0; i < freezeInchList.Count; i++)
                    {
                        freezeInchList[i].SetActive(false);
                    }
                }
			}

			removeDropDown();
			measure_Clippedsprite.SetSprite("measure_hover");
			attribute_sprite.SetSprite("Attributes");
			pannelScrollBar.gameObject.SetActive(false);

			UpdateInchList();

			if (tickSprite != null) {
				tickSprite.gameObject.SetActive (false);
			}

            // Plain 2D sprites, and sprite_image_obj items that have a paired 3D object, show the
            // warning instead of the size fields.
            if (dragsceneScript.thisProduct.itemType=="sprite_image2d"){
                measureContent.SetActive(false);
                Sprite2DmeasureWarning.gameObject.SetActive(true);
            }
            else if (dragsceneScript.thisProduct.itemType == "sprite_image_obj")
            {
                if (dragsceneScript.obj3dPairdObject != null)
                {
                    measureContent.SetActive(false);
                    Sprite2DmeasureWarning.gameObject.SetActive(true);
                }
                else
                {
                    measureContent.SetActive(true);
                    Sprite2DmeasureWarning.gameObject.SetActive(false);
                }
            }
            else
            {
            
                measureContent.SetActive(true);
                Sprite2DmeasureWarning.gameObject.SetActive(false);
            }
			if (dragsceneScript.ifpadLocked) {
				padlockSprite.SetSprite ("Lock_blue");
			} else {
				padlockSprite.SetSprite ("Lock");
			}

			if (measurementUnit == "in") {
				foreach (TextMesh inchObj in inchUnitList) {
					inchObj.gameObject.SetActive (true);
				}
				foreach (TextMesh meterObj in meterUnitList) {
					meterObj.gameObject.SetActive (false);
				}
				foreach (GameObject go in InchDrpDownList) {
					go.SetActive (true);
				}
			} else {
				foreach (TextMesh inchObj in inchUnitList) {
					inchObj.gameObject.SetActive (false);
				}
				foreach (TextMesh meterObj in meterUnitList) {

					meterObj.gameObject.SetActive (true);
				}
				foreach (GameObject go in InchDrpDownList) {
					go.SetActive (false);
				}
			}

			UpdateInchList();

			for (int a = 0; a < InchDrpDownList.Count; a++) {
				InchDrpDownList [a].GetComponent<tk2dUIDropDownMenu> ().ItemList.Clear ();
				InchDrpDownList [a].GetComponent<tk2dUIDropDownMenu> ().ItemList = InchList;
				InchDrpDownList [a].GetComponent<tk2dUIDropDownMenu> ().UpdateList ();
			}


			depthDrpdwn.ItemList.Clear ();
			UpdateInchList();
			depthDrpdwn.ItemList = InchList;
			depthDrpdwn.height =  (tempdepth)* depthDrpdwn.ItemList.Count+0.05f;
			depthDrpdwn.UpdateList ();
			depthList.ContentLength = 7.82f;

			heightDrpdwn.ItemList.Clear ();
			UpdateInchList();
			heightDrpdwn.ItemList = InchList;
			heightDrpdwn.height =  (tempheight)* heightDrpdwn.ItemList.Count +0.05f;
			heightDrpdwn.UpdateList ();
			heightList.ContentLength = 7.82f;

			widthDrpdwn.ItemList.Clear ();
			UpdateInchList();
			widthDrpdwn.ItemList = InchList;
			widthDrpdwn.height = (tempWidth)* widthDrpdwn.ItemList.Count + 0.05f;
			widthDrpdwn.UpdateList ();
			widthList.ContentLength = 7.82f;

			AbvFloorDrpdwn.ItemList.Clear ();
			UpdateInchList();
			AbvFloorDrpdwn.ItemList = InchList;
			AbvFloorDrpdwn.height = ( tempWidth)* AbvFloorDrpdwn.ItemList.Count+ 0.05f;
			AbvFloorDrpdwn.UpdateList ();

			// Each field is filled from the stored whole value and dropdown fraction, then
			// LostFocus is called and the field's GameObject is switched off and on.
			updatemeasureTextFields (heightEzField, dragsceneScript.drppitemHeight, dragsceneScript.pitemHeight, heightDrpdwn);
			heightEzField.LostFocus();
			heightEzField.gameObject.SetActive(false);
			heightEzField.gameObject.SetActive(true);

			updatemeasureTextFields (widthEzField, dragsceneScript.drppitemWidth, dragsceneScript.pitemWidth, widthDrpdwn);
			widthEzField.LostFocus();
			widthEzField.gameObject.SetActive(false);
			widthEzField.gameObject.SetActive(true);

			updatemeasureTextFields (depthEzField, dragsceneScript.drppitemLength, dragsceneScript.pitemLength, depthDrpdwn);
			depthEzField.LostFocus();
			depthEzField.gameObject.SetActive(false);
			depthEzField.gameObject.SetActive(true);

			updatemeasureTextFields(abvFloorEzField, dragsceneScript.drppitemAbvFloor, dragsceneScript.pitemAbvFloor, AbvFloorDrpdwn, true);
			abvFloorEzField.LostFocus();
			abvFloorEzField.gameObject.SetActive(false);
			abvFloorEzField.gameObject.SetActive(true);

			// Scroll-list colliders stay off until saveLastExpandedDrpDown turns on the one under
			// an expanded dropdown.
			widthList.GetComponent<BoxCollider> ().enabled = false;
			heightList.GetComponent<BoxCollider> ().enabled = false;
			depthList.GetComponent<BoxCollider> ().enabled = false;
			abvList.GetComponent<BoxCollider> ().enabled = false;

			// A pad lock disables both the tk2d inputs and the UITextField controls.
			if (dragsceneScript.ifpadLocked) {
				widthFeild.enabled = false;
				heightFeild.enabled = false;
				lengthFeild.enabled = false;
				abvfloorFeild.enabled=false;
				widthEzField.controlIsEnabled = false;
				heightEzField.controlIsEnabled = false;
				depthEzField.controlIsEnabled = false;
				abvFloorEzField.controlIsEnabled = false;
			}
		}
    }

    /// <summary>
    /// Writes a stored size into thisField in the display unit and, for inches, selects the
    /// matching 1/64 entry in selectedDropDwn. The product's unit is measureUnit, or
    /// itemAbovefloorUnit when abovefloor is true. For example, a metric 1000 mm shown in inches is
    /// 39.37 in: the field shows 39 and 0.37 selects index 24 (3/8).
    /// </summary>
    public void updatemeasureTextFields(UITextField thisField, float dropUnit, float DragUnit, tk2dUIDropDownMenu selectedDropDwn,bool abovefloor=false)
    {
        string thisUnit = dragsceneScript.measureUnit;
        if (abovefloor)
        {
            thisUnit = dragsceneScript.itemAbovefloorUnit;
        }
        if (thisUnit == "imperial" && measurementUnit == "in")
        {
            // Imperial shown in inches keeps the stored whole number and selects the entry at or
            // just above the stored fraction.
            thisField.text = string.Empty + Mathf.RoundToInt(Mathf.Abs(DragUnit));
            thisField.spriteText.Text = string.Empty + Mathf.RoundToInt(Mathf.Abs(DragUnit));
            int indexfound = getDropTextMeshIndex(dropUnit);
            selectedDropDwn.GetComponent<tk2dUIDropDownMenu>().OverrideIndex = indexfound;
            selectedDropDwn.Index = indexfound;
            selectedDropDwn.SetSelectedItem();
        }
        else if (thisUnit == "imperial" && measurementUnit == "mt")
        {
            // Imperial shown in millimetres: 12 in plus a 1/2 fraction is 12.5 × 25.4 = 317.5,
            // rounded to 318.
            thisField.text = string.Empty + Mathf.RoundToInt(Mathf.Abs((DragUnit + dropUnit) * 25.4f));
            thisField.spriteText.Text = string.Empty + Mathf.RoundToInt(Mathf.Abs((DragUnit + dropUnit) * 25.4f));
        }

        else if (thisUnit == "metric" && measurementUnit == "mt")
        {
            // Metric shown in millimetres: the stored value rounded to a whole number.
            float textRound = DragUnit;
            textRound = Mathf.RoundToInt(DragUnit);
            thisField.Text = textRound.ToString();
        }

        else if (thisUnit == "metric" && measurementUnit == "in")
        {
            float tempInch = DragUnit / 25.4f;
            float[] inchValue = FractionSplit(tempInch);
            thisField.Text = Mathf.RoundToInt(inchValue[0]).ToString();
            
            float getDeci= tempInch%1f;
            int index = getDropTextMeshIndex(getDeci);
            selectedDropDwn.GetComponent<tk2dUIDropDownMenu>().OverrideIndex = index;
            selectedDropDwn.Index = index;
            selectedDropDwn.SetSelectedItem();
        }
        thisField.Commit();
    }

    /// <summary>
    /// Shows the above-floor freeze overlays for a wall_centre_line product in 3D (the inch one
    /// only in inch mode) and hides both otherwise; nothing happens without a dragsceneScript.
    /// </summary>
    public void SetAboveFloorFreeze()
    {
        if (dragsceneScript != null)
        {
            if (DrawLine76.currentCameraMode == "3D" && dragsceneScript.snapTo == "wall_centre_line")
            {
                if (measurementUnit == "in")
                {
                    aboveFloorFreezeInch.SetActive(true);
                }
              

                aboveFloorFreezeText.SetActive(true);
            }
            else
            {
                aboveFloorFreezeInch.SetActive(false);
                aboveFloorFreezeText.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Turns a typed value and a dropdown fraction into the [whole, fraction] pair stored on
    /// dragSceneItems, in the product's unit. Imperial typed in mm: 318 is 12.52 in, returned as
    /// [12, 0.52]. Metric typed in inches: 12 with fraction 0.5 gives FractionSplit(304.8) = [304,
    /// 8], then [304 + 12.7, 12.7] = [316.7, 12.7]. Same-unit cases return their inputs unchanged.
    /// </summary>
    float[] updateDragscripSavedUnit(float updatedFloat, float dragscriptFloat, float updatedDropFloat, bool abovefloor=false)
    {
        float[] heightvalues = new float[2];
        heightvalues[0] = updatedFloat;
        heightvalues[1] = updatedDropFloat;

        string thisUnit = dragsceneScript.measureUnit;
        if (abovefloor)
        {
            thisUnit = dragsceneScript.itemAbovefloorUnit;
        }
        if (thisUnit == "imperial" && measurementUnit == "in")
        {

            dragscriptFloat = heightvalues[0];
            heightvalues[0] = updatedFloat;
            heightvalues[1] = updatedDropFloat;
        }
        else if (thisUnit == "imperial" && measurementUnit == "mt")
        {
            heightvalues = FractionSplit(updatedFloat / 25.4f);
            dragscriptFloat = heightvalues[0];
            updatedDropFloat = (updatedFloat / 25.4f) - heightvalues[0];
            heightvalues[1] = updatedDropFloat;
        }

        else if (thisUnit == "metric" && measurementUnit == "mt")
        {
            dragscriptFloat = updatedFloat;
            heightvalues[0] = updatedFloat;
            heightvalues[1] = updatedDropFloat;

        }

        else if (thisUnit == "metric" && measurementUnit == "in")
        {
            heightvalues = FractionSplit(updatedFloat * 25.4f);
            dragscriptFloat = heightvalues[0];
            updatedDropFloat *= 25.4f;
            heightvalues[0] = dragscriptFloat + updatedDropFloat;
            heightvalues[1] = updatedDropFloat;
        }
        return heightvalues;
    }

    /// <summary>
    /// Reads the digits of incomingInch as a decimal fraction: 5 becomes 0.5 and 25 becomes 0.25.
    /// </summary>
    float convertToDecimeal(float incomingInch)
    {
        string _incoming = "." + incomingInch.ToString();
        float conversion = float.Parse(_incoming);
        return conversion;
    }

    /// <summary>
    /// Keeps only the first two characters of the number's text, so 123 gives 12 and 12.5 gives 12;
    /// single-character values such as 7 are returned unchanged.
    /// </summary>
    public float getNearestDrpDownTextMesh(float incomingInch)
    {
        float toReturn = 0;
        string _inchInString = incomingInch.ToString();
        if (_inchInString.Length > 2)
        {
            _inchInString=_inchInString.Remove(2, _inchInString.Length - 2);
            float.TryParse(_inchInString, out toReturn);
        }
        else
        {
            toReturn = incomingInch;
        }
        return toReturn;
    }


    /// <summary>
    /// Maps a fraction of an inch to an inch dropdown index, taking the first 1/64 step whose upper
    /// bound is at or above it: 0.5 gives 32 (1/2) and 0.02 gives 2 (1/32). Zero, negative values
    /// and values above 63/64 give 0.
    /// </summary>
    public int getDropTextMeshIndex(float getTextmesh)
    {
        int toReturn = 0;
        if(getTextmesh!=0)
        {
            for(int i=0; i < duplicateDecimeleList.Count; i++)
            {
                float val = duplicateDecimeleList[i];
                float nextVal = 0;
                if(i < duplicateDecimeleList.Count - 1)
                {
                    nextVal = duplicateDecimeleList[i + 1];
                }
                
                if (getTextmesh >= val && getTextmesh <= nextVal)
                {
                    toReturn = i+1;
                    break;
                }
            }
        }else
        {
            toReturn = 0;
        }
        return toReturn;
    }

    /// <summary>
    /// Appends numerator / denominator for each InchList entry that contains '/', so "3/8" adds
    /// 0.375; "0" is skipped.
    /// </summary>
    void createDuplicateAarray()
    {
        for (int i = 0; i < InchList.Count; i++)
        {
            string[] componentsInString = InchList[i].Split('/');
            float tempVal = 0;
            if (componentsInString.Length > 0)
            {
                float[] divisors=new float[componentsInString.Length];
                for (int j = 0; j < componentsInString.Length; j++)
                {
                    float.TryParse(componentsInString[j], out divisors[j]);
                }
                if (divisors.Length > 1)
                {
                    tempVal = (divisors[0] / divisors[1]);
                    duplicateDecimeleList.Add(tempVal);
                }
            }
        }
    }

    /// <summary>
    /// Splits a number's text at the decimal point into [integer part, digits after the point read
    /// as a number], so 12.75 gives [12, 75], not [12, 0.75]. Text without a '.' gives [val, 0].
    /// </summary>
    public float[] FractionSplit(float val)
    {
        string temp = val.ToString();
        float[] toReturn = new float[2];
        if (temp.Contains("."))
        {
            string[] splitArr = val.ToString().Trim().Split(new char[] { '.' });
            toReturn[0] = float.Parse(splitArr[0]);
            toReturn[1] = float.Parse(splitArr[1]);
        }
        else
        {
            toReturn[0] = val;
            toReturn[1] = 0;
        }
        return toReturn;
    }

    /// <summary>
    /// Hides the measure tab and the 2D-sprite warning and resets the measure button sprite.
    /// </summary>
    public void removeMeasureMenu()
    {
        measureContent.SetActive(false);
        measure_Clippedsprite.SetSprite("measure_normal");
        Sprite2DmeasureWarning.gameObject.SetActive(false);
    }

    /// <summary>
    /// Validation delegate that strips every non-digit, so "12.5" becomes "125".
    /// </summary>
    string MyValidator(UITextField field, string text, ref int bb)
    {
        string toReturn = text;
        toReturn = Regex.Replace(text, "[^0-9]", "");
        return toReturn;
    }

    /// <summary>
    /// Turns a size into a local scale factor. A base size of baseVal.val + baseVal.frac maps to
    /// scale 0.545. The fraction part is a decimal fraction and is added as it is, so 0.5 stays
    /// 0.5. For example, base 1000 with dragFloat 500 gives 0.545
    /// / 1000 × 500 = 0.2725.
    /// </summary>
    float updateScaleOfSelectedObj(dragSceneItems.Vector baseVal, float dragFloat, float dropDownFloat)
    {
        float baseInfo = baseVal.val + baseVal.frac;
        float toUpdate = dragFloat + dropDownFloat;
        float updatedScale = 0.0f;
        updatedScale = (0.545f / baseInfo) * toUpdate;
        return updatedScale;
    }

    /// <summary>
    /// Height in world units above the floor base for a stored above-floor size. Imperial adds the
    /// fraction and converts inches to metres (× 0.0254), metric divides millimetres by 1000, and
    /// the metres are multiplied by 4, so 500 mm gives 0.5 × 4 = 2. A null indragSceneScript falls
    /// back to dragsceneScript.
    /// </summary>
    public float UpdateAbvFloorPosofSelectedObj(float dragFloat, float dropDownFloat, dragSceneItems indragSceneScript)
    {
        if (indragSceneScript == null)
        {
            indragSceneScript = dragsceneScript;
        }
        float sentTofloorPosition;
        if (indragSceneScript.itemAbovefloorUnit == "imperial")
        {
            dragFloat = dragFloat + dropDownFloat;
            sentTofloorPosition = (dragFloat * 0.0254f);
        }
      
        else sentTofloorPosition = (dragFloat / 1000);
        
        return (sentTofloorPosition * 4);
    }

    /// <summary>
    /// Inverse of UpdateAbvFloorPosofSelectedObj for selectedGo: its height above FLOOR_POSITION +
    /// FLOOR_PRODUCT_OFFSET is divided by 4 and converted to inches or millimetres, then written to
    /// the above-floor field with a zero fraction. A height of 2 gives 0.5 m, which is 500 mm or
    /// about 19.69 in.
    /// </summary>
    public void UpdateWorldToTextFloat(dragSceneItems indragSceneScript)
    {
        if (indragSceneScript == null)
        {
            indragSceneScript = dragsceneScript;
        }
        float camToupdate;
        float updatedfloat = (selectedGo.transform.position.y - (ConfigStatics.FLOOR_POSITION + ConfigStatics.FLOOR_PRODUCT_OFFSET));
        float actualCamPos = updatedfloat / 4;
        if (indragSceneScript.itemAbovefloorUnit == "imperial")
        {
            camToupdate = actualCamPos / 0.0254f;
        }
       
        else camToupdate = actualCamPos * 1000;
    
        updatemeasureTextFields(abvFloorEzField, 0, camToupdate, AbvFloorDrpdwn, true);

    }

    /// <summary>
    /// Reads the size typed in depthEzField and, in inch mode only, the fraction from depthDrpdwn.
    /// It stores them as pitemLength and drppitemLength and sets the x scale from base_size.length,
    /// keeping the sign from a vertical flip. Each call also registers MyValidator on widthEzField.
    /// </summary>
    void updateWidth()
    {
        widthEzField.AddValidationDelegate(MyValidator);
        widthEzField.SetValidationDelegate(MyValidator);
        float updatedWidth;
        float updatedDropWidth=0;
        if(measurementUnit=="in"){
        int drpDwnIndex = depthDrpdwn.Index;
        updatedDropWidth = duplicateDecimeleList[drpDwnIndex];
        }
        float.TryParse(depthEzField.text, out updatedWidth);
        // An imperial product in inch mode with 24 typed and index 32 selected stores 24 and 0.5;
        // with a base length of 48 the x scale becomes 0.545 / 48 × 24.5 ≈ 0.278.
        float[] heightValue = updateDragscripSavedUnit(updatedWidth, dragsceneScript.pitemLength, updatedDropWidth);
        // Metric products keep only the whole value; their fraction field is left as it was.
        if (dragsceneScript.measureUnit == "imperial")
        {
            dragsceneScript.pitemLength = heightValue[0];
            dragsceneScript.drppitemLength = heightValue[1];
        }
        else
        {
            dragsceneScript.pitemLength = heightValue[0];
        }
        Vector3 currentScale = selectedGo.transform.localScale;
        if (dragsceneScript.gameObject.GetComponent<WallSnapping>() != null)
        {
            currentScale.x = updateScaleOfSelectedObj(dragsceneScript.base_size.length, dragsceneScript.pitemLength, dragsceneScript.drppitemLength);
        }
        else
        {
            currentScale.x = updateScaleOfSelectedObj(dragsceneScript.base_size.length, dragsceneScript.pitemLength, dragsceneScript.drppitemLength);

        }
        if (dragsceneScript.ifProductXFlipped)
        {
            currentScale.x = -currentScale.x;
        }
        selectedGo.transform.localScale = currentScale;
    }

    /// <summary>
    /// Reads widthEzField and, in inch mode, widthDrpdwn into pitemWidth and drppitemWidth, and
    /// sets the z scale from base_size.width, negated when a horizontal flip set ifProductZFlipped.
    /// </summary>
    void updateDepth()
    {
        float updatedDepth;
        float.TryParse(widthEzField.text, out updatedDepth);
        float updatedDropDepth=0;
        if(measurementUnit=="in"){
         int drpDwnIndex = widthDrpdwn.Index;
         updatedDropDepth = duplicateDecimeleList[drpDwnIndex];
        }
        float[] depthValue = updateDragscripSavedUnit(updatedDepth, dragsceneScript.pitemWidth, updatedDropDepth);
        
        if (dragsceneScript.measureUnit == "imperial")
        {
            dragsceneScript.pitemWidth = depthValue[0];
            dragsceneScript.drppitemWidth = depthValue[1];
        }
        else
        {
            dragsceneScript.pitemWidth = depthValue[0];
        }
        Vector3 currentScale = selectedGo.transform.localScale;
        if (dragsceneScript.gameObject.GetComponent<WallSnapping>() != null)
        {
            currentScale.z = updateScaleOfSelectedObj(dragsceneScript.base_size.width, dragsceneScript.pitemWidth, dragsceneScript.drppitemWidth);
        }
        else
        {
            currentScale.z = updateScaleOfSelectedObj(dragsceneScript.base_size.width, dragsceneScript.pitemWidth, dragsceneScript.drppitemWidth);

        }
        if (dragsceneScript.ifProductZFlipped)
        {
            currentScale.z = -currentScale.z;
        }
        selectedGo.transform.localScale = currentScale;
    }


    /// <summary>
    /// Reads heightEzField and, in inch mode, heightDrpdwn into pitemHeight and drppitemHeight, and
    /// sets the y scale from base_size.height; no flip sign applies to y.
    /// </summary>
    void updateHeight()
    {
        float updatedHeight;
		float updatedDropHeight=0;
		if(measurementUnit=="in"){
        int drpDwnIndex = heightDrpdwn.Index;
         updatedDropHeight = duplicateDecimeleList[drpDwnIndex];
		}
        float.TryParse(heightEzField.text, out updatedHeight);


        float[] heightValue =updateDragscripSavedUnit( updatedHeight, dragsceneScript.pitemHeight, updatedDropHeight);
        if (dragsceneScript.measureUnit == "imperial")
        {
            dragsceneScript.pitemHeight = heightValue[0];
            dragsceneScript.drppitemHeight = heightValue[1];
        }
        else
        {
            dragsceneScript.pitemHeight = heightValue[0];
        }
        Vector3 currentScale = selectedGo.transform.localScale;

        currentScale.y = updateScaleOfSelectedObj(dragsceneScript.base_size.height, dragsceneScript.pitemHeight, dragsceneScript.drppitemHeight);
        selectedGo.transform.localScale = currentScale;
    }

    /// <summary>
    /// Moves selectedGo vertically to the typed above-floor size, converted with the item's
    /// itemAbovefloorUnit. When the text does not parse, the stored size is kept and the object is
    /// still repositioned from it.
    /// </summary>
    void updateAbvFloor()
    {

        float updatedHeight;
		float updatedDropHeight=0;
		if(measurementUnit=="in"){
        int drpDwnIndex = AbvFloorDrpdwn.Index;
         updatedDropHeight = duplicateDecimeleList[drpDwnIndex];
		}
        if (float.TryParse(abvFloorEzField.text, out updatedHeight))
        {

            float[] heightValue = updateDragscripSavedUnit(updatedHeight, dragsceneScript.pitemAbvFloor, updatedDropHeight, true);

            dragsceneScript.pitemAbvFloor = heightValue[0];
            dragsceneScript.drppitemAbvFloor = heightValue[1];
        }
        // A metric 500 mm puts the object at FLOOR_POSITION + FLOOR_PRODUCT_OFFSET + 2.
        float updatedPosition = ConfigStatics.FLOOR_POSITION + ConfigStatics.FLOOR_PRODUCT_OFFSET + UpdateAbvFloorPosofSelectedObj(dragsceneScript.pitemAbvFloor, dragsceneScript.drppitemAbvFloor,dragsceneScript);
        selectedGo.transform.position = new Vector3(selectedGo.transform.position.x, updatedPosition, selectedGo.transform.position.z);
    }

    /// <summary>
    /// Same as updateAbvFloor, but stores to and moves dragItem instead of selectedGo, still
    /// reading the panel's above-floor field and dropdown.
    /// </summary>
    public void updateAbvFloorForce(dragSceneItems dragItem)
    {

        float updatedHeight;
        float updatedDropHeight = 0;
        if (measurementUnit == "in")
        {
            int drpDwnIndex = AbvFloorDrpdwn.Index;
            updatedDropHeight = duplicateDecimeleList[drpDwnIndex];
        }
        if (float.TryParse(abvFloorEzField.text, out updatedHeight))
        {

            float[] heightValue = updateDragscripSavedUnit(updatedHeight, dragItem.pitemAbvFloor, updatedDropHeight, true);
            dragItem.pitemAbvFloor = heightValue[0];
            print("above 11");
            dragItem.drppitemAbvFloor = heightValue[1];
        }
        float updatedPosition = ConfigStatics.FLOOR_POSITION + ConfigStatics.FLOOR_PRODUCT_OFFSET + UpdateAbvFloorPosofSelectedObj(dragItem.pitemAbvFloor, dragItem.drppitemAbvFloor, dragItem);
        dragItem.transform.position = new Vector3(dragItem.transform.position.x, updatedPosition, dragItem.transform.position.z);
    }
    /// <summary>
    /// Called by a dropdown option; the menu sits two parents up, and the update runs in
    /// waitForDropdownIndex only while a product is selected.
    /// </summary>
    public void dropToFloat(tk2dUIItem clickedOption)
    {
        tk2dUIDropDownMenu dropdwnMenu = clickedOption.transform.parent.transform.parent.GetComponent<tk2dUIDropDownMenu>();
        if (selectedGo != null)
        {
            StartCoroutine(waitForDropdownIndex(dropdwnMenu));
        }
    }

    /// <summary>
    /// Applies the four measure fields to selectedGo in the order width, depth, height, above
    /// floor; only the last step moves it.
    /// </summary>
    public void UpdateMeasurmentOnCreate()
    {
        updateWidth();
        updateDepth();
        updateHeight();
        updateAbvFloor();
    }

    /// <summary>
    /// Applies the measure fields to selectedGo. Passing a button first records the current scale
    /// and sizes for undo, while the inner call from UpdateMaskScale passes none and records
    /// nothing.
    /// </summary>
    public void UpdateMeasurmentOnApply(tk2dUIItem clickedButton=null)
    {
        if (clickedButton != null)
        {
            Vector2 width;
            width.x = selectedGo.GetComponent<dragSceneItems>().pitemWidth;
            width.y = selectedGo.GetComponent<dragSceneItems>().drppitemWidth;
            Vector2 height;
            height.x = selectedGo.GetComponent<dragSceneItems>().pitemHeight;
            height.y = selectedGo.GetComponent<dragSceneItems>().drppitemHeight;
            Vector2 length;
            length.x = selectedGo.GetComponent<dragSceneItems>().pitemLength;
            length.y = selectedGo.GetComponent<dragSceneItems>().drppitemLength;
            Vector2 abvfloor;
            abvfloor.x = selectedGo.GetComponent<dragSceneItems>().pitemAbvFloor;
            abvfloor.y = selectedGo.GetComponent<dragSceneItems>().drpAboveFloor;

            UndoScene.RecordEvent("pannel", "scale", typeof(Product), selectedGo, new ExtraInfo(new ProductInfo(selectedGo.transform.localScale, width, height, length, abvfloor)), true);
        }
        updateDepth();
        updateWidth();
        updateHeight();

        // In 3D a wall_centre_line product is not moved; its above-floor field is refreshed from
        // the stored values instead.
        if (DrawLine76.currentCameraMode == "3D" && selectedGo.GetComponent<dragSceneItems>().snapTo.ToLower() == "wall_centre_line")
        {
            updatemeasureTextFields(abvFloorEzField, dragsceneScript.drppitemAbvFloor, dragsceneScript.pitemAbvFloor, AbvFloorDrpdwn, true);
        }
        else
        {
            updateAbvFloor();
        }
        // For wall_centre_line products the wall mask is placed at the product, length and width
        // are reapplied, and then the mask itself is sized through UpdateMaskScale.
        if (selectedGo.GetComponent<dragSceneItems>().snapTo.ToLower() == "wall_centre_line")
        {
            selectedGo.GetComponent<WallSnapping>().SetMask(selectedGo.transform.position);
			updateWidth ();
			updateDepth ();
            UpdateMaskScale(selectedGo, dragsceneScript);
        }
    }

    /// <summary>
    /// Points selectedGo and dragsceneScript at the product's wallMask, runs
    /// UpdateMeasurmentOnApply without a button so the mask takes the values in the fields, then
    /// restores both. The restore is needed because every tool method reads these two fields.
    /// </summary>
    void UpdateMaskScale(GameObject orignalObject, dragSceneItems orignalDragSceneItems)
    {
		selectedGo = orignalDragSceneItems.wallMask;
		dragsceneScript = orignalDragSceneItems.wallMask.GetComponent<dragSceneItems> ();
		UpdateMeasurmentOnApply ();
        selectedGo = orignalObject;
        dragsceneScript = orignalDragSceneItems; 
    }

    IEnumerator waitForDropdownIndex(tk2dUIDropDownMenu thisInput)
    {
        // Each click starts its own 0.2-second wait; the chosen update then reads the menu's
        // current Index.
        yield return new WaitForSeconds(0.2f);
        // Dispatches by menu GameObject name; a name outside the four listed updates nothing.
        if (thisInput.gameObject.name == "WidthDownMenu")
        {
            ConfigStatics.PrintIt("productinfopannel","updating drop width");
            ConfigStatics.PrintIt("productinfopannel","width dropdown Index   " + thisInput.Index);
            updateWidth();
        }
        else if (thisInput.gameObject.name == "HeightDownMenu")
        {
            updateHeight();
        }
        else if (thisInput.gameObject.name == "DepthDownMenu")
        {
            updateDepth();
        }
        else if (thisInput.gameObject.name == "AbvFloorDownMenu")
        {
            updateAbvFloor();
        }
    }

    /// <summary>
    /// Maps a few fraction labels to values; any label not listed returns 0.
    /// </summary>
    float returnFloat(tk2dUIDropDownMenu thisInput)
    {
        float toreturn = 0f;
        if (thisInput.selectedTextMesh.text == "3/2")
        {
            toreturn = 1.5f;
        }
        else if (thisInput.selectedTextMesh.text == "4/2")
        {
            toreturn = 2.0f;
        }
        else if (thisInput.selectedTextMesh.text == "7/2")
        {
            toreturn = 3.5f;
        }
        else if (thisInput.selectedTextMesh.text == "5/3")
        {
            toreturn = 3.5f;
        }
        else if (thisInput.selectedTextMesh.text == "6/5")
        {
            toreturn = 1.2f;
        }
        else if (thisInput.selectedTextMesh.text == "1/2")
        {
            toreturn = .5f;
        }

        return toreturn;
    }

    /// <summary>
    /// Keeps one measurement dropdown expanded at a time: a click on a different menu collapses
    /// lastListedDropDown. The matching scroll list's collider is then enabled only while its menu
    /// is expanded.
    /// </summary>
    void saveLastExpandedDrpDown(tk2dUIItem clickedItem)
    {
        if (lastListedDropDown == null)
        {
            GameObject thisDrop = clickedItem.transform.parent.gameObject;
            if (thisDrop.GetComponent<tk2dUIDropDownMenu>() != null)
            {
                lastListedDropDown = thisDrop.GetComponent<tk2dUIDropDownMenu>();
            }
        }
        else
        {
            GameObject thisDrop = clickedItem.transform.parent.gameObject;
            if (thisDrop.GetComponent<tk2dUIDropDownMenu>() != lastListedDropDown)
            {
                lastListedDropDown.CollapseList();
            }
            if (thisDrop.GetComponent<tk2dUIDropDownMenu>() != null)
            {
                lastListedDropDown = thisDrop.GetComponent<tk2dUIDropDownMenu>();
            }
        }

        Transform stuffToControll = clickedItem.gameObject.transform.parent.transform;
        tk2dUIScrollableArea thisScrollArea = new tk2dUIScrollableArea();
        if (stuffToControll.name == "WidthDownMenu")
        {
            thisScrollArea = widthList;
        }
        else if (stuffToControll.name == "DepthDownMenu")
        {
            thisScrollArea = depthList;
        }
        else if (stuffToControll.name == "HeightDownMenu")
        {
            thisScrollArea = heightList;
        }
        else if (stuffToControll.name == "AbvFloorDownMenu")
        {
            thisScrollArea = abvList;
        }
        if (stuffToControll.GetComponent<tk2dUIDropDownMenu>().isExpanded)
        {
            thisScrollArea.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            thisScrollArea.GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// Opens the unlock warning only for a pad-locked product that is not fully locked.
    /// </summary>
    void padLocked(tk2dUIItem clickedItem)
    {

        if (!dragsceneScript.ifProductLocked && dragsceneScript.ifpadLocked)
        {
            WarningWindow.SetActive(true);

        }
    }

    /// <summary>
    /// Confirms the unlock: clears ifpadLocked, re-enables every measure input and dropdown, and
    /// gives the four fields the caret material.
    /// </summary>
    void WarningPopupOk()
    {
        dragsceneScript.ifpadLocked = false;
        WarningWindow.SetActive(false);
        widthFeild.enabled = true;
        heightFeild.enabled = true;
        lengthFeild.enabled = true;
        widthDrpdwn.enabled = true;
        heightDrpdwn.enabled = true;
        depthDrpdwn.enabled = true;
        abvfloorFeild.enabled=true;
        widthEzField.controlIsEnabled = true;
        heightEzField.controlIsEnabled = true;
        depthEzField.controlIsEnabled = true;
        abvFloorEzField.controlIsEnabled = true;
        padlockSprite.SetSprite("Lock");
        ChangeCaretColor(widthEzField);
        ChangeCaretColor(heightEzField);
        ChangeCaretColor(depthEzField);
        ChangeCaretColor(abvFloorEzField);



        // With ifpadLocked just cleared and permanent_lock false, this path hides
        // permanentLockFreezeGO; permanently locked products keep their overlay.
        if (!dragsceneScript.thisProduct.permanent_lock)
        {
            if (dragsceneScript.thisProduct.permanent_lock || dragsceneScript.ifpadLocked)
            {
                
                permanentLockFreezeGO.SetActive(true);

                if (measurementUnit == "in")
                {
                    for (int i = 0; i < freezeInchList.Count; i++)
                    {
                        freezeInchList[i].SetActive(true);
                    }
                }
                else
                {
                    for (int i = 0; i < freezeInchList.Count; i++)
                    {
                        freezeInchList[i].SetActive(false);
                    }
                }
            }
            else
            {
                permanentLockFreezeGO.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Closes the warning without unlocking.
    /// </summary>
    void WarningPopupCancel()
    {
        WarningWindow.SetActive(false);
    }

    /// <summary>
    /// Clears thumbnails, the attribute and measure tabs and the rotate menu, and hides the product
    /// tool buttons.
    /// </summary>
    public void removeProductAttributes()
    {
        removeThumbs();
        removeDropDown();
        removeMeasureMenu();
        HideRotateMenu();
        foreach (Tools tool in productPannelTools)
        {
            tool.pageButton.SetActive(false);

        }
    }

    /// <summary>
    /// Starts multi-product moving: turns off selectedGo's boundingBox and creates the
    /// multipleProductFunctions parent on first use or re-enables it. Calls while it is already on
    /// do nothing, and SetTransformButtonState ignores requests until it is switched off.
    /// </summary>
    public void MoveMultipleProducts()
    {
        if (!moveMultipleList)
        {
            moveMultipleList = true;
            if (selectedGo != null)
            {
                selectedGo.GetComponent<boundingBox>().enabled = false;
            }

            if (multipleProductParent == null)
            {
                multipleProductParent = new GameObject();
                multipleProductParent.AddComponent<multipleProductFunctions>();
            }
            else
            {
                multipleProductParent.GetComponent<multipleProductFunctions>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Ends multi-product moving: children are detached in place, the helper's own parent loses its
    /// bounding box, and the helper is unparented and moved to the origin. multipleProductParent
    /// must exist.
    /// </summary>
    public void moveMultipleProductOff()
    {
        moveMultipleList = false;
        multipleProductParent.transform.DetachChildren();
        if (multipleProductParent.transform.parent != null)
        {
            multipleProductParent.transform.parent.GetComponent<boundingBox>().enabled = false;
        }
        multipleProductParent.transform.parent = null;
        multipleProductParent.transform.position = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Toggles the favourite state by the heart sprite: the sprite and productXmlParser's flag
    /// change at once, and the server request runs in the background, its reply only feeding a
    /// popup.
    /// </summary>
    void AddAsFavorite()
    {
        if (favoriteButton.GetComponent<tk2dClippedSprite>().CurrentSprite.name == "heart_normal")
        {
            UnityWebRequest addPath = UnityWebRequest.Get(ConfigStatics.serverIP + "webservice2/addtofev?product_id=" + displayedProduct.id + "&user_id=" + ConfigStatics.user_id);
            StartCoroutine(addFavorite(favoriteButton, addPath, "Add to Favourite"));
            favoriteButton.GetComponent<tk2dClippedSprite>().SetSprite("heart_hover");
            mousePointer.guiCamera.GetComponent<productXmlParser>().IsFavourite(displayedProduct, true);

        }
        else
        {
            UnityWebRequest deletePath = UnityWebRequest.Get(ConfigStatics.serverIP + "webservice2/removefromfev?product_id=" + displayedProduct.id + "&user_id=" + ConfigStatics.user_id);
            StartCoroutine(removeFavorite(favoriteButton, deletePath, "Remove from Favourite"));
            favoriteButton.GetComponent<tk2dClippedSprite>().SetSprite("heart_normal");
            mousePointer.guiCamera.GetComponent<productXmlParser>().IsFavourite(displayedProduct, false);
        }
    }

    /// <summary>
    /// Sends the request, parses the XML reply into ApisXML.Response with DTDs ignored and no
    /// XmlResolver, and shows its message through clicker.
    /// </summary>
    IEnumerator addFavorite(tk2dUIItem clickedItem, UnityWebRequest addPath, string newText)
    {
        yield return addPath.SendWebRequest();
        XmlSerializer serializer = new XmlSerializer(typeof(ApisXML.Response));
        XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
        ApisXML.Response iXML = (ApisXML.Response)serializer.Deserialize(XmlReader.Create(new StringReader(addPath.downloadHandler.text), readerSettings));
        ConfigStatics.PrintIt("productinfopannel",addPath.downloadHandler.text);
        StartCoroutine(GetComponent<clicker>().ShowResponsePopup(iXML.message));
    }

    /// <summary>
    /// Same flow as addFavorite, for the removal request.
    /// </summary>
    IEnumerator removeFavorite(tk2dUIItem clickedItem, UnityWebRequest addPath, string newText)
    {
        yield return addPath.SendWebRequest();
        XmlSerializer serializer = new XmlSerializer(typeof(ApisXML.Response));
        XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
        ApisXML.Response iXML = (ApisXML.Response)serializer.Deserialize(XmlReader.Create(new StringReader(addPath.downloadHandler.text), readerSettings));
        ConfigStatics.PrintIt("productinfopannel",addPath.downloadHandler.text);
        StartCoroutine(GetComponent<clicker>().ShowResponsePopup(iXML.message));
    }

    #region unumSwitch
    /// <summary>
    /// Switches the global display unit: on means inches, off millimetres. All walls of rooms not
    /// in DeletedRooms, the wall, measure, room and back-scan panels and DrawLine76's fields are
    /// refreshed, then the selected product's fields and freeze overlays follow.
    /// </summary>
    public void setUnitSystem(tk2dUIToggleButton unitToggleButton)
    {
        string toreplace=string.Empty;
        if (unitToggleButton.IsOn)
        {
            measurementUnit = "in";
            toreplace = "in";
        }
        else
        {
            measurementUnit = "mt";
            // The wall panel's unit labels read "mm" while measurementUnit holds "mt".
            toreplace = "mm";
        }
        mousePointer.guiCamera.GetComponent<SettingsMenu>().SetUnitSystem(unitToggleButton);
        mousePointer.newGlobalCam.GetComponent<DrawLine76>().RefreshCanvasArea();
        if (CreateWallPillar.RoomsMaster.Count > 0)
        {
            foreach (Room rm in CreateWallPillar.RoomsMaster)
            {
                if (!CreateWallPillar.DeletedRooms.Contains(rm))
                {
                    foreach (Wall item in rm.walls)
                    {
                        item.ChangeUnitSystem();
                    }
                }
            }
        }

        List<TextMesh> walMeasurmentUnit = GetComponent<selectedWallPannel>().walMeasureUnt;
        for (int i = 0; i < walMeasurmentUnit.Count; i++)
        {
            walMeasurmentUnit[i].text = toreplace;
        }

        gameObject.GetComponent<selectedWallPannel>().changeUnitSystem();
        gameObject.GetComponent<selectedMeasurePannel>().changeDimensionUnitSystem();
        if (selectedGo != null)
        {
            CheckScaleOnUnitChange();
        }
        Camera.main.GetComponent<DrawLine76>().UpdateThicknessField();
        Camera.main.GetComponent<DrawLine76>().UpdateHeightField();
        GetComponent<selectedRoomPannel>().CheckUnitSystem();
        GetComponent<selectedWallPannel>().changeUnitSystem();
        GetComponent<BackScanPannel>().ChangeMeasurmenSystem();

        if (dragsceneScript != null)
        {
            // Same freeze rule as in ChangeMeasurments, rerun because the inch overlays depend on
            // the unit just chosen.
            if (dragsceneScript.thisProduct.permanent_lock || dragsceneScript.ifpadLocked)
            {
                permanentLockFreezeGO.SetActive(true);

                if (measurementUnit == "in")
                {
                    for (int i = 0; i < freezeInchList.Count; i++)
                    {
                        freezeInchList[i].SetActive(true);
                    }
                }
                else
                {
                    for (int i = 0; i < freezeInchList.Count; i++)
                    {
                        freezeInchList[i].SetActive(false);
                    }
                }
            }
            else
            {
                permanentLockFreezeGO.SetActive(false);
            }

        }
    }
    #endregion

    /// <summary>
    /// Rewrites all four measure fields of selectedGo in the current unit and swaps the inch or
    /// metric labels and inch dropdowns; selectedGo must be set.
    /// </summary>
    public void CheckScaleOnUnitChange()
    {
        dragsceneScript = selectedGo.GetComponent<dragSceneItems>();
        updatemeasureTextFields(heightEzField, dragsceneScript.drppitemHeight, dragsceneScript.pitemHeight, heightDrpdwn);
        updatemeasureTextFields(widthEzField, dragsceneScript.drppitemWidth, dragsceneScript.pitemWidth, widthDrpdwn);
        updatemeasureTextFields(depthEzField, dragsceneScript.drppitemLength, dragsceneScript.pitemLength, depthDrpdwn);
        updatemeasureTextFields(abvFloorEzField, dragsceneScript.drppitemAbvFloor, dragsceneScript.pitemAbvFloor, AbvFloorDrpdwn,true);
        
        heightEzField.Commit();
        depthEzField.Commit();
        widthEzField.Commit();
        abvFloorEzField.Commit();


        if (measurementUnit == "in")
        {
            foreach (TextMesh inchObj in inchUnitList)
            {
                inchObj.gameObject.SetActive(true);
            }
            foreach (TextMesh meterObj in meterUnitList)
            {
                meterObj.gameObject.SetActive(false);
            }
            foreach (GameObject go in InchDrpDownList)
            {
                go.SetActive(true);
            }
        }
        else
        {
            foreach (TextMesh inchObj in inchUnitList)
            {
                inchObj.gameObject.SetActive(false);
            }
            foreach (TextMesh meterObj in meterUnitList)
            {

                meterObj.gameObject.SetActive(true);
            }
            foreach (GameObject go in InchDrpDownList)
            {
                go.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Rebuilds the 64 inch labels: "0" and k/64 for k = 1…63 in lowest terms, so 32/64 appears as
    /// "1/2". The list is cleared first, so repeated calls keep it at 64 entries.
    /// </summary>
    public void UpdateInchList()
    {
        InchList.Clear();
        InchList.Add("0");
        InchList.Add("1" + '/' + "64");
        InchList.Add("1" + '/' + "32");
        InchList.Add("3" + '/' + "64");
        InchList.Add("1" + '/' + "16");
        InchList.Add("5" + '/' + "64");
        InchList.Add("3" + '/' + "32");
        InchList.Add("7" + '/' + "64");
        InchList.Add("1" + '/' + "8");
        InchList.Add("9" + '/' + "64");
        InchList.Add("5" + '/' + "32");
        InchList.Add("11" + '/' + "64");
        InchList.Add("3" + '/' + "16");
        InchList.Add("13" + '/' + "64");
        InchList.Add("7" + '/' + "32");
        InchList.Add("15" + '/' + "64");
        InchList.Add("1" + '/' + "4");
        InchList.Add("17" + '/' + "64");
        InchList.Add("9" + '/' + "32");
        InchList.Add("19" + '/' + "64");
        InchList.Add("5" + '/' + "16");
        InchList.Add("21" + '/' + "64");
        InchList.Add("11" + '/' + "32");
        InchList.Add("23" + '/' + "64");
        InchList.Add("3" + '/' + "8");
        InchList.Add("25" + '/' + "64");
        InchList.Add("13" + '/' + "32");
        InchList.Add("27" + '/' + "64");
        InchList.Add("7" + '/' + "16");
        InchList.Add("29" + '/' + "64");
        InchList.Add("15" + '/' + "32");
        InchList.Add("31" + '/' + "64");
        InchList.Add("1" + '/' + "2");
        InchList.Add("33" + '/' + "64");
        InchList.Add("17" + '/' + "32");
        InchList.Add("35" + '/' + "64");
        InchList.Add("9" + '/' + "16");
        InchList.Add("37" + '/' + "64");
        InchList.Add("19" + '/' + "32");
        InchList.Add("39" + '/' + "64");
        InchList.Add("5" + '/' + "8");
        InchList.Add("41" + '/' + "64");
        InchList.Add("21" + '/' + "32");
        InchList.Add("43" + '/' + "64");
        InchList.Add("11" + '/' + "16");
        InchList.Add("45" + '/' + "64");
        InchList.Add("23" + '/' + "32");
        InchList.Add("47" + '/' + "64");
        InchList.Add("3" + '/' + "4");
        InchList.Add("49" + '/' + "64");
        InchList.Add("25" + '/' + "32");
        InchList.Add("51" + '/' + "64");
        InchList.Add("13" + '/' + "16");
        InchList.Add("53" + '/' + "64");
        InchList.Add("27" + '/' + "32");
        InchList.Add("55" + '/' + "64");
        InchList.Add("7" + '/' + "8");
        InchList.Add("57" + '/' + "64");
        InchList.Add("29" + '/' + "32");
        InchList.Add("59" + '/' + "64");
        InchList.Add("15" + '/' + "16");
        InchList.Add("61" + '/' + "64");
        InchList.Add("31" + '/' + "32");
        InchList.Add("63" + '/' + "64");
    }

    public void UpdateScaleOnly()
    {
    }

    /// <summary>
    /// Hides every part of the product, wall, room, measure and back-scan panels and collapses open
    /// dropdowns.
    /// </summary>
    public void CloseAllpannels()
    {
        GetComponent<selectedWallPannel>().hideAllWallInfo();
        for (int i = 0; i < GetComponent<selectedWallPannel>().thichknessInchList.Count; i++)
        {
            GetComponent<selectedWallPannel>().thichknessInchList[i].CollapseList();
        }

        GetComponent<selectedRoomPannel>().hideAllRoomInfo();
        colorPickPopup.SetActive(false);
        removeDropDown();
        removeMeasureMenu();
        removeProductAttributes();
        removeThumbs();
        HideRotateMenu();
        if (lastListedDropDown != null)
        {
            lastListedDropDown.CollapseList();
        }
        GetComponent<BackScanPannel>().HideBackPannelAllContents();
        GetComponent<selectedMeasurePannel>().HideMEasurePannel();
        Sprite2DmeasureWarning.gameObject.SetActive(false);

    }

    /// <summary>
    /// Applies the clicked thumbnail's texture: records the choice in selectedTextureList under its
    /// part, swaps the texture on each material whose base name occurs in the texture path, and
    /// moves the tick. Undo is recorded only if some material changed.
    /// </summary>
    public void changeProductTexture(tk2dUIItem thisItem)
    {
        ConfigStatics.PrintIt("productinfopannel","changing mat");
        if (selectedGo != null)
        {
            int matIndex = 0;
            ProductMaterial saveHere = thisItem.gameObject.GetComponent<save_actualTextureList>().drpDownObj.GetComponent<productTextureList>().thisSavedtexure;
            Product checkThisProduct = selectedGo.GetComponent<dragSceneItems>().thisProduct;
            for (int i = 0; i < checkThisProduct.prodMaterials.Count; i++)
            {
                if (checkThisProduct.prodMaterials[i].partname == saveHere.partname)
                {
                    matIndex = i;
                    break;
                }
            }
            Vector3 savedTickPOs = thisItem.gameObject.GetComponent<save_actualTextureList>().drpDownObj.GetComponent<productTextureList>().savedTickPos;
            bool savedTickBool = thisItem.gameObject.GetComponent<save_actualTextureList>().drpDownObj.GetComponent<productTextureList>().saveTickPosOnce;
            List<Material> changedMats = new List<Material>();
            string lastMat = string.Empty;
            if (!dragsceneScript.selectedTextureList.ContainsKey(thisItem.gameObject.GetComponent<save_actualTextureList>().drpDownObj.GetComponent<productTextureList>().thisSavedtexure))
            {
                dragsceneScript.selectedTextureList.Add(saveHere, thisItem.gameObject.GetComponent<save_actualTextureList>().selectedMat);
            }
            else
            {
                dragsceneScript.selectedTextureList[saveHere] = thisItem.gameObject.GetComponent<save_actualTextureList>().selectedMat;
            }
            foreach (Material mat in selectedGo.GetComponent<Renderer>().materials)
            {
                string name = thisItem.gameObject.GetComponent<save_actualTextureList>().savedTexturePath;
                // Renderer.materials returns instance materials named like "Wood (Instance)"; the
                // text before the first "(" is trimmed to "Wood" and matched against the path.
                int lengh = mat.name.Substring(mat.name.IndexOf("(")).Length;
                string tobeUpdated = mat.name.Substring(0, mat.name.Length - lengh).Trim();

                if (name.Contains(tobeUpdated))
                {
                    string lastVal = selectedGo.GetComponent<dragSceneItems>().materialTextureList[mat];
                    lastMat = lastVal;
                    // A material already showing this path is left alone and not added to
                    // changedMats.
                    if (name != lastVal)
                    {
                        changedMats.Add(mat);
                        selectedGo.GetComponent<dragSceneItems>().materialTextureList[mat] = name;
                        StartCoroutine(getTextureForMat(mat, name));
                    }
                }
            }
            tk2dSpriteFromTexture clicked = thisItem.GetComponent<tk2dSpriteFromTexture>();
            if (tickSprite != null)
            {
                // The tick takes the clicked thumbnail's x and y at a fixed z of 2.91059, and the
                // selected part button stores that thumbnail's position.
                tickSprite.transform.localPosition = new Vector3(clicked.transform.localPosition.x, clicked.transform.localPosition.y, 2.91059f);

                selectedDropDownBtn.GetComponent<productTextureList>().savedTickPos = thisItem.transform.localPosition;

            }
            if (changedMats.Count > 0)
            {
                UndoScene.RecordEvent("pannel", "changeAttributes", typeof(Product), selectedGo, new ExtraInfo(new ProductInfo(lastMat, changedMats, savedTickPOs, savedTickBool, matIndex, thisItem.gameObject.GetComponent<save_actualTextureList>().drpDownObj)), true);
            }
        }
    }

    /// <summary>
    /// Applies texture path title to the matching materials without recording undo, as
    /// createFirstThumb does once per part. For the first part with a valid index, the tick goes on
    /// thumbnail index. When something changed, the tick state of every part button is appended to
    /// dragsceneScript's lists.
    /// </summary>
    public void changeProductTextureOnce(string title, int index, int dropdownIndex)
    {
        ConfigStatics.PrintIt("productinfopannel", "changing texture Once path is  " + title);
        List<Material> changedMats = new List<Material>();
        int i = 0;
        foreach (Material mat in selectedGo.GetComponent<Renderer>().materials)
        {
            // The last "(" is used here, so "Wood (1) (Instance)" matches as "Wood (1)", where
            // changeProductTexture would match "Wood".
            int lengh = mat.name.Substring(mat.name.LastIndexOf("(")).Length;
            string tobeUpdated = mat.name.Substring(0, mat.name.Length - lengh).Trim();
            if (title.Contains(tobeUpdated))
            {
                string lastVal = selectedGo.GetComponent<dragSceneItems>().materialTextureList[mat];
                if (title != lastVal)
                {
                    changedMats.Add(mat);
                    selectedGo.GetComponent<dragSceneItems>().materialTextureList[mat] = title;
                    StartCoroutine(getTextureForMat(mat, title));
                }
            }
            // Inside the material loop, so tickOnce runs only on the first material.
            if (i == 0 && dropdownIndex == 0 && index > -1)
            {
                tk2dClippedSprite first = (tk2dClippedSprite)createdDropDownList[0];
                tickOnce(first.GetComponent<tk2dUIItem>(), index);
            }
            i++;
        }
        if (changedMats.Count > 0)
        {
            if(index > -1)
            {
                Vector3 basicTickPos = ((tk2dClippedSprite)createdDropDownList[0]).transform.position;
                basicTickPos.z += 2.91059f;
                for (int j=0; j<createdDropDownList.Count; j++)
                {
                    tk2dClippedSprite button = (tk2dClippedSprite)createdDropDownList[j];
                    dragsceneScript.savedTickArrayPos.Add((Vector3)button.GetComponent<productTextureList>().savedTickPos);
                    dragsceneScript.savedTickBoolList.Add((bool)button.GetComponent<productTextureList>().saveTickPosOnce);
                }
                
            }
        }
    }

    void MoveVerticalOnOff()
    {
    }

    /// <summary>
    /// Gives the field's AutoSprite child the caret material held by selectedWallPannel on the GUI
    /// camera; fields without one are skipped.
    /// </summary>
    public void ChangeCaretColor(UITextField IncomingField)
    {
        if (IncomingField.GetComponentInChildren<AutoSprite>() != null)
        {
            IncomingField.GetComponentInChildren<AutoSprite>().SetMaterial(mousePointer.guiCamera.GetComponent<selectedWallPannel>().caretMat);
        }
    }

    #region transform tools

    /// <summary>
    /// Reads sizes back from a gizmo-scaled object: each lossyScale axis goes through GetPitmUnit,
    /// then the measure tab is refreshed. The fraction values are not recalculated. For
    /// wall_centre_line products the mask of selectedGo is resized as well.
    /// </summary>
    public void UpdateScaleFromGizmo(dragSceneItems itemTomodify)
    {
        Vector3 selectedobjScale = itemTomodify.transform.lossyScale;
        itemTomodify.pitemLength = GetPitmUnit(itemTomodify.base_size.length, selectedobjScale.x);
        itemTomodify.pitemWidth = GetPitmUnit(itemTomodify.base_size.width, selectedobjScale.z);
        itemTomodify.pitemHeight = GetPitmUnit(itemTomodify.base_size.height, selectedobjScale.y);
        ChangeMeasurments();
        if(itemTomodify.thisProduct.snapto == "wall_centre_line")
        {
            UpdateMaskScale(selectedGo, dragsceneScript);
        }
    }

    /// <summary>
    /// Records itemTomodify's sizes for undo, together with selectedGo's local scale.
    /// </summary>
    public void RecordUndoScale(dragSceneItems itemTomodify)
    {
        Vector2 width;
        width.x = itemTomodify.pitemWidth;
        width.y = itemTomodify.drppitemWidth;
        Vector2 height;
        height.x = itemTomodify.pitemHeight;
        height.y = itemTomodify.drppitemHeight;
        Vector2 length;
        length.x = itemTomodify.pitemLength;
        length.y = itemTomodify.drppitemLength;
        Vector2 abvfloor;
        abvfloor.x = itemTomodify.pitemAbvFloor;
        abvfloor.y = itemTomodify.drpAboveFloor;
        UndoScene.RecordEvent("pannel", "scale", typeof(Product), itemTomodify.gameObject, new ExtraInfo(new ProductInfo(selectedGo.transform.localScale, width, height, length, abvfloor)), true);
    }


    /// <summary>
    /// Inverse of updateScaleOfSelectedObj: size = scale × (val + frac) / 0.545, so a base of 1000
    /// and a scale of 0.2725 give 500.
    /// </summary>
    public float GetPitmUnit(dragSceneItems.Vector baseVal,float thisScaleVal)
    {
        float baseInfo = baseVal.val + baseVal.frac;
        float toUpdate = (thisScaleVal*baseInfo)/0.545f;

        return toUpdate;
    }

    /// <summary>
    /// Writes the gizmo-moved height back into pitemAbvFloor and refreshes the measure tab.
    /// </summary>
    public void UpdateAboveFloorByGizmo(dragSceneItems itemTomodify)
    {
        itemTomodify.pitemAbvFloor= UpdatePitmFloor(itemTomodify);
        ChangeMeasurments();
    }

    /// <summary>
    /// Height of dragsceneScript's object above the floor base, rounded to 3 decimals, divided by 4
    /// and converted to inches or millimetres by indragSceneScript's above-floor unit. A height of
    /// 2.0 gives 0.5, which is 500 mm or about 19.69 in.
    /// </summary>
    public float UpdatePitmFloor(dragSceneItems indragSceneScript)
    {
        float updatedFloat = indragSceneScript.pitemAbvFloor;
        if (indragSceneScript == null)
        {
            indragSceneScript = dragsceneScript;
        }
        float camToupdate;
        float actualCamPos = (dragsceneScript.transform.position.y - ConfigStatics.FLOOR_POSITION - ConfigStatics.FLOOR_PRODUCT_OFFSET);
        actualCamPos = (float)Math.Round(actualCamPos, 3);

        camToupdate = (actualCamPos / 4);

        if (indragSceneScript.itemAbovefloorUnit == "imperial")
        {
             updatedFloat=camToupdate/ 0.0254f;
        }
       
        else {
             updatedFloat= camToupdate*1000;
        }

        return updatedFloat;
    }

    /// <summary>
    /// Picks the edit mode from the clicked button's name (Rotate also opens the rotate menu), then
    /// reapplies it to the selected object's gizmo; unlisted names keep the current mode.
    /// </summary>
    public void ChooseTransformType(tk2dUIItem ClickedButton)
    {
        if (ClickedButton.gameObject.name == "Move Product")
        {
            EditMode = LE_EObjectEditMode.MOVE;
        }
        else if (ClickedButton.gameObject.name == "Rotate Product")
        {
            EditMode = LE_EObjectEditMode.ROTATE;
            ShowRotateMenu ();
        }
        else if (ClickedButton.gameObject.name == "Scale Product" || ClickedButton.gameObject.name == "scaleProducts")
        {
            EditMode = LE_EObjectEditMode.SCALE;
        }
		// The handle is destroyed before the mode is reassigned; wall_centre_line products in 3D
		// get NO_EDIT.
		if (selectedGo != null && selectedGo.GetComponent<LE_Object> () != null) {
			selectedGo.GetComponent<LE_Object> ().DestroyHandle ();
			SetTransformButtonState (EditMode);

			if(DrawLine76.currentCameraMode == "3D"){
				if(selectedGo.GetComponent<dragSceneItems>().thisProduct.snapto == "wall_centre_line"){
					selectedGo.GetComponent<LE_Object> ().EditMode = LE_EObjectEditMode.NO_EDIT;
				}else{
					selectedGo.GetComponent<LE_Object> ().EditMode = EditMode;
				}
			}
			else
			{
				selectedGo.GetComponent<LE_Object> ().EditMode = EditMode;
			}
		}
    }

    /// <summary>
    /// Clears the gizmo of go, or of selectedGo when go is null: its LE_Object goes to NO_EDIT, the
    /// handle is destroyed, and the panel mode and buttons reset. The pointer tool is reselected
    /// when the last clicked tool was a transform button.
    /// </summary>
    public void RemoveTransformGizmo(GameObject go)
    {
        if (go == null && selectedGo != null)
        {
            go = selectedGo;
        }
        if (go != null && go.GetComponent<LE_Object>() != null)
        {
            go.GetComponent<LE_Object>().EditMode = LE_EObjectEditMode.NO_EDIT;
            go.GetComponent<LE_Object>().DestroyHandle();
            EditMode = LE_EObjectEditMode.NO_EDIT;
           SetTransformButtonState (LE_EObjectEditMode.NO_EDIT);
            if (toolfunctions.lastClickedToolSprite != null)
            {
                if (toolfunctions.lastClickedToolSprite.tag == "TransformButtons")
                {
                    MousePointerButton.GetComponent<CommonSpriteFunctions>().changeSpriteTexture(MousePointerButton);
                }
            }
            // This test reads selectedGo, not go.
            if (DrawLine76.currentCameraMode == "3D" && selectedGo.GetComponent<dragSceneItems>().thisProduct.snapto == "wall_centre_line")
            {
                selectedGo.GetComponent<LE_Object>().EditMode = LE_EObjectEditMode.NO_EDIT;
            }
        }
    }

    /// <summary>
    /// Highlights the matching transform button (index 0 move, 1 rotate, 2 scale) and applies the
    /// mode to the selected LE_Object; NO_EDIT highlights no button. Requests are ignored during
    /// multi-product moving.
    /// </summary>
    public void SetTransformButtonState(LE_EObjectEditMode incomingMode)
    {
        if (!moveMultipleList)
        {
            if (incomingMode == LE_EObjectEditMode.MOVE)
            {
                productTransformTools[0].GetComponent<CommonSpriteFunctions>().OnMouseFunction();
                productTransformTools[0].GetComponent<CommonSpriteFunctions>().changeSpriteTexture(productTransformTools[0].GetComponent<tk2dUIItem>());
                EditMode = incomingMode;
            }
            if (incomingMode == LE_EObjectEditMode.ROTATE)
            {
                productTransformTools[1].GetComponent<CommonSpriteFunctions>().OnMouseFunction();
                productTransformTools[1].GetComponent<CommonSpriteFunctions>().changeSpriteTexture(productTransformTools[1].GetComponent<tk2dUIItem>());
                EditMode = incomingMode;
            }
            if (incomingMode == LE_EObjectEditMode.SCALE)
            {
                productTransformTools[2].GetComponent<CommonSpriteFunctions>().OnMouseFunction();
                productTransformTools[2].GetComponent<CommonSpriteFunctions>().changeSpriteTexture(productTransformTools[2].GetComponent<tk2dUIItem>());
                EditMode = incomingMode;
            }

            if (selectedGo != null && selectedGo.GetComponent<LE_Object>() != null)
            {
                if(DrawLine76.currentCameraMode == "3D"){
                    if(selectedGo.GetComponent<dragSceneItems>().thisProduct.snapto == "wall_centre_line"){
                        selectedGo.GetComponent<LE_Object>().EditMode = LE_EObjectEditMode.NO_EDIT;
                    }else{
                        selectedGo.GetComponent<LE_Object>().EditMode = incomingMode;
                    }
                }
                else
                {
                    selectedGo.GetComponent<LE_Object>().EditMode = incomingMode;
                }
            }
        }
    }

    /// <summary>
    /// Turns the selected object 22.5° per key press around x, y or z, but only while its LE_Object
    /// is in ROTATE mode.
    /// </summary>
    void RotateObjectByKeys()
    {
        if (selectedGo != null)
        {
            if (selectedGo.GetComponent<LE_Object>().EditMode == LE_EObjectEditMode.ROTATE)
            {
                xVal = selectedGo.transform.rotation.eulerAngles.x;
                Vector3 eulerFetch = selectedGo.transform.eulerAngles;
                if (Input.GetKeyDown(KeyCode.X))
                {

                    // Four presses add up to 90°.
                    xVal += 22.5f;
                    eulerFetch.x = xVal;
                    selectedGo.transform.eulerAngles = eulerFetch;
                }

                else if (Input.GetKeyDown(KeyCode.Y))
                {
                    selectedGo.transform.eulerAngles = new Vector3(selectedGo.transform.eulerAngles.x, selectedGo.transform.eulerAngles.y + 22.5f, selectedGo.transform.eulerAngles.z);
                }

                else if (Input.GetKeyDown(KeyCode.Z))
                {
                    selectedGo.transform.eulerAngles = new Vector3(selectedGo.transform.eulerAngles.x, selectedGo.transform.eulerAngles.y, selectedGo.transform.eulerAngles.z + 22.5f);
                }

            }
        }
    }

    /// <summary>
    /// Opens the rotate menu in ROTATE mode, closes the measure tab and fills the degree fields; in
    /// 3D, wall_centre_line products get freeze overlays over those fields.
    /// </summary>
    public void ShowRotateMenu()
    {
        measureContent.SetActive(false);
        RotateContent.SetActive(true);
        RotateMenuButton.SetSprite("Room RotateHover");
        SetTransformButtonState(LE_EObjectEditMode.ROTATE);
        removeMeasureMenu();

        ChangeCaretColor(xDegrees);
        ChangeCaretColor(yDegrees);
        ChangeCaretColor(zDegrees);

        UpdateRotationTextFields();

        if (dragsceneScript != null)
        {
            if (dragsceneScript.thisProduct.snapto == "wall_centre_line" && DrawLine76.currentCameraMode == "3D")
            {
                for (int i = 0; i < RotationFeildFreeze.Count; i++)
                {
                    RotationFeildFreeze[i].SetActive(true);
                }
            }else{
                for (int i = 0; i < RotationFeildFreeze.Count; i++)
                {
                    RotationFeildFreeze[i].SetActive(false);
                }
            }
        }

    }

    void HideRotateMenu()
    {
        RotateContent.SetActive(false);
        RotateMenuButton.SetSprite("Room Rotate");
    }

    /// <summary>
    /// Turns selectedGo 45° around y and copies the full rotation to its wallMask; the degree
    /// fields refresh only when a mask exists. A selection is required.
    /// </summary>
    public void RotateFixIncrements() {

        selectedGo.transform.eulerAngles = new Vector3(selectedGo.transform.eulerAngles.x, selectedGo.transform.eulerAngles.y + 45, selectedGo.transform.eulerAngles.z);
		if (selectedGo.GetComponent<dragSceneItems> () != null) {
			if (selectedGo.GetComponent<dragSceneItems> ().wallMask != null) {
				selectedGo.GetComponent<dragSceneItems> ().wallMask.transform.eulerAngles = selectedGo.transform.eulerAngles;
				UpdateRotationTextFields ();
			}
		}
		
    }

    /// <summary>
    /// Applies the typed degrees, with unparsable text read as 0; products whose snapto contains
    /// "wall" take only x and keep their y and z.
    /// </summary>
    void ApplyRotation()
    {
        float xVal;
        float yVal;
		float zVal;
        float.TryParse(xDegrees.Text, out xVal);
        float.TryParse(yDegrees.Text,out yVal);
		float.TryParse(zDegrees.Text, out zVal);
        if (selectedGo != null)
        {
            if(dragsceneScript.thisProduct.snapto.Contains("wall")){
                selectedGo.transform.eulerAngles = new Vector3(xVal, selectedGo.transform.eulerAngles.y, selectedGo.transform.eulerAngles.z);
            }else{
            selectedGo.transform.eulerAngles = new Vector3(xVal, yVal, zVal);
            }
        }
    }

    /// <summary>
    /// Resets rotation to zero whether or not the object has WallSnapping, then refreshes the
    /// degree fields.
    /// </summary>
    void ResetProductRotation()
    {
        if (selectedGo != null)
        {
            if (dragsceneScript != null)
            {
                WallSnapping ws = selectedGo.GetComponent<WallSnapping>();
                if (ws != null)
                {
                    selectedGo.transform.eulerAngles = Vector3.zero;
                }
                else
                {
                    selectedGo.transform.eulerAngles = Vector3.zero;
                }
                UpdateRotationTextFields();
            }
        }
    }

    /// <summary>
    /// Shows rounded euler angles; Unity reports them in the range 0–360, so a rotation of −90
    /// shows as 270.
    /// </summary>
    public void UpdateRotationTextFields()
    {
        if (selectedGo != null)
        {
            xDegrees.Text = Mathf.RoundToInt(selectedGo.transform.eulerAngles.x).ToString();
            yDegrees.Text = Mathf.RoundToInt(selectedGo.transform.eulerAngles.y).ToString();
            zDegrees.Text = Mathf.RoundToInt(selectedGo.transform.eulerAngles.z).ToString();
        }
    }

    /// <summary>
    /// Places the tool tip: direction sets the pivot and offset, and the width is 0.15 per
    /// character, so 20 characters give 3. The x position is clamped: with the 0.4 offset of "mid"
    /// x becomes x + 0.4, and with offset 0 any x above 100 becomes 100.
    /// </summary>
    public void ShowToolTip(bool showStatus, string textToshow, Vector3 positiontoShow, string direction)
    {
        float horizontalOffset = 0.4f;
        if (direction == "mid")
        {
            horizontalOffset = 0.4f;
            ToolTipBg.rectTransform.pivot = new Vector2(0f, 0.5f);
        }
        else if (direction == "down")
        {
            horizontalOffset = 0f;

            ToolTipBg.rectTransform.pivot = new Vector2(0.5f, 0);
        }
        else
        {
            horizontalOffset = 0;
            ToolTipBg.rectTransform.pivot = new Vector2(0f, 1f);
        }
        ToolTipBg.gameObject.SetActive(showStatus);
        toolTipText.text = textToshow;
        int textlength = textToshow.Length;
        ToolTipBg.rectTransform.sizeDelta = new Vector2((textlength * 0.15f), ToolTipBg.rectTransform.sizeDelta.y);

        float constrainPosition=Mathf.Clamp(positiontoShow.x,positiontoShow.x+horizontalOffset,100);
        ToolTipBg.rectTransform.position = new Vector3(constrainPosition, positiontoShow.y, positiontoShow.z);
        
    }

    /// <summary>
    /// Reapplies only the height field to selectedGo through updateHeight.
    /// </summary>
    public void SetMaskPosandSize(GameObject targetObj, GameObject sourceObj)
    {
        updateHeight();

    }

    /// <summary>
    /// Cuts the product's wallMask out of WallObj with a CSG subtract that keeps submeshes. The
    /// result gets the wall's original materials, layer 9, the Wall tag, a link on
    /// Wall_New.maskedWallObj, a MeshCollider if it has no collider, and a place in
    /// allMaskedWallObj.
    /// </summary>
    public GameObject CreateWallMask(GameObject brush, GameObject WallObj)
    {
        Material[] mats = WallObj.GetComponent<MeshRenderer>().sharedMaterials;
        CSG.EPSILON = 0.001f;
        CSG csg = new CSG();
        csg.Brush = brush.GetComponent<dragSceneItems>().wallMask;
        csg.Target = WallObj;
        csg.OperationType = CSG.Operation.Subtract;
        csg.customMaterial = new Material(Shader.Find("Standard"));
        csg.useCustomMaterial = false;
        csg.hideGameObjects = true;
        csg.keepSubmeshes = true;
        GameObject newMesh = csg.PerformCSG();
        newMesh.layer = 9;
        newMesh.tag = "Wall";
        newMesh.GetComponent<MeshRenderer>().sharedMaterials = mats;
        WallObj.GetComponent<Wall_New>().maskedWallObj = newMesh;
        if(newMesh.GetComponent<Collider>() == null){
			newMesh.AddComponent<MeshCollider>();
        }
        allMaskedWallObj.Add(newMesh);
        return newMesh;
    }

    /// <summary>
    /// Adds one copy of dummyScrollImage per texture under ScrollContentHolder, each showing a
    /// sprite with its pivot at the bottom-left and 100 pixels per unit.
    /// </summary>
    public void PopulateScrollList(List<Texture2D> incomingTextureList)
    {
        foreach (Texture2D text in incomingTextureList)
        {
            Sprite tempSprite = Sprite.Create(text, new Rect(0, 0, text.width, text.height), new Vector2(0, 0), 100);
            Image tempImage = Instantiate(dummyScrollImage);
            tempImage.gameObject.SetActive(true);
            tempImage.enabled = true;
            tempImage.overrideSprite = tempSprite;
            tempImage.transform.parent = ScrollContentHolder.transform;
            tempImage.rectTransform.localPosition = new Vector3(0, 0, 0);
            tempImage.rectTransform.localScale = new Vector3(1, 1, 1);
        }
    }
    #endregion
}
