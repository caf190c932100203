using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scrolling list: rows are copies of _TemplateWidget in _Grid. Only the rows that fit the scroll view's clip
/// (mItemsInMenu) plus _BufferItemsCount are built; mMaxItems is the length of the data behind them.
/// </summary>
public class CGUIMenu : MonoBehaviour
{
	public GameObject _TemplateWidget;
	public UIGrid _Grid;
	public UIScrollView _ScrollView;
	public int _BufferItemsCount = 2;

	protected int mMaxItems;
	protected int mItemsInMenu;
	protected List<CGWidget> mChildWidgets = new List<CGWidget>();

	/// <summary>Removes the rows and counts the ones that fit the view.</summary>
	public void ClearMenu()
	{
		foreach (Transform row in _Grid.transform)
		{
			if (row.gameObject != _TemplateWidget)
			{
				NGUITools.Destroy(row.gameObject);
			}
		}
		mChildWidgets.Clear();
		UIPanel panel = _ScrollView != null ? _ScrollView.panel : null;
		mItemsInMenu = panel != null && _Grid.cellHeight > 0f ? (int)(panel.finalClipRegion.w / _Grid.cellHeight) : 0;
	}

	protected GameObject AddTemplateWidget()
	{
		GameObject row = NGUITools.AddChild(_Grid.gameObject, _TemplateWidget);
		CGWidget widget = row.GetComponent<CGWidget>();
		if (widget != null)
		{
			mChildWidgets.Add(widget);
		}
		return row;
	}

	/// <summary>Gives a row that scrolled out of view the index after the last row's; a subclass then fills it.</summary>
	protected virtual void SetNextItemInMenu(CGWidget inWidget)
	{
		int last = -1;
		foreach (CGWidget widget in mChildWidgets)
		{
			last = System.Math.Max(last, widget.GetIndex());
		}
		inWidget.SetIndex(last + 1);
	}
}
