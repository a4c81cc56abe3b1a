// Scene 1, "planner": the save popup (SaveScene), the response popup, the screenshot, share and print controls
// (clicker, ScreenRecorder) and the back scan panel (BackScanPannel), see Planner.cs.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
	public static partial class Planner
	{
		static void SaveAndPrint()
		{
			GameObject gui = s_GuiCam;
			SavePopup(gui);
			ResponsePopup(gui);
			Screenshot(gui);
			SharePopups(gui);
			PrintControls(gui);
			BackScanPanel(gui);
		}

		// A popup under the GUI camera, hidden until its script shows it.
		static GameObject Popup(string name, GameObject gui, float z = 3f)
		{
			GameObject p = Make(name, gui.transform, new Vector3(0f, 0f, z), GuiLayer);
			p.SetActive(false);
			return p;
		}

		static tk2dUIToggleButton Toggle(string name, Transform parent, GameObject target, string method, bool on)
		{
			GameObject t = Make(name, parent, Vector3.zero, GuiLayer, typeof(tk2dClippedSprite), typeof(BoxCollider), typeof(tk2dUIItem), typeof(tk2dUIToggleButton));
			tk2dUIToggleButton b = t.GetComponent<tk2dUIToggleButton>();
			b.uiItem = t.GetComponent<tk2dUIItem>();
			b.IsOn = on;
			b.sendMessageTarget = target;
			b.SendMessageOnToggleMethodName = method;
			return b;
		}

		static InputField Field(string name, Transform parent)
		{
			InputField f = Make(name, parent, typeof(RectTransform), typeof(InputField)).GetComponent<InputField>();
			f.textComponent = SceneKit.Make<Text>("Text", f.transform);
			return f;
		}

		// Save or save as: the radio pair, the new plan's name (off while "save" is chosen) and its buttons.
		static void SavePopup(GameObject gui)
		{
			SaveScene s = Get<SaveScene>();
			Transform popup = Popup("SavePopup", gui).transform;
			s.saveAsPopupGo = popup.gameObject;
			s.saveButtonToggle = Toggle("SaveToggle", popup, gui, "SelectSaveToggle", true);
			s.saveButtonAsToggle = Toggle("SaveAsToggle", popup, gui, "SelectSaveToggle", false);
			s.planNameTextField = SceneKit.Make<tk2dUITextInput1>("PlanName", popup);
			s.planNameTextField.enabled = false;
			s.disabledTextSprite = SceneKit.Make<tk2dClippedSprite>("DisabledText", popup);
			ToolButton("Ok", popup, new Vector3(1f, -1.5f, 0f), gui, "SaveFromPopup");
			ToolButton("Close", popup, new Vector3(2f, 1.5f, 0f), gui, "CloseSavePopup");
			s.toolScriptGO = Get<mainToolFunctions>().gameObject;
		}

		// The message popup that the save, print, share and load replies show.
		static void ResponsePopup(GameObject gui)
		{
			clicker c = Get<clicker>();
			GameObject popup = Popup("ResponsePopup", gui, 2f);
			c.responsePopupGo = popup;
			c.responseTextMesh = Make("ResponseText", popup.transform, Vector3.zero, GuiLayer, typeof(TextMesh), typeof(TextSizeChange)).GetComponent<TextMesh>();
			ToolButton("Close", popup.transform, new Vector3(2f, 1f, 0f), gui, "CloseRespopnsePopup");
		}

		// The camera button's capture: masks that hide the GUI layers while capturing, the shown picture and its
		// close button, and the popup that names and saves it.
		static void Screenshot(GameObject gui)
		{
			clicker c = Get<clicker>();
			c.ShowCulMask = (1 << GuiLayer) | (1 << GuiLayer2) | (1 << 5);
			c.HideCulMask = ~c.ShowCulMask;
			Transform canvas = Get<cameraZoom>().screenPrintCanvas.transform;
			c.displayScreenShotImage = SceneKit.Make<Image>("ScreenShotImage", canvas);
			c.closeScreenShotButtonUI = SceneKit.Make<Button>("CloseScreenShot", canvas);
			c.closeScreenShotButtonUI.onClick.AddPersistentListener(c, "HideScreenShotImage");
			Transform popup = Popup("SaveScreenshotPopup", gui).transform;
			c.saveScreenShotImagePopup = popup.gameObject;
			c.pictureName = Field("PictureName", popup);
			ToolButton("Save", popup, new Vector3(1f, -1f, 0f), gui, "SaveScreenShotUi");
			ToolButton("Cancel", popup, new Vector3(2f, -1f, 0f), gui, "CancelPictureSave");
			// The print preview's camera over the corner cubes, and the render of the shot camera.
			GameObject cubeCam = Make("ScreenCubeCamera", null, typeof(Camera));
			cubeCam.SetActive(false);
			c.ScreenCubeCamera = cubeCam.GetComponent<Camera>();
			Get<cameraZoom>().ScreenShotCamera = c.ScreenShotCamera;
			Get<cameraZoom>().screenShotRawImage.gameObject.AddComponent<BoxCollider>().enabled = false;
			ScreenRecorder r = c.scrrenRecoderScript;
			r.showMeasureLayerMask = ~c.ShowCulMask;
			r.HideMeasureLayerMask = ~c.ShowCulMask & ~((1 << MeasureLineLayer) | (1 << LabelLayer) | (1 << MeasureToolLayer));
			r.HideAllMeasure3DMask = r.HideMeasureLayerMask;
		}

		// The share menu (top bar "share"): mail the picture, post it, print; the mail window with its address field
		// and the image or PDF choice.
		static void SharePopups(GameObject gui)
		{
			clicker c = Get<clicker>();
			Transform menu = Popup("ShareMenu", gui, 4f).transform;
			c.shareMenu = menu.gameObject;
			string[][] items = { new[] { "ShareViaEmail", "SendEmail" }, new[] { "ShareViaFacebook", "ShareFb" }, new[] { "Print", "ShowPrinterPopup" }, new[] { "Close", "HideShareMenu" } };
			for (int i = 0; i < items.Length; i++) ToolButton(items[i][0], menu, new Vector3(0f, 1f - i * 0.5f, 0f), gui, items[i][1]);
			c.mainMenuScrollContentGo = Get<productXmlParser>().scrollContent;
			// The camera pointers (clicker.Start finds them by tag) that the share tools show and hide.
			Make("CameraPointer", gui.transform, Vector3.zero, GuiLayer, typeof(tk2dClippedSprite)).tag = "CameraTag";
			Transform mail = Popup("EmailWindow", gui).transform;
			c.emailWindow = mail.gameObject;
			c.textinput = SceneKit.Make<UITextField>("Email", mail);
			c.imageRadioSprite = ToolButton("AsImage", mail, new Vector3(-1f, 0f, 0f), gui, "SendasImage").GetComponent<tk2dClippedSprite>();
			c.pdfradioSpritte = ToolButton("AsPdf", mail, new Vector3(0f, 0f, 0f), gui, "SendAsPdf").GetComponent<tk2dClippedSprite>();
			ToolButton("Send", mail, new Vector3(1f, -1f, 0f), gui, "SubmitShareSnapshot");
			ToolButton("Cancel", mail, new Vector3(2f, -1f, 0f), gui, "Cancel");
		}

		// Print: the title-block popup (top bar "print") leads to the print settings popup, whose Print button prints;
		// the four corner cubes that the print zooms out to.
		static void PrintControls(GameObject gui)
		{
			clicker c = Get<clicker>();
			Transform fields = Popup("PrintFieldsPopup", gui).transform;
			c.printPopupFieldsContainer = fields.gameObject;
			ToolButton("Next", fields, new Vector3(1f, -1.5f, 0f), gui, "ShowPrinterPopup");
			ToolButton("Close", fields, new Vector3(2f, 1.5f, 0f), gui, "HidePrintInputPopup");
			ToolButton("PrintButton", c.go_printerPopup.transform, new Vector3(1f, -2f, 0f), gui, "ClosePrintFieldsPopup");
			ToolButton("CancelButton", c.go_printerPopup.transform, new Vector3(2f, -2f, 0f), gui, "PageClicked");
			Make("label", c.go_printerPopup.transform.Find("ImageSpritesContainer/PaperSize"), typeof(TextMesh));
			foreach (Transform box in c.go_printerPopup.transform.Find("CheckBoxesContainer").GetComponentsInChildren<Transform>(true))
				if (box.GetComponent<tk2dUIToggleControl>() != null)
				{
					box.gameObject.AddComponent<tk2dUIItem>();
					box.GetComponent<tk2dUIToggleControl>().uiItem = box.GetComponent<tk2dUIItem>();
				}
			// The title block's fields are read at every save and print, also after the print closes the preview
			// canvas: they sit on the GUI camera, which stays active.
			Get<cameraZoom>().printFieldContainer.SetParent(gui.transform, false);
			// The preview picture's own canvas, whose scaler the print reads after closing the preview canvas.
			Transform shotCanvas = Make("ScreenShotCanvas", gui.transform, typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler)).transform;
			Get<cameraZoom>().ScreenSHotDisplayImage.transform.SetParent(shotCanvas, false);
			// The print hides or shows the annotation bubbles through the scene's one AnnotLists.
			c.annotationListScript = Object.FindObjectOfType<AnnotLists>();
			c.cornerCubes = new List<GameObject>();
			for (int i = 0; i < 4; i++)
			{
				GameObject cube = Shape(PrimitiveType.Cube, "PrintCornerCube " + i, null);
				s_Roots.Add(cube);
				cube.SetActive(false);
				c.cornerCubes.Add(cube);
			}
			// The question that a print at a scale too large for the paper asks: print fit to page instead, or not.
			GameObject confirm = Popup("ConfirmPrintPopup", gui);
			c.confirmPrintDialogBox = confirm;
			c.confirmPrintTextMesh = Make("ConfirmText", confirm.transform, Vector3.zero, GuiLayer, typeof(TextMesh), typeof(TextSizeChange)).GetComponent<TextMesh>();
			ToolButton("Ok", confirm.transform, new Vector3(1f, -1f, 0f), gui, "ConfirmFitToPageOKClick");
			ToolButton("Cancel", confirm.transform, new Vector3(2f, -1f, 0f), gui, "ConfirmFitToPageCancelClick");
		}

		// The back scan panel: size fields (metres, or feet with inch drop-downs), apply, rotate, lock, hide, the
		// scale tool and its popup; the tool-bar item that shows a hidden back scan again.
		static void BackScanPanel(GameObject gui)
		{
			BackScanPannel b = Get<BackScanPannel>();
			b.selectedBackScan = Get<BackScan>();
			b.selectedBackScan.backScanPannelScript = b;
			// The scan's bubble is a small marker at its corner, not a cover over the image that the drag tool grabs.
			b.backscanBubble.transform.localPosition = new Vector3(-5f, 0f, 5f);
			b.backscanBubble.GetComponent<BoxCollider>().size = new Vector3(0.3f, 0.01f, 0.3f);
			Transform panel = Make("BackScanPanel", gui.transform, new Vector3(-3f, -2f, 4f), GuiLayer).transform;
			b.backscanContainer = panel.gameObject;
			b.measureMenuGo = Make("MeasureMenu", panel).gameObject;
			b.measureButton = ToolButton("MeasureButton", panel, new Vector3(0f, 1f, 0f), gui, "ShowBackScanMeasureMenu").GetComponent<tk2dClippedSprite>();
			b.widthfField = SceneKit.Make<UITextField>("Width", b.measureMenuGo.transform);
			b.heightField = SceneKit.Make<UITextField>("Height", b.measureMenuGo.transform);
			b.widthUnit = SceneKit.Make<TextMesh>("WidthUnit", b.measureMenuGo.transform);
			b.heightUnit = SceneKit.Make<TextMesh>("HeightUnit", b.measureMenuGo.transform);
			b.widthDropdown = InchMenu("WidthInch", b.measureMenuGo.transform);
			b.heightDropdown = InchMenu("HeightInch", b.measureMenuGo.transform);
			ToolButton("Apply", b.measureMenuGo.transform, new Vector3(1f, 0f, 0f), gui, "ApplyBackScanMeasurements");
			string[][] tools = { new[] { "Rotate", "RotateBackScan" }, new[] { "Rotate45", "RotateFixBackScan" }, new[] { "Lock", "LockBackscan" },
				new[] { "ShowHide", "ShowHideBackscan" }, new[] { "SetScale", "SetScanScale" } };
			for (int i = 0; i < tools.Length; i++) ToolButton(tools[i][0], panel, new Vector3(i * 0.5f, 1.5f, 0f), gui, tools[i][1]);
			b.rotateButton = panel.Find("Rotate").GetComponent<tk2dClippedSprite>();
			b.backScanLockButton = panel.Find("Lock").GetComponent<tk2dClippedSprite>();
			b.backscanHideButton = panel.Find("ShowHide").GetComponent<tk2dClippedSprite>();
			b.setScanScaleButton = panel.Find("SetScale").GetComponent<tk2dClippedSprite>();
			panel.gameObject.SetActive(false);
			Transform popup = Popup("SetScanScalePopup", gui).transform;
			b.setScanScalePopup = popup.gameObject;
			b.txtNewScaleMeasurement = SceneKit.Make<UITextField>("Length", popup);
			b.drpDownMeasurementUnit = SceneKit.Make<tk2dUIDropDownMenu1>("Unit", popup);
			b.drpDownMeasurementUnit.ItemList = new List<string> { "mm", "in" };
			ToolButton("Ok", popup, new Vector3(1f, -1f, 0f), gui, "OKSetScanScale");
			ToolButton("Cancel", popup, new Vector3(2f, -1f, 0f), gui, "CancelSetScanScale");
			GameObject show = ToolButton("ShowBackScan", Get<SettingsMenu>().rightToolBarAnimation.transform, new Vector3(0f, -1f, 0f), gui, "ShowHideBackscan");
			show.SetActive(false);
			b.showBackScanTool = Get<ActivateTools>().showBackScanTool = show;
		}

		static tk2dUIDropDownMenu InchMenu(string name, Transform parent)
		{
			tk2dUIDropDownMenu m = SceneKit.Make<tk2dUIDropDownMenu>(name, parent);
			for (int i = 0; i < 12; i++) m.ItemList.Add(i.ToString());
			return m;
		}
	}
}
