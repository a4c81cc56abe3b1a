// Engine stand-in: AssetBundle and its requests, AssetBundleManifest and Caching. A bundle holds no real content:
// each asset asked for is a blank placeholder of the asked type and name (a prefab is an empty asset GameObject),
// the same object on each load; the manifest asset lists no bundles and no dependencies.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		readonly Dictionary<string, Object> m_Assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		readonly List<string> m_Names = new List<string>();

		AssetBundle() { }
		/// <summary>
		/// The bytes are ignored, unlike Unity, which reads the bundle's content from them; the
		/// bundle gets only its name.
		/// </summary>
		internal static AssetBundle Internal_Create(string name, byte[] data) { return new AssetBundle { m_Name = name }; }

		internal static string NameFromPath(string urlOrPath)
		{
			string p = urlOrPath ?? "";
			Uri uri;
			if (Uri.TryCreate(Networking.UnityWebRequest.MakeUrl(p), UriKind.Absolute, out uri)) p = Uri.UnescapeDataString(uri.AbsolutePath);
			return Path.GetFileName(p.TrimEnd('/'));
		}

		public Object LoadAsset(string name, Type type)
		{
			if (name == null) throw new NullReferenceException("The input asset name cannot be null.");
			if (name.Length == 0) throw new ArgumentException("The input asset name cannot be empty.");
			if (type == null) throw new NullReferenceException("The input type cannot be null.");
			if (m_Destroyed) return null;
			string asset = Path.GetFileNameWithoutExtension(name);
			if (type == typeof(Object) || type == typeof(Texture)) type = string.Equals(asset, "assetbundlemanifest", StringComparison.OrdinalIgnoreCase) ? typeof(AssetBundleManifest) : type == typeof(Texture) ? typeof(Texture2D) : typeof(GameObject);
			string key = type.FullName + ":" + asset;
			Object o;
			if (m_Assets.TryGetValue(key, out o) && o) return o;
			o = MakePlaceholder(type, asset);
			if (o == null) return null;
			m_Assets[key] = o;
			if (!m_Names.Contains(name.ToLowerInvariant())) m_Names.Add(name.ToLowerInvariant());
			return o;
		}

		static Object MakePlaceholder(Type type, string name)
		{
			if (type == typeof(AssetBundleManifest)) return new AssetBundleManifest { m_Name = "AssetBundleManifest" };
			if (type == typeof(GameObject)) return Player.MakeAsset(new GameObject(name));
			if (typeof(Component).IsAssignableFrom(type))
			{
				if (type.IsAbstract) return null;
				GameObject go = Player.MakeAsset(new GameObject(name));
				return type == typeof(Transform) ? go.transform : go.AddComponent(type);
			}
			if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract) return null;
			Object o = Placeholders.Create(type, name);
			if (o != null) o.name = name;
			return o;
		}

		public AssetBundleRequest LoadAssetAsync(string name) { return new AssetBundleRequest(LoadAsset(name, typeof(Object))); }
		public AssetBundleRequest LoadAssetAsync(string name, Type type) { return new AssetBundleRequest(LoadAsset(name, type)); }

		// The stand-in knows only the assets loaded so far.
		public Object[] LoadAllAssets()
		{
			List<Object> l = new List<Object>();
			foreach (Object o in m_Assets.Values) if (o) l.Add(o);
			return l.ToArray();
		}
		public AssetBundleRequest LoadAllAssetsAsync() { Object[] all = LoadAllAssets(); return new AssetBundleRequest(all.Length > 0 ? all[0] : null); }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		readonly Object m_Asset;
		internal AssetBundleRequest(Object asset) { m_Asset = asset; Internal_Complete(); }
		public Object asset { get { return m_Asset; } }
	}

	public class AssetBundleManifest : Object
	{
		internal AssetBundleManifest() { }
		public string[] GetAllAssetBundles() { return new string[0]; }
		public string[] GetDirectDependencies(string assetBundleName) { return new string[0]; }
	}

	public static class Caching
	{
		/// <summary>
		/// Clears nothing and always returns true, whereas Unity's call actually empties the cache.
		/// </summary>
		public static bool ClearCache() { return true; }
	}
}
