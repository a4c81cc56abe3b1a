/*
 * Drives the side panel for a selected back scan. The panel shows the scan's measure menu, fills
 * its width and height fields, converts them between metres and feet-plus-inches, and rotates,
 * locks, hides or rescales the scan. UpdateBackScanPannel opens the panel and fills the fields
 * from the selected BackScan. ChangeMeasurmenSystem and SetSelectedBackScanSizeInCurrentUnit write
 * converted sizes back to the scan. ScaleBackscan rescales it from a drawn measure line and hands
 * it to loadSceneScript.ScaleBackScanning. Most methods use selectedBackScan and info, so the scan
 * must be assigned and Start must have run first. Sizes are stored as width and height plus
 * width_inch and height_inch, tagged by measureUnit "in" or another unit.
 */
using UnityEngine;
using System;
public class BackScanPannel : MonoBehaviour {
	
	public GameObject leftInfoTool;
	public GameObject rightInfoTool;
	public productInfopannel productInfoPannelScript; 
	public GameObject measureMenuGo;
	public tk2dClippedSprite measureButton;
	public tk2dClippedSprite rotateButton; 
	/// <summary>
	/// The scan that the panel's methods read and write; it must be set before they run.
	/// </summary>
	public BackScan selectedBackScan;
	public GameObject rotateTool;
	public UITextField widthfField,heightField;
	public TextMesh widthUnit, heightUnit;
	public tk2dUIDropDownMenu widthDropdown,heightDropdown;
	public GameObject info;
	public GameObject infoPRefab;
	public LoadScene loadSceneScript;

	public GameObject  setScanScalePopup;
	public MeasureLine  scanLine;
	/// <summary>
	/// Static, so it is one flag shared by all instances; SetScanScale raises it and StopScale
	/// clears it.
	/// </summary>
	public static bool isScanOn=false;
	public mousePointer mousePointerScript;

	public UITextField txtNewScaleMeasurement;
	public tk2dUIDropDownMenu1 drpDownMeasurementUnit;

	/// <summary>
	/// Toggled by LockBackscan; only this flag and the button sprite change here.
	/// </summary>
	public bool backScanLocked = false;
	public tk2dClippedSprite backScanLockButton,setScanScaleButton;
	public GameObject backscanContainer;
	public GameObject backscanBubble;
	public tk2dClippedSprite backscanHideButton;
	public tk2dUIItem a_pointerUIITem;
	public GameObject showBackScanTool;

	// Use this for initialization
	void Start () {
		// One info marker instance per panel, flagged as belonging to a back scan; later methods
		// show, hide and position this instance rather than creating new ones.
		info = (GameObject)Instantiate(infoPRefab,Vector3.zero,Quaternion.identity);
		info.transform.localScale = new Vector3(1,1,1);
		info.GetComponent<Info>().isBackScan= true;
	}

	/// <summary>
	/// Order matters: other panels close first, then this container shows, the fields are filled
	/// from the scan, and the info marker turns on.
	/// </summary>
	public void UpdateBackScanPannel(){
		productInfoPannelScript.CloseAllpannels();
		backscanContainer.SetActive(true);
		productInfoPannelScript.pannelMoveUp();
		ShowBackScanMeasureMenu();
		UpdateMeasureFields();
		productInfoPannelScript.ChangeCaretColor(heightField);
		productInfoPannelScript.ChangeCaretColor(widthfField);
		info.SetActive(true);
	}
	public void ShowBackScanMeasureMenu(){
		measureButton.SetSprite("Room MesurementHover");
		measureMenuGo.SetActive(true);
	}
	public void HideMeasureMenu(){
		measureMenuGo.SetActive(false);
		measureButton.SetSprite("Room Mesurement");
	}


