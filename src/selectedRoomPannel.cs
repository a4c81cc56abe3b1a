/*
 * Drives the room panel of the GUI: it shows the selected room's name, floor and ceiling texture
 * thumbnails and toolbar state, and it converts the predefined room size and wall height between
 * millimetres and feet plus inches. A room becomes selected through SetRoomInfoButton, which
 * stores it in the static selectedRoom and calls UpdateRoomDetails to refill the panel;
 * UnselectRoom clears it again. ShowInfoMenu, ShowCreateMenu and ShowCreateOncliCkMenu switch
 * between the info page and the size or templates page by toggling the GameObjects in
 * roomGroupItems, roomInfoItems, roomcreateItems and predefinedTemplates. For sizes,
 * UpdatePredefinedLength and updatePReDefinedBreadth read the text fields and inch dropdowns into
 * millimetres, and UpdateFields with ToFraction64 does the reverse.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Expects sibling components on the same GUI camera object (productInfopannel, selectedWallPannel,
/// selectedMeasurePannel, BackScanPannel), all looked up through mousePointer.guiCamera.
/// </summary>
public class selectedRoomPannel : MonoBehaviour {

	/// <summary>
	/// Static, so every instance shares it; set from the room's room_name whenever
	/// SetRoomInfoButton picks a new room.
	/// </summary>
	public static string selectedRoomName=string.Empty;

	/// <summary>
	/// Either "info" or "scale"; UpdateRoomDetails reads it to reopen whichever page was last
	/// shown.
	/// </summary>
	public string current_menuName="info";

	/// <summary>
	/// Pairs an inspector name with the GUI object that a page toggles on or off.
	/// </summary>
	[System.Serializable]
	public class Tools
	{
		public string _name;
		public GameObject pageButton;
						
	}
	private productInfopannel productInfoPannelScript;

	/// <summary>
	/// Accessed by fixed index: 4 is the room title UITextField, 5 and 7 carry the floor and
	/// ceiling texture title TextMeshes, and 11 is shown only by the wall-height menu.
	/// </summary>
	public List<Tools> roomGroupItems; 

	public List<Tools> roomInfoItems; 

	public List<Tools> roomcreateItems;
	/// <summary>
	/// Index 0 is the info tab button, 1 the size tab and 4 the dimensions toggle, going by the
	/// sprites this class sets on them.
	/// </summary>
	public List<tk2dClippedSprite> RoomButtonList;
	/// <summary>
	/// Unit labels that CheckUnitSystem rewrites to "ft" or "mm".
	/// </summary>
	public List<TextMesh> UnitItems;

	/// <summary>
	/// Shown only in inch mode, where a length is entered as feet plus an inch dropdown.
	/// </summary>
	public List<GameObject> InchItems;

	public GameObject RoomWallSizeSettings;

	private UITextField roomTitleField;
	public bool isroomDaimensionHidden;

	public GameObject rotateobj;

	public Material transWallMat;

	public List<GameObject> predefinedTemplates;
	/// <summary>
	/// Converted by GetCurrentWallHeight to fill the predefined wall-height fields.
	/// </summary>
	public float wallWorldHeight=9.599f;
	public LayerMask FloorMask=new LayerMask();



	/// <summary>
	/// Mirrors preDefLength after each UpdatePredefinedLength call, in millimetres in both unit
	/// modes.
	/// </summary>
	public float predifinedLengthInmm=1000f;
	public float predifinedWidthInmm=1000f;
	
	
	public tk2dClippedSprite roomRotateBtn;
	public tk2dClippedSprite showCilingBtn;
	public tk2dClippedSprite showRoomSizeMenuButton;


	/// <summary>
	/// Static, so other scripts and instances read the same selected room; null means no room is
	/// selected, and most handlers below return or do nothing in that case.
	/// </summary>
	public static Room_New selectedRoom;


	public Floor selectedFloorNonStatic;

	public tk2dSpriteFromTexture currentRoomTexureSprite;
	public tk2dSpriteFromTexture currentCeilingTexureSprite;
	/// <summary>
	/// Thumbnails this panel creates itself; each one is kept so it can be destroyed when the next
	/// one replaces it.
	/// </summary>
	private Texture2D ceilingThumbTexture;
	private Texture2D floorThumbTexture;
	
	public static Texture2D currentTexture2d;


	public UITextField LengthEzField;
	public UITextField WidthEzField;



	public UITextField HeightEzField;

	public UITextField WallHeightEzField;
	public UITextField AllWallOfRoomHeightField;


	public tk2dUIDropDownMenu LengthInchDropDwn;
	public tk2dUIDropDownMenu WidthInchDropDwn;

	public tk2dUIDropDownMenu WallHeightInchDropDwn;
	public tk2dUIDropDownMenu AllWallOfRoomHeightInchDropDown;



	public tk2dUIDropDownMenu LengthInchExpandedDropDwn;
	public tk2dUIDropDownMenu WidthInchExpandedDropDwn;

	/// <summary>
	/// Predefined sizes in millimetres; CheckUnitSystem feeds them back into the fields through
	/// UpdateFields.
	/// </summary>
	public float preDefHeight;
	public float preDefWidth;
	public float preDefLength;


	public GameObject upDownOptions;
	public GameObject LeftRightOptions;
	/// <summary>
	/// The inch dropdown that was expanded last, so saveLastExpandedRoomDrpDown can collapse it
	/// when another one opens.
	/// </summary>
	public tk2dUIDropDownMenu lastListedDropDown;




	public TextMesh sizeText;

	/// <summary>
	/// Marker object loaded from Resources in Start and moved over the selected room.
	/// </summary>
	public GameObject info;

	public GameObject FloorTextureInfo;
	public GameObject CeilingTextureInfo;
	/// <summary>
	/// Length and width in feet, with inches folded in as twelfths, filled by
	/// UpdateSavedPredefinedRoomLB.
	/// </summary>
	private float widthTxtFloat;
	private float lengthTxtFloat;


	public GameObject roomContainerForRotate;

	/// <summary>
	/// Static flag; while true, UpdateRoomDetails leaves the rotate tool and transform gizmo in
	/// place.
	/// </summary>
	public static bool ifRoomRotating;

	private selectedWallPannel selectedWallPanelScript;

	private GameObject selectedFloor;

	/// <summary>
	/// Start fetches the title field and panel scripts before UpdateRoomDaimensions runs, since
	/// that call reads the length and width fields and their inch dropdowns.
	/// </summary>
	void Start () {

		productInfoPannelScript = mousePointer.guiCamera.GetComponent<productInfopannel>();


		isroomDaimensionHidden = false;


		roomTitleField=roomGroupItems[4].pageButton.GetComponent<UITextField>();
		
		roomTitleField.controlIsEnabled=true;

		// One marker instance is made here and reused for every room selection, only moved and
		// shown or hidden afterwards.
		info = Instantiate(Resources.Load ("info", typeof(GameObject)))as GameObject ;
		info.SetActive(false);
		info.GetComponent<Renderer>().material.mainTexture = Resources.Load("info_513") as Texture;

		UpdateRoomDaimensions ();
				
				
				
				
		RoomWallSizeSettings.SetActive (false);

		roomContainerForRotate = new GameObject ();
		roomContainerForRotate.name = "selectedRoom";
		selectedWallPanelScript = GetComponent<selectedWallPannel> ();

		// Both expanded dropdowns share the product panel's inch list, so their indexes line up
		// with the strings UpdatePredefinedLength splits on '/'.
		LengthInchExpandedDropDwn.ItemList = productInfoPannelScript.InchList;
		WidthInchExpandedDropDwn.ItemList = productInfoPannelScript.InchList;

	}

	void Update () {
	}

	/// <summary>
	/// Only stores the floor object, so setRoomFloorColorToDefault can later reset its tint to
	/// white.
	/// </summary>
	public void UpdateRoomFloor(GameObject floorObj)
	{

		selectedFloor = floorObj;

	}

	public void setRoomFloorColorToDefault()
	{

		if (selectedFloor != null) {
			
			selectedFloor.gameObject.GetComponent<Renderer> ().material.color = Color.white;
		}

	}

	/// <summary>
	/// Rebuilds the whole panel for selectedRoom; isButton also raises the product panel when it is
	/// down.
	/// </summary>
	public void UpdateRoomDetails(bool isButton=false)
	{
		if(selectedRoom == null)
			return;
		if (ifRoomRotating == false) {
	           
				ActivateTools.removeROtateTool ();
				ActivateTools.RemoveTransformGizmoStatic (); 
		}

		productInfoPannelScript = mousePointer.guiCamera.GetComponent<productInfopannel> ();
		
		productInfoPannelScript.removeProductAttributes ();
		
		if (productInfoPannelScript.selectedGo != null)
			productInfoPannelScript.selectedGo.GetComponent<boundingBox> ().enabled = false;

		// Saved first because ShowInfoMenu sets current_menuName back to "info"; without the copy
		// a room on the size page would always reopen on the info page.
		string menuToShow = current_menuName;
		ShowInfoMenu();
		
		if(menuToShow=="info"){
			ShowInfoMenu();
		}else if(menuToShow=="scale"){
			ShowCreateMenu();
		}

		if ((isButton == true)&& (productInfoPannelScript.isPanelup==false)) {
			ConfigStatics.PrintIt("selectedroompannel","pannel going up");
			productInfoPannelScript.pannelMoveUp();
		}

		// The entry named "Show/Hide Room Walls" is left in whatever state it has; every other
		// toolbar button is shown.
		foreach (tk2dClippedSprite r in RoomButtonList) {
			if (!r.name.Equals("Show/Hide Room Walls")) {

				r.gameObject.SetActive (true);
			}
		}

		if (selectedRoom != null) {


			mousePointer.guiCamera.GetComponent<selectedWallPannel>().hideAllWallInfo();
			mousePointer.guiCamera.GetComponent<selectedMeasurePannel>().HideAllMeasureMenu();
			mousePointer.guiCamera.GetComponent<BackScanPannel>().HideBackPannelAllContents();
			foreach (Tools t in roomGroupItems) {

				if (!t.pageButton.name.Equals("Show/Hide Room Walls")) {

					t.pageButton.SetActive (true);
				}
			}
			// Index 11 belongs to the wall-height menu, so a fresh selection starts with it
			// hidden.
			roomGroupItems [11].pageButton.SetActive (false);
			roomGroupItems [1].pageButton.SetActive (true);
		
			// The text is written to the field and to its sprite text, then committed, so the
			// visible label matches the room label straight away.
			roomGroupItems [4].pageButton.GetComponent<UITextField>().Text =  selectedRoom.room_label;

			roomGroupItems [4].pageButton.GetComponent<UITextField>().spriteText.Text =  selectedRoom.room_label;
			roomGroupItems [4].pageButton.GetComponent<UITextField>().Commit();
		  
		
			// A texture product id of 0 counts as "no floor texture", which takes the "None
			// Specified" branch below.
			if (selectedRoom.FloorofThisRoom.MyTextureProduct!=null && selectedRoom.FloorofThisRoom.MyTextureProduct.id != 0) {

				// The floor's own material and product are copied onto the room first, so the
				// preview below shows what the floor actually carries.
				if(selectedRoom.FloorofThisRoom.myFloorMaterial!=null)
				{
					selectedRoom.floorMaterial=selectedRoom.FloorofThisRoom.myFloorMaterial;
					selectedRoom.MyFloorTextureProduct =selectedRoom.FloorofThisRoom.MyTextureProduct;
				}	                      

				RuntimePreviewGenerator.BackgroundColor = Color.clear;
				RuntimePreviewGenerator.TransparentBackground = true;
				Texture2D source ;
				
				// Renders a 256x256 preview of the floor material on a plane with a transparent
				// background.
				source=RuntimePreviewGenerator.GenerateMaterialPreview(selectedRoom.floorMaterial,PrimitiveType.Plane,256,256);
				
				// The preview is copied into a new texture of the same size, format and mip
				// setting, so the generator's texture can be destroyed right away.
				Texture2D myTexture2D = new Texture2D(source.width, source.height, source.format, source.mipmapCount > 1);
				
				myTexture2D.LoadRawTextureData(source.GetRawTextureData());
				myTexture2D.Apply();
				
				UnityEngine.Object.Destroy(source); 
				// The copy is passed to TextureScale.Bilinear with a 50x50 size before it is used
				// as the thumbnail.
				TextureScale.Bilinear(myTexture2D,50,50);   
				ConfigStatics.PrintIt("selectedroompannel","yes + "+currentRoomTexureSprite.gameObject.activeSelf);
				currentRoomTexureSprite.gameObject.SetActive(true);
				// The previous thumbnail was created by this panel, so destroying it before
				// replacing it keeps repeated selections from piling up textures.
				if(floorThumbTexture!=null)
					Destroy(floorThumbTexture);
				floorThumbTexture=myTexture2D;
				currentRoomTexureSprite.texture=myTexture2D;
				
				currentRoomTexureSprite.ForceBuild();
				currentRoomTexureSprite.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(60, 60);
				currentRoomTexureSprite.GetComponent<tk2dSlicedSprite>().SetBorder(0,0,0,0);
				


				if(selectedRoom.MyFloorTextureProduct.title!=null)
				{
					ConfigStatics.PrintIt("selectedroompannel",selectedRoom.MyFloorTextureProduct.title);
					roomGroupItems [5].pageButton.GetComponent<TextMesh> ().text =" "+ selectedRoom.MyFloorTextureProduct.title;
					roomGroupItems [5].pageButton.GetComponent<TextSizeChange> ().updateText ();

				}
				else
				{
					roomGroupItems [5].pageButton.GetComponent<TextMesh> ().text = "n/a";
					roomGroupItems [5].pageButton.GetComponent<TextSizeChange> ().updateText ();
				}
				// The floor info button is shown only when the product has a more_info value,
				// which RedirectToRoomMoreInfo opens.
				if(selectedRoom.MyFloorTextureProduct.more_info==null)
				{
					FloorTextureInfo.SetActive(false);
				}
				else
				{
					FloorTextureInfo.SetActive(true);
				}
				
			} else {
				currentRoomTexureSprite.gameObject.SetActive(false);
				
				FloorTextureInfo.SetActive(false);
				roomGroupItems [5].pageButton.GetComponent<TextMesh>().text="None Specified";
				roomGroupItems [5].pageButton.GetComponent<TextSizeChange> ().updateText ();
			}


			
			// Returning here also skips the ceiling toggle sprite and the rotate-button check
			// further down.
			if (selectedRoom.myCeiling == null) {
				
				return;
			}

			Ceiling_New tmpCeiling = selectedRoom.myCeiling.GetComponent<Ceiling_New>() as Ceiling_New;
			

			// Needs both a ceiling texture on the room and a ceiling product with a non-zero id;
			// otherwise the ceiling row shows "None Specified".
			if (selectedRoom.ceilTexture != null && tmpCeiling.myRoom.MyCeilTextureProduct!=null && tmpCeiling.myRoom.MyCeilTextureProduct.id != 0) {

				// Makes a readable copy of the ceiling texture; Instantiate then copies it again,
				// and the first copy is destroyed once the thumbnail holds the second.
				Texture2D  tempr= duplicateTexture(selectedRoom.ceilTexture as Texture2D);

				Texture2D  texture_=(Texture2D)Instantiate(tempr);                

				currentCeilingTexureSprite.gameObject.SetActive(true);
		
				Destroy(tempr);
				if(ceilingThumbTexture!=null)
					Destroy(ceilingThumbTexture);
				ceilingThumbTexture=texture_;
				currentCeilingTexureSprite.texture=texture_;
				
				currentCeilingTexureSprite.ForceBuild();
				currentCeilingTexureSprite.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(60, 60);
				currentCeilingTexureSprite.GetComponent<tk2dSlicedSprite>().SetBorder(0,0,0,0);
				 


				if(tmpCeiling.myRoom.MyCeilTextureProduct.title!=null)
				{
					roomGroupItems [7].pageButton.GetComponent<TextMesh> ().text =" "+ tmpCeiling.myRoom.MyCeilTextureProduct.title;
					roomGroupItems [7].pageButton.GetComponent<TextSizeChange> ().updateText ();
				}
				else
				{
					roomGroupItems [7].pageButton.GetComponent<TextMesh> ().text = "n/a";
					roomGroupItems [7].pageButton.GetComponent<TextSizeChange> ().updateText ();
				}

				if(selectedRoom.MyCeilTextureProduct.more_info==null)
				{
					CeilingTextureInfo.SetActive(false);
				}
				else
				{
					CeilingTextureInfo.SetActive(true);
				}
			} else {
				currentCeilingTexureSprite.gameObject.SetActive(false);
				
				CeilingTextureInfo.SetActive(false);

				roomGroupItems [7].pageButton.GetComponent<TextMesh>().text="None Specified";
				roomGroupItems [7].pageButton.GetComponent<TextSizeChange> ().updateText ();
			}
			
			
			
			// ShowRoomCiling true shows "hide_ceiling"; ShowHideRoomCieling keeps the same mapping
			// when it flips the flag.
			if (selectedRoom.ShowRoomCiling) {
				showCilingBtn.SetSprite("hide_ceiling");
			}
			else
			{
				showCilingBtn.SetSprite("hide_ceiling_selected");
			}
		}
		// The hover sprite on the rotate button marks the rotate tool as active.
		if (roomRotateBtn.CurrentSprite.name == "Room RotateHover") {

			
				RotateRoom (roomRotateBtn.GetComponent<tk2dUIItem> ());
		} 
		

	}





	/// <summary>
	/// Blits the source into a temporary ARGB32 sRGB render texture and reads the pixels back into
	/// a new Texture2D, which gives a CPU-readable copy even when the source is not readable. The
	/// active render texture is restored and the temporary one released before returning.
	/// </summary>
	private Texture2D duplicateTexture(Texture2D source){
		int width = source.width;
		int height = source.height;
		RenderTexture renderTex = RenderTexture.GetTemporary (
			width, height,
			0,
			RenderTextureFormat.ARGB32,
			RenderTextureReadWrite.sRGB);
		
		Graphics.Blit (source, renderTex);
		RenderTexture prev = RenderTexture.active;
		RenderTexture.active = renderTex;
		Texture2D readableText = new Texture2D (source.width, source.height);
		readableText.ReadPixels (new Rect(0, 0, renderTex.width, renderTex.height), 0, 0);
		readableText.Apply ();
		RenderTexture.active = prev;
		RenderTexture.ReleaseTemporary (renderTex);
		return readableText;
	}

	private void lockRoom(tk2dUIItem clickedButton)
	{

		
	}
	/// <summary>
	/// Moves every child of the rotate container back to the scene root.
	/// </summary>
	private void EmptyRotateContainer()
	{
		foreach(Transform child in roomContainerForRotate.transform)
		{
			child.parent=null;

		}
	}
	public void RotateRoom (tk2dUIItem rotateButton)
	{

	}

	/// <summary>
	/// Clears the static rotate flag, resets the button sprite and removes the rotate tool, in that
	/// order.
	/// </summary>
	public void RotateToolOff(tk2dUIItem rotateButton)
	{ 


				ifRoomRotating=false;

			
				rotateButton.GetComponent<tk2dClippedSprite>().SetSprite ("Room Rotate");
				
				ActivateTools.removeROtateTool();

			

	}
	/// <summary>
	/// Toggles the room label; the "-hover" sprite marks the label as hidden.
	/// </summary>
	private void ShowHideRoomlabel(tk2dUIItem clickedButton)
	{

		if (selectedRoom != null) {
			if (selectedRoom.showLabel == true) {
				selectedRoom.ShowLabel (false);
				
				clickedButton.GetComponent<tk2dClippedSprite>().SetSprite("edit_roomLabel-hover");
				
				
			} else {
				selectedRoom.ShowLabel(true);
				clickedButton.GetComponent<tk2dClippedSprite>().SetSprite("edit_roomLabel");

				
			}
		}
		
		
	}
	private void UpdateRoomLabel()
	{

		if (selectedRoom != null && selectedRoom != null ) {
			selectedRoom.EditLabel(roomGroupItems[4].pageButton.GetComponent<UITextField>().Text);
		}
	}

	/// <summary>
	/// The undo record stores the negated hidden flag, which is the state the toggle below is about
	/// to set.
	/// </summary>
	public void ShowHideRoomDaimensions()
	{

		if (selectedRoom != null) {
		
			UndoScene.RecordEvent ("pannel", "showHideDimension", typeof(Room), selectedRoom, new  ExtraInfo (new RoomInfo (!(this.isroomDaimensionHidden), false)),  true);
			ConfigStatics.PrintIt("selectedroompannel",selectedRoom.walls.Count);
				// When the dimensions are hidden they are about to be shown, so the plain sprite
				// is used; the hover sprite marks them as hidden.
				if(isroomDaimensionHidden==true)
				{
					
					RoomButtonList[4].SetSprite("Room Mesurement");
				}
				else
				{
					
					RoomButtonList[4].SetSprite("Room MesurementHover");
				}
				// Passes the flag as it was before this click, then flips it, so the next call
				// does the opposite.
				selectedRoom.ShowHideRoomDimensions(isroomDaimensionHidden,true);
				isroomDaimensionHidden=!isroomDaimensionHidden;
				
			
		}
		

	}

	/// <summary>
	/// Clears every room item, then shows only the title at index 1, the wall-height menu at index
	/// 11 and the toolbar, and marks the height button as active.
	/// </summary>
	private void ShowHideRoomWallHeightMenu()
	{


	
		hideAllRoomInfo ();
		roomGroupItems [1].pageButton.SetActive (true);
		roomGroupItems [11].pageButton.SetActive (true);


		foreach (tk2dClippedSprite r in RoomButtonList) {
			if (!r.gameObject.name.Equals("Show/Hide Room Walls")) {
				
				r.gameObject.SetActive (true);
			}
		}

		
		showRoomSizeMenuButton.SetSprite ("wall_verical_move_hover");

		RoomButtonList[0].SetSprite ("room_info");

	}

	private void HideRoomWallHeightMenu()
	{
		// Back to the info view, which hides the wall-height menu again.
		ShowInfoMenu ();
	}


	/// <summary>
	/// Feet from the text field plus inches from the dropdown divided by 12; for example 10 and "6"
	/// give 10.5. In metric the field value is kept as typed.
	/// </summary>
	private void UpdateSavedPredefinedRoomLB()
	{

		float.TryParse (LengthEzField.Text, out lengthTxtFloat);
		
		if (productInfopannel.measurementUnit == "in") {
				float leftRightInchVal=0f;
				float.TryParse(LengthInchDropDwn.selectedTextMesh.text,out leftRightInchVal);
				lengthTxtFloat=  lengthTxtFloat+(leftRightInchVal/12);

		}

		float.TryParse (WidthEzField.Text, out widthTxtFloat);
		
		if (productInfopannel.measurementUnit == "in") {
			float leftRightInchVal=0f;
			float.TryParse(WidthInchDropDwn.selectedTextMesh.text,out leftRightInchVal);
			widthTxtFloat=  widthTxtFloat+(leftRightInchVal/12);

		}

	}

	/// <summary>
	/// Recomputes the predefined length and width in millimetres, the feet values, and the unit
	/// that createRoomTemplates uses.
	/// </summary>
	private void UpdateRoomDaimensions()
	{




		UpdatePredefinedLength(0,string.Empty);
		updatePReDefinedBreadth(0,string.Empty);


		UpdateSavedPredefinedRoomLB ();

		createRoomTemplates.predefinedRoomUnit = productInfopannel.measurementUnit;


		}



	private void updateMeasureLine()
	{

	}


	/// <summary>
	/// Toggles editing of the room title; turning it off drops focus, turning it on focuses the
	/// field and shows the caret.
	/// </summary>
	private void EditRoomLabel(tk2dUIItem clickedItem)
	{
		if (selectedRoom != null) {
			if(roomTitleField.controlIsEnabled){
				roomTitleField.controlIsEnabled=false;

				clickedItem.GetComponent<tk2dClippedSprite>().SetSprite("edit_roomLabel");
				
				roomTitleField.LostFocus ();

			}else{
				roomTitleField.controlIsEnabled=true;
				roomTitleField.GotFocus ();
				roomTitleField.ShowCaret();
				clickedItem.GetComponent<tk2dClippedSprite>().SetSprite ("edit_roomLabel-hover");
			}
		}
	}


	private void DeleteRoom ()
	{

	}
	private void demoPannelUp()
	{
		productInfoPannelScript = mousePointer.guiCamera.GetComponent<productInfopannel> ();
		productInfoPannelScript.pannelMoveUp ();
	}

	private void DuplicteRoom(tk2dUIItem duplicateButton)
	{

	}

	/// <summary>
	/// Hides every room item except "Show/Hide Room Walls".
	/// </summary>
	public void hideAllRoomInfo()
	{
					foreach(Tools t in roomGroupItems)
					{
						if(!t.pageButton.name.Equals("Show/Hide Room Walls"))
						{
							t.pageButton.SetActive(false);
						}
					}
	}

	/// <summary>
	/// isRotated makes each pillar rotate its walls only once until resetPillarIsRotated clears the
	/// flag.
	/// </summary>
	public void setWallRotation(Room currentRoom)
	{
			foreach(Pillar p in currentRoom.pillars)
			{
				if(!p.isRotated)
				{
					p.rotateAllWalls();
					p.isRotated=true;
				}
			}
	}
	
	public void resetPillarIsRotated(Room currentRoom)
	{

			foreach(Pillar p in currentRoom.pillars)
			{
				if(p.isRotated)
				{
					p.isRotated=false;
				}
			}
	}

	private void resetRoom()
	{

	}

	/// <summary>
	/// Fills preDefLength and predifinedLengthInmm in millimetres; the parameters are overwritten
	/// from the fields before use.
	/// </summary>
	private void UpdatePredefinedLength(int val=0,string lengthVal="")
	{

		float leftLengthVal;
		float.TryParse (LengthEzField.Text,out leftLengthVal);
		float leftRightInchVal=0f;
		float.TryParse(LengthInchDropDwn.selectedTextMesh.text,out leftRightInchVal);


	
		lengthVal= LengthEzField.Text;
		if (productInfopannel.measurementUnit == "in") {


				// The inch dropdown's index is used directly as the inch count.
				val=LengthInchDropDwn.Index;

			float leftRight=(float)(val+1)/39.3701f;

				float lengthVal2;
				float.TryParse(lengthVal,out lengthVal2);

				// The fraction is only added when the expanded fraction is not "0". When it is "0",
				// only the inch dropdown's value is added to the feet.
				if(LengthInchExpandedDropDwn.ItemList[LengthInchExpandedDropDwn.Index]!="0")
				{
					// An item such as "1/2" splits into numerator and denominator. Example: 10 ft,
					// index 6, "1/2" gives (6 + 0.5)/12 = 0.5417 ft, so 10.542 ft after rounding
					// to 3 places.
					string[] tmpFraction=LengthInchExpandedDropDwn.ItemList[LengthInchExpandedDropDwn.Index].Split('/');
					float numerator=1f;
					float denom=1f;
					float.TryParse(tmpFraction[0],out numerator);
					float.TryParse(tmpFraction[1],out denom);

					float inExpand=numerator/denom;
					float inM=((float)(val+inExpand)/12f);

					float newLen=lengthVal2+inM;
					lengthVal2=(float)System.Math.Round(newLen,3);
				}
				else
				{
					lengthVal2=(float)System.Math.Round(lengthVal2+(val/12f),3);
				}

				// 304.8 mm per foot; 10.542 ft becomes 3213.2 mm, and 10 ft with 6 inches and no
				// fraction becomes 10.5 ft, 3200.4 mm.
				float ok=((float)(lengthVal2)*304.8f);

				preDefLength=ok;

		} else {
			// In metric the field already holds millimetres, rounded to a whole number here.
			preDefLength = Mathf.Round (leftLengthVal);
		}
		predifinedLengthInmm = preDefLength;
	}

	/// <summary>
	/// Works the same way as UpdatePredefinedLength for the width fields, except that the metric
	/// value is kept as typed without rounding.
	/// </summary>
	private void updatePReDefinedBreadth(int val=0,string widthVal="")
	{

		float leftWidthVal;
		float.TryParse (WidthEzField.Text,out leftWidthVal);
		float leftRightInchVal;
			float.TryParse(WidthInchDropDwn.selectedTextMesh.text,out leftRightInchVal);
		widthVal =(WidthEzField.Text) ;


		if (productInfopannel.measurementUnit == "in") {
						
			val=WidthInchDropDwn.Index;

			float leftRight=(float)(val+1)/39.3701f;
						
				float widthVal2;
				float.TryParse(widthVal,out widthVal2);

				if(WidthInchExpandedDropDwn.ItemList[WidthInchExpandedDropDwn.Index]!="0")
				{
					string[] tmpFraction=WidthInchExpandedDropDwn.ItemList[WidthInchExpandedDropDwn.Index].Split('/');
					float numerator=1f;
					float denom=1f;
					float.TryParse(tmpFraction[0],out numerator);
					float.TryParse(tmpFraction[1],out denom);

					float inExpand=numerator/denom;
					float inM=((float)(val+inExpand)/12f);

					float newLen=widthVal2+inM;
					widthVal2=(float)System.Math.Round(newLen,3);
				}
				else
				{
					widthVal2=(float)System.Math.Round(widthVal2+(val/12f),3);
				}
				
				float wok=((float)(widthVal2)*304.8f);
				
				preDefWidth=wok;
			
		} else {
			preDefWidth = leftWidthVal;
		}

		
		predifinedWidthInmm = preDefWidth;

	}

	/// <summary>
	/// Writes the parsed height field into the x component of predefinedRoomSize and keeps y.
	/// </summary>
	private void UpdatePredefinedHeight()
	{




		float leftHeightVal;
		float.TryParse (HeightEzField.Text,out leftHeightVal);
		float leftRight=leftHeightVal;
		createRoomTemplates.predefinedRoomSize = new Vector2 (leftRight, createRoomTemplates.predefinedRoomSize.y);

	}

	/// <summary>
	/// Opens the size page with the templates hidden and the header "SIZE".
	/// </summary>
	public void ShowCreateMenu()
	{
		RoomButtonList[1].SetSprite("edit_msurmnt_hvr");

		current_menuName = "scale";
		for(int i=0; i<roomcreateItems.Count; i++)
		{
			roomcreateItems[i].pageButton.SetActive(true);
		}

		for(int i=0; i<predefinedTemplates.Count; i++)
		{
			
			predefinedTemplates[i].SetActive(false);
		}
		sizeText.text="SIZE";
		HideInfoMenu ();
	}

	/// <summary>
	/// Same as ShowCreateMenu, but it shows the predefined templates and sets the header to
	/// "TEMPLATES".
	/// </summary>
	public void ShowCreateOncliCkMenu()
	{
		RoomButtonList[1].SetSprite("edit_msurmnt_hvr");

		current_menuName = "scale";
		for(int i=0; i<roomcreateItems.Count; i++)
		{
			roomcreateItems[i].pageButton.SetActive(true);
		}
		for(int i=0; i<predefinedTemplates.Count; i++)
		{

			predefinedTemplates[i].SetActive(true);
		}
		sizeText.text = "TEMPLATES";
		HideInfoMenu ();
	}

	/// <summary>
	/// Divides by 1 followed by as many zeros as the number has characters; 25 becomes 25/100 =
	/// 0.25.
	/// </summary>
	private float ConvertTODEscimels(float incomingFloat)
	{
		string floatString=(incomingFloat.ToString());
		
		float charCount=floatString.ToCharArray().Length;
		
		
		string x="1";
		for(int i=0;i< charCount;i++)
		{
			x=x+"0";
		}
		float xFloat;
		
		float.TryParse(x,out xFloat);
		
		float yFloat=incomingFloat/xFloat;
		return yFloat;
	}

	private void HideInfoMenu()
	{

		RoomButtonList[0].SetSprite("room_info");
		for(int i=0; i<roomInfoItems.Count; i++)
		{
			roomInfoItems[i].pageButton.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the info items and every room item except index 11 and "Show/Hide Room Walls", then
	/// hides the size page and templates and resets the tab sprites.
	/// </summary>
	private void ShowInfoMenu()
	{
		current_menuName = "info";
		RoomButtonList[0].SetSprite("room_info_hover");
		for(int i=0; i<roomInfoItems.Count; i++)
		{
			roomInfoItems[i].pageButton.SetActive(true);
		}
		for(int i=0; i<roomGroupItems.Count; i++)
		{
			if(i!=11 && (!roomGroupItems[i].pageButton.name.Equals("Show/Hide Room Walls")))
			{
					roomGroupItems[i].pageButton.SetActive(true);
			}
		}

		for(int i=0; i<roomcreateItems.Count; i++)
		{
			roomcreateItems[i].pageButton.SetActive(false);
			RoomButtonList[1].SetSprite("edit_msurmnt");
		}
		for(int i=0; i<predefinedTemplates.Count; i++)
		{
			
			predefinedTemplates[i].SetActive(false);
		}

		roomGroupItems [11].pageButton.SetActive (false);

		showRoomSizeMenuButton.SetSprite("wall_verical_move");

	}


	

	/// <summary>
	/// "mt" values pass through, "in" values are divided by 25.4 (2540 gives 100), and any other
	/// unit returns 0.
	/// </summary>
	public float updatetextFields(UITextField incomingTextField, float incomingTextVal)
	{
		float finalWorldHeightValue=0f;
					
		
		if(productInfopannel.measurementUnit == "mt")
		{
			finalWorldHeightValue = incomingTextVal;
		}
		else if(productInfopannel.measurementUnit == "in")
		{
			finalWorldHeightValue = incomingTextVal/25.4f;

		}
		return finalWorldHeightValue;
	}
	
	

	
	/// <summary>
	/// Same conversion as updatetextFields: unchanged for "mt", divided by 25.4 for "in", 0
	/// otherwise.
	/// </summary>
	private float updateSavedValues( float dragFloat)
	{ 
		
		
		
		float wallWorldHeightfloat=0f;
		
		
		if(productInfopannel.measurementUnit == "mt")
		{
			wallWorldHeightfloat = dragFloat;
		}
		else if(productInfopannel.measurementUnit == "in")
		{
			wallWorldHeightfloat = dragFloat/25.4f;
			
		}
		
		return wallWorldHeightfloat;
		
	}

	/// <summary>
	/// Opens the templates page for a new room: closes the other panels, raises the panel, shows
	/// every room item, then hides the toolbar buttons.
	/// </summary>
	public void CreatePRedefinedRooms()
	{

		CheckUnitSystem ();

		
		productInfoPannelScript = mousePointer.guiCamera.GetComponent<productInfopannel> ();
		
		productInfoPannelScript.CloseAllpannels ();
		
		productInfoPannelScript.removeProductAttributes ();

		if (productInfoPannelScript.isPanelup == false) {
						productInfoPannelScript.pannelMoveUp ();
				}

		mousePointer.guiCamera.GetComponent<selectedMeasurePannel>().HideAllMeasureMenu();

		hideAllRoomInfo ();

		CeilingTextureInfo.SetActive(false);
		FloorTextureInfo.SetActive(false);

		mousePointer.guiCamera.GetComponent<selectedWallPannel>().hideAllWallInfo();

		foreach (Tools t in roomGroupItems) {
				
			t.pageButton.SetActive (true);
		}
		roomGroupItems [1].pageButton.SetActive (true);
		roomGroupItems [11].pageButton.SetActive (false);

		// Runs after the room items are shown, since it hides the info items and sets the tab
		// sprites and header.
		ShowCreateOncliCkMenu ();


		if (roomRotateBtn.CurrentSprite.name == "Room RotateHover") {

			RotateRoom (roomRotateBtn.GetComponent<tk2dUIItem> ());
		}

		foreach (tk2dClippedSprite r in RoomButtonList) {

			r.gameObject.SetActive (false);
		}
				// The caret sprites of the size and height fields get the wall panel's caret
				// material, and each field then drops focus.
				if(WidthEzField.GetComponentInChildren<AutoSprite> ()!=null)
				{
				ConfigStatics.PrintIt ("selectedroompannel", "Got a caret");

					WidthEzField.GetComponentInChildren<AutoSprite> ().SetMaterial (mousePointer.guiCamera.GetComponent<selectedWallPannel> ().caretMat);
				}				
				if(LengthEzField.GetComponentInChildren<AutoSprite> ()!=null)
				{
						LengthEzField.GetComponentInChildren<AutoSprite>().SetMaterial(mousePointer.guiCamera.GetComponent<selectedWallPannel>().caretMat);
				}
			WidthEzField.LostFocus ();
			LengthEzField.LostFocus ();


			PredefinedWallHeightUnitCheck ();
		if(WallHeightEzField.GetComponentInChildren<AutoSprite> ()!=null)
		{
				WallHeightEzField.GetComponentInChildren<AutoSprite>().SetMaterial(selectedWallPanelScript.caretMat);
		}
		if(AllWallOfRoomHeightField.GetComponentInChildren<AutoSprite> ()!=null)
		{
				AllWallOfRoomHeightField.GetComponentInChildren<AutoSprite>().SetMaterial(selectedWallPanelScript.caretMat);
		}
			WallHeightEzField.LostFocus ();
			AllWallOfRoomHeightField.LostFocus ();

	}

	/// <summary>
	/// Sets the unit labels and inch controls for the current unit, then refills the height, length
	/// and width fields from the stored values.
	/// </summary>
	public void CheckUnitSystem()
	{
		if (productInfopannel.measurementUnit == "in") {

			for(int i=0;i< UnitItems.Count;i++)
			{
				
				UnitItems[i].text="ft";
			}


			for(int i=0; i<InchItems.Count; i++)
			{
				
				
				InchItems[i].SetActive( true);
			}
			
		} else {

			for(int i=0;i< UnitItems.Count;i++)
			{
				
				UnitItems[i].text="mm";
			}


			for(int i=0; i<InchItems.Count; i++)
			{
				
				
				InchItems[i].SetActive( false);
			}
		}

		
		PredefinedWallHeightUnitCheck ();
		// preDefLength and preDefWidth are in millimetres, which UpdateFields expects.
		UpdateFields (LengthEzField, LengthInchDropDwn, LengthInchExpandedDropDwn, preDefLength);
		UpdateFields (WidthEzField, WidthInchDropDwn, WidthInchExpandedDropDwn, preDefWidth);
	}

	/// <summary>
	/// Fills both wall-height fields from wallWorldHeight in the current unit. With the default
	/// 9.599, inch mode gets about 94.48 inches, 7.87 ft, while metric shows 2.4 after rounding to
	/// 3 places.
	/// </summary>
	private void PredefinedWallHeightUnitCheck()
	{


		if (productInfoPannelScript == null) {

			productInfoPannelScript = mousePointer.guiCamera.GetComponent<productInfopannel> ();
		}
		if (productInfopannel.measurementUnit == "in") {

			WallHeightInchDropDwn.gameObject.SetActive(true);

			AllWallOfRoomHeightInchDropDown.gameObject.SetActive(true);
			float initHeight = 0f;
			initHeight = GetCurrentWallHeight (wallWorldHeight);
			float initHeightMT = initHeight / 12;
			// FractionSplit gives the whole feet; the rest is the fraction of a foot, which times 12
			// gives inches.
			float[] splitVal = productInfoPannelScript.FractionSplit (initHeightMT);



			WallHeightEzField.Text = (splitVal [0]).ToString ();


			AllWallOfRoomHeightField.Text = (splitVal [0]).ToString ();

			float decimalStr = 0;
			
			// The part left after the whole feet, times 12, gives the inch count; for 7.87 ft that
			// is about 10.5, which RoundToInt turns into dropdown index 10.
			decimalStr = initHeightMT - splitVal [0];
			
			float[] inSplitVal = productInfoPannelScript.FractionSplit (decimalStr * 12);


			WallHeightInchDropDwn.Index = Mathf.RoundToInt (inSplitVal [0]);
			WallHeightInchDropDwn.SetSelectedItem ();

			
			AllWallOfRoomHeightInchDropDown.Index = Mathf.RoundToInt (inSplitVal [0]);
			AllWallOfRoomHeightInchDropDown.SetSelectedItem ();
		} else {


			float init = 0f;

			init = GetCurrentWallHeight (wallWorldHeight);

			init = (float)System.Math.Round (init, 3);
			WallHeightEzField.Text = init.ToString ();
			AllWallOfRoomHeightField.Text = init.ToString ();
			WallHeightInchDropDwn.gameObject.SetActive (false);
			AllWallOfRoomHeightInchDropDown.gameObject.SetActive (false);
		}

	}

		/// <summary>
		/// Returns the feet and inches as two strings in inch mode, or the distance and "0" for
		/// "mt"; for any other unit both entries stay null.
		/// </summary>
		public string[] PredefinedRoomMeasurement(float distance)
	{

		float finalDistInMeter = distance;

		string leftRight=string.Empty;


		string[] values = new string[2];


		print (" productInfopannel.measurementUnit     " + productInfopannel.measurementUnit);

			if (productInfopannel.measurementUnit == "mt") {
			
				leftRight= distance.ToString ();
				
				
				values [0] = leftRight;;
				values [1] = "0";
				
			} else if (productInfopannel.measurementUnit == "in") {
				
				// Dividing by 304.8 converts millimetres to feet, rounded to 2 decimals; 3213.2 mm
				// gives 10.54.
				float finalDistInInches = finalDistInMeter / 304.8f;
				
				float finalDistInFeet = Mathf.Round (finalDistInInches * 100) / 100;

				// Invariant culture keeps '.' as the separator. With no fractional part,
				// remainInches stays 0.
				string[] fractInch =finalDistInFeet.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');

				int remainInches=0;

				if( fractInch.Length>1)
				{


					float fractionInInches0=(finalDistInFeet%1)*12;

					float fractZeroOrOne=fractionInInches0%1;
					// A fractional inch of exactly 0.5 or less rounds down. For 10.54 ft, 0.54 ×
					// 12 = 6.48 gives 6, so ["10","6"].
					if(fractZeroOrOne<=0.5f)
					{

						remainInches =Mathf.FloorToInt(fractionInInches0);
					}
					else
					{
						
						remainInches =Mathf.CeilToInt(fractionInInches0);
					}
					// Rounding up can reach a full foot: 3654 mm is 11.99 ft, 0.99 × 12 = 11.88
					// rounds up to 12, and the result becomes ["12","0"].
					if(remainInches==12)
					{
						fractInch[0]=(int.Parse(fractInch[0])+1).ToString();
						remainInches=0;
					}
				
				} 
				leftRight =fractInch[0] + "." +remainInches;
				values[0]=fractInch[0];
				values[1]=remainInches.ToString();
			}

		return values;
	}


	/// <summary>
	/// Keeps one inch dropdown open at a time; if the clicked item's parent is a different
	/// dropdown, the previous one is collapsed before that parent is remembered.
	/// </summary>
	public void saveLastExpandedRoomDrpDown(tk2dUIItem clickedItem)
	{
		if (lastListedDropDown == null) {
			
			GameObject me = clickedItem.transform.parent.gameObject;
			
			if (me.GetComponent<tk2dUIDropDownMenu> () != null) {
				lastListedDropDown = me.GetComponent<tk2dUIDropDownMenu>();
				
			}
			
		} else {
			
			GameObject me = clickedItem.transform.parent.gameObject;
			if (me.GetComponent<tk2dUIDropDownMenu> () != lastListedDropDown) {
				
				
				lastListedDropDown.CollapseList();
			}
			if (me.GetComponent<tk2dUIDropDownMenu> () != null) {
				
				
				lastListedDropDown = me.GetComponent<tk2dUIDropDownMenu> ();
			}
			
			
		}
	}

	/// <summary>
	/// Runs only when the room changes. selectedRoom is set before UpdateRoomDetails, which returns
	/// at once while it is null.
	/// </summary>
	public void SetRoomInfoButton(Room_New parent)
	{

		if (selectedRoom == null || (selectedRoom != parent)) {

				productInfoPannelScript = mousePointer.guiCamera.GetComponent<productInfopannel> ();

				selectedRoom=parent;
				selectedRoomName=parent.room_name;
				UpdateRoomDetails(false);
				Vector2 tempVect2=parent.centroidOfPolygon();

				// The centroid's y becomes world z, two units toward -z; the height is then lifted
				// to 6 after the marker is shown.
				info.transform.position=new Vector3(tempVect2.x,3f,tempVect2.y-2f);

				info.GetComponent<Info>().isWall=false;



				info.GetComponent<Info>().myParent=parent;

				info.SetActive(true);
				info.transform.position= new Vector3(info.transform.position.x,6f,info.transform.position.z);


				selectedWallPannel tempWallPanel=mousePointer.guiCamera.GetComponent<selectedWallPannel>();
				tempWallPanel.UnselectWall ();
		}
	}

	/// <summary>
	/// Moves the marker one unit opposite the label's up direction, only when the marker belongs to
	/// this room.
	/// </summary>
	public void SetRoomInfoButtonPosition(Room myRoom)
	{
		Room ti = info.GetComponent<Info> ().myParent as Room;
	
		if (ti==myRoom) {

			Vector3 roomLabelDir=(-myRoom.labelTextMesh.transform.up).normalized*1f;
			info.transform.position=roomLabelDir+myRoom.labelTextMesh.transform.position;
		}
	}


	private void RedirectToRoomMoreInfo()
	{
		
		if (selectedRoom.MyFloorTextureProduct != null) {

			// Backslashes and single quotes are escaped so the link stays inside the single-quoted
			// JavaScript string passed to window.open.
			string moreInfoUrl = selectedRoom.MyFloorTextureProduct.more_info.Trim ().Replace ("\\", "\\\\").Replace ("'", "\\'");
			Application.ExternalEval ("window.open('" + moreInfoUrl + "','_blank')");
		}

		
	}
	/// <summary>
	/// Hides the marker, removes the rotate tool and clears the static selection.
	/// </summary>
	public void UnselectRoom()
	{
		if (selectedRoom != null) {
			
			info.SetActive(false);
	
			ActivateTools.removeROtateTool();	
			selectedRoom=null;
			print("unselect room");
		}

		
	}
	private void ShowHideRoomWalls()
	{
		
	}

	/// <summary>
	/// Flips the ceiling visibility and keeps the button sprite and ShowRoomCiling in step with
	/// each other.
	/// </summary>
	private void ShowHideRoomCieling()
	{
		UnityEngine.MonoBehaviour.print ("Show  hide room cieling called");
		if (selectedRoom.ShowRoomCiling) {

			selectedRoom.ShowHideCeiling (false, false);


			showCilingBtn.SetSprite("hide_ceiling_selected");

			selectedRoom.ShowRoomCiling=false;
			
			
			
		} else {

			selectedRoom.ShowHideCeiling (true, false);
			showCilingBtn.SetSprite("hide_ceiling");

			selectedRoom.ShowRoomCiling=true;
			
			
		}
	}

	private void ChangePredefinedWallHeight()
	{

	}

	/// <summary>
	/// In inch mode the height is divided by 0.0254 and then by 4; otherwise only by 4. The result
	/// is in the units the height fields show.
	/// </summary>
	public float GetCurrentWallHeight(float actualHeight)
	{
		if(productInfopannel.measurementUnit == "in")
		{
			return actualHeight/0.0254f/4;

		}
		return actualHeight/4;
	}

	/// <summary>
	/// Applies the single wall-height field and its inch dropdown to one wall through the wall
	/// panel.
	/// </summary>
	public void ChangePredefinedWallHeight(Wall_New toChangeHeightWall)
	{
	

	
			selectedWallPanelScript.IncreaseWallHeight (toChangeHeightWall,
				                                           WallHeightEzField,
				                                           WallHeightInchDropDwn,
				                                           "room panel",
				                                           null, false);
		
			




	}

	/// <summary>
	/// Applies the all-walls height field to each wall of the selected room in turn.
	/// </summary>
	private void ChangeAllWallsHeightofSelectedRoom()
	{
		if (selectedRoom == null) {
			return;
		}
		foreach (Wall_New wall in selectedRoom.walls) {
			selectedWallPanelScript.IncreaseWallHeight (wall, AllWallOfRoomHeightField, AllWallOfRoomHeightInchDropDown, "room panel");
		}
	}

	/// <summary>
	/// As the wall panel's reset: a height under the default is raised to it, so any value below
	/// it puts every wall of the room back to the default.
	/// </summary>
	private void ResetDefaultWallSize()
	{
		if (selectedRoom == null) {
			return;
		}
		AllWallOfRoomHeightField.Text = "1";
		foreach (Wall_New wall in selectedRoom.walls) {
			selectedWallPanelScript.IncreaseWallHeight (wall, AllWallOfRoomHeightField, AllWallOfRoomHeightInchDropDown, "room panel", null, true);
		}
	}


	/// <summary>
	/// Writes a millimetre distance back into feet, inch and fraction controls. Example: 3213.2 mm
	/// gives 10.542 ft, so the field shows "10"; 0.542 × 12 = 6.504 inches, which ToFraction64
	/// turns into ["6","1","2"], so the inch index becomes 6 and the expanded dropdown selects
	/// "1/2" if the list has it.
	/// </summary>
	public void UpdateFields(UITextField inTextField,tk2dUIDropDownMenu inDropDown,tk2dUIDropDownMenu expandedHeightInchDropdown,float inDistance)
	{
				if (productInfopannel.measurementUnit == "in") {
						double distanceCopy=Math.Round (inDistance/304.8f, 3);
						string distCopyStr = distanceCopy.ToString ();
			
						string[] distCopySplitstr = distCopyStr.Split ('.');
			if(distCopySplitstr[0].Equals("0"))
			{
				
				inTextField.Text =0.ToString();
			}
			else{
						inTextField.Text = distCopySplitstr [0];
			}
						string indexVal = "0";
						int fracIndex = 0;
						if (distCopySplitstr.Length > 1) {
								
								float inchesPart = 0f;
								float.TryParse (distCopySplitstr [1], out inchesPart);
								// The digits after the point are turned back into a fraction of a
								// foot, for example "542" becomes 0.542.
								double inchesFraction = inchesPart / Math.Pow (10, distCopySplitstr [1].Length);
								List<string> fraction = ToFraction64 (inchesFraction * 12);
			
								// A single entry means whole inches only; two entries mean a
								// fraction under one inch, so the inch index stays 0 and only the
								// fraction dropdown changes.
								if (fraction.Count == 1) {
										
										int.TryParse (fraction [0], out fracIndex);
										
										
								} else if (fraction.Count == 2) {
										
										fracIndex = 0;
										
										string tmpReplaceString= (fraction [0] + "/" + fraction [1]);
										
				
										for(int k=0;k<expandedHeightInchDropdown.ItemList.Count;k++)
										{
											if(tmpReplaceString==expandedHeightInchDropdown.ItemList[k])
											{
												expandedHeightInchDropdown.Index=k;
												expandedHeightInchDropdown.SetSelectedItem();
											}
											
										}
								} else if (fraction.Count == 3) {
										
										fracIndex = 0;
										int.TryParse (fraction [0], out fracIndex);
									
										string tmpReplaceString= (fraction [1] + "/" + fraction [2]);
										
										for(int k=0;k<expandedHeightInchDropdown.ItemList.Count;k++)
										{
											if(tmpReplaceString==expandedHeightInchDropdown.ItemList[k])
											{
												expandedHeightInchDropdown.Index=k;
												expandedHeightInchDropdown.SetSelectedItem();
											}
											
										}
										
								}
								
			
								indexVal = distCopySplitstr [1];
						}
														
						inDropDown.Index = fracIndex;
				} else {
			inTextField.Text = Mathf.Round(inDistance).ToString();
		}
	}
		
	
	/// <summary>
	/// Splits a value into whole part, numerator and denominator over 64ths, reduced by halving
	/// while both numerator and denominator are even.
	/// </summary>
	private static List<String> ToFraction64(double value)
	{

		int denom = 64;
		
		int wholeNum = (int)value;
		
		// Adding 0.5 before the int cast rounds to the nearest 64th. A value like 3.995 rounds up
		// to frac 64, which is carried into the whole number, so 4 is returned.
		int frac = (int)((Math.Abs(value) - Math.Abs(wholeNum))*denom + .5 );
		if (frac == denom)
		{
			wholeNum += (value < 0) ? -1 : 1;
			frac = 0;
		}

		// 32/64 becomes 1/2. A fraction of 0 halves the denominator down to 1, so 6.0 returns just
		// ["6"].
		for ( ; frac % 2 == 0 && denom % 2 == 0;
		     frac /= 2, denom /= 2);

		List<String> ret =new List<String>();
		// Three entries when both a whole part and a fraction exist, two for a fraction under one,
		// and one for a whole number.
		if(denom>1)
		{
			if(wholeNum!=0)
			{
				ret.Add(wholeNum.ToString ());
				ret.Add(frac.ToString ());
				ret.Add(denom.ToString ());
				return ret;
			}
			ret.Add(frac.ToString ());
			ret.Add(denom.ToString ());
			return ret;
		}
		ret.Add(wholeNum.ToString ());
		return ret;
		
		
		
	
	}


	
}
