// Stand-in of the project-modified Unify-wiki AssetBundleManager: the members src/ calls, written from those callers.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

// Downloads asset bundles once per URL and version and keeps them: getAssetBundle gives a kept
// bundle or null, downloadAssetBundle fetches one (UnityWebRequestAssetBundle) and keeps it when
// the download works. The bundle name argument names the bundle in the log.
public static class AssetBundleManager
{
	static readonly Dictionary<string, AssetBundle> s_Bundles = new Dictionary<string, AssetBundle>();

	static string Key(string url, int version)
	{
		return url + "\n" + version;
	}

	public static AssetBundle getAssetBundle(string url, int version)
	{
		AssetBundle bundle;
		if (s_Bundles.TryGetValue(Key(url, version), out bundle) && bundle != null)
			return bundle;
		return null;
	}

	public static IEnumerator downloadAssetBundle(string url, int version, string bundleName)
	{
		string key = Key(url, version);
		if (getAssetBundle(url, version) != null)
			yield break;
		using (UnityWebRequest www = UnityWebRequestAssetBundle.GetAssetBundle(url, (uint)version, 0u))
		{
			yield return www.SendWebRequest();
			if (www.isNetworkError || www.isHttpError)
			{
				Debug.Log("AssetBundleManager: " + (string.IsNullOrEmpty(bundleName) ? url : bundleName) + ": " + www.error);
				yield break;
			}
			AssetBundle bundle = DownloadHandlerAssetBundle.GetContent(www);
			if (bundle != null)
				s_Bundles[key] = bundle;
		}
	}
}