	/// <summary>
	/// Reads the typed fields back into the scan. With unit "in", the text fields hold feet and the
	/// dropdowns hold inches; otherwise the text fields hold metres and the inch parts are zeroed.
	/// The scene is then rescaled.
	/// </summary>
	private void ApplyBackScanMeasurements(){
		float w1 = selectedBackScan.width;
		float h1 = selectedBackScan.width;

		float w2 = selectedBackScan.width_inch;
		float h2 = selectedBackScan.height_inch;
		

		// GetFloat turns unreadable text into 0, so a blank field sets a size of 0.
		w1= GetFloat(widthfField.Text);
		h1 = GetFloat(heightField.Text);
		 w2 = GetFloat(widthDropdown.selectedTextMesh.text);
		 h2 = GetFloat(heightDropdown.selectedTextMesh.text);

		selectedBackScan.measureUnit = productInfopannel.measurementUnit;
		if(productInfopannel.measurementUnit == "in"){
			
			selectedBackScan.width=w1;
			selectedBackScan.height= h1;
			selectedBackScan.height_inch= h2;
			selectedBackScan.width_inch= w2;
		}else{
			
			selectedBackScan.width=w1;
			selectedBackScan.height= h1;
			selectedBackScan.width_inch= 0;
			selectedBackScan.height_inch= 0;
			
		
		}

		loadSceneScript.ScaleBackScanning(selectedBackScan);
	}

	/// <summary>
	/// Loads the scan's stored size into the fields. If the scan was saved in the other unit
	/// system, the raw values are loaded first and ChangeMeasurmenSystem converts them, because
	/// that method reads the fields as the opposite system of the panel's current unit.
	/// </summary>
	private void UpdateMeasureFields(){

		if (selectedBackScan.measureUnit != productInfopannel.measurementUnit) {
			// backscan measurement in diff unit like g pannel is in feet and back scan meaurement was in meter or vice -versa
			ConfigStatics.PrintIt(selectedBackScan.width+", "+selectedBackScan.width_inch+", "+selectedBackScan.height+","+selectedBackScan.height_inch+","+selectedBackScan.measureUnit);

		
			widthfField.text=selectedBackScan.width.ToString();
			heightField.text=selectedBackScan.height.ToString();

			widthDropdown.Index=Mathf.RoundToInt(selectedBackScan.width_inch);
			widthDropdown.SetSelectedItem();
			heightDropdown.Index=Mathf.RoundToInt(selectedBackScan.height_inch);
			heightDropdown.SetSelectedItem();
			
			ChangeMeasurmenSystem();


		}else{

				// g pannel measurement and back scan meaurement are in same unit	
			float w1 = selectedBackScan.width;
			float h1 = selectedBackScan.height;

			float w2 = selectedBackScan.width_inch;
			float h2 = selectedBackScan.height_inch;

			widthfField.Text=w1.ToString();
			heightField.Text=h1.ToString();
			widthDropdown.Index=Mathf.RoundToInt(w2);
			widthDropdown.SetSelectedItem();
			heightDropdown.Index=Mathf.RoundToInt(h2);
			heightDropdown.SetSelectedItem();
			selectedBackScan.measureUnit = productInfopannel.measurementUnit;
		}

	}

	/// <summary>
	/// Parses with the current culture; on failure TryParse leaves 0, so "abc" or "" yields 0
	/// instead of throwing.
	/// </summary>
	private float GetFloat(string incomingString){
		float val=0;
		float.TryParse(incomingString,out val);
		return( val );

	}
	/// <summary>
	/// Toggle keyed on whether rotateTool is active. The first call attaches the tool to the scan
	/// and sets its edit mode to ROTATE; the next call reverts through RotateBackScanOff.
	/// </summary>
	void RotateBackScan(){
		if(!rotateTool.activeSelf){// turn on rotate
			rotateTool.SetActive(true);
			rotateButton.SetSprite("Room RotateHover");
			rotate_tool_new ros  = rotateTool.GetComponent<rotate_tool_new>();
			ros.setRotateTool(selectedBackScan.gameObject);
			selectedBackScan.GetComponent<LE_Object>().EditMode = LE_EObjectEditMode.ROTATE;
		}else{
			RotateBackScanOff();// turn off rotat
		}
	}

