using UnityEngine;

/// <summary>
/// Only exposes a handler transform; nothing runs at start.
/// </summary>
public class SetHandler : MonoBehaviour {
    public Transform handler;
	// Use this for initialization
	void Start () {        
    }
}
