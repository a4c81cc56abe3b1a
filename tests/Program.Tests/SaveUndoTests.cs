// Scene 1, "planner": save, save as and the new/load popup (P17), reloading a saved plan (P1), undo and redo (P16),
// screenshot, mail and print (P19) and the back scan (P20), driven through the start's scene and the host's commands.
using System;
using System.Linq;
using ApiServer;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
	[Collection("player")]
	public class SaveUndoTests
	{
		readonly PlayerFixture fx;
		public SaveUndoTests(PlayerFixture fx) { this.fx = fx; }

		// A design of alice's holding design 101's saved plan (or another's), opened as the dashboard opens one.
		Design Open(int from = 101)
		{
			Design src = fx.Db.DesignById(from);
			Design d = fx.AddDesign(new Design { user_id = 1, created_by = 1, title = "Save test " + from, desc = "", xml = src.xml, back_scan = src.back_scan, start_date = "2024-02-01", tag_id = "" });
			fx.OpenPlanner(d.id.ToString());
			return d;
		}

		void Forget(params Design[] designs) { lock (fx.Db.Gate) foreach (Design d in designs) fx.Db.Designs.Remove(d); }

		// The message, its lines joined again.
		string Response { get { return fx.Text("ResponsePopup/ResponseText").Replace("\n", ""); } }

		// ---------------- P1 and P17: a saved plan opened, saved and opened again ----------------
		[Fact]
		public void P1_ASavedPlanOpensWithItsRoomProductAndNoteAndComesBackTheSameAfterASave()
		{
			Design d = Open();
			try
			{
				Assert.False(GameObject.Find("mainCamera").GetComponent<LoadScene>().logoAnimGo.activeSelf);
				Assert.Equal(d.title, fx.Text("designTitleTextMesh"));
				string plan = Plan();
				Assert.Contains("cube3 ", plan);
				Assert.Contains("room floor0", plan);
				Assert.Contains("product Double bed (133.00, 0.00, -87.00) (0.55, 0.55, 0.55)", plan);
				Assert.Contains("note Bed against the wall (138.50, 50.00, -85.00)", plan);
				fx.Run("click TopRightBar/save", "click SavePopup/Ok", "wait");
				fx.OpenPlanner(d.id.ToString());
				Assert.Equal(plan, Plan());
			}
			finally { Forget(d); }
		}

		// What the plan shows: walls, rooms, products and notes with their places.
		static string Plan()
		{
			Func<Vector3, string> v = p => FormattableString.Invariant($"({p.x:F2}, {p.y:F2}, {p.z:F2})");
			var walls = Camera.main.GetComponent<DrawLine76>().cubeList.Cast<GameObject>().Select(c => c.name + " " + v(c.GetComponent<MeshRenderer>().bounds.center) + " " + v(c.GetComponent<MeshRenderer>().bounds.size));
			var rooms = UnityEngine.Object.FindObjectsOfType<Room_New>().Select(r => "room " + r.room_name + " " + r.room_label);
			var products = UnityEngine.Object.FindObjectsOfType<dragSceneItems>().Select(p => "product " + p.thisProduct.title + " " + v(p.transform.position) + " " + v(p.transform.localScale));
			var notes = GameObject.Find("NotesList").GetComponentsInChildren<DragGameObject_Mouse>().Where(n => n.transform.parent.name == "NotesList")
				.Select(n => "note " + n.GetComponent<TextMesh>().text + " " + v(n.transform.position));
			return string.Join("\n", walls.Concat(rooms.OrderBy(r => r)).Concat(products.OrderBy(p => p)).Concat(notes.OrderBy(n => n)));
		}

		// ---------------- P17: save, save as, the new/load popup ----------------
		[Fact]
		public void P17_SaveSendsThePlanAndSaveAsMakesANewDesignThatLaterSavesGoTo()
		{
			Design d = Open(), copy = null;
			try
			{
				d.xml = null;
				fx.Run("click TopRightBar/save", "click SavePopup/Ok", "wait", "frames 20");
				Assert.Equal("Design saved successfully.", Response);
				Assert.Contains("<pointList>", d.xml);
				Assert.Contains("<wall_name>cube0</wall_name>", d.xml);
				// The cart goes up after the plan.
				Assert.Contains("<design_id>" + d.id + "</design_id>", d.Cart);

				fx.Run("click TopRightBar/save", "click SavePopup/SaveAsToggle", "type SavePopup/PlanName Loft copy", "click SavePopup/Ok", "wait", "frames 20");
				copy = fx.Db.Designs.Last();
				Assert.Equal("Loft copy", copy.title);
				Assert.Equal(d.xml, copy.xml);
				Assert.Equal("Design saved as \"Loft copy\".", Response);
				Assert.Equal("Loft copy", fx.Text("designTitleTextMesh"));
				// The plan now open is the copy: the next save goes to it.
				copy.xml = d.xml = null;
				fx.Run("click TopRightBar/save", "click SavePopup/SaveToggle", "click SavePopup/Ok", "wait");
				Assert.NotNull(copy.xml);
				Assert.Null(d.xml);
			}
			finally { Forget(d, copy); }
		}

		[Fact]
		public void P17_TheLoadPopupOpensASavedDesignWithTheSamePlan()
		{
			Design d = Open();
			try
			{
				string plan = Plan();
				Assert.Equal(4, Camera.main.GetComponent<DrawLine76>().cubeList.Count);
				fx.Run("click TopRightBar/settings_icon", "click SettingsPanel/PrintPillarOn", "click TopRightBar/save", "click SavePopup/Ok", "wait", "click TopRightBar/load", "wait");
				GameObject row = GameObject.Find("loadScrollArea/content").GetComponentsInChildren<TextMesh>().First(t => t.text == d.title).transform.parent.gameObject;
				fx.Host.Click(row);
				fx.Run("click NewLoadPopup/Ok", "wait 15", "frames 60");
				Assert.Equal(d.id, LoadScene.currentId);
				Assert.Equal(plan, Plan());
				Assert.True(GameObject.Find("mainCamera").GetComponent<LoadScene>().toggle_buttons.First(t => t._name == "PrintPillarOn").button.IsOn);
				// "New design" only tells where the new design is made.
				fx.Run("click TopRightBar/load", "wait", "click NewLoadPopup/NewDesignToggle", "click NewLoadPopup/Ok", "frames 20");
				Assert.Equal("Redirecting to the Create New Design page", Response);
			}
			finally { Forget(d); SettingsMenu.printPillarOn = false; }
		}

		// ---------------- P17: what a plan opened again keeps ----------------
		[Fact]
		public void P17_AMeasureLineComesBackShownWhenThePlanIsOpenedAgain()
		{
			Design d = Open();
			int lines = MeasuringTool.lineCnt, ends = MeasuringTool.lineEndCnt;
			try
			{
				fx.Run("message GlobalCamera_New ZoomIn", "frames 2", "click LeftToolBar/i_measurement");
				fx.Drag(Camera.main, new Vector3(135f, 0f, -86.8f), new Vector3(135.8f, 0f, -86.8f));
				fx.Run("frames 2", "click LeftToolBar/a_pointer", "click TopRightBar/save", "click SavePopup/Ok", "wait");
				fx.OpenPlanner(d.id.ToString());
				Assert.True(selectedMeasurePannel.PortableMeasureToolList.Single().gameObject.activeSelf);
			}
			// The line counts among the measure lines: the next test numbers its lines as before.
			finally { Forget(d); MeasuringTool.lineCnt = lines; MeasuringTool.lineEndCnt = ends; }
		}

		// Two rooms drawn side by side (133..136 and 136..139 x -90..-86) and labelled from the room panel.
		[Fact]
		public void P17_TwoRoomsGetTheirLabelsBackWhenThePlanIsOpenedAgain()
		{
			Design d = Open(103);
			try
			{
				fx.Run("click LeftToolBar/straight_room");
				float[][] lines = { new float[] { 133, -90, 139, -90, 139, -86, 133, -86, 133, -90 }, new float[] { 136, -90, 136, -86 } };
				foreach (float[] p in lines)
					for (int i = 2; i < p.Length; i += 2) fx.Drag(Camera.main, new Vector3(p[i - 2], 0.15f, p[i - 1]), new Vector3(p[i], 0.15f, p[i + 1]), "0.###", -1, 2, 1, 2, 2);
				fx.TopView(3, 0);
				foreach (var room in new[] { (x: 134.5f, label: "Kitchen"), (x: 137.5f, label: "Pantry") })
				{
					fx.Click(Camera.main, new Vector3(room.x, 0.1f, -88f), 0, "F2", 1, 1, 2);
					fx.Run("click info(Clone)", "type RoomPannel/RoomLabelField " + room.label);
				}
				fx.Run("click TopRightBar/save", "click SavePopup/Ok", "wait");
				fx.OpenPlanner(d.id.ToString());
				fx.TopView();
				Assert.Equal(new[] { "Kitchen", "Pantry" }, UnityEngine.Object.FindObjectsOfType<Room_New>().Where(r => r.labelTextMesh).Select(r => r.labelTextMesh.GetComponent<TextMesh>().text).OrderBy(t => t));
			}
			finally { Forget(d); }
		}

		// Design 101's south wall (z -91) given 300 mm from the wall panel; its other walls were saved without a thickness.
		[Fact]
		public void P17_AWallComesBackAtTheThicknessItWasGivenAndTheOthersAtTheDefault()
		{
			Design d = Open();
			try
			{
				fx.TopView();
				fx.Click(Camera.main, new Vector3(135f, 9.6f, -91f), 0, "F2", 1, 1, 2);
				const string T = "WallPannel/WallThickness/";
				fx.Run("click wallInfoIcon", "click WallPannel/ThicknessTab", "type " + T + "InnerThicknessField 150", "type " + T + "OuterThicknessField 150", "click " + T + "ApplyThickness");
				fx.Run("click TopRightBar/save", "click SavePopup/Ok", "wait");
				fx.OpenPlanner(d.id.ToString());
				var walls = Camera.main.GetComponent<DrawLine76>().cubeList.Cast<GameObject>().Select(g => g.GetComponent<Wall_New>()).ToList();
				Wall_New south = walls.Single(w => Mathf.Abs(w.GetComponent<Renderer>().bounds.center.z + 91f) < 0.01f);
				Assert.Equal(new[] { 150f, 150f }, new[] { south.innerthickness, south.outerthickness });
				Assert.Equal(1.2f, south.GetComponent<Renderer>().bounds.size.z, 3);
				Assert.All(walls.Where(w => w != south), w => Assert.Equal(0.8f, Mathf.Min(w.GetComponent<Renderer>().bounds.size.x, w.GetComponent<Renderer>().bounds.size.z), 3));
			}
			finally { Forget(d); }
		}

		// Design 101's bed stands in its room: opened, the top view builds the room and the cart lists the bed.
		[Fact]
		public void P17_AProductOfAnOpenedPlanIsInItsRoomsCart()
		{
			Design d = Open();
			try
			{
				fx.TopView();
				fx.Run("click cart", "wait");
				string cart = fx.Screen("CartPopup");
				Assert.Contains("text=\"1 items(s)\"", cart);
				Assert.Contains("text=\"Double bed\"", cart);
				Assert.Contains("text=\"GRAND TOTAL : £499\"", cart);
				fx.Run("click CartPopup/closeCart");
			}
			finally { Forget(d); }
		}

		// ---------------- P16: undo and redo ----------------
		[Fact]
		public void P16_UndoTakesBackAMoveAFlipAndALockLastFirstAndRedoMakesThemAgainAsForARoomDragged()
		{
			Design d = Open();
			try
			{
				fx.TopView(5, 0);
				dragSceneItems bed = UnityEngine.Object.FindObjectsOfType<dragSceneItems>().Single();
				Vector3 at = bed.transform.position, scale = bed.transform.localScale;
				// An opened plan has nothing to undo.
				fx.Run("click undo", "click redo");
				Near(at, bed.transform.position);
				Drag(at, at + new Vector3(2f, 0f, 1f));
				Vector3 moved = bed.transform.position;
				Near(at + new Vector3(2f, 0f, 1f), moved);
				fx.Run("click buttonPannel/FlipHorizontal", "click buttonPannel/Lock");
				Vector3 flipped = bed.transform.localScale;
				Assert.NotEqual(scale, flipped);
				Assert.True(bed.ifProductLocked);
				fx.Run("click undo", "click undo");
				Assert.False(bed.ifProductLocked);
				Assert.Equal(scale, bed.transform.localScale);
				Near(moved, bed.transform.position);
				fx.Run("click undo");
				Near(at, bed.transform.position);
				fx.Run("click redo");
				Near(moved, bed.transform.position);
				Assert.Equal(scale, bed.transform.localScale);
				fx.Run("click redo", "click redo");
				Assert.Equal(flipped, bed.transform.localScale);
				Assert.True(bed.ifProductLocked);
				Assert.Contains("sprite=\"Lock_blue\"", fx.Screen("buttonPannel/Lock"));

				// A room of the older wall tool, dragged by its floor 1.2 along x.
				Transform pillar = fx.OldRoom().pillars.First.Value.transform;
				fx.Run("click LeftToolBar/a_pointer");
				Vector3 drawn = pillar.position, step = new Vector3(1.2f, 0f, 0f);
				Drag(new Vector3(136.8f, 0f, -88.7f), new Vector3(138f, 0f, -88.7f));
				Near(drawn + step, pillar.position);
				fx.Run("click undo");
				Near(drawn, pillar.position);
				fx.Run("click redo");
				Near(drawn + step, pillar.position);
			}
			finally { Forget(d); }
		}

		// A drag without a midway point, 2 frames after each step.
		void Drag(Vector3 from, Vector3 to) { fx.Drag(Camera.main, from, to, "F2", 2, 2, -1, 2, 2); }

		static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 0.05f, expected.ToString("F3") + " != " + actual.ToString("F3")); }

		// ---------------- P19: screenshot, mail, print ----------------
		[Fact]
		public void P19_APictureIsSavedAndMailedAndThePrintIsSentWithItsSettings()
		{
			Design d = Open();
			try
			{
				fx.Run("click TopRightBar/camera", "wait", "click SaveScreenshotPopup/Save", "frames 20");
				Assert.Equal("Please enter name of the screenshot", Response);
				fx.Run("type SaveScreenshotPopup/PictureName Kitchen view", "click SaveScreenshotPopup/Save", "wait", "frames 20");
				Assert.Equal("Snapshot saved.", Response);
				Assert.Equal(1920, Png(fx.Db.Files["images/designs/" + d.id + ".png"].Bytes).x);
				fx.Run("click TopRightBar/share", "click ShareMenu/ShareViaEmail", "type EmailWindow/Email bob@example.com", "click EmailWindow/AsPdf", "click EmailWindow/Send", "wait", "frames 20");
				Assert.Equal("The snapshot has been sent to bob@example.com as pdf.", Response);
				string post = fx.Logged("click TopRightBar/share", "click ShareMenu/ShareViaFacebook", "wait");
				string shared = fx.Db.Files.Keys.Last(k => k.StartsWith("media/player/test/selvito-"));
				Assert.Contains("[ExternalCall] postToFeed(" + fx.BaseUrl + shared + ")", post);

				string log = fx.Logged("click TopRightBar/print", "click PrintFieldsPopup/Next", "wait 3", "choose PrinterPopup/DropDownsContainer/Paper_Size_DropDown 1",
					"choose PrinterPopup/DropDownsContainer/Scale_DropDown_MM 2", "click PrinterPopup/CheckBoxesContainer/FirstColumnCheckBoxes/PrintProductList",
					"click PrinterPopup/PrintButton", "wait", "frames 20");
				Assert.True(Response == "Your print is ready.", log);
				string key = fx.Db.Files.Keys.Last(k => k.StartsWith("media/print/" + d.id + "-"));
				Assert.Contains("[OpenURL] " + fx.BaseUrl + key, log);
				// A3 landscape at 1:50, printed from the title block the design saved.
				Assert.Equal(new Vector2(2400, 1250), Png(fx.Db.Files[key].Bytes));
				Assert.Contains("<paper_size>A3</paper_size>", log);
				Assert.Contains("<paper_scale>1:50</paper_scale>", log);
				Assert.Contains("<plan_title>Loft apartment</plan_title>", log);
				Assert.Contains("<products>\n    <id>2101</id>", log.Replace("\r", ""));
				// At 1:20 the plan does not fit on A4: the print asks first, and Ok prints it fit to page.
				log = fx.Logged("click TopRightBar/print", "click PrintFieldsPopup/Next", "wait 3", "choose PrinterPopup/DropDownsContainer/Paper_Size_DropDown 0",
					"choose PrinterPopup/DropDownsContainer/Scale_DropDown_MM 1", "click PrinterPopup/PrintButton", "wait");
				Assert.DoesNotContain("<paper_size>", log);
				log = fx.Logged("click ConfirmPrintPopup/Ok", "wait", "frames 20");
				Assert.Equal("Your print is ready.", Response);
				Assert.Contains("<paper_size>A4</paper_size>", log);
				Assert.Contains("<paper_scale>1:30 (approximately)</paper_scale>", log);
			}
			finally { Forget(d); }
		}

		static Vector2 Png(byte[] png)
		{
			Texture2D t = new Texture2D(1, 1);
			t.LoadImage(png);
			return new Vector2(t.width, t.height);
		}

		[Fact]
		public void P19_AnEmptyPlanHasNothingToPrintAndNoPictureToMail()
		{
			Design d = Open(103);
			try
			{
				fx.Run("click TopRightBar/print", "click PrintFieldsPopup/Next", "wait 3", "click PrinterPopup/PrintButton", "frames 20");
				Assert.Equal("There is nothing to print...", Response);
				fx.Run("click ResponsePopup/Close", "click TopRightBar/share", "click ShareMenu/ShareViaEmail", "frames 20");
				Assert.Equal("No ScreenShot Taken", Response);
				Assert.Null(GameObject.Find("EmailWindow"));
			}
			finally { Forget(d); }
		}

		// ---------------- P20: the back scan ----------------
		[Fact]
		public void P20_TheBackScanIsShownMovedScaledRotatedLockedAndHidden()
		{
			Design d = Open(102);
			int lines = MeasuringTool.lineCnt, ends = MeasuringTool.lineEndCnt;
			try
			{
				Transform scan = GameObject.Find("mainCamera").GetComponent<LoadScene>().backScanObj.transform;
				Assert.True(scan.gameObject.activeSelf);
				Assert.Equal(new Vector3(3.2f, 1f, 2.4f), scan.localScale);
				fx.Run("click RightToolBar/top_button", "click LeftToolBar/p_dragbackscan");
				Vector3 start = scan.position;
				Drag(start, start + new Vector3(2f, 0f, 1f));
				Assert.NotEqual(start, scan.position);
				// Grabbed off its centre, it keeps that offset, also when one step takes the pointer past the centre.
				Vector3 at = scan.position;
				Drag(at + new Vector3(1f, 0f, 0f), at + new Vector3(-2f, 0f, 0f));
				Near(at + new Vector3(-3f, 0f, 0f), scan.position);
				Vector3 moved = scan.position;
				fx.Host.Click(GameObject.Find("mainCamera").GetComponent<BackScanPannel>().info);
				fx.Run("type BackScanPanel/MeasureMenu/Width 10", "type BackScanPanel/MeasureMenu/Height 5", "click BackScanPanel/MeasureMenu/Apply");
				Assert.Equal(new Vector3(4f, 1f, 2f), scan.localScale);
				float yaw = (scan.eulerAngles.y + 45f) % 360f;
				fx.Run("click BackScanPanel/Rotate45");
				Assert.Equal(yaw, scan.eulerAngles.y, 3);
				fx.Run("click BackScanPanel/Lock");
				Drag(moved, moved + new Vector3(2f, 0f, 1f));
				Near(moved, scan.position);
				// Scaled by a line drawn over it, 2 units (0.5 m) long, that should be 1000 mm: twice as large.
				fx.Run("click BackScanPanel/SetScale");
				Drag(moved + new Vector3(-1f, 0f, 0f), moved + new Vector3(1f, 0f, 0f));
				fx.Run("mouse 5 5", "frames 2", "type SetScanScalePopup/Length 1000", "click SetScanScalePopup/Ok");
				Near(new Vector3(8f, 1f, 4f), scan.localScale);
				fx.Run("click BackScanPanel/ShowHide");
				Assert.False(scan.gameObject.activeSelf);
				Assert.NotNull(GameObject.Find("RightToolBar/ShowBackScan"));
				// Saved and opened again: where, how large and how turned it was, locked and hidden.
				fx.Run("click TopRightBar/save", "click SavePopup/Ok", "wait");
				fx.OpenPlanner(d.id.ToString());
				scan = GameObject.Find("mainCamera").GetComponent<LoadScene>().backScanObj.transform;
				Near(moved, scan.position);
				Near(new Vector3(8f, 1f, 4f), scan.localScale);
				Assert.Equal(yaw, scan.eulerAngles.y, 3);
				Assert.False(scan.gameObject.activeSelf);
				Assert.True(GameObject.Find("mainCamera").GetComponent<BackScanPannel>().backScanLocked);
			}
			// The scale line counts among the measure lines: the next test numbers its lines as before.
			finally { Forget(d); MeasuringTool.lineCnt = lines; MeasuringTool.lineEndCnt = ends; }
		}
	}
}
