/*
 * Gives a tk2d UI button on a product panel a hover tooltip and a press action, both chosen by the
 * GameObject's name. Awake caches the tk2dUIItem, and OnEnable and OnDisable add and remove
 * PannelButtonFunction on its OnDown event so the handler is attached only while the object is
 * active. OnMouseEnter fetches productInfopannel from the GUI camera and shows the tooltip text
 * mapped from the name. OnMouseExit and the press handler reuse that cached panel, so they depend
 * on OnMouseEnter having run first.
 */
using UnityEngine;
using System;

public class pannelToolFunctions : MonoBehaviour
{
   	tk2dUIItem thisUiItem;
   	public string currentName;
   	public bool thisitemCLicked;
   	public string runtimeName;
   	public tk2dSpriteDefinition awakeSprite;
   	public string StoredawakeName=string.Empty;
   	public string textToDisplay=string.Empty;
	public bool storeSpriteNameONce;
	bool ShowRollover;
	GUI Label1;
	public GUIStyle s_tyle;
	public GameObject refrance_position;
	public Camera cam;
	public Texture2D toolTipbg;
	productInfopannel productPannelScript;
   	public weltaNor.Product selectedProduct;
	public string website_name;
	GameObject mainCamGO;
	void Awake () {
		thisUiItem=gameObject.GetComponent<tk2dUIItem>();
	}

	// Use this for initialization
	void Start () {
		thisitemCLicked=false;
		storeSpriteNameONce=false;
		ShowRollover = false;
		refrance_position = GameObject.Find("first");
		toolTipbg = Resources.Load("tooltipBg") as Texture2D;
		s_tyle.normal.background = toolTipbg;
		s_tyle.alignment = TextAnchor.MiddleCenter;
		s_tyle.normal.textColor = Color.white;
	}

	public void OnMouseEnter()
	{
		productPannelScript = mousePointer.guiCamera.gameObject.GetComponent<productInfopannel>();

			SetToolTipName();

			ShowRollover = true;
		
			// The tooltip is anchored 0.5 units above the button.
			Vector3 toolTippos = new Vector3(transform.position.x,transform.position.y+0.5f,transform.position.z);	


			productPannelScript.ShowToolTip(true,textToDisplay,toolTippos,"down");
		
	}
	
	public void OnMouseExit()
	{
		ShowRollover = false;
		
		
		productPannelScript.ShowToolTip(false,textToDisplay,transform.position,"down");
		
	}
	
	void OnEnable() {
		if(thisUiItem!=null)
		{
     	thisUiItem.OnDown += PannelButtonFunction;
		}
    }

	public void changeSpriteTexture(tk2dUIItem thisitem)
	{
			ConfigStatics.PrintIt("panneltoolfunctions","changing sprite textureruntimeName"+runtimeName);
	}
		
	void OnDisable() {
		if(thisUiItem!=null)
		{
     	thisUiItem.OnDown -= PannelButtonFunction;
		}
    }
	
	void PannelButtonFunction()
	{
		// "moreInfo" opens the selected product's more_info address in a new browser window, and
		// "Attributes" flips the colour picker popup between shown and hidden; pressing a button
		// with any other name does nothing.
		if(gameObject.name == "moreInfo"){website_name=selectedProduct.more_info;load_link();}
		else if(gameObject.name=="Attributes")
		{

			 if(!productPannelScript.colorPickPopup.gameObject.activeSelf)
			 {
				productPannelScript.colorPickPopup.gameObject.SetActive(true);
			 }
			 else if(productPannelScript.colorPickPopup.gameObject.activeSelf)
			 {
				productPannelScript.colorPickPopup.gameObject.SetActive(false);
			 }
		}
	}
 
 	void SetToolTipName()
 	{
 		// Names not listed here fall back to the raw object name as the tooltip text.
 		if(gameObject.name == "relatedProducts")
 			textToDisplay = "Related Products";
 		else if(gameObject.name == "moreInfo")
 			textToDisplay = "More Info";
 		else if(gameObject.name == "Attributes")
 			textToDisplay = "Change Attributes";
 		else if(gameObject.name == "delete")
 			textToDisplay = "Delete";
 		else if(gameObject.name == "duplicate")
 			textToDisplay = "Duplicate";
 		else if(gameObject.name == "flip")
 			textToDisplay = "Flip";
 		else if(gameObject.name == "lock")
 			textToDisplay = "Lock Product";
 		else if(gameObject.name == "scaleProducts")
 			textToDisplay = "Scale Product";
 		else if(gameObject.name == "PadLock")
 			textToDisplay = "Pad Lock";
 		else
 			textToDisplay = gameObject.name;
 	}
    void load_link()
    {
		// Backslashes are escaped before single quotes, so the backslashes added for quotes are
		// not doubled; together the two steps keep the address inside the single-quoted JavaScript
		// string passed to the hosting page.
		string safeUrl = (website_name ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
		Application.ExternalEval(
		   "window.open('"+safeUrl+"','_blank')"
		);
    }
   
}
