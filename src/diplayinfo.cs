using UnityEngine;

/// <summary>
/// Rollover label that draws the object's name with IMGUI at a fixed reference object's screen
/// position.
/// </summary>
public class diplayinfo : MonoBehaviour
{


	bool ShowRollover;
	Rect objRect;

	public string textureToDisplay = string.Empty;
	GUI Label1;
	public GUIStyle s_tyle;
	public GameObject refrance_position;
	public Camera cam;

	void Start()
	{

		ShowRollover = false;
		objRect = new Rect(0, 0, 200, 50);
		refrance_position = GameObject.Find("first");
	}

	void OnMouseEnter()
	{
		ShowRollover = true;
		textureToDisplay = gameObject.name;
		
	}

	void OnMouseExit()
	{
		ShowRollover = false;
		

	}

	void OnGUI()
	{

		if (ShowRollover)
		{
			objRect.height = 40;
			objRect.width = 250;
			// WorldToScreenPoint has y growing upward while GUI rects have y growing downward, so
			// y is flipped against the screen height.
			Vector3 pos = cam.WorldToScreenPoint(refrance_position.transform.position);
		
			objRect.x = pos.x;	
			objRect.y = Screen.height - pos.y;
			
			// The name is drawn directly; textureToDisplay is set but not used for the label.
			GUI.Label(objRect, gameObject.name, s_tyle);
			
		}
	}
}
