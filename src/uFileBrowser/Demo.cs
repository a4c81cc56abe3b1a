/*
 * Loads a picked file's text into the input field. If the file exists, it also decodes the file as
 * an image, shows it as a sprite, re-encodes it as PNG and posts it in a form. The endpoint comes
 * from flags on the browser's root InAppBrowserActions. A coroutine sends the request and parses
 * the reply as XML. After a send with no error it waits two seconds, then loads the planner scene
 * or hides this object. SaveFile starts an asynchronous download to the given path.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Net;

namespace uFileBrowser {
public class Demo : MonoBehaviour {
	public InputField IF;
	public Image UploadedImage;
	/// <summary>
	/// Static, so the last encoded PNG is shared across every Demo instance.
	/// </summary>
	static byte[] bytes;
	public GameObject browser;
	public void OpenFile(string path) {
		IF.text = FileUtil.ReadText(path);
		Texture2D tex = null;
		if (System.IO.File.Exists(path))
		{
			byte[] FileData = System.IO.File.ReadAllBytes(path);
			tex = new Texture2D(2, 2); //Create new "empty" texture
			// LoadImage resizes the 2x2 placeholder to the decoded image's size, so the sprite
			// rect below covers the whole picture.
			tex.LoadImage(FileData);
			Sprite mySprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
			UploadedImage.sprite = mySprite;
			UploadedImage.gameObject.SetActive(true);
			bytes =tex.EncodeToPNG ();
			WWWForm form = new WWWForm ();

			// Built from the time of day only, e.g. 14:05:09 gives selvito-14-05-09.png.
			string fileName="selvito-"+DateTime.Now.ToString ("HH")+"-"+DateTime.Now.ToString("mm")+"-"+DateTime.Now.ToString("ss")+".png";
			form.AddBinaryData ("file", bytes, fileName, "image/png");

			print(LoadScene.currentId +"   "+InAppBrowserActions.loadID+ "    "+InAppBrowserActions.userID);
			UnityWebRequest www =UnityWebRequest.Post( ConfigStatics.serverIP + "webservice2/index?callback=uploadPlan&user_id="+InAppBrowserActions.userID+"&design_id="+InAppBrowserActions.loadID+"&height="+tex.height+"&width="+tex.width+"&fileType=png", form);
			www.chunkedTransfer = false;

			// The planner flag takes precedence over the basic-image flag. With neither set, the
			// upload goes to the logo callback.
			if (browser.transform.root.GetComponent<InAppBrowserActions> ().OpenWIthPlanner) {
				www =UnityWebRequest.Post( ConfigStatics.serverIP + "webservice2/index?callback=uploadPlan&user_id="+InAppBrowserActions.userID+"&design_id="+InAppBrowserActions.loadID+"&height="+tex.height+"&width="+tex.width+"&fileType=png", form);
			} else if (browser.transform.root.GetComponent<InAppBrowserActions> ().upldoadingBasicImage) {
				www =UnityWebRequest.Post(ConfigStatics.serverIP + "webservice2/index?callback=uploadPhoto&design_id="+222+"&user_id="+InAppBrowserActions.userID, form);
			}else {
				www =UnityWebRequest.Post(ConfigStatics.serverIP + "/webservice2/index?callback=uploadLogo&user_id=" + InAppBrowserActions.userID, form);
			}
			// Set again because the request object was replaced above.
			www.chunkedTransfer = false;
			print (www.url);

			StartCoroutine (SubmitForm (www));

		}



	}



	IEnumerator SubmitForm(UnityWebRequest www)

	{
		 Debug.Log ("calling wwww");
		yield return www.SendWebRequest ();
		print (www.downloadHandler.text);
		if (www.error != null) {
			print (www.error);
		}

		XmlSerializer serializer = new XmlSerializer (typeof(ApisXML.Response));
		// The reply body is parsed as XML whether or not the request reported an error.
		ApisXML.Response iXML = (ApisXML.Response)serializer.Deserialize (new StringReader (www.downloadHandler.text));
		if (www.error != null) {
			Debug.Log (www.error);
		} else {
			StartCoroutine (WaitForPopup ());
		}
	}

	IEnumerator WaitForPopup(){
		print ("browser off");
		yield return new WaitForSeconds (2);
		// The planner flag is read again after the wait, so a change during those two seconds
		// decides the outcome.
		if (browser.transform.root.GetComponent<InAppBrowserActions> ().OpenWIthPlanner) {
			SceneManager.LoadScene ("planner");
			browser.SetActive (false);
		} else {
			gameObject.SetActive (false);
		}
	}

	public void SaveFile(string path) {

		WebClient WC = new WebClient();
		WC.DownloadFileCompleted += new AsyncCompletedEventHandler(DownloadFileCompleted);

		WC.DownloadFileAsync(new Uri("http://www.pdf995.com/samples/pdf.pdf"), path);
	}

	void DownloadFile(){
	
	}

	private void DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
	{
		if (e.Error == null)
		{
		}

	}




}
}
