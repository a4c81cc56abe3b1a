// Engine stand-in: TextMesh (holds its values; a rough size from the text for Renderer.bounds), Font and the
// text enums (TextAnchor, TextAlignment, FontStyle).
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, MiddleCenter = 4, LowerRight = 8 }
	public enum TextAlignment { Center = 1 }
	public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }

	public sealed class Font : Object
	{
		public Font(string name) { m_Name = name ?? ""; }

		public Material material { get; set; }
		public int fontSize { get; internal set; } = 16;
	}

	[RequireComponent(typeof(MeshRenderer))]
	public sealed class TextMesh : Component
	{
		public string text { get; set; } = "Hello World";
		public Font font { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public float offsetZ { get; set; }
		public TextAlignment alignment { get; set; }
		public TextAnchor anchor { get; set; }
		public float characterSize { get; set; } = 1f;
		public float lineSpacing { get; set; } = 1f;
		public bool richText { get; set; } = true;
		public Color color { get; set; } = Color.white;

		static readonly Regex s_Tags = new Regex("</?(b|i|size|color|material|quad)(=[^>]*)?>", RegexOptions.IgnoreCase);

		// Rough local box: a glyph is about half an em wide, a line 1.15 em high; one em is a tenth of a world unit
		// per font point at character size 1 (fontSize 0 uses the font's size).
		internal Bounds Internal_LocalBounds()
		{
			string t = text ?? "";
			if (richText) t = s_Tags.Replace(t, "");
			string[] lines = t.Replace("\r", "").Split('\n');
			int longest = 0;
			foreach (string l in lines) if (l.Length > longest) longest = l.Length;
			float size = fontSize > 0 ? fontSize : font != null ? font.fontSize : 16;
			float em = size * characterSize * 0.1f;
			float w = longest * em * 0.5f, h = t.Length == 0 ? 0f : lines.Length * em * 1.15f * lineSpacing;
			int col = (int)anchor % 3, row = (int)anchor / 3;
			float x = col == 0 ? w * 0.5f : col == 1 ? 0f : -w * 0.5f;
			float y = row == 0 ? -h * 0.5f : row == 1 ? 0f : h * 0.5f;
			return new Bounds(new Vector3(x, y, offsetZ), new Vector3(w, h, 0f));
		}
	}
}
