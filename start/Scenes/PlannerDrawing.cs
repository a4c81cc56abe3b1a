// Scene 1, "planner": the wall drawing's part (DrawLine76, jobs P5 and P7-P9): the wall textures the 3D walls tile,
// the build mode's thickness and height controls, the clear-all button and its popup, the 3D view button, and the
// room panel's template icon with its size fields (see Planner.cs).
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
	public static partial class Planner
	{
		static void Drawing()
		{
			DrawLine76 d = Get<DrawLine76>();
			// The wall faces' textures: setNewTexture tiles them by the wall's size, so they have a real size.
			Resources.Register("default_wall", WallTexture("default_wall", new Color(0.85f, 0.85f, 0.85f)));
			Resources.Register("default_top", WallTexture("default_top", new Color(0.6f, 0.6f, 0.6f)));
			d.wall_In = WallTexture("wall_In", new Color(0.95f, 0.95f, 0.9f));
			d.wall_Out = WallTexture("wall_Out", new Color(0.9f, 0.9f, 0.85f));

			// Thickness and height: a typed value or a chosen inch and fraction re-meshes the walls.
			d.thicknessField.onEndEdit.AddPersistentListener(d, "UpdateWallThicknessMetric");
			d.heightFieldMetric.onEndEdit.AddPersistentListener(d, "UpdateWallHeightMetric");
			d.thicknessInchDropDown.onValueChanged.AddPersistentListener(d, "UpdateWallThicknessImperial");
			d.expandedThicknessInchDropdown.onValueChanged.AddPersistentListener(d, "UpdateWallThicknessImperial");
			d.heightFieldImperial.onEndEdit.AddPersistentListener(d, "UpdateWallHeightUpdate");
			d.heightInchDropDown.onValueChanged.AddPersistentListener(d, "UpdateWallHeightUpdate");
			d.expandedHeightInchDropdown.onValueChanged.AddPersistentListener(d, "UpdateWallHeightUpdate");

			// Clear all: the button shows the popup, whose buttons confirm (DeleteAll) or close it.
			Transform canvas = s_GuiCam.transform.Find("MainUiCanvas");
			UiButton("ClearAllWalls", canvas, d, "ShowDeleteAllWallsPopup");
			UiButton("Yes", d.clearAllWallsPopup.transform, d, "DeleteAll");
			UiButton("No", d.clearAllWallsPopup.transform, d, "ShowDeleteAllWallsPopup", false);
			d.clearAllWallsPopup.SetActive(false);

			// The right tool bar's 3D view: a bool-taking method, so the Inspector's persistent call with false.
			Transform right = Get<SettingsMenu>().rightToolBarAnimation.transform;
			GameObject threeD = Make("3d_button", right, new Vector3(0f, -0.75f, 0f), GuiLayer, typeof(tk2dClippedSprite), typeof(BoxCollider), typeof(Button));
			threeD.GetComponent<tk2dClippedSprite>().SetSprite("3d_button");
			threeD.GetComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.1f);
			threeD.GetComponent<Button>().onClick.AddPersistentListener(d, "Switchd3DTwice", false);

			// The room panel's template (the "d_room" tool shows it): typed length and width, then the icon dragged
			// into the plan.
			selectedRoomPannel r = Get<selectedRoomPannel>();
			foreach (UITextField f in new[] { r.LengthEzField, r.WidthEzField })
			{
				f.scriptWithMethodToInvoke = r;
				f.methodToInvoke = "UpdateRoomDaimensions";
			}
			foreach (tk2dUIDropDownMenu m in new[] { r.LengthInchDropDwn, r.WidthInchDropDwn, r.LengthInchExpandedDropDwn, r.WidthInchExpandedDropDwn })
			{
				m.sendMessageTarget = r.gameObject;
				m.SendMessageOnSelectedItemChangeMethodName = "UpdateRoomDaimensions";
			}
			GameObject template = Make("RoomTemplate", s_GuiCam.transform, new Vector3(-4f, 1.5f, 5f), GuiLayer, typeof(tk2dClippedSprite), typeof(BoxCollider), typeof(createRoomTemplates));
			template.GetComponent<tk2dClippedSprite>().SetSprite("room_template");
			template.GetComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.1f);
			r.predefinedTemplates.Add(template);
		}

		static Texture2D WallTexture(string name, Color color)
		{
			Texture2D t = new Texture2D(64, 64);
			Color[] pixels = new Color[64 * 64];
			for (int i = 0; i < pixels.Length; i++) pixels[i] = color;
			t.SetPixels(pixels);
			t.Apply();
			t.name = name;
			return t;
		}

		// A uGUI button whose click calls method on target (with the argument, when one is given).
		static GameObject UiButton(string name, Transform parent, Object target, string method, object argument = null)
		{
			GameObject b = Make(name, parent, typeof(RectTransform), typeof(Image), typeof(Button));
			if (argument == null) b.GetComponent<Button>().onClick.AddPersistentListener(target, method);
			else b.GetComponent<Button>().onClick.AddPersistentListener(target, method, argument);
			return b;
		}
	}
}
