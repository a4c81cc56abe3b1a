/*
 * Drives click-and-drag of scene products with the left mouse button. On each frame the button is
 * down or held and the pointer is not over the GUI, the press frame raycasts the product layer to
 * pick a dragSceneItems. It stores that item's pose, room and wall face for undo and starts its
 * drag. Later held frames forward the drag to the item and, for wall-snapping products, to its
 * WallSnapping. On release an undo event is recorded if the product moved, the item and its wall
 * snapping are told the drag ended, and the selection is cleared.
 */
using UnityEngine;

public class SelectSceneItems : MonoBehaviour
{
	private Camera RayCam;

	/// <summary>
	/// The item picked on the press frame. It is null between drags, and the drag and release
	/// handling act on it only while it is set.
	/// </summary>
	private dragSceneItems selectEdDragsceneitem;

	public productInfopannel productInfopannelScript;

	public selectedRoomPannel selectedRoomScript;

	/// <summary>
	/// World position and local Euler angles at the press, written into the undo record on release.
	/// </summary>
	private Vector3 beforeMouseDownPosition;

	private Vector3 beforeMouseDownRotation;

	/// <summary>
	/// Room and wall face of the product at the press; together with the pose above they form the
	/// undo record.
	/// </summary>
	private Room productInRoom;

	private Wall_New productInWall;

	private Transform productInWallFace;

	/// <summary>
	/// Makes MoveObject call the item's OnMouseDownFunction only once; OnMouseButtonUpFunction
	/// resets it.
	/// </summary>
	private bool ifMovingOnce;

	private void Start()
	{
		// Replaces any inspector-set panel with the one on the GUI camera, whose gizmo flag and
		// product layer mask the raycast uses.
		productInfopannelScript = mousePointer.guiCamera.GetComponent<productInfopannel>();

	}

	private void Update()
	{
		// Down and held frames both pass here. The down step picks an item only on the press
		// frame, and the drag step does nothing until an item is selected. Clicks over the GUI
		// neither select nor drag.
		if (Input.GetMouseButton(0) || Input.GetMouseButtonDown(0))
		{
			if (!mousePointer.touchingGuiBool)
			{
				OnMouseButtonDownFunction();
				CheckPairMovementForSelectedItem();
			}
		}
		// Release is handled even over the GUI, so a drag that ends on a panel still finishes.
		if (Input.GetMouseButtonUp(0))
		{
			OnMouseButtonUpFunction();
		}
	}

