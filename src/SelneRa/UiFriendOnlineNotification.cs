/*
 * Friend-online toast: Init fills the message and picture from the first player in the
 * notification, and a click tears down the current screens and opens the friends challenge view
 * before closing the toast.
 */
using System.Collections.Generic;
using UnityEngine;
using SelneRa;
using SelneRa.UI;

namespace SelneRa
{
    public class UiFriendOnlineNotification : NotificationsBase
    {
        public UILabel _Name;
        public UIProfilePicture2D _ProfilePic;
        public GameObject _MultipleFriendsSprite;

        private UiPlayWithFriends mPlayWithFriends;

        public void Init(Notification inNotification)
        {
            _Notification = inNotification;
            // Init needs at least one entry in _Players, and only the first one is shown.
            _Name.text = string.Format(Localization.Get("friend_online"), _Notification._Players[0].Name);
            _ProfilePic.UserID = _Notification._Players[0]._UUID;
        }

        public void OnNotificationClicked()
        {
            List<GuiPanel> activePanels = new List<GuiPanel>(GuiPanel.activePanels);
            // Filters a copy of the active panel list down to shown panels other than the GUI
            // manager and the common background, which stay up.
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

            // Switches the state machine to ChallengeFriends before showing the Friends tab, then
            // closes this notification.
            BullyFSM.pInstance.ChangeState("ChallengeFriends");
            UiPlayWithFriends.ShowUI("Friends");
            CloseNotification();
        }
    }
}
