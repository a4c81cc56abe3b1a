// Scene 0: the screens inside the dashboard panel that ScreenManager switches (see Dashboard.cs).
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Start
{
	public static partial class Dashboard
	{
		/// <summary>
		/// Builds every dashboard screen under d and stores each root in a ScreenManager field.
		/// StartNewDesign is the one builder that returns nothing, because it assigns its screen
		/// and many of its parts to sm itself.
		/// </summary>
		static void Screens(Transform d, ScreenManager sm)
		{
			StartNewDesign(d, sm);
			sm._designDetailScreen = DesignDetail(d, sm);
			sm._howToStartURDesign = HowToStart(d);
			// Both fields end up holding the one panel that TemplateSelection builds, so showing
			// either field shows the same screen.
			sm._templateSelection = sm._templateDesign = TemplateSelection(d);
			sm._uploadaPlan = UploadPlan(d);
			sm._addaNewClient = AddEditClient(d);
			sm._assignDesign = AssignDesign(d);
			sm._shareDesign = ShareDesign(d);
			// PhotoReview gets only an empty, inactive panel here; no script and no children are
			// added to it.
			sm._photoReview = Panel("PhotoReview", d, false);
			sm._editPhotoDetails = EditPhoto(d);
			sm._downloadPhoto = DownloadPhoto(d);
			sm._sharingCentre = SharingCentre(d);
		}

		// ---------------- start new design: client lists, client head, design manager ----------------
		static void StartNewDesign(Transform d, ScreenManager sm)
		{
			GameObject screen = Panel("StartNewDesignScreen", d, false);
			StartNewDesign_UI ui = screen.AddComponent<StartNewDesign_UI>();
			sm._startNewDesignScreen = screen;
			ui._searchInput = Field("Search", screen.transform, ui, "Search_Method", true);

			// The button gets a null caption because its text is a separate "Text" label that sm
			// keeps, along with the border, star images and the button's own fill Image, so it can
			// restyle the button.
			Button mine = Btn("MyDesigns", screen.transform, null, sm, "ShowMyDesignOnly");
			sm._myDesignFill = mine.GetComponent<Image>();
			sm._myDesignouterBorder = Img("Border", mine.transform);
			sm._starOuter = Img("StarOuter", mine.transform);
			sm._star = Img("Star", mine.transform);
			sm._myDesignText = Label("Text", mine.transform, "MY DESIGNS");
			// The "+" button is nested inside the MyDesigns button. Its click is wired to
			// CreateMyDesign here and, on the next line, also to Open_DesignDetail with true.
			Button mineNew = Btn("NewDesign", mine.transform, "+", sm, "CreateMyDesign");
			On(mineNew.onClick, sm, "Open_DesignDetail", true);

			// Two tabs of one group: the active list or the deleted list is shown.
			GameObject active = UI("ClientList", screen.transform);
			ui._content = UI("Content", active.transform);
			GameObject deleted = UI("DeletedClientList", screen.transform);
			// The deleted list starts hidden, so only the active list shows. This matches the
			// Clients tab being switched on below.
			deleted.SetActive(false);
			Panel_deletedClientList del = deleted.AddComponent<Panel_deletedClientList>();
			del._content = UI("Content", deleted.transform);
			ToggleGroup tabs = UI("ClientTabs", screen.transform, typeof(ToggleGroup)).GetComponent<ToggleGroup>();
			Toggle clients = Tgl("Clients", tabs.transform, "CLIENTS", active, "SetActive");
			ui._viewingDeletedClient = Tgl("DeletedClients", tabs.transform, "DELETED CLIENTS", deleted, "SetActive");
			// The Clients tab starts on, in line with the active list being visible at start.
			clients.isOn = true;
			// Joining both toggles to one ToggleGroup lets only one tab be on at a time.
			// allowSwitchOff is left at its default here.
			clients.group = ui._viewingDeletedClient.group = tabs;

			// Several head parts are held by both sm and ui under different names. For example,
			// headText and _fullName are the same label, and _charToShow is _startChar's object.
			GameObject head = UI("ClientHead", screen.transform);
			sm._starToShow = Img("Star", head.transform).gameObject;
			ui._startChar = Label("Letter", head.transform);
			sm._charToShow = ui._startChar.gameObject;
			sm.headText = ui._fullName = Label("Name", head.transform);
			sm.go_address = UI("Address", head.transform);
			ui._addressText = Label("Text", sm.go_address.transform);
			sm.go_otherdetail_0 = UI("Contact", head.transform);
			ui._telText = Label("Tel", sm.go_otherdetail_0.transform);
			ui._mobText = Label("Mobile", sm.go_otherdetail_0.transform);
			ui._refText = Label("Ref", sm.go_otherdetail_0.transform);
			sm.go_otherdetail = UI("Details", head.transform);
			ui._startDateText = Label("StartDate", sm.go_otherdetail.transform);
			ui._completedDateText = Label("CompletedDate", sm.go_otherdetail.transform);
			ui._tagText = Label("Tag", sm.go_otherdetail.transform);

			// The design manager is an inactive child panel of this screen and carries its own
			// Panel_DesignManager_UI component.
			GameObject manager = Panel("DesignManagerPanel", screen.transform, false);
			Panel_DesignManager_UI dm = manager.AddComponent<Panel_DesignManager_UI>();
			sm._designManager = manager;
			// The four client buttons sit under the client head but call methods on dm rather than
			// on the start-new-design script.
			dm._btnAddNewClient = Btn("AddClient", head.transform, "ADD CLIENT", dm, "Do_AddNewClient").gameObject;
			dm._btnEditClient = sm._GO_editclient = Btn("EditClient", head.transform, "EDIT CLIENT", dm, "Do_EditNewClient").gameObject;
			dm._btnDeleteClient = sm._GO_delclient = Btn("DeleteClient", head.transform, "DELETE CLIENT", dm, "Do_DeleteNewClient").gameObject;
			dm._btnRestoreClient = Btn("RestoreClient", head.transform, "RESTORE CLIENT", dm, "Do_RestoreNewClient").gameObject;
			// All four client buttons start hidden, whatever the list state.
			foreach (GameObject b in new[] { dm._btnAddNewClient, dm._btnEditClient, dm._btnDeleteClient, dm._btnRestoreClient }) b.SetActive(false);

			Button designs = Btn("DesignsTab", manager.transform, null, dm, "Btn_ClickDesign");
			dm._btnDesignFillImage = designs.GetComponent<Image>();
			dm._btnTextDesign = Label("Text", designs.transform, "DESIGNS");
			Button photos = Btn("PhotosTab", manager.transform, null, dm, "Btn_ClickPhotos");
			dm._btnPhotosFillImage = photos.GetComponent<Image>();
			dm._btnTextPhotos = Label("Text", photos.transform, "PHOTOS");
			dm._searchInputfield = Field("Search", manager.transform, dm, "_searchInput", true);
			dm._toggle_viewDeleted = Tgl("ViewDeleted", manager.transform, "View deleted designs", dm, "Toggle_Deleted_Designs");
			dm._btnAddNewDesign = Btn("NewDesign", manager.transform, "NEW DESIGN", dm, "Btn_OpeNewDesignScreen").gameObject;
			// sm keeps both heading rows so it can swap them. The design headings are visible at
			// start and the photo headings are hidden on the next lines, matching the Designs tab
			// as the default.
			sm._headingDesign = Headings("DesignHeadings", manager.transform, "NAME", "CREATED BY", "CREATED ON", "TAG");
			sm._headingPhotos = Headings("PhotoHeadings", manager.transform, "TITLE", "DESCRIPTION", "ADDED ON");
			sm._headingPhotos.SetActive(false);
			// allowSwitchOff is set to true so that every row in the container can be deselected
			// at once.
			dm._container = UI("Container", manager.transform, typeof(ToggleGroup));
			dm._container.GetComponent<ToggleGroup>().allowSwitchOff = true;
		}

		/// <summary>
		/// Makes a row object with one label per title. Each label object's name is its title with
		/// the spaces removed, so "CREATED BY" is named "CREATEDBY", while the shown text keeps the
		/// spaces.
		/// </summary>
		static GameObject Headings(string name, Transform parent, params string[] titles)
		{
			GameObject go = UI(name, parent);
			foreach (string t in titles) Label(t.Replace(" ", ""), go.transform, t);
			return go;
		}

		// ---------------- design details (new or edit) ----------------
		static GameObject DesignDetail(Transform d, ScreenManager sm)
		{
			GameObject screen = Panel("DesignDetailScreen", d, false);
			// DesignDetail_UI sits on the Form child, not on the screen; the outer screen panel is
			// what gets returned and stored in sm.
			GameObject form = UI("Form", screen.transform, typeof(DesignDetail_UI));
			DesignDetail_UI ui = form.GetComponent<DesignDetail_UI>();
			ui._designTitle = Field("Title", form.transform);
			ui._designDescription = Field("Description", form.transform);
			ui._designStartDate = Field("StartDate", form.transform);
			ui._designCompletionDate = Field("CompletionDate", form.transform);
			ui._designCreatedBy = Field("CreatedBy", form.transform);
			Label("TemplateQuestion", form.transform, "Save as a template?");
			// YES and NO both call TemplateYes_No, with true and false respectively. Each button's
			// "Mark" image is kept so the script can show which answer is chosen.
			ui.blackimg_yes = Img("Mark", Btn("TemplateYes", form.transform, "YES", ui, "TemplateYes_No", true).transform);
			ui.blackimg_no = Img("Mark", Btn("TemplateNo", form.transform, "NO", ui, "TemplateYes_No", false).transform);
			// The tag list can have no tag selected because allowSwitchOff is true.
			ui.content_tagList = UI("Tags", form.transform, typeof(ToggleGroup));
			ui.content_tagList.GetComponent<ToggleGroup>().allowSwitchOff = true;
			Btn("Confirm", form.transform, "CONFIRM", ui, "Confirm");
			Btn("Cancel", form.transform, "CANCEL", ui, "Cancel");
			return screen;
		}

		// ---------------- how to start, template selection, upload a plan ----------------
		static GameObject HowToStart(Transform d)
		{
			GameObject screen = Panel("HowToStartPanel", d, false);
			HowTostartDesign_UI ui = screen.AddComponent<HowTostartDesign_UI>();
			// names, methods and captions are parallel arrays read at the same index, so they must
			// keep the same length and order. For example, i = 1 gives the "LoadTemplate" button,
			// which calls LoadATemplate and is captioned "LOAD A TEMPLATE".
			string[] names = { "BlankCanvas", "LoadTemplate", "UploadPlan" };
			string[] methods = { "BlankCanvas_Btn", "LoadATemplate", "UploadAPlan" };
			string[] captions = { "BEGIN FROM A BLANK CANVAS", "LOAD A TEMPLATE", "UPLOAD A PLAN" };
			for (int i = 0; i < names.Length; i++)
			{
				Button b = Btn(names[i], screen.transform, null, ui, methods[i]);
				HowtoStartDesign_Hovver h = b.gameObject.AddComponent<HowtoStartDesign_Hovver>();
				h._image = Img("Icon", b.transform);
				h._text = Label("Text", b.transform, captions[i]);
				// Pointer enter and exit on each button go to that button's own hover component,
				// which holds that button's icon and text.
				Trigger(b.gameObject, EventTriggerType.PointerEnter, h, "OnEnter");
				Trigger(b.gameObject, EventTriggerType.PointerExit, h, "OnExit");
			}
			return screen;
		}

		static GameObject TemplateSelection(Transform d)
		{
			GameObject screen = Panel("TemplateSelectionPanel", d, false);
			LoadTemplate_UI ui = screen.AddComponent<LoadTemplate_UI>();
			// Resources.Load returns null if no sprite exists at the path, and these two fields
			// would then stay null.
			ui._1pxBlackBorder = Resources.Load<Sprite>("Sprites/1pxBlackBorder");
			ui._2pxBlackBorder = Resources.Load<Sprite>("Sprites/2pxBlackBorder");
			ui.heading_selected = Label("Heading", screen.transform);
			// The tab indices 0 and 1 passed to BtnMenuSelected match the tabs' positions in
			// _btnItems.
			ui._btnItems = new[] { Tab("MyTemplatesTab", screen.transform, "MY TEMPLATES", ui, 0), Tab("AccessibilityTab", screen.transform, "ACCESSIBILITY TEMPLATES", ui, 1) };
			ui._search = Field("Search", screen.transform, ui, "Search", true);
			ui._container = UI("Container", screen.transform, typeof(ToggleGroup));
			Btn("Confirm", screen.transform, "CONFIRM", ui, "ConfirmTemplateSelected");
			Btn("Cancel", screen.transform, "CANCEL", ui, "Cancel");
			return screen;
		}

		/// <summary>
		/// Builds a tab button that calls BtnMenuSelected with its index, and bundles the button's
		/// own Image with its star, label background and caption images into one
		/// MenuItemEffect_sharing.
		/// </summary>
		static MenuItemEffect_sharing Tab(string name, Transform parent, string caption, Object target, int index)
		{
			Button b = Btn(name, parent, null, target, "BtnMenuSelected", index);
			return new MenuItemEffect_sharing
			{
				_border = b.GetComponent<Image>(), _starBg = Img("StarBg", b.transform), _star = Img("Star", b.transform),
				_labelbg = Img("LabelBg", b.transform), _label = Label("Text", b.transform, caption),
			};
		}

		static GameObject UploadPlan(Transform d)
		{
			GameObject screen = Panel("UploadPlanPanel", d, false);
			Panel_uploadAplan ui = screen.AddComponent<Panel_uploadAplan>();
			ui._location = Field("Location", screen.transform);
			// The location field cannot be typed into, so its text comes only from code.
			ui._location.interactable = false;
			Btn("Browse", screen.transform, "BROWSE", ui, "Open_FileBrowser");
			// The file picker: the path chosen in it goes to DisplayPhoto, and it closes.
			ui._fileOpenBrowser = Panel("FileBrowser", screen.transform, false);
			InputField path = Field("Path", ui._fileOpenBrowser.transform, ui, "DisplayPhoto", false);
			On(path.onEndEdit, ui._fileOpenBrowser, "SetActive", false);
			ui._selectedImage = Img("SelectedImage", screen.transform);
			// The preview image starts hidden, before any file has been picked.
			ui._selectedImage.gameObject.SetActive(false);
			ui.fileNameField = Field("FileName", screen.transform);
			Btn("Confirm", screen.transform, "CONFIRM", ui, "Confirm");
			Btn("Cancel", screen.transform, "CANCEL", ui, "Cancel");
			return screen;
		}

		// ---------------- add or edit a client; assign and share a design ----------------
		static GameObject AddEditClient(Transform d)
		{
			GameObject screen = Panel("AddEditClientPanel", d, false);
			Add_Del_Client_UI ui = screen.AddComponent<Add_Del_Client_UI>();
			Transform t = screen.transform;
			// The title dropdown gets no target or handler, and its first option is an empty
			// string, so a blank title can be chosen.
			ui.title = Drop("Title", t, null, null, "", "Mr", "Mrs", "Ms", "Miss", "Dr");
			ui.firstname = Field("FirstName", t);
			ui.lastname = Field("LastName", t);
			ui.landline = Field("Landline", t);
			ui.mobile = Field("Mobile", t);
			ui.startdate = Field("StartDate", t);
			ui.completeddate = Field("CompletedDate", t);
			ui.refnumber = Field("RefNumber", t);
			ui.housenumber = Field("HouseNumber", t);
			ui.streetadd1 = Field("Street1", t);
			ui.streetadd2 = Field("Street2", t);
			ui.city = Field("City", t);
			ui.state = Field("State", t);
			ui.postcode = Field("Postcode", t);
			ui.country = Field("Country", t);
			// The tag dropdown is built without options here; only its change handler,
			// DropDownSelected, is attached.
			ui._tagDropDown = Drop("Tag", t, ui, "DropDownSelected");
			Btn("Confirm", t, "CONFIRM", ui, "Btn_Confirm");
			Btn("Cancel", t, "CANCEL", ui, "Cancel_addnewClient");
			return screen;
		}

		static GameObject AssignDesign(Transform d)
		{
			GameObject screen = Panel("AssignDesignPanel", d, false);
			Panel_assignadesign_UI ui = screen.AddComponent<Panel_assignadesign_UI>();
			Label("Text", screen.transform, "Assign the design to the client:");
			// This screen has no confirm button; only the dropdown's change handler and Cancel are
			// attached.
			ui._clientList_DropDown = Drop("ClientDropdown", screen.transform, ui, "OnDropDownValueChanged");
			Btn("Cancel", screen.transform, "CANCEL", ui, "CancelAssign");
			return screen;
		}

		static GameObject ShareDesign(Transform d)
		{
			GameObject screen = Panel("ShareDesignPanel", d, false);
			Panel_ShareDesign ui = screen.AddComponent<Panel_ShareDesign>();
			ui._emailInput = Field("Email", screen.transform);
			Btn("Confirm", screen.transform, "SHARE", ui, "Confirm");
			Btn("Cancel", screen.transform, "CANCEL", ui, "Cancel_Share");
			return screen;
		}

		// ---------------- photos: edit details, download ----------------
		static GameObject EditPhoto(Transform d)
		{
			GameObject screen = Panel("EditPhotoPanel", d, false);
			Panel_editphotodetails ui = screen.AddComponent<Panel_editphotodetails>();
			// The preview is a RawImage, added through UI's component-type argument and then
			// fetched.
			ui.img_url = UI("Preview", screen.transform, typeof(RawImage)).GetComponent<RawImage>();
			ui.titleText = Field("Title", screen.transform);
			ui.descriptionText = Field("Description", screen.transform);
			Btn("Confirm", screen.transform, "CONFIRM", ui, "EditConfirm");
			Btn("Cancel", screen.transform, "CANCEL", ui, "Cancel");
			return screen;
		}

		static GameObject DownloadPhoto(Transform d)
		{
			GameObject screen = Panel("DownloadPhotoPanel", d, false);
			Panel_downloaphoto ui = screen.AddComponent<Panel_downloaphoto>();
			ui._addresBox = Field("Folder", screen.transform);
			// Unlike the other screens, this one keeps its Download and Cancel buttons on the
			// script.
			ui._download = Btn("Download", screen.transform, "DOWNLOAD", ui, "DownLoadBtn");
			ui._cancel = Btn("Cancel", screen.transform, "CANCEL", ui, "CancelDownloadPhoto");
			return screen;
		}

		// ---------------- sharing centre ----------------
		static GameObject SharingCentre(Transform d)
		{
			// Built the same way as TemplateSelection: the same two border sprites, a heading, two
			// tabs at indices 0 and 1 calling BtnMenuSelected, a search field and a container. It
			// adds a heading row and lets every row be deselected.
			GameObject screen = Panel("SharingCentrePanel", d, false);
			SharingCentre_UI ui = screen.AddComponent<SharingCentre_UI>();
			ui._1pxBlackBorder = Resources.Load<Sprite>("Sprites/1pxBlackBorder");
			ui._2pxBlackBorder = Resources.Load<Sprite>("Sprites/2pxBlackBorder");
			ui.heading_selected = Label("Heading", screen.transform);
			ui._btnItems = new[] { Tab("MySharedTab", screen.transform, "MY SHARED DESIGNS", ui, 0), Tab("SharedWithMeTab", screen.transform, "SHARED WITH ME", ui, 1) };
			ui._search = Field("Search", screen.transform, ui, "Search", true);
			GameObject heads = Headings("Headings", screen.transform, "DESIGN");
			// The second column's label gets no text here, so the script fills head_secColumn. It
			// is created after Headings adds DESIGN and before DATE is added.
			ui.head_secColumn = Label("SecondColumn", heads.transform);
			Label("Date", heads.transform, "DATE");
			ui._container = UI("Container", screen.transform, typeof(ToggleGroup));
			ui._container.GetComponent<ToggleGroup>().allowSwitchOff = true;
			return screen;
		}
	}
}
