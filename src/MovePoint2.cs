using UnityEngine;

/*
 * Example script for how objects move with MouseDrag() event.
 * Attach to a cube or a plane with a BoxCollider.
 * Make sure you have an orthographic camera in your scene.
 * 
 */

[RequireComponent(typeof(BoxCollider))]

public class MovePoint2 : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject cube1;
	public GameObject cube2;
	public GameObject cube3;
	Vector3 curPosition;

	public Camera guiCam;

	void OnMouseDown()
	{
	}

	void OnMouseDrag()
	{
		// Follows the mouse position converted by guiCam from the last Update and keeps its own z,
		// so it only works with an orthographic guiCam.
		transform.position = new Vector3(curPosition.x,curPosition.y,transform.position.z);
	}

	void OnMouseUp()
	{
		if(gameObject.name == "CreateCube1"){
		}else if(name == "CreateCube2"){
		}else if(name == "CreateCube3"){
		}
	}
	void Update(){
		curPosition = guiCam.ScreenToWorldPoint(Input.mousePosition);
	}
}
