// Stand-in of the Runtime Level Editor's LE_Object (project-modified): the members src/ calls, written from those callers.
using System;
using UnityEngine;

// An object that the user may move, rotate or scale with a handle. Setting EditMode to MOVE,
// ROTATE or SCALE puts an edit handle (m_editHandle) on it; NO_EDIT or DestroyHandle() removes it.
// Global namespace, as src/ names it without a using.
public class LE_Object : MonoBehaviour
{
	[SerializeField] LE_EObjectEditMode m_editMode = LE_EObjectEditMode.NO_EDIT;
	public bool IsMovable = true;
	public bool IsMovableOnY = true;
	public bool IsRotatable = true;
	public bool IsScalable = true;

	[NonSerialized] public LE_ObjectEditHandle m_editHandle;
	[NonSerialized] bool m_moveGizmoActive = true;

	public LE_EObjectEditMode EditMode
	{
		get { return m_editMode; }
		set
		{
			m_editMode = value;
			if (value == LE_EObjectEditMode.NO_EDIT)
			{
				DestroyHandle();
				return;
			}
			if (m_editHandle != null && m_editHandle.Mode == value)
				return;
			DestroyHandle();
			CreateHandle(value);
		}
	}

	void CreateHandle(LE_EObjectEditMode mode)
	{
		GameObject go = new GameObject("LE_ObjectEditHandle (" + name + ")");
		m_editHandle = go.AddComponent<LE_ObjectEditHandle>();
		m_editHandle.Init(this, mode);
		CalibrateHandleColliders();
		if (mode == LE_EObjectEditMode.MOVE)
			m_editHandle.SetMoveArmsActive(m_moveGizmoActive);
	}

	public void DestroyHandle()
	{
		if (m_editHandle != null)
		{
			m_editHandle.gameObject.SetActive(false);
			Destroy(m_editHandle.gameObject);
		}
		m_editHandle = null;
	}

	// Fits the handle's colliders to the object's current size and puts the handle on it.
	public void CalibrateHandleColliders()
	{
		if (m_editHandle != null)
			m_editHandle.Calibrate();
	}

	// Shows (true) or hides (false) the move arrows; SelectSceneItems hides them while an item
	// may not move.
	public void DisableMoveGizmo(bool active)
	{
		m_moveGizmoActive = active;
		if (m_editHandle != null)
			m_editHandle.SetMoveArmsActive(active);
	}

	// The object's size in the world: its renderers' bounds, else its colliders', else its scale.
	internal Bounds WorldBounds()
	{
		bool any = false;
		Bounds b = new Bounds(transform.position, Vector3.zero);
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
		{
			if (!any) { b = r.bounds; any = true; } else b.Encapsulate(r.bounds);
		}
		if (!any)
		{
			foreach (Collider c in GetComponentsInChildren<Collider>())
			{
				if (!any) { b = c.bounds; any = true; } else b.Encapsulate(c.bounds);
			}
		}
		if (!any)
			b = new Bounds(transform.position, transform.lossyScale);
		return b;
	}

	void OnDestroy()
	{
		DestroyHandle();
	}
}
