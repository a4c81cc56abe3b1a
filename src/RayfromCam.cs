/*
 * Holds only two Transform references that can be set in the inspector; it has no methods.
 */
using UnityEngine;

public class RayfromCam : MonoBehaviour
{
    public Transform l1;
    public Transform l2;
}
