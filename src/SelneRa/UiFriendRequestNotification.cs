/*
 * Friend-request toast with accept and reject actions. Init picks the single layout (name and
 * picture) for one request, or otherwise the multiple layout with a count. Accept and reject show
 * the loading cursor and call the buddy web service for the first player. The callbacks clear the
 * cursor, show a failure popup on error, and call HideNotification, which raises
 * OnUpdateFriendRequest with that player. A successful accept also sends an analytics event and
 * increments the new-friends achievement.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SelneRa;
using SelneRa.UI;

namespace SelneRa
{
    public class UiFriendRequestNotification : NotificationsBase
    {
        public UILabel _Text;
        public UIProfilePicture2D _ProfilePic;
        public CGWidget _SingleFriendRequest;
        public CGWidget _MultipleFriendRequest;

        /// <summary>
        /// Raised from HideNotification with the first player after either request finishes,
        /// whether it succeeded or failed.
        /// </summary>
        public event Action<CGPlayerInfo> OnUpdateFriendRequest;

        public void Init(Notification inNotification)
        {
            _Notification = inNotification;

            if (_Notification._Players.Count == 1)
            {
                _Text.text = string.Format(Localization.Get("buddy_request"), _Notification._Players[0].Name);
                _ProfilePic.UserID = _Notification._Players[0]._UUID;
                _MultipleFriendRequest.gameObject.SetActive(false);
                _SingleFriendRequest.gameObject.SetActive(true);
            }
            else
            {
                // Only the multiple layout replaces _TweenAnimator with its own Anim3D component.
                _TweenAnimator = _MultipleFriendRequest.GetComponent<Anim3D>();
                _MultipleFriendRequest.gameObject.SetActive(true);
                _SingleFriendRequest.gameObject.SetActive(false);
                // The label receives the number of players, so 3 pending requests fill the format
                // with 3.
                _MultipleFriendRequest._Label.text = string.Format( Localization.Get( "friend_requests_pending_notification"), _Notification._Players.Count );
            }
        }

        public void OnClickAccept()
        {
            // The counter is moved to 100 only when it is already above zero, and a zero value is
            // left as it is.
            if (mElpasedTime > 0)
            {
                mElpasedTime = 100f;
            }

            UiLoadingCursor.Show(true, true);
            // Even in the multiple layout, only the first player's request is accepted.
            WSBuddySystem.AcceptBuddyRequest(OnBuddyAccepted, _Notification._Players[0]._BuddyCode, _Notification._Players[0]._IsGuest);
        }

        private void OnBuddyAccepted(WebServiceEvent inEvent, string inData, object inUserData)
        {
            if (inEvent == WebServiceEvent.COMPLETE)
            {
                UiLoadingCursor.Show(false, true);
                HideNotification();

                RecordFriendRequestEvent();
                CGGooglePlayAchievementManager.Instance.IncrementAchievement(GoogleAchievementType.NewFriends, 1);
            }
            else
            {
                // On failure the popup is shown before hiding, and the cursor is cleared last.
                Singleton<GuiManager>.Instance.popupPanel.ShowPanel("buddy_accept_failed", false);
                HideNotification();
                UiLoadingCursor.Show(false, true);
            }
        }

        private void RecordFriendRequestEvent()
        {
            Dictionary<string, object> dataDic = new Dictionary<string, object>();
            dataDic.Add(CGAnalyticEventsData.pInstance._FriensRequestAccepted_Params, "friend_request_accepted");
            CGAnalyticsManager.SendCustomEvent(CGAnalyticEventsData.pInstance._FriendRequestViaBuddyCode_Event, dataDic);
        }

        public void OnClickReject()
        {
            if (mElpasedTime > 0)
            {
                mElpasedTime = 100f;
            }

            UiLoadingCursor.Show(true, true);
            // Rejection passes only the buddy code, without the guest flag that accepting sends.
            WSBuddySystem.DeleteBuddyRequests(OnBuddyRejected, _Notification._Players[0]._BuddyCode);
        }

        private void OnBuddyRejected(WebServiceEvent inEvent, string inData, object inUserData)
        {
            if (inEvent == WebServiceEvent.COMPLETE)
            {
                UiLoadingCursor.Show(false, true);
                HideNotification();
            }
            else
            {
                Singleton<GuiManager>.Instance.popupPanel.ShowPanel("buddy_reject_failed", false);
                HideNotification();
                UiLoadingCursor.Show(false, true);
            }
        }

        private void HideNotification()
        {
            mElpasedTime = 0.1f; // To hide notification instantly. using zero, had some issues, so using 0.1 instead.

            if (OnUpdateFriendRequest != null)
            {
                OnUpdateFriendRequest(_Notification._Players[0]);
            }
        }
    }
}
