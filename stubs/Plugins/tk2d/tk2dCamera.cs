// Stand-in of 2D Toolkit's tk2dCamera and tk2dCameraAnchor: the members src/ calls, written from those callers.
using UnityEngine;

/// <summary>tk2d's pixel-perfect camera; src/ passes it to tk2dSpriteCollectionSize.ForTk2dCamera.</summary>
public class tk2dCamera : MonoBehaviour
{
}

/// <summary>Pins an object to a point of the tk2dCamera's view; src/ only keeps one in a field.</summary>
public class tk2dCameraAnchor : MonoBehaviour
{
}