	public void RotateBackScanOff(){
		// turn off rotate
		rotateButton.SetSprite("Room Rotate");
		rotateTool.SetActive(false);
		selectedBackScan.GetComponent<LE_Object>().EditMode = LE_EObjectEditMode.NO_EDIT;
	}
	#region tool funcion controll

	/// <summary>
	/// Converts the field contents to the panel's current unit, assuming the fields hold the other
	/// system. For "in", the fields are read as metres; otherwise they are read as feet plus
	/// dropdown inches. Calling it twice without a unit change converts twice.
	/// </summary>
	public void ChangeMeasurmenSystem(){
		if(productInfopannel.measurementUnit == "in"){
			widthDropdown.gameObject.SetActive(true);
			heightDropdown.gameObject.SetActive(true);
			float w = GetFloat(widthfField.Text);
			float h = GetFloat(heightField.Text);
			widthUnit.text="ft";
			heightUnit.text="ft";

			// Example: 3 m becomes 9.84252 ft, rounded to 9.84. The fraction 0.84 times 12 is
			// 10.08 inches, which rounds down to 10, so the fields show 9 ft 10 in.
			w= w*3.28084f;
			h= h*3.28084f;
			w= Mathf.Round(w*100)/100.0f;
			h= Mathf.Round(h*100)/100.0f;
			string[] stringArray =w.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
			string[] stringArray1 =h.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');

			// A whole number such as 3 prints without a dot, so the split has one part and the
			// inches stay 0.
			int a = 0, b  =0;
			if(stringArray.Length>1){

				float ff = (w%1)*12f;
				float dec=ff % 1;
				// Exactly half an inch rounds down; anything above half rounds up.
				if(dec <=0.5f){
					a = Mathf.FloorToInt(ff);
				}else{
					a = Mathf.CeilToInt(ff);
				}
				// Rounding can reach 12 inches: 1.97 ft gives 11.64, which rounds up to 12, so it
				// is carried into the feet and the result is 2 ft 0 in.
				if(a==12){
					stringArray[0]=(int.Parse(stringArray[0])+1).ToString();
					a=0;
				}
			}

			if(stringArray1.Length>1){ //for height
				float gg = (h%1)*12f;
				float dec=gg % 1;
				if(dec <=0.5f){
					b = Mathf.FloorToInt(gg);
				}else{
					b = Mathf.CeilToInt(gg);
				}
				if(b==12){
					stringArray1[0]=(int.Parse(stringArray1[0])+1).ToString();
					b=0;
				}

			}
			widthfField.Text=stringArray[0]+"";
			widthDropdown.Index=Mathf.RoundToInt(a);
			widthDropdown.SetSelectedItem();
			heightField.Text=stringArray1[0]+"";
			heightDropdown.Index=Mathf.RoundToInt(b);
			heightDropdown.SetSelectedItem();
			// float.Parse reads back the whole-feet text just written, so the scan stores whole
			// feet and the inches separately.
			selectedBackScan.width=float.Parse(widthfField.Text);
			selectedBackScan.height=float.Parse(heightField.Text);
			selectedBackScan.width_inch=Mathf.RoundToInt(a);
			selectedBackScan.height_inch=Mathf.RoundToInt(b);


		}else{
			///Metric
			widthDropdown.gameObject.SetActive(false);
			heightDropdown.gameObject.SetActive(false);
			widthUnit.text="m";
			heightUnit.text="m";

			float ww = GetFloat(widthDropdown.selectedTextMesh.text);
			// Feet times 12 plus the dropdown's inch text gives total inches. For example, 9 ft 10
			// in is 118 in; times 0.0254 that is 2.9972 m, shown as 2.997.
			float w = GetFloat(widthfField.Text)*12+ww;
			float hh = GetFloat(heightDropdown.selectedTextMesh.text);
			float h = GetFloat(heightField.Text)*12+hh;
			w = w*0.0254f;
			h= h*0.0254f;
			widthfField.Text=(Mathf.Round(w*1000)/1000).ToString();
			heightField.Text=(Mathf.Round(h*1000)/1000).ToString();
			// The rounded text is parsed back so the stored value matches what the field shows.
			selectedBackScan.width=float.Parse(widthfField.Text);
			selectedBackScan.height=float.Parse(heightField.Text);
			selectedBackScan.width_inch=0;
			selectedBackScan.height_inch=0;

		}
		selectedBackScan.measureUnit = productInfopannel.measurementUnit;
	}
	/// <summary>
	/// Splits on '.' after formatting with the current culture.
	/// </summary>
	string[] DecimelTofiled(float incomingFloat){
		string[] a = (incomingFloat.ToString()).Split(".".ToCharArray());
		return a;
	}
	#endregion
	#region other
	/// <summary>
	/// Lays the marker flat (90° about x) over the scan's x and z, at a height of 0.2.
	/// </summary>
	public void SetRoomInfoButtonPosition(){
		if(!info.activeSelf){
			info.SetActive(true);
		}
		
		info.transform.eulerAngles = new Vector3(90,0,0);
		info.transform.position=new Vector3(selectedBackScan.transform.position.x,0.2f ,selectedBackScan.transform.position.z);
		
	}

