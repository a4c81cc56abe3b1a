// Stand-in of EZ GUI's (AnBSoft) UITextField: the members src/ calls, written from those callers.
using System;
using System.Collections.Generic;
using UnityEngine;

// A one-line text field. It keeps its text in the public field `text` (read by productinfopannel,
// written directly by productinfopannel/BackScanPannel) and through the property `Text`, whose
// setter runs the validation delegates, cuts to maxLength and shows the result in spriteText.
// Commit() reports the text to the commit delegates and to methodToInvoke on
// scriptWithMethodToInvoke (the target that the scene sets). The host's `type` command calls
// Host_Type(text).
public class UITextField : AutoSpriteControlBase
{
	public delegate string ValidationDelegate(UITextField field, string text, ref int insertion);
	public delegate void CommitDelegate(UITextField field);
	public delegate void FocusDelegate(UITextField field);

	public string text = "";
	public SpriteText spriteText;
	public AutoSprite caret;
	public int maxLength;               // 0: no limit
	public bool controlIsEnabled = true;
	public Vector4 margins;

	// The commit target that the scene would have set.
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";

	[NonSerialized] ValidationDelegate m_Validation;
	[NonSerialized] CommitDelegate m_Commit;
	[NonSerialized] FocusDelegate m_Focus;
	[NonSerialized] bool m_HasFocus;
	[NonSerialized] int m_InsertionPoint;

	public bool hasFocus { get { return m_HasFocus; } }
	public int insertionPoint { get { return m_InsertionPoint; } }

	public override string Text
	{
		get { return text; }
		set
		{
			string s = value ?? "";
			int ins = s.Length;
			s = Validate(s, ref ins);
			text = s;
			m_InsertionPoint = Mathf.Clamp(ins, 0, text.Length);
			if (spriteText != null)
				spriteText.Text = text;
		}
	}

	string Validate(string s, ref int ins)
	{
		if (m_Validation != null)
		{
			foreach (Delegate d in m_Validation.GetInvocationList())
			{
				s = ((ValidationDelegate)d)(this, s, ref ins) ?? "";
			}
		}
		if (maxLength > 0 && s.Length > maxLength)
			s = s.Substring(0, maxLength);
		return s;
	}

	public void SetValidationDelegate(ValidationDelegate del) { m_Validation = del; }
	public void AddValidationDelegate(ValidationDelegate del) { m_Validation -= del; m_Validation += del; }
	public void RemoveValidationDelegate(ValidationDelegate del) { m_Validation -= del; }

	public void SetCommitDelegate(CommitDelegate del) { m_Commit = del; }
	public void AddCommitDelegate(CommitDelegate del) { m_Commit -= del; m_Commit += del; }
	public void RemoveCommitDelegate(CommitDelegate del) { m_Commit -= del; }

	public void SetFocusDelegate(FocusDelegate del) { m_Focus = del; }

	// Ends the edit: the commit delegates and the scene's target method hear of the text.
	public void Commit()
	{
		if (m_Commit != null)
			m_Commit(this);
		if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
			scriptWithMethodToInvoke.Invoke(methodToInvoke, 0f);
	}

	public void GotFocus()
	{
		m_HasFocus = true;
		m_InsertionPoint = text.Length;
		if (m_Focus != null)
			m_Focus(this);
	}

	public void LostFocus()
	{
		m_HasFocus = false;
		if (caret != null)
			caret.gameObject.SetActive(false);
	}

	public void ShowCaret()
	{
		if (caret != null)
			caret.gameObject.SetActive(true);
	}

	public void SetMargins(Vector4 m)
	{
		margins = m;
	}

	// Host-facing: the user clicks into the field, types `typed` (replacing what was there), and
	// leaves it. Each typed character goes through the validation delegates as EZ GUI's keyboard
	// input does; the field then commits. A disabled control takes no input.
	public void Host_Type(string typed)
	{
		if (!controlIsEnabled)
		{
			Debug.Log("UITextField " + name + " is disabled: the typing is ignored");
			return;
		}
		GotFocus();
		string s = "";
		int ins = 0;
		foreach (char c in typed ?? "")
		{
			string next = s.Insert(Mathf.Clamp(ins, 0, s.Length), c.ToString());
			int nextIns = Mathf.Clamp(ins, 0, s.Length) + 1;
			next = Validate(next, ref nextIns);
			s = next;
			ins = Mathf.Clamp(nextIns, 0, s.Length);
		}
		text = s;
		m_InsertionPoint = ins;
		if (spriteText != null)
			spriteText.Text = text;
		LostFocus();
		Commit();
	}
}
