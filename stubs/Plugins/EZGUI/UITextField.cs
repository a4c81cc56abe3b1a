// Stand-in of EZ GUI's (AnBSoft) UITextField: the members src/ calls, written from those callers.
using System;
using UnityEngine;

// A one-line text field. It keeps its text in the public field `text` (read by productinfopannel,
// written directly by productinfopannel/BackScanPannel) and through the property `Text`, whose
// setter runs the validation delegates, cuts to maxLength and shows the result in spriteText.
// Commit() invokes methodToInvoke on scriptWithMethodToInvoke (the target that the scene sets). The host's `type` command calls
// Host_Type(text).
public class UITextField : AutoSpriteControlBase
{
	public delegate string ValidationDelegate(UITextField field, string text, ref int insertion);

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

	public override string Text
	{
		get { return text; }
		set
		{
			string s = value ?? "";
			int ins = s.Length;
			s = Validate(s, ref ins);
			text = s;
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

	// Ends the edit: the scene's target method hears of it (invoked on its script).
	public void Commit()
	{
		if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
			scriptWithMethodToInvoke.Invoke(methodToInvoke, 0f);
	}

	// Focus shows the caret; losing it hides the caret.
	public void GotFocus()
	{
		SetCaretShown(true);
	}

	public void LostFocus()
	{
		SetCaretShown(false);
	}

	public void ShowCaret()
	{
		SetCaretShown(true);
	}

	// The caret stays an active child (callers find it with GetComponentInChildren<AutoSprite>);
	// only its renderer is switched.
	void SetCaretShown(bool shown)
	{
		if (caret == null)
			return;
		Renderer r = caret.GetComponent<Renderer>();
		if (r != null)
			r.enabled = shown;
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
		if (spriteText != null)
			spriteText.Text = text;
		LostFocus();
		Commit();
	}
}
