// Stand-in of EasyTouch's EasyJoystick: the members src/ calls, written from those callers.
using UnityEngine;

// An on-screen joystick: a round zone of ZoneRadius pixels round JoystickPositionOffset (pixels
// from the screen's bottom-left corner). While the left button, pressed inside the zone, is held,
// the knob follows the pointer: JoystickValue is the knob's offset in [-1, 1] per axis
// times speed. Each frame the value moves XAxisTransform along the xAI axis
// and YAxisTransform along the yAI axis (their own axes), by value × seconds; inverseYAxis turns
// the Y direction round. Global namespace, as src/ names it.
public class EasyJoystick : MonoBehaviour
{
	public enum AxisInfluenced { X, Y, Z }

	public Transform XAxisTransform;
	public Transform YAxisTransform;
	public AxisInfluenced xAI = AxisInfluenced.X;
	public AxisInfluenced yAI = AxisInfluenced.Y;
	public bool inverseXAxis;
	public bool inverseYAxis;
	public Vector2 speed = new Vector2(10f, 10f);
	public Vector2 JoystickPositionOffset = new Vector2(120f, 120f);
	public float ZoneRadius = 100f;

	Vector2 m_Axis;
	bool m_Touching;

	public Vector2 JoystickValue { get { return new Vector2(m_Axis.x * speed.x, m_Axis.y * speed.y); } }

	void Update()
	{
		Vector2 mouse = Input.mousePosition;
		if (Input.GetMouseButtonDown(0) && (mouse - JoystickPositionOffset).magnitude <= ZoneRadius)
			m_Touching = true;
		if (!Input.GetMouseButton(0))
			m_Touching = false;
		if (m_Touching && ZoneRadius > 0f)
		{
			Vector2 d = (mouse - JoystickPositionOffset) / ZoneRadius;
			m_Axis = d.magnitude > 1f ? d.normalized : d;
		}
		else
			m_Axis = Vector2.zero;

		Vector2 v = JoystickValue;
		if (inverseXAxis) v.x = -v.x;
		if (inverseYAxis) v.y = -v.y;
		if (XAxisTransform != null && v.x != 0f)
			XAxisTransform.Translate(Direction(xAI) * (v.x * Time.deltaTime), Space.Self);
		if (YAxisTransform != null && v.y != 0f)
			YAxisTransform.Translate(Direction(yAI) * (v.y * Time.deltaTime), Space.Self);
	}

	static Vector3 Direction(AxisInfluenced a)
	{
		switch (a)
		{
			case AxisInfluenced.X: return Vector3.right;
			case AxisInfluenced.Y: return Vector3.up;
			case AxisInfluenced.Z: return Vector3.forward;
			default: return Vector3.one;
		}
	}
}
