// Stand-in of the Unify-wiki ObjImporter: the members src/ calls, written from those callers.
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

// Reads a downloaded OBJ into one Mesh (a submesh per usemtl), as productXmlParser.ImportMesh
// asks: the finished request's text is the OBJ.
public class ObjImporter : MonoBehaviour
{
	public Mesh ImportFile(string url, UnityWebRequest www)
	{
		string text = www != null && www.downloadHandler != null && !www.isNetworkError && !www.isHttpError ? www.downloadHandler.text : null;
		if (text == null && !string.IsNullOrEmpty(url) && File.Exists(url))
			text = File.ReadAllText(url);
		if (text == null)
		{
			Debug.Log("ObjImporter: nothing to read at " + url);
			return null;
		}
		string name = Path.GetFileNameWithoutExtension((url ?? "").Split('?')[0]);
		return ObjModel.Parse(text).BuildMesh(name.Length > 0 ? name : "ImportedMesh");
	}
}
