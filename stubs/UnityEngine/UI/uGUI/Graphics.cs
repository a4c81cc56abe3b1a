// Engine stand-in: the uGUI graphics (Graphic, MaskableGraphic, Text, Image, RawImage) and CanvasRenderer.
// Nothing is drawn: they hold what Unity would draw (text, sprite, texture, colour, fill) for the host's screen print.
using System;
using System.Text.RegularExpressions;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	// The per-object render state that Graphic.CrossFadeColor/CrossFadeAlpha and Toggle's check mark change.
	public sealed class CanvasRenderer : Component
	{
		Color m_Color = Color.white;
		public bool cull { get; set; }
		public bool hasMoved { get { return false; } }
		public int absoluteDepth { get { return -1; } }
		public void SetColor(Color color) { m_Color = color; }
		public Color GetColor() { return m_Color; }
		public void SetAlpha(float alpha) { m_Color.a = alpha; }
		public float GetAlpha() { return m_Color.a; }
		public void Clear() { }
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	[RequireComponent(typeof(CanvasRenderer))]
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] protected Material m_Material;
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] bool m_RaycastTarget = true;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
		public RectTransform rectTransform { get { return transform as RectTransform; } }
		public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>(); } }
		public int depth { get { return canvasRenderer != null ? canvasRenderer.absoluteDepth : -1; } }

		// The nearest active and enabled Canvas above (or on) the object.
		public Canvas canvas
		{
			get
			{
				foreach (Canvas c in GetComponentsInParent<Canvas>(false)) if (c.isActiveAndEnabled) return c;
				return null;
			}
		}

		public virtual Material defaultMaterial { get { return Canvas.GetDefaultCanvasMaterial(); } }
		public virtual Material material { get { return m_Material != null ? m_Material : defaultMaterial; } set { m_Material = value; } }
		public virtual Material materialForRendering { get { return material; } }
		public virtual Texture mainTexture { get { return Texture2D.whiteTexture; } }

		// The fade ends at once: the target colour or alpha is what the canvas renderer holds.
		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) { CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha, true); }
		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
		{
			CanvasRenderer r = canvasRenderer;
			if (r == null || (!useRGB && !useAlpha)) return;
			Color c = r.GetColor();
			if (useRGB) { c.r = targetColor.r; c.g = targetColor.g; c.b = targetColor.b; }
			if (useAlpha) c.a = targetColor.a;
			r.SetColor(c);
		}
		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			CanvasRenderer r = canvasRenderer;
			if (r != null) r.SetAlpha(alpha);
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
		[SerializeField] bool m_Maskable = true;
		public bool maskable { get { return m_Maskable; } set { m_Maskable = value; } }
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] Font m_Font;
		[SerializeField] int m_FontSize = 14;
		[SerializeField] FontStyle m_FontStyle = FontStyle.Normal;
		[SerializeField] bool m_BestFit;
		[SerializeField] int m_MinSize = 10;
		[SerializeField] int m_MaxSize = 40;
		[SerializeField] TextAnchor m_Alignment = TextAnchor.UpperLeft;
		[SerializeField] bool m_AlignByGeometry;
		[SerializeField] bool m_RichText = true;
		[SerializeField] float m_LineSpacing = 1f;
		[SerializeField] protected string m_Text = "";

		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = string.IsNullOrEmpty(value) ? "" : value; }
		}
		public Font font { get { return m_Font; } set { m_Font = value; } }
		public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
		public FontStyle fontStyle { get { return m_FontStyle; } set { m_FontStyle = value; } }
		public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }
		public bool alignByGeometry { get { return m_AlignByGeometry; } set { m_AlignByGeometry = value; } }
		public bool supportRichText { get { return m_RichText; } set { m_RichText = value; } }
		public bool resizeTextForBestFit { get { return m_BestFit; } set { m_BestFit = value; } }
		public int resizeTextMinSize { get { return m_MinSize; } set { m_MinSize = value; } }
		public int resizeTextMaxSize { get { return m_MaxSize; } set { m_MaxSize = value; } }
		public float lineSpacing { get { return m_LineSpacing; } set { m_LineSpacing = value; } }
		public float pixelsPerUnit { get { Canvas c = canvas; return c != null ? c.scaleFactor : 1f; } }

		static readonly Regex s_Tags = new Regex("</?(b|i|size|color|material|quad)(=[^>]*)?>", RegexOptions.CultureInvariant);
		string Plain { get { return m_RichText ? s_Tags.Replace(m_Text, "") : m_Text; } }

		// Rough metrics: half an em per character (a tenth more when bold), 1.15 em per line.
		public virtual float preferredWidth
		{
			get
			{
				float widest = 0f;
				foreach (string line in Plain.Split('\n')) widest = Mathf.Max(widest, line.Length);
				float em = m_FontStyle == FontStyle.Bold || m_FontStyle == FontStyle.BoldAndItalic ? 0.55f : 0.5f;
				return widest * m_FontSize * em;
			}
		}
		public virtual float preferredHeight
		{
			get
			{
				if (m_Text.Length == 0) return 0f;
				int lines = Plain.Split('\n').Length;
				return m_FontSize * 1.15f * (1f + (lines - 1) * m_LineSpacing);
			}
		}
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }
		public enum FillMethod { Horizontal = 0, Vertical = 1, Radial90 = 2, Radial180 = 3, Radial360 = 4 }
		public enum OriginHorizontal { Left = 0, Right = 1 }
		public enum OriginVertical { Bottom = 0, Top = 1 }
		public enum Origin90 { BottomLeft = 0, TopLeft = 1, TopRight = 2, BottomRight = 3 }
		public enum Origin180 { Bottom = 0, Left = 1, Top = 2, Right = 3 }
		public enum Origin360 { Bottom = 0, Right = 1, Top = 2, Left = 3 }

		[SerializeField] Sprite m_Sprite;
		[NonSerialized] Sprite m_OverrideSprite;
		[SerializeField] Type m_Type = Type.Simple;
		[SerializeField] bool m_PreserveAspect;
		[SerializeField] bool m_FillCenter = true;
		[SerializeField] FillMethod m_FillMethod = FillMethod.Radial360;
		[SerializeField] float m_FillAmount = 1f;
		[SerializeField] bool m_FillClockwise = true;
		[SerializeField] int m_FillOrigin;
		[SerializeField] bool m_UseSpriteMesh;
		float m_AlphaHitTestMinimumThreshold;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public Sprite overrideSprite { get { return activeSprite; } set { m_OverrideSprite = value; } }
		Sprite activeSprite { get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; } }
		public Type type { get { return m_Type; } set { m_Type = value; } }
		public bool preserveAspect { get { return m_PreserveAspect; } set { m_PreserveAspect = value; } }
		public bool fillCenter { get { return m_FillCenter; } set { m_FillCenter = value; } }
		public FillMethod fillMethod { get { return m_FillMethod; } set { if (m_FillMethod != value) { m_FillMethod = value; m_FillOrigin = 0; } } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
		public bool fillClockwise { get { return m_FillClockwise; } set { m_FillClockwise = value; } }
		public int fillOrigin { get { return m_FillOrigin; } set { m_FillOrigin = value; } }
		public bool useSpriteMesh { get { return m_UseSpriteMesh; } set { m_UseSpriteMesh = value; } }
		public float alphaHitTestMinimumThreshold { get { return m_AlphaHitTestMinimumThreshold; } set { m_AlphaHitTestMinimumThreshold = value; } }
		public bool hasBorder { get { return false; } }

		public override Texture mainTexture
		{
			get
			{
				Sprite s = activeSprite;
				if (s != null && s.texture != null) return s.texture;
				if (m_Material != null && m_Material.mainTexture != null) return m_Material.mainTexture;
				return Texture2D.whiteTexture;
			}
		}
	}

	public class RawImage : MaskableGraphic
	{
		[SerializeField] Texture m_Texture;
		[SerializeField] Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

		public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
		public Rect uvRect { get { return m_UVRect; } set { m_UVRect = value; } }
		public override Texture mainTexture
		{
			get
			{
				if (m_Texture != null) return m_Texture;
				if (m_Material != null && m_Material.mainTexture != null) return m_Material.mainTexture;
				return Texture2D.whiteTexture;
			}
		}
	}
}
