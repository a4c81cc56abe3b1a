using UnityEngine;

/// <summary>
/// Empty behaviour with an explicit constructor.
/// </summary>
public class NewBehaviourScript : MonoBehaviour
{
	public NewBehaviourScript ()
	{
	}

	// Use this for initialization
	void Start ()
	{
	
	}

}
