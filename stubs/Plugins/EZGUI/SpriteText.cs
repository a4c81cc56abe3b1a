// Stand-in of EZ GUI's (AnBSoft) SpriteText: the members src/ calls, written from those callers.
using UnityEngine;

// A text label. src/ writes both the field `text` (LoadScene, AddNotesPopup_script) and the property
// `Text`; both hold the shown string. `color`/`Color` and `characterSize` are its look.
public class SpriteText : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public float characterSize = 1f;

	public string Text
	{
		get { return text; }
		set { text = value ?? ""; }
	}

	public Color Color
	{
		get { return color; }
		set { color = value; }
	}

	public void SetColor(Color c)
	{
		color = c;
	}

	public void SetCharacterSize(float size)
	{
		characterSize = size;
	}
}
