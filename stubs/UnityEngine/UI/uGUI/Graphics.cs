// Engine stand-in: the uGUI graphics (Graphic, MaskableGraphic, Text, Image, RawImage) and CanvasRenderer.
// Nothing is drawn: they hold what Unity would draw (text, sprite, texture, colour, fill) for the host's screen print.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	// The per-object render state that Graphic.CrossFadeAlpha and Toggle's check mark change.
	public sealed class CanvasRenderer : Component
	{
		Color m_Color = Color.white;
		public void SetAlpha(float alpha) { m_Color.a = alpha; }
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

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public RectTransform rectTransform { get { return transform as RectTransform; } }
		public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>(); } }

		// The nearest active and enabled Canvas above (or on) the object.
		public Canvas canvas
		{
			get
			{
				foreach (Canvas c in GetComponentsInParent<Canvas>(false)) if (c.isActiveAndEnabled) return c;
				return null;
			}
		}

		public virtual Texture mainTexture { get { return Texture2D.whiteTexture; } }

		// The fade ends at once: the target colour or alpha is what the canvas renderer holds.
		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			CanvasRenderer r = canvasRenderer;
			if (r != null) r.SetAlpha(alpha);
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] Font m_Font;
		[SerializeField] int m_FontSize = 14;
		[SerializeField] FontStyle m_FontStyle = FontStyle.Normal;
		[SerializeField] protected string m_Text = "";

		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = string.IsNullOrEmpty(value) ? "" : value; }
		}
		public Font font { get { return m_Font; } set { m_Font = value; } }
		public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
		public FontStyle fontStyle { get { return m_FontStyle; } set { m_FontStyle = value; } }
	}

	public class Image : MaskableGraphic
	{
		[SerializeField] Sprite m_Sprite;
		[NonSerialized] Sprite m_OverrideSprite;
		[SerializeField] bool m_FillCenter = true;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public Sprite overrideSprite { get { return activeSprite; } set { m_OverrideSprite = value; } }
		Sprite activeSprite { get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; } }
		public bool fillCenter { get { return m_FillCenter; } set { m_FillCenter = value; } }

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

		public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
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
