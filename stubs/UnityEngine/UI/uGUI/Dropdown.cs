// Engine stand-in: uGUI Dropdown: options, value (clamped, onValueChanged only when set to another value), the caption
// it shows, and the list that a click opens and an item pick (HostPointer.Choose) closes. The list is not built.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Dropdown : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class OptionData
		{
			[SerializeField] string m_Text;
			[SerializeField] Sprite m_Image;
			public string text { get { return m_Text; } set { m_Text = value; } }
			public Sprite image { get { return m_Image; } set { m_Image = value; } }
			public OptionData() { }
			public OptionData(string text) { m_Text = text; }
		}

		[Serializable]
		public class OptionDataList
		{
			[SerializeField] List<OptionData> m_Options = new List<OptionData>();
			public List<OptionData> options { get { return m_Options; } set { m_Options = value; } }
		}

		[Serializable] public class DropdownEvent : UnityEvent<int> { }

		[SerializeField] RectTransform m_Template;
		[SerializeField] Text m_CaptionText;
		[SerializeField] Image m_CaptionImage;
		[SerializeField] int m_Value;
		[SerializeField] OptionDataList m_Options = new OptionDataList();
		[SerializeField] DropdownEvent m_OnValueChanged = new DropdownEvent();
		bool m_Expanded;

		public List<OptionData> options
		{
			get { if (m_Options == null) m_Options = new OptionDataList(); return m_Options.options; }
			set { m_Options.options = value; RefreshShownValue(); }
		}
		public DropdownEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

		public int value { get { return m_Value; } set { Set(value, true); } }

		void Set(int input, bool sendCallback)
		{
			if (input == m_Value || options.Count == 0) return;
			m_Value = Mathf.Clamp(input, 0, options.Count - 1);
			RefreshShownValue();
			if (sendCallback) m_OnValueChanged.Invoke(m_Value);
		}

		// The caption shows the chosen option's text and image.
		public void RefreshShownValue()
		{
			OptionData data = options.Count > 0 ? options[Mathf.Clamp(m_Value, 0, options.Count - 1)] : null;
			if (m_CaptionText != null) m_CaptionText.text = data != null && data.text != null ? data.text : "";
			if (m_CaptionImage != null)
			{
				m_CaptionImage.sprite = data != null ? data.image : null;
				m_CaptionImage.enabled = m_CaptionImage.sprite != null;
			}
		}

		public void AddOptions(List<string> options)
		{
			foreach (string s in options) this.options.Add(new OptionData(s));
			RefreshShownValue();
		}
		public void ClearOptions()
		{
			options.Clear();
			m_Value = 0;
			RefreshShownValue();
		}

		protected override void Awake()
		{
			base.Awake();
			if (m_CaptionImage != null) m_CaptionImage.enabled = m_CaptionImage.sprite != null;
			if (m_Template != null) m_Template.gameObject.SetActive(false);
		}
		protected override void Start() { RefreshShownValue(); }
		protected override void OnDisable() { m_Expanded = false; base.OnDisable(); }

		public void Show()
		{
			if (!IsActive() || !IsInteractable() || m_Expanded) return;
			m_Expanded = true;
		}
		/// <summary>
		/// Hide clears the flag at once, whereas Unity fades the open list out and destroys it
		/// after a short delay.
		/// </summary>
		public void Hide() { m_Expanded = false; }

		// An item of the open list was clicked.
		internal void Internal_SelectItem(int index)
		{
			value = index;
			Hide();
		}

		public virtual void OnPointerClick(PointerEventData eventData) { Show(); }
	}
}
