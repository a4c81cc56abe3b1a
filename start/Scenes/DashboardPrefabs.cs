// Scene 0: the prefabs the dashboard's scripts load (Resources "_Weltara_new/...", "tooltipBg") and the two that
// ScreenManager.Start instantiates from its fields ("Inapp Load Actions", "loginProductXmlParser"). Each button is wired
// to the prefab's own script; Instantiate remaps those listeners into every copy. Built once: assets outlive scenes.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Start
{
	public static partial class Dashboard
	{
		/// <summary>
		/// Set once by BuildPrefabs; a non-null s_InappPrefab marks the prefabs as built.
		/// </summary>
		static GameObject s_InappPrefab, s_ParserPrefab;

		static void BuildPrefabs()
		{
			// A second Build returns here, so each Resources path is registered only once.
			if (s_InappPrefab != null) return;
			Resources.Register("_Weltara_new/Panel_clientname", ClientRow());
			Resources.Register("_Weltara_new/label_aplhadiv", LetterDivider());
			Resources.Register("_Weltara_new/Panel_design_photos_prefab", DesignRow());
			Resources.Register("_Weltara_new/Panel_photosList_prefab", PhotoRow());
			Resources.Register("_Weltara_new/tag_toggle_prefab", TagToggle());
			Resources.Register("_Weltara_new/Panel_mytemplateDesign_prefab", TemplateRow());
			Resources.Register("_Weltara_new/Panel_myshareddesign_prefab", SharedRow());
			// A 4x4 texture named "tooltipBg", registered under that same name.
			Texture2D tooltip = new Texture2D(4, 4);
			tooltip.name = "tooltipBg";
			Resources.Register("tooltipBg", tooltip);
			// The in-app object goes through Player.MakeAsset, and its result is kept as the
			// prefab.
			s_InappPrefab = Player.MakeAsset(InappLoadActions());
			GameObject parser = SceneKit.Make("loginProductXmlParser", null, typeof(LoginProductParser));
			// thisObj is pointed at the parser's own object before MakeAsset takes it.
			parser.GetComponent<LoginProductParser>().thisObj = parser;
			s_ParserPrefab = Player.MakeAsset(parser);
		}

		// A client row; child 1 (the new-design button) is hidden for deleted clients.
		static GameObject ClientRow()
		{
			GameObject row = UI("Panel_clientname", null, typeof(Image), typeof(Client_Prefab));
			Client_Prefab c = row.GetComponent<Client_Prefab>();
			// Select is added first and NewDesign second, which makes the new-design button child
			// 1; the border, fill and both texts sit inside Select.
			Button select = Btn("Select", row.transform, null, c, "Btn_ShowClientDetail");
			c._borderImage = Img("Border", select.transform);
			c._fillImage = Img("Fill", select.transform);
			c._alphaText = Label("Letter", select.transform);
			c._clientnameText = Label("Name", select.transform);
			Btn("NewDesign", row.transform, "+", c, "Btn_OpeNewDesignScreen");
			return row;
		}

		static GameObject LetterDivider()
		{
			// The divider reuses Client_Prefab but sets only _alphaDivText.
			GameObject div = UI("label_aplhadiv", null, typeof(Image), typeof(Client_Prefab));
			div.GetComponent<Client_Prefab>()._alphaDivText = Label("Letter", div.transform);
			return div;
		}

		static GameObject DesignRow()
		{
			GameObject row = UI("Panel_design_photos_prefab", null, typeof(Image), typeof(Panel_design_photos_prefab));
			Panel_design_photos_prefab p = row.GetComponent<Panel_design_photos_prefab>();
			p._Bg = row.GetComponent<Image>();
			// Select calls iselected and the Name toggle calls OnNameClick.
			p._select = Tgl("Select", row.transform, null, p, "iselected");
			Toggle name = Tgl("Name", row.transform, null, p, "OnNameClick");
			p._nameBg = name.GetComponent<Image>();
			p._name = Label("Text", name.transform);
			p._descBG = Img("User", row.transform);
			p._user = Label("Text", p._descBG.transform);
			p._createdOnBG = Img("CreatedOn", row.transform);
			p._createdon = Label("Text", p._createdOnBG.transform);
			p._tagBg = Img("Tag", row.transform);
			p._tag = Label("Text", p._tagBg.transform);
			p._optionsBg = Img("Options", row.transform);
			// The six action buttons are children of the Options image, not of the row.
			Transform o = p._optionsBg.transform;
			p.assignBtn = Btn("Assign", o, "ASSIGN", p, "AssignDesign").gameObject;
			p.shareBtn = Btn("Share", o, "SHARE", p, "ShareDesign").gameObject;
			p.editBtn = Btn("Edit", o, "EDIT", p, "EditDesign").gameObject;
			p.delBtn = Btn("Delete", o, "DELETE", p, "DeleteDesign").gameObject;
			p.restoreBtn = Btn("Restore", o, "RESTORE", p, "RestoreDesign").gameObject;
			p.loadDesign = Btn("Load", o, "OPEN", p, "LoadDesign").gameObject;
			p._border = Img("Border", row.transform);
			return row;
		}

		static GameObject PhotoRow()
		{
			GameObject row = UI("Panel_photosList_prefab", null, typeof(Image), typeof(Panel_PhotoListprefab));
			Panel_PhotoListprefab p = row.GetComponent<Panel_PhotoListprefab>();
			// The photo row's Select toggle gets no listener.
			p._select = Tgl("Select", row.transform, null);
			Toggle name = Tgl("Name", row.transform, null, p, "OnNameClick");
			p._nameBg = name.GetComponent<Image>();
			p.name = Label("Text", name.transform);
			p._descBG = Img("Description", row.transform);
			p.user = Label("Text", p._descBG.transform);
			p._createdOnBG = Img("AddedOn", row.transform);
			p.createdOn = Label("Text", p._createdOnBG.transform);
			p._optionsBg = Img("Options", row.transform);
			Transform o = p._optionsBg.transform;
			// Each action button calls the method of the same name on the row's script.
			p.viewBtn = Btn("View", o, "VIEW", p, "View").gameObject;
			p.editBtn = Btn("Edit", o, "EDIT", p, "Edit").gameObject;
			p.delBtn = Btn("Delete", o, "DELETE", p, "Delete").gameObject;
			p.downloadBtn = Btn("Download", o, "DOWNLOAD", p, "Download").gameObject;
			return row;
		}

		// A design tag in the design details; child 0 carries the fill image.
		static GameObject TagToggle()
		{
			GameObject go = UI("tag_toggle_prefab", null, typeof(Toggle), typeof(TagList_UI));
			TagList_UI t = go.GetComponent<TagList_UI>();
			// Background is the first child created, which makes it child 0.
			t._bgImageFill = Img("Background", go.transform);
			t.titleText = Label("Label", go.transform);
			// A click reaches OnClicked through an EventTrigger, not through the Toggle's own
			// event.
			Trigger(go, EventTriggerType.PointerClick, t, "OnClicked");
			return go;
		}

		static GameObject TemplateRow()
		{
			GameObject row = UI("Panel_mytemplateDesign_prefab", null, typeof(Image), typeof(Panel_mytemplateDesign_prefab));
			Panel_mytemplateDesign_prefab p = row.GetComponent<Panel_mytemplateDesign_prefab>();
			p._Bg = row.GetComponent<Image>();
			// Template and shared rows both route Select to SelectRow.
			p._select = Tgl("Select", row.transform, null, p, "SelectRow");
			p._name = Label("Name", row.transform);
			p._shared = Label("Creator", row.transform);
			p._date = Label("Date", row.transform);
			p._border = Img("Border", row.transform);
			return row;
		}

		static GameObject SharedRow()
		{
			GameObject row = UI("Panel_myshareddesign_prefab", null, typeof(Image), typeof(Panel_myshareddesign_prefab));
			Panel_myshareddesign_prefab p = row.GetComponent<Panel_myshareddesign_prefab>();
			p._select = Tgl("Select", row.transform, null, p, "SelectRow");
			p._name = Label("Name", row.transform);
			p._shared = Label("User", row.transform);
			p._date = Label("Date", row.transform);
			// Import and stop-sharing call the row's own script.
			p._btnImport = Btn("Import", row.transform, "IMPORT", p, "ImportTomyDesign");
			p._btnStopShare = Btn("StopSharing", row.transform, "STOP SHARING", p, "StopSharing");
			return row;
		}

		// The in-app browser actions kept across scenes, with the host page's file browser (uFileBrowser.Demo).
		static GameObject InappLoadActions()
		{
			// The in-app actions carry their own Canvas, apart from the scene's Canvas.
			GameObject root = UI("Inapp Load Actions", null, typeof(Canvas), typeof(GraphicRaycaster), typeof(InAppBrowserActions));
			InAppBrowserActions a = root.GetComponent<InAppBrowserActions>();
			a.bgImage = Img("Background", root.transform);
			// The background and Close button both start hidden.
			a.bgImage.gameObject.SetActive(false);
			a.CloseButton = Btn("Close", root.transform, "CLOSE", a, "CloseBrowser");
			a.CloseButton.gameObject.SetActive(false);
			// The file browser panel starts inactive and holds the Demo script.
			a.FileBrowserCanvas = Panel("FileBrowserCanvas", root.transform, false);
			uFileBrowser.Demo demo = a.FileBrowserCanvas.AddComponent<uFileBrowser.Demo>();
			demo.browser = a.FileBrowserCanvas;
			// live is false, so OpenFile is called with the text only when editing ends.
			Field("Path", a.FileBrowserCanvas.transform, demo, "OpenFile", false);
			// FileText gets no listener; Demo reaches it through IF.
			demo.IF = Field("FileText", a.FileBrowserCanvas.transform);
			demo.UploadedImage = Img("UploadedImage", a.FileBrowserCanvas.transform);
			demo.UploadedImage.gameObject.SetActive(false);
			return root;
		}
	}
}
