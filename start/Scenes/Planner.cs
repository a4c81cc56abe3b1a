// Scene 1, "planner": the floor-plan editor. Three cameras carry the scene's scripts: the plan camera (Camera.main,
// "GlobalCamera_New", with DrawLine76 and the camera controllers), the GUI camera ("mainCamera", orthographic on its
// own layers, with the panels, save/load, catalogue and print scripts) and the grid camera ("GridCamera", with
// mousePointer, ActivateTools and cameraZoom). PlannerPanels.cs builds the GUI camera's panels, PlannerTools.cs the
// tool bar and the tool objects, PlannerAssets.cs the layers, materials and prefabs.
using System;
using System.Collections.Generic;
using System.Reflection;
using DigitalRubyShared;
using GridFramework.Grids;
using UnityEngine;

namespace Start
{
	public static partial class Planner
	{
		// Layers the code names by number.
		public const int GuiLayer = 8, WallLayer = 9, FloorLayer = 12, ProductLayer = 14, CeilingLayer = 15, SkirtingLayer = 17,
			AnnotationLayer = 19, SelectedLayer = 23, MeasureLineLayer = 24, GuiLayer2 = 28, LabelLayer = 29, MeasureToolLayer = 30;

		// The plan sits round (135, 0, -87); the GUI lives far from it, in front of the GUI camera.
		static readonly Vector3 GuiOrigin = new Vector3(1000f, 0f, 0f);

		// The scene's one-of components: a null serialized field of one of these types points at it, as in the scene file.
		static readonly Dictionary<Type, Component> s_Shared = new Dictionary<Type, Component>();
		// Every component built, with the fields Fill must leave null (state that starts empty).
		static readonly List<(Component c, string[] skip)> s_Built = new List<(Component, string[])>();

		static GameObject s_PlanCam, s_GuiCam, s_GridCam, s_Grid, s_CamTarget3D;

		public static void Build()
		{
			s_Shared.Clear();
			s_Built.Clear();
			s_Roots.Clear();
			Layers();
			Assets();

			// Components are added in the order their Start must run: mousePointer and ActivateTools, the panels,
			// then DrawLine76, whose Start switches to the pointer tool through them.
			Lights();
			GameObject grid = s_Grid = Grid();
			s_PlanCam = PlanCamera();
			s_GridCam = GridCamera();
			s_GuiCam = GuiCamera();
			Panels();
			Controllers();
			PlanScripts();
			Tools();
			Cameras();
			Products();
			SaveAndPrint();
			Walls();

			// The scene file's references: shared objects first, then a child for each reference still empty.
			foreach (var b in s_Built) Link(b.c);
			Wire(grid);
			foreach (var b in s_Built) SceneKit.Fill(b.c, b.skip);
			Widgets();
			Values();
			Drawing();
		}

		/// <summary>Adds the component, keeps it for linking and filling; one of a kind is shared.</summary>
		static T Add<T>(GameObject go, bool shared = true, params string[] skip) where T : Component
		{
			T c = go.GetComponent<T>() ?? go.AddComponent<T>();
			if (shared && !s_Shared.ContainsKey(typeof(T))) s_Shared[typeof(T)] = c;
			s_Built.Add((c, skip));
			return c;
		}

		static T Get<T>() where T : Component { return (T)s_Shared[typeof(T)]; }

		// Null serialized fields whose type is one of the shared components point at it.
		static void Link(Component c)
		{
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
					Component shared;
					if (s_Shared.TryGetValue(f.FieldType, out shared) && shared != c && (UnityEngine.Object)f.GetValue(c) == null) f.SetValue(c, shared);
				}
		}

		// The scene's root objects, for the passes over the whole hierarchy.
		static readonly List<GameObject> s_Roots = new List<GameObject>();

		static GameObject Make(string name, Transform parent, params Type[] types)
		{
			GameObject go = SceneKit.Make(name, parent, types);
			if (parent == null) s_Roots.Add(go);
			return go;
		}

		static GameObject Make(string name, Transform parent, Vector3 localPos, int layer, params Type[] types)
		{
			GameObject go = Make(name, parent, types);
			go.transform.localPosition = localPos;
			go.layer = layer;
			return go;
		}

		// ---------------------------------------------------------------- lights, grid, cameras
		static void Lights()
		{
			GameObject first = Make("FirstLight", null, typeof(Light));
			first.GetComponent<Light>().type = LightType.Directional;
			first.GetComponent<Light>().intensity = 0.3f;
			first.transform.eulerAngles = new Vector3(50f, -30f, 0f);
			GameObject second = Make("SecondLight", null, typeof(Light));
			second.GetComponent<Light>().type = LightType.Directional;
			second.transform.eulerAngles = new Vector3(50f, 150f, 0f);
			RenderSettings.ambientSkyColor = new Color(0.84f, 0.84f, 0.84f);
		}

