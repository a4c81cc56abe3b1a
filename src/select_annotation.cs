/*
 * Shows an annotation's interactive children when the annotation is clicked and hides them when a
 * click lands elsewhere. OnMouseDown activates every listed child. On a left press, Update
 * raycasts from newGlobalCam when CheckForRaycast is set and the first child is active. It
 * deactivates the children unless the hit is this object or one of them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class select_annotation : MonoBehaviour
{
	public bool CheckForRaycast;

	public List<GameObject> intrectableAnnotChldrn = new List<GameObject>();

	public AnnotationsController annotControllerScript;

	private void Start()
	{
	}

	private void Update()
	{
		// The first child's active state stands for the whole set, so the check runs only while
		// the children are visible.
		if (!CheckForRaycast || intrectableAnnotChldrn.Count <= 0 || !Input.GetMouseButtonDown(0) || !intrectableAnnotChldrn[0].activeSelf)
		{
			return;
		}
		bool hitSelf = false;
		bool hitChild = false;
		Physics.Raycast(mousePointer.newGlobalCam.ScreenPointToRay(Input.mousePosition), out var hitInfo, 1000f);
		if (hitInfo.collider != null)
		{
			// A click on one of the listed children keeps them shown. A click on another collider
			// hides them, and a cast that hits nothing leaves them as they are.
			if (hitInfo.collider.gameObject != base.gameObject)
			{
				foreach (GameObject item in intrectableAnnotChldrn)
				{
					if (hitInfo.collider.gameObject == item)
					{
						hitChild = true;
					}
				}
				if (!hitChild)
				{
					DectivateAnnotChild();
				}
			}
			else
			{
				hitSelf = true;
			}
		}
		// Casts the same ray again. Here a hit on layer 18 is also spared, along with this object
		// and its children.
		Physics.Raycast(mousePointer.newGlobalCam.ScreenPointToRay(Input.mousePosition), out hitInfo, 1000f);
		if (!(hitInfo.collider != null) || hitSelf || hitChild || hitInfo.collider.gameObject.layer == 18)
		{
			return;
		}
		DectivateAnnotChild();
	}

	private void OnMouseDown()
	{
		ActivateAnnotChild();
	}

	/// <summary>
	/// Sets every listed child inactive; ActivateAnnotChild below does the reverse for the same
	/// list.
	/// </summary>
	private void DectivateAnnotChild()
	{
		foreach (GameObject item in intrectableAnnotChldrn)
		{
			item.SetActive(false);
		}
	}

	private void ActivateAnnotChild()
	{
		foreach (GameObject item in intrectableAnnotChldrn)
		{
			item.SetActive(true);
		}
	}

	private void OnAnnotDownFunction()
	{
	}

	private void OnAnnotDragFunction()
	{
	}
}
