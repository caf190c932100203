/*
 * Drives the friends, challenges, gifts, league and notification screens through clicks. A backend
 * server runs in process, started before the startup scene is built. Helpers read the screens
 * back: Active lists a grid's active children, Rows turns each into its joined label texts, and
 * FriendNames keeps only rows whose names hold a dash. Many steps reach the backend
 * asynchronously, so tests wait with Until on a condition rather than for a fixed time. Fixtures
 * come from FriendManager.AddFriend, play counts written to PlayerPrefs by Played, and buddy
 * requests sent by RequestFrom under another buddy code.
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
    /// <summary>Friends, challenges, gifts, the social toasts and the map avatars, as play builds them, with the backend
    /// stand-in started in process on a free loopback port (the game's settings point at it).</summary>
    public class SocialTests : SceneTest, IDisposable
    {
        /// <summary>
        /// Paths to scene objects as used by the click command and by Find.
        /// </summary>
        private const string Friends = "UIRoot/PlayWithFriends/Friends/";
        private const string FriendRows = Friends + "FriendsMenu/ScrollView/Grid";
        private const string Challenges = "UIRoot/PlayWithFriends/Inbox/ChallengesMenu/ScrollView/Grid";
        private const string RequestToast = "UIRoot/Notifications/FriendRequest(Clone)";

        /// <summary>
        /// Built with the product's web-service secret; started in the constructor and disposed
        /// with the test.
        /// </summary>
        private readonly GameServer.Server mServer = new GameServer.Server(ProductConfig.pInstance.WebServiceSecret);

        public SocialTests()
        {
            // Prefs and the blocked list are cleared first, so no friend stats or blocks from an
            // earlier test shape the lists.
            PlayerPrefs.DeleteAll();
            UserData.pInstance.BlockedUsers.Clear();
            // Started before BuildStartup so the scene's first requests find it.
            mServer.Start(PointBackendAtFreePort());
            SceneBuilder.BuildStartup();
            Engine.Frame();
        }

        void IDisposable.Dispose()
        {
            // The server is stopped before the base disposal runs.
            mServer.Dispose();
            Dispose();
        }

        private static List<Transform> Active(string grid)
        {
            // Only direct children of the grid are walked, and inactive ones are skipped.
            return Find(grid).Cast<Transform>().Where(row => row.gameObject.activeSelf).ToList();
        }

        /// <summary>The texts of the active rows under a menu's grid.</summary>
        private static List<string> Rows(string grid)
        {
            // Blank labels are dropped before joining with spaces, so a row reads like "1. Sam
            // 90".
            return Active(grid).Select(row => string.Join(" ", row.GetComponentsInChildren<UILabel>().Select(label => label.text).Where(text => text != ""))).ToList();
        }

        /// <summary>The friend rows of the friends list (named uuid-buddycode), in order.</summary>
        private static List<string> FriendNames()
        {
            // Only row names holding a dash are kept, in grid order.
            return Active(FriendRows).Select(row => row.name).Where(name => name.Contains('-')).ToList();
        }

        private static void Played(string uuid, int games)
        {
            // Stats are stored as JSON under PWFStats_ plus the uuid, with every game counted as a
            // win.
            PlayerPrefs.SetString("PWFStats_" + uuid, "{\"Wins\":" + games + ",\"Losses\":0,\"Draws\":0}");
        }

        /// <summary>Another player (by buddy code) asks this one to be friends at the backend.</summary>
        private static void RequestFrom(string code)
        {
            // The own buddy code is swapped for the sender's so the request goes from that code to
            // this player, then put back; left swapped, later calls would act as the sender.
            string me = UserData.pBudyCode;
            UserData.pInstance.BuddyCode = code;
            bool answered = false;
            WSBuddySystem.SendBuddyRequest((e, d, u) => answered = true, me);
            // Waits for the backend's answer before the code is restored.
            Until(() => answered);
            UserData.pInstance.BuddyCode = me;
        }

        private static T Toast<T>(string template, Notification notification) where T : NotificationsBase
        {
            // The template is cloned under its parent, initialised through SendMessage with the
            // notification, shown, and given one frame.
            T toast = UnityEngine.Object.Instantiate(Find(template).GetComponent<T>(), Find(template).parent);
            toast.SendMessage("Init", notification);
            toast.gameObject.SetActive(true);
            Engine.Frame();
            return toast;
        }

        [Fact]
        public void FriendsAreListedMostPlayedFirstAndBlockingMovesOneAfterTheOthers()
        {
            Played("101", 1);
            Played("102", 5);
            Played("103", 3);
            FriendManager.AddFriend("101", "B1", "Ann");
            FriendManager.AddFriend("102", "B2", "Bob");
            FriendManager.AddFriend("103", "B3", "Cid");
            Run("click UIRoot/BottomBar/FriendsButton", "");
            Until(() => FriendNames().Count == 5);
            // Most played comes first: 102 with 5 games, 103 with 3, 101 with 1.
            Assert.Equal(new[] { "102-B2", "103-B3", "101-B1" }, FriendNames().Take(3));
            Assert.Equal(new[] { "Ravi", "Lena" }.OrderBy(n => n), FacebookManager.Instance.InvitableFriends.Select(u => u.FirstName).OrderBy(n => n));

            // Blocking is done in edit mode and confirmed with Done; switching tabs away and back
            // rebuilds the list.
            Run("click " + Friends + "EditButton", "click " + FriendRows + "/102-B2/_BlockBtn", "click " + Friends + "DoneButton");
            Run("click UIRoot/PlayWithFriends/InboxTab", "click UIRoot/PlayWithFriends/FriendsTab", "");
            Assert.Equal(new[] { "103-B3", "101-B1" }, FriendNames().Take(2));
            // A blocked friend moves to the end of the list and into the blocked users.
            Assert.Equal("102-B2", FriendNames().Last());
            Assert.Contains("102", UserData.pInstance.BlockedUsers);

            Run("click " + Friends + "EditButton", "click " + FriendRows + "/102-B2/_UnblockBtn", "click " + Friends + "DoneButton");
            Run("click UIRoot/PlayWithFriends/InboxTab", "click UIRoot/PlayWithFriends/FriendsTab", "");
            // Unblocking puts 102 back first by play count and empties the blocked list.
            Assert.Equal("102-B2", FriendNames().First());
            Assert.Empty(UserData.pInstance.BlockedUsers);
        }

        [Fact]
        public void FriendRowInitialisedAgainWithAFriendNeverPlayedShowsZeroStats()
        {
            Played("102", 5);
            FriendManager.AddFriend("101", "B1", "Ann");
            FriendManager.AddFriend("102", "B2", "Bob");
            Run("click UIRoot/BottomBar/FriendsButton", "");
            Until(() => FriendNames().Contains("102-B2"));
            UiFriendItem row = Find(FriendRows + "/102-B2").GetComponent<UiFriendItem>();
            Assert.Equal("5", row._Wins.text);

            // Re-initialising the same row with a friend who never played must reset all three
            // stats to 0 instead of keeping 5.
            row.Init(FriendManager.pInstance.pFriends.Find(friend => friend._UUID == "101"));
            Assert.Equal(new[] { "0", "0", "0" }, new[] { row._Wins.text, row._Losses.text, row._Ties.text });
        }

        [Fact]
        public void BuddyRequestToastAcceptsAddingTheFriendRejectsAndShowsAFailure()
        {
            RequestFrom("ZOE");
            Run("click UIRoot/BottomBar/FriendsButton");
            Until(() => Find(RequestToast) != null);
            // The toast text uses the current user's first name.
            Assert.Equal(FacebookManager.pCurrentUser.FirstName + " wants to be your friend", Find(RequestToast + "/_Text").GetComponent<UILabel>().text);
            Run("click " + RequestToast + "/AcceptButton");
            Until(() => FriendManager.IsFriendByBuddyCode("ZOE"));
            // Accepting adds the friend and removes the toast.
            Until(() => Find(RequestToast) == null);

            RequestFrom("ANN");
            Run("click UIRoot/PlayWithFriends/InboxTab", "click UIRoot/PlayWithFriends/FriendsTab");
            Until(() => Find(RequestToast) != null);
            Run("click " + RequestToast + "/RejectButton");
            Until(() => Find(RequestToast) == null);
            string waiting = null;
            // After a reject the backend must hold no pending requests, which it answers as an
            // empty JSON array.
            WSBuddySystem.GetBuddyRequests((e, d, u) => waiting = d);
            Until(() => waiting != null);
            Assert.Equal("[]", waiting);
            Assert.False(FriendManager.IsFriendByBuddyCode("ANN"));

            RequestFrom("KIM");
            Run("click UIRoot/PlayWithFriends/InboxTab", "click UIRoot/PlayWithFriends/FriendsTab");
            Until(() => Find(RequestToast) != null);
            bool deleted = false;
            // The request is deleted at the backend before the accept, so the accept fails: a
            // popup shows the buddy_accept_failed key and no friend is added.
            WSBuddySystem.DeleteBuddyRequests((e, d, u) => deleted = true, "KIM");
            Until(() => deleted);
            Run("click " + RequestToast + "/AcceptButton");
            Until(() => GuiManager.Instance.popupPanel.isShown);
            Assert.Equal("buddy_accept_failed", GuiManager.Instance.popupPanel._Message.text);
            Assert.False(FriendManager.IsFriendByBuddyCode("KIM"));
        }

        [Fact]
        public void BuddyRequestRowInTheInboxAcceptsTheFriend()
        {
            RequestFrom("ZOE");
            Run("click UIRoot/BottomBar/ChallengesButton");
            string row = "UIRoot/PlayWithFriends/Inbox/Requests/Request(Clone)";
            // The inbox row can exist before it is active, so the wait covers both.
            Until(() => Find(row) != null && Find(row).gameObject.activeSelf);
            Run("click " + row + "/_AcceptObject");
            Until(() => FriendManager.IsFriendByBuddyCode("ZOE"));
            Until(() => Find(row) == null);
        }

        [Fact]
        public void ChallengeSentFromAFriendsRowIsListedNudgedAndDeleted()
        {
            FriendManager.AddFriend("102", "B2", "Bob");
            Played("102", 4);
            Run("click UIRoot/BottomBar/FriendsButton", "click " + FriendRows + "/102-B2/ProfileButton");
            Assert.True(UiProfile.Instance.isShown);
            // Profile stats read wins/losses/draws, so Played with 4 gives 4/0/0.
            Assert.Equal("Bob 4/0/0", UiProfile.Instance._Name.text + " " + UiProfile.Instance._Stats.text);
            Run("click " + FriendRows + "/102-B2/_ChallengeBtn", "click UIRoot/PlayWithFriends/InboxTab");
            // Challenging from the friend row moves to the ChallengeFriends state and lists one
            // waiting challenge.
            Assert.Equal(States.ChallengeFriends, BullyFSM.pInstance.current.name);
            Assert.Equal(new[] { "Waiting for Bob to play" }, Rows(Challenges));
            UIButton nudge = Find(Challenges + "/0/_NudgeBtn").GetComponent<UIButton>();
            Assert.True(nudge.isEnabled);
            Run("click " + Challenges + "/0/_NudgeBtn");
            // One nudge disables the button.
            Assert.False(nudge.isEnabled);

            // Deleting removes the challenge from saved data and from the grid.
            Run("click " + Challenges + "/0/DeleteButton", "");
            Assert.Empty(PWFModeManager.GetSavedChallenges());
            Assert.Empty(Rows(Challenges));
        }

        [Fact]
        public void InboxToastClosesTheOpenPanelsAndOpensTheInboxInTheMainMenu()
        {
            Run("click UIRoot/BottomBar/GiftsButton");
            GuiPanel gifts = Find("UIRoot/GiftsPanel").GetComponent<GuiPanel>();
            Assert.True(gifts.isShown);

            // The toast is built from its template by hand, so no backend message is needed to
            // test its click.
            Toast<UiInboxNotification>("UIRoot/Notifications/Inbox", new Notification { _ChallengeText = "Bob beat your score" });
            Run("click UIRoot/Notifications/Inbox(Clone)");
            // Clicking the inbox toast hides the open gifts panel, returns to the main menu and
            // shows the inbox with its message.
            Assert.False(gifts.isShown);
            Assert.Equal(States.MainMenu, BullyFSM.pInstance.current.name);
            Assert.True(UiInbox.Instance.isShown);
            Assert.True(Find("UIRoot/Inbox/Message").gameObject.activeSelf);
        }

        [Fact]
        public void OfflineChallengeToastOpensTheChallengesTab()
        {
            // Clicking opens the challenges screen on its inbox tab in the ChallengeFriends state.
            Toast<UiOfflineChallengeNotification>("UIRoot/Notifications/OfflineChallenge", new Notification { _ChallengeText = "Bob challenged you" });
            Run("click UIRoot/Notifications/OfflineChallenge(Clone)");
            Assert.Equal(States.ChallengeFriends, BullyFSM.pInstance.current.name);
            Assert.True(UiPlayWithFriends.Instance.isShown);
            Assert.True(Find("UIRoot/PlayWithFriends/Inbox").gameObject.activeSelf);
        }

        [Fact]
        public void GiftsPanelListsTheUnblockedFriendsTwoARow()
        {
            FriendManager.AddFriend("101", "B1", "Ann");
            FriendManager.AddFriend("102", "B2", "Bob");
            FriendManager.AddFriend("103", "B3", "Cid");
            // 102 is blocked, so the gifts grid leaves it out.
            UserData.UpdateBlockedList("102");
            Run("click UIRoot/BottomBar/GiftsButton", "");
            List<string> rows = Rows("UIRoot/GiftsPanel/GiftsMenu/ScrollView/Grid");
            Assert.Equal(2, rows.Count);
            // Two rows of two names each: the two unblocked friends plus two more names, sorted so
            // the check does not depend on their order.
            Assert.Equal(new[] { "Ann", "Cid", "Kim", "Sam" }, rows.SelectMany(row => row.Split(' ')).OrderBy(name => name));
        }

        [Fact]
        public void GiftBadgeCountsTheDistinctSendersOfNewAndOfAcceptedRequests()
        {
            UILabel count = Find("UIRoot/BottomBar/GiftsButton/Badge/Count").GetComponent<UILabel>();
            Until(() => count.gameObject.activeInHierarchy);
            // The badge shows 2 once start-up has loaded the requests.
            Assert.Equal("2", count.text);

            List<Request> requests = FacebookManager.Instance.pRequestList;
            requests.Clear();
            requests.Add(new Request { fromID = "1" });
            requests.Add(new Request { fromID = "1" });
            // Worked count: new requests come from sender 1 only and accepted ones from 1 and 2,
            // so 1 + 2 = 3; repeats from one sender count once.
            requests.Add(new Request { fromID = "1", isAccepted = true });
            requests.Add(new Request { fromID = "2", isAccepted = true });
            // OnReadRequests is sent to the object two levels above the label so it recounts from
            // the list.
            count.transform.parent.parent.SendMessage("OnReadRequests", true);
            Assert.Equal("3", count.text);
        }

        [Fact]
        public void FriendsLeaderboardNumbersItsRowsInOrderFromOneEachTime()
        {
            int posted = 0;
            // Four scores go to the weekly board; the entry with id 999 is not expected among the
            // rows shown.
            foreach (string[] player in new[] { new[] { "10021", "Alex", "50" }, new[] { "10034", "Sam", "90" }, new[] { "10047", "Kim", "70" }, new[] { "999", "Eve", "80" } })
            {
                WSLeague.PostToGlobalLeaderboardRandom((e, d, u) => posted++, WSLeague.pWeeklyLeaderboard, int.Parse(player[2]), 0, 0, player[1], "ES", player[0], null);
            }
            Until(() => posted == 4);
            string grid = "UIRoot/PlayWithFriends/League/ScrollView/Grid";
            Run("click UIRoot/BottomBar/ChallengesButton", "click UIRoot/PlayWithFriends/LeagueTab");
            Until(() => Rows(grid).Count == 3);
            // Rows are numbered 1 to 3 by score: 90, 70, 50.
            Assert.Equal(new[] { "1. Sam 90", "2. Kim 70", "3. Alex 50" }, Rows(grid));

            UiFriendsLeagueMenu league = Find("UIRoot/PlayWithFriends/League").GetComponent<UiFriendsLeagueMenu>();
            // Populated twice to show that numbering restarts at 1 each time.
            for (int pass = 0; pass < 2; pass++)
            {
                league.PopulateItems(new List<LBEntry>
                {
                    new LBEntry { rank = 4, score = 90, member = "Ann" },
                    new LBEntry { rank = 9, score = 70, member = "Bob" },
                    new LBEntry { rank = -1 },
                    new LBEntry { rank = 20, score = 10, member = "Cid" },
                });
                Engine.Frame();
                // The rank −1 entry shows as "..." and takes no number, and the next row goes on
                // from 3; the ranks given (4, 9, 20) are not shown.
                Assert.Equal(new[] { "1. Ann 90", "2. Bob 70", "...", "3. Cid 10" }, Rows(grid));
            }
        }

        [Fact]
        public void AvatarsStandOnTheirMapSlots()
        {
            GuiSingleton<CareerMap>.Instance.ShowMap();
            MapSlot[] slots = GuiSingleton<CareerMap>.Instance.GetComponentsInChildren<MapSlot>();
            // The friend avatar is placed under slot 1 and carries the user id.
            UIFriendAvatar.SetSlot(slots[1], "101");
            UIFriendAvatar friend = slots[1].GetComponentInChildren<UIFriendAvatar>();
            Assert.Equal("101", friend.pUserID);

            UIPlayerAvatar.SetSlot(slots[0]);
            Assert.Same(slots[0].transform, UIMapAvatarController.pPlayer.transform.parent);
            // The player avatar is parented to slot 0 and its animator's state integer is set to
            // _InState; Hide then sets it to _OutState.
            Assert.Equal(UIMapAvatarController.pPlayer._InState, UIMapAvatarController.pPlayer.GetComponent<Animator>().GetInteger(UIPlayerAvatar.AnimParamKey_SetState));
            UIPlayerAvatar.Hide();
            Assert.Equal(UIMapAvatarController.pPlayer._OutState, UIMapAvatarController.pPlayer.GetComponent<Animator>().GetInteger(UIPlayerAvatar.AnimParamKey_SetState));
        }
    }
}
