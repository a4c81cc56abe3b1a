// Engine stand-in: the immediate-mode GUI's Event (Event.current during OnGUI: one Repaint event a frame, with the
// modifier keys held).
using System;

namespace UnityEngine
{
	public enum EventType
	{
		Repaint = 7, Layout = 8
	}

	[Flags]
	public enum EventModifiers { Shift = 1, Control = 2, Alt = 4, Command = 8 }

	public sealed class Event
	{
		static Event s_Current;

		EventType m_Type;
		EventModifiers m_Modifiers;
		KeyCode m_KeyCode;
		char m_Character;

		public Event() { m_Type = EventType.Layout; }

		public static Event current { get { return s_Current; } set { s_Current = value; } }

		public EventType type { get { return m_Type; } set { m_Type = value; } }

		public override string ToString() { return "Event:" + m_Type + "   Character:" + (int)m_Character + "   Modifiers:" + m_Modifiers + "   KeyCode:" + m_KeyCode; }

		// The Repaint event of one OnGUI call, from the input device's state.
		internal static void Internal_MakeCurrent()
		{
			Event e = new Event { m_Type = EventType.Repaint };
			if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)) e.m_Modifiers |= EventModifiers.Shift;
			if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) e.m_Modifiers |= EventModifiers.Control;
			if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt)) e.m_Modifiers |= EventModifiers.Alt;
			if (Input.GetKey(KeyCode.LeftCommand) || Input.GetKey(KeyCode.RightCommand)) e.m_Modifiers |= EventModifiers.Command;
			s_Current = e;
		}
	}
}
