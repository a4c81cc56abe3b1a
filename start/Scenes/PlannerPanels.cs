// Scene 1, "planner": the GUI camera's scripts and the panels their Awake/Start/Update read (see Planner.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
	public static partial class Planner
	{
		/// <summary>
		/// Registers the GUI camera's components first and builds their objects afterwards, because
		/// each later step, including the helper calls at the end, reaches those components only by
		/// type through Get&lt;T&gt;() and not through references held here.
		/// </summary>
		static void Panels()
		{
			GameObject gui = s_GuiCam;
			Add<ConfigStatics>(gui);
			Add<productInfopannel>(gui, true, "selectedGo", "dragsceneScript", "selectedDropDownBtn", "lastListedDropDown", "lastSelected", "lastCreatedMaskObj", "texture", "multipleProductParent");
			Add<selectedWallPannel>(gui, true, "currentCreatedWall", "selectedPortableDropDown", "info", "createWallPillarScript");
			Add<selectedRoomPannel>(gui, true, "selectedFloorNonStatic", "lastListedDropDown", "info", "roomContainerForRotate");
			Add<selectedMeasurePannel>(gui, true, "info");
			Add<SaveScene>(gui);
			Add<LoadScene>(gui);
			Add<clicker>(gui, true, "DropDownScript", "Cam1", "ThisCamera", "image", "frame1", "frame2", "frame3", "frame4");
			Add<ShoppingCart>(gui);
			Add<BackScanPannel>(gui, true, "info", "selectedBackScan", "scanLine");
			Add<productXmlParser>(gui, true, "lastButton", "thisObj");
			Add<SettingsMenu>(gui);
			Add<switchCamera>(gui);
			Add<lastweld>(gui);
			Add<UndoScene>(gui);
			Add<ProductMeasurement>(gui);
			Add<dropDown>(gui);
			Add<saveFunction>(gui);
			Add<_Gamesave>(gui);

			// The back button's clicks go to the GUI camera object itself as a "GoBack" message,
			// so whichever component on that object has a GoBack method handles it.
			productXmlParser px = Get<productXmlParser>();
			px.shaderCollection = new ShaderVariantCollection();
			px.backButton = Make("backButton", gui.transform, typeof(tk2dClippedSprite), typeof(BoxCollider), typeof(tk2dUIItem));
			px.backButton.GetComponent<tk2dUIItem>().sendMessageTarget = gui;
			px.backButton.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "GoBack";
			// One "info" prefab is shared by three panels; if Resources holds no GameObject of
			// that name, Resources.Load returns null and all three fields stay null.
			GameObject info = (GameObject)Resources.Load("info", typeof(GameObject));
			Get<BackScanPannel>().infoPRefab = info;
			Get<selectedWallPannel>().wallInfoPRefab = info;
			Get<selectedMeasurePannel>().measureInfoPrefab = info;
			// Products (PlannerProducts.cs) later finds "WallPannel", "RoomPannel" and
			// "MeasurePannel" under the GUI camera by name and reads productPannel, buttonPannel
			// and productTransformTools, so these builders must run before it and keep those
			// names.
			PrintPopup(gui.transform);
			ProductMenu(gui.transform);
			SettingsPanel(gui.transform);
			CartPopup(gui.transform);
			LoadPopup(gui.transform);
			ProductPanel(gui.transform);
			WallPanel(gui.transform);
			RoomPanel(gui.transform);
			MeasurePanel(gui.transform);
		}

		// A list of the panel's nested Tools (_name, pageButton): one child object per entry, with these components.
		static void ToolList(IList list, Transform parent, string prefix, int count, Func<int, Type[]> components = null)
		{
			// The element type comes from the list's runtime generic argument, so the list must be
			// a generic one such as List<T>; a non-generic IList has no generic arguments and
			// indexing them throws.
			Type item = list.GetType().GetGenericArguments()[0];
			for (int i = 0; i < count; i++)
			{
				// The entry is held as object, so if the element type is a struct, the field
				// writes below change the same boxed copy that is then added, and the values are
				// kept.
				object t = Activator.CreateInstance(item);
				// Objects are named by prefix and index, for example "wallGroupItem 3"; without a
				// components callback each object gets no extra component types.
				GameObject page = Make(prefix + " " + i, parent, components != null ? components(i) : new Type[0]);
				// The element type needs public fields named exactly "_name" and "pageButton";
				// GetField returns null for a missing one and SetValue then throws.
				item.GetField("_name").SetValue(t, page.name);
				item.GetField("pageButton").SetValue(t, page);
				list.Add(t);
			}
		}

		/// <summary>
		/// Builds count objects named by prefix and index, in index order, so list position equals
		/// the number in the name; a count of zero returns an empty list.
		/// </summary>
		static List<T> Children<T>(Transform parent, string prefix, int count) where T : Component
		{
			List<T> l = new List<T>();
			for (int i = 0; i < count; i++) l.Add(SceneKit.Make<T>(prefix + " " + i, parent));
			return l;
		}

		// The print popup that clicker.InitializePrintPopupElements finds by path, the title-block fields, and the
		// print-preview camera (ScreenRecorder on it), off until a preview opens.
		static void PrintPopup(Transform gui)
		{
			clicker c = Get<clicker>();
			GameObject popup = Make("PrinterPopup", gui);
			c.go_printerPopup = popup;
			Transform drops = Make("DropDownsContainer", popup.transform).transform;
			// Each drop-down starts on its first item (PrintChoice sets Index 0), so paper size
			// starts as "A4" and orientation as "Landscape".
			PrintChoice(drops, "Paper_Size_DropDown", "A4", "A3");
			// Both scale lists are built, one in inch fractions and one in metric ratios, and both
			// begin with "Fit to Page".
			PrintChoice(drops, "Scale_DropDown_Inch", "Fit to Page", "1/2\" = 1'", "1/4\" = 1'", "1/8\" = 1'", "1/16\" = 1'");
			PrintChoice(drops, "Scale_DropDown_MM", "Fit to Page", "1:20", "1:50", "1:100", "1:200");
			PrintChoice(drops, "Paper_Orientation_DropDown", "Landscape", "Portrait");
			Transform boxes = Make("CheckBoxesContainer", popup.transform).transform;
			Transform first = Make("FirstColumnCheckBoxes", boxes).transform, second = Make("SecondColumnCheckBoxes", boxes).transform;
			// Six check boxes are split over two columns of three, under the child names the popup
			// is searched by.
			foreach (string n in new[] { "PrintProductList", "PrintAnnotations", "ShowGrid" }) Make(n, first, typeof(tk2dUIToggleControl));
			foreach (string n in new[] { "PrintFloorTextures", "PrintOnScreenNotes", "PrintOffScreenNotes" }) Make(n, second, typeof(tk2dUIToggleControl));
			Make("PaperSize", Make("ImageSpritesContainer", popup.transform).transform, typeof(tk2dClippedSprite));
			Make("LabelTitle", popup.transform, typeof(TextMesh));
			// The popup is hidden only after all its children exist, so it is complete when it is
			// first shown.
			popup.SetActive(false);

			// The print preview's canvas: the captured image, the render texture view and the title-block fields, which
			// clicker and LoadScene read whenever the print settings are taken, so they stay active.
			cameraZoom z = Get<cameraZoom>();
			GameObject canvas = Make("ScreenPrintCanvas", gui, typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler));
			z.screenPrintCanvas = canvas.GetComponent<Canvas>();
			z.ScreenSHotDisplayImage = SceneKit.Make<Image>("ScreenShotDisplayImage", canvas.transform);
			z.screenShotRawImage = SceneKit.Make<RawImage>("ScreenShotRawImage", canvas.transform);
			Transform fields = Make("PrintFieldContainer", canvas.transform, typeof(RectTransform)).transform;
			z.printFieldContainer = (RectTransform)fields;
			// The nine title-block fields are appended to c.printFields in this order, so an index
			// into that list matches a position in this array; printFields must already be a list,
			// since it is added to and not assigned.
			foreach (string n in new[] { "plan_Title", "client_Name", "site_Address", "designer_Name", "plan_Number", "pages", "checked_By", "approved_By", "revision" })
				c.printFields.Add(Make(n, fields, typeof(RectTransform), typeof(InputField)).transform);

			// The preview camera has no parent, is orthographic, and has depth -2, so it renders
			// before any camera with a higher depth.
			GameObject shot = Make("ScreenShotCamera", null, typeof(Camera));
			shot.GetComponent<Camera>().orthographic = true;
			shot.GetComponent<Camera>().depth = -2f;
			c.ScreenShotCamera = shot.GetComponent<Camera>();
			// The ScreenRecorder component is added to the preview camera, not to the GUI camera,
			// and clicker keeps the reference that Add returns.
			c.scrrenRecoderScript = Add<ScreenRecorder>(shot);
			// Deactivating the object stops both the preview camera and its recorder until
			// something activates them.
			shot.SetActive(false);
		}

		// The catalogue menu on the right: title bar, scroll area with its content ("scrollContent", found by name),
		// the helpers that place the text buttons and the three columns of product tiles, and the templates copied
		// for each button (ProductButtonPrefab, ProductTitleMesh) and tile (spriteClone, dragged into the plan).
		static void ProductMenu(Transform gui)
		{
			productXmlParser px = Get<productXmlParser>();
			// The menu and its children are placed on GuiLayer at fixed local positions; the
			// scroll area below shows a length of 5.8 of its content.
			Transform menu = Make("ProductMenu", gui, new Vector3(4.5f, 0f, 5f), GuiLayer).transform;
			GameObject title = Make("titleBar", menu, new Vector3(0f, 2.8f, 0f), GuiLayer, typeof(TextMesh), typeof(BoxCollider), typeof(Title3dTrim));
			title.GetComponent<Title3dTrim>().myBG = SceneKit.Make<tk2dClippedSprite>("titleBG", title.transform);
			px.titleBar = title.GetComponent<TextMesh>();
			px.pathText = Make("pathText", menu, new Vector3(0f, 3.1f, 0f), GuiLayer, typeof(TextMesh)).GetComponent<TextMesh>();
			GameObject area = Make("menuScrollArea", menu, typeof(tk2dUIScrollableArea));
			GameObject content = Make("scrollContent", area.transform);
			px.scrollContent = content;
			px.menuScrollArea = area.GetComponent<tk2dUIScrollableArea>();
			px.menuScrollArea.contentContainer = content;
			px.menuScrollArea.VisibleAreaLength = 5.8f;
			GameObject bar = Make("menuScrollBar", menu, new Vector3(1.6f, 0f, 0f), GuiLayer, typeof(tk2dUIScrollbar));
			px.menuScrollBar = bar.GetComponent<tk2dUIScrollbar>();
			px.menuScrollArea.scrollBar = px.menuScrollBar;
			px.ThumbParent = Make("ThumbParent", bar.transform);
			px.thumbObj = Make("thumbObj", px.ThumbParent.transform, typeof(tk2dClippedSprite));
			px.scrollThumbSprite = px.thumbObj.GetComponent<tk2dClippedSprite>();
			px.ButtonPositionHelper = Make("ButtonPositionHelper", menu, new Vector3(0f, 2.3f, 0f), GuiLayer, typeof(tk2dUIItem)).GetComponent<tk2dUIItem>();
			px.TextPositionHelper = Make("TextPositionHelper", menu, new Vector3(-1.2f, 2.3f, -0.1f), GuiLayer, typeof(TextMesh)).GetComponent<TextMesh>();
			px.ProductTitleMesh = Make("ProductTitleMesh", menu, new Vector3(0f, 0f, -0.1f), GuiLayer, typeof(TextMesh)).GetComponent<TextMesh>();
			// The three tile helpers sit at x -0.9, 0 and 0.9 on the same row at y 2.3, giving
			// three columns 0.9 apart.
			px.LeftClippedSpriteHlp = Make("LeftClippedSpriteHlp", menu, new Vector3(-0.9f, 2.3f, 0f), GuiLayer, typeof(tk2dSpriteFromTexture)).GetComponent<tk2dSpriteFromTexture>();
			px.MiddleClippedSpriteHlp = Make("MiddleClippedSpriteHlp", menu, new Vector3(0f, 2.3f, 0f), GuiLayer, typeof(tk2dSpriteFromTexture)).GetComponent<tk2dSpriteFromTexture>();
			px.RightClippedSpriteHlp = Make("RightClippedSpriteHlp", menu, new Vector3(0.9f, 2.3f, 0f), GuiLayer, typeof(tk2dSpriteFromTexture)).GetComponent<tk2dSpriteFromTexture>();
			px.searchTextField = Make("searchTextField", menu, new Vector3(0f, -3f, 0f), GuiLayer, typeof(tk2dUITextInput1)).GetComponent<tk2dUITextInput1>();

			// A text button of the menu: a click sends the main menu's message (sendmessageMain).
			GameObject button = Make("ProductButton", null, Vector3.zero, GuiLayer, typeof(tk2dClippedSprite), typeof(BoxCollider), typeof(tk2dUIItem), typeof(sendmessageMain), typeof(pannelButtonHover));
			// The collider, 2.8 wide and 0.38 high, is the button's click area.
			button.GetComponent<BoxCollider>().size = new Vector3(2.8f, 0.38f, 0.1f);
			s_Roots.Remove(button);
			px.ProductButtonPrefab = Player.MakeAsset(button).GetComponent<tk2dUIItem>();
			// A product tile: its thumbnail, a transparent overlay (child 0), a collider to drag it into the plan by.
			GameObject tile = Make("ProductTile", null, Vector3.zero, GuiLayer, typeof(tk2dSprite), typeof(tk2dSpriteFromTexture), typeof(BoxCollider), typeof(dragProductsImage), typeof(ProductInfoPopup));
			// The tile's click and drag area is a 0.8 by 0.8 square.
			tile.GetComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 0.1f);
			Make("overlay", tile.transform, typeof(tk2dSpriteFromTexture)).SetActive(false);
			s_Roots.Remove(tile);
			px.spriteClone = Player.MakeAsset(tile).GetComponent<tk2dSpriteFromTexture>();
			// The hover card of a tile.
			GameObject card = Make("productInfoObj", menu, new Vector3(-3.2f, 0f, 0f), GuiLayer);
			px.productInfoObj = card;
			px.productImageSprite = SceneKit.Make<tk2dSpriteFromTexture>("productImage", card.transform);
			px.productTitle = SceneKit.Make<TextMesh>("productTitle", card.transform);
			px.productDescription = SceneKit.Make<TextMesh>("productDescription", card.transform);
			px.productDaimensions = SceneKit.Make<TextMesh>("productDimensions", card.transform);
			// The hover card starts hidden, after its image and three text meshes are made.
			card.SetActive(false);
		}

		// The settings panel's toggles, each sending its SettingsMenu (or productInfopannel) handler; LoadScene applies
		// a design's saved settings through the same toggles, by name.
		static void SettingsPanel(Transform gui)
		{
			SettingsMenu sm = Get<SettingsMenu>();
			GameObject panel = Make("SettingsPanel", gui, new Vector3(3f, 0f, 4f), GuiLayer);
			sm.settingsObj = panel;
			sm.animatingLeftObj = Anim(Make("LeftPannel", gui), "leftPannetAnim").transform;
			sm.rightToolBarAnimation = Anim(Make("RightToolBar", gui, new Vector3(6f, 0f, 5f), GuiLayer), "rightToolbarAnim").GetComponent<Animation>();
			// Each row gives the toggle's object name, the message it sends, and "on" if it starts
			// on; an empty third entry means it starts off.
			string[][] toggles = {
				new[] { "DimensionsOn", "DimensionsOnOff", "on" }, new[] { "RoomsLabelOn", "RoomLabelsOnOff", "on" }, new[] { "RoomsLock", "RoomsLockOnOff", "" },
				new[] { "ScreenIconsOn", "ScreenIconOnOff", "on" }, new[] { "GridViewOn", "GridToggle", "on" }, new[] { "UnitInch", "setUnitSystem", "" },
				new[] { "unitSnap", "SetActualUnitSystem", "" }, new[] { "MeasureLineSnapOn", "MeasureLineSnapOnOff", "on" }, new[] { "PrintPillarOn", "PrintPillarOnOff", "" },
				new[] { "FullScreen", "FullScreenOOff", "" }, new[] { "WallTransparency", "SetWallTransparence", "on" } };
			for (int i = 0; i < toggles.Length; i++)
			{
				// Toggles are stacked 0.45 apart from y 2.5 downward; for example, the eleventh
				// toggle, at index 10, sits at 2.5 - 4.5 = -2.0.
				GameObject t = Make(toggles[i][0], panel.transform, new Vector3(0f, 2.5f - i * 0.45f, 0f), GuiLayer, typeof(tk2dClippedSprite), typeof(BoxCollider), typeof(tk2dUIItem), typeof(tk2dUIToggleButton));
				tk2dUIToggleButton b = t.GetComponent<tk2dUIToggleButton>();
				b.uiItem = t.GetComponent<tk2dUIItem>();
				b.IsOn = toggles[i][2] == "on";
				b.sendMessageTarget = gui.gameObject;
				b.SendMessageOnToggleMethodName = toggles[i][1];
				// Only the first nine toggles, DimensionsOn through PrintPillarOn, are registered
				// with LoadScene by name; FullScreen and WallTransparency are not, so their state
				// is not applied through that list.
				if (i < 9) Get<LoadScene>().toggle_buttons.Add(new LoadScene.ToggleButtons { _name = toggles[i][0], button = b });
			}
			// These lookups rely on the names in the table above; if a name changes, Find returns
			// null and GetComponent throws.
			sm.unitMeasureToggle = panel.transform.Find("UnitInch").GetComponent<tk2dUIToggleButton>();
			sm.unitToggle = panel.transform.Find("unitSnap").GetComponent<tk2dUIToggleButton>();
			panel.SetActive(false);
		}

		// The shopping list popup: item count, columns, the scroll area whose content (parent) takes the rows.
		static void CartPopup(Transform gui)
		{
			ShoppingCart c = Get<ShoppingCart>();
			GameObject popup = Make("CartPopup", gui, new Vector3(0f, 0f, 3f), GuiLayer);
			c.cartPopup = popup;
			// The item count text sits inside its own background object.
			Make("itemCount", Make("itemCountBG", popup.transform).transform, typeof(TextMesh));
			Make("ShoppingCartColumns", popup.transform, new Vector3(1.5f, 2f, 0f), GuiLayer);
			c.roomDetailsStartPos = Make("roomDetailsStartPos", popup.transform, new Vector3(-3f, 2f, 0f), GuiLayer);
			c.scrollArea = Make("scrollArea", popup.transform, typeof(tk2dUIScrollableArea));
			// c.parent is both the cart's row parent and the scroll area's content container, so
			// rows added to it scroll.
			c.parent = Make("content", c.scrollArea.transform);
			c.scrollArea.GetComponent<tk2dUIScrollableArea>().contentContainer = c.parent;
			c.scrollArea.GetComponent<tk2dUIScrollableArea>().scrollBar = SceneKit.Make<tk2dUIScrollbar>("scrollBar", popup.transform);
			c.scrollArea.GetComponent<tk2dUIScrollableArea>().VisibleAreaLength = 4f;
			popup.SetActive(false);
		}

		// The new/load popup: the two radio toggles, the freeze sprite over the list, the list (rows are copies of the
		// hidden template row, with a label and a hover bar) and its buttons.
		static void LoadPopup(Transform gui)
		{
			LoadScene l = Get<LoadScene>();
			GameObject popup = Make("NewLoadPopup", gui, new Vector3(0f, 0f, 3f), GuiLayer);
			l.NewLoadPopup = popup;
			// Both radio toggles send the same "SelectNewLoadOption" message, so one handler tells
			// them apart.
			foreach (string n in new[] { "NewDesignToggle", "LoadDesignToggle" })
			{
				GameObject t = Make(n, popup.transform, typeof(tk2dClippedSprite), typeof(BoxCollider), typeof(tk2dUIItem), typeof(tk2dUIToggleButton));
				tk2dUIToggleButton b = t.GetComponent<tk2dUIToggleButton>();
				b.uiItem = t.GetComponent<tk2dUIItem>();
				b.sendMessageTarget = gui.gameObject;
				b.SendMessageOnToggleMethodName = "SelectNewLoadOption";
			}
			l.NewDesignToggle = popup.transform.Find("NewDesignToggle").GetComponent<tk2dUIToggleButton>();
			l.LoadDesignToggle = popup.transform.Find("LoadDesignToggle").GetComponent<tk2dUIToggleButton>();
			// The popup opens with the load option selected.
			l.LoadDesignToggle.IsOn = true;
			l.freezeSprite = Make("freezeSprite", popup.transform, typeof(tk2dClippedSprite));
			l.freezeSprite.SetActive(false);
			GameObject area = Make("loadScrollArea", popup.transform, typeof(tk2dUIScrollableArea));
			l.loadScrollArea = area.GetComponent<tk2dUIScrollableArea>();
			l.loadScrollArea.contentContainer = Make("content", area.transform);
			l.loadScrollArea.VisibleAreaLength = 2.4f;
			// The template row is made directly under the scroll area, not under its content
			// container, and sits at y 1.
			GameObject row = Make("loadOption", area.transform, new Vector3(0f, 1f, 0f), GuiLayer, typeof(BoxCollider), typeof(tk2dUIItem));
			row.GetComponent<BoxCollider>().size = new Vector3(4f, 0.4f, 0.1f);   // LoadScene puts the rows 0.4 apart
			row.GetComponent<tk2dUIItem>().sendMessageTarget = gui.gameObject;
			row.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "SelectDesignname";
			Make("title", row.transform, typeof(TextMesh));
			Make("hover_bar", row.transform, typeof(tk2dClippedSprite)).SetActive(false);
			// The template is hidden, and both loadOptionRefrence and loadOptionPRefab point at
			// this same object.
			row.SetActive(false);
			l.loadOptionRefrence = row.transform;
			l.loadOptionPRefab = row;
			// Ok and Close send their messages to the GUI camera object, like the other buttons in
			// this file.
			ToolButton("Ok", popup.transform, new Vector3(1f, -1.5f, 0f), gui.gameObject, "OkNewLoad");
			ToolButton("Close", popup.transform, new Vector3(2f, 1.5f, 0f), gui.gameObject, "CloseNewLoadPopup");
			popup.SetActive(false);
		}

		// An object animated by these legacy clips (half a second each), the first one its default.
		static GameObject Anim(GameObject go, params string[] clips)
		{
			Animation a = go.AddComponent<Animation>();
			foreach (string c in clips) a.AddClip(AnimationClip.Host_Create(c, 0.5f), c);
			// The first clip becomes the default; an empty clip list makes the indexing throw.
			a.clip = a.GetClip(clips[0]);
			return go;
		}

		static void PrintChoice(Transform parent, string name, params string[] items)
		{
			// The drop-down gets a fresh copy of the items, so later changes to the array do not
			// reach it.
			tk2dUIDropDownMenu1 menu = SceneKit.Make<tk2dUIDropDownMenu1>(name, parent);
			menu.ItemList = new List<string>(items);
			menu.Index = 0;
		}

		static void ProductPanel(Transform gui)
		{
			productInfopannel p = Get<productInfopannel>();
			// These clip names must match the ones Products passes to Slide, or GetClip returns
			// nothing there.
			p.productPannel = Anim(Make("productPannel", gui), "productPannelAnim", "pannelDown");
			p.buttonPannel = Anim(Make("buttonPannel", gui), "productPannelAnim1", "pannelDown1");
			p.mainUiCanvas = Make("MainUiCanvas", gui, typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler), typeof(GraphicRaycaster)).GetComponent<Canvas>();
			GameObject thumb = Make("thumbPrefab", gui, typeof(tk2dSpriteFromTexture), typeof(tk2dUIItem));
			p.thumbPrefab = thumb.GetComponent<tk2dSpriteFromTexture>();
			// These three sprites are placeholders; Products destroys them and fills the list with
			// the first three product buttons instead.
			p.productTransformTools = Children<tk2dClippedSprite>(gui, "productTransformTool", 3);
			p.wallThumbnailSpriteTexture = Children<tk2dSpriteFromTexture>(gui, "wallThumbnail", 6);
		}

		static void WallPanel(Transform gui)
		{
			selectedWallPannel w = Get<selectedWallPannel>();
			Transform root = Make("WallPannel", gui).transform;
			// Seven wall group items; only index 3 gets a clipped sprite, and the others get none.
			ToolList(w.wallGroupItems, root, "wallGroupItem", 7, i => i == 3 ? new[] { typeof(tk2dClippedSprite) } : new Type[0]);
			// All four info entries get a sprite-from-texture component.
			ToolList(w.wallInfoContent, root, "wallInfoContent", 4, i => new[] { typeof(tk2dSpriteFromTexture) });
			// No callback is given here or for the next two lists, so those objects get no
			// components at all.
			ToolList(w.wallMEasureContent, root, "wallMeasureContent", 4);
			ToolList(w.wallThicknessContent, root, "wallThicknessContent", 2);
			ToolList(w.wallMEasureUnitItems, root, "wallMeasureUnitItem", 2);
			w.wallNavButtons = Children<tk2dClippedSprite>(root, "wallNavButton", 4);
			// Each navigation sprite also gets a tk2dUIItem so that it can take clicks.
			foreach (tk2dClippedSprite s in w.wallNavButtons) s.gameObject.AddComponent<tk2dUIItem>();
			w.walMeasureUnt = Children<TextMesh>(root, "wallMeasureUnit", 4);
			w.wallTextureNameTextmeshList = Children<TextMesh>(root, "wallTextureName", 6);
			w.thichknessInchList = Children<tk2dUIDropDownMenu>(root, "thicknessInch", 2);
		}

		static void RoomPanel(Transform gui)
		{
			selectedRoomPannel r = Get<selectedRoomPannel>();
			Transform root = Make("RoomPannel", gui).transform;
			// Twelve room group items: index 4 gets a text field, indexes 5 and 7 get a text mesh
			// with TextSizeChange, and the rest get nothing.
			ToolList(r.roomGroupItems, root, "roomGroupItem", 12, i => i == 4 ? new[] { typeof(UITextField) } : i == 5 || i == 7 ? new[] { typeof(TextMesh), typeof(TextSizeChange) } : new Type[0]);
			ToolList(r.roomInfoItems, root, "roomInfoItem", 2);
			ToolList(r.roomcreateItems, root, "roomCreateItem", 2);
			r.RoomButtonList = Children<tk2dClippedSprite>(root, "roomButton", 5);
		}

		static void MeasurePanel(Transform gui)
		{
			selectedMeasurePannel m = Get<selectedMeasurePannel>();
			Transform root = Make("MeasurePannel", gui).transform;
			// Both measure info entries get a text mesh, while the dimension entries below get no
			// components.
			ToolList(m.measureInfoItems, root, "measureInfoItem", 2, i => new[] { typeof(TextMesh) });
			ToolList(m.measureDaimensionsItems, root, "measureDimensionsItem", 2);
			m.measureButtonItems = Children<tk2dUIItem>(root, "measureButton", 2);
		}
	}
}
