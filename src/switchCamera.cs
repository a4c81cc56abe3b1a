/*
 * Moves the editor between the 2D grid view, the 3D view and walkthrough mode by switching symbol
 * groups, lights, joystick axes, colliders and panels on shared scene objects. switch3dCamOn hands
 * the camera move to twoDToThreeD, then calls setWallsRoomsPillars to hide 2D-only gizmos and
 * annotations; reset2dWallsRoomsPillars undoes those steps for 2D. Walkthrough is entered through
 * a coroutine that calls Switchd3DTwice, waits half a second, then places the first-person
 * controller in a room. The static flags isgridcamOn and goingWalktrough hold the current mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class switchCamera : MonoBehaviour
{

	public Camera GuiCamera;
	public Camera gridCamera;
	public Camera ThreeDCamera;
    public Light basicLight;
    public Light threedCamLight;
	private twoDToThreeD cameraAnimationScript;
	public tk2dUIScrollbar cameraScroll;

	public GameObject walkThroughObj;
	public GameObject walktroughFpscntr;


	/// <summary>
	/// Static, so it is shared by all instances; Start sets it true, switch3dCamOn sets it false,
	/// and switch3dCamOff sets it true again only when not in walkthrough.
	/// </summary>
	public static bool isgridcamOn = true;
	private float scrollValGridCam;

	public EasyJoystick _easyJoyStick;
	/// <summary>
	/// Set true when switchToWTMode places the controller in a room; cleared when switch3dCamOn
	/// leaves walkthrough.
	/// </summary>
	public static bool goingWalktrough = false;

	public List<tk2dUIItem> toolButtonList = new List<tk2dUIItem>();
	public GameObject notelistContainer;
	public List<GameObject> annotObjects = new List<GameObject>();
	public List<GameObject> ModeBuildButtons = new List<GameObject>();
	public List<GameObject> ModeBuildLowerButtons = new List<GameObject>();
	public List<GameObject> Mode2DLeftButtons = new List<GameObject>();
	public List<GameObject> Mode3DLeftButtons = new List<GameObject>();
	public List<GameObject> defaultLowerButtons = new List<GameObject>();
	public List<GameObject> DefaultLeftButtons = new List<GameObject>();
	/// <summary>
	/// Start appends each default left button's local position in list order, so entry i matches
	/// DefaultLeftButtons[i] when the list starts empty.
	/// </summary>
	public List<Vector3> DefaultLeftPosList = new List<Vector3>();
	public Vector3 firstButtonPos = new Vector3(-0.03f, 2.496f, 0.01f);
	public createDragetitems createDragItemScript;
	public rotate_tool_new rotatToolScript;

	public GameObject Ui2DSymbolGroup;
	public GameObject Ui3DSymbolGroup;
    public GameObject UiWalkthroughSymbolGroup;

	/// <summary>
	/// Must run before the switch methods, because cameraAnimationScript is fetched here and both
	/// switch3dCamOn and switch3dCamOff use it.
	/// </summary>
	void Start()
	{
		isgridcamOn = true;
        cameraAnimationScript = ThreeDCamera.GetComponent<twoDToThreeD>();
		scrollValGridCam = cameraScroll.Value;

		// On WebGL the basic light is set to 0.2, the 3D light drops by 0.2 and the walkthrough
		// light by 0.15; for example, a 3D light at 1.0 becomes 0.8.
		if (Application.platform == RuntimePlatform.WebGLPlayer)
		{
			basicLight.intensity=0.2f;
			threedCamLight.intensity=threedCamLight.intensity-0.2f;
			walktroughFpscntr.GetComponentInChildren<Light>().intensity = walktroughFpscntr.GetComponentInChildren<Light>().intensity - 0.15f;
		}

		for (int i = 0; i < DefaultLeftButtons.Count; i++)
		{
			DefaultLeftPosList.Add (DefaultLeftButtons [i].transform.localPosition);
		}
	}

	// Update is called once per frame
	void Update()
	{

	}


	/// <summary>
	/// Order matters: settings are blocked and buttons dimmed, walkthrough is left if it is active,
	/// and the joystick is retargeted before the camera animation starts and the objects are
	/// prepared for 3D.
	/// </summary>
	public void switch3dCamOn()
	{
		ConfigStatics.PrintIt ("switchcamera", "test");
		mousePointer.guiCamera.GetComponent<SettingsMenu> ().BlockSettings (true);
		EnableDisableMenuButtons (false);

        UiWalkthroughSymbolGroup.SetActive(false);
        Ui2DSymbolGroup.SetActive (false);
		Ui3DSymbolGroup.SetActive (true);

		if (walktroughFpscntr.activeSelf) {
			walkThroughObj.GetComponent<Walktrough_script>().Back2_3d ("3d");
			ConfigStatics.PrintIt ("switchcamera", "walkthrogh to 3d");
			goingWalktrough = false;
		}
        // Joystick X now moves the 3D camera along Z and joystick Y moves it along Y, without
        // inversion.
        _easyJoyStick.XAxisTransform = ThreeDCamera.transform;
        _easyJoyStick.YAxisTransform = ThreeDCamera.transform;
        _easyJoyStick.xAI = EasyJoystick.AxisInfluenced.Z;
        _easyJoyStick.yAI = EasyJoystick.AxisInfluenced.Y;
        _easyJoyStick.inverseYAxis = false;

		cameraAnimationScript.Camera3D_Button();


		isgridcamOn = false;
		gridCamera.GetComponent<ActivateTools>().ToggleFHConstructourOff();
		SwitchProductsBoxCollider (true);

		// Every created object must carry dragSceneItems and boundingBox, or this loop throws;
		// LE_Object is optional and is checked first.
		List<GameObject> objlist = ActivateTools.staticObjCreater.GetComponent<createDragetitems> ().createdObjList;
		for (int i = 0; i < objlist.Count; i++) {
			objlist [i].GetComponent<dragSceneItems> ().ResetYPosIn3D ();
			objlist [i].GetComponent<boundingBox> ().enabled = false;
			if (objlist [i].GetComponent<LE_Object> () != null) {
				objlist [i].GetComponent<LE_Object> ().CalibrateHandleColliders ();
			}
		}

		setWallsRoomsPillars ();
	}

    /// <summary>
    /// Reduced form of switch3dCamOn: it re-reads the scroll value and sets twoDToThreeD.firstTime
    /// to 1, but leaves menu buttons, symbol groups and colliders alone, starts no camera animation
    /// and only resets object heights.
    /// </summary>
    public void switch3dCamOnTEST()
    {
        mousePointer.guiCamera.GetComponent<SettingsMenu>().BlockSettings(true);

        scrollValGridCam = cameraScroll.Value;

        if (walktroughFpscntr.activeSelf) {
            walkThroughObj.GetComponent<Walktrough_script>().Back2_3d("3d");
            ConfigStatics.PrintIt("switchcamera", "walkthrough to 3d");
            goingWalktrough = false;
        }
        _easyJoyStick.XAxisTransform = ThreeDCamera.transform;
        _easyJoyStick.YAxisTransform = ThreeDCamera.transform;
        twoDToThreeD.firstTime = 1;

        _easyJoyStick.xAI = EasyJoystick.AxisInfluenced.Z;
        _easyJoyStick.yAI = EasyJoystick.AxisInfluenced.Y;
        _easyJoyStick.inverseYAxis = false;


        isgridcamOn = false;
        gridCamera.GetComponent<ActivateTools>().ToggleFHConstructourOff();

        List<GameObject> objlist = ActivateTools.staticObjCreater.GetComponent<createDragetitems> ().createdObjList;
        for (int i = 0; i < objlist.Count; i++) {
            objlist [i].GetComponent<dragSceneItems> ().ResetYPosIn3D ();
        }

        setWallsRoomsPillars ();
    }
    /// <summary>
    /// From walkthrough, it calls Back2_3d("2d") and sets the basic light to 0.2 without changing
    /// isgridcamOn; otherwise it plays the 2D camera transition and sets isgridcamOn to true.
    /// </summary>
    public void switch3dCamOff()
	{
		EnableDisableMenuButtons (true);
		SwitchProductsBoxCollider (true);
		if (walktroughFpscntr.activeSelf) {
			walkThroughObj.GetComponent<Walktrough_script>().Back2_3d ("2d");
			basicLight.intensity = 0.2f;
			if (Application.platform == RuntimePlatform.WebGLPlayer) {
				basicLight.intensity = 0.2f;
			}
		} else {
			cameraAnimationScript.Camera2D_Button ();
			isgridcamOn = true;
		}


	}

	/// <summary>
	/// The 0.5 second wait puts switchToWTMode on a later frame than the Switchd3DTwice(true) call.
	/// </summary>
	IEnumerator switch3DToWalkThrough(tk2dUIItem clickedButton)
	{
		mousePointer.newGlobalCam.GetComponent<DrawLine76> ().Switchd3DTwice (true);
		yield return new WaitForSeconds (.5f);
		switchToWTMode (clickedButton);

	}

	/// <summary>
	/// Does nothing if the first-person controller is already active. With no selected room, it
	/// takes the first entry of DrawLine76.roomNewList; if that list is empty, it shows a popup and
	/// the mode stays as it was.
	/// </summary>
	void switchToWTMode(tk2dUIItem clickedButton)
	{
        
		EnableDisableMenuButtons (false);
        mousePointer.newGlobalCam.GetComponent<DrawLine76>().is3DForWalkthroughMode = false;

        if (!walktroughFpscntr.activeSelf) {
			if (selectedRoomPannel.selectedRoom == null) {
				MonoBehaviour.print ("no selected room");
				if (mousePointer.newGlobalCam.GetComponent<DrawLine76>().roomNewList.Count > 0) {
					selectedRoomPannel.selectedRoom = mousePointer.newGlobalCam.GetComponent<DrawLine76>().roomNewList [0];
				}
			}
			if (selectedRoomPannel.selectedRoom != null) {
				walkThroughObj.SetActive(true);
                UiWalkthroughSymbolGroup.SetActive(true);
                Ui2DSymbolGroup.SetActive(false);
				Ui3DSymbolGroup.SetActive(false);

				SwitchProductsBoxCollider (false);
				walkThroughObj.GetComponent<Walktrough_script> ().setFPC_PositionToSelectedRoom ();
				goingWalktrough = true;
			}
			else {
				StartCoroutine(mousePointer.guiCamera.GetComponent<clicker> ().ShowResponsePopup ( " No room available to enter to Walkthrough mode. Please create a Room to switch to Walkthrough mode."));
			}
		}

	}

	IEnumerator ShowJoystick()
	{
		yield return new WaitForSeconds (1f);
		foreach (GameObject modeObj in mousePointer.newGlobalCam.GetComponent<Camera3D2>()._3DModeObj) {
			modeObj.SetActive (false);
		}
	}

	void switchWalkthrough(tk2dUIItem clickedButton)
	{
		StartCoroutine (switch3DToWalkThrough(clickedButton));
	}

	void SwitchProductsBoxCollider(bool state)
	{
		for (int i = 0; i < createDragItemScript.createdObjList.Count; i++) {
			if (createDragItemScript.createdObjList [i].GetComponent<BoxCollider> () != null) {
				createDragItemScript.createdObjList [i].GetComponent<BoxCollider> ().enabled = state;
			}
		}
	}

	/// <summary>
	/// Prepares the scene for 3D: it hides the fake rotate child, moves the rotate collider centre
	/// to the origin, hides panels, gizmos and annotations, deselects the last product, and
	/// refreshes handle colliders and wall masks.
	/// </summary>
	void setWallsRoomsPillars()
	{
		rotatToolScript.fake_rotate_child.SetActive (false);

		rotatToolScript.GetComponent<BoxCollider> ().center = new Vector3 (0,0,0);
		if(MeasuringTool.measuringLines != null && MeasuringTool.measuringLines.Count>0 )
		{
		mousePointer.guiCamera.GetComponent<selectedMeasurePannel> ().HideAllLines ();
		}
		mousePointer.guiCamera.GetComponent<selectedWallPannel>().activateInfoBtn (false);
		mousePointer.guiCamera.GetComponent<selectedWallPannel> ().activateInfoBtn (false);
		mousePointer.guiCamera.GetComponent<productInfopannel> ().singleDoorOpenSprite.gameObject.SetActive (false);
		mousePointer.guiCamera.GetComponent<productInfopannel> ().doubleDoorOpenSprite.gameObject.SetActive (false);
		mousePointer.guiCamera.GetComponent<selectedMeasurePannel>().HideAllGizmos();
		if (mousePointer.guiCamera.GetComponent<productInfopannel> ().lastSelected != null) {
			mousePointer.guiCamera.GetComponent<productInfopannel> ().lastSelected.GetComponent<boundingBox> ().enabled = false;
			mousePointer.guiCamera.GetComponent<productInfopannel> ().lastSelected.layer = 14;
			mousePointer.guiCamera.GetComponent<productInfopannel> ().RemoveTransformGizmo (mousePointer.guiCamera.GetComponent<productInfopannel> ().lastSelected);
		}
		rotatToolScript.gridCam = mousePointer.newGlobalCam;

		for (int i = 0; i < annotObjects.Count; i++) {
			annotObjects [i].SetActive (false);
		}
		notelistContainer.SetActive (false);
		ActivateAllTools (false);

		List<GameObject> objlist = ActivateTools.staticObjCreater.GetComponent<createDragetitems> ().createdObjList;
		for (int i = 0; i < objlist.Count; i++) {
			if (objlist [i].GetComponent<LE_Object> () != null) {
				objlist [i].GetComponent<LE_Object> ().CalibrateHandleColliders ();
			}
			if (objlist [i].GetComponent<WallSnapping> () != null && objlist [i].GetComponent<WallSnapping> ().mask != null) {
				MonoBehaviour.print ("Update mask in 3D");
				objlist [i].GetComponent<WallSnapping> ().SetMask (objlist [i].GetComponent<WallSnapping> ().mask.transform.position);
			}
		}
	}


	/// <summary>
	/// Reverses setWallsRoomsPillars: notes, annotations, measuring lines and room labels come
	/// back, the collider centre returns to (0, 18.63, 0), and settings are unblocked to pair with
	/// switch3dCamOn.
	/// </summary>
	public void reset2dWallsRoomsPillars()
	{
		basicLight.intensity = 0.2f;
		if (Application.platform == RuntimePlatform.WebGLPlayer) {
			basicLight.intensity = 0.2f;
		}
		notelistContainer.SetActive (true);

		rotatToolScript.gridCam = mousePointer.newGlobalCam;

		rotatToolScript.fake_rotate_child.SetActive (true);
        rotatToolScript.GetComponent<BoxCollider>().center = new Vector3(0,18.63f, 0);


		List<Wall> Walllist = CreateWallPillar.GetAllWalls ();
		foreach(GameObject obj in annotObjects) {
			obj.SetActive (true);
		}

		if(MeasuringTool.measuringLines != null && MeasuringTool.measuringLines.Count>0 )
		{
		mousePointer.guiCamera.GetComponent<selectedMeasurePannel> ().ShowAllLines ();

		}

		foreach (Room room in CreateWallPillar.Rooms) {
			room.ShowLabel (true);
		}

		ActivateAllTools (true);
		mousePointer.guiCamera.GetComponent<SettingsMenu> ().BlockSettings (false);
	}

	void ActivateAllTools(bool active)
	{
	}

	/// <summary>
	/// Only the sprite colour changes: true sets full opacity, while false sets alpha to 196/255,
	/// about 0.77, so the buttons look dimmed.
	/// </summary>
	void EnableDisableMenuButtons(bool status)
	{
		//Dont enable / disable products
		for (int i = 0; i < toolButtonList.Count; i++) {
			if (status) {
				toolButtonList[i].GetComponent<tk2dClippedSprite>().color = new Color (1f, 1f, 1f, 1f);
			}
			else {
				toolButtonList[i].GetComponent<tk2dClippedSprite>().color = new Color (1f, 1f, 1f, 196f / 255f);
			}
		}
	}

	/// <summary>
	/// Hides the zoom-in, zoom-out and joystick objects held by the grid camera's cameraZoom
	/// component.
	/// </summary>
	public void HideZoomButtons()
	{
		mousePointer.gridCam.GetComponent<cameraZoom> ().zoomin.gameObject.SetActive (false);
		mousePointer.gridCam.GetComponent<cameraZoom> ().zoomout.gameObject.SetActive (false);
		mousePointer.gridCam.GetComponent<cameraZoom> ().joyStick.gameObject.SetActive (false);
	}





}
