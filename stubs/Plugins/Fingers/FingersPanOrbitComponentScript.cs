// Stand-in of Fingers' (Digital Ruby) FingersPanOrbitComponentScript, project-modified: the members src/ calls, written from those callers.
using System.Reflection;
using UnityEngine;

namespace DigitalRubyShared
{
	// Sits on the main camera. Each frame while enabled:
	// - orthographic camera: the wheel zooms; desiredDistance is the orthographic size
	//   (Camera2D keeps it in step with its slider zoom);
	// - perspective camera with an OrbitTarget: a drag with the left button that did not start on an
	//   object that handles the mouse itself, or with the right button, orbits the camera round the
	//   target; the wheel moves it nearer or farther. The camera keeps looking at the target.
	// Without input the camera is left where other scripts put it.
	public class FingersPanOrbitComponentScript : MonoBehaviour
	{
		public Transform OrbitTarget;
		public float desiredDistance;
		public float MinimumDistance = 1.36f;
		public float MaximumDistance = 200f;
		public float MaximumOrthographicSize = 20f;
		public float OrbitXSpeed = 5f;          // degrees per unit of "Mouse X"
		public float OrbitYSpeed = 5f;
		public float OrbitYMinDegrees = -5f;
		public float OrbitYMaxDegrees = 89f;
		public float ZoomSpeed = 10f;           // distance per unit of wheel, times the distance / 10

		float xDegrees, yDegrees;
		bool orbiting;

		void Start()
		{
			ResetDegrees();
		}

		// Takes the orbit angles and distance from where the camera is now.
		public void ResetDegrees()
		{
			Camera cam = GetComponent<Camera>();
			if (cam != null && cam.orthographic)
			{
				if (desiredDistance <= 0f)
					desiredDistance = cam.orthographicSize;
				return;
			}
			Vector3 angles = transform.eulerAngles;
			xDegrees = angles.y;
			yDegrees = angles.x > 180f ? angles.x - 360f : angles.x;
			if (OrbitTarget != null)
				desiredDistance = Vector3.Distance(transform.position, OrbitTarget.position);
		}

		void Update()
		{
			Camera cam = GetComponent<Camera>();
			float wheel = Input.GetAxis("Mouse ScrollWheel");
			if (cam != null && cam.orthographic)
			{
				if (desiredDistance <= 0f)
					desiredDistance = cam.orthographicSize;
				if (wheel != 0f)
				{
					desiredDistance = Mathf.Clamp(desiredDistance - wheel * ZoomSpeed * Mathf.Max(1f, desiredDistance / 10f), MinimumDistance, MaximumOrthographicSize);
					cam.orthographicSize = desiredDistance;
				}
				return;
			}
			if (OrbitTarget == null)
				return;

			if (Input.GetMouseButtonDown(1) || (Input.GetMouseButtonDown(0) && !PressOnMouseHandler(cam)))
			{
				ResetDegrees();
				orbiting = true;
			}
			if (!Input.GetMouseButton(0) && !Input.GetMouseButton(1))
				orbiting = false;

			bool moved = false;
			if (orbiting)
			{
				float dx = Input.GetAxis("Mouse X"), dy = Input.GetAxis("Mouse Y");
				if (dx != 0f || dy != 0f)
				{
					xDegrees += dx * OrbitXSpeed;
					yDegrees = Mathf.Clamp(yDegrees - dy * OrbitYSpeed, OrbitYMinDegrees, OrbitYMaxDegrees);
					moved = true;
				}
			}
			if (wheel != 0f)
			{
				if (!orbiting)
					ResetDegrees();
				desiredDistance = Mathf.Clamp(desiredDistance - wheel * ZoomSpeed * Mathf.Max(1f, desiredDistance / 10f), MinimumDistance, MaximumDistance);
				moved = true;
			}
			if (moved)
			{
				Quaternion rotation = Quaternion.Euler(yDegrees, xDegrees, 0f);
				transform.rotation = rotation;
				transform.position = OrbitTarget.position - rotation * Vector3.forward * desiredDistance;
			}
		}

		// Whether the press is on a collider whose object has a script with OnMouseDown/OnMouseDrag
		// (a product, a handle): those drags belong to the object, not to the camera.
		static bool PressOnMouseHandler(Camera cam)
		{
			if (cam == null)
				return false;
			RaycastHit hit;
			if (!Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit))
				return false;
			foreach (MonoBehaviour mb in hit.collider.gameObject.GetComponents<MonoBehaviour>())
			{
				if (mb == null)
					continue;
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				if (mb.GetType().GetMethod("OnMouseDown", flags) != null || mb.GetType().GetMethod("OnMouseDrag", flags) != null)
					return true;
			}
			return false;
		}
	}
}
