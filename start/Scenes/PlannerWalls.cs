// Scene 1, "planner": the walls-and-rooms part (jobs P6, P10-P12): the old drawing tool's two tool-bar items, and the
// controls of the wall and room panels that PlannerPanels.cs lists (tabs, buttons, fields), each wired to the panel
// method the scene calls (see Planner.cs).
using UnityEngine;

namespace Start
{
	public static partial class Planner
	{
		static void Walls()
		{
			OldDrawingTool();
			WallPanelControls();
			RoomPanelControls();
		}

		// The old drawing tool (CreateWallPillar and Wall/Pillar/Room): free walls (ToggleFHConstructour, the pencil) and
		// straight walls (StraightLineOn), beside the build tools; the pointer tool (a_pointer) switches it off again.
		static void OldDrawingTool()
		{
			switchCamera sc = Get<switchCamera>();
			Transform bar = s_GuiCam.transform.Find("LeftToolBar");
			string[][] items = { new[] { "freehand_walls", "ToggleFHConstructour" }, new[] { "straight_walls", "StraightLineOn" } };
			for (int i = 0; i < items.Length; i++)
			{
				GameObject b = ToolButton(items[i][0], bar, new Vector3(0.72f, 1.746f - i * 0.75f, 0.01f), s_GridCam, items[i][1]);
				sc.ModeBuildButtons.Add(b);
				sc.toolButtonList.Add(b.GetComponent<tk2dUIItem>());
			}
		}

