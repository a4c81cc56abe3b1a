// Stand-in of WSANative's (CI) WSANativeFilePicker, the part of the plugin that src/CI/WSANative lacks: the members src/ calls, written from those callers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CI.WSANative.Pickers
{
	// The Windows Store file pickers. They exist only in a Windows Store player; on this
	// platform no picker opens: the call is logged and the response gets null (no file chosen),
	// as when the user cancels.
	public static class WSANativeFilePicker
	{
		public static void PickSingleFile(string commitButtonText, WSAPickerViewMode viewMode, WSAPickerLocationId suggestedStartLocation, string[] filters, Action<WSAStorageFile> response)
		{
			Debug.Log("WSANativeFilePicker.PickSingleFile: no Windows Store file picker on this platform");
			if (response != null)
				response(null);
		}

		public static void PickSaveFile(string commitButtonText, string defaultFileExtension, string suggestedFileName, WSAPickerLocationId suggestedStartLocation, IList<KeyValuePair<string, IList<string>>> fileTypeChoices, Action<WSAStorageFile> response)
		{
			Debug.Log("WSANativeFilePicker.PickSaveFile: no Windows Store file picker on this platform");
			if (response != null)
				response(null);
		}
	}
}