		// The GridFramework grid the drawing snaps to; the drawing raycasts hit it by name, and rotateGizmoOfff on it
		// clears the selection on a click on the empty plan. It lies at the old tool's ground (its pillars' height,
		// Pillar.setObjectPosition), under everything the plan holds: the old floors 0.1 above that ground, the new ones at 0.1.
		static GameObject Grid()
		{
			GameObject grid = Make("Rectangular Grid", null, typeof(RectGrid), typeof(BoxCollider));
			grid.transform.position = new Vector3(135f, -0.7365494f, -90f);
			grid.GetComponent<RectGrid>().Spacing = new Vector3(0.4f, 0.4f, 0.4f);
			BoxCollider box = grid.GetComponent<BoxCollider>();
			box.size = new Vector3(1000f, 0.01f, 1000f);
			grid.tag = "GridTag";
			Add<RectGrid>(grid);
			return grid;
		}

		// Camera.main: DrawLine76 and the 2D, top, 3D and fixed camera controllers; the legacy 3D scripts sit here too
		// (mousePointer.three3dCam is this object), switched off.
		static GameObject PlanCamera()
		{
			GameObject go = Make("GlobalCamera_New", null, typeof(Camera));
			go.tag = "MainCamera";
			Camera cam = go.GetComponent<Camera>();
			cam.orthographic = true;
			cam.orthographicSize = 6.268f;
			cam.nearClipPlane = 0.3f;
			cam.farClipPlane = 1000f;
			cam.depth = 0f;
			cam.cullingMask = ~((1 << GuiLayer) | (1 << GuiLayer2) | (1 << 5));
			cam.backgroundColor = Color.white;
			go.transform.position = new Vector3(135.3f, 134.151f, -87.2f);
			go.transform.eulerAngles = new Vector3(90f, 0f, 0f);
			go.AddComponent<Light>().enabled = false;
			return go;
		}

		static void PlanScripts()
		{
			// The 3D view's orbit target at floor height (Camera3D2.Init finds it by name, or makes it again).
			s_CamTarget3D = Make("CamTarget3D", null);
			s_CamTarget3D.transform.position = new Vector3(135.3f, 1f, -87.2f);
			GameObject go = s_PlanCam;
			// The controllers make their own targets ("CamTarget2D", "CamTarget3D", "canzhaowu_fixed3D") in Init. The 2D
			// camera's Start (its fixed pose) comes before DrawLine76's, whose switch to the build view zooms it by the slider.
			Add<Camera2D>(go, true, "target");
			Add<DrawLine76>(go);
			Add<Camera2DTop>(go, true, "target").enabled = false;
			Add<Camera3D2>(go, true, "target").enabled = false;
			Add<Camera3DFixed>(go, true, "target").enabled = false;
			Add<CameraClass>(go, true, "target").enabled = false;
			Add<FingersPanOrbitComponentScript>(go, true, "OrbitTarget").OrbitTarget = s_CamTarget3D.transform;
			Add<MouseOrbitImproved>(go, true, "target").enabled = false;
			Add<threeDCameraTool>(go, true, "target").enabled = false;
			Add<twoDToThreeD>(go).enabled = false;
			Add<SelectSceneItems>(go);
		}

		// The legacy plan camera, kept in step with the plan camera as its child (nothing is drawn through it): on with
		// the plan camera's 2D views and at their zoom, since the legacy tools place things through it.
		sealed class FollowPlanCamera : MonoBehaviour
		{
			void Update()
			{
				Camera plan = s_PlanCam.GetComponent<Camera>(), grid = GetComponent<Camera>();
				grid.orthographicSize = plan.orthographicSize;
				grid.enabled = plan.orthographic;
			}
		}

		static GameObject GridCamera()
		{
			GameObject go = Make("GridCamera", s_PlanCam.transform, typeof(Camera), typeof(FollowPlanCamera));
			Camera cam = go.GetComponent<Camera>();
			cam.orthographic = true;
			cam.orthographicSize = 6.268f;
			cam.cullingMask = 0;
			cam.depth = -1f;
			cam.clearFlags = CameraClearFlags.Nothing;
			Add<mousePointer>(go);
			Add<ActivateTools>(go, true, "lastActivatedObj");
			Add<cameraZoom>(go);
			Add<ShowMeasurements>(go);
			return go;
		}

		// The GUI camera: orthographic, drawing only the GUI layers, over the plan.
		static GameObject GuiCamera()
		{
			GameObject go = Make("mainCamera", null, typeof(Camera));
			go.transform.position = GuiOrigin;
			go.layer = GuiLayer;
			Camera cam = go.GetComponent<Camera>();
			cam.orthographic = true;
			cam.orthographicSize = 3.6f;
			cam.nearClipPlane = 0.3f;
			cam.farClipPlane = 100f;
			cam.depth = 10f;
			cam.clearFlags = CameraClearFlags.Depth;
			cam.cullingMask = (1 << GuiLayer) | (1 << GuiLayer2) | (1 << 5);
			return go;
		}

