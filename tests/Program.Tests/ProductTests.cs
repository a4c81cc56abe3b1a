// Scene 1, "planner": the product jobs P2 (catalogue menu, search, favourites), P3 (placing products from the
// catalogue), P4 (selecting and changing a product, with undo) and P18 (the shopping cart), driven as a user does:
// the menu's buttons, drags from its tiles into the plan, presses on the plan, the panel's and the top bar's buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
	[Collection("player")]
	public class ProductTests
	{
		readonly PlayerFixture fx;
		public ProductTests(PlayerFixture fx) { this.fx = fx; }

		static productInfopannel Panel { get { return GameObject.Find("mainCamera").GetComponent<productInfopannel>(); } }

		// Design 102 saved with the seed's XML and a 4 m x 3 m room (x 127..143, z -93..-81: walls cube0 x 127, cube1
		// z -81, cube2 x 143, cube3 z -93), opened as the host page opens a design, and shown from the top (2D).
		async Task OpenRoom()
		{
			Assert.Contains("<result>true</result>", await fx.SaveRoom(102));
			fx.OpenPlanner("102", 30);
			fx.Run("click top_button", "wait");
		}

		static List<GameObject> TileObjects() { return GameObject.Find("scrollContent").GetComponentsInChildren<dragProductsImage>().Select(d => d.gameObject).ToList(); }
		static List<string> Tiles() { return TileObjects().Select(t => ((weltaNor.Product)t.GetComponent<sendmessageMain>().thisRef).title).ToList(); }

		// Screen points (a drag's midway point taken on the screen, between two cameras' points for a tile's drop).
		static Vector3 On(Camera cam, Vector3 world) { Vector3 s = cam.WorldToScreenPoint(world); return new Vector3(s.x, s.y, 0f); }
		static Vector3 Plan(float x, float z) { return On(Camera.main, new Vector3(x, 0f, z)); }
		static string M(Vector3 p) { return FormattableString.Invariant($"mouse {p.x} {p.y}"); }
		void Drag(Vector3 a, Vector3 b) { fx.Run(M(a), M(a) + " down 0", M((a + b) / 2), M(b), M(b) + " up 0", "wait", "frames 3"); }
		void Press(Vector3 p) { fx.Run(M(p), M(p) + " down 0", M(p) + " up 0", "frames 2"); }

		// A tile dragged from the menu (hovered first, as the pointer passes over it) onto the plan at x, z.
		void Drop(string title, float x, float z) { Drag(On(GameObject.Find("mainCamera").GetComponent<Camera>(), fx.Tile(title).GetComponent<Collider>().bounds.center), Plan(x, z)); }

		static List<dragSceneItems> Placed(string title) { return UnityEngine.Object.FindObjectsOfType<dragSceneItems>().Where(d => d.thisProduct.title == title).ToList(); }
		static Wall_New Wall(string name) { return GameObject.Find(name).GetComponent<Wall_New>(); }
		static Room_New Room { get { return UnityEngine.Object.FindObjectsOfType<Room_New>().Single(r => r.name == "floor0"); } }

		[Fact]
		public void P2_TheMenuBrowsesCategoriesSuppliersAndRangesSearchesAndListsFavourites()
		{
			fx.Db.Favourites[1] = new HashSet<int> { 2102 };
			fx.Restart();
			fx.Run("wait", "message \"Inapp Load Actions(Clone)\" confirmClicked 102|1", "wait 15");
			fx.Menu("c_decorate", 3);
			string menu = fx.Screen("scrollContent");
			foreach (string c in new[] { "Flooring", "Wall finishes", "Ceiling finishes" }) Assert.Contains("text=\"" + c + "\"", menu);
			fx.Menu("c_decorate", 3, "Flooring");
			Assert.Contains("text=\"Demo Flooring\"", fx.Screen("scrollContent"));
			Assert.Contains("text=\"Generic Products\"", fx.Screen("scrollContent"));
			fx.Menu("c_decorate", 3, "Flooring", "Demo Flooring", "Wood");
			Assert.Equal(new[] { "Oak planks" }, Tiles());
			Assert.Contains("text=\"WOOD\"", fx.Screen("ProductMenu/titleBar"));
			// The hover card, then back to the supplier's ranges.
			fx.Run(M(On(GameObject.Find("mainCamera").GetComponent<Camera>(), TileObjects()[0].GetComponent<Collider>().bounds.center)));
			Assert.Contains("text=\"Oak planks\"", fx.Screen("productInfoObj"));
			fx.Run("click backButton", "wait");
			Assert.Empty(Tiles());
			Assert.Contains("text=\"Wood\"", fx.Screen("scrollContent"));

			// Search: title, keyword, code, supplier, price and id, any case, each product once.
			fx.Run("type searchTextField OAK", "click BasicSearch", "wait", "frames 10", "wait", "frames 10", "wait");
			Assert.Equal(new[] { "Bedside table", "Double bed", "Oak planks" }, Tiles().OrderBy(t => t));
			fx.Run("type searchTextField P-2202", "click BasicSearch", "wait", "frames 10", "wait");
			Assert.Equal(new[] { "Dining chair" }, Tiles());
			// The user's favourites, kept at the server.
			fx.Run("click favourite_products", "wait", "frames 10", "wait");
			Assert.Equal(new[] { "Bedside table" }, Tiles());
		}

		[Fact]
		public async Task P3_ProductsDroppedIntoThePlanAreRegisteredOnTheirRoomOrWall()
		{
			await OpenRoom();
			fx.Menu("b_icon", 3, "Bedroom", "Demo Furniture", "Oak", "Oak beds");
			// The main bar lights the menu chosen and puts back the one lit before.
			Assert.Equal("a_structure", GameObject.Find("mainCamera/MainToolBar/a_structure").GetComponent<tk2dClippedSprite>().CurrentSprite.name);
			Drop("Double bed", 137f, -87f);
			dragSceneItems bed = Placed("Double bed").Single();
			Assert.Equal(new Vector3(137f, 0f, -87f), new Vector3(bed.transform.position.x, 0f, bed.transform.position.z));
			Assert.Equal(Room, bed.productInRoom_new);
			Assert.Equal(new[] { bed.gameObject }, Room.cartProductsList[bed.thisProduct]);
			Assert.Contains("text=\" Double bed\"", fx.Screen("productPannel/ProductTitle"));
			// A drop over another product: the tile's ray goes through it to the floor.
			Drop("Bedside table", 137f, -87.5f);
			Assert.Equal(Room, Placed("Bedside table").Single().productInRoom_new);
			// A floor finish on the floor, a paint on the face of the wall under the pointer.
			fx.Menu("c_decorate", 3, "Flooring", "Demo Flooring", "Wood");
			Drop("Oak planks", 141.5f, -82f);
			Assert.Equal("Oak planks", Room.MyFloorTextureProduct.title);
			Assert.Contains(Room.cartProductsList.Keys, p => p.title == "Oak planks");
			fx.Menu("c_decorate", 3, "Wall finishes", "Generic Products");
			Drop("Sage paint", 135f, -81.1f);
			Assert.Equal(new[] { "Sage paint" }, Wall("cube1").textureProductList.Keys.Select(p => p.title));
			// A ceiling finish, dropped from above onto the room's ceiling (made solid while a ceiling finish is dragged).
			fx.Menu("c_decorate", 3, "Ceiling finishes", "Generic Products");
			Drop("White plaster", 137f, -87f);
			Assert.Equal("White plaster", Room.MyCeilTextureProduct.title);
			// A ceiling product hangs under the ceiling, at the catalogue's height above the floor, as one of its products.
			fx.Menu("a_structure", 3, "Heating and lighting", "Generic Products");
			Drop("Pendant light", 137f, -85f);
			dragSceneItems pendant = Placed("Pendant light").Single();
			Assert.Equal(7.2f, pendant.transform.position.y, 3);
			Assert.InRange(pendant.GetComponent<Renderer>().bounds.max.y, 9.5f, Room.myCeiling.transform.position.y);
			Assert.Equal(new[] { pendant.gameObject }, Room.myCeiling.cartProductsList[pendant.thisProduct]);
			Assert.Equal("White plaster", Room.MyCeilTextureProduct.title);
		}

		// Asked for by issues: a wall product placed from the catalogue near a wall is registered on that wall and ends
		// against its face (200 mm thick), facing the room; the panel's delete takes it off that wall again.
		[Fact]
		public async Task AWallProductIsRegisteredOnItsWallAndLeavesItWhenDeleted()
		{
			await OpenRoom();
			fx.Menu("a_structure", 3, "Heating and lighting", "Generic Products");
			Drop("Panel radiator", 128.3f, -87f);
			dragSceneItems onCube0 = Placed("Panel radiator").Single();
			Assert.Equal(Wall("cube0"), onCube0.GetComponent<WallSnapping>().onTheWall);
			Assert.Equal(127.4f + 0.2f, onCube0.transform.position.x, 3);
			Assert.Equal(90f, onCube0.transform.eulerAngles.y, 2);
			fx.Run("click buttonPannel/Delete", "frames 2");
			Drop("Panel radiator", 135f, -91.7f);
			dragSceneItems radiator = Placed("Panel radiator").Single();
			Assert.Equal(-92.6f + 0.2f, radiator.transform.position.z, 3);
			Assert.Equal(0f, radiator.transform.eulerAngles.y, 2);
			Wall_New wall = Wall("cube3");
			Assert.Equal(wall, radiator.GetComponent<WallSnapping>().onTheWall);
			Assert.Equal(new[] { radiator }, wall.allCreatedProductsOnThisWall);
			Assert.Equal(new[] { radiator.gameObject }, wall.cartProductsList[radiator.thisProduct]);
			Assert.All(new[] { "cube0", "cube1", "cube2" }, w => Assert.Empty(Wall(w).allCreatedProductsOnThisWall));

			Press(On(Camera.main, radiator.GetComponent<Collider>().bounds.center));
			Assert.Equal(radiator.gameObject, Panel.selectedGo);
			fx.Run("click buttonPannel/Delete", "frames 2");
			Assert.Empty(Placed("Panel radiator"));
			Assert.Empty(wall.allCreatedProductsOnThisWall);
			Assert.Empty(wall.cartProductsList);
		}

		// A product of a sprite and a model (the armchair), dropped, saved and opened again: its model comes back paired
		// with its sprite; the top view shows the sprite, the 3D view the model.
		[Fact]
		public async Task P3_ASpriteAndModelProductComesBackWithItsSpriteWhenThePlanIsOpenedAgain()
		{
			await OpenRoom();
			fx.Run("type searchTextField Armchair", "click BasicSearch", "wait", "frames 10", "wait");
			Drop("Armchair", 137f, -87f);
			fx.Run("click TopRightBar/save", "click SavePopup/Ok", "wait");
			fx.OpenPlanner("102", 30);
			fx.Run("click top_button", "wait");
			dragSceneItems sprite = Placed("Armchair").Single();
			Assert.True(sprite.isSprite);
			Assert.False(sprite.obj3dPairdObject.activeSelf);
			Assert.Equal(sprite.gameObject, sprite.obj3dPairdObject.GetComponent<dragSceneItems>().sprite2dPairObject);
			fx.Run("click mainCamera/RightToolBar/3d_button", "wait 2");
			Assert.True(sprite.obj3dPairdObject.activeSelf && !sprite.gameObject.activeSelf);
		}

		[Fact]
		public async Task P4_ASelectedProductMovesRotatesFlipsLocksWithUndoAndIsDuplicatedDeletedAndFavourited()
		{
			await OpenRoom();
			fx.Menu("b_icon", 3, "Bedroom", "Demo Furniture", "Oak", "Oak beds");
			Drop("Double bed", 137f, -87f);
			GameObject bed = Placed("Double bed").Single().gameObject;
			Press(Plan(137f, -87f));
			Assert.True(Panel.isPanelup);
			Assert.Equal(bed, Panel.selectedGo);
			// Dragged 2 units each way; then its rotate handle, at a radius that follows its size, dragged round.
			Drag(Plan(137f, -87f), Plan(139f, -85f));
			Assert.Equal(new Vector3(139f, 0f, -85f), new Vector3(bed.transform.position.x, 0f, bed.transform.position.z));
			Vector3 handle = GameObject.Find("rotater").GetComponent<Collider>().bounds.center;
			Assert.Equal(bed.GetComponent<Renderer>().bounds.size.z * 8 / 6.1f, Vector3.Distance(new Vector3(handle.x, 0, handle.z), new Vector3(139f, 0, -85f)), 1);
			Drag(On(Camera.main, handle), Plan(149f, -85f));
			Assert.InRange(bed.transform.eulerAngles.y, 10f, 350f);
			Assert.Null(bed.transform.parent);
			fx.Run("click buttonPannel/FlipHorizontal", "click buttonPannel/Lock");
			Assert.True(bed.transform.localScale.z < 0);
			Assert.True(bed.GetComponent<dragSceneItems>().ifProductLocked);
			Assert.Contains("sprite=\"Lock_blue\"", fx.Screen("buttonPannel/Lock"));
			// Undo takes back the lock, the flip and the turn, last first.
			fx.Run("click undo", "frames 1");
			Assert.False(bed.GetComponent<dragSceneItems>().ifProductLocked);
			fx.Run("click undo", "frames 1");
			Assert.True(bed.transform.localScale.z > 0);
			fx.Run("click undo", "frames 1");
			Assert.Equal(0f, bed.transform.eulerAngles.y, 0);
			// Grabbed off its centre and taken back past it, it keeps that offset: it lands 2 units back.
			Drag(Plan(139.5f, -85f), Plan(137.5f, -85f));
			Assert.Equal(137f, bed.transform.position.x, 2);

			// The related products of the shown product; its heart adds it to the favourites at the server and removes it.
			fx.Run("click RelatedProducts", "wait", "frames 10", "wait");
			Assert.Equal(new[] { "Bedside table" }, Tiles());
			fx.Run("click buttonPannel/Favourite", "wait");
			Assert.Contains(2101, fx.Db.Favourites[1]);
			fx.Run("click favourite_products", "wait", "frames 10", "wait");
			Assert.Contains("Double bed", Tiles());
			fx.Run("click buttonPannel/Favourite", "wait");
			Assert.DoesNotContain(2101, fx.Db.Favourites[1]);

			// Its size typed in the panel, and its frame's second swatch.
			fx.Run("click buttonPannel/Measure", "type productPannel/measureContent/widthEzField 1200", "click productPannel/measureContent/Apply");
			Assert.Equal(1200f, bed.GetComponent<dragSceneItems>().pitemWidth);
			Assert.Equal(0.545f * 1200 / 1600, Mathf.Abs(bed.transform.localScale.z), 3);
			fx.Run("click buttonPannel/Attributes", "wait");
			fx.Host.Click(GameObject.Find("productPannel/Attribute").GetComponentsInChildren<save_actualTextureList>()[1].gameObject);
			fx.Run("wait");
			Assert.Equal("White", bed.GetComponent<dragSceneItems>().selectedTextureList.Single(k => k.Key.partname == "Frame").Value.colorName);

			fx.Run("click buttonPannel/Duplicate", "wait", "frames 3");
			Assert.Equal(2, Placed("Double bed").Count);
			fx.Run("click buttonPannel/Delete", "frames 2");
			Assert.Equal(new[] { bed.GetComponent<dragSceneItems>() }, Placed("Double bed"));
			fx.Run("click buttonPannel/Close", "frames 2");
			Assert.False(Panel.isPanelup);
		}

		[Fact]
		public async Task P18_TheCartListsTheRoomsProductsWithPricesAndIsPrintedAndSaved()
		{
			await OpenRoom();
			fx.Menu("b_icon", 3, "Bedroom", "Demo Furniture", "Oak", "Oak beds");
			Drop("Double bed", 137f, -87f);
			fx.Menu("c_decorate", 3, "Flooring", "Demo Flooring", "Wood");
			Drop("Oak planks", 141.5f, -82f);
			// A product of no supplier is left out of a client build's cart.
			fx.Menu("a_structure", 3, "Heating and lighting", "Generic Products");
			Drop("Panel radiator", 135f, -92f);
			fx.Db.DesignById(102).Cart = null;
			fx.Run("click cart", "wait");
			string cart = fx.Screen("CartPopup");
			Assert.Contains("text=\"2 items(s)\"", cart);
			foreach (string t in new[] { "Double bed", "P-2101", "£ 499", "(ITEM)", "£499", "1600 x 2000 x 900 mt", "Oak planks", "£0", "GRAND TOTAL : £499" })
				Assert.Contains("text=\"" + t + "\"", cart);
			Assert.DoesNotContain("Panel radiator", cart);
			// The bed keeps its catalogue size: no changed-size star on its row.
			Transform bedRow = GameObject.Find("CartPopup").GetComponentsInChildren<TextMesh>().First(t => t.text == "Double bed").transform.parent;
			Assert.False(bedRow.Find("dimension_star").gameObject.activeSelf);
			string printed = fx.Db.DesignById(102).Cart;
			Assert.Contains("<title>Double bed</title>", printed);
			Assert.Contains("<title>Oak planks</title>", printed);
			fx.Db.DesignById(102).Cart = null;
			fx.Run("click CartPopup/saveCart", "wait");
			Assert.Contains("<cart_total>499</cart_total>", fx.Db.DesignById(102).Cart);
			fx.Run("click CartPopup/closeCart");
			Assert.Null(GameObject.Find("CartPopup"));
		}
	}
}
