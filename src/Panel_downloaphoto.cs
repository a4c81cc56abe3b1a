using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Saves a photo's texture as a PNG file in the folder typed in the address box or given through UpdateAllValues.
/// </summary>
public class Panel_downloaphoto: MonoBehaviour {

	public static Panel_downloaphoto instance;
	PhotoDetail _pl;
	public InputField _addresBox;
	public Button _download;
	public Button _cancel;
    Texture2D incomingTexture;

    string addressPath, filename,deafultpath, filetype;

    /// <summary>
    /// The texture is kept as passed in and encoded when the user chooses download.
    /// </summary>
    public void SetData(PhotoDetail p, Texture2D inTexture)
    {
        _pl = p;
        incomingTexture = inTexture;
        Debug.Log("PHOTO URL :: "+_pl._image);
        
    }

	void Awake()
    {
		instance = this;
	}
    public void CancelDownloadPhoto()
    {
        ScreenManager._screenManagerInstance._dashBoardHeading.text = "DESIGN MANAGER";
        ScreenManager._screenManagerInstance._selectedScreen = ScreenManager.ScreenName.DesignManager;
        gameObject.SetActive(false);
    }
    public void DownLoadBtn()
    {
        StartCoroutine(DownImage_Save());
    }

    /// <summary>
    /// The file is written to addPath; defPath and fileType are stored but not used when saving.
    /// </summary>
    public void UpdateAllValues(string addPath, string defPath, string fileName, string fileType)
    {
        addressPath = addPath;
        deafultpath = defPath;
        filename = fileName;
        filetype = fileType;
        _addresBox.text = addPath;
    }



    IEnumerator DownImage_Save()
    {
        print("DownImageS");

        if(string.IsNullOrEmpty(_addresBox.text))
        {
            UI_Error.instance.Show("ALERT !!", "Please select location save your design photo", false);
            yield break;
        }
        /// for make image texture
		Texture2D texture = incomingTexture;
        Sprite image = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

        print("Textured");

		yield return new WaitForSeconds (1f);

		byte[] bytes = texture.EncodeToPNG();
		// The folder is the address box (a save picker fills it through UpdateAllValues); the name is
		// the picked one, else the photo's title. Example: C:/Out and "photo" write C:/Out/photo.png.
		saveImage (_addresBox.text + "/" + (string.IsNullOrEmpty(filename) ? _pl._title : filename) + ".png", bytes);
    }

	void saveImage(string path, byte[] imageBytes) 
	{
		//Create Directory if it does not exist
		if (!Directory.Exists(Path.GetDirectoryName(path))) 
		{
            Debug.Log(" CREATING PATH :: " + path);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
		}

		try 
		{
			File.WriteAllBytes(path, imageBytes);
            // Slashes are turned into backslashes only for the message shown, not for the path
            // that is written.
            UI_Error.instance.Show("Successful", "Saved photo to: " + path.Replace("/", "\\"), false);

			_download.interactable = true;
			_cancel.interactable = true;
		}
		catch(System.Exception e)
		{
			Debug.LogWarning("Failed To Save Data to: " + path.Replace("/", "\\"));
			Debug.LogWarning("Error: " + e.Message);

            UI_Error.instance.Show("FAILED", "Failed To Save Data to: " + path.Replace("/", "\\")+"\n"+ e.Message, false);

			_download.interactable = true;
			_cancel.interactable = true;
		}

	}

	/// <summary>
	/// Clears the path so reopening the panel needs a new location.
	/// </summary>
	void OnDisable()
	{
		_addresBox.text = string.Empty;
	}
}
