/*
 * Timed friend-challenge invite for a network room. UpdateNotifyData fills in the name, reward and
 * picture, stores the room and arena, and works out how long the invite may stay up from a time
 * value in the room name. Accepting checks the arena's availability and the bet against soft
 * currency, then joins the room if it is still listed and open; rejecting closes the invite. While
 * it exists, it listens to FriendManager so it can replay its show animation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SelneRa;
using SelneRa.UI;

public class UiFriendChallengeNotification : NotificationsBase
{
    public UILabel _Name;
    public UIProfilePicture2D _ProfilePic;

    public UILabel _Reward;

    public static RoomInfo mChallengedRoomInfo;
    /// <summary>
    /// Set to true only when an accepted challenge finds its room open, and reset to false on
    /// reject.
    /// </summary>
    public static bool pAcceptedChallenge = false;

    private CGMatchArenaSettings.CGMatchAreana mArena;

    public void UpdateNotifyData(Notification inNotification)
    {
        _Notification = inNotification;

        _Name.text = string.Format(Localization.Get("challenge_text"), _Notification._Players[0]._Name);
        _Reward.text = Utilities.GetNumInUSFormat(_Notification._Arena._WinnerAmount);
        mChallengedRoomInfo = _Notification._RoomToJoin;
        mArena = _Notification._Arena;
        _ProfilePic.UserID = _Notification._Players[0]._UUID;

        // The room name must have at least three ';'-separated fields, and the third is read as a
        // network time.
        string[] roomNameFields = mChallengedRoomInfo.Name.Split(';');
        double time = PhotonNetwork.time;
        double.TryParse(roomNameFields[2], out time);
        // Example: a 30 s wait and a room stamped 10 s ago give 30 - (10 + 3) = 17 s. If parsing
        // fails, TryParse leaves time at 0, so the result goes negative and the invite closes.
        _HoldTime = GameDataConfig.GetFloat("PrivateMatchWaitDuration", 30) - ((float)(PhotonNetwork.time - time) + 3);

        if (_HoldTime < 0)
        {
            CloseNotification();
        }

        FriendManager.pInstance.OnCanShowNotificationStatusChanged += HandleCanShowStatusChanged;
    }

    public void OnAcceptingChallenge()
    {
        if (!mArena._IsAvailableToPlay)
        {
            PopupData popupData = new PopupData();
            popupData.title = Localization.Get("app_update_recommendation");
            popupData.message = Localization.Get("offline_challenge_version_recommendation");
            popupData.okText = Localization.Get("update_now");
            popupData.showOk = true;
            popupData.onOkayClicked = () =>
            {
                VersionUpdateInfo updateInfo = Array.Find(ProductConfig.pInstance.PlatformVersions, e => e.PlatformName == PlatformUtilities.GetCurrentPlatform());
                if (updateInfo != null)
                {
                    Application.OpenURL(updateInfo.UpdateURL);
                }
            };
            popupData.showCancel = true;
            Singleton<GuiManager>.Instance.popupPanel.ShowPanel(popupData, true);
            CloseNotification();
            return;
        }

        // With too little soft currency the shop opens and the invite stays up.
        if (UserData.pInstance.SoftCurrency >= mArena._BetAmount)
        {
            List<RoomInfo> rooms = new List<RoomInfo>(PhotonNetwork.GetRoomList());
            RoomInfo room = rooms.Find(e => e.Name == mChallengedRoomInfo.Name);

            KOTournamentManager.CurrentGameType = GameType.WithFriends;
            _DontDestryOnAnimOut = false;
            // The invite closes once funds are enough, even if the room then turns out to be
            // missing or closed and nothing is joined.
            CloseNotification();

            if (room != null && room.IsOpen)
            {			
                pAcceptedChallenge = true;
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
                // In the locker room its own logic takes over; elsewhere PWFModeManager joins the
                // stored room.
                if (BullyFSM.pInstance.current.name == "Locker Room")
                {
                    GuiSingleton<LockerRoomPanel>.Instance._LockerLogic.OnAcceptingChallenge();
                }
                else
                {
                    PWFModeManager.pInstance.JoinRoom(mChallengedRoomInfo);
                }
            }
        }
        else
        {
            UiShop.LoadStoreWithType(CurrencyType.SoftCurrency, true);
        }
    }

    public void OnRejectingChallenge()
    {
        pAcceptedChallenge = false;
        _DontDestryOnAnimOut = false;
        CloseNotification();

        // Set after CloseNotification, moving the elapsed counter to the full hold time.
        mElpasedTime = _HoldTime;
    }

    private void HandleCanShowStatusChanged(bool canShow)
    {
        // Replays the show animation only when showing is allowed again, the invite is not shown
        // and the animation is not already running.
        if (canShow && !_IsShowing && !_TweenAnimator.IsPlaying(_ShowAnimName))
        {
            _TweenAnimator.Play(_ShowAnimName);
        }
    }

    private void OnDestroy()
    {
        // Removes the handler added in UpdateNotifyData.
        FriendManager.pInstance.OnCanShowNotificationStatusChanged -= HandleCanShowStatusChanged;
    }
}
