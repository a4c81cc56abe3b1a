// Scene 1, "planner": the camera controls (zoom and pan buttons, zoom slider, joystick, the 3D move buttons), the
// walkthrough's first-person player, sky and its controls, the settings panel's light controls and the way back to
// the dashboard (see Planner.cs).
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
	public static partial class Planner
	{
		static void Cameras()
		{
			// The plan is seen with the world's x up the screen: the pan clamps (x up/down, z left/right), the
			// print camera (90, 90) and the notes, annotations and measure texts laid at (90, 90, 0) all take it.
			s_PlanCam.GetComponent<Camera2D>().initRotation = new Vector3(90f, 90f, 0f);
			s_PlanCam.GetComponent<Camera2DTop>().initRotation = new Vector3(90f, 90f, 0f);
			// tk2d's UI manager: the joystick drags only while there is one; it presses the items seen by the GUI camera.
			Make("tk2dUIManager", null, typeof(tk2dUIManager)).GetComponent<tk2dUIManager>().UICamera = s_GuiCam.GetComponent<Camera>();

			switchCamera sc = Get<switchCamera>();
			Transform gui = s_GuiCam.transform;
			if (sc.Ui2DSymbolGroup == null) sc.Ui2DSymbolGroup = Make("Ui2DSymbolGroup", gui);
			if (sc.Ui3DSymbolGroup == null) sc.Ui3DSymbolGroup = Make("Ui3DSymbolGroup", gui);
			if (sc.UiWalkthroughSymbolGroup == null) sc.UiWalkthroughSymbolGroup = Make("UiWalkthroughSymbolGroup", gui);
			sc.Ui3DSymbolGroup.SetActive(false);
			sc.UiWalkthroughSymbolGroup.SetActive(false);

			// 2D: held zoom and pan buttons (cameraZoom.Update polls them), the zoom slider whose thumb zooms while held.
			cameraZoom z = Get<cameraZoom>();
			Transform tools2D = Make("CameraTools", sc.Ui2DSymbolGroup.transform, new Vector3(0f, -3.1f, 5f), GuiLayer).transform;
			z.zoomin = HeldButton("zoomin", tools2D, -1.5f);
			z.zoomout = HeldButton("zoomout", tools2D, -1f);
			z.panLeft = HeldButton("panLeft", tools2D, -0.25f);
			z.panUp = HeldButton("panUp", tools2D, 0.25f);
			z.panDown = HeldButton("panDown", tools2D, 0.75f);
			z.panRight = HeldButton("panRight", tools2D, 1.25f);
			GameObject slider = Make("camraZoomScroll", tools2D, new Vector3(2.8f, 0f, 0f), GuiLayer, typeof(tk2dUIScrollbar));
			z.camraZoomScroll = slider.GetComponent<tk2dUIScrollbar>();
			GameObject thumb = HeldButton("thumbBtn", slider.transform, 0f).gameObject;
			thumb.AddComponent<ScrrollButtonMovment>().camera2DScript = s_PlanCam.GetComponent<Camera2D>();
			thumb.GetComponent<ScrrollButtonMovment>().GetCamera2DTopScript = s_PlanCam.GetComponent<Camera2DTop>();
			z.camraZoomScroll.thumbBtn = thumb.GetComponent<tk2dUIItem>();
			sc.cameraScroll = z.camraZoomScroll;

			// 3D: forward and back move while held.
			Transform tools3D = Make("CameraTools3D", sc.Ui3DSymbolGroup.transform, new Vector3(0f, -3.1f, 5f), GuiLayer).transform;
			foreach (string dir in new[] { "Forward", "Backward" })
			{
				tk2dUIItem b = HeldButton(dir.ToLower() + "_button", tools3D, dir == "Forward" ? -0.25f : 0.25f);
				b.sendMessageTarget = s_PlanCam;
				b.SendMessageOnDownMethodName = "enable" + dir + "Move";
				b.SendMessageOnUpMethodName = "disable" + dir + "Move";
			}

			// The joystick (all views): a knob to drag.
			VPad v = Get<VPad>();
			v.transform.localPosition = new Vector3(-4.9f, -2.6f, 5f);
			v.gameObject.layer = GuiLayer;
			v.gameObject.AddComponent<BoxCollider>().size = new Vector3(1f, 1f, 0.1f);
			v.handle = Make("handle", v.transform, Vector3.zero, GuiLayer, typeof(tk2dClippedSprite)).transform;
			// The orbit the joystick's release stops turns round the 3D view's target.
			s_PlanCam.GetComponent<CameraClass>().target = s_CamTarget3D;

			Walker(sc, v);
			LightControls();
			// The tool bars' sprites are named apart from their buttons, as the exit's "bl_exit-icon" (ActivateTools): the
			// left tools' highlight (toolfunctions.storeSprite) clears the last tool only when its name lacks that sprite's.
			foreach (CommonSpriteFunctions t in gui.Find("LeftToolBar").GetComponentsInChildren<CommonSpriteFunctions>(true))
				t.GetComponent<tk2dClippedSprite>().SetSprite("bl_" + t.name + "-icon");
			gui.Find("TopRightBar/exit").GetComponent<tk2dClippedSprite>().SetSprite("bl_exit-icon");
			// The way back to the dashboard without the exit popup.
			GameObject back = ToolButton("BackToUI", gui.Find("TopRightBar"), new Vector3(-0.42f, 0f, 0f), null, "LoadUIScene");
			back.GetComponent<tk2dUIItem>().sendMessageTarget = back;
			back.AddComponent<Test_BackToUI>();
		}

		// A tool-bar item the code polls while it is pressed (no message).
		static tk2dUIItem HeldButton(string name, Transform parent, float x)
		{
			GameObject b = ToolButton(name, parent, new Vector3(x, 0f, 0f), null, "");
			b.GetComponent<BoxCollider>().size = new Vector3(0.45f, 0.45f, 0.1f);
			return b.GetComponent<tk2dUIItem>();
		}

		// The walkthrough: the first-person player (body turning round y, camera looking up and down), the pads and
		// keys that walk it, the sun and sky with their time slider and day/night toggle; shown with the walkthrough
		// group.
		static void Walker(switchCamera sc, VPad v)
		{
			GameObject player = sc.walktroughFpscntr;
			v._scriptFPSInputController = player.AddComponent<FPSInputController>();
			v._scriptMouseLook_FPS = player.AddComponent<MouseLook>();
			v._scriptMouseLook_FPS.axes = MouseLook.RotationAxes.MouseX;
			GameObject eye = Make("FPSCamera", player.transform, new Vector3(0f, 0.5f, 0f), 0, typeof(Camera));
			eye.GetComponent<Camera>().cullingMask = ~((1 << GuiLayer) | (1 << GuiLayer2) | (1 << 5));
			eye.GetComponent<Camera>().depth = 1f;
			v._scriptMouseLook_FPSCam = eye.AddComponent<MouseLook>();
			v._scriptMouseLook_FPSCam.axes = MouseLook.RotationAxes.MouseY;

			WalktroughToolFunctions w = Get<WalktroughToolFunctions>();
			w.transform.SetParent(sc.UiWalkthroughSymbolGroup.transform, false);
			w.gameObject.SetActive(true);
			v._scriptWalktroughToolFunctions = w;
			Transform pads = Make("Pads", w.transform, new Vector3(0f, -3.1f, 5f), GuiLayer).transform;
			w.panUp = HeldButton("panUp", pads, -0.75f);
			w.panDown = HeldButton("panDown", pads, -0.25f);
			w.panLeft = HeldButton("panLeft", pads, 0.25f);
			w.panRight = HeldButton("panRight", pads, 0.75f);

			// The legacy 3D camera (orbit script, light) that the walkthrough flies into the room and back, off until then;
			// the plan camera stays on under the player's camera.
			Walktrough_script wt = Get<Walktrough_script>();
			GameObject legacy = Make("ThreeDCamera", null, typeof(Camera), typeof(Light));
			legacy.GetComponent<Camera>().cullingMask = 0;
			legacy.GetComponent<Camera>().depth = -3f;
			legacy.GetComponent<Camera>().enabled = false;
			legacy.GetComponent<Light>().enabled = false;
			MouseOrbitImproved orbit = Add<MouseOrbitImproved>(legacy, false);
			orbit.cam3d = legacy.GetComponent<Camera>();
			orbit.enabled = false;
			wt._3dCam = legacy;
			GameObject sun = Make("WalkthroughSun", wt.transform, typeof(Light));
			sun.GetComponent<Light>().type = LightType.Directional;
			sun.SetActive(false);
			wt.walktroughDirectional = sun;
			GameObject sky = Make("SkyManager", wt.transform, typeof(uSkyManager));
			sky.GetComponent<uSkyManager>().m_sunLight = sun;
			SkyManagerUI ui = Add<SkyManagerUI>(sky);
			ui.skymanager = sky.GetComponent<uSkyManager>();
			w.WT_skyLightManager = sky;
			w.DayLightSkyMat = Mat("DayLightSky", Color.white);
			w.NightLightSkyMat = Mat("NightLightSky", Color.black);

			// The sky's canvas: the hour slider and its label, the day/night toggle and its two state buttons.
			GameObject canvas = Make("WT_UiCanvas", w.transform, typeof(RectTransform), typeof(Canvas), typeof(GraphicRaycaster));
			w.WT_UiCanvas = canvas;
			ui.TimeSlider = SceneKit.Make<Slider>("TimeSlider", canvas.transform);
			ui.TimeSlider.minValue = 0f;
			ui.TimeSlider.maxValue = 24f;
			ui.TimeSlider.wholeNumbers = true;
			ui.TimeSlider.onValueChanged.AddPersistentListener(ui, "UpdateTime");
			ui.currentDisplayTime = SceneKit.Make<Text>("TimeText", canvas.transform);
			w.skyboxLightToggle = SceneKit.Make<Toggle>("SkyboxLightToggle", canvas.transform);
			w.skyboxLightToggle.isOn = true;
			w.skyboxLightToggle.onValueChanged.AddPersistentListener(w, "UpdateSkyBox");
			w.onButton = SceneKit.Make<Button>("DayButton", w.skyboxLightToggle.transform);
			w.OffButton = SceneKit.Make<Button>("NightButton", w.skyboxLightToggle.transform);
			w.OffButton.gameObject.SetActive(false);
		}

		// The settings panel's light sliders (sun and ambient) and the sun's direction.
		static void LightControls()
		{
			SettingsMenu sm = Get<SettingsMenu>();
			GameObject canvas = Make("LightSettings", sm.settingsObj.transform, typeof(RectTransform), typeof(Canvas), typeof(GraphicRaycaster));
			sm.DirectLightSlider = SceneKit.Make<Slider>("DirectLightSlider", canvas.transform);
			sm.DirectLightSlider.onValueChanged.AddPersistentListener(sm, "UpdateSkyLightIntensity", sm.DirectLightSlider);
			sm.AmbientLightSlider = SceneKit.Make<Slider>("AmbientLightSlider", canvas.transform);
			sm.AmbientLightSlider.onValueChanged.AddPersistentListener(sm, "UpdateAmbientIntensity", sm.AmbientLightSlider);
			Dropdown d = SceneKit.Make<Dropdown>("LightDirection", canvas.transform);
			for (int i = 1; i <= 8; i++) d.options.Add(new Dropdown.OptionData("Direction " + i));
			d.onValueChanged.AddPersistentListener(sm, "UpdateLightDirection", d);
		}
	}
}
