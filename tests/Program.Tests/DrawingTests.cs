// Scene 1, "planner": the wall drawing's jobs (P5 draw, split, move, delete, clear; P7 thickness and height; P8 views
// and rooms; P9 room templates), driven with the mouse on the plan and the tool bars, then the rooms the closed-loop
// finder gives and the mitred corners at a junction. Plan points are world units (4 a metre) at y = 0.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
	[Collection("player")]
	public class DrawingTests
	{
		readonly PlayerFixture fx;
		public DrawingTests(PlayerFixture fx) { this.fx = fx; }

		static DrawLine76 D { get { return Camera.main.GetComponent<DrawLine76>(); } }

		void Plan()
		{
			fx.OpenPlanner("2400", 0);
			fx.Run("click mainCamera/LeftToolBar/straight_room");
		}

		// Plan points just above the floor; a click or a drag on them presses where the pointer lands, without moving it
		// there first.
		static Vector3 P(float x, float z) { return new Vector3(x, 0.15f, z); }
		string At(float x, float z) { return fx.At(Camera.main, P(x, z), "0.###"); }
		void Click(float x, float z) { fx.Click(Camera.main, P(x, z), 0, "0.###", -1, 1, 2); }

		// A left drag on the plan from one point to the next, for each pair of points after the first.
		void Drag(params float[] xz)
		{
			for (int i = 2; i + 1 < xz.Length; i += 2) fx.Drag(Camera.main, P(xz[i - 2], xz[i - 1]), P(xz[i], xz[i + 1]), "0.###", -1, 2, 1, 2, 2);
		}

		// The room 133..139 x -90..-86: 1500 x 1000 mm between the walls' centre lines, walls 200 mm thick.
		void Room() { Drag(133, -90, 139, -90, 139, -86, 133, -86, 133, -90); }

		string[] Labels()
		{
			return Regex.Matches(fx.Screen(), "Measurement[^\n]*text=\"([^\"]*)\"").Select(m => m.Groups[1].Value).OrderBy(t => t, StringComparer.Ordinal).ToArray();
		}

		static int Count(string screen, string line) { return Regex.Matches(screen, "^" + line, RegexOptions.Multiline).Count; }

		static string Points { get { return string.Join(" ", D.linePointContainer.Select(p => p.x.ToString("0.#", CultureInfo.InvariantCulture) + "," + p.z.ToString("0.#", CultureInfo.InvariantCulture))); } }

		// The distinct floor-level corners (x, z) of a wall's mesh, in order.
		static SortedSet<string> Corners(string wall)
		{
			return new SortedSet<string>(GameObject.Find(wall).GetComponent<MeshFilter>().mesh.vertices.Where(v => v.y < 1f)
				.Select(v => v.x.ToString("0.0", CultureInfo.InvariantCulture) + "," + v.z.ToString("0.0", CultureInfo.InvariantCulture)), StringComparer.Ordinal);
		}

		// ---------------- P5: draw, split, move, delete, clear ----------------
		[Fact]
		public void P5_DrawingARoomGivesWallsPillarsAndInnerAndOuterLengths()
		{
			Plan();
			Assert.DoesNotContain("out of bounds", fx.Logged(Room));
			string screen = fx.Screen();
			Assert.Equal(4, Count(screen, "cube[0-3] "));
			Assert.Equal(4, Count(screen, "Sphere "));
			Assert.Equal(new[] { "1200mm", "1200mm", "1300mm", "1300mm", "1700mm", "1700mm", "800mm", "800mm" }, Labels());
		}

		[Fact]
		public void P5_MovingAPillarThenAWallMovesTheirPointsAndTheWallsFollow()
		{
			Plan();
			Room();
			fx.Run("click mainCamera/LeftToolBar/a_pointer");
			Drag(139, -86, 140, -85);
			Assert.Equal("133,-90 139,-90 139,-90 140,-85 140,-85 133,-86 133,-86 133,-90", Points);
			Drag(136, -90, 136, -91);
			Assert.Equal("133,-91 139,-91 139,-91 140,-85 140,-85 133,-86 133,-86 133,-91", Points);
			Assert.Equal(-91f, GameObject.Find("cube0").GetComponent<MeshFilter>().mesh.bounds.center.z, 1);
		}

		// A delete rebuilds the walls; each "cube" + n must still be line n, or the next drag moves another wall.
		[Fact]
		public void P5_DeletingAWallThenAPillarKeepsTheOtherWallsInStep()
		{
			Plan();
			Room();
			fx.Run("click mainCamera/LeftToolBar/remove_pillar");
			string log = fx.Logged(() => Click(136, -86));
			Assert.DoesNotContain("Exception", log);
			Assert.Equal("133,-90 139,-90 139,-90 139,-86 133,-86 133,-90", Points);
			Assert.Equal(3, Count(fx.Screen(), "cube[0-2] "));
			fx.Run("click mainCamera/LeftToolBar/a_pointer");
			Drag(136, -90, 136, -91);
			Assert.Equal("133,-91 139,-91 139,-91 139,-86 133,-86 133,-91", Points);
			fx.Run("click mainCamera/LeftToolBar/remove_pillar");
			Click(139, -91);
			Assert.Equal("133,-86 133,-91", Points);
			Assert.Equal(2, Count(fx.Screen(), "Sphere "));
		}

		// A split rebuilds every wall: each must keep its own state, so the wall hidden before is the one hidden after.
		[Fact]
		public void SplittingAWallKeepsTheHiddenWallHidden()
		{
			Plan();
			Room();
			fx.Run("click mainCamera/LeftToolBar/a_pointer");
			Click(139, -88);
			fx.Run("click HideWall", "click mainCamera/LeftToolBar/straight_room");
			Drag(136, -90, 136, -88);
			Wall_New hidden = Assert.Single(UnityEngine.Object.FindObjectsOfType<Wall_New>(), w => !w.GetComponent<MeshRenderer>().enabled);
			Assert.Equal("cube0", hidden.name);
			Assert.Equal(139f, hidden.GetComponent<MeshFilter>().mesh.bounds.center.x, 2);
		}

		// A press on a wall where the nearest point is its end (the pillar a click has just split it at) splits nothing,
		// and leaves the tool drawing: the next drag makes a wall to where it is released.
		[Fact]
		public void P5_APressOnAWallsEndSplitsNothingAndTheNextDragStillDraws()
		{
			Plan();
			Room();
			Click(138.4f, -90);
			Click(138.4f, -89.7f);
			Drag(134, -88, 137, -88);
			Assert.EndsWith("134,-88 137,-88", Points);
		}

		[Fact]
		public void P5_ClearAllAsksThenEmptiesThePlan()
		{
			Plan();
			Room();
			fx.Run("click mainCamera/MainUiCanvas/ClearAllWalls", "click GlobalCamera_New/clearAllWallsPopup/No");
			Assert.Null(GameObject.Find("GlobalCamera_New/clearAllWallsPopup"));
			Assert.Equal(8, D.linePointContainer.Count);
			fx.Run("click mainCamera/MainUiCanvas/ClearAllWalls", "click GlobalCamera_New/clearAllWallsPopup/Yes", "frames 2");
			string screen = fx.Screen();
			Assert.Equal(0, Count(screen, "cube[0-9] ") + Count(screen, "Sphere "));
			Assert.Empty(Labels());
		}

		// A wall started on a wall splits it there; one drawn from a pillar onto a wall splits that one: two rooms
		// sharing the new wall. The loop finder gives the two rooms, not the outer loop round both.
		[Fact]
		public void P5_DrawingOntoWallsSplitsThemAndTheTopViewFindsTwoRoomsNotTheOuterLoop()
		{
			Plan();
			Room();
			Drag(136, -90, 136, -88, 136, -86);
			Assert.Equal(8, D.linePointContainer.Count(p => Math.Abs(p.x - 136f) < 0.01f));
			Assert.Equal(8, Count(fx.Screen(), "cube[0-9] "));
			fx.TopView(3, 0);
			string screen = fx.Screen();
			Assert.Equal(2, D.roomNewList.Count);
			Assert.Equal(2, Count(screen, "floor[0-9] .*Floor_New"));
			Assert.Equal(2, Count(screen, "roof[0-9] "));
			Assert.All(D.roomNewList, r => Assert.Equal(3f, r.savedPoint.Max(p => p.x) - r.savedPoint.Min(p => p.x), 2));
		}

		// Build mode drops a room: the saved floors, ceilings and rooms outnumber the new outlines, and the top view
		// still builds the room left, its ceiling at the walls' height and the walls.
		[Fact]
		public void AfterARoomIsRemovedTheTopViewBuildsTheRoomLeftAndItsWalls()
		{
			Plan();
			Room();
			Drag(136, -90, 136, -88, 136, -86);
			fx.Run("click mainCamera/RightToolBar/top_button", "wait 3", "click mainCamera/RightToolBar/build_button", "wait 3", "click mainCamera/LeftToolBar/remove_pillar");
			Click(136, -87);
			Click(136, -89);
			string log = fx.Logged(() => fx.TopView(3, 0));
			Assert.DoesNotContain("Exception", log);
			Assert.Single(D.roomNewList);
			Assert.Equal(6, Count(fx.Screen(), "cube[0-9] "));
			Assert.Equal(9.7f, GameObject.Find("roof0").transform.position.y, 3);
		}

		// At an L the two walls' outer sides meet at one mitred point, their inner sides at another.
		[Fact]
		public void LJunctionWallsShareTheirMitredCorners()
		{
			Plan();
			Drag(133, -90, 139, -90, 139, -86);
			fx.TopView(3, 0);
			SortedSet<string> a = Corners("cube0"), b = Corners("cube1");
			Assert.Equal(4, a.Count);
			Assert.Equal(4, b.Count);
			a.IntersectWith(b);
			Assert.Equal(new[] { "138.6,-89.6", "139.4,-90.4" }, a);
		}

		// ---------------- P7: thickness and height ----------------
		[Fact]
		public void P7_ThicknessAndHeightInMillimetresReMeshTheWalls()
		{
			Plan();
			Drag(133, -90, 139, -90);
			fx.Run("type GlobalCamera_New/thicknessField 300");
			Assert.Equal(new[] { "1500mm", "1500mm" }, Labels());
			Assert.Equal(new[] { "133.0,-89.4", "133.0,-90.6", "139.0,-89.4", "139.0,-90.6" }, Corners("cube0"));
			fx.Run("click mainCamera/RightToolBar/top_button", "wait 3", "type GlobalCamera_New/heightFieldMetric 3000");
			Assert.Equal(12.1f, GameObject.Find("cube0").GetComponent<MeshFilter>().mesh.bounds.max.y, 3);
		}

		[Fact]
		public void P7_ThicknessAndHeightInFeetAndInches()
		{
			try
			{
				Plan();
				Drag(133, -90, 139, -90);
				fx.Run("click mainCamera/TopRightBar/settings_icon", "click mainCamera/SettingsPanel/UnitInch");
				Assert.Equal("7", D.heightFieldImperial.text);
				fx.Run("choose GlobalCamera_New/thicknessInchDropDown 4", "choose GlobalCamera_New/expandedThicknessInchDropdown 32");
				Assert.Equal(new[] { "133.0,-89.8", "133.0,-90.2", "139.0,-89.8", "139.0,-90.2" }, Corners("cube0"));
				// 8 ft 6 in: the whole inches count with a zero fraction too.
				fx.Run("click mainCamera/RightToolBar/top_button", "wait 3", "choose GlobalCamera_New/expandedHeightInchDropdown 0",
					"choose GlobalCamera_New/heightInchDropDown 6", "type GlobalCamera_New/heightFieldImperial 8");
				Assert.Equal(8.5f / 3.2808f * 4 + 0.1f, GameObject.Find("cube0").GetComponent<MeshFilter>().mesh.bounds.max.y, 2);
			}
			finally { productInfopannel.measurementUnit = "mt"; }
		}

		// ---------------- P8: views ----------------
		[Fact]
		public void P8_TopView3DWalkthroughAndBuildSwitchCamerasAndBuildTheRooms()
		{
			Plan();
			Room();
			string log = fx.Logged(() => fx.Run("click mainCamera/RightToolBar/top_button", "wait 3", "click mainCamera/RightToolBar/build_button", "wait 3",
				"click mainCamera/RightToolBar/top_button", "wait 3"));
			Assert.Equal("2D", DrawLine76.currentCameraMode);
			Assert.True(D.GetComponent<Camera2DTop>().enabled);
			Assert.Contains("text=\"floor0\"", fx.Screen());
			Assert.Equal(1, D.roomNewList.Count);
			Assert.NotNull(D.roomNewList[0].myCeiling);
			log += fx.Logged(() => fx.Run("click mainCamera/RightToolBar/3d_button", "wait 3"));
			Assert.Equal("3D", DrawLine76.currentCameraMode);
			Assert.False(Camera.main.orthographic);
			Assert.True(D.GetComponent<Camera3D2>().enabled);
			Assert.Equal(9.7f, GameObject.Find("cube0").GetComponent<MeshFilter>().mesh.bounds.max.y, 3);
			Assert.Equal(D.cubeList.Count, D.all2DmodeWalls.Count);
			Assert.DoesNotContain("Exception", log);
			fx.Run("click mainCamera/RightToolBar/walkthrough_button", "wait 3");
			Assert.True(GameObject.Find("FPSController").activeSelf);
			Assert.Same(D.roomNewList[0], selectedRoomPannel.selectedRoom);
		}

		[Fact]
		public void P8_BackToBuildFlattensTheWallsAndDropsTheRooms()
		{
			Plan();
			Room();
			fx.Run("click mainCamera/RightToolBar/3d_button", "wait 3", "click mainCamera/RightToolBar/build_button", "wait 3");
			Assert.Equal("build", DrawLine76.currentCameraMode);
			Assert.True(Camera.main.orthographic);
			Assert.Equal(0.2f, GameObject.Find("cube0").GetComponent<MeshFilter>().mesh.bounds.max.y, 3);
			Assert.Equal(0, Count(fx.Screen(), "floor[0-9] .*Floor_New"));
		}

		// ---------------- P9: room template ----------------
		[Fact]
		public void P9_ATemplateDroppedOnThePlanMakesARoomOfTheTypedInnerSize()
		{
			Plan();
			fx.Run("click mainCamera/LeftToolBar/d_room", "type mainCamera/LengthEzField 4000", "type mainCamera/WidthEzField 3000");
			Vector3 icon = GameObject.Find("mainCamera").GetComponent<Camera>().WorldToScreenPoint(GameObject.Find("mainCamera/RoomTemplate").transform.position);
			fx.Run("mouse " + icon.x.ToString("0") + " " + icon.y.ToString("0") + " down 0", "frames 2", "mouse 500 400", "frames 2",
				At(133, -90), "frames 2", At(133, -90) + " up 0", "frames 3");
			Assert.Equal("133,-90 149.8,-90 149.8,-90 149.8,-77.2 149.8,-77.2 133,-77.2 133,-77.2 133,-90", Points);
			Assert.Equal(new[] { "3000mm", "3000mm", "3400mm", "3400mm", "4000mm", "4000mm", "4400mm", "4400mm" }, Labels());
			Assert.Equal(4, Count(fx.Screen(), "Sphere "));
		}
	}
}
