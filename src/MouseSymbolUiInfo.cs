/*
 * Tints one of three mouse-button images with the selection color from the SettingsMenu on the GUI
 * camera. buttonSelectionType picks the image, and any other value tints none.
 */
using UnityEngine;
using UnityEngine.UI;

public class MouseSymbolUiInfo : MonoBehaviour
{
	public Image leftButton;
	public Image rightButton;
	public Image midButton;
	public static Color universalColor;
	public string buttonSelectionType;

	// Use this for initialization
	void Start ()
	{
		universalColor = mousePointer.guiCamera.GetComponent<SettingsMenu>().unversalUiSelectionColor;
		UpdateColorOfUI();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void UpdateColorOfUI(){
		if(buttonSelectionType == "left"){
			leftButton.color = universalColor;
		}

		else if(buttonSelectionType == "right"){
			rightButton.color = universalColor;
		}

		else if(buttonSelectionType == "mid"){
			midButton.color = universalColor;
		}

	}
}
