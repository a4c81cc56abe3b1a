// Engine stand-in: the automatic layout of the immediate-mode GUI (GUILayout, GUILayoutUtility, GUILayoutOption).
// One pass, as the single Repaint call a frame allows: controls flow down the area, stretching to its width where
// the style says so.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal enum Type { fixedWidth, fixedHeight, minWidth, maxWidth, minHeight, maxHeight, stretchWidth, stretchHeight }
		internal readonly Type type;
		internal readonly float value;
	}

	public static class GUILayoutUtility
	{
		internal enum Kind { Top, Area }

		internal sealed class Group
		{
			public Kind kind;
			public bool horizontal;
			public float x, y, availW;     // content origin (inside padding) and room, in the current GUIClip space
			public float cursor, cross;            // used along the flow and across it

			public Vector2 Next(RectOffset m) { return horizontal ? new Vector2(x + cursor + m.left, y + m.top) : new Vector2(x + m.left, y + cursor + m.top); }
			public float FreeW(RectOffset m) { return Mathf.Max(0f, (horizontal ? availW - cursor : availW) - m.horizontal); }
			public void Advance(float w, float h, RectOffset m)
			{
				if (horizontal) { cursor += w + m.horizontal; cross = Mathf.Max(cross, h + m.vertical); }
				else { cursor += h + m.vertical; cross = Mathf.Max(cross, w + m.horizontal); }
			}
		}

		internal struct Opts
		{
			public float? width, height, minW, maxW, minH, maxH;
			public bool? expandW, expandH;
		}

		static readonly List<Group> s_Stack = new List<Group>();
		static readonly RectOffset s_NoMargin = new RectOffset();

		internal static void Internal_Begin()
		{
			s_Stack.Clear();
			s_Stack.Add(new Group { kind = Kind.Top, availW = Screen.width });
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
			// Width stretches here only in vertical groups, unlike Unity, whose horizontal groups
			// also share their spare width among the controls that stretch.
			bool stretchW = canStretch && (o.expandW ?? (style.stretchWidth && style.fixedWidth == 0f));
			if (o.width.HasValue) w = o.width.Value;
			else if (stretchW && !g.horizontal)
			{
				float free = g.FreeW(m);
				w = wrapContent != null && style.wordWrap ? free : Mathf.Max(w, free);
			}
			w = Limit(w, o.minW, o.maxW);
			// Height comes only from fixedHeight or word-wrapped content, and the parsed expandH
			// is never read, so ExpandHeight has no effect in this stub, unlike Unity, where a
			// stretching control takes the group's spare height.
			if (o.height.HasValue) h = o.height.Value;
			else if (wrapContent != null && style.wordWrap) h = style.CalcHeight(wrapContent, w);
			h = Limit(h, o.minH, o.maxH);
			Vector2 p = g.Next(m);
			g.Advance(w, h, m);
			return new Rect(p.x, p.y, w, h);
		}

		// ---- GetRect ----
		public static Rect GetRect(GUIContent content, GUIStyle style) { return GetRect(content, style, null); }
		public static Rect GetRect(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			style = style ?? GUIStyle.none;
			Vector2 size = style.CalcSize(content);
			return Place(size.x, size.y, style, options, content, true);
		}

		// ---- groups ----

		internal static void BeginArea(Rect screenRect, GUIContent content, GUIStyle style)
		{
			style = style ?? GUIStyle.none;
			GUI.BeginGroup(screenRect, content, style);
			RectOffset pad = style.padding ?? s_NoMargin;
			s_Stack.Add(new Group { kind = Kind.Area, x = pad.left, y = pad.top, availW = Mathf.Max(0f, screenRect.width - pad.horizontal) });
		}
		internal static void EndArea()
		{
			GUIUtility.CheckOnGUI();
			Group g = s_Stack.Count > 1 ? Current : null;
			if (g == null || g.kind != Kind.Area) { Debug.LogError("GUILayout: Mismatched LayoutGroup.EndArea"); return; }
			s_Stack.RemoveAt(s_Stack.Count - 1);
			GUI.EndGroup();
		}
	}

	public static class GUILayout
	{
		// ---- groups ----
		public static void BeginArea(Rect screenRect) { GUILayoutUtility.BeginArea(screenRect, GUIContent.none, GUIStyle.none); }
		public static void EndArea() { GUILayoutUtility.EndArea(); }
	}
}
