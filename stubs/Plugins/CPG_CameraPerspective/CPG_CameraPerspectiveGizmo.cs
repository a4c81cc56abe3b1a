// Stand-in of the Camera Perspective Gizmo asset's CPG_CameraPerspectiveGizmo (its CPG_MouseReporter is in src/): the members src/ calls, written from those callers.
using UnityEngine;

namespace CPG_CameraPerspective
{
	// The view cube: each of its buttons (a collider with a CPG_MouseReporter) reports a click
	// here. A side button turns the camera to look at the same pivot point (m_pivotDistance in
	// front of it) from that side; PROJECTION switches the camera between perspective and
	// orthographic.
	public class CPG_CameraPerspectiveGizmo : MonoBehaviour
	{
		public enum EButtonTypes { FRONT, BACK, LEFT, RIGHT, TOP, BOTTOM, PROJECTION }

		[SerializeField] Camera m_camera;
		[SerializeField] float m_pivotDistance = 10f;

		Camera TargetCamera { get { return m_camera != null ? m_camera : Camera.main; } }

		public void ReportOnMouseUpAsButton(EButtonTypes button)
		{
			Camera cam = TargetCamera;
			if (cam == null)
				return;
			if (button == EButtonTypes.PROJECTION)
			{
				cam.orthographic = !cam.orthographic;
				return;
			}
			Transform t = cam.transform;
			Vector3 pivot = t.position + t.forward * m_pivotDistance;
			Vector3 look;
			Vector3 up = Vector3.up;
			switch (button)
			{
				case EButtonTypes.FRONT: look = Vector3.forward; break;
				case EButtonTypes.BACK: look = Vector3.back; break;
				case EButtonTypes.LEFT: look = Vector3.right; break;
				case EButtonTypes.RIGHT: look = Vector3.left; break;
				case EButtonTypes.TOP: look = Vector3.down; up = Vector3.forward; break;
				default: look = Vector3.up; up = Vector3.forward; break;
			}
			t.rotation = Quaternion.LookRotation(look, up);
			t.position = pivot - look * m_pivotDistance;
		}
	}
}
