/*
 * Holds the annotations parent transform and seven annotation prefab slots.
 */
using UnityEngine;

public class AnnotLists : MonoBehaviour {

	public	Transform go_annotationsParent;


	public GameObject[] 	prefabAnnotList = new GameObject[ 7 ];
	// Use this for initialization
	void Start () {
	
	}

}
