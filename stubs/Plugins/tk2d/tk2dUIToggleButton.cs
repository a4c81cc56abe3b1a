// Stand-in of 2D Toolkit's tk2dUIToggleButton and tk2dUIToggleControl: the members src/ calls, written from those
// callers.
using System;
using UnityEngine;

/// <summary>
/// An on/off button. A click on its uiItem flips IsOn and then sends SendMessageOnToggleMethodName to
/// sendMessageTarget with this button. Setting IsOn from code shows the state and raises OnToggle, but sends no
/// message (the project's radio pairs set each other from inside that message).
/// </summary>
public class tk2dUIToggleButton : tk2dUIBaseItemControl
{
	public GameObject onStateObject;
	public GameObject offStateObject;
	[SerializeField] bool isOn = false;

	public GameObject sendMessageTarget = null;
	public string SendMessageOnToggleMethodName = "";

	public event Action<tk2dUIToggleButton> OnToggle;

	public bool IsOn
	{
		get { return isOn; }
		set
		{
			if (isOn == value) return;
			isOn = value;
			ShowState();
			if (OnToggle != null) OnToggle(this);
		}
	}

	protected virtual void Awake()
	{
		if (uiItem == null) uiItem = GetComponent<tk2dUIItem>();
		ShowState();
	}

	protected virtual void OnEnable()
	{
		if (uiItem != null) uiItem.OnClick += ButtonClick;
	}

	protected virtual void OnDisable()
	{
		if (uiItem != null) uiItem.OnClick -= ButtonClick;
	}

	void ButtonClick()
	{
		IsOn = !IsOn;
		DoSendMessage(sendMessageTarget, SendMessageOnToggleMethodName, this);
	}

	void ShowState()
	{
		ChangeGameObjectActiveState(onStateObject, isOn);
		ChangeGameObjectActiveState(offStateObject, !isOn);
	}
}

/// <summary>A toggle button with a label beside it, as tk2d's check box control.</summary>
public class tk2dUIToggleControl : tk2dUIToggleButton
{
}
