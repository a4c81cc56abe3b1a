/*
 * Downloads a supplier XML document, fills the static Supplier array that other scripts read, and
 * starts a separate download for each supplier's logo. Start picks a base URL by the static mode
 * index, and getFile fetches and parses the document. ProcessSuppliers fills id, title and website
 * for each node, while getLogo coroutines write the logos in later. done becomes true once all
 * text fields are set, before the logos have necessarily arrived, so readers must check each logo
 * for null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;
/* class Supplier
 * store all the attributes of each supplier
 * allows the GUI text to write easily
 */
public class Supplier {
	public int id;
	public string title;
	public string website;
	public Texture2D logo;
	
	/// <summary>
	/// Builds a multi-line description using CRLF breaks, with the id passed through
	/// Convert.ToInt16.
	/// </summary>
	public override string ToString(){
		string s = "id: "+Convert.ToInt16(id);
		s += "\r\nTitle: "+title;
		s += "\r\nWebsite: "+this.website;
		return s;
	}
}

/* class ParseXML
 * loads the suppliers and their logos from the xml
 */
public class ParseXML : MonoBehaviour {
	public static bool done = false;
	public static Supplier[] supplier;
	/// <summary>
	/// Index into baseurl; 1 selects the second entry.
	/// </summary>
	public static int mode = 1; 
	
	public static string[] baseurl = {"http://localhost/xml/",ConfigStatics.serverIP+"media/player/"};
	
	private const string XML_FILE = "supplier.xml";		
	
	void Awake () {
		// Reset in both Awake and Start, so readers polling the static flag never see a true value
		// left over from an earlier load.
		done = false;
	}
  
	void Start () {
		string url_link = baseurl[mode];
		
		StartCoroutine(getFile(url_link+XML_FILE));
		done = false;
	}
	
	IEnumerator getFile(string url){
		ConfigStatics.PrintIt("parseXML","xml url : "+url);
		var www = UnityEngine.Networking.UnityWebRequest.Get(url);
		www.chunkedTransfer = false;

		yield return www.SendWebRequest();
		if(www.error == null){
			var doc = new XmlDocument();
			// With no resolver, external resources referenced by the document are not fetched
			// during LoadXml.
			doc.XmlResolver = null;
			doc.LoadXml(www.downloadHandler.text);
			
			int nodecount = doc.SelectNodes("suppliers/supplier").Count;
		
			// The array is sized to the node count before ProcessSuppliers fills it by position.
			supplier = new Supplier[nodecount];
		
			ProcessSuppliers(doc.SelectNodes("suppliers/supplier"));
		}else{
			ConfigStatics.PrintIt("parseXML","ERROR: "+ www.error);	
		}
   }
   
   void ProcessSuppliers(XmlNodeList nodes){
		int i = 0;
		ConfigStatics.PrintIt("parseXML","hi");
		foreach(XmlNode node in nodes){
			supplier[i] = new Supplier();
			supplier[i].id = Convert.ToInt16(node.Attributes.GetNamedItem("id").Value);
			supplier[i].title = node.SelectSingleNode("title").InnerText;
			
		
			//Supplier logo
			XmlNode logoElement = node.SelectSingleNode("logo");
			string logo = logoElement.InnerText;
			// i is passed by value, so each logo coroutine writes its own slot even though the
			// loop keeps advancing.
			StartCoroutine(getLogo(logo,i));
		
			
			supplier[i].website = node.SelectSingleNode("website").InnerText;
			ConfigStatics.PrintIt("parseXML",supplier[i].website);
			i++;
		}	
		done = true;	
	}
	/* 
	* Parse Logos
	*/
	IEnumerator getLogo(string logo, int i) {
    	print(logo);
    	// This placeholder is replaced by the downloaded texture after the request completes.
    	Texture2D texture = new Texture2D(195, 97);
		var www = UnityEngine.Networking.UnityWebRequestTexture.GetTexture(logo);
		www.chunkedTransfer = false;
    	yield return www.SendWebRequest();
		texture = ((UnityEngine.Networking.DownloadHandlerTexture)www.downloadHandler).texture;
    	supplier[i].logo = texture;
	}
}
