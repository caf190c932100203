/*
 * Inbox message toast: Init shows the challenge text, and a click hides the shown panels and the
 * career map, moves the state machine to MainMenu, opens the inbox on its Message tab and closes
 * the toast.
 */
using System.Collections.Generic;
using UnityEngine;
using SelneRa;
using SelneRa.UI;

namespace SelneRa
{
    public class UiInboxNotification : NotificationsBase
    {
        public UILabel _Text;

        public void Init(Notification inNotification)
        {
            _Notification = inNotification;
            _Text.text = inNotification._ChallengeText;
        }

        public void OnNotificationClicked()
        {
            List<GuiPanel> activePanels = new List<GuiPanel>(GuiPanel.activePanels);
            activePanels.RemoveAll(panel => panel == null || panel == Singleton<GuiManager>.Instance || panel == GuiSingleton<UiCommonBackground>.Instance || !panel.isShown);

            if (BullyFSM.pInstance.current.name == "Career Map")
            {
                CareerMap.HideMap();
            }
            foreach (GuiPanel panel in activePanels)
            {
                panel.Hide(true);
            }
            // The locker room logic is told only when its panel exists and has locker logic
            // attached.
            if (GuiSingleton<LockerRoomPanel>.HasInstance() && GuiSingleton<LockerRoomPanel>.Instance._LockerLogic != null)
            {
                GuiSingleton<LockerRoomPanel>.Instance._LockerLogic.OnAcceptingChallenge();
            }
            BullyFSM.pInstance.ChangeState("MainMenu");
            UiInbox.ShowInbox("Message");
            CloseNotification();
        }
    }
}
