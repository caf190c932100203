using System;
using UnityEngine;

/// <summary>
/// Lists options as rows (copies of _TemplateRow in _Grid); clicking one hides the panel and hands the option on.
/// </summary>
public class LongSelectionPanel : GuiPanel
{
	public GameObject _TemplateRow;
	public UIGrid _Grid;

	private Action<string> mOnSelected;

	public void OpenPanel(string[] inOptions, Action<string> inOnSelected)
	{
		mOnSelected = inOnSelected;
		Show(true);
		foreach (Transform row in _Grid.transform)
		{
			if (row.gameObject != _TemplateRow)
			{
				NGUITools.Destroy(row.gameObject);
			}
		}
		foreach (string option in inOptions)
		{
			GameObject row = NGUITools.AddChild(_Grid.gameObject, _TemplateRow);
			row.SetActive(true);
			row.GetComponentInChildren<UILabel>().text = option;
			UIEventListener.Get(row).onClick += go => Select(option);
		}
		_Grid.Reposition();
	}

	private void Select(string inOption)
	{
		Hide(true);
		mOnSelected(inOption);
	}
}
