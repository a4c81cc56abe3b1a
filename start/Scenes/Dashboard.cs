// Scene 0, "phase1_ui": the dashboard. What the scene file held: the Canvas with every panel that ScreenManager
// switches, the fields, buttons and texts their scripts read, each control wired to the method the scene calls, and
// the prefabs the scripts load (DashboardPrefabs.cs). Panels: this file (login, menu, popups), DashboardScreens.cs.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Start
{
	public static partial class Dashboard
	{
		// Assets outlive a scene load: the remember-me asset keeps its value while the program runs.
		static IsRememberMe s_RememberMe;

		public static void Build()
		{
			// BuildPrefabs runs first, so the prefab fields handed to ScreenManager below are
			// already set.
			BuildPrefabs();
			// The null check makes every later Build reuse the first instance.
			if (s_RememberMe == null) s_RememberMe = ScriptableObject.CreateInstance<IsRememberMe>();
			SceneKit.Make("EventSystem", null, typeof(EventSystem));
			// UI_ConfigAPI_Scripts and ScreenManager share one object.
			GameObject managers = SceneKit.Make("ScreenManager", null, typeof(UI_ConfigAPI_Scripts), typeof(ScreenManager));
			ScreenManager sm = managers.GetComponent<ScreenManager>();
			sm.isRememberMebool = s_RememberMe;
			// Both prefab fields must be set here, before ScreenManager's own start-up runs.
			sm.inappBrowserPrefab = s_InappPrefab;
			sm.loginProductXmlParserPrefab = s_ParserPrefab;
			sm.darkBold = Resources.Load<Font>("Fonts/darkBold");
			sm.lightBold = Resources.Load<Font>("Fonts/lightBold");

			Transform canvas = UI("Canvas", null, typeof(Canvas), typeof(CanvasScaler), typeof(GraphicRaycaster)).transform;
			LoginPanels(canvas, sm);
			// The dashboard starts hidden while the login panel starts shown, so the scene opens
			// on login.
			GameObject dashboard = Panel("DashboardPanel", canvas, false);
			sm._dashboardPanel = dashboard;
			TopBarAndMenu(dashboard.transform, sm);
			Screens(dashboard.transform, sm);
			// Both loading panels start hidden.
			sm.loadingPanelBar = Panel("LoadingBar", canvas, false);
			Label("Text", sm.loadingPanelBar.transform, "Loading...");
			sm.staticLoadingImage = Panel("LoadingImage", canvas, false);
			Label("Text", sm.staticLoadingImage.transform, "Loading the product catalogue...");
			// Popups are made last, so they are the Canvas's last children and uGUI draws them
			// over the panels.
			Popups(canvas);
		}

		// ---------------- login, forgot username, forgot password ----------------
		static void LoginPanels(Transform canvas, ScreenManager sm)
		{
			GameObject login = Panel("LoginPanel", canvas, true);
			Login_UI ui = login.AddComponent<Login_UI>();
			ui.input_Username = Field("Username", login.transform);
			ui.input_password = Field("Password", login.transform);
			ui.input_password.contentType = InputField.ContentType.Password;
			ui.isrememberMe = Tgl("RememberMe", login.transform, "Remember me");
			// Btn adds a persistent listener that calls the named method on ui.
			Btn("SignIn", login.transform, "SIGN IN", ui, "Submit_Btn");
			Btn("ForgotUsername", login.transform, "Forgot username?", sm, "ForgotUsername");
			Btn("ForgotPassword", login.transform, "Forgot password?", sm, "ForgotPassword");
			sm._loginPanel = login;

			// Both forgot panels share the same child names, so a path tells them apart by the
			// panel's name.
			GameObject fu = Panel("ForgotUsernamePanel", canvas, false);
			ForgotUsername_UI fuu = fu.AddComponent<ForgotUsername_UI>();
			fuu._emailInput = Field("Email", fu.transform);
			Btn("Submit", fu.transform, "SUBMIT", fuu, "Submit");
			Btn("Back", fu.transform, "BACK", sm, "BackToLogin");
			fuu._message = Label("Message", fu.transform);
			sm._forgotUsernamePanel = fu;

			GameObject fp = Panel("ForgotPasswordPanel", canvas, false);
			ForgotPassword_UI fpu = fp.AddComponent<ForgotPassword_UI>();
			fpu._emailInput = Field("Email", fp.transform);
			Btn("Submit", fp.transform, "SUBMIT", fpu, "Submit");
			Btn("Back", fp.transform, "BACK", sm, "BackToLogin");
			fpu._message = Label("Message", fp.transform);
			sm._forgotPasswordPanel = fp;
		}

		// ---------------- top bar and left menu ----------------
		static readonly string[] s_Menu = { "Dashboard", "StartNewDesign", "DesignManager", "SharingCentre", "Help", "Logout", "Quit" };
		/// <summary>
		/// Matches s_Menu index for index, seven entries each; that index i is what the pointer
		/// triggers pass.
		/// </summary>
		static readonly string[] s_MenuText = { "DASHBOARD", "START NEW DESIGN", "DESIGN MANAGER", "SHARING CENTRE", "HELP CENTRE", "LOGOUT", "QUIT" };

		static void TopBarAndMenu(Transform dashboard, ScreenManager sm)
		{
			GameObject menu = UI("LeftMenu", dashboard, typeof(Image), typeof(Animator), typeof(Dashboard_UI));
			Dashboard_UI dash = menu.GetComponent<Dashboard_UI>();
			dash._leftMenu = menu.GetComponent<Animator>();
			dash._leftMenu_bg = UI("MenuBg", menu.transform, typeof(Image), typeof(Animator)).GetComponent<Animator>();
			// PointerDown and PointerEnter pass the item's index; PointerExit passes none.
			for (int i = 0; i < s_Menu.Length; i++)
			{
				GameObject item = UI(s_Menu[i], menu.transform, typeof(Image));
				Trigger(item, EventTriggerType.PointerDown, dash, "OnPointerDown_Selected", i);
				Trigger(item, EventTriggerType.PointerEnter, dash, "Selected_HoverEffect", i);
				Trigger(item, EventTriggerType.PointerExit, dash, "OnPointerExit_NoneSelected");
				GameObject label = UI("Label", item.transform);
				// _menuItems is filled in menu order, so entry i belongs to menu item i.
				dash._menuItems.Add(new MenuItemEffect { _iconBg = item.GetComponent<Image>(), _labelParent = label, _label = Label("Text", label.transform, s_MenuText[i]) });
			}
			sm._dash = dash;

			GameObject bar = UI("TopBar", dashboard, typeof(Image));
			Btn("Menu", bar.transform, "MENU", dash, "MenuOpt_Click");
			sm._dashBoardHeading = Label("Heading", bar.transform, "DASHBOARD");
			Btn("Back", bar.transform, "BACK", sm, "BackBtn_TopPanel");

			// The white board is the panel shown first inside the dashboard.
			dash._whiteBoardPanel = Panel("WhiteBoard", dashboard, true);
			Label("Text", dash._whiteBoardPanel.transform, "Welcome. Choose a menu entry to start.");
		}

		// ---------------- alert and error popups ----------------
		static void Popups(Transform canvas)
		{
			GameObject alert = Panel("AlertPopup", canvas, true);
			UI_Alert a = alert.AddComponent<UI_Alert>();
			a.headText = Label("Head", alert.transform);
			a.msgText = Label("Message", alert.transform);
			// Yes gets no listener here; the button is handed to UI_Alert through yesBtn.
			a.yesBtn = Btn("Yes", alert.transform, "YES", null, null);
			Btn("No", alert.transform, "NO", a, "CloseBtn");

			// The ErrorPopup object itself stays active; its inner Panel is what e.panel refers
			// to.
			GameObject error = UI("ErrorPopup", canvas, typeof(UI_Error));
			UI_Error e = error.GetComponent<UI_Error>();
			e.panel = Panel("Panel", error.transform, true);
			e.headText = Label("Head", e.panel.transform);
			e.msgText = Label("Message", e.panel.transform);
			e.closeBtn = Btn("Close", e.panel.transform, "CLOSE", e, "CloseBtn").gameObject;
		}

		// ---------------- helpers for the repeated shapes ----------------
		static GameObject UI(string name, Transform parent, params Type[] types)
		{
			Type[] all = new Type[types.Length + 1];
			// RectTransform always comes first: UI("X", p, typeof(Image)) makes RectTransform,
			// Image.
			all[0] = typeof(RectTransform);
			types.CopyTo(all, 1);
			return SceneKit.Make(name, parent, all);
		}

		static GameObject Panel(string name, Transform parent, bool active)
		{
			GameObject go = UI(name, parent, typeof(Image));
			// Activity is set after the object and its components exist.
			go.SetActive(active);
			return go;
		}

		static Image Img(string name, Transform parent) { return UI(name, parent, typeof(Image)).GetComponent<Image>(); }

		static Text Label(string name, Transform parent, string text = "")
		{
			Text t = UI(name, parent, typeof(Text)).GetComponent<Text>();
			t.text = text;
			return t;
		}

		static InputField Field(string name, Transform parent)
		{
			return UI(name, parent, typeof(Image), typeof(InputField)).GetComponent<InputField>();
		}

		/// <summary>A field whose end of editing (and, when live, each change) calls a method with the text.</summary>
		static InputField Field(string name, Transform parent, Object target, string method, bool live)
		{
			InputField f = Field(name, parent);
			// Live fields call on every change, others only at the end of editing; the cast gives
			// the conditional one type.
			On(live ? (UnityEventBase)f.onValueChanged : f.onEndEdit, target, method);
			return f;
		}

		static Button Btn(string name, Transform parent, string caption, Object target, string method, object arg = null)
		{
			GameObject go = UI(name, parent, typeof(Image), typeof(Button));
			// A null caption adds no Text child.
			if (caption != null) Label("Text", go.transform, caption);
			Button b = go.GetComponent<Button>();
			// With no target, the control gets no listener.
			if (target != null) On(b.onClick, target, method, arg);
			return b;
		}

		static Toggle Tgl(string name, Transform parent, string caption, Object target = null, string method = null)
		{
			GameObject go = UI(name, parent, typeof(Image), typeof(Toggle));
			if (caption != null) Label("Label", go.transform, caption);
			Toggle t = go.GetComponent<Toggle>();
			if (target != null) On(t.onValueChanged, target, method);
			return t;
		}

		static Dropdown Drop(string name, Transform parent, Object target, string method, params string[] options)
		{
			GameObject go = UI(name, parent, typeof(Image), typeof(Dropdown));
			Dropdown d = go.GetComponent<Dropdown>();
			// Options keep the given order, so index 0 is the first string.
			foreach (string o in options) d.options.Add(new Dropdown.OptionData(o));
			if (target != null) On(d.onValueChanged, target, method);
			return d;
		}

		static void On(UnityEventBase e, Object target, string method, object arg = null)
		{
			// A null arg adds a listener with no argument; any other value is passed as a fixed
			// argument, so menu index 0 still counts, being a boxed int and not null.
			if (arg == null) e.AddPersistentListener(target, method);
			else e.AddPersistentListener(target, method, arg);
		}

		static void Trigger(GameObject go, EventTriggerType type, Object target, string method, object arg = null)
		{
			// One EventTrigger per object is reused, and each call adds one more entry to it.
			EventTrigger t = go.GetComponent<EventTrigger>();
			if (t == null) t = go.AddComponent<EventTrigger>();
			On(t.Host_AddEntry(type).callback, target, method, arg);
		}
	}
}
