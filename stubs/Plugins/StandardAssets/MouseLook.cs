// Stand-in of Standard Assets' MouseLook, project-modified (knobDirX/knobDirY): the members src/ calls, written from those callers.
using UnityEngine;

// Turns its object: round the Y axis (MouseX), round its X axis (MouseY) or both. Each frame the
// on-screen knob's direction (knobDirX, knobDirY, set by VPad: ±0.1 and ±0.05 steps) turns it by
// that times the sensitivity, and the mouse turns it while the right button is held. The pitch
// stays between minimumY and maximumY. Global namespace, as src/ names it.
public class MouseLook : MonoBehaviour
{
	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }

	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15f;
	public float sensitivityY = 15f;
	public float minimumY = -60f;
	public float maximumY = 60f;
	public float knobDirX;
	public float knobDirY;

	float rotationY;

	void Start()
	{
		float x = transform.localEulerAngles.x;
		rotationY = -(x > 180f ? x - 360f : x);
	}

	void Update()
	{
		float dx = knobDirX, dy = knobDirY;
		if (Input.GetMouseButton(1))
		{
			dx += Input.GetAxis("Mouse X");
			dy += Input.GetAxis("Mouse Y");
		}
		if (axes != RotationAxes.MouseY && dx != 0f)
			transform.Rotate(0f, dx * sensitivityX, 0f);
		if (axes != RotationAxes.MouseX && dy != 0f)
		{
			rotationY = Mathf.Clamp(rotationY + dy * sensitivityY, minimumY, maximumY);
			Vector3 e = transform.localEulerAngles;
			transform.localEulerAngles = new Vector3(-rotationY, e.y, e.z);
		}
	}
}
