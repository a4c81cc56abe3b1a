/*
 * Picks a way to save an image by platform. UWP x86 and x64 open the native save picker. Other
 * non-WebGL platforms activate fileBrowserSave and panelBlock. WebGL only checks the static
 * imageData that ClickAndGetImage fills.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using CI.WSANative.Pickers;
using System.Collections.Generic;

public class ImageDownloaderScript : MonoBehaviour {

	public GameObject fileBrowserSave;
	public GameObject panelBlock;
   public static byte[] imageData = null;


	public void downloadImage()
	{
				

		if(Application.platform == RuntimePlatform.WebGLPlayer)
		{
			print("D im ");

			if(imageData!=null)
			{


			}

		}
		else if(Application.platform == RuntimePlatform.WSAPlayerX86)
		{

			ShowFileSavePicker();


		}else if(Application.platform == RuntimePlatform.WSAPlayerX64)
		{
			ShowFileSavePicker();
			
			
		}
		else
		{


			fileBrowserSave.SetActive(true);

			panelBlock.SetActive(true);

		}

	
	
	}





	public void ShowFileSavePicker()
	{
		string commitText = "Save";
		string defaultExtension = ".png";
		string suggestedFileName = "idaptimage";
		WSAPickerLocationId startLocation = WSAPickerLocationId.DocumentsLibrary;
		var fileTypeDictionary = new List<KeyValuePair<string, IList<string>>>();
		fileTypeDictionary.Add(new KeyValuePair<string, IList<string>>("Image Files", new List<string> { ".png", ".jpg" }));


		
		// The callback gets null on cancel and then does nothing. Otherwise a path containing
		// "png" picks ".png" and any other path picks ".jpg", e.g. "a.jpeg" gives ".jpg". On the
		// download-photo screen, the panel then receives an empty root path, persistentDataPath,
		// the file name and that extension.
		WSANativeFilePicker.PickSaveFile(commitText, defaultExtension, suggestedFileName, startLocation, fileTypeDictionary, result =>
		{
			string saveRootPath= string.Empty;
			
			{
				string folderPath = Application.persistentDataPath;
				
				string extn=".png"; 
				
				if(result!=null)
					
				{
					
					if( result.Path.Contains("png") )
					{
						extn = ".png";
					}
					else{
						extn = ".jpg";
					}
					
					
					if(ScreenManager._screenManagerInstance. _selectedScreen == ScreenManager.ScreenName.DownloadAPhoto )
					{
						Panel_downloaphoto.instance.UpdateAllValues( saveRootPath,  folderPath,result.Name,extn);
					}
					
					
				}
			}
			
			
			
		});

	

	}











}
