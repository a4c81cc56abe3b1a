// Engine stand-in: uGUI Selectable, Button, Toggle, ToggleGroup and Slider, with Unity's rules for interactable
// (CanvasGroups included), the toggle group and value changes. They react to HostPointer's pointer events.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, ISelectHandler, IDeselectHandler
	{
		[SerializeField] bool m_Interactable = true;
		/// <summary>
		/// Only looked up in Awake. Unlike Unity's Selectable, this stub runs no colour tint,
		/// sprite swap or animation transition on it when the state changes, and it has no
		/// navigation settings.
		/// </summary>
		[SerializeField] Graphic m_TargetGraphic;

		static readonly List<Selectable> s_List = new List<Selectable>();

		protected bool isPointerInside { get; set; }
		protected bool isPointerDown { get; set; }
		protected bool hasSelection { get; set; }

		public bool interactable
		{
			get { return m_Interactable; }
			set
			{
				if (m_Interactable == value) return;
				m_Interactable = value;
				EventSystem es = EventSystem.current;
				if (!m_Interactable && es != null && es.currentSelectedGameObject == gameObject) es.SetSelectedGameObject(null);
			}
		}

		// Interactable and no enabled CanvasGroup above (up to one that ignores its parents) forbids it.
		public virtual bool IsInteractable() { return m_Interactable && GroupsAllowInteraction(); }
		bool GroupsAllowInteraction()
		{
			if (transform == null) return true;
			for (Transform t = transform; t != null; t = t.parent)
			{
				bool stop = false;
				foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
				{
					if (!g.enabled) continue;
					if (!g.interactable) return false;
					if (g.ignoreParentGroups) stop = true;
				}
				if (stop) break;
			}
			return true;
		}

		protected override void Awake() { if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>(); }
		protected override void OnEnable() { if (!s_List.Contains(this)) s_List.Add(this); isPointerDown = false; }
		protected override void OnDisable()
		{
			s_List.Remove(this);
			isPointerInside = isPointerDown = hasSelection = false;
		}

		public virtual void Select()
		{
			EventSystem es = EventSystem.current;
			if (es == null || es.alreadySelecting) return;
			es.SetSelectedGameObject(gameObject);
		}

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left) return;
			if (IsInteractable() && EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject, eventData);
			isPointerDown = true;
		}
		public virtual void OnPointerUp(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) isPointerDown = false; }
		public virtual void OnSelect(BaseEventData eventData) { hasSelection = true; }
		public virtual void OnDeselect(BaseEventData eventData) { hasSelection = false; }
	}

	/// <summary>
	/// Here only a left click presses it. Unity's Button also presses on a submit event, which this
	/// stub does not handle.
	/// </summary>
	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

		void Press()
		{
			if (!IsActive() || !IsInteractable()) return;
			m_OnClick.Invoke();
		}
		public virtual void OnPointerClick(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) Press(); }
	}

	/// <summary>
	/// As with Button, a left click flips it, but unlike in Unity's Toggle, a submit event does
	/// nothing here.
	/// </summary>
	public class Toggle : Selectable, IPointerClickHandler
	{
		public enum ToggleTransition { None = 0, Fade = 1 }
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }

		public ToggleTransition toggleTransition = ToggleTransition.Fade;
		public Graphic graphic;
		[SerializeField] ToggleGroup m_Group;
		public ToggleEvent onValueChanged = new ToggleEvent();
		[SerializeField] bool m_IsOn;

		public ToggleGroup group
		{
			get { return m_Group; }
			set { SetToggleGroup(value, true); PlayEffect(true); }
		}

		public bool isOn { get { return m_IsOn; } set { Set(value, true); } }
		public void SetIsOnWithoutNotify(bool value) { Set(value, false); }

		protected override void OnEnable() { base.OnEnable(); SetToggleGroup(m_Group, false); PlayEffect(true); }
		protected override void OnDisable() { SetToggleGroup(null, false); base.OnDisable(); }
		protected override void Start() { PlayEffect(true); }

		void SetToggleGroup(ToggleGroup newGroup, bool setMemberValue)
		{
			if (m_Group != null) m_Group.UnregisterToggle(this);
			if (setMemberValue) m_Group = newGroup;
			if (newGroup != null && IsActive()) newGroup.RegisterToggle(this);
			if (newGroup != null && m_IsOn && IsActive()) newGroup.NotifyToggleOn(this);
		}

		// In an active group, switching on turns the others off, and the last one on of a group that forbids
		// switch-off stays on. The event goes out even then, with the value the toggle keeps.
		void Set(bool value, bool sendCallback)
		{
			if (m_IsOn == value) return;
			m_IsOn = value;
			if (m_Group != null && m_Group.isActiveAndEnabled && IsActive())
			{
				if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
				{
					m_IsOn = true;
					m_Group.NotifyToggleOn(this, sendCallback);
				}
			}
			PlayEffect(toggleTransition == ToggleTransition.None);
			if (sendCallback) onValueChanged.Invoke(m_IsOn);
		}

		// The check mark fades in or out (at once here): its canvas renderer's alpha.
		void PlayEffect(bool instant)
		{
			if (graphic == null) return;
			graphic.CrossFadeAlpha(m_IsOn ? 1f : 0f, instant ? 0f : 0.1f, true);
		}

		void InternalToggle()
		{
			if (!IsActive() || !IsInteractable()) return;
			isOn = !isOn;
		}
		public virtual void OnPointerClick(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) InternalToggle(); }
	}

	public class ToggleGroup : UIBehaviour
	{
		[SerializeField] bool m_AllowSwitchOff;
		protected List<Toggle> m_Toggles = new List<Toggle>();

		public bool allowSwitchOff { get { return m_AllowSwitchOff; } set { m_AllowSwitchOff = value; } }

		void ValidateToggleIsInGroup(Toggle toggle)
		{
			if (toggle == null || !m_Toggles.Contains(toggle))
				throw new ArgumentException(string.Format("Toggle {0} is not part of ToggleGroup {1}", toggle, this));
		}

		public void NotifyToggleOn(Toggle toggle) { NotifyToggleOn(toggle, true); }
		public void NotifyToggleOn(Toggle toggle, bool sendCallback)
		{
			ValidateToggleIsInGroup(toggle);
			foreach (Toggle t in m_Toggles.ToArray())
			{
				if (t == toggle) continue;
				if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false);
			}
		}

		public void UnregisterToggle(Toggle toggle) { m_Toggles.Remove(toggle); }
		public void RegisterToggle(Toggle toggle) { if (!m_Toggles.Contains(toggle)) m_Toggles.Add(toggle); }

		public bool AnyTogglesOn() { return m_Toggles.Find(x => x.isOn) != null; }
	}

	/// <summary>
	/// Unlike Unity's Slider, pressing or dragging on it never moves the value, which changes only
	/// through its setters. The fill is also always moved by its anchors, even where Unity would
	/// set a filled Image's fillAmount instead.
	/// </summary>
	public class Slider : Selectable
	{
		/// <summary>
		/// Unlike Unity's enum, this one has no BottomToTop member for 2. A stored 2 still picks
		/// the vertical axis without reversal in UpdateVisuals.
		/// </summary>
		public enum Direction { LeftToRight = 0, RightToLeft = 1, TopToBottom = 3 }
		[Serializable] public class SliderEvent : UnityEvent<float> { }

		[SerializeField] RectTransform m_FillRect;
		[SerializeField] RectTransform m_HandleRect;
		[SerializeField] Direction m_Direction = Direction.LeftToRight;
		[SerializeField] float m_MinValue;
		[SerializeField] float m_MaxValue = 1f;
		[SerializeField] bool m_WholeNumbers;
		[SerializeField] protected float m_Value;
		[SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

		public float minValue { get { return m_MinValue; } set { if (m_MinValue == value) return; m_MinValue = value; Set(m_Value); UpdateVisuals(); } }
		public float maxValue { get { return m_MaxValue; } set { if (m_MaxValue == value) return; m_MaxValue = value; Set(m_Value); UpdateVisuals(); } }
		public bool wholeNumbers { get { return m_WholeNumbers; } set { if (m_WholeNumbers == value) return; m_WholeNumbers = value; Set(m_Value); UpdateVisuals(); } }
		public virtual float value { get { return m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; } set { Set(value); } }
		public float normalizedValue
		{
			get { return Mathf.Approximately(m_MinValue, m_MaxValue) ? 0f : Mathf.InverseLerp(m_MinValue, m_MaxValue, value); }
			set { this.value = Mathf.Lerp(m_MinValue, m_MaxValue, value); }
		}
		public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

		protected override void OnEnable() { base.OnEnable(); Set(m_Value, false); UpdateVisuals(); }

		float ClampValue(float input)
		{
			float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
			return m_WholeNumbers ? Mathf.Round(v) : v;
		}
		void Set(float input) { Set(input, true); }
		protected virtual void Set(float input, bool sendCallback)
		{
			float v = ClampValue(input);
			if (m_Value == v) return;
			m_Value = v;
			UpdateVisuals();
			if (sendCallback) m_OnValueChanged.Invoke(v);
		}

		// The fill's and the handle's anchors follow the normalized value along the direction's axis.
		void UpdateVisuals()
		{
			int axis = m_Direction == Direction.LeftToRight || m_Direction == Direction.RightToLeft ? 0 : 1;
			bool reverse = m_Direction == Direction.RightToLeft || m_Direction == Direction.TopToBottom;
			float n = normalizedValue;
			if (m_FillRect != null)
			{
				Vector2 min = Vector2.zero, max = Vector2.one;
				if (reverse) min[axis] = 1f - n; else max[axis] = n;
				m_FillRect.anchorMin = min;
				m_FillRect.anchorMax = max;
			}
			if (m_HandleRect != null)
			{
				Vector2 min = Vector2.zero, max = Vector2.one;
				min[axis] = max[axis] = reverse ? 1f - n : n;
				m_HandleRect.anchorMin = min;
				m_HandleRect.anchorMax = max;
			}
		}
	}
}
