// Stand-in of EZ GUI's (AnBSoft) SpriteRoot, AutoSpriteBase and AutoSprite: the members src/ calls, written from those callers.
using UnityEngine;

// The base of every EZ GUI sprite: a size in world units and the material of its renderer.
public class SpriteRoot : MonoBehaviour
{
	public float width = 1f;
	public float height = 1f;

	public virtual void SetSize(float w, float h)
	{
		width = w;
		height = h;
	}

	// Puts the material on the sprite's renderer (AddNotesPopup_script, selectedRoomPannel and
	// selectedWallPannel give a caret its colour this way).
	public virtual void SetMaterial(Material mat)
	{
		Renderer r = GetComponent<Renderer>();
		if (r != null)
			r.material = mat;
	}
}

public class AutoSpriteBase : SpriteRoot
{
}

// A plain sprite, e.g. the caret of a UITextField.
public class AutoSprite : AutoSpriteBase
{
}
