// Scene 1, "planner": walls and rooms (P6 the old drawing tool, P10 the wall panel, P11 the room panel, P12 door and
// window openings), driven with the mouse on the plan (world units, 4 a metre) and the tool bars and panels' items.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
	[Collection("player")]
	public class WallsRoomsTests
	{
		readonly PlayerFixture fx;
		public WallsRoomsTests(PlayerFixture fx) { this.fx = fx; }

		const string W = "mainCamera/productPannel/WallPannel/", L = W + "WallMeasure/WallLength/", R = "mainCamera/productPannel/RoomPannel/";

		static Vector3 P(float x, float z, float y = 0f) { return new Vector3(x, y, z); }
		void Click(float x, float z, int button = 0, float y = 0f) { fx.Click(Camera.main, P(x, z, y), button, "0.##", 1, 1, 2); }
		void Drag(Vector3 a, Vector3 b) { fx.Drag(Camera.main, a, b, "0.##", 1, 1, 1, 2, 0); fx.Run("wait", "frames 2"); }

		static Wall WallAt(Room room, float x, float z) { return room.walls.Single(w => Near(w.Midpoint(), x, z)); }
		static bool Near(Vector3 p, float x, float z) { return Mathf.Abs(p.x - x) < 0.05f && Mathf.Abs(p.z - z) < 0.05f; }
		static Vector3 Flat(Transform t) { return new Vector3(t.position.x, 0f, t.position.z); }

		// The wall whose mesh covers the plan point (the views rebuild the walls, names can change hands).
		static Wall_New Cube(float x, float z)
		{
			return Camera.main.GetComponent<DrawLine76>().cubeList.Cast<GameObject>().Select(g => g.GetComponent<Wall_New>())
				.Single(w => w.GetComponent<Renderer>().bounds.Contains(new Vector3(x, w.GetComponent<Renderer>().bounds.center.y, z)));
		}
		static float Top(Wall_New w) { return w.GetComponent<Renderer>().bounds.max.y; }

		// A catalogue tile (menu path by the buttons' labels) dropped onto the plan at x, z.
		void Drop(string top, string[] path, string title, float x, float z)
		{
			fx.Menu(top, 2, path);
			string a = fx.At(GameObject.Find("mainCamera").GetComponent<Camera>(), fx.Tile(title).GetComponent<Collider>().bounds.center, "0.##"), b = fx.At(Camera.main, P(x, z), "0.##");
			fx.Run(a, a + " down 0", b, b + " up 0", "wait", "frames 3");
		}

		[Fact]
		public void P6_TheOldToolDrawsAndClosesARoomThenSplitsAWallAndDragsAPillarAndAWall()
		{
			try
			{
				Room room = fx.OldRoom();
				Assert.Equal(4, room.walls.Count);
				Assert.True(room.isPolygon());
				string screen = fx.Screen();
				Assert.Contains(room.room_name + " (MeshFilter, MeshRenderer, Floor", screen);
				Assert.Contains(room.room_name + " ceiling (", screen);
				Assert.Equal(room.room_name, room.labelTextMesh.GetComponent<TextMesh>().text);
				Assert.Equal("1.500 m", WallAt(room, 136, -92).DimensionsLeft.GetComponent<TextMesh>().text);
				Assert.All(room.walls, w => Assert.True(w.WallCenterMeasureDisplay.activeSelf));

				// The split tool cuts the wall under the click in two at that point.
				fx.Run("click LeftToolBar/g_split");
				Click(136, -92);
				Assert.Equal(5, room.walls.Count);
				Wall half = WallAt(room, 134.5f, -92);
				Assert.Equal(new Vector3(136, 0, -92), Flat(half.wallFront));

				// The pointer drags a corner, then a wall across its line; the walls and the floor follow.
				fx.Run("click LeftToolBar/a_pointer");
				Pillar corner = WallAt(room, 139, -88).wallFront.GetComponent<Pillar>();
				Drag(new Vector3(139, 0, -84), new Vector3(140.2f, 0, -82.8f));
				Assert.Equal(new Vector3(140.2f, 0, -82.8f), Flat(corner.transform));
				Wall west = WallAt(room, 133, -88);
				Drag(new Vector3(133, 0, -88), new Vector3(134.2f, 0, -88));
				Assert.Equal(new[] { 134.2f, 134.2f }, new[] { west.wallBack.position.x, west.wallFront.position.x });
				Assert.Equal(134.2f, room.floor.GetComponent<Renderer>().bounds.min.x, 3);
			}
			finally { fx.Run("click LeftToolBar/a_pointer"); }
		}

		// The old room's floor lies 0.1 above the old tool's ground, over the grid: a press on it drags the room.
		[Fact]
		public void P6_AnOldRoomIsDraggedByItsFloor()
		{
			try
			{
				Room room = fx.OldRoom();
				fx.Run("click LeftToolBar/a_pointer");
				Drag(P(136, -88), P(137.2f, -88));
				Assert.Equal(134.2f, room.pillars.Min(p => p.transform.position.x), 3);
				Assert.Equal(140.2f, room.pillars.Max(p => p.transform.position.x), 3);
				Assert.Equal(134.2f, room.floor.GetComponent<Renderer>().bounds.min.x, 3);
			}
			finally { fx.Run("click LeftToolBar/a_pointer"); }
		}

		[Fact]
		public void P6_StraightWallsKeepToAnAxisAndARightClickLeavesTheRoomOpen()
		{
			try
			{
				fx.OpenPlanner("2400", 0);
				fx.Run("click LeftToolBar/straight_walls");
				Click(133, -92);
				Click(139, -91.2f);
				Click(139, -85.2f);
				Click(138.6f, -84, 1);
				Room room = CreateWallPillar.OpenRooms.Single();
				Assert.Empty(CreateWallPillar.Rooms);
				Assert.Equal(new[] { new Vector3(133, 0, -92), new Vector3(139, 0, -92), new Vector3(139, 0, -85.2f) }, room.walls.Select(w => Flat(w.wallFront)).Prepend(Flat(room.walls.First.Value.wallBack)));
				Assert.Null(room.floor);
				// Undo takes the last wall back, its end pillar with it.
				Wall last = room.walls.Last.Value;
				fx.Run("click TopRightBar/undo", "frames 2");
				Assert.Single(room.walls);
				Assert.False(last);
				Assert.False(last.wallFront);
			}
			finally { fx.Run("click LeftToolBar/a_pointer"); }
		}

		[Fact]
		public void P12_AnOpeningIsPlacedOnAWallDraggedAlongItResizedAndDeleted()
		{
			try
			{
				Room room = fx.OldRoom();
				Wall wall = WallAt(room, 136, -92);
				fx.Run("click LeftToolBar/h_wall_opening");
				Click(136, -92);
				WallOpening opening = WallOpeningTool.wallOpenings.Single();
				Assert.Equal(new[] { opening }, wall.myWallOpenings);
				Assert.Equal("0.400m", opening.DimensionsLeft.GetComponent<TextMesh>().text);
				Assert.Equal(new Vector3(136, 0, -92), Flat(opening.back));

				fx.Run("click LeftToolBar/a_pointer");
				Vector3 body = opening.mainwallOpening.GetComponent<Collider>().bounds.center;
				Drag(body, body - new Vector3(1.2f, 0, 0));
				Assert.Equal(new Vector3(134.8f, 0, -92), Flat(opening.back));
				Assert.Equal(1.6f, Vector3.Distance(opening.back.position, opening.front.position), 3);
				// An end dragged along the wall resizes the opening, a pull across the wall stays on its line.
				Drag(Flat(opening.front), new Vector3(136.8f, 0, -93.5f));
				Assert.Equal(new Vector3(136.8f, 0, -92), Flat(opening.front));
				Assert.Equal("0.500m", opening.DimensionsLeft.GetComponent<TextMesh>().text);
				// It stops short of the wall's end pillar.
				Drag(Flat(opening.front), new Vector3(139, 0, -92));
				Assert.InRange(opening.front.position.x, 137.5f, 138.65f);
				// An end dropped on the other end deletes the opening.
				Drag(Flat(opening.front), Flat(opening.back));
				Assert.Empty(WallOpeningTool.wallOpenings);
				Assert.Empty(wall.myWallOpenings);
				Assert.False(opening);
			}
			finally { fx.Run("click LeftToolBar/a_pointer"); }
		}

		// The new tool's room 133..139 x -92..-84, drawn with the pencil, then the pointer.
		void DrawnRoom()
		{
			fx.OpenPlanner("2400", 0);
			fx.Run("click LeftToolBar/e_freehand");
			float[] p = { 133, -92, 139, -92, 139, -84, 133, -84, 133, -92 };
			for (int i = 2; i < p.Length; i += 2) Drag(new Vector3(p[i - 2], 0, p[i - 1]), new Vector3(p[i], 0, p[i + 1]));
			fx.Run("click LeftToolBar/a_pointer");
		}

		[Fact]
		public void P10_TheWallPanelLocksSizesThickensHidesRaisesShowsTheFinishesOfAndDeletesTheSelectedWall()
		{
			DrawnRoom();
			Wall_New south = Cube(136, -92);
			Click(136, -92, 0, 0.1f);
			Assert.Equal(south, selectedWallPannel.selectedWall);
			fx.Run("click wallInfoIcon", "click " + W + "LockWall");
			Assert.True(south.islocked);
			Assert.Contains("sprite=\"wall_lock_hover\"", fx.Screen(W + "LockWall"));
			// 2 m along +x (up the screen): the end further that way moves.
			fx.Run("click " + W + "MeasureTab", "click " + L + "UpDownOptions/Up", "type " + L + "WallLengthField 2000", "click " + L + "ApplyLength", "frames 2");
			Assert.Equal(new[] { 133f, 141f }, south.wallPillarPointList.Select(p => p.x).OrderBy(x => x));
			fx.Run("click wallInfoIcon", "click " + W + "ThicknessTab", "type " + W + "WallThickness/InnerThicknessField 150", "type " + W + "WallThickness/OuterThicknessField 50", "click " + W + "WallThickness/ApplyThickness");
			Assert.Equal(new[] { 150f, 50f }, new[] { south.innerthickness, south.outerthickness });
			Assert.Equal(0.8f, south.GetComponent<Renderer>().bounds.size.z, 3);
			fx.Run("click wallInfoIcon", "click " + W + "WallActions/HideWall");
			Assert.False(south.GetComponent<Renderer>().enabled);
			fx.Run("click " + W + "WallActions/HideWall");
			Assert.True(south.GetComponent<Renderer>().enabled);

			// From the top the walls stand 2.4 m high: the measure tab raises the selected one to 3 m.
			fx.Run("click top_button", "wait");
			Wall_New north = Cube(136, -84);
			Click(136, -84, 0, 9.6f);
			Assert.Equal(north, selectedWallPannel.selectedWall);
			fx.Run("click " + W + "MeasureTab", "type " + L + "WallHeightField 3", "click " + L + "ApplyHeight");
			Assert.Equal(12f, north.wallWorldHeight);
			Assert.Equal(12.1f, Top(north), 3);
			Assert.Equal(9.7f, Top(Cube(133, -88)), 3);
			// A wall finish dropped on it shows on the panel's face of that index (back in the build view); another wall
			// shows its own faces.
			Drop("c_decorate", new[] { "Wall finishes", "Generic Products" }, "Sage paint", 136f, -84.1f);
			int face = new[] { north.textureItem0s, north.textureItem1s, north.textureItem2s, north.textureItem3s, north.textureItem4s, north.textureItem5s }.ToList().FindIndex(t => t != null && t.title == "Sage paint");
			Assert.True(face >= 0);
			fx.Run("click build_button", "wait");
			Click(136, -84, 0, 0.1f);
			fx.Run("click wallInfoIcon", "wait");
			Assert.Contains("text=\"Sage paint\"", fx.Screen(W + "WallFaces/wallThumbnail " + face));
			Click(133, -88, 0, 0.1f);
			fx.Run("click wallInfoIcon", "wait");
			Assert.DoesNotContain("Sage paint", fx.Screen(W + "WallFaces"));
			Assert.Same(Cube(133, -88).allWallMaterials[face].mainTexture, GameObject.Find(W + "WallFaces/wallThumbnail " + face).GetComponent<tk2dSpriteFromTexture>().texture);
			// Delete takes the wall out of the plan and the panel's selection.
			fx.Run("click " + W + "WallActions/DeleteWall", "frames 2");
			Assert.Equal(3, Camera.main.GetComponent<DrawLine76>().cubeList.Count);
			Assert.Null(selectedWallPannel.selectedWall);
		}

		[Fact]
		public void P11_TheRoomPanelShowsTheFinishesAndEditsTheLabelDimensionsCeilingAndWallHeights()
		{
			DrawnRoom();
			fx.Run("click top_button", "wait");
			Drop("c_decorate", new[] { "Flooring", "Demo Flooring", "Wood" }, "Oak planks", 136f, -88f);
			Click(136, -88, 0, 0.1f);
			Room_New room = selectedRoomPannel.selectedRoom;
			Assert.Equal(new Vector2(136, -88), room.centroidOfPolygon());
			fx.Run("click info(Clone)");
			Assert.Contains("text=\" Oak planks\"", fx.Screen(R + "FloorTextureName"));
			Assert.Equal(50, GameObject.Find(R + "FloorTextureName/FloorThumbnail").GetComponent<tk2dSpriteFromTexture>().texture.width);
			// The ceiling has no finish yet.
			Assert.Contains("text=\"None Specified\"", fx.Screen(R + "CeilingTextureName"));
			Assert.Null(GameObject.Find(R + "CeilingTextureName/CeilingThumbnail"));

			// The walls' length labels (two a wall) hide and show again.
			Assert.Equal(8, Labels());
			fx.Run("type " + R + "RoomLabelField Kitchen", "click " + R + "RoomDimensions", "click " + R + "RoomViewButtons/ShowHideCeiling");
			Assert.Equal("Kitchen", room.labelTextMesh.GetComponent<TextMesh>().text);
			Assert.Equal(0, Labels());
			Assert.False(room.myCeiling.gameObject.activeSelf);
			fx.Run("click " + R + "ShowHideLabel", "click " + R + "RoomViewButtons/ShowHideCeiling", "click " + R + "RoomDimensions");
			Assert.False(room.labelTextMesh.GetComponent<Renderer>().enabled);
			Assert.True(room.myCeiling.gameObject.activeSelf);
			Assert.Equal(8, Labels());

			// All the room's walls at 3 m, then back to the default 2.4 m; closing the menu shows the room's info again.
			fx.Run("click " + R + "RoomViewButtons/WallHeightsButton", "type " + R + "RoomWallHeights/AllWallsHeightField 3", "click " + R + "RoomWallHeights/ApplyAllWallsHeight");
			Assert.Equal(4, room.walls.Count);
			Assert.All(room.walls, w => Assert.Equal(12.1f, Top(w), 3));
			fx.Run("click " + R + "RoomWallHeights/ResetAllWallsHeight");
			Assert.All(room.walls, w => Assert.Equal(9.6f, w.wallWorldHeight));
			Assert.Equal("2.4", GameObject.Find(R + "RoomWallHeights/AllWallsHeightField").GetComponent<UITextField>().Text);
			fx.Run("click " + R + "RoomWallHeights/CloseWallHeights");
			Assert.Null(GameObject.Find(R + "RoomWallHeights"));
			Assert.NotNull(GameObject.Find(R + "RoomLabelField"));
		}

		int Labels() { return Regex.Matches(fx.Screen(), @"\(MakeText,").Count; }

		// In feet and inches the panel shows a wall's height as whole feet and an inch, takes it back the same way, and
		// its reset (any height under the default) gives the default 2.4 m (7' 10").
		[Fact]
		public void P10_ImperialWallHeightsAreFeetAndInchesAndTheResetGivesTheDefault()
		{
			try
			{
				DrawnRoom();
				Click(136, -92, 0, 0.1f);
				Wall_New wall = selectedWallPannel.selectedWall;
				fx.Run("click wallInfoIcon", "click " + W + "MeasureTab", "click settings_icon", "click SettingsPanel/UnitInch");
				Assert.Equal("in", productInfopannel.measurementUnit);
				UITextField height = GameObject.Find(L + "WallHeightField").GetComponent<UITextField>();
				tk2dUIDropDownMenu inch = GameObject.Find(L + "WallHeightInch").GetComponent<tk2dUIDropDownMenu>();
				Assert.Equal(new[] { "7", "10" }, new[] { height.Text, inch.selectedTextMesh.text });
				Assert.Contains("text=\"ft\"", fx.Screen(L + "WallHeightUnit"));
				fx.Run("type " + L + "WallHeightField 9", "choose " + L + "WallHeightInch 6", "click " + L + "ApplyHeight");
				Assert.Equal(114 * 0.1016f, wall.wallWorldHeight, 4);
				fx.Run("click " + L + "ResetHeight");
				Assert.Equal(9.6f, wall.wallWorldHeight, 4);
				Assert.Equal(new[] { "7", "10" }, new[] { height.Text, inch.selectedTextMesh.text });
			}
			finally { productInfopannel.measurementUnit = "mt"; }
		}
	}
}
