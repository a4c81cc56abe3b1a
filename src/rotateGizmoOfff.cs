/*
 * Tracks whether the pointer is over the grid or a floor and handles clicks on empty grid. Each
 * LateUpdate runs GetHitInfo and then GetGridTouch. GetHitInfo raycasts from whichever camera is
 * active, sets the static touchingGridBool and newProductRoom, and removes the gizmo from the
 * selected product on a click elsewhere. GetGridTouch opens the notes or annotation popup on a
 * grid-view click. OnMouseDown, also reachable through OnGridDown, clears selections across
 * several panels. Start caches panel scripts and publishes objcreater and thisMask statically, so
 * the static HideAllObjectsBoundingBox depends on Start having run.
 */
using System.Collections.Generic;
using UnityEngine;

public class rotateGizmoOfff : MonoBehaviour
{
	/// <summary>
	/// Static and recomputed every LateUpdate, so other scripts read the state from the most recent
	/// frame.
	/// </summary>
	public static bool touchingGridBool = false;

	private ActivateTools activateToolScript;

	private productInfopannel productInfoPannelScript;

	public Camera gridCam;

	public Camera threeDCam;

	private selectedRoomPannel selectRoomPannelScript;

	private selectedWallPannel selectWallPannelScript;

	private BackScanPannel selectedBackScanpannelScript;

	public LayerMask thisMask;

	public LayerMask gridMask;

	public LayerMask rayMask;

	/// <summary>
	/// Static copy of thisMask, assigned in Start.
	/// </summary>
	public static LayerMask cloneMask;

	public GameObject objcreater;

	/// <summary>
	/// Set from the last floor hit that has a Floor component. It keeps that room while the pointer
	/// is elsewhere.
	/// </summary>
	public static Room newProductRoom;

	public Vector3 gridPos;

	public GameObject notesPopup;

	private Vector3 mousePoint;

	private Vector3 offset;

	public GameObject notesPopupController;

	public static GameObject StaticObjCreater;

	public GameObject annotationsDesignPopup;

	private RaycastHit hit;

	private void Start()
	{
		StaticObjCreater = objcreater;
		activateToolScript = mousePointer.gridCam.GetComponent<ActivateTools>();
		GameObject gameObject = mousePointer.guiCamera.gameObject;
		productInfoPannelScript = gameObject.GetComponent<productInfopannel>();
		selectRoomPannelScript = gameObject.GetComponent<selectedRoomPannel>();
		selectWallPannelScript = gameObject.GetComponent<selectedWallPannel>();
		selectedBackScanpannelScript = gameObject.GetComponent<BackScanPannel>();
		cloneMask = thisMask;
	}

	private void LateUpdate()
	{
		GetHitInfo();
		GetGridTouch();
	}

