// Stand-in of the OutlineSystem asset's component: src/ names the type only (fields in Camera3D2, ActivateTools, DrawLine76).
using UnityEngine;

public class OutlineSystem : MonoBehaviour
{
}
