// Engine stand-in: how Unity finds the collider under the pointer for OnMouse* messages (SendMouseEvents).
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Camera
	{
		// Cameras by depth, highest first (of equal depths the later one, as Unity's last-wins loop); each camera
		// that draws to the screen and holds the point casts its ray against its culling mask minus Ignore Raycast, up to its far plane;
		// the first hit decides.
		internal static GameObject Internal_PickForMouse(Vector3 screenPoint)
		{
			List<Camera> cams = new List<Camera>();
			foreach (Camera c in allCameras) if (c != null && c.isActiveAndEnabled) cams.Add(c);
			for (int i = 1; i < cams.Count; i++)
			{
				Camera c = cams[i];
				int j = i - 1;
				while (j >= 0 && cams[j].depth > c.depth) { cams[j + 1] = cams[j]; j--; }
				cams[j + 1] = c;
			}
			for (int i = cams.Count - 1; i >= 0; i--)
			{
				Camera cam = cams[i];
				if (cam.targetTexture != null || !cam.pixelRect.Contains(screenPoint)) continue;
				Ray ray = cam.ScreenPointToRay(screenPoint);
				float along = Vector3.Dot(ray.direction, cam.transform.forward);
				float distance = Mathf.Approximately(along, 0f) ? Mathf.Infinity : Mathf.Abs((cam.farClipPlane - cam.nearClipPlane) / along);
				int mask = cam.cullingMask & cam.eventMask & Physics.DefaultRaycastLayers;
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit, distance, mask)) return hit.collider.gameObject;
			}
			return null;
		}
	}
}
