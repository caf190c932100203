/*
 * Each test calls Boot to start the in-process game server on a port chosen per test, then builds
 * the startup and event scenes and runs one frame. Requests go through Call, which hands them
 * Answer and waits until a new entry reaches mAnswers. Console commands go through
 * ServicesTests.Type, and their results are read from files under persistentDataPath. Every Unity
 * log line is kept in mLog, and Posted, Until and the asserts use it to wait for and check
 * asynchronous web calls. Dispose unhooks the log handler and stops the servers before the base
 * Dispose runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Play;
using SelneRa;
using SelneRa.Facebook;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The web jobs as play builds them, against the backend stand-in started in process on a free loopback port
    /// (the game's settings are pointed at it): leaderboards, the Facebook sign-in, the player console, buddies and
    /// the special event.
    /// </summary>
    public class WebTests : SceneTest, IDisposable
    {
        /// <summary>
        /// Servers started by Boot, all disposed when the test ends.
        /// </summary>
        private readonly List<IDisposable> mServers = new List<IDisposable>();
        /// <summary>
        /// Log lines are stored as "&lt;LogType&gt;: &lt;text&gt;", for example "Log: WebService
        /// calling : &lt;url&gt;", which is the form the asserts match.
        /// </summary>
        private readonly List<string> mLog = new List<string>();
        /// <summary>
        /// Answers are kept in arrival order, so Call can find the first one after a known count.
        /// </summary>
        private readonly List<KeyValuePair<WebServiceEvent, string>> mAnswers = new List<KeyValuePair<WebServiceEvent, string>>();
        private readonly int mPort;

        public WebTests()
        {
            // Saved prefs and player data are wiped, so state saved by an earlier test does not
            // reach this one.
            PlayerPrefs.DeleteAll();
            UserData.ResetPlayerData();
            // The port is fixed in the constructor, so the game's settings and any server Boot
            // starts agree on it.
            mPort = PointBackendAtFreePort();
            // The handler is hooked before any scene is built, so startup requests are logged too.
            Application.logMessageReceived += OnLog;
        }

        void IDisposable.Dispose()
        {
            // The handler is removed so the static log event stops adding to this test's list.
            Application.logMessageReceived -= OnLog;
            mServers.ForEach(s => s.Dispose());
            Dispose();
        }

        private void OnLog(string inText, string inStack, LogType inType)
        {
            mLog.Add(inType + ": " + inText);
        }

        /// <summary>Starts the backend (with the game's key unless told another), then the startup scene; inBeforeStart
        /// runs before the scene's first frame.</summary>
        private void Boot(string inSecret = null, bool inServer = true, Action inBeforeStart = null)
        {
            // With inServer false no server listens on the port, which lets a test reach the
            // retry-and-fail path.
            if (inServer)
            {
                // A null secret means the game's own key, so signatures match. Any other string
                // makes the server reject calls as unsigned.
                GameServer.Server server = new GameServer.Server(inSecret ?? ProductConfig.pInstance.WebServiceSecret);
                server.Start(mPort);
                mServers.Add(server);
            }
            SceneBuilder.BuildStartup();
            SceneBuilder.BuildEvent();
            // This runs after both scenes exist but before their first frame, so data seeded here
            // is what startup code sees.
            inBeforeStart?.Invoke();
            Engine.Frame();
        }

        private void Answer(WebServiceEvent inEvent, string inData, object inUserData)
        {
            mAnswers.Add(new KeyValuePair<WebServiceEvent, string>(inEvent, inData));
        }

        /// <summary>Makes a request (answered to Answer) and waits for its answer.</summary>
        private KeyValuePair<WebServiceEvent, string> Call(Action<WebServiceEventHandler> inRequest)
        {
            // The count is taken before the request, so index count is the first answer this call
            // added. If requests overlap, the earliest new answer is returned.
            int count = mAnswers.Count;
            inRequest(Answer);
            Until(() => mAnswers.Count > count);
            return mAnswers[count];
        }

        private void Posted(int inCount)
        {
            // Waits until exactly inCount global post lines have been logged. Each "post Data"
            // line stands for one score sent.
            Until(() => mLog.Count(l => l.Contains("leaderboard/global/post Data")) == inCount);
        }

        private static string DataFile(string inName)
        {
            // Console commands write their results to these files asynchronously, so callers first
            // wait for the file to exist.
            return File.ReadAllText(Path.Combine(Application.persistentDataPath, inName));
        }

        private static List<LBEntry> Entries(string inJson)
        {
            return JSONDeserializer.Get<List<LBEntry>>(inJson);
        }

        [Fact]
        public void LbPostsScoresAndReadsRanksLeadersAndNearbyInScoreOrder()
        {
            Boot();
            // "lb" with no arguments prints its help, which notes that most commands need a
            // Facebook user.
            Assert.Contains("Most of the commands work only for FB users", ServicesTests.Type("lb"));
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "RandomNames.txt"), "Ann a1,Bob b2,Cid c3,Dee d4");
            ServicesTests.Type("lb pstrnd glb d 4 100 900 10 2");
            ServicesTests.Type("lb post glb d 500 10 3");
            // All the scores are sent before the leaders are read, so the board holds every entry.
            Posted(5);

            ServicesTests.Type("lb leaders d 1");
            Until(() => File.Exists(Path.Combine(Application.persistentDataPath, "Leaders.txt")));
            List<LBEntry> leaders = Entries(DataFile("Leaders.txt"));
            Assert.Equal(5, leaders.Count);
            // Ranks run from 1 to 5 with no gaps, and scores are in descending order.
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, leaders.Select(e => e.rank));
            Assert.Equal(leaders.Select(e => e.score).OrderByDescending(s => s), leaders.Select(e => e.score));
            // "10021" is the signed-in player's id, as "player id" reports in another test.
            LBEntry me = leaders.Single(e => e.member == "10021");
            Assert.Equal("Alex", me.member_data.name);
            Assert.Equal(500, me.score);

            ServicesTests.Type("lb get glb d");
            Until(() => File.Exists(Path.Combine(Application.persistentDataPath, "MyRank.txt")));
            Assert.Equal(me.rank.ToString(), DataFile("MyRank.txt"));

            ServicesTests.Type("lb nearby d");
            Until(() => File.Exists(Path.Combine(Application.persistentDataPath, "NearByPlayers.txt")));
            // With only five entries, the nearby list holds the same members in the same order as
            // the leaders.
            Assert.Equal(leaders.Select(e => e.member), Entries(DataFile("NearByPlayers.txt")).Select(e => e.member));
            // The console lists leaders as two spaces, rank, a dot, then the name and score.
            Assert.Contains("  " + me.rank + ". Alex 500", ServicesTests.Type("player leaders"));
        }

        [Fact]
        public void FriendsBoardHoldsThePlayerAndTheFacebookFriendsWhoPlay()
        {
            Boot();
            ServicesTests.Type("lb postfriends d 100 400");
            ServicesTests.Type("lb post glb d 900 10 3");
            // A score posted under another member is sent to the global board but must not show on
            // the friends board.
            WSLeague.PostToGlobalLeaderboardRandom(null, WSLeague.pDailyLeaderboard, 950, 0, 0, "Stranger", "US", "x9", null);
            Posted(4);
            ServicesTests.Type("lb friends d");
            Until(() => File.Exists(Path.Combine(Application.persistentDataPath, "Friends.txt")));
            List<LBEntry> friends = Entries(DataFile("Friends.txt"));
            // Members are sorted before comparing because the board is in score order. Only the
            // player and the two friends remain.
            Assert.Equal(new[] { "10021", "10034", "10047" }, friends.Select(e => e.member).OrderBy(m => m));
            Assert.Equal(2, friends.Single(e => e.member == "10021").rank);
        }

        [Fact]
        public void ZonedBoardRanksThePlayerInItsZoneUntilTheZonesAreReset()
        {
            Boot();
            ServicesTests.Type("lb post zone d 300 EU");
            Until(() => mLog.Any(l => l.Contains("leaderboard/zone/post Data")));
            // The player posted only in "EU": that zone ranks them "1", and "US" answers with an
            // error.
            Assert.Equal(new KeyValuePair<WebServiceEvent, string>(WebServiceEvent.COMPLETE, "1"), Call(a => WSLeague.GetZonedLeaderboardRank(a, WSLeague.pDailyLeaderboard, "EU", null)));
            Assert.Equal(WebServiceEvent.ERROR, Call(a => WSLeague.GetZonedLeaderboardRank(a, WSLeague.pDailyLeaderboard, "US", null)).Key);
            ServicesTests.Type("lb rstzonelb");
            // The reset runs asynchronously, so the test waits for its completion line before
            // querying again.
            Until(() => mLog.Contains("Log: Zone LB Reset is completed"));
            Assert.Equal(WebServiceEvent.ERROR, Call(a => WSLeague.GetZonedLeaderboardRank(a, WSLeague.pDailyLeaderboard, "EU", null)).Key);
        }

        [Fact]
        public void WrongSignatureIsRefusedAndReported()
        {
            Boot("not the game's key");
            // The server refuses the bad signature. The answer carries its message, and the client
            // logs an error naming status 401.
            Assert.Equal(new KeyValuePair<WebServiceEvent, string>(WebServiceEvent.ERROR, "Invalid signature"), Call(a => WSLeague.GetGlobalLeaderboardRank(a, WSLeague.pDailyLeaderboard)));
            Assert.Contains(mLog, l => l.StartsWith("Error: WebService Error!!") && l.Contains("401"));
        }

        [Fact]
        public void UnreachableBackendIsRetriedItsConfiguredCountThenReported()
        {
            Boot(null, false);
            // With nothing listening, the post fails. The call log shows the first try plus
            // RetryCount retries, followed by a failure line.
            Assert.Equal(WebServiceEvent.ERROR, Call(a => WSLeague.PostToGlobalLeaderboard(a, WSLeague.pDailyLeaderboard, 10, 0, 0)).Key);
            string url = ProductConfig.pInstance.GlobalLeaderboard + "/post";
            Assert.Equal(1 + WebServiceConfig.GetConfig(url).RetryCount, mLog.Count(l => l == "Log: WebService calling : " + url));
            Assert.Contains(mLog, l => l.StartsWith("Error: Error! WebService Failed : " + url));
        }

        [Fact]
        public void AnswerCodesGiveDataNoDataOrAnError()
        {
            Boot();
            // Asking the rank on a board the player never posted to gives an ERROR answer, yet no
            // "WebService Error!!" line is logged.
            Assert.Equal(WebServiceEvent.ERROR, Call(a => WSLeague.GetGlobalLeaderboardRank(a, "weekly")).Key);
            Assert.DoesNotContain(mLog, l => l.StartsWith("Error: WebService Error!!"));
            Assert.Equal(new KeyValuePair<WebServiceEvent, string>(WebServiceEvent.COMPLETE, "1"), Call(a => WSLeague.PostToGlobalLeaderboard(a, "weekly", 70, 0, 0)));

            // The player's own UUID goes on the board's blacklist. Their next post is refused with
            // a 403 logged, and the leaders query returns "false".
            Call(a => WSLeague.AddToBlackList(a, "weekly", Utilities.GetUUID(), null));
            Assert.Equal(WebServiceEvent.ERROR, Call(a => WSLeague.PostToGlobalLeaderboard(a, "weekly", 80, 0, 0)).Key);
            Assert.Contains(mLog, l => l.StartsWith("Error: WebService Error!!") && l.Contains("403"));
            Assert.Equal(new KeyValuePair<WebServiceEvent, string>(WebServiceEvent.COMPLETE, "false"), Call(a => WSLeague.GetGlobalLeaderboardLeaders(a, "weekly", 1, null)));
        }

        [Fact]
        public void PlayerConsoleAnswersFromTheSignedInUser()
        {
            Boot();
            Assert.Contains("FB User ID : 10021", ServicesTests.Type("player id"));
            Assert.Contains("User Name : Alex, ID : 10021", ServicesTests.Type("player info"));
            Assert.Contains("Sam : 10034\nKim : 10047", ServicesTests.Type("player friends"));
            Assert.Contains("FB User logged out", ServicesTests.Type("player logout"));
            Assert.Contains("Error!! Not playing as a FB user", ServicesTests.Type("player info"));
            Assert.DoesNotContain("FB User ID", ServicesTests.Type("player id"));
            // Once signed out, GetUUID gives the same value as GetUniqueID.
            Assert.Equal(Utilities.GetUniqueID(), Utilities.GetUUID());
        }

        [Fact]
        public void GiftRequestsAreReadClearedAndDeleted()
        {
            Boot();
            bool deleted = false;
            // The delete handler is hooked before the reset, so the success flag it receives can
            // be checked.
            FacebookManager.Instance.OnDeleteFinishedRequest += success => deleted = success;
            FacebookManager.Instance.ReadRequest();
            Engine.Frame();
            // Reading the requests takes a frame and gives two: the first not accepted, the second
            // accepted.
            Assert.Equal(new[] { false, true }, FacebookManager.Instance.pRequestList.Select(r => r.isAccepted));
            ServicesTests.Type("player clearrecentgifts");
            // After clearrecentgifts, only one request remains, from 10034.
            Assert.Equal(new[] { "10034" }, FacebookManager.Instance.pRequestList.Select(r => r.fromID));
            ServicesTests.Type("player resetrequests");
            // The deletion finishes in the next frame, when OnDeleteFinishedRequest reports
            // success.
            Engine.Frame();
            Assert.True(deleted);
            FacebookManager.Instance.ReadRequest();
            Engine.Frame();
            Assert.Empty(FacebookManager.Instance.pRequestList);
        }

        [Fact]
        public void AcceptedBuddyRequestMakesBothBuddies()
        {
            Boot();
            // Changing BuddyCode lets one client act first as "AAA" and then as "BBB" against the
            // same server.
            UserData.pInstance.BuddyCode = "AAA";
            Call(a => WSBuddySystem.SendBuddyRequest(a, "BBB"));
            UserData.pInstance.BuddyCode = "BBB";
            Assert.Equal("AAA", JSONDeserializer.Get<CGPlayerInfo[]>(Call(WSBuddySystem.GetBuddyRequests).Value).Single()._BuddyCode);
            // Deleting a request from a code that never sent one answers with an error.
            Assert.Equal(WebServiceEvent.ERROR, Call(a => WSBuddySystem.DeleteBuddyRequests(a, "CCC")).Key);
            Assert.Equal(WebServiceEvent.COMPLETE, Call(a => WSBuddySystem.AcceptBuddyRequest(a, "AAA", false)).Key);
            Assert.Equal("AAA", JSONDeserializer.Get<CGPlayerInfo[]>(Call(WSBuddySystem.GetBuddies).Value).Single()._BuddyCode);
            // An accepted request disappears from the pending list, which comes back as "[]".
            Assert.Equal("[]", Call(WSBuddySystem.GetBuddyRequests).Value);
            UserData.pInstance.BuddyCode = "AAA";
            // Back as "AAA", the buddy list shows "BBB", so acceptance links both sides.
            Assert.Equal("BBB", JSONDeserializer.Get<CGPlayerInfo[]>(Call(WSBuddySystem.GetBuddies).Value).Single()._BuddyCode);
        }

        [Fact]
        public void EventButtonShowsInsideTheWindowAndItsPlayStartsSinglePlayer()
        {
            Boot();
            GameHost host = new GameHost(new StringWriter());
            EventManager events = EventManager.Instance;
            Assert.True(events._EventButton.activeSelf);
            host.Execute("click UIRoot/MainMenu/EventButton");
            // Opening the event hides the main menu.
            Assert.False(GuiSingleton<UiDVMainMenu>.Instance.isShown);
            host.Execute("click UIRoot/EventEntryPanel/_PlayButton");
            EventMapPanel map = UnityEngine.Object.FindObjectOfType<EventMapPanel>();
            Assert.True(map.isShown);
            Assert.Equal(MatchData.Type.EVENT, StageManager.CurrentMatchType);
            // The event map is a cloned panel, so its match button is reached under "(Clone)" in
            // the state panels.
            host.Execute("click UIRoot/GuiManager/_StatePanels/Panel - EventMap(Clone)/Match1");
            Assert.Equal(1, StageManager.currentMatch);
            host.Execute("click UIRoot/GuiManager/_StatePanels/PreLevelPanel/_PlayButton");
            // Two seconds pass so the state machine can move into the single-player state.
            host.Execute("wait 2");
            Assert.Equal(States.SinglePlayer, BullyFSM.pInstance.current.name);
            Assert.False(map.isShown);
            Assert.Equal(1, UserData.GetInt(EventManager.EventParticipate, 0));
            // At most ten shots, each followed by three seconds, so the loop ends even if the
            // match never does.
            for (int shot = 0; shot < 10 && BullyFSM.pInstance.current.name == States.SinglePlayer; shot++)
            {
                host.Execute("swipe 640 100 800 330 0.3");
                host.Execute("wait 3");
            }
            // Two progress entries exist, and entry 1 holds this match's score as its high score,
            // which must be above zero.
            Assert.Equal(2, UserData.pInstance.pEventProgress.Count);
            Assert.Equal((uint)StageManager.matchStateData.score, UserData.pInstance.pEventProgress[1].highScore);
            Assert.True(StageManager.matchStateData.score > 0);

            // The end time is set a minute in the past, in the format the event data uses, so
            // CheckForAvailability turns false and hides the event button.
            events.pEventData._EndTime = ServerTime.pCurrentTime.AddMinutes(-1).ToString("MM/dd/yyyy hh:mm tt", System.Globalization.CultureInfo.InvariantCulture);
            Assert.False(events.CheckForAvailability());
            Assert.False(events._EventButton.activeSelf);
        }

        [Fact]
        public void EventMatchPressedAgainAfterClosingThePreLevelPanelShowsItAgain()
        {
            Boot();
            GameHost host = new GameHost(new StringWriter());
            string match = "click UIRoot/GuiManager/_StatePanels/Panel - EventMap(Clone)/Match1";
            host.Execute("click UIRoot/MainMenu/EventButton");
            host.Execute("click UIRoot/EventEntryPanel/_PlayButton");
            host.Execute(match);
            host.Execute("click UIRoot/GuiManager/_StatePanels/PreLevelPanel/_CloseButton");
            // One second passes so the pre-level panel can finish closing before the match is
            // pressed again.
            host.Execute("wait 1");
            Assert.False(EventManager.Instance._PreLevelUI.isShown);
            host.Execute(match);
            Assert.True(EventManager.Instance._PreLevelUI.isShown);
        }

        [Fact]
        public void EventScoresArePostedToItsBoardsOnTheKeptSessionsSignInAndTheProgressStays()
        {
            // Three matches are seeded before the first frame, with high scores 300, none and 120.
            Boot(null, true, () => UserData.pInstance.pEventProgress.AddRange(new[] { new MatchInfo { highScore = 300 }, new MatchInfo(), new MatchInfo { highScore = 120 } }));
            // Three posts go out: the overall board (300 + 0 + 120 = 420 over 3 levels) and the
            // two level boards that have a score.
            Posted(3);
            // The kept session signs in and posts on its own, so the test waits for the event rank
            // to reach 1.
            Until(() => EventManager.Instance.pRank == 1);
            Assert.Equal(3, UserData.pInstance.pEventProgress.Count);
            LBEntry overall = Entries(Call(a => WSLeague.GetGlobalLeaderboardLeaders(a, EventManager.GlobalLBName, 1, null)).Value).Single();
            Assert.Equal(420, overall.score);
            Assert.Equal(3, overall.member_data.levels);
            Assert.Equal("10021", overall.member);
            // Level board 2 holds 120, the score of entry index 2. Board 1, whose entry has no
            // score, answers with an error because nothing was posted to it.
            Assert.Equal(120, Entries(Call(a => WSLeague.GetGlobalLeaderboardLeaders(a, EventManager.LevelLBName + 2, 1, null)).Value).Single().score);
            Assert.Equal(WebServiceEvent.ERROR, Call(a => WSLeague.GetGlobalLeaderboardRank(a, EventManager.LevelLBName + 1)).Key);
        }
    }
}
