using UnityEngine;

/// <summary>
/// Has no behaviour; Start is empty.
/// </summary>
public class Testmesh_child_mask : MonoBehaviour {

	// Use this for initialization
	void Start () 

	{
		
	}
}
