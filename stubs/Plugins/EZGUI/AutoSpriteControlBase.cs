// Stand-in of EZ GUI's (AnBSoft) AutoSpriteControlBase: the members src/ calls, written from those callers.
using UnityEngine;

// The base of the EZ GUI controls. createDragetitems.cs:1239 copies one field's text to another
// through this type, so Text is virtual and UITextField overrides it.
public class AutoSpriteControlBase : AutoSpriteBase
{
	[SerializeField] protected string m_ControlText = "";

	public virtual string Text
	{
		get { return m_ControlText; }
		set { m_ControlText = value ?? ""; }
	}
}
