/*
 * On click, records the parent object as the scale target and logs its name.
 */
using UnityEngine;

public class AnnotationsScaling : MonoBehaviour {
	
	GameObject go_toScale;
	

	
	public void ScaleTool()
	{
			
		
	}

	void OnMouseDown()
	{
		Debug.Log("I get Clicked.......");


		go_toScale = transform.parent.gameObject;

Debug.Log("NAME :: "+go_toScale.name);
	}
}
