/*
 * Edits a photo's title and description. SetData fills the fields and starts downloading the
 * photo's image into the RawImage. EditConfirm posts the edit with the stored user id and token,
 * but only when the title is not empty. On success the panel closes and the Design Manager's photo
 * list reloads; Cancel closes without a request. The Delete_RestoreClient classes are the JSON
 * shape of the client delete and restore responses.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class Panel_editphotodetails : MonoBehaviour {

	PhotoDetail _pl;
	public InputField titleText;
	public InputField descriptionText;
	public RawImage img_url;
	
	/// <summary>
	/// Must be called before the panel is used, because ShowImage and Edit_API both read the photo
	/// stored here.
	/// </summary>
	public void SetData(PhotoDetail p)
	{
		_pl = p;
		titleText.text = _pl._title;
		descriptionText.text = _pl._description;

		StartCoroutine (nameof(ShowImage));
	}

	IEnumerator ShowImage()
	{
        UnityWebRequest www = UnityWebRequestTexture.GetTexture(_pl._image);
		www.chunkedTransfer = false;
		yield return www.SendWebRequest();
        img_url.texture = ((DownloadHandlerTexture)www.downloadHandler).texture;
	}

	public void EditConfirm(){

		// Only an empty title is rejected; the description may be left blank.
		if (titleText.text.Length < 1) 
		{
			UI_Error.instance.Show ("ERROR", "Title field can't be left blank", false);
			
		}
		else 
		{
			StartCoroutine (nameof (Edit_API));
		}

    }

	IEnumerator Edit_API()
	{
		WWWForm form = new WWWForm ();

		if(ScreenManager.debugFlag) Debug.Log ("PHOTO ID : " + _pl._id);

		form.AddField("user_id", PlayerPrefs.GetInt("id_key").ToString());
		form.AddField("photo_id", _pl._id);
        form.AddField("title", titleText.text);
        form.AddField("description", descriptionText.text);
        form.AddField("API_token", PlayerPrefs.GetString("token_key"));
        UnityWebRequest www = UnityWebRequest.Post (UI_ConfigAPI_Scripts.editphoto, form);
		www.chunkedTransfer = false;
		yield return www.SendWebRequest();
		string jsonString = www.downloadHandler.text;
		PhotoActions pa = JsonUtility.FromJson<PhotoActions>(jsonString);
		// A response that parses to no object shows the request's error text instead.
		if (pa == null)
		{
			UI_Error.instance.Show ("ERROR", www.error, false);
			yield break;
		}

		if (pa.responseCode == "success") 
		{

			UI_Error.instance.Show ("Photo Updated", "Photo updated successfully.", true);
			ScreenManager._screenManagerInstance._dashBoardHeading.text = "DESIGN MANAGER";
			ScreenManager._screenManagerInstance._selectedScreen = ScreenManager.ScreenName.DesignManager;
			this.gameObject.SetActive (false);
			// Reloads the photo list so the edited title shows there.
			Panel_DesignManager_UI._instance.Btn_ClickPhotos ();
		}
		else
		{
			UI_Error.instance.Show (pa.responseCode.ToUpper(), pa.result[0]._message, false);
		}
	}

	public void Cancel()
    {
        ScreenManager._screenManagerInstance._dashBoardHeading.text = "DESIGN MANAGER";
        ScreenManager._screenManagerInstance._selectedScreen = ScreenManager.ScreenName.DesignManager;
        this.gameObject.SetActive (false);
    }
}

namespace Delete_RestoreClient
{
    [System.Serializable]
    public class Result
    {
        public string _client_id;
        public string _message;
    }

    [System.Serializable]
    public class RootObject
    {
        public string responseCode;
        public System.Collections.Generic.List<Result> result;
    }
}