	private void OnMouseButtonDownFunction()
	{
		if (!Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0))
		{
			return;
		}
		// While the panel reports a gizmo click, no new product is picked, so the gizmo keeps
		// control.
		if (!productInfopannelScript.ifGizmoClicked)
		{
			RayCam = mousePointer.newGlobalCam;
			RaycastHit hitinfo;
			// The ray reaches 1000 units and hits only colliders on the product mask; with no hit,
			// hitinfo.collider stays null and the check below fails.
			Physics.Raycast(mousePointer.newGlobalCam.ScreenPointToRay(Input.mousePosition), out hitinfo, 1000f, (int)productInfopannelScript.productHitLayerMask);
			// A selection starts only on the press frame, and only when no measure line,
			// annotation, note or wall drag is in progress.
			if (Input.GetMouseButtonDown(0) && hitinfo.collider != null && hitinfo.collider.GetComponent<dragSceneItems>() != null && !MeasureLine.isDragging && !SettingsMenu.isAnnotDragging && !AddNotesPopup_script.isDraggingNote && !DetectWallCollision.isdragging)
			{
				selectEdDragsceneitem = hitinfo.collider.GetComponent<dragSceneItems>();
				beforeMouseDownPosition = hitinfo.collider.transform.position;
				beforeMouseDownRotation = hitinfo.collider.transform.localEulerAngles;
				productInRoom = selectEdDragsceneitem.productInRoom;
				selectedRoomScript.RotateToolOff(selectedRoomScript.roomRotateBtn.GetComponent<tk2dUIItem>());
				hitinfo.collider.gameObject.GetComponent<dragSceneItems>().OnMouseDownFunction();
				// Products whose snapto contains "wall" also start a WallSnapping drag, re-read
				// their pose from the item itself, and get their paired 3D and 2D objects parented
				// so these follow.
				if (selectEdDragsceneitem.thisProduct.snapto.Contains("wall"))
				{
					beforeMouseDownPosition = selectEdDragsceneitem.transform.position;
					beforeMouseDownRotation = selectEdDragsceneitem.transform.localEulerAngles;
					productInWall = selectEdDragsceneitem.gameObject.GetComponent<WallSnapping>().snappingOnWall;
					productInWallFace = selectEdDragsceneitem.GetComponent<WallSnapping>().lastSideWall;
					selectEdDragsceneitem.gameObject.GetComponent<WallSnapping>().OnMouseDownFunction();
					CheckForPairMovment(selectEdDragsceneitem.sprite2dPairObject, "down");
					CheckForPairMovment(selectEdDragsceneitem.obj3dPairdObject, "down");
					CopyPairPosParent(true, selectEdDragsceneitem);
				}
				// An LE_Object is made immovable and its move gizmo disabled for the mouse drag;
				// release restores both.
				if (selectEdDragsceneitem.GetComponent<LE_Object>() != null)
				{
					selectEdDragsceneitem.GetComponent<LE_Object>().IsMovable = false;
					selectEdDragsceneitem.GetComponent<LE_Object>().DisableMoveGizmo(false);
				}
			}
		}
	}

	/// <summary>
	/// Runs on every held frame after the down step. Once the item reports moving, a mouse drag is
	/// forwarded unless a gizmo is moving it. Wall products then re-run the WallSnapping down and
	/// drag each frame, passing zero for a mouse drag or the item's current position for a gizmo
	/// move, and raise the shared moving flag.
	/// </summary>
	private void CheckPairMovementForSelectedItem()
	{
		if (selectEdDragsceneitem != null)
		{
			if (selectEdDragsceneitem.ifMoving && !MeasureLine.isDragging && !SettingsMenu.isAnnotDragging && !AddNotesPopup_script.isDraggingNote)
			{
				if (!selectEdDragsceneitem.ifMovingByGizmo)
				{
					selectEdDragsceneitem.OnMouseDragFunction();
				}
				if (selectEdDragsceneitem.thisProduct.snapto.Contains("wall"))
				{
					// In 2D mode the wall drag also stops for vertical moves, note drags and wall
					// drags; in other modes only a locked product or a measure-line drag stops it.
					if (DrawLine76.currentCameraMode == "2D")
					{
						if (!selectEdDragsceneitem.ifProductLocked && !MeasureLine.isDragging && !selectEdDragsceneitem.ifMoveVertical && !AddNotesPopup_script.isDraggingNote && !DetectWallCollision.isdragging)
						{
							if (!selectEdDragsceneitem.ifMovingByGizmo)
							{
								selectEdDragsceneitem.gameObject.GetComponent<WallSnapping>().OnMouseDownFunction();
								selectEdDragsceneitem.gameObject.GetComponent<WallSnapping>().OnMouseDragFunction(Vector3.zero, false);
							}
							else
							{
								selectEdDragsceneitem.gameObject.GetComponent<WallSnapping>().OnMouseDownFunction();
								selectEdDragsceneitem.gameObject.GetComponent<WallSnapping>().OnMouseDragFunction(selectEdDragsceneitem.transform.position, false);
							}
							productInfopannel.ifProductMoving = true;
							CheckForPairMovment(selectEdDragsceneitem.sprite2dPairObject, "drag");
							CheckForPairMovment(selectEdDragsceneitem.obj3dPairdObject, "drag");
						}
					}
					else if (!selectEdDragsceneitem.ifProductLocked && !MeasureLine.isDragging)
					{
						if (!selectEdDragsceneitem.ifMovingByGizmo)
						{
							selectEdDragsceneitem.gameObject.GetComponent<WallSnapping>().OnMouseDownFunction();
							selectEdDragsceneitem.gameObject.GetComponent<WallSnapping>().OnMouseDragFunction(Vector3.zero, false);
						}
						else
						{
							selectEdDragsceneitem.gameObject.GetComponent<WallSnapping>().OnMouseDownFunction();
							selectEdDragsceneitem.gameObject.GetComponent<WallSnapping>().OnMouseDragFunction(selectEdDragsceneitem.transform.position, false);
						}
						CheckForPairMovment(selectEdDragsceneitem.sprite2dPairObject, "drag");
						CheckForPairMovment(selectEdDragsceneitem.obj3dPairdObject, "drag");
						productInfopannel.ifProductMoving = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs on every release, whether or not a drag started, and always clears the selection and
	/// the moving flag.
	/// </summary>
	private void OnMouseButtonUpFunction()
	{
		ifMovingOnce = false;
		// A click without a move records no undo: a product pressed and released at (1, 0, 2)
		// compares equal, while one dropped at (3, 0, 2) records its press pose.
		if (selectEdDragsceneitem != null)
		{
			ConfigStatics.PrintIt(AddNotesPopup_script.isDraggingNote);
			// A product the drag moved: its pose at the press is the move's undo.
			if (selectEdDragsceneitem.transform.position != beforeMouseDownPosition)
				UndoScene.RecordEvent("pointer", "drag", typeof(weltaNor.Product), selectEdDragsceneitem.gameObject, new ExtraInfo(new ProductInfo(beforeMouseDownPosition, beforeMouseDownRotation, selectEdDragsceneitem.thisProduct, productInRoom, null, productInWallFace)), true);
			selectEdDragsceneitem.OnMouseUpFunction();
			// Wall products end their WallSnapping drag and release the 3D pair, which is
			// re-snapped at the product's final position.
			if (selectEdDragsceneitem.thisProduct.snapto.Contains("wall"))
			{
				selectEdDragsceneitem.gameObject.GetComponent<WallSnapping>().OnMouseUpFunction();
				CheckForPairMovment(selectEdDragsceneitem.sprite2dPairObject, "up");
				CheckForPairMovment(selectEdDragsceneitem.obj3dPairdObject, "up");
				CopyPairPosParent(false, selectEdDragsceneitem);
			}
			// Restores the LE_Object movability and gizmo that were switched off at the press.
			if (selectEdDragsceneitem.GetComponent<LE_Object>() != null)
			{
				selectEdDragsceneitem.GetComponent<LE_Object>().IsMovable = true;
				selectEdDragsceneitem.GetComponent<LE_Object>().DisableMoveGizmo(true);
			}
		}
		selectEdDragsceneitem = null;
		productInfopannel.ifProductMoving = false;
	}

	private void CheckForPairMovment(GameObject IncomingpairObj, string downType)
	{
	}

	/// <summary>
	/// With parentState true, the paired 3D and 2D objects are parented under the item so they move
	/// with it. With false, only the 3D pair is detached and run through a full WallSnapping down,
	/// drag to the item's position, up and mask update, so it lands snapped where the item ended;
	/// the 2D pair keeps its parent. A null item falls back to the current selection.
	/// </summary>
	private void CopyPairPosParent(bool parentState, dragSceneItems dragsceneItem)
	{
		if (dragsceneItem == null)
		{
			dragsceneItem = selectEdDragsceneitem;
		}
		if (parentState)
		{
			if (dragsceneItem.obj3dPairdObject != null)
			{
				dragsceneItem.obj3dPairdObject.transform.parent = dragsceneItem.transform;
			}
			if (dragsceneItem.sprite2dPairObject != null)
			{
				dragsceneItem.sprite2dPairObject.transform.parent = dragsceneItem.transform;
			}
		}
		if (!parentState)
		{
			if (dragsceneItem.obj3dPairdObject != null)
			{
				dragsceneItem.obj3dPairdObject.transform.parent = null;
				dragsceneItem.obj3dPairdObject.GetComponent<WallSnapping>().OnMouseDownFunction();
				dragsceneItem.obj3dPairdObject.GetComponent<WallSnapping>().OnMouseDragFunction(dragsceneItem.transform.position, false);
				dragsceneItem.obj3dPairdObject.GetComponent<WallSnapping>().OnMouseUpFunction();
				dragsceneItem.obj3dPairdObject.GetComponent<WallSnapping>().SetMask(dragsceneItem.obj3dPairdObject.transform.position);
			}
		}
	}

	/// <summary>
	/// Starts a move for an item given by the caller instead of by raycast, storing its press pose
	/// and room as the down step does. It leaves the selected item unchanged. Wall products start
	/// WallSnapping and detach their 3D pair; other products get their pairs parented.
	/// </summary>
	public void MoveObject(dragSceneItems selectedSceneItem)
	{
		beforeMouseDownPosition = selectedSceneItem.transform.position;
		beforeMouseDownRotation = selectedSceneItem.transform.localEulerAngles;
		productInRoom = selectedSceneItem.productInRoom;
		selectedRoomScript.RotateToolOff(selectedRoomScript.roomRotateBtn.GetComponent<tk2dUIItem>());
		// Repeated calls before a release skip the item's down call.
		if (!ifMovingOnce)
		{
			selectedSceneItem.OnMouseDownFunction();
			ifMovingOnce = true;
		}
		if (selectedSceneItem.thisProduct.snapto.Contains("wall"))
		{
			productInWall = selectedSceneItem.gameObject.GetComponent<WallSnapping>().snappingOnWall;
			productInWallFace = selectedSceneItem.GetComponent<WallSnapping>().lastSideWall;
			selectedSceneItem.gameObject.GetComponent<WallSnapping>().OnMouseDownFunction();
			CheckForPairMovment(selectedSceneItem.sprite2dPairObject, "down");
			CheckForPairMovment(selectedSceneItem.obj3dPairdObject, "down");
			CopyPairPosParent(false, selectedSceneItem);
		}
		else
		{
			CopyPairPosParent(true, selectedSceneItem);
		}
	}
}
