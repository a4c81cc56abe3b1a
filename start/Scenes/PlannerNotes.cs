// Scene 1, "planner": the measuring tools (the measure panel's parts, the wall-distance and portable tool prefabs and
// the build mode's bar that creates them), the notes' and the annotations' parts (see Planner.cs).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
	public static partial class Planner
	{
		static void NotesMeasure()
		{
			MeasureParts();
			MeasureToolPrefabs();
			NoteParts();
			AnnotationParts();
			// The measure panel, like the others, hands the main bar back to its first button.
			Get<clicker>().mainStructureCommonFunctSrpt = s_GuiCam.transform.Find("MainToolBar/a_structure").GetComponent<CommonSpriteFuncMainBtns>();
		}

		// The measure panel (selectedMeasurePannel): its size and info menu buttons, the length shown or typed, and the
		// group of uGUI buttons (lock, text lock, rotate, delete) that sits beside the selected tool in the plan.
		static void MeasureParts()
		{
			selectedMeasurePannel m = Get<selectedMeasurePannel>();
			GameObject gui = s_GuiCam;
			Transform root = gui.transform.Find("MeasurePannel");
			m.measureButtonItems[0].gameObject.AddComponent<tk2dClippedSprite>();
			string[] menus = { "ShowMEasureDimenseonMenu", "ShowMEasureInfoMenu" };
			for (int i = 0; i < 2; i++)
			{
				m.measureButtonItems[i].sendMessageTarget = gui;
				m.measureButtonItems[i].SendMessageOnClickMethodName = menus[i];
			}
			Transform box = Make("measure_buttton_container", root).transform;
			m.measure_buttton_container = box.gameObject;
			m.measureTextField = SceneKit.Make<UITextField>("measureTextField", box);
			m.measureUnitTextmesh = SceneKit.Make<TextMesh>("measureUnit", box);
			m.wallDistanceMeasureText = SceneKit.Make<TextMesh>("wallDistanceMeasureText", box);
			m.measureInchDrpDown = SceneKit.Make<tk2dUIDropDownMenu>("measureInchDropDown", box);
			for (int i = 0; i < 12; i++) m.measureInchDrpDown.ItemList.Add(i.ToString());
			m.ApplyMeasureButton = PopupButton("ApplyMeasure", box, gui, "changeLineMeasure");
			box.gameObject.SetActive(false);

			GameObject group = Make("measureGroup", gui.transform);
			m.measureGroup = group;
			GameObject canvas = Make("measureCanvas", group.transform, typeof(RectTransform), typeof(Canvas), typeof(GraphicRaycaster));
			m.measureCanvas = canvas;
			m.lockMeasureLineButton = CanvasButton(canvas.transform, "LockMeasureLine", m, "LockMeasureLine");
			m.lockMeasureTxtLockedButton = CanvasButton(canvas.transform, "LockMeasureText", m, "LockMeasureTextDrag");
			CanvasButton(canvas.transform, "RotateMeasure", m, "FixRotate");
			CanvasButton(canvas.transform, "DeleteMeasure", m, "DeleteSelectedLine");
			m.greenColor = new Color(0.3f, 0.75f, 0.3f);
			m.orangeColor = new Color(1f, 0.55f, 0f);
			group.SetActive(false);

			// The build mode's bar (productInfopannel.measureToolSettingsBarList): a button opens the box of the three
			// tools, another closes it.
			GameObject bar = Make("MeasureToolBar", gui.transform, new Vector3(-5f, -3f, 5f), GuiLayer);
			Get<productInfopannel>().measureToolSettingsBarList.Add(bar);
			m.measureToolOnner = ToolButton("measureToolOnner", bar.transform, Vector3.zero, gui, "ShowMeasureToolOptions");
			m.measureToolBox = Make("measureToolBox", bar.transform, new Vector3(0.6f, 0f, 0f), GuiLayer);
			string[] tools = { "horizontal_measure", "CreateHorizontalUi", "vertical_measure", "CreateVerticalUi", "portable_measure", "CreatePortableUi" };
			for (int i = 0; i < tools.Length; i += 2) ToolButton(tools[i], m.measureToolBox.transform, new Vector3(i * 0.3f, 0f, 0f), gui, tools[i + 1]);
			m.measureToolOffer = ToolButton("measureToolOffer", bar.transform, new Vector3(2.5f, 0f, 0f), gui, "ShowMeasureToolOptions");
			m.measureToolBox.SetActive(false);
			m.measureToolOffer.SetActive(false);
			bar.SetActive(false);
		}

		// A uGUI button on a canvas whose click calls method on target; returns its image.
		static Image CanvasButton(Transform canvas, string name, MonoBehaviour target, string method)
		{
			GameObject b = Make(name, canvas, typeof(RectTransform), typeof(Image), typeof(Button));
			b.GetComponent<Button>().onClick.AddPersistentListener(target, method);
			return b.GetComponent<Image>();
		}

		// The icon shown over a note picked in the plan: a click on it opens the note in the popup. The notes' parent is the
		// print script's list of notes too.
		static void NoteParts()
		{
			AddNotesPopup_script n = Get<AddNotesPopup_script>();
			n.noteInfo.layer = LabelLayer;
			n.noteInfo.GetComponent<TextMesh>().text = "i";
			n.noteInfo.AddComponent<BoxCollider>().size = Vector3.one;
			note_info_script info = n.noteInfo.AddComponent<note_info_script>();
			info.addNoteScript = n;
			info.hoverSprite = SceneKit.Make<SpriteRenderer>("hover", n.noteInfo.transform);
			n.noteInfo.SetActive(false);
			Get<clicker>().NotesList = n._NoteListParent;
		}

		// The annotation picker (AnnotationsController on its popup): seven shapes, six colours, Ok and Close. A marker
		// (the sample prefab, its renderers hidden) is placed under the annotations' parent, which carries AnnotLists:
		// the seven bubble prefabs and the parent of the bubbles the markers spawn.
		static void AnnotationParts()
		{
			AnnotationsController a = Get<AnnotationsController>();
			GameObject popup = a.gameObject;
			popup.transform.localPosition = new Vector3(0f, 0f, 4f);
			for (int i = 1; i <= 7; i++) PopupButton("Annotations_" + i, popup.transform, popup, "SelectAnnotation").AddComponent<tk2dClippedSprite>();
			Color32[] colors = { a.color1, a.color2, a.color3, a.color4, a.color5, a.color6 };
			for (int i = 0; i < colors.Length; i++)
			{
				a.colorsList.Add(colors[i]);
				PopupButton("color" + (i + 1), popup.transform, popup, "SelectColor");
			}
			PopupButton("Ok", popup.transform, popup, "OkClicked");
			PopupButton("Close", popup.transform, popup, "CloseClicked");

			AnnotLists lists = Make("Annotations", null).AddComponent<AnnotLists>();
			a._annotationsSampleParent = lists.transform;
			lists.go_annotationsParent = Make("AnnotationBubbles", null).transform;
			for (int i = 0; i < 7; i++) lists.prefabAnnotList[i] = Bubble(i, lists.go_annotationsParent);
			GameObject marker = SceneKit.Make("AnnotationMarker", null, typeof(BoxCollider), typeof(AnnotStyle_Info));
			Shape(PrimitiveType.Quad, "icon", marker.transform).layer = AnnotationLayer;
			marker.GetComponent<AnnotStyle_Info>().dragMoveAnnotationLayerMask = 1 << AnnotationLayer;
			a._annotSamplePrefab = Player.MakeAsset(marker);
		}

		// A bubble: a flat sprite with a box to click and drag it by, and its handles (close, scale, rotate), which a click
		// on the bubble shows; the text bubbles (prefab numbers 4 to 6) have a text field.
		static GameObject Bubble(int n, Transform bubbles)
		{
			GameObject b = Quad("Bubble_" + (n + 1), null, typeof(tk2dClippedSprite), typeof(select_annotation));
			b.transform.localScale = new Vector3(3f, 2f, 1f);
			// tk2d gives a sprite's mesh bounds its collider's depth: the box the code fits anew to them stands above a
			// floor too, and the handles go that height above the bubble (EditMe_script_arrows.Positioning_Scaletool).
			Mesh deep = UnityEngine.Object.Instantiate(b.GetComponent<MeshFilter>().sharedMesh);
			deep.bounds = new Bounds(Vector3.zero, Vector3.one);
			b.GetComponent<MeshFilter>().sharedMesh = deep;
			GameObject close = Quad("close", b.transform, typeof(CloseAnnot)), scale = Quad("scale", b.transform, typeof(EditMe_script_arrows));
			GameObject rotate = Quad("rotate", b.transform, typeof(RotateAnnotations));
			foreach (GameObject h in new[] { close, scale, rotate }) h.transform.localScale = new Vector3(0.15f, 0.2f, 1f);
			EditMe_script_arrows e = scale.GetComponent<EditMe_script_arrows>();
			e.closeTool = close;
			e.scale_tool = scale;
			e.annotParent = b;
			RotateAnnotations r = rotate.GetComponent<RotateAnnotations>();
			r.target = b.transform;
			r.AnnotParent = bubbles;
			r.gridCam = s_GridCam.GetComponent<Camera>();
			r.productInfoScript = Get<productInfopannel>();
			r.resetAfterRotateList.AddRange(new[] { close.transform, scale.transform });
			b.GetComponent<select_annotation>().intrectableAnnotChldrn.AddRange(new[] { close, scale, rotate });
			b.GetComponent<select_annotation>().annotControllerScript = Get<AnnotationsController>();
			if (n >= 4) close.GetComponent<CloseAnnot>().textAlreadyEntered = SceneKit.Make<UITextField>("text", b.transform);
			return Player.MakeAsset(b);
		}

		// A quad on the annotations' layer with a box collider a unit deep (it stands above the floor it lies on),
		// carrying these components.
		static GameObject Quad(string name, Transform parent, params Type[] components)
		{
			GameObject q = Shape(PrimitiveType.Quad, name, parent, components);
			UnityEngine.Object.DestroyImmediate(q.GetComponent<MeshCollider>());
			q.AddComponent<BoxCollider>().size = Vector3.one;
			q.layer = AnnotationLayer;
			return q;
		}

		// The tools' prefabs, on the measure tools' layer. A wall-distance tool casts from its centre toward its children
		// "left" and "right" for the walls, draws its LineRenderer (child 0) between the hits and shows the distance on
		// its label; arrows mark the ends, and a cube drags the tool. A portable tool is two handles with a line and a
		// label; its script sits on a child of the prefab, the handles beside it.
		static void MeasureToolPrefabs()
		{
			selectedMeasurePannel m = Get<selectedMeasurePannel>();
			GameObject tool = SceneKit.Make("MeasureTool", null, typeof(BoxCollider), typeof(WallDistanceMeasureTool), typeof(LE_Object));
			tool.GetComponent<BoxCollider>().size = new Vector3(0.6f, 0.2f, 0.6f);
			WallDistanceMeasureTool w = tool.GetComponent<WallDistanceMeasureTool>();
			w.leftLine = SceneKit.Make<LineRenderer>("line", tool.transform);
			w.left = SceneKit.Make("left", tool.transform).transform;
			w.left.localPosition = new Vector3(-1f, 0f, 0f);
			w.right = SceneKit.Make("right", tool.transform).transform;
			w.right.localPosition = new Vector3(1f, 0f, 0f);
			w.layerToTest = 1 << WallLayer;
			w.floorCastMask = 1 << FloorLayer;
			m.MeasureToolPrefab = Player.MakeAsset(tool);

			GameObject text = SceneKit.Make("MeasureToolText", null, typeof(TextMesh), typeof(BoxCollider), typeof(WallMeasuretoolText));
			text.GetComponent<TextMesh>().characterSize = 0.1f;
			SceneKit.Make("textBg", text.transform, typeof(SpriteRenderer));
			m.MeasureToolTextPrefab = Player.MakeAsset(text);
			foreach (string n in new[] { "Left_Arrow", "Right_Arrow" })
			{
				GameObject arrow = SceneKit.Make(n, null);
				Shape(PrimitiveType.Quad, "arrow", arrow.transform).transform.localScale = new Vector3(0.2f, 0.2f, 1f);
				if (n == "Left_Arrow") m.Left_ArrowPrefab = Player.MakeAsset(arrow); else m.Right_ArrowPrefab = Player.MakeAsset(arrow);
			}
			GameObject cube = Shape(PrimitiveType.Cube, "dragLineCube", null, typeof(SetRenderQueue), typeof(DragMeasureLine));
			cube.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
			m.dragLineCubePrefab = Player.MakeAsset(cube);

			GameObject portable = SceneKit.Make("PortableMeasureTool", null);
			GameObject body = SceneKit.Make("PortableTool", portable.transform, typeof(BoxCollider), typeof(PortablePillarMeasureTool), typeof(LE_Object));
			PortablePillarMeasureTool p = body.GetComponent<PortablePillarMeasureTool>();
			p.leftLine = SceneKit.Make<LineRenderer>("line", body.transform);
			p.line2DRender = SceneKit.Make<Line2D.Line2DRenderer>("line2D", portable.transform);
			p.sideLineParent = SceneKit.Make("sideLines", portable.transform);
			p.layerToTest = 1 << WallLayer;
			for (int i = 0; i < 2; i++)
			{
				GameObject end = Shape(PrimitiveType.Sphere, i == 0 ? "left" : "right", portable.transform, typeof(DragMeasureToolPillars));
				end.transform.localPosition = new Vector3(i == 0 ? -2f : 2f, 0f, 0f);
				end.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
				end.layer = MeasureToolLayer;
				end.GetComponent<DragMeasureToolPillars>().MainCube = p;
				if (i == 0) p.left = end.transform; else p.right = end.transform;
			}
			m.MeasurePortableToolPrefab = Player.MakeAsset(portable);
		}
	}
}
