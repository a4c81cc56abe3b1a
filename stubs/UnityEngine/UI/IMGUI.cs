// Engine stand-in: Unity's immediate-mode GUI (GUI, GUIUtility). Nothing is drawn and nothing is hit by the pointer:
// controls return what Unity returns when nothing is clicked, except that the host's `gui LABEL` command
// (GUI.Host_ClickNext) makes the next Button drawn with that text report a click.
// The texts drawn in a frame are published at its end (GUI.Host_LastFrameLabels) for the host's screen print.
// The frame loop calls Internal_BeginOnGUI before each script's OnGUI and Internal_EndFrame after all of them;
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// The nesting of the groups, windows and scroll views (Unity's GUIClip), without clipping.
	internal static class GUIClip
	{
		internal enum Kind { Group, Window, ScrollView }
		struct Entry { public Kind kind; }
		static readonly List<Entry> s_Stack = new List<Entry>();

		internal static void Reset() { s_Stack.Clear(); }
		internal static void Push(Kind kind)
		{
			s_Stack.Add(new Entry { kind = kind });
		}
		internal static bool Pop(Kind kind, string caller)
		{
			if (s_Stack.Count == 0 || s_Stack[s_Stack.Count - 1].kind != kind)
			{
				Debug.LogError("GUI Error: " + caller + " was called without a matching Begin call. You are popping more GUIClips than you are pushing. Make sure they are balanced.");
				return false;
			}
			s_Stack.RemoveAt(s_Stack.Count - 1);
			return true;
		}
	}

	public class GUI
	{
		public delegate void WindowFunction(int id);

		static Color s_Color = Color.white;
		static bool s_Enabled = true;
		static Matrix4x4 s_Matrix = Matrix4x4.identity;
		static GUISkin s_Skin;

		internal static bool s_InOnGUI;
		static int s_ModalDepth;
		static bool s_ModalThisFrame, s_ModalLastFrame;
		static readonly List<string> s_PendingClicks = new List<string>();
		static List<string> s_FrameLabels = new List<string>();
		static IReadOnlyList<string> s_LastFrameLabels = new string[0];

		// ---------------- host API ----------------
		/// <summary>The next Button drawn (enabled, not behind a modal
		/// window) whose text (or image name when it has no text) is LABEL reports a click, once.</summary>
		public static void Host_ClickNext(string label) { s_PendingClicks.Add(label ?? ""); }
		/// <summary>What the OnGUI calls of the last frame drew: "Label: ...", "Button: ...", "Window 3: ..."</summary>
		public static IReadOnlyList<string> Host_LastFrameLabels { get { return s_LastFrameLabels; } }

		// ---------------- frame hooks ----------------
		internal static void Internal_BeginOnGUI()
		{
			s_Color = Color.white;
			s_Enabled = true;
			s_Matrix = Matrix4x4.identity;
			s_Skin = null;
			s_ModalDepth = 0;
			s_InOnGUI = true;
			GUIClip.Reset();
			GUIUtility.Internal_BeginOnGUI();
			GUILayoutUtility.Internal_Begin();
			Event.Internal_MakeCurrent();
		}

		internal static void Internal_EndFrame()
		{
			s_InOnGUI = false;
			Event.current = null;
			GUIClip.Reset();
			s_ModalLastFrame = s_ModalThisFrame;
			s_ModalThisFrame = false;
			s_LastFrameLabels = s_FrameLabels.AsReadOnly();
			s_FrameLabels = new List<string>();
		}

		// ---------------- state ----------------
		public static Color color { get { return s_Color; } set { s_Color = value; } }
		public static bool enabled { get { return s_Enabled; } set { s_Enabled = value; } }
		public static Matrix4x4 matrix { get { return s_Matrix; } set { s_Matrix = value; } }
		public static GUISkin skin
		{
			get { return s_Skin != null ? s_Skin : GUISkin.Default; }
			set { GUIUtility.CheckOnGUI(); s_Skin = value; }
		}

		// ---------------- internals shared with GUILayout ----------------
		internal static string Key(GUIContent c)
		{
			if (c == null) return "";
			if (!string.IsNullOrEmpty(c.text)) return c.text;
			return c.image != null ? c.image.name : "";
		}
		internal static void Record(string kind, string text) { if (!string.IsNullOrEmpty(text)) s_FrameLabels.Add(kind + ": " + text); }
		static bool Matches(string pending, string key) { return key.Length > 0 && string.Equals(pending.Trim(), key.Trim(), StringComparison.Ordinal); }

		// A click for this control from the host, if one is pending and the control could take it.
		internal static bool Clicked(string key)
		{
			if (s_PendingClicks.Count == 0 || !s_Enabled) return false;
			if ((s_ModalThisFrame || s_ModalLastFrame) && s_ModalDepth == 0) return false;
			for (int i = 0; i < s_PendingClicks.Count; i++)
			{
				if (!Matches(s_PendingClicks[i], key)) continue;
				s_PendingClicks.RemoveAt(i);
				return true;
			}
			return false;
		}

		// A null style falls back to the skin's style for the control.
		internal static GUIStyle Or(GUIStyle style, GUIStyle fallback) { return style ?? fallback; }

		static void DoLabel(Rect position, GUIContent content, GUIStyle style, string kind)
		{
			GUIUtility.CheckOnGUI();
			Record(kind, content == null ? null : content.text);
		}

		internal static bool DoButton(Rect position, GUIContent content, GUIStyle style, string kind)
		{
			GUIUtility.CheckOnGUI();
			GUIUtility.GetControlID(FocusType.Passive, position);
			string key = Key(content);
			Record(kind, key);
			return Clicked(key);
		}

		// ---------------- Label / Box ----------------
		public static void Label(Rect position, GUIContent content) { DoLabel(position, content, skin.label, "Label"); }
		public static void Label(Rect position, string text, GUIStyle style) { DoLabel(position, GUIContent.Temp(text), Or(style, skin.label), "Label"); }

		public static void Box(Rect position, string text) { DoLabel(position, GUIContent.Temp(text), skin.box, "Box"); }

		// ---------------- Button ----------------
		public static bool Button(Rect position, string text) { return DoButton(position, GUIContent.Temp(text), skin.button, "Button"); }
		public static bool Button(Rect position, string text, GUIStyle style) { return DoButton(position, GUIContent.Temp(text), Or(style, skin.button), "Button"); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return DoButton(position, GUIContent.Temp(image), Or(style, skin.button), "Button"); }

		// ---------------- textures ----------------
		public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill, true, 0f); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			GUIUtility.CheckOnGUI();
			if (image == null) Debug.LogWarning("null texture passed to GUI.DrawTexture");
		}

		// ---------------- groups and scroll views ----------------
		public static void BeginGroup(Rect position, GUIContent content, GUIStyle style)
		{
			GUIUtility.CheckOnGUI();
			GUIUtility.GetControlID(FocusType.Passive);
			if (content != null && !string.IsNullOrEmpty(content.text)) DoLabel(position, content, style, "Box");
			GUIClip.Push(GUIClip.Kind.Group);
		}
		public static void EndGroup() { GUIUtility.CheckOnGUI(); GUIClip.Pop(GUIClip.Kind.Group, "EndGroup"); }

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return BeginScrollView(position, scrollPosition, viewRect, false, false, skin.horizontalScrollbar, skin.verticalScrollbar, skin.scrollView); }
		// The scroll position comes back clamped to the content, and 0 on an axis whose content fits, as Unity's scrollbars make it.
		internal static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar, GUIStyle background)
		{
			GUIUtility.CheckOnGUI();
			GUIUtility.GetControlID(FocusType.Passive);
			GUIStyle hs = Or(horizontalScrollbar, skin.horizontalScrollbar), vs = Or(verticalScrollbar, skin.verticalScrollbar);
			float hBar = (hs.fixedHeight > 0f ? hs.fixedHeight : 15f) + hs.margin.top, vBar = (vs.fixedWidth > 0f ? vs.fixedWidth : 15f) + vs.margin.left;
			Rect clip = position;
			bool needH = alwaysShowHorizontal || viewRect.width > clip.width;
			bool needV = alwaysShowVertical || viewRect.height > clip.height;
			if (needH) clip.height -= hBar;
			if (needV) clip.width -= vBar;
			if (!needH && viewRect.width > clip.width) { needH = true; clip.height -= hBar; }
			if (!needV && viewRect.height > clip.height) { needV = true; clip.width -= vBar; }
			scrollPosition.x = needH ? Mathf.Clamp(scrollPosition.x, 0f, Mathf.Max(0f, viewRect.width - clip.width)) : 0f;
			scrollPosition.y = needV ? Mathf.Clamp(scrollPosition.y, 0f, Mathf.Max(0f, viewRect.height - clip.height)) : 0f;
			GUIClip.Push(GUIClip.Kind.ScrollView);
			return scrollPosition;
		}
		public static void EndScrollView() { EndScrollView(true); }
		public static void EndScrollView(bool handleScrollWheel) { GUIUtility.CheckOnGUI(); GUIClip.Pop(GUIClip.Kind.ScrollView, "EndScrollView"); }

		// ---------------- windows ----------------
		// The window function runs during the call, as Unity runs it.
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) { return DoWindow(id, clientRect, func, GUIContent.Temp(text), Or(style, skin.window), false); }
		public static Rect ModalWindow(int id, Rect clientRect, WindowFunction func, string text) { return DoWindow(id, clientRect, func, GUIContent.Temp(text), skin.window, true); }
		public static Rect ModalWindow(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) { return DoWindow(id, clientRect, func, GUIContent.Temp(text), Or(style, skin.window), true); }

		internal static Rect DoWindow(int id, Rect clientRect, WindowFunction func, GUIContent title, GUIStyle style, bool modal)
		{
			GUIUtility.CheckOnGUI();
			if (func == null) throw new ArgumentNullException("func");
			string t = title == null ? "" : Key(title);
			s_FrameLabels.Add(("Window " + id + ": " + t).TrimEnd());
			if (modal) { s_ModalThisFrame = true; s_ModalDepth++; }
			bool wasEnabled = s_Enabled;
			Color wasColor = s_Color;
			GUIClip.Push(GUIClip.Kind.Window);
			try { func(id); }
			finally
			{
				GUIClip.Pop(GUIClip.Kind.Window, "Window");
				if (modal) s_ModalDepth--;
				s_Enabled = wasEnabled;
				s_Color = wasColor;
			}
			return clientRect;
		}
	}

	public static class GUIUtility
	{
		static int s_NextControlID;

		public static int hotControl { get; set; }

		internal static void Internal_BeginOnGUI() { s_NextControlID = 1; }

		// Unity throws this from GUI calls made outside OnGUI.
		internal static void CheckOnGUI() { if (!GUI.s_InOnGUI) throw new ArgumentException("You can only call GUI functions from inside OnGUI."); }

		public static int GetControlID(FocusType focus) { return s_NextControlID++; }
		public static int GetControlID(FocusType focus, Rect position) { return s_NextControlID++; }
	}
}
