/*
 * Builds a tk2d scrolling menu: a column of category buttons from MainMenuList and a two-column
 * grid of thumbnail sprites, all cloned from prefabs under scrollContent. Start records the
 * positions of helper objects, which serve as layout anchors, then hides them.
 * generateProductThumb fills the grid row by row using the irr counter. removeimages destroys the
 * thumbnails and rebuilds the category buttons when comingBack is set. RemoveMenu destroys the
 * buttons and the objects held by productXmlParser.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;using System;
using System.Xml.Serialization;

public class dropDown : MonoBehaviour {
	public tk2dUIDropDownMenu productsMenu;
	public tk2dUIDropDownItem dropTemplate;
	public List<string> firstLevelList;
	public List<string> SecondLevelList;

	/// <summary>
	/// CreatedButtonsList keeps each instantiated category button so RemoveMenu can destroy it
	/// later.
	/// </summary>
	public ArrayList MainMenuList = new ArrayList();
	public ArrayList CreatedButtonsList = new ArrayList();
	public ArrayList TableList = new ArrayList();
	public ArrayList DoorList = new ArrayList();
	public ArrayList WindowList = new ArrayList();

	public tk2dUIItem ProductButtonPrefab;
	public tk2dSpriteFromTexture spriteclonePrefab;
	public tk2dUIItem ProductButtonposHelp;
	public tk2dTextMesh ProductTextMeshposHelp;
	public tk2dTextMesh buttonLable;
	public tk2dCameraAnchor midLefttAnchor;
	public string selectedItemString;
	public float ydistance;
	public Vector3 buttonPlaceWorld;
	public Vector3 TextMeshPlaceWorld;

	public Vector3 leftSpritePosHlp;
	public Vector3 RightSpritePosHlp;

	public tk2dSpriteFromTexture LeftClippedSpriteHlp;
	public tk2dSpriteFromTexture RightClippedSpriteHlp;

	public string spriteName;
	public bool comingBack;
	public GameObject scrollContent;
	public ArrayList imageSpriteArray = new ArrayList();

	public tk2dUIItem ShareButton;
	public tk2dTextMesh ShareText;
	public TextMesh SearchText;
	public TextMesh ActualText;
	public tk2dTextMesh EmptyText;
	public tk2dTextMesh ActualSearchText;
	public tk2dUITextInput SearchTextinputLabel;
	public TextMesh TitleMesh;
	public Vector3 ThumbspriteActualSize;
	productXmlParser xmlparserScript;

	/// <summary>
	/// Row index for thumbnail pairs; it advances only after a right-column thumbnail.
	/// </summary>
	int irr;
	// Use this for initialization
	void Start(){
		MainMenuList.Add("Table");
		MainMenuList.Add("Doors");
		MainMenuList.Add("Windows");
		createRandomArrays();
		buttonPlaceWorld = ProductButtonposHelp.transform.position;
		TextMeshPlaceWorld = ProductTextMeshposHelp.transform.position;
		leftSpritePosHlp = LeftClippedSpriteHlp.transform.position;
		ThumbspriteActualSize = new Vector3 (0.3963342f, 0.3963342f, 0);
		RightSpritePosHlp = RightClippedSpriteHlp.transform.position;
		// The anchors are read before they are hidden; later code re-reads their transforms, which
		// stay valid while inactive.
		ProductButtonposHelp.gameObject.SetActive (false);
		ProductTextMeshposHelp.gameObject.SetActive (false);
		LeftClippedSpriteHlp.gameObject.SetActive (false);
		RightClippedSpriteHlp.gameObject.SetActive (false);
		ShareButton.gameObject.SetActive (false);
		ShareText.gameObject.SetActive (false);
		// Shared static menu name; saveFunction sets it to "Save" when it shows its own menu.
		sendmessageMain.buttonMenuName = "Main";
		// RemoveMenu dereferences this, so productXmlParser must sit on the same GameObject.
		xmlparserScript  = gameObject.GetComponent<productXmlParser>();
	}

	// Update is called once per frame
	void Update () {

	}
		
	void createRandomArrays(){
		TableList.Add ("Brown Tables");
		TableList.Add ("Green Tables");
		TableList.Add ("Red Tables");

		DoorList.Add ("Double Doors");
		DoorList.Add ("Single Doors");
		DoorList.Add ("Plastic Doors");

		WindowList.Add ("Grill Windows");
		WindowList.Add ("Wood  Windows");
		WindowList.Add ("Aluminum Windows");
	}

	public void getButtonName(string whichButton){
	}
	/////////////sprite cliiped rendereing
	public void generateLeftSprite(float y, Texture2D thisimage){
		ConfigStatics.PrintIt("dropdown","generating left sprite");
		leftSpritePosHlp = LeftClippedSpriteHlp.transform.position;
		// Each thumbnail sits at the left anchor shifted by y, with a fixed z.
		tk2dSpriteFromTexture clone = Instantiate(spriteclonePrefab,new Vector3(leftSpritePosHlp.x, leftSpritePosHlp.y + y, -1.425687f),Quaternion.identity) as tk2dSpriteFromTexture;
		clone.texture = thisimage;
		clone.ForceBuild();

		ConfigStatics.PrintIt("dropdown",clone.gameObject.GetComponent<tk2dSprite>().scale );
		imageSpriteArray.Add(clone);
		// Parenting to scrollContent makes the clone scroll with the menu and lets removeimages
		// find it through imageSpriteArray.
		clone.transform.parent = scrollContent.transform;
	}
	////////////////sprite clipped rendering
	public void generateRightSprite(float y, Texture2D thisimage){
		ConfigStatics.PrintIt("dropdown","generating Right sprite");
		RightSpritePosHlp = RightClippedSpriteHlp.transform.position;
		tk2dSpriteFromTexture clone2 = Instantiate(spriteclonePrefab,new Vector3(RightSpritePosHlp.x, RightSpritePosHlp.y + y, -1.425687f),Quaternion.identity) as tk2dSpriteFromTexture;
		clone2.texture = thisimage;
		clone2.ForceBuild();
		imageSpriteArray.Add(clone2);
		clone2.transform.parent = scrollContent.transform;
	}

	/// <summary>
	/// ik == 1 picks the left column, and any other value picks the right and ends the row. Calls
	/// with ik 1, 2, 1, 2 give y offsets 0, 0, -1.5, -1.5.
	/// </summary>
	public void generateProductThumb(Texture2D recivedimage, int ik){
		ConfigStatics.PrintIt("dropdown","creating thumbs");
		if( ik == 1){
			float y = -1.50f*irr;
			generateLeftSprite(y,recivedimage);
		}
		else{
			float y = -1.50f*irr;
			generateRightSprite(y,recivedimage);
			// The counter is reset only by removeimages, so thumbnails from later calls continue
			// below the earlier rows until then.
			irr++;
		}
	}

	public void RemoveMenu(){
		if(CreatedButtonsList.Count > 0){
			ConfigStatics.PrintIt("dropdown","CreatedButtonsList" + CreatedButtonsList.Count);
			// Every entry is cast to tk2dUIItem; the list is cleared afterwards so it holds no
			// destroyed references.
			for(int index = 0; index <= CreatedButtonsList.Count - 1; index ++){
				tk2dUIItem CurrentObject = (tk2dUIItem)CreatedButtonsList[index] as tk2dUIItem;
				Destroy(CurrentObject.gameObject);
			}
			CreatedButtonsList.Clear();
		}
		if(xmlparserScript.obj.Count > 0){
			for(int i= 0;i < xmlparserScript.obj.Count ; i++ ){
				// Each entry of the parser's lists is cast to GameObject before it is destroyed.
				Destroy (((GameObject) xmlparserScript.obj [i]).gameObject);
			}
		}
		if(xmlparserScript.parentList.Count > 0){
			for(int i= 0;i < xmlparserScript.parentList.Count ; i++ ){
				Destroy (((GameObject) xmlparserScript.parentList [i]).gameObject);
			}

		}
	}
	/// <summary>
	/// Gives entry i the sprite named whichImage followed by i, such as "thumb0" and "thumb1".
	/// </summary>
	void changeSprites(string whichImage){
		for(int i = 0; i < imageSpriteArray.Count; i++){
				tk2dClippedSprite SpriteToReplace = (tk2dClippedSprite)imageSpriteArray[i];
				SpriteToReplace.SetSprite(whichImage + i);
		}
	}

	/// <summary>
	/// Destroys every thumbnail and resets irr so the next batch starts on the top row.
	/// </summary>
	public void removeimages(){
		for(int i = 0; i < imageSpriteArray.Count; i++){
			tk2dSpriteFromTexture SpriteToReplace = (tk2dSpriteFromTexture)imageSpriteArray[i];
			Destroy (SpriteToReplace.gameObject);
			ConfigStatics.PrintIt("dropdown",i);
		}
		imageSpriteArray.Clear();
		irr = 0;
		createMenuOnce();
	}
		
	public void createMenuOnce(){
		buttonPlaceWorld = ProductButtonposHelp.transform.position;
		TextMeshPlaceWorld = ProductTextMeshposHelp.transform.position;
		if(comingBack){
			for(int loopcount = 0; loopcount <= MainMenuList.Count - 1; loopcount ++){
				// Buttons stack downward 0.5 apart: Table at 0, Doors at -0.5, Windows at -1.0.
				ydistance = -0.50f*loopcount;
				tk2dUIItem Clone = Instantiate(ProductButtonPrefab,new Vector3(buttonPlaceWorld.x,buttonPlaceWorld.y + ydistance,buttonPlaceWorld.z),Quaternion.identity) as tk2dUIItem;
				tk2dTextMesh CloneText = Instantiate(buttonLable,new Vector3(TextMeshPlaceWorld.x,TextMeshPlaceWorld.y + ydistance,TextMeshPlaceWorld.z),Quaternion.identity) as tk2dTextMesh;
				CloneText.text = MainMenuList[loopcount].ToString();
				// The label is a child of its button, so destroying the button in RemoveMenu
				// removes the label too.
				CloneText.transform.parent = Clone.transform;
				Clone.transform.parent = scrollContent.transform;
				CreatedButtonsList.Add(Clone);
			}
			// Clearing the flag stops a repeated call from stacking a second set of buttons.
			comingBack = false;
		}
	}

	void changeSearchFont(){
		SearchText.gameObject.SetActive(false);
		ActualText.gameObject.SetActive(true);
	}

}
