/*
 * Keeps its GameObject alive across scene loads and holds static flags and a split list.
 * filenamecatch waits for a request, treats the exact reply "sorry_no_file" as empty and leaves
 * split unchanged in that case. Otherwise it trims the reply and splits it on commas, so "a,b"
 * becomes two entries. gotonext sets both redo and guicre.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;

public class tryme : MonoBehaviour {
	public static bool redo;
	public static string[] split;
	public static bool guicre;
	public static string clicked = "";
	
	private string str = "";
	
	void Start () {
		DontDestroyOnLoad(gameObject);
	}
	
	void gotonext(){
		redo = true;
		guicre = true;
	}
	
	IEnumerator filenamecatch(UnityWebRequest filename){
		yield return filename.SendWebRequest();
		if(filename.error != null){
			Debug.Log("WWW Error: "+filename.error);
		}
		str = filename.downloadHandler.text;
		string no_file = "sorry_no_file";
		if(no_file == str){
			str = "";
			print(str);
		}else{
			str = str.Trim();
			split = str.Split(',');
		}
	}
}
