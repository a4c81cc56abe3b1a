// Stand-in of RuntimePreviewGenerator (yasirkula): the members src/ calls, written from those callers.
using UnityEngine;

// Previews of materials. Nothing is drawn here, so a preview is a texture of the asked size in the
// material's look: its colour times the mean colour of its main texture (when that can be read),
// over BackgroundColor where the colour is see-through; TransparentBackground keeps the
// background's alpha at 0.
public static class RuntimePreviewGenerator
{
	public static Color BackgroundColor = new Color(0.3f, 0.3f, 0.3f, 1f);
	public static bool TransparentBackground;

	public static Texture2D GenerateMaterialPreview(Material material, PrimitiveType previewPrimitive, int width, int height)
	{
		width = Mathf.Max(1, width);
		height = Mathf.Max(1, height);
		Color c = Color.white;
		if (material != null)
		{
			if (material.HasProperty("_Color"))
				c = material.color;
			Texture2D tex = material.mainTexture as Texture2D;
			if (tex != null && tex.isReadable)
			{
				Color sum = new Color(0f, 0f, 0f, 0f);
				Color[] px = tex.GetPixels();
				foreach (Color p in px)
					sum += p;
				if (px.Length > 0)
					c *= sum / px.Length;
			}
		}
		Color bg = BackgroundColor;
		if (TransparentBackground)
			bg.a = 0f;
		Color fill = Color.Lerp(bg, new Color(c.r, c.g, c.b, 1f), c.a);
		if (TransparentBackground)
			fill.a = c.a;
		Texture2D result = new Texture2D(width, height, TextureFormat.RGBA32, false);
		result.name = (material != null ? material.name : "null") + " preview";
		Color[] fillPx = new Color[width * height];
		for (int i = 0; i < fillPx.Length; i++)
			fillPx[i] = fill;
		result.SetPixels(fillPx);
		result.Apply();
		return result;
	}
}
