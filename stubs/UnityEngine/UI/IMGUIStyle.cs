// Engine stand-in: the immediate-mode GUI's data types: GUIContent, GUIStyle, GUIStyleState, GUISkin (with the
// built-in default skin), GUISettings and the small IMGUI enums. Nothing is drawn; sizes are a rough text metric.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill = 0 }
	public enum ImagePosition { ImageLeft = 0, ImageAbove = 1, ImageOnly = 2, TextOnly = 3 }
	public enum TextClipping { Clip = 1 }
	public enum FocusType { Passive = 2 }

	[Serializable]
	public class GUIContent
	{
		string m_Text = "";
		Texture m_Image;
		string m_Tooltip = "";

		public static readonly GUIContent none = new GUIContent("");

		public GUIContent() { }
		public GUIContent(string text) : this(text, null, "") { }
		public GUIContent(Texture image) : this("", image, "") { }
		public GUIContent(string text, string tooltip) : this(text, null, tooltip) { }
		public GUIContent(string text, Texture image, string tooltip) { this.text = text; this.image = image; this.tooltip = tooltip; }

		public string text { get { return m_Text; } set { m_Text = value; } }
		public Texture image { get { return m_Image; } set { m_Image = value; } }
		public string tooltip { get { return m_Tooltip; } set { m_Tooltip = value; } }

		/// <summary>
		/// Each call returns a new GUIContent, whereas Unity's Temp refills one shared static
		/// instance, so content from an earlier Temp call is not overwritten by a later one in this
		/// stub.
		/// </summary>
		internal static GUIContent Temp(string t) { return new GUIContent(t ?? ""); }
		internal static GUIContent Temp(Texture i) { return new GUIContent(i); }
	}

	[Serializable]
	public class GUIStyleState
	{
		Texture2D m_Background;
		Texture2D[] m_ScaledBackgrounds = new Texture2D[0];
		Color m_TextColor = Color.black;

		public Texture2D background { get { return m_Background; } set { m_Background = value; } }
		public Color textColor { get { return m_TextColor; } set { m_TextColor = value; } }

		internal GUIStyleState Copy()
		{
			return new GUIStyleState { m_Background = m_Background, m_TextColor = m_TextColor, m_ScaledBackgrounds = (Texture2D[])m_ScaledBackgrounds?.Clone() };
		}
	}

	[Serializable]
	public class GUIStyle
	{
		string m_Name = "";
		GUIStyleState m_Normal = new GUIStyleState(), m_Hover = new GUIStyleState(), m_Active = new GUIStyleState(), m_Focused = new GUIStyleState();
		GUIStyleState m_OnNormal = new GUIStyleState(), m_OnHover = new GUIStyleState(), m_OnActive = new GUIStyleState(), m_OnFocused = new GUIStyleState();
		RectOffset m_Border = new RectOffset(), m_Margin = new RectOffset(), m_Padding = new RectOffset(), m_Overflow = new RectOffset();
		Font m_Font;
		int m_FontSize;
		FontStyle m_FontStyle;
		TextAnchor m_Alignment;
		bool m_WordWrap, m_RichText = true, m_StretchWidth = true, m_StretchHeight;
		TextClipping m_Clipping;
		ImagePosition m_ImagePosition;
		Vector2 m_ContentOffset;
		float m_FixedWidth, m_FixedHeight;

		internal const int DefaultFontSize = 12;
		static GUIStyle s_None;

		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			if (other == null) { Debug.LogError("Copied style is null. Using StyleNotFound instead."); other = GUISkin.error; }
			m_Name = other.m_Name;
			m_Normal = other.m_Normal.Copy(); m_Hover = other.m_Hover.Copy(); m_Active = other.m_Active.Copy(); m_Focused = other.m_Focused.Copy();
			m_OnNormal = other.m_OnNormal.Copy(); m_OnHover = other.m_OnHover.Copy(); m_OnActive = other.m_OnActive.Copy(); m_OnFocused = other.m_OnFocused.Copy();
			m_Border = CopyOffset(other.m_Border); m_Margin = CopyOffset(other.m_Margin); m_Padding = CopyOffset(other.m_Padding); m_Overflow = CopyOffset(other.m_Overflow);
			m_Font = other.m_Font; m_FontSize = other.m_FontSize; m_FontStyle = other.m_FontStyle; m_Alignment = other.m_Alignment;
			m_WordWrap = other.m_WordWrap; m_RichText = other.m_RichText; m_StretchWidth = other.m_StretchWidth; m_StretchHeight = other.m_StretchHeight;
			m_Clipping = other.m_Clipping; m_ImagePosition = other.m_ImagePosition; m_ContentOffset = other.m_ContentOffset;
			m_FixedWidth = other.m_FixedWidth; m_FixedHeight = other.m_FixedHeight;
		}
		static RectOffset CopyOffset(RectOffset o) { return o == null ? new RectOffset() : new RectOffset(o.left, o.right, o.top, o.bottom); }

		public static GUIStyle none { get { return s_None ?? (s_None = new GUIStyle()); } }

		// A style by name from the current skin: GUILayoutUtility.GetRect(content, "label").
		public static implicit operator GUIStyle(string str) { return GUI.skin.GetStyle(str); }

		public string name { get { return m_Name; } set { m_Name = value; } }
		public GUIStyleState normal { get { return m_Normal; } set { m_Normal = value; } }
		public GUIStyleState hover { get { return m_Hover; } set { m_Hover = value; } }
		public GUIStyleState active { get { return m_Active; } set { m_Active = value; } }
		public GUIStyleState focused { get { return m_Focused; } set { m_Focused = value; } }
		public GUIStyleState onNormal { get { return m_OnNormal; } set { m_OnNormal = value; } }
		public GUIStyleState onHover { get { return m_OnHover; } set { m_OnHover = value; } }
		public GUIStyleState onActive { get { return m_OnActive; } set { m_OnActive = value; } }
		public GUIStyleState onFocused { get { return m_OnFocused; } set { m_OnFocused = value; } }
		public RectOffset border { get { return m_Border; } set { m_Border = value; } }
		public RectOffset margin { get { return m_Margin; } set { m_Margin = value; } }
		public RectOffset padding { get { return m_Padding; } set { m_Padding = value; } }
		public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
		public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }
		public bool wordWrap { get { return m_WordWrap; } set { m_WordWrap = value; } }
		public TextClipping clipping { get { return m_Clipping; } set { m_Clipping = value; } }
		public Vector2 contentOffset { get { return m_ContentOffset; } set { m_ContentOffset = value; } }
		public float fixedWidth { get { return m_FixedWidth; } set { m_FixedWidth = value; } }
		public float fixedHeight { get { return m_FixedHeight; } set { m_FixedHeight = value; } }
		public bool stretchWidth { get { return m_StretchWidth; } set { m_StretchWidth = value; } }
		public bool stretchHeight { get { return m_StretchHeight; } set { m_StretchHeight = value; } }

		// ---- rough text metric: a character is 0.6 of the font size wide, a line 1.2 of it high ----
		float Size { get { return m_FontSize > 0 ? m_FontSize : DefaultFontSize; } }
		float CharWidth { get { return Size * 0.6f; } }
		public float lineHeight { get { return Mathf.Round(Size * 1.2f); } }

		static readonly Regex s_RichTag = new Regex(@"</?(b|i|size|color|material|quad)(=[^>]*)?>", RegexOptions.IgnoreCase);
		string[] Lines(GUIContent content)
		{
			string t = content == null ? "" : content.text ?? "";
			if (m_RichText) t = s_RichTag.Replace(t, "");
			return t.Split('\n');
		}
		bool HasText(GUIContent c) { return c != null && !string.IsNullOrEmpty(c.text) && m_ImagePosition != ImagePosition.ImageOnly; }
		bool HasImage(GUIContent c) { return c != null && c.image != null && m_ImagePosition != ImagePosition.TextOnly; }

		/// <summary>
		/// A fontSize of 0 is measured here as DefaultFontSize 12, while Unity takes the size from
		/// the font; at 12, the text "Hello" with no padding comes to 5 × 7.2 = 36 wide and
		/// Round(14.4) = 14 high.
		/// </summary>
		public Vector2 CalcSize(GUIContent content)
		{
			float w = 0f, h = 0f;
			if (HasText(content))
			{
				string[] lines = Lines(content);
				int longest = 0;
				foreach (string l in lines) longest = Math.Max(longest, l.Length);
				w = longest * CharWidth;
				h = lines.Length * lineHeight;
			}
			else if (!HasImage(content)) h = lineHeight;
			if (HasImage(content))
			{
				float iw = content.image.width, ih = content.image.height;
				if (m_ImagePosition == ImagePosition.ImageAbove) { w = Mathf.Max(w, iw); h += ih; }
				else { w += iw; h = Mathf.Max(h, ih); }
			}
			w += m_Padding.horizontal; h += m_Padding.vertical;
			if (m_FixedWidth != 0f) w = m_FixedWidth;
			if (m_FixedHeight != 0f) h = m_FixedHeight;
			return new Vector2(Mathf.Ceil(w), Mathf.Ceil(h));
		}

		public float CalcHeight(GUIContent content, float width)
		{
			if (m_FixedHeight != 0f) return m_FixedHeight;
			if (!m_WordWrap || !HasText(content)) return CalcSize(content).y;
			float avail = width - m_Padding.horizontal;
			if (HasImage(content) && m_ImagePosition == ImagePosition.ImageLeft) avail -= content.image.width;
			// Text wraps after a fixed count of characters, not at word boundaries as Unity's real
			// font layout does; with width 100, no padding or image and font size 12, perLine is
			// (int)(100 / 7.2) = 13, so a 30-character line takes 3 lines and the height is 3 × 14
			// = 42.
			int perLine = Math.Max(1, (int)(avail / CharWidth));
			int count = 0;
			foreach (string l in Lines(content)) count += Math.Max(1, (l.Length + perLine - 1) / perLine);
			float h = count * lineHeight;
			if (HasImage(content)) h = m_ImagePosition == ImagePosition.ImageAbove ? h + content.image.height : Mathf.Max(h, content.image.height);
			return Mathf.Ceil(h + m_Padding.vertical);
		}

		public override string ToString() { return "GUIStyle '" + m_Name + "'"; }
	}

	[Serializable]
	public sealed class GUISettings
	{
		public bool doubleClickSelectsWord { get; set; } = true;
		public bool tripleClickSelectsLine { get; set; } = true;
		public Color cursorColor { get; set; } = Color.white;
		public float cursorFlashSpeed { get; set; } = -1f;
		public Color selectionColor { get; set; } = new Color(0.5f, 0.5f, 1f, 1f);
	}

	public sealed class GUISkin : ScriptableObject, IEnumerable
	{
		[SerializeField] GUIStyle m_box, m_button, m_toggle, m_label, m_textField, m_textArea, m_window;
		[SerializeField] GUIStyle m_horizontalSlider, m_horizontalSliderThumb, m_verticalSlider, m_verticalSliderThumb;
		[SerializeField] GUIStyle m_horizontalScrollbar, m_horizontalScrollbarThumb, m_horizontalScrollbarLeftButton, m_horizontalScrollbarRightButton;
		[SerializeField] GUIStyle m_verticalScrollbar, m_verticalScrollbarThumb, m_verticalScrollbarUpButton, m_verticalScrollbarDownButton;
		[SerializeField] GUIStyle m_ScrollView;
		[SerializeField] GUIStyle[] m_CustomStyles = new GUIStyle[0];
		[SerializeField] GUISettings m_Settings = new GUISettings();

		static GUISkin s_Default;
		static GUIStyle s_Error;

		public GUISkin()
		{
			m_box = new GUIStyle(); m_button = new GUIStyle(); m_toggle = new GUIStyle(); m_label = new GUIStyle();
			m_textField = new GUIStyle(); m_textArea = new GUIStyle(); m_window = new GUIStyle();
			m_horizontalSlider = new GUIStyle(); m_horizontalSliderThumb = new GUIStyle(); m_verticalSlider = new GUIStyle(); m_verticalSliderThumb = new GUIStyle();
			m_horizontalScrollbar = new GUIStyle(); m_horizontalScrollbarThumb = new GUIStyle(); m_horizontalScrollbarLeftButton = new GUIStyle(); m_horizontalScrollbarRightButton = new GUIStyle();
			m_verticalScrollbar = new GUIStyle(); m_verticalScrollbarThumb = new GUIStyle(); m_verticalScrollbarUpButton = new GUIStyle(); m_verticalScrollbarDownButton = new GUIStyle();
			m_ScrollView = new GUIStyle();
		}

		public GUIStyle box { get { return m_box; } set { m_box = value; } }
		public GUIStyle button { get { return m_button; } set { m_button = value; } }
		public GUIStyle label { get { return m_label; } set { m_label = value; } }
		public GUIStyle window { get { return m_window; } set { m_window = value; } }
		public GUIStyle horizontalScrollbar { get { return m_horizontalScrollbar; } set { m_horizontalScrollbar = value; } }
		public GUIStyle verticalScrollbar { get { return m_verticalScrollbar; } set { m_verticalScrollbar = value; } }
		public GUIStyle scrollView { get { return m_ScrollView; } set { m_ScrollView = value; } }

		// The style the lookups fall back to, as Unity's "StyleNotFound".
		internal static GUIStyle error { get { return s_Error ?? (s_Error = new GUIStyle { name = "StyleNotFound" }); } }

		IEnumerable<KeyValuePair<string, GUIStyle>> BuiltIn()
		{
			yield return new KeyValuePair<string, GUIStyle>("box", m_box);
			yield return new KeyValuePair<string, GUIStyle>("button", m_button);
			yield return new KeyValuePair<string, GUIStyle>("toggle", m_toggle);
			yield return new KeyValuePair<string, GUIStyle>("label", m_label);
			yield return new KeyValuePair<string, GUIStyle>("textfield", m_textField);
			yield return new KeyValuePair<string, GUIStyle>("textarea", m_textArea);
			yield return new KeyValuePair<string, GUIStyle>("window", m_window);
			yield return new KeyValuePair<string, GUIStyle>("horizontalslider", m_horizontalSlider);
			yield return new KeyValuePair<string, GUIStyle>("horizontalsliderthumb", m_horizontalSliderThumb);
			yield return new KeyValuePair<string, GUIStyle>("verticalslider", m_verticalSlider);
			yield return new KeyValuePair<string, GUIStyle>("verticalsliderthumb", m_verticalSliderThumb);
			yield return new KeyValuePair<string, GUIStyle>("horizontalscrollbar", m_horizontalScrollbar);
			yield return new KeyValuePair<string, GUIStyle>("horizontalscrollbarthumb", m_horizontalScrollbarThumb);
			yield return new KeyValuePair<string, GUIStyle>("horizontalscrollbarleftbutton", m_horizontalScrollbarLeftButton);
			yield return new KeyValuePair<string, GUIStyle>("horizontalscrollbarrightbutton", m_horizontalScrollbarRightButton);
			yield return new KeyValuePair<string, GUIStyle>("verticalscrollbar", m_verticalScrollbar);
			yield return new KeyValuePair<string, GUIStyle>("verticalscrollbarthumb", m_verticalScrollbarThumb);
			yield return new KeyValuePair<string, GUIStyle>("verticalscrollbarupbutton", m_verticalScrollbarUpButton);
			yield return new KeyValuePair<string, GUIStyle>("verticalscrollbardownbutton", m_verticalScrollbarDownButton);
			yield return new KeyValuePair<string, GUIStyle>("scrollview", m_ScrollView);
		}

		public GUIStyle FindStyle(string styleName)
		{
			if (string.IsNullOrEmpty(styleName)) return null;
			foreach (var kv in BuiltIn()) if (string.Equals(kv.Key, styleName, StringComparison.OrdinalIgnoreCase)) return kv.Value;
			if (m_CustomStyles != null)
				foreach (GUIStyle s in m_CustomStyles) if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
			return null;
		}

		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle s = FindStyle(styleName);
			if (s != null) return s;
			Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "' " + (Event.current != null ? Event.current.type.ToString() : "<called outside OnGUI>"));
			return error;
		}

		public IEnumerator GetEnumerator()
		{
			List<GUIStyle> all = new List<GUIStyle>();
			foreach (var kv in BuiltIn()) all.Add(kv.Value);
			if (m_CustomStyles != null) all.AddRange(m_CustomStyles);
			return all.GetEnumerator();
		}

		internal override Object Internal_CloneAsset()
		{
			GUISkin c = (GUISkin)base.Internal_CloneAsset();
			c.m_box = Copy(m_box); c.m_button = Copy(m_button); c.m_toggle = Copy(m_toggle); c.m_label = Copy(m_label);
			c.m_textField = Copy(m_textField); c.m_textArea = Copy(m_textArea); c.m_window = Copy(m_window);
			c.m_horizontalSlider = Copy(m_horizontalSlider); c.m_horizontalSliderThumb = Copy(m_horizontalSliderThumb);
			c.m_verticalSlider = Copy(m_verticalSlider); c.m_verticalSliderThumb = Copy(m_verticalSliderThumb);
			c.m_horizontalScrollbar = Copy(m_horizontalScrollbar); c.m_horizontalScrollbarThumb = Copy(m_horizontalScrollbarThumb);
			c.m_horizontalScrollbarLeftButton = Copy(m_horizontalScrollbarLeftButton); c.m_horizontalScrollbarRightButton = Copy(m_horizontalScrollbarRightButton);
			c.m_verticalScrollbar = Copy(m_verticalScrollbar); c.m_verticalScrollbarThumb = Copy(m_verticalScrollbarThumb);
			c.m_verticalScrollbarUpButton = Copy(m_verticalScrollbarUpButton); c.m_verticalScrollbarDownButton = Copy(m_verticalScrollbarDownButton);
			c.m_ScrollView = Copy(m_ScrollView);
			c.m_CustomStyles = m_CustomStyles == null ? new GUIStyle[0] : Array.ConvertAll(m_CustomStyles, Copy);
			c.m_Settings = new GUISettings { doubleClickSelectsWord = m_Settings.doubleClickSelectsWord, tripleClickSelectsLine = m_Settings.tripleClickSelectsLine, cursorColor = m_Settings.cursorColor, cursorFlashSpeed = m_Settings.cursorFlashSpeed, selectionColor = m_Settings.selectionColor };
			return c;
		}
		static GUIStyle Copy(GUIStyle s) { return s == null ? null : new GUIStyle(s); }

		// The built-in skin that GUI.skin gives when no other is set (Unity's "GameSkin"): light text, Unity's paddings.
		internal static GUISkin Default
		{
			get
			{
				if (s_Default != null) return s_Default;
				// This skin gives its styles no background textures, unlike Unity's built-in skin.
				GUISkin k = new GUISkin();
				k.name = "GameSkin";
				Color text = new Color(0.9f, 0.9f, 0.9f, 1f);
				foreach (var kv in k.BuiltIn())
				{
					kv.Value.name = kv.Key;
					kv.Value.normal.textColor = kv.Value.hover.textColor = kv.Value.active.textColor = kv.Value.focused.textColor = text;
					kv.Value.onNormal.textColor = kv.Value.onHover.textColor = kv.Value.onActive.textColor = kv.Value.onFocused.textColor = text;
				}
				Set(k.m_box, TextAnchor.UpperCenter, new RectOffset(4, 4, 4, 4), new RectOffset(4, 4, 4, 4), new RectOffset(6, 6, 6, 6), true);
				Set(k.m_button, TextAnchor.MiddleCenter, new RectOffset(6, 6, 3, 3), new RectOffset(4, 4, 4, 4), new RectOffset(6, 6, 4, 4), false);
				Set(k.m_toggle, TextAnchor.UpperLeft, new RectOffset(15, 0, 3, 0), new RectOffset(4, 4, 4, 4), new RectOffset(14, 0, 14, 0), false);
				Set(k.m_label, TextAnchor.UpperLeft, new RectOffset(2, 2, 1, 2), new RectOffset(4, 4, 2, 2), new RectOffset(), true);
				Set(k.m_textField, TextAnchor.UpperLeft, new RectOffset(3, 3, 2, 2), new RectOffset(4, 4, 2, 2), new RectOffset(3, 3, 3, 3), false);
				Set(k.m_textArea, TextAnchor.UpperLeft, new RectOffset(3, 3, 2, 2), new RectOffset(4, 4, 2, 2), new RectOffset(3, 3, 3, 3), true);
				Set(k.m_window, TextAnchor.UpperCenter, new RectOffset(8, 8, 18, 8), new RectOffset(0, 0, 0, 0), new RectOffset(8, 8, 18, 8), true);
				k.m_textField.clipping = k.m_textArea.clipping = k.m_button.clipping = TextClipping.Clip;
				k.m_window.contentOffset = new Vector2(0f, -18f);
				k.m_horizontalSlider.fixedHeight = 12f; k.m_horizontalSliderThumb.fixedWidth = 10f; k.m_horizontalSliderThumb.fixedHeight = 12f;
				k.m_verticalSlider.fixedWidth = 12f; k.m_verticalSliderThumb.fixedWidth = 12f; k.m_verticalSliderThumb.fixedHeight = 10f;
				k.m_horizontalScrollbar.fixedHeight = 15f; k.m_horizontalScrollbarThumb.fixedHeight = 13f;
				k.m_verticalScrollbar.fixedWidth = 15f; k.m_verticalScrollbarThumb.fixedWidth = 13f;
				k.m_horizontalSlider.margin = new RectOffset(4, 4, 4, 4); k.m_verticalSlider.margin = new RectOffset(4, 4, 4, 4);
				k.m_horizontalScrollbar.margin = new RectOffset(4, 4, 1, 4); k.m_verticalScrollbar.margin = new RectOffset(1, 4, 4, 4);
				k.m_horizontalSlider.stretchWidth = k.m_horizontalScrollbar.stretchWidth = true;
				k.m_verticalSlider.stretchWidth = k.m_verticalScrollbar.stretchWidth = false;
				k.m_verticalSlider.stretchHeight = k.m_verticalScrollbar.stretchHeight = true;
				k.m_ScrollView.stretchHeight = true;
				return s_Default = k;
			}
		}
		static void Set(GUIStyle s, TextAnchor a, RectOffset padding, RectOffset margin, RectOffset border, bool wordWrap)
		{
			s.alignment = a; s.padding = padding; s.margin = margin; s.border = border; s.wordWrap = wordWrap;
		}
	}
}
