// Scene 1, "planner": layer names, the assets the scripts load untyped (materials, fonts, render textures) and the
// prefabs they load or reference, and the serialized values (layer masks, field texts) of the built components.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
	public static partial class Planner
	{
		static void Layers()
		{
			LayerMask.SetLayerName(GuiLayer, "GUI");
			LayerMask.SetLayerName(WallLayer, "Walls");
			LayerMask.SetLayerName(FloorLayer, "Floor");
			LayerMask.SetLayerName(ProductLayer, "Products");
			LayerMask.SetLayerName(CeilingLayer, "Ceiling");
			LayerMask.SetLayerName(SkirtingLayer, "Skirting");
			LayerMask.SetLayerName(AnnotationLayer, "Annotations");
			LayerMask.SetLayerName(SelectedLayer, "SelectedProduct");
			LayerMask.SetLayerName(MeasureLineLayer, "MeasureLines");
			LayerMask.SetLayerName(GuiLayer2, "GUI2");
			LayerMask.SetLayerName(LabelLayer, "Labels");
			LayerMask.SetLayerName(MeasureToolLayer, "MeasureTools");
		}

		static Material Mat(string name, Color color)
		{
			Material m = new Material(Shader.Find("Standard"));
			m.name = name;
			m.color = color;
			return m;
		}

		static void Assets()
		{
			// Loaded without a type and cast: an unregistered path would give a texture.
			foreach (string m in new[] { "backFrontCube", "Mat", "WallMat", "WallMatFront", "WallMatBack", "frameMat" })
				Resources.Register(m, Mat(m, Color.white));
			Resources.Register("verdana", new Font("verdana"));
			Resources.Register("simhei", new Font("simhei"));
			foreach (string rt in new[] { "ScreenRenderTextureA4Landscape", "ScreenRenderTextureA3Landscape", "ScreenRenderTextureA4Potrait", "ScreenRenderTextureA3Potrait" })
			{
				bool landscape = rt.EndsWith("Landscape");
				RenderTexture t = new RenderTexture(landscape ? 1754 : 1240, landscape ? 1240 : 1754, 24);
				t.name = rt;
				Resources.Register(rt, t);
			}

			// The info icon of the room, wall, measure and back-scan panels.
			GameObject info = Make("info", null, typeof(MeshFilter), typeof(MeshRenderer), typeof(BoxCollider), typeof(Info));
			info.layer = LabelLayer;
			Resources.Register("info", info);
			// The old drawing tool's pillar (CreateWallPillar, Pillar.cs): a small post with a trigger and a kinematic body.
			GameObject pillar = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
			pillar.name = "Pillar";
			pillar.tag = "Pillar";
			pillar.layer = WallLayer;
			pillar.transform.localScale = new Vector3(0.4f, 1.2f, 0.4f);
			pillar.AddComponent<Rigidbody>().isKinematic = true;
			pillar.GetComponent<Collider>().isTrigger = true;
			pillar.AddComponent<Pillar>();
			Resources.Register("Pillar", pillar);
			Prefabs();
			// A room's label (Room_New, Room).
			GameObject label = Make("RoomLabel", null, typeof(TextMesh), typeof(MeshRenderer));
			label.layer = LabelLayer;
			label.transform.eulerAngles = new Vector3(90f, 0f, 0f);
			Make("labelBackground", label.transform, typeof(MeshFilter), typeof(MeshRenderer)).layer = LabelLayer;
			Resources.Register("RoomLabel", label);
		}

		// A primitive shape (mesh, renderer, collider) under parent, with these components.
		static GameObject Shape(PrimitiveType type, string name, Transform parent, params Type[] components)
		{
			GameObject go = GameObject.CreatePrimitive(type);
			go.name = name;
			go.transform.SetParent(parent, false);
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}

		// The scale chain that Wall, WallOpening and MeasureLine walk: front_scale/back_scale/top_scale/left/right.
		static Transform ScaleChain(GameObject root)
		{
			Transform t = root.transform;
			foreach (string n in new[] { "front_scale", "back_scale", "top_scale", "left", "right" }) t = SceneKit.Make(n, t).transform;
			return t;
		}

		// A wall side: the scale node, its cube, and the cube's three face quads (the side ones with a "pos" child).
		static void WallSide(Transform main, string scale, string cube, string face, string tag)
		{
			GameObject c = Shape(PrimitiveType.Cube, cube, SceneKit.Make(scale, main).transform, typeof(DetectInnerOuterCollision));
			// The side grows out of the core's face: x 0.5 on the back side, -0.5 on the front one (its scale is negative).
			c.transform.parent.localPosition = new Vector3(scale == "LeftCube" ? 0.5f : -0.5f, 0f, 0f);
			c.transform.localPosition = new Vector3(0.5f, 0f, 0f);
			c.tag = tag;
			c.layer = WallLayer;
			Shape(PrimitiveType.Quad, face, c.transform, typeof(TextureTilingController), typeof(DetectInnerOuterCollision));
			foreach (string side in new[] { face + "Left", face + "Right" })
				SceneKit.Make("pos", Shape(PrimitiveType.Quad, side, c.transform, typeof(TextureTilingController)).transform);
		}

		static GameObject Text(string name, Transform parent, params Type[] components)
		{
			GameObject go = SceneKit.Make(name, parent, typeof(TextMesh));
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}

		// The prefabs the old drawing tool, the openings, the measure lines, the notes, the products and the cart
		// load by path (see the notes on walls and rooms for the hierarchies their Awake walks).
		static void Prefabs()
		{
			GameObject wall = SceneKit.Make("WALL", null, typeof(Wall));
			GameObject main = Shape(PrimitiveType.Cube, "Wall", ScaleChain(wall), typeof(DetectWallCollision));
			main.tag = "Wall";
			main.layer = WallLayer;
			// The core runs from the back pillar (back_scale) to the front one along z, 0.2 units (5 cm) thick.
			main.transform.localPosition = new Vector3(0f, 0f, 0.5f);
			main.transform.localScale = new Vector3(0.2f, 1f, 1f);
			WallSide(main.transform, "LeftCube", "BackCube", "Back", "WallInnerCube");
			WallSide(main.transform, "RightCube", "FrontCube", "Front", "WallOuterCube");
			Resources.Register("WALL", wall);

			GameObject dims = Text("Dimensions", null, typeof(BoxCollider));
			dims.layer = LabelLayer;
			Shape(PrimitiveType.Quad, "DepthMask", dims.transform);
			Resources.Register("Dimensions", dims);
			GameObject centre = Text("WallCenterMeasureDisplay", null, typeof(WallCenterMeasureTool));
			centre.layer = LabelLayer;
			Resources.Register("WallCenterMeasureDisplay", centre);

			foreach (string n in new[] { "WallOpening", "WallOpeningWithCube" })
			{
				GameObject opening = SceneKit.Make(n, null);
				GameObject body = Shape(PrimitiveType.Cube, "wallOpening", ScaleChain(opening));
				body.layer = WallLayer;
				// Like the wall's core, from its back end to its front one, but over the whole wall and above it.
				body.transform.localPosition = new Vector3(0f, 0f, 0.5f);
				body.transform.localScale = new Vector3(0.8f, 1.2f, 1f);
				Shape(PrimitiveType.Cube, "BackCube", SceneKit.Make("LeftCube", body.transform).transform);
				Shape(PrimitiveType.Cube, "FrontCube", SceneKit.Make("RightCube", body.transform).transform);
				Resources.Register(n, opening);
			}
			// An opening's end handle: a post standing above the wall and the opening, as the pillars do.
			GameObject openingEnd = Shape(PrimitiveType.Cylinder, "PillarWallOpeningTool", null);
			openingEnd.transform.localScale = new Vector3(0.3f, 1.4f, 0.3f);
			openingEnd.layer = WallLayer;
			Resources.Register("PillarWallOpeningTool", openingEnd);

			GameObject lineEnd = Shape(PrimitiveType.Sphere, "PillarMeasuringTool", null);
			lineEnd.layer = MeasureToolLayer;
			Resources.Register("PillarMeasuringTool", lineEnd);
			// A measure line's bar: front_scale stretches it along the line to the line's length (its other sides stay
			// thin), and it sits half a length from the back end, so it spans the two ends.
			GameObject line = SceneKit.Make("DimensionMeasuringLine", null);
			GameObject bar = Shape(PrimitiveType.Cube, "Line", ScaleChain(line));
			bar.layer = MeasureLineLayer;
			bar.transform.localPosition = new Vector3(0.5f, 0f, 0.5f);
			line.transform.Find("front_scale").localScale = new Vector3(0.1f, 0.1f, 0.1f);
			Resources.Register("DimensionMeasuringLine", line);

			GameObject offNote = SceneKit.Make("OffScreenNotes", null, typeof(BoxCollider), typeof(DragGameObject_Mouse));
			offNote.layer = LabelLayer;
			Text("number", offNote.transform);
			Text("text", offNote.transform);
			Resources.Register("OffScreenNotes", offNote);

			GameObject number = Text("ProductNumber", null);
			number.layer = LabelLayer;
			Resources.Register("ProductNumber", number);
			Resources.Register("SimpleTextMesh", Text("SimpleTextMesh", null, typeof(TextSizeChange)));
			// The cart's rows.
			GameObject room = SceneKit.Make("RoomDetails", null);
			Text("RoomName", room.transform);
			Text("RoomTotal", room.transform);
			Resources.Register("RoomDetails", room);
			GameObject total = SceneKit.Make("RoomTotal", null);
			Text("total", total.transform);
			Resources.Register("RoomTotal", total);
			GameObject attribute = SceneKit.Make("ProductAttributes", null);
			Text("partName", attribute.transform);
			Text("materialName", attribute.transform);
			SceneKit.Make("variationthumb", attribute.transform, typeof(tk2dSpriteFromTexture));
			Resources.Register("ProductAttributes", attribute);
			GameObject details = SceneKit.Make("ProductDetails", null);
			foreach (string n in new[] { "title", "productCode", "price", "priceUnit", "currency", "dimension_star", "dimension", "totalPrice", "attribute" })
				Text(n, details.transform);
			Text("manufacture_name", details.transform, typeof(Title3dTrim));
			SceneKit.Make("thumb", details.transform, typeof(tk2dSpriteFromTexture));
			SceneKit.Make("ProductAttributes", details.transform);
			SceneKit.Make("ProductAttributesNone", details.transform);
			Resources.Register("ProductDetails", details);
		}

		// Serialized values the scene sets: layer masks, panels' starting texts and options.
		static void Values()
		{
			int gui = (1 << GuiLayer) | (1 << GuiLayer2) | (1 << 5);
			int measures = (1 << MeasureLineLayer) | (1 << LabelLayer) | (1 << MeasureToolLayer);
			DrawLine76 d = Get<DrawLine76>();
			d.LayerMaskBuild = ~gui & ~(1 << CeilingLayer);
			d.LayerMaskNoMeasureBuild = d.LayerMaskBuild & ~measures;
			d.LayerMask2D = d.LayerMaskBuild;
			d.LayerMaskNoMeasure2D = d.LayerMaskNoMeasureBuild;
			d.LayerMask3D = ~gui & ~(1 << LabelLayer) & ~(1 << MeasureLineLayer);
			d.drawWallLayerMask = 1 << WallLayer;
			NumberField(d.thicknessField, "200");
			NumberField(d.heightFieldMetric, "2400");
			NumberField(d.heightFieldImperial, "8");
			Options(d.thicknessInchDropDown, 0, 12);
			Options(d.heightInchDropDown, 0, 12);
			Fractions(d.expandedThicknessInchDropdown);
			Fractions(d.expandedHeightInchDropdown);

			Get<mousePointer>().wallRaycastMask = 1 << WallLayer;
			productInfopannel p = Get<productInfopannel>();
			// What a tile is dropped on (dragProductsImage): floors, and walls for the wall finishes.
			p.floorLayerMask = (1 << FloorLayer) | (1 << WallLayer);
			p.cielingLayerMask = 1 << CeilingLayer;
			p.productDrag_3d_layrmsk = (1 << FloorLayer) | (1 << 0);
			p.productWallDrag_3d_layrmsk = 1 << WallLayer;
			p.productHitLayerMask = (1 << ProductLayer) | (1 << SelectedLayer);
			p.uiLayerMask = gui;
			rotateGizmoOfff rg = Get<rotateGizmoOfff>();
			rg.rayMask = ~gui;
			rg.gridMask = 1;
			// The floors a new product is placed on (rotateGizmoOfff.cloneMask: createDragetitems, dragSceneItems).
			rg.thisMask = 1 << FloorLayer;
			Get<selectedRoomPannel>().FloorMask = 1 << FloorLayer;
			Get<rotate_tool_new>().roateLayerMask = 1;
			Get<createDragetitems>().wallDragUnMask = ~(1 << WallLayer);
		}

		// An InputField whose content type keeps only the number ("200 mm" reads back as "200").
		static void NumberField(InputField f, string text)
		{
			f.contentType = InputField.ContentType.IntegerNumber;
			f.text = text;
		}

		static void Options(Dropdown d, int from, int to)
		{
			d.options.Clear();
			for (int i = from; i < to; i++) d.options.Add(new Dropdown.OptionData(i.ToString()));
		}

		// Whole inches' fractions in 64ths, "0" first.
		static void Fractions(Dropdown d)
		{
			d.options.Clear();
			d.options.Add(new Dropdown.OptionData("0"));
			for (int i = 1; i < 64; i++)
			{
				int g = Gcd(i, 64);
				d.options.Add(new Dropdown.OptionData((i / g) + "/" + (64 / g)));
			}
		}

		static int Gcd(int a, int b) { return b == 0 ? a : Gcd(b, a % b); }
	}
}
