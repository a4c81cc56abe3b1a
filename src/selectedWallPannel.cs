/*
 * Drives the side panel for the wall held in the static selectedWall. It switches between the
 * info, thickness and measure sub-menus, shows each face's texture, converts values between metric
 * and feet/inch display, and applies edits to length, thickness, height, lock and visibility.
 * Before it shows itself it hides or resets the other panels on mousePointer.guiCamera. Heights
 * are kept as y-scales of four times the metres, and GetIncreasedWallHeight and
 * GetCurrentWallHeight convert each way for the current productInfopannel.measurementUnit. A popup
 * flow moves a wall's front pillar through createWallPillarScript, resizes the wall and remembers
 * it, and Start must run first because it builds the info icon and fills the thickness dropdowns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class selectedWallPannel : MonoBehaviour {
	
	public static Room selectedRoom;
	/// <summary>
	/// Shared by every instance. UnselectWall and DeleteSelectedWall set it to null, while
	/// UpdateWallDetails and changeUnitSystem check it before they read it.
	/// </summary>
	public static Wall_New selectedWall;

	/// <summary>
	/// Holds "info", "thikness" or "scale". UpdateWallDetails reopens the menu named here, and any
	/// value other than the first two takes the measure branch.
	/// </summary>
	public string currentMenuName="info";

	//ui
	private productInfopannel productInfoPannelScript;
	/// <summary>
	/// Addressed by position: index 3 is the lock button, whose sprite follows the lock state, and
	/// indices 4 and 6 are hidden in UpdateWallDetails.
	/// </summary>
	public List<Tools> wallGroupItems;
	public List<Tools> wallInfoContent;
	public List<Tools> wallMEasureContent;
	public List<Tools> wallThicknessContent;
	public List<Tools> wallMEasureUnitItems;
	/// <summary>
	/// Index 0 is info, 1 is thickness and 2 is measure. Index 3 is shown only while the info menu
	/// is open.
	/// </summary>
	public List<tk2dClippedSprite> wallNavButtons;
	
	public UITextField wallLengthInput;
	/// <summary>
	/// The label text of the option picked in selectDirection. It is passed to CallWallSizeChange
	/// and copied into direction by MovePillarUi.
	/// </summary>
	private string SelectedDirection;
	private float wallSize;
	public List<TextMesh> wallDirectiontxtMshLst;

	//wallinfo 
	public List<TextMesh> wallTextureNameTextmeshList=new List<TextMesh>();
	public Texture2D defaultWallTExture;

	
	//wall measure
	public List<TextMesh> walMeasureUnt;
	public UITextField leftField;
	public UITextField rightField;
	public float leftThicknessFloat;
	public float rightThicknessFloat;
	/// <summary>
	/// The last (left, right) pair sent to SetWallThickness.
	/// </summary>
	public Vector2 wallThicknessVal=new Vector2(1,1);
	
	public GameObject upDownOptions;
	public GameObject LeftRightOptions;
	public TextMesh measureUnitText;

	public TextMesh wallHeightMeasureUnit;

	
	//decimal values
	public tk2dUIDropDownMenu inchDropDown;
	public tk2dUIDropDownMenu wallHeightinchDropDown;

	public Material caretMat;
	/// <summary>
	/// Index 0 holds the inch fraction of the left thickness. UpdateWallThickness also adds the
	/// numeric text of index 1.
	/// </summary>
	public List<tk2dUIDropDownMenu> thichknessInchList;
	
	//save created wall thickness values
	public float SavedInnerThickness;
	public float SavedOuterThickness;

	/// <summary>
	/// Row height per dropdown item, computed once in Start and multiplied by the item count in
	/// AddListToDropDown.
	/// </summary>
	float tempWidth;

	/// <summary>
	/// Materials currently tinted orange for the selected wall. They go back to black when replaced
	/// or when the info icon is hidden.
	/// </summary>
	private List<Material> _selectedLineMaterials = new  List<Material>();
	public List<LineRenderer> lineRendererList=new List<LineRenderer>();
	public List<LineRenderer> raycastLineRenderList=new List<LineRenderer>();

	selectedMeasurePannel selectedMeasureScript;

	public GameObject info;
	public GameObject maskCubeGo;
	public static GameObject maskedCubeGo;

	public GameObject wallInfoPRefab;
	
	//Update size of wall
	public UITextField wallHeightField;
	public UITextField wallPortableLengthField;
	public Wall currentCreatedWall;
	public CreateWallPillar createWallPillarScript;
	public tk2dUIDropDownMenu portableDropDown;
	public tk2dUIDropDownMenu portableDropUp;
	public tk2dUIDropDownMenu selectedPortableDropDown;
	public tk2dUIItem wallPortablePointer;
	/// <summary>
	/// Records every wall resized through CallPortableLengthChange.
	/// </summary>
	List<Wall> wallCreatedbyPopup=new List<Wall>();

	//portable length change from popup
	public GameObject wallportableMeasurePopup;
	public UITextField portablePopupWallField;
	Wall lastPopupWall;
	/// <summary>
	/// Name of the direction button chosen in ChooseWallDirection, with "Right" by default.
	/// ResetPillarPos and MovePillarUi read it by substring.
	/// </summary>
	string direction="Right";

	//lastcreatedwall
	Wall lastCreatedWall;
	string lastSelectedDIrection=string.Empty;

	public WallOpeningTool wallOpeningScript;

	/// <summary>
	/// While true, DeleteSelectedWall does nothing.
	/// </summary>
	public bool decorateModeOn=false;

	/// <summary>
	/// Tinted red while the measure menu is shown. They are restored to basePillarColor and cleared
	/// when the info menu opens, and MovePillarUi moves each of them.
	/// </summary>
	public List<Pillar_New> selectedPillars;
	public Color basePillarColor;
	public bool selectMultiplePillarrs;


	/// <summary>
	/// Builds two orange and two black line renderers, fills the thickness dropdowns from the
	/// shared inch list, and creates the single hidden info icon that later calls reposition.
	/// </summary>
	void Start(){


		for(int i=0;i<2;i++){
			GameObject LineGO = new GameObject();
			LineGO.name="pillarLine";
			LineRenderer lr = LineGO.AddComponent<LineRenderer>();
			lineRendererList.Add(lr);
			lr.material=mousePointer.newGlobalCam.GetComponent<DrawLine76>().PillarOrangeMat;
			lr.startWidth=0.16f;
			lr.endWidth=0.16f;

		}

		for(int i=0;i<2;i++){
			GameObject LineGO = new GameObject();
			LineGO.name="pillarLine";
			LineRenderer lr = LineGO.AddComponent<LineRenderer>();
			raycastLineRenderList.Add(lr);
			lr.material=mousePointer.newGlobalCam.GetComponent<DrawLine76>().wallBlackMat;
			lr.startWidth=0.16f;
			lr.endWidth=0.16f;
			
		}

		
		productInfoPannelScript=mousePointer.guiCamera.GetComponent<productInfopannel>();
		// The ItemList now refers to the very list object productInfopannel.InchList.
		// AddListToDropDown clears it and then calls UpdateInchList before reading it again.
		thichknessInchList[0].ItemList.Clear();
		thichknessInchList[0].ItemList=productInfoPannelScript.InchList;

		// Divides the dropdown's design height into a per-item height. For example, a height of
		// 12.7 gives tempWidth 2.
		tempWidth=thichknessInchList[0].height/6.35f;
		foreach (tk2dUIDropDownMenu dropdown in thichknessInchList) {
			AddListToDropDown(dropdown);
		}

		// Instantiated once and reused for every wall. SetWallInfoButton moves it and
		// activateInfoBtn toggles it.
		info = Instantiate(wallInfoPRefab,new Vector3(1,1,1),
		                                   wallInfoPRefab.transform.rotation) as GameObject;
		info.name = "wallInfoIcon";
		activateInfoBtn(false);
		info.transform.localScale = new Vector3(1,1,1);

		// The static copy lets code without a reference to this instance reach the mask cube.
		maskedCubeGo = maskCubeGo;
	}
	/// <summary>
	/// Clears the other panels, shows the group buttons, and then opens the sub-menu named by
	/// currentMenuName. Only a button call (isButton true) moves the product panel up.
	/// </summary>
	public void UpdateWallDetails(bool isButton = false){
		productInfoPannelScript=mousePointer.guiCamera.GetComponent<productInfopannel>();
		productInfoPannelScript.removeProductAttributes ();
		if (isButton) {
						productInfoPannelScript.pannelMoveUp ();
				}
		mousePointer.guiCamera.GetComponent<selectedRoomPannel>().hideAllRoomInfo();
		mousePointer.guiCamera.GetComponent<selectedMeasurePannel>().HideAllMeasureMenu();
		mousePointer.guiCamera.GetComponent<BackScanPannel>().HideBackPannelAllContents();
		if(mousePointer.guiCamera.GetComponent<clicker>().ifShareMenuOn){
			gameObject.GetComponent<clicker>().HideShareMenuToStructure();
		}
		
		// All group buttons are turned on first, and then the ones that do not apply to walls are
		// switched off.
		foreach (Tools tool in wallGroupItems) {
			
			tool.pageButton.SetActive(true);
			
		}
		wallGroupItems [1].pageButton.SetActive (true);
		wallGroupItems [6].pageButton.SetActive (false);
		wallGroupItems [4].pageButton.SetActive (false);
		// Shows "wall_lock_hover" while the wall is locked and "wall_lock_normal" otherwise.
		if(selectedWall!=null){
			if (selectedWall.islocked) {
				wallGroupItems [3].pageButton.GetComponent<tk2dClippedSprite>().SetSprite("wall_lock_hover");
			} else {
				wallGroupItems [3].pageButton.GetComponent<tk2dClippedSprite>().SetSprite("wall_lock_normal");
			}
		}
		

		
		if (currentMenuName == "info") {
			if (selectedWall != null) {
				ShowWallInfo ();
				UpdateWallTexureInPannel ();
				wallNavButtons[3].gameObject.SetActive(true);

				// Leaving the measure view returns each selected pillar to its base colour and
				// empties the selection.
				if(selectedPillars.Count>0){
					foreach (Pillar_New pillar in selectedPillars) {
						pillar.GetComponent<MeshRenderer>().material.color=basePillarColor;
					}
					selectedPillars.Clear();
				}
				
			}
		}
		
		
		else if (currentMenuName == "thikness") {
			if (selectedWall != null) {
				
				// Passes the thickness nav button so ShowWallThicknessMenu can give it the hover
				// sprite.
				ShowWallThicknessMenu (wallNavButtons [1].GetComponent<tk2dUIItem> ());
				
			}
		}
		
		else {
			
			// Measure branch. Selected pillars turn red here and nav button 3 is hidden.
			ShowWallMeasureContent ();
			wallNavButtons[3].gameObject.SetActive(false);
			UpdateSelectedPillarColor();

		}

	}

	void EnableMultiplePillarSelection(){
		selectMultiplePillarrs=true;
	}

	void UpdateSelectedPillarColor(){
		foreach (Pillar_New pillar in selectedPillars) {
			pillar.gameObject.GetComponent<MeshRenderer>().material.color=Color.red;
		}
	}
	
	/// <summary>
	/// Records the current lock state for undo before toggling, so undo can restore it. It then
	/// flips the lock and the button sprite together, and it needs selectedWall to be set.
	/// </summary>
	private void lockWall (tk2dUIItem clickedButton){
		UndoScene.RecordEvent ("pannel","lock",typeof(Wall),selectedWall,new ExtraInfo(new WallInfo(selectedWall.islocked,false)),true);       

		if (!selectedWall.islocked) {
			selectedWall.SetLockOn ();
			clickedButton.gameObject.GetComponent<tk2dClippedSprite>().SetSprite("wall_lock_hover");
		} else {
			selectedWall.SetLockOff ();
			clickedButton.gameObject.GetComponent<tk2dClippedSprite>().SetSprite("wall_lock_normal");
		}

	}

	public void hideAllWallInfo(){
		
		foreach (Tools tool  in wallGroupItems) {
			
			tool.pageButton.SetActive(false);
		}
	}
	public void updateWallLabel(){
		
	}
	
	/// <summary>
	/// Resets the other panels like UpdateWallDetails, sets currentMenuName to "scale" and hides
	/// every nav button so the measure view stands alone. In feet mode the label reads "ft" and the
	/// inch dropdown is shown; otherwise the label reads "mm".
	/// </summary>
	public void ShowWallMeasureContent () {
		productInfoPannelScript=mousePointer.guiCamera.GetComponent<productInfopannel>();
		productInfoPannelScript.removeProductAttributes ();
		mousePointer.guiCamera.GetComponent<selectedRoomPannel>().hideAllRoomInfo();
		mousePointer.guiCamera.GetComponent<selectedMeasurePannel>().HideAllMeasureMenu();
		mousePointer.guiCamera.GetComponent<BackScanPannel>().HideBackPannelAllContents();
		if(mousePointer.guiCamera.GetComponent<clicker>().ifShareMenuOn){
			gameObject.GetComponent<clicker>().HideShareMenuToStructure();
		}
		currentMenuName = "scale";
		productInfoPannelScript.removeProductAttributes ();
		productInfoPannelScript.pannelMoveUp ();
		
		
		wallNavButtons [2].SetSprite ("wall_measure_hover");
		UpdateWallMeasureContent ();
		wallMEasureContent[0].pageButton.SetActive(true);
		HideWallInfo ();
		HideWallThicknessMenu ();

		foreach (tk2dClippedSprite btns in wallNavButtons) {
			btns.gameObject.SetActive(false);
		}

		if (productInfopannel.measurementUnit == "in") {
			inchDropDown.gameObject.SetActive(true);

			measureUnitText.text = "ft";
		}else{
			
			
			inchDropDown.gameObject.SetActive(false);
			
			measureUnitText.text ="mm";
		}
		
	}

	public void HideWallInfo () {
		wallNavButtons [0].SetSprite ("wall_info");
		foreach (Tools _info in wallInfoContent) {
			
			_info.pageButton.SetActive (false);
		}
	}
	/// <summary>
	/// Marks the info menu as current, shows its content and hides the measure and thickness
	/// content. The nav sprites are swapped to match.
	/// </summary>
	public void ShowWallInfo () {
		currentMenuName = "info";
		wallNavButtons [0].SetSprite ("wall_info_hover");
		wallNavButtons [2].SetSprite ("wall_measure");
		
		foreach (Tools _info in wallInfoContent) {
			
			_info.pageButton.SetActive (true);
		}

		HideWallMEasure ();
		HideWallThicknessMenu ();
	}
	private void ActivateDecorateMode(){
		decorateModeOn=true;
	}

	public void UpdateWallTexureInPannel () {
		// A thumbnail loads only when the material for that side is set, from that side's product.
		if(selectedWall.backTextureMat!=null){
			ConfigStatics.PrintIt("selectedwallpannel", "change sprite back");
			StartCoroutine(mousePointer.guiCamera.GetComponent<productXmlParser>().GetTProducthumbImage(selectedWall.backProduct.thumbnailPath,wallInfoContent[2].pageButton.GetComponent<tk2dSpriteFromTexture>()));
		}
		if(selectedWall.frontTextureMat!=null){
			ConfigStatics.PrintIt("selectedwallpannel", "change sprite front");
			
			StartCoroutine(mousePointer.guiCamera.GetComponent<productXmlParser>().GetTProducthumbImage(selectedWall.frontProduct.thumbnailPath,wallInfoContent[3].pageButton.GetComponent<tk2dSpriteFromTexture>()));
		}
		
		// Starts every thumbnail from the wall's material textures, paired by index.
		// allWallMaterials must therefore have at least as many entries as there are thumbnails.
		for (int i = 0; i <productInfoPannelScript.wallThumbnailSpriteTexture.Count; i++) {
			productInfoPannelScript.wallThumbnailSpriteTexture[i].texture=selectedWall.allWallMaterials[i].mainTexture;
		}
		
		// Names are cleared first, so a face without a texture item shows no title.
		foreach (TextMesh faceName in wallTextureNameTextmeshList) {
			faceName.text = string.Empty;
		}
		// The same pattern repeats for faces 0 to 5. A set texture item supplies the title and the
		// thumbnail; otherwise the material's mainTexture is shown and the sprite is rebuilt with
		// ForceBuild.
		if(selectedWall.textureItem0s!=null){
			
			wallTextureNameTextmeshList[0].text=selectedWall.textureItem0s.title;
			productInfoPannelScript.wallThumbnailSpriteTexture[0].GetComponent<WallTextureThumbnail>().ChangeTexture(selectedWall.textureItem0s);
		}
		else{
			productInfoPannelScript.wallThumbnailSpriteTexture[0].texture=selectedWall.allWallMaterials[0].mainTexture;
			productInfoPannelScript.wallThumbnailSpriteTexture[0].ForceBuild();
		
		}

		if(selectedWall.textureItem1s!=null){
		
			wallTextureNameTextmeshList[1].text=selectedWall.textureItem1s.title;
			productInfoPannelScript.wallThumbnailSpriteTexture[1].GetComponent<WallTextureThumbnail>().ChangeTexture(selectedWall.textureItem1s);

		}
		else{
			productInfoPannelScript.wallThumbnailSpriteTexture[1].texture=selectedWall.allWallMaterials[1].mainTexture;
			productInfoPannelScript.wallThumbnailSpriteTexture[1].ForceBuild();
			
		}

		if(selectedWall.textureItem2s!=null){
	
			wallTextureNameTextmeshList[2].text=selectedWall.textureItem2s.title;
			productInfoPannelScript.wallThumbnailSpriteTexture[2].GetComponent<WallTextureThumbnail>().ChangeTexture(selectedWall.textureItem2s);
		}
		else{
			productInfoPannelScript.wallThumbnailSpriteTexture[2].texture=selectedWall.allWallMaterials[2].mainTexture;
			productInfoPannelScript.wallThumbnailSpriteTexture[2].ForceBuild();
			
		}
		
		if(selectedWall.textureItem3s!=null){

			wallTextureNameTextmeshList[3].text=selectedWall.textureItem3s.title;
			productInfoPannelScript.wallThumbnailSpriteTexture[3].GetComponent<WallTextureThumbnail>().ChangeTexture(selectedWall.textureItem3s);
		}
		else{
			productInfoPannelScript.wallThumbnailSpriteTexture[3].texture=selectedWall.allWallMaterials[3].mainTexture;
			productInfoPannelScript.wallThumbnailSpriteTexture[3].ForceBuild();
			
		}
		
		if(selectedWall.textureItem4s!=null){
	
			wallTextureNameTextmeshList[4].text=selectedWall.textureItem4s.title;
			productInfoPannelScript.wallThumbnailSpriteTexture[4].GetComponent<WallTextureThumbnail>().ChangeTexture(selectedWall.textureItem4s);
		}
		else{
			productInfoPannelScript.wallThumbnailSpriteTexture[4].texture=selectedWall.allWallMaterials[4].mainTexture;
			productInfoPannelScript.wallThumbnailSpriteTexture[4].ForceBuild();
			
		}
		
		if(selectedWall.textureItem5s!=null){
		
			wallTextureNameTextmeshList[5].text=selectedWall.textureItem5s.title;
			productInfoPannelScript.wallThumbnailSpriteTexture[5].GetComponent<WallTextureThumbnail>().ChangeTexture(selectedWall.textureItem5s);
		}
		else{
			productInfoPannelScript.wallThumbnailSpriteTexture[5].texture=selectedWall.allWallMaterials[5].mainTexture;
			productInfoPannelScript.wallThumbnailSpriteTexture[5].ForceBuild();
			
		}
	}
	/// <summary>
	/// Resets every direction option to grey with its base sprite, then highlights the clicked one
	/// and stores its label as SelectedDirection.
	/// </summary>
	private void selectDirection(tk2dUIItem clickedOption){
		for (int i = 0; i < wallDirectiontxtMshLst.Count; i++) {
			wallDirectiontxtMshLst[i].color=Color.grey;
			// TrimEnd with a character array strips every trailing '_', 'h', 'v' or 'r'. For
			// example, "left_hvr" becomes "left".
			wallDirectiontxtMshLst[i].transform.parent.gameObject.GetComponent<tk2dClippedSprite>().
				SetSprite(wallDirectiontxtMshLst[i].transform.parent.GetComponent<tk2dClippedSprite>().CurrentSprite.name.TrimEnd("_hvr".ToCharArray()));
		}
		SelectedDirection=clickedOption.GetComponentInChildren<TextMesh>().text;
		clickedOption.GetComponentInChildren<TextMesh>().color=ConfigStatics.themeColor;
		clickedOption.GetComponent<tk2dClippedSprite>().SetSprite(clickedOption.gameObject.GetComponent<tk2dClippedSprite>().CurrentSprite.name+"_hvr");
	}

	/// <summary>
	/// Builds the length text from wallLengthInput and, in feet mode, from the inch dropdown, then
	/// hands it to CallWallSizeChange with SelectedDirection. A failed parse leaves 0.
	/// </summary>
	public void ChangeWallDaimensions () {

		float inchValue=0;
		string finalValue=string.Empty;
		float.TryParse(wallLengthInput.Text,out wallSize);
		float.TryParse(inchDropDown.selectedTextMesh.text,out inchValue);
		if (productInfopannel.measurementUnit == "in") {
			// The feet and inches are joined with a dot rather than added: 12 and 5 give "12.5",
			// and 12 and 11 give "12.11".
			finalValue=wallSize.ToString()+"."+inchValue.ToString();
		} else {
			finalValue=wallSize.ToString();
		}
		
		// Stores the old size and the direction for undo before the wall changes.
		UndoScene.RecordEvent ("pannel","size",typeof(Wall),selectedWall,new ExtraInfo(new WallInfo(selectedWall.wallSize,SelectedDirection)),true);       
		selectedWall.CallWallSizeChange (finalValue,SelectedDirection);
		wallLengthInput.transform.GetComponentInChildren<AutoSprite>().SetMaterial(caretMat);
		
	}

	/// <summary>
	/// Same string building as ChangeWallDaimensions, but for a given wall and field, with inches
	/// taken from portableDropDown. It records no undo and passes true as the third argument.
	/// </summary>
	public void ChangeWallDaimensionsbypopup (Wall thisWall,UITextField adjustTIngWallField) {

		print("Blah");
		float inchValue=0;
		string finalValue=string.Empty;
		float.TryParse(adjustTIngWallField.Text,out wallSize);
		float.TryParse(portableDropDown.selectedTextMesh.text,out inchValue);
		print(inchValue);
		if (productInfopannel.measurementUnit == "in") {
			finalValue=wallSize.ToString()+"."+inchValue.ToString();
		} else {
			finalValue=wallSize.ToString();
		}
		print("===new wall size===  "+finalValue);

		thisWall.CallWallSizeChange (finalValue,SelectedDirection,true);
		wallLengthInput.transform.GetComponentInChildren<AutoSprite>().SetMaterial(caretMat);
		
	}
	
	/// <summary>
	/// Opens the thickness sub-menu, shows the carets and refills both fields from the wall. Each
	/// field is then cut to at most 6 characters.
	/// </summary>
	private void ShowWallThicknessMenu(tk2dUIItem clickedItem){


		currentMenuName = "thikness";
		HideWallInfo ();
		HideWallMEasure ();
		
		clickedItem.gameObject.GetComponent<tk2dClippedSprite>().SetSprite("wall_thick_hover");
		
		
		
		foreach (Tools _measure in wallThicknessContent) {
			
			_measure.pageButton.SetActive(true);
		}


		
		leftField.gameObject.SetActive (false);
		leftField.gameObject.SetActive (true);
		leftField.ShowCaret ();
		rightField.ShowCaret ();
		
		if (leftField.transform.GetComponentInChildren<AutoSprite>() != null) {
			leftField.transform.GetComponentInChildren<AutoSprite>().SetMaterial(caretMat);
		}
		if (rightField.transform.GetComponentInChildren<AutoSprite>() != null) {
			rightField.transform.GetComponentInChildren<AutoSprite>().SetMaterial(caretMat);
		}
		rightField.LostFocus ();
		leftField.LostFocus();
		
		updateThichnessOnUnitChange();
		
		// For example, "3.93701" becomes "3.9370".
		if (leftField.Text.Length > 6) {
			leftField.Text=leftField.Text.Substring(0,6);
		}
		
		if (rightField.Text.Length > 6) {
			rightField.Text=rightField.Text.Substring(0,6);
		}
	}

	/// <summary>
	/// Splits a field's number into a whole part, kept as text, and a fractional part, selected in
	/// the dropdown. For example, "3.75" leaves "3" in the field and looks up the index for 0.75.
	/// </summary>
	private void SetThicknessFields(tk2dUIDropDownMenu dropMenu,UITextField thiField){
		
		float number;
		float.TryParse(thiField.Text,out number);
		string fullNumber=thiField.Text;
		string[] splitOfNumber=fullNumber.Split('.');
		thiField.Text=splitOfNumber[0];
		
		float getdec=number%1;
		
		int dropIndex=productInfoPannelScript.getDropTextMeshIndex(getdec);
		
		
		// OverrideIndex and Index are both set before SetSelectedItem applies the choice.
		dropMenu.OverrideIndex=dropIndex;
		dropMenu.Index=dropIndex;
		dropMenu.SetSelectedItem();
		
	}

	private void HideWallMEasure () {
		wallNavButtons [2].SetSprite ("wall_measure");
		wallMEasureContent[0].pageButton.SetActive(false);
		inchDropDown.CollapseList();
		wallHeightinchDropDown.CollapseList();
	}
	private void HideWallThicknessMenu () {
		wallNavButtons [1].SetSprite ("Wall Thikness");
		foreach (Tools _measure in wallThicknessContent) {
			
			_measure.pageButton.SetActive(false);
		}
	
	}
	
	/// <summary>
	/// Parses both fields and, in feet mode, adds the dropdown parts. Only the left value gains
	/// them; the right value is used as typed. The pair is then stored and applied to the wall.
	/// </summary>
	public void UpdateWallThickness () {
		

		float.TryParse(leftField.Text,out leftThicknessFloat);
		float.TryParse(rightField.Text,out rightThicknessFloat);
		
		if (productInfopannel.measurementUnit == "in"){
			
			float sel_inch;
			float.TryParse(thichknessInchList[0].selectedTextMesh.text,out sel_inch);
			
			// The fraction comes from duplicateDecimeleList at the dropdown's index, not from its
			// text.
			leftThicknessFloat=leftThicknessFloat+productInfoPannelScript.duplicateDecimeleList[thichknessInchList[0].Index];
			
			float sel_unit;
			float.TryParse(thichknessInchList[1].selectedTextMesh.text,out sel_unit);
			leftThicknessFloat=leftThicknessFloat+sel_unit;
			
			
		}
		wallThicknessVal = new Vector2 (leftThicknessFloat, rightThicknessFloat);
		
		selectedWall.SetWallThickness (leftThicknessFloat, rightThicknessFloat);
		
	}
	/// <summary>
	/// Has no effect in decorate mode. Otherwise it deletes the wall, lowers the panel, clears the
	/// selection and hides the info icon.
	/// </summary>
	private void DeleteSelectedWall(){
		
		if (!decorateModeOn) {
			
			selectedWall.DeleteWall (true,false);
			productInfoPannelScript.PannelMoveDown();
			
			selectedWall=null;
			activateInfoBtn(false);
		}
		
	}
	
	/// <summary>
	/// Fills the thickness fields from the wall. In feet mode, inner and outer thickness are
	/// multiplied by 0.0393701, the millimetre-to-inch factor; in metric they are rounded to whole
	/// numbers.
	/// </summary>
	public void updateThichnessOnUnitChange () {
		
		if(productInfopannel.measurementUnit=="in"){

			// For example, an inner thickness of 100 gives 3.93701. SetThicknessFields then leaves
			// "3" in the field and selects the dropdown for the fraction.
			float inch= selectedWall.innerthickness*0.0393701f;
			
			string leftString=inch.ToString();
			
			leftField.Text=leftString;
			SetThicknessFields(thichknessInchList[0],leftField);
			
		
			inch= selectedWall.outerthickness*0.0393701f;
			
			string rightString=inch.ToString();
			
			// The right field is not split, so it keeps the full decimal text.
			rightField.Text=rightString;
		}
		else{
			if(selectedWall.innerthickness.ToString().Length >6){
							leftField.Text=Mathf.RoundToInt(selectedWall.innerthickness).ToString();
			}
			else{
				leftField.Text=Mathf.RoundToInt(selectedWall.innerthickness).ToString();
				
			}
			if(selectedWall.outerthickness.ToString().Length >6){
				rightField.Text=Mathf.RoundToInt(selectedWall.outerthickness).ToString();
			}
			rightField.Text=Mathf.RoundToInt(selectedWall.outerthickness).ToString();
		}

	}
	
	/// <summary>
	/// Refreshes the unit labels, dropdown visibility, length, height and thickness for the newly
	/// chosen unit. It does nothing when no wall is selected.
	/// </summary>
	public void changeUnitSystem () {
		if (selectedWall != null) {
			
			if (leftField.transform.GetComponentInChildren<AutoSprite>() != null) {
				leftField.transform.GetComponentInChildren<AutoSprite>().SetMaterial(caretMat);
			}
			if (rightField.transform.GetComponentInChildren<AutoSprite>() != null) {
				rightField.transform.GetComponentInChildren<AutoSprite>().SetMaterial(caretMat);
			}
			if (wallLengthInput.transform.GetComponentInChildren<AutoSprite>() != null) {
				wallLengthInput.transform.GetComponentInChildren<AutoSprite>().SetMaterial(caretMat);
			}
			
			// "mt" shows metres: the length is the raw wallSize and the height is the y-scale
			// divided by 4, rounded to 3 places.
			if (productInfopannel.measurementUnit == "mt") {
				measureUnitText.text = "m";
				wallHeightMeasureUnit.text="m";
				inchDropDown.gameObject.SetActive(false);
				thichknessInchList[0].gameObject.SetActive(false);
				wallLengthInput.Text=selectedWall.wallSize.ToString();
				walMeasureUnt[2].transform.localPosition=new Vector3(-4.02f,walMeasureUnt[2].transform.localPosition.y,walMeasureUnt[2].transform.localPosition.z);
				walMeasureUnt[3].transform.localPosition=new Vector3(-4.02f,walMeasureUnt[3].transform.localPosition.y,walMeasureUnt[3].transform.localPosition.z);

				float currentWalHeight=0;

				currentWalHeight=GetCurrentWallHeight(selectedWall.wallWorldHeight);
				currentWalHeight=(float)System.Math.Round(currentWalHeight,3);
				wallHeightField.Text=currentWalHeight.ToString();
				wallHeightinchDropDown.gameObject.SetActive(false);
				
				
				
			} else {
						measureUnitText.text = "ft";
				wallHeightMeasureUnit.text="ft";
					inchDropDown.gameObject.SetActive (true);
					thichknessInchList[0].gameObject.SetActive (true);
					// Splits wallSize at the dot: the whole part goes to the field, and the digits
					// after the dot become an inch dropdown index. For example, 12.5 gives field
					// "12" and item 5, and an index beyond the item list leaves the dropdown
					// unchanged.
					string inch = selectedWall.wallSize.ToString ();
					string[] numbers = inch.Split ('.');
					inch = numbers [0];
					string decimelString = "0";
					if (numbers.Length > 1) {
						decimelString = numbers [1];
					}
					int convertInt = 0;
					int.TryParse (decimelString, out convertInt);
					if (convertInt <= inchDropDown.dropDownItems.Count - 1) {
						inchDropDown.ItemSelected (inchDropDown.dropDownItems [convertInt]);
						inchDropDown.SetSelectedItem ();
					}
					
					wallLengthInput.Text = inch;
					walMeasureUnt [2].transform.localPosition = new Vector3 (-4.6f, walMeasureUnt [2].transform.localPosition.y, walMeasureUnt [2].transform.localPosition.z);
					walMeasureUnt [3].transform.localPosition = new Vector3 (-4.6f, walMeasureUnt [3].transform.localPosition.y, walMeasureUnt [3].transform.localPosition.z);


			
			
			// The height is converted to inches, then split into feet for the field and the
			// remainder × 12 for the inch dropdown. For example, a wallWorldHeight of 9.7536 gives
			// 96 inches, so result is 8.
			float heightinInch=0;
			float result=0;

			heightinInch=GetCurrentWallHeight(selectedWall.wallWorldHeight);
			result=heightinInch/12;
			
			float[] wallHResult=productInfoPannelScript.FractionSplit(result);
			wallHeightField.Text=wallHResult[0].ToString();
			
			float finalDecresult=0;
			// The first FractionSplit element is subtracted as the whole part, leaving the
			// fraction of a foot.
			finalDecresult=result-wallHResult[0];

			float[] finalSplit=productInfoPannelScript.FractionSplit(finalDecresult*12);

			wallHeightinchDropDown.Index=Mathf.RoundToInt(finalSplit[0]);
			wallHeightinchDropDown.SetSelectedItem();


		}
				// Thickness fields are refreshed for both units after the length and height.
				updateThichnessOnUnitChange ();
		}
		

	}
	
	/// <summary>
	/// Rebuilds a dropdown from the shared inch list. Its height is tempWidth × the item count of
	/// dropdown 0 + 0.05, and it is left collapsed.
	/// </summary>
	private void AddListToDropDown(tk2dUIDropDownMenu thisDropDown){
		
		thisDropDown.ItemList.Clear ();
		
		productInfoPannelScript.UpdateInchList ();
		thisDropDown.ItemList=productInfoPannelScript.InchList;
		
		thisDropDown.height=tempWidth*thichknessInchList[0].ItemList.Count+0.05f;

		thisDropDown.UpdateList ();
		
		
		thisDropDown.CollapseList ();
		
	}
	
	/// <summary>
	/// Collapses every thickness dropdown except the one whose item was clicked.
	/// </summary>
	public void CloseDropDown(tk2dUIItem ClickedItem){
		tk2dUIDropDownMenu dropPart=ClickedItem.transform.parent.GetComponent<tk2dUIDropDownMenu>();
		
		foreach (tk2dUIDropDownMenu dropDowns in thichknessInchList) {
			if(dropPart!=dropDowns){
				dropDowns.CollapseList();
			}
		}
		
	}
	
	/// <summary>
	/// Sets the highlighted materials back to black, then tints the new set orange with the
	/// "wall-256" texture from Resources. Null entries are skipped in both passes.
	/// </summary>
	public void setLineMaterial(Material[] _customMaterial){
		
		foreach (Material mats in _selectedLineMaterials) {
			if(mats!=null){
			mats.color=Color.black;

			}
		}
		_selectedLineMaterials.Clear ();
		// ToList copies the array into a new list, so later changes to the passed array do not
		// change the tracked set.
		_selectedLineMaterials = _customMaterial.ToList();
		foreach (Material mats in _selectedLineMaterials) {

			if(mats!=null){
			mats.mainTexture=Resources.Load("wall-256") as Texture2D;
			mats.color=new Color32(255,113,0,255);
			}
		}

	}
	
	/// <summary>
	/// Positions and shows the info icon on the given wall and unselects any room. If the panel is
	/// already up it is refreshed first; the method does not set selectedWall.
	/// </summary>
	public void SetWallInfoButton (Transform parent) {
		if (selectedWall == null || selectedWall != parent) {
			productInfoPannelScript = mousePointer.guiCamera.GetComponent<productInfopannel> ();
			if (productInfoPannelScript.isPanelup) {
                UpdateWallDetails(false);

			}
			// The icon sits offset from the wall's mid point. For example, a mid point of (5,0,5)
			// gives (4,0,5.75).
			Vector3 infoPos = parent.GetComponent<Wall_New> ().wallMidPoint - new Vector3 (1f, 0, -0.75f);
			info.transform.position = infoPos;
			info.GetComponent<Info>().isWall=true;
			info.GetComponent<Info>().myParent=parent;
			activateInfoBtn (true);
			
			
			
			selectedRoomPannel roomPannel=mousePointer.guiCamera.GetComponent<selectedRoomPannel>();
			roomPannel.UnselectRoom();
		}
	}
	/// <summary>
	/// Moves the icon only if it already belongs to this wall. It uses MainWall's x and z and
	/// FrontScale's y.
	/// </summary>
	public void SetWallInfoButtonPosition (Wall myWall) {

		Wall infoParent=info.GetComponent<Info>().myParent as Wall;
		
		if (infoParent == myWall) {

			info.transform.position=new Vector3(myWall.MainWall.position.x,myWall.FrontScale.position.y,myWall.MainWall.position.z);
		}
	}
	/// <summary>
	/// Records the opposite of the hidden state for undo, then passes the current isHidden to the
	/// wall's ShowHideWall.
	/// </summary>
	public void ShowHideWall () {
		UndoScene.RecordEvent ("pannel","showHide",typeof(Wall),selectedWall,new ExtraInfo(new WallInfo(!selectedWall.isHidden,true)),true);       
		selectedWall.ShowHideWall (selectedWall.isHidden);
	}
	
	public void UnselectWall(){
		if (selectedWall != null) {
			activateInfoBtn(false);	
			selectedWall = null;
		}
	}
	
	/// <summary>
	/// Hiding the icon also returns the highlighted wall materials to black.
	/// </summary>
	public void activateInfoBtn(bool _value){
		
		info.SetActive (_value);

		if (!_value && _selectedLineMaterials!=null) {
			foreach (Material mats in _selectedLineMaterials) {
				if(mats!=null){
				mats.color=Color.black;
				}
			}
		}
	}
	
	/// <summary>
	/// Shows both option groups and measure page 2, and hides pages 1 and 3.
	/// </summary>
	public void UpdateWallMeasureContent () {

		LeftRightOptions.SetActive (true);
		upDownOptions.SetActive (true);
		wallMEasureContent [1].pageButton.SetActive (false);
		wallMEasureContent[2].pageButton.SetActive(true);
		wallMEasureContent [3].pageButton.SetActive (false);

	}
	
	private void ApplyIncreasedHeight () {
		IncreaseWallHeight (selectedWall, wallHeightField, wallHeightinchDropDown, "self");
	}
	/// <summary>
	/// ifDefault true lets IncreaseWallHeight raise a low value to the minimum height.
	/// </summary>
	private void ApplyDefaultHeight(){
		IncreaseWallHeight (selectedWall, wallHeightField, wallHeightinchDropDown, "self", null, true);
	}
	/// <summary>
	/// Heights are y-scales, 4 times the metres, or inches * 0.0254 * 4: an opening's localScale.y,
	/// a wall's wallWorldHeight (Wall_New.SetWallHeight).
	/// Either a wall or an opening must be given; with neither the method returns at once.
	/// </summary>
	public void IncreaseWallHeight (Wall_New toChangeHeightWall,UITextField heightField,tk2dUIDropDownMenu heightDropDown,string calledFrom,WallOpening wallOpeningTOchange=null,bool ifDefault=false) {

		if(toChangeHeightWall==null&&wallOpeningTOchange==null){

			return;
		}
		float inchValue=0;
		
		Transform wallToChangeTransform=null;

		if (toChangeHeightWall != null) {
			// A wall is one mesh with no scaled part: it takes the new height itself (below).
			wallToChangeTransform=toChangeHeightWall.transform;
		} else {
			// For an opening, the MainWallOpening child is the part that gets scaled.
			wallToChangeTransform=wallOpeningTOchange.GetComponentInChildren<MainWallOpening>().transform;
		}


		
		// Detaching first makes the scale and position change work in world terms. SetParent at
		// the end re-attaches it and keeps the world transform.
		Transform lastHierarchyWall=wallToChangeTransform.parent;
		
		wallToChangeTransform.parent=null;
		
		float increaseFloat=0f;
		
		float convertHeight=0;
		if (productInfopannel.measurementUnit == "in") {
			
			
			float.TryParse(heightField.Text,out increaseFloat);
			
			Mathf.RoundToInt(increaseFloat);
			
			// In feet mode the field holds feet, converted to inches and added to the dropdown
			// inches. For example, 8 and 3 give 99.
			convertHeight=increaseFloat*12;
			
			float.TryParse(heightDropDown.selectedTextMesh.text,out inchValue);
			convertHeight=convertHeight+inchValue;
		
			
		} else {
			// In metric mode the field holds metres, rounded to 3 places and written back.
			float.TryParse(heightField.Text,out convertHeight);
			convertHeight=(float)System.Math.Round(convertHeight,3);

			heightField.Text=convertHeight.ToString();

			
		}



		if (productInfopannel.measurementUnit == "in") {
			// For a default reset, any height below 94.4882 inches (2.4 m, the metric minimum) is
			// raised to it, and the field and dropdown are rewritten to match.
			if(convertHeight<94.4882f &&ifDefault){
							print("decreasing");
				convertHeight=94.4882f;

				float result = convertHeight / 12;

				float[] wallHResult = productInfoPannelScript.FractionSplit (result);
				heightField.Text = wallHResult [0].ToString ();
	   
				float  finalDecresult=0;
				// The second FractionSplit element is read as a decimal fraction by prefixing "."
				// before it becomes inches.
				float.TryParse("."+wallHResult [1].ToString (),out finalDecresult);
				float[] finalSplit = productInfoPannelScript.FractionSplit (finalDecresult*12);
				heightDropDown.Index = Mathf.RoundToInt (finalSplit [0]);
				heightDropDown.SetSelectedItem ();
			}
		} else {
			if(convertHeight<2.4f && ifDefault){
				
				convertHeight=2.4f;
				heightField.Text="2.4";
			}
		}

		
		// For example, 2.4 m gives 9.6, and 99 inches gives 99 × 4 × 0.0254 = 10.0584.
		float newHeigthScale = GetIncreasedWallHeight (convertHeight);
		if(toChangeHeightWall!=null){
						toChangeHeightWall.SetWallHeight (newHeigthScale);
		} else {
		float wallheightScale = wallToChangeTransform.localScale.y;
		
		wallToChangeTransform.localScale = new Vector3 (wallToChangeTransform.localScale.x, newHeigthScale, wallToChangeTransform.localScale.z);
		// Moving up by half the growth keeps the lower edge in place for a pivot at the centre.
		// For example, a scale going from 8 to 10 rises by 1.
		float increaseHeight=newHeigthScale-wallheightScale;
		wallToChangeTransform.transform.position = new Vector3 (wallToChangeTransform.transform.position.x, wallToChangeTransform.transform.position.y + (increaseHeight / 2), wallToChangeTransform.transform.position.z);
		}
		wallToChangeTransform.SetParent (lastHierarchyWall);



		// The room panel keeps the new scale so its own height matches.
		if (calledFrom == "room panel") {
			base.GetComponent<selectedRoomPannel>().wallWorldHeight=newHeigthScale;
		}
	}
	/// <summary>
	/// Writes "1" into the field and then applies the default height. Because 1 foot or 1 metre is
	/// below the minimum, the reset always ends at the 2.4 m height.
	/// </summary>
	private void ResetWallHeighttoDefault(){
		if (selectedWall != null) {
			wallHeightField.Text="1";
			ApplyDefaultHeight();
			
		}
		
	}
	/// <summary>
	/// Turns a field height into a y-scale: inches × 4 × 0.0254, or metres × 4. IncreaseWallHeight
	/// and SetPortableWallLength both use it.
	/// </summary>
	public float GetIncreasedWallHeight (float FieldHeight) {

		if (productInfopannel.measurementUnit == "in") {
			return (FieldHeight*4)*0.0254f;
		} else {
			return FieldHeight*4;
		}
		
	}
	
	/// <summary>
	/// The inverse of GetIncreasedWallHeight. For example, 9.6 gives 2.4 m, and 10.0584 gives 99
	/// inches.
	/// </summary>
	public float GetCurrentWallHeight (float actualHeight,bool fromUndo=false) {

		if (productInfopannel.measurementUnit == "in") {
			return actualHeight/0.0254f/4;
		} else {
			return actualHeight/4;
		}
		
	}
	private float ConverInchToFt(float inches){
		float toFts=0;
		return toFts;
	}

	/// <summary>
	/// For each closed room of the wall, compares every wall's world y-scale with the first wall's,
	/// rounded to one decimal. Any mismatch hides the ceiling; otherwise the ceiling is shown at
	/// the floor's y plus that height.
	/// </summary>
	public void ChangeCeilingHeight(Wall inwall){
		List<Room> roomList= inwall.ClosedRooms();
		foreach (Room room in roomList) { 
			bool allWallSame=true;
			float firstWallHeight =0;

			foreach (Wall wall in room.walls) {
				// A first height of 0 is treated as unset, so the next wall becomes the reference.
				if(firstWallHeight==0){
					firstWallHeight=wall.MainWall.lossyScale.y;

				}

				if(System.Math.Round(wall.MainWall.lossyScale.y,1)!=System.Math.Round(firstWallHeight,1)){
					allWallSame=false;
				}
			}

			if(!allWallSame){
				room.ShowHideCeiling(false,false);
			}else{
				room.ShowHideCeiling(true,false);
				
				room.ceiling.transform.position=new Vector3(room.ceiling.transform.position.x,room.floor.transform.position.y+firstWallHeight,room.ceiling.transform.position.z);
			}
		}
	}

	/// <summary>
	/// Same check as ChangeCeilingHeight, but rounded to whole numbers and stopping at the first
	/// mismatch. For example, 9.6 and 9.4 round to 10 and 9 and hide the ceiling, while 9.6 and
	/// 10.4 both round to 10 and match.
	/// </summary>
	public void CheckForRoomCeiling (Room toCheckRoom) {

		if(toCheckRoom.ceiling!=null){
						bool showCeiling=true;
						float wallheight=0;
						foreach (Wall wall in toCheckRoom.walls) {
								if (wallheight == 0) {
										wallheight = wall.MainWall.lossyScale.y;
								}
								
								if (Mathf.RoundToInt (wall.MainWall.lossyScale.y) != Mathf.RoundToInt (wallheight)) {
										showCeiling = false;
										toCheckRoom.ShowHideCeiling (false, false);
										break;
								} else {
										if (toCheckRoom.ShowRoomCiling) {
												
												showCeiling = true;
										}
								}
						}
						
						if (!showCeiling) {
								toCheckRoom.ShowHideCeiling (false, false);
						} else {
								// While the grid camera is on, visibility is left unchanged, but
								// the ceiling height is still updated.
								if (!mousePointer.gridCam.enabled) {
										toCheckRoom.ShowHideCeiling (toCheckRoom.ShowRoomCiling, false);
								}
								
								toCheckRoom.ceiling.transform.position=new Vector3(toCheckRoom.ceiling.transform.position.x,toCheckRoom.floor.transform.position.y+wallheight,toCheckRoom.ceiling.transform.position.z);
						}
				}
	}
	IEnumerator ExtendWalls(Wall lastWall){
		yield return new WaitForSeconds(1);
	}
	/// <summary>
	/// Scales an opening, or failing that the wall's DetectWallCollision child, to the field's
	/// height. The field is read as metres in both unit modes: "2.5" gives a scale of 10.
	/// </summary>
	public void IncreaseWallOpeningHeight (UITextField heightField,tk2dUIDropDownMenu heightDropDown,string calledFrom,Wall wallToChange,WallOpening wallOpeningTOchange) {

		if(wallOpeningTOchange==null&&wallToChange==null){

			return;
		}
		Transform wallToChangeTransform=null;

		// When both are given, the opening wins.
		if (wallOpeningTOchange != null) {
			wallToChangeTransform=wallOpeningTOchange.GetComponentInChildren<MainWallOpening>().transform;
		} else {
			wallToChangeTransform=wallToChange.GetComponentInChildren<DetectWallCollision>().transform;
		}


		
		Transform lastHierarchyWall=wallToChangeTransform.parent;
		
		wallToChangeTransform.parent=null;
		
		float convertHeight=0;
	
		
		float.TryParse(heightField.Text,out convertHeight);
		convertHeight=(float)System.Math.Round(convertHeight,3);
		
		heightField.Text=convertHeight.ToString();
		
		float newHeigthScale = 0;

		newHeigthScale = (convertHeight*4);
		float wallheightScale = wallToChangeTransform.localScale.y;
		
		wallToChangeTransform.localScale = new Vector3 (wallToChangeTransform.localScale.x, newHeigthScale, wallToChangeTransform.localScale.z);
		float increaseHeight=newHeigthScale-wallheightScale;
		wallToChangeTransform.transform.position = new Vector3 (wallToChangeTransform.transform.position.x, wallToChangeTransform.transform.position.y + (increaseHeight / 2), wallToChangeTransform.transform.position.z);
		
		wallToChangeTransform.SetParent (lastHierarchyWall);
		if (calledFrom == "room panel") {
			GetComponent<selectedRoomPannel>().wallWorldHeight=newHeigthScale;
		}
	}

	/// <summary>
	/// Runs the popup flow for the wall being drawn. It moves the front pillar toward direction,
	/// copies the popup text into wallLengthInput, resizes the wall, records it and lets the pillar
	/// script finish it and start the next wall.
	/// </summary>
	public void CallPortableLengthChange () {
		
		if(currentCreatedWall!=null){
			
			Wall toChangeHeightWall = currentCreatedWall;
			
			//adjust pillar for rotation
			ResetPillarPos (currentCreatedWall, portablePopupWallField, selectedPortableDropDown);
			
			wallLengthInput.Text = portablePopupWallField.Text;
			wallLengthInput.Commit ();
			
			SelectedDirection = direction;
			
			ChangeWallDaimensionsbypopup (toChangeHeightWall, portablePopupWallField);
			
			// Walls stay in the list even if the pillar script later replaces them.
			wallCreatedbyPopup.Add(toChangeHeightWall);
			
			createWallPillarScript.RoomEnd (null);
			print ("Before   " + toChangeHeightWall.WallName + "Wall normal size  " + toChangeHeightWall.wallSize + "Pillarsize " + toChangeHeightWall.pillarTopillarWallSize);
			// The wall's front pillar is made current before changeOffset and ForceCreateNewWall,
			// which follow.
			Pillar.currentlySelected=toChangeHeightWall.wallFront.GetComponent<Pillar>();
			createWallPillarScript.changeOffset (toChangeHeightWall.wallFront.transform.position);
			
			
			createWallPillarScript.ForceCreateNewWall ();
			print ("After   " + toChangeHeightWall.WallName + "Wall normal size  " + toChangeHeightWall.wallSize + "Pillarsize " + toChangeHeightWall.pillarTopillarWallSize);
			
			
			// Remembered so AdjustLastCreatedWall can apply the same length and direction again.
			lastCreatedWall = toChangeHeightWall;
			lastSelectedDIrection = SelectedDirection;
		}
		

	}
	/// <summary>
	/// Works out where the front pillar should go for the new length without keeping any change to
	/// the wall. MainWall is stretched along z, the front pillar is moved to frontTextureLeft, and
	/// then MainWall's scale and position are restored.
	/// </summary>
	public void SetPortableWallLength (Wall toChangeHeightWall,UITextField widthField,tk2dUIDropDownMenu lengthDropdown) {
		if (toChangeHeightWall == null)
			return;
		
		float increaseFloat = 0f;
		float inchValue = 0f;
		
		Transform wallToChangeTransform = toChangeHeightWall.MainWall;
		
		
		
		Transform lastHierarchyWall = wallToChangeTransform.parent;
		
		float lastZScale = wallToChangeTransform.localScale.z;
		
		
		
		Vector3 lastScale= wallToChangeTransform.transform.localScale;
		Vector3 lastPos=wallToChangeTransform.transform.localPosition;
		
		wallToChangeTransform.parent = null;
		
		
		float convertHeight = 0;
		if (productInfopannel.measurementUnit == "in") {
			
			
			float.TryParse (widthField.Text, out increaseFloat);
			
			Mathf.RoundToInt (increaseFloat);
			
			// In feet mode only whole feet are used, converted to inches. The length then goes
			// through the same ×4 conversion as heights.
			convertHeight = increaseFloat * 12;
			
			convertHeight = convertHeight + inchValue;
			
			
		} else {
			float.TryParse (widthField.Text, out convertHeight);
			convertHeight = (float)System.Math.Round (convertHeight, 3);

			widthField.Text = convertHeight.ToString ();

			
		}
		
		float newHeigthScale = GetIncreasedWallHeight (convertHeight);

		wallToChangeTransform.localScale=new Vector3(wallToChangeTransform.localScale.x,wallToChangeTransform.localScale.y,newHeigthScale);
		
		wallToChangeTransform.SetParent (lastHierarchyWall);
		
		float zincrease=wallToChangeTransform.localScale.z-lastZScale;
		
		// Shifting by half the z growth keeps one end in place while the other end moves.
		wallToChangeTransform.transform.localPosition = new Vector3 (wallToChangeTransform.transform.localPosition.x, wallToChangeTransform.transform.localPosition.y, wallToChangeTransform.transform.localPosition.z + (zincrease/2));

		toChangeHeightWall.wallFront.transform.position = new Vector3 (toChangeHeightWall.frontTextureLeft.transform.position.x, toChangeHeightWall.wallFront.transform.position.y, toChangeHeightWall.frontTextureLeft.transform.position.z);

		wallToChangeTransform.transform.localScale=lastScale;
		wallToChangeTransform.transform.localPosition=lastPos;

		createWallPillarScript.changeOffset (toChangeHeightWall.wallFront.transform.position);
		
		createWallPillarScript.SetPillarPosition ();
		createWallPillarScript.SetSnap ();
		
		
		createWallPillarScript.MovePillar ();
		
	}

	private void ShowWallPortableMeasurePopup(){
	}

	private void HideWallPortableMeasurePopup(){
		wallportableMeasurePopup.SetActive (false);
	}
	

	/// <summary>
	/// Puts the front pillar at the back pillar, then offsets it by 2 units and lets the pillar
	/// script snap and press on it. "left" adds 2 to z, "right" subtracts 2 from z, "up" adds 2 to
	/// x and "down" subtracts 2 from x.
	/// </summary>
	private void ResetPillarPos(Wall toChangeHeightWall,UITextField widthField,tk2dUIDropDownMenu lengthDropdown){
		
		
		toChangeHeightWall.wallFront.transform.position = new Vector3 (toChangeHeightWall.wallBack.transform.position.x, toChangeHeightWall.WallFront.transform.position.y, toChangeHeightWall.wallBack.transform.position.z);
		
		
		
		float x = 0;
		float z = 0;
		
		if (direction.ToLower().Contains("left")) {
			x = 2;
			
		} else if (direction.ToLower().Contains("right")) {
			x=-2;
			
		}
		
		if (direction.ToLower().Contains("up")) {
			z=2;
			
		}
		if (direction.ToLower().Contains("down")) {
			z=-2;
		}
		
		// The variable named x is applied to z, and the variable named z is applied to x.
		toChangeHeightWall.wallFront.transform.position = new Vector3 (toChangeHeightWall.wallFront.transform.position.x+z, toChangeHeightWall.wallFront.transform.position.y, toChangeHeightWall.wallBack.transform.position.z+x);
		
		createWallPillarScript.changeOffset (toChangeHeightWall.wallFront.transform.position);
		
		createWallPillarScript.SetPillarPosition ();
		
		createWallPillarScript.SetSnap ();
		
		
		createWallPillarScript.MovePillar ();
		
		createWallPillarScript.MouseDown ();
	}
	
	/// <summary>
	/// Adds "-hover" to the clicked sprite unless its name already contains "hover". It stores the
	/// button's GameObject name as the direction for ResetPillarPos.
	/// </summary>
	public void ChooseWallDirection (tk2dUIItem clickedItem) {

		string spriteName=clickedItem.GetComponent<tk2dClippedSprite>().CurrentSprite.name;
		if(!spriteName.Contains("hover")){
			clickedItem.GetComponent<tk2dClippedSprite>().SetSprite(spriteName+"-hover");
		}
		
		direction=clickedItem.name;
		
	}
	
	private void ClickPillar(Wall toChangeHeightWall){
		
		createWallPillarScript.changeOffset (toChangeHeightWall.wallFront.transform.position);
		createWallPillarScript.SetSnap ();
		createWallPillarScript.MouseDown ();

	}
	
	/// <summary>
	/// After 0.1 s, writes the last popup wall's pillar-to-pillar size into the length field and
	/// applies it again with the remembered direction.
	/// </summary>
	IEnumerator AdjustLastCreatedWall(){
		yield return new WaitForSeconds (0.1f);
		if (lastCreatedWall != null) {
			string newLength = lastCreatedWall.pillarTopillarWallSize;
			wallPortableLengthField.Text = newLength ;
			SelectedDirection = lastSelectedDIrection;
			ChangeWallDaimensionsbypopup (lastCreatedWall, wallPortableLengthField);
		}
	}
	
	/// <summary>
	/// Copies one wall's height to another: the source's world y-scale divided by 4, rounded to 3
	/// places, goes through wallHeightField. For example, 9.6 becomes "2.4", and the panel field
	/// keeps that text.
	/// </summary>
	public void CloneWallHeight (Wall tocloneWall,Wall clonedWall) {
		print ("Adjusting Opening Height");
		
		float wallheightScale = tocloneWall.MainWall.transform.lossyScale.y;
		
		float toHeight=0;
		
		toHeight = wallheightScale / 4;
		toHeight=(float)System.Math.Round(toHeight,3);
		wallHeightField.Text = toHeight.ToString ();
		IncreaseWallOpeningHeight (wallHeightField, wallHeightinchDropDown, "self", clonedWall, null);
	}

	/// <summary>
	/// Moves each selected pillar by the typed distance, converted to millimetres: feet × 304.8
	/// plus inches × 25.4 in feet mode, or the raw value otherwise. The result is scaled by 0.004,
	/// which is the ×4-per-metre scale applied to millimetres.
	/// </summary>
	public void MovePillarUi(){
		float inchValue=0;
		float wallSize=0;
		float mainUIFloat=0;
		string finalValue=string.Empty;
		float.TryParse(wallLengthInput.Text,out wallSize);
		float.TryParse(inchDropDown.selectedTextMesh.text,out inchValue);
		
		if (productInfopannel.measurementUnit == "in") {
			
			float MMInFt=wallSize*304.8f;
			
			float MMTin=inchValue*25.4f;
			
			float Sum=MMInFt+MMTin;
			mainUIFloat=Sum;
			
			print("in "+mainUIFloat);
		} else {
			mainUIFloat=wallSize;
			print("mm "+mainUIFloat);
		}
		
		
		
		// Overwrites the shared direction field that ResetPillarPos also reads.
		direction=SelectedDirection.ToLower();
		
		Vector3 toMoveDir=new Vector3();
		foreach (Pillar_New pillar in selectedPillars) {

					Vector3 currentPillarPos=pillar.transform.position;
					
					print("Current pos  " +currentPillarPos);
					print("direction  "+direction);
					print("toMoveFloat  mainUi "+ mainUIFloat);
					// Checked in the order down, up, left, right: down and up move along x, and
					// left and right along z. For example, 1 ft gives 304.8 mm, which is 1.2192
					// units.
					if(direction.Contains("down")){
						toMoveDir=new Vector3(currentPillarPos.x-mainUIFloat*0.004f,currentPillarPos.y,currentPillarPos.z);
					}else if(direction.Contains("up")){
						toMoveDir=new Vector3(currentPillarPos.x+mainUIFloat*0.004f,currentPillarPos.y,currentPillarPos.z);
						
					}else if(direction.Contains("left")){
						toMoveDir=new Vector3(currentPillarPos.x,currentPillarPos.y,currentPillarPos.z+mainUIFloat*0.004f);
						
					}else if(direction.Contains("right")){
						toMoveDir=new Vector3(currentPillarPos.x,currentPillarPos.y,currentPillarPos.z-mainUIFloat*0.004f);
						
					}
					
					print("toMoveDir "+toMoveDir);
			
					mousePointer.newGlobalCam.GetComponent<DrawLine76>().MovePillarByInput(toMoveDir,pillar);
			
		}
		
	}
    /// <summary>
    /// Serializable, so the lists above show each entry's name and page button in the Inspector.
    /// </summary>
    [System.Serializable]
    public class Tools {
        public string _name;
        public GameObject pageButton;
    }
}
