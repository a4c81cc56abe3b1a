/*
 * Switches the shared drawing controller between wall drawing, move and delete modes and between
 * the build, 3D and top-down views, and keeps wall thickness in sync with the unit fields. Each
 * view switch toggles UI groups, measure tools and the camera components on the main camera. It
 * records the previous view in lastCameraMode, sets currentCameraMode, showModel and cameraMode,
 * reapplies thickness and height from the metric or imperial fields, and then redraws the house
 * from linePointContainer. LineWidth holds twice the wall thickness in meters. DrawLine3D uses it
 * to offset wall outlines, and UpdateThicknessField converts it back for display.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Linq;
using DigitalRubyShared;

public partial class DrawLine76 : MonoBehaviour
{
	#region ~~ Drawing Wall

	/// <summary>
	/// Builds the outline of a flat strip from PointA to PointB at height 0.1. The strip is offset
	/// by LineWidth on each side, along the unit perpendicular (-dz, dx)/length, so its full width
	/// is 2*LineWidth. Example: A=(0,0,0), B=(4,0,0), LineWidth 0.2 gives p0=(0,.1,-.2),
	/// p1=(0,.1,.2), p2=(4,.1,.2), p3=(4,.1,-.2). p4..p7 repeat the same four corners, so the list
	/// always has 8 entries. Each call also overwrites the shared fields p0..p7.
	/// </summary>
	List<Vector3> DrawLine3D(Vector3 PointA, Vector3 PointB) {
        // Equal points would make the length zero and the division below would yield NaN offsets,
        // so null is returned instead and callers must handle it.
        if (PointA == PointB)
        {
            return null; //Can't render between two points that are the same
        }
        List<Vector3> verticesList = new List<Vector3>(); //Used to store the vertices for the rectangle
        //Makes the line be 0.1f units off of the ground
        PointA.y = 0.1f;
        PointB.y = 0.1f;
        float xValuesDifference = PointB.x - PointA.x;  //Gets the difference between the x values
        float zValuesDifference = PointB.z - PointA.z;  //Gets the difference between the z values
        // Only x and z feed the length, because both points were already flattened to the same y.
        float hypotinus = Mathf.Sqrt(Mathf.Pow(xValuesDifference, 2) + Mathf.Pow(zValuesDifference, 2)); //Gets the distance between the two points
        //To get vertices
        float zValue = (zValuesDifference * LineWidth) / hypotinus; //gets z length for line thickness
        float xValue = (xValuesDifference * LineWidth) / hypotinus; //gets x length for line thickness
        //Note: These aren't in true order.  This was done out of convience
        Vector3 point0 = new Vector3(PointA.x - zValue, PointA.y, PointA.z + xValue);
        Vector3 point1 = new Vector3(PointA.x + zValue, PointA.y, PointA.z - xValue);
        Vector3 point2 = new Vector3(PointB.x + zValue, PointB.y, PointB.z - xValue);
        Vector3 point3 = new Vector3(PointB.x - zValue, PointB.y, PointB.z + xValue);

        Vector3 point4 = new Vector3(PointA.x - zValue, PointA.y, PointA.z + xValue);
        Vector3 point5 = new Vector3(PointA.x + zValue, PointA.y, PointA.z - xValue);
        Vector3 point6 = new Vector3(PointB.x + zValue, PointB.y, PointB.z - xValue);
        Vector3 point7 = new Vector3(PointB.x - zValue, PointB.y, PointB.z + xValue);

        // The class fields p0..p7 are reassigned here and stay holding the last computed rectangle
        // after the method returns.
        p4 = point5;
        p5 = point4;
        p6 = point7;
        p7 = point6;

        p0 = point1;
        p1 = point0;
        p2 = point3;
        p3 = point2;

        //Add the points
        verticesList.Add(p0);
        verticesList.Add(p1);
        verticesList.Add(p2);
        verticesList.Add(p3);

        verticesList.Add(p4);
        verticesList.Add(p5);
        verticesList.Add(p6);
        verticesList.Add(p7);

		return verticesList;
    }




	/// <summary>
	/// Locks a dragged point onto a horizontal or vertical line through startPoint, whichever axis
	/// the mouse has moved further along. Example: start (0,0,0), mouse (3,0,1): dx 3 beats dz 1,
	/// so the result is (snapped.x, 0, 0). On a tie the else branch keeps startPoint.x. y is always
	/// returned as 0.
	/// </summary>
	Vector3 SetStraightPillarPosition(Vector3 startPoint, Vector3 CurrrentMousePos, Vector3 snappedPos){

		// Both distances compare signed coordinate differences. z is also rounded to 3 decimals, away from
		// zero, before it is compared.
		float snappedDistancx = Mathf.Abs( startPoint.x - CurrrentMousePos.x); 

		snappedDistancx = Mathf.Abs(snappedDistancx);

		float snappedDistancz = (float)Math.Round( startPoint.z, 3, MidpointRounding.AwayFromZero ) - (float)Math.Round( CurrrentMousePos.z, 3, MidpointRounding.AwayFromZero ); 

		snappedDistancz = Mathf.Abs(snappedDistancz);



		Vector3 output = snappedPos;

		// Moving further along x keeps the point on startPoint's z, giving a line parallel to the
		// x axis.
		if(snappedDistancx>snappedDistancz){
			output = new Vector3(snappedPos.x, 0.0f, startPoint.z);
			
		}
		else{
			output = new Vector3(startPoint.x, 0.0f , snappedPos.z);
		}


			return output;
	}
	#endregion



	#region ~~ Mode Activation

	/// <summary>
	/// The three mode setters write the same string to operateMode and operationMode and clear
	/// currentFocusObject, so no object stays selected across a mode change.
	/// </summary>
	public void ActiveWallDraw()
	{		
		operateMode = "drawMode";
		currentFocusObject = string.Empty;
		operationMode = operateMode;
	}

	public void ActiveMoveMode()
	{		
		operateMode = "moveMode";
		currentFocusObject = string.Empty;
		operationMode = operateMode;
	}

	public void ActiveDeleteMode()
	{
		operateMode = "delMode";
		currentFocusObject = string.Empty;
		operationMode = operateMode;
	}

	/// <summary>
	/// Wipes the data through delAllData and closes the confirmation popup. operationMode is
	/// restored from operateMode, so the active tool mode survives the wipe.
	/// </summary>
	public void DeleteAll()
	{
		currentFocusObject = string.Empty;
		delAllData();
		ShowDeleteAllWallsPopup(false);
		operationMode = operateMode;
	}

#endregion

#region ~~ Switch From Build Mode

    /// <summary>
    /// Enters the build (wall drawing) view. It shows the 2D symbols, hides every wall and portable
    /// measure tool along with its lines, arrows and labels, and sets them to NO_EDIT. Only
    /// Camera2D stays enabled. It then reapplies thickness and height from the unit fields and
    /// redraws the plan with draw2DHouse.
    /// </summary>
    public void Switch2D()
    {
		rotatGizmoOffScript.OnGridDown();
		switchCameraScript.Ui2DSymbolGroup.SetActive(true);
		switchCameraScript.Ui3DSymbolGroup.SetActive(false);
		switchCameraScript.UiWalkthroughSymbolGroup.SetActive(false);
		floorSkyboxBase.SetActive(false);

        settingsScript.AnimateLeftPanelOut(1f);
		// lastCameraMode must be captured before currentCameraMode is overwritten with "build"
		// below, because Switch3D checks it to decide whether to reapply wall sizes.
		lastCameraMode = currentCameraMode;

		ApplyMearureDisplaySettingsBuild();


		switchCameraScript.walktroughFpscntr.SetActive(false);

		mousePointer.gridCam.GetComponent<ActivateTools>().ActivateToolFunctions(mousePointer.gridCam.GetComponent<ActivateTools>().pointerButton);


        foreach (WallDistanceMeasureTool mToolO in selectedMeasurePannel.wallMeasureToolList)
        {
			Transform mtoolT=mToolO.transform;
			mtoolT.gameObject.SetActive(false);

			Renderer mToolOrender =mToolO.leftLine;

			mToolOrender.enabled = false;

			mToolO.Left_Arrorw.gameObject.SetActive(false);
			mToolO.Right_Arrorw.gameObject.SetActive(false);

			mToolO.GetComponent<LE_Object>().EditMode = LE_EObjectEditMode.NO_EDIT;

			mToolO.LineMeasurementDisplay.gameObject.SetActive(false);

        }

		foreach (PortablePillarMeasureTool mToolO in selectedMeasurePannel.PortableMeasureToolList)
        {
			Transform mtoolT=mToolO.transform;
			mtoolT.gameObject.SetActive(false);

			Renderer mToolOrender 	= mToolO.leftLine;
			mToolOrender.enabled = false;

			mToolO.left.gameObject.SetActive(false);
			mToolO.right.gameObject.SetActive(false);

			mToolO.GetComponent<LE_Object>().EditMode = LE_EObjectEditMode.NO_EDIT;

			mToolO.LineMeasurementDisplay.gameObject.SetActive(false);

        }



        currentCameraMode = "build";
        clearQiangXianList();

        foreach (GameObject btn in settingsScript.bottombarMenuContent)
        {
            btn.SetActive(true);
        }

        isShowMenu = true;
        showModel = "2D";
        cameraMode = showModel;

        isFromDB = 0;

        currentFocusObject = string.Empty;

        defaultTexture = defaultTexture2D;


		Camera.main.GetComponent<Camera2D>().enabled = true;
		Camera.main.GetComponent<Camera3D2>().enabled = false;
		Camera.main.GetComponent<Camera2DTop>().enabled = false;
		// Height is set low for drawing, but the height update calls below run afterwards with the
		// field values.
		wallHeight = 0.1f; //Temporary change in Wall Height while in Draw Mode.

		if(productInfopannel.measurementUnit=="in"){
			// The metric path uses the Test variant, which only sets LineWidth without moving
			// points; draw2DHouse runs further down anyway.
			UpdateWallThicknessImperial(thicknessInchDropDown.value);
		}else{
			UpdateWallThicknessMetricTest(thicknessField.text);
		}

		if(productInfopannel.measurementUnit=="in"){
			
			UpdateWallHeightImperial(heightInchDropDown.value , heightFieldImperial.text);
				
			
		}else{
			
			UpdateWallHeightMetricTest(heightFieldMetric.text);
			
		}

		hideShowModel (false);

		deleteDefaultLight ();

		draw2DHouse(linePointContainer);
		isShowMenu = true;

		for (int i = 0; i < switchCameraScript.DefaultLeftButtons.Count; i++) {
			switchCameraScript.DefaultLeftButtons [i].SetActive (false);


		}

		// Stacks the build buttons downward from firstButtonPos in steps of 0.75; for example, the
		// third button (i=2) sits 1.5 below the first.
		for (int i = 0; i < switchCameraScript.ModeBuildButtons.Count; i++) {
			switchCameraScript.ModeBuildButtons [i].SetActive (true);
			switchCameraScript.ModeBuildButtons [i].transform.localPosition = new Vector3(switchCameraScript.ModeBuildButtons [i].transform.localPosition.x, switchCameraScript.firstButtonPos.y-(i*0.75f), switchCameraScript.ModeBuildButtons [i].transform.localPosition.z);


		}

		// Wall mask objects exist only for the 3D view, so they are destroyed on entering build;
		// null entries are skipped.
		foreach(GameObject obj in productInfoPanelScript.allMaskedWallObj){
			if(obj!=null){
				Destroy(obj);
			}
		}

		mousePointer.gridCam.GetComponent<ActivateTools>().ActivateToolFunctions(mousePointer.gridCam.GetComponent<ActivateTools>().pointerButton);

		mousePointer.guiCamera.GetComponent<productInfopannel>().SetAboveFloorFreeze();

		mousePointer.gridCam.GetComponent<ActivateTools>().notesController.GetComponent<AddNotesPopup_script>()._NoteListParent.SetActive(true);


		GetComponent<Camera2D>().ZoomScrollFromOtherScript();

		productInfoPanelScript.ShowMeasureSettingPanel(true);


    }

/// <summary>
/// Redraws the design with drawDesignHouse, passing true as its second argument.
/// </summary>
public void ForceDrawDesignHouse(){
	drawDesignHouse(linePointContainer, true);
}


/// <summary>
/// Picks the build-view culling mask with or without the measurement layers, depending on
/// SettingsMenu.dimensionsOn; the 2D variant below does the same with the 2D masks.
/// </summary>
public void ApplyMearureDisplaySettingsBuild(){
			if (SettingsMenu.dimensionsOn) {
			GetComponent<Camera> ().cullingMask = LayerMaskBuild;
			} else {
			GetComponent<Camera> ().cullingMask = LayerMaskNoMeasureBuild;
			}

}

public void ApplyMearureDisplaySettings2D(){
			if (SettingsMenu.dimensionsOn) {
			GetComponent<Camera> ().cullingMask = LayerMask2D;
			} else {
				GetComponent<Camera> ().cullingMask = LayerMaskNoMeasure2D;
			}

}

	/// <summary>
	/// The coroutine's first step runs inside StartCoroutine, so Switch3D executes immediately, and
	/// the realtime wait only follows it.
	/// </summary>
	public void Switchd3DTwice(bool ifWalk = false){

		StartCoroutine(switch3DwithDelay( ifWalk ));

	}

	IEnumerator switch3DwithDelay(bool ifWalk = false){
		// The flag is read and cleared by Switch3D. True means the caller comes from walkthrough,
		// so the grid-down reset of the rotate gizmo is skipped once.
		switchWalk = ifWalk;
		Switch3D ();
	
		yield return new WaitForSecondsRealtime (0.1f);
	}

    /// <summary>
    /// Enters the orbiting 3D view. Room label meshes, orbit reset and UI groups are handled before
    /// the early return, so they run even when the view is already 3D; the rest happens only on a
    /// real change.
    /// </summary>
    void Switch3D()
    {
		GetComponent<Camera3D2> ().Init ();

	
		foreach(GameObject go in allcreatedRoomLabelMesh)
        {
			Destroy (go);
        }
		GetComponent<FingersPanOrbitComponentScript>().enabled = true;
		GetComponent<FingersPanOrbitComponentScript> ().ResetDegrees ();

		allcreatedRoomLabelMesh.Clear ();

		if (!switchWalk) {
			rotatGizmoOffScript.OnGridDown ();
		} else {
			switchWalk = false;
		}
		
		switchCameraScript.Ui3DSymbolGroup.SetActive(true);

		switchCameraScript.Ui2DSymbolGroup.SetActive(false);
		switchCameraScript.UiWalkthroughSymbolGroup.SetActive(false);
		floorSkyboxBase.SetActive(true);

		if (!is3DForWalkthroughMode) {
			switchCameraScript.walktroughFpscntr.SetActive (false);
		}


        if (currentCameraMode == "3D")
            return;
		
		lastCameraMode = currentCameraMode;

		if(lastCameraMode=="2D"){
			// When leaving 2D, the wall components are collected into all2DmodeWalls and every
			// wall material is tinted white.
			all2DmodeWalls.Clear();

			for(int i=0; i<cubeList.Count;i++){

			GameObject tempCubeList = (GameObject)cubeList[i];
			Wall_New wall_movee = tempCubeList.GetComponent<Wall_New>();
			Renderer wall_mat_render=tempCubeList.GetComponent<MeshRenderer>();

			all2DmodeWalls.Add(tempCubeList.GetComponent<Wall_New>());

			for (int j = 0; j < wall_mat_render.sharedMaterials.Length; j++) {
				Material Wall_DefaultMaterial = wall_mat_render.sharedMaterials [j];
				

				
				// sharedMaterials are the material assets themselves, so this colour change
				// reaches every renderer that uses the same material.
				Wall_DefaultMaterial.color = Color.white;

			}

			}


		}


		foreach (GameObject btn in settingsScript.bottombarMenuContent)
        {
            btn.SetActive(false);
        }
			
        
        GetComponent<Camera>().cullingMask = LayerMask3D;
		currentCameraMode = "3D";

		Cursor.visible = true;
		currentCurrsor = null;
		defaultTexture = defaultTexture3D;

		Camera.main.GetComponent<Camera2D>().enabled = false;
		Camera.main.GetComponent<Camera3D2>().enabled = true;
		Camera.main.GetComponent<Camera2DTop>().enabled = false;
		operateMode = string.Empty;
		operationMode = operateMode;
        
		// Wall sizes are reapplied only when coming from build, where the fields may have been
		// edited; imperial height goes through UpdateWallHeightUpdate.
		if( lastCameraMode == "build")
		{

            if( productInfopannel.measurementUnit == "in" )
                UpdateWallThicknessImperial(thicknessInchDropDown.value);
            else
                UpdateWallThicknessMetricTest(thicknessField.text);
            
            
            if( productInfopannel.measurementUnit == "in" )
            {
			     UpdateWallHeightUpdate();
            }
			else
			{
                
                                
			    UpdateWallHeightMetricTest(heightFieldMetric.text);
            }

		}

		
		// The 3D house is built by a coroutine, so it may finish over later frames, after this
		// method returns.
		StartCoroutine (draw3DHouse (linePointContainer));

		print (lastCameraMode);
		showModel = "3D";
		cameraMode = showModel;
		isShowMenu = false;


		for (int i = 0; i < switchCameraScript.DefaultLeftButtons.Count; i++) {
			switchCameraScript.DefaultLeftButtons [i].SetActive (false);
			switchCameraScript.DefaultLeftButtons[i].transform.localPosition = switchCameraScript.DefaultLeftPosList[i];


		}

		for (int i = 0; i < switchCameraScript.Mode3DLeftButtons.Count; i++) {
			switchCameraScript.Mode3DLeftButtons [i].SetActive (true);
			// The button named "TransformTools" keeps its own position; every other 3D button is
			// stacked at 0.75 steps like the build buttons.
			if (switchCameraScript.Mode3DLeftButtons [i].name != "TransformTools") {
				switchCameraScript.Mode3DLeftButtons [i].transform.localPosition = new Vector3(switchCameraScript.Mode3DLeftButtons [i].transform.localPosition.x, switchCameraScript.firstButtonPos.y-(i*0.75f), switchCameraScript.Mode3DLeftButtons [i].transform.localPosition.z);
			}

		}


	foreach(GameObject item in createdragItemsScript.createdObjList)
	{
			item.GetComponent<dragSceneItems>().ResetYPosIn3D();
	}

		mousePointer.gridCam.GetComponent<ActivateTools>().notesController.GetComponent<AddNotesPopup_script>()._NoteListParent.SetActive(false);

		for(int i=0;i<cubeList.Count;i++){
			GameObject c= (GameObject)cubeList[i];
			// Reads wallPointList[0], so every wall in cubeList must have at least one point here.
			print("3D last Ultimate "+ c.GetComponent<Wall_New>().WallName+"     "+ c.GetComponent<Wall_New>().wallPointList[0]);
			

		}

		if (lastCameraMode != "3D") {
		    settingsScript.AnimateLeftPanelIn();
		}

		mousePointer.guiCamera.GetComponent<productInfopannel>().SetAboveFloorFreeze();

		switchCameraScript.switch3dCamOn();

		GetComponent<Camera3D2>().ZoomScroll();

		productInfoPanelScript.ShowMeasureSettingPanel(false);



		// Rooms and ceilings are paired by index, so ceilNewList must hold at least as many
		// entries as roomNewList and in the same order.
		for (int wrl = 0; wrl < roomNewList.Count; wrl++) {

			print(" ## Assigning room to cieling list room name  "+roomNewList [wrl].room_name+"  Ciel Name  "+ceilNewList [wrl].name);
			roomNewList [wrl].myCeiling = ceilNewList [wrl];
			ceilNewList [wrl].myRoom = roomNewList [wrl];

		}

    }



	/// <summary>
	/// After a one second scaled-time wait, replaces each wall's geometry with masks cut around the
	/// products placed on it. The first cubeList entry without Wall_New stops the whole pass, not
	/// just that wall.
	/// </summary>
	IEnumerator CreateMaskLate(){
			yield return new WaitForSeconds (1.0f);

		



			for(int i=0;i<cubeList.Count;i++){

			GameObject tempWallObj=(GameObject)cubeList[i];
			Wall_New wScript=tempWallObj.GetComponent<Wall_New>();

            if(wScript==null){
                break;
            }

            


            GameObject mainWall=wScript.gameObject;

            GameObject mask=null;

		// Masks are chained: each new mask is cut from mainWall, which then becomes that mask, so
		// the next product on the same wall is cut from the previous result.
		for(int k=0;k<wScript.allCreatedProductsOnThisWall.Count;k++){

			if(mask!=null && wScript==mask.GetComponent<Wall_New>()){
				mainWall=mask.gameObject;
			}


			if(wScript.allCreatedProductsOnThisWall[k].gameObject==null && mainWall==null){
				print ("skip  1");
				continue;
			}
			
			
			// Products named "2dItem" and products snapped to "wall_face" get no opening; both
			// skips print the same message.
			if(wScript.allCreatedProductsOnThisWall[k].gameObject.name=="2dItem"){
				
					print ("skip 2 ");
				continue;
			}

			if(wScript.allCreatedProductsOnThisWall[k].snapTo=="wall_face"){
				
					print ("skip 2 ");
				continue;
			}
			
			mask= productInfoPanelScript.CreateWallMask(wScript.allCreatedProductsOnThisWall[k].gameObject, mainWall);

            mainWall = mask;


			mask.AddComponent<Wall_New>();
			Wall_New wallScript=mask.GetComponent<Wall_New>();

			mask.AddComponent<AutoTiling.DynamicTextureTiling>();
			AutoTiling.DynamicTextureTiling textileScript=mask.GetComponent<AutoTiling.DynamicTextureTiling>();

			// The mask keeps a link back to the wall it was cut from.
			wallScript.maksedWallMask = wScript;
			 

			 // 2D masks use face-dependent unwrapping; 3D masks use cube projection with 10x10
			 // tiling on all six faces.
			 if(currentCameraMode=="2D"){
                   textileScript.unwrapMethod = AutoTiling.UnwrapType.FaceDependent;
			 }

               if(currentCameraMode=="3D"){
                   textileScript.unwrapMethod = AutoTiling.UnwrapType.CubeProjection;

                   Vector2 tiling_3D=new Vector2(10,10);

                   textileScript.backScale=tiling_3D;
                   textileScript.frontScale = tiling_3D;
                   textileScript.bottomScale =tiling_3D;
                   textileScript.topScale = tiling_3D;
                   textileScript.leftScale = tiling_3D;
                   textileScript.rightScale = tiling_3D;
			 }

			            

			textileScript.faceUnwrappingNormalTolerance = 0.1f;

			wallScript.thickness=wScript.thickness;
			wallScript.wallMeasureVal=wScript.wallMeasureVal;
			wallScript.isHidden=wScript.isHidden;
			wallScript.WallName=wScript.WallName;
			wallScript.gameObject.tag = tempWallObj.gameObject.tag;

			wallScript.ifTopTextureDefault=wScript.ifTopTextureDefault;

			wallScript.textureItem0s=wScript.textureItem0s;
			wallScript.textureItem1s=wScript.textureItem1s;
			wallScript.textureItem2s=wScript.textureItem2s;
			wallScript.textureItem3s=wScript.textureItem3s;
			wallScript.textureItem4s=wScript.textureItem4s;
			wallScript.textureItem5s=wScript.textureItem5s;

			wallScript.wallPillarPointList=wScript.wallPillarPointList;

			// These indices map the six faces to material slots 0 to 5 in the order top, bottom,
			// back, front, right, left.
			textileScript.topMaterialIndex = 0;
		    textileScript.bottomMaterialIndex = 1;
		    textileScript.backMaterialIndex = 2;
		    textileScript.frontMaterialIndex = 3;
		    textileScript.rightMaterialIndex = 4;
		    textileScript.leftMaterialIndex = 5;

		    // The mask's lists are emptied first, then refilled from the source wall, so they
		    // mirror it without duplicates.
		    wallScript.allCreatedProductsOnThisWall.Clear();
		    wallScript.allWallTextures.Clear();
		    wallScript.allWallMaterials.Clear();
		    wallScript.allWallMaterialColor.Clear();



		    for(int ap=0;ap<wScript.allCreatedProductsOnThisWall.Count;ap++ ){

                wallScript.allCreatedProductsOnThisWall.Add(wScript.allCreatedProductsOnThisWall[ap]);

                // Each product is repointed to the mask, so later snapping refers to the mask
                // instead of the original wall.
                wScript.allCreatedProductsOnThisWall[ap].GetComponent<WallSnapping>().onTheWall=wallScript;

		    }

		   



		    for(int m=0;m<wScript.allWallTextures.Count;m++ ){
				wallScript.allWallTextures.Add(wScript.allWallTextures[m]);
		    }


		    


		    for(int n=0;n<wScript.allWallMaterials.Count;n++ ){
				wallScript.allWallMaterials.Add(wScript.allWallMaterials[n]);
		    }

		    


			for (int p = 0; p < wScript.allWallMaterialColor.Count; p++) {
			wallScript.allWallMaterialColor.Add (wScript.allWallMaterialColor[p]);
			}

			// Clearing before copying avoids duplicate-key exceptions from Add. The copied entries
			// share the same GameObject lists as the source wall.
			wallScript.cartProductsList.Clear();
			
			foreach(KeyValuePair<weltaNor.Product, List<GameObject>> entry in wScript.cartProductsList ){
				wallScript.cartProductsList.Add(entry.Key, entry.Value);


			}

			}
		}
	}

	#endregion

#region ~~ Switch to Top 3D

	/// <summary>
	/// Enters the top-down view: currentCameraMode becomes "2D" with only Camera2DTop enabled, yet
	/// showModel and cameraMode are set to "3D". Measure tools are shown with their lines and
	/// labels. Portable tools keep their end markers hidden, while wall tools show their arrows.
	/// </summary>
	public void SwitchTop3D()
    {
	foreach(GameObject go in allcreatedRoomLabelMesh)
        {
			Destroy (go);
        }

		GetComponent<FingersPanOrbitComponentScript>().enabled = true;
		allcreatedRoomLabelMesh.Clear ();

		rotatGizmoOffScript.OnGridDown ();

		lastCameraMode = currentCameraMode;

		ApplyMearureDisplaySettings2D();

		switchCameraScript.Ui2DSymbolGroup.SetActive(true);

		switchCameraScript.Ui3DSymbolGroup.SetActive(false);
		switchCameraScript.UiWalkthroughSymbolGroup.SetActive(false);
		currentCameraMode = "2D";

		switchCameraScript.walktroughFpscntr.SetActive (false);
		floorSkyboxBase.SetActive(true);
		mousePointer.gridCam.GetComponent<ActivateTools>().ActivateToolFunctions(mousePointer.gridCam.GetComponent<ActivateTools>().pointerButton);
		Cursor.visible = true;
      	currentCurrsor = null;



        foreach (GameObject btn in settingsScript.bottombarMenuContent)
        {
            btn.SetActive(false);
        }
			
				
		defaultTexture = defaultTexture3D;


		Camera.main.GetComponent<Camera2D>().enabled = false;
		Camera.main.GetComponent<Camera3D2>().enabled = false;
		Camera.main.GetComponent<Camera2DTop>().enabled = true;



		foreach (WallDistanceMeasureTool mToolO in selectedMeasurePannel.wallMeasureToolList)
        {
			
			Renderer mToolOrender =mToolO.leftLine;

			mToolOrender.enabled = true;

			Transform mtoolT=mToolO.transform;
			mtoolT.gameObject.SetActive(true);

			mToolO.Left_Arrorw.gameObject.SetActive(true);
			mToolO.Right_Arrorw.gameObject.SetActive(true);


			mToolO.LineMeasurementDisplay.gameObject.SetActive(true);

        }

		foreach (PortablePillarMeasureTool mToolO in selectedMeasurePannel.PortableMeasureToolList)
        {

			Renderer mToolOrender 	= mToolO.leftLine;
			mToolOrender.enabled = true;

			Transform mtoolT=mToolO.transform;
			mtoolT.gameObject.SetActive(true);

			mToolO.left.gameObject.SetActive(false);
			mToolO.right.gameObject.SetActive(false);

			mToolO.LineMeasurementDisplay.gameObject.SetActive(true);

        }

			ApplyMearureDisplaySettings2D();

			operateMode = string.Empty;
		operationMode = operateMode;
		// Unlike Switch3D, sizes are reapplied here regardless of the previous view.
		if (productInfopannel.measurementUnit == "in" )
            {
                UpdateWallThicknessImperial(thicknessInchDropDown.value);
                UpdateWallHeightUpdate();
            }
            else
            {
                UpdateWallThicknessMetricTest(thicknessField.text);
                UpdateWallHeightMetricTest(heightFieldMetric.text);
            }
		// Checks showModel before it is overwritten below, so the house is rebuilt unless the
		// previous model was "manyou".
		if ( !showModel.Equals("manyou") )
		{
			StartCoroutine(draw3DHouse(linePointContainer));
		}
		
		showModel = "3D";
		
		cameraMode = showModel;
		
		
		isShowMenu = false;
		
		
		for (int i = 0; i < switchCameraScript.DefaultLeftButtons.Count; i++) {
			switchCameraScript.DefaultLeftButtons [i].SetActive (false);
			switchCameraScript.DefaultLeftButtons[i].transform.localPosition = switchCameraScript.DefaultLeftPosList[i];


		}




		for (int i = 0; i < switchCameraScript.Mode2DLeftButtons.Count; i++) {
			switchCameraScript.Mode2DLeftButtons [i].SetActive (true);

			if (switchCameraScript.Mode2DLeftButtons [i].name != "TransformTools") {
				switchCameraScript.Mode2DLeftButtons [i].transform.localPosition = new Vector3(switchCameraScript.Mode2DLeftButtons [i].transform.localPosition.x, switchCameraScript.firstButtonPos.y-(i*0.75f), switchCameraScript.Mode2DLeftButtons [i].transform.localPosition.z);
			}

		}


		

		// Masks are destroyed and the list is cleared, so the walls below are shown in their uncut
		// form.
		foreach(GameObject obj in productInfoPanelScript.allMaskedWallObj){
			if(obj!=null){
				Destroy(obj);
			}
		}
		productInfoPanelScript.allMaskedWallObj.Clear();

		for(int i=0;i<cubeList.Count;i++){

			GameObject tempWallObj=(GameObject)cubeList[i];
			 Wall_New wall_move=tempWallObj.GetComponent<Wall_New>();
			Renderer wall_mat_render=tempWallObj.GetComponent<MeshRenderer>();

			 for (int j = 0; j < wall_mat_render.sharedMaterials.Length; j++) {
				Material Wall_DefaultMaterial = wall_mat_render.sharedMaterials [j];
				// Only material slot 0 is whitened, and only when the wall does not use its
				// default top texture; wall visibility follows isHidden.
				if (j == 0) {

					if (!wall_move.ifTopTextureDefault) {
						Wall_DefaultMaterial.color = Color.white;
					}
				}
			}

			    if(! wall_move.isHidden)
                {
                    tempWallObj.gameObject.SetActive(true);
                }
		 }


		foreach(GameObject item in createdragItemsScript.createdObjList)
{
	item.GetComponent<dragSceneItems>().ResetYPosIn2D();
}



		switchCameraScript.switch3dCamOff();

		settingsScript.AnimateLeftPanelIn();

		mousePointer.guiCamera.GetComponent<productInfopannel>().SetAboveFloorFreeze();
		
		mousePointer.gridCam.GetComponent<ActivateTools>().notesController.GetComponent<AddNotesPopup_script>()._NoteListParent.SetActive(true);
		
		GetComponent<Camera2DTop>()	.ZoomScroll ();

		productInfoPanelScript.ShowMeasureSettingPanel(false);

		// Label visibility follows SettingsMenu.roomsLabelOn. GetChild(0) requires each label to
		// have at least one child.
		foreach(Room_New roomScript in Camera.main.GetComponent<DrawLine76>().roomNewList){
			if(roomScript!=null){
				if(roomScript.labelTextMesh!=null){



					roomScript.labelTextMesh.GetComponent<Renderer>().enabled = SettingsMenu.roomsLabelOn;
					if(roomScript.labelTextMesh.transform.transform.GetChild(0).transform.gameObject!=null){
						roomScript.labelTextMesh.transform.transform.GetChild(0).transform.gameObject.SetActive(SettingsMenu.roomsLabelOn);
					}



				}
			}
		}

		print("3d Count  "+roomNewList.Count);

    }

	void LoadAllFloor(){
	}

	#endregion

	#region ~~ Wall Measure Value

	/// <summary>
	/// Rebuilds LineWidth from the imperial dropdowns: whole inches plus a fraction such as "1/2".
	/// Example: "4" and "1/2" give 4.5 in / 39.37 = 0.1143 m, so LineWidth = 0.2286. The argument
	/// is overwritten by the dropdown value. moveHousePoint runs whether or not the unit is "in".
	/// </summary>
	public void UpdateWallThicknessImperial(int val)
    {
		if(productInfopannel.measurementUnit =="in"){
       	 val = thicknessInchDropDown.value;
       	 float floatVal = val * 1f;

		

       	 // A failed parse sets floatVal to 0, replacing the integer fallback set above.
       	 float.TryParse(thicknessInchDropDown.options[thicknessInchDropDown.value].text, out floatVal);

			string fractionVal=expandedThicknessInchDropdown.options[expandedThicknessInchDropdown.value].text;

			string[] splitfractionVal=fractionVal.Split('/');

			print("split   "+splitfractionVal.Length);

			float num=1;
			float den=1;

			// An option without a slash adds no fraction (0/1).
			if(splitfractionVal.Length>1){
				float.TryParse(splitfractionVal[0], out num);
				float.TryParse(splitfractionVal[1], out den);
			}else{
				num=0;
				den=1;
			}



			float fract=(num/den);
		
			float result=floatVal+fract;



			float val2 = (result) / 39.37f; // Converting into meters.
        LineWidth = (val2) * 2;
		}
		moveHousePoint(linePointContainer);

    }
    /// <summary>
    /// Parses the thickness field as millimetres, for example "110" gives 0.11 m and LineWidth
    /// 0.22, then moves the house points. A failed parse yields 0. The Test variant below does the
    /// same without moving points.
    /// </summary>
    public void UpdateWallThicknessMetric(string thickNessVal)
    {
        thickNessVal = thicknessField.text;
        float val;
        float.TryParse(thickNessVal, out val);

        float val2 = val / 1000f; // Converting into meters
        LineWidth = val2 * 2;
		moveHousePoint(linePointContainer);
    }

	public void UpdateWallThicknessMetricTest(string thickNessVal)
    {
		
        thickNessVal = thicknessField.text;
        float val;
        float.TryParse(thickNessVal, out val);

        float val2 = val / 1000f; // Converting into meters
        LineWidth = val2 * 2;
		
    }

	/// <summary>
	/// Fills the unit controls from the current LineWidth. Half of LineWidth is the thickness,
	/// shown in inches rounded to 3 decimals or in whole millimetres. The imperial branch then
	/// feeds the dropdown choice back through UpdateWallThicknessImperial, so LineWidth is snapped
	/// to the nearest listed size.
	/// </summary>
	public void UpdateThicknessField(){
		if(productInfopannel.measurementUnit =="in"){

			thicknessInchDropDown.gameObject.SetActive(true);
			thicknessField.gameObject.SetActive(false);
			expandedThicknessInchDropdown.gameObject.SetActive(true);

			double temp=System.Math.Round(((LineWidth/2 ) * 39.37f) ,3); // convert back to inch.
			int IntToSet=0;


			double value=temp;

			// A one-part result is treated as whole inches, two parts as a bare fraction with 0
			// whole inches, and three parts as whole inches plus a fraction.
			List<string> fractionarray= ToFraction64(value);

			if(fractionarray.Count==1){
				int.TryParse(fractionarray[0],out IntToSet);
				expandedThicknessInchDropdown.value=0;

			}else if(fractionarray.Count==2){
				
				IntToSet=0;
				string temp1=fractionarray[0]+"/"+fractionarray[1];
				// The fraction is matched by exact option text; if none matches, the dropdown
				// keeps its previous value, and if several match, the last one wins.
				for(int i=0; i<expandedThicknessInchDropdown.options.Count;i++){
					if(temp1==expandedThicknessInchDropdown.options[i].text){
						expandedThicknessInchDropdown.value=i;
					}
				}

			}else if(fractionarray.Count==3){
				IntToSet=0;
				int.TryParse(fractionarray[0],out IntToSet);
				string temp1=fractionarray[1]+"/"+fractionarray[2];

				
				for(int i=0; i<expandedThicknessInchDropdown.options.Count;i++){
					
					if(temp1==expandedThicknessInchDropdown.options[i].text){
						expandedThicknessInchDropdown.value=i;
					}
				}
			}

		thicknessInchDropDown.value = IntToSet;
			wallThicknessImperial = (float)temp;
			UpdateWallThicknessImperial(thicknessInchDropDown.value);


		}else{

			thicknessInchDropDown.gameObject.SetActive(false);
			thicknessField.gameObject.SetActive(true);
			expandedThicknessInchDropdown.gameObject.SetActive(false);

			// Example: LineWidth 0.22 is shown as "110 mm", while WallThicknesMetric keeps the
			// unrounded value.
			float tf=(float)System.Math.Round((LineWidth / 2 * 1000f ),0);
			thicknessField.text = tf + " mm"; 


			WallThicknesMetric = ((LineWidth / 2) * 1000f); // convert back millimetre.

		}



	}

	/// <summary>
	/// Applies imperial height from the inch dropdown and the imperial text field.
	/// </summary>
	public void UpdateWallHeightUpdate()
    {
		print("Update height ");
		UpdateWallHeightImperial(heightInchDropDown.value , heightFieldImperial.text);
	}
    #endregion

}
