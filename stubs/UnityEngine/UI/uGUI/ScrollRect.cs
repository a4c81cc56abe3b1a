// Engine stand-in: uGUI ScrollRect: content scrolled inside the viewport, the normalized position worked out from
// their rects (content position in the viewport's space), velocity, and onValueChanged when the scroll position moves.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour, IScrollHandler
	{
		public enum MovementType { Unrestricted = 0, Elastic = 1, Clamped = 2 }
		public enum ScrollbarVisibility { Permanent = 0, AutoHide = 1, AutoHideAndExpandViewport = 2 }
		[Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

		[SerializeField] RectTransform m_Content;
		[SerializeField] bool m_Horizontal = true;
		[SerializeField] bool m_Vertical = true;
		[SerializeField] MovementType m_MovementType = MovementType.Elastic;
		[SerializeField] float m_Elasticity = 0.1f;
		[SerializeField] bool m_Inertia = true;
		[SerializeField] float m_DecelerationRate = 0.135f;
		[SerializeField] float m_ScrollSensitivity = 1f;
		[SerializeField] RectTransform m_Viewport;
		[SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
		Vector2 m_Velocity;
		Vector2 m_PrevPosition;
		bool m_HasPrev;

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }
		public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
		public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
		public MovementType movementType { get { return m_MovementType; } set { m_MovementType = value; } }
		public float elasticity { get { return m_Elasticity; } set { m_Elasticity = value; } }
		public bool inertia { get { return m_Inertia; } set { m_Inertia = value; } }
		public float decelerationRate { get { return m_DecelerationRate; } set { m_DecelerationRate = value; } }
		public float scrollSensitivity { get { return m_ScrollSensitivity; } set { m_ScrollSensitivity = value; } }
		public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }
		public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
		public void StopMovement() { m_Velocity = Vector2.zero; }

		RectTransform ViewRect { get { return m_Viewport != null ? m_Viewport : transform as RectTransform; } }

		// The view's and the content's rects in the view's local space.
		bool Bounds(out Rect view, out Rect content)
		{
			view = content = default(Rect);
			RectTransform v = ViewRect;
			if (v == null || m_Content == null) return false;
			view = v.rect;
			Rect c = m_Content.rect;
			Vector3 a = v.InverseTransformPoint(m_Content.TransformPoint(new Vector3(c.xMin, c.yMin, 0f)));
			Vector3 b = v.InverseTransformPoint(m_Content.TransformPoint(new Vector3(c.xMax, c.yMax, 0f)));
			content = Rect.MinMaxRect(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y));
			return true;
		}

		float GetNormalized(int axis)
		{
			Rect view, content;
			if (!Bounds(out view, out content)) return 0f;
			float viewMin = axis == 0 ? view.xMin : view.yMin, viewSize = axis == 0 ? view.width : view.height;
			float contentMin = axis == 0 ? content.xMin : content.yMin, contentSize = axis == 0 ? content.width : content.height;
			if (contentSize <= viewSize) return viewMin > contentMin ? 1f : 0f;
			return (viewMin - contentMin) / (contentSize - viewSize);
		}

		void SetNormalized(float value, int axis)
		{
			Rect view, content;
			if (!Bounds(out view, out content)) return;
			float viewMin = axis == 0 ? view.xMin : view.yMin, viewSize = axis == 0 ? view.width : view.height;
			float contentMin = axis == 0 ? content.xMin : content.yMin, contentSize = axis == 0 ? content.width : content.height;
			float hidden = contentSize - viewSize;
			float shift = viewMin - value * hidden - contentMin;
			if (Mathf.Abs(shift) <= 0.01f) return;
			Vector3 p = m_Content.localPosition;
			p[axis] += shift / Mathf.Max(1e-6f, axis == 0 ? LocalToViewScale().x : LocalToViewScale().y);
			m_Content.localPosition = p;
			Vector2 vel = m_Velocity; vel[axis] = 0f; m_Velocity = vel;
		}

		// How much one unit of the content's parent space is in the view's space.
		Vector2 LocalToViewScale()
		{
			RectTransform v = ViewRect;
			Transform parent = m_Content.parent;
			if (parent == null || v == null) return Vector2.one;
			Vector3 o = v.InverseTransformPoint(parent.TransformPoint(Vector3.zero));
			Vector3 x = v.InverseTransformPoint(parent.TransformPoint(Vector3.right)) - o;
			Vector3 y = v.InverseTransformPoint(parent.TransformPoint(Vector3.up)) - o;
			return new Vector2(x.magnitude, y.magnitude);
		}

		public float horizontalNormalizedPosition { get { return GetNormalized(0); } set { SetNormalized(value, 0); } }
		public float verticalNormalizedPosition { get { return GetNormalized(1); } set { SetNormalized(value, 1); } }
		public Vector2 normalizedPosition
		{
			get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
			set { SetNormalized(value.x, 0); SetNormalized(value.y, 1); }
		}

		// The wheel moves the content by scrollSensitivity per notch along the enabled axes.
		public virtual void OnScroll(PointerEventData data)
		{
			if (!IsActive() || m_Content == null) return;
			Vector2 delta = data.scrollDelta;
			delta.y *= -1f;
			if (m_Vertical && !m_Horizontal) { if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y)) delta.y = delta.x; delta.x = 0f; }
			if (m_Horizontal && !m_Vertical) { if (Mathf.Abs(delta.y) > Mathf.Abs(delta.x)) delta.x = delta.y; delta.y = 0f; }
			Vector3 p = m_Content.localPosition;
			p.x += delta.x * m_ScrollSensitivity;
			p.y -= delta.y * m_ScrollSensitivity;
			m_Content.localPosition = p;
		}

		protected override void OnEnable() { m_HasPrev = false; }

		protected virtual void LateUpdate()
		{
			if (m_Content == null) return;
			Vector2 pos = new Vector2(m_Content.localPosition.x, m_Content.localPosition.y);
			if (m_HasPrev && pos != m_PrevPosition) m_OnValueChanged.Invoke(normalizedPosition);
			m_PrevPosition = pos;
			m_HasPrev = true;
		}
	}
}
