/*
 * Represents one recorded undo or redo step: a tool name, the target's type, the target object, an
 * event name and an ExtraInfo snapshot of the state to restore. PerformOperation dispatches on the
 * tool name, then on the object type, to a handler for that kind of object. For drags, scaling,
 * flips, locks and similar events the handler first records the object's current state as a new
 * step through UndoScene.RecordEvent, passing the negated undo flag, and then applies the saved
 * state. Delete events call the object's own delete method without recording. A null target hands
 * control back through UndoScene.SkipToPreviousOperation.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine.Networking;
using UnityEngine;



public class EventDetails {

	/// <summary>
	/// Must be one of the strings matched in PerformOperation; any other value makes the step do
	/// nothing.
	/// </summary>
	public string		toolName;
	/// <summary>
	/// Compared with typeof using ==, so only the exact type matches and a subclass falls through.
	/// </summary>
	public Type			objectType;
	public System.Object	currentObj;
	public string		undoEventName;
	public ExtraInfo	extraInfo;

	private static Dictionary<string, int> om;
	
	
	/// <summary>
	/// Set on every PerformOperation call and passed negated as the last argument of each
	/// RecordEvent, so the counter-step is filed for the opposite direction.
	/// </summary>
	bool				isUndoEvent = true;


	public EventDetails()
	{
	}


	public void PerformOperation(bool isUndo = true)
	{
		// The rotate tool is removed before any step is applied.
		ActivateTools.removeROtateTool();
		this.isUndoEvent = isUndo;
		switch(this.toolName)
		{
			case "pencil":
				PerformPencilToolOperations();
				break;
			case "pointer":
				PerformPointerToolOperations();
				break;
			case "pannel":
				PerformPannelToolOperations();
				break;
			case "wallOpening":
				PerformWallOpeningToolOperations();
				break;
			case "predefinedRoom":
				PerformPredefinedRoomToolOperations();
				break;
			case "splitTool":
				PerformSplitToolOperations();
				break;
		}

	}

	void PerformSplitToolOperations()
	{
		if(this.objectType == typeof(Pillar))
		{
			PerformPillarOperations();
		}

	}

	void PerformPredefinedRoomToolOperations()
	{
		if(this.objectType == typeof(Room))
		{
			PerformRoomOperations();
		}
	}

	void PerformWallOpeningToolOperations()
	{
		if(this.objectType == typeof(WallOpening))
		{
			PerformWallOpeningOperations();
		}
	}

	void PerformPencilToolOperations()
	{
		if(this.objectType == typeof(Wall))
		{
			PerformWallOperations();
		}
	}

	void PerformPannelToolOperations()
	{
		if(this.objectType == typeof(Wall))
		{
			this.PerformWallOperations();
		}
		else if(this.objectType == typeof(weltaNor.Product))
		{
			this.PerformProductOperations();
		}
		else if(this.objectType == typeof(Room))
		{
			this.PerformRoomOperations();
		}
		else if(this.objectType == typeof(LinkedList<Wall>))
		{
			this.PerformRoomWallHeightOperations();
		}
	}

	void PerformPointerToolOperations()
	{
		
		if(this.objectType == typeof(Wall))
		{
			this.PerformWallOperations();
		}
		else if(this.objectType == typeof(Pillar))
		{
			this.PerformPillarOperations();
		}
		else if(this.objectType == typeof(Room))
		{
			this.PerformRoomOperations();
		}
		else if(this.objectType == typeof(weltaNor.Product))
		{
			this.PerformProductOperations();
		}
		else if(this.objectType == typeof(WallOpening))
		{
			this.PerformWallOpeningOperations();
		}
		else if(this.objectType == typeof(WallOpeningEnd))
		{
			this.PerformWallOpeningEndOperations();
		}
		
	}

	private void PerformProductOperations()
	{
		// A destroyed product also compares equal to null under Unity's GameObject equality, so it
		// is skipped the same way.
		GameObject product = (GameObject)this.currentObj;
		if(product == null)
		{
			UndoScene.SkipToPreviousOperation(isUndoEvent);
			return;
		}
		ProductInfo pinfo = null;
		if(extraInfo != null && extraInfo.productInfo != null)
			pinfo = extraInfo.productInfo;

		switch(this.undoEventName)
		{
			case "delete":
			product.GetComponent<dragSceneItems>().DeleteProduct();
			break;

			case "drag":
				Wall_New oldWallFace = null;
				Transform oldlastSideWall = null;
				// The current side wall is captured before the move so the counter-step can put
				// the product back on it.
				if(product.GetComponent<dragSceneItems>().thisProduct.snapto.Contains("wall")) {
					oldWallFace = product.GetComponent<WallSnapping>().snappingOnWall;
					oldlastSideWall = product.GetComponent<WallSnapping>().lastSideWall;
				}
				UndoScene.RecordEvent("pointer", "drag", typeof(weltaNor.Product), product, new ExtraInfo(
				new ProductInfo(product.transform.position, product.transform.localEulerAngles, pinfo.myProduct, product.GetComponent<dragSceneItems>().productInRoom, null, oldlastSideWall)), !isUndoEvent);
				product.transform.position = pinfo.objPos;
				product.transform.localEulerAngles = pinfo.objRotation;

				// Three cases: wall_face products move between DetectInnerOuterCollision lists,
				// other wall-snapped products are added to the saved wall, and free products move
				// between rooms' product lists.
				if(pinfo.myProduct.snapto.ToLower().Contains("wall"))
				{
					if(pinfo.myProduct.snapto == "wall_face")
					{
						if(product.GetComponent<WallSnapping>().lastSideWall != pinfo.productWallFace)
						{
							Transform lastSideWall = product.GetComponent<WallSnapping>().lastSideWall;
							lastSideWall.GetComponent<DetectInnerOuterCollision>().RemoveProduct(pinfo.myProduct, product);
							if(pinfo.productWallFace != null)
							{
								pinfo.productWallFace.GetComponent<DetectInnerOuterCollision>().AddProduct(pinfo.myProduct, product);
							}
							product.GetComponent<WallSnapping>().lastSideWall = pinfo.productWallFace;
						}
					}
					else if(product.GetComponent<WallSnapping>().snappingOnWall != pinfo.productWall)
					{
						Wall_New oldWall = product.GetComponent<WallSnapping>().snappingOnWall;
						if(pinfo.productWall != null)
						{
							pinfo.productWall.AddProduct(pinfo.myProduct, product);
							product.GetComponent<WallSnapping>().SetMask(product.transform.position);
						}
					}
				}
				else if(product.GetComponent<dragSceneItems>().productInRoom != pinfo.productRoom)
				{
					Room prevRoom = product.GetComponent<dragSceneItems>().productInRoom;
					if(prevRoom != null)
					{
						prevRoom.RemoveProduct(pinfo.myProduct, product);
					}
					if(pinfo.productRoom != null)
					{
						pinfo.productRoom.AddProduct(pinfo.myProduct, product);
					}
					product.GetComponent<dragSceneItems>().productInRoom = pinfo.productRoom;
				}

			break;

			case "scale":

			// Each Vector2 packs two stored fields: x is the pitem value and y its drp
			// counterpart. ProductInfo takes them in that order.
			Vector2 tempWidth;
			tempWidth.x = product.GetComponent<dragSceneItems>().pitemWidth;
			tempWidth.y = product.GetComponent<dragSceneItems>().drppitemWidth;
			
			Vector2 tempHeight;
			tempHeight.x = product.GetComponent<dragSceneItems>().pitemHeight;
			tempHeight.y = product.GetComponent<dragSceneItems>().drppitemHeight;

			Vector2 tempLength;
			tempLength.x = product.GetComponent<dragSceneItems>().pitemLength;
			tempLength.y = product.GetComponent<dragSceneItems>().drppitemLength;

			Debug.Log("above 6");

			Vector2 tempAboveFloor;
			tempAboveFloor.x = product.GetComponent<dragSceneItems>().pitemAbvFloor;
			tempAboveFloor.y = product.GetComponent<dragSceneItems>().drpAboveFloor;
			
			UndoScene.RecordEvent( "pannel", "scale", typeof(weltaNor.Product) , product, new ExtraInfo(
				new ProductInfo(product.transform.localScale, tempWidth, tempHeight, tempLength, tempAboveFloor))
				, !isUndoEvent);
			product.transform.localScale = pinfo.localScale;
			
			dragSceneItems drgSn = product.GetComponent<dragSceneItems>();
			drgSn.pitemWidth = pinfo.width.x;
			drgSn.drppitemWidth = pinfo.width.y;
			drgSn.pitemHeight = pinfo.height.x;
			drgSn.drppitemHeight = pinfo.height.y;
			drgSn.pitemLength = pinfo.length.x;
			drgSn.drppitemLength = pinfo.length.y;
			Debug.Log("above 9");
			drgSn.pitemAbvFloor = pinfo.aboveFloor.x;
			drgSn.drpAboveFloor = pinfo.aboveFloor.y;

			// The info panel is refreshed only when this product is the selected one.
			if(mousePointer.guiCamera.GetComponent<productInfopannel>().selectedGo == product)
			{
				mousePointer.guiCamera.GetComponent<productInfopannel>().ChangeMeasurments();
			}

			break;
			
			case "flipHorizontal":
				UndoScene.RecordEvent("pannel", "flipHorizontal", typeof(weltaNor.Product), product, new ExtraInfo(
				new ProductInfo(product.transform.localScale, product.GetComponent<dragSceneItems>().ifProductZFlipped, true)), !isUndoEvent);
				product.transform.localScale = pinfo.localScale;
				product.GetComponent<dragSceneItems>().ifProductZFlipped = pinfo.isFlippedHorizontal;
			break;

			case "flipVertical":
				UndoScene.RecordEvent("pannel", "flipVertical", typeof(weltaNor.Product), product, new ExtraInfo(
				new ProductInfo(product.transform.localScale, product.GetComponent<dragSceneItems>().ifProductXFlipped, false)), !isUndoEvent);
				product.transform.localScale = pinfo.localScale;
				product.GetComponent<dragSceneItems>().ifProductXFlipped = pinfo.isFlippedVertical;
			break;

			case "lock":
				UndoScene.RecordEvent("pannel", "lock", typeof(weltaNor.Product), product, new ExtraInfo(
				new ProductInfo(product.GetComponent<dragSceneItems>().ifProductLocked, product.GetComponent<dragSceneItems>().shouldMove)), !isUndoEvent);
				product.GetComponent<dragSceneItems>().ifProductLocked = pinfo.isLocked;
				product.GetComponent<dragSceneItems>().shouldMove = pinfo.isMovable;
				if(mousePointer.guiCamera.GetComponent<productInfopannel>().selectedGo == product)
				{
					if(!pinfo.isLocked)
					{
						mousePointer.guiCamera.GetComponent<productInfopannel>().lockSprite.SetSprite("Lock");
					}
					else
					{
						mousePointer.guiCamera.GetComponent<productInfopannel>().lockSprite.SetSprite("Lock_blue");
					}
				}
			break;

			case "changeAttributes":
				Vector3 temp = Vector3.zero;
				bool temp2 = false;
				// The current texture path of the first listed material is saved for the
				// counter-step.
				string oldTexture = product.GetComponent<dragSceneItems>().materialTextureList[pinfo.matTexturelst[0]];
				UndoScene.RecordEvent("pannel", "changeAttributes", typeof(weltaNor.Product), product, new ExtraInfo(
				new ProductInfo(oldTexture, pinfo.matTexturelst, temp, temp2, pinfo.attributeDrpDwnIndex, pinfo.attributeDrpDownObj)), !isUndoEvent);
				if(pinfo.matTexturelst.Count > 0)
					product.GetComponent<dragSceneItems>().StartCoroutine(getTextureForMat(product, pinfo));
			break;

			case "rotate":
				UndoScene.RecordEvent("pannel", "rotate", typeof(weltaNor.Product), product, new ExtraInfo(
				new ProductInfo(product.transform.localEulerAngles, product.transform.position, "rotate")), !isUndoEvent);
				product.transform.localEulerAngles = pinfo.objRotation;
				product.transform.position = pinfo.objPos;
			break;
		}
	}


	private void PerformRoomOperations()
	{
		// The room panel records its Room_New under typeof(Room) too; those steps are left alone here.
		Room room = this.currentObj as Room;
		if(room == null)
		{
			return;
		}
		switch(this.undoEventName)
		{
			// Deleting a predefined room also deletes the second template room when one was saved.
			case "deletePredefinedRoom":
				room.DeleteRoom();
				if(extraInfo.roomInfo.templateRoom2 != null)
					extraInfo.roomInfo.templateRoom2.DeleteRoom();
			break;

			case "duplicateDelete":
				room.DeleteRoom();
			break;

			case "drag":
				RoomInfo rinfo = extraInfo.roomInfo;
				UndoScene.RecordEvent("pointer", "drag", typeof(Room), room, new ExtraInfo(new RoomInfo(rinfo.floorCurrentPos, rinfo.floorLastPos)), !isUndoEvent);
				// A temporary object acts as the drag handle: MoveRoom starts at the current floor
				// position, the handle is moved to the last position, and StopRoom settles the
				// room there.
				GameObject go = new GameObject();
				go.transform.position = rinfo.floorCurrentPos;
				room.MoveRoom(go, false);
				go.transform.position = rinfo.floorLastPos;
				room.StopRoom(false);
				GameObject.Destroy(go);
				room.SetFloorCeilRenderQueue();
			break;
		}
	}

	private void PerformRoomWallHeightOperations()
	{
		Debug.Log("should redo");
		// The cast fails unless the target is a LinkedList<Wall>; null is handled just below.
		LinkedList<Wall> allwalls = (LinkedList<Wall>)this.currentObj;
		if(allwalls == null)
		{
			UndoScene.SkipToPreviousOperation(isUndoEvent);
			return;
		}
		switch(this.undoEventName)
		{
			case "roomWallHeight":
				// The counter-step saves the first wall's world height together with the same UI
				// controls and their values.
				UndoScene.RecordEvent("pannel", "roomWallHeight", typeof(LinkedList<Wall>), allwalls, new ExtraInfo(
				new WallInfo(allwalls.First.Value.MainWall.lossyScale.y, extraInfo.wallInfo.wallHeightInputField, extraInfo.wallInfo.wallHeightDrpDown, 
				extraInfo.wallInfo.wallheightFieldText, extraInfo.wallInfo.wallheightDropIndex)), !isUndoEvent);

				UITextField wallHeightTxtFld = extraInfo.wallInfo.wallHeightInputField;
				tk2dUIDropDownMenu wallHeightDropdwn = extraInfo.wallInfo.wallHeightDrpDown;
				float wallHeight = 0f;
				wallHeight = mousePointer.guiCamera.GetComponent<selectedWallPannel>().GetCurrentWallHeight(extraInfo.wallInfo.wallHeight, true);
				// Only the UI fields change here. The height is divided by 12 into feet, the whole
				// part from FractionSplit goes to the text field, and the remainder times 12,
				// rounded, becomes the dropdown index. If the split returned 8 for 8.5, the index
				// would be 6.
				float convInFeet = wallHeight / 12f;
				float[] splitFt = mousePointer.guiCamera.GetComponent<productInfopannel>().FractionSplit(convInFeet);
				wallHeightTxtFld.Text = splitFt[0].ToString();
				float tempdecimal = 0;
				tempdecimal = convInFeet - splitFt[0];
				float[] splitIn = mousePointer.guiCamera.GetComponent<productInfopannel>().FractionSplit(tempdecimal * 12f);
				wallHeightDropdwn.Index = Mathf.RoundToInt(splitIn[0]);
			break;
		}
	}

	private void PerformWallOperations()
	{
		// The wall panel records its Wall_New under typeof(Wall) too; those steps are left alone here.
		if(!(this.currentObj is Wall))
		{
			return;
		}
		Wall wall = (Wall)this.currentObj;
		if(wall == null)
		{
			UndoScene.SkipToPreviousOperation(isUndoEvent);
			return;
		}
		switch(this.undoEventName)
		{
			case "delete":
				wall.DeleteWall();
			break;

			// SetWallTexture and SetWallThickness record an undo step of their own, which is taken
			// off again after the step recorded here.
			case "decorate":
				WallInfo winfo = extraInfo.wallInfo;
				UndoScene.RecordEvent("pointer", "decorate", typeof(Wall), wall, new ExtraInfo(
				new WallInfo(winfo.isFront ? wall.frontTextureMat : wall.backTextureMat, winfo.myProduct, winfo.isFront)), !isUndoEvent);
				wall.SetWallTexture(winfo.mythumb, winfo.myProduct, winfo.isFront);
				UndoScene.RemoveLastOperation();
			break;

			case "thickness":
				UndoScene.RecordEvent("pannel", "thickness", typeof(Wall), wall, new ExtraInfo(
				new WallInfo(wall.innerthickness, wall.outerthickness)), !isUndoEvent);
				// The thicknesses are kept in millimetres and set in the unit shown, as a load does.
				float unit = productInfopannel.measurementUnit == "in" ? 0.0393701f : 1f;
				wall.SetWallThickness(extraInfo.wallInfo.innerThickness * unit, extraInfo.wallInfo.outerThickness * unit);
				UndoScene.RemoveLastOperation();
			break;
		}
	}

	private void PerformPillarOperations()
	{
		Pillar pillar = (Pillar)this.currentObj;
		if(pillar == null)
		{
			UndoScene.SkipToPreviousOperation(isUndoEvent);
			return;
		}
		switch(this.undoEventName)
		{
			case "drag":
			UndoScene.RecordEvent("pointer", "drag", typeof(Pillar), pillar, new ExtraInfo(
			new PillarInfo(pillar.transform.position)), !isUndoEvent);
			// After moving the pillar back, its walls are re-aligned and every room touching it
			// rebuilds its floor.
			pillar.transform.position = extraInfo.pillarInfo.objPos;

			pillar.rotateAllWalls();
			foreach(Room eachRoom in pillar.rooms)
			{
				eachRoom.CreateRoomFloor();
			}
			break;

			case "delete":
				pillar.DeletePillar();
			break;
		}
	}

	private void PerformWallOpeningOperations()
	{
		WallOpening wOpening = (WallOpening)this.currentObj;
		if(wOpening == null)
		{
			UndoScene.SkipToPreviousOperation(isUndoEvent);
			return;
		}
		switch(this.undoEventName)
		{
			case "delete":
				wOpening.DestroyWallOpening();
			break;

			case "drag":
				UndoScene.RecordEvent("pointer", "drag", typeof(WallOpening), wOpening, new ExtraInfo(
				new WallOpeningInfo(wOpening.myParentWall, wOpening.front.position)), !isUndoEvent);
				wOpening.SetParentWall(extraInfo.wallOpeningInfo.myParentWall, extraInfo.wallOpeningInfo.objPos, false);
			break;
		}
	}

	private void PerformWallOpeningEndOperations()
	{
		WallOpeningEnd wOend = (WallOpeningEnd)this.currentObj;
		if(wOend == null)
		{
			UndoScene.SkipToPreviousOperation(isUndoEvent);
			return;
		}
		switch(this.undoEventName)
		{
			case "drag":
				UndoScene.RecordEvent("pointer", "drag", typeof(WallOpeningEnd), wOend, new ExtraInfo(
				new WallOpeningEndInfo(wOend.transform.position)), !isUndoEvent);
				// Rotation is recomputed after the move so the end faces its new position.
				wOend.transform.position = extraInfo.wallopeningEndInfo.objPos;
				wOend.rotate();
			break;
		}
	}

	public IEnumerator getTextureForMat(GameObject p, ProductInfo pinfo)
	{
		ConfigStatics.PrintIt("------------ undo change attributes");
		
		//Get Image first and apply
		Texture2D texture = new Texture2D(100, 100);
		string path = pinfo.attributeTexturePath;
		if(path.Length > 0)
		{
			path = path.Trim('\n', '\r', ' ').Trim();
			UnityWebRequest www1 = UnityWebRequestTexture.GetTexture(path.Trim());
			www1.chunkedTransfer = false;
			yield return www1.SendWebRequest();

			// Takes the file name without its extension: ".../tex/oak.jpg" gives "oak.jpg", the
			// dot at index 3, an extension of length 4 and the name "oak".
			string s = path.Substring((path.LastIndexOf ("/") + 1));
			int indexOfDot = s.LastIndexOf (".");
			int substrLenafterdot = s.Substring (indexOfDot).Length;
			string fileName = s.Substring (0, s.Length - substrLenafterdot);
			texture.name = fileName;
			texture = ((DownloadHandlerTexture)www1.downloadHandler).texture;
		}
		// Each material gets the texture and its path in materialTextureList, and the dropdown
		// thumbnail is rebuilt only while this product is selected and a dropdown object was
		// recorded.
		foreach(Material mat in pinfo.matTexturelst)
		{
			mat.mainTexture = texture;
			p.GetComponent<dragSceneItems>().materialTextureList[mat] = pinfo.attributeTexturePath;
			if(mousePointer.guiCamera.GetComponent<productInfopannel>().selectedGo == p && pinfo.attributeDrpDownObj != null)
			{
				tk2dClippedSprite drop = pinfo.attributeDrpDownObj.GetComponent<tk2dClippedSprite>();
				drop.GetComponent<productTextureList>().createThumbSelf(drop.gameObject.GetComponent<tk2dUIItem>());
			}
		}
	}
}
