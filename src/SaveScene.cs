/*
 * Captures the live floor-plan scene into a SaveXML.Save object graph, serializes it to XML and
 * posts it to a web API together with the shopping cart. StoreAllObjects replaces currentScene
 * with a fresh Save and fills it in a fixed order: settings, static tool state, the drawn point
 * list, new-style walls, rooms, free-standing products, openings, measuring lines, notes,
 * annotations, backscan, print fields, and then new-style floors, ceilings and rooms. GenerateXML
 * turns currentScene into the static xmlText and starts either SaveApi or SaveAsApi. Wall isParsed
 * flags are shared state: they are reset before a walk and set as each wall is written, so a wall
 * reached again is recorded by name only with alreadyAdded true. The popup methods choose between
 * overwrite and save-as from a pair of toggles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System.Xml.Serialization;
using System.IO;


public class SaveScene : MonoBehaviour
{
	/// <summary>
	/// Last serialized scene XML, overwritten by every GenerateXML call and read by SaveApi and
	/// SaveAsApi when they build their forms; being static, it is shared by all SaveScene
	/// instances.
	/// </summary>
	public static string xmlText = string.Empty;

	/// <summary>
	/// The graph being built for the current save. StoreAllObjects replaces it before any Store
	/// method runs, so calling a Store method or GenerateXML before the first StoreAllObjects finds
	/// it null.
	/// </summary>
	SaveXML.Save currentScene;

	/// <summary>
	/// Supplies createdObjList, the set of placed products that StoreOuterProducts walks.
	/// </summary>
	public createDragetitems dragItemsController;

	/// <summary>
	/// The two toggles are kept mutually exclusive by SelectSaveToggle; SaveFromPopup reads only
	/// saveButtonToggle.IsOn to choose overwrite (on) or save-as (off).
	/// </summary>
	public tk2dUIToggleButton saveButtonToggle;
	public tk2dUIToggleButton saveButtonAsToggle;
	/// <summary>
	/// Holds the title used for save-as; it is disabled while the plain save toggle is selected.
	/// </summary>
	public tk2dUITextInput1 planNameTextField;
	public GameObject saveAsPopupGo;
	/// <summary>
	/// Its renderer is shown over the name field while that field is disabled.
	/// </summary>
	public tk2dClippedSprite disabledTextSprite;
	/// <summary>
	/// Carries the mainToolFunctions whose last sprite is reset when the save popup closes.
	/// </summary>
	public GameObject toolScriptGO;

	/// <summary>
	/// Builds a new SaveSettings on each call, so nothing from an earlier save survives. Every flag
	/// is read from SettingsMenu statics; only the zoom scroll value comes from the cameraZoom
	/// component on the grid camera.
	/// </summary>
	public void StoreSettings ()
	{
		currentScene.settings = new SaveXML.SaveSettings ();
		currentScene.settings.dimensionsOn = SettingsMenu.dimensionsOn;
		currentScene.settings.roomsLabelOn = SettingsMenu.roomsLabelOn;
		currentScene.settings.roomsLock = SettingsMenu.roomsLock;
		currentScene.settings.screenIconsOn = SettingsMenu.screenIconsOn;
		currentScene.settings.gridViewOn = SettingsMenu.gridViewOn;
		currentScene.settings.unitInch = SettingsMenu.unitInch;
		currentScene.settings.unitSnap = SettingsMenu.unitSnap;
		currentScene.settings.measureLineSnapOn = SettingsMenu.measureLineSnapOn;
		currentScene.settings.printPillarOn = SettingsMenu.printPillarOn;
		currentScene.settings.cameraZoomScrollValue = mousePointer.gridCam.GetComponent<cameraZoom> ().camraZoomScroll.Value;
	}
		
	/// <summary>
	/// Snapshots static state of the drawing tools into separate sub-objects of currentScene. Room
	/// and pillar collections are written as names rather than objects, so a loader must resolve
	/// them by room_name or pillar key. Each name list keeps the enumeration order of its source
	/// collection, and a room listed twice in a source yields its name twice.
	/// </summary>
	public void StoreStatics ()
	{
		SaveXML.SaveWallStatics saveWallStatics = new SaveXML.SaveWallStatics ();
		saveWallStatics.posY = Wall.posY;
		currentScene.wallStatics = saveWallStatics;

		SaveXML.SaveRoomStatics saveRoomStatics = new SaveXML.SaveRoomStatics ();
		saveRoomStatics.createRoomOnOff = Room.CreateRoomOnOff;
		saveRoomStatics.pillarJustCreated = Room.PillarJustCreated;
		currentScene.roomStatics = saveRoomStatics;

		SaveXML.SaveDetectWallStatics saveDetectWallStatics = new SaveXML.SaveDetectWallStatics ();
		saveDetectWallStatics.wallopeningtool = DetectWallCollision.wallopeningtool;
		saveDetectWallStatics.wallsplittool = DetectWallCollision.wallsplittool;
		currentScene.detectStatics = saveDetectWallStatics;

		SaveXML.SaveCreateWallPillarStatics saveCreateWallPillarStatics = new SaveXML.SaveCreateWallPillarStatics ();
		saveCreateWallPillarStatics.pillarCnt = CreateWallPillar.pillarCnt;
		saveCreateWallPillarStatics.snapOnOff = CreateWallPillar.snapOnOff;
		saveCreateWallPillarStatics.roomCnt = CreateWallPillar.roomCnt;
		saveCreateWallPillarStatics.wallCnt = CreateWallPillar.wallCnt;

		// Every list is rebuilt from empty, so the saved lists mirror the statics exactly at save
		// time.
		saveCreateWallPillarStatics.deletedRooms = new List<string> ();
		foreach (Room r in CreateWallPillar.DeletedRooms)
			saveCreateWallPillarStatics.deletedRooms.Add (r.room_name);

		saveCreateWallPillarStatics.openRooms = new List<string> ();
		foreach (Room r in CreateWallPillar.OpenRooms)
			saveCreateWallPillarStatics.openRooms.Add (r.room_name);

		saveCreateWallPillarStatics.pillarsMaster = new List<string> ();
		// PillarsMaster is a dictionary; only its keys are kept, the Pillar values are not written
		// here.
		foreach (KeyValuePair<string, Pillar> p in CreateWallPillar.PillarsMaster)
			saveCreateWallPillarStatics.pillarsMaster.Add (p.Key);

		saveCreateWallPillarStatics.rooms = new List<string> ();
		foreach (Room r in CreateWallPillar.Rooms)
			saveCreateWallPillarStatics.rooms.Add (r.room_name);

		saveCreateWallPillarStatics.roomsMaster = new List<string> ();
		foreach (Room r in CreateWallPillar.RoomsMaster)
			saveCreateWallPillarStatics.roomsMaster.Add (r.room_name);

		currentScene.createWPStatics = saveCreateWallPillarStatics;

		SaveXML.SaveProductInfoPannelStatics saveProductInfoPannelStatics = new SaveXML.SaveProductInfoPannelStatics ();
		saveProductInfoPannelStatics.measurementUnit = productInfopannel.measurementUnit;
		currentScene.productInfoPannelStatics = saveProductInfoPannelStatics;

		SaveXML.SaveWallOpeningStatics saveWallOpeningStatics = new SaveXML.SaveWallOpeningStatics ();
		saveWallOpeningStatics.openingCnt = WallOpeningTool.openingCnt;
		saveWallOpeningStatics.openingEndCnt = WallOpeningTool.openingEndCnt;
		currentScene.wallOpeningStatics = saveWallOpeningStatics;

		SaveXML.SaveMeasureLineStatics saveMeasureLineStatics = new SaveXML.SaveMeasureLineStatics ();
		saveMeasureLineStatics.lineCnt = MeasuringTool.lineCnt;
		saveMeasureLineStatics.lineEndCnt = MeasuringTool.lineEndCnt;
		currentScene.measureLineStatics = saveMeasureLineStatics;
	}

	/// <summary>
	/// Assembles one SaveRoom by running the room steps in a set order. StoreWalls marks each wall
	/// it fully writes as parsed, which decides what later rooms sharing that wall record. Room
	/// products go through StoreCartProducts, so texture items are left out.
	/// </summary>
	public SaveXML.SaveRoom StoreCurrentRoom (Room r)
	{
		SaveXML.SaveRoom saveR = new SaveXML.SaveRoom ();

		StoreRoomDetails (r, ref saveR);
		StorePillars (r, ref saveR);
		StoreWalls (r, ref saveR);
		StoreLabel (r, ref saveR);
		ConfigStatics.PrintIt ("save","-----room products list-----");
		saveR.cartProductsList = StoreCartProducts (r, r.cartProductsList);
		StoreFloor (r, ref saveR);
		StoreCeiling (r, ref saveR);
		return saveR;
	}

	/// <summary>
	/// isClosed is derived from whether the room has a floor object, not copied from a flag.
	/// liesinRoom holds the containing room's name, or an empty string when there is none, so the
	/// field is never null.
	/// </summary>
	public void StoreRoomDetails (Room r, ref SaveXML.SaveRoom saveR)
	{
		if (r.floor != null) {
			saveR.isClosed = true;
		} else {
			saveR.isClosed = false;
		}
		saveR.isConnectedRoom = r.isConnectedRoom;
		saveR.isJustSplitted = r.isJustSplitted;
		saveR.isMoved = r.isMoved;
		saveR.isParsed = r.isParsed;
		saveR.liesCompletelyInside = r.liesCompletelyInside;
		saveR.liesinRoom = string.Empty;
		if (r.liesinRoom != null) {
			saveR.liesinRoom = r.liesinRoom.room_name;
		}
		saveR.PARENT_ROOM = r.PARENT_ROOM;
		saveR.room_label = r.room_label;
		ConfigStatics.PrintIt ("save","room_label : " + r.room_label + " , name  :  "+r.room_name);
		saveR.showLabel = r.showLabel;
		saveR.showDimension = r.showDimension;
		saveR.room_name = r.room_name;
	}

	/// <summary>
	/// Converts Room_New objects into local save records, one per input in the same order. The
	/// label position is copied component by component into a new SaveVector3; a null savedPoint
	/// list gives an empty mysavedPoint rather than null.
	/// </summary>
	public List<SaveXML.SaveRoomNewLocal> SaveRoomsNew(List<Room_New> inComingRooms){

		List<SaveXML.SaveRoomNewLocal> savedRooms = new List<SaveXML.SaveRoomNewLocal> ();

		foreach (Room_New r in inComingRooms) {
			
			SaveXML.SaveRoomNewLocal myNewRoom = new SaveXML.SaveRoomNewLocal ();
			myNewRoom.savedLabelPos = new SaveXML.SaveVector3 ();
			myNewRoom.mysavedPoint = new List<Vector3> ();
			
			myNewRoom.isParsed = r.isParsed;
			myNewRoom.room_label = r.room_label;
			myNewRoom.showLabel = r.showLabel;
			myNewRoom.showDimension = r.showDimension;
			myNewRoom.showRoomCeiling = r.ShowRoomCiling;
			myNewRoom.room_name = r.room_name;
			myNewRoom.roomlabelObject = r.labelTextMesh;
			myNewRoom.savedLabelPos.x = r.savedlabelpos.x;
			myNewRoom.savedLabelPos.y = r.savedlabelpos.y;
			myNewRoom.savedLabelPos.z = r.savedlabelpos.z;
			if (r.savedPoint != null) {
				foreach (Vector3 i in r.savedPoint) {
					myNewRoom.mysavedPoint.Add (i);
				}
			}
			savedRooms.Add (myNewRoom);
		}


 return savedRooms;

	}

	/// <summary>
	/// Writes one SavePillar per pillar. Linked rooms and walls are stored by name, and the
	/// transform goes through GetSaveTransform, so position is in world space while rotation and
	/// scale are local.
	/// </summary>
	public void StorePillars (Room r, ref SaveXML.SaveRoom saveR)
	{
		saveR.pillars = new List<SaveXML.SavePillar> ();
		foreach (Pillar p in r.pillars) {
			SaveXML.SavePillar myPillar = new SaveXML.SavePillar ();
			myPillar.islocked = p.islocked;
			myPillar.isSnapped = p.isSnapped;
			myPillar.pillar_name = p.PillarName;
			myPillar.rooms = new List<string> ();
			foreach (Room r1 in p.rooms) {
				myPillar.rooms.Add (r1.room_name);
			}
			myPillar.wallObj = new List<string> ();
			foreach (Wall w in p.wallObj) {
				myPillar.wallObj.Add (w.WallName);
			}
			myPillar.transform = GetSaveTransform (p.transform);

			saveR.pillars.Add (myPillar);
		}
	}

	/// <summary>
	/// The first room to reach a wall writes all of its data and sets w.isParsed; any later room
	/// sharing that wall writes only the name with alreadyAdded true. For example, if rooms A and B
	/// share wall W and A is saved first, A's entry for W is complete and B's entry is just the
	/// name. This relies on StoreRooms clearing the flags first.
	/// </summary>
	void StoreWalls (Room r, ref SaveXML.SaveRoom saveR)
	{
		saveR.walls = new List<SaveXML.SaveWall> ();
		foreach (Wall w in r.walls) {
			
			SaveXML.SaveWall myWall = new SaveXML.SaveWall ();
			myWall.wall_name = w.WallName;

			if (w.isParsed) {
				myWall.alreadyAdded = true;
			} else {
				w.isParsed = true;
				myWall.alreadyAdded = false;

				myWall.islocked = w.islocked;
				myWall.isMovable = w.isMovable;
				myWall.isHidden = w.isHidden;
				myWall.innerthickness = w.innerthickness;
				myWall.outerthickness = w.outerthickness;

				// Cube and texture positions use Transform.position, so they are world
				// coordinates.
				myWall.frontCubePosition = new SaveXML.SaveVector3 (w.FrontCube.position.x, w.FrontCube.position.y, w.FrontCube.position.z);
				myWall.backCubePosition = new SaveXML.SaveVector3 (w.BackCube.position.x, w.BackCube.position.y, w.BackCube.position.z);
				myWall.frontTexturePosition = new SaveXML.SaveVector3 (w.frontTexture.position.x, w.frontTexture.position.y, w.frontTexture.position.z);
				myWall.backTexturePosition = new SaveXML.SaveVector3 (w.backTexture.position.x, w.backTexture.position.y, w.backTexture.position.z);

				// Products are collected from five dictionaries: the wall's own and one on each of
				// the front and back cube and texture objects. All go through StoreCartProducts,
				// which drops texture items.
				myWall.centerLineProducts = StoreCartProducts (r, w.cartProductsList);
				myWall.frontCubeProducts = StoreCartProducts (r, w.FrontCube.GetComponent<DetectInnerOuterCollision> ().cartProductsList);
				myWall.frontTextureProducts = StoreCartProducts (r, w.frontTexture.GetComponent<DetectInnerOuterCollision> ().cartProductsList);
				myWall.backCubeProducts = StoreCartProducts (r, w.BackCube.GetComponent<DetectInnerOuterCollision> ().cartProductsList);
				myWall.backTextureProducts = StoreCartProducts (r, w.backTexture.GetComponent<DetectInnerOuterCollision> ().cartProductsList);

				// Scale and position come from MainWall's local values, unlike the world positions
				// of the cubes above.
				myWall.scale = new SaveXML.SaveVector3 (w.MainWall.localScale.x, w.MainWall.localScale.y, w.MainWall.localScale.z);
				myWall.position = new SaveXML.SaveVector3 (w.MainWall.localPosition.x, w.MainWall.localPosition.y, w.MainWall.localPosition.z);
			
				// Face materials are saved only as product ids, and only when set; otherwise the
				// fields stay at their defaults.
				if (w.frontProduct != null) {
					myWall.frontTextureMat = new SaveXML.SaveProduct ();
					myWall.frontTextureMat.id = w.frontProduct.id;
				}
				if (w.backProduct != null) {
					myWall.backTextureMat = new SaveXML.SaveProduct ();
					myWall.backTextureMat.id = w.backProduct.id;
				}
			}

			saveR.walls.Add (myWall);
		}
	}

	/// <summary>
	/// Builds local records for Wall_New walls, one per input in order. Unlike StoreWallsNewSave,
	/// it stores references to live objects: GameObjects, Textures, Materials and the cart's
	/// product lists. It sets isParsed on every wall it visits and always writes alreadyAdded as
	/// false.
	/// </summary>
	public List<SaveXML.SaveWallNewLocal> StoreWallsNew(List<Wall_New> inWalls){

		List<SaveXML.SaveWallNewLocal> allWalls = new List<SaveXML.SaveWallNewLocal> ();

		foreach (Wall_New w in inWalls) {

			SaveXML.SaveWallNewLocal myWall = new SaveXML.SaveWallNewLocal ();
			// The record is freshly created, so these checks only matter when SaveWallNewLocal
			// does not already initialize the lists.
			if (myWall.allProductsOnWall == null) {
				myWall.allProductsOnWall = new List<GameObject> ();
			}
			if (myWall.saveAllWallTextures == null) {
				myWall.saveAllWallTextures = new List<Texture> ();
			}
			if (myWall.saveAllWallMaterials == null) {
				myWall.saveAllWallMaterials = new List<Material> ();
			}
			if (myWall.saveAllWallMaterialsColors == null) {
				myWall.saveAllWallMaterialsColors = new List<Color> ();
			}
			if (myWall.wallPointList == null) {
				myWall.wallPointList = new List<Vector3> ();
			}
			if (myWall.wallPillarPointList == null) {
				myWall.wallPillarPointList = new List<Vector3> ();
			}
			if (myWall.wallCartProducts == null) {
				myWall.wallCartProducts = new Dictionary<weltaNor.Product, List<GameObject>> ();
			}

			myWall.wall_name = w.WallName;
				
				w.isParsed = true;
				myWall.alreadyAdded = false;

				myWall.islocked = w.islocked;
				myWall.isMovable = w.isMovable;
				myWall.isHidden = w.isHidden;
				myWall.isDefaultTopTexture = w.ifTopTextureDefault;
				myWall.thickness = w.thickness;
			myWall.wallMeasureVal = w.wallMeasureVal;


				myWall.saveAllWallTextures.Clear ();
				foreach (Texture c in w.allWallTextures) {
					myWall.saveAllWallTextures.Add (c);
				}
				foreach (Material c in w.allWallMaterials) {
					myWall.saveAllWallMaterials.Add (c);
				}
				foreach (Color c in w.allWallMaterialColor) {
					myWall.saveAllWallMaterialsColors.Add (c);
				}

				myWall.wallCartProducts.Clear ();
				// cartlist.Value is a List, a reference type, so the saved dictionary shares the
				// wall's own product lists instead of holding copies.
				foreach (KeyValuePair<weltaNor.Product, List<GameObject>> cartlist in w.cartProductsList) {
					myWall.wallCartProducts.Add (cartlist.Key, cartlist.Value);
				}
				foreach (Vector3 v in w.wallPointList) {
					myWall.wallPointList.Add (v);
				}
				foreach (Vector3 v in w.wallPillarPointList) {
					myWall.wallPillarPointList.Add (v);
				}


				myWall.scale = new SaveXML.SaveVector3 (w.transform.localScale.x, w.transform.localScale.y, w.transform.localScale.z); 
				myWall.position = new SaveXML.SaveVector3 (w.transform.localPosition.x, w.transform.localPosition.y, w.transform.localPosition.z);

				if (w.frontProduct != null) {
					myWall.frontTextureMat = new SaveXML.SaveProduct ();
					myWall.frontTextureMat.id = w.frontProduct.id;
				}
				if (w.backProduct != null) {
					myWall.backTextureMat = new SaveXML.SaveProduct ();
					myWall.backTextureMat.id = w.backProduct.id;
				}

				// Each created product on the wall is recorded by its GameObject.
				for (int i = 0; i < w.allCreatedProductsOnThisWall.Count; i++) {

					myWall.allProductsOnWall.Add (w.allCreatedProductsOnThisWall [i].gameObject);

				}

				// Texture slots 0 to 5 are assigned only when set, so unused slots keep their
				// default values.
				if (w.textureItem0s != null) {

					myWall.wallTexture0S = w.textureItem0s;
					myWall.wallTexture0S.id = w.textureItem0s.id;

				}
				if (w.textureItem1s != null) {
					
					myWall.wallTexture1S = w.textureItem1s;
					myWall.wallTexture1S.id = w.textureItem1s.id;

				}
				if (w.textureItem2s != null) {
					
					myWall.wallTexture2S = w.textureItem2s;
					myWall.wallTexture2S.id = w.textureItem2s.id;

				}
				if (w.textureItem3s != null) {
					
					myWall.wallTexture3S = w.textureItem3s;
					myWall.wallTexture3S.id = w.textureItem3s.id;

				}
				if (w.textureItem4s != null) {
					
					myWall.wallTexture4S = w.textureItem4s;
					myWall.wallTexture4S.id = w.textureItem4s.id;

				}
				if (w.textureItem5s != null) {
					
					myWall.wallTexture5S = w.textureItem5s;
					myWall.wallTexture5S.id = w.textureItem5s.id;

				}
			

				allWalls.Add (myWall);


		}
		return allWalls;
	}

	/// <summary>
	/// Returns a new dictionary with the same capacity hint and key comparer. Keys are shared, but
	/// each value is replaced by the result of its Clone call. An empty input gives an empty
	/// dictionary, and a null value throws when Clone is called on it.
	/// </summary>
	public static Dictionary<TKey, TValue> CloneDictionaryCloningValues<TKey, TValue>(Dictionary<TKey, TValue> original) where TValue : ICloneable
	{
		Dictionary<TKey, TValue> ret = new Dictionary<TKey, TValue>(original.Count,
			original.Comparer);
		foreach (KeyValuePair<TKey, TValue> entry in original)
		{
			ret.Add(entry.Key, (TValue)entry.Value.Clone());
		}
		return ret;
	}

	/// <summary>
	/// Builds one SaveWallNewGlobal per Wall_New found through DrawLine76.cubeList on the global
	/// camera. It stores product ids, texture slot ids with their face index, colours, and
	/// geometry. If the list is empty it returns early, leaving allSavedWall as an empty list
	/// rather than null.
	/// </summary>
	public void StoreWallsNewSave(){
		currentScene.allSavedWall = new List<SaveXML.SaveWallNewGlobal> ();

		List<Wall_New> myWallNewList = new List<Wall_New> ();

		for (int i = 0; i < mousePointer.newGlobalCam.GetComponent<DrawLine76> ().cubeList.Count; i++) {
			// Each cubeList entry is cast to GameObject; an entry of another type throws
			// InvalidCastException.
			GameObject myo = (GameObject)mousePointer.newGlobalCam.GetComponent<DrawLine76> ().cubeList [i];
			myWallNewList.Add (myo.GetComponent<Wall_New> ());
		}

		if (myWallNewList.Count < 1) {
			return;
		}
		// Each wall is in cubeList once; the flag left by StoreWallsNew or an earlier save must not skip it.
		foreach (Wall_New w in myWallNewList) w.isParsed = false;

		foreach (Wall_New w in myWallNewList) {


			SaveXML.SaveWallNewGlobal saveW = new SaveXML.SaveWallNewGlobal ();
			// Centre-line products are gathered before the isParsed check, so every entry carries
			// them, including one marked alreadyAdded.
			saveW.centerLineProducts = StoreCartProductsNew (w, w.cartProductsList);
			if (saveW.saveAllWallMaterialsColors == null) {
				saveW.saveAllWallMaterialsColors = new List<Color> ();
			}

			print(" saveW.centerLineProducts.Count  " +saveW.centerLineProducts.Count) ;
			foreach(SaveXML.SaveCartProducts sp in saveW.centerLineProducts) {
				print (sp.product.id);
				print ("GO  " + sp.gameobjects.Count);
			}

			foreach (Color c in w.allWallMaterialColor) {
				saveW.saveAllWallMaterialsColors.Add (c);
			}

			// Only the texture product id is kept for each slot, with faceIndex recording which of
			// the six slots (0 to 5) it came from so the loader can put it back on the same face.
			if (w.textureItem0s != null) {

				saveW.wallTexture0S = new SaveXML.SaveCartProducts();
				saveW.wallTexture0S.product = new SaveXML.SaveProduct ();
				saveW.wallTexture0S.product.id = w.textureItem0s.id;
				saveW.wallTexture0S.product.faceIndex = 0;

				print ("Added  " + w.textureItem0s.id);

			}
			if (w.textureItem1s != null) {
				saveW.wallTexture1S = new SaveXML.SaveCartProducts();
				saveW.wallTexture1S.product = new SaveXML.SaveProduct ();
				saveW.wallTexture1S.product.id = w.textureItem1s.id;
				saveW.wallTexture1S.product.faceIndex = 1;
				print ("Added  " + w.textureItem1s.id);
			}
			if (w.textureItem2s != null) {

				saveW.wallTexture2S = new SaveXML.SaveCartProducts();
				saveW.wallTexture2S.product = new SaveXML.SaveProduct ();
				saveW.wallTexture2S.product.id = w.textureItem2s.id;
				saveW.wallTexture2S.product.faceIndex = 2;
				print ("Added  " + w.textureItem2s.id);
			}
			if (w.textureItem3s != null) {

				saveW.wallTexture3S = new SaveXML.SaveCartProducts();
				saveW.wallTexture3S.product = new SaveXML.SaveProduct ();
				saveW.wallTexture3S.product.id = w.textureItem3s.id;
				 print ("Added  " + w.textureItem3s.id);
				saveW.wallTexture3S.product.faceIndex = 3;
			}
			if (w.textureItem4s != null) {

				saveW.wallTexture4S = new SaveXML.SaveCartProducts();
				saveW.wallTexture4S.product = new SaveXML.SaveProduct ();
				saveW.wallTexture4S.product.id = w.textureItem4s.id;
				 print ("Added  " + w.textureItem4s.id);
				saveW.wallTexture4S.product.faceIndex = 4;
			}
			if (w.textureItem5s != null) {

				saveW.wallTexture5S = new SaveXML.SaveCartProducts();
				saveW.wallTexture5S.product = new SaveXML.SaveProduct ();
				saveW.wallTexture5S.product.id = w.textureItem5s.id;
				saveW.wallTexture5S.product.faceIndex = 5;
				print ("Added  " + w.textureItem5s.id);
			}
			

			if (saveW.allProductsOnWall == null) {
				saveW.allProductsOnWall = new List<SaveXML.SaveDragSceneItems> ();
			}
			if (saveW.frontTextureProducts == null) {
				saveW.frontTextureProducts = new List<SaveXML.SaveCartProducts> ();
			}
			if (saveW.wallPillarPointList == null) {
				saveW.wallPillarPointList = new List<Vector3> ();
			}



			saveW.wall_name = w.WallName;

			// Because of the reset above, this branch is taken only if the same Wall_New appears
			// again later in cubeList.
			if (w.isParsed) {
				saveW.alreadyAdded = true;
			} else {
				w.isParsed = true;
				saveW.alreadyAdded = false;

				saveW.islocked = w.islocked;
				saveW.isMovable = w.isMovable;
				saveW.isHidden = w.isHidden;
				saveW.isDefaultTopTexture = w.ifTopTextureDefault;
				saveW.thickness = w.thickness;
				saveW.wallMeasureVal = w.wallMeasureVal;

				saveW.frontTextureProducts.Clear ();

				// The list is replaced by the result built from textureProductList;
				// StoreCartProductsNew still skips entries whose itemType is "texture".
				saveW.frontTextureProducts = StoreCartProductsNew (w,w.textureProductList);

				// Wall geometry is saved from local scale and position, not world values.
				saveW.scale = new SaveXML.SaveVector3 (w.transform.localScale.x, w.transform.localScale.y, w.transform.localScale.z); 
				saveW.position = new SaveXML.SaveVector3 (w.transform.localPosition.x, w.transform.localPosition.y, w.transform.localPosition.z);

				if (w.frontProduct != null) {
					saveW.frontTextureMat = new SaveXML.SaveProduct ();
					saveW.frontTextureMat.id = w.frontProduct.id;
				}
				if (w.backProduct != null) {
					saveW.backTextureMat = new SaveXML.SaveProduct ();
					saveW.backTextureMat.id = w.backProduct.id;
				}

				foreach (Vector3 v in w.wallPillarPointList) {
					saveW.wallPillarPointList.Add (v);
				}
			}

			currentScene.allSavedWall.Add (saveW);

			UnityEngine.MonoBehaviour.print("total saved productss centere " + saveW.centerLineProducts.Count);



		}

	}

	/// <summary>
	/// Only the label's transform is saved; the label text is stored separately as room_label.
	/// </summary>
	void StoreLabel (Room r, ref SaveXML.SaveRoom saveR)
	{
		saveR.labelTextMesh = new SaveXML.SaveObjects ();
		saveR.labelTextMesh.transform = GetSaveTransform (r.labelTextMesh.transform);
	}

	/// <summary>
	/// Converts a product-to-GameObjects dictionary into a list of SaveCartProducts, one per kept
	/// product, each holding the id and a SaveDragSceneItems per placed object. Items whose
	/// itemType is "texture" are skipped entirely. For example, {chair: [g1, g2], paint(texture):
	/// [g3]} gives a single chair entry with two objects.
	/// </summary>
	List<SaveXML.SaveCartProducts> StoreCartProducts (Room r, Dictionary<weltaNor.Product, List<GameObject>> cartProductsList)
	{

		List<SaveXML.SaveCartProducts> cartProducts = new List<SaveXML.SaveCartProducts> ();

		foreach (KeyValuePair<weltaNor.Product, List<GameObject>> cartitem in cartProductsList) {

			if (cartitem.Key.itemType == "texture")
				continue;
			
			print("id  " +cartitem.Key.id +" go count  " +cartitem.Value.Count);
			
			
			ConfigStatics.PrintIt ("save","---- product id : " + cartitem.Key.id);

			SaveXML.SaveCartProducts saveCartObj = new SaveXML.SaveCartProducts ();
			saveCartObj.product = new SaveXML.SaveProduct ();
			saveCartObj.product.id = cartitem.Key.id;
			saveCartObj.gameobjects = new List<SaveXML.SaveDragSceneItems> ();

			foreach (GameObject dragGO in cartitem.Value) {
				// The 2D sprite half of a sprite_image_obj product is skipped here, because
				// GetDragSceneItem writes it as spriteDetails of its 3D partner. The GetComponent
				// null test guards the isSprite read.
				if (dragGO.GetComponent<dragSceneItems>() !=null && cartitem.Key.itemType == "sprite_image_obj"  && dragGO.GetComponent<dragSceneItems>().isSprite) {
				continue;



				}
				print("savving the goo    " + dragGO.name);

				dragSceneItems drag = dragGO.GetComponent<dragSceneItems>();

				SaveXML.SaveDragSceneItems saveDragObject = GetDragSceneItem (drag, dragGO);

				saveCartObj.gameobjects.Add (saveDragObject);
			}

			cartProducts.Add (saveCartObj);
			
		}
		return cartProducts;


	}

	/// <summary>
	/// Uses the same filtering as StoreCartProducts, applied to Wall_New dictionaries, and also
	/// logs the saved position of each object.
	/// </summary>
	List<SaveXML.SaveCartProducts> StoreCartProductsNew (Wall_New r, Dictionary<weltaNor.Product, List<GameObject>> cartProductsList)
	{

		List<SaveXML.SaveCartProducts> cartProducts = new List<SaveXML.SaveCartProducts> ();

		foreach (KeyValuePair<weltaNor.Product, List<GameObject>> cartitem in cartProductsList) {
			print("tota lcart products  id"+cartitem.Key.id+  "   go count "+cartitem.Value.Count );
			if (cartitem.Key.itemType == "texture")
				continue;

			ConfigStatics.PrintIt ("save","---- product id : " + cartitem.Key.id);

			UnityEngine.MonoBehaviour.print("Saving  id " +  cartitem.Key.id);

			SaveXML.SaveCartProducts saveCartObj = new SaveXML.SaveCartProducts ();
			saveCartObj.product = new SaveXML.SaveProduct ();
			saveCartObj.product.id = cartitem.Key.id;


			saveCartObj.gameobjects = new List<SaveXML.SaveDragSceneItems> ();

			foreach (GameObject dragGO in cartitem.Value) {
				// Unity's implicit bool conversion on the component acts as the null test here; it
				// is also false for a destroyed component.
				if (dragGO.GetComponent<dragSceneItems>() && cartitem.Key.itemType == "sprite_image_obj"  && dragGO.GetComponent<dragSceneItems>().isSprite) {
					UnityEngine.MonoBehaviour.print("skip some");
					continue;
				}

				dragSceneItems drag = dragGO.GetComponent<dragSceneItems>();

				SaveXML.SaveDragSceneItems saveDragObject = GetDragSceneItem (drag, dragGO);
				// The logged position is the world position captured by GetSaveTransform.
				UnityEngine.MonoBehaviour.print("Saving drag pos x " +  saveDragObject.dragObj.transform.position.x +"y  " + saveDragObject.dragObj.transform.position.y + " z" + saveDragObject.dragObj.transform.position.z );

				saveCartObj.gameobjects.Add (saveDragObject);
			}



			cartProducts.Add (saveCartObj);
			
		}



		return cartProducts;
	}



	/// <summary>
	/// For a room with a floor, records the lock state, the owning room's name and the floor
	/// texture product id, which is 0 when no texture product is set. A room without a floor still
	/// gets a SaveFloor, with myRoom set to the literal string "null", so saveR.floor is never left
	/// null.
	/// </summary>
	void StoreFloor (Room r, ref SaveXML.SaveRoom saveR)
	{

		if (r.floor != null) {
			saveR.floor = new SaveXML.SaveFloor ();
			Floor f = r.floor.GetComponent<Floor> ();
			saveR.floor.islocked = f.islocked;
			saveR.floor.myRoom = f.myRoom.room_name;

			SaveXML.SaveProduct myProduct = new SaveXML.SaveProduct ();
			myProduct.id = 0;
			if (f.myRoom.MyFloorTextureProduct != null) {
				myProduct.id = f.myRoom.MyFloorTextureProduct.id;
			}
			saveR.floor.MyTextureProduct = myProduct;



		} else {
			saveR.floor = new SaveXML.SaveFloor ();
			saveR.floor.myRoom = "null";
		}


	}

	/// <summary>
	/// Produces one local record per Floor_New, keeping references to the live product and
	/// material. The material is attached through the product branch only when a product exists.
	/// textureImage is taken from the material's mainTexture whenever a material exists, whether or
	/// not a product is set.
	/// </summary>
	public List<SaveXML.SaveFloorNewLocal> StoreFloorNew(List<Floor_New> rFloors){

		List<SaveXML.SaveFloorNewLocal> allFloors = new List<SaveXML.SaveFloorNewLocal> ();

		foreach (Floor_New r in rFloors) {

			SaveXML.SaveFloorNewLocal saveFloor = new SaveXML.SaveFloorNewLocal ();
			saveFloor.islocked = r.islocked;

			if (r.MyTextureProduct != null) {
				saveFloor.MyTextureProduct = r.MyTextureProduct;
				saveFloor.MyTextureProduct.id = r.MyTextureProduct.id;
				if (r.myFloorMaterial != null) {
					saveFloor.floorMaterial = r.myFloorMaterial;
				}
			}

			if (r.myFloorMaterial != null) {
				saveFloor.textureImage = r.myFloorMaterial.mainTexture;
			}

			allFloors.Add (saveFloor);
		}
	return allFloors;
	}

	/// <summary>
	/// Produces one local record per Ceiling_New. A ceiling without a product yields a record whose
	/// product and material stay at their defaults.
	/// </summary>
	public List<SaveXML.SaveCeilingNewLocal> StoreCeilingNew(List<Ceiling_New> rceils){
		List<SaveXML.SaveCeilingNewLocal> allceils = new List<SaveXML.SaveCeilingNewLocal> ();

		foreach (Ceiling_New r in rceils) {

			SaveXML.SaveCeilingNewLocal saveFloor = new SaveXML.SaveCeilingNewLocal ();

			if (r.myCeilingProduct != null) {
				UnityEngine.MonoBehaviour.print ("flor  " + r.name + " proud id  " + r.myCeilingProduct.id);

				saveFloor.MyTextureProduct = r.myCeilingProduct;
				saveFloor.MyTextureProduct.id = r.myCeilingProduct.id;

				if (r.myceilingMaterial != null) {
					saveFloor.ceilMaterial = r.myceilingMaterial;
				}
			}

			allceils.Add (saveFloor);



		}
		return allceils;
	}

	/// <summary>
	/// Closure is tested through r.floor, matching isClosed in StoreRoomDetails. In that branch
	/// r.ceiling is read directly for its Ceiling component; the ceiling's products go through
	/// StoreCartProducts, so texture items are dropped.
	/// </summary>
	void StoreCeiling (Room r, ref SaveXML.SaveRoom saveR)
	{



		if (r.floor != null) {
			saveR.ceiling = new SaveXML.SaveCeiling ();
			Ceiling c = r.ceiling.GetComponent<Ceiling> ();
			saveR.ceiling.myRoom = c.myRoom.room_name;

			SaveXML.SaveProduct myProduct = new SaveXML.SaveProduct ();
			myProduct.id = 0;
			if (c.myRoom.MyCeilTextureProduct != null) {
				myProduct.id = c.myRoom.MyCeilTextureProduct.id;
			}
			saveR.ceiling.MyTextureProduct = myProduct;
			
			saveR.ceiling.cartProductsList = StoreCartProducts (r, c.cartProductsList);
		} else {
			// Open rooms get a placeholder ceiling with myRoom set to "null", the same as the
			// floor placeholder.
			saveR.ceiling = new SaveXML.SaveCeiling ();
			saveR.ceiling.myRoom = "null";
		}
	}

	/// <summary>
	/// Rebuilds saveFloorGlobal from empty. SaveLocalFloors on DrawLine76 is called before
	/// savedFloorList is read. Only the texture product id survives into floorTexture; a floor
	/// without a product leaves floorTexture unset.
	/// </summary>
	void SaveFloorsNew(){

		if (currentScene.saveFloorGlobal == null) {
			currentScene.saveFloorGlobal = new List<SaveXML.SaveFloorNewGlobal> ();
		}

		currentScene.saveFloorGlobal.Clear ();


		mousePointer.newGlobalCam.GetComponent<DrawLine76> ().SaveLocalFloors ();

		if (mousePointer.newGlobalCam.GetComponent<DrawLine76> ().savedFloorList.Count > 0) {

			print ("to save all floor   " + mousePointer.newGlobalCam.GetComponent<DrawLine76> ().savedFloorList.Count);


			foreach (SaveXML.SaveFloorNewLocal r in mousePointer.newGlobalCam.GetComponent<DrawLine76> ().savedFloorList) {

				SaveXML.SaveFloorNewGlobal saveFloor = new SaveXML.SaveFloorNewGlobal ();
				saveFloor.islocked = r.islocked;
				saveFloor.myRoom = r.myRoom;
				if (r.MyTextureProduct != null) {
					saveFloor.floorTexture = new SaveXML.SaveCartProducts ();
					saveFloor.floorTexture.product = new SaveXML.SaveProduct ();
					saveFloor.floorTexture.product.id = r.MyTextureProduct.id;
					UnityEngine.MonoBehaviour.print ("floor id  " + r.MyTextureProduct.id);
				}


				currentScene.saveFloorGlobal.Add (saveFloor);

			}

		}

	}

	/// <summary>
	/// Same pattern as SaveFloorsNew for ceilings: clear, call SaveLocalCeilings, then copy the
	/// room name and the ceiling product id from savedCeilingList.
	/// </summary>
	void SaveCeilingNew(){

		if (currentScene.saveCeilingGlobal == null) {
			currentScene.saveCeilingGlobal = new List<SaveXML.SaveCeilingNewGlobal> ();
		}

		currentScene.saveCeilingGlobal.Clear ();


		mousePointer.newGlobalCam.GetComponent<DrawLine76> ().SaveLocalCeilings ();

		if (mousePointer.newGlobalCam.GetComponent<DrawLine76> ().savedCeilingList.Count > 0) {

			print ("to save all floor   " + mousePointer.newGlobalCam.GetComponent<DrawLine76> ().savedCeilingList.Count);


			foreach (SaveXML.SaveCeilingNewLocal r in mousePointer.newGlobalCam.GetComponent<DrawLine76> ().savedCeilingList) {

				SaveXML.SaveCeilingNewGlobal saveceil = new SaveXML.SaveCeilingNewGlobal ();
				saveceil.myRoom = r.myRoom;
				if (r.MyTextureProduct != null) {
					saveceil.ceilMaterialProduct = new SaveXML.SaveCartProducts ();
					saveceil.ceilMaterialProduct.product = new SaveXML.SaveProduct ();
					saveceil.ceilMaterialProduct.product.id = r.MyTextureProduct.id;
					UnityEngine.MonoBehaviour.print ("floor id  " + r.MyTextureProduct.id);
				}


				currentScene.saveCeilingGlobal.Add (saveceil);

			}

		}



	}

	/// <summary>
	/// Rebuilds room_new_Global from DrawLine76.saveRoomList, copying label, name, label position
	/// and the ceiling flag. The guard tests savedFloorList rather than saveRoomList, so this must
	/// run after SaveFloorsNew; with no saved floors, the room list stays empty.
	/// </summary>
	void SaveRoomsNewGLobal(){

		if (currentScene.room_new_Global == null) {
			currentScene.room_new_Global = new List<SaveXML.SaveRoomNewGlobal> ();
		}

		currentScene.room_new_Global.Clear ();

		if (mousePointer.newGlobalCam.GetComponent<DrawLine76> ().savedFloorList.Count > 0) {

			print ("to save all rooms   " + mousePointer.newGlobalCam.GetComponent<DrawLine76> ().saveRoomList.Count);


			foreach (SaveXML.SaveRoomNewLocal r in mousePointer.newGlobalCam.GetComponent<DrawLine76> ().saveRoomList) {

				SaveXML.SaveRoomNewGlobal saveRoom = new SaveXML.SaveRoomNewGlobal ();
				saveRoom.savedLabelPos = new SaveXML.SaveVector3 ();

				saveRoom.room_label = r.room_label;
				saveRoom.room_name = r.room_name;
				saveRoom.savedLabelPos.x = r.savedLabelPos.x;
				saveRoom.savedLabelPos.y = r.savedLabelPos.y;
				saveRoom.savedLabelPos.z = r.savedLabelPos.z;
				saveRoom.showRoomCeiling = r.showRoomCeiling;
				UnityEngine.MonoBehaviour.print (r.room_name);

				currentScene.room_new_Global.Add (saveRoom);

			}

		}



	}


	/// <summary>
	/// Returns one blank SaveCeilingNewLocal per input ceiling, copying no fields, so the output
	/// count matches the input; for example, three ceilings give three empty records.
	/// </summary>
	public List<SaveXML.SaveCeilingNewLocal> SaveCeilingNew(List<Ceiling_New> incomingCeilings){

		List<SaveXML.SaveCeilingNewLocal> newceilList = new List<SaveXML.SaveCeilingNewLocal> ();

		foreach (Ceiling_New r in incomingCeilings) {
			
			SaveXML.SaveCeilingNewLocal savedCeiling = new SaveXML.SaveCeilingNewLocal ();

			newceilList.Add (savedCeiling);
		}
		return newceilList;
	}


	/// <summary>
	/// Like StoreCartProducts but without the texture and sprite filters. It leaves out the room's
	/// own floor and ceiling objects when they appear in a product's list. It overwrites
	/// saveR.ceiling.cartProductsList, so saveR.ceiling must already exist, and r.floor and
	/// r.ceiling must both be set for the comparison.
	/// </summary>
	void StoreCeilingProducts (Dictionary<weltaNor.Product, List<GameObject>> cartProductsList, ref SaveXML.SaveRoom saveR, Room r)
	{
		saveR.ceiling.cartProductsList = new List<SaveXML.SaveCartProducts> ();

		foreach (KeyValuePair<weltaNor.Product, List<GameObject>> cartitem in cartProductsList) {

			SaveXML.SaveCartProducts saveCartObj = new SaveXML.SaveCartProducts ();
			saveCartObj.product = new SaveXML.SaveProduct ();
			saveCartObj.product.id = cartitem.Key.id;
			saveCartObj.gameobjects = new List<SaveXML.SaveDragSceneItems> ();

			foreach (GameObject dragGO in cartitem.Value) {
				if (dragGO == r.floor.gameObject || dragGO == r.ceiling.gameObject) {
					continue;
				}

				dragSceneItems drag = dragGO.GetComponent<dragSceneItems> ();

				SaveXML.SaveDragSceneItems saveDragObject = GetDragSceneItem (drag, dragGO);

				saveCartObj.gameobjects.Add (saveDragObject);
			}

			saveR.ceiling.cartProductsList.Add (saveCartObj);
		}
	}

	/// <summary>
	/// Clears isParsed on every wall of every room in RoomsMaster, including deleted ones, before
	/// any room is written, so StoreWalls' first-writer rule applies only within this save. Deleted
	/// rooms are then skipped; a wall they shared with a live room is written by that live room.
	/// </summary>
	public void StoreRooms ()
	{
		currentScene.room = new List<SaveXML.SaveRoom> ();
		foreach (Room r in CreateWallPillar.RoomsMaster)
			foreach (Wall w in r.walls)
				w.isParsed = false;
		foreach (Room r in CreateWallPillar.RoomsMaster) {
			if (CreateWallPillar.DeletedRooms.Contains (r)) {
				continue;
			}

			SaveXML.SaveRoom saveR = StoreCurrentRoom (r);
			currentScene.room.Add (saveR);
		}
	}

	/// <summary>
	/// Rebuilds outerProducts from dragItemsController.createdObjList, keeping only products not
	/// already saved with a room, a wall or a 3D partner.
	/// </summary>
	public void StoreOuterProducts ()
	{


		currentScene.outerProducts = new List<SaveXML.SaveOtherProducts> ();

		foreach (GameObject go in dragItemsController.createdObjList) {

			dragSceneItems dragItem = go.GetComponent<dragSceneItems> ();
			// Products that belong to a room or snap to a wall are saved with that room or wall,
			// so only free-standing ones land in outerProducts. The 2D sprite half of a
			// "sprite_image_obj" product is written as spriteDetails of its 3D partner.
			if (dragItem.productInRoom != null || go.GetComponent<WallSnapping>() != null || (dragItem.thisProduct.itemType == "sprite_image_obj" && dragItem.isSprite)) {
				continue;
			}
			UnityEngine.MonoBehaviour.print("saving outer produ  " +go.name);

			// The name test is an ordinal, case-sensitive substring match, so any object whose
			// name contains "wallmaskcube" is left out.
			if (go.name.Contains ("wallmaskcube")) {
				continue;
			}

			SaveXML.SaveOtherProducts dragInfo = GetOtherProduct (dragItem, go);
			currentScene.outerProducts.Add (dragInfo);
		}
	}

	/// <summary>
	/// Pairs the product id with the full placement record from GetDragSceneItem.
	/// </summary>
	public SaveXML.SaveOtherProducts GetOtherProduct (dragSceneItems dragItem, GameObject go)
	{
		SaveXML.SaveOtherProducts dragInfo = new SaveXML.SaveOtherProducts ();
		dragInfo.product = new SaveXML.SaveProduct ();
		dragInfo.product.id = dragItem.thisProduct.id;

		dragInfo.gameobject = GetDragSceneItem (dragItem, go);

		return dragInfo;
	}

	/// <summary>
	/// Flattens one placed product into a SaveDragSceneItems. Height, length, width and height
	/// above the floor are each stored as a SaveFrac value plus fraction pair. Flags are copied as
	/// they are, tick positions are converted to SaveVector3, and each selected texture is recorded
	/// by part id and material id. For the 3D half of a sprite_image_obj product, the paired 2D
	/// object is saved recursively as spriteDetails.
	/// </summary>
	public SaveXML.SaveDragSceneItems GetDragSceneItem (dragSceneItems dragItem, GameObject go)
	{
		SaveXML.SaveDragSceneItems dragForSave = new SaveXML.SaveDragSceneItems ();
		dragForSave.dragObj = SaveGameObject (go);

		dragForSave.itemHeight = new SaveXML.SaveFrac ();
		dragForSave.itemLength = new SaveXML.SaveFrac ();
		dragForSave.itemWidth = new SaveXML.SaveFrac ();
		dragForSave.itemAboveFloor = new SaveXML.SaveFrac();

		dragForSave.itemHeight.value 	= dragItem.pitemHeight;
		dragForSave.itemHeight.fraction = dragItem.drppitemHeight;
		dragForSave.itemLength.value 	= dragItem.pitemLength;
		dragForSave.itemLength.fraction = dragItem.drppitemLength;
		dragForSave.itemWidth.value 	= dragItem.pitemWidth;
		dragForSave.itemWidth.fraction 	= dragItem.drppitemWidth;

		print("above 5");


		dragForSave.itemAboveFloor.value = dragItem.pitemAbvFloor;
		dragForSave.itemAboveFloor.fraction = dragItem.drpAboveFloor;

		dragForSave.ifpadLocked								=	dragItem.ifpadLocked;
		dragForSave.ifProductLocked = dragItem.ifProductLocked;
		dragForSave.ifProductXFlipped = dragItem.ifProductXFlipped;
		dragForSave.ifProductZFlipped = dragItem.ifProductZFlipped;
		dragForSave.applyDefaultTetureOnce = dragItem.applyDefaultTetureOnce;
		dragForSave.canBedragged = dragItem.canBedragged;
		dragForSave.iflockWarningShowdOnce = dragItem.iflockWarningShowdOnce;
		dragForSave.measureUnit = dragItem.measureUnit;
		dragForSave.savedTickArrayPos = new List<SaveXML.SaveVector3> ();

		for (int i = 0; i < dragItem.savedTickArrayPos.Count; i++) {
			SaveXML.SaveVector3 newPos = new SaveXML.SaveVector3 ();
			// savedTickArrayPos entries are cast to Vector3; an entry of another type throws
			// InvalidCastException.
			newPos.x = ((Vector3)dragItem.savedTickArrayPos [i]).x;
			newPos.y = ((Vector3)dragItem.savedTickArrayPos [i]).y;
			newPos.z = ((Vector3)dragItem.savedTickArrayPos [i]).z;
			dragForSave.savedTickArrayPos.Add (newPos);

		}

		dragForSave.savedTickBoolList							=	dragItem.savedTickBoolList;

		dragForSave.selectedTextureList = new List<SaveXML.SaveSelectedTextureList>();
		dragForSave.materialIdsList = new List<string>();

		dragForSave.ifRotated = dragItem.ifRotated;
		// Each selected texture adds one entry to materialIdsList and one to selectedTextureList,
		// so both lists have the same length and order.
		foreach (KeyValuePair<weltaNor.ProductMaterial, weltaNor.ProductTextureUrl> applyTexture in dragItem.selectedTextureList)
		{
			dragForSave.materialIdsList.Add (applyTexture.Key.partid);
			SaveXML.SaveSelectedTextureList saveListItem = new SaveXML.SaveSelectedTextureList ();
			saveListItem.productMaterial =  applyTexture.Key.partid;

			ConfigStatics.PrintIt ("save","material id ------------------------ : " +  applyTexture.Value.materialId);
			saveListItem.productTextureUrl =  applyTexture.Value.materialId;
			dragForSave.selectedTextureList.Add(saveListItem);
		}

		dragForSave.ifProductFlipped							=	dragItem.ifProductFlipped;
		dragForSave.shouldMove									=	dragItem.shouldMove;
		dragForSave.thisProduct = new SaveXML.SaveProduct ();

		dragForSave.thisProduct.id = dragItem.thisProduct.id;
		dragForSave.isSprite = dragItem.isSprite;
	


		// The recursion happens only when this item is the non-sprite half and its partner has a
		// dragSceneItems; the partner's own spriteDetails is filled only if it passes the same
		// test.
		if (dragItem.thisProduct.itemType == "sprite_image_obj" && dragItem.isSprite == false && dragItem.sprite2dPairObject != null && dragItem.sprite2dPairObject.GetComponent<dragSceneItems>() != null) {
			dragForSave.spriteDetails = GetDragSceneItem (dragItem.sprite2dPairObject.GetComponent<dragSceneItems>(), dragItem.sprite2dPairObject);
		}

		return dragForSave;
	}

	/// <summary>
	/// Only the transform is kept; no other component data is written here.
	/// </summary>
	public SaveXML.SaveObjects SaveGameObject (GameObject go)
	{
		SaveXML.SaveObjects objectForSave = new SaveXML.SaveObjects ();
		objectForSave.transform = GetSaveTransform (go.transform);
		return objectForSave;
	}

	/// <summary>
	/// Rebuilds wallOpenings, skipping openings marked isProductOpening. Each saved opening records
	/// both end transforms, its parent wall by name, its own name and its size.
	/// </summary>
	void StoreWallOpenings ()
	{
		currentScene.wallOpenings = new List<SaveXML.SaveWallOpening> ();
		foreach (WallOpening wo in WallOpeningTool.wallOpenings) {
			if (wo.isProductOpening)
				continue;
			SaveXML.SaveWallOpening newSave = new SaveXML.SaveWallOpening ();
			newSave.backPos = GetSaveTransform (wo.back);
			newSave.frontPos = GetSaveTransform (wo.front);
			newSave.parentWallName = wo.myParentWall.WallName;
			newSave.wallOpeningName = wo.wallOpeningName;
			newSave.wallOpeningSize = wo.wallOpeningSize;
			currentScene.wallOpenings.Add (newSave);
		}
	}

	/// <summary>
	/// Mixes coordinate spaces: position is world space, while rotation (Unity local Euler angles,
	/// in degrees 0 to 360) and scale are local. For example, a child at local x 1 under a parent
	/// at world x 5 is saved with x 6, while its local rotation is stored unchanged.
	/// </summary>
	SaveXML.SaveTransform GetSaveTransform (Transform objTransform)
	{
		SaveXML.SaveTransform objTransformForSave = new SaveXML.SaveTransform ();

		objTransformForSave.position = new SaveXML.SaveVector3 ();
		objTransformForSave.position.x = objTransform.position.x;
		objTransformForSave.position.y = objTransform.position.y;
		objTransformForSave.position.z = objTransform.position.z;

		objTransformForSave.rotation = new SaveXML.SaveVector3 ();
		objTransformForSave.rotation.x = objTransform.localEulerAngles.x;
		objTransformForSave.rotation.y = objTransform.localEulerAngles.y;
		objTransformForSave.rotation.z = objTransform.localEulerAngles.z;

		objTransformForSave.scale = new SaveXML.SaveVector3 ();
		objTransformForSave.scale.x = objTransform.localScale.x;
		objTransformForSave.scale.y = objTransform.localScale.y;
		objTransformForSave.scale.z = objTransform.localScale.z;

		return objTransformForSave;
	}

	/// <summary>
	/// Each measuring line keeps both end transforms, the line's own transform, its name and its
	/// size.
	/// </summary>
	void StoreMeasuringLines ()
	{
		currentScene.measureLines = new List<SaveXML.SaveMeasureLine> ();
		foreach (MeasureLine ml in MeasuringTool.measuringLines) {
			SaveXML.SaveMeasureLine newSave = new SaveXML.SaveMeasureLine ();
			newSave.backPos = GetSaveTransform (ml.back);
			newSave.frontPos = GetSaveTransform (ml.front);
			newSave.measureLineName = ml.lineName;
			newSave.measureLinePos = GetSaveTransform (ml.transform);
			newSave.measureLineSize = ml.lineSize;
			currentScene.measureLines.Add (newSave);
		}
	}

	/// <summary>
	/// Wall measure tools are saved by GameObject name and transform only.
	/// </summary>
	void StoreWallMeasuringLines ()
	{
		currentScene.wallMeasureLines = new List<SaveXML.SaveWallMeasureLine> ();

		foreach (WallDistanceMeasureTool wm in selectedMeasurePannel.wallMeasureToolList) {
			SaveXML.SaveWallMeasureLine newSave = new SaveXML.SaveWallMeasureLine ();
			newSave.measureLineName = wm.gameObject.name;
			newSave.measureLinePos = GetSaveTransform (wm.transform);
			currentScene.wallMeasureLines.Add (newSave);
		}
	}

	/// <summary>
	/// The left end is written as backPos and the right end as frontPos; a loader must use the same
	/// mapping.
	/// </summary>
	void StorePortableMeasuringLines ()
	{
		
		currentScene.portableMeasureLines = new List<SaveXML.SavePortableMeasureLine> ();
		foreach (PortablePillarMeasureTool pm in selectedMeasurePannel.PortableMeasureToolList) {
			SaveXML.SavePortableMeasureLine newSave = new SaveXML.SavePortableMeasureLine ();
			newSave.backPos = GetSaveTransform (pm.left);
			newSave.frontPos = GetSaveTransform (pm.right);
			newSave.measureLineName = pm.gameObject.name;
			newSave.measureLinePos = GetSaveTransform (pm.transform);
			currentScene.portableMeasureLines.Add (newSave);
		}
	}

	/// <summary>
	/// Maps a FontStyle to the string written in the save; any value that is not matched yields an
	/// empty string.
	/// </summary>
	string GetSaveFontStyle (FontStyle fontStyle)
	{
		string saveFontStyle = string.Empty;
		switch (fontStyle) {
		case FontStyle.Bold:
			saveFontStyle = "bold";
			break;
		case FontStyle.BoldAndItalic:
			saveFontStyle = "bold_italic";
			break;
		case FontStyle.Italic:
			saveFontStyle = "italic";
			break;
		case FontStyle.Normal:
			saveFontStyle = "normal";
			break;
		
		default:
			break;
		}


		return saveFontStyle;
	}

	/// <summary>
	/// Writes each note's transform and settings. On-screen notes come first in the output, then
	/// off-screen ones. Settings are looked up by the note's GameObject, so a note missing from
	/// notesSettingsList throws KeyNotFoundException.
	/// </summary>
	void StoreNotes ()
	{
		AddNotesPopup_script notesController = mousePointer.gridCam.GetComponent<ActivateTools> ().notesController.GetComponent<AddNotesPopup_script> ();

		currentScene.notes = new List<SaveXML.SaveNote> ();
		// The array holds both lists back to back; for example, 2 on-screen and 3 off-screen notes
		// fill slots 0–1 and 2–4.
		GameObject[] notesArray = new GameObject[notesController.onScreenNotes.Count + notesController.offScreenNotes.Count];

		notesController.onScreenNotes.CopyTo (notesArray, 0);
		notesController.offScreenNotes.CopyTo (notesArray, notesController.onScreenNotes.Count);

		for (int i = 0; i < notesArray.Length; i++) {
			GameObject noteGO = notesArray [i];
			AddNotesPopup_script.notesSettings settings = notesController.notesSettingsList [noteGO];
			SaveXML.SaveNote newSave = new SaveXML.SaveNote ();
			newSave.noteTransform = GetSaveTransform (noteGO.transform);

			SaveXML.SaveNoteSettings newSave1 = new SaveXML.SaveNoteSettings ();
			// Colour channels come from a Color, so they are floats from 0 to 1.
			newSave1.color = new SaveXML.SaveColor (settings.color.r, settings.color.g, settings.color.b, settings.color.a);
			newSave1.content = settings.content;
			newSave1.fontSize = settings.fontSize;
			newSave1.fontStyle = GetSaveFontStyle (settings.fontStyle);
			newSave1.isOnScreen = settings.isOnScreen;
			newSave.noteSettings = newSave1;

			if (!settings.isOnScreen) {
				// Off-screen notes also keep the text of their direct child named "number", found
				// by Transform.Find.
				newSave.offScreenNoteNumber = noteGO.transform.Find ("number").GetComponent<TextMesh> ().text;
			}

			currentScene.notes.Add (newSave);
		}
	}

	/// <summary>
	/// Saves one record per child of the annotations sample parent. Position and scale come from
	/// the child itself, but the rotation is then overwritten with the local Euler angles of its
	/// linked annotation.
	/// </summary>
	void StoreAnnotations ()
	{
		AnnotationsController annotationsController = CreateWallPillar.grid.GetComponent<rotateGizmoOfff> ().annotationsDesignPopup.GetComponent<AnnotationsController> ();
		currentScene.annotations = new List<SaveXML.SaveAnnotation> ();
		foreach (Transform child in annotationsController._annotationsSampleParent.transform) {
			SaveXML.SaveAnnotation newSave = new SaveXML.SaveAnnotation ();
			newSave.annotationTransform = GetSaveTransform (child.transform);

			ConfigStatics.PrintIt("save","annnotation rotation  : " +child.transform.localEulerAngles);

			newSave.annotationTransform.rotation.x = child.GetComponent<AnnotStyle_Info> ().linkedAnnotation.transform.localEulerAngles.x;
			newSave.annotationTransform.rotation.y = child.GetComponent<AnnotStyle_Info> ().linkedAnnotation.transform.localEulerAngles.y;
			newSave.annotationTransform.rotation.z = child.GetComponent<AnnotStyle_Info> ().linkedAnnotation.transform.localEulerAngles.z;
			
			// Colour is read as Color32, so these channels are bytes from 0 to 255, unlike the 0
			// to 1 floats in StoreNotes.
			Color32 colorForSave = child.GetComponent<AnnotStyle_Info> ().prefab_color;
			newSave.color = new SaveXML.SaveColor (colorForSave.r, colorForSave.g, colorForSave.b, colorForSave.a);
			newSave.prefabNumber = child.GetComponent<AnnotStyle_Info> ().prefab_number;
			newSave.selectedColorIndex = child.GetComponent<AnnotStyle_Info> ().selectedColorIndex;
			currentScene.annotations.Add (newSave);
		}
	}

	/// <summary>
	/// Reads the backscan through the clicker and BackScanPannel components on this same
	/// GameObject, so SaveScene must sit alongside them. isActive uses activeSelf, the object's own
	/// flag, regardless of whether its parents are active.
	/// </summary>
	void StoreBackscan ()
	{
		SaveXML.SaveBackscan backscanForSave = new SaveXML.SaveBackscan ();
		GameObject backScan = this.GetComponent<clicker> ().backscan;
		backscanForSave.backscanTransform = GetSaveTransform (backScan.transform);
		SaveXML.SaveFrac backscanWidth = new SaveXML.SaveFrac ();
		SaveXML.SaveFrac backscanHeight = new SaveXML.SaveFrac ();
		backscanWidth.value = backScan.GetComponent<BackScan> ().width;
		backscanWidth.fraction = backScan.GetComponent<BackScan> ().width_inch;
		backscanHeight.value = backScan.GetComponent<BackScan> ().height;
		backscanHeight.fraction = backScan.GetComponent<BackScan> ().height_inch;
		backscanForSave.width = backscanWidth;
		backscanForSave.height = backscanHeight;
		backscanForSave.isActive = backScan.activeSelf;
		backscanForSave.isLocked = this.GetComponent<BackScanPannel> ().backScanLocked;
		backscanForSave.measureUnit = backScan.GetComponent<BackScan> ().measureUnit;
		currentScene.backscan = backscanForSave;
	}

	/// <summary>
	/// Copies the print header fields from the clicker on the GUI camera, a different clicker from
	/// the one StoreBackscan uses.
	/// </summary>
	void StorePrintFieldValues ()
	{
		SaveXML.StoreFieldValues printFieldsDetails = new SaveXML.StoreFieldValues ();
		clicker clickController = mousePointer.guiCamera.GetComponent<clicker> ();
		clicker.PrintSettings pS = clickController.GetCurrentPrintSettings ();
		printFieldsDetails.approvedBy = pS.approvedBy;
		printFieldsDetails.checkedBy = pS.checkedBy;
		printFieldsDetails.clientName = pS.clientName;
		printFieldsDetails.designerName = pS.designerName;
		printFieldsDetails.pages = pS.pages;
		printFieldsDetails.planNumber = pS.planNumber;
		printFieldsDetails.planTitle = pS.planTitle;
		printFieldsDetails.siteAddress = pS.siteAdress;
		printFieldsDetails.revision = pS.revision;
		currentScene.storeSceneValues = printFieldsDetails;
	}

	/// <summary>
	/// Serializes currentScene using its runtime type, so every type reachable from it must be
	/// serializable by XmlSerializer. A StringWriter reports UTF-16, so the XML declaration names
	/// utf-16. The title is used only on the save-as path.
	/// </summary>
	public void GenerateXML (bool saveAs = false, string title = "")
	{
		XmlSerializer serializer = new XmlSerializer (currentScene.GetType ());

		using (StringWriter textWriter = new StringWriter()) {
			serializer.Serialize (textWriter, currentScene);
			xmlText = textWriter.ToString ();

		}
			
		if (!(saveAs)) {
			StartCoroutine (SaveApi ());
		} else {
			StartCoroutine (SaveAsApi (title));
		}
	}

	/// <summary>
	/// Posts the scene XML with the current design id to the saveplan endpoint. On a network or
	/// HTTP error it hides the loading screen, shows the error and stops, so the cart is not
	/// posted. Otherwise it parses the reply, shows its message, then posts the trimmed Checkout
	/// XML to savecart; that second reply is only logged before the loading screen is hidden and
	/// the cart view is opened.
	/// </summary>
	IEnumerator SaveApi ()
	{
		WWWForm form = new WWWForm ();

		print (xmlText);

		form.AddField ("xml", xmlText);
		form.AddField ("design_id", LoadScene.currentId);
		ConfigStatics.PrintIt("save",xmlText);

		// The base URL is chosen from ConfigStatics.url by apiLink, and the endpoint path is
		// appended to it.
		UnityWebRequest www = UnityWebRequest.Post (ConfigStatics.url [ConfigStatics.apiLink]+"saveplan?post", form);
		// Turning off chunked transfer makes Unity send the body with a Content-Length header.
		www.chunkedTransfer = false;
		yield return www.SendWebRequest (); 
		// isNetworkError covers connection failures and isHttpError covers error status codes such
		// as 4xx and 5xx.
		if (www.isNetworkError || www.isHttpError) {
			gameObject.GetComponent<LoadScene> ().ShowLoadingScreen (false);
			StartCoroutine (this.GetComponent<clicker> ().ShowResponsePopup (www.error));
			yield break;
		}
		string output = www.downloadHandler.text;
		ConfigStatics.PrintIt("save",output);

		XmlSerializer xmlDes = new XmlSerializer (typeof(ApisXML.Response));
		StringReader stringReader = new StringReader (www.downloadHandler.text);
		// The reply is parsed as ApisXML.Response once the request has completed without errors.
		ApisXML.Response x = (ApisXML.Response)xmlDes.Deserialize (stringReader);


		print ("Response 1 " + x.message);

		StartCoroutine (this.GetComponent<clicker> ().ShowResponsePopup (x.message));

		string cartDetail = this.gameObject.GetComponent<ShoppingCart> ().Checkout ();
		WWWForm formEdit = new WWWForm ();
		formEdit.AddField ("xml", cartDetail.Trim ());


		ConfigStatics.PrintIt("save", "xml1 : " + cartDetail);


		UnityWebRequest wwwEdit = UnityWebRequest.Post (ConfigStatics.url [ConfigStatics.apiLink] + "savecart?post", formEdit);
		wwwEdit.chunkedTransfer = false;
		yield return wwwEdit.SendWebRequest ();
		output = wwwEdit.downloadHandler.text;

		ConfigStatics.PrintIt ("save", output);

		gameObject.GetComponent<LoadScene> ().ShowLoadingScreen (false);

		print ("Response 22 " + x.message);

		StartCoroutine (this.GetComponent<clicker> ().ShowResponsePopup (x.message));
		this.GetComponent<ShoppingCart> ().ViewShoppingCart ();
	}

	/// <summary>
	/// Posts the scene as a new design titled by the user, referring to the current design id. When
	/// the reply's result is true, it waits for GetDesignDetails on new_design_id to finish before
	/// posting the cart, so the cart is saved only after that design is loaded. When it is false,
	/// it shows a popup and skips the cart post. Both paths hide the loading screen and open the
	/// cart view.
	/// </summary>
	IEnumerator SaveAsApi (string title)
	{
		WWWForm form = new WWWForm ();
		form.AddField ("preDesignId", LoadScene.currentDesign.designId);
		form.AddField ("title", title);
		form.AddField ("xml", xmlText);
		form.AddField ("user_id", ConfigStatics.user_id);
		UnityWebRequest www = UnityWebRequest.Post (ConfigStatics.url [ConfigStatics.apiLink]+"saveplanas?post", form);
		www.chunkedTransfer = false;

		yield return www.SendWebRequest ();
		if (www.isNetworkError || www.isHttpError) {
			gameObject.GetComponent<LoadScene> ().ShowLoadingScreen (false);
			StartCoroutine (this.GetComponent<clicker> ().ShowResponsePopup (www.error));
			yield break;
		}
		string output = www.downloadHandler.text;
		Debug.Log (output);
		XmlSerializer xmlDes = new XmlSerializer (typeof(ApisXML.Response));
		StringReader stringReader = new StringReader (output);
		ApisXML.Response x = (ApisXML.Response)xmlDes.Deserialize (stringReader);
		if (x.result) {
			// yield return on StartCoroutine suspends this coroutine until GetDesignDetails
			// completes.
			yield return StartCoroutine (this.GetComponent<LoadScene> ().GetDesignDetails (x.new_design_id, true));
			string cartDetail = this.gameObject.GetComponent<ShoppingCart> ().Checkout ();
			WWWForm formEdit = new WWWForm ();
			formEdit.AddField ("xml", cartDetail);
			UnityWebRequest wwwEdit = UnityWebRequest.Post (ConfigStatics.url [ConfigStatics.apiLink]+"savecart?post", formEdit);
			wwwEdit.chunkedTransfer = false;

			yield return wwwEdit.SendWebRequest ();
			StartCoroutine (this.GetComponent<clicker> ().ShowResponsePopup (x.message));
		} else {
			StartCoroutine (this.GetComponent<clicker> ().ShowResponsePopup (www.error));
		}
		gameObject.GetComponent<LoadScene> ().ShowLoadingScreen (false);
		this.GetComponent<ShoppingCart> ().ViewShoppingCart ();
	}

	/// <summary>
	/// Overwrites the current design: the scene is rebuilt before serializing, so the XML always
	/// reflects the scene at the moment of the call.
	/// </summary>
	public void SaveCurrentScene ()
	{
		StoreAllObjects ();
		GenerateXML ();

	}

	/// <summary>
	/// A new Save is created first so nothing from a previous save leaks in. SaveFloorsNew must run
	/// before SaveRoomsNewGLobal because the latter tests savedFloorList. StoreWallsNewSave and
	/// StoreRooms each reset the parse flags of the wall type they walk.
	/// </summary>
	void StoreAllObjects(){

		currentScene = new SaveXML.Save ();
		StoreSettings ();
		StoreStatics ();



		StorePointList ();


		StoreWallsNewSave ();


		StoreRooms ();
		StoreOuterProducts ();
		StoreWallOpenings ();
		StoreMeasuringLines ();
		StoreNotes ();
		StoreAnnotations ();
		StoreBackscan ();
		StoreWallMeasuringLines ();
		StorePortableMeasuringLines ();
		StorePrintFieldValues ();


		SaveFloorsNew ();
		SaveCeilingNew ();
		SaveRoomsNewGLobal ();
	}

	/// <summary>
	/// Same capture as SaveCurrentScene, but the XML goes to the save-as endpoint under the given
	/// title.
	/// </summary>
	public void SaveAsCurrentScene (string title)
	{
		StoreAllObjects ();
		GenerateXML (true, title);
	}

	/// <summary>
	/// Shows the loading screen, which the upload coroutines hide when they finish, then chooses
	/// overwrite or save-as from the toggle. The popup closes at once while the upload continues in
	/// the background. A save-as title is taken from the field as is, even when empty.
	/// </summary>
	public void SaveFromPopup ()
	{
		UnityEngine.MonoBehaviour.print("=Saving from popup=");
		this.gameObject.GetComponent<LoadScene> ().ShowLoadingScreen (true);
		if (saveButtonToggle.IsOn) {
			SaveCurrentScene ();
		} else {
			string title = planNameTextField.Text;
			SaveAsCurrentScene (title);
		} 
		CloseSavePopup ();
	}

	/// <summary>
	/// Keeps the toggles exclusive: choosing plain save disables the name field and shows the
	/// covering sprite, while choosing save-as does the reverse.
	/// </summary>
	void SelectSaveToggle (tk2dUIToggleButton clickedItem)
	{
		if (clickedItem == saveButtonToggle) {
			saveButtonAsToggle.IsOn = false;
			planNameTextField.enabled = false;
			disabledTextSprite.GetComponent<Renderer> ().enabled = true;
		} else {
			saveButtonToggle.IsOn = false;
			planNameTextField.enabled = true;
			disabledTextSprite.GetComponent<Renderer> ().enabled = false;
		}

	}

	void ShowSavePopup ()
	{
		saveAsPopupGo.SetActive (true);
	}

	/// <summary>
	/// Besides hiding the popup, resets the tool's last sprite through mainToolFunctions.
	/// </summary>
	void CloseSavePopup ()
	{
		saveAsPopupGo.SetActive (false);
		toolScriptGO.GetComponent<mainToolFunctions> ().ResetLastSprite ();
	}

	/// <summary>
	/// Appends the points returned by DrawLine76.SavePoints as SaveVector3 values in their original
	/// order. A new list is created only when the field is null, so the points are added after
	/// anything the list already holds.
	/// </summary>
	void StorePointList ()
	{
		if (currentScene.pointListComplete == null) {
			currentScene.pointListComplete = new List<SaveXML.SaveVector3> ();
		}

		List<Vector3> pointLocalList = mousePointer.newGlobalCam.GetComponent<DrawLine76>().SavePoints();

		print (" pointLocalList  " + pointLocalList.Count);
		foreach (Vector3 v in pointLocalList) {
			SaveXML.SaveVector3 newpoint = new SaveXML.SaveVector3(v.x,v.y,v.z);
			currentScene.pointListComplete.Add (newpoint);
		}
	}


}
