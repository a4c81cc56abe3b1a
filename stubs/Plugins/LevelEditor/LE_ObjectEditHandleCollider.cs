// Stand-in of the Runtime Level Editor's LE_ObjectEditHandleCollider (project-modified): the members src/ calls, written from those callers.
using UnityEngine;

// One draggable part of an edit handle. A drag (OnMouseDown/Drag/Up through the main camera):
// MOVE slides the object along Axis, following the pointer; ROTATE turns it round the world Y
// axis by the angle the pointer sweeps round it; SCALE scales it by the pointer's vertical travel
// (1 + pixels / 200). ifRotating is true while a rotation drag lasts (WallDistanceMeasureTool
// reads it).
public class LE_ObjectEditHandleCollider : MonoBehaviour
{
	public enum EKind { MOVE, ROTATE, SCALE }

	public static bool ifRotating;

	public LE_ObjectEditHandle Handle;
	public EKind Kind;
	public Vector3 Axis = Vector3.right;

	Vector3 m_startPoint, m_startPos, m_startScale, m_startMouse;
	Quaternion m_startRot;
	Plane m_plane;
	bool m_dragging;

	Transform TargetTransform { get { return Handle != null && Handle.Target != null ? Handle.Target.transform : null; } }

	void OnMouseDown()
	{
		Transform t = TargetTransform;
		Camera cam = Camera.main;
		if (t == null || cam == null)
			return;
		m_startPos = t.position;
		m_startRot = t.rotation;
		m_startScale = t.localScale;
		m_startMouse = Input.mousePosition;
		if (Kind == EKind.MOVE)
		{
			Vector3 n = Vector3.Cross(Axis, Vector3.Cross(cam.transform.forward, Axis));
			if (n.sqrMagnitude < 1e-6f)
				n = cam.transform.forward;
			m_plane = new Plane(n.normalized, transform.position);
		}
		else
		{
			m_plane = new Plane(Vector3.up, t.position);
		}
		m_dragging = PointerOnPlane(cam, out m_startPoint);
		if (Kind == EKind.ROTATE && m_dragging)
			ifRotating = true;
	}

	void OnMouseDrag()
	{
		Transform t = TargetTransform;
		Camera cam = Camera.main;
		if (!m_dragging || t == null || cam == null)
			return;
		LE_Object obj = Handle.Target;
		Vector3 p;
		switch (Kind)
		{
			case EKind.MOVE:
				if (!obj.IsMovable || !PointerOnPlane(cam, out p))
					return;
				t.position = m_startPos + Axis * Vector3.Dot(p - m_startPoint, Axis);
				break;
			case EKind.ROTATE:
				if (!obj.IsRotatable || !PointerOnPlane(cam, out p))
					return;
				Vector3 a = m_startPoint - m_startPos, b = p - m_startPos;
				a.y = 0f; b.y = 0f;
				if (a.sqrMagnitude < 1e-8f || b.sqrMagnitude < 1e-8f)
					return;
				float angle = Vector3.SignedAngle(a, b, Vector3.up);
				t.rotation = Quaternion.AngleAxis(angle, Vector3.up) * m_startRot;
				break;
			default:
				if (!obj.IsScalable)
					return;
				float factor = Mathf.Max(0.05f, 1f + (Input.mousePosition.y - m_startMouse.y) / 200f);
				t.localScale = m_startScale * factor;
				break;
		}
		if (Handle != null)
			Handle.transform.position = t.position;
	}

	void OnMouseUp()
	{
		m_dragging = false;
		if (Kind == EKind.ROTATE)
			ifRotating = false;
	}

	bool PointerOnPlane(Camera cam, out Vector3 point)
	{
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		float d;
		if (m_plane.Raycast(ray, out d))
		{
			point = ray.GetPoint(d);
			return true;
		}
		point = Vector3.zero;
		return false;
	}
}
