/*
 * Captures, shares and prints the design view in a Unity scene. ScreenshotEncode renders a
 * snapshot through a dedicated camera and stores it as PNG in the static bytes buffer. It also
 * shows the snapshot in a UI image, and the save, email and share coroutines then post that buffer
 * to web services. Printing reads the print popup into a PrintSettings object, frames every
 * printable object with four corner cubes and zooms the grid camera until they show. It then works
 * out paper and image sizes and uploads a high-resolution render together with the settings
 * serialized as XML. Scene changes made for a print are undone by ResetCurrentPrintSettings once
 * the render is taken, and the static fields texture1, bytes and save_Address carry the latest
 * capture and file name between these calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Xml.Serialization;

/// <summary>
/// Expects to sit on a GameObject that also has a Camera, a LoadScene and a switchCamera component,
/// since it fetches all three from itself with GetComponent.
/// </summary>
public class clicker : MonoBehaviour
{
	private int count = 0;
	public GUITexture image;
	/// <summary>
	/// Latest captured texture, shared by all instances because it is static; ScreenshotEncode and
	/// Set3dCameraZoomLevel replace it and Discard destroys it.
	/// </summary>
	public static Texture2D texture1;
	public Camera ThisCamera;
	/// <summary>
	/// Labels for the share buttons; getButtonName compares the incoming name against these exact
	/// strings, so a label changed in Start must also change there.
	/// </summary>
	public ArrayList ShareMenuList = new ArrayList();
	/// <summary>
	/// Share buttons built by createScreenShotMenu; while this list is non-empty no new buttons are
	/// built, until RemoveShareMenu destroys them and clears it.
	/// </summary>
	public ArrayList CreatedShareButton = new ArrayList();
	
	/// <summary>
	/// Holds "image" or "pdf", set by the two radio handlers and sent lower-cased as the sendas
	/// field of the email request.
	/// </summary>
	private string SendAsStr=string.Empty;
	
	/// <summary>
	/// PNG of the most recent snapshot, shared by all instances; it stays null until
	/// ScreenshotEncode finishes, and SaveSnapshotApi uses that to refuse saving before any
	/// capture.
	/// </summary>
	private static byte[] bytes;
	public GameObject save_Button;
	public GameObject discard_Button;
	public GameObject camera_Button;
	public GameObject mail_button;
	public GameObject fb_Button;
	public GUITexture frame1;
	public GUITexture frame2;
	public GUITexture frame3;
	public GUITexture frame4;
	/// <summary>
	/// File name of the latest upload; each upload coroutine rebuilds it from the current hour,
	/// minute and second, and fb() builds its share link from it.
	/// </summary>
	public static string save_Address;
	public LayerMask HideCulMask;
	public LayerMask ShowCulMask;
	public LayerMask GridHideCulMask;
	public LayerMask GridShowCulMask;
	
	public tk2dUIItem buttonPrefab;
	public static GameObject dropguiContainer;
	public dropDown DropDownScript;
	public tk2dClippedSprite screenshotSprite;
	public tk2dSpriteCollection screenCollection = new tk2dSpriteCollection();
	public tk2dSpriteCollectionData spriteCollectionInstance;
	public tk2dSpriteCollectionData Blah;
	public Camera Cam1;
	private Texture runtimeTexture = null;
	public GameObject spriteInstance;
	public GameObject left_Panel_Left;
	public GameObject left_Panel_Right;
	public Animator screenAnim;
	public RuntimeAnimatorController animAvtar;
	public GameObject screenShotHelper;
	public string inputStr;
	public Rect pos;
	public bool ifemail = false;
	public tk2dClippedSprite buttonClippedSprite;
	public GameObject screenPoshelpLeft;
	public GameObject screenPoshelpRight;
	public GUIStyle newStyle;
	public GameObject captureTargetUpleft;
	public GameObject captureTargetUpRight;
	public GameObject captureTargetExtremeRight;
	public GameObject captureTargetDownleft;
	public GameObject captureTargetDownright;
	/// <summary>
	/// Horizontal screen distance between the up-left and up-right capture targets, set in
	/// ScreenshotEncode; it is still zero when Start builds pos from it.
	/// </summary>
	private float captureDis;
	public GameObject screenshotGuiHElperLeft;
	public GameObject screenshotGuiHElperRight;
	public bool ifScreenTaken;
	private Camera gridCam;
	public GameObject gridObject;
	public GameObject[] cameraObjects;
	public bool ifcameraObjectsActive = false;
	public Texture aTexture;
	public GameObject shareMenu;
	public tk2dClippedSprite imageRadioSprite;
	public tk2dClippedSprite pdfradioSpritte;
	public GameObject emailWindow;
	public Texture2D toggleOn;
	public UITextField textinput;
	public Texture2D blankScreenFrame;
	public bool ifshareActive = false;
	//screenshot sending
	public GameObject screenPlaneObj;
	public Material screenshotMat;
	public bool ifShareMenuOn;
	public tk2dClippedSprite sharedSprite;
	public tk2dSpriteDefinition sharedSpriteDefination;
	public tk2dSpriteFromTexture screenShotSprite;
	public tk2dUITextInput1 imageNameTxtField;
	public GameObject go_printerPopup;
	public GameObject otherUsersPopupGO;
	private string selectedPaper;
	private string scaleValue;
	private bool is_pft;
	private bool is_sg;
	private bool is_pc;
	private bool is_ppl;
	public GameObject NotesList;
	public TextMesh dummyText;
	/// <summary>
	/// Paper sizes keyed by the paper size dropdown text; lookups throw for any key not added in
	/// InitializePaperWidthList, so every dropdown entry needs an entry there.
	/// </summary>
	Dictionary<string, PaperWidth> paperWidthList = new Dictionary<string, PaperWidth>();
	public GameObject mainMenuScrollContentGo;

	public GameObject responsePopupGo;
	public GameObject inviteOtherPopupGO;
	public TextMesh responseTextMesh;
	public TextMesh inviteUserPromptTextmesh;
	public tk2dUITextInput1 shareDesignTextField;
	public tk2dUITextInput1 inviteUsersTextField;
	public tk2dSpriteFromTexture Temp;
	/// <summary>
	/// Needs at least four cubes: indices 0 to 3 receive the (maxX,maxZ), (maxX,minZ), (minX,maxZ)
	/// and (minX,minZ) corners of the print area, and the sizing code measures width between cubes
	/// 0 and 1 and height between cubes 0 and 2.
	/// </summary>
	public List<GameObject> cornerCubes;
	public LayerMask mainCamDefaultMask;
	public LayerMask mainCamLayerMaskOnSnap;
	public AnnotLists annotationListScript;
	public Transform screenShotBg;
	public sendmessageMain mainButtonSendMessage;
	public CommonSpriteFuncMainBtns mainStructureCommonFunctSrpt;
	public GameObject closeScreenShotButton;
	public GameObject fullscreenPopup;
	public TextMesh fullScreenPopupTextMesh;
	public GameObject closeFullScreenButton;
	public GameObject backscan;
	public GameObject backscanBubble;
	public List<GameObject> hideItemsOnSnapshotMenu;
	/// <summary>
	/// Print popup controls keyed by short names, filled once from Start; GetCurrentPrintSettings
	/// and the popup handlers index it directly, so a missing key throws.
	/// </summary>
	private Dictionary<string, Transform> printPopupElements = new Dictionary<string, Transform>();
	public const float GRID_SPACE = 4f;
	public GameObject confirmPrintDialogBox;
	public TextMesh confirmPrintTextMesh;
	/// <summary>
	/// Settings held while the fit-to-page confirmation is open, so ConfirmFitToPageOKClick can
	/// print with them after the user answers.
	/// </summary>
	PrintSettings currentSavedPrintSettings;
	public Camera ScreenShotCamera;
	public Camera ScreenCubeCamera;
	public ScreenRecorder scrrenRecoderScript;
	public GameObject LeftScreenItems;
	public GameObject LeftScreenItemsAnchor;
	public GameObject printPopupFieldsContainer;
	public GameObject ClickPictureCanvasObj;
	public GameObject cameraClick;
	public Sprite newTextureSprite;
	public Image displayScreenShotImage;
	public Texture2D testTexture;
	public Button closeScreenShotButtonUI;
    /// <summary>
    /// Orthographic size of the main global camera taken before a print; SetCameraZoomLevel and
    /// PrintToFileApi set the camera back to it after the zoom search.
    /// </summary>
    private float saveaCameraSize;
    public GameObject saveScreenShotImagePopup;
	public InputField pictureName;
    XmlSerializer printRootSerializer = new XmlSerializer(typeof(weltaNor.PrintRootSettings));
	/// <summary>
	/// Print area size from SetCameraZoomLevel, stored together with currentSavedPrintSettings for
	/// a confirmed fit-to-page print.
	/// </summary>
	private Vector2 printImageSizeInMt = Vector2.zero;
	/// <summary>
	/// Needs at least nine entries in the order plan title, client name, site address, designer
	/// name, plan number, pages, checked by, approved by, revision; InitializePrintPopupElements
	/// maps them by index.
	/// </summary>
	public List<Transform> printFields = new List<Transform>();
	public static string email_Address_Input = string.Empty;


	/// <summary>
	/// Print request sent to the server as XML under a print root. The bool toggles are XmlIgnore,
	/// so they only steer the local scene changes and object gathering and are never serialized.
	/// </summary>
	[System.Serializable]
	[XmlRoot("print")]
	public class PrintSettings
	{
		[XmlElement("unit")] public string currentMeasurementUnit;
		[XmlIgnore] public bool showGrid;
		[XmlIgnore] public bool printFloorTextures;
		[XmlIgnore] public bool printAnnotations;
		[XmlIgnore] public bool printOnScreenNotes;
		[XmlIgnore] public bool printOffScreenNotes;
		[XmlIgnore] public bool showPillar;
		[XmlIgnore] public bool printProductList;
		[XmlIgnore] public bool backscanIsActive;
		[XmlIgnore] public bool backscanBubbleIsActive;
		[XmlElement("paper_size")] public string paperSize;
		[XmlElement("paper_scale")] public string paperScale;
		[XmlElement("paper_orientation")] public string paperOrientation;
		[XmlElement("image_width")] public int image_width;
		[XmlElement("image_height")] public int image_height;
		[XmlElement("plan_id")] public int currentPlanId;
		[XmlElement("plan_title")] public string planTitle;
		[XmlElement("client_name")] public string clientName;
		[XmlElement("site_address")] public string siteAdress;
		[XmlElement("designer_name")] public string designerName;
		[XmlElement("plan_number")] public string planNumber;
		[XmlElement("pages")] public string pages;
		[XmlElement("checked_by")] public string checkedBy;
		[XmlElement("approved_by")] public string approvedBy;
		[XmlElement("revision")] public string revision;
		/// <summary>
		/// Serialized as a products element holding one id element per included product.
		/// </summary>
		[XmlArrayAttribute("products")] [XmlArrayItem("id", typeof(int))] public List<int> productIds;
		/// <summary>
		/// Serialized as an offscreenNotes element with one offscreenNote child per note; it stays
		/// empty unless the off-screen notes toggle was on.
		/// </summary>
		[XmlArrayAttribute("offscreenNotes")] [XmlArrayItem("offscreenNote", typeof(OffScreenNote))] public List<OffScreenNote> offScreenNotes;
	}

	/// <summary>
	/// One off-screen note, stored as its number label and its text, both trimmed from the note's
	/// child text meshes.
	/// </summary>
	[System.Serializable]
	public class OffScreenNote
	{
		[XmlElement("note_id")] public string noteId;
		[XmlElement("note_text")] public string noteText;
	}

	/// <summary>
	/// Order matters: the paper size table and popup element map must exist before any print
	/// handler runs, and SendasImage at the end resets the email radio buttons to image.
	/// </summary>
	void Start()
	{
		// Camera objects are gathered once, by tag; objects tagged later are not reached by the
		// show and hide helpers, which all walk this array.
		cameraObjects = GameObject.FindGameObjectsWithTag( "CameraTag" );
      foreach (GameObject child in cameraObjects)
      {
        child.SetActive(false);
      }
        displayScreenShotImage.gameObject.SetActive(false);
        closeScreenShotButtonUI.gameObject.SetActive(false);
        Cam1 = gameObject.GetComponent<Camera> ();
		// Looks up the object named mainCamera for its dropDown script, whose button prefab, label
		// prefab and layout anchors the share menu reuses.
		dropguiContainer = (UnityEngine.GameObject)GameObject.Find ("mainCamera");

		DropDownScript = dropguiContainer.GetComponent<dropDown> ();
		ShareMenuList.Add("Share Via Email");
		ShareMenuList.Add ("Share Via Facebook");
		ShareMenuList.Add ("Print");
		buttonPrefab = DropDownScript.ProductButtonPrefab;
		// captureDis has not been set yet at this point, so the rect starts at x 0.
		pos = new Rect ((captureDis / 2), 80, 200, 25);
		SendAsStr="image";
		emailWindow.SetActive(false);
		ifshareActive = false;
		InitializePaperWidthList ();
		InitializePrintPopupElements ();
		SendasImage();
	}

	/// <summary>
	/// Fills both units for each paper size; a second call throws because Dictionary.Add rejects
	/// the repeated A3 and A4 keys.
	/// </summary>
	public void InitializePaperWidthList()
	{
		// sizes are maximum possible sizes of page
		PaperWidth A3 = new PaperWidth ();
		// Width is the short side and height the long side in both units; GetCurrentPaperWidth and
		// GetSize swap them for landscape.
		A3.SetSize ("mm", 297f, 420f);
		A3.SetSize ("in", 11.7f, 16.5f);
		paperWidthList.Add ("A3", A3);
		PaperWidth A4 = new PaperWidth ();
		A4.SetSize ("mm", 210f, 297f);
		A4.SetSize ("in", 8.3f, 11.7f);
		paperWidthList.Add ("A4", A4);
	}

	/// <summary>
	/// Finds popup controls by fixed child paths under go_printerPopup; a renamed child stores null
	/// here and fails later when its component is read.
	/// </summary>
	void InitializePrintPopupElements()
    {
		Transform tempTransform;
		tempTransform = go_printerPopup.transform.Find ("DropDownsContainer/Paper_Size_DropDown");
		printPopupElements.Add ("drpSize", tempTransform);
		tempTransform = go_printerPopup.transform.Find ("DropDownsContainer/Scale_DropDown_Inch");
		printPopupElements.Add ("drpScaleInch", tempTransform);
		tempTransform = go_printerPopup.transform.Find ("DropDownsContainer/Scale_DropDown_MM");
		printPopupElements.Add ("drpScaleMM", tempTransform);
		tempTransform = go_printerPopup.transform.Find ("DropDownsContainer/Paper_Orientation_DropDown");
		printPopupElements.Add ("drpOrientation", tempTransform);
		tempTransform = go_printerPopup.transform.Find ("CheckBoxesContainer/FirstColumnCheckBoxes/PrintProductList");
		printPopupElements.Add ("tglProductList", tempTransform);
		tempTransform = go_printerPopup.transform.Find ("CheckBoxesContainer/FirstColumnCheckBoxes/PrintAnnotations");
		printPopupElements.Add ("tglAnnotations", tempTransform);
		tempTransform = go_printerPopup.transform.Find ("CheckBoxesContainer/FirstColumnCheckBoxes/ShowGrid");
		printPopupElements.Add ("tglShowGrid", tempTransform);
		tempTransform = go_printerPopup.transform.Find ("CheckBoxesContainer/SecondColumnCheckBoxes/PrintFloorTextures");
		printPopupElements.Add ("tglFloorTextures", tempTransform);
		tempTransform = go_printerPopup.transform.Find ("CheckBoxesContainer/SecondColumnCheckBoxes/PrintOnScreenNotes");
		printPopupElements.Add ("tglOnScreenNotes", tempTransform);
		tempTransform = go_printerPopup.transform.Find ("CheckBoxesContainer/SecondColumnCheckBoxes/PrintOffScreenNotes");
		printPopupElements.Add ("tglOffScreenNotes", tempTransform);


		tempTransform = go_printerPopup.transform.Find ("ImageSpritesContainer/PaperSize");
		printPopupElements.Add ("sptPaperSize", tempTransform);

		// The nine text fields come from printFields by position rather than by path, so
		// reordering that list changes which value lands in which XML element.
		tempTransform = printFields [0];
		printPopupElements.Add ("plan_Title", tempTransform);

		tempTransform = printFields [1];
		printPopupElements.Add ("client_Name", tempTransform);

		tempTransform = printFields [2];
		printPopupElements.Add ("site_Address", tempTransform);

		tempTransform = printFields [3];
		printPopupElements.Add ("designer_Name", tempTransform);

		tempTransform = printFields [4];
		printPopupElements.Add ("plan_Number", tempTransform);

		tempTransform = printFields [5];
		printPopupElements.Add ("pages", tempTransform);

		tempTransform = printFields [6];
		printPopupElements.Add ("checked_By", tempTransform);

		tempTransform = printFields [7];
		printPopupElements.Add ("approved_By", tempTransform);

		tempTransform = printFields [8];
		printPopupElements.Add ("revision", tempTransform);
	}
	
	/// <summary>
	/// Besides hiding the camera objects, it tears down the share buttons and screenshot views
	/// through RemoveShareMenu.
	/// </summary>
	public void HideCameraTools ()
	{	
		ifShareMenuOn=false;	
		RemoveShareMenu ();
		// The flag is cleared inside the loop, so with no camera objects it keeps its previous
		// value.
		if (cameraObjects.Length>0) {
			foreach (GameObject child in cameraObjects) {
				child.SetActive(false);
				ifcameraObjectsActive = false;
			}
		}
	}
	
	/// <summary>
	/// Shows every tagged camera object and sets ifcameraObjectsActive; with none gathered, nothing
	/// changes.
	/// </summary>
	public void ShowCameraTools ()
	{
		if (cameraObjects.Length>0) {
			Debug.Log ("-------camera objects : "+cameraObjects.Length);
			foreach (GameObject child in cameraObjects) {
				child.SetActive(true);
				ifcameraObjectsActive = true;
			}
		}
	}
	
	/// <summary>
	/// Resets the screenshot material and tk2d sprite to a fresh 1x1 texture, shows the sprite and
	/// its background, hides the camera objects and moves the close button to the sprite's top
	/// edge.
	/// </summary>
	public void screenToPlane()
    {
		Texture2D texturetmp = new Texture2D (1, 1);	
		screenPlaneObj.SetActive (true);
		screenshotMat.mainTexture = texturetmp;
		// Point filtering is set on the material texture so it is sampled without smoothing.
		screenshotMat.mainTexture.filterMode = FilterMode.Point;
		screenShotSprite.gameObject.SetActive (true);
		screenShotBg.gameObject.SetActive (true);
		screenShotSprite.texture = texturetmp;
		ConfigStatics.PrintIt ("clicker", Screen.height);
		// Fixed pixels per meter for the tk2d sprite; ForceBuild is called after the texture and
		// size change so the sprite takes them on.
		screenShotSprite.spriteCollectionSize.pixelsPerMeter = 135.7f;
		screenShotSprite.ForceBuild ();

		foreach( GameObject child in cameraObjects)
		{
			child.SetActive(false);
		}

		// Top edge is bounds center y plus extents y; for example center 2 and extents 1.5 put the
		// button at y 3.5, while x follows the sprite and z stays the button's own.
		closeScreenShotButton.transform.position = new Vector3 (screenShotSprite.transform.position.x, screenShotSprite.GetComponent<Renderer>().bounds.center.y + screenShotSprite.GetComponent<Renderer>().bounds.extents.y, closeScreenShotButton.transform.position.z);
		
	}

	public void CloseScreenShot()
	{
	}

	/// <summary>
	/// Shows the popup half a second after being started; callers start it with StartCoroutine and
	/// never wait for it, and TextSizeChange refits the message afterwards.
	/// </summary>
	public IEnumerator ShowResponsePopup(string incomingResponse)
	{
		ConfigStatics.PrintIt ("clicker", "creating response popup");
		print ("Showing response popup");
		yield return new WaitForSeconds (0.5f);
		responsePopupGo.SetActive (true);
		responseTextMesh.text = incomingResponse;
		responseTextMesh.GetComponent<TextSizeChange> ().updateText ();
	}

	/// <summary>
	/// Shows the sprite, background and close button only when the sprite already has a texture.
	/// </summary>
	void ShowSnappedScreenShot()
    {
		if (screenShotSprite.texture != null) {
			screenShotSprite.gameObject.SetActive (true);
			screenShotBg.gameObject.SetActive (true);
			closeScreenShotButton.SetActive (true);
		}
	}

	public void CloseRespopnsePopup()
	{
		responsePopupGo.SetActive (false);
	}

	/// <summary>
	/// Sets every camera object to the requested state and keeps ifcameraObjectsActive in step,
	/// even when the array is empty.
	/// </summary>
	void ToggleCameraPointers (bool show)
	{
		if (!show) {
			ifcameraObjectsActive = false;
			foreach (GameObject child in cameraObjects) {
				child.SetActive(false);
			}
		}
		else {
			foreach (GameObject child in cameraObjects) {
				child.SetActive(true);
			}
			ifcameraObjectsActive = true;
		}
	}
	
	/// <summary>
	/// Destroys the shared capture texture held in texture1.
	/// </summary>
	private void Discard ()
	{
		Destroy (texture1);

		ConfigStatics.PrintIt("clicker",System.DateTime.Now);
	}

	
	/// <summary>
	/// Capture pipeline: hides helper layers and pointers, adjusts dimension and pillar visibility
	/// in 2D, waits for the frame to end, then renders 1920x1080 through ScreenShotCamera posed
	/// like the active view. After restoring the scene it encodes the image to PNG in bytes and
	/// shows it in the UI image for the save and share actions.
	/// </summary>
	private IEnumerator ScreenshotEncode ()
	{
		Vector3 screenUplefttarPos= Cam1.WorldToScreenPoint(captureTargetUpleft.transform.position);
		Vector3 screenUpRighttarPos= Cam1.WorldToScreenPoint(captureTargetUpRight.transform.position);
		Vector3 screenExtremeRighttarPos= Cam1.WorldToScreenPoint(captureTargetExtremeRight.transform.position);
		
		// Screen distances between the capture targets; for example targets at screen x 300 and
		// 1500 give captureDis 1200.
		captureDis=screenUpRighttarPos.x-screenUplefttarPos.x;
		
		float captureExtremeDis=screenExtremeRighttarPos.x-screenUpRighttarPos.x;
		
		// AND-ing with HideCulMask clears every layer not in that mask; the restore later ORs
		// ShowCulMask back in, so layers missing from ShowCulMask stay hidden.
		ThisCamera.cullingMask &= HideCulMask;
		
        ToggleCameraPointers(false);
		
		// Wall dimensions are hidden and room dimensions refreshed only in 2D mode with at least
		// one room; pillars are hidden when printing pillars is switched off.
		if (DrawLine76.currentCameraMode=="2D") {
			if(SettingsMenu.dimensionsOn && CreateWallPillar.Rooms.Count > 0)
			{
				foreach (Wall wall in CreateWallPillar.GetAllWalls())
				{
					wall.ShowDimension(false);
				}

				foreach (Room room in CreateWallPillar.Rooms) {
					room.ShowHideRoomDimensions(room.showDimension, true);
				}
			}
			if(!SettingsMenu.printPillarOn)
			{
				foreach(Pillar p in CreateWallPillar.PillarsMaster.Values)
				{
					p.ShowHidePillar(SettingsMenu.printPillarOn);
				}
			}
		}
		// ReadPixels reads the current render target, so the capture waits until rendering of this
		// frame has finished.
		yield return new WaitForEndOfFrame ();
		
		Vector3 Left_P = Cam1.WorldToScreenPoint (left_Panel_Right.transform.position - left_Panel_Left.transform.position);

		texture1 = new Texture2D (Screen.width - ((int)screenUplefttarPos.x + (int)captureExtremeDis) + 50, Screen.height, TextureFormat.RGB24, false);
		texture1.ReadPixels (new Rect (screenUplefttarPos.x,0, Screen.width, Screen.height), 0, 0);
		texture1.Apply ();

		// The capture camera copies position, rotation and orthographic size from the main global
		// camera, rendering orthographic in 2D and build modes.
		ScreenShotCamera.gameObject.SetActive(true);
		if (DrawLine76.currentCameraMode == "2D" || DrawLine76.currentCameraMode == "build") {
			ScreenShotCamera.orthographic = true;
		}
		ScreenShotCamera.transform.position = mousePointer.newGlobalCam.transform.position;
		ScreenShotCamera.transform.eulerAngles = mousePointer.newGlobalCam.transform.eulerAngles;
		ScreenShotCamera.orthographicSize = mousePointer.newGlobalCam.orthographicSize;

		// When the walkthrough controller is active, its child camera's pose and field of view
		// override the values above and perspective is used.
		if (this.GetComponent<switchCamera> ().walktroughFpscntr.activeSelf) {
			ScreenShotCamera.orthographic = false;
			Camera walkthroughCam = this.GetComponent<switchCamera> ().walktroughFpscntr.GetComponentInChildren<Camera> ();
			ScreenShotCamera.transform.position = walkthroughCam.transform.position;
			ScreenShotCamera.transform.eulerAngles = walkthroughCam.transform.eulerAngles;
			ScreenShotCamera.orthographicSize = walkthroughCam.orthographicSize;
			ScreenShotCamera.fieldOfView = walkthroughCam.fieldOfView;
		}

		// TakeHdScreenshot renders a fixed 1920x1080 image that replaces texture1.
		texture1 = scrrenRecoderScript.TakeHdScreenshot(1920, 1080 );
		texture1.Apply ();


        // Pointers, helper layers and the capture camera are restored before the 2D objects are
        // shown again.
        ToggleCameraPointers(true);
		ThisCamera.cullingMask |= (ShowCulMask);
		ScreenShotCamera.gameObject.SetActive(false);
		
		// Wall dimensions and pillars are restored in both 2D and build modes.
		if (DrawLine76.currentCameraMode == "2D" || DrawLine76.currentCameraMode == "build") {
			if (SettingsMenu.dimensionsOn && CreateWallPillar.Rooms.Count > 0) {
				foreach (Wall wall in CreateWallPillar.GetAllWalls ()) {
					wall.ShowDimension (true);
				}
			}
			if (!SettingsMenu.printPillarOn) {
				foreach (Pillar p in CreateWallPillar.PillarsMaster.Values) {
					p.ShowHidePillar (true);
				}
			}
		}



		screenToPlane ();
        // One frame passes before encoding; bytes then holds the PNG read by SaveSnapshotApi, the
        // email request and the upload coroutines.
        yield return 0;
        bytes = texture1.EncodeToPNG();
       
        testTexture = texture1;
        count++;
        displayScreenShotImage.gameObject.SetActive(true);
		closeScreenShotButtonUI.gameObject.SetActive (true);
        // Wraps the whole texture in a sprite pivoted at its center with 100 pixels per unit for
        // the UI image.
        newTextureSprite = Sprite.Create(testTexture, new Rect(0, 0, testTexture.width, testTexture.height), new Vector2(0.5f, 0.5f), 100.0f);
        displayScreenShotImage.sprite =newTextureSprite;



    }

    /// <summary>
    /// Checks for an empty name first, then for a missing capture, and only then closes the name
    /// popup and uploads; each failure shows a message and leaves the popup open.
    /// </summary>
    public void SaveSnapshotApi()
    {
        if (pictureName.text == string.Empty)
        {
            StartCoroutine(ShowResponsePopup("Please enter name of the screenshot"));
        }
        else if (bytes == null)
        {
            StartCoroutine(ShowResponsePopup("No snapshot taken"));
        }
        else
        {
            saveScreenShotImagePopup.SetActive(false);
            StartCoroutine(CallSaveSnapshotApi());
        }
    }

    /// <summary>
    /// Uploads bytes with the title and design id while the loading screen is up, then shows the
    /// server message or, failing that, the request error.
    /// </summary>
    IEnumerator CallSaveSnapshotApi()
    {
        string filename = "untitled";
        if (pictureName.text != null || pictureName.text == string.Empty)
        {
            filename = pictureName.text;
        }
        GetComponent<LoadScene>().ShowLoadingScreen(true);
        WWWForm form = new WWWForm();
        form.AddField("title", filename);
        form.AddField("design_id", LoadScene.currentDesign.designId.ToString());
        // Example: name kitchen, design 42 at 14:05:09 gives kitchen42-4214-05-09.png.
        save_Address = filename + LoadScene.currentDesign.designId.ToString() + "-" + LoadScene.currentDesign.designId.ToString() + System.DateTime.Now.ToString("HH") + "-" + System.DateTime.Now.ToString("mm") + "-" + System.DateTime.Now.ToString("ss") + ".png";
        form.AddBinaryData("file", bytes, save_Address, "image/png");
        UnityWebRequest w = UnityWebRequest.Post(ConfigStatics.serverIP + "webservice2/savesnapshot?post=", form);
        w.chunkedTransfer = false;
        yield return w.SendWebRequest();
        ConfigStatics.PrintIt("clicker", w.downloadHandler.text);
        // A body that is not valid response XML leaves iXML null; then the request error is shown
        // if there is one, and with neither nothing is shown.
        XmlSerializer serializer = new XmlSerializer(typeof(ApisXML.Response));
        ApisXML.Response iXML = null;
        try
        {
            iXML = (ApisXML.Response)serializer.Deserialize(XmlReader.Create(new StringReader(w.downloadHandler.text)));
        }
        catch (Exception)
        {
        }
        ConfigStatics.PrintIt(w.downloadHandler.text);
        GetComponent<LoadScene>().ShowLoadingScreen(false);
        if (iXML != null)
        {
            StartCoroutine(ShowResponsePopup(iXML.message));
        }
        else if (w.error != null)
        {
            StartCoroutine(ShowResponsePopup(w.error));
        }
    }


    /// <summary>
    /// Hides the left panels and camera button and opens the capture canvas; CanceClickPicture
    /// reverses each of these steps.
    /// </summary>
    public void OnClick()
    {
        LeftScreenItems.SetActive(false);
        LeftScreenItemsAnchor.SetActive(false);
        ClickPictureCanvasObj.gameObject.SetActive(true);
        cameraClick.SetActive(false);
        screenShotBg.gameObject.SetActive(true);
    }

    /// <summary>
    /// Opens the name popup and hides the UI close button so the preview cannot be closed while
    /// naming.
    /// </summary>
    public void DisplaySaveScreenshotPopup()
    {
        saveScreenShotImagePopup.SetActive(true);
        closeScreenShotButtonUI.gameObject.SetActive(false);
    }

    public void SaveScreenShotUi()
    {
        SaveSnapshotApi();
    }

    /// <summary>
    /// Restores the left panels and camera button and hides the capture canvas, preview image,
    /// close button and background.
    /// </summary>
    public void CanceClickPicture()
    {
        print("cancel print");
        LeftScreenItems.SetActive(true);
        LeftScreenItemsAnchor.SetActive(true);
        ClickPictureCanvasObj.gameObject.SetActive(false);
        cameraClick.SetActive(true);
        displayScreenShotImage.gameObject.SetActive(false);
        closeScreenShotButtonUI.gameObject.SetActive(false);
        screenShotBg.gameObject.SetActive(false);
    }

    public void CancelPictureSave()
    {
        saveScreenShotImagePopup.SetActive(false);
    }

    /// <summary>
    /// The name popup opens at once while the capture coroutine runs; CheckFullScreen always
    /// returns true, so the capture always starts and ifScreenTaken is set before it finishes.
    /// </summary>
    public void ClickPicture()
    {
		bool fullscreen=CheckFullScreen ();
        DisplaySaveScreenshotPopup();
		if (fullscreen) {
            StartCoroutine(ScreenshotEncode());
			ifScreenTaken = true;
		}
    }


    /// <summary>
    /// Hides the preview and uploads bytes under a time-based name, then reports completion to the
    /// hosting page through ExternalCall without checking the response.
    /// </summary>
    IEnumerator save()

	{
		displayScreenShotImage.gameObject.SetActive(false);
		closeScreenShotButtonUI.gameObject.SetActive(false);
		WWWForm form = new WWWForm ();
		// Name follows a prefix plus HH-mm-ss.png, so two uploads within the same second share a
		// name.
		save_Address= "selvito-"+System.DateTime.Now.ToString ("HH") + "-" + System.DateTime.Now.ToString ("mm") + "-" + System.DateTime.Now.ToString ("ss") + ".png";
		
		form.AddBinaryData ("file",bytes, save_Address, "image/png");
		UnityWebRequest w = UnityWebRequest.Post(ConfigStatics.serverIP+"images/design_image/save_player_data.php?post", form);
		w.chunkedTransfer = false;
		yield return w.SendWebRequest();		
		Application.ExternalCall ("debug","Finished Uploading Screenshot");
	}

	/// <summary>
	/// Shows the camera objects and builds one button per ShareMenuList label under the dropdown's
	/// scroll content, each sending getButtonName when pressed.
	/// </summary>
	private void createScreenShotMenu ()
	{
		
		ifshareActive = true;
		if (!ifcameraObjectsActive) {
			foreach (GameObject child in cameraObjects) {
				child.SetActive(true);
				ifcameraObjectsActive = true;
			}
		}
		spriteInstance.SetActive(true);
		DropDownScript.buttonPlaceWorld = DropDownScript.ShareButton.transform.position;
		DropDownScript.TextMeshPlaceWorld = DropDownScript.ShareText.transform.position;
		
		if (CreatedShareButton.Count < 1) {
			for (int i = 0; i < ShareMenuList.Count; i++) {
				// Buttons stack downward by half a unit per index, so the third label at index 2
				// sits one unit below the share button; labels sit 0.4 to the right.
				DropDownScript.ydistance = -0.5f * i;
				tk2dUIItem newbutton = (tk2dUIItem)Instantiate (DropDownScript.ProductButtonPrefab, 
				                                                new Vector3 (DropDownScript.buttonPlaceWorld.x, DropDownScript.buttonPlaceWorld.y + DropDownScript.ydistance, DropDownScript.buttonPlaceWorld.z), 
				                                                Quaternion.identity);
				tk2dTextMesh tmpTextmesh = (tk2dTextMesh)Instantiate (DropDownScript.buttonLable, new Vector3 (DropDownScript.TextMeshPlaceWorld.x + 0.4f, DropDownScript.TextMeshPlaceWorld.y + DropDownScript.ydistance, DropDownScript.TextMeshPlaceWorld.z), Quaternion.identity);
				tmpTextmesh.text = ShareMenuList [i].ToString ();
				tmpTextmesh.transform.parent = newbutton.transform;
				newbutton.transform.parent = DropDownScript.scrollContent.transform;
				newbutton.SendMessageOnDownMethodName = "getButtonName";
				CreatedShareButton.Add (newbutton);
			}
		}
	}

	/// <summary>
	/// Destroys every created share button and empties the list so createScreenShotMenu can build
	/// them again, then hides the sprite instance and all screenshot views.
	/// </summary>
	public void RemoveShareMenu ()
	{
		ifshareActive = false;
		if (CreatedShareButton.Count > 0) {
			for (int i=0; i<CreatedShareButton.Count; i++) {
				tk2dUIItem tmpButton = (tk2dUIItem)CreatedShareButton [i];
				Destroy (tmpButton.gameObject);
			}
			
			CreatedShareButton.Clear ();
		}
		spriteInstance.SetActive (false);
        screenPlaneObj.SetActive(false);
		screenShotSprite.gameObject.SetActive(false);
		screenShotBg.gameObject.SetActive (false);
	}

	/// <summary>
	/// Hides both the tk2d screenshot views and the UI preview, and restores the left panels.
	/// </summary>
	public void HideScreenShotImage()
	{
		screenShotSprite.gameObject.SetActive(false);
		screenShotBg.gameObject.SetActive (false);
		closeScreenShotButton.SetActive (false);
		print("hide print");
		LeftScreenItems.SetActive(true);
		LeftScreenItemsAnchor.SetActive(true);
		ClickPictureCanvasObj.gameObject.SetActive(false);
		closeScreenShotButtonUI.gameObject.SetActive(false);
		displayScreenShotImage.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Shows the save, discard, mail and share buttons and hides the camera button; Button_Disabler
	/// does the exact reverse.
	/// </summary>
	private void Button_Enabler ()
	{
		save_Button.SetActive (true);
		
		discard_Button.SetActive (true);
		
		mail_button.SetActive (true);
		
		camera_Button.SetActive (false);
		
		fb_Button.SetActive (true);
		
	}
	
	private void Button_Disabler ()
	{
		save_Button.SetActive (false);
		
		discard_Button.SetActive (false);
		
		mail_button.SetActive (false);
		
		fb_Button.SetActive (false);
		
		camera_Button.SetActive (true);
		
	}
	
	/// <summary>
	/// Opens the email window only after a capture has been taken; otherwise a message reports that
	/// no screenshot exists.
	/// </summary>
	private void mail ()
	{
		if (ifScreenTaken) {
			ifemail = true;
			foreach (GameObject child in cameraObjects) {
				child.SetActive (false);
				ifcameraObjectsActive = false;
				emailWindow.SetActive (true);
			}
		} else {
			StartCoroutine (ShowResponsePopup ("No ScreenShot Taken"));
		}
	}
	
	private void CloseEmailDesignAsPopup ()
	{
		emailWindow.SetActive (false);
	}
	
	/// <summary>
	/// StartCoroutine runs save() up to its first yield straight away, so save_Address already
	/// holds the new name when the link is built; the upload continues alongside the share post.
	/// </summary>
	private IEnumerator fb ()

	{
		ConfigStatics.PrintIt ("clicker", "fb called");
		if (ifScreenTaken) {
			StartCoroutine (save ());
			string image_Link = ConfigStatics.serverIP + "media/player/test/" + save_Address;
			WWWForm fb_form = new WWWForm ();
			fb_form.AddField ("link", image_Link);
			fb_form.AddField ("message", "My Selvito Plan");
			UnityWebRequest w3 = UnityWebRequest.Post (ConfigStatics.serverIP + "media/player/index.html", fb_form);
			w3.chunkedTransfer = false;
			yield return w3.SendWebRequest();		
			
			// The page-side postToFeed function receives the image link once the share form has
			// been posted.
			Application.ExternalCall ("postToFeed", image_Link);
		} else {
			StartCoroutine (ShowResponsePopup (" No Screenshot Taken.Please take a screenshot to share."));
			yield return null;
		}
	}
	
	void SendEmail ()
	{
		mail ();
	}

	void ShareFb ()

	{
		StartCoroutine (fb ());
	}

	/// <summary>
	/// Dispatches on the button label; the strings must match ShareMenuList exactly, and an unknown
	/// label does nothing.
	/// </summary>
	public void getButtonName (string whichButton)
	{
		ConfigStatics.PrintIt("clicker",whichButton);
		if (whichButton == "Share Via Email") {
			this.SendEmail ();
			ConfigStatics.PrintIt("clicker","which is EMail ");
		} else if (whichButton == "Share Via Facebook") {
			if (ifScreenTaken) {
				ShareFb ();
			} else {
				StartCoroutine (ShowResponsePopup (" No Screenshot Taken.Please take a screenshot to share."));
			}
		} else if (whichButton == "Print") {
			StartCoroutine (PrintSetting_Popup ());
		}
	}

	/// <summary>
	/// Posts the target address, format, user id and the current PNG, then shows the server message
	/// or request error with the loading screen hidden.
	/// </summary>
	IEnumerator ShareSnapshotByEmail (string toMailId, string SendAs)					
	{
		GetComponent<LoadScene>().ShowLoadingScreen(true);
		WWWForm mail_Form = new WWWForm ();
		mail_Form.AddField ("email", toMailId);
		mail_Form.AddField ("sendas", SendAs.ToLower());
		mail_Form.AddField ("user_id", ConfigStatics.user_id);
		
		save_Address="jdahsjhasd"+System.DateTime.Now.ToString ("HH") + "-" + System.DateTime.Now.ToString ("mm") + "-" + System.DateTime.Now.ToString ("ss") + ".png";
		mail_Form.AddBinaryData("file",bytes, save_Address, "image/png");
		ConfigStatics.PrintIt(SendAs);
		UnityWebRequest www = UnityWebRequest.Post (ConfigStatics.serverIP+"webservice2/ShareSnapshotByMail", mail_Form);
		www.chunkedTransfer = false;
		yield return www.SendWebRequest();
		XmlSerializer serializer = new XmlSerializer (typeof(ApisXML.Response));
		ApisXML.Response iXML = null;
		try
		{
			iXML = (ApisXML.Response)serializer.Deserialize (XmlReader.Create (new StringReader (www.downloadHandler.text)));
		}
		catch (Exception)
		{
		}
		// The email window closes only on a parsed successful result; a failure or an unparsable
		// reply leaves it open.
		if (iXML != null && iXML.result)
		{
			CloseEmailDesignAsPopup ();
		}
		ConfigStatics.PrintIt( www.downloadHandler.text );
		GetComponent<LoadScene>().ShowLoadingScreen(false);
		if (iXML != null)
		{
			StartCoroutine (ShowResponsePopup (iXML.message));
		}
		else if (www.error != null)
		{
			StartCoroutine (ShowResponsePopup (www.error));
		}
	}

	/// <summary>
	/// Marks the image radio sprite as selected and the PDF one as cleared; SendAsPdf does the
	/// opposite.
	/// </summary>
	void SendasImage ()

	{
		imageRadioSprite.SetSprite ("selct");
		pdfradioSpritte.SetSprite ("selct_nill");
		SendAsStr="image";
	}

	void SendAsPdf ()
	{
		pdfradioSpritte.SetSprite ("selct");
		imageRadioSprite.SetSprite ("selct_nill");
		SendAsStr="pdf";
	}
	
	/// <summary>
	/// Sends the typed address with the current format; the value is also kept in inputStr.
	/// </summary>
	void SubmitShareSnapshot ()
	{
		inputStr = textinput.Text;
		StartCoroutine (ShareSnapshotByEmail (inputStr, SendAsStr));
	}
	
	/// <summary>
	/// Hides both share popups right after starting the request; the coroutine keeps running and
	/// later reads shareDesignTextField again for the invite prompt.
	/// </summary>
	void SubmitShareDesign ()
	{
		if (shareDesignTextField.Text != null) {
			inputStr = shareDesignTextField.Text;
			StartCoroutine (ShareDesignSelvitoUser (inputStr));
		}
		Cancel ();
	}
	
	/// <summary>
	/// Closes the email window and the other-users popup and clears the email flag.
	/// </summary>
	void Cancel ()
	{
		ifemail = false;
		emailWindow.SetActive (false);
		otherUsersPopupGO.SetActive (false);
	}
	
	void ToggleShareMenu()
    {
		ifShareMenuOn = true;
	}

	/// <summary>
	/// Swaps the main menu for the share menu, closes the settings menu and hides the items listed
	/// in hideItemsOnSnapshotMenu.
	/// </summary>
	void ShowShareMenu ()
	{
		mainMenuScrollContentGo.SetActive (false);
		shareMenu.SetActive (true);
		ifshareActive = true;
		mousePointer.guiCamera.GetComponent<SettingsMenu> ().HideSettingsMenu ();
		ShowItemsForSnapshotMenu (false);
	}

	/// <summary>
	/// Sets every listed item to the same state; an empty list changes nothing.
	/// </summary>
	void ShowItemsForSnapshotMenu (bool show)
	{
		for (int i = 0; i < hideItemsOnSnapshotMenu.Count; i++) {
			hideItemsOnSnapshotMenu [i].SetActive (show);
		}
	}
	
	/// <summary>
	/// Brings back the main menu, hides the share menu and camera objects, and shows the listed
	/// items again.
	/// </summary>
	public void HideShareMenu ()
	{
		mainMenuScrollContentGo.SetActive (true);
		shareMenu.SetActive (false);
		ifshareActive = true;
		foreach (GameObject child in cameraObjects) {
			child.SetActive(false);
			ifcameraObjectsActive = false;
		}
		ShowItemsForSnapshotMenu (true);
	}

	public void HideShareMenuToStructure()
	{
		mainStructureCommonFunctSrpt.changeSpriteTexture (mainStructureCommonFunctSrpt.GetComponent<tk2dUIItem> ());
	}
	
	public void ShareDesignOtherUsers ()
	{
		otherUsersPopupGO.SetActive (true);
	}

	/// <summary>
	/// Network or HTTP errors show the error and stop early. Otherwise the reply is echoed to
	/// dummyText and parsed; a false result opens the invite prompt for the typed address, and a
	/// true one shows the server message.
	/// </summary>
	IEnumerator ShareDesignSelvitoUser (string email)
	{
		GetComponent<LoadScene>().ShowLoadingScreen(true);
		WWWForm form = new WWWForm ();
		form.AddField ("design_id", LoadScene.currentDesign.designId);
		form.AddField ("email", email);
		form.AddField ("user_id", ConfigStatics.user_id);
		UnityWebRequest www1 = UnityWebRequest.Post (ConfigStatics.serverIP+"webservice2/sharedesign", form);
		www1.chunkedTransfer = false;
		yield return www1.SendWebRequest();
		if (www1.isNetworkError || www1.isHttpError) {
			GetComponent<LoadScene>().ShowLoadingScreen(false);
			StartCoroutine (ShowResponsePopup (www1.error));
			yield break;
		}
		print (www1.downloadHandler.text);
		ConfigStatics.PrintIt("clicker",www1.downloadHandler.text);
		ShowMessage(www1.downloadHandler.text);
		XmlSerializer serializer = new XmlSerializer (typeof(ApisXML.Response));
		ApisXML.Response iXML = (ApisXML.Response)serializer.Deserialize (XmlReader.Create (new StringReader (www1.downloadHandler.text)));
		if (!iXML.result)
		{
			if(iXML.mail != null || iXML.mail != string.Empty)
			{
				ShowInvitePopup ();
			}
			else
			{
				ShowMessage (iXML.message);
			}
		}
		else {
			StartCoroutine (ShowResponsePopup (iXML.message));
		}
        ConfigStatics.PrintIt(iXML.message);
        GetComponent<LoadScene>().ShowLoadingScreen(false);
	}

	/// <summary>
	/// Null messages are ignored, leaving dummyText unchanged.
	/// </summary>
	private void ShowMessage (string messsage)
	{
		if (messsage != null) {
			dummyText.text = messsage;
		}
	}

	/// <summary>
	/// Builds the invite question from the address still held in shareDesignTextField and refits
	/// the prompt text.
	/// </summary>
	private void ShowInvitePopup()
	{
		string tmpStr = "User Not Found. Do you want to send an invite to : "+shareDesignTextField.Text+" ?";
		inviteUserPromptTextmesh.text = tmpStr;
		inviteUserPromptTextmesh.GetComponent<TextSizeChange> ().updateText ();
		inviteOtherPopupGO.SetActive (true);
	}

	/// <summary>
	/// Posts the address with the user id and shows the parsed server message.
	/// </summary>
	IEnumerator InviteUserAapi (string email)
	{
		WWWForm form = new WWWForm ();
		form.AddField ("email", email);
		form.AddField ("user_id", ConfigStatics.user_id);
		UnityWebRequest www1 = UnityWebRequest.Post (ConfigStatics.serverIP+"webservice2/SendMailToInvite", form);
		www1.chunkedTransfer = false;
		yield return www1.SendWebRequest();
		ConfigStatics.PrintIt("clicker",www1.downloadHandler.text);
		XmlSerializer serializer = new XmlSerializer (typeof(ApisXML.Response));
		ApisXML.Response iXML = (ApisXML.Response)serializer.Deserialize (XmlReader.Create (new StringReader (www1.downloadHandler.text)));
		var xml = www1.downloadHandler.text;
		ConfigStatics.PrintIt(xml);
		StartCoroutine (ShowResponsePopup (iXML.message));
	}

	/// <summary>
	/// Starts the invite request with the typed address and closes the invite popup without waiting
	/// for the reply.
	/// </summary>
	private void submitInvitePoup ()
	{
		string mail = string.Empty;
		if (inviteUsersTextField.Text != null || inviteUsersTextField.Text != string.Empty)
		{
			mail = inviteUsersTextField.Text;
		}
		ConfigStatics.PrintIt("clicker","email  "+mail);
		StartCoroutine (InviteUserAapi(mail));
		CloseShowInvitePopup ();
	}

	private void CloseShowInvitePopup ()
	{
		inviteOtherPopupGO.SetActive (false);
	}
	
	/// <summary>
	/// CheckFullScreen always returns true, so the print popup always opens; both capture cameras
	/// are turned off either way.
	/// </summary>
	private void ShowPrinterPopup ()
	{
		bool fullscreen=CheckFullScreen ();
		if (fullscreen) {
			StartCoroutine (PrintSetting_Popup ());
		}
		ScreenShotCamera.gameObject.SetActive (false);
		ScreenCubeCamera.gameObject.SetActive (false);
	}

	/// <summary>
	/// Always returns true, so callers never take a not-full-screen path.
	/// </summary>
	private bool CheckFullScreen ()
	{
		bool status = true;
		return status;
	}

	/// <summary>
	/// Also marks full screen as on in SettingsMenu before showing the message.
	/// </summary>
	private void ShowFullScreenPopup (string msg)
	{
		fullscreenPopup.SetActive (true);
		SettingsMenu.fullScreenOn = true;
		fullScreenPopupTextMesh.text = msg;
		fullScreenPopupTextMesh.GetComponent<TextSizeChange> ().updateText ();
	}

	public void HideFullScreenPopup ()
	{
		fullscreenPopup.SetActive (false);
	}

	/// <summary>
	/// Requests full screen, closes the prompt and shows the exit button; ResetFullScreen undoes
	/// all three.
	/// </summary>
	public void SetFullScreen ()
	{
		Screen.fullScreen = true;
		HideFullScreenPopup ();
		closeFullScreenButton.SetActive (true);
	}

	public void ResetFullScreen ()
	{
		Screen.fullScreen = false;
		closeFullScreenButton.SetActive (false);
		SettingsMenu.fullScreenOn = false;
	}

   

    public void ShowPrintFieldsPopup ()
	{
		printPopupFieldsContainer.SetActive(true);
	}

	/// <summary>
	/// Closing the fields popup starts the print: it hides the popup, runs PrintDesign, then turns
	/// off the capture cameras and restores the left panels and camera tools.
	/// </summary>
	public void ClosePrintFieldsPopup ()
	{
		go_printerPopup.SetActive (false);
		PrintDesign ();
		ScreenShotCamera.gameObject.SetActive (false);
		ScreenCubeCamera.gameObject.SetActive (false);
        print("close print");
        LeftScreenItems.SetActive(true);
        LeftScreenItemsAnchor.gameObject.SetActive(true);
        HideCameraTools();
		mousePointer.gridCam.GetComponent<cameraZoom> ().screenPrintCanvas.gameObject.SetActive(false);
	}


	/// <summary>
	/// Reads the popup, frames the printable objects with the corner cubes, and only then starts
	/// the print coroutine; with nothing to print a message is shown instead.
	/// </summary>
	public void PrintDesign ()
	{
		PrintSettings currentPrintSettings = GetCurrentPrintSettings ();
		bool setCornerCubesResult = SetCornerCubePositions (currentPrintSettings);
		if (setCornerCubesResult) {
			StartCoroutine (PrintSnapshotEncode (currentPrintSettings));
		} else {
			StartCoroutine (ShowResponsePopup ("There is nothing to print..."));
		}
	}

	/// <summary>
	/// Builds a new settings object from the popup controls and scene on every call, so repeated
	/// calls return separate objects holding the same values.
	/// </summary>
	public PrintSettings GetCurrentPrintSettings ()
	{
		PrintSettings printSettings = new PrintSettings ();
		Transform settingTransform = printPopupElements ["drpSize"];
		printSettings.paperSize = settingTransform.GetComponent<tk2dUIDropDownMenu1> ().SelectedItem;

		// The scale comes from the inch dropdown only when the unit is in; any other unit reads
		// the metric dropdown.
		if (productInfopannel.measurementUnit == "in") {
			settingTransform = printPopupElements ["drpScaleInch"];
		} else {
			settingTransform = printPopupElements ["drpScaleMM"];
		}
		printSettings.paperScale = settingTransform.GetComponent<tk2dUIDropDownMenu1> ().SelectedItem;
		settingTransform = printPopupElements ["drpOrientation"];
		printSettings.paperOrientation = settingTransform.GetComponent<tk2dUIDropDownMenu1> ().SelectedItem;

		settingTransform = printPopupElements ["tglProductList"];
		printSettings.printProductList = settingTransform.GetComponent<tk2dUIToggleControl> ().IsOn;

		settingTransform = printPopupElements ["tglAnnotations"];
		printSettings.printAnnotations = settingTransform.GetComponent<tk2dUIToggleControl> ().IsOn;

		settingTransform = printPopupElements ["tglShowGrid"];
		printSettings.showGrid = settingTransform.GetComponent<tk2dUIToggleControl> ().IsOn;

		settingTransform = printPopupElements ["tglFloorTextures"];
		printSettings.printFloorTextures = settingTransform.GetComponent<tk2dUIToggleControl> ().IsOn;

		settingTransform = printPopupElements ["tglOnScreenNotes"];
		printSettings.printOnScreenNotes = settingTransform.GetComponent<tk2dUIToggleControl> ().IsOn;

		settingTransform = printPopupElements ["tglOffScreenNotes"];
		printSettings.printOffScreenNotes = settingTransform.GetComponent<tk2dUIToggleControl> ().IsOn;

		settingTransform = printPopupElements ["plan_Title"];			
		printSettings.planTitle = settingTransform.GetComponentInChildren<UnityEngine.UI.InputField> ().text;

		settingTransform = printPopupElements ["client_Name"];			
		printSettings.clientName = settingTransform.GetComponentInChildren<UnityEngine.UI.InputField> ().text;

		settingTransform = printPopupElements ["site_Address"];			
		printSettings.siteAdress = settingTransform.GetComponentInChildren<UnityEngine.UI.InputField> ().text;

		settingTransform = printPopupElements ["designer_Name"];			
		printSettings.designerName = settingTransform.GetComponentInChildren<UnityEngine.UI.InputField> ().text;

		settingTransform = printPopupElements ["plan_Number"];			
		printSettings.planNumber = settingTransform.GetComponentInChildren<UnityEngine.UI.InputField> ().text;

		settingTransform = printPopupElements ["pages"];			
		printSettings.pages = settingTransform.GetComponentInChildren<UnityEngine.UI.InputField> ().text;

		settingTransform = printPopupElements ["checked_By"];			
		printSettings.checkedBy = settingTransform.GetComponentInChildren<UnityEngine.UI.InputField> ().text;

		settingTransform = printPopupElements ["approved_By"];			
		printSettings.approvedBy = settingTransform.GetComponentInChildren<UnityEngine.UI.InputField> ().text;

		settingTransform = printPopupElements ["revision"];			
		printSettings.revision = settingTransform.GetComponentInChildren<UnityEngine.UI.InputField> ().text;

		// Pillar visibility comes from SettingsMenu, not from the popup.
		printSettings.showPillar = SettingsMenu.printPillarOn;

		createDragetitems tmpScript = ActivateTools.staticObjCreater.GetComponent<createDragetitems> ();
		printSettings.productIds = new List<int> ();
		// Accessibility items and items with no supplier are left out of the product id list.
		foreach (GameObject product in tmpScript.createdObjList) {
			weltaNor.Product thisProduct = product.GetComponent<dragSceneItems> ().thisProduct;
			if (thisProduct.shoppingCartType.Trim () == "accessibility" || thisProduct.manuf_name.Trim () == "No Supplier") {
				continue;
			}
			printSettings.productIds.Add (product.GetComponent<dragSceneItems> ().thisProduct.id);
		}

		AddNotesPopup_script addNotesPopupScript = mousePointer.gridCam.GetComponent<ActivateTools> ().notesController.GetComponent<AddNotesPopup_script> ();
		printSettings.offScreenNotes = new List<OffScreenNote> ();
		// Off-screen note text is collected only when that toggle is on; otherwise the list stays
		// empty.
		if (printSettings.printOffScreenNotes) {
			foreach (GameObject offScreenNote in addNotesPopupScript.offScreenNotes) {
				string offNoteId = offScreenNote.transform.Find ("number").GetComponent<UnityEngine.TextMesh> ().text.Trim ();
				string offNoteText = offScreenNote.transform.Find ("text").GetComponent<UnityEngine.TextMesh> ().text.Trim ();
				OffScreenNote noteObj = new OffScreenNote ();
				noteObj.noteId = offNoteId;
				noteObj.noteText = offNoteText;
				printSettings.offScreenNotes.Add (noteObj);
			}
		}
		printSettings.currentPlanId = LoadScene.currentId;
		printSettings.currentMeasurementUnit = productInfopannel.measurementUnit;
		return printSettings;
	}


	/// <summary>
	/// Takes the x and z extremes of every gathered point and moves the four corner cubes there.
	/// Example: points spanning x 0 to 12 and z 0 to 20 put cube 0 at (12,7,20), cube 1 at
	/// (12,7,0), cube 2 at (0,7,20) and cube 3 at (0,7,0). Returns false without moving anything
	/// when no object was gathered.
	/// </summary>
	private bool SetCornerCubePositions (PrintSettings currentSettings)
	{
		float minx, minz;
		minx = minz = Mathf.Infinity;

		float maxx, maxz;
		maxx = maxz = Mathf.NegativeInfinity;

		float posy = Mathf.Infinity;
		List<Vector3> positions = new List<Vector3>();
		List<GameObject> allObjsInPrint = GetAllObjectsToPrint (currentSettings, ref positions);
		// All four cubes sit at a fixed height of 7, replacing the Infinity start value.
		posy = 7;
		if (allObjsInPrint.Count == 0) {
			print ("Print fail");
			return false;
		}
		foreach (Vector3 pos in positions) {
			float posx = pos.x;
			float posz = pos.z;

			maxx = posx > maxx ? posx : maxx;
			maxz = posz > maxz ? posz : maxz;

			minx = posx < minx ? posx : minx;
			minz = posz < minz ? posz : minz;
		}
		Vector3[] arrTransforms = new Vector3[4];
		arrTransforms[0] = new Vector3(maxx, posy, maxz);
		arrTransforms[1] = new Vector3(maxx, posy, minz);
		arrTransforms[2] = new Vector3(minx, posy, maxz);
		arrTransforms[3] = new Vector3(minx, posy, minz);
		for(int i = 0; i < 4; i++)
		{
			cornerCubes[i].transform.position = arrTransforms[i];
			ConfigStatics.PrintIt ("cube : " + i + " , position : " + arrTransforms[i]);
		}

		ConfigStatics.PrintIt ("captureTargetUpleft.transform.position : " + captureTargetUpleft.transform.position);

		return true;
	}

	/// <summary>
	/// Collects printable objects and a cloud of points around them: pillars and walls always, then
	/// drawn line points and cubes, then annotations, notes and products only when their toggles
	/// are on, plus measuring lines, measuring tools and the backscan when active. The ref list is
	/// replaced with a new one, so whatever the caller passed in is dropped.
	/// </summary>
	private List<GameObject> GetAllObjectsToPrint (PrintSettings currentSettings, ref List<Vector3> positions)
	{
		List<GameObject> results = new List<GameObject> ();

		positions = new List<Vector3> ();
		foreach (Pillar pillar in CreateWallPillar.PillarsMaster.Values) {
			results.Add (pillar.gameObject);
			positions.Add (pillar.transform.position);
		}

		foreach (Wall wall in CreateWallPillar.GetAllWalls()) {
			results.Add (wall.backTexture.gameObject);
			results.Add (wall.frontTexture.gameObject);
			positions.Add (wall.backTexture.position);
			positions.Add (wall.frontTexture.position);
		}

		DrawLine76 tmpMouseScript =	mousePointer.newGlobalCam.GetComponent<DrawLine76> ();
		// Line points add positions only, with no object, so they widen the print area without
		// counting toward the object total.
		foreach(Vector3 pos in tmpMouseScript.linePointContainer)
		{
			positions.Add (pos);
		}
		print ("total walls  " + tmpMouseScript.cubeList.Count);
		for (int i = 0; i < tmpMouseScript.cubeList.Count; i++) 
		{
			print ("addding walls to print");
			GameObject go = (GameObject)tmpMouseScript.cubeList [i];
			results.Add (go);
			positions.Add (go.GetComponent<MeshRenderer> ().bounds.center);
			AddAllPositions (ref positions, go);
		}
		if (currentSettings.printAnnotations) {
			List<GameObject> annotationBubbles = CreateWallPillar.grid.GetComponent<rotateGizmoOfff> ().annotationsDesignPopup.GetComponent<AnnotationsController> ().createdBubbleList;

			for (int i = 0; i < annotationBubbles.Count; i++) {
				results.Add(annotationBubbles[i]);
				positions.Add (annotationBubbles [i].transform.position);
				AddAllPositions (ref positions, annotationBubbles [i]);
			}
			// Annotation markers are grandchildren of the annotations parent; the true flag makes
			// AddAllPositions read the collider on each marker's parent.
			foreach (Transform child in annotationListScript.go_annotationsParent) {
				foreach (Transform annot in child) {
					results.Add (annot.gameObject);
					positions.Add (annot.position);
					AddAllPositions (ref positions, annot.gameObject, true);
				}
			}
		}

		AddNotesPopup_script addNotesPopupScript = mousePointer.gridCam.GetComponent<ActivateTools> ().notesController.GetComponent<AddNotesPopup_script> ();

		if (currentSettings.printOnScreenNotes) {
			for (int i = 0; i < addNotesPopupScript.onScreenNotes.Count; i++) {
				results.Add (addNotesPopupScript.onScreenNotes [i]);
				positions.Add (addNotesPopupScript.onScreenNotes [i].transform.position);
				AddAllPositions (ref positions, addNotesPopupScript.onScreenNotes [i]);
			}
		}
		if (currentSettings.printOffScreenNotes) {
			for (int i = 0; i < addNotesPopupScript.offScreenNotes.Count; i++) {
				results.Add (addNotesPopupScript.offScreenNotes [i]);
				positions.Add (addNotesPopupScript.offScreenNotes [i].transform.position);
				AddAllPositions (ref positions, addNotesPopupScript.offScreenNotes [i]);
			}
		}
		if (currentSettings.printProductList) {
			createDragetitems tmpScript = ActivateTools.staticObjCreater.GetComponent<createDragetitems> ();
			foreach (GameObject product in tmpScript.createdObjList) {
				results.Add (product);
				positions.Add (product.transform.position);
				AddAllPositions (ref positions, product);
			}
		}

		foreach (MeasureLine meaLine in MeasuringTool.measuringLines) {
			results.Add (meaLine.back.gameObject);
			results.Add (meaLine.front.gameObject);
			positions.Add (meaLine.back.position);
			positions.Add (meaLine.front.position);
			AddAllPositions (ref positions, meaLine.back.gameObject);
			AddAllPositions (ref positions, meaLine.front.gameObject);
		}

		foreach (PortablePillarMeasureTool meaTool in selectedMeasurePannel.PortableMeasureToolList) {
			results.Add (meaTool.left.gameObject);
			results.Add (meaTool.right.gameObject);
			positions.Add (meaTool.left.position);
			positions.Add (meaTool.right.position);
			AddAllPositions (ref positions, meaTool.left.gameObject);
			AddAllPositions (ref positions, meaTool.right.gameObject);
		}

		// The backscan collider is enabled just long enough to read its bounds, then set back to
		// its previous state.
		if (backscan.activeSelf) {
			results.Add (backscan);
			positions.Add (backscan.transform.position);
			bool availColStatus = backscan.GetComponent<Collider> ().enabled;
			backscan.GetComponent<Collider> ().enabled = true;
			AddAllPositions (ref positions, backscan);
			backscan.GetComponent<Collider> ().enabled = availColStatus;
		}
		print ("total objs  " + results.Count);
		return results;
	}

	/// <summary>
	/// Adds four points on the collider bounds: center plus and minus the z extent, then center
	/// plus and minus the x extent. Example: center (2,0,3) and extents (1,0,0.5) add (2,0,3.5),
	/// (2,0,2.5), (3,0,3) and (1,0,3). An object without its own BoxCollider adds nothing, even
	/// when the parent's collider would be read.
	/// </summary>
	private void AddAllPositions (ref List<Vector3> gameObjAllPos, GameObject productObj, bool checkColliderInChild = false)
    {
		if (productObj.GetComponent <BoxCollider>() == null) {
			return;
		}

		Vector3[] tempPos = new Vector3[4];
		GameObject tempObj = productObj;
		if (checkColliderInChild) {
			tempObj = productObj.transform.parent.gameObject;
		}
		tempPos [0] = tempPos [1] = tempPos [2] = tempPos [3] = tempObj.GetComponent<Collider> ().bounds.center;
		Vector3 extents = tempObj.GetComponent<Collider> ().bounds.extents;
		tempPos [0].z += extents.z;
		tempPos [1].z -= extents.z;

		tempPos [2].x += extents.x;
		tempPos [3].x -= extents.x;
		for (int i = 0; i < tempPos.Length; i++) {
			gameObjAllPos.Add (tempPos [i]);
		}
	}

	/// <summary>
	/// Applies the print settings, disables ThisCamera and hides the pointers, waits for the frame
	/// end, then lets SetCameraZoomLevel size the print area. If the chosen scale overflows the
	/// paper the settings are stored and a confirmation opens; otherwise PrintToFileApi starts.
	/// That coroutine renders and encodes its image before its first yield, so the reset at the end
	/// runs after the render.
	/// </summary>
	private IEnumerator PrintSnapshotEncode (PrintSettings currentPrintSettings)
    {
		print(" ThisCamera.orthographicSize before "+ThisCamera.orthographicSize);
		// Saved before any zooming so the sizing and upload steps can put the camera back to the
		// user's size.
		saveaCameraSize = mousePointer.newGlobalCam.orthographicSize;
        print(" saveaCameraSize  " + saveaCameraSize);
		ApplyCurrentPrintSettings (currentPrintSettings);
		ThisCamera.enabled = false;
		mousePointer.newGlobalCam.allowHDR = true;
		ifcameraObjectsActive = true;
		ToggleCameraPointers(false);
		
        yield return new WaitForEndOfFrame ();
		float cameraZoomVal = 0;
		Vector2 imageSize = Vector2.zero;
		cameraZoomVal = mousePointer.gridCam.GetComponent<cameraZoom> ().camraZoomScroll.Value;
		imageSize =  SetCameraZoomLevel ();
        yield return 0;
        ThisCamera.enabled = true;
        ResetCameraZoomLevel (cameraZoomVal);
        // When the chosen scale overflows the paper, the user is asked to confirm a fit-to-page
        // print instead of printing straight away.
        bool isFitToPage = ForceFitToPage(currentPrintSettings, imageSize);
        if (isFitToPage)
        {
            currentSavedPrintSettings = currentPrintSettings;
            printImageSizeInMt = imageSize;
            ConfirmFitToPagePrint();
        }
        else
        {
            StartCoroutine (PrintToFileApi (currentPrintSettings, imageSize.x, imageSize.y));
        }
		ResetCurrentPrintSettings (currentPrintSettings);
        print(" ThisCamera.orthographicSize after " + ThisCamera.orthographicSize);
	}

    //Force to fit into page if scale is not fit to page but scale doesnt fit
    private bool ForceFitToPage (PrintSettings currentPrintSettings, Vector2 imageSize)
    {
        bool result = false;
        // Fit to Page always returns false. Example in mt on A4 portrait: the limits are 628 by
        // 663 pixels. A 5 by 3 area at 1:50 gives 355 by 213 and fits, while at 1:20 it gives 887
        // by 532, the width overflows and the result is true.
        if (currentPrintSettings.paperScale != "Fit to Page")
        {
            float paperHeight, paperWidth;
            paperWidth = GetCurrentPaperWidth(currentPrintSettings);
            paperHeight = GetCurrentPaperHeight(currentPrintSettings);

            int postimgWidth, printimgHeight;
            postimgWidth = ImageWidthFromScale(paperWidth, currentPrintSettings.currentMeasurementUnit);
            printimgHeight = ImageWidthFromScale(paperHeight, currentPrintSettings.currentMeasurementUnit);
            ConfigStatics.PrintIt ("clicker", "max allowed -=====================- "+ postimgWidth +" , "+ printimgHeight);

            int imgWidth = GetImageWidthOnScale(currentPrintSettings, imageSize.x);
            int imgHeight = GetImageWidthOnScale(currentPrintSettings, imageSize.y);
            if(imgWidth > postimgWidth || imgHeight > printimgHeight)
            {
                result = true;
            }
        }
        return result;
    }

	/// <summary>
	/// Shows the fit-to-page question; OK continues through ConfirmFitToPageOKClick and Cancel just
	/// closes the dialog.
	/// </summary>
	void ConfirmFitToPagePrint()
    {
		string desc = "Design will be printed at fit to page because chosen scale will not fit on selected paper size. Do you want to continue with Print?";
		confirmPrintDialogBox.SetActive (true);
		confirmPrintTextMesh.text = desc;
		confirmPrintTextMesh.GetComponent<TextSizeChange> ().updateText ();
	}

	/// <summary>
	/// Reapplies the stored settings with the scale forced to Fit to Page and prints with the size
	/// saved before the dialog; the reset after starting the upload runs once the render inside
	/// PrintToFileApi is done.
	/// </summary>
	public void ConfirmFitToPageOKClick()
    {
        saveaCameraSize = mousePointer.newGlobalCam.orthographicSize;
        print("check2");
        confirmPrintDialogBox.SetActive (false);
		currentSavedPrintSettings.paperScale = "Fit to Page";
		ApplyCurrentPrintSettings (currentSavedPrintSettings);
        StartCoroutine(PrintToFileApi(currentSavedPrintSettings, printImageSizeInMt.x, printImageSizeInMt.y));
		ResetCurrentPrintSettings (currentSavedPrintSettings);
	}

	public void ConfirmFitToPageCancelClick()
    {
		confirmPrintDialogBox.SetActive (false);
	}

	/// <summary>
	/// Floors follow the floor texture toggle in every view; pillars, annotations, notes and
	/// product numbers change only while the grid camera is enabled.
	/// </summary>
	void ApplyCurrentPrintSettings (PrintSettings currentPrintSettings)
	{
		foreach (Room room in CreateWallPillar.Rooms) {
			room.floor.SetActive (currentPrintSettings.printFloorTextures);
		}

		if (mousePointer.gridCam.enabled) {
			foreach (Pillar p in CreateWallPillar.PillarsMaster.Values) {
				p.ShowHidePillar (currentPrintSettings.showPillar);
			}
			List<GameObject> annotationBubbles = CreateWallPillar.grid.GetComponent<rotateGizmoOfff> ().annotationsDesignPopup.GetComponent<AnnotationsController> ().createdBubbleList;
			for (int i = 0; i < annotationBubbles.Count; i++) {
				annotationBubbles [i].SetActive (currentPrintSettings.printAnnotations);
			}
			annotationListScript.go_annotationsParent.gameObject.SetActive (currentPrintSettings.printAnnotations);
			if (!currentPrintSettings.printAnnotations) {
				foreach (Transform child in annotationListScript.go_annotationsParent) {
					foreach (Transform annot in child) {
						annot.gameObject.SetActive (false);
					}
				}
			}

			AddNotesPopup_script addNotesPopupScript = mousePointer.gridCam.GetComponent<ActivateTools> ().notesController.GetComponent<AddNotesPopup_script> ();
			for (int i = 0; i < addNotesPopupScript.onScreenNotes.Count; i++) {
				addNotesPopupScript.onScreenNotes [i].SetActive (currentPrintSettings.printOnScreenNotes);
			}
			for (int i = 0; i < addNotesPopupScript.offScreenNotes.Count; i++) {
				addNotesPopupScript.offScreenNotes [i].SetActive (currentPrintSettings.printOffScreenNotes);
			}
			createDragetitems tmpScript = ActivateTools.staticObjCreater.GetComponent<createDragetitems> ();

			// Visible products get sequential number labels from 1, skipping the excluded types
			// and inactive sprite image items; for example five products with the second excluded
			// are numbered 1 to 4. Each label is parented to its product and lifted to height 36.
			if (currentPrintSettings.printProductList) {

				int renumber = 1;
				foreach (GameObject product in tmpScript.createdObjList) {
					weltaNor.Product thisProduct = product.GetComponent<dragSceneItems> ().thisProduct;
					if (thisProduct.shoppingCartType.Trim () == "accessibility" || thisProduct.manuf_name.Trim () == "No Supplier") {
						continue;
					}

					if (thisProduct.itemType == "sprite_image_obj" && !product.activeSelf) {
						continue;
					}

					GameObject number = product.GetComponent<dragSceneItems> ().myNumber;
					number.transform.parent = product.transform;
					number.transform.localPosition = Vector3.zero;
					Vector3 tempPos = number.transform.position;
					tempPos.y = 36;
					number.transform.position = tempPos;
					number.SetActive (true);
					number.GetComponentInChildren<TextMesh> ().text = renumber.ToString ();
					renumber++;
				}
			} else {
				// With the product list off, productIds is emptied so no products are sent with
				// the print.
				currentPrintSettings.productIds.Clear ();
			}
		}
	}

	/// <summary>
	/// Undoes ApplyCurrentPrintSettings: floors are always shown again, and with the grid camera
	/// enabled pillars, annotations and notes are shown, product number labels are detached and
	/// hidden, and products are reactivated.
	/// </summary>
	void ResetCurrentPrintSettings (PrintSettings currentPrintSettings)
	{
		foreach (Room room in CreateWallPillar.Rooms) {
			room.floor.SetActive (true);
		}

		if (mousePointer.gridCam.enabled) {
			foreach (Pillar p in CreateWallPillar.PillarsMaster.Values) {
				p.ShowHidePillar (true);
			}
			List<GameObject> annotationBubbles = CreateWallPillar.grid.GetComponent<rotateGizmoOfff> ().annotationsDesignPopup.GetComponent<AnnotationsController> ().createdBubbleList;
			for (int i = 0; i < annotationBubbles.Count; i++) {
				annotationBubbles [i].SetActive (true);
			}
			annotationListScript.go_annotationsParent.gameObject.SetActive (true);
			foreach (Transform child in annotationListScript.go_annotationsParent) {
				foreach (Transform annot in child) {
					annot.gameObject.SetActive (true);
				}
			}

			AddNotesPopup_script addNotesPopupScript = mousePointer.gridCam.GetComponent<ActivateTools> ().notesController.GetComponent<AddNotesPopup_script> ();
			for (int i = 0; i < addNotesPopupScript.onScreenNotes.Count; i++) {
				addNotesPopupScript.onScreenNotes [i].SetActive (true);
			}
			for (int i = 0; i < addNotesPopupScript.offScreenNotes.Count; i++) {
				addNotesPopupScript.offScreenNotes [i].SetActive (true);
			}
			createDragetitems tmpScript = ActivateTools.staticObjCreater.GetComponent<createDragetitems> ();
			foreach (GameObject product in tmpScript.createdObjList) {
				GameObject number = product.GetComponent<dragSceneItems> ().myNumber;
				number.transform.parent = null;
				number.SetActive (false);
			}
			// While the grid camera is enabled, non-sprite forms of sprite image items are
			// skipped; every other product is reactivated.
			foreach (GameObject product in tmpScript.createdObjList) {
				if (product.GetComponent<dragSceneItems> () != null && product.GetComponent<dragSceneItems> ().thisProduct.itemType == "sprite_image_obj") {
					if (mousePointer.gridCam.enabled && !product.GetComponent<dragSceneItems> ().isSprite) {
						continue;
					} else if (!mousePointer.gridCam.enabled && product.GetComponent<dragSceneItems> ().isSprite) {
						continue;
					}
				}
				product.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Starts from the saved camera size and calls zoomCameraForSnapShot once per pass until all
	/// four corner cubes report visible or the size passes 200. Returns the print area in world
	/// units divided by 4: width from the z span of cubes 0 and 1, height from the x span of cubes
	/// 0 and 2, so spans 20 and 12 give (5, 3). If the cubes never all show, screen size times a
	/// fixed factor, divided by 4, is used. The camera size is restored before returning.
	/// </summary>
	private Vector2 SetCameraZoomLevel ()
	{
		mousePointer.newGlobalCam.orthographicSize = saveaCameraSize;

		int loop1 = 0;
		int visibleCubes = 0;

		bool fullyVisibled = false;
		for( int i = 0; i < cornerCubes.Count; i++)
		{
			cornerCubes [i].SetActive (true);
			ConfigStatics.PrintIt ("cube : " + i + " , is visible : " + cornerCubes [i].GetComponent<Renderer> ().isVisible);
		}

		fullyVisibled=false;

		while (!fullyVisibled) {
			visibleCubes = 0;
			for (int i = 0; i < cornerCubes.Count; i++) {
				if (cornerCubes [i].GetComponent<Renderer> ().isVisible) {
					visibleCubes++;
				}
			}
			// The first pass counts zero whatever is visible, so zoomCameraForSnapShot runs at
			// least once unless the size is already above 200.
			if (loop1 == 0) {
				visibleCubes = 0;
			}
			loop1++;
			if (visibleCubes == 4 || mousePointer.newGlobalCam.orthographicSize > 200)
            {
				if (visibleCubes == 4) {
					fullyVisibled = true;
				}
				break;
			} else {
				mousePointer.gridCam.GetComponent<cameraZoom> ().zoomCameraForSnapShot (false, 0);
			}
		}

		// Corner cubes are only shown during the visibility search and hidden again before the
		// size is worked out.
		for( int i = 0; i < cornerCubes.Count; i++)
		{
			cornerCubes [i].SetActive (false);
		}

		float imageWidthOnWorld = 1920;
		float imageHeightOnWorld = 1080;

		int extendedScreenShotImgBorder = ConfigStatics.PrintImageBorder;
		int halfExtendedScreenShotImgBorder = Mathf.FloorToInt (ConfigStatics.PrintImageBorder / 2f);
		if (fullyVisibled) {
			Vector3 screenPosUpLeft = mousePointer.newGlobalCam.WorldToScreenPoint (cornerCubes [0].transform.position);
			Vector3 screenPosUpRight = mousePointer.newGlobalCam.WorldToScreenPoint (cornerCubes [1].transform.position);
			Vector3 screenposDownLeft = mousePointer.newGlobalCam.WorldToScreenPoint (cornerCubes [2].transform.position);

			int printImageWidth = Mathf.CeilToInt(Mathf.Abs (screenPosUpLeft.x - screenPosUpRight.x)) + extendedScreenShotImgBorder;
			int printImageHeight = Mathf.CeilToInt (Mathf.Abs (screenPosUpLeft.y - screenposDownLeft.y)) + extendedScreenShotImgBorder;
			imageWidthOnWorld = Mathf.Abs (cornerCubes [0].transform.position.z - cornerCubes [1].transform.position.z);
			imageWidthOnWorld /= 4;
			imageHeightOnWorld = Mathf.Abs (cornerCubes [0].transform.position.x - cornerCubes [2].transform.position.x);
			imageHeightOnWorld /= 4;
		} else {
			imageWidthOnWorld = Screen.width * 0.00026458333f;
			imageWidthOnWorld /= 4;
			imageHeightOnWorld = Screen.height * 0.00026458333f;
			imageHeightOnWorld /= 4;
		}

		// screenToPlane resets the screenshot sprite to a blank texture once sizing is done.
		screenToPlane ();
		Vector2 imgDimensionInmt = new Vector2 (imageWidthOnWorld, imageHeightOnWorld);
		mousePointer.newGlobalCam.orthographicSize = saveaCameraSize;
        return imgDimensionInmt;
	}

	//3D render view

	private Vector2 Set3dCameraZoomLevel ()
	{
		// Orbit-camera variant: the zoom starts at 1 and drops by 0.01 per pass until all corner
		// cubes report visible or it falls below -0.01. The framed region plus
		// ConfigStatics.PrintImageBorder pixels is then read into texture1, starting half a border
		// below and left of cube 2's screen point, so a border of 20 shifts the read by 10.
		// Without full visibility the whole screen is read instead.
		bool fullyVisibled = false;
		for( int i = 0; i < cornerCubes.Count; i++)
		{
			cornerCubes [i].SetActive (true);
		}
		int visibleCubes = 0;
				fullyVisibled=false;
		float orbitScr = 1f;
		mousePointer._3dcam.GetComponent<MouseOrbitImproved> ().ZoomOnMouseScroll (orbitScr);
		int loop1 = 0;

		while (!fullyVisibled) {
			visibleCubes = 0;
			for (int i = 0; i < cornerCubes.Count; i++) {
				if (cornerCubes [i].GetComponent<Renderer> ().isVisible) {
					visibleCubes++;
				}
			}
			if (loop1 == 0) {
				visibleCubes = 0;
			}
			loop1++;
			if (visibleCubes == 4 || orbitScr < -0.01) {
				if (visibleCubes == 4) {
					fullyVisibled = true;
				}
				break;
			} else {
				orbitScr -= 0.01f;
				mousePointer._3dcam.GetComponent<MouseOrbitImproved> ().ZoomOnMouseScroll (orbitScr);
			}
		}

		for( int i = 0; i < cornerCubes.Count; i++)
		{
			cornerCubes [i].SetActive (false);
		}
		float imageWidthOnWorld = 1920f;
		float imageHeightOnWorld = 1080f;

		imageWidthOnWorld = 0;
		imageHeightOnWorld = 0;
		int extendedScreenShotImgBorder = ConfigStatics.PrintImageBorder;
		int halfExtendedScreenShotImgBorder = Mathf.FloorToInt (ConfigStatics.PrintImageBorder / 2f);
		if (fullyVisibled) {
			Vector3 screenPosUpLeft = mousePointer._3dcam.WorldToScreenPoint (cornerCubes [0].transform.position);
			Vector3 screenPosUpRight = mousePointer._3dcam.WorldToScreenPoint (cornerCubes [1].transform.position);
			Vector3 screenposDownLeft = mousePointer._3dcam.WorldToScreenPoint (cornerCubes [2].transform.position);
			int printImageWidth = Mathf.CeilToInt(Mathf.Abs (screenPosUpLeft.x - screenPosUpRight.x)) + extendedScreenShotImgBorder;
			int printImageHeight = Mathf.CeilToInt (Mathf.Abs (screenPosUpLeft.y - screenposDownLeft.y)) + extendedScreenShotImgBorder;
			imageWidthOnWorld = Mathf.Abs (cornerCubes [0].transform.position.z - cornerCubes [1].transform.position.z);
			imageWidthOnWorld /= 4;
			imageHeightOnWorld = Mathf.Abs (cornerCubes [0].transform.position.x - cornerCubes [2].transform.position.x);
			imageHeightOnWorld /= 4;
			texture1 = new Texture2D (printImageWidth, printImageHeight, TextureFormat.RGB24, false);
			texture1.ReadPixels (new Rect (screenposDownLeft.x - halfExtendedScreenShotImgBorder, screenposDownLeft.y - halfExtendedScreenShotImgBorder, printImageWidth, printImageHeight), 0, 0);
			texture1.Apply ();
		} else {
			imageWidthOnWorld = Screen.width * 0.00026458333f;
			imageWidthOnWorld /= 4;
			imageHeightOnWorld = Screen.height * 0.00026458333f;
			imageHeightOnWorld /= 4;
			texture1 = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
			texture1.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
			texture1.Apply ();
		}

		screenToPlane ();
		Vector2 imgDimensionInmt = new Vector2 (imageWidthOnWorld, imageHeightOnWorld);
		return imgDimensionInmt;
	}


	/// <summary>
	/// Only switches HDR back off on the main global camera; the zoom value is not applied.
	/// </summary>
	private void ResetCameraZoomLevel (float cameraZoomVal)
	{
		mousePointer.newGlobalCam.allowHDR = false;
	}

	/// <summary>
	/// Sets the orbit zoom back to the given value.
	/// </summary>
	private void Reset3dCameraZoomLevel (float cameraZoomVal)
	{
		mousePointer.newGlobalCam.GetComponent<MouseOrbitImproved> ().ZoomOnMouseScroll (cameraZoomVal);
	}

	/// <summary>
	/// Finishes the image size fields, serializes the settings, renders and encodes the print
	/// image, then uploads both. Everything up to the web request runs before the first yield, so
	/// callers can reset the scene right after starting this coroutine.
	/// </summary>
	private IEnumerator PrintToFileApi (PrintSettings currentPrintSettings, float imageWidth, float imageHeight)
	{
		string filename = "print";
		// Example: plan 7 at 09:30:15 gives print-7-09-30-15.png.
		save_Address = filename + "-" + LoadScene.currentId.ToString () + "-" + System.DateTime.Now.ToString ("HH") + "-" + System.DateTime.Now.ToString ("mm") + "-" + System.DateTime.Now.ToString ("ss") + ".png";
		//calculations height and width of the image in pixels
		if (currentPrintSettings.paperScale == "Fit to Page") {
			// Fit to Page replaces the scale with the computed one marked approximately; the 5 by
			// 3 area on A4 portrait becomes 1:29 (approximately) with a 628 by 377 image.
			string[] temp = CalculateScale (currentPrintSettings, imageWidth, imageHeight);
			currentPrintSettings.paperScale = temp [0]+" (approximately)";
			currentPrintSettings.image_width = int.Parse(temp [1]);
			currentPrintSettings.image_height = int.Parse (temp [2]);
		} else {
			// A fixed scale keeps its text and only gets pixel sizes from GetImageWidthOnScale.
			currentPrintSettings.image_width = GetImageWidthOnScale(currentPrintSettings, imageWidth);
			currentPrintSettings.image_height = GetImageWidthOnScale(currentPrintSettings, imageHeight);
		}

		// The unit is renamed only after all size maths, which expects mt or in; mt becomes mm and
		// any other value becomes in.
		if (currentPrintSettings.currentMeasurementUnit == "mt") {
			currentPrintSettings.currentMeasurementUnit = "mm";
		} else {
			currentPrintSettings.currentMeasurementUnit = "in";
		}
		string xml = string.Empty;
		// Serializes PrintSettings with its XmlIgnore toggles left out.
		XmlSerializer serializer = new XmlSerializer (currentPrintSettings.GetType ());
		using (StringWriter textWriter = new StringWriter ()) {
			serializer.Serialize(textWriter, currentPrintSettings);
			xml = textWriter.ToString ();
			print (xml);
		}

		GetComponent<LoadScene>().ShowLoadingScreen(true);
        print(" ThisCamera.orthographicSize ==1== " + ThisCamera.orthographicSize);
        ScreenShotCamera.gameObject.SetActive(true);
        // Restores the main camera size from before the zoom search and readjusts the capture
        // camera before rendering.
        mousePointer.newGlobalCam.orthographicSize = saveaCameraSize;
        mousePointer.gridCam.GetComponent<cameraZoom>().ReadjustScreenShotCamera();
        byte[] imgBytes = TakeActualHdScreenShot().EncodeToPNG ();
        print(" ThisCamera.orthographicSize ==1== " + ThisCamera.orthographicSize);
        ScreenShotCamera.gameObject.SetActive (false);

        WWWForm form = new WWWForm ();
		form.AddBinaryData ("file", imgBytes, save_Address, "image/png");
		form.AddField ("xml", xml);
        form.AddField("user_id", 980);
        // The print API is used in client builds or whenever dummy XML testing is off; only a test
        // setup posts to the saveImage endpoint, and its reply is not read.
        if (ConfigStatics.ClientBuild || !ConfigStatics.TestUsingDummyXML)
        {

            if (ConfigStatics.ClientBuild)
            {
                form.AddField("plan_id", LoadScene.currentId);
                form.AddField("user_id", InAppBrowserActions.userID);
            }
            else
            {
                form.AddField("plan_id", LoadScene.currentId);
                form.AddField("user_id", InAppBrowserActions.userID);
            }
            print(ConfigStatics.url[ConfigStatics.apiLink] + "printimage");
            UnityWebRequest www1 = UnityWebRequest.Post(ConfigStatics.url[ConfigStatics.apiLink] + "printimage", form);
            www1.chunkedTransfer = false;
            yield return www1.SendWebRequest();
            print(www1.error);
            Debug.Log(www1.downloadHandler.text);
            serializer = new XmlSerializer(typeof(ApisXML.Response));
            // The reply must be valid ApisXML.Response XML. A non-XML body ends the upload and
            // hides the loading screen.
            ApisXML.Response iXML = null;
            try
            {
                iXML = (ApisXML.Response)serializer.Deserialize(XmlReader.Create(new StringReader(www1.downloadHandler.text)));
            }
            catch (Exception)
            {
            }
            if (iXML == null)
            {
                if (www1.error != null)
                {
                    StartCoroutine(ShowResponsePopup(www1.error));
                }
                HideScreenShotImage ();
                mousePointer.gridCam.GetComponent<cameraZoom>().screenShotRawImage.GetComponent<BoxCollider>().enabled=false;
                GetComponent<LoadScene>().ShowLoadingScreen(false);
                yield break;
            }
            StartCoroutine(ShowResponsePopup(iXML.message));
            print("msg  " + iXML.message);
            print("msg  " + iXML.pdfUrl);
            //PDF popup
            if (iXML.result)
            {
                // A successful result opens the returned PDF link, in a new browser tab through
                // the page under WebGL and with OpenURL elsewhere.
                if (Application.platform == RuntimePlatform.WebGLPlayer)
                {
                    Application.ExternalCall("window.open", iXML.pdfUrl, "_blank");
                }
                else
                {
                    Application.OpenURL(iXML.pdfUrl);
                }
            }
            xml = www1.downloadHandler.text;
            StartCoroutine(ShowResponsePopup(iXML.message));
        }
        else
        {

            UnityWebRequest www1 = UnityWebRequest.Post(ConfigStatics.serverIP + "media/player/saveImage.php", form);
            www1.chunkedTransfer = false;
            yield return www1.SendWebRequest();
        }
        // Both endpoints end by hiding the screenshot views, disabling the raw image collider and
        // hiding the loading screen.
        HideScreenShotImage ();
		mousePointer.gridCam.GetComponent<cameraZoom>().screenShotRawImage.GetComponent<BoxCollider>().enabled=false;
		GetComponent<LoadScene>().ShowLoadingScreen(false);
	}

	/// <summary>
	/// Picks the render size from paper size and orientation: A4 portrait 1180x1400, A4 landscape
	/// 1700x800, A3 portrait 1610x2000, A3 landscape 2400x1250, any other size 1920x1080. The
	/// settings are read again from the popup, so its controls must still hold the printed values.
	/// </summary>
	Texture2D TakeActualHdScreenShot()
    {
		string currentPaperSize = GetCurrentPrintSettings ().paperSize;
		string currentPaperOrientation = GetCurrentPrintSettings ().paperOrientation;
		string currentPaperScale = GetCurrentPrintSettings ().paperScale;
		int screenWidth = 1920;
		int screenHeight = 1080;

		float multiplier = 01.0f;
		if (currentPaperSize == "A4") {
			print (currentPaperOrientation);
			if (currentPaperOrientation == "Portrait") {
				screenWidth = Mathf.RoundToInt (1180 * multiplier);
				screenHeight = Mathf.RoundToInt (1400 * multiplier);
			} else {
				screenWidth = Mathf.RoundToInt (1700 * multiplier);
				screenHeight = Mathf.RoundToInt (800 * multiplier);
			}
		} else if (currentPaperSize == "A3") {
			print (currentPaperOrientation);
			if (currentPaperOrientation == "Portrait") {
				screenWidth = Mathf.RoundToInt (1610 * multiplier);
				screenHeight = Mathf.RoundToInt (2000 * multiplier);
			} else {
				screenWidth = Mathf.RoundToInt (2400 * multiplier);
				screenHeight = Mathf.RoundToInt (1250 * multiplier);
			}
		}
		return scrrenRecoderScript.TakeHdScreenshot (screenWidth, screenHeight);
	}

	/// <summary>
	/// Finds a fit-to-page scale as the longer printable paper side over the longer real-world
	/// side, falling back to the shorter paper side when either image size exceeds its paper limit.
	/// Trace in mt on A4 portrait for a 5 by 3 area: sides 177 and 187, real sizes 5000 and 3000,
	/// 187/5000 = 0.0374 gives 663 by 398, the width exceeds 628, so 177/5000 = 0.0354 gives 628 by
	/// 377 and rounds to 0.035. Returns scale text, width and height as strings.
	/// </summary>
	string[] CalculateScale (PrintSettings currentPrintSettings, float imageWidthInMt, float imageHeightInMt)
    {
		string[] temp = new string[3];
		int printImage_Width = 0;
		int printImage_Height = 0;

		float paperScaleMeters = 0;
		float roundedFitToPage = 0;
		float paperWidth = 0;
		float paperHeight = 0;
		float maxPossibleImageWidthInMt = 0;
		float maxPossibleImageHeightInMt = 0;
		string paperScale = string.Empty;

		//height and width of the paper before printing
		paperWidth = GetCurrentPaperWidth (currentPrintSettings);
		paperHeight = GetCurrentPaperHeight (currentPrintSettings);


		// multiply mt by 1000 and change to mm or mt2 * 3.3mt and change to in

		maxPossibleImageWidthInMt = RealWorldWidth (imageWidthInMt, currentPrintSettings.currentMeasurementUnit);
		maxPossibleImageHeightInMt = RealWorldWidth (imageHeightInMt, currentPrintSettings.currentMeasurementUnit);

		float landscapePaperWidth, landscapePaperHeight;
		landscapePaperWidth = paperWidth > paperHeight ? paperWidth : paperHeight;
		landscapePaperHeight = maxPossibleImageWidthInMt > maxPossibleImageHeightInMt ? maxPossibleImageWidthInMt : maxPossibleImageHeightInMt;
		int maxAllowedWidth = ImageWidthFromScale (paperWidth, currentPrintSettings.currentMeasurementUnit);
		int maxAllowedHeight = ImageWidthFromScale (paperHeight, currentPrintSettings.currentMeasurementUnit);
		paperScaleMeters = landscapePaperWidth / landscapePaperHeight;

		// Rounds to three decimals, so 0.0374 becomes 0.037.
		roundedFitToPage = Mathf.Round (paperScaleMeters * 1000.0f) / 1000.0f;

		printImage_Width = ImageWidthFromScale (paperScaleMeters * maxPossibleImageWidthInMt, currentPrintSettings.currentMeasurementUnit);
		printImage_Height = ImageWidthFromScale (paperScaleMeters * maxPossibleImageHeightInMt, currentPrintSettings.currentMeasurementUnit);

		if (printImage_Height > maxAllowedHeight || printImage_Width > maxAllowedWidth) {
			float temp1 = paperWidth < paperHeight ? paperWidth : paperHeight;
			paperScaleMeters = temp1 / landscapePaperHeight;
			roundedFitToPage = Mathf.Round (paperScaleMeters * 1000.0f) / 1000.0f;

			printImage_Width = ImageWidthFromScale (paperScaleMeters * maxPossibleImageWidthInMt, currentPrintSettings.currentMeasurementUnit);
			printImage_Height = ImageWidthFromScale (paperScaleMeters * maxPossibleImageHeightInMt, currentPrintSettings.currentMeasurementUnit);
		}
		paperScale = GetFitScale (roundedFitToPage);

		temp [0] = paperScale;
		temp [1] = printImage_Width.ToString();
		temp [2] = printImage_Height.ToString();
		return temp;
	}

	/// <summary>
	/// For mt, one over the scale is rounded half up and written as 1:N, so 0.035 gives 28.57 and
	/// 1:29. Any other unit writes the scale itself followed by \"=1', so 0.035 gives 0.035\"=1'.
	/// The unit comes from productInfopannel, not from the settings.
	/// </summary>
	string GetFitScale (float roundedFitToPageScale)
	{
		string result = string.Empty;
		if (productInfopannel.measurementUnit == "mt") {
			float length = 1 / roundedFitToPageScale;
			float dec = length % 1;
			int trueLen = 0;
			if (dec >= 0.5f) {
				trueLen = Mathf.CeilToInt (length);
			} else {
				trueLen = Mathf.FloorToInt (length);
			}
			result = "1:" + trueLen.ToString ();
		} else {
			result = roundedFitToPageScale.ToString () + "\"=1'";
		}
		return result;
	}

	/// <summary>
	/// Printable width: the short side minus the width margin in portrait, the long side minus the
	/// landscape width margin in landscape. A4 in mm gives 210 - 33 = 177 portrait and 297 - 33 =
	/// 264 landscape, and in inches 8.3 - 1.30 = 7.0 portrait. Any unit other than in, including
	/// mt, uses millimetres.
	/// </summary>
	private float GetCurrentPaperWidth (PrintSettings currentPrintSettings)
	{
		PaperWidth paperWidth = paperWidthList [currentPrintSettings.paperSize];
		float paperHeight = 0f;
		if (currentPrintSettings.paperOrientation == "Portrait") {
			if (currentPrintSettings.currentMeasurementUnit == "in") {
				paperHeight = paperWidth.widthInch - paperWidth.GetMargin ("in", true, false);
			} else {
				paperHeight = paperWidth.widthMM - paperWidth.GetMargin ("mm", true, false);
			}
		} else {
			if (currentPrintSettings.currentMeasurementUnit == "in") {
				paperHeight = paperWidth.heightInch - paperWidth.GetMargin ("in", true, true);
			} else {
				paperHeight = paperWidth.heightMM - paperWidth.GetMargin ("mm", true, true);
			}
		}
		return paperHeight;
	}

	/// <summary>
	/// Printable height uses the height margins on the opposite sides: A4 in mm gives 297 - 110 =
	/// 187 portrait and 210 - 110 = 100 landscape, and in inches 11.7 - 4.33 = 7.37 portrait.
	/// </summary>
	private float GetCurrentPaperHeight (PrintSettings currentPrintSettings)
	{
		PaperWidth paperWidth = paperWidthList [currentPrintSettings.paperSize];
		float paperHeight = 0f;
		if (currentPrintSettings.paperOrientation == "Portrait") {
			if (currentPrintSettings.currentMeasurementUnit == "in") {
				paperHeight = paperWidth.heightInch - paperWidth.GetMargin ("in", false, false);
			} else {
				paperHeight = paperWidth.heightMM - paperWidth.GetMargin ("mm", false, false);
			}
		} else {
			if (currentPrintSettings.currentMeasurementUnit == "in") {
				paperHeight = paperWidth.widthInch - paperWidth.GetMargin ("in", false, true);
			} else {
				paperHeight = paperWidth.widthMM - paperWidth.GetMargin ("mm", false, true);
			}
		}
		return paperHeight;
	}

	/// <summary>
	/// Real-world size times the paper scale, converted to print pixels; 5 in mt at 1:50 gives 5000
	/// × 0.02 = 100 and then 355 pixels.
	/// </summary>
	private int GetImageWidthOnScale (PrintSettings currentPrintSettings, float imageWidthInPixels)
	{
		int imageWidth = 0;
		string printScale = currentPrintSettings.currentMeasurementUnit;
		float realWorldWidth = RealWorldWidth (imageWidthInPixels, printScale);
		float paperScale = GetPaperScale(currentPrintSettings.paperScale, printScale);
		imageWidth = ImageWidthFromScale (paperScale * realWorldWidth, printScale);
		return imageWidth;
	}

	/// <summary>
	/// Parses the scale text into a fraction rounded to three decimals. For in it reads the number
	/// after the slash before the equals sign, so 1/4\"=1' gives 0.25; for mt it reads the number
	/// after the colon, so 1:50 gives 0.02 and 1:300 gives 0.003.
	/// </summary>
	float GetPaperScale (string paperScale, string unit)
	{
		float paperMultiplier = 0;
		if (unit == "in") {
			string[] temp = paperScale.Split ("=".ToCharArray (), System.StringSplitOptions.RemoveEmptyEntries);
			string[] temp1 = temp [0].Trim ().Split ("/".ToCharArray ());
			paperMultiplier = float.Parse (temp1 [1].Trim().TrimEnd(new char []{'"'}));
		} else if(unit == "mt") {
			string[] temp = paperScale.Split (":".ToCharArray (), System.StringSplitOptions.RemoveEmptyEntries);
			paperMultiplier = float.Parse (temp [1].Trim());
		}
		float actualPaperScale = 1 / paperMultiplier;
		float roundedPaperScale = Mathf.Round (actualPaperScale * 1000.0f) / 1000.0f;
		return roundedPaperScale;
	}

	/// <summary>
	/// Multiplies a world length by 3.28084 for in and by 1000 for mt; any other unit returns 0.
	/// </summary>
	private float RealWorldWidth (float imageWidthInMt, string unit)
	{
		float RealWidth = 0;
		if (unit == "in") {
			RealWidth = imageWidthInMt * 3.28084f;
		}
		else if(unit == "mt")
		{
			RealWidth = imageWidthInMt * 1000;
		}
		return RealWidth;
	}

	/// <summary>
	/// Converts a length in the given unit to print pixels, rounded: 603 pixels per 6.69291 for in
	/// and per 170 for mt, so 177 in mt gives 628 and 7.0 in inches gives 631; any other unit
	/// returns 0.
	/// </summary>
	private int ImageWidthFromScale (float paperWidth, string unit)
	{
		float imgDimension = 0.0f;
		if (unit == "in") {
			imgDimension = 603 * paperWidth / 6.69291f;
		} else if (unit == "mt") {
			imgDimension = 603 * paperWidth / 170f;
		}
		return Mathf.RoundToInt (imgDimension);
	}

	private void PageClicked (tk2dUIItem name)
	{
		go_printerPopup.SetActive (false);
	}

	/// <summary>
	/// Landscape turns the paper sprite by 90 degrees and its label by 270, 360 in total, so the
	/// label reads level; the label then shows the current paper size for the chosen orientation.
	/// </summary>
	void SetPaperOrientationSprite (tk2dUIItem selectedOrientation)
	{
		string orientation = selectedOrientation.transform.Find ("LabelTitle").GetComponent<TextMesh> ().text;

		Vector3 LabelRotation = Vector3.zero;
		Vector3 imgRotation = Vector3.zero;
		if (orientation == "Landscape") {
			LabelRotation.z = 90;
			imgRotation.z = 270;
		}
		Transform paper_sprite = printPopupElements ["sptPaperSize"];
		paper_sprite.localEulerAngles = LabelRotation;

		string paperSize = printPopupElements ["drpSize"].GetComponent<tk2dUIDropDownMenu1> ().SelectedItem;
		PaperWidth paperWidth = paperWidthList [paperSize];

		paper_sprite.GetComponentInChildren<TextMesh> ().transform.localEulerAngles = imgRotation;

		paper_sprite.GetComponentInChildren<TextMesh> ().text = paperWidth.GetSize (productInfopannel.measurementUnit, orientation);
	}

	/// <summary>
	/// Updates the paper label for a newly picked size using the orientation currently selected;
	/// the label text must be a key in paperWidthList.
	/// </summary>
	void SetPaperSizeText (tk2dUIItem selectedSize)
	{
		string paperSize = selectedSize.transform.Find ("LabelTitle").GetComponent<TextMesh> ().text;
		Transform paper_sprite = printPopupElements ["sptPaperSize"];
		PaperWidth paperWidth = paperWidthList [paperSize];

		string orientation = printPopupElements ["drpOrientation"].GetComponent<tk2dUIDropDownMenu1> ().SelectedItem;
		paper_sprite.GetComponentInChildren<TextMesh> ().text = paperWidth.GetSize (productInfopannel.measurementUnit, orientation);
	}

	/// <summary>
	/// Paper dimensions in inches and millimetres plus fixed margins in centimetres; SetSize fills
	/// one unit per call, so both calls are needed before either unit can be read.
	/// </summary>
	public class PaperWidth
	{
		public float heightInch;
		public float widthInch;
		public float widthMM;
		public float heightMM;
		private float marginCMHeight = 11f;
		private float marginCMWidth = 3.3f;
		private float marginCMHeightLandscape = 11f;
		private float marginCMWidthLandscape = 3.3f;

		public void SetSize (string measurement, float width, float height)
		{
			if (measurement == "in") {
				widthInch = width;
				heightInch = height;
			} else {
				widthMM = width;
				heightMM = height;
			}
		}

		/// <summary>
		/// Picks the width or height margin for portrait or landscape and converts it from
		/// centimetres: mm rounds cm × 10 to a whole number, in multiplies by 0.393701 and rounds
		/// to two decimals. Example: 3.3 cm gives 33 mm or 1.30 in, and 11 cm gives 110 mm or 4.33
		/// in.
		/// </summary>
		public float GetMargin (string measurement, bool isWidth, bool isLandscape)
		{
			float marginSize = 0f;
			float cmMargin = 0f;
			if (isWidth) {
				if (isLandscape) {
					cmMargin = marginCMWidthLandscape;
				} else {
					cmMargin = marginCMWidth;
				}
			} else {
				if (isLandscape) {
					cmMargin = marginCMHeightLandscape;
				} else {
					cmMargin = marginCMHeight;
				}
			}
			if (measurement == "in") {
				marginSize = Mathf.Round (cmMargin * 0.393701f * 100) / 100;
			} else {
				marginSize = Mathf.RoundToInt (cmMargin * 10f);
			}
			return marginSize;
		}

		/// <summary>
		/// Landscape swaps the two numbers, and the parts are separated by \n\r so the label spans
		/// three lines; A4 portrait in mm reads 210mm, x, 297mm. Any unit other than in, including
		/// mt, shows millimetres.
		/// </summary>
		public string GetSize (string measurement, string orientation)
		{
			string size = string.Empty;
			if (measurement == "in") {
				if (orientation == "Portrait") {
					size = widthInch + "\"\n\rx\n\r" + heightInch + "\"";
				} else {
					size = heightInch + "\"\n\rx\n\r" + widthInch + "\"";
				}
			} else {
				if (orientation == "Portrait") {
					size = widthMM + "mm\n\rx\n\r" + heightMM + "mm";
				} else {
					size = heightMM + "mm\n\rx\n\r" + widthMM + "mm";
				}
			}
			return size;
		}
	}
	/// <summary>
	/// The capture camera hides measurement layers unless dimensions are on in build or 2D mode. It
	/// then enables both capture cameras, hides the panels, popups and camera tools, and readjusts
	/// the capture camera now and again 0.7 s later through LateUpdateCameraPos.
	/// </summary>
	private void ShowScreenshotView ()
	{
		if (!SettingsMenu.dimensionsOn || DrawLine76.currentCameraMode == "3D" ||DrawLine76.currentCameraMode == "walkthrough") {
			scrrenRecoderScript.GetComponent<Camera> ().cullingMask = scrrenRecoderScript.HideMeasureLayerMask;
		} else if(SettingsMenu.dimensionsOn) {
			if (DrawLine76.currentCameraMode == "build" || DrawLine76.currentCameraMode == "2D") 
			{
				scrrenRecoderScript.GetComponent<Camera> ().cullingMask = scrrenRecoderScript.showMeasureLayerMask;
			}
		}
        ScreenShotCamera.gameObject.SetActive(true);
		ScreenCubeCamera.gameObject.SetActive (true);
        LeftScreenItems.SetActive(false);
        LeftScreenItemsAnchor.SetActive(false);
        go_printerPopup.SetActive(false);
        printPopupFieldsContainer.SetActive(false);
        HideCameraTools();
        mousePointer.gridCam.GetComponent<cameraZoom>().ReadjustScreenShotCamera();
        mousePointer.gridCam.GetComponent<cameraZoom>().screenShotRawImage.GetComponent<BoxCollider>().enabled=true;
		StartCoroutine (LateUpdateCameraPos ());
    }


	IEnumerator LateUpdateCameraPos ()
	{
		yield return new WaitForSeconds (0.7f);
		mousePointer.gridCam.GetComponent<cameraZoom> ().ReadjustScreenShotCamera ();
	}

	/// <summary>
	/// Turns both capture cameras off, restores the left panels and disables the raw image
	/// collider; the button is only logged.
	/// </summary>
	public void CloseScreenshotView (Button thisButton)
	{
		print (thisButton.name);
        ScreenShotCamera.gameObject.SetActive(false);
		ScreenCubeCamera.gameObject.SetActive (false);
        LeftScreenItemsAnchor.SetActive(true);
        print("close screen shot view");
        LeftScreenItems.SetActive(true);
		mousePointer.gridCam.GetComponent<cameraZoom>().screenShotRawImage.GetComponent<BoxCollider>().enabled=false;
    }

	/// <summary>
	/// In 3D mode only a message is shown. Otherwise any fit-to-page dialog is closed, and after
	/// one second the popup opens with just the scale dropdown for the current unit and the paper
	/// label set for the selected size and orientation.
	/// </summary>
	private IEnumerator PrintSetting_Popup()
    {
		if (DrawLine76.currentCameraMode == "3D") {
			print ("print check");
			StartCoroutine(ShowResponsePopup("Printing is only avilable in 2D mode. Please switch to 2D mode to print design."));
		} else {
			ConfirmFitToPageCancelClick ();
			yield return new WaitForSeconds (1);
			bool isInch = false;
			if (productInfopannel.measurementUnit == "in") {
				isInch = true;
			}
			go_printerPopup.SetActive (true);
			Transform scaleDropDownIn = printPopupElements ["drpScaleInch"];
			scaleDropDownIn.gameObject.SetActive (isInch);
			Transform scaleDropDownMM = printPopupElements ["drpScaleMM"];
			scaleDropDownMM.gameObject.SetActive (!isInch);

			string orientation = printPopupElements ["drpOrientation"].GetComponent<tk2dUIDropDownMenu1> ().SelectedItem;

			Transform paper_sprite = printPopupElements ["sptPaperSize"];
			string paper_size = printPopupElements ["drpSize"].GetComponent<tk2dUIDropDownMenu1> ().SelectedItem;
			PaperWidth currentPaperWidth = paperWidthList [paper_size];
			paper_sprite.GetComponentInChildren<TextMesh> ().text = currentPaperWidth.GetSize (productInfopannel.measurementUnit, orientation);
		}
	}
	/// <summary>
	/// Hides only the text fields container; the rest of the print popup stays as it is.
	/// </summary>
	public void HidePrintInputPopup()
    {
		printPopupFieldsContainer.SetActive(false);
	}

    /// <summary>
    /// Loads printXml.xml from StreamingAssets through a file URL and deserializes it with
    /// printRootSerializer, logging the image height; a request error is only logged.
    /// </summary>
    IEnumerator ParsePrintSettings()
    {
       print("==Print parse== ");
        UnityWebRequest www = UnityWebRequest.Get("file:" + Application.streamingAssetsPath + "/printXml.xml");
        www.chunkedTransfer = false;
        yield return www.SendWebRequest();
        print(www.downloadHandler.text);
        if (www.error == null)
        {
            string xml = www.downloadHandler.text;
            weltaNor.PrintRootSettings root = (weltaNor.PrintRootSettings)printRootSerializer.Deserialize(XmlReader.Create(new StringReader(xml)));
            Debug.Log("===i Height===  " + root.imageHeight);
        }
        else
        {
            print(www.error);
        }
    }
}
