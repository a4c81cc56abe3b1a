// Engine stand-in: the automatic layout of the immediate-mode GUI (GUILayout, GUILayoutUtility, GUILayoutOption).
// One pass, as the single Repaint call a frame allows: controls flow down a vertical group and across a
// horizontal one, stretching to the group's width where the style or ExpandWidth says so; FlexibleSpace takes nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal enum Type { fixedWidth, fixedHeight, minWidth, maxWidth, minHeight, maxHeight, stretchWidth, stretchHeight }
		internal readonly Type type;
		internal readonly float value;
		internal GUILayoutOption(Type type, float value) { this.type = type; this.value = value; }
	}

	public static class GUILayoutUtility
	{
		internal enum Kind { Top, Area, Group, Scroll, Window }

		internal sealed class Group
		{
			public Kind kind;
			public bool horizontal;
			public float x, y, availW, availH;     // content origin (inside padding) and room, in the current GUIClip space
			public float cursor, cross;            // used along the flow and across it
			public GUIStyle style;
			public Opts opts;
			public Rect rect;                      // scroll views: their rect in the parent
			public int ordinal;                    // scroll views: their number in the frame, for last frame's content size

			public Vector2 Next(RectOffset m) { return horizontal ? new Vector2(x + cursor + m.left, y + m.top) : new Vector2(x + m.left, y + cursor + m.top); }
			public float FreeW(RectOffset m) { return Mathf.Max(0f, (horizontal ? availW - cursor : availW) - m.horizontal); }
			public float FreeH(RectOffset m) { return Mathf.Max(0f, (horizontal ? availH : availH - cursor) - m.vertical); }
			public void Advance(float w, float h, RectOffset m)
			{
				if (horizontal) { cursor += w + m.horizontal; cross = Mathf.Max(cross, h + m.vertical); }
				else { cursor += h + m.vertical; cross = Mathf.Max(cross, w + m.horizontal); }
			}
			public Vector2 Used { get { return horizontal ? new Vector2(cursor, cross) : new Vector2(cross, cursor); } }
		}

		internal struct Opts
		{
			public float? width, height, minW, maxW, minH, maxH;
			public bool? expandW, expandH;
		}

		static readonly List<Group> s_Stack = new List<Group>();
		static Rect s_LastRect;
		static int s_ScrollOrdinal;
		static Dictionary<int, Vector2> s_ScrollContent = new Dictionary<int, Vector2>(), s_ScrollContentNext = new Dictionary<int, Vector2>();
		static readonly RectOffset s_NoMargin = new RectOffset();

		internal static void Internal_Begin()
		{
			s_Stack.Clear();
			s_Stack.Add(new Group { kind = Kind.Top, availW = Screen.width, availH = Screen.height });
		}
		internal static void Internal_EndFrame()
		{
			s_ScrollContent = s_ScrollContentNext;
			s_ScrollContentNext = new Dictionary<int, Vector2>();
			s_ScrollOrdinal = 0;
		}

		static Group Current { get { if (s_Stack.Count == 0) Internal_Begin(); return s_Stack[s_Stack.Count - 1]; } }

		internal static Opts Parse(GUILayoutOption[] options)
		{
			Opts o = new Opts();
			if (options == null) return o;
			foreach (GUILayoutOption op in options)
			{
				if (op == null) continue;
				switch (op.type)
				{
					case GUILayoutOption.Type.fixedWidth: o.width = op.value; break;
					case GUILayoutOption.Type.fixedHeight: o.height = op.value; break;
					case GUILayoutOption.Type.minWidth: o.minW = op.value; break;
					case GUILayoutOption.Type.maxWidth: o.maxW = op.value; break;
					case GUILayoutOption.Type.minHeight: o.minH = op.value; break;
					case GUILayoutOption.Type.maxHeight: o.maxH = op.value; break;
					case GUILayoutOption.Type.stretchWidth: o.expandW = op.value != 0f; break;
					case GUILayoutOption.Type.stretchHeight: o.expandH = op.value != 0f; break;
				}
			}
			return o;
		}
		static float Limit(float v, float? min, float? max)
		{
			if (max.HasValue) v = Mathf.Min(v, max.Value);
			if (min.HasValue) v = Mathf.Max(v, min.Value);
			return v;
		}

		// Places a control of content size (w, h) in the current group.
		static Rect Place(float w, float h, GUIStyle style, GUILayoutOption[] options, GUIContent wrapContent, bool canStretch)
		{
			GUIUtility.CheckOnGUI();
			Group g = Current;
			RectOffset m = style.margin ?? s_NoMargin;
			Opts o = Parse(options);
			bool stretchW = canStretch && (o.expandW ?? (style.stretchWidth && style.fixedWidth == 0f));
			if (o.width.HasValue) w = o.width.Value;
			else if (stretchW && !g.horizontal)
			{
				float free = g.FreeW(m);
				w = wrapContent != null && style.wordWrap ? free : Mathf.Max(w, free);
			}
			w = Limit(w, o.minW, o.maxW);
			if (o.height.HasValue) h = o.height.Value;
			else if (wrapContent != null && style.wordWrap) h = style.CalcHeight(wrapContent, w);
			h = Limit(h, o.minH, o.maxH);
			Vector2 p = g.Next(m);
			g.Advance(w, h, m);
			return s_LastRect = new Rect(p.x, p.y, w, h);
		}

		// ---- GetRect ----
		public static Rect GetRect(GUIContent content, GUIStyle style) { return GetRect(content, style, null); }
		public static Rect GetRect(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			style = style ?? GUIStyle.none;
			Vector2 size = style.CalcSize(content);
			return Place(size.x, size.y, style, options, content, true);
		}
		public static Rect GetRect(float width, float height) { return Place(width, height, GUIStyle.none, null, null, false); }
		public static Rect GetRect(float width, float height, GUIStyle style) { return Place(width, height, style ?? GUIStyle.none, null, null, false); }
		public static Rect GetRect(float width, float height, params GUILayoutOption[] options) { return Place(width, height, GUIStyle.none, options, null, false); }
		public static Rect GetRect(float width, float height, GUIStyle style, params GUILayoutOption[] options) { return Place(width, height, style ?? GUIStyle.none, options, null, false); }
		public static Rect GetRect(float minWidth, float maxWidth, float minHeight, float maxHeight) { return GetRect(minWidth, maxWidth, minHeight, maxHeight, GUIStyle.none, null); }
		public static Rect GetRect(float minWidth, float maxWidth, float minHeight, float maxHeight, GUIStyle style) { return GetRect(minWidth, maxWidth, minHeight, maxHeight, style, null); }
		public static Rect GetRect(float minWidth, float maxWidth, float minHeight, float maxHeight, params GUILayoutOption[] options) { return GetRect(minWidth, maxWidth, minHeight, maxHeight, GUIStyle.none, options); }
		public static Rect GetRect(float minWidth, float maxWidth, float minHeight, float maxHeight, GUIStyle style, params GUILayoutOption[] options)
		{
			style = style ?? GUIStyle.none;
			Group g = s_Stack.Count > 0 ? Current : null;
			float w = g != null && !g.horizontal ? Mathf.Clamp(g.FreeW(style.margin ?? s_NoMargin), minWidth, maxWidth) : minWidth;
			return Place(w, minHeight, style, options, null, false);
		}
		public static Rect GetLastRect() { GUIUtility.CheckOnGUI(); return s_LastRect; }
		public static Rect GetAspectRect(float aspect) { return GetAspectRect(aspect, GUIStyle.none, null); }
		public static Rect GetAspectRect(float aspect, params GUILayoutOption[] options) { return GetAspectRect(aspect, GUIStyle.none, options); }
		public static Rect GetAspectRect(float aspect, GUIStyle style, params GUILayoutOption[] options)
		{
			style = style ?? GUIStyle.none;
			Group g = Current;
			float w = g.horizontal ? 100f : g.FreeW(style.margin ?? s_NoMargin);
			return Place(w, aspect != 0f ? w / aspect : w, style, options, null, false);
		}

		// ---- groups ----
		internal static void BeginGroup(Kind kind, bool horizontal, GUIContent content, GUIStyle style, GUILayoutOption[] options)
		{
			GUIUtility.CheckOnGUI();
			style = style ?? GUIStyle.none;
			Group parent = Current;
			RectOffset m = style.margin ?? s_NoMargin, pad = style.padding ?? s_NoMargin;
			Opts o = Parse(options);
			Vector2 p = parent.Next(m);
			Group g = new Group
			{
				kind = kind, horizontal = horizontal, style = style, opts = o,
				x = p.x + pad.left, y = p.y + pad.top,
				availW = Mathf.Max(0f, (o.width ?? parent.FreeW(m)) - pad.horizontal),
				availH = Mathf.Max(0f, (o.height ?? parent.FreeH(m)) - pad.vertical),
			};
			if (content != null && !string.IsNullOrEmpty(content.text)) GUI.Record("Box", content.text);
			s_Stack.Add(g);
		}
		internal static void EndGroup(bool horizontal, string caller)
		{
			GUIUtility.CheckOnGUI();
			Group g = s_Stack.Count > 1 ? Current : null;
			if (g == null || g.kind != Kind.Group || g.horizontal != horizontal)
			{
				Debug.LogError(caller + ": BeginLayoutGroup must be called first.");
				return;
			}
			s_Stack.RemoveAt(s_Stack.Count - 1);
			Group parent = Current;
			RectOffset m = g.style.margin ?? s_NoMargin, pad = g.style.padding ?? s_NoMargin;
			Vector2 used = g.Used;
			bool stretchW = g.opts.expandW ?? g.style.stretchWidth;
			float w = g.opts.width ?? (stretchW && !parent.horizontal ? Mathf.Max(used.x + pad.horizontal, parent.FreeW(m)) : used.x + pad.horizontal);
			float h = g.opts.height ?? used.y + pad.vertical;
			w = Limit(w, g.opts.minW, g.opts.maxW);
			h = Limit(h, g.opts.minH, g.opts.maxH);
			Vector2 p = parent.Next(m);
			parent.Advance(w, h, m);
			s_LastRect = new Rect(p.x, p.y, w, h);
		}

		internal static void BeginArea(Rect screenRect, GUIContent content, GUIStyle style)
		{
			style = style ?? GUIStyle.none;
			GUI.BeginGroup(screenRect, content, style);
			RectOffset pad = style.padding ?? s_NoMargin;
			s_Stack.Add(new Group { kind = Kind.Area, style = style, x = pad.left, y = pad.top, availW = Mathf.Max(0f, screenRect.width - pad.horizontal), availH = Mathf.Max(0f, screenRect.height - pad.vertical) });
		}
		internal static void EndArea()
		{
			GUIUtility.CheckOnGUI();
			Group g = s_Stack.Count > 1 ? Current : null;
			if (g == null || g.kind != Kind.Area) { Debug.LogError("GUILayout: Mismatched LayoutGroup.EndArea"); return; }
			s_Stack.RemoveAt(s_Stack.Count - 1);
			GUI.EndGroup();
		}

		internal static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar, GUIStyle background, GUILayoutOption[] options)
		{
			GUIUtility.CheckOnGUI();
			background = background ?? GUI.skin.scrollView;
			horizontalScrollbar = horizontalScrollbar ?? GUI.skin.horizontalScrollbar;
			verticalScrollbar = verticalScrollbar ?? GUI.skin.verticalScrollbar;
			Group parent = Current;
			RectOffset m = background.margin ?? s_NoMargin, pad = background.padding ?? s_NoMargin;
			Opts o = Parse(options);
			Vector2 p = parent.Next(m);
			float w = o.width ?? parent.FreeW(m), h = o.height ?? parent.FreeH(m);
			if (float.IsInfinity(h)) h = 100f;
			Rect r = new Rect(p.x, p.y, Limit(w, o.minW, o.maxW), Limit(h, o.minH, o.maxH));
			int ordinal = s_ScrollOrdinal++;
			Vector2 content;
			if (s_ScrollContent.TryGetValue(ordinal, out content))
				scrollPosition = GUI.BeginScrollView(r, scrollPosition, new Rect(0f, 0f, content.x, content.y), alwaysShowHorizontal, alwaysShowVertical, horizontalScrollbar, verticalScrollbar, background);
			else
			{
				// First frame: the content size is not known yet, so nothing is clamped but below zero.
				scrollPosition = new Vector2(Mathf.Max(0f, scrollPosition.x), Mathf.Max(0f, scrollPosition.y));
				GUIClip.Push(GUIClip.Kind.ScrollView, r.position - scrollPosition);
			}
			float vBar = alwaysShowVertical || content.y > r.height ? (verticalScrollbar.fixedWidth > 0f ? verticalScrollbar.fixedWidth : 15f) : 0f;
			s_Stack.Add(new Group { kind = Kind.Scroll, style = background, opts = o, rect = r, ordinal = ordinal, x = pad.left, y = pad.top, availW = Mathf.Max(0f, r.width - vBar - pad.horizontal), availH = float.PositiveInfinity });
			return scrollPosition;
		}
		internal static void EndScrollView()
		{
			GUIUtility.CheckOnGUI();
			Group g = s_Stack.Count > 1 ? Current : null;
			if (g == null || g.kind != Kind.Scroll) { Debug.LogError("GUILayout: Mismatched LayoutGroup.EndScrollView"); return; }
			s_Stack.RemoveAt(s_Stack.Count - 1);
			RectOffset pad = g.style.padding ?? s_NoMargin;
			Vector2 used = g.Used;
			s_ScrollContentNext[g.ordinal] = new Vector2(used.x + pad.horizontal, used.y + pad.vertical);
			GUI.EndScrollView();
			Group parent = Current;
			parent.Advance(g.rect.width, g.rect.height, g.style.margin ?? s_NoMargin);
			s_LastRect = g.rect;
		}

		internal static void Internal_BeginWindow(Rect clientRect, GUIStyle style, GUILayoutOption[] options)
		{
			RectOffset pad = style.padding ?? s_NoMargin;
			Opts o = Parse(options);
			float w = o.width ?? clientRect.width, h = o.height ?? clientRect.height;
			s_Stack.Add(new Group { kind = Kind.Window, style = style, opts = o, x = pad.left, y = pad.top, availW = Mathf.Max(0f, w - pad.horizontal), availH = Mathf.Max(0f, h - pad.vertical) });
		}
		// The size the window's content needs, with the window's padding.
		internal static Vector2 Internal_EndWindow()
		{
			while (s_Stack.Count > 1 && Current.kind != Kind.Window) s_Stack.RemoveAt(s_Stack.Count - 1);
			if (s_Stack.Count <= 1) return Vector2.zero;
			Group g = Current;
			s_Stack.RemoveAt(s_Stack.Count - 1);
			RectOffset pad = g.style.padding ?? s_NoMargin;
			Vector2 used = g.Used;
			float w = Limit(g.opts.width ?? used.x + pad.horizontal, g.opts.minW, g.opts.maxW);
			float h = Limit(g.opts.height ?? used.y + pad.vertical, g.opts.minH, g.opts.maxH);
			return new Vector2(w, h);
		}

		internal static void Space(float pixels)
		{
			GUIUtility.CheckOnGUI();
			Current.cursor += pixels;
		}
	}

	public static class GUILayout
	{
		static GUIStyle Or(GUIStyle s, GUIStyle d) { return s ?? d; }

		// ---- Label / Box ----
		public static void Label(string text, params GUILayoutOption[] options) { Label(GUIContent.Temp(text), GUI.skin.label, options); }
		public static void Label(Texture image, params GUILayoutOption[] options) { Label(GUIContent.Temp(image), GUI.skin.label, options); }
		public static void Label(GUIContent content, params GUILayoutOption[] options) { Label(content, GUI.skin.label, options); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { Label(GUIContent.Temp(text), style, options); }
		public static void Label(Texture image, GUIStyle style, params GUILayoutOption[] options) { Label(GUIContent.Temp(image), style, options); }
		public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			style = Or(style, GUI.skin.label);
			GUI.Label(GUILayoutUtility.GetRect(content, style, options), content, style);
		}
		public static void Box(string text, params GUILayoutOption[] options) { Box(GUIContent.Temp(text), GUI.skin.box, options); }
		public static void Box(Texture image, params GUILayoutOption[] options) { Box(GUIContent.Temp(image), GUI.skin.box, options); }
		public static void Box(GUIContent content, params GUILayoutOption[] options) { Box(content, GUI.skin.box, options); }
		public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) { Box(GUIContent.Temp(text), style, options); }
		public static void Box(Texture image, GUIStyle style, params GUILayoutOption[] options) { Box(GUIContent.Temp(image), style, options); }
		public static void Box(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			style = Or(style, GUI.skin.box);
			GUI.Box(GUILayoutUtility.GetRect(content, style, options), content, style);
		}

		// ---- buttons ----
		public static bool Button(string text, params GUILayoutOption[] options) { return Button(GUIContent.Temp(text), GUI.skin.button, options); }
		public static bool Button(Texture image, params GUILayoutOption[] options) { return Button(GUIContent.Temp(image), GUI.skin.button, options); }
		public static bool Button(GUIContent content, params GUILayoutOption[] options) { return Button(content, GUI.skin.button, options); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return Button(GUIContent.Temp(text), style, options); }
		public static bool Button(Texture image, GUIStyle style, params GUILayoutOption[] options) { return Button(GUIContent.Temp(image), style, options); }
		public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			style = Or(style, GUI.skin.button);
			return GUI.DoButton(GUILayoutUtility.GetRect(content, style, options), content, style, "Button");
		}
		public static bool RepeatButton(string text, params GUILayoutOption[] options) { return RepeatButton(GUIContent.Temp(text), GUI.skin.button, options); }
		public static bool RepeatButton(Texture image, params GUILayoutOption[] options) { return RepeatButton(GUIContent.Temp(image), GUI.skin.button, options); }
		public static bool RepeatButton(GUIContent content, params GUILayoutOption[] options) { return RepeatButton(content, GUI.skin.button, options); }
		public static bool RepeatButton(string text, GUIStyle style, params GUILayoutOption[] options) { return RepeatButton(GUIContent.Temp(text), style, options); }
		public static bool RepeatButton(Texture image, GUIStyle style, params GUILayoutOption[] options) { return RepeatButton(GUIContent.Temp(image), style, options); }
		public static bool RepeatButton(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			style = Or(style, GUI.skin.button);
			return GUI.DoButton(GUILayoutUtility.GetRect(content, style, options), content, style, "RepeatButton");
		}

		// ---- toggles, toolbars ----
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return Toggle(value, GUIContent.Temp(text), GUI.skin.toggle, options); }
		public static bool Toggle(bool value, Texture image, params GUILayoutOption[] options) { return Toggle(value, GUIContent.Temp(image), GUI.skin.toggle, options); }
		public static bool Toggle(bool value, GUIContent content, params GUILayoutOption[] options) { return Toggle(value, content, GUI.skin.toggle, options); }
		public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) { return Toggle(value, GUIContent.Temp(text), style, options); }
		public static bool Toggle(bool value, Texture image, GUIStyle style, params GUILayoutOption[] options) { return Toggle(value, GUIContent.Temp(image), style, options); }
		public static bool Toggle(bool value, GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			style = Or(style, GUI.skin.toggle);
			return GUI.DoToggle(GUILayoutUtility.GetRect(content, style, options), value, content, style);
		}
		public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options) { return Toolbar(selected, GUI.Contents(texts), GUI.skin.button, options); }
		public static int Toolbar(int selected, Texture[] images, params GUILayoutOption[] options) { return Toolbar(selected, GUI.Contents(images), GUI.skin.button, options); }
		public static int Toolbar(int selected, GUIContent[] contents, params GUILayoutOption[] options) { return Toolbar(selected, contents, GUI.skin.button, options); }
		public static int Toolbar(int selected, string[] texts, GUIStyle style, params GUILayoutOption[] options) { return Toolbar(selected, GUI.Contents(texts), style, options); }
		public static int Toolbar(int selected, Texture[] images, GUIStyle style, params GUILayoutOption[] options) { return Toolbar(selected, GUI.Contents(images), style, options); }
		public static int Toolbar(int selected, GUIContent[] contents, GUIStyle style, params GUILayoutOption[] options)
		{
			style = Or(style, GUI.skin.button);
			Rect r = GUILayoutUtility.GetRect(Widest(contents), style, options);
			return GUI.DoToolbar(r, selected, contents, "Toolbar");
		}
		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options) { return SelectionGrid(selected, GUI.Contents(texts), xCount, GUI.skin.button, options); }
		public static int SelectionGrid(int selected, Texture[] images, int xCount, params GUILayoutOption[] options) { return SelectionGrid(selected, GUI.Contents(images), xCount, GUI.skin.button, options); }
		public static int SelectionGrid(int selected, GUIContent[] contents, int xCount, params GUILayoutOption[] options) { return SelectionGrid(selected, contents, xCount, GUI.skin.button, options); }
		public static int SelectionGrid(int selected, string[] texts, int xCount, GUIStyle style, params GUILayoutOption[] options) { return SelectionGrid(selected, GUI.Contents(texts), xCount, style, options); }
		public static int SelectionGrid(int selected, Texture[] images, int xCount, GUIStyle style, params GUILayoutOption[] options) { return SelectionGrid(selected, GUI.Contents(images), xCount, style, options); }
		public static int SelectionGrid(int selected, GUIContent[] contents, int xCount, GUIStyle style, params GUILayoutOption[] options)
		{
			style = Or(style, GUI.skin.button);
			Rect r = GUILayoutUtility.GetRect(Widest(contents), style, options);
			return GUI.DoToolbar(r, selected, contents, "SelectionGrid");
		}
		static GUIContent Widest(GUIContent[] contents)
		{
			GUIContent best = GUIContent.none;
			if (contents != null) foreach (GUIContent c in contents) if (c != null && (c.text ?? "").Length > (best.text ?? "").Length) best = c;
			return best;
		}

		// ---- text ----
		public static string TextField(string text, params GUILayoutOption[] options) { return TextField(text, -1, GUI.skin.textField, options); }
		public static string TextField(string text, int maxLength, params GUILayoutOption[] options) { return TextField(text, maxLength, GUI.skin.textField, options); }
		public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options) { return TextField(text, -1, style, options); }
		public static string TextField(string text, int maxLength, GUIStyle style, params GUILayoutOption[] options)
		{
			style = Or(style, GUI.skin.textField);
			Rect r = GUILayoutUtility.GetRect(GUIContent.Temp(text), style, options);
			return GUI.DoTextField(r, text, maxLength, style, "TextField");
		}
		public static string TextArea(string text, params GUILayoutOption[] options) { return TextArea(text, -1, GUI.skin.textArea, options); }
		public static string TextArea(string text, int maxLength, params GUILayoutOption[] options) { return TextArea(text, maxLength, GUI.skin.textArea, options); }
		public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] options) { return TextArea(text, -1, style, options); }
		public static string TextArea(string text, int maxLength, GUIStyle style, params GUILayoutOption[] options)
		{
			style = Or(style, GUI.skin.textArea);
			Rect r = GUILayoutUtility.GetRect(GUIContent.Temp(text), style, options);
			return GUI.DoTextField(r, text, maxLength, style, "TextArea");
		}
		public static string PasswordField(string password, char maskChar, params GUILayoutOption[] options) { return PasswordField(password, maskChar, -1, GUI.skin.textField, options); }
		public static string PasswordField(string password, char maskChar, int maxLength, params GUILayoutOption[] options) { return PasswordField(password, maskChar, maxLength, GUI.skin.textField, options); }
		public static string PasswordField(string password, char maskChar, GUIStyle style, params GUILayoutOption[] options) { return PasswordField(password, maskChar, -1, style, options); }
		public static string PasswordField(string password, char maskChar, int maxLength, GUIStyle style, params GUILayoutOption[] options)
		{
			style = Or(style, GUI.skin.textField);
			Rect r = GUILayoutUtility.GetRect(GUIContent.Temp(new string(maskChar, (password ?? "").Length)), style, options);
			return GUI.PasswordField(r, password, maskChar, maxLength, style);
		}

		// ---- sliders ----
		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) { return HorizontalSlider(value, leftValue, rightValue, GUI.skin.horizontalSlider, GUI.skin.horizontalSliderThumb, options); }
		public static float HorizontalSlider(float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb, params GUILayoutOption[] options)
		{
			slider = Or(slider, GUI.skin.horizontalSlider);
			Rect r = GUILayoutUtility.GetRect(GUIContent.Temp("mmmm"), slider, options);
			return GUI.DoSlider(r, value, 0f, leftValue, rightValue, "Slider");
		}
		public static float VerticalSlider(float value, float topValue, float bottomValue, params GUILayoutOption[] options) { return VerticalSlider(value, topValue, bottomValue, GUI.skin.verticalSlider, GUI.skin.verticalSliderThumb, options); }
		public static float VerticalSlider(float value, float topValue, float bottomValue, GUIStyle slider, GUIStyle thumb, params GUILayoutOption[] options)
		{
			slider = Or(slider, GUI.skin.verticalSlider);
			Rect r = GUILayoutUtility.GetRect(GUIContent.Temp("\n\n\n"), slider, options);
			return GUI.DoSlider(r, value, 0f, topValue, bottomValue, "Slider");
		}
		public static float HorizontalScrollbar(float value, float size, float leftValue, float rightValue, params GUILayoutOption[] options) { return HorizontalScrollbar(value, size, leftValue, rightValue, GUI.skin.horizontalScrollbar, options); }
		public static float HorizontalScrollbar(float value, float size, float leftValue, float rightValue, GUIStyle style, params GUILayoutOption[] options)
		{
			style = Or(style, GUI.skin.horizontalScrollbar);
			return GUI.DoSlider(GUILayoutUtility.GetRect(GUIContent.Temp("mmmm"), style, options), value, size, leftValue, rightValue, "Scrollbar");
		}
		public static float VerticalScrollbar(float value, float size, float topValue, float bottomValue, params GUILayoutOption[] options) { return VerticalScrollbar(value, size, topValue, bottomValue, GUI.skin.verticalScrollbar, options); }
		public static float VerticalScrollbar(float value, float size, float topValue, float bottomValue, GUIStyle style, params GUILayoutOption[] options)
		{
			style = Or(style, GUI.skin.verticalScrollbar);
			return GUI.DoSlider(GUILayoutUtility.GetRect(GUIContent.Temp("\n\n\n"), style, options), value, size, topValue, bottomValue, "Scrollbar");
		}

		// ---- spacing ----
		public static void Space(float pixels) { GUILayoutUtility.Space(pixels); }
		public static void FlexibleSpace() { GUIUtility.CheckOnGUI(); }

		// ---- groups ----
		public static void BeginHorizontal(params GUILayoutOption[] options) { GUILayoutUtility.BeginGroup(GUILayoutUtility.Kind.Group, true, GUIContent.none, GUIStyle.none, options); }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { GUILayoutUtility.BeginGroup(GUILayoutUtility.Kind.Group, true, GUIContent.none, style, options); }
		public static void BeginHorizontal(string text, GUIStyle style, params GUILayoutOption[] options) { GUILayoutUtility.BeginGroup(GUILayoutUtility.Kind.Group, true, GUIContent.Temp(text), style, options); }
		public static void BeginHorizontal(Texture image, GUIStyle style, params GUILayoutOption[] options) { GUILayoutUtility.BeginGroup(GUILayoutUtility.Kind.Group, true, GUIContent.Temp(image), style, options); }
		public static void BeginHorizontal(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { GUILayoutUtility.BeginGroup(GUILayoutUtility.Kind.Group, true, content, style, options); }
		public static void EndHorizontal() { GUILayoutUtility.EndGroup(true, "EndHorizontal"); }
		public static void BeginVertical(params GUILayoutOption[] options) { GUILayoutUtility.BeginGroup(GUILayoutUtility.Kind.Group, false, GUIContent.none, GUIStyle.none, options); }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { GUILayoutUtility.BeginGroup(GUILayoutUtility.Kind.Group, false, GUIContent.none, style, options); }
		public static void BeginVertical(string text, GUIStyle style, params GUILayoutOption[] options) { GUILayoutUtility.BeginGroup(GUILayoutUtility.Kind.Group, false, GUIContent.Temp(text), style, options); }
		public static void BeginVertical(Texture image, GUIStyle style, params GUILayoutOption[] options) { GUILayoutUtility.BeginGroup(GUILayoutUtility.Kind.Group, false, GUIContent.Temp(image), style, options); }
		public static void BeginVertical(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { GUILayoutUtility.BeginGroup(GUILayoutUtility.Kind.Group, false, content, style, options); }
		public static void EndVertical() { GUILayoutUtility.EndGroup(false, "EndVertical"); }

		public static void BeginArea(Rect screenRect) { GUILayoutUtility.BeginArea(screenRect, GUIContent.none, GUIStyle.none); }
		public static void BeginArea(Rect screenRect, string text) { GUILayoutUtility.BeginArea(screenRect, GUIContent.Temp(text), GUIStyle.none); }
		public static void BeginArea(Rect screenRect, Texture image) { GUILayoutUtility.BeginArea(screenRect, GUIContent.Temp(image), GUIStyle.none); }
		public static void BeginArea(Rect screenRect, GUIContent content) { GUILayoutUtility.BeginArea(screenRect, content, GUIStyle.none); }
		public static void BeginArea(Rect screenRect, GUIStyle style) { GUILayoutUtility.BeginArea(screenRect, GUIContent.none, style); }
		public static void BeginArea(Rect screenRect, string text, GUIStyle style) { GUILayoutUtility.BeginArea(screenRect, GUIContent.Temp(text), style); }
		public static void BeginArea(Rect screenRect, Texture image, GUIStyle style) { GUILayoutUtility.BeginArea(screenRect, GUIContent.Temp(image), style); }
		public static void BeginArea(Rect screenRect, GUIContent content, GUIStyle style) { GUILayoutUtility.BeginArea(screenRect, content, style); }
		public static void EndArea() { GUILayoutUtility.EndArea(); }

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return GUILayoutUtility.BeginScrollView(scrollPosition, false, false, null, null, null, options); }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options) { return GUILayoutUtility.BeginScrollView(scrollPosition, alwaysShowHorizontal, alwaysShowVertical, null, null, null, options); }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar, params GUILayoutOption[] options) { return GUILayoutUtility.BeginScrollView(scrollPosition, false, false, horizontalScrollbar, verticalScrollbar, null, options); }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style) { return GUILayoutUtility.BeginScrollView(scrollPosition, false, false, null, null, style, null); }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style, params GUILayoutOption[] options) { return GUILayoutUtility.BeginScrollView(scrollPosition, false, false, null, null, style, options); }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar, params GUILayoutOption[] options) { return GUILayoutUtility.BeginScrollView(scrollPosition, alwaysShowHorizontal, alwaysShowVertical, horizontalScrollbar, verticalScrollbar, null, options); }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar, GUIStyle background, params GUILayoutOption[] options) { return GUILayoutUtility.BeginScrollView(scrollPosition, alwaysShowHorizontal, alwaysShowVertical, horizontalScrollbar, verticalScrollbar, background, options); }
		public static void EndScrollView() { GUILayoutUtility.EndScrollView(); }

		// ---- windows (sized to their content, the given rect being the least) ----
		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options) { return GUI.DoWindow(id, screenRect, func, GUIContent.Temp(text), GUI.skin.window, false, options ?? new GUILayoutOption[0]); }
		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, Texture image, params GUILayoutOption[] options) { return GUI.DoWindow(id, screenRect, func, GUIContent.Temp(image), GUI.skin.window, false, options ?? new GUILayoutOption[0]); }
		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, GUIContent content, params GUILayoutOption[] options) { return GUI.DoWindow(id, screenRect, func, content, GUI.skin.window, false, options ?? new GUILayoutOption[0]); }
		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.DoWindow(id, screenRect, func, GUIContent.Temp(text), Or(style, GUI.skin.window), false, options ?? new GUILayoutOption[0]); }
		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, Texture image, GUIStyle style, params GUILayoutOption[] options) { return GUI.DoWindow(id, screenRect, func, GUIContent.Temp(image), Or(style, GUI.skin.window), false, options ?? new GUILayoutOption[0]); }
		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, GUIContent content, GUIStyle style, params GUILayoutOption[] options) { return GUI.DoWindow(id, screenRect, func, content, Or(style, GUI.skin.window), false, options ?? new GUILayoutOption[0]); }

		// ---- options ----
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(GUILayoutOption.Type.fixedWidth, width); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(GUILayoutOption.Type.fixedHeight, height); }
		public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption(GUILayoutOption.Type.minWidth, minWidth); }
		public static GUILayoutOption MaxWidth(float maxWidth) { return new GUILayoutOption(GUILayoutOption.Type.maxWidth, maxWidth); }
		public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption(GUILayoutOption.Type.minHeight, minHeight); }
		public static GUILayoutOption MaxHeight(float maxHeight) { return new GUILayoutOption(GUILayoutOption.Type.maxHeight, maxHeight); }
		public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(GUILayoutOption.Type.stretchWidth, expand ? 1f : 0f); }
		public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption(GUILayoutOption.Type.stretchHeight, expand ? 1f : 0f); }
	}
}
