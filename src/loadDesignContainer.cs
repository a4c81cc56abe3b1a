using UnityEngine;
using ApisXML;
/// <summary>
/// Holds one loaded Design.
/// </summary>
public class loadDesignContainer : MonoBehaviour {
	public Design LoadedDesign;
	// Use this for initialization
	void Start () {
	
	}

}
