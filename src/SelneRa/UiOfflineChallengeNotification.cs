/*
 * Offline challenge toast: Init shows the challenge text and either one sender's picture or a
 * multiple-challenges icon, and a click clears the current screens and opens the friends challenge
 * view on its Inbox tab.
 */
using System.Collections.Generic;
using UnityEngine;
using SelneRa;
using SelneRa.UI;

namespace SelneRa
{
    public class UiOfflineChallengeNotification : NotificationsBase
    {
        public UILabel _Name;
        public UIProfilePicture2D _ProfilePic;
        public GameObject _MultipleChallenges;

        private UiPlayWithFriends mPlayWithFriends;

        public void Init(Notification inNotification)
        {
            _Notification = inNotification;
            _Name.text = inNotification._ChallengeText;

            // A non-empty _ChallengeID is used as the picture's user ID, while null or empty shows
            // the multiple-challenges icon instead.
            if (!string.IsNullOrEmpty(inNotification._ChallengeID))
            {
                _ProfilePic.gameObject.SetActive(true);
                _MultipleChallenges.SetActive(false);
                _ProfilePic.UserID = inNotification._ChallengeID;
            }
            else
            {
                _MultipleChallenges.SetActive(true);
                _ProfilePic.gameObject.SetActive(false);
            }
        }

        public void OnNotificationClicked()
        {
            List<GuiPanel> activePanels = new List<GuiPanel>(GuiPanel.activePanels);
            // Keeps only shown panels and leaves the GUI manager and common background up; it
            // filters a copy, so GuiPanel.activePanels itself is not changed.
            activePanels.RemoveAll(panel => panel == null || panel == Singleton<GuiManager>.Instance || panel == GuiSingleton<UiCommonBackground>.Instance || !panel.isShown);

            if (BullyFSM.pInstance.current.name == "Career Map")
            {
                CareerMap.HideMap();
            }
            foreach (GuiPanel panel in activePanels)
            {
                panel.Hide(true);
            }
            //Hide locker room widgets if locker room is opened
            if (GuiSingleton<LockerRoomPanel>.HasInstance() && GuiSingleton<LockerRoomPanel>.Instance._LockerLogic != null)
            {
                GuiSingleton<LockerRoomPanel>.Instance._LockerLogic.OnAcceptingChallenge();
            }

            // Uses the same state as the friend-online toast, but the view opens on Inbox rather
            // than Friends.
            BullyFSM.pInstance.ChangeState("ChallengeFriends");
            UiPlayWithFriends.ShowUI("Inbox");
            CloseNotification();
        }
    }
}
