/*
 * Routes a left click on a measure line, wall, room or back-scan object to the matching GUI panel,
 * chosen by the flags set on this component.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Info : MonoBehaviour
{
	public bool isWall;
	public bool isMeasureInfo;
	public bool isBackScan;
	public System.Object myParent;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	void OnMouseDown ()
	{
		if (Input.GetMouseButtonDown (0)) {
			// isMeasureInfo wins over isWall. The back-scan branch is reached only with isWall
			// false and isBackScan true, and it alone leaves the camera tools shown.
			if (isMeasureInfo) {
				mousePointer.guiCamera.GetComponent<selectedMeasurePannel> ().ShowMeasurePannel (myParent as MeasureLine, null);
				mousePointer.guiCamera.GetComponent<clicker> ().HideCameraTools ();
			} else if (isWall) {
				mousePointer.guiCamera.GetComponent<selectedWallPannel> ().currentMenuName = "info";
				mousePointer.guiCamera.GetComponent<selectedWallPannel> ().UpdateWallDetails (true);
				mousePointer.guiCamera.GetComponent<clicker> ().HideCameraTools ();
			} else if (!isWall && !isBackScan) {
				mousePointer.guiCamera.GetComponent<selectedRoomPannel> ().UpdateRoomDetails (true);
				mousePointer.guiCamera.GetComponent<clicker> ().HideCameraTools ();
			} else if (isBackScan) {
				mousePointer.guiCamera.GetComponent<BackScanPannel> ().UpdateBackScanPannel ();
			}
		}
	}
}