		// The wall panel: the tabs, the lock, hide and delete buttons, the measure tab's length, direction and height
		// controls, the thickness tab's fields, and the face thumbnails.
		static void WallPanelControls()
		{
			selectedWallPannel w = Get<selectedWallPannel>();
			GameObject gui = s_GuiCam;
			// The tabs are group items too: the panel shows every group item when it opens, after the measure tab hid
			// the tabs. Group 1 is the title row, 3 the lock, 4 and 6 stay hidden; the info tab also shows the
			// decorate tab and its content ([1]: hide and delete).
			string[][] tabs = { new[] { "InfoTab", "ShowWallInfo" }, new[] { "ThicknessTab", "ShowWallThicknessMenu" }, new[] { "MeasureTab", "ShowWallMeasureContent" }, new[] { "DecorateTab", "ActivateDecorateMode" } };
			int[] tabGroups = { 0, 2, 5, -1 };
			for (int i = 0; i < tabs.Length; i++)
			{
				GameObject t = w.wallNavButtons[i].gameObject;
				if (tabGroups[i] >= 0)
				{
					UnityEngine.Object.DestroyImmediate(w.wallGroupItems[tabGroups[i]].pageButton);
					w.wallGroupItems[tabGroups[i]].pageButton = t;
					w.wallGroupItems[tabGroups[i]]._name = tabs[i][0];
				}
				Rename(t, tabs[i][0], new Vector3(-3f + i * 0.55f, -1.7f, 5f));
				PanelButton(t, gui, tabs[i][1]);
			}
			Rename(w.wallGroupItems[1], "WallTitle", new Vector3(-3f, -2.2f, 5f));
			Rename(w.wallGroupItems[3], "LockWall", new Vector3(-2.45f, -2.2f, 5f));
			Rename(w.wallGroupItems[4], "WallPortable", new Vector3(-1.9f, -2.2f, 5f));
			Rename(w.wallGroupItems[6], "DecorateWall", new Vector3(-1.35f, -2.2f, 5f));
			PanelButton(w.wallGroupItems[3].pageButton, gui, "lockWall");
			Rename(w.wallInfoContent[1], "WallActions", new Vector3(-0.8f, -2.2f, 5f));
			PanelButton(SceneKit.Make("HideWall", w.wallInfoContent[1].pageButton.transform), gui, "ShowHideWall");
			PanelButton(SceneKit.Make("DeleteWall", w.wallInfoContent[1].pageButton.transform), gui, "DeleteSelectedWall").transform.localPosition = new Vector3(0.55f, 0f, 0f);

			// The measure tab ([0], shown and hidden with the tab) holds the others; [2] the length and height rows.
			string[] measures = { "WallMeasure", "WallMeasure1", "WallLength", "WallMeasure3" };
			for (int i = 0; i < measures.Length; i++) Rename(w.wallMEasureContent[i], measures[i], i == 0 ? new Vector3(0f, -2.7f, 5f) : Vector3.zero);
			Transform measure = w.wallMEasureContent[0].pageButton.transform;
			for (int i = 1; i < w.wallMEasureContent.Count; i++) w.wallMEasureContent[i].pageButton.transform.SetParent(measure, false);
			Transform length = w.wallMEasureContent[2].pageButton.transform;
			w.wallLengthInput = SceneKit.Make<UITextField>("WallLengthField", length);
			w.inchDropDown = SceneKit.Make<tk2dUIDropDownMenu>("WallLengthInch", length);
			w.measureUnitText = SceneKit.Make<TextMesh>("WallLengthUnit", length);
			w.upDownOptions = SceneKit.Make("UpDownOptions", length);
			w.LeftRightOptions = SceneKit.Make("LeftRightOptions", length);
			string[] directions = { "Up", "Down", "Left", "Right" };
			for (int i = 0; i < directions.Length; i++)
			{
				GameObject d = PanelButton(SceneKit.Make(directions[i], (i < 2 ? w.upDownOptions : w.LeftRightOptions).transform, typeof(tk2dClippedSprite)), gui, "selectDirection");
				d.transform.localPosition = new Vector3(i * 0.55f, 0f, 0f);
				d.GetComponent<tk2dClippedSprite>().SetSprite("direction_" + directions[i].ToLower());
				TextMesh label = SceneKit.Make<TextMesh>("label", d.transform);
				label.text = directions[i];
				w.wallDirectiontxtMshLst.Add(label);
			}
			PanelButton(SceneKit.Make("ApplyLength", length), gui, "ChangeWallDaimensions");
			PanelButton(SceneKit.Make("MovePillars", length), gui, "MovePillarUi");
			PanelButton(SceneKit.Make("MultiplePillars", length), gui, "EnableMultiplePillarSelection");
			w.wallHeightField = SceneKit.Make<UITextField>("WallHeightField", length);
			w.wallHeightinchDropDown = SceneKit.Make<tk2dUIDropDownMenu>("WallHeightInch", length);
			w.wallHeightMeasureUnit = SceneKit.Make<TextMesh>("WallHeightUnit", length);
			// Whole inches beside the feet of the imperial length and height.
			foreach (tk2dUIDropDownMenu m in new[] { w.inchDropDown, w.wallHeightinchDropDown })
				for (int i = 0; i < 12; i++) m.ItemList.Add(i.ToString());
			PanelButton(SceneKit.Make("ApplyHeight", length), gui, "ApplyIncreasedHeight");
			PanelButton(SceneKit.Make("ResetHeight", length), gui, "ResetWallHeighttoDefault");

			// The thickness tab: the inner and outer fields, their inch lists and the button that applies them.
			Rename(w.wallThicknessContent[0], "WallThickness", new Vector3(0f, -2.7f, 5f));
			Transform thickness = w.wallThicknessContent[0].pageButton.transform;
			w.leftField = SceneKit.Make<UITextField>("InnerThicknessField", thickness);
			w.rightField = SceneKit.Make<UITextField>("OuterThicknessField", thickness);
			foreach (tk2dUIDropDownMenu m in w.thichknessInchList) m.transform.SetParent(thickness, false);
			PanelButton(SceneKit.Make("ApplyThickness", thickness), gui, "UpdateWallThickness");

			// The info tab's face thumbnails (top, bottom, back, front, right, left), each loading its texture product's
			// picture, and their names.
			Rename(w.wallInfoContent[0], "WallFaces", new Vector3(0f, -2.7f, 5f));
			Transform info = w.wallInfoContent[0].pageButton.transform;
			productInfopannel p = Get<productInfopannel>();
			for (int i = 0; i < p.wallThumbnailSpriteTexture.Count; i++)
			{
				p.wallThumbnailSpriteTexture[i].transform.SetParent(info, false);
				p.wallThumbnailSpriteTexture[i].gameObject.AddComponent<WallTextureThumbnail>();
				w.wallTextureNameTextmeshList[i].transform.SetParent(p.wallThumbnailSpriteTexture[i].transform, false);
			}
		}

