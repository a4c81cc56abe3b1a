using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// Appends an item to an XML file whose text holds the running count, then rewrites the file.
/// </summary>
public class xmls : MonoBehaviour {

	void Start()
	{
		string path = Path.Combine(Application.persistentDataPath, "savedt.xml");

		// FileStream takes a local file path, not a URL.
		FileStream fs = new FileStream(path, FileMode.OpenOrCreate,FileAccess.ReadWrite,FileShare.ReadWrite); //filepath is the path of xml file where you want to create

		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		// Load throws on an empty or newly created file, since it has no root element.
		if (fs.Length == 0)
			xmlDoc.AppendChild(xmlDoc.CreateElement("Items"));
		else
			xmlDoc.Load(fs); //load from the file stream it will load the xml file 
		fs.Close(); //close he fs if the file is laoded

		//Xml file will get save with "This is item #" and files count attached to it 
		
		XmlElement xmlelem =  xmlDoc.CreateElement("Item"); //xml element with name Item 
        
		// The count covers every child node of the root, comments and whitespace included, so the
		// number can go past the number of items.
		xmlelem.InnerText = "This is item #" + (xmlDoc.DocumentElement.ChildNodes.Count + 1).ToString() + "!"; //give value to XML file 
		
		xmlDoc.DocumentElement.InsertAfter(xmlelem, xmlDoc.DocumentElement.LastChild); // insert the xmlelement inside the root element and in last child 

		// Truncate clears the old contents before Save so a shorter document leaves no trailing
		// bytes.
		FileStream fs1 = new FileStream(path, FileMode.Truncate,FileAccess.Write,FileShare.ReadWrite); // filestream again to save the edited xml file it will save the file in same file(if want to save it in other file give new path) 

		xmlDoc.Save(fs1); //save the xml file
		fs1.Close(); // close the fs1 

	}
}
