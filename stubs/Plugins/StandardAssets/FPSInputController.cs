// Stand-in of Standard Assets' FPSInputController: the members src/ calls, written from those callers.
using UnityEngine;

// Walks its object: directionVector (x sideways, z forwards, in the object's own frame; VPad sets
// it from the on-screen pad and the keyboard axes) moves it at `speed` units per second over the
// ground, whatever the object's pitch. Global namespace, as src/ names it.
public class FPSInputController : MonoBehaviour
{
	public Vector3 directionVector;
	public float speed = 6f;

	void Update()
	{
		Vector3 d = directionVector;
		if (d.sqrMagnitude > 1f)
			d = d.normalized;
		if (d == Vector3.zero)
			return;
		Vector3 forward = transform.forward;
		forward.y = 0f;
		forward = forward.sqrMagnitude > 1e-6f ? forward.normalized : Vector3.forward;
		Vector3 right = new Vector3(forward.z, 0f, -forward.x);
		transform.position += (right * d.x + forward * d.z) * (speed * Time.deltaTime);
	}
}
