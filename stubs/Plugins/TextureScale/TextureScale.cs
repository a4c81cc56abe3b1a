// Stand-in of the Unify-wiki TextureScale script: the members src/ calls, written from those callers.
using UnityEngine;

// Resizes a texture in place to the new size, its pixels resampled.
public class TextureScale
{
	public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
	{
		Scale(tex, newWidth, newHeight, true);
	}

	static void Scale(Texture2D tex, int newWidth, int newHeight, bool bilinear)
	{
		if (tex == null || newWidth <= 0 || newHeight <= 0)
			return;
		int w = tex.width, h = tex.height;
		Color[] src = tex.GetPixels();
		Color[] dst = new Color[newWidth * newHeight];
		float ratioX = (float)w / newWidth, ratioY = (float)h / newHeight;
		for (int y = 0; y < newHeight; y++)
		{
			for (int x = 0; x < newWidth; x++)
			{
				Color c;
				if (bilinear)
				{
					// The source point under the new pixel's centre, between the four nearest
					// source pixel centres.
					float sx = Mathf.Clamp((x + 0.5f) * ratioX - 0.5f, 0f, w - 1);
					float sy = Mathf.Clamp((y + 0.5f) * ratioY - 0.5f, 0f, h - 1);
					int x0 = (int)sx, y0 = (int)sy;
					int x1 = Mathf.Min(x0 + 1, w - 1), y1 = Mathf.Min(y0 + 1, h - 1);
					float fx = sx - x0, fy = sy - y0;
					Color bottom = Color.LerpUnclamped(src[y0 * w + x0], src[y0 * w + x1], fx);
					Color top = Color.LerpUnclamped(src[y1 * w + x0], src[y1 * w + x1], fx);
					c = Color.LerpUnclamped(bottom, top, fy);
				}
				else
				{
					int sx = Mathf.Min((int)(x * ratioX), w - 1);
					int sy = Mathf.Min((int)(y * ratioY), h - 1);
					c = src[sy * w + sx];
				}
				dst[y * newWidth + x] = c;
			}
		}
		tex.Resize(newWidth, newHeight);
		tex.SetPixels(dst);
		tex.Apply();
	}
}
