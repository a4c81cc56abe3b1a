// Engine stand-in: uGUI InputField: text with its content type's character validation and limit, the label and
// placeholder it drives, focus, onValueChanged per change and onEndEdit when editing ends. Host_Type types a text.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// Unlike Unity's InputField, this stub handles no key presses, drags or submit events and
	/// draws no caret, so its text changes only through the text property and Host_Type.
	/// </summary>
	public class InputField : Selectable, IPointerClickHandler
	{
		/// <summary>
		/// Unity's ContentType also has Custom (9), which leaves the line type, input type and
		/// validation as they were set; this stub has no such value.
		/// </summary>
		public enum ContentType { Standard = 0, Autocorrected = 1, IntegerNumber = 2, DecimalNumber = 3, Alphanumeric = 4, Name = 5, EmailAddress = 6, Password = 7, Pin = 8 }
		public enum InputType { Standard = 0, AutoCorrect = 1, Password = 2 }
		public enum CharacterValidation { None = 0, Integer = 1, Decimal = 2, Alphanumeric = 3, Name = 4, EmailAddress = 5 }
		/// <summary>
		/// Unity also has MultiLineSubmit (1), a multi-line field that Enter submits; this stub has
		/// only these two line types.
		/// </summary>
		public enum LineType { SingleLine = 0, MultiLineNewline = 2 }
		public delegate char OnValidateInput(string text, int charIndex, char addedChar);
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }

		const string kEmailSpecialCharacters = "!#$%&'*+-/=?^_`{|}~";

		[SerializeField] protected Text m_TextComponent;
		[SerializeField] protected Graphic m_Placeholder;
		[SerializeField] ContentType m_ContentType = ContentType.Standard;
		[SerializeField] InputType m_InputType = InputType.Standard;
		[SerializeField] char m_AsteriskChar = '*';
		[SerializeField] LineType m_LineType = LineType.SingleLine;
		[SerializeField] CharacterValidation m_CharacterValidation = CharacterValidation.None;
		[SerializeField] int m_CharacterLimit;
		[SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
		[SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
		OnValidateInput m_OnValidateInput;
		[SerializeField] protected string m_Text = "";
		[SerializeField] bool m_ReadOnly;

		protected int m_CaretPosition;
		protected int m_CaretSelectPosition;
		bool m_AllowInput;
		/// <summary>
		/// Set only to false in this stub, while Unity sets it when Escape is pressed, so here
		/// DeactivateInputField never puts m_OriginalText back.
		/// </summary>
		bool m_WasCanceled;
		string m_OriginalText = "";

		// ---- properties ----
		public string text
		{
			get { return m_Text; }
			set { SetText(value, true); }
		}

		public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; UpdateLabel(); } }
		public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
		public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

		// Setting a content type sets the line type, input type and validation it stands for.
		public ContentType contentType { get { return m_ContentType; } set { m_ContentType = value; EnforceContentType(); } }

		void EnforceContentType()
		{
			switch (m_ContentType)
			{
				case ContentType.Standard: m_InputType = InputType.Standard; m_CharacterValidation = CharacterValidation.None; break;
				case ContentType.Autocorrected: m_InputType = InputType.AutoCorrect; m_CharacterValidation = CharacterValidation.None; break;
				case ContentType.IntegerNumber: m_LineType = LineType.SingleLine; m_InputType = InputType.Standard; m_CharacterValidation = CharacterValidation.Integer; break;
				case ContentType.DecimalNumber: m_LineType = LineType.SingleLine; m_InputType = InputType.Standard; m_CharacterValidation = CharacterValidation.Decimal; break;
				case ContentType.Alphanumeric: m_LineType = LineType.SingleLine; m_InputType = InputType.Standard; m_CharacterValidation = CharacterValidation.Alphanumeric; break;
				case ContentType.Name: m_LineType = LineType.SingleLine; m_InputType = InputType.Standard; m_CharacterValidation = CharacterValidation.Name; break;
				case ContentType.EmailAddress: m_LineType = LineType.SingleLine; m_InputType = InputType.Standard; m_CharacterValidation = CharacterValidation.EmailAddress; break;
				case ContentType.Password: m_LineType = LineType.SingleLine; m_InputType = InputType.Password; m_CharacterValidation = CharacterValidation.None; break;
				case ContentType.Pin: m_LineType = LineType.SingleLine; m_InputType = InputType.Password; m_CharacterValidation = CharacterValidation.Integer; break;
			}
			UpdateLabel();
		}

		// ---- text ----
		// A set text goes through the same validation and limit as typing, character by character.
		void SetText(string value, bool sendCallback)
		{
			if (m_Text == value) return;
			if (value == null) value = "";
			value = value.Replace("\0", string.Empty);
			if (m_LineType == LineType.SingleLine) value = value.Replace("\n", "").Replace("\t", "");
			if (m_OnValidateInput != null || m_CharacterValidation != CharacterValidation.None)
			{
				m_Text = "";
				m_CaretPosition = m_CaretSelectPosition = value.Length;
				int count = m_CharacterLimit > 0 ? Math.Min(m_CharacterLimit, value.Length) : value.Length;
				for (int i = 0; i < count; i++)
				{
					char c = m_OnValidateInput != null ? m_OnValidateInput(m_Text, m_Text.Length, value[i]) : Validate(m_Text, m_Text.Length, value[i]);
					if (c != 0) m_Text += c;
				}
			}
			else m_Text = m_CharacterLimit > 0 && value.Length > m_CharacterLimit ? value.Substring(0, m_CharacterLimit) : value;
			m_CaretPosition = Mathf.Clamp(m_CaretPosition, 0, m_Text.Length);
			m_CaretSelectPosition = Mathf.Clamp(m_CaretSelectPosition, 0, m_Text.Length);
			if (sendCallback) SendOnValueChanged();
			UpdateLabel();
		}

		void SendOnValueChanged() { if (m_OnValueChanged != null) m_OnValueChanged.Invoke(m_Text); }
		void SendOnEndEdit() { if (m_OnEndEdit != null) m_OnEndEdit.Invoke(m_Text); }

		// The label shows the text (asterisks for passwords); the placeholder shows while it is empty.
		protected void UpdateLabel()
		{
			if (m_Placeholder != null) m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
			if (m_TextComponent == null) return;
			// Unity writes only the part of the text that fits the field's rect to the label; this
			// stub writes the whole text.
			m_TextComponent.text = m_InputType == InputType.Password ? new string(m_AsteriskChar, m_Text.Length) : m_Text;
		}

		// The character that typing ch at pos inserts, or 0 when the content type refuses it.
		protected char Validate(string text, int pos, char ch)
		{
			if (m_CharacterValidation == CharacterValidation.None || !enabled) return ch;
			int caret = m_CaretPosition, sel = m_CaretSelectPosition;
			switch (m_CharacterValidation)
			{
				case CharacterValidation.Integer:
				case CharacterValidation.Decimal:
				{
					bool beforeDash = pos == 0 && text.Length > 0 && text[0] == '-';
					bool dashSelected = text.Length > 0 && text[0] == '-' && ((caret == 0 && sel > 0) || (sel == 0 && caret > 0));
					bool selectionAtStart = caret == 0 || sel == 0;
					if (!beforeDash || dashSelected)
					{
						if (ch >= '0' && ch <= '9') return ch;
						if (ch == '-' && (pos == 0 || selectionAtStart)) return ch;
						if (ch == '.' && m_CharacterValidation == CharacterValidation.Decimal && !text.Contains(".")) return ch;
					}
					break;
				}
				case CharacterValidation.Alphanumeric:
					if (ch >= 'A' && ch <= 'Z' || ch >= 'a' && ch <= 'z' || ch >= '0' && ch <= '9') return ch;
					break;
				case CharacterValidation.Name:
					if (char.IsLetter(ch))
					{
						// a word starts upper case; inside a word, after anything but a space or an apostrophe, lower case
						if (char.IsLower(ch) && (pos == 0 || text[pos - 1] == ' ')) return char.ToUpper(ch);
						if (char.IsUpper(ch) && pos > 0 && text[pos - 1] != ' ' && text[pos - 1] != '\'') return char.ToLower(ch);
						return ch;
					}
					if (ch == '\'' && !text.Contains("'") && !NextToSpaceOrApostrophe(text, pos)) return ch;
					if (ch == ' ' && pos != 0 && !NextToSpaceOrApostrophe(text, pos)) return ch;
					break;
				case CharacterValidation.EmailAddress:
					if (ch >= 'A' && ch <= 'Z' || ch >= 'a' && ch <= 'z' || ch >= '0' && ch <= '9') return ch;
					if (ch == '@' && text.IndexOf('@') == -1) return ch;
					if (kEmailSpecialCharacters.IndexOf(ch) != -1) return ch;
					if (ch == '.')
					{
						char last = text.Length > 0 ? text[Mathf.Clamp(pos, 0, text.Length - 1)] : ' ';
						char next = text.Length > 0 ? text[Mathf.Clamp(pos + 1, 0, text.Length - 1)] : '\n';
						if (last != '.' && next != '.') return ch;
					}
					break;
			}
			return (char)0;
		}
		static bool NextToSpaceOrApostrophe(string text, int pos)
		{
			return pos > 0 && (text[pos - 1] == ' ' || text[pos - 1] == '\'') || pos < text.Length && (text[pos] == ' ' || text[pos] == '\'');
		}

		// ---- editing ----
		public void SelectAll() { m_CaretPosition = m_Text.Length; m_CaretSelectPosition = 0; }

		bool HasSelection { get { return m_CaretPosition != m_CaretSelectPosition; } }

		void DeleteSelection()
		{
			if (!HasSelection) return;
			int start = Math.Min(m_CaretPosition, m_CaretSelectPosition), end = Math.Max(m_CaretPosition, m_CaretSelectPosition);
			m_Text = m_Text.Remove(start, end - start);
			m_CaretPosition = m_CaretSelectPosition = start;
		}

		// A typed character: validated where it goes (against the text before the selection is replaced).
		protected virtual void Append(char input)
		{
			if (m_ReadOnly) return;
			int insertAt = Math.Min(m_CaretPosition, m_CaretSelectPosition);
			if (m_OnValidateInput != null) input = m_OnValidateInput(m_Text, insertAt, input);
			else if (m_CharacterValidation != CharacterValidation.None) input = Validate(m_Text, insertAt, input);
			if (input == 0) return;
			DeleteSelection();
			if (m_CharacterLimit > 0 && m_Text.Length >= m_CharacterLimit) return;
			m_Text = m_Text.Insert(m_CaretPosition, input.ToString());
			m_CaretPosition = m_CaretSelectPosition = m_CaretPosition + 1;
			SendOnValueChanged();
			UpdateLabel();
		}

		void Backspace()
		{
			if (m_ReadOnly) return;
			if (HasSelection) DeleteSelection();
			else if (m_CaretPosition > 0) { m_Text = m_Text.Remove(m_CaretPosition - 1, 1); m_CaretPosition = m_CaretSelectPosition = m_CaretPosition - 1; }
			else return;
			SendOnValueChanged();
			UpdateLabel();
		}

		// ---- focus ----
		public void ActivateInputField()
		{
			// Unity also returns when there is no text component or it has no font, and only flags
			// the activation for its next LateUpdate; this stub takes focus at once.
			if (!IsActive() || !IsInteractable()) return;
			if (m_AllowInput) return;
			m_AllowInput = true;
			m_OriginalText = m_Text;
			m_WasCanceled = false;
			SelectAll();
			UpdateLabel();
		}

		public void DeactivateInputField()
		{
			if (!m_AllowInput) return;
			m_AllowInput = false;
			if (m_Placeholder != null) m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
			if (IsInteractable())
			{
				if (m_WasCanceled) text = m_OriginalText;
				m_CaretPosition = m_CaretSelectPosition = 0;
				SendOnEndEdit();
			}
		}

		/// <summary>Host: click into the field, type text over what it holds (each character validated as a key press),
		/// then leave it (onEndEdit). False when the field cannot take focus.</summary>
		public bool Host_Type(string typed)
		{
			if (!IsActive() || !IsInteractable()) return false;
			EventSystem es = EventSystem.current;
			if (es != null && !es.alreadySelecting) es.SetSelectedGameObject(gameObject);
			ActivateInputField();
			if (!m_AllowInput) return false;
			SelectAll();
			typed = (typed ?? "").Replace("\r\n", "\n").Replace('\r', '\n');
			foreach (char c in typed)
			{
				if (!m_AllowInput) break;
				if (c == '\n' && m_LineType != LineType.MultiLineNewline)
				{
					// Enter ends editing of a single-line or submit-on-enter field
					if (es != null && es.currentSelectedGameObject == gameObject) es.SetSelectedGameObject(null);
					DeactivateInputField();
					break;
				}
				if (c == '\t' && m_LineType == LineType.SingleLine) continue;
				if (c == 0 || c == 127) continue;
				Append(c);
			}
			if (typed.Length == 0 && HasSelection) Backspace();
			if (es != null && es.currentSelectedGameObject == gameObject) es.SetSelectedGameObject(null);
			DeactivateInputField();
			return true;
		}

		// ---- lifecycle and events ----
		protected override void Awake() { base.Awake(); if (m_Text == null) m_Text = ""; }
		protected override void OnEnable()
		{
			base.OnEnable();
			if (m_Text == null) m_Text = "";
			UpdateLabel();
		}
		protected override void OnDisable()
		{
			DeactivateInputField();
			base.OnDisable();
		}

		public override void OnSelect(BaseEventData eventData) { base.OnSelect(eventData); ActivateInputField(); }
		public override void OnDeselect(BaseEventData eventData) { DeactivateInputField(); base.OnDeselect(eventData); }
		public override void OnPointerDown(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable()) return;
			EventSystem es = EventSystem.current;
			if (es != null) es.SetSelectedGameObject(gameObject, eventData);
			bool hadFocus = m_AllowInput;
			base.OnPointerDown(eventData);
			// On a click into a focused field, Unity moves the caret to the character under the
			// pointer; this stub moves it to the end of the text.
			if (hadFocus) m_CaretPosition = m_CaretSelectPosition = m_Text.Length;
		}
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left) return;
			ActivateInputField();
		}
	}
}
