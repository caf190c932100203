/*
 * Shows one row for a player who accepted a friend request, with their picture and a localized
 * message naming them, and hands that player to a listener when the row's challenge action is
 * clicked.
 */
using System;
using SelneRa;
using SelneRa.UI;
using UnityEngine;

public class UiFriendAcceptedItem : UIChallengeFriendsItem
{
    public GameObject _AcceptedItemContainer;
    public UIProfilePicture2D _IconImage;
    public UILabel _DisplayText;
    public Action<CGPlayerInfo> OnChallengeClicked;
    
    CGPlayerInfo mPlayerInfo;
    
    // Use this for initialization
    public void Init(CGPlayerInfo playerInfo)
    {
        // A null player leaves the row as it was, including any earlier stored player.
        if (playerInfo != null)
        {
            gameObject.SetActive(true);

            mPlayerInfo = playerInfo;
            _IconImage.UserID = playerInfo._UUID;
            _DisplayText.text = string.Format(Localization.Get("accepted_friend_request"), playerInfo.Name);
            _AcceptedItemContainer.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the content but keeps the stored player, so a later click still passes it on.
    /// </summary>
    public void Reset()
    {
        _AcceptedItemContainer.SetActive(false);
    }

    /// <summary>
    /// Counts toward the new-friends achievement before notifying the listener.
    /// </summary>
    public void HandleChallengeClicked()
    {
        //google play
        CGGooglePlayAchievementManager.Instance.IncrementAchievement(GoogleAchievementType.NewFriends, 1);
        if(OnChallengeClicked!=null)
            OnChallengeClicked(mPlayerInfo);
    }
}
