// Scene 1, "planner": measuring (P13), notes (P14) and annotations (P15), driven with the mouse on the plan and the
// panels' buttons, checked on what the plan shows.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
	[Collection("player")]
	public class NotesMeasureTests
	{
		readonly PlayerFixture fx;
		public NotesMeasureTests(PlayerFixture fx) { this.fx = fx; }

		const string Tools = "click mainCamera/MeasureToolBar/measureToolBox/", Group = "click mainCamera/measureGroup/measureCanvas/";
		const string Note = "mainCamera/NotesController/kg_Popup_Note/", Annot = "click mainCamera/AnnotationsDesignPopup/";

		// An empty plan, or design 102 (its seed) saved with a closed 4 m x 3 m room of 200 mm walls (3.8 m x 2.8 m inside, round
		// (135, -87)); optionally in the top view, where notes and annotations are made.
		async Task Open(bool room, bool top = false)
		{
			if (room) await fx.SaveRoom(102);
			fx.OpenPlanner(room ? "102" : "2400", 30);
			if (top) fx.TopView();
		}

		void Click(Vector3 p) { fx.Click(Camera.main, p); }
		void Drag(Vector3 from, Vector3 to) { fx.Drag(Camera.main, from, to); fx.Run("frames 2"); }

		static Vector3 P(float x, float z) { return new Vector3(x, 0f, z); }

		[Fact]
		public async Task P13_AMeasureLineShowsItsLengthAndItsPanelDeletesIt()
		{
			await Open(false);
			// Zoomed in: the tool turns the pointer into plan points through the grid camera, which keeps the zoom.
			fx.Run("message GlobalCamera_New ZoomIn", "frames 2", "click mainCamera/LeftToolBar/i_measurement");
			Drag(P(135f, -86.8f), P(135.8f, -86.8f));
			MeasureLine line = MeasuringTool.measuringLines.Single();
			Assert.Equal(135f, line.back.position.x, 2);
			Assert.Equal(135.8f, line.front.position.x, 2);
			Assert.Equal("0.199m", line.DimensionsLeft.GetComponent<TextMesh>().text);
			// In feet and inches the line measures again.
			fx.Run("click mainCamera/TopRightBar/settings_icon", "click mainCamera/SettingsPanel/UnitInch", "frames 1");
			Assert.Equal("0'8\"", line.DimensionsLeft.GetComponent<TextMesh>().text);
			fx.Run("click mainCamera/SettingsPanel/UnitInch", "click mainCamera/TopRightBar/settings_icon", "frames 1");
			Assert.Equal("0.199m", line.DimensionsLeft.GetComponent<TextMesh>().text);
			// A click without a drag makes a line of no length, which is dropped.
			Click(P(135.4f, -87.6f));
			fx.Run("frames 2");
			Assert.Single(MeasuringTool.measuringLines);

			// With the pointer, a click on the line shows its info icon; the icon opens the panel, whose info menu shows
			// the length and name, and its delete button removes the line and its ends.
			fx.Run("click mainCamera/LeftToolBar/a_pointer");
			Click(P(135.4f, -86.85f));
			Click(P(135.4f, -86.55f));
			fx.Run("click \"mainCamera/productPannel/MeasurePannel/measureButton 1\"");
			Assert.Equal("0.199 m", fx.Text("mainCamera/productPannel/MeasurePannel/measureInfoItem 0"));
			Assert.Equal("DimensionLine: 0", fx.Text("mainCamera/productPannel/MeasurePannel/measureInfoItem 1"));
			fx.Run(Group + "DeleteMeasure", "frames 2");
			Assert.Empty(MeasuringTool.measuringLines);
			Assert.DoesNotContain("DimensionEnd", fx.Screen());
		}

		[Fact]
		public async Task P13_WallDistanceToolsMeasureBetweenTheWallsAndFollowTurnsLocksAndUnits()
		{
			await Open(true);
			fx.Run("click mainCamera/MeasureToolBar/measureToolOnner", Tools + "horizontal_measure", Tools + "vertical_measure", "frames 2");
			List<WallDistanceMeasureTool> tools = selectedMeasurePannel.wallMeasureToolList;
			Assert.Equal(new[] { "3800mm", "2800mm" }, tools.Select(t => t.LineMeasurementDisplay.text));
			WallDistanceMeasureTool h = tools[0];
			// Its label selects it: the panel shows the length; a turn of 45 degrees measures across the corner.
			fx.Host.Click(h.LineMeasurementDisplay.gameObject);
			Assert.Equal("3800mm", fx.Text("mainCamera/productPannel/MeasurePannel/measure_buttton_container/wallDistanceMeasureText"));
			fx.Run(Group + "RotateMeasure");
			Assert.Equal("3960mm", h.LineMeasurementDisplay.text);
			// Dragged by its cube it measures where it lands; once locked, a drag leaves it in place.
			Vector3 cube = h.createdDragCube.transform.position;
			Drag(cube, cube + new Vector3(0f, 0f, 2f));
			Assert.Equal(-85.7f, h.transform.position.z, 1);
			fx.Run(Group + "LockMeasureLine");
			Assert.True(h.isLocked);
			Drag(h.createdDragCube.transform.position, cube);
			Assert.Equal(-85.7f, h.transform.position.z, 1);
			fx.Run(Group + "RotateMeasure", Group + "RotateMeasure", Group + "RotateMeasure", "frames 1");
			Assert.Equal("3800mm", h.LineMeasurementDisplay.text);

			// In feet and inches every tool measures again.
			fx.Run("click mainCamera/TopRightBar/settings_icon", "click mainCamera/SettingsPanel/UnitInch", "frames 1");
			Assert.Equal(new[] { "12'6\"", "9'2\"" }, tools.Select(t => t.LineMeasurementDisplay.text));
			fx.Run("click mainCamera/SettingsPanel/UnitInch", "click mainCamera/TopRightBar/settings_icon", "frames 1");
			Assert.Equal("2800mm", tools[1].LineMeasurementDisplay.text);

			fx.Host.Click(h.LineMeasurementDisplay.gameObject);
			fx.Run(Group + "DeleteMeasure", "frames 2");
			Assert.Single(tools);
			Assert.True(h == null);
		}

		[Fact]
		public async Task P13_APortableToolMeasuresBetweenItsHandlesAndTakesATypedLength()
		{
			await Open(true);
			fx.Run("click mainCamera/MeasureToolBar/measureToolOnner", Tools + "portable_measure", "frames 2");
			PortablePillarMeasureTool p = selectedMeasurePannel.PortableMeasureToolList.Single();
			Assert.Equal("1000mm", p.LineMeasurementDisplay.text);
			fx.Host.Click(p.LineMeasurementDisplay.gameObject);
			string field = "mainCamera/productPannel/MeasurePannel/measure_buttton_container/measureTextField";
			Assert.Equal("1000", GameObject.Find(field).GetComponent<UITextField>().Text);
			fx.Run("type " + field + " 1500", "click mainCamera/productPannel/MeasurePannel/measure_buttton_container/ApplyMeasure");
			Assert.Equal("1500mm", p.LineMeasurementDisplay.text);
			Drag(p.right.position, p.right.position + new Vector3(1f, 0f, 0f));
			Assert.Equal("1750mm", p.LineMeasurementDisplay.text);
			fx.Run(Group + "DeleteMeasure", "frames 2");
			Assert.Empty(selectedMeasurePannel.PortableMeasureToolList);
			Assert.DoesNotContain("PortableMeasureTool", fx.Screen());
		}

		[Fact]
		public async Task P13_AWallToolWithNoWallsShowsNoLength()
		{
			await Open(false);
			fx.Run("click mainCamera/MeasureToolBar/measureToolOnner", Tools + "horizontal_measure", "frames 2");
			WallDistanceMeasureTool t = selectedMeasurePannel.wallMeasureToolList.Single();
			Assert.False(t.leftLine.enabled);
			Assert.DoesNotContain("mm", t.LineMeasurementDisplay.text);
		}

		[Fact]
		public async Task P14_NotesAreAddedStyledEditedDraggedAndDeleted()
		{
			await Open(true, top: true);
			AddNotesPopup_script n = GameObject.Find("mainCamera/NotesController").GetComponent<AddNotesPopup_script>();
			fx.Run("click mainCamera/LeftToolBar/add_note");
			Click(P(133f, -85f));
			fx.Run("type " + Note + "NoteTextInput Check the sink", "click " + Note + "Bold", "click " + Note + "color2", "choose " + Note + "Fontsize_DropDown 5", "click " + Note + "Ok", "frames 2");
			GameObject note = n.onScreenNotes.Single();
			TextMesh text = note.GetComponent<TextMesh>();
			Assert.Equal("Check the sink", text.text);
			Assert.Equal(FontStyle.Bold, text.fontStyle);
			Assert.Equal((Color)n.color2, text.color);
			Assert.Equal(40, text.fontSize);
			Assert.Equal(133f, note.transform.position.x, 1);
			Assert.Equal(-85f, note.transform.position.z, 1);
			AddNotesPopup_script.notesSettings kept = n.notesSettingsList[note];
			Assert.Equal(("Check the sink", 20, FontStyle.Bold, true), (kept.content, kept.fontSize, kept.fontStyle, kept.isOnScreen));
			// An empty note is not made; an off-plan note takes the next number.
			Click(P(138f, -85f));
			fx.Run("click " + Note + "Ok");
			Click(P(138f, -85f));
			fx.Run("type " + Note + "NoteTextInput Door 2", "click " + Note + "NotesTypeToggle/uiItem", "click " + Note + "Ok", "frames 2");
			GameObject off = n.offScreenNotes.Single();
			Assert.Equal("1", off.transform.Find("number").GetComponent<TextMesh>().text);
			Assert.Equal("Door 2", off.transform.Find("text").GetComponent<TextMesh>().text);
			Assert.Single(n.onScreenNotes);

			// With the pointer, a click on the note shows its info icon, which opens it in the popup to edit.
			fx.TopView();
			fx.Run("click \"NotesList/Created Note\"", "click mainCamera/NotesController/noteInfo");
			Assert.Equal("Check the sink", GameObject.Find(Note + "NoteTextInput").GetComponent<UnityEngine.UI.InputField>().text);
			fx.Run("type " + Note + "NoteTextInput Check the tap", "click " + Note + "Ok", "frames 2");
			Assert.Same(note, n.onScreenNotes.Single());
			Assert.Equal("Check the tap", text.text);
			Vector3 at = note.GetComponent<Collider>().bounds.center;
			Drag(at, at + new Vector3(2f, 0f, 0f));
			Assert.Equal(135f, note.transform.position.x, 1);
			fx.Run("click \"NotesList/Created Note\"", "click mainCamera/NotesController/noteInfo", "click " + Note + "Delete", "frames 2");
			Assert.True(note == null);
			Assert.Empty(n.onScreenNotes);
			Assert.False(n.notesSettingsList.ContainsKey(note));
		}

		[Fact]
		public async Task P15_AnnotationsArePlacedStyledRotatedScaledAndClosed()
		{
			await Open(true, top: true);
			AnnotationsController a = GameObject.Find("mainCamera").transform.Find("AnnotationsDesignPopup").GetComponent<AnnotationsController>();
			fx.Run("click mainCamera/LeftToolBar/add_annotation");
			Click(P(135.8f, -84f));
			fx.Run(Annot + "Annotations_5", Annot + "color3", Annot + "Ok", "frames 2");
			AnnotStyle_Info marker = GameObject.Find("Annotations").GetComponentInChildren<AnnotStyle_Info>();
			Assert.Equal(new Vector3(135.8f, 0f, -84f), marker.transform.position);
			Assert.Equal(4, marker.prefab_number);
			Assert.Equal(2, marker.selectedColorIndex);
			GameObject bubble = marker.linkedAnnotation;
			Assert.Equal("AnnotationBubbles", bubble.transform.parent.name);
			Assert.Equal((Color)a.color3, bubble.GetComponent<tk2dClippedSprite>().color);
			Assert.False(a.gameObject.activeSelf);

			fx.TopView();
			// The rotate handle (set out towards where the pointer was when the bubble was made) turns the bubble round
			// its centre by the angle it is dragged through.
			Transform rotate = bubble.transform.Find("rotate");
			float before = bubble.transform.eulerAngles.y;
			float turn = Vector3.Angle(rotate.position - bubble.transform.position, Vector3.forward);
			Drag(rotate.position, bubble.transform.position + new Vector3(0f, 0f, 3f));
			Assert.Equal(turn, Mathf.Abs(Mathf.DeltaAngle(before, bubble.transform.eulerAngles.y)), 0);
			// The scale handle dragged to the right on the screen makes the bubble larger.
			float scale = bubble.GetComponent<tk2dClippedSprite>().scale.x;
			Transform grip = bubble.transform.Find("scale");
			Drag(grip.position, grip.position + Camera.main.transform.right);
			Assert.True(bubble.GetComponent<tk2dClippedSprite>().scale.x > scale);
			// Its close button removes the bubble and the marker.
			fx.Host.Click(bubble.transform.Find("close").gameObject);
			fx.Run("frames 2");
			Assert.True(bubble == null && marker == null);
			Assert.Empty(GameObject.Find("Annotations").GetComponentsInChildren<AnnotStyle_Info>(true));
		}

		// A bubble over a floor is dragged by its body (its box stands above the floor); its handles stay shown.
		[Fact]
		public async Task P15_ABubbleOverAFloorIsDraggedByItsBody()
		{
			await Open(true, top: true);
			fx.Run("click mainCamera/LeftToolBar/add_annotation");
			Click(P(133f, -87f));
			fx.Run(Annot + "Ok", "frames 2");
			fx.TopView();
			AnnotStyle_Info marker = GameObject.Find("Annotations").GetComponentInChildren<AnnotStyle_Info>();
			Transform bubble = marker.linkedAnnotation.transform;
			Drag(bubble.position, bubble.position + new Vector3(0f, 0f, 2f));
			Assert.Equal(-85f, bubble.position.z, 1);
			Assert.Equal(-85f, marker.transform.position.z, 1);
			Assert.True(bubble.Find("scale").gameObject.activeSelf);
		}
	}
}
