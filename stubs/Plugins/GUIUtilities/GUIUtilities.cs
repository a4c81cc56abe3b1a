// Stand-in of the GUIUtilities helper that CamerScript reads: the members src/ calls, written from that caller.
using UnityEngine;

// Immediate-mode GUI sizes scale with the screen: SizeFactor is the screen's height over the
// 720-pixel height that the GUI was laid out for.
public static class GUIUtilities
{
	public static float SizeFactor
	{
		get { return Screen.height > 0 ? Screen.height / 720f : 1f; }
	}
}
