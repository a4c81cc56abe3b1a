/*
 * Switches the floor-plan editor between its tools in response to UI button presses. It keeps a
 * set of static and instance flags that other scripts read to tell which tool is live.
 * ActivateToolFunctions, StraightLineOn and ToggleFHConstructour each call resetAllBool first.
 * That call clears every tool flag, hides the camera tools and share menu, and turns off the
 * backdrop collider. Each then turns on only what the chosen tool needs: the pencil cursor sprite,
 * the wall-drawing object and a DrawLine76 mode. Start must run before any tool method, because it
 * fetches the pointer, clicker and product panel scripts those methods use.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;

public class ActivateTools : MonoBehaviour
{
    /// <summary>
    /// True while the plain selection pointer is the active tool. resetAllBool clears it. Besides
    /// Start, only the pointer and room cases of ActivateToolFunctions and ToggleFHConstructourOff
    /// set it back to true.
    /// </summary>
    public static bool basicPointerBool = true;
    public GameObject freehandConstrucour;
    /// <summary>
    /// Set by the two wall-drawing entry points. ToggleFHConstructourOff reads it to decide whether
    /// to hand control back to the basic pointer.
    /// </summary>
    public static bool ifhconstructourOn = false;
    mousePointer mousePointerScript;
    clicker clickerScript;
    public tk2dClippedSprite pencilSprite;
    tk2dSpriteDefinition pencilSpriteDefination;
    public GameObject pointerGo, multiProdGo, roomDrawGo, freeHandGO;
    public GameObject straightRoomGo,someToolGo,splitGo, wall_openingGo,measurementGo,object_positionGo,undoGo,redoGO, rotater, ObjCreater, ExitPopup,dragBackScanTool,showBackScanTool;
    /// <summary>
    /// Static copies are filled in Awake and Start so that static helpers such as removeROtateTool
    /// can reach these objects without an instance.
    /// </summary>
    public static GameObject staticObjCreater;
    public static GameObject staticRotater;
    public GameObject notesController;
    productInfopannel productInfoPannelScript;
    public static tk2dClippedSprite roomRotateIcon;
    public static string measurementUnit = "mt";
    GameObject mainCam;
    public Texture2D toolTipbg;
    public GameObject objMeasurementDirection;
    public GridSlider gridSliderScript;
    public tk2dClippedSprite exitIcon;
    public tk2dUIItem pointerButton;
    public DrawLine76 NewWallDrawScript;
    public CommonSpriteFunctions btnAddNotes;
    public OutlineSystem outlines;

    /// <summary>
    /// Publishes the object creator and this controller's GameObject as statics in Awake, so they
    /// are already set when Start methods run.
    /// </summary>
    void Awake()
    {

        staticObjCreater = ObjCreater;
        scriptControlerGO = gameObject;
    }
    public static bool deletPillarBool = false;
    /// <summary>
    /// Each pass refreshes the measurement of every wall in rooms not listed in DeletedRooms, under
    /// the unit set just before it. measurementUnit is "mt" when this returns.
    /// </summary>
    void setUnitMeter()
    {
        measurementUnit = "mt";
        foreach (Room r in CreateWallPillar.RoomsMaster)
        {
            if (!CreateWallPillar.DeletedRooms.Contains(r))
            {
                foreach (Wall w in r.walls)
                {
                    w.resetMeasurement(true);
                }
            }
        }

        measurementUnit = "mt";
        foreach (Room r in CreateWallPillar.RoomsMaster)
        {
            if (!CreateWallPillar.DeletedRooms.Contains(r))
            {
                foreach (Wall w in r.walls)
                {
                    w.resetMeasurement(true);
                }
            }
        }
    }

    /// <summary>
    /// Fetches the scripts that every tool method depends on. resetAllBool and the toggles
    /// dereference clickerScript, mousePointerScript and productInfoPannelScript, so calling them
    /// before Start throws a null reference. CreateWallPillar is initialized before its object is
    /// deactivated.
    /// </summary>
    void Start()
    {
        freehandConstrucour.GetComponent<CreateWallPillar>().Initialize();

        ifRotateGizmoOn = false;
        basicPointerBool = true;
        ifhconstructourOn = false;
        freehandConstrucour.gameObject.SetActive(false);
        mousePointerScript = gameObject.GetComponent<mousePointer>();
        // mainCam holds the GUI camera's object, not a scene camera. The clicker and the room
        // panel are looked up on it here and in the room case.
        mainCam = mousePointer.guiCamera.gameObject;
        clickerScript = mainCam.GetComponent<clicker>();
        productInfoPannelScript = mousePointer.guiCamera.GetComponent<productInfopannel>();
        staticRotater = rotater;
        roomRotateIcon = mousePointer.guiCamera.GetComponent<selectedRoomPannel>().rotateobj.GetComponent<tk2dClippedSprite>();
        gridSliderScript.InitializeGridSnap();

    }

    /// <summary>
    /// Follows the same sequence as ToggleFHConstructour, except that vertex handles are turned off
    /// and the cursor shows the straight-line sprite instead of the pencil.
    /// </summary>
    public void StraightLineOn()
    {
        print("Straight Line");
        resetAllBool();
        CreateWallPillar.dragTool = false;
        mousePointerScript.showPencilbool = true;
        clickerScript.HideCameraTools();
        clickerScript.RemoveShareMenu();
        freehandConstrucour.gameObject.SetActive(true);
        ifhconstructourOn = true;
        basicPointerBool = false;

        toolfunctions.ToggleFunctionOff("ToggleFHConstructour", gameObject);
        freehandConstrucour.GetComponent<CreateWallPillar>().VertexOff();

        mousePointerScript.pencilPointer.SetSprite("straight-line");
        NewWallDrawScript.ActiveWallDraw();

    }

    public bool notesOn;
    public static GameObject scriptControlerGO;

    public void ToggleFHConstructour()
    {
        resetAllBool();
        CreateWallPillar.dragTool = false;
        mousePointerScript.showPencilbool = true;
        clickerScript.HideCameraTools();
        clickerScript.RemoveShareMenu();
        freehandConstrucour.gameObject.SetActive(true);
        ifhconstructourOn = true;
        basicPointerBool = false;

        toolfunctions.ToggleFunctionOff("ToggleFHConstructour", gameObject);
        freehandConstrucour.GetComponent<CreateWallPillar>().VertexOn();

        mousePointerScript.pencilPointer.SetSprite("pencil");
        NewWallDrawScript.ActiveWallDraw();

    }

    /// <summary>
    /// The constructor object is activated first so OffAll is called while it is active, then it is
    /// deactivated again. The pointer is restored only when a drawing mode was on. Calling this
    /// when no drawing mode is active leaves basicPointerBool unchanged.
    /// </summary>
    public void ToggleFHConstructourOff()
    {
        freehandConstrucour.gameObject.SetActive(true);
        freehandConstrucour.GetComponent<CreateWallPillar>().OffAll();
        mousePointerScript.showPencilbool = false;
        mousePointerScript.ToggglePencilCursourOff();

        freehandConstrucour.gameObject.SetActive(false);
        if (ifhconstructourOn)
        {
            ifhconstructourOn = false;
            basicPointerBool = true;
        }
    }

    public void wallConstructorOff()
    {
        freehandConstrucour.gameObject.SetActive(false);
    }

    /// <summary>
    /// Does not call resetAllBool, so other tool flags keep their values. Both branches clear
    /// basicPointerBool, and the sprite is set only when the current one differs.
    /// </summary>
    public void ToggleWallOpening()
    {
        mousePointerScript.ToggglePencilCursourOn();
        clickerScript.HideCameraTools();
        clickerScript.RemoveShareMenu();
        toolfunctions.ToggleFunctionOff("ToggleFHConstructour", gameObject);
        if (mousePointerScript.pencilPointer.CurrentSprite.name != "wall_opening_icon")
        {
            basicPointerBool = false;
            mousePointerScript.pencilPointer.SetSprite("wall_opening_icon");
        }
        else
        {
            basicPointerBool = false;
        }

    }
    /// <summary>
    /// Shows the same wall-opening sprite as ToggleWallOpening, but turns the pencil on through
    /// switchPencilOn.
    /// </summary>
    public void ToggleSplitWalls()
    {
        mousePointerScript.switchPencilOn();
        clickerScript.HideCameraTools();
        clickerScript.RemoveShareMenu();
        toolfunctions.ToggleFunctionOff("ToggleFHConstructour", gameObject);

        if (mousePointerScript.pencilPointer.CurrentSprite.name != "wall_opening_icon")
        {
            basicPointerBool = false;
            mousePointerScript.pencilPointer.SetSprite("wall_opening_icon");
        }
        else
        {
            basicPointerBool = false;
        }
    }

    public List<GameObject> disableObjList = new List<GameObject>();
    /// <summary>
    /// Dispatches on the pressed button's GameObject name. resetAllBool runs first, so each case
    /// starts with no tool active, and a name with no case leaves every tool off. Only the pointer
    /// and room cases set basicPointerBool back to true.
    /// </summary>
    public void ActivateToolFunctions(tk2dUIItem thisItem)
    {
        GameObject thisObj = thisItem.gameObject;
        resetAllBool();
        switch (thisObj.name)
        {
            case "straight_room":
                mousePointerScript.showPencilbool = true;
                NewWallDrawScript.ActiveWallDraw();
                break;
            case "a_pointer":

                setGameObjectsState(pointerGo);
                basicPointerBool = true;
                mousePointerScript.showPencilbool = false;
                ToggleFHConstructourOff();
                NewWallDrawScript.ActiveMoveMode();
                mousePointer.guiCamera.GetComponent<selectedWallPannel>().decorateModeOn = false;
                // Every entry in DrawLine76's cube list is cast to GameObject and moved to layer 9
                // when returning to the pointer.
                for (int i = 0; i < mousePointer.newGlobalCam.GetComponent<DrawLine76>().cubeList.Count; i++)
                {
                    GameObject thisVertex = (GameObject)mousePointer.newGlobalCam.GetComponent<DrawLine76>().cubeList[i];
                    thisVertex.layer = 9;
                }
                break;
            case "b_multi_product":
                mousePointer.guiCamera.GetComponent<productInfopannel>().MoveMultipleProducts();
                mousePointerScript.showPencilbool = false;
                freehandConstrucour.GetComponent<CreateWallPillar>().OffAll();
                break;
            case "d_room":
                freehandConstrucour.gameObject.SetActive(true);
                mainCam.GetComponent<selectedRoomPannel>().UpdateRoomDetails(false);
                mainCam.GetComponent<selectedRoomPannel>().CreatePRedefinedRooms();
                mousePointerScript.showPencilbool = false;
                freehandConstrucour.GetComponent<CreateWallPillar>().OffAll();
                basicPointerBool = true;
                break;
            case "e_freehand":
                NewWallDrawScript.ActiveWallDraw();
                break;
            case "someTool":
                mousePointerScript.showPencilbool = true;
                mousePointerScript.pencilPointer.SetSprite("texture");
                break;

            case "g_split":
                mousePointerScript.showPencilbool = true;
                DetectWallCollision.wallsplittool = true;
                mousePointerScript.pencilPointer.SetSprite("split_icon");
                break;
            case "h_wall_opening":
                mousePointerScript.pencilPointer.SetSprite("wall_opening_icon");
                mousePointerScript.showPencilbool = true;
                DetectWallCollision.wallopeningtool = true;
                break;
            case "i_measurement":
                measurementGo.SetActive(true);
                mousePointerScript.showPencilbool = true;
                MeasuringTool.measureLineTool = true;
                mousePointerScript.pencilPointer.SetSprite("measure_tool");
                break;

            case "add_note":

                ConfigStatics.PrintIt("activatetools", "====Adding Note=======");
                resetAllBool();
                mousePointerScript.showPencilbool = true;
                notesOn = true;
                mousePointerScript.pencilPointer.SetSprite("addNotecursour");
                break;
            case "j_object_position":
                mousePointerScript.pencilPointer.SetSprite("target");
                break;
            case "k_undo":
                setGameObjectsState(undoGo);
                break;
            case "l_redo":
                setGameObjectsState(redoGO);
                break;
            case "remove_pillar":
                mousePointerScript.pencilPointer.SetSprite("eraser_icon");
                resetAllBool();
                mousePointerScript.showPencilbool = true;
                // Clears both the wall selection and the room selection before delete mode starts.
                // It then hides the wall info button and parks the rotate tool and the transform
                // gizmo.
                if (selectedWallPannel.selectedWall != null)
                {
                    selectedWallPannel.selectedWall = null;
                }
                if (selectedRoomPannel.selectedRoom != null)
                {
                    print("Room Null");
                    selectedRoomPannel.selectedRoom = null;
                }
                mousePointer.guiCamera.GetComponent<selectedWallPannel>().activateInfoBtn(false);
                removeROtateTool();
                RemoveTransformGizmoStatic();
                NewWallDrawScript.ActiveDeleteMode();
                break;
            case "add_annotation":
                isAnnotationsOn = true;
                mousePointerScript.pencilPointer.SetSprite("addAnnotCursour");
                mousePointerScript.showPencilbool = true;
                break;
            case "p_dragbackscan":
                // Within this class, this is the only place that enables the backdrop collider,
                // and resetAllBool disables it again. BackScan therefore gets drag events only
                // while this tool is active.
                backScanScript.SetColliderOnOff(true);
                isDragBackScanon = true;
                mousePointerScript.pencilPointer.SetSprite("move_icon");
                mousePointerScript.showPencilbool = true;
                break;

        }
    }
    public bool isAnnotationsOn;
    public bool isDragBackScanon;
    public BackScan backScanScript;
    /// <summary>
    /// Returns every tool to off. It clears the annotation, note, measuring, wall-opening, split
    /// and drag flags, closes the camera tools and share menu, and ends multi-product move only if
    /// a move list is active. It also resets the notes popup and hides the measuring object.
    /// basicPointerBool is cleared too, so a caller that wants the pointer active must set it
    /// again.
    /// </summary>
    public void resetAllBool()
    {
        isAnnotationsOn = false;
        notesOn = false;
        MeasuringTool.measureLineTool = false;
        DetectWallCollision.wallopeningtool = false;
        DetectWallCollision.wallsplittool = false;
        basicPointerBool = false;
        clickerScript.HideCameraTools();
        clickerScript.RemoveShareMenu();
        if (productInfoPannelScript.moveMultipleList)
        {
            productInfoPannelScript.moveMultipleProductOff();
        }
        notesController.GetComponent<AddNotesPopup_script>().Reset();
        deletPillarBool = false;
        measurementGo.SetActive(false);
        isAnnotationsOn = false;
        isDragBackScanon = false;
        backScanScript.SetColliderOnOff(false);
    }

    public GameObject lastActivatedObj;
    /// <summary>
    /// Flips the given object's active state. If lastActivatedObj is set, it is then deactivated as
    /// well, which also switches thisObj off when the two are the same object.
    /// </summary>
    void setGameObjectsState(GameObject thisObj)
    {

        if (!thisObj.activeSelf)
        {
            thisObj.SetActive(true);
        }
        else if (thisObj.activeSelf)
        {
            thisObj.SetActive(false);
        }
        if (lastActivatedObj != null && lastActivatedObj != null)
        {
            lastActivatedObj.gameObject.SetActive(false);
        }
    }

    public bool ifRotateGizmoOn = false;
    /// <summary>
    /// Detaches the shared rotater from its parent, moves it to a fixed far-off position instead of
    /// deactivating it, and clears the rotating flag. Relies on staticRotater having been set in
    /// Start.
    /// </summary>
    public static void removeROtateTool()
    {
        staticRotater.transform.parent = null;
        staticRotater.transform.position = new Vector3(100000, 100000, 10000);
        rotate_tool_new.ifRotating = false;
    }
    /// <summary>
    /// Matches on tag, not on name. Returns the first object in the hierarchy whose tag equals
    /// withName, the root itself included, or null if none matches. GetComponentsInChildren with no
    /// argument skips inactive children.
    /// </summary>
    public GameObject getChildGameObject(GameObject fromGameObject, string withName)
    {
        Transform[] ts = fromGameObject.GetComponentsInChildren<Transform>();
        foreach (Transform t in ts) if (t.gameObject.tag == withName) return t.gameObject;
        return null;
    }

    /// <summary>
    /// On WebGL the help page is opened in a new browser tab through JavaScript; other platforms
    /// use Application.OpenURL.
    /// </summary>
    void OpenHelpPage()
    {
        if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            Application.ExternalEval("window.open('https://desk.zoho.eu/portal/idaptplanner3d/home','_blank')");
        }
        else
            Application.OpenURL(string.Format("https://desk.zoho.eu/portal/idaptplanner3d/home"));
    }

    void ShowExitPopup()
    {
        ExitPopup.SetActive(true);
    }

    /// <summary>
    /// Ok loads the phase1_ui scene, and the popup is still hidden afterwards because LoadScene
    /// completes on the next frame. The exit icon sprite is reset for every clicked option,
    /// including names that match no branch.
    /// </summary>
    void ExitPopupAction(tk2dUIItem clickedOption)
    {

        if (clickedOption.name == "Ok_button")
        {
            ExitApp();
            ExitPopup.SetActive(false);

        }

        else if (clickedOption.name == "Cancel_button" || clickedOption.name == "Close_icon")
        {
            ExitPopup.SetActive(false);

        }
        exitIcon.SetSprite("bl_exit-icon");
    }

    void ExitApp()
    {
        SceneManager.LoadScene("phase1_ui");
    }
    /// <summary>
    /// Removes the transform gizmo from the product panel's selected object, and does nothing when
    /// no object is selected.
    /// </summary>
    public static void RemoveTransformGizmoStatic()
    {
        productInfopannel guiScript = mousePointer.guiCamera.GetComponent<productInfopannel>();
        if (guiScript.selectedGo != null)
        {
            guiScript.RemoveTransformGizmo(guiScript.selectedGo);
        }
    }


}
