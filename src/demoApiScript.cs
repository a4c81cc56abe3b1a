/*
 * Holds coroutines that call the webservice2 endpoints under ConfigStatics.serverIP. Each builds a
 * UnityWebRequest, turns off chunked transfer and waits on SendWebRequest. Most then deserialize
 * the reply body into ApisXML.Response with XmlSerializer, and some log the raw text. POST calls
 * send their fields as a form, and GET calls carry their parameters in the URL path or query.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using UnityEngine.Networking;

public class demoApiScript : MonoBehaviour
{

	public TextMesh dummyText;
	/// <summary>
	/// Design XML sent as the xml form field by SaveDesign and ShoppingCart.
	/// </summary>
	string xmlText = string.Empty;

	void Start()
	{

	}

	IEnumerator SaveDesign(string title)
	{

		WWWForm form = new WWWForm();
		form.AddField("title", title);
		form.AddField("xml", xmlText);
		UnityWebRequest www1 = UnityWebRequest.Post(ConfigStatics.serverIP+"webservice2/saveplanas", form);
		// With chunked transfer off, the body is sent in one piece with a Content-Length header.
		www1.chunkedTransfer = false;
		yield return www1.SendWebRequest();
	}


	IEnumerator LoadSavedDesigns(string title)
	{

		UnityWebRequest www1 = UnityWebRequest.Get(ConfigStatics.serverIP+"webservice2/GetLastSavedDesigns");
		www1.chunkedTransfer = false;
		yield return www1.SendWebRequest();
		// A body that is empty or does not match ApisXML.Response makes Deserialize throw. That
		// ends the coroutine before the raw text is logged.
		XmlSerializer serializer = new XmlSerializer(typeof(ApisXML.Response));
		ApisXML.Response iXML = (ApisXML.Response)serializer.Deserialize(new StringReader(www1.downloadHandler.text));
		string xml = www1.downloadHandler.text;
		Debug.Log(xml);
	}
	IEnumerator currentDesign(string title)
	{

		WWWForm form = new WWWForm();
		form.AddField("title", title);
		form.AddField("xml", xmlText);
		// The current design's id goes in as a path segment, e.g. design_id/42.
		UnityWebRequest www1 = UnityWebRequest.Get(ConfigStatics.serverIP+"webservice2/getcurrentdesign/design_id/" + LoadScene.currentDesign.designId.ToString());
		www1.chunkedTransfer = false;
		yield return www1.SendWebRequest();



		XmlSerializer serializer = new XmlSerializer(typeof(ApisXML.Response));
		ApisXML.Response iXML = (ApisXML.Response)serializer.Deserialize(new StringReader(www1.downloadHandler.text));
		string xml = www1.downloadHandler.text;
		Debug.Log(xml);
	}

	IEnumerator ShareDesignSelvitoUser(string title)
	{
		//Sharing designs with member users, requires design id plus share email 
		UnityWebRequest www1 = UnityWebRequest.Get(ConfigStatics.serverIP+"webservice2/sharedesign?design_id=123&user_email=user@mail.example ");
		www1.chunkedTransfer = false;
		yield return www1.SendWebRequest();
		// Parsed like the other GET calls, but the reply is not logged.
		XmlSerializer serializer = new XmlSerializer(typeof(ApisXML.Response));
		ApisXML.Response iXML = (ApisXML.Response)serializer.Deserialize(new StringReader(www1.downloadHandler.text));
		string xml = www1.downloadHandler.text;
	}

	IEnumerator InviteUser(string title)
	{

		WWWForm form = new WWWForm();
		form.AddField("title", title);
		form.AddField("xml", xmlText);
		// The design id is sent in the design_id path segment.
		UnityWebRequest www1 = UnityWebRequest.Get(ConfigStatics.serverIP+"webservice2/SendMailToInvite/design_id/" + LoadScene.currentDesign.designId.ToString());
		www1.chunkedTransfer = false;
		yield return www1.SendWebRequest();



		XmlSerializer serializer = new XmlSerializer(typeof(ApisXML.Response));
		ApisXML.Response iXML = (ApisXML.Response)serializer.Deserialize(new StringReader(www1.downloadHandler.text));
		string xml = www1.downloadHandler.text;
	}

	IEnumerator Favoirite(string title)
	{

		WWWForm form = new WWWForm();
		form.AddField("title", title);
		form.AddField("xml", xmlText);
		// The id appended after product_id is the current design's designId.
		UnityWebRequest www1 = UnityWebRequest.Get(ConfigStatics.serverIP+"webservice2/addtofev/product_id/" + LoadScene.currentDesign.designId.ToString());
		www1.chunkedTransfer = false;
		yield return www1.SendWebRequest();



		XmlSerializer serializer = new XmlSerializer(typeof(ApisXML.Response));
		ApisXML.Response iXML = (ApisXML.Response)serializer.Deserialize(new StringReader(www1.downloadHandler.text));
		string xml = www1.downloadHandler.text;
		Debug.Log(xml);
	}


	IEnumerator ShoppingCart(string title)
	{

		WWWForm form = new WWWForm();
		form.AddField("title", title);
		form.AddField("xml", xmlText);
		// Unlike most calls here, the reply is only logged and not parsed.
		UnityWebRequest www1 = UnityWebRequest.Post(ConfigStatics.serverIP+"webservice2/savecart", form);
		www1.chunkedTransfer = false;
		yield return www1.SendWebRequest();

		string xml = www1.downloadHandler.text;
		Debug.Log(xml);
	}


	IEnumerator PrintShoppingCart(string title)
	{

		WWWForm form = new WWWForm();
		// GET with no parameters; the reply is parsed but not logged.
		UnityWebRequest www1 = UnityWebRequest.Get(ConfigStatics.serverIP+"webservice2/printcart");
		www1.chunkedTransfer = false;
		yield return www1.SendWebRequest();


		XmlSerializer serializer = new XmlSerializer(typeof(ApisXML.Response));
		ApisXML.Response iXML = (ApisXML.Response)serializer.Deserialize(new StringReader(www1.downloadHandler.text));
		string xml = www1.downloadHandler.text;
	}


	IEnumerator PrintDesignImage(string title)
	{

		WWWForm form = new WWWForm();
		form.AddField("title", title);
		// The image name is passed in the query string while the title travels in the form body.
		UnityWebRequest www1 = UnityWebRequest.Post(ConfigStatics.serverIP+"webservice2/printimage?image_name=" + "text.jpg  ", form);
		www1.chunkedTransfer = false;
		yield return www1.SendWebRequest();


		XmlSerializer serializer = new XmlSerializer(typeof(ApisXML.Response));
		ApisXML.Response iXML = (ApisXML.Response)serializer.Deserialize(new StringReader(www1.downloadHandler.text));
		string xml = www1.downloadHandler.text;
	}

	IEnumerator SaveSnapshot(string title)
	{

		WWWForm form = new WWWForm();
		form.AddField("title", title);
		string imagename = string.Empty;
		// The field name contains a space, so the key is sent exactly as "image name".
		form.AddField("image name", imagename);
		UnityWebRequest www1 = UnityWebRequest.Post(ConfigStatics.serverIP+"webservice2/savesnapshot", form);
		www1.chunkedTransfer = false;
		yield return www1.SendWebRequest();


		XmlSerializer serializer = new XmlSerializer(typeof(ApisXML.Response));
		ApisXML.Response iXML = (ApisXML.Response)serializer.Deserialize(new StringReader(www1.downloadHandler.text));
		string xml = www1.downloadHandler.text;
	}






}
