// Scene 1, "planner": what the product jobs reach (see Planner.cs): the catalogue menu's search and related buttons,
// the product panel's buttons and the parts its code looks at through components, the attribute button template,
// and the probe WallSnapping moves to find the nearest wall.
using System;
using UnityEngine;

namespace Start
{
	public static partial class Planner
	{
		static void Products()
		{
			productInfopannel p = Get<productInfopannel>();
			GameObject gui = s_GuiCam;
			// The menu's extra buttons: search (the typed text of searchTextField) and the displayed product's related ones.
			Transform menu = Get<productXmlParser>().searchTextField.transform.parent;
			foreach (string[] b in new[] { new[] { "BasicSearch", "Basic Search", "0.9" }, new[] { "RelatedProducts", "Related Products", "1.4" } })
			{
				sendmessageMain m = Make(b[0], menu, new Vector3(float.Parse(b[2]), -3f, 0f), GuiLayer, typeof(tk2dClippedSprite), typeof(BoxCollider), typeof(tk2dUIItem)).AddComponent<sendmessageMain>();
				m.thisName = m.ThisButtonName = b[1];
			}
			// The main menu is the one shown when the planner opens (dropDown.Start), so the buttons take its message.
			sendmessageMain.buttonMenuName = "Main";

			// The panel at the bottom: the selected product's texts, and its buttons, each sending its handler.
			Transform panel = p.productPannel.transform, bar = p.buttonPannel.transform;
			panel.localPosition = bar.localPosition = new Vector3(0f, -3.2f, 5f);
			// The wall, room and measure contents show in that panel too (their Update...Details slide it up).
			foreach (string content in new[] { "WallPannel", "RoomPannel", "MeasurePannel" }) gui.transform.Find(content).SetParent(panel, true);
			Slide(p.productPannel, "productPannelAnim", "pannelDown");
			Slide(p.buttonPannel, "productPannelAnim1", "pannelDown1");
			p.ProductTitleMesh = Text("ProductTitle", panel, typeof(Title3dTrim), typeof(TextSizeChange)).GetComponent<TextMesh>();
			p.ProductSupNameMesh = Text("ProductSupplier", panel, typeof(Title3dTrim)).GetComponent<TextMesh>();
			string[][] buttons = {
				new[] { "Move Product", "ChooseTransformType" }, new[] { "Rotate Product", "ChooseTransformType" }, new[] { "Scale Product", "ChooseTransformType" },
				new[] { "Lock", "LockGameObject" }, new[] { "FlipHorizontal", "FlipProductHorizontal" }, new[] { "FlipVertical", "FlipProductVertical" },
				new[] { "Duplicate", "DuplicateGameObj" }, new[] { "Delete", "DeleteProduct" }, new[] { "Favourite", "AddAsFavorite" },
				new[] { "Measure", "ChangeMeasurments" }, new[] { "Attributes", "changeAttributes" }, new[] { "RotateMenu", "ShowRotateMenu" },
				new[] { "MoreInfo", "RedirectToSupplier" }, new[] { "Close", "PannelMoveDown" } };
			for (int i = 0; i < buttons.Length; i++)
			{
				GameObject b = ToolButton(buttons[i][0], bar, new Vector3(-3.5f + i * 0.5f, 0f, 0f), gui, buttons[i][1]);
				b.AddComponent<CommonSpriteFunctions>().cam = gui.GetComponent<Camera>();
				if (i < 3) b.tag = "TransformButtons";
			}
			foreach (tk2dClippedSprite s in p.productTransformTools) UnityEngine.Object.Destroy(s.gameObject);
			p.productTransformTools = new System.Collections.Generic.List<tk2dClippedSprite>();
			for (int i = 0; i < 3; i++) p.productTransformTools.Add(bar.Find(buttons[i][0]).GetComponent<tk2dClippedSprite>());
			p.lockSprite = bar.Find("Lock").GetComponent<tk2dClippedSprite>();
			p.favoriteButton = bar.Find("Favourite").GetComponent<tk2dUIItem>();
			p.measure_Clippedsprite = bar.Find("Measure").GetComponent<tk2dClippedSprite>();
			p.attribute_sprite = bar.Find("Attributes").GetComponent<tk2dClippedSprite>();
			p.RotateMenuButton = bar.Find("RotateMenu").GetComponent<tk2dClippedSprite>();
			p.moreInfoButton = bar.Find("MoreInfo").gameObject;
			p.moreInfoButton.AddComponent<pannelToolFunctions>();
			p.MousePointerButton = Get<ActivateTools>().pointerButton;

			// The size editor: the fields (mm, or whole inches and a 64ths list), the padlock and the apply button.
			GameObject measure = p.measureContent = Make("measureContent", panel, new Vector3(2.5f, 0.6f, 0f), GuiLayer);
			p.widthEzField = SceneKit.Make<UITextField>("widthEzField", measure.transform);
			p.depthEzField = SceneKit.Make<UITextField>("depthEzField", measure.transform);
			p.heightEzField = SceneKit.Make<UITextField>("heightEzField", measure.transform);
			p.abvFloorEzField = SceneKit.Make<UITextField>("abvFloorEzField", measure.transform);
			p.padlockSprite = ToolButton("Padlock", measure.transform, new Vector3(1f, 0f, 0f), gui, "padLocked").GetComponent<tk2dClippedSprite>();
			ToolButton("Apply", measure.transform, new Vector3(1.5f, 0f, 0f), gui, "UpdateMeasurmentOnApply");
			foreach (string n in new[] { "widthList", "heightList", "depthList", "abvList" })
				SceneKit.Set(p, n, Make(n, measure.transform, typeof(tk2dUIScrollableArea), typeof(BoxCollider)).GetComponent<tk2dUIScrollableArea>());
			// The rotation menu: degrees about each axis, apply and reset.
			GameObject rotate = p.RotateContent = Make("RotateContent", panel, new Vector3(2.5f, 0.6f, 0f), GuiLayer);
			p.xDegrees = SceneKit.Make<UITextField>("xDegrees", rotate.transform);
			p.yDegrees = SceneKit.Make<UITextField>("yDegrees", rotate.transform);
			p.zDegrees = SceneKit.Make<UITextField>("zDegrees", rotate.transform);
			ToolButton("ApplyRotation", rotate.transform, new Vector3(1f, 0f, 0f), gui, "ApplyRotation");
			ToolButton("ResetRotation", rotate.transform, new Vector3(1.5f, 0f, 0f), gui, "ResetProductRotation");

			// An attribute (part) button, copied for each part: a click lists that part's swatches (productTextureList);
			// a swatch (thumbPrefab) click applies its texture.
			GameObject part = Make("AttributeButton", null, Vector3.zero, GuiLayer, typeof(tk2dClippedSprite), typeof(BoxCollider), typeof(tk2dUIItem), typeof(productTextureList));
			part.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "createThumbSelf";
			s_Roots.Remove(part);
			p.AttribbutonsPrefab = Player.MakeAsset(part).GetComponent<tk2dClippedSprite>();
			GameObject title = Text("AttributeTitle", null);
			title.layer = GuiLayer;
			p.AttribbTitlePrefab = Player.MakeAsset(title).GetComponent<TextMesh>();
			p.Attribute = Make("Attribute", panel, new Vector3(-1f, 0.6f, 0f), GuiLayer);
			p.AttribbuttHelper = SceneKit.Make<tk2dClippedSprite>("AttribbuttHelper", p.Attribute.transform);
			p.thumbHelper = SceneKit.Make<tk2dSpriteFromTexture>("thumbHelper", p.Attribute.transform);
			p.thumbPrefab.gameObject.layer = GuiLayer;
			p.thumbPrefab.gameObject.AddComponent<BoxCollider>();
			p.thumbPrefab.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "changeProductTexture";

			// The shopping list's buttons: print, save, close.
			Transform cart = Get<ShoppingCart>().cartPopup.transform;
			string[][] cartButtons = { new[] { "printCart", "PrintShoppingCart" }, new[] { "saveCart", "SaveShoppingCart" }, new[] { "closeCart", "CloseShoppingCart" } };
			for (int i = 0; i < cartButtons.Length; i++) ToolButton(cartButtons[i][0], cart, new Vector3(1.5f + i * 0.6f, 2.8f, 0f), gui, cartButtons[i][1]);

			// The cart's rows start blank.
			foreach (string row in new[] { "RoomDetails", "RoomTotal", "ProductAttributes", "ProductDetails", "SimpleTextMesh" })
				foreach (TextMesh t in ((GameObject)Resources.Load(row, typeof(GameObject))).GetComponentsInChildren<TextMesh>(true)) t.text = "";

			// The probe WallSnapping moves along the floor to find the wall nearest to a product, with the camera that
			// looks from it at the wall's faces.
			GameObject probe = Make("wallSnapCube", null, typeof(WallSnapCube));
			Make("faceCamera", probe.transform, typeof(Camera)).GetComponent<Camera>().enabled = false;
			p.wallSnapCube = probe.transform;
			// The rotate tool's handle is drawn (dragSceneItems hides it while a product is dragged).
			Get<ActivateTools>().rotater.AddComponent<MeshFilter>();
			Get<ActivateTools>().rotater.AddComponent<MeshRenderer>();
		}

		// The panel slides up into view when a product is picked and down below the screen's edge again (the clips
		// productinfopannel plays); it starts hidden.
		static void Slide(GameObject go, string up, string down)
		{
			Animation a = go.GetComponent<Animation>();
			a.playAutomatically = false;
			float shown = go.transform.localPosition.y, hidden = shown - 2.5f;
			a.GetClip(up).SetCurve("", typeof(Transform), "localPosition.y", AnimationCurve.Linear(0f, hidden, 0.5f, shown));
			a.GetClip(down).SetCurve("", typeof(Transform), "localPosition.y", AnimationCurve.Linear(0f, shown, 0.5f, hidden));
			go.transform.localPosition += Vector3.down * 2.5f;
		}
	}
}
