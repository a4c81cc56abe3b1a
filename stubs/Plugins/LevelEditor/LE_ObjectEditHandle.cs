// Stand-in of the Runtime Level Editor's edit handle: the parts that LE_Object's callers rely on, written from those callers.
using System.Collections.Generic;
using UnityEngine;

// The handle of an LE_Object in edit: a separate object at the edited object's position with
// collider parts that the mouse drags (LE_ObjectEditHandleCollider): in MOVE one arm per world
// axis (no Y arm when the object may not move on Y), in ROTATE a flat ring part round the Y axis,
// in SCALE one box. The arms reach past the object so that a press on the object itself still
// hits the object.
public class LE_ObjectEditHandle : MonoBehaviour
{
	public LE_Object Target;
	public LE_EObjectEditMode Mode;

	readonly List<GameObject> m_moveArms = new List<GameObject>();
	readonly List<LE_ObjectEditHandleCollider> m_parts = new List<LE_ObjectEditHandleCollider>();

	internal void Init(LE_Object target, LE_EObjectEditMode mode)
	{
		Target = target;
		Mode = mode;
		switch (mode)
		{
			case LE_EObjectEditMode.MOVE:
			case LE_EObjectEditMode.SMART:
				AddPart("MoveX", LE_ObjectEditHandleCollider.EKind.MOVE, Vector3.right, true);
				if (target.IsMovableOnY)
					AddPart("MoveY", LE_ObjectEditHandleCollider.EKind.MOVE, Vector3.up, true);
				AddPart("MoveZ", LE_ObjectEditHandleCollider.EKind.MOVE, Vector3.forward, true);
				break;
			case LE_EObjectEditMode.ROTATE:
				AddPart("RotateY", LE_ObjectEditHandleCollider.EKind.ROTATE, Vector3.up, false);
				break;
			case LE_EObjectEditMode.SCALE:
				AddPart("Scale", LE_ObjectEditHandleCollider.EKind.SCALE, Vector3.one, false);
				break;
		}
	}

	void AddPart(string partName, LE_ObjectEditHandleCollider.EKind kind, Vector3 axis, bool moveArm)
	{
		GameObject go = new GameObject(partName);
		go.transform.parent = transform;
		go.AddComponent<BoxCollider>();
		LE_ObjectEditHandleCollider c = go.AddComponent<LE_ObjectEditHandleCollider>();
		c.Handle = this;
		c.Kind = kind;
		c.Axis = axis;
		m_parts.Add(c);
		if (moveArm)
			m_moveArms.Add(go);
	}

	internal void SetMoveArmsActive(bool active)
	{
		foreach (GameObject arm in m_moveArms)
			if (arm != null)
				arm.SetActive(active);
	}

	internal void Calibrate()
	{
		if (Target == null)
			return;
		Bounds b = Target.WorldBounds();
		transform.position = Target.transform.position;
		transform.rotation = Quaternion.identity;
		float size = Mathf.Max(0.1f, Mathf.Max(b.extents.x, Mathf.Max(b.extents.y, b.extents.z)));
		float thick = size * 0.15f;
		foreach (LE_ObjectEditHandleCollider part in m_parts)
		{
			BoxCollider box = part.GetComponent<BoxCollider>();
			Transform t = part.transform;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			Vector3 offset = b.center - Target.transform.position;
			switch (part.Kind)
			{
				case LE_ObjectEditHandleCollider.EKind.MOVE:
					// An arm from the object's side outwards along its axis.
					float reach = Vector3.Dot(b.extents, new Vector3(Mathf.Abs(part.Axis.x), Mathf.Abs(part.Axis.y), Mathf.Abs(part.Axis.z)));
					t.localPosition = offset + part.Axis * (reach + size * 0.5f);
					box.size = new Vector3(thick, thick, thick) + part.Axis * (size - thick);
					break;
				case LE_ObjectEditHandleCollider.EKind.ROTATE:
					// A flat plate round the object, at its top.
					t.localPosition = offset + Vector3.up * (b.extents.y + thick);
					box.size = new Vector3(b.size.x + size, thick * 0.5f, b.size.z + size);
					break;
				default:
					t.localPosition = offset + Vector3.up * (b.extents.y + size * 0.5f);
					box.size = new Vector3(size * 0.5f, size * 0.5f, size * 0.5f);
					break;
			}
			box.center = Vector3.zero;
		}
	}

	void LateUpdate()
	{
		if (Target == null)
		{
			Destroy(gameObject);
			return;
		}
		transform.position = Target.transform.position;
	}
}
