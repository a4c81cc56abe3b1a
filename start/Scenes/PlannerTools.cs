// Scene 1, "planner": the left tool bar and the objects behind the tools (see Planner.cs).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
	public static partial class Planner
	{
		// The left tool bar, by the names ActivateTools.ActivateToolFunctions dispatches on; the first group is the
		// build mode's (switchCamera.ModeBuildButtons), the second the 2D and 3D modes'.
		static readonly string[] BuildTools = { "a_pointer", "e_freehand", "straight_room", "d_room", "g_split", "h_wall_opening", "remove_pillar", "i_measurement" };
		static readonly string[] ViewTools = { "b_multi_product", "add_note", "add_annotation", "p_dragbackscan", "someTool", "j_object_position", "k_undo", "l_redo" };

		/// <summary>
		/// Builds the left tool bar and the objects its tools drive, then calls the other bar and
		/// popup builders. ExitPopup is set here before CommandBars runs, and that method hangs the
		/// exit buttons on it, so this order must hold.
		/// </summary>
		static void Tools()
		{
			ActivateTools at = Get<ActivateTools>();
			switchCamera sc = Get<switchCamera>();
			GameObject bar = Make("LeftToolBar", s_GuiCam.transform, new Vector3(-6f, 0f, 5f), GuiLayer);
			Dictionary<string, GameObject> items = new Dictionary<string, GameObject>();
			// One index walks both arrays: 0 to 7 are BuildTools, 8 to 15 map to ViewTools[i - 8].
			for (int i = 0; i < BuildTools.Length + ViewTools.Length; i++)
			{
				bool build = i < BuildTools.Length;
				string name = build ? BuildTools[i] : ViewTools[i - BuildTools.Length];
				// y restarts for each group: a_pointer (i = 0) and b_multi_product (i = 8, index
				// 0) both sit at 2.496, and i_measurement (index 7) sits at 2.496 - 5.25 = -2.754.
				// The two columns overlap, and only one group is active at a time. Every tool
				// sends ActivateToolFunctions to the grid camera, which tells the tools apart by
				// the item it is sent.
				GameObject b = ToolButton(name, bar.transform, new Vector3(-0.03f, 2.496f - (build ? i : i - BuildTools.Length) * 0.75f, 0.01f), s_GridCam, "ActivateToolFunctions");
				b.AddComponent<CommonSpriteFunctions>().cam = s_GuiCam.GetComponent<Camera>();
				// Only the build group starts active; the view buttons wait for switchCamera's
				// mode lists.
				b.SetActive(build);
				items[name] = b;
				(build ? sc.ModeBuildButtons : sc.Mode2DLeftButtons).Add(b);
				// View buttons go in both the 2D and the 3D list, so both modes show the same
				// column.
				if (!build) sc.Mode3DLeftButtons.Add(b);
				sc.toolButtonList.Add(b.GetComponent<tk2dUIItem>());
			}
			// These lookups throw KeyNotFoundException if the names are dropped from BuildTools or
			// ViewTools.
			at.pointerButton = items["a_pointer"].GetComponent<tk2dUIItem>();
			// The back scan panel gets the same pointer item as ActivateTools, not a copy.
			Get<BackScanPannel>().a_pointerUIITem = at.pointerButton;
			at.btnAddNotes = items["add_note"].GetComponent<CommonSpriteFunctions>();
			at.pointerGo = Make("pointerTools", s_GuiCam.transform);
			at.undoGo = Make("undoPannel", s_GuiCam.transform);
			at.redoGO = Make("redoPannel", s_GuiCam.transform);
			at.undoGo.SetActive(false);
			at.redoGO.SetActive(false);
			at.ExitPopup = Make("ExitPopup", s_GuiCam.transform);
			// The undo, redo and exit panels exist from the start but stay hidden until their
			// tools open them.
			at.ExitPopup.SetActive(false);

			// The objects behind the tools.
			Add<rotateGizmoOfff>(s_Grid);
			GameObject rotater = Make("rotater", null, new Vector3(100000f, 100000f, 10000f), 0, typeof(BoxCollider));
			rotater.GetComponent<BoxCollider>().center = new Vector3(0f, 18.63f, 0f);
			Add<rotate_tool_new>(rotater, true, "target");
			at.rotater = rotater;
			GameObject creater = Make("ObjReader", null);
			Add<createDragetitems>(creater, true, "draggedObj", "lastCreated2dObjPair", "lastCreated3dObjPair", "dragsceneScript", "ThreeDCamera");
			at.ObjCreater = creater;
			// The one ObjReader object is shared by ActivateTools, the rotateGizmoOfff added to
			// the grid above, and productInfopannel.
			Get<rotateGizmoOfff>().objcreater = creater;
			Get<productInfopannel>().objReader = creater;
			GameObject measure = Make("MeasuringTool", null);
			Add<MeasuringTool>(measure);
			at.measurementGo = measure;
			GameObject opening = Make("WallOpeningTool", null);
			Add<WallOpeningTool>(opening);
			at.wall_openingGo = opening;
			GameObject snap = Make("GridSnap", s_GuiCam.transform, typeof(TextMesh), typeof(tk2dUIScrollbar));
			Add<GridSlider>(snap, true);
			at.gridSliderScript = snap.GetComponent<GridSlider>();
			// The back scan: a plane just over the grid, whose collider only the drag tool turns on (a Plane is 10 units;
			// LoadScene scales it 0.4 per metre), hidden until a design with a scan loads, and its bubble.
			GameObject backscan = GameObject.CreatePrimitive(PrimitiveType.Plane);
			// The scan comes from CreatePrimitive rather than Make, so it is added to s_Roots by
			// hand, as PrintControls does for its corner cubes.
			s_Roots.Add(backscan);
			backscan.name = "BackScan";
			backscan.transform.position = new Vector3(135f, 0.01f, -87f);
			Add<BackScan>(backscan);
			backscan.AddComponent<LE_Object>();
			GameObject scanRotater = Make("backScanRotater", null, Vector3.zero, 0, typeof(BoxCollider));
			// The scan's own rotater works against the grid camera. It stays inactive and is
			// handed to BackScanPannel, which owns it from here on.
			Add<rotate_tool_new>(scanRotater, false, "target").gridCam = s_GridCam.GetComponent<Camera>();
			scanRotater.SetActive(false);
			Get<BackScanPannel>().rotateTool = scanRotater;
			at.backScanScript = backscan.GetComponent<BackScan>();
			// BackScanPanel in PlannerSave.cs moves this bubble to a corner and shrinks its
			// collider, so Tools must have run before it.
			GameObject bubble = Make("BackscanBubble", backscan.transform, typeof(BoxCollider));
			Get<BackScanPannel>().backscanBubble = bubble;
			Get<clicker>().backscan = backscan;
			Get<clicker>().backscanBubble = bubble;
			Get<LoadScene>().backScanObj = backscan;
			// The scan is hidden only after clicker, LoadScene, BackScanPannel and ActivateTools
			// all hold it.
			backscan.SetActive(false);

			MainBar();
			CommandBars();
			Notes();
			Annotations();
			Walkthrough();
			NotesMeasure();
		}

		// The top bar's catalogue buttons: each names its top category (the catalogue's <name>, case aside), and a click
		// sends productXmlParser.CurrentClickedButton; "a_structure" is the one shown first.
		static void MainBar()
		{
			GameObject bar = Make("MainToolBar", s_GuiCam.transform, new Vector3(-4f, 3.2f, 5f), GuiLayer);
			string[] names = { "a_structure", "b_icon", "c_decorate", "d_accessibility", "e_people", "favourite_products" };
			string[] titles = { "Structure", "Icon", "Decorate", "Accessibility", "People", "Favourite" };
			// names and titles are parallel arrays. The loop bounds on names, so a shorter titles
			// array throws at titles[i].
			for (int i = 0; i < names.Length; i++)
			{
				// Buttons step 0.8 along x, so the sixth (i = 5) sits at x = 4.
				GameObject b = Make(names[i], bar.transform, new Vector3(i * 0.8f, 0f, 0f), GuiLayer, typeof(tk2dClippedSprite), typeof(BoxCollider), typeof(tk2dUIItem));
				b.GetComponent<BoxCollider>().size = new Vector3(0.7f, 0.4f, 0.1f);
				b.GetComponent<tk2dClippedSprite>().SetSprite(names[i]);
				Make("label", b.transform, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>().text = titles[i];
				sendmessageMain m = b.AddComponent<sendmessageMain>();
				// Both name fields get the visible title, such as "Structure", not the sprite name
				// "a_structure".
				m.thisName = m.ThisButtonName = titles[i];
				b.AddComponent<CommonSpriteFuncMainBtns>();
				// The first button, a_structure, is the parser's current button from the start.
				if (i == 0) Get<productXmlParser>().currentButton = m;
			}
		}

		// The top right bar (settings, help, exit, undo, redo, save, load, cart, print, picture, share, full screen), the
		// right bar's view buttons (CommonSpriteFuncRigtTools, "build_button" first) and the exit popup's buttons.
		static void CommandBars()
		{
			GameObject gui = s_GuiCam, grid = s_GridCam;
			// Each row is name, target and method, in that order. The casts in the loop throw
			// InvalidCastException if a row is reordered.
			object[][] top = {
				new object[] { "settings_icon", gui, "showHideSettings" }, new object[] { "help", grid, "OpenHelpPage" }, new object[] { "exit", grid, "ShowExitPopup" },
				new object[] { "undo", gui, "PerformLastUndoOperationFromButton" }, new object[] { "redo", gui, "PerformLastRedoOperationFromButton" },
				new object[] { "save", gui, "ShowSavePopup" }, new object[] { "load", gui, "ShowNewLoadPopup" }, new object[] { "cart", gui, "ShowShoppingCart" },
				new object[] { "print", gui, "ShowPrintFieldsPopup" }, new object[] { "camera", gui, "ClickPicture" }, new object[] { "share", gui, "ShowShareMenu" },
				new object[] { "fullscreen", gui, "SetFullScreen" } };
			GameObject bar = Make("TopRightBar", gui.transform, new Vector3(1.5f, 3.2f, 5f), GuiLayer);
			// Twelve items spaced 0.42 apart run from x = 0 to x = 4.62.
			for (int i = 0; i < top.Length; i++)
				ToolButton((string)top[i][0], bar.transform, new Vector3(i * 0.42f, 0f, 0f), (GameObject)top[i][1], (string)top[i][2]);
			// The Find works because ToolButton names each object after the first entry of its
			// row.
			Get<ActivateTools>().exitIcon = bar.transform.Find("exit").GetComponent<tk2dClippedSprite>();

			GameObject right = Get<SettingsMenu>().rightToolBarAnimation.gameObject;
			object[][] views = { new object[] { "build_button", s_PlanCam, "Switch2D" }, new object[] { "top_button", s_PlanCam, "SwitchTop3D" },
				new object[] { "walkthrough_button", gui, "switchWalkthrough" } };
			// The three view buttons step down from y = 1.5 through 0.75 to 0.
			for (int i = 0; i < views.Length; i++)
				ToolButton((string)views[i][0], right.transform, new Vector3(0f, 1.5f - i * 0.75f, 0f), (GameObject)views[i][1], (string)views[i][2])
					.AddComponent<CommonSpriteFuncRigtTools>();

			// All three exit buttons sit at the popup's origin and send the same ExitPopupAction
			// to the grid camera. The handler can tell them apart only by the item it receives.
			foreach (string n in new[] { "Ok_button", "Cancel_button", "Close_icon" })
				ToolButton(n, Get<ActivateTools>().ExitPopup.transform, Vector3.zero, grid, "ExitPopupAction");
		}

		// A tool-bar item: sprite, collider on the GUI layer, and a click that sends method to target with the item.
		static GameObject ToolButton(string name, Transform parent, Vector3 localPos, GameObject target, string method)
		{
			GameObject b = Make(name, parent, localPos, GuiLayer, typeof(tk2dClippedSprite), typeof(BoxCollider), typeof(tk2dUIItem));
			// Every tool-bar item carries the "buttonTags" tag.
			b.tag = "buttonTags";
			b.GetComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.1f);
			// The sprite is looked up by the object's name, so renaming a button needs a sprite of
			// the same name.
			b.GetComponent<tk2dClippedSprite>().SetSprite(name);
			tk2dUIItem item = b.GetComponent<tk2dUIItem>();
			item.sendMessageTarget = target;
			item.SendMessageOnClickMethodName = method;
			return b;
		}

		// The notes popup (ActivateTools.notesController): the controller stays active, the popup (font size, style
		// and colour buttons, text fields, on/off-plan toggle) opens on a click; the on-plan note prefab.
		static void Notes()
		{
			// The controller stays active under the GUI camera; only its popup child is hidden, at
			// the end of this method.
			GameObject go = Make("NotesController", s_GuiCam.transform);
			AddNotesPopup_script n = Add<AddNotesPopup_script>(go, true, "enteredEzTextMesh", "enteredText");
			Get<ActivateTools>().notesController = go;
			Transform popup = Make("kg_Popup_Note", go.transform, new Vector3(0f, 0f, 4f), GuiLayer).transform;
			n.kg_Popup_Note = popup.gameObject;
			tk2dUIDropDownMenu1 size = SceneKit.Make<tk2dUIDropDownMenu1>("Fontsize_DropDown", popup);
			size.ItemList = new List<string> { "10", "12", "14", "16", "18", "20", "24", "28", "32", "36" };
			// One row serves as the template the drop-down copies for its items. It is hidden so
			// only the copies show, and each row sends FontSize to the controller.
			GameObject row = Make("DropDownItem", size.transform, typeof(tk2dUIDropDownItem1), typeof(tk2dUIItem));
			Make("label", row.transform, typeof(TextMesh));
			row.GetComponent<tk2dUIItem>().sendMessageTarget = go;
			row.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "FontSize";
			size.dropDownItemTemplate = row.GetComponent<tk2dUIDropDownItem1>();
			row.SetActive(false);
			n.fontSizeDropdown = size;
			n.go_TextInput = Make("TextInput", popup, typeof(TextMesh));
			GameObject field = Make("NoteTextInput", popup, typeof(RectTransform), typeof(InputField));
			n.noteTextInput = field.GetComponent<InputField>();
			n.noteTextInput.textComponent = SceneKit.Make<Text>("Text", field.transform);
			n.addNoteField = SceneKit.Make<UITextField>("AddNoteField", popup);
			n.Ariel_Normal = SceneKit.Make<SpriteText>("Ariel_Normal", n.addNoteField.transform);
			n.Ariel_Bold = SceneKit.Make<SpriteText>("Ariel_Bold", n.addNoteField.transform);
			n.Ariel_Bold_Italic = SceneKit.Make<SpriteText>("Ariel_Bold_Italic", n.addNoteField.transform);
			n.Ariel_Italic = SceneKit.Make<SpriteText>("Ariel_Italic", n.addNoteField.transform);
			n.fontStyleList = new List<SpriteText> { n.Ariel_Normal, n.Ariel_Bold, n.Ariel_Bold_Italic, n.Ariel_Italic };
			// The note field starts in the normal style, which is also the default the script
			// resets to.
			n.addNoteField.spriteText = n.defaultTextStyleSprite = n.Ariel_Normal;
			n.txtOffScreenNoteNumber = SceneKit.Make<tk2dUITextInput1>("OffScreenNoteNumber", popup);
			n.buttonNotesTypeToggle = SceneKit.Make<tk2dUIToggleButton>("NotesTypeToggle", popup);
			// The on/off-plan toggle starts on.
			n.buttonNotesTypeToggle.IsOn = true;
			n.buttonNotesTypeToggle.sendMessageTarget = go;
			n.buttonNotesTypeToggle.SendMessageOnToggleMethodName = "NotesTypeOnOff";
			// Bold and Italic both send Fontstyle, so the script tells them apart by the item's
			// name.
			foreach (string b in new[] { "Bold", "Italic" }) PopupButton(b, popup, go, "Fontstyle");
			PopupButton("Ok", popup, go, "Ok_notesPopup");
			PopupButton("Close", popup, go, "Close_notesPopup");
			PopupButton("Delete", popup, go, "DeleteNote");
			Color32[] colors = { n.color1, n.color2, n.color3, n.color4, n.color5, n.color6 };
			for (int i = 0; i < colors.Length; i++)
			{
				// Each colour entry is named "color" plus its 1-based index (i = 0 gives
				// "color1"), and its button has the same name. ColorPicker can therefore match a
				// clicked button to its entry.
				AddNotesPopup_script.colors c = new AddNotesPopup_script.colors { name = "color" + (i + 1), color = colors[i] };
				n.popupColors.Add(c);
				PopupButton(c.name, popup, go, "ColorPicker");
			}
			popup.gameObject.SetActive(false);
			rotateGizmoOfff rg = Get<rotateGizmoOfff>();
			rg.notesPopup = popup.gameObject;
			rg.notesPopupController = go;
			n._NoteListParent = Make("NotesList", null);
			n.noteInfo = Make("noteInfo", go.transform, typeof(TextMesh));
			n.maskedMat = Mat("NoteMask", Color.white);

			// An on-plan note: a text mesh with a collider to drag it by.
			GameObject note = Make("Note3DText", null, typeof(TextMesh), typeof(BoxCollider), typeof(DragGameObject_Mouse));
			// Notes use LabelLayer, which ScreenRecorder's HideMeasureLayerMask leaves out when it
			// captures without measures.
			note.layer = LabelLayer;
			n._prefab3dText = Player.MakeAsset(note);
		}

		// A popup's button: a click sends method to target with the item.
		static GameObject PopupButton(string name, Transform parent, GameObject target, string method)
		{
			// Unlike ToolButton, this adds no sprite, no tag and no collider size. The layer is
			// set on the next line instead of through Make.
			GameObject b = Make(name, parent, typeof(tk2dUIItem), typeof(BoxCollider));
			b.layer = GuiLayer;
			b.GetComponent<tk2dUIItem>().sendMessageTarget = target;
			b.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = method;
			return b;
		}

		/// <summary>
		/// The annotation design popup starts hidden; rotateGizmoOfff holds it to show it.
		/// </summary>
		static void Annotations()
		{
			GameObject go = Make("AnnotationsDesignPopup", s_GuiCam.transform);
			go.SetActive(false);
			Add<AnnotationsController>(go);
			Get<rotateGizmoOfff>().annotationsDesignPopup = go;
		}

		// The walkthrough controls and the first-person player, hidden until a walkthrough starts.
		static void Walkthrough()
		{
			GameObject wt = Make("Walkthrough", null);
			Add<Walktrough_script>(wt);
			Get<switchCamera>().walkThroughObj = wt;
			GameObject pads = Make("WalkthroughControls", s_GuiCam.transform);
			Add<WalktroughToolFunctions>(pads);
			pads.SetActive(false);
			GameObject player = Make("FPSController", null);
			// The light is a child of the player, so it moves with the player and is hidden along
			// with it.
			Make("FPSLight", player.transform, typeof(Light));
			player.SetActive(false);
			Get<switchCamera>().walktroughFpscntr = player;
			// switchCamera and Walktrough_script hold the same hidden player object.
			Get<Walktrough_script>().go_fpc = player;
			GameObject pad = Make("joyStick", s_GuiCam.transform, typeof(tk2dUIItem));
			VPad v = Add<VPad>(pad);
			v.uiItem = pad.GetComponent<tk2dUIItem>();
			// The joystick's tk2dUIItem is shared with cameraZoom.
			Get<cameraZoom>().joyStick = v.uiItem;
		}
	}
}