	public void HideBackPannelAllContents(){
		// Also turns rotation off, so the scan's edit mode returns to NO_EDIT when the panel
		// closes.
		HideMeasureMenu();
		backscanContainer.SetActive(false);
		
		HideBackpannelInfo();
		RotateBackScanOff();
	}

	public void HideBackpannelInfo(){
		// Resets the room floor colour through the selectedRoomPannel on the GUI camera before
		// hiding the marker.
		mousePointer.guiCamera.GetComponent<selectedRoomPannel>().setRoomFloorColorToDefault();
		info.SetActive(false);
	}

	public void SetScanScale(){
		// Entering measuring mode makes the cursor visible for drawing the measure line.
		Cursor.visible=true;
		isScanOn=true;
		setScanScaleButton.SetSprite("edit_msurmnt_hvr");

	}

	public void StopScale(){

		setScanScalePopup.SetActive (false);
		scanLine.ShowLine(false);
		isScanOn=false;
		setScanScaleButton.SetSprite("edit_msurmnt");
	}

	public void OKSetScanScale(){
		// StopScale runs before ScaleBackscan, so the popup and line are hidden first;
		// ScaleBackscan still reads scanLine.lineSize afterwards.
		StopScale ();
		ScaleBackscan ();

	}

	public void CancelSetScanScale(){
		StopScale ();
	}

	/// <summary>
	/// Rescales from a reference line: the ratio of the typed real length to the line's measured
	/// length multiplies the scan's current size. Example: a line measuring 2 m that should be 3000
	/// mm gives 3 / 2 = 1.5, so a 10 × 8 m scan becomes 15 × 12 m. A measured length of 0 gives an
	/// infinite or NaN ratio.
	/// </summary>
	public void ScaleBackscan(){
		string lineSize = scanLine.lineSize;
		string actualSize = txtNewScaleMeasurement.Text;
		string unit = drpDownMeasurementUnit.SelectedItem;
		ConfigStatics.PrintIt("measure line size :"+lineSize+","+productInfopannel.measurementUnit);
		ConfigStatics.PrintIt("actual size : "+actualSize+" , "+unit);

		float measureLineSizeInMt = GetMeasureLineSizeInMt(lineSize, productInfopannel.measurementUnit);
		print("measureLineSizeInMt  "+measureLineSizeInMt);
		float actualSizeInMt = GetActualSizeInMt(actualSize, unit);
		print("actualSizeInMt  "+actualSizeInMt);
		Vector2 actualSelectedBackScanSizeInMt = GetBackScanSizeInMt(selectedBackScan);
		print("actualSelectedBackScanSizeInMt  "+actualSelectedBackScanSizeInMt);
		float _1mtActualLineSize = actualSizeInMt / measureLineSizeInMt;
		print("_1mtActualLineSize  "+_1mtActualLineSize);

		Vector2 setScanScaleCalculatedSizeMt = actualSelectedBackScanSizeInMt * _1mtActualLineSize;//convert into how many actual size line will be in this floor
		print("_1mtActualLineSize  "+_1mtActualLineSize);
		SetSelectedBackScanSizeInCurrentUnit(setScanScaleCalculatedSizeMt);
		loadSceneScript.ScaleBackScanning(selectedBackScan);
	}

