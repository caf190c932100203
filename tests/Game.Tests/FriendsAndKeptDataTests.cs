/*
 * Starts an in-process GameServer on a free port before each Boot, records every log line, and
 * drives the friends, gifts, inbox and locker screens with Run, reading the friends grid's active
 * rows. Rows are named after the buddy code and end in "-code", so Row finds a friend's row by
 * that suffix. Facebook requests appear only as log lines, which is why the invite tests read
 * mLog. PlayerPrefs is cleared only in the constructor, so saved data carries across the Boots
 * inside a test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Play;
using SelneRa;
using SelneRa.Facebook;
using SelneRa.SoccerHeroes.UI;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

namespace Game.Tests
{
    /// <summary>The friends read at start, invites, nudges, online friends, the map avatar, the divider row and what
    /// must survive a restart (outfit), as play builds them, with the backend stand-in in process.</summary>
    public class FriendsAndKeptDataTests : SceneTest, IDisposable
    {
        private const string Friends = "UIRoot/PlayWithFriends/Friends/";
        private const string Grid = Friends + "FriendsMenu/ScrollView/Grid";
        private const string OnlineToast = "UIRoot/Notifications/FriendOnline(Clone)";

        private readonly GameServer.Server mServer = new GameServer.Server(ProductConfig.pInstance.WebServiceSecret);
        private readonly List<string> mLog = new List<string>();

        public FriendsAndKeptDataTests()
        {
            PlayerPrefs.DeleteAll();
            FriendManager.pCanShowNotification = true;
            // The server must be listening, with the backend pointed at its port, before Boot, so
            // that the game's first requests reach it.
            mServer.Start(PointBackendAtFreePort());
            Application.logMessageReceived += OnLog;
            Boot();
        }

        void IDisposable.Dispose()
        {
            Application.logMessageReceived -= OnLog;
            mServer.Dispose();
            // Unhooking the static log event first stops later tests from writing into this
            // instance's list.
            Dispose();
        }

        private void OnLog(string text, string stack, LogType type)
        {
            mLog.Add(text);
        }

        private static List<Transform> Rows()
        {
            // Inactive children of the grid are skipped.
            return Find(Grid).Cast<Transform>().Where(row => row.gameObject.activeSelf).ToList();
        }

        private static Transform Row(string buddyCode)
        {
            // Single throws when no row, or more than one, ends with the code.
            return Rows().Single(row => row.name.EndsWith("-" + buddyCode));
        }

        [Fact]
        public void InviteAllShowsItsNoticeAndTheGameGoesOn()
        {
            Run("click UIRoot/BottomBar/FriendsButton", "click " + Friends + "InviteButton");
            NotificationPanel notice = Find("UIRoot/NotificationPanel").GetComponent<NotificationPanel>();
            Until(() => notice.isShown);
            Assert.Equal("invite_friends_success", notice._TextLabel.text);
            // The server's invitable friends 10058 and 10062 get one request between them.
            Assert.Contains("Facebook: request \"invite\" sent to 10058, 10062", mLog);
        }

        [Fact]
        public void BuddyMadeAtTheBackendIsListedAndInTheGiftsPanelTheFirstTimeTheyOpen()
        {
            string me = UserData.pBudyCode;
            // Posing as ZED sends a request to this player, then this player accepts it; each call
            // is awaited through its callback count before the next one.
            UserData.pInstance.BuddyCode = "ZED";
            int answers = 0;
            WSBuddySystem.SendBuddyRequest((e, d, u) => answers++, me);
            Until(() => answers == 1);
            UserData.pInstance.BuddyCode = me;
            WSBuddySystem.AcceptBuddyRequest((e, d, u) => answers++, "ZED", false);
            Until(() => answers == 2);

            // After a restart, the friend made at the backend appears in the list and among the
            // friends a gift can be requested from.
            Boot();
            Until(() => FriendManager.IsFriendByBuddyCode("ZED"));
            Run("click UIRoot/BottomBar/FriendsButton");
            Assert.NotNull(Row("ZED"));
            Run("click UIRoot/PlayWithFriends/CloseButton", "click UIRoot/BottomBar/GiftsButton", "");
            Assert.Contains(Find("UIRoot/GiftsPanel").GetComponent<GiftsSendAndRequest>().mRequestableFriends, friend => friend._BuddyCode == "ZED");
        }

        [Fact]
        public void RowsInviteGoesToItsFriendOnly()
        {
            Run("click UIRoot/BottomBar/FriendsButton");
            Transform row = Rows().First(r => r.GetComponent<UiInvitableFriendItem>()._Container.activeSelf);
            // The row's shown first name picks its invitable friend, whose id must be the only one
            // in the request log.
            string id = FacebookManager.Instance.InvitableFriends.Single(u => u.FirstName == row.GetComponent<UiInvitableFriendItem>()._Name.text).ID;
            Run("click " + Grid + "/" + row.name + "/Invite/InviteButton", "");
            Assert.Equal(new[] { "Facebook: request \"invite\" sent to " + id }, mLog.Where(l => l.StartsWith("Facebook: request")));
        }

        [Fact]
        public void NudgeKeepsItsButtonDisabledWhenTheInboxReloads()
        {
            Run("click UIRoot/BottomBar/FriendsButton", "click " + Grid + "/10034-10034/_ChallengeBtn", "click UIRoot/PlayWithFriends/InboxTab");
            string nudge = "UIRoot/PlayWithFriends/Inbox/ChallengesMenu/ScrollView/Grid/0/_NudgeBtn";
            // Switching to Friends and back reloads the inbox; the nudge button must stay disabled
            // and the challenge's buzz unexpired.
            Run("click " + nudge, "click UIRoot/PlayWithFriends/FriendsTab", "click UIRoot/PlayWithFriends/InboxTab");
            Assert.False(Find(nudge).GetComponent<UIButton>().isEnabled);
            Assert.False(PWFModeManager.GetSavedChallenges().Single().HasBuzzExpired());
        }

        [Fact]
        public void NudgeBeforeTheBuzzTimeIsRefusedInTheSameRunAndAfterARestart()
        {
            string nudge = "click UIRoot/PlayWithFriends/Inbox/ChallengesMenu/ScrollView/Grid/0/_NudgeBtn";
            Run("click UIRoot/BottomBar/FriendsButton", "click " + Grid + "/10034-10034/_ChallengeBtn", "click UIRoot/PlayWithFriends/InboxTab", nudge);
            DateTime expires = PWFModeManager.GetSavedChallenges().Single().BuzzExpireTime;
            // A nudge one second later, and another after Boot, must leave the saved buzz expiry
            // unchanged.
            Run("wait 1", nudge);
            Boot();
            Run("click UIRoot/BottomBar/FriendsButton", "click UIRoot/PlayWithFriends/InboxTab", nudge);
            Assert.Equal(expires, PWFModeManager.GetSavedChallenges().Single().BuzzExpireTime);
        }

        [Fact]
        public void OnlyInviteRowsShowAnInviteButton()
        {
            Run("click UIRoot/BottomBar/FriendsButton");
            // A row shows an InviteButton exactly when its invite container is active.
            Assert.All(Rows(), row => Assert.Equal(row.GetComponent<UiInvitableFriendItem>()._Container.activeSelf, row.GetComponentsInChildren<Transform>().Any(t => t.name == "InviteButton")));
        }

        [Fact]
        public void FriendComeOnlineShowsItsToastOnceMovesUpAndGoesOffAgain()
        {
            Run("remote connect 10047", "click UIRoot/BottomBar/FriendsButton");
            Until(() => Find(OnlineToast) != null);
            Assert.Equal("Kim is online", Find(OnlineToast + "/_Name").GetComponent<UILabel>().text);
            // Tapping the toast moves the friend to the top with the online icon and keeps the
            // friends screen up.
            Run("click " + OnlineToast);
            Assert.Equal("10047-10047", Rows()[0].name);
            Assert.Equal("OnlineIcon", Row("10047").GetComponent<UiFriendItem>()._OnlineSprite.spriteName);
            Assert.True(UiPlayWithFriends.Instance.isShown);

            Run("wait 4");
            FriendManager.pCanShowNotification = false;
            // With toasts off, switching to Inbox and back reloads the list: 10034 turns online,
            // 10047 offline, and no toast appears.
            Run("remote connect 10034", "remote disconnect 10047", "click UIRoot/PlayWithFriends/InboxTab", "click UIRoot/PlayWithFriends/FriendsTab");
            Until(() => Row("10034").GetComponent<UiFriendItem>()._OnlineSprite.spriteName == "OnlineIcon");
            Assert.Equal("OfflineIcon", Row("10047").GetComponent<UiFriendItem>()._OnlineSprite.spriteName);
            Assert.Null(Find(OnlineToast));
        }

        [Fact]
        public void CareerMapShowsThePlayersAvatarOnTheStageBeingPlayed()
        {
            Run("click UIRoot/MainMenu/CareerMapButton");
            Assert.Equal(StageManager.currentStage.ToString(), UIMapAvatarController.pPlayer.transform.parent.name);
        }

        [Fact]
        public void DividerRowShowsNoChallengeButton()
        {
            Run("click UIRoot/BottomBar/FriendsButton");
            // The divider is the one row with no friend info and no invite container.
            Transform divider = Rows().Single(r => r.GetComponent<UiFriendItem>().pFriendInfo == null && !r.GetComponent<UiInvitableFriendItem>()._Container.activeSelf);
            Assert.False(divider.GetComponent<UiFriendItem>()._ChallengeBtn.gameObject.activeSelf);
            Assert.True(Row("10034").GetComponent<UiFriendItem>()._ChallengeBtn.gameObject.activeSelf);
        }

        [Fact]
        public void OutfitPickedIsWornAgainOnTheNextStart()
        {
            Run("gui Shirts", "gui Away Shirt");
            Boot();
            Assert.Equal("Away Shirt", Singleton<Mannequin>.Instance.shirt.name);
            // The pick is saved as shirt_away and worn again after Boot.
            Assert.Equal("shirt_away", UserData.GetString("shirt", null));
        }
    }
}
