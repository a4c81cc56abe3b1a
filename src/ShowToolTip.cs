/*
 * Raycasts from the mouse position, taken through the GUI camera, along this object's forward
 * axis. It lights up the TrimTitle3D object that is hit and turns off the previously lit one.
 */
using UnityEngine;

public class ShowToolTip : MonoBehaviour {

	private GameObject lastCollider;
	// Use this for initialization
	void Start () {
	
	}

	private void OnMouseOver()
	{
		bool overCollider = false;
		Vector3 start = mousePointer.guiCamera.ScreenToWorldPoint(Input.mousePosition);
		RaycastHit[] hits = Physics.RaycastAll(start, transform.forward, 1000);

		// Only the first tagged hit in the array is used; RaycastAll returns hits in no guaranteed
		// order.
		foreach (RaycastHit hit in hits) {
			if(hit.collider.tag=="TrimTitle3D"){
				if(lastCollider!=null){
					// The mouse-out call goes to the stored lastCollider before the new
					// hit is lit.
					lastCollider.GetComponent<Title3dTrim>().onMouseOutfunc();
					lastCollider=null;
				}
				lastCollider=hit.collider.gameObject;
				
				hit.collider.GetComponent<Title3dTrim>().onMouseOverfunc();
				
				overCollider=true;
				break;
			}
		}
		// When no tagged hit is found this time, the previously lit object gets its mouse-out.
		if(lastCollider != null && !overCollider) {
			lastCollider.GetComponent<Title3dTrim>().onMouseOutfunc();
			lastCollider=null;
		}
	}
	
	
	private void OnMouseOut()
	{
		if(lastCollider != null) {
			lastCollider.GetComponent<Title3dTrim>().onMouseOutfunc();
			lastCollider=null;
		}
	}
}
