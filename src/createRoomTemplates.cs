/*
 * Lets a room-template icon be dragged onto the plan. Mouse down clones the icon under the same
 * parent, and dragging moves the clone to the cursor in GUI camera space. Mouse up asks DrawLine76
 * on the global camera to create the room templates at the cursor's world point, then destroys the
 * clone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class createRoomTemplates : MonoBehaviour {
	GameObject draggedImage;
	public GameObject scriptTools; // Store a Reference to Scripts in Code.
	GameObject go;
	List<Room> myRoom;
	Vector3 diffPos;
	Vector3 offsetMousePos;
	Vector3 offset;

	/// <summary>
	/// Static, so every template icon shares one size, unit and offset.
	/// </summary>
	public static Vector2 predefinedRoomSize = new Vector2(10f, 10f);
	public static string predefinedRoomUnit = "in";
	public static float roundedPointsOffset = 0f;

	public int roomType;

	selectedRoomPannel selectedRoompannelScript;

	public bool canbeDragged = false;

	Vector3 scanPos;
	Vector3 screenPoint;
	GameObject createdTemplateSprite;
	// Use this for initialization
	void Start () {
		selectedRoompannelScript = mousePointer.guiCamera.GetComponent<selectedRoomPannel>();
	}



	void OnMouseDown () {
		scanPos = transform.position;
		// Its z is reused by newdragRoom as the depth for converting the mouse position through
		// the grid camera.
		screenPoint = mousePointer.guiCamera.WorldToScreenPoint(scanPos);
		createdTemplateSprite = (GameObject)Instantiate(gameObject);
		createdTemplateSprite.transform.parent = transform.parent;
	}

	void OnMouseDrag()
	{
		// No clone exists unless OnMouseDown ran on this object first.
		if(createdTemplateSprite == null)
			return;
			
		Vector3 worldp = mousePointer.guiCamera.ScreenToWorldPoint(Input.mousePosition);
		createdTemplateSprite.transform.position = worldp;
	}

	void newdragRoom()
	{

		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		Vector3 curPosition = CreateWallPillar.gridcam.ScreenToWorldPoint(curScreenPoint) + offset;
		
		// The first call creates an anchor object at the cursor and moves every room in myRoom
		// onto it; later calls only move the anchor.
		if( go == null)
		{
			go = new GameObject();
			go.transform.position = curPosition;
			for (int i=0;i<myRoom.Count; i++) 
			{
				myRoom[i].MoveRoom(go,false);
			}
		}
		else
		{	
		go.transform.position = curPosition;
		}
	}

	void OnMouseUp()
	{
		if(createdTemplateSprite != null)
		{

			mousePointer.newGlobalCam.GetComponent<DrawLine76>().CreateRoomTemplates(mousePointer.newGlobalCam.ScreenToWorldPoint(Input.mousePosition));
		

			Destroy(createdTemplateSprite);
		}
	}
	

	IEnumerator ResetMeasurements()
	{

		yield return null;
	}
}
