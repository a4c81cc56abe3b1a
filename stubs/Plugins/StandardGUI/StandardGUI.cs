// Stand-in of the game template's StandardGUI that src/LoadNextLevel.cs uses: the members src/ calls, written from that caller.
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

// The template's GUI frame: one instance (set in Awake); guiMatrix scales a GUI laid out for
// nativeWidth × nativeHeight to the screen; currentBGOpacity is how far the background has faded
// in (0 to 1). LoadLevel fades the background in, loads the scene and fades it out again.
public class StandardGUI : MonoBehaviour
{
	public static StandardGUI instance;

	public GUISkin mySkin;
	public float nativeWidth = 1280f;
	public float nativeHeight = 720f;
	public float currentBGOpacity;
	public float fadeSeconds = 0.5f;

	public float GuiScale
	{
		get { return Mathf.Min(Screen.width / nativeWidth, Screen.height / nativeHeight); }
	}

	public Matrix4x4 guiMatrix
	{
		get
		{
			float s = GuiScale;
			return Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(s, s, 1f));
		}
	}

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}

	// A rect given from the bottom-right corner (negative x and y reach in from it), in the GUI's
	// native units, placed in the scaled GUI space.
	public Rect ScaleRectBottomRight(Rect r)
	{
		float s = GuiScale;
		float w = Screen.width / s, h = Screen.height / s;
		return new Rect(w + r.x, h + r.y, r.width, r.height);
	}

	public IEnumerator LoadLevel(string levelName)
	{
		while (currentBGOpacity < 1f)
		{
			currentBGOpacity = Mathf.Min(1f, currentBGOpacity + Time.deltaTime / Mathf.Max(0.01f, fadeSeconds));
			yield return null;
		}
		yield return SceneManager.LoadSceneAsync(levelName);
		while (currentBGOpacity > 0f)
		{
			currentBGOpacity = Mathf.Max(0f, currentBGOpacity - Time.deltaTime / Mathf.Max(0.01f, fadeSeconds));
			yield return null;
		}
	}
}
