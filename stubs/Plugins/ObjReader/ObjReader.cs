// Stand-in of ObjReader (Starscene, project-modified): the members src/ calls, written from those callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

// Turns an OBJ file (and its MTL and textures) into a GameObject with a MeshFilter and a
// MeshRenderer: one mesh, a submesh and a material per usemtl. The conversion runs as a
// coroutine on this component; the returned ObjData reports isDone and then holds the object in
// gameObjects[0] (gameObjects stays null when the OBJ could not be read or has no faces).
// A file is a URL (http, file) or a path; isText means the arguments are the OBJ and MTL texts.
public class ObjReader : MonoBehaviour
{
	public class ObjData
	{
		public bool isDone;
		public GameObject[] gameObjects;
		public string error;
	}

	public ObjData ConvertFileAsync(string objFile)
	{
		return CustomConvertFileAsync(objFile, "", "", true, false, null, false);
	}

	// clientBuild and dummyXml name where the project's files come from; a URL or path says that
	// here, so they change nothing. Materials with an opacity below 1 are copies of
	// transparentMaterial when it is given.
	public ObjData CustomConvertFileAsync(string objFile, string mtlFile, string textureFolder, bool clientBuild, bool dummyXml, Material transparentMaterial, bool isText)
	{
		ObjData data = new ObjData();
		StartCoroutine(Convert(data, objFile, mtlFile, textureFolder, transparentMaterial, isText));
		return data;
	}

	IEnumerator Convert(ObjData data, string objFile, string mtlFile, string textureFolder, Material transparentMaterial, bool isText)
	{
		string[] got = new string[1];
		string objText = null, mtlText = null;
		string objName = "ObjReader object";
		if (isText)
		{
			objText = objFile;
			mtlText = mtlFile;
		}
		else
		{
			yield return ReadText(objFile, got);
			objText = got[0];
			if (objText == null)
			{
				Fail(data, "could not read " + objFile);
				yield break;
			}
			objName = NameOf(objFile);
		}

		ObjModel model = ObjModel.Parse(objText);
		if (model.materialOrder.Count == 0)
		{
			Fail(data, "no faces in " + (isText ? "the OBJ text" : objFile));
			yield break;
		}

		// The MTL: the one given, else the mtllib next to the OBJ.
		if (!isText)
		{
			string mtlPath = !string.IsNullOrEmpty(mtlFile) ? mtlFile : (model.mtlLibs.Count > 0 ? Sibling(objFile, model.mtlLibs[0]) : null);
			if (!string.IsNullOrEmpty(mtlPath))
			{
				got[0] = null;
				yield return ReadText(mtlPath, got);
				mtlText = got[0];
			}
			if (string.IsNullOrEmpty(textureFolder))
				textureFolder = FolderOf(!string.IsNullOrEmpty(mtlPath) ? mtlPath : objFile);
		}
		MtlLibrary lib = MtlLibrary.Parse(mtlText);

		// Textures, each once.
		Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
		foreach (string matName in model.materialOrder)
		{
			MtlLibrary.Entry e;
			if (!lib.entries.TryGetValue(matName, out e) || string.IsNullOrEmpty(e.diffuseMap) || textures.ContainsKey(e.diffuseMap))
				continue;
			Texture2D[] tex = new Texture2D[1];
			yield return ReadTexture(TexturePath(textureFolder, e.diffuseMap), tex);
			textures[e.diffuseMap] = tex[0];
		}

		Mesh mesh = model.BuildMesh(objName);
		Material[] mats = new Material[model.materialOrder.Count];
		for (int i = 0; i < mats.Length; i++)
		{
			string matName = model.materialOrder[i];
			MtlLibrary.Entry e;
			lib.entries.TryGetValue(matName, out e);
			float opacity = e != null ? e.opacity : 1f;
			Material m;
			if (opacity < 1f && transparentMaterial != null)
				m = new Material(transparentMaterial);
			else
				m = new Material(Shader.Find("Standard"));
			m.name = matName.Length > 0 ? matName : "Default";
			Color c = e != null ? e.diffuse : Color.white;
			c.a = opacity;
			m.color = c;
			Texture2D t;
			if (e != null && !string.IsNullOrEmpty(e.diffuseMap) && textures.TryGetValue(e.diffuseMap, out t) && t != null)
				m.mainTexture = t;
			mats[i] = m;
		}

		GameObject go = new GameObject(objName);
		go.AddComponent<MeshFilter>().sharedMesh = mesh;
		go.AddComponent<MeshRenderer>().sharedMaterials = mats;
		data.gameObjects = new[] { go };
		data.isDone = true;
	}

	static void Fail(ObjData data, string why)
	{
		Debug.Log("ObjReader: " + why);
		data.error = why;
		data.gameObjects = null;
		data.isDone = true;
	}

	static string Address(string file)
	{
		string f = (file ?? "").Trim();
		if (f.Contains("://") || Path.IsPathRooted(f))
			return f;
		return Path.GetFullPath(f);
	}

	static IEnumerator ReadText(string file, string[] result)
	{
		using (UnityWebRequest www = UnityWebRequest.Get(Address(file)))
		{
			yield return www.SendWebRequest();
			if (www.isNetworkError || www.isHttpError)
			{
				Debug.Log("ObjReader: " + file + ": " + www.error);
				result[0] = null;
			}
			else
				result[0] = www.downloadHandler.text;
		}
	}

	static IEnumerator ReadTexture(string file, Texture2D[] result)
	{
		using (UnityWebRequest www = UnityWebRequestTexture.GetTexture(Address(file)))
		{
			yield return www.SendWebRequest();
			if (www.isNetworkError || www.isHttpError)
			{
				Debug.Log("ObjReader: texture " + file + ": " + www.error);
				result[0] = null;
			}
			else
			{
				result[0] = DownloadHandlerTexture.GetContent(www);
				if (result[0] != null)
					result[0].name = Path.GetFileNameWithoutExtension(file);
			}
		}
	}

	static string NameOf(string file)
	{
		string f = (file ?? "").Trim();
		int q = f.IndexOfAny(new[] { '?', '#' });
		if (q >= 0) f = f.Substring(0, q);
		f = f.Replace('\\', '/').TrimEnd('/');
		string n = Path.GetFileNameWithoutExtension(f.Substring(f.LastIndexOf('/') + 1));
		return n.Length > 0 ? n : "ObjReader object";
	}

	static string FolderOf(string file)
	{
		string f = (file ?? "").Trim().Replace('\\', '/');
		int slash = f.LastIndexOf('/');
		return slash >= 0 ? f.Substring(0, slash + 1) : "";
	}

	static string Sibling(string file, string name)
	{
		if (name.Contains("://") || Path.IsPathRooted(name))
			return name;
		return FolderOf(file) + name;
	}

	static string TexturePath(string folder, string map)
	{
		string m = map.Replace('\\', '/');
		if (m.Contains("://") || Path.IsPathRooted(m))
			return m;
		if (string.IsNullOrEmpty(folder))
			return m;
		return folder.EndsWith("/") ? folder + m : folder + "/" + m;
	}
}