	/// <summary>
	/// In "in" mode the string is read as feet, a dot, then inches: "5.6" is 5 ft 6 in, which is 66
	/// in or 1.6764 m, and "5.10" is 5 ft 10 in. Otherwise the string is already in metres.
	/// float.Parse throws on text it cannot read.
	/// </summary>
	float GetMeasureLineSizeInMt(string lineSize ,string unit){
		float measureLineSizeInMt = 0f;
		// covert entire to meter
		if(unit == "in")
		{
			string[]	filedAndDec = lineSize.Split(".".ToCharArray());
			float feets = float.Parse( filedAndDec[0] );
			float inches = 0;
			if(filedAndDec.Length>1)
			{
				inches = float.Parse( filedAndDec[1] );
			}
			float lineInInch = (feets*12)+inches;
			measureLineSizeInMt = lineInInch*0.0254f;

		}
		else
		{
			float d = float.Parse( lineSize );
			measureLineSizeInMt = d;
		}
		return measureLineSizeInMt;


	}

	/// <summary>
	/// The non-inch branch divides by 1000, so its input is read as millimetres.
	/// </summary>
	float GetActualSizeInMt( string actualSize , string unit){
		float actualSizeMt = 0f;
		// Here "in" means plain inches, not feet: 12 becomes 0.3048 m, while 3000 in the other
		// branch becomes 3 m. float.Parse throws on empty or non-numeric text.
		if(unit == "in")
		{//inch to mt
			float actualSizeInInch = float.Parse( actualSize );
			actualSizeMt = actualSizeInInch*0.0254f;
		}else
		{
			float actualSizeInMm = float.Parse( actualSize );
			actualSizeMt = actualSizeInMm / 1000f;
		}
		return actualSizeMt;
	}



	/// <summary>
	/// For "in", the stored width is feet plus width_inch inches, so 9 ft 10 in is 118 in, or
	/// 2.9972 m; any other unit is returned as metres unchanged.
	/// </summary>
	Vector2 GetBackScanSizeInMt(BackScan currentBackScan){

		Vector2 actualSelectedBackScanSizeInMt = Vector2.zero;
		if(currentBackScan.measureUnit == "in")
		{//feet to mt



			float actialWidthBackScaninFit =  (currentBackScan.width*12)+currentBackScan.width_inch;
			float actialHeightBackScaninFit =  (currentBackScan.height*12)+currentBackScan.height_inch;

			actualSelectedBackScanSizeInMt.x = actialWidthBackScaninFit *0.0254f;
			actualSelectedBackScanSizeInMt.y = actialHeightBackScaninFit *0.0254f;

		}
		else
		{
			actualSelectedBackScanSizeInMt.x = currentBackScan.width;
			actualSelectedBackScanSizeInMt.y = currentBackScan.height;

		}
		return actualSelectedBackScanSizeInMt;
	}


