/*
 * Rebuilds a saved floor-plan design in the running scene and drives the popup that picks which
 * design to open. When a design has saved XML, GetDesignDetails fetches its record by id and
 * downloads any back scan image first; LoadASceneFromXml then downloads the XML, and SerializeData
 * turns it into a SaveXML.Save that ManageCurrentScene spreads over rooms, pillars, walls, measure
 * lines, notes, annotations, print fields and settings. Products are not placed as they are read:
 * they are queued by product id in generateList and generateListNew, and LoadSavedWalls ends by
 * handing generateListNew to productParser.GetProducts. The loading screen comes down when
 * CheckLoadComplete finds the back scan flag, isLoadComplete and productParser.allProductsLoaded
 * all true. Static fields carry the chosen design id and the popup flag across a reload of the
 * "planner" scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Linq;

using UnityEngine;
using UnityEngine.Networking;


/// <summary>
/// Loads a design and also runs the new/load popup. Several members are static so that a design id
/// chosen just before the "planner" scene is reloaded is still there when the new instance's
/// Initialize runs.
/// </summary>
public class LoadScene: MonoBehaviour
{
    /// <summary>
    /// Switched on by StartLoad and off by EndLoad; its CreateWallPillar component is what
    /// CreateRooms uses to rebuild saved rooms.
    /// </summary>
    public GameObject ScriptController;

    public productXmlParser productParser;

    /// <summary>
    /// Pending product placements grouped by product id, one entry per instance to place.
    /// SetProducts, SetWalls, SetFloor, SetCeiling and CreateOuterProducts fill it; StartLoad and
    /// EndLoad empty it.
    /// </summary>
    public Dictionary<int, List<weltaNor.GenerateProducts>> generateList;

    /// <summary>
    /// Same grouping for GenerateProductsNew records, filled by LoadSavedWalls, LoadOldRooms, the
    /// *New loaders and CreateOuterProducts; this is the dictionary passed to
    /// productParser.GetProducts.
    /// </summary>
    public Dictionary<int, List<weltaNor.GenerateProductsNew>> generateListNew;

	[System.Serializable]
	public class ToggleButtons
	{
		public string _name;

		public tk2dUIToggleButton button;
	}

	public List<ToggleButtons> toggle_buttons;

    public SettingsMenu settingsController;

    public createDragetitems dragitemsController;

    public tk2dUIToggleButton NewDesignToggle, LoadDesignToggle;

    public GameObject NewLoadPopup, loadOptionPRefab;

    public Transform loadOptionRefrence;

    /// <summary>
    /// Row of the load popup that is currently highlighted; OkNewLoad reads its
    /// loadDesignContainer, and null means no design was picked yet.
    /// </summary>
    tk2dUIItem selectedLoadOption;

    public tk2dUIScrollableArea loadScrollArea;

    /// <summary>
    /// Rows cloned by ShowLoadOptions, kept so DeleteLoadItems can destroy them before the popup is
    /// filled again.
    /// </summary>
    List<GameObject> createdLoadItems=new List<GameObject>();

    /// <summary>
    /// Shared by LoadSavedDesigns and GetDesignDetails, which both read an ApisXML.Response body.
    /// </summary>
    XmlSerializer serializer=new XmlSerializer(typeof(ApisXML.Response));

    public GameObject textObj;

    public string fullUrl;

    /// <summary>
    /// Set by GetDesignDetails from the first design in the response; LoadASceneFromXml reads its
    /// xml_path.
    /// </summary>
    public static ApisXML.Design currentDesign;

    public static bool isLoaded;

	public GameObject backScanObj;

	/// <summary>
	/// When false, ShowLoadingScreen does nothing at all, neither showing nor hiding the logo
	/// animation.
	/// </summary>
	public static bool showLoading = true;

    /// <summary>
    /// Set by ReceiveURL and GetDesignDetails; being static, it outlives the reload of the
    /// "planner" scene.
    /// </summary>
    public static int currentId;

    public GameObject freezeSprite;

    public GameObject logoAnimGo;

    public tk2dSpriteAnimator logoAnimAnimationGo;

    /// <summary>
    /// OkNewLoad and SuperLoad set this before reloading "planner"; Initialize on the new instance
    /// sees it, skips choosing an id and clears it, so the id stored before the reload stays in
    /// currentId.
    /// </summary>
    public static bool loadFrompopup;

    /// <summary>
    /// Placeholder components built by LoadFloorsNew, LoadCeilingNew and LoadRoomssNew, each on its
    /// own new GameObject, with the GameObjects kept in the matching *ObjList.
    /// </summary>
    public List<Floor_New> tempFloorList = new List<Floor_New>();

    public List<Ceiling_New> tempCeilingList = new List<Ceiling_New>();

    public List<GameObject> tempFloorObjList = new List<GameObject>();

    public List<GameObject> tempCeilingObjList = new List<GameObject>();

    public List<Room_New> tempRoomList = new List<Room_New>();

    /// <summary>
    /// False from SetStatics until EndLoad sets it; one of the three conditions CheckLoadComplete
    /// waits for.
    /// </summary>
    public static bool isLoadComplete;

    /// <summary>
    /// Zeroed in SetStatics and summed in CreateOuterProducts over every queued entry of both
    /// generate dictionaries.
    /// </summary>
    public static int TotalSceneProductsCnt;

    /// <summary>
    /// Set once the back scan texture is in place, or directly by GetDesignDetails when the design
    /// has no back scan.
    /// </summary>
    public static bool BackScanDownloadComplete;

    public TextMesh designTitleTextMesh, designurltext;

    /// <summary>
    /// Holder wall for products of old-format saves, created on the first LoadOldRooms call and
    /// reused afterwards.
    /// </summary>
    Wall_New wallnewObj;

    /// <summary>
    /// The loading screen goes up before Start; it stays until CheckLoadComplete succeeds or a
    /// failed request hides it.
    /// </summary>
    void Awake()
    {
            ShowLoadingScreen(true);
    }

    void Start()
    {
        Initialize();
    }

    /// <summary>
    /// Empties both queues and picks the design id. On a normal start the id comes from
    /// InAppBrowserActions.loadID in client builds and is 1 otherwise; after a popup-driven reload
    /// the id already held in currentId is kept and the flag is consumed, so a later plain start
    /// picks an id again. No download starts here.
    /// </summary>
    void Initialize()
    {
        print("In it load");
        generateList = new Dictionary<int, List<weltaNor.GenerateProducts>>();
        generateListNew = new Dictionary<int, List<weltaNor.GenerateProductsNew>>();
        if (!loadFrompopup)
        {
            if (ConfigStatics.ClientBuild)
            {
                int id = 1240;
                int.TryParse(InAppBrowserActions.loadID, out id);
                ReceiveURL(id);
            }
            else {
                ReceiveURL(1);
            }
        }
        else
        {
            loadFrompopup = false;
        }
    }

    /// <summary>
    /// Only records the id: currentId gets the number and InAppBrowserActions.loadID its text.
    /// Example: ReceiveURL(57) leaves currentId at 57 and loadID as "57"; loading is started
    /// elsewhere.
    /// </summary>
    public void ReceiveURL(int id)
    {
        currentId = id;
        Debug.Log("Recived Url  "+id);
        InAppBrowserActions.loadID = id.ToString();
    }

    /// <summary>
    /// Reloads the "planner" scene; only static state such as currentId and loadFrompopup carries
    /// over to the new instance.
    /// </summary>
    public void LoadAScene()
    {
        Application.LoadLevel("planner");
    }

	/// <summary>
	/// Needs currentDesign set first, which GetDesignDetails does; the download goes to its
	/// xml_path.
	/// </summary>
	public void LoadASceneFromXml()
	{
			Load2(LoadScene.currentDesign.xml_path);
	}

	/// <summary>
	/// StartLoad runs first so the queues are empty and the counters are zero before SerializeData
	/// starts filling them.
	/// </summary>
	void Load2(string www1)
	{
		StartLoad ();

        StartCoroutine(SerializeData(www1));

        
    }

    /// <summary>
    /// Empties both queues, switches ScriptController off and marks the scene part done;
    /// CheckLoadComplete still hides the loading screen only if the back scan and all products are
    /// finished too.
    /// </summary>
    public void EndLoad()
    {
        print("end load ");
        generateList.Clear();
        generateListNew.Clear();
        ScriptController.SetActive(false);
        Pillar.PrintAllAdj(string.Empty);
        isLoadComplete = true;
        CheckLoadComplete();

    }
    /// <summary>
    /// Clears both queues, turns ScriptController on and resets the tools and counters through
    /// SetStatics before a design is rebuilt.
    /// </summary>
    void StartLoad()
    {
        print("start load ");

        generateList.Clear();
        generateListNew.Clear();
        ScriptController.SetActive(true);
        SetStatics();
    }

    IEnumerator SerializeData(string www1)
    {
        // The URL is trimmed and gets "?p=" plus the current millisecond (0 to 999), e.g.
        // ".../12.xml?p=431", so requests made in different milliseconds carry different URLs. The
        // path must not already hold a query string, since a second "?" would be appended.
        UnityWebRequest www = UnityWebRequest.Get(www1.Trim()+"?p="+DateTime.Now.Millisecond);
        www.chunkedTransfer = false;

        // A failed request prints the error and hides the loading screen. Nothing is rebuilt.
        yield return www.SendWebRequest();
        // On failure nothing from the design is applied, and the loading screen is hidden here
        // because CheckLoadComplete will not get there.
        if (www.error != null)
        {
            print(www.error);
            ShowLoadingScreen(false);
        }
        else
        {
            // The response body replaces www1 and is read as a SaveXML.Save; XML that does not fit
            // that type makes Deserialize throw, which stops the coroutine before anything is
            // rebuilt.
            www1 = www.downloadHandler.text;
            print(www.downloadHandler.text);
            
            var sr = new StringReader(www1);
            var ser = new XmlSerializer(typeof(SaveXML.Save));
            var current_scene = (SaveXML.Save)ser.Deserialize(sr);
            ((Camera)mousePointer.gridCam).GetComponent<cameraZoom>().camraZoomScroll.Value = current_scene.settings.cameraZoomScrollValue;
            // ManageCurrentScene starts LoadSavedWalls as a coroutine, which returns at its first
            // 1.5 s wait, so ResetStatics and RemoveUnwantedRooms run before saved walls, floors,
            // ceilings and products are applied.
            ManageCurrentScene(current_scene);
            // Turns the vertex tools back off after SetStatics had switched one on for the
            // duration of the load.
            ResetStatics(current_scene);

            // remove non wall rooms
            RemoveUnwantedRooms();
        }
    }

    /// <summary>
    /// Picks rooms to drop from both OpenRooms and Rooms: a room with no walls at all, or a room of
    /// exactly two pillars and one wall whose wall is listed in more than one room. Example: a
    /// two-pillar room whose single wall also borders a closed room goes; the same room with its
    /// wall in no other room stays.
    /// </summary>
    void RemoveUnwantedRooms()
    {
        List<Room> unwantedRoomList = new List<Room>();
        foreach (var room in CreateWallPillar.OpenRooms)
        {
            if (room.pillars.Count == 2 && room.walls.Count == 1)
            {
                if(room.walls.First.Value.RoomsList().Count > 1)
                    unwantedRoomList.Add(room);
            }
            else if (room.walls.Count == 0)
            {
                unwantedRoomList.Add(room);
            }
        }
        foreach (var r in CreateWallPillar.Rooms)
        {
            if (r.pillars.Count == 2 && r.walls.Count == 1)
            {
                if (r.walls.First.Value.RoomsList().Count > 1)
                    unwantedRoomList.Add(r);
            }
            else if (r.walls.Count == 0)
            {
                unwantedRoomList.Add(r);
            }
        }
        // Destroying happens in its own loop after both scans, so neither room collection is being
        // enumerated while DestroyRoom runs.
        foreach (Room room in unwantedRoomList)
        {
            room.DestroyRoom();
        }
    }

    /// <summary>
    /// Puts the drawing tools into the state loading expects, with the vertex tool on and the
    /// straight-vertex, opening and split tools off, and zeroes the pillar, wall, room and product
    /// counters so this design starts from nothing.
    /// </summary>
    void SetStatics()
    {
        CreateWallPillar.vertexTool = true;
        CreateWallPillar.StraightVertexTool = false;
        DetectWallCollision.wallopeningtool = false;
        DetectWallCollision.wallsplittool = false;

        Pillar.PrintAllDetails();

        CreateWallPillar.pillarCnt = 0;
        CreateWallPillar.wallCnt = 0;
        CreateWallPillar.roomCnt = 0;
        productXmlParser.ProductsLoadedCnt = 0;
        TotalSceneProductsCnt = 0;
        isLoadComplete = false;

    }
    /// <summary>
    /// Copies each saved setting onto the toggle whose _name matches and then calls that setting's
    /// handler, so it takes effect as if the user had clicked it. "GridViewOn" is recognised but
    /// left untouched; grid snap comes from gridSliderValue after the loop. A setting without a
    /// matching entry in toggle_buttons keeps its current state.
    /// </summary>
    void SetSettings(SaveXML.Save currentScene)
    {
        foreach (var tb in toggle_buttons)
        {
            switch (tb._name)
            {
                case "DimensionsOn":
                    tb.button.IsOn = currentScene.settings.dimensionsOn;
                    settingsController.DimensionsOnOff(tb.button);
                    break;

                case "RoomsLabelOn":
                    tb.button.IsOn = currentScene.settings.roomsLabelOn;
                    settingsController.RoomLabelsOnOff(tb.button);
                    break;

                case "RoomsLock":
                    tb.button.IsOn = currentScene.settings.roomsLock;
                    settingsController.RoomsLockOnOff(tb.button);
                    break;

                case "ScreenIconsOn":
                    tb.button.IsOn = currentScene.settings.screenIconsOn;
                    settingsController.ScreenIconOnOff(tb.button);
                    break;

                case "GridViewOn":
                    break;

                // The unit toggles go through the productInfopannel and SettingsMenu components on
                // the GUI camera rather than through settingsController.
                case "UnitInch":
                    tb.button.IsOn = currentScene.settings.unitInch;
                    ConfigStatics.PrintIt("load", "-----------------------unit system saved : inch " + currentScene.settings.unitInch);
                    mousePointer.guiCamera.GetComponent<productInfopannel>().setUnitSystem(tb.button);
                    break;

                case "unitSnap":
                    tb.button.IsOn = currentScene.settings.unitSnap;
                    mousePointer.guiCamera.GetComponent<SettingsMenu>().SetActualUnitSystem(tb.button);
                    break;

                case "MeasureLineSnapOn":
                    tb.button.IsOn = currentScene.settings.measureLineSnapOn;
                    settingsController.MeasureLineSnapOnOff(tb.button);
                    break;

                case "PrintPillarOn":
                    tb.button.IsOn = currentScene.settings.printPillarOn;
                    settingsController.PrintPillarOnOff(tb.button);
                    break;
                default:
                    break;
            }
        }
        ((Camera)mousePointer.gridCam).GetComponent<ActivateTools>().gridSliderScript.lastValue = currentScene.settings.gridSliderValue;
        ((Camera)mousePointer.gridCam).GetComponent<ActivateTools>().gridSliderScript.InitializeGridSnap();
    }

    /// <summary>
    /// Leaves both vertex drawing tools off once the saved scene has been applied.
    /// </summary>
    void ResetStatics(SaveXML.Save currentScene)
    {
        var scp = currentScene.createWPStatics;

        CreateWallPillar.StraightVertexTool = false;
        CreateWallPillar.vertexTool = false;
    }

    /// <summary>
    /// Takes the last pillar in PillarsMaster's enumeration order, removes every "pillar" from its
    /// name, trims and parses the rest. Example: "pillar 12" becomes "12" and returns 12; an empty
    /// dictionary returns 0; a remainder that is not a whole number makes int.Parse throw
    /// FormatException.
    /// </summary>
    int GetLastPillarName()
    {
        List<Pillar> sortedPillarList = new List<Pillar>();
        foreach (var item in CreateWallPillar.PillarsMaster.Values)
        {
            sortedPillarList.Add(item);
        }
        string last = "0";
        if (sortedPillarList.Count > 0)
        {
            last = sortedPillarList[sortedPillarList.Count - 1].pillar_name.Replace("pillar", string.Empty).Trim();
        }
        return int.Parse(last);
    }
    /// <summary>
    /// Applies the saved scene in a fixed order. Old-format rooms are read twice: LoadOldRooms
    /// queues their products onto a holder wall, and CreateRooms rebuilds them as Room objects.
    /// LoadPointList hands the saved points to DrawLine76 before LoadSavedWalls, after its 1.5 s
    /// wait, reads DrawLine76.cubeList.
    /// </summary>
    void ManageCurrentScene(SaveXML.Save currentScene)
    {
        LoadPointList(currentScene);
        LoadOldRooms(currentScene);

        CreateRooms(currentScene);

        

        CreateMeasuringLines(currentScene);

        CreateNotes(currentScene);

        CreateAnnotations(currentScene);

        SetBackScan(currentScene);

        CreateWallMeasureLines(currentScene);

        CreatePortableMeasureLines(currentScene);

        SetPrintValueFields(currentScene);

        StartCoroutine(LoadSavedWalls(currentScene));
        // Runs as soon as StartCoroutine returns, which is before the wall pass in LoadSavedWalls
        // has begun.
        LoadOldPillarPoints(currentScene);
    }

    /// <summary>
    /// Restores the shared wall height offset Wall.posY from the save.
    /// </summary>
    void SetWallStatics(SaveXML.Save currentScene)
    {
        var _sws = currentScene.wallStatics;
        Wall.posY = _sws.posY;
    }

    /// <summary>
    /// Queues each outer product into both dictionaries under layer "Outer" with no room, then adds
    /// the length of every queued list in both to TotalSceneProductsCnt. Example: id 7 with two
    /// entries in each dictionary plus id 9 with one entry in generateList adds 5. Only
    /// generateListNew is passed on, and this coroutine ends when GetProducts does.
    /// </summary>
    IEnumerator CreateOuterProducts(SaveXML.Save currentScene)
    {

        PrintGenerateList();
        foreach (var product in currentScene.outerProducts)
        {
            print("add to generate   " + product.product.id);
            var go = product.gameobject;
            weltaNor.GenerateProducts generateProd = new weltaNor.GenerateProducts(null, "Outer", null, go);
            weltaNor.GenerateProductsNew generateProdNew = new weltaNor.GenerateProductsNew(null, "Outer", null, go);
            AddToGenerateList(product.product.id, generateProd);
            // Only the new-style record carries which face the product sits on.
            generateProdNew.faceIndex = product.product.faceIndex;
            AddToGenerateListNew(product.product.id, generateProdNew);
        }
        foreach (List<weltaNor.GenerateProducts> item in generateList.Values)
        {
            TotalSceneProductsCnt += item.Count;
        }
        foreach (List<weltaNor.GenerateProductsNew> item in generateListNew.Values)
        {
            TotalSceneProductsCnt += item.Count;
        }
        yield return StartCoroutine(productParser.GetProducts(generateListNew));
    }

    /// <summary>
    /// For each saved opening the first scene wall whose savedWallName equals parentWallName
    /// becomes the parent; with no match the opening is created with a null parent. savedWallName
    /// is filled by SetWalls, so walls must be set before this runs.
    /// </summary>
    void CreateWallOpenings(SaveXML.Save currentScene)
    {

        WallOpeningTool wot = ((Camera)mousePointer.gridCam).GetComponent<ActivateTools>().wall_openingGo.GetComponent<WallOpeningTool>();
        List<Wall> sceneWalls = CreateWallPillar.GetAllWalls();

        foreach (var saveOpening in currentScene.wallOpenings)
        {

            Wall parentWall = null;

            for (int i = 0; i < sceneWalls.Count; i++)
            {
                if (sceneWalls[i].savedWallName == saveOpening.parentWallName)
                {
                    parentWall = sceneWalls[i];
                    break;
                }
            }
            // setting back position

            Vector3 backPos = new Vector3(saveOpening.backPos.position.x, saveOpening.backPos.position.y, saveOpening.backPos.position.z);
            // The opening is created at its saved back position; the front end is then moved to
            // its saved position and rotate is called on it once it is there.
            WallOpening wo = wot.CreateGetNewOpening(parentWall, backPos);
            // setting front position
            Vector3 frontPos = new Vector3(saveOpening.frontPos.position.x, saveOpening.frontPos.position.y, saveOpening.frontPos.position.z);
            ConfigStatics.PrintIt("load", "======== front and back pos : " + frontPos + " ,, " + backPos);
            wo.front.transform.position = frontPos;
            wo.front.GetComponent<WallOpeningEnd>().rotate();
        }


    }
    /// <summary>
    /// Each saved measure line is copied field by field into a SavePortableMeasureLine and created
    /// as a portable tool; afterwards every tool in PortableMeasureToolList, including any made
    /// before this call, is shown, made non-editable and re-measured.
    /// </summary>
    void CreateMeasuringLines(SaveXML.Save currentScene)
    {
        MeasuringTool mt = ((Camera)mousePointer.gridCam).GetComponent<ActivateTools>().measurementGo.GetComponent<MeasuringTool>();

        foreach (var saveMeasureLine in currentScene.measureLines)
        {
            SaveXML.SavePortableMeasureLine newMeasureLine = new SaveXML.SavePortableMeasureLine();
            newMeasureLine.backPos = saveMeasureLine.backPos;
            newMeasureLine.frontPos = saveMeasureLine.frontPos;
            newMeasureLine.measureLineName = saveMeasureLine.measureLineName;
            newMeasureLine.measureLinePos = saveMeasureLine.measureLinePos;
            newMeasureLine.measureLineSize = saveMeasureLine.measureLineSize;
            mousePointer.guiCamera.GetComponent<selectedMeasurePannel>().CreatePortableTool(newMeasureLine);
        }
        
        foreach (var item in selectedMeasurePannel.PortableMeasureToolList)
        {
            item.GetComponent<LE_Object>().EditMode = LE_EObjectEditMode.NO_EDIT;
            item.leftLine.enabled = true;
            item.left.gameObject.SetActive(true);
            item.right.gameObject.SetActive(true);
            item.LineMeasurementDisplay.gameObject.SetActive(true);
            item.gameObject.SetActive(true);
            item.UpdateToolMeasurements();
        }
    }

    /// <summary>
    /// Creates a horizontal wall measuring tool per saved line, then shows, locks against editing
    /// and re-measures every tool in wallMeasureToolList.
    /// </summary>
    void CreateWallMeasureLines(SaveXML.Save currentScene)
    {
        foreach (var saveWallMeasureLine in currentScene.wallMeasureLines)
        {
            mousePointer.guiCamera.GetComponent<selectedMeasurePannel>().CreateHorizontalMeasureTool(saveWallMeasureLine);
        }
        foreach (WallDistanceMeasureTool item in selectedMeasurePannel.wallMeasureToolList)
        {
            item.leftLine.enabled = true;
            item.GetComponent<LE_Object>().EditMode = LE_EObjectEditMode.NO_EDIT;
            item.Left_Arrorw.gameObject.SetActive(true);
            item.Right_Arrorw.gameObject.SetActive(true);
            item.LineMeasurementDisplay.gameObject.SetActive(true);
            item.gameObject.SetActive(true);
            item.UpdateToolMeasurements();
        }
    }

	void CreatePortableMeasureLines(SaveXML.Save currentScene)
	{
		// Only the tools made here are hidden; the measuring lines made before stay shown.
		int first = selectedMeasurePannel.PortableMeasureToolList.Count;
		foreach (var savePortableMeasureLine in currentScene.portableMeasureLines)
		{
			mousePointer.guiCamera.GetComponent<selectedMeasurePannel>().CreatePortableTool(savePortableMeasureLine);
		}

		// GetRange selects just the tools appended by the loop above. Example: 3 tools before and
		// 2 saved portable lines give GetRange(3, 2), so only the two new ones are hidden.
		foreach (var item in selectedMeasurePannel.PortableMeasureToolList.GetRange(first, selectedMeasurePannel.PortableMeasureToolList.Count - first))
		{
			item.GetComponent<LE_Object>().EditMode = LE_EObjectEditMode.NO_EDIT;
            item.leftLine.enabled = false;
            item.left.gameObject.SetActive(false);
            item.right.gameObject.SetActive(false);
            item.LineMeasurementDisplay.gameObject.SetActive(false);
            item.gameObject.SetActive(false);
            item.UpdateToolMeasurements();
		}
	}

    /// <summary>
    /// Maps the saved lowercase style names; matching is case-sensitive, so "Bold", an unknown name
    /// or null all give FontStyle.Normal.
    /// </summary>
    FontStyle GetFontStyle(string strFontStyle)
    {
        FontStyle fs = FontStyle.Normal;
        switch (strFontStyle)
        {
            case "bold":
                fs = FontStyle.Bold;
                break;
            case "bold_italic":
                fs = FontStyle.BoldAndItalic;
                break;
            case "italic":
                fs = FontStyle.Italic;
                break;
            case "normal":
                fs = FontStyle.Normal;
                break;
            default:
                break;
        }
        return fs;
    }

    /// <summary>
    /// One shared notes controller is reused: for each saved note its settings, offset, text,
    /// colour and font size are pushed into the controller before CreateOnScreenNote or
    /// CreateOffScreenNote builds the note from them, so those assignments must come first. Reset
    /// runs once after all notes.
    /// </summary>
    void CreateNotes(SaveXML.Save currentScene)
    {
        
        AddNotesPopup_script notesController = ((Camera)mousePointer.gridCam).GetComponent<ActivateTools>().notesController.GetComponent<AddNotesPopup_script>();
        
        foreach (var savenote in currentScene.notes)
        {
            AddNotesPopup_script.notesSettings settingsOfNotes = new AddNotesPopup_script.notesSettings();
            settingsOfNotes.color = new Color(savenote.noteSettings.color.r, 
                savenote.noteSettings.color.g, savenote.noteSettings.color.b, savenote.noteSettings.color.alpha);
            settingsOfNotes.content = savenote.noteSettings.content;
            settingsOfNotes.fontSize = savenote.noteSettings.fontSize;
            settingsOfNotes.fontStyle = GetFontStyle(savenote.noteSettings.fontStyle);
            settingsOfNotes.isOnScreen = savenote.noteSettings.isOnScreen;

            notesController.SetNotesPopup(settingsOfNotes);
            notesController.offset = new Vector3(savenote.noteTransform.position.x,
                savenote.noteTransform.position.y, savenote.noteTransform.position.z);
            notesController.enteredEzTextMesh = notesController.addNoteField.spriteText;

            notesController.enteredEzTextMesh.text = settingsOfNotes.content;
            notesController.enteredEzTextMesh.color = settingsOfNotes.color;
            notesController.currentFontSize = settingsOfNotes.fontSize;
            if (savenote.noteSettings.isOnScreen)
            {
                print("Create On screen Notes");
                notesController.CreateOnScreenNote();
            }
            else
            {
                // Off-screen notes get their saved number put into the number field before the
                // note is created.
                notesController.txtOffScreenNoteNumber.Text = savenote.offScreenNoteNumber;
                notesController.CreateOffScreenNote();
                print("Create off screen Notes");
            }
        }
        notesController.Reset();
    }
    void CreateAnnotations(SaveXML.Save currentScene)
    {
        // Each annotation is recreated from its prefab number and colour index and placed with the
        // saved position, rotation and scale.
        AnnotationsController annotationsController = CreateWallPillar.grid.GetComponent<rotateGizmoOfff>().annotationsDesignPopup.GetComponent<AnnotationsController>();
        foreach (var savedAnnotation in currentScene.annotations)
        {
            SaveXML.SaveVector3 savedPosition = savedAnnotation.annotationTransform.position;
            SaveXML.SaveVector3 savedRotation = savedAnnotation.annotationTransform.rotation;
            SaveXML.SaveVector3 savedScale = savedAnnotation.annotationTransform.scale;
            Vector3 pos = new Vector3(savedPosition.x, savedPosition.y, savedPosition.z);
            Vector3 rot = new Vector3(savedRotation.x, savedRotation.y, savedRotation.z);
            Vector3 scale = new Vector3(savedScale.x, savedScale.y, savedScale.z);
            annotationsController.CreateAnnotByParameter(savedAnnotation.prefabNumber, savedAnnotation.selectedColorIndex, pos, rot, scale);
        }
    }

    /// <summary>
    /// Fills the nine print fields in a fixed order: title, client, site address, designer, plan
    /// number, pages, checked by, approved by, revision. printFields needs at least nine entries;
    /// nothing is written when storeSceneValues or its planTitle is null, while other null values
    /// are written as they are.
    /// </summary>
    void SetPrintValueFields(SaveXML.Save currentScene)
    {
        SaveXML.StoreFieldValues storedValues = new SaveXML.StoreFieldValues();
        clicker myClicker = this.GetComponent<clicker>();
        storedValues = currentScene.storeSceneValues;
        if (currentScene.storeSceneValues != null)
        {
            if (currentScene.storeSceneValues.planTitle != null)
            {
                myClicker.printFields[0].GetComponent<UnityEngine.UI.InputField>().text = currentScene.storeSceneValues.planTitle;
                myClicker.printFields[1].GetComponent<UnityEngine.UI.InputField>().text = currentScene.storeSceneValues.clientName;
                myClicker.printFields[2].GetComponent<UnityEngine.UI.InputField>().text = currentScene.storeSceneValues.siteAddress;
                myClicker.printFields[3].GetComponent<UnityEngine.UI.InputField>().text = currentScene.storeSceneValues.designerName;
                myClicker.printFields[4].GetComponent<UnityEngine.UI.InputField>().text = currentScene.storeSceneValues.planNumber;
                myClicker.printFields[5].GetComponent<UnityEngine.UI.InputField>().text = currentScene.storeSceneValues.pages;
                myClicker.printFields[6].GetComponent<UnityEngine.UI.InputField>().text = currentScene.storeSceneValues.checkedBy;
                myClicker.printFields[7].GetComponent<UnityEngine.UI.InputField>().text = currentScene.storeSceneValues.approvedBy;
                myClicker.printFields[8].GetComponent<UnityEngine.UI.InputField>().text = currentScene.storeSceneValues.revision;

            }
        }

    }

    void SetBackScan(SaveXML.Save currentScene)
    {
        // The saved transform and size are applied only when the back scan already has a file,
        // i.e. an image was downloaded for this design before the XML was loaded.
        if (this.GetComponent<clicker>().backscan.GetComponent<BackScan>().file == string.Empty)
            return;

        SaveXML.SaveBackscan backscan = currentScene.backscan;
        GameObject backscanGameObject = this.GetComponent<clicker>().backscan;

        SaveXML.SaveVector3 savedPosition = backscan.backscanTransform.position;
        SaveXML.SaveVector3 savedRotation = backscan.backscanTransform.rotation;
        SaveXML.SaveVector3 savedScale = backscan.backscanTransform.scale;
        Vector3 pos = new Vector3(savedPosition.x, savedPosition.y, savedPosition.z);
        Vector3 rot = new Vector3(savedRotation.x, savedRotation.y, savedRotation.z);
        Vector3 scale = new Vector3(savedScale.x, savedScale.y, savedScale.z);

        // Assigning Backscan's properties 

        backscanGameObject.transform.position = pos;
        backscanGameObject.transform.localEulerAngles = rot;
        backscanGameObject.transform.localScale = scale;
        // Each dimension is stored as a value plus a fraction in inches, e.g. width.value 10 and
        // width.fraction 6.
        backscanGameObject.GetComponent<BackScan>().width = backscan.width.value;
        backscanGameObject.GetComponent<BackScan>().width_inch = backscan.width.fraction;
        backscanGameObject.GetComponent<BackScan>().height = backscan.height.value;
        backscanGameObject.GetComponent<BackScan>().height_inch = backscan.height.fraction;

        // Activate Backscan

        if (backscan.isActive)
        {
            // The saved visibility is applied through the back scan panel rather than by switching
            // the object directly.
            this.GetComponent<BackScanPannel>().ShowBackScan(true);
        }
        else
        {
            this.GetComponent<BackScanPannel>().HideBackscan(true);
        }

        // Lock Backscan

        this.GetComponent<BackScanPannel>().backScanLocked = !backscan.isLocked;
        this.GetComponent<BackScanPannel>().LockBackscan();
        // The unit is restored after the lock so the panel code above runs with the previous unit
        // still in place.
        backscanGameObject.GetComponent<BackScan>().measureUnit = backscan.measureUnit;
    }


    void PrintGenerateList()
    {
    }
    /// <summary>
    /// Each saved room is rebuilt through CreateSavedConnectedRooms and its pillars receive the
    /// saved pillar names by position, so saveRoom.pillars needs at least as many entries as the
    /// rebuilt room has pillars. Then pillars with equal names are merged, settings applied and
    /// room details restored.
    /// </summary>
    void CreateRooms(SaveXML.Save currentScene)
    {
        print("==Create all rooms  ====");
        List<SaveXML.SaveRoom> roomList = currentScene.room;

        CreateWallPillar cwl = ScriptController.GetComponent<CreateWallPillar>();

        foreach (var saveRoom in roomList)
        {
            var originalRoom = cwl.CreateSavedConnectedRooms(saveRoom);

            // Copied into an array so built pillars can be paired with saved ones by index.
            var l = new Pillar[originalRoom.pillars.Count];
            originalRoom.pillars.CopyTo(l, 0);

            for (int i = 0; i < l.Length; i++)
            {
                l[i].savedPillarName = saveRoom.pillars[i].pillar_name;
            }
        }

        ManagePillars();
        SetSettings(currentScene);
        ManageRooms(roomList);

    }

    /// <summary>
    /// Compares every pair of pillars once, O(n²), and merges the later one into the earlier when
    /// their saved names are equal. Example: names A, B, A give pairs (0,1), (0,2), (1,2), and only
    /// (0,2) is merged.
    /// </summary>
    void ManagePillars()
    {
        List<Pillar> sortedPillarList = new List<Pillar>();
        foreach (KeyValuePair<string, Pillar> item in CreateWallPillar.PillarsMaster)
        {
            sortedPillarList.Add(item.Value);
        }
        for (int i = 0; i < sortedPillarList.Count - 1; i++)
        {
            for (int j = i + 1; j < sortedPillarList.Count; j++)
            {
                if (sortedPillarList[i].savedPillarName.CompareTo(sortedPillarList[j].savedPillarName) == 0)
                {
                    sortedPillarList[i].SimpleMergePillar(sortedPillarList[j]);

                }
            }
        }
        Pillar.PrintAllDetails();
    }
    /// <summary>
    /// Pairs rooms and saved rooms by position: the n-th room in RoomsMaster gets the n-th saved
    /// room. Both orders must match, and more rooms than saved entries makes the indexer throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    void ManageRooms(List<SaveXML.SaveRoom> rooms)
    {
        int i = 0;
        foreach (Room r in CreateWallPillar.RoomsMaster)
        {
            SaveXML.SaveRoom s = rooms[i++];
            SetAllRoomParts(r, s);
        }
    }
    /// <summary>
    /// Restores one room in a fixed order: room data, pillars, floor, ceiling, walls, label, then
    /// its own products; the ceiling check on the wall panel comes last, after walls are set.
    /// </summary>
    void SetAllRoomParts(Room r, SaveXML.SaveRoom saveR)
    {
        print("==setting all room parts==");
        SetRoom(r, saveR);
        SetPillars(r, saveR);
        SetFloor(r, saveR);
        SetCeiling(r, saveR);
        SetWalls(r, saveR);
        SetLabel(r, saveR);
        SetProducts(r, saveR.cartProductsList, "Room");
        mousePointer.guiCamera.GetComponent<selectedWallPannel>().CheckForRoomCeiling(r);

    }
    /// <summary>
    /// liesinRoom is looked up by saved name through FindInRoomMaster; all rooms already exist at
    /// this point, so a room saved later in the list can also be found. An empty name means the
    /// room lies in no other room.
    /// </summary>
    void SetRoom(Room r, SaveXML.SaveRoom saveR)
    {
        r.EditLabel(saveR.room_label);

        r.isConnectedRoom = saveR.isConnectedRoom;
        r.liesCompletelyInside = saveR.liesCompletelyInside;
        r.PARENT_ROOM = saveR.PARENT_ROOM;

        r.ShowHideRoomDimensions(saveR.showDimension, true);
        if (saveR.liesinRoom != string.Empty)
        {
            r.liesinRoom = CreateWallPillar.FindInRoomMaster(saveR.liesinRoom);
        }
        else
        {
            r.liesinRoom = null;
        }

    }
    /// <summary>
    /// Pairs pillars by index and stops at the shorter of the two lists; extra saved pillars are
    /// ignored and extra built pillars keep their current lock and snap state.
    /// </summary>
    void SetPillars(Room r, SaveXML.SaveRoom saveR)
    {
        Pillar[] tempArray = new Pillar[r.pillars.Count];
        r.pillars.CopyTo(tempArray, 0);
        int i = 0;
        foreach (SaveXML.SavePillar p in saveR.pillars)
        {
            if (i > tempArray.Length - 1)
                break;
            Pillar tempPillar = tempArray[i++];

            tempPillar.islocked = p.islocked;
            tempPillar.isSnapped = p.isSnapped;
        }
    }
    /// <summary>
    /// Walks saved walls and built walls side by side with one index i, so the room needs at least
    /// as many walls as were saved. Each wall gets its lock, movability, name, thicknesses,
    /// visibility, scale and height, then its products and texture materials are queued.
    /// </summary>
    void SetWalls(Room r, SaveXML.SaveRoom saveR)
    {
        Wall[] Wtemp = new Wall[r.walls.Count];
        r.walls.CopyTo(Wtemp, 0);
        int i = 0;
        if (saveR.walls.Count > 0)
        {
            foreach (SaveXML.SaveWall w in saveR.walls)
            {
                // A wall marked alreadyAdded only gets its saved name and uses up its index; its
                // other state is left as it is.
                if (w.alreadyAdded)
                {
                    Wtemp[i].savedWallName = w.wall_name;
                    i++;
                    continue;
                }

                Wall newWall = Wtemp[i++];

                if (w.islocked)
                {
                    newWall.SetLockOn();
                }
                else
                {
                    newWall.SetLockOff();
                }

                newWall.isMovable = w.isMovable;
                newWall.savedWallName = w.wall_name;
                newWall.innerthickness = w.innerthickness;
                newWall.outerthickness = w.outerthickness;
                newWall.isHidden = w.isHidden;
                newWall.ShowHideWall(!newWall.isHidden);

                // Scale is restored in full, but only the y of the saved position is used; x and z
                // keep the built wall's values.
                if (w.scale != null)
                {
                    newWall.MainWall.localScale = new Vector3(w.scale.x, w.scale.y, w.scale.z);
                }
                if (w.position != null)
                {
                    newWall.MainWall.localPosition = new Vector3(newWall.MainWall.localPosition.x, w.position.y, newWall.MainWall.localPosition.z);
                }

                float innerThickness, outerThickness;
                // Thicknesses are multiplied by 0.0393701 in the "in" unit, so 100 becomes
                // 3.93701; any other unit passes them on unchanged.
                if (productInfopannel.measurementUnit == "in")
                {
                    innerThickness = newWall.innerthickness * 0.0393701f;
                    outerThickness = newWall.outerthickness * 0.0393701f;
                }
                else
                {
                    innerThickness = newWall.innerthickness;
                    outerThickness = newWall.outerthickness;
                }

                newWall.SetWallThickness(innerThickness, outerThickness, true);

                SetProducts(r, w.centerLineProducts, "WallCenterLine", newWall.gameObject);

                string front1Cube, front2Cube, front1Texture, front2Texture, layer1, layer2;

                Vector3 frontCubePos = Vector3.zero;
                // The saved front cube position decides which side is which: whichever of the
                // current FrontCube and BackCube lies nearer to it is treated as the saved front.
                // With no saved position the defaults 0 and 0.1 make the front side win.
                float distmin1 = 0.0f, distmin2 = 0.1f;
                if (w.frontCubePosition != null)
                {
                    frontCubePos = new Vector3(w.frontCubePosition.x, w.frontCubePosition.y, w.frontCubePosition.z);
                    distmin1 = Vector3.Distance(frontCubePos, newWall.FrontCube.position);
                    distmin2 = Vector3.Distance(frontCubePos, newWall.BackCube.position);
                }
                bool front1IsOutside = distmin1 < distmin2 ? true : false;
                if (front1IsOutside)
                {
                    front1Cube = "WallFrontCube";
                    front2Cube = "WallBackCube";
                    front1Texture = "WallFrontTexture";
                    front2Texture = "WallBackTexture";
                    layer1 = "WallFront";
                    layer2 = "WallBack";
                }
                else
                {
                    front1Cube = "WallBackCube";
                    front2Cube = "WallFrontCube";
                    front1Texture = "WallBackTexture";
                    front2Texture = "WallFrontTexture";
                    layer1 = "WallBack";
                    layer2 = "WallFront";
                }

                // Products and textures saved for the front go to whichever side was picked above,
                // so they follow the physical side even if the rebuilt wall is flipped.
                SetProducts(r, w.frontCubeProducts, front1Cube, newWall.gameObject);
                SetProducts(r, w.backCubeProducts, front2Cube, newWall.gameObject);
                SetProducts(r, w.frontTextureProducts, front1Texture, newWall.gameObject);
                SetProducts(r, w.backTextureProducts, front2Texture, newWall.gameObject);

                // A texture material id of 0 means none; otherwise it is queued on the wall under
                // the layer for its side.
                if (w.frontTextureMat != null)
                {
                    if (w.frontTextureMat.id != 0)
                    {
                        weltaNor.GenerateProducts generateProd = new weltaNor.GenerateProducts();
                        generateProd.layer = layer1;
                        generateProd.myRoom = r;
                        generateProd.newGO = newWall.gameObject;
                        AddToGenerateList(w.frontTextureMat.id, generateProd);
                    }

                }
                if (w.backTextureMat != null)
                {
                    if (w.backTextureMat.id != 0)
                    {
                        weltaNor.GenerateProducts generateProd = new weltaNor.GenerateProducts();
                        generateProd.layer = layer2;
                        generateProd.myRoom = r;
                        generateProd.newGO = newWall.gameObject;
                        AddToGenerateList(w.backTextureMat.id, generateProd);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Restores the floor lock and queues the floor texture when the saved floor's myRoom is not
    /// the text "null" and its texture id is not 0; MyTextureProduct must be present whenever
    /// myRoom is set.
    /// </summary>
    void SetFloor(Room r, SaveXML.SaveRoom saveR)
    {
        if (r.floor != null)
        {
            Floor floor = r.floor.GetComponent<Floor>();
            if (saveR.floor == null)
                return;
            floor.SetLockOn(saveR.floor.islocked);
            if (saveR.floor.myRoom != "null")
            {
                if (saveR.floor.MyTextureProduct.id != 0)
                {
                    weltaNor.GenerateProducts generateProd = new weltaNor.GenerateProducts();
                    generateProd.layer = "Floor";
                    generateProd.myRoom = r;
                    generateProd.newGO = r.floor.gameObject;
                    AddToGenerateList(saveR.floor.MyTextureProduct.id, generateProd);
                }
            }
        }
    }
    /// <summary>
    /// Queues the ceiling texture under the same "null" and id 0 rules as the floor, then queues
    /// the ceiling's own products under layer "Ceiling".
    /// </summary>
    void SetCeiling(Room r, SaveXML.SaveRoom saveR)
    {
        if (r.floor != null)
        {
            if (saveR.ceiling == null)
                return;
            if (saveR.ceiling.myRoom != "null")
            {
                if (saveR.ceiling.MyTextureProduct.id != 0)
                {
                    weltaNor.GenerateProducts generateProd = new weltaNor.GenerateProducts();
                    generateProd.layer = "Ceiling";
                    generateProd.myRoom = r;
                    generateProd.newGO = r.ceiling.gameObject;
                    AddToGenerateList(saveR.ceiling.MyTextureProduct.id, generateProd);
                }
            }

            SetProducts(r, saveR.ceiling.cartProductsList, "Ceiling");
        }
    }
    /// <summary>
    /// Restores label visibility and moves the label to its saved world position.
    /// </summary>
    void SetLabel(Room r, SaveXML.SaveRoom saveR)
    {
        r.ShowLabel(saveR.showLabel);
        r.labelTextMesh.transform.position = new Vector3(saveR.labelTextMesh.transform.position.x, saveR.labelTextMesh.transform.position.y, saveR.labelTextMesh.transform.position.z);

    }

    /// <summary>
    /// Queues one placement per saved instance under the product's id. Example: product 12 saved
    /// with 3 gameobjects adds 3 entries to generateList[12], each with this room, layer and
    /// parent.
    /// </summary>
    void SetProducts(Room r, List<SaveXML.SaveCartProducts> cartProductsList, string layer, GameObject newGo = null)
    {
        foreach (SaveXML.SaveCartProducts p in cartProductsList)
        {

            foreach (SaveXML.SaveDragSceneItems gameobject in p.gameobjects)
            {
                weltaNor.GenerateProducts generateProd = new weltaNor.GenerateProducts(r, layer, newGo, gameobject);
                AddToGenerateList(p.product.id, generateProd);
            }
        }
    }

    /// <summary>
    /// Same as SetProducts but builds GenerateProductsNew records tied to a Wall_New and queues
    /// them in generateListNew.
    /// </summary>
    void SetProductsNew(Wall_New w, List<SaveXML.SaveCartProducts> cartProductsList, string layer, GameObject newGo = null)
    {
        foreach (SaveXML.SaveCartProducts p in cartProductsList)
        {

            foreach (SaveXML.SaveDragSceneItems gameobject in p.gameobjects)
            {
                weltaNor.GenerateProductsNew generateProd = new weltaNor.GenerateProductsNew(w, layer, newGo, gameobject);
                AddToGenerateListNew(p.product.id, generateProd);
            }
        }
    }

    /// <summary>
    /// Groups by product id, creating the list on the first entry for that id; repeated ids append,
    /// so every instance is kept.
    /// </summary>
    void AddToGenerateList(int id, weltaNor.GenerateProducts generateProd)
    {
        if (!generateList.ContainsKey(id))
        {
            generateList.Add(id, new List<weltaNor.GenerateProducts>());
            generateList[id].Add(generateProd);
        }
        else
        {
            generateList[id].Add(generateProd);
        }



    }
    void AddToGenerateListNew(int id, weltaNor.GenerateProductsNew generateProd)
    {
        if (!generateListNew.ContainsKey(id))
        {
            generateListNew.Add(id, new List<weltaNor.GenerateProductsNew>());
            generateListNew[id].Add(generateProd);
        }
        else
        {
            generateListNew[id].Add(generateProd);
        }



    }


    /// <summary>
    /// Makes the two toggles behave as a pair: the clicked one ends up on and the other off. The
    /// freeze sprite is shown only while "new design" is chosen.
    /// </summary>
    void SelectNewLoadOption(tk2dUIToggleButton clickedButton)
    {
        if (clickedButton == NewDesignToggle)
        {
            freezeSprite.SetActive(true);
            LoadDesignToggle.IsOn = false;
        }
        else
        {
            freezeSprite.SetActive(false);
            NewDesignToggle.IsOn = false;
        }
        clickedButton.IsOn = true;
    }


    /// <summary>
    /// Moves the hover bar from the previously selected row to the clicked one, so only one row
    /// shows it.
    /// </summary>
    void SelectDesignname(tk2dUIItem clickedItem)
    {
        if (selectedLoadOption != null)
            selectedLoadOption.transform.Find("hover_bar").gameObject.SetActive(false);
        selectedLoadOption = clickedItem;
        clickedItem.transform.Find("hover_bar").gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows the selected row's bar again after a hover on that same row.
    /// </summary>
    void SetHoverForSelectedDesignName(tk2dUIHoverItem hoverItem)
    {
        if (selectedLoadOption == hoverItem.GetComponent<tk2dUIItem>())
        {
            selectedLoadOption.transform.Find("hover_bar").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Clones the hidden reference row once per design, gives each clone its design and title, and
    /// stacks them 0.4 units apart downward. The reference's collider is enabled only while
    /// cloning, so the clones get an enabled collider and the reference itself stays unclickable.
    /// </summary>
    void ShowLoadOptions(List<ApisXML.Design> incomingList)
    {
        print(incomingList.Count);
        loadOptionRefrence.GetComponent<BoxCollider>().enabled = true;
        int j = 1;
        for (int i = 0; i < incomingList.Count; i++)
        {
            float posY = loadOptionRefrence.localPosition.y;
            var loadOption = (GameObject)MonoBehaviour.Instantiate(loadOptionRefrence.gameObject, loadOptionRefrence.position, Quaternion.identity);
            loadOption.transform.parent = loadScrollArea.contentContainer.transform;
            loadOption.SetActive(true);
            loadOption.AddComponent<loadDesignContainer>();

            loadOption.GetComponent<loadDesignContainer>().LoadedDesign = incomingList[i];
            posY = loadOptionRefrence.localPosition.y;
            // Example: the reference at y 2 puts row 0 at 2, row 3 at 0.8 and row 6 at -0.4.
            float upperPos = posY-0.4f * i;
            loadOption.GetComponentInChildren<TextMesh>().text = incomingList[i].title;
            loadOption.transform.localPosition = new Vector3(loadOption.transform.localPosition.x, upperPos, loadOption.transform.localPosition.z);
            // From the seventh row on the scroll content grows by 0.4 per row; with 9 designs rows
            // 6, 7 and 8 leave ContentLength at the visible length plus 1.2.
            if (i > 5)
            {
                loadScrollArea.ContentLength = loadScrollArea.VisibleAreaLength+ 0.4f * j;
                j++;
            }
            createdLoadItems.Add(loadOption);

        }
        loadOptionRefrence.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// "New design" closes the popup, shows a redirect message and, on desktop and WSA players,
    /// shows the browser background and opens the new design scene. "Load design" needs a selected
    /// row: it stores that design's id, sets loadFrompopup so the reloaded scene keeps the id, and
    /// reloads "planner".
    /// </summary>
    public void OkNewLoad()
    {
        if (NewDesignToggle.IsOn)
        {
            ConfigStatics.PrintIt("load","abc");
			CloseNewLoadPopup ();
            StartCoroutine(mousePointer.guiCamera.GetComponent<clicker>().ShowResponsePopup("Redirecting to the Create New Design page"));

            // On other platforms only the message is shown and no scene is loaded here.
            if (Application.platform == RuntimePlatform.OSXPlayer
                || Application.platform == RuntimePlatform.WindowsPlayer
                || Application.platform == RuntimePlatform.WSAPlayerX64
                || Application.platform == RuntimePlatform.WSAPlayerX86)
            {
                GameObject goBrowser = GameObject.FindGameObjectWithTag("Browser");
                if (goBrowser != null)
                {
                    goBrowser.transform.root.GetComponent<InAppBrowserActions>().bgImage.gameObject.SetActive(true);
                }
				UnityEngine.SceneManagement.SceneManager.LoadScene ("selvitoNewDesignScreen");
			}
        }

        else if (LoadDesignToggle.IsOn)
        {
		

            if (selectedLoadOption != null)
            {
                CloseNewLoadPopup();
                print("loading  " + selectedLoadOption.name);
                ApisXML.Design selecteddesign = selectedLoadOption.GetComponent<loadDesignContainer>().LoadedDesign;
                loadFrompopup = true;
                ReceiveURL(selecteddesign.designId);

                UnityEngine.SceneManagement.SceneManager.LoadScene("planner");
            }
            else
            {
                print("nothing selected");
            }
        }
    }

    /// <summary>
    /// Reloads "planner" with the id currently in InAppBrowserActions.loadID; text that does not
    /// parse makes TryParse give 0, and the popup flag keeps that id across the reload.
    /// </summary>
    public void SuperLoad()
    {
        loadFrompopup = true;
        int id1 = 0;
		int.TryParse (InAppBrowserActions.loadID, out id1); 
		ReceiveURL(id1);
        Application.LoadLevel("planner");
    }

    /// <summary>
    /// Hides the popup and, when the tools controller object exists, lets the main tool functions
    /// reset their last sprite.
    /// </summary>
    void CloseNewLoadPopup()
    {
        NewLoadPopup.SetActive(false);
        if (ActivateTools.scriptControlerGO != null)
        {
            mainToolFunctions.toolScriptGo.GetComponent<mainToolFunctions>().ResetLastSprite();
        }
    }

    /// <summary>
    /// Old rows are destroyed before the popup is shown and the list is fetched again, so a
    /// reopened popup does not stack duplicates.
    /// </summary>
    void ShowNewLoadPopup()
    {
        DeleteLoadItems();
        NewLoadPopup.SetActive(true);

        StartCoroutine(LoadSavedDesigns());
    }

    /// <summary>
    /// Posts the user id to the saved-designs endpoint and reads the body as an ApisXML.Response;
    /// rows are added only when result is true.
    /// </summary>
    IEnumerator LoadSavedDesigns()
    {
        WWWForm form = new WWWForm();
        form.AddField("user_id", ConfigStatics.user_id);

        UnityWebRequest www = UnityWebRequest.Post(ConfigStatics.url [ConfigStatics.apiLink] + "GetLastSavedDesigns", form);
        www.chunkedTransfer = false;

        yield return www.SendWebRequest();
        ApisXML.Response iXML = (ApisXML.Response)serializer.Deserialize(new StringReader(www.downloadHandler.text));
        if (iXML.result)
        {
            ShowLoadOptions(iXML.design);
        }
    }

	public void DeleteLoadItems ()
	{
		// Each cloned row is destroyed and then the list is emptied so the next fill starts from
		// zero.
		for (int i = 0; i < createdLoadItems.Count; i++)
        {
			Destroy (createdLoadItems[i]);
        }
        createdLoadItems.Clear();
	}
    /// <summary>
    /// Fetch design from database and download it
    /// </summary>
    /// <param name="id"></param>
    /// <param name="saveas">True If Design is NOT to be download: to be true for Save As.</param>
    /// <returns></returns>
    
	public IEnumerator GetDesignDetails (int id, bool saveas = false)
	{
        // Requests the design record from ".../getcurrentdesign/design_id/{id}/user_id/{user}"; a
        // failed request hides the loading screen and ends here.
        UnityWebRequest www = UnityWebRequest.Get(ConfigStatics.url[ConfigStatics.apiLink] + "getcurrentdesign/design_id/" + id + "/user_id/" + ConfigStatics.user_id);
        www.chunkedTransfer = false;

        yield return www.SendWebRequest();
        if (www.error != null)
        {
            print(www.error);
            ShowLoadingScreen(false);
            yield break;
        }

		ApisXML.Response currentResponse = (ApisXML.Response)serializer.Deserialize(new StringReader(www.downloadHandler.text));
        if (currentResponse.result)
        {
            // Only the first design in the response is used; its title is shown and its id becomes
            // currentId.
            currentDesign = currentResponse.design[0];
            SetDesignTitle(currentDesign.title);
            string xml = www.downloadHandler.text;
            ConfigStatics.PrintIt("load", xml);
            LoadScene.currentId = currentDesign.designId;
            bool backscanLoaded = false;
            // With saved XML and no Save As, the back scan is fetched first and the XML is loaded
            // after it; without a back scan the XML is loaded straight away.
            if (currentDesign.xml_path != null && !saveas)
            {

                #region Backscan Download

                if (currentResponse.back_scan != null)
                {
                    yield return CreateBackScanning(currentResponse.back_scan);
                    backscanLoaded = true;
                }
                else
                {
                    // The load goes through the LoadScene component on the GUI camera.
                    mousePointer.guiCamera.GetComponent<LoadScene>().LoadASceneFromXml();
                }
                #endregion              
            }
            else
            {
                if (saveas)
                {
                    backscanLoaded = true;
                }
                // With no saved XML, or for Save As, no scene is loaded; xml_path is pointed at
                // "media/designxml/{id}.xml" under serverIP and the loading screen is hidden.
                currentDesign.xml_path = ConfigStatics.serverIP + "media/designxml/" + id + ".xml";
                ShowLoadingScreen(false);
            }
            // Covers designs whose XML was not loaded above: the back scan is still fetched but
            // with loadXml false; with no back scan the flag is set at once so CheckLoadComplete
            // can succeed. Save As skips this block entirely.
            if (!backscanLoaded)
            {
                if (currentResponse.back_scan != null)
                {
                    yield return CreateBackScanning(currentResponse.back_scan, false);
                }
                else
                {
                    BackScanDownloadComplete = true;
                    CheckLoadComplete();
                }

            }
        }
        else
        {
            ShowLoadingScreen(false);
        }
    }


    /// <summary>
    /// Sizes and turns the back scan object, copies the record onto its BackScan component and then
    /// downloads the image. In "imperial" format the sizes are feet plus inches turned into metres;
    /// any other format uses height and width as given. Both end up times 0.4 on the z and x scale.
    /// </summary>
    IEnumerator CreateBackScanning(ApisXML.BackScanning backscan, bool loadXml = true)
    {
        Vector3 scaleFactor = backScanObj.transform.localScale;
        if (backscan.format == "imperial")
        {
            Vector2 dimensions;
            // Example: height 10 and height_inch 6 give 126 inches, 3.2004 m after 0.0254, and a z
            // scale of 1.28016.
            dimensions.x = backscan.height * 12 + backscan.height_inch;
            dimensions.y = backscan.width * 12 + backscan.width_inch;
            Vector2 backscanSize = dimensions * 0.0254f; //meter
            scaleFactor.z = (backscanSize.x) * 0.4f;
            scaleFactor.x = (backscanSize.y) * 0.4f;
        }
        else
        {
            scaleFactor.z = (backscan.height) * 0.4f;
            scaleFactor.x = (backscan.width) * 0.4f;
        }
        backScanObj.transform.localScale = scaleFactor;
        // The saved rotation is added to 270 about y; a rotation of 90 gives 360.
        float degree = 270 + backscan.rotation;
        backScanObj.transform.localEulerAngles = new Vector3(0, degree, 0);

        BackScan attachedBackScanScript = backScanObj.GetComponent<BackScan>();
        attachedBackScanScript.file = backscan.file;
        attachedBackScanScript.width = backscan.width;
        attachedBackScanScript.height = backscan.height;
        attachedBackScanScript.height_inch = backscan.height_inch;
        attachedBackScanScript.width_inch = backscan.width_inch;
        // "imperial" maps to "in" and every other format to "mt"; ScaleBackScanning and
        // SetBackScan later rely on this value.
        attachedBackScanScript.measureUnit = backscan.format == "imperial" ? "in" : "mt";
        yield return StartCoroutine(DownloadBackScan(backscan, loadXml));
    }


    IEnumerator DownloadBackScan(ApisXML.BackScanning backscan, bool loadXml)
    {
        // Placeholder texture, replaced by the downloaded one before it is used.
        Texture2D texture = new Texture2D(195, 97);
        print(backscan.file);
		// Line breaks and spaces around the saved file URL are stripped before requesting it.
		string img = backscan.file.Trim('\n', '\r', ' ').Trim();
		print (img);
        UnityWebRequest www = UnityWebRequestTexture.GetTexture(img); 

        www.chunkedTransfer = false;
        yield return www.SendWebRequest();
        print(www.downloadHandler.text);
        texture = ((DownloadHandlerTexture)www.downloadHandler).texture;
        backScanObj.GetComponent<Renderer>().material.mainTexture = texture;
        backScanObj.SetActive(true);
        BackScanDownloadComplete = true;
        CheckLoadComplete();
        // The design XML is loaded only after the back scan image, so SetBackScan sees a non-empty
        // BackScan.file and applies the saved transform. A design never saved has no XML to load.
        if (loadXml)
            mousePointer.guiCamera.GetComponent<LoadScene>().LoadASceneFromXml();
    }
    /// <summary>
    /// Recomputes the back scan scale from a BackScan component with the same formula as
    /// CreateBackScanning, choosing the feet-and-inches path only when measureUnit is "in".
    /// </summary>
    public void ScaleBackScanning(BackScan backscan)
    {
        Vector3 scaleFactor = backScanObj.transform.localScale;
        if (backscan.measureUnit == "in")
        {
            Vector2 dimensions;
            dimensions.x = backscan.height * 12 + backscan.height_inch;
            dimensions.y = backscan.width * 12 + backscan.width_inch;
            Vector2 backscanSize = dimensions * 0.0254f; //meter
            scaleFactor.z = (backscanSize.x) * 0.4f;
            scaleFactor.x = (backscanSize.y) * 0.4f;
        }
        else
        {
            scaleFactor.z = (backscan.height) * 0.4f;
            scaleFactor.x = (backscan.width) * 0.4f;
        }
        backScanObj.transform.localScale = scaleFactor;
    }

    /// <summary>
    /// All three flags must be true. The undo and redo history is cleared here, so steps taken
    /// while loading are not undoable.
    /// </summary>
    public void CheckLoadComplete()
    {


        if (BackScanDownloadComplete && isLoadComplete && productParser.allProductsLoaded)
        {
            UndoScene.ClearUndoRedoList();
            ShowLoadingScreen(false);

        }
    }

    // method to make on/off the loading if(LoadScene.showLoading)
    public void ShowLoadingScreen(bool show)
    {
        // Stopping also starts WaitFor for one second, which only waits.
        if (showLoading)
        {
            logoAnimGo.SetActive(show);
            if (show)
            {
                logoAnimAnimationGo.Play();

            }
            else
            {
                logoAnimAnimationGo.Stop();
                StartCoroutine(WaitFor(1));
            }
        }
    }

    /// <summary>
    /// Hides the loading screen regardless of the completion flags, still subject to showLoading.
    /// </summary>
    public void ForeceLoadOff()
    {
        ShowLoadingScreen(false);
    }

    IEnumerator WaitFor(float time)
    {
        yield return new WaitForSeconds(time);
    }


    /// <summary>
    /// Shows the design title on the title text mesh; SetDesignTitle is called from
    /// GetDesignDetails.
    /// </summary>
    void SetDesignTitle(string title)
    {
        designTitleTextMesh.text = title;

    }

    public void ShowDesignName()
    {
        designTitleTextMesh.gameObject.SetActive(true);
    }


    public void HideDesignName()
    {
        designTitleTextMesh.gameObject.SetActive(false);

    }

    /// <summary>
    /// Hands every saved point, in saved order, to DrawLine76 as Vector3 values.
    /// </summary>
    public void LoadPointList(SaveXML.Save currentScene)
    {
        List<Vector3> pointlist = new List<Vector3>();
        foreach (var p in currentScene.pointListComplete)
        {
            pointlist.Add(new Vector3(p.x, p.y, p.z));
        }
        print(currentScene.pointListComplete.Count);
        mousePointer.newGlobalCam.GetComponent<DrawLine76>().LoadPoints(pointlist);

    }

    /// <summary>
    /// Collects the positions of all pillars of every old-format room, room by room, keeping
    /// duplicates, and passes them to DrawLine76 in one call.
    /// </summary>
    public void LoadOldPillarPoints(SaveXML.Save currentScene)
    {
        List<Vector3> positions = new List<Vector3>();
        foreach (var r in currentScene.room)
        {
            foreach (var p in r.pillars)
            {
                positions.Add(new Vector3(p.transform.position.x, p.transform.position.y, p.transform.position.z));
            }
        }
        mousePointer.newGlobalCam.GetComponent<DrawLine76>().LoadOldPillarPositions(positions);
    }
    /// <summary>
    /// Builds one "DummyFloor" placeholder per saved floor, keeps its lock state and queues its
    /// texture on face 0 when the product id is not 0.
    /// </summary>
    public void LoadFloorsNew(SaveXML.Save currentScene)
    {
        List<SaveXML.SaveFloorNewLocal> floorList = new List<SaveXML.SaveFloorNewLocal>();
        if (currentScene.saveFloorGlobal.Count > 0)
        {
            foreach (var floor in currentScene.saveFloorGlobal)
            {
                GameObject TFGO = new GameObject();
                TFGO.name = "DummyFloor";
                Floor_New tempFloor = TFGO.AddComponent<Floor_New>();
                if (floor.floorTexture != null)
                {
                    if (floor.floorTexture.product.id != 0)
                    {
                        weltaNor.GenerateProductsNew generateProd = new weltaNor.GenerateProductsNew();
                        generateProd.layer = "Floor";
                        generateProd.faceIndex = 0;
                        generateProd.newGO = TFGO;
                        AddToGenerateListNew(floor.floorTexture.product.id, generateProd);
                    }
                }
                tempFloorObjList.Add(TFGO);
                tempFloor.islocked = floor.islocked;
                tempFloorList.Add(tempFloor);
            }
        }
    }
    /// <summary>
    /// Builds one "DummyRoom" placeholder per saved room, only when at least one floor was saved.
    /// The label is moved to the saved position only if the new component already has a
    /// labelTextMesh.
    /// </summary>
    public void LoadRoomssNew(SaveXML.Save currentScene)
    {
        List<SaveXML.SaveFloorNewLocal> floorList = new List<SaveXML.SaveFloorNewLocal>();
        if (currentScene.saveFloorGlobal.Count > 0)
        {
            foreach (var room in currentScene.room_new_Global)
            {
                GameObject TFGO = new GameObject();
                TFGO.name = "DummyRoom";
                Room_New tempRoom = TFGO.AddComponent<Room_New>();

                tempRoom.room_name = room.room_name;
                tempRoom.room_label = room.room_label;
                tempRoom.ShowRoomCiling = room.showRoomCeiling;

                if (room.savedLabelPos != null)
                {
                    tempRoom.savedlabelpos.x = room.savedLabelPos.x;
                    tempRoom.savedlabelpos.y = room.savedLabelPos.y;
                    tempRoom.savedlabelpos.z = room.savedLabelPos.z;
                    if(tempRoom.labelTextMesh != null)
                    {
                        tempRoom.labelTextMesh.transform.position = tempRoom.savedlabelpos;
                    }   
                }
                
                tempRoomList.Add(tempRoom);
            }
        }
    }
    /// <summary>
    /// Builds one "Dummyceiling" placeholder per saved ceiling, again only when at least one floor
    /// was saved, and queues its material on face 0 when the product id is not 0.
    /// </summary>
    public void LoadCeilingNew(SaveXML.Save currentScene)
    {
        List<SaveXML.SaveCeilingNewLocal> ceilingList = new List<SaveXML.SaveCeilingNewLocal>();
        if (currentScene.saveFloorGlobal.Count > 0)
        {
            foreach (var cielling in currentScene.saveCeilingGlobal)
            {
                GameObject TFGO = new GameObject();
                TFGO.name = "Dummyceiling";
                Ceiling_New tempFloor = TFGO.AddComponent<Ceiling_New>();
                if (cielling.ceilMaterialProduct != null)
                {
                    if (cielling.ceilMaterialProduct.product.id != 0)
                    {
                        weltaNor.GenerateProductsNew generateProd = new weltaNor.GenerateProductsNew();
                        generateProd.layer = "Ceiling";
                        generateProd.faceIndex = 0;
                        generateProd.newGO = TFGO;
                        AddToGenerateListNew(cielling.ceilMaterialProduct.product.id, generateProd);
                    }
                }
                tempCeilingObjList.Add(TFGO);
                tempCeilingList.Add(tempFloor);
            }
            if (tempCeilingList.Count > 0)
            {
                print("toload rooms   " + tempCeilingList.Count);
            }
        }
    }
    /// <summary>
    /// Used to load all walls with there colors and textures
    /// </summary>
    /// <param name="currentScene"></param>
    /// <returns></returns>
    public IEnumerator LoadSavedWalls(SaveXML.Save currentScene)
    {
        List<GameObject> invertedCubeList = new List<GameObject>();

        List<GameObject> toLoadCubeList = new List<GameObject>();
        // Waits 1.5 s before reading DrawLine76.cubeList, so work started elsewhere has time to
        // fill it.
        yield return new WaitForSeconds(1.5f);

        List<Wall_New> tolLoadVect = new List<Wall_New>();
        int toloadWalls = currentScene.allSavedWall.Count;
        int actualLoadedWalls = 0;
        // With no saved walls this only waits one frame; the loops then do nothing, 0 loaded
        // equals 0 to load, and floors, rooms, ceilings and outer products are still processed.
        if (currentScene.allSavedWall.Count < 1)
        {

            yield return null;
        }
        // Up to two passes over the cubes: first in reverse order, then in forward order. Cube i
        // is always compared with saved wall i, so the order decides which pairs can match; the
        // second pass runs only when the first left some walls unmatched.
        for(int z = 0  ; z <2 ; z++)
        {
            toLoadCubeList.Clear();
            if (z == 0)
            {
                for (int x = mousePointer.newGlobalCam.GetComponent<DrawLine76>().cubeList.Count - 1; x > -1; x--)
                {
                    toLoadCubeList.Add((GameObject)mousePointer.newGlobalCam.GetComponent<DrawLine76>().cubeList[x]);
                }
            }
            else
            {
                for (int x = 0; x < mousePointer.newGlobalCam.GetComponent<DrawLine76>().cubeList.Count; x++)
                {
                    toLoadCubeList.Add((GameObject)mousePointer.newGlobalCam.GetComponent<DrawLine76>().cubeList[x]);
                }
            }
            // The loop runs over the shorter of the cube list and allSavedWall, since both are
            // indexed with the same i.
            for (int i = 0; i < toLoadCubeList.Count && i < currentScene.allSavedWall.Count; i++)

            {
				if (currentScene.allSavedWall.Count < 1)
                {
                    break;
                }

                GameObject outerLoadObject = toLoadCubeList[i];
                bool tempAlreadySame = false;
                tempAlreadySame = false;
                List<Vector3> tempGOvectorx3 = new List<Vector3>();
                Wall_New outerTempWallGO = outerLoadObject.GetComponent<Wall_New>();
                SaveXML.SaveWallNewGlobal saveWall = currentScene.allSavedWall[i];

                for (int j = 0; j < outerTempWallGO.wallPillarPointList.Count; j++)
                {
                    tempGOvectorx3.Add(outerTempWallGO.wallPillarPointList[j]);
                }

                // A cube and a saved wall match only when their pillar point lists have the same
                // length and equal points in the same order; a cube with a different count is
                // skipped.
                if ((currentScene.allSavedWall[i].wallPillarPointList.Count) == (tempGOvectorx3.Count))
                {
                    for (int j = 0; j < (currentScene.allSavedWall[i].wallPillarPointList.Count); j++)
                    {
                        tempAlreadySame = true;
                        // Unity's Vector3 inequality tolerates very small differences, so points
                        // that differ only by float rounding still match.
                        if ((currentScene.allSavedWall[i].wallPillarPointList[j]) != (tempGOvectorx3[j]))
                        {
                            tempAlreadySame = false;
                            break;
                        }

                    }
                }

                if (!tempAlreadySame)
                {
                    continue;

                }
                else
                {
                    // Each match increases the count that decides whether the second pass is
                    // needed.
                    actualLoadedWalls += 1;
                    outerTempWallGO.thickness = currentScene.allSavedWall[i].thickness;
                    outerTempWallGO.wallMeasureVal = currentScene.allSavedWall[i].wallMeasureVal;
                    outerTempWallGO.WallName = currentScene.allSavedWall[i].wall_name;
                    outerTempWallGO.ifTopTextureDefault = currentScene.allSavedWall[i].isDefaultTopTexture;
                    SetProductsNew(outerTempWallGO, currentScene.allSavedWall[i].frontTextureProducts, "WallFrontTexture", outerTempWallGO.gameObject);
                    SetProductsNew(outerTempWallGO, currentScene.allSavedWall[i].centerLineProducts, "WallCenterLine", outerTempWallGO.gameObject);
                    outerTempWallGO.isMovable = currentScene.allSavedWall[i].isMovable;
                    outerTempWallGO.WallName = currentScene.allSavedWall[i].wall_name;

                    if (currentScene.allSavedWall[i].islocked)
                    {
                        outerTempWallGO.SetLockOn();
                    }
                    else
                    {
                        outerTempWallGO.SetLockOff();
                    }


                    // The saved total (0 when the wall's thickness was never set) is split evenly over the sides.
                    if (outerTempWallGO.thickness > 0)
                    {
                        outerTempWallGO.innerthickness = outerTempWallGO.thickness / 2;
                        outerTempWallGO.outerthickness = outerTempWallGO.thickness / 2;
                    }
                    float innerThickness, outerThickness;
                    // Same unit rule as for the old walls: 200 gives 100 per side, and in the "in"
                    // unit 3.93701 per side.
                    if (productInfopannel.measurementUnit == "in")
                    {
                        innerThickness = outerTempWallGO.innerthickness * 0.0393701f;
                        outerThickness = outerTempWallGO.outerthickness * 0.0393701f;
                    }
                    else
                    {
                        innerThickness = outerTempWallGO.innerthickness;
                        outerThickness = outerTempWallGO.outerthickness;
                    }
                    outerTempWallGO.isHidden = currentScene.allSavedWall[i].isHidden;
                    outerTempWallGO.SetWallThickness(innerThickness, outerThickness);
                    // Hidden walls keep their state but stop rendering.
                    outerTempWallGO.GetComponent<MeshRenderer>().enabled = !outerTempWallGO.isHidden;

                    // Saved material colours are appended to any the wall already holds.
                    foreach (Color kk in saveWall.saveAllWallMaterialsColors)
                    {
                        outerTempWallGO.allWallMaterialColor.Add(kk);
                    }

                    // Up to six wall face textures are queued, all under layer "WallBack" with
                    // faceIndex 0 to 5 matching wallTexture0S to wallTexture5S; a missing entry or
                    // id 0 queues nothing.
                    string layer = "WallBack";
                    if (currentScene.allSavedWall[i].wallTexture0S != null)
                    {
                        if (currentScene.allSavedWall[i].wallTexture0S.product.id != 0)
                        {
                            weltaNor.GenerateProductsNew generateProd = new weltaNor.GenerateProductsNew();
                            generateProd.layer = layer;
                            generateProd.faceIndex = 0;
                            generateProd.newGO = outerTempWallGO.gameObject;
                            AddToGenerateListNew(currentScene.allSavedWall[i].wallTexture0S.product.id, generateProd);
                        }
                    }
                    if (currentScene.allSavedWall[i].wallTexture1S != null)
                    {
                        if (currentScene.allSavedWall[i].wallTexture1S.product.id != 0)
                        {
                            weltaNor.GenerateProductsNew generateProd = new weltaNor.GenerateProductsNew();
                            generateProd.layer = layer;
                            generateProd.faceIndex = 1;
                            generateProd.newGO = outerTempWallGO.gameObject;
                            AddToGenerateListNew(currentScene.allSavedWall[i].wallTexture1S.product.id, generateProd);
                        }
                    }
                    if (currentScene.allSavedWall[i].wallTexture2S != null)
                    {
                        if (currentScene.allSavedWall[i].wallTexture2S.product.id != 0)
                        {
                            weltaNor.GenerateProductsNew generateProd = new weltaNor.GenerateProductsNew();
                            generateProd.layer = layer;
                            generateProd.faceIndex = 2;
                            generateProd.newGO = outerTempWallGO.gameObject;
                            AddToGenerateListNew(currentScene.allSavedWall[i].wallTexture2S.product.id, generateProd);
                        }
                    }
                    if (currentScene.allSavedWall[i].wallTexture3S != null)
                    {
                        if (currentScene.allSavedWall[i].wallTexture3S.product.id != 0)
                        {
                            weltaNor.GenerateProductsNew generateProd = new weltaNor.GenerateProductsNew();
                            generateProd.layer = layer;
                            generateProd.faceIndex = 3;
                            generateProd.newGO = outerTempWallGO.gameObject;
                            AddToGenerateListNew(currentScene.allSavedWall[i].wallTexture3S.product.id, generateProd);
                        }
                    }
                    if (currentScene.allSavedWall[i].wallTexture4S != null)
                    {
                        if (currentScene.allSavedWall[i].wallTexture4S.product.id != 0)
                        {
                            weltaNor.GenerateProductsNew generateProd = new weltaNor.GenerateProductsNew();
                            generateProd.layer = layer;
                            generateProd.faceIndex = 4;
                            generateProd.newGO = outerTempWallGO.gameObject;
                            AddToGenerateListNew(currentScene.allSavedWall[i].wallTexture4S.product.id, generateProd);
                        }
                    }
                    if (currentScene.allSavedWall[i].wallTexture5S != null)
                    {
                        if (currentScene.allSavedWall[i].wallTexture5S.product.id != 0)
                        {
                            weltaNor.GenerateProductsNew generateProd = new weltaNor.GenerateProductsNew();
                            generateProd.layer = layer;
                            generateProd.faceIndex = 5;
                            generateProd.newGO = outerTempWallGO.gameObject;
                            AddToGenerateListNew(currentScene.allSavedWall[i].wallTexture5S.product.id, generateProd);
                        }
                    }
                }
            }
            // Stops after a pass once the number of matches equals the number of saved walls.
            if (actualLoadedWalls == toloadWalls)
            {
                break;
            }
        }
        print(currentScene.pointListComplete.Count);
        // Floors, rooms and ceilings are queued after the walls.
        LoadFloorsNew(currentScene);
        LoadRoomssNew(currentScene);
        LoadCeilingNew(currentScene);
        // Outer products come last so GetProducts receives every queued wall, floor and ceiling
        // entry in one call.
        yield return CreateOuterProducts(currentScene);
    }

    /// <summary>
    /// Moves the products of old-format rooms onto one holder wall in generateListNew: back and
    /// front cube products and centre line products under "WallCenterLine", texture materials under
    /// "WallFront" or "WallBack", and room and ceiling products under "Outer".
    /// </summary>
    void LoadOldRooms( SaveXML.Save incomingScene)
    {
        if (wallnewObj == null)
        {
            GameObject go = new GameObject();
            go.name = "OldObjectsHolder";
            wallnewObj = go.AddComponent<Wall_New>();
        }
        
        
        List<SaveXML.SaveCartProducts> alltemp = new List<SaveXML.SaveCartProducts>();
        List<SaveXML.SaveRoom> roomList = incomingScene.room;

        foreach (SaveXML.SaveRoom saveRoom in roomList)
        {

            foreach (SaveXML.SaveWall saveWall in saveRoom.walls)
            {
                List<SaveXML.SaveCartProducts> allProductList = new List<SaveXML.SaveCartProducts>();

                foreach (var t1 in saveWall.backCubeProducts)
                {
                    alltemp.Add(t1);
                }

                // Cube products of either side are queued under the centre line layer on the
                // holder, not under a front or back layer.
                SetProductsNew(wallnewObj, saveWall.backCubeProducts, "WallCenterLine", wallnewObj.gameObject);


                foreach (var t2 in saveWall.frontCubeProducts)
                {
                    alltemp.Add(t2);
                }
                SetProductsNew(wallnewObj, saveWall.frontCubeProducts, "WallCenterLine", wallnewObj.gameObject);

                foreach (var t3 in saveWall.backTextureProducts)
                {
                    alltemp.Add(t3);
                }
                foreach (var t4 in saveWall.frontTextureProducts)
                {
                    alltemp.Add(t4);
                }


                // As in SetWalls, a material id of 0 queues nothing.
                if (saveWall.frontTextureMat != null)
                {
                    if (saveWall.frontTextureMat.id != 0)
                    {
                        weltaNor.GenerateProductsNew generateProd = new weltaNor.GenerateProductsNew();
                        generateProd.layer = "WallFront";
                        generateProd.newGO = wallnewObj.gameObject;
                        AddToGenerateListNew(saveWall.frontTextureMat.id,generateProd);
                    }

                }
                if (saveWall.backTextureMat != null)
                {
                    if (saveWall.backTextureMat.id != 0)
                    {
                        weltaNor.GenerateProductsNew generateProd = new weltaNor.GenerateProductsNew();
                        generateProd.layer = "WallBack";
                        generateProd.newGO = wallnewObj.gameObject;
                        AddToGenerateListNew(saveWall.backTextureMat.id,generateProd);
                    }
                }

                SetProductsNew(wallnewObj, saveWall.centerLineProducts, "WallCenterLine", wallnewObj.gameObject);

            }


            // Room-level products go under "Outer", the same layer CreateOuterProducts uses.
            SetProductsNew(wallnewObj, saveRoom.cartProductsList, "Outer", wallnewObj.gameObject);
            // A saved room with no ceiling has no ceiling products to add.
            if (saveRoom.ceiling != null)
                SetProductsNew(wallnewObj, saveRoom.ceiling.cartProductsList, "Outer", wallnewObj.gameObject);


        }
    }



}
