/*
 * Component that only logs a fixed message when it starts.
 */
using UnityEngine;
public class testGzipWebGL : MonoBehaviour {
	void Start(){
		Debug.Log("Only for WebGL");
	}
}
