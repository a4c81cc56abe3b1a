using UnityEngine;

public class ScrrollButtonMovment : MonoBehaviour
{
	public Camera2D camera2DScript;
	public Camera2DTop GetCamera2DTopScript;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	/// <summary>
	/// Dragging zooms whichever camera matches the mode, "build" or "2D"; any other mode does
	/// nothing.
	/// </summary>
	void OnMouseDrag(){
		if(DrawLine76.currentCameraMode == "build")
		{
			camera2DScript.ZoomScroll();
		}
		else if(DrawLine76.currentCameraMode == "2D"){
			GetCamera2DTopScript.ZoomScroll();
		}
	}
}
