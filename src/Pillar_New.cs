using UnityEngine;


/// <summary>
/// Pillar of the new plan model: the sphere DrawLine76.addPointObject puts on every wall end
/// point (named "Sphere", layer 9, its own copy of PillarOrangeMat). DrawLine76 drags it in move
/// mode and moves it by typed input (MovePillarByInput); the wall panel's measure tab keeps the
/// pillars picked here in selectedPillars, paints them red and moves them (MovePillarUi).
/// </summary>
public class Pillar_New : MonoBehaviour {

	/// <summary>
	/// A click with the pointer tool while the wall panel shows its measure tab picks the pillar.
	/// One pillar is kept unless the panel allows several (selectMultiplePillarrs); pillars left
	/// out get the panel's base colour back.
	/// </summary>
	void OnMouseUpAsButton ()
	{
		if (mousePointer.touchingGuiBool || mousePointer.guiCamera == null) {
			return;
		}
		if (DrawLine76.operationMode != "moveMode") {
			return;
		}
		selectedWallPannel wallPannel = mousePointer.guiCamera.GetComponent<selectedWallPannel> ();
		if (wallPannel == null || wallPannel.selectedPillars == null) {
			return;
		}
		// The measure tab is any menu other than "info" and "thikness" (UpdateWallDetails).
		if (wallPannel.currentMenuName == "info" || wallPannel.currentMenuName == "thikness") {
			return;
		}

		if (!wallPannel.selectMultiplePillarrs) {
			foreach (Pillar_New pillar in wallPannel.selectedPillars) {
				if (pillar != null && pillar != this) {
					pillar.GetComponent<MeshRenderer> ().material.color = wallPannel.basePillarColor;
				}
			}
			wallPannel.selectedPillars.Clear ();
		}
		if (!wallPannel.selectedPillars.Contains (this)) {
			wallPannel.selectedPillars.Add (this);
		}
		GetComponent<MeshRenderer> ().material.color = Color.red;
	}
}
