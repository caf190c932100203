using System;
using SelneRa;
using SelneRa.UI;
using UnityEngine;

/// <summary>
/// One friend of the gifts list, with a tick for sending or requesting a gift; a click flips the tick.
/// </summary>
public class GiftItem : MonoBehaviour
{
	public UILabel _Name;
	public UIProfilePicture2D _Picture;
	public UICheckbox _CheckBox;

	private CGPlayerInfo mPlayer;
	private Action<CGPlayerInfo, bool> mOnChecked;

	/// <summary>A null player hides the slot; the tick starts as the select-all box's.</summary>
	public void Init(CGPlayerInfo inPlayer, UICheckbox inSelectAll, Action<CGPlayerInfo, bool> inOnChecked)
	{
		mPlayer = inPlayer;
		mOnChecked = inOnChecked;
		gameObject.SetActive(inPlayer != null);
		if (inPlayer != null)
		{
			_Name.text = inPlayer.Name;
			_Picture.UserID = inPlayer._UUID;
			_CheckBox.isChecked = inSelectAll != null && inSelectAll.isChecked;
		}
	}

	public void Reset()
	{
		mPlayer = null;
		_CheckBox.isChecked = false;
	}

	private void OnClick()
	{
		_CheckBox.isChecked = !_CheckBox.isChecked;
		if (mOnChecked != null)
		{
			mOnChecked(mPlayer, _CheckBox.isChecked);
		}
	}
}
