using UnityEngine;

public class CamerScript : MonoBehaviour {
	public GUIStyle buttonTextStyle;
	private float SizeFactor;
	// Use this for initialization
	void Start () {
		// A new style is built here, replacing any style assigned in the Inspector.
		SizeFactor = GUIUtilities.SizeFactor;
		buttonTextStyle=new GUIStyle();
		buttonTextStyle.fontSize = 20;
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnGUI(){
	
	}
}
