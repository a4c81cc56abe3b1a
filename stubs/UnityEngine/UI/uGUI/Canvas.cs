// Engine stand-in: Canvas, CanvasGroup (UnityEngine), CanvasScaler and GraphicRaycaster (UnityEngine.UI).
// A root screen-space canvas covers the screen: its RectTransform is the screen size over the scale factor, centred.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

	public sealed class Canvas : Behaviour
	{
		RenderMode m_RenderMode = RenderMode.ScreenSpaceOverlay;
		Camera m_Camera;
		float m_ScaleFactor = 1f;
		float m_ReferencePixelsPerUnit = 100f;

		public RenderMode renderMode { get { return m_RenderMode; } set { m_RenderMode = value; Internal_UpdateRect(); } }

		// Nested canvases take the root's scale.
		public float scaleFactor
		{
			get { Canvas root = rootCanvas; return root == this || root == null ? m_ScaleFactor : root.scaleFactor; }
			set { if (value <= 0f) return; m_ScaleFactor = value; Internal_UpdateRect(); }
		}
		public float referencePixelsPerUnit { get { return m_ReferencePixelsPerUnit; } set { m_ReferencePixelsPerUnit = value; } }

		public bool isRootCanvas { get { return ParentCanvas() == null; } }
		public Canvas rootCanvas
		{
			get
			{
				Canvas root = this;
				for (Canvas c = ParentCanvas(); c != null; c = c.ParentCanvas()) root = c;
				return root;
			}
		}
		Canvas ParentCanvas()
		{
			if (transform == null) return null;
			for (Transform t = transform.parent; t != null; t = t.parent)
			{
				Canvas c = t.GetComponent<Canvas>();
				if (c != null && c.isActiveAndEnabled) return c;
			}
			return null;
		}
		bool Overlay { get { return m_RenderMode == RenderMode.ScreenSpaceOverlay || m_RenderMode == RenderMode.ScreenSpaceCamera && m_Camera == null; } }

		internal override void Internal_OnEnable() { Internal_UpdateRect(); }

		// What Unity does natively for a root screen-space canvas: it spans the screen, scaled by scaleFactor.
		internal void Internal_UpdateRect()
		{
			RectTransform rt = transform as RectTransform;
			// A ScreenSpaceCamera canvas that has a camera is left untouched here, whereas Unity
			// sizes and places it in front of that camera.
			if (rt == null || !Overlay || !isActiveAndEnabled || !isRootCanvas) return;
			float s = m_ScaleFactor;
			rt.anchorMin = Vector2.zero; rt.anchorMax = Vector2.zero; rt.pivot = new Vector2(0.5f, 0.5f);
			rt.sizeDelta = new Vector2(Screen.width / s, Screen.height / s);
			rt.position = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
			rt.rotation = Quaternion.identity;
			rt.localScale = new Vector3(s, s, s);
		}
	}

	public sealed class CanvasGroup : Behaviour
	{
		bool m_Interactable = true;
		bool m_BlocksRaycasts = true;
		bool m_IgnoreParentGroups;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public bool blocksRaycasts { get { return m_BlocksRaycasts; } set { m_BlocksRaycasts = value; } }
		public bool ignoreParentGroups { get { return m_IgnoreParentGroups; } set { m_IgnoreParentGroups = value; } }
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(Canvas))]
	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode { ConstantPixelSize = 0, ScaleWithScreenSize = 1, ConstantPhysicalSize = 2 }
		public enum ScreenMatchMode { MatchWidthOrHeight = 0, Expand = 1, Shrink = 2 }
		public enum Unit { Centimeters = 0, Millimeters = 1, Inches = 2, Points = 3, Picas = 4 }

		[SerializeField] ScaleMode m_UiScaleMode = ScaleMode.ConstantPixelSize;
		[SerializeField] protected float m_ReferencePixelsPerUnit = 100f;
		[SerializeField] protected float m_ScaleFactor = 1f;
		[SerializeField] protected Vector2 m_ReferenceResolution = new Vector2(800f, 600f);
		[SerializeField] protected ScreenMatchMode m_ScreenMatchMode = ScreenMatchMode.MatchWidthOrHeight;
		[SerializeField] protected float m_MatchWidthOrHeight;
		[SerializeField] protected Unit m_PhysicalUnit = Unit.Points;
		[SerializeField] protected float m_FallbackScreenDPI = 96f;
		[SerializeField] protected float m_DefaultSpriteDPI = 96f;
		[SerializeField] protected float m_DynamicPixelsPerUnit = 1f;
		[NonSerialized] Canvas m_Canvas;

		public Vector2 referenceResolution
		{
			get { return m_ReferenceResolution; }
			set
			{
				const float min = 0.00001f;
				if (value.x > -min && value.x < min) value.x = min * Mathf.Sign(value.x);
				if (value.y > -min && value.y < min) value.y = min * Mathf.Sign(value.y);
				m_ReferenceResolution = value;
				Handle();
			}
		}

		protected override void OnEnable() { m_Canvas = GetComponent<Canvas>(); Handle(); }
		protected override void OnDisable()
		{
			if (m_Canvas == null) return;
			m_Canvas.scaleFactor = 1f;
			m_Canvas.referencePixelsPerUnit = 100f;
		}
		protected virtual void Update() { Handle(); }

		protected virtual void Handle()
		{
			if (!isActiveAndEnabled) return;
			if (m_Canvas == null) m_Canvas = GetComponent<Canvas>();
			if (m_Canvas == null || !m_Canvas.isRootCanvas) return;
			if (m_Canvas.renderMode == RenderMode.WorldSpace) { SetScaleFactor(m_DynamicPixelsPerUnit); SetReferencePixelsPerUnit(m_ReferencePixelsPerUnit); return; }
			switch (m_UiScaleMode)
			{
				case ScaleMode.ConstantPixelSize: SetScaleFactor(m_ScaleFactor); SetReferencePixelsPerUnit(m_ReferencePixelsPerUnit); break;
				case ScaleMode.ScaleWithScreenSize: SetScaleFactor(ScreenSizeScale()); SetReferencePixelsPerUnit(m_ReferencePixelsPerUnit); break;
				case ScaleMode.ConstantPhysicalSize:
					float dpi = Screen.dpi == 0f ? m_FallbackScreenDPI : Screen.dpi;
					float target = 1f;
					switch (m_PhysicalUnit)
					{
						case Unit.Centimeters: target = 2.54f; break;
						case Unit.Millimeters: target = 25.4f; break;
						case Unit.Inches: target = 1f; break;
						case Unit.Points: target = 72f; break;
						case Unit.Picas: target = 6f; break;
					}
					SetScaleFactor(dpi / target);
					SetReferencePixelsPerUnit(m_ReferencePixelsPerUnit * target / m_DefaultSpriteDPI);
					break;
			}
		}

		// Screen over reference resolution: width and height matched on a log scale, or the smaller/larger ratio.
		float ScreenSizeScale()
		{
			float w = Screen.width / m_ReferenceResolution.x, h = Screen.height / m_ReferenceResolution.y;
			switch (m_ScreenMatchMode)
			{
				case ScreenMatchMode.Expand: return Mathf.Min(w, h);
				case ScreenMatchMode.Shrink: return Mathf.Max(w, h);
				default:
					float logW = Mathf.Log(w, 2f), logH = Mathf.Log(h, 2f);
					return Mathf.Pow(2f, Mathf.Lerp(logW, logH, m_MatchWidthOrHeight));
			}
		}

		protected void SetScaleFactor(float scaleFactor)
		{
			if (scaleFactor == m_Canvas.scaleFactor) { m_Canvas.Internal_UpdateRect(); return; }
			m_Canvas.scaleFactor = scaleFactor;
		}
		protected void SetReferencePixelsPerUnit(float referencePixelsPerUnit) { m_Canvas.referencePixelsPerUnit = referencePixelsPerUnit; }
	}

	/// <summary>
	/// This raycaster performs no raycasts, unlike Unity's, which finds the Graphics under the
	/// pointer; HostPointer only reads whether it is active and enabled.
	/// </summary>
	[RequireComponent(typeof(Canvas))]
	public class GraphicRaycaster : BaseRaycaster
	{
	}
}