		// "Script Controllers": the old drawing tool (CreateWallPillar, LoadScene.ScriptController), and the
		// "ToolPannelController" with the tool-bar bookkeeping.
		static GameObject Controllers()
		{
			GameObject go = Make("Script Controllers", null);
			GameObject fh = Make("FreeHandConstructor", go.transform);
			Add<CreateWallPillar>(fh, true, "lastWall").pillarPrefab = ((GameObject)Resources.Load("Pillar", typeof(GameObject))).GetComponent<Pillar>();
			GameObject tools = Make("ToolPannelController", null);
			Add<toolfunctions>(tools, true, "currentUiItem", "lastUiItem");
			Add<mainToolFunctions>(tools, true, "currentUiItem", "lastUiItem", "lastClickedItem");
			Add<RightToolFunctions>(tools, true, "currentUiItem", "lastUiItem");
			Make("first", null);
			return go;
		}

		// The parts of the tk2d and EZ GUI widgets that Fill made: their own buttons, labels, thumbs and item templates.
		static void Widgets()
		{
			List<Component> widgets = new List<Component>();
			foreach (GameObject root in s_Roots)
				foreach (Type t in new[] { typeof(tk2dUIDropDownMenu), typeof(tk2dUIDropDownMenu1), typeof(tk2dUIScrollbar), typeof(tk2dUIScrollableArea),
					typeof(tk2dUITextInput), typeof(tk2dUITextInput1), typeof(UITextField), typeof(tk2dUIToggleButton), typeof(tk2dUIToggleControl) })
					widgets.AddRange(root.GetComponentsInChildren(t, true));
			foreach (Component w in widgets)
				SceneKit.Fill(w, "sendMessageTarget", "scriptWithMethodToInvoke", "contentLayoutContainer", "onStateObject", "offStateObject");
			// A sprite referenced as a button (roomRotateBtn, measureButton, ...) is clicked through its own tk2dUIItem.
			foreach (var b in s_Built)
				foreach (FieldInfo f in b.c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					tk2dBaseSprite sprite = f.GetValue(b.c) as tk2dBaseSprite;
					if (sprite != null && f.Name.ToLower().Contains("button") || sprite != null && f.Name.ToLower().Contains("btn"))
						if (sprite.GetComponent<tk2dUIItem>() == null) sprite.gameObject.AddComponent<tk2dUIItem>();
				}
		}

		// ---------------------------------------------------------------- references that point at shared objects
		static void Wire(GameObject grid)
		{
			Camera plan = s_PlanCam.GetComponent<Camera>(), gui = s_GuiCam.GetComponent<Camera>(), gridCam = s_GridCam.GetComponent<Camera>();
			mousePointer mp = Get<mousePointer>();
			mp.mainCam = gui;
			mp.gridCamObj = gridCam;
			mp.GlobalCamera_New = plan;
			mp.three3dCam = s_PlanCam;

			ActivateTools at = Get<ActivateTools>();
			at.freehandConstrucour = Get<CreateWallPillar>().gameObject;
			// The walls' and products' measures read its axes as the plan's: up is up, right and forward lie flat.
			at.objMeasurementDirection = Make("objMeasurementDirection", null);
			LoadScene ls = Get<LoadScene>();
			ls.ScriptController = Get<CreateWallPillar>().gameObject;

			rotateGizmoOfff rg = Get<rotateGizmoOfff>();
			rg.gridCam = gridCam;
			rg.threeDCam = plan;

			switchCamera sc = Get<switchCamera>();
			sc.GuiCamera = gui;
			sc.gridCamera = gridCam;
			sc.ThreeDCamera = plan;
			sc.basicLight = GameObject.Find("FirstLight").GetComponent<Light>();
			sc.threedCamLight = s_PlanCam.GetComponent<Light>();

			rotate_tool_new rt = Get<rotate_tool_new>();
			rt.gridCam = gridCam;

			threeDCameraTool tc = s_PlanCam.GetComponent<threeDCameraTool>();
			tc.cam3d = plan;
			MouseOrbitImproved mo = s_PlanCam.GetComponent<MouseOrbitImproved>();
			mo.cam3d = plan;
			twoDToThreeD td = s_PlanCam.GetComponent<twoDToThreeD>();
			td.cam2d = gridCam;
			td.cam3d = plan;
			td.camera2d = s_GridCam;
			td.camera3d = s_PlanCam;

			clicker ck = Get<clicker>();
			ck.ThisCamera = gui;
			ck.Cam1 = gui;

			Walktrough_script wt = Get<Walktrough_script>();
			wt._GridCam = s_GridCam;
			wt.defaultDirectional = GameObject.Find("FirstLight");

			SettingsMenu sm = Get<SettingsMenu>();
			sm.mainDirectionalLight = GameObject.Find("FirstLight").GetComponent<Light>();
			sm.mainGrid = grid.GetComponent<RectGrid>();
		}
	}
}
