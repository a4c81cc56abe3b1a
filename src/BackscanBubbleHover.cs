using UnityEngine;

/// <summary>
/// Hover component with an empty Start, so attaching it changes nothing.
/// </summary>
public class BackscanBubbleHover : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
}
