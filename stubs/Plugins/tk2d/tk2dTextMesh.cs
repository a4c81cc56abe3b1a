// Stand-in of 2D Toolkit's tk2dTextMesh: the members src/ calls, written from those callers.
using UnityEngine;

/// <summary>
/// A line of text in tk2d's fonts. The text is kept as set and read back as set; nothing is drawn. When the same
/// object also carries a UnityEngine.TextMesh, Commit copies the shown text and colour to it.
/// </summary>
public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField] string _text = "";
	[SerializeField] Color _color = Color.white;
	[SerializeField] int _maxChars = 255;

	public string text
	{
		get { return _text; }
		set
		{
			_text = value ?? "";
			Commit();
		}
	}

	/// <summary>The text as shown: cut at maxChars.</summary>
	public string FormattedText
	{
		get { return _maxChars > 0 && _text.Length > _maxChars ? _text.Substring(0, _maxChars) : _text; }
	}

	/// <summary>Applies the pending changes to what is shown.</summary>
	public void Commit()
	{
		if ((object)gameObject == null) return;
		TextMesh mirror = GetComponent<TextMesh>();
		if (mirror != null)
		{
			mirror.text = FormattedText;
			mirror.color = _color;
		}
	}

	protected virtual void Awake()
	{
		Commit();
	}
}
