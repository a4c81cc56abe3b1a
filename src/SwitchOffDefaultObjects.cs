/*
 * Deactivates its own game object four seconds after Start via a coroutine.
 */
using UnityEngine;
using System.Collections;

public class SwitchOffDefaultObjects : MonoBehaviour {

	void Start ()
	{
		StartCoroutine (SwitchObjOff ());
	}

	IEnumerator SwitchObjOff()
	{
		yield return new WaitForSeconds (4);
		gameObject.SetActive (false);
	}
}
