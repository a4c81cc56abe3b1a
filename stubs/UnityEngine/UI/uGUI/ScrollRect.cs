// Engine stand-in: uGUI ScrollRect: content scrolled inside the viewport, the normalized position worked out from
// their rects (content position in the viewport's space), and onValueChanged when the scroll position moves.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// Unlike Unity's ScrollRect, this stub takes no drag or scroll-wheel input and has no inertia,
	/// elasticity, movement limits or scrollbars, so the content moves only when the normalized
	/// position setters or other code shift it. It also has no public onValueChanged property, so
	/// listeners reach the event only through the serialized field.
	/// </summary>
	public class ScrollRect : UIBehaviour
	{
		[Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

		[SerializeField] RectTransform m_Content;
		[SerializeField] RectTransform m_Viewport;
		[SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
		Vector2 m_Velocity;
		Vector2 m_PrevPosition;
		bool m_HasPrev;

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
