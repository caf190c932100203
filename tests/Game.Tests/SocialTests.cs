using System.Collections.Generic;
using System.IO;
using System.Linq;
using Play;
using SelneRa;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

namespace Game.Tests
{
    /// <summary>Friends, challenges, gifts and the social toasts, as play builds them.</summary>
    public class SocialTests : SceneTest
    {
        private const string Challenges = "UIRoot/PlayWithFriends/Inbox/ChallengesMenu/ScrollView/Grid";

        private readonly GameHost mHost = new GameHost(new StringWriter());

        public SocialTests()
        {
            PlayerPrefs.DeleteAll();
            SceneBuilder.BuildStartup();
            Engine.Frame();
        }

        private void Run(params string[] lines)
        {
            foreach (string line in lines)
            {
                mHost.Execute(line);
            }
        }

        private static Transform Find(string path)
        {
            int slash = path.IndexOf('/');
            return Engine.Roots().First(r => r.name == path.Substring(0, slash)).transform.Find(path.Substring(slash + 1));
        }

        /// <summary>The texts of the active rows under a menu's grid.</summary>
        private static List<string> Rows(string grid)
        {
            return Find(grid).Cast<Transform>().Where(row => row.gameObject.activeSelf)
                .Select(row => string.Join(" ", row.GetComponentsInChildren<UILabel>().Select(label => label.text).Where(text => text != ""))).ToList();
        }

        /// <summary>A copy of the toast template at the path, given its notification and shown.</summary>
        private static T Toast<T>(string template, Notification notification) where T : NotificationsBase
        {
            T toast = Object.Instantiate(Find(template).GetComponent<T>(), Find(template).parent);
            toast.SendMessage("Init", notification);
            toast.gameObject.SetActive(true);
            Engine.Frame();
            return toast;
        }

        [Fact]
        public void SentChallengeIsListedAndDeleteRemovesIt()
        {
            PWFModeManager.SaveToSentChallenges(new List<CGChallengeData> { new CGChallengeData { ChallengeID = "c1", OpponentName = "Bob" } });
            Run("click UIRoot/BottomBar/ChallengesButton");
            Assert.Equal(States.ChallengeFriends, BullyFSM.pInstance.current.name);
            Assert.Equal(new[] { "Waiting for Bob to play" }, Rows(Challenges));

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

            Toast<UiInboxNotification>("UIRoot/Notifications/Inbox", new Notification { _ChallengeText = "Bob beat your score" });
            Run("click UIRoot/Notifications/Inbox(Clone)");
            Assert.False(gifts.isShown);
            Assert.Equal(States.MainMenu, BullyFSM.pInstance.current.name);
            Assert.True(UiInbox.Instance.isShown);
            Assert.True(Find("UIRoot/Inbox/Message").gameObject.activeSelf);
        }

        [Fact]
        public void OfflineChallengeToastOpensTheChallengesTab()
        {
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
            UserData.UpdateBlockedList("102");
            Run("click UIRoot/BottomBar/GiftsButton", "");
            List<string> rows = Rows("UIRoot/GiftsPanel/GiftsMenu/ScrollView/Grid");
            Assert.Equal(2, rows.Count);
            Assert.Equal(new[] { "Ann", "Cid", "Kim", "Sam" }, rows.SelectMany(row => row.Split(' ')).OrderBy(name => name));
        }

        [Fact]
        public void FriendsLeaderboardNumbersItsRowsInOrderFromOneEachTime()
        {
            Run("click UIRoot/BottomBar/ChallengesButton", "click UIRoot/PlayWithFriends/LeagueTab");
            UiFriendsLeagueMenu league = Find("UIRoot/PlayWithFriends/League").GetComponent<UiFriendsLeagueMenu>();
            for (int pass = 0; pass < 2; pass++)
            {
                league.PopulateItems(new List<LBEntry>
                {
                    new LBEntry { rank = 4, score = 90, member = "Ann" },
                    new LBEntry { rank = 9, score = 70, member = "Bob" },
                    new LBEntry { rank = -1 },
                    new LBEntry { rank = 20, score = 10, member = "Cid" },
                });
                Assert.Equal(new[] { "1. Ann 90", "2. Bob 70", "...", "3. Cid 10" }, Rows("UIRoot/PlayWithFriends/League/ScrollView/Grid"));
                Engine.Frame();
            }
        }
    }
}