	/// <summary>
	/// When a raycast misses, no collider is hit and touchingGridBool is set to false, so it
	/// does not keep the previous frame's value.
	/// </summary>
	public bool GetHitInfo()
	{
		if (gridCam.enabled)
		{
			// Grid view casts through CreateWallPillar.gridcam, not the gridCam field, with a
			// 10000 range; the 3D camera uses 1000.
			Physics.Raycast(CreateWallPillar.gridcam.ScreenPointToRay(Input.mousePosition), out hit, 10000f, rayMask);
		}
		else
		{
			Physics.Raycast(threeDCam.ScreenPointToRay(Input.mousePosition), out hit, 1000f, rayMask);
		}
		if (hit.collider != null)
		{
			if (gridCam.enabled)
			{
				// A Floor hit counts only when the pointer is off the GUI and decorate mode is
				// off. Layer 15 counts whenever the pointer is off the GUI, regardless of decorate
				// mode.
				if (hit.collider.gameObject.tag == "Floor" && !mousePointer.touchingGuiBool && !selectWallPannelScript.decorateModeOn)
				{
					touchingGridBool = true;
					// The new plan's floors carry Floor_New, and no old Room.
					if (hit.collider.gameObject.GetComponent<Floor>() != null)
						newProductRoom = hit.collider.gameObject.GetComponent<Floor>().myRoom;
				}
				else if (hit.collider.gameObject.layer == 15 && !mousePointer.touchingGuiBool)
				{
					touchingGridBool = true;
				}
				else
				{
					touchingGridBool = false;
				}
			}
			else if (hit.collider.gameObject.tag == "Floor" && !mousePointer.touchingGuiBool && !selectWallPannelScript.decorateModeOn)
			{
				touchingGridBool = true;
				if (hit.collider.gameObject.GetComponent<Floor>() != null)
					newProductRoom = hit.collider.gameObject.GetComponent<Floor>().myRoom;
			}
			else if (hit.collider.gameObject.layer == 15 && !mousePointer.touchingGuiBool)
			{
				touchingGridBool = true;
			}
			else
			{
				touchingGridBool = false;
			}
			// A left click on any collider outside layers 14, 22 and 8 while a product is selected
			// drops its gizmo: lastSelected takes precedence over selectedGo, and the object is
			// moved to layer 14.
			if (productInfoPannelScript.selectedGo != null && Input.GetMouseButtonDown(0) && hit.collider.gameObject.layer != 14 && hit.collider.gameObject.layer != 22 && hit.collider.gameObject.layer != 8)
			{
				if (productInfoPannelScript.lastSelected != null)
				{
					productInfoPannelScript.RemoveTransformGizmo(productInfoPannelScript.lastSelected);
					productInfoPannelScript.lastSelected.gameObject.layer = 14;
				}
				else
				{
					productInfoPannelScript.RemoveTransformGizmo(productInfoPannelScript.selectedGo);
					productInfoPannelScript.selectedGo.gameObject.layer = 14;
				}
			}
		}
		else
		{
			touchingGridBool = false;
		}
		return touchingGridBool;
	}

	/// <summary>
	/// Unity calls this when this object's collider is clicked. Nothing happens in decorate mode.
	/// Otherwise it turns off rotate and transform tools, back-scan state, the last selection and
	/// every created object's bounding box before the panel resets below.
	/// </summary>
	private void OnMouseDown()
	{
		print("Grid down");
		if (!selectWallPannelScript.decorateModeOn)
		{
			ActivateTools.removeROtateTool();
			ActivateTools.RemoveTransformGizmoStatic();
			selectRoomPannelScript.RotateToolOff(selectRoomPannelScript.roomRotateBtn.GetComponent<tk2dUIItem>());
			List<GameObject> createdObjList = objcreater.GetComponent<createDragetitems>().createdObjList;
			selectedBackScanpannelScript.RotateBackScanOff();
			selectedBackScanpannelScript.HideMeasureMenu();
			selectedBackScanpannelScript.HideBackpannelInfo();
			if (productInfoPannelScript.lastSelected != null)
			{
				productInfoPannelScript.lastSelected.layer = 14;
			}
			productInfoPannelScript.lastSelected = null;
			for (int i = 0; i < createdObjList.Count; i++)
			{
				createdObjList[i].GetComponent<boundingBox>().enabled = false;
			}
			// Popups and dropdowns close only when the freehand contour tool is inactive and
			// dragsceneScript is set.
			if (!activateToolScript.freehandConstrucour.activeSelf && productInfoPannelScript.dragsceneScript != null)
			{
				activateToolScript.ifRotateGizmoOn = false;
				productInfoPannelScript.colorPickPopup.SetActive(false);
				productInfoPannelScript.removeDropDown();
				productInfoPannelScript.removeMeasureMenu();
				if (productInfoPannelScript.lastListedDropDown != null)
				{
					productInfoPannelScript.lastListedDropDown.CollapseList();
				}
			}
			for (int j = 0; j < selectWallPannelScript.thichknessInchList.Count; j++)
			{
				selectWallPannelScript.thichknessInchList[j].CollapseList();
			}
			productInfoPannelScript.PannelMoveDown();
			if (selectedWallPannel.selectedWall != null)
			{
				mousePointer.guiCamera.GetComponent<selectedWallPannel>().activateInfoBtn(false);
			}
			if (selectedRoomPannel.selectedRoom != null)
			{
				mousePointer.guiCamera.GetComponent<selectedRoomPannel>().info.SetActive(false);
			}
			// The selections are cleared only after their info panels are hidden above, because
			// those checks read the old values.
			selectedRoomPannel.selectedRoom = null;
			selectedWallPannel.selectedWall = null;
			ActivateTools.removeROtateTool();
			// In notes mode, a click on the grid opens the notes popup unless it is already
			// showing.
			if (activateToolScript.notesOn && !notesPopup.activeSelf)
			{
				ShowNotesPopup();
			}
			productInfoPannelScript.singleDoorOpenSprite.gameObject.SetActive(false);
			productInfoPannelScript.doubleDoorOpenSprite.gameObject.SetActive(false);
			mousePointer.guiCamera.GetComponent<selectedMeasurePannel>().UnselectMeasureLine();
			notesPopupController.GetComponent<AddNotesPopup_script>().noteInfo.SetActive(false);
		}
	}

