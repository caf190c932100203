using System.Collections.Generic;
using SelneRa;
using UnityEngine;

/// <summary>
/// The gifts list: two friends a row, each with a tick that starts as the select-all box's.
/// </summary>
public class GiftsSendAndRequestMenu : CGUIMenu
{
	public UICheckbox _SelectAll;

	public void PopulateItems(List<CGPlayerInfo> inFriends)
	{
		ClearMenu();
		mMaxItems = (inFriends.Count + 1) / 2;
		for (int i = 0; i < inFriends.Count; i += 2)
		{
			GameObject row = AddTemplateWidget();
			row.GetComponent<GiftsSendAndRequestItem>().Init(inFriends[i], i + 1 < inFriends.Count ? inFriends[i + 1] : null, _SelectAll, null);
			row.SetActive(true);
		}
		_Grid.Reposition();
	}
}
