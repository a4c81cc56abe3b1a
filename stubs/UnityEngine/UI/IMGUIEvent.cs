// Engine stand-in: the immediate-mode GUI's Event (Event.current during OnGUI: one Repaint event a frame, with the
// pointer in GUI space: Input.mousePosition with y flipped, relative to the current group, window or scroll view).
using System;

namespace UnityEngine
{
	public enum EventType
	{
		MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8,
		DragUpdated = 9, DragPerform = 10, Ignore = 11, Used = 12, ValidateCommand = 13, ExecuteCommand = 14, DragExited = 15,
		ContextClick = 16, MouseEnterWindow = 20, MouseLeaveWindow = 21
	}

	[Flags]
	public enum EventModifiers { None = 0, Shift = 1, Control = 2, Alt = 4, Command = 8, Numeric = 16, CapsLock = 32, FunctionKey = 64 }

	public sealed class Event
	{
		static Event s_Current;

		EventType m_Type;
		Vector2 m_MousePosition;          // in top-level GUI space (before GUI.matrix and group offsets)
		Vector2 m_Delta;
		int m_Button, m_ClickCount;
		EventModifiers m_Modifiers;
		KeyCode m_KeyCode;
		char m_Character;
		float m_Pressure;
		string m_CommandName = "";

		public Event() { m_Type = EventType.Layout; }
		public Event(int displayIndex) : this() { }
		public Event(Event other)
		{
			if (other == null) throw new ArgumentException("Event to copy from is null.");
			m_Type = other.m_Type; m_MousePosition = other.m_MousePosition; m_Delta = other.m_Delta; m_Button = other.m_Button;
			m_ClickCount = other.m_ClickCount; m_Modifiers = other.m_Modifiers; m_KeyCode = other.m_KeyCode; m_Character = other.m_Character;
			m_Pressure = other.m_Pressure; m_CommandName = other.m_CommandName;
		}

		public static Event current { get { return s_Current; } set { s_Current = value; } }

		public EventType type { get { return m_Type; } set { m_Type = value; } }
		public EventType rawType { get { return m_Type; } }
		// The pointer relative to the current group (window, scroll view, area) and GUI.matrix, as Unity gives it.
		public Vector2 mousePosition
		{
			get { return ReferenceEquals(this, s_Current) ? GUIUtility.ScreenToGUIPoint(m_MousePosition) : m_MousePosition; }
			set { m_MousePosition = ReferenceEquals(this, s_Current) ? GUIUtility.GUIToScreenPoint(value) : value; }
		}
		public Vector2 delta { get { return m_Delta; } set { m_Delta = value; } }
		public int button { get { return m_Button; } set { m_Button = value; } }
		public int clickCount { get { return m_ClickCount; } set { m_ClickCount = value; } }
		public float pressure { get { return m_Pressure; } set { m_Pressure = value; } }
		public EventModifiers modifiers { get { return m_Modifiers; } set { m_Modifiers = value; } }
		public KeyCode keyCode { get { return m_KeyCode; } set { m_KeyCode = value; } }
		public char character { get { return m_Character; } set { m_Character = value; } }
		public string commandName { get { return m_CommandName; } set { m_CommandName = value ?? ""; } }

		public bool shift { get { return Has(EventModifiers.Shift); } set { SetMod(EventModifiers.Shift, value); } }
		public bool control { get { return Has(EventModifiers.Control); } set { SetMod(EventModifiers.Control, value); } }
		public bool alt { get { return Has(EventModifiers.Alt); } set { SetMod(EventModifiers.Alt, value); } }
		public bool command { get { return Has(EventModifiers.Command); } set { SetMod(EventModifiers.Command, value); } }
		public bool capsLock { get { return Has(EventModifiers.CapsLock); } set { SetMod(EventModifiers.CapsLock, value); } }
		public bool numeric { get { return Has(EventModifiers.Numeric); } set { SetMod(EventModifiers.Numeric, value); } }
		public bool functionKey { get { return Has(EventModifiers.FunctionKey); } }
		bool Has(EventModifiers m) { return (m_Modifiers & m) != 0; }
		void SetMod(EventModifiers m, bool on) { if (on) m_Modifiers |= m; else m_Modifiers &= ~m; }

		public bool isMouse
		{
			get
			{
				return m_Type == EventType.MouseMove || m_Type == EventType.MouseDown || m_Type == EventType.MouseUp || m_Type == EventType.MouseDrag
					|| m_Type == EventType.ContextClick || m_Type == EventType.MouseEnterWindow || m_Type == EventType.MouseLeaveWindow;
			}
		}
		public bool isKey { get { return m_Type == EventType.KeyDown || m_Type == EventType.KeyUp; } }
		public bool isScrollWheel { get { return m_Type == EventType.ScrollWheel; } }

		public EventType GetTypeForControl(int controlID) { return m_Type; }

		public void Use()
		{
			if (m_Type == EventType.Repaint || m_Type == EventType.Layout)
				Debug.LogWarning("Event.Use() should not be called for events of type " + m_Type);
			m_Type = EventType.Used;
		}

		public static Event KeyboardEvent(string key)
		{
			Event e = new Event { m_Type = EventType.KeyDown };
			if (string.IsNullOrEmpty(key)) return e;
			int i = 0;
			for (; i < key.Length; i++)
			{
				char c = key[i];
				if (c == '&') e.alt = true;
				else if (c == '^') e.control = true;
				else if (c == '%') e.command = true;
				else if (c == '#') e.shift = true;
				else break;
			}
			string rest = key.Substring(i);
			e.m_KeyCode = Input.KeyFromName(rest);
			if (rest.Length == 1) e.m_Character = rest[0];
			return e;
		}

		public override string ToString() { return "Event:" + m_Type + "   Character:" + (int)m_Character + "   Modifiers:" + m_Modifiers + "   KeyCode:" + m_KeyCode; }

		// The Repaint event of one OnGUI call, from the input device's state.
		internal static void Internal_MakeCurrent()
		{
			Event e = new Event { m_Type = EventType.Repaint };
			Vector3 p = Input.mousePosition;
			e.m_MousePosition = new Vector2(p.x, Screen.height - p.y);
			e.m_Button = Input.GetMouseButton(1) ? 1 : Input.GetMouseButton(2) ? 2 : 0;
			if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)) e.m_Modifiers |= EventModifiers.Shift;
			if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) e.m_Modifiers |= EventModifiers.Control;
			if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt)) e.m_Modifiers |= EventModifiers.Alt;
			if (Input.GetKey(KeyCode.LeftCommand) || Input.GetKey(KeyCode.RightCommand)) e.m_Modifiers |= EventModifiers.Command;
			s_Current = e;
		}
	}
}
