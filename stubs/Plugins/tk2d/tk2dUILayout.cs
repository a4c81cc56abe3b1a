// Stand-in of 2D Toolkit's UI layout types (tk2dUILayout, tk2dUILayoutContainer, tk2dUILayoutItem), tk2dUIMask and
// tk2dUIBaseDemoController: the members src/ calls, written from those callers.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A laid-out rectangle of UI.</summary>
public class tk2dUILayout : MonoBehaviour
{
}

/// <summary>One entry of a layout container: the layout it holds and how it is sized.</summary>
[Serializable]
public class tk2dUILayoutItem
{
	public bool fixedSize = false;
	public tk2dUILayout layout = null;
	public GameObject gameObj = null;

	/// <summary>An entry that keeps its layout's own size.</summary>
	public static tk2dUILayoutItem FixedSizeLayoutItem()
	{
		return new tk2dUILayoutItem { fixedSize = true };
	}
}

/// <summary>A layout that holds an ordered list of entries (a scrollable area's content).</summary>
public class tk2dUILayoutContainer : tk2dUILayout
{
	public List<tk2dUILayoutItem> layoutItems = new List<tk2dUILayoutItem>();

	public int ItemCount { get { return layoutItems.Count; } }

	/// <summary>Puts layout into the list at index (clamped to the list), carried by item.</summary>
	public void AddLayoutAtIndex(tk2dUILayout layout, tk2dUILayoutItem item, int index)
	{
		if (item == null) item = new tk2dUILayoutItem();
		item.layout = layout;
		item.gameObj = layout != null ? layout.gameObject : null;
		index = Mathf.Clamp(index, 0, layoutItems.Count);
		layoutItems.Insert(index, item);
	}
}

/// <summary>
/// A box that hides what lies behind it: size (width, height) and depth. Build makes the box mesh on the object's
/// MeshFilter, when it has one.
/// </summary>
public class tk2dUIMask : MonoBehaviour
{
	public Vector2 size = new Vector2(1.0f, 1.0f);
	public float depth = 1.0f;

	public void Build()
	{
		MeshFilter filter = GetComponent<MeshFilter>();
		if (filter == null) return;
		float x = size.x, y = size.y;
		Mesh mesh = new Mesh();
		mesh.name = "tk2dUIMask";
		mesh.vertices = new Vector3[] {
			new Vector3(0, 0, depth), new Vector3(x, 0, depth), new Vector3(0, y, depth), new Vector3(x, y, depth)
		};
		mesh.triangles = new int[] { 0, 2, 1, 2, 3, 1 };
		mesh.RecalculateBounds();
		filter.mesh = mesh;
	}
}

/// <summary>Base of the tk2d demo controllers (AddRuntimeLogos): shows or hides a part of the demo.</summary>
public class tk2dUIBaseDemoController : MonoBehaviour
{
	protected void DoSetActive(Transform t, bool state)
	{
		if (t != null) t.gameObject.SetActive(state);
	}
}
