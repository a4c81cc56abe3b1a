// Engine stand-in: the obsolete WWW class, which Unity builds on UnityWebRequest; yieldable until the download is done.
using System;
using UnityEngine.Networking;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly UnityWebRequest _uwr;
		AssetBundle m_AssetBundle;

		public WWW(string url) : this(UnityWebRequest.Get(url)) { }
		public WWW(string url, WWWForm form) : this(UnityWebRequest.Post(url, form)) { }
		WWW(UnityWebRequest request) { _uwr = request; _uwr.SendWebRequest(); }

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(UnityWebRequestAssetBundle.GetAssetBundle(url, (uint)version, 0u)); }

		public string url { get { return _uwr.url; } }
		public bool isDone { get { return _uwr.isDone; } }
		public float progress { get { return _uwr.isDone ? 1f : 0f; } }
		public override bool keepWaiting { get { return !_uwr.isDone; } }
		internal override bool Internal_IsTimedOrNetwork { get { return true; } }

		public string error
		{
			get
			{
				if (!_uwr.isDone) return null;
				if (_uwr.isNetworkError) return _uwr.error;
				if (_uwr.responseCode >= 400) return _uwr.responseCode + " " + UnityWebRequest.StatusText((int)_uwr.responseCode, null);
				return null;
			}
		}

		public string text
		{
			get
			{
				if (!WaitUntilDoneIfPossible() || _uwr.isNetworkError || _uwr.downloadHandler == null) return "";
				return _uwr.downloadHandler.text;
			}
		}

		public byte[] bytes
		{
			get
			{
				if (!WaitUntilDoneIfPossible() || _uwr.isNetworkError || _uwr.downloadHandler == null) return new byte[0];
				return _uwr.downloadHandler.data ?? new byte[0];
			}
		}

		// A new texture on each call, as Unity does.
		public Texture2D texture
		{
			get
			{
				if (!WaitUntilDoneIfPossible()) return new Texture2D(2, 2);
				if (_uwr.isNetworkError) return null;
				Texture2D t = new Texture2D(2, 2);
				t.LoadImage(bytes);
				return t;
			}
		}

		public AssetBundle assetBundle
		{
			get
			{
				if (m_AssetBundle == null)
				{
					if (!WaitUntilDoneIfPossible() || _uwr.isNetworkError) return null;
					DownloadHandlerAssetBundle dh = _uwr.downloadHandler as DownloadHandlerAssetBundle;
					m_AssetBundle = dh != null ? dh.assetBundle : _uwr.responseCode < 400 ? AssetBundle.LoadFromMemory(bytes) : null;
				}
				return m_AssetBundle;
			}
		}

		public void Dispose() { _uwr.Dispose(); }

		bool WaitUntilDoneIfPossible()
		{
			if (_uwr.isDone) return true;
			Debug.LogError("You are trying to load data from a www stream which has not completed the download yet.\nYou need to yield the download or wait until isDone returns true.");
			return false;
		}
	}
}
