// Engine stand-in: the blank assets that Resources.Load returns for a path nothing was registered under.
using System;

namespace UnityEngine
{
	internal static class Placeholders
	{
		// A blank asset of the asked type named after the path's last segment; null for types without one.
		internal static Object Create(Type type, string path)
		{
			string name = path ?? "";
			int slash = name.LastIndexOfAny(new[] { '/', '\\' });
			if (slash >= 0) name = name.Substring(slash + 1);
			Object o;
			if (type == null || type.IsAssignableFrom(typeof(Texture2D))) o = Texture2D.Filled(Color.white, name);
			else if (type == typeof(Material)) o = new Material(Shader.Find("Standard"));
			else if (type == typeof(Shader)) return Shader.Find(name);
			else if (type == typeof(Sprite)) o = Sprite.Create(Texture2D.Filled(Color.white, name), new Rect(0f, 0f, 4f, 4f), new Vector2(0.5f, 0.5f), 100f);
			else if (type == typeof(Font))
			{
				Material m = new Material(Shader.Find("GUI/Text Shader"));
				m.name = "Font Material";
				m.mainTexture = Texture2D.Filled(Color.white, "Font Texture");
				o = new Font(name) { material = m };
			}
			else if (type == typeof(TextAsset)) o = new TextAsset();
			else if (type == typeof(RenderTexture)) o = new RenderTexture(256, 256, 24);
			else return null;
			o.name = name;
			return o;
		}
	}
}
