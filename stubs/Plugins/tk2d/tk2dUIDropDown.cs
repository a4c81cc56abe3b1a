// Stand-in of 2D Toolkit's tk2dUIDropDownMenu and tk2dUIDropDownItem as this project modified them, and of the
// project's second modified copies tk2dUIDropDownMenu1 and tk2dUIDropDownItem1: the members src/ calls, written
// from those callers (plus the host's Host_Choose). Both pairs share one generic base.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One row of a drop-down list: its index, its label and the uiItem that a click picks it with. A click on uiItem
/// raises OnItemSelected with this item; its menu listens.
/// </summary>
public abstract class tk2dUIDropDownItemBase<TItem> : MonoBehaviour where TItem : tk2dUIDropDownItemBase<TItem>
{
	public tk2dTextMesh label;
	public float height = 0.4f;
	public tk2dUIItem uiItem;
	[SerializeField] int index = 0;
	[SerializeField] string labelText = "";

	public event Action<TItem> OnItemSelected;

	public int Index
	{
		get { return index; }
		set { index = value; }
	}

	/// <summary>The row's height: the step between two rows of the list.</summary>
	public float Height
	{
		get { return height; }
		set { height = value; }
	}

	/// <summary>The row's text, shown on label (and on a plain TextMesh under the row, when there is one).</summary>
	public string LabelText
	{
		get { return labelText; }
		set
		{
			labelText = value ?? "";
			if (label != null) label.text = labelText;
			TextMesh plain = GetComponentInChildren<TextMesh>(true);
			if (plain != null && (label == null || plain.gameObject != label.gameObject)) plain.text = labelText;
		}
	}

	protected virtual void Awake()
	{
		EnsureUIItem();
	}

	protected virtual void OnEnable()
	{
		if (uiItem != null) uiItem.OnClick += ItemClicked;
	}

	protected virtual void OnDisable()
	{
		if (uiItem != null) uiItem.OnClick -= ItemClicked;
	}

	/// <summary>The row is clicked through a tk2dUIItem on its own object when none is set.</summary>
	internal void EnsureUIItem()
	{
		if (uiItem != null) return;
		uiItem = GetComponent<tk2dUIItem>();
		if (uiItem == null) uiItem = gameObject.AddComponent<tk2dUIItem>();
	}

	void ItemClicked()
	{
		if (OnItemSelected != null) OnItemSelected((TItem)this);
	}
}

/// <summary>
/// A drop-down menu over ItemList. The dropDownButton's click opens and closes the list; the rows are copies of
/// dropDownItemTemplate, one per entry, named "DropDownItem", made by UpdateList. Picking a row closes the list
/// and sets Index. A change of Index shows the entry on selectedTextMesh, raises OnSelectedItemChange and sends
/// SendMessageOnSelectedItemChangeMethodName to sendMessageTarget with this menu.
/// </summary>
public abstract class tk2dUIDropDownMenuBase<TItem> : MonoBehaviour where TItem : tk2dUIDropDownItemBase<TItem>
{
	public tk2dUIItem dropDownButton;
	public tk2dTextMesh selectedTextMesh;
	/// <summary>The height the project gives the open list (rows times row height, plus a margin).</summary>
	public float height = 0.0f;
	public TItem dropDownItemTemplate;
	[SerializeField] List<string> itemList = new List<string>();
	[SerializeField] int index = 0;
	/// <summary>The rows made from the template, in list order.</summary>
	public List<TItem> dropDownItems = new List<TItem>();
	/// <summary>Whether the list is open.</summary>
	public bool isExpanded = false;
	/// <summary>The project's addition: when it names an entry, a rebuild of the list selects that entry.</summary>
	public int OverrideIndex = -1;

	public GameObject sendMessageTarget = null;
	public string SendMessageOnSelectedItemChangeMethodName = "";

	public event Action OnSelectedItemChange;

	public List<string> ItemList
	{
		get { return itemList; }
		set { itemList = value; }
	}

