/*
 * Drives a drop-down selector built on an NGUI grid. A caller runs Init with a starting selection
 * and callbacks, fills the item list with AddItem or AddRangeItems, and wires ButtonOnClick and
 * MaskOnClick to the button and the backdrop mask. ButtonOnClick switches between ShowUI, which
 * matches the grid's rows to the item count and relabels them, and CloseUI, which hides the list
 * and mask and fires the close callback. The button label's text holds the current selection, and
 * GetSelectionIndex looks that text up in the item list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CustomDropList : ComponentBase
{
	public delegate void OnCloseUICallBack();

	public delegate void OnItemClick(string selectionName, int selectionIndex);

	public GameObject m_dropListContainer;

	public UIScrollView m_scrollView;

	public UIGrid m_grid;

	public GameObject m_prfbGridItem;

	public GameObject m_arrow;

	public UILabel m_btnLabel;

	public GameObject m_mask;

	private List<string> m_listItem = new List<string>();

	private CustomDropList.OnCloseUICallBack m_onCloseCallBack;

	private CustomDropList.OnItemClick m_onItemClick;

	/// <summary>
	/// True while the list is closed. Init and CloseUI set it, ShowUI clears it, and ButtonOnClick
	/// and IsOnDropDown read it.
	/// </summary>
	private bool m_isDown;

	/// <summary>
	/// Holds the label text from just before the most recent SetSelection call.
	/// </summary>
	private string m_lastSelection;

	/// <summary>
	/// Set only by Init. ShowUI refuses to open until it is true.
	/// </summary>
	private bool m_inited;

	/// <summary>
	/// References come from fixed slots, so the attribute list must hold them in this order:
	/// container, scroll view, grid, row template, arrow, mask, then the button label as the first
	/// label.
	/// </summary>
	public override void Awake()
	{
		this.m_listItem = new List<string>();
		AttributeList attrList = this.GetAttrList();
		this.m_dropListContainer = attrList.m_lstGameObj[0];
		this.m_scrollView = attrList.m_lstGameObj[1].GetComponent<UIScrollView>();
		this.m_grid = attrList.m_lstGameObj[2].GetComponent<UIGrid>();
		this.m_prfbGridItem = attrList.m_lstGameObj[3];
		this.m_arrow = attrList.m_lstGameObj[4];
		this.m_mask = attrList.m_lstGameObj[5];
		this.m_btnLabel = attrList.m_lstLabel[0];
	}

	public void SetSelection(string name)
	{
		// The old text is captured before it is overwritten. After Init("A") and a click on row
		// "B", GetLastSelection returns "A".
		this.m_lastSelection = this.m_btnLabel.text;
		UIManager.SetLabel(this.m_btnLabel, name);
	}

	public string GetLastSelection()
	{
		return this.m_lastSelection;
	}

	public string GetSelection()
	{
		return this.m_btnLabel.text;
	}

	/// <summary>
	/// Init returns the list to the closed state and empties the items, so items must be added
	/// after Init, not before.
	/// </summary>
	public void Init(string selection, CustomDropList.OnItemClick onItemClick, CustomDropList.OnCloseUICallBack onClose = null)
	{
		this.m_inited = true;
		this.m_isDown = true;
		this.m_mask.SetActive(false);
		this.m_dropListContainer.SetActive(false);
		this.m_onCloseCallBack = onClose;
		this.m_onItemClick = onItemClick;
		if (this.m_listItem == null)
		{
			this.m_listItem = new List<string>();
		}
		else
		{
			this.m_listItem.Clear();
		}
		this.SetSelection(selection);
	}

	public void AddItem(string itemName)
	{
		this.m_listItem.Add(itemName);
	}

	public void AddRangeItems(List<string> itemNames)
	{
		this.m_listItem.AddRange(itemNames);
	}

	public void ClearItems()
	{
		this.m_listItem.Clear();
	}

	/// <summary>
	/// Logs an error and stays closed if Init has not run or if no items are present.
	/// </summary>
	private void ShowUI()
	{
		if (!this.m_inited)
		{
			Debug.LogError("CustomDropList please init first");
			return;
		}
		if (this.m_listItem == null || this.m_listItem.Count == 0)
		{
			Debug.LogError("CustomDropList no item, please AddItem first");
			return;
		}
		this.m_isDown = false;
		this.m_dropListContainer.SetActive(true);
		// With 5 items and 3 rows, 2 rows are added. With 3 items and 5 rows, rows 3 and 4 are
		// destroyed.
		int diffCount = this.m_listItem.Count - this.m_grid.transform.childCount;
		if (diffCount > 0)
		{
			for (int i = 0; i < diffCount; i++)
			{
				UIEventListener.Get(NGUITools.AddChild(this.m_grid.gameObject, this.m_prfbGridItem, true)).onClick = new UIEventListener.VoidDelegate(this.OnListItemClick);
			}
		}
		else if (diffCount < 0)
		{
			// Object.Destroy takes effect at the end of the frame, so childCount does not shrink
			// inside this loop and the indices stay stable. The loop below touches only indices
			// below the item count.
			for (int i = this.m_listItem.Count; i < this.m_grid.transform.childCount; i++)
			{
				UnityEngine.Object.Destroy(this.m_grid.transform.GetChild(i).gameObject);
			}
		}
		for (int i = 0; i < this.m_listItem.Count; i++)
		{
			GameObject go = this.m_grid.GetChild(i).gameObject;
			go.SetActive(true);
			go.name = i.ToString();
			go.transform.Find("Label").GetComponent<UILabel>().text = this.m_listItem[i];
			// The click handler is assigned again on reused rows as well as on the new ones.
			UIEventListener.Get(go).onClick = new UIEventListener.VoidDelegate(this.OnListItemClick);
		}
		this.m_mask.SetActive(true);
		// Asks the grid to lay out its rows again and moves the scroll view back to its start.
		this.m_grid.repositionNow = true;
		this.m_scrollView.ResetPosition();
	}

	/// <summary>
	/// Returns the first matching index, or -1 when the label text is not in the list, for example
	/// an initial selection that is not one of the items.
	/// </summary>
	public int GetSelectionIndex()
	{
		return this.m_listItem.IndexOf(this.m_btnLabel.text);
	}

	/// <summary>
	/// The row's own label text becomes the selection. Without an onItemClick callback the label
	/// still changes, but the list stays open.
	/// </summary>
	public void OnListItemClick(GameObject go)
	{
		if (go == null)
		{
			return;
		}
		string selection = go.transform.Find("Label").GetComponent<UILabel>().text;
		this.SetSelection(selection);
		int selectionIndex = this.GetSelectionIndex();
		if (this.m_onItemClick != null)
		{
			this.m_onItemClick(selection, selectionIndex);
			this.CloseUI();
		}
	}

	public void MaskOnClick()
	{
		this.CloseUI();
	}

	private void CloseUI()
	{
		this.m_isDown = true;
		this.m_mask.SetActive(false);
		this.m_dropListContainer.SetActive(false);
		if (this.m_onCloseCallBack != null)
		{
			this.m_onCloseCallBack();
		}
	}

	public bool IsOnDropDown()
	{
		return !this.m_isDown;
	}

	/// <summary>
	/// While the list is open, a second press closes it.
	/// </summary>
	public void ButtonOnClick()
	{
		if (this.m_isDown)
		{
			this.ShowUI();
		}
		else
		{
			this.CloseUI();
		}
	}
}
