// Scene 1, "planner": the cameras (P21: zoom and pan in 2D, orbit, zoom and move in 3D, walkthrough, sky time and
// lights), the settings (P22) and the tool bar (P23, with the way back to the dashboard), driven through the start's
// scene and the host's commands; held tk2d buttons are pressed as a pointer held on them.
using System.Linq;
using System.Text.RegularExpressions;
using ApiServer;
using GridFramework.Grids;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
	[Collection("player")]
	public class CameraToolTests
	{
		readonly PlayerFixture fx;
		public CameraToolTests(PlayerFixture fx) { this.fx = fx; }

		static Camera Plan { get { return GameObject.Find("GlobalCamera_New").GetComponent<Camera>(); } }
		static Camera Grid { get { return GameObject.Find("GridCamera").GetComponent<Camera>(); } }
		static Vector3 Pos { get { return Plan.transform.position; } }

		// A design of alice's with one 4 m x 3 m room, for the walkthrough.
		string RoomDesign()
		{
			return fx.AddDesign(new Design { user_id = 1, created_by = 1, title = "Walk", start_date = "2024-02-01", tag_id = "",
				xml = Regex.Replace(fx.Db.DesignById(105).xml, @"<pointList\s*/>|<pointList>\s*(<pointList>[\s\S]*?</pointList>\s*)*</pointList>", "<pointList>" + fx.RoomPoints + "</pointList>") }).id.ToString();
		}

		static string At(GameObject go, float dx = 0, float dy = 0)
		{
			Vector3 p = mousePointer.guiCamera.WorldToScreenPoint(go.transform.position);
			return (int)(p.x + dx) + " " + (int)(p.y + dy);
		}

		// The pointer held on a tool-bar item for some frames, then released.
		void Hold(string path, int frames)
		{
			GameObject go = GameObject.Find(path);
			go.GetComponent<tk2dUIItem>().Host_Press();
			fx.Run("mouse " + At(go) + " down 0", "frames " + frames);
			go.GetComponent<tk2dUIItem>().Host_Release();
			fx.Run("mouse " + At(go) + " up 0");
		}

		// The joystick's knob dragged from its rest by (dx, dy) pixels and held there for some frames.
		void Joystick(float dx, float dy, int frames)
		{
			GameObject pad = GameObject.Find("mainCamera/joyStick");
			pad.GetComponent<tk2dUIItem>().Host_Press();
			fx.Run("mouse " + At(pad) + " down 0", "mouse " + At(pad, dx, dy), "frames " + frames, "mouse " + At(pad, dx, dy) + " up 0");
			pad.GetComponent<tk2dUIItem>().Host_Release();
		}

		const string Tools2D = "mainCamera/Ui2DSymbolGroup/CameraTools/";

		[Fact]
		public void P21_TheZoomAndPanButtonsTheJoystickAndTheWheelMoveThePlanCamera()
		{
			fx.OpenPlanner("2400", 5);
			Assert.Equal(new Vector3(90f, 90f, 0f), Plan.transform.eulerAngles);
			float size = Plan.orthographicSize;
			Assert.Equal(0.45f * 20f, size, 3); // the zoom slider's
			Hold(Tools2D + "zoomin", 3);
			Assert.InRange(Plan.orthographicSize, 1.36f, size - 1f);
			Assert.Equal(Plan.orthographicSize / 20f, Grid.GetComponent<cameraZoom>().camraZoomScroll.Value, 3);
			Hold(Tools2D + "zoomout", 3);
			fx.Run("frames 1");
			// The grid camera, which the measure and opening tools place through, keeps the plan's zoom.
			Assert.Equal(Plan.orthographicSize, Grid.orthographicSize);
			Assert.True(Grid.enabled);

			// x is up the screen, z to its left; the pan stops at the plan's edge.
			Vector3 p = Pos;
			Hold(Tools2D + "panUp", 9);
			Assert.Equal(p.x + 10f, Pos.x, 1);
			Hold(Tools2D + "panRight", 9);
			Assert.Equal(p.z - 10f, Pos.z, 1);
			Hold(Tools2D + "panUp", 200);
			Assert.Equal(212.1f, Pos.x, 2);
			p = Pos;
			Joystick(40, 0, 6);
			Assert.True(Pos.z > p.z + 4f && Mathf.Abs(Pos.x - p.x) < 0.01f, p + " -> " + Pos);

			// The wheel zooms on from the buttons' zoom.
			size = Plan.orthographicSize;
			fx.Run("mouse 600 300", "mouse 600 300 scroll 1", "frames 1");
			Assert.InRange(Plan.orthographicSize, size - 3f, size - 0.5f);
			Assert.Equal(Plan.orthographicSize, Grid.orthographicSize);
		}

		[Fact]
		public void P21_TheThreeDViewOrbitsZoomsMovesAndGivesBackTheTwoDView()
		{
			fx.OpenPlanner("2400", 5);
			Plan.GetComponent<DrawLine76>().Switchd3DTwice(); // the 3D view button (P8)
			fx.Run("wait 2");
			Transform target = GameObject.Find("CamTarget3D").transform;
			Assert.False(Plan.orthographic);
			Assert.Equal(50f, Plan.fieldOfView);
			Assert.False(Grid.enabled);
			Assert.True(GameObject.Find("mainCamera/Ui3DSymbolGroup/CameraTools3D/forward_button") != null);

			Quaternion r = Plan.transform.rotation;
			float d = Vector3.Distance(Pos, target.position);
			fx.Run("mouse 600 300", "mouse 600 300 down 1", "mouse 660 320", "mouse 700 330", "mouse 700 330 up 1");
			Assert.True(Quaternion.Angle(r, Plan.transform.rotation) > 10f);
			Assert.Equal(d, Vector3.Distance(Pos, target.position), 1);
			fx.Run("mouse 600 300 scroll 1", "frames 1");
			Assert.True(Vector3.Distance(Pos, target.position) < d - 1f);

			Vector3 p = Pos, forward = Plan.transform.forward;
			Hold("mainCamera/Ui3DSymbolGroup/CameraTools3D/forward_button", 8);
			Assert.True(Vector3.Dot(Pos - p, forward) > 2f);
			r = Plan.transform.rotation;
			Joystick(40, 0, 5);
			Assert.True(Quaternion.Angle(r, Plan.transform.rotation) > 1f);

			// The build and top views look straight down again, at the slider's zoom, the grid camera on with them.
			foreach (string view in new[] { "build_button", "top_button" })
			{
				if (view == "top_button") Hold(Tools2D + "zoomin", 2);
				fx.Run("click mainCamera/RightToolBar/" + view, "wait 2");
				Assert.True(Plan.orthographic && Grid.enabled);
				Assert.Equal(new Vector3(135.3f, 134.151f, -87.2f), Pos);
				Assert.True(Quaternion.Angle(Quaternion.Euler(90f, 90f, 0f), Plan.transform.rotation) < 0.01f);
				Assert.Equal(Grid.GetComponent<cameraZoom>().camraZoomScroll.Value * 20f, Plan.orthographicSize, 3);
			}
		}

		[Fact]
		public void P21_TheWalkthroughWalksLooksAndSetsTheSkyTimeThenGivesBackThePlan()
		{
			fx.OpenPlanner(RoomDesign(), 5);
			fx.Run("click mainCamera/RightToolBar/walkthrough_button", "wait 4");
			GameObject player = GameObject.Find("FPSController");
			Assert.NotNull(player);
			Assert.Equal(new Vector3(134.5f, 1.2f, -87.5f), player.transform.position); // the room's middle, less half a unit
			Assert.Equal(0.7f, GameObject.Find("FirstLight").GetComponent<Light>().intensity);
			Assert.NotNull(GameObject.Find("WalkthroughSun"));

			fx.Run("key UpArrow down", "frames 10", "key UpArrow up");
			Assert.InRange(player.transform.position.z, -85.4f, -85f); // 6 units a second
			Hold("mainCamera/UiWalkthroughSymbolGroup/WalkthroughControls/Pads/panRight", 5);
			Assert.InRange(player.transform.position.x, 135.5f, 135.9f);
			// Looking: the knob turns the body and tilts the camera, and both stop when it is let go.
			Transform eye = player.transform.Find("FPSCamera");
			Joystick(30, 30, 3);
			Vector3 body = player.transform.eulerAngles, look = eye.localEulerAngles;
			Assert.True(body.y > 0f && look.x != 0f, body + " " + look);
			fx.Run("frames 5");
			Assert.Equal(body, player.transform.eulerAngles);
			Assert.Equal(look, eye.localEulerAngles);

			// The sky: the hour slider turns the sun, the toggle takes the night sky.
			Slider hour = GameObject.Find("WT_UiCanvas/TimeSlider").GetComponent<Slider>();
			hour.value = 12f;
			Assert.Equal("12:00", GameObject.Find("WT_UiCanvas/TimeText").GetComponent<Text>().text);
			Assert.Equal(-1f, GameObject.Find("WalkthroughSun").transform.forward.y, 3); // noon: overhead
			fx.Run("click WT_UiCanvas/SkyboxLightToggle");
			Assert.Equal("NightLightSky", RenderSettings.skybox.name);
			Assert.NotNull(GameObject.Find("SkyboxLightToggle/NightButton"));

			fx.Run("click mainCamera/RightToolBar/build_button", "wait 2");
			Assert.Null(GameObject.Find("FPSController"));
			Assert.Same(Plan, Camera.main);
			Assert.True(Plan.enabled && Grid.enabled && Plan.orthographic);
			Assert.Equal(13f, GameObject.Find("Walkthrough/SkyManager").GetComponent<uSkyManager>().Timeline);
		}

		[Fact]
		public void P22_TheSettingsTogglesSetTheDisplayUnitSnapScreenAndLights()
		{
			fx.OpenPlanner("2400", 5);
			fx.Run("click mainCamera/TopRightBar/settings_icon");
			Assert.NotNull(GameObject.Find("mainCamera/SettingsPanel"));
			DrawLine76 d = Plan.GetComponent<DrawLine76>();
			RectGrid grid = GameObject.Find("Rectangular Grid").GetComponent<RectGrid>();
			string[] toggles = { "DimensionsOn", "RoomsLabelOn", "RoomsLock", "ScreenIconsOn", "GridViewOn", "UnitInch", "unitSnap", "MeasureLineSnapOn", "PrintPillarOn", "FullScreen", "WallTransparency" };
			try
			{
				foreach (string t in toggles) fx.Run("click mainCamera/SettingsPanel/" + t);
				Assert.Equal((int)d.LayerMaskNoMeasureBuild, Plan.cullingMask);
				Assert.False(SettingsMenu.roomsLabelOn || SettingsMenu.screenIconsOn || SettingsMenu.gridViewOn || SettingsMenu.wallTransperencyState || MeasuringTool.snapOnOff);
				Assert.True(SettingsMenu.roomsLock && SettingsMenu.unitInch && SettingsMenu.unitSnap && SettingsMenu.printPillarOn && Screen.fullScreen);
				Assert.Equal("in", productInfopannel.measurementUnit);
				Assert.Equal(12 * 0.1016f, grid.Spacing.x, 4); // one snap step a foot
				Assert.False(Get<SettingsMenu>().GridSpriteObject.activeSelf);
			}
			finally { foreach (string t in toggles) fx.Run("click mainCamera/SettingsPanel/" + t); }
			Assert.Equal("mt", productInfopannel.measurementUnit);
			Assert.Equal(0.004f, grid.Spacing.x, 4); // 1 mm steps
			Assert.True(SettingsMenu.dimensionsOn && !SettingsMenu.roomsLock && !Screen.fullScreen && MeasuringTool.snapOnOff);
			Assert.Equal((int)d.LayerMaskBuild, Plan.cullingMask);

			// The light controls: the sun's strength, the ambient grey, the sun's direction.
			Get<SettingsMenu>().DirectLightSlider.value = 0.8f;
			Get<SettingsMenu>().AmbientLightSlider.value = 0.5f;
			fx.Run("choose mainCamera/SettingsPanel/LightSettings/LightDirection 3");
			Assert.Equal(0.8f, GameObject.Find("FirstLight").GetComponent<Light>().intensity);
			Assert.Equal(new Color(0.5f, 0.5f, 0.5f), RenderSettings.ambientSkyColor);
			Assert.True(Quaternion.Angle(Quaternion.Euler(70f, 90f, 0f), GameObject.Find("FirstLight").transform.rotation) < 0.1f);
		}

		static T Get<T>() where T : Component { return mousePointer.guiCamera.GetComponent<T>(); }

		[Fact]
		public void P23_TheToolBarSetsTheToolWithHighlightAndTooltipAndLeavesForTheDashboard()
		{
			fx.Restart();
			fx.Run("type LoginPanel/Username alice", "type LoginPanel/Password alice123", "click LoginPanel/SignIn", "wait");
			fx.Run("message \"Inapp Load Actions(Clone)\" confirmClicked 2400|1", "wait 15");
			GameObject pointer = GameObject.Find("LeftToolBar/a_pointer"), measure = GameObject.Find("LeftToolBar/i_measurement");
			Color orange = new Color32(255, 174, 49, 255);
			Assert.Equal(orange, pointer.GetComponent<tk2dClippedSprite>().color);

			productInfopannel panel = Get<productInfopannel>();
			fx.Run("mouse " + At(measure), "frames 1");
			Assert.True(panel.ToolTipBg.gameObject.activeSelf);
			Assert.Equal("Measurement", panel.toolTipText.text);
			fx.Run("mouse 600 300", "frames 1");
			Assert.False(panel.ToolTipBg.gameObject.activeSelf);

			fx.Run("click LeftToolBar/i_measurement");
			Assert.True(MeasuringTool.measureLineTool && !ActivateTools.basicPointerBool);
			Assert.Equal("measure_tool", Grid.GetComponent<mousePointer>().pencilPointer.CurrentSprite.name);
			Assert.Equal(orange, measure.GetComponent<tk2dClippedSprite>().color);
			Assert.Equal(Color.white, pointer.GetComponent<tk2dClippedSprite>().color);
			fx.Run("click LeftToolBar/a_pointer");
			Assert.True(ActivateTools.basicPointerBool && !MeasuringTool.measureLineTool);
			Assert.Equal(Color.white, measure.GetComponent<tk2dClippedSprite>().color);

			Assert.Contains("[OpenURL] https://", fx.Logged("click TopRightBar/help"));

			// Exit asks first: cancel stays, OK goes back to the dashboard, still logged in.
			fx.Run("click TopRightBar/exit", "click mainCamera/ExitPopup/Cancel_button");
			Assert.Null(GameObject.Find("mainCamera/ExitPopup"));
			Assert.Equal("planner", SceneManager.GetActiveScene().name);
			fx.Run("click TopRightBar/exit", "click mainCamera/ExitPopup/Ok_button", "wait");
			Assert.Equal("DASHBOARD", GameObject.Find("TopBar/Heading").GetComponent<Text>().text);
			fx.Run("message \"Inapp Load Actions(Clone)\" confirmClicked 2400|1", "wait 15", "click TopRightBar/BackToUI", "wait");
			Assert.Equal("DASHBOARD", GameObject.Find("TopBar/Heading").GetComponent<Text>().text);
		}
	}
}