	/// <summary>The selected entry; setting an index outside the list is ignored.</summary>
	public int Index
	{
		get { return index; }
		set
		{
			if (itemList == null || value < 0 || value >= itemList.Count || value == index) return;
			index = value;
			SetSelectedItem();
			if (OnSelectedItemChange != null) OnSelectedItemChange();
			if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnSelectedItemChangeMethodName))
				sendMessageTarget.SendMessage(SendMessageOnSelectedItemChangeMethodName, this, SendMessageOptions.RequireReceiver);
		}
	}

	/// <summary>The text of the selected entry, or "" when the list has none there.</summary>
	public string SelectedItem
	{
		get { return itemList != null && index >= 0 && index < itemList.Count ? itemList[index] : ""; }
	}

	protected virtual void Awake()
	{
		if (dropDownItemTemplate != null && !dropDownItems.Contains(dropDownItemTemplate))
			dropDownItemTemplate.gameObject.SetActive(false);
		UpdateList();
	}

	protected virtual void OnEnable()
	{
		if (dropDownButton != null) dropDownButton.OnClick += ExpandButtonPressed;
	}

	protected virtual void OnDisable()
	{
		if (dropDownButton != null) dropDownButton.OnClick -= ExpandButtonPressed;
	}

	void ExpandButtonPressed()
	{
		if (isExpanded) CollapseList();
		else ExpandList();
	}

	/// <summary>Shows the selected entry's text on selectedTextMesh.</summary>
	public void SetSelectedItem()
	{
		if (itemList != null && index >= 0 && index < itemList.Count && selectedTextMesh != null)
			selectedTextMesh.text = itemList[index];
	}

	/// <summary>Opens the list: the rows show.</summary>
	public void ExpandList()
	{
		isExpanded = true;
		if (itemList != null && dropDownItems.Count != itemList.Count) UpdateList();
		ShowRows();
	}

	/// <summary>Closes the list: the rows hide.</summary>
	public void CollapseList()
	{
		isExpanded = false;
		ShowRows();
	}

	/// <summary>
	/// Rebuilds the rows from ItemList: one copy of the template per entry, each with its index and label, stacked
	/// down from the template by its height, shown only while the list is open. Then selects OverrideIndex when it
	/// names an entry (else keeps Index inside the list) and shows the selection.
	/// </summary>
	public void UpdateList()
	{
		int count = itemList != null ? itemList.Count : 0;
		dropDownItems.RemoveAll(item => item == null);
		while (dropDownItems.Count > count)
		{
			TItem last = dropDownItems[dropDownItems.Count - 1];
			dropDownItems.RemoveAt(dropDownItems.Count - 1);
			last.OnItemSelected -= ItemSelected;
			if (last != dropDownItemTemplate) Destroy(last.gameObject);
		}
		while (dropDownItems.Count < count && dropDownItemTemplate != null)
			dropDownItems.Add(MakeRow());
		for (int i = 0; i < dropDownItems.Count; i++)
		{
			TItem item = dropDownItems[i];
			item.Index = i;
			item.LabelText = itemList[i];
			if (dropDownItemTemplate != null)
			{
				Transform t = dropDownItemTemplate.transform;
				item.transform.localPosition = t.localPosition - new Vector3(0.0f, dropDownItemTemplate.Height * i, 0.0f);
			}
		}
		if (OverrideIndex >= 0 && OverrideIndex < count) index = OverrideIndex;
		else if (count > 0 && (index < 0 || index >= count)) index = Mathf.Clamp(index, 0, count - 1);
		ShowRows();
		SetSelectedItem();
	}

	/// <summary>Picks a row, as its click does: the list closes and Index takes the row's index.</summary>
	public void ItemSelected(TItem item)
	{
		CollapseList();
		if (item != null) Index = item.Index;
	}

	/// <summary>
	/// The host's pick of entry n, as a user makes it: a click on dropDownButton opens the list, a click on row n
	/// picks it (its messages go out), and the list ends closed with Index = n.
	/// </summary>
	public void Host_Choose(int n)
	{
		if (!isActiveAndEnabled)
		{
			Debug.Log("tk2d drop-down " + name + " is not usable (inactive or disabled)");
			return;
		}
		if (itemList == null || n < 0 || n >= itemList.Count)
		{
			Debug.Log("tk2d drop-down " + name + " has no entry " + n);
			return;
		}
		if (dropDownItems.Count != itemList.Count) UpdateList();
		if (!isExpanded && dropDownButton != null && dropDownButton.isActiveAndEnabled) dropDownButton.Host_Click();
		if (!isExpanded) ExpandList();
		TItem row = n < dropDownItems.Count ? dropDownItems[n] : null;
		if (row != null && row.uiItem != null && row.uiItem.isActiveAndEnabled) row.uiItem.Host_Click();
		if (isExpanded) CollapseList();
		Index = n;
	}

	TItem MakeRow()
	{
		Transform t = dropDownItemTemplate.transform;
		GameObject go = (GameObject)Instantiate(dropDownItemTemplate.gameObject);
		go.name = "DropDownItem";
		go.transform.parent = t.parent != null ? t.parent : transform;
		go.transform.localRotation = t.localRotation;
		go.transform.localScale = t.localScale;
		go.transform.localPosition = t.localPosition;
		go.SetActive(false);
		TItem item = go.GetComponent<TItem>();
		item.EnsureUIItem();
		item.OnItemSelected += ItemSelected;
		return item;
	}

	void ShowRows()
	{
		foreach (TItem item in dropDownItems)
			if (item != null && item != dropDownItemTemplate && item.gameObject.activeSelf != isExpanded)
				item.gameObject.SetActive(isExpanded);
	}
}

public class tk2dUIDropDownItem : tk2dUIDropDownItemBase<tk2dUIDropDownItem>
{
}

public class tk2dUIDropDownMenu : tk2dUIDropDownMenuBase<tk2dUIDropDownItem>
{
}

/// <summary>The project's second copy of tk2dUIDropDownItem (its rows carry a plain TextMesh label).</summary>
public class tk2dUIDropDownItem1 : tk2dUIDropDownItemBase<tk2dUIDropDownItem1>
{
}

/// <summary>The project's second copy of tk2dUIDropDownMenu, over tk2dUIDropDownItem1 rows.</summary>
public class tk2dUIDropDownMenu1 : tk2dUIDropDownMenuBase<tk2dUIDropDownItem1>
{
}
