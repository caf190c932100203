/*
 * Shows an incoming friend request row and sends the player's accept or reject choice to the buddy
 * web service. Init fills the name text and picture and shows the buttons. A click shows the
 * loading cursor and starts the request with the stored player's buddy code. The matching callback
 * hides the cursor, then either notifies the listener or shows a failure popup. Accepting also
 * updates an achievement and records an analytics event.
 */
using System;
using System.Collections.Generic;
using SelneRa;
using SelneRa.UI;
using UnityEngine;

public class UiFriendRequestItem : UIChallengeFriendsItem
{
    #region Public Variables

    public UILabel _Name;
    public GameObject _FriendRequestContainer;
    public UIProfilePicture2D _Icon;

    #endregion

    #region Private Variables

    /// <summary>
    /// Set by Init and read by the click handlers; it stays null until then.
    /// </summary>
    CGPlayerInfo mFriendInfo;
    public Action<CGPlayerInfo> OnFriendAdded;
    public Action<CGPlayerInfo> OnFriendRejected;
    public GameObject _AcceptObject;
    public GameObject _RejectObject;
    #endregion

    #region Public Properties

    public CGPlayerInfo pFriendInfo
    {
        get { return mFriendInfo; }
    }

    #endregion

    #region Public Methods


    /// <summary>
    /// Expects a non-null player, whose name and UUID are read directly.
    /// </summary>
    public void Init(CGPlayerInfo friendInfo)
    {
        ContainerState(true);
        gameObject.SetActive(true);
        mFriendInfo = friendInfo;
        _Name.text = string.Format(Localization.Get("added_you_as"), mFriendInfo.Name);
        _Icon.UserID = friendInfo._UUID;
        SetObjectsState(true);
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// The accept button, reject button and name label are shown or hidden together.
    /// </summary>
    void SetObjectsState(bool inState)
    {
        if (_AcceptObject != null)
        {
            _AcceptObject.gameObject.SetActive(inState);
        }

        if (_RejectObject != null)
        {
            _RejectObject.gameObject.SetActive(inState);
        }

        if (_Name != null)
        {
            _Name.gameObject.SetActive(inState);
        }
    }

    void ContainerState(bool inStatus)
    {
        if (_FriendRequestContainer != null)
        {
            _FriendRequestContainer.SetActive(inStatus);
        }
    }

    #endregion

    public void Reset()
    {
        SetObjectsState(false);
        ContainerState(false);
        // Clears the texture on the icon's object so the previous player's picture does not
        // remain.
        UITexture image = _Icon.GetComponent<UITexture>();
        if (image != null)
        {
            image.mainTexture = null;
        }
    }

    public void OnClickAccept()
    {
        UiLoadingCursor.Show(true);
        // The guest flag is sent with the buddy code. The achievement below is incremented on
        // click, before the server answers, so a failed accept still counts.
        WSBuddySystem.AcceptBuddyRequest(OnBuddyAccepted, mFriendInfo._BuddyCode, mFriendInfo._IsGuest);
        //google play
        CGGooglePlayAchievementManager.Instance.IncrementAchievement(GoogleAchievementType.NewFriends, 1);
    }

    /// <summary>
    /// Any event other than COMPLETE is handled as a failure; the cursor is hidden on both paths.
    /// </summary>
    void OnBuddyAccepted(WebServiceEvent inEvent, string inData, object inUserData)
    {
        if (inEvent == WebServiceEvent.COMPLETE)
        {
            UiLoadingCursor.Show(false);
            if(OnFriendAdded!=null)
            OnFriendAdded(mFriendInfo);
           // The analytics event is sent only after a successful accept.
           RecordFriendRequestEvent();
        }
        else
        {
            Singleton<GuiManager>.Instance.popupPanel.ShowPanel("buddy_accept_failed");
            UiLoadingCursor.Show(false);
        }
    }

    void RecordFriendRequestEvent()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();

        dict.Add(CGAnalyticEventsData.pInstance._FriensRequestAccepted_Params, "friend_request_accepted");
        CGAnalyticsManager.SendCustomEvent(CGAnalyticEventsData.pInstance._FriendRequestViaBuddyCode_Event, dict);
    }
    public void OnClickReject()
    {
        UiLoadingCursor.Show(true);
        // Reject deletes the request by buddy code, with no achievement or analytics.
        WSBuddySystem.DeleteBuddyRequests(OnBuddyRejected, mFriendInfo._BuddyCode);
    }

    /// <summary>
    /// Same shape as OnBuddyAccepted, with its own failure popup key.
    /// </summary>
    void OnBuddyRejected(WebServiceEvent inEvent, string inData, object inUserData)
    {
        if (inEvent == WebServiceEvent.COMPLETE)
        {
            if(OnFriendRejected!=null)
            OnFriendRejected(mFriendInfo);
            UiLoadingCursor.Show(false);
        }
        else
        {
            Singleton<GuiManager>.Instance.popupPanel.ShowPanel("buddy_reject_failed");
            UiLoadingCursor.Show(false);
        }
    }

    public void OnClickShowProfile()
    {
        if (mFriendInfo != null)
        {
            UiProfile.ShowUi(mFriendInfo._UUID);
        }
    }
}
