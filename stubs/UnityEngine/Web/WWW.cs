// Engine stand-in: the obsolete WWW class, which Unity builds on UnityWebRequest; yieldable until the download is done.
using System;
using UnityEngine.Networking;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly UnityWebRequest _uwr;

		public WWW(string url) : this(UnityWebRequest.Get(url)) { }
		WWW(UnityWebRequest request) { _uwr = request; _uwr.SendWebRequest(); }

		public override bool keepWaiting { get { return !_uwr.isDone; } }
		internal override bool Internal_IsTimedOrNetwork { get { return true; } }

		public string text
		{
			get
			{
				if (!WaitUntilDoneIfPossible() || _uwr.isNetworkError || _uwr.downloadHandler == null) return "";
				return _uwr.downloadHandler.text;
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
