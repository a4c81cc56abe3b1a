/*
 * Shows a shortened title on this object's TextMesh and, on mouse hover, opens a background sprite
 * showing the full title; mouse exit hides that sprite. setText must run first so that both
 * strings are set.
 */
using UnityEngine;

public class Title3dTrim : MonoBehaviour {

	public tk2dClippedSprite myBG;
	public string text = string.Empty;
	public string trimedText = string.Empty;
	public bool showOnhover = true;
	// Use this for initialization
	void Start () {
		
	}

	public void setText (string title, string trimedTitle, bool toUpper = true, bool showItself = true) {
		showOnhover = showItself;
		if (toUpper) {
			text = title.ToUpper ();
			trimedText = trimedTitle.ToUpper ();
		} else {
			text = title;
			trimedText = trimedTitle;
		}
		GetComponent<TextMesh> ().text = trimedText;
	}

	void OnMouseEnter()
	{
		if (showOnhover) {
			onMouseOverfunc ();
		}
	}

	void OnMouseExit()
	{
		onMouseOutfunc ();
	}

	public void onMouseOverfunc()
	{
		if (text != trimedText) {
			myBG.gameObject.SetActive (true);
			myBG.GetComponentInChildren<TextMesh> ().text = text;
			// The sprite's width comes from the full text's rendered half-width, multiplied by
			// 0.81/1.1 and reduced by 0.01; Y and Z scale are kept.
			myBG.scale = new Vector3 ((myBG.GetComponentInChildren<TextMesh> ().GetComponent<Renderer> ().bounds.extents.x * 0.81f) / 1.1f - 0.01f, myBG.scale.y, myBG.scale.z);
		}
	}

	public void onMouseOutfunc()
	{
		myBG.gameObject.SetActive (false);
	}
}
