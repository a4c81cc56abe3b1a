// Stand-in of 2D Toolkit's tk2dUITextInput and of the project's modified copy tk2dUITextInput1: the members src/
// calls, written from those callers (plus the host's Host_Type). Both share one generic base.
using System;
using UnityEngine;

/// <summary>
/// A one-line text field. Text keeps at most maxCharacterLength characters (none when it is 0 or less); inputLabel
/// shows it, and emptyDisplayLabel shows emptyDisplayText while it is empty and the field has no focus. A click on
/// uiItem gives the field the focus (one field has it at a time). A change of Text raises OnTextChange and sends
/// SendMessageOnTextChangeMethodName to sendMessageTarget with this field.
/// </summary>
public abstract class tk2dUITextInputBase<TSelf> : MonoBehaviour where TSelf : tk2dUITextInputBase<TSelf>
{
	public tk2dUIItem uiItem;
	public tk2dTextMesh inputLabel;
	public tk2dTextMesh emptyDisplayLabel;
	public int maxCharacterLength = 30;
	public string emptyDisplayText = "";
	[SerializeField] string text = "";

	public GameObject sendMessageTarget = null;
	public string SendMessageOnTextChangeMethodName = "";

	public event Action<TSelf> OnTextChange;

	static MonoBehaviour s_Focused;
	bool isFocus;

	public string Text
	{
		get { return text; }
		set { SetText(value, false); }
	}

	protected virtual void Awake()
	{
		ShowText();
	}

	protected virtual void OnEnable()
	{
		if (uiItem != null) uiItem.OnClick += InputSelected;
	}

	protected virtual void OnDisable()
	{
		if (uiItem != null) uiItem.OnClick -= InputSelected;
		if (isFocus) SetFocus(false);
	}

	void InputSelected()
	{
		SetFocus(true);
	}

	public void SetFocus()
	{
		SetFocus(true);
	}

	/// <summary>Gives the field the focus (taking it from any other field), or takes it away.</summary>
	public void SetFocus(bool focus)
	{
		if (focus && s_Focused != null && s_Focused != this)
		{
			TSelf other = s_Focused as TSelf;
			if (other != null) other.SetFocus(false);
			else s_Focused.SendMessage("SetFocus", false, SendMessageOptions.DontRequireReceiver);
		}
		isFocus = focus;
		if (focus) s_Focused = this;
		else if (s_Focused == this) s_Focused = null;
		ShowText();
	}

	/// <summary>
	/// The host's typing: focus, the whole text replaced by what is typed (cut at maxCharacterLength), OnTextChange
	/// and the message, then the focus leaves the field. A disabled or hidden field takes no typing.
	/// </summary>
	public void Host_Type(string typed)
	{
		if (!isActiveAndEnabled)
		{
			Debug.Log("tk2d text input " + name + " is not editable (inactive or disabled)");
			return;
		}
		SetFocus(true);
		SetText(typed, true);
		SetFocus(false);
	}

	void SetText(string value, bool alwaysNotify)
	{
		value = value ?? "";
		if (maxCharacterLength > 0 && value.Length > maxCharacterLength) value = value.Substring(0, maxCharacterLength);
		bool changed = value != text;
		text = value;
		ShowText();
		if (!changed && !alwaysNotify) return;
		if (OnTextChange != null) OnTextChange((TSelf)this);
		if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnTextChangeMethodName))
			sendMessageTarget.SendMessage(SendMessageOnTextChangeMethodName, this, SendMessageOptions.RequireReceiver);
	}

	void ShowText()
	{
		bool showEmpty = text.Length == 0 && !isFocus;
		if (inputLabel != null) inputLabel.text = text;
		if (emptyDisplayLabel != null)
		{
			emptyDisplayLabel.text = emptyDisplayText;
			if (emptyDisplayLabel.gameObject.activeSelf != showEmpty) emptyDisplayLabel.gameObject.SetActive(showEmpty);
		}
	}
}

public class tk2dUITextInput : tk2dUITextInputBase<tk2dUITextInput>
{
}

/// <summary>The project's modified copy of tk2dUITextInput.</summary>
public class tk2dUITextInput1 : tk2dUITextInputBase<tk2dUITextInput1>
{
}