		// The room panel: the label field and its buttons, the dimensions, ceiling and wall-height buttons, the floor and
		// ceiling thumbnails, and the wall-height menu (all the room's walls at one height, or back to the default).
		static void RoomPanelControls()
		{
			selectedRoomPannel r = Get<selectedRoomPannel>();
			GameObject gui = s_GuiCam;
			Rename(r.roomGroupItems[4], "RoomLabelField", new Vector3(-3f, -2.2f, 5f));
			Rename(r.roomGroupItems[5], "FloorTextureName", new Vector3(-1f, -2.2f, 5f));
			Rename(r.roomGroupItems[7], "CeilingTextureName", new Vector3(1f, -2.2f, 5f));
			Rename(r.roomGroupItems[11], "RoomWallHeights", new Vector3(0f, -2.7f, 5f));
			UITextField label = r.roomGroupItems[4].pageButton.GetComponent<UITextField>();
			label.scriptWithMethodToInvoke = r;
			label.methodToInvoke = "UpdateRoomLabel";
			string[][] buttons = { new[] { "RoomInfo", "ShowInfoMenu" }, new[] { "RoomSize", "" }, new[] { "EditLabel", "EditRoomLabel" }, new[] { "ShowHideLabel", "ShowHideRoomlabel" }, new[] { "RoomDimensions", "ShowHideRoomDaimensions" } };
			for (int i = 0; i < buttons.Length; i++)
			{
				GameObject b = r.RoomButtonList[i].gameObject;
				b.name = buttons[i][0];
				b.transform.localPosition = new Vector3(-3f + i * 0.55f, -1.7f, 5f);
				if (buttons[i][1] != "") PanelButton(b, gui, buttons[i][1]);
			}
			Rename(r.roomGroupItems[1], "RoomViewButtons", new Vector3(-0.25f, -1.7f, 5f));
			r.showCilingBtn = PanelButton(Make("ShowHideCeiling", r.roomGroupItems[1].pageButton.transform, typeof(tk2dClippedSprite)), gui, "ShowHideRoomCieling").GetComponent<tk2dClippedSprite>();
			r.showRoomSizeMenuButton = PanelButton(Make("WallHeightsButton", r.roomGroupItems[1].pageButton.transform, typeof(tk2dClippedSprite)), gui, "ShowHideRoomWallHeightMenu").GetComponent<tk2dClippedSprite>();
			r.showRoomSizeMenuButton.transform.localPosition = new Vector3(0.55f, 0f, 0f);
			r.currentRoomTexureSprite = SceneKit.Make("FloorThumbnail", r.roomGroupItems[5].pageButton.transform, typeof(tk2dSlicedSprite), typeof(tk2dSpriteFromTexture)).GetComponent<tk2dSpriteFromTexture>();
			r.currentCeilingTexureSprite = SceneKit.Make("CeilingThumbnail", r.roomGroupItems[7].pageButton.transform, typeof(tk2dSlicedSprite), typeof(tk2dSpriteFromTexture)).GetComponent<tk2dSpriteFromTexture>();
			r.FloorTextureInfo = PanelButton(SceneKit.Make("FloorMoreInfo", r.roomGroupItems[5].pageButton.transform), gui, "RedirectToRoomMoreInfo");
			r.CeilingTextureInfo = SceneKit.Make("CeilingMoreInfo", r.roomGroupItems[7].pageButton.transform);

			Transform heights = r.roomGroupItems[11].pageButton.transform;
			r.AllWallOfRoomHeightField = SceneKit.Make<UITextField>("AllWallsHeightField", heights);
			r.AllWallOfRoomHeightInchDropDown = SceneKit.Make<tk2dUIDropDownMenu>("AllWallsHeightInch", heights);
			PanelButton(SceneKit.Make("ApplyAllWallsHeight", heights), gui, "ChangeAllWallsHeightofSelectedRoom");
			PanelButton(SceneKit.Make("ResetAllWallsHeight", heights), gui, "ResetDefaultWallSize");
			PanelButton(SceneKit.Make("CloseWallHeights", heights), gui, "HideRoomWallHeightMenu");
		}

		// A panel entry named after what it holds, on the panel's row.
		static void Rename(selectedWallPannel.Tools t, string name, Vector3 localPos) { Rename(t.pageButton, name, localPos); t._name = name; }
		static void Rename(selectedRoomPannel.Tools t, string name, Vector3 localPos) { Rename(t.pageButton, name, localPos); t._name = name; }
		static void Rename(GameObject go, string name, Vector3 localPos)
		{
			go.name = name;
			go.transform.localPosition = localPos;
		}

		// A panel's button: a collider on the GUI layer and a tk2d item whose click sends method to target with the item.
		static GameObject PanelButton(GameObject go, GameObject target, string method)
		{
			go.layer = GuiLayer;
			if (go.GetComponent<BoxCollider>() == null) go.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.1f);
			tk2dUIItem item = go.GetComponent<tk2dUIItem>() ?? go.AddComponent<tk2dUIItem>();
			item.sendMessageTarget = target;
			item.SendMessageOnClickMethodName = method;
			return go;
		}
	}
}
