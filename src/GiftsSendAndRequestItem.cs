/*
 * Fills one row of up to two gift slots, each with a friend, the shared checkbox and a toggle
 * callback; Reset resets every slot.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SelneRa;

public class GiftsSendAndRequestItem : MonoBehaviour{
	public List<GiftItem> _InviteItems;

	public void Init( CGPlayerInfo inItem1, CGPlayerInfo inItem2, UICheckbox inCheckBox, Action<CGPlayerInfo, bool> inCallback)
	{
		if(_InviteItems != null)
		{
			if(_InviteItems.Count > 0)
			{
				// Count checks skip missing slots, so a one-slot row ignores inItem2.
				_InviteItems[0].Init(inItem1, inCheckBox, inCallback);
			}
			if(_InviteItems.Count > 1)
			{
				_InviteItems[1].Init(inItem2, inCheckBox, inCallback);
			}
		}
	}

	public void Reset()
	{
		if(_InviteItems != null)
		{
			foreach(GiftItem item in _InviteItems)
			{
				item.Reset();
			}
		}
	}
}
