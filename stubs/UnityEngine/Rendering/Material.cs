// Engine stand-in: Shader (found by name, property ids) and Material (shader, properties by name or id, keywords,
// render queue), ShaderVariantCollection. "_Color" and "_MainTex" are the properties behind color and mainTexture.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
		static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();
		static readonly List<string> s_Names = new List<string>();

		Shader(string name) { m_Name = name; }

		// Every name gives a shader (nothing is compiled); the same name gives the same shader.
		public static Shader Find(string name)
		{
			if (name == null) return null;
			Shader s;
			if (!s_Shaders.TryGetValue(name, out s) || !s) { s = new Shader(name); s_Shaders[name] = s; }
			return s;
		}

		public static int PropertyToID(string name)
		{
			if (name == null) name = "";
			int id;
			if (s_Ids.TryGetValue(name, out id)) return id;
			id = s_Names.Count;
			s_Names.Add(name);
			s_Ids[name] = id;
			return id;
		}
		internal static string Internal_PropertyName(int id) { return id >= 0 && id < s_Names.Count ? s_Names[id] : "#" + id; }
		static Shader() { PropertyToID("_MainTex"); PropertyToID("_Color"); }

		// The queue a shader of this kind declares: transparent ones 3000, cutout 2450, overlay 4000, else geometry.
		public int renderQueue
		{
			get
			{
				string n = m_Name ?? "";
				if (n.IndexOf("Overlay", StringComparison.OrdinalIgnoreCase) >= 0) return 4000;
				if (n.IndexOf("Cutout", StringComparison.OrdinalIgnoreCase) >= 0 || n.IndexOf("AlphaTest", StringComparison.OrdinalIgnoreCase) >= 0) return 2450;
				if (n.IndexOf("Transparent", StringComparison.OrdinalIgnoreCase) >= 0 || n.IndexOf("Blend", StringComparison.OrdinalIgnoreCase) >= 0
					|| n.StartsWith("GUI/", StringComparison.Ordinal) || n.StartsWith("Sprites/", StringComparison.Ordinal) || n.StartsWith("UI/", StringComparison.Ordinal)) return 3000;
				return 2000;
			}
		}
	}

	public class Material : Object
	{
		Shader m_Shader;
		int m_RenderQueue = -1;
		Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
		Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector4> m_TextureST = new Dictionary<string, Vector4>();
		List<string> m_Keywords = new List<string>();
		[NonSerialized] internal Object m_Owner;     // the renderer whose .material made this instance

		public Material(Shader shader)
		{
			m_Shader = shader;
			m_Colors["_Color"] = Color.white;
		}
		public Material(Material source)
		{
			if (source == null) throw new ArgumentNullException("source");
			m_Shader = source.m_Shader;
			m_Name = source.m_Name;
			m_RenderQueue = source.m_RenderQueue;
			CopyPropertiesFromMaterial(source);
			m_Keywords = new List<string>(source.m_Keywords);
		}
		// Obsolete: a material from shader source; the shader is the one named in it.
		public Material(string contents)
		{
			Match m = Regex.Match(contents ?? "", "Shader\\s*\"([^\"]*)\"");
			m_Shader = Shader.Find(m.Success ? m.Groups[1].Value : "Hidden/InternalErrorShader");
			m_Colors["_Color"] = Color.white;
		}

		public Shader shader { get { return m_Shader; } set { if (value != null) m_Shader = value; } }
		public int renderQueue
		{
			get { return m_RenderQueue >= 0 ? m_RenderQueue : m_Shader != null ? m_Shader.renderQueue : 2000; }
			set { m_RenderQueue = value < 0 ? -1 : value; }
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

		static string N(int id) { return Shader.Internal_PropertyName(id); }

		public void SetColor(string name, Color value) { m_Colors[name] = value; }
		public Color GetColor(string name) { Color c; return m_Colors.TryGetValue(name, out c) ? c : default(Color); }
		public void SetFloat(string name, float value) { m_Floats[name] = value; }
		public float GetFloat(string name) { float f; return m_Floats.TryGetValue(name, out f) ? f : 0f; }
		public void SetInt(string name, int value) { SetFloat(name, value); }
		public void SetTexture(string name, Texture value) { m_Textures[name] = value; }
		public void SetTexture(int nameID, Texture value) { SetTexture(N(nameID), value); }
		public Texture GetTexture(string name) { Texture t; return m_Textures.TryGetValue(name, out t) && t ? t : null; }

		Vector4 ST(string name) { Vector4 st; return m_TextureST.TryGetValue(name, out st) ? st : new Vector4(1f, 1f, 0f, 0f); }
		public void SetTextureScale(string name, Vector2 value) { Vector4 st = ST(name); st.x = value.x; st.y = value.y; m_TextureST[name] = st; }
		public Vector2 GetTextureScale(string name) { Vector4 st = ST(name); return new Vector2(st.x, st.y); }

		// No shader source is known: a property exists once it is set, and every shader has _Color and _MainTex.
		public bool HasProperty(string name)
		{
			return name == "_Color" || name == "_MainTex" || m_Colors.ContainsKey(name) || m_Floats.ContainsKey(name) || m_Vectors.ContainsKey(name) || m_Textures.ContainsKey(name);
		}

		public void EnableKeyword(string keyword) { if (!m_Keywords.Contains(keyword)) m_Keywords.Add(keyword); }
		public void DisableKeyword(string keyword) { m_Keywords.Remove(keyword); }

		public void CopyPropertiesFromMaterial(Material mat)
		{
			if (mat == null) throw new ArgumentNullException("mat");
			m_Colors = new Dictionary<string, Color>(mat.m_Colors);
			m_Floats = new Dictionary<string, float>(mat.m_Floats);
			m_Vectors = new Dictionary<string, Vector4>(mat.m_Vectors);
			m_Textures = new Dictionary<string, Texture>(mat.m_Textures);
			m_TextureST = new Dictionary<string, Vector4>(mat.m_TextureST);
		}
		internal override Object Internal_CloneAsset()
		{
			Material m = (Material)base.Internal_CloneAsset();
			m.CopyPropertiesFromMaterial(this);
			m.m_Keywords = new List<string>(m_Keywords);
			m.m_Owner = null;
			return m;
		}
	}

	// Nothing is compiled: warming up only marks the collection warmed up.
	public sealed class ShaderVariantCollection : Object
	{
		bool m_WarmedUp;
		public bool isWarmedUp { get { return m_WarmedUp; } }
		public void WarmUp() { m_WarmedUp = true; }
	}
}