	/// <summary>
	/// Lets other scripts trigger the grid-click handling. The null check skips it until Start has
	/// cached the panel scripts.
	/// </summary>
	public void OnGridDown()
	{
		if (selectWallPannelScript != null)
		{
			OnMouseDown();
		}
	}

	private void OnMouseEnter()
	{
		mousePointer.OnGridBool = true;
	}

	private void OnMouseExit()
	{
		mousePointer.OnGridBool = false;
	}

	/// <summary>
	/// Converts the mouse position to world space with newGlobalCam and passes it as the popup
	/// offset. The popup's Reset runs only when shouldReset is true, so passing false keeps its
	/// current content.
	/// </summary>
	public void ShowNotesPopup(bool shouldReset = true)
	{
		mousePoint = Input.mousePosition;
		offset = mousePointer.newGlobalCam.ScreenToWorldPoint(mousePoint);
		notesPopupController.GetComponent<AddNotesPopup_script>().offset = offset;
		if (shouldReset)
		{
			notesPopupController.GetComponent<AddNotesPopup_script>().Reset();
		}
		notesPopupController.GetComponent<AddNotesPopup_script>().ShowNotesPopup();
	}

	/// <summary>
	/// Uses the static objcreater copy set in Start; objects without a boundingBox are skipped.
	/// </summary>
	public static void HideAllObjectsBoundingBox()
	{
		List<GameObject> createdObjList = StaticObjCreater.GetComponent<createDragetitems>().createdObjList;
		for (int i = 0; i < createdObjList.Count; i++)
		{
			if (createdObjList[i].GetComponent<boundingBox>() != null)
			{
				createdObjList[i].GetComponent<boundingBox>().enabled = false;
			}
		}
	}

	private void GetGridTouch()
	{
		// Acts only on the frame the left button is pressed while the grid camera is enabled.
		if (!Input.GetMouseButtonDown(0) || !gridCam.enabled)
		{
			return;
		}
		if (activateToolScript.notesOn && !notesPopup.activeSelf && !mousePointer.touchingGuiBool)
		{
			ShowNotesPopup();
		}
		// The notes and annotation checks are independent, so one click can open both popups when
		// both modes are on.
		if (activateToolScript.isAnnotationsOn && !annotationsDesignPopup.activeSelf && !mousePointer.touchingGuiBool)
		{
			print("show annot popup");
			mousePoint = Input.mousePosition;
			// Uses mousePointer.gridCam here, whereas ShowNotesPopup converts through
			// newGlobalCam.
			offset = mousePointer.gridCam.ScreenToWorldPoint(mousePoint);
			annotationsDesignPopup.GetComponent<AnnotationsController>().mousePosition = offset;
			annotationsDesignPopup.SetActive(true);
		}
	}
}
