/*
 * Swaps in a hover sprite and draws the object's name as a tooltip label while the mouse is over
 * it. On exit it restores the base sprite, unless SelectSprite has marked the button selected.
 * ResetSprite clears that mark and restores the base sprite.
 */
using UnityEngine;

public class HoverButtonDisplay : MonoBehaviour {
	public tk2dClippedSprite thisSprite;
	private Rect objRect;
	public GUIStyle s_tyle;                   // GUIStyle for the description text
	public Texture2D  toolTipbg;
	string baseName = string.Empty;
	string buttonname = string.Empty;
	bool ifSelected;

	private bool ShowRollover { get; set; }

	void Start(){
		buttonname = base.gameObject.name;
		objRect = new Rect(0,0,70,50);
		toolTipbg = Resources.Load ("tooltipBg") as Texture2D;
		s_tyle.normal.background = toolTipbg;
		s_tyle.alignment = TextAnchor.MiddleCenter;
		s_tyle.normal.textColor = Color.white;
		// The sprite name in use at startup becomes baseName, and every later swap uses baseName
		// or baseName + "-hover".
		baseName = thisSprite.CurrentSprite.name;
	}

	public void OnMouseEnter() {
		OnMouseFunction();
		ShowRollover = true;
	}
	public void OnMouseExit() {
		ShowRollover = false;
		if (!ifSelected) {
			thisSprite.SetSprite(baseName);
		}
	}
		
	void OnGUI() {
		if (this.ShowRollover == true) {
			objRect.height = 27;
			objRect.width = 150;
			// Convert the item's 3d world position to 2d
			Vector3 itemPosition = mousePointer.guiCamera.WorldToScreenPoint(this.gameObject.transform.position);
			objRect.x = itemPosition.x + 30;
			// GUI coordinates count y from the top, but WorldToScreenPoint counts from the bottom,
			// so y is flipped with Screen.height. The +30 and -15 then place the label beside the
			// object.
			objRect.y = ((Screen.height - itemPosition.y)-15); // Invert the y coordinate
			Rect  sizeVal =	GUILayoutUtility.GetRect(new GUIContent(buttonname), "label");
			// Only the measured size is used, plus 16 of padding on the width; a name measuring
			// 100 wide gets a 116-wide label.
			GUI.Label(new Rect(objRect.x,objRect.y,sizeVal.width+16,sizeVal.height), buttonname, s_tyle); // Draw the label
		}
	}

	void OnMouseFunction(){
		if (!thisSprite.name.Contains("-hover")) {
			thisSprite.SetSprite(baseName + "-hover");
		}
	}

	public void ResetSprite(){
		ifSelected = false;
		thisSprite.SetSprite(baseName);
	}

	public void SelectSprite(){
		print ("select Sprite");
		ifSelected = true;
		OnMouseFunction();
	}
}
