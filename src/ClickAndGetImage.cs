/*
 * Fetches a user-picked image in the browser and shows it. uploadImage asks GetImage to call
 * ReceiveImage on this GameObject by name. ReceiveImage expects a PNG data URL, base64-decodes it
 * into ImageDownloaderScript.imageData and loads a texture. On the plan-upload screen it then
 * passes that texture to the upload panel.
 */
using UnityEngine;
using UnityEngine.UI;
public class ClickAndGetImage : MonoBehaviour {	

	public Texture2D tex;

	public InputField filePath ;

	void OnMouseOver()
	{
	}
	


	// Use this for initialization
	void Awake () {
		tex = new Texture2D (1,1);
	}
	
	public void uploadImage () {
		
		GetImage.GetImageFromUserAsync(gameObject.name, "ReceiveImage");

		
	}

	public void ReceiveImage(string dataUrl)
    {
		

		if (dataUrl.StartsWith(s_dataUrlPrefix))
        {
            // Extract Base-64 encoded PNG data from Data URL string
            byte[] pngData = System.Convert.FromBase64String(dataUrl.Substring(s_dataUrlPrefix.Length));

			// The bytes are stored before decoding, so they stay set even if LoadImage fails.
			ImageDownloaderScript.imageData = pngData;

			tex = new Texture2D (1,1);
			


            if(tex.LoadImage(pngData))
			{
				print("pngData    "+pngData);

				filePath.text = dataUrl;

				if(ScreenManager._screenManagerInstance. _selectedScreen == ScreenManager.ScreenName.UploadAPlan )
					Panel_uploadAplan._instance.DisplayPhotoTexture(tex,dataUrl);

			}
			else
			{
				Debug.LogError("could not decode image");
			}

        }
        else
        {
            Debug.LogError("Error getting image:" + dataUrl);
        }

	}


	public void downloadImage()
	{
	}




	static string s_dataUrlPrefix = "data:image/png;base64,";





}
