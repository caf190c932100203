/*
 * Binds one invite-list entry to a friend's name, picture and checkbox. Init fills or hides the
 * entry and stores a shared select-all checkbox and a callback. Reset later matches the checkbox
 * to select-all and drops the picture texture. OnItemChecked passes the stored user and new state
 * to the callback.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SelneRa;
using SelneRa.Facebook;
using SelneRa.UI;

public class InviteFriendItem : MonoBehaviour
{
    public UILabel friendName;
    public UIProfilePicture2D friendPicture;
    public UICheckbox _CheckBox;

    UICheckbox mSelectAllCheckbox;

    [HideInInspector]
    public User mFacebookUser;

    private event Action<User, bool> OnChecked;

    public void Init(User requestData, bool isChecked, UICheckbox inSelectAll,
        Action<User, bool> inChecked = null)
    {
        if (inSelectAll != null)
        {
            mSelectAllCheckbox = inSelectAll;
        }

        if (inChecked != null)
        {
            // Assignment replaces any earlier handler; a null argument keeps the previous one, as
            // with the select-all checkbox above.
            OnChecked = inChecked;
        }

        _CheckBox.isChecked = isChecked;

        if (requestData != null)
        {
            gameObject.SetActive(true);
            mFacebookUser = requestData;
            friendName.text = mFacebookUser.FirstName;
            friendPicture.PictureURL = mFacebookUser.UrlToPicture;
        }
        else
        {
            // A null user hides the entry but leaves mFacebookUser from an earlier call unchanged.
            gameObject.SetActive(false);
        }
    }

    public void Reset()
    {
        if (mSelectAllCheckbox != null)
        {
            _CheckBox.isChecked = mSelectAllCheckbox.isChecked;
        }

        var texture = friendPicture.GetComponent<UITexture>();
        if (texture != null)
        {
            texture.mainTexture = null;
        }
    }

    void OnItemChecked(bool isChecked)
    {
        if (OnChecked != null)
        {
            OnChecked(mFacebookUser, isChecked);
        }
    }
}
