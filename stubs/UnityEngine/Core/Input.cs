// Engine stand-in: Input, fed by the host program's mouse/key commands, and the OnMouse* messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
		Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
		LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		Delete = 127,
		Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262, Keypad7 = 263, Keypad8 = 264, Keypad9 = 265,
		KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
		F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308, RightCommand = 309, LeftCommand = 310,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}

	public static class Input
	{
		static Vector3 s_MousePosition, s_LastMousePosition, s_MouseDelta;
		static readonly bool[] s_Mouse = new bool[3], s_MouseDown = new bool[3], s_MouseUp = new bool[3];
		static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>(), s_KeysDown = new HashSet<KeyCode>(), s_KeysUp = new HashSet<KeyCode>();
		static float s_Scroll, s_ScrollFrame;
		static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();

		// ---- host API ----
		public static void Host_SetMousePosition(Vector3 p) { s_MousePosition = p; }
		public static void Host_MouseButton(int button, bool down)
		{
			if (down && !s_Mouse[button]) s_MouseDown[button] = true;
			if (!down && s_Mouse[button]) s_MouseUp[button] = true;
			s_Mouse[button] = down;
		}
		public static void Host_Key(KeyCode key, bool down)
		{
			if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2) { Host_MouseButton(key - KeyCode.Mouse0, down); return; }
			if (down && s_Keys.Add(key)) s_KeysDown.Add(key);
			if (!down && s_Keys.Remove(key)) s_KeysUp.Add(key);
		}
		public static void Host_Scroll(float delta) { s_Scroll += delta; }
		/// <summary>Lets go of every button and key, as a fresh start of the program has none held.</summary>
		public static void Host_ReleaseAll()
		{
			for (int i = 0; i < 3; i++) Host_MouseButton(i, false);
			foreach (KeyCode k in new List<KeyCode>(s_Keys)) Host_Key(k, false);
			s_Axes.Clear();
		}

		internal static void Internal_BeginFrame()
		{
			s_MouseDelta = s_MousePosition - s_LastMousePosition;
			s_LastMousePosition = s_MousePosition;
			s_ScrollFrame = s_Scroll;
			s_Scroll = 0f;
		}
		internal static void Internal_EndFrame()
		{
			for (int i = 0; i < 3; i++) { s_MouseDown[i] = false; s_MouseUp[i] = false; }
			s_KeysDown.Clear(); s_KeysUp.Clear();
			s_ScrollFrame = 0f;
			s_Axes.Remove("Mouse X"); s_Axes.Remove("Mouse Y"); s_Axes.Remove("Mouse ScrollWheel");
		}

		// ---- script API ----
		public static Vector3 mousePosition { get { return s_MousePosition; } }
		/// <summary>
		/// The horizontal part is always 0 here. Unity also reports sideways scrolling.
		/// </summary>
		public static Vector2 mouseScrollDelta { get { return new Vector2(0f, s_ScrollFrame); } }
		public static bool GetMouseButton(int button) { return s_Mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return s_MouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return s_MouseUp[button]; }
		public static bool GetKey(KeyCode key) { return key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2 ? s_Mouse[key - KeyCode.Mouse0] : s_Keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2 ? s_MouseDown[key - KeyCode.Mouse0] : s_KeysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2 ? s_MouseUp[key - KeyCode.Mouse0] : s_KeysUp.Contains(key); }

		public static KeyCode KeyFromName(string name)
		{
			if (string.IsNullOrEmpty(name)) return KeyCode.None;
			switch (name.ToLowerInvariant())
			{
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
				case "enter": case "return": return KeyCode.Return;
				case "escape": return KeyCode.Escape;
				case "space": return KeyCode.Space;
				case "delete": return KeyCode.Delete;
				case "backspace": return KeyCode.Backspace;
				case "left ctrl": return KeyCode.LeftControl;
				case "right ctrl": return KeyCode.RightControl;
				case "left shift": return KeyCode.LeftShift;
				case "right shift": return KeyCode.RightShift;
			}
			if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
			if (name.Length == 1 && char.IsLetter(name[0])) return (KeyCode)char.ToLowerInvariant(name[0]);
			KeyCode k;
			return Enum.TryParse(name, true, out k) ? k : KeyCode.None;
		}

		/// <summary>
		/// Returns the raw value with no smoothing, whereas Unity eases keyboard axes toward their
		/// target over several frames.
		/// </summary>
		public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }
		public static float GetAxisRaw(string axisName)
		{
			float v;
			if (s_Axes.TryGetValue(axisName, out v)) return v;
			switch (axisName)
			{
				// Uses a fixed factor of 0.1 on the pixel delta instead of the sensitivity set in
				// Unity's input settings.
				case "Mouse X": return s_MouseDelta.x * 0.1f;
				case "Mouse Y": return s_MouseDelta.y * 0.1f;
				case "Mouse ScrollWheel": return s_ScrollFrame * 0.1f;
				case "Horizontal": return (s_Keys.Contains(KeyCode.RightArrow) || s_Keys.Contains(KeyCode.D) ? 1f : 0f) - (s_Keys.Contains(KeyCode.LeftArrow) || s_Keys.Contains(KeyCode.A) ? 1f : 0f);
				case "Vertical": return (s_Keys.Contains(KeyCode.UpArrow) || s_Keys.Contains(KeyCode.W) ? 1f : 0f) - (s_Keys.Contains(KeyCode.DownArrow) || s_Keys.Contains(KeyCode.S) ? 1f : 0f);
			}
			// An unknown axis name gives 0 here, while Unity throws an ArgumentException for an
			// axis that is not set up.
			return 0f;
		}
	}

	// OnMouseEnter/Over/Exit/Down/Drag/Up/UpAsButton for the collider under the pointer.
	internal static class MouseEvents
	{
		static GameObject s_Hover, s_Pressed;
		internal static void Process()
		{
			GameObject hit = Camera.Internal_PickForMouse(Input.mousePosition);
			if (hit != s_Hover)
			{
				if (s_Hover) Player.SendEngineMessage(s_Hover, "OnMouseExit");
				s_Hover = hit;
				if (hit) Player.SendEngineMessage(hit, "OnMouseEnter");
			}
			if (hit) Player.SendEngineMessage(hit, "OnMouseOver");
			if (Input.GetMouseButtonDown(0)) { s_Pressed = hit; if (hit) Player.SendEngineMessage(hit, "OnMouseDown"); }
			else if (Input.GetMouseButton(0) && s_Pressed) Player.SendEngineMessage(s_Pressed, "OnMouseDrag");
			if (Input.GetMouseButtonUp(0) && s_Pressed)
			{
				GameObject p = s_Pressed;
				s_Pressed = null;
				Player.SendEngineMessage(p, "OnMouseUp");
				if (p == hit) Player.SendEngineMessage(p, "OnMouseUpAsButton");
			}
		}
	}
}
