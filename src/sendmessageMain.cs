/*
 * Connects a tk2d GUI button to a receiver chosen, when the button is enabled, from the static
 * buttonMenuName. Main-menu and search buttons hand themselves to CurrentClickedButton on the GUI
 * camera object. Save buttons pass their label to saveFunction, and Share buttons pass it to
 * clicker. Buttons form a tree through thisParent, and myRoot walks up it to the top button's
 * name.
 */
using weltaNor;
using System;
using UnityEngine;

public class sendmessageMain : MonoBehaviour
{
	public tk2dUIItem mainButton;

	public tk2dTextMesh mainButtonLabel;

	public GameObject recvicer;

	/// <summary>
	/// Shared by every button and read only at enable time, so a change affects only buttons
	/// enabled afterwards.
	/// </summary>
	public static string buttonMenuName = string.Empty;

	private string textname;

	private saveFunction saveScript;

	private clicker shareScreenScript;

	private string titletextstring = "Main";

	public string thisName;

	public string ThisButtonName;

	public sendmessageMain thisParent;

	public Type thisType;

	public object thisRef;

	public bool isParent;

	private string[] topCategories = new string[6]
	{
		"a_structure",
		"b_icon",
		"c_decorate",
		"d_accessibility",
		"e_people",
		"favourite_products"
	};

	/// <summary>
	/// Sets thisType for top-category buttons, matched by GameObject name.
	/// </summary>
	private void Start()
	{
		recvicer = mousePointer.guiCamera.gameObject;
		saveScript = recvicer.GetComponent<saveFunction>();
		shareScreenScript = recvicer.GetComponent<clicker>();
		// d_accessibility is also in the category list below, so the loop overwrites this type
		// with selvitoXML.
		if (base.gameObject.name == "d_accessibility")
		{
			thisType = typeof(ScheduleRoot);
		}
		for (int i = 0; i < topCategories.Length; i++)
		{
			if (topCategories[i] == base.gameObject.name)
			{
				thisType = typeof(selvitoXML);
				break;
			}
		}
	}

	public string myRoot()
	{
		// Follows thisParent links up to the topmost button and returns its thisName.
		sendmessageMain sendmessageMain = GetComponent<sendmessageMain>();
		while (sendmessageMain.thisParent != null)
		{
			sendmessageMain = sendmessageMain.thisParent;
		}
		return sendmessageMain.thisName;
	}

	private void OnEnable()
	{
		mainButton = base.gameObject.GetComponent<tk2dUIItem>();
		if (!(mainButton != null))
		{
			return;
		}
		mainButton.OnRelease += CommonButtonFunction;
		// Basic Search and Related Products get the main handler whatever menu is active.
		if (buttonMenuName == "Main" || ThisButtonName == "Basic Search" || ThisButtonName == "Related Products")
		{
			mainButton.OnRelease += sendMainMessage1;
		}
		else if (buttonMenuName == "Save")
		{
			mainButton.OnRelease += sendSaveMessage1;
		}
		else if (buttonMenuName == "Share")
		{
			mainButton.OnRelease += sendShareMessage;
		}
		// On the first enable Unity runs this before Start, so thisType is unset unless it was
		// assigned in the inspector, and only the name test can match.
		for (int i = 0; i < topCategories.Length; i++)
		{
			// Any button with a type set, not only a top category, gets the main handler unless it
			// is Favourite; any earlier subscription of it is removed first so it is held once.
			if (topCategories[i] == base.gameObject.name || thisType != null)
			{
				if (ThisButtonName != "Favourite")
				{
					mainButton.OnRelease -= sendMainMessage1;
					mainButton.OnRelease += sendMainMessage1;
				}
				break;
			}
		}
	}

	public void sendMainMessage1()
	{
		mainButtonLabel = base.gameObject.GetComponentInChildren<tk2dTextMesh>();
		textname = titletextstring;
		// Hides the settings panel, then passes this button to the GUI camera object's
		// CurrentClickedButton.
		mousePointer.guiCamera.GetComponent<SettingsMenu>().settingsObj.SetActive(value: false);
		recvicer.SendMessage("CurrentClickedButton", GetComponent<sendmessageMain>());
	}

	private void sendSaveMessage1()
	{
		mainButtonLabel = base.gameObject.GetComponentInChildren<tk2dTextMesh>();
		// The visible label text is what saveFunction receives.
		textname = mainButtonLabel.text;
		saveScript.getButtonName(textname);
	}

	private void sendShareMessage()
	{
		mousePointer.guiCamera.GetComponent<SettingsMenu>().settingsObj.SetActive(value: false);
		mainButtonLabel = base.gameObject.GetComponentInChildren<tk2dTextMesh>();
		textname = mainButtonLabel.text;
		shareScreenScript.getButtonName(textname);
	}

	private void BackFunction()
	{
	}

	private void CommonButtonFunction()
	{
	}

	private void OnDisable()
	{
		// Removing a handler that was never added leaves a C# event unchanged, so all three are
		// removed whatever menu was active.
		mainButton = base.gameObject.GetComponent<tk2dUIItem>();
		if (mainButton != null)
		{
			mainButton.OnRelease -= sendMainMessage1;
			mainButton.OnRelease -= sendSaveMessage1;
			mainButton.OnRelease -= sendShareMessage;
		}
	}
}
