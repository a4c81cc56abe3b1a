// Stand-in of 2D Toolkit's tk2dUIItem, tk2dUIManager, tk2dUIBaseItemControl and tk2dUIHoverItem: the members src/ calls,
// written from those callers (plus the host's Host_Press / Host_Release / Host_Click, which stand for a pointer).
using System;
using UnityEngine;

/// <summary>
/// The clickable of tk2d's UI. A press raises OnDown (then OnDownUIItem and the SendMessageOnDownMethodName message);
/// the release raises, in this order, up, click and release, each as the plain event, the UIItem event and the
/// configured message. Every message goes to sendMessageTarget with this item as its argument.
/// </summary>
public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget = null;
	public string SendMessageOnDownMethodName = "";
	public string SendMessageOnUpMethodName = "";
	public string SendMessageOnClickMethodName = "";
	public string SendMessageOnReleaseMethodName = "";

	/// <summary>Whether the item reacts to the pointer hovering it (kept; the host has no hover for tk2d).</summary>
	public bool isHoverEnabled = false;

	/// <summary>A press on a child item also presses this one (see Host_Press).</summary>
	public bool registerPressFromChildren = false;

	public event Action OnDown;
	public event Action OnUp;
	public event Action OnClick;
	public event Action OnRelease;
	public event Action<tk2dUIItem> OnDownUIItem;
	public event Action<tk2dUIItem> OnUpUIItem;
	public event Action<tk2dUIItem> OnClickUIItem;
	public event Action<tk2dUIItem> OnReleaseUIItem;

	bool isPressed;

	/// <summary>True from the press until the release.</summary>
	public bool IsPressed { get { return isPressed; } }

	public void InternalSetIsChildOfAnotherUIItem(bool state)
	{
	}

	/// <summary>The host's press on this item: IsPressed turns true, then the down event, UIItem event and message.</summary>
	public void Host_Press()
	{
		if (!isActiveAndEnabled)
		{
			Debug.Log("tk2dUIItem " + name + " is not clickable (inactive or disabled)");
			return;
		}
		Press();
		tk2dUIItem parent = ParentTakingChildPresses();
		if (parent != null) parent.Press();
	}

	/// <summary>The host's release over this item after Host_Press: IsPressed turns false, then up, click, release.</summary>
	public void Host_Release() { Host_Release(true); }

	/// <summary>The release after a press: a click only when the pointer is still over the item.</summary>
	public void Host_Release(bool overItem)
	{
		if (!isPressed) return;
		Release(overItem);
		tk2dUIItem parent = ParentTakingChildPresses();
		if (parent != null && parent.isPressed) parent.Release(overItem);
	}

	/// <summary>A press and release on this item, as a user's click on it.</summary>
	public void Host_Click()
	{
		if (!isActiveAndEnabled)
		{
			Debug.Log("tk2dUIItem " + name + " is not clickable (inactive or disabled)");
			return;
		}
		Host_Press();
		Host_Release();
	}

	void Press()
	{
		isPressed = true;
		if (OnDown != null) OnDown();
		if (OnDownUIItem != null) OnDownUIItem(this);
		Send(SendMessageOnDownMethodName);
	}

	void Release(bool overItem)
	{
		isPressed = false;
		if (OnUp != null) OnUp();
		if (OnUpUIItem != null) OnUpUIItem(this);
		Send(SendMessageOnUpMethodName);
		if (overItem)
		{
			if (OnClick != null) OnClick();
			if (OnClickUIItem != null) OnClickUIItem(this);
			Send(SendMessageOnClickMethodName);
		}
		if (OnRelease != null) OnRelease();
		if (OnReleaseUIItem != null) OnReleaseUIItem(this);
		Send(SendMessageOnReleaseMethodName);
	}

	void Send(string methodName)
	{
		if (sendMessageTarget != null && !string.IsNullOrEmpty(methodName))
			sendMessageTarget.SendMessage(methodName, this, SendMessageOptions.RequireReceiver);
	}

	tk2dUIItem ParentTakingChildPresses()
	{
		Transform t = transform.parent;
		while (t != null)
		{
			tk2dUIItem item = t.GetComponent<tk2dUIItem>();
			if (item != null && item.isActiveAndEnabled)
				return item.registerPressFromChildren ? item : null;
			t = t.parent;
		}
		return null;
	}
}

/// <summary>The scene's tk2d UI manager. Instance is the live one, or null when the scene has none.</summary>
public class tk2dUIManager : MonoBehaviour
{
	static tk2dUIManager instance;

	// The camera the tk2d controls are seen through: a left press over an item's collider presses it, the release
	// lets it go (a click when still over it).
	public Camera UICamera;
	tk2dUIItem pressedItem;

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			pressedItem = ItemAt(Input.mousePosition);
			if (pressedItem != null) pressedItem.Host_Press();
		}
		if (Input.GetMouseButtonUp(0) && pressedItem != null)
		{
			tk2dUIItem item = pressedItem;
			pressedItem = null;
			item.Host_Release(ItemAt(Input.mousePosition) == item);
		}
	}

	tk2dUIItem ItemAt(Vector3 screenPoint)
	{
		if (UICamera == null || !UICamera.isActiveAndEnabled || !UICamera.pixelRect.Contains(screenPoint)) return null;
		RaycastHit hit;
		if (!Physics.Raycast(UICamera.ScreenPointToRay(screenPoint), out hit, UICamera.farClipPlane, UICamera.cullingMask)) return null;
		tk2dUIItem item = hit.collider.GetComponentInParent<tk2dUIItem>();
		return item != null && item.isActiveAndEnabled ? item : null;
	}

	public static tk2dUIManager Instance
	{
		get { return instance != null ? instance : null; }
	}

	protected virtual void Awake()
	{
		if (instance == null) instance = this;
	}

	protected virtual void OnDestroy()
	{
		if (instance == this) instance = null;
	}
}

/// <summary>
/// Base of the controls built over a tk2dUIItem (tk2d's own and the project's, such as VPad): the item they listen
/// to, and the message helper they share. Subclasses subscribe to uiItem in their own OnEnable.
/// </summary>
public class tk2dUIBaseItemControl : MonoBehaviour
{
	public tk2dUIItem uiItem;

	/// <summary>Shows or hides a state object, leaving a missing one alone.</summary>
	public static void ChangeGameObjectActiveState(GameObject go, bool isActive)
	{
		if (go != null && go.activeSelf != isActive) go.SetActive(isActive);
	}

	/// <summary>Sends methodName to target with parameter, when both are set.</summary>
	protected static void DoSendMessage(GameObject target, string methodName, object parameter)
	{
		if (target != null && !string.IsNullOrEmpty(methodName))
			target.SendMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
	}
}

/// <summary>Hover highlight of a tk2d item; src/ only names the type and finds it with GetComponent.</summary>
public class tk2dUIHoverItem : MonoBehaviour
{
}