	/// <summary>
	/// Writes a size given in metres to the scan in the panel's unit, using the same
	/// feet-and-inches rounding as ChangeMeasurmenSystem, then refreshes the fields and dropdowns
	/// from the stored values.
	/// </summary>
	void SetSelectedBackScanSizeInCurrentUnit(Vector2 setScanScaleCalculatedSizeMt){


		if(productInfopannel.measurementUnit == "in") {//update infield if the unit is inches 
			float w = setScanScaleCalculatedSizeMt.x;
			float h = setScanScaleCalculatedSizeMt.y;
			
			w= w*3.28084f;
			h= h*3.28084f;
			w= Mathf.Round(w*100)/100.0f;
			h= Mathf.Round(h*100)/100.0f;
	
			string[] stringArray =w.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
			string[] stringArray1 =h.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
	
			
			int a = 0, b  =0;
			if(stringArray.Length>1){			
			
				float ff = (w%1)*12f;
				float dec=ff % 1;
				if(dec <=0.5f){
					a = Mathf.FloorToInt(ff);
				}else{
					a = Mathf.CeilToInt(ff);
				}
				if(a==12){
					stringArray[0]=(int.Parse(stringArray[0])+1).ToString();
					a=0;
				}
			}
	
			if(stringArray1.Length>1){ //for height
				
				float gg = (h%1)*12f;
				float dec=gg % 1;
				if(dec <=0.5f){
					b = Mathf.FloorToInt(gg);
				}else{
					b = Mathf.CeilToInt(gg);
				}
				if(b==12){
					stringArray1[0]=(int.Parse(stringArray1[0])+1).ToString();
					b=0;
				}
	
			}			
			
			// Only the whole-feet part is kept here; the fraction is already carried in a and b as
			// inches.
			selectedBackScan.width=float.Parse( stringArray[0]);
			selectedBackScan.height=float.Parse( stringArray1[0]);
			selectedBackScan.width_inch=Mathf.RoundToInt(a);
			selectedBackScan.height_inch=Mathf.RoundToInt(b);

		}
		else
		{//if unit if meter then update in set selected backscan
			selectedBackScan.width = setScanScaleCalculatedSizeMt.x;
			selectedBackScan.height = setScanScaleCalculatedSizeMt.y;
			selectedBackScan.width_inch =0;
			selectedBackScan.height_inch = 0;

		}

		// The fields are refilled from the scan in both branches, so the panel shows exactly what
		// was stored.
		float w1 = selectedBackScan.width;
		float h1 = selectedBackScan.height;
		
		float w2 = selectedBackScan.width_inch;
		float h2 = selectedBackScan.height_inch;
		widthfField.Text=w1.ToString();
		heightField.Text=h1.ToString();
		widthDropdown.Index=Mathf.RoundToInt(w2);
		widthDropdown.SetSelectedItem();
		heightDropdown.Index=Mathf.RoundToInt(h2);
		heightDropdown.SetSelectedItem();
		selectedBackScan.measureUnit = productInfopannel.measurementUnit;

	}

	/// <summary>
	/// Toggles the lock flag and swaps the button sprite to match.
	/// </summary>
	public void LockBackscan(){
		ConfigStatics.PrintIt("lock backscan called ,,   "+backScanLocked);
		if(!backScanLocked){
			backScanLocked = true;
			backScanLockButton.SetSprite("Room Lock");
		}else{
			backScanLocked = false;
			backScanLockButton.SetSprite("Room_Lock_normal");
		}
	}

	public void ShowHideBackscan(){
		// Toggles on the scan object's own active state.
		if(!selectedBackScan.gameObject.activeSelf){
			ShowBackScan(false);

		}else{

			HideBackscan(false);
		}
	}

	public void HideBackscan(bool fromLoad){
		selectedBackScan.gameObject.SetActive(false);
		info.SetActive(false);
		// showBackScanTool appears while the scan is hidden, so the scan can be shown again.
		showBackScanTool.SetActive(true);
	}

	public void ShowBackScan(bool fromLoad){
		selectedBackScan.gameObject.SetActive(true);
		info.SetActive(true);
		showBackScanTool.SetActive(false);
	}

	public void RotateFixBackScan(){
		// Each call turns the scan 45° about its own y axis; eight calls make a full turn.
		selectedBackScan.transform.Rotate(0f,45f,0f);

	}
	#endregion
}
