/*
 * Drives the one-versus-one mode end to end through the startup scene. It clicks menu paths and
 * feeds remote-player commands to a GameHost, then checks currency, room state and the post-match
 * panel. Each test starts from cleared player prefs and a freshly built startup scene. JoinArena
 * is the shared way in: it sets the soft currency, picks the first arena and brings in a second
 * player. Engine.Run advances simulated seconds, so each assert between runs checks state at a
 * fixed point of the match.
 */
using System.IO;
using Photon.Host;
using Play;
using SelneRa.Networking;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Fees and prizes are read from the arena settings rather than written as numbers, so the
    /// expectations follow whatever the first configured arena holds.
    /// </summary>
    public class OneVsOneMatchTests : SceneTest
    {
        /// <summary>
        /// Output of executed commands is discarded; the tests read results from game state
        /// instead.
        /// </summary>
        private readonly GameHost mHost = new GameHost(TextWriter.Null);
        /// <summary>
        /// Expected fees and prizes come from this entry, so it must be the arena whose card
        /// JoinArena clicks.
        /// </summary>
        private readonly CGMatchArenaSettings.CGMatchAreana mArena = CGMatchArenaSettings.Load()._Arenas[0];

        public OneVsOneMatchTests()
        {
            // Prefs are cleared before the scene is built so saved currency or progress from an
            // earlier test cannot carry in.
            PlayerPrefs.DeleteAll();
            SceneBuilder.BuildStartup();
            Engine.Frame();
        }

        /// <summary>With the given soft currency, picks the first arena's card and lets Bob join its room.</summary>
        private void JoinArena(int inSoftCurrency)
        {
            // The currency is set before the card is clicked, so the fee check on that click sees
            // it; the tests use this to choose between joining and opening the store.
            UserData.pInstance.SoftCurrency = inSoftCurrency;
            mHost.Execute("click UIRoot/MainMenu/OneVsOneButton");
            mHost.Execute("click UIRoot/StageSelection/Cards/Card(Clone)/_Button");
            // One simulated second lets the room join finish before the remote player is added.
            Engine.Run(1f);
            mHost.Execute("remote join Bob");
            Engine.Run(1f);
        }

        [Fact]
        public void BothPlayersInTheRoomPlayUntilTimeUpThenThePanelShowsBothCardsAndNewMatchJoinsAgain()
        {
            // Starting at 500 makes the ledger easy to trace: the fee comes off on joining, and a
            // loss later adds the runner-up prize.
            JoinArena(500);
            Assert.Equal(500 - mArena._BetAmount, UserData.pInstance.SoftCurrency);
            // With both players in, the room must be closed to others.
            Assert.False(PhotonNetwork.room.IsOpen);
            Engine.Run(3f);
            // One swipe is one shot, so goals plus misses must come to exactly 1.
            mHost.Execute("swipe 640 100 800 330 0.3");
            Engine.Run(3f);
            MatchStateData state = StageManager.matchStateData;
            Assert.Equal(1, state.goals + state.misses);
            // One-versus-one shots must not count toward career attempts.
            Assert.Equal(0, UserData.pInstance.TotalCareerAttempts);
            // The remote score is set 100 above the local one, with 2 goals of 3 shots; this fixes
            // the loss and the opponent card's text checked below.
            mHost.Execute("remote score " + (state.score + 100) + " 2 3");
            Engine.Run(mArena._PlayDuration - 5f, 10f);
            UiOneVsOnePostMatch panel = UiOneVsOnePostMatch.Instance;
            // The panel is still hidden at this point and shows after one more second.
            Assert.False(panel.isShown);
            Engine.Run(1f);
            Assert.True(panel.isShown);
            Assert.Equal("Match lost", panel._Result.text);
            // Best combo is expected to equal the goal count, which holds for a single shot (0 or
            // 1 either way).
            Assert.Equal(PhotonNetwork.playerName + ": " + state.score + " points, " + state.goals + " goals of 1 shots, best combo " + state.goals + ", +" + mArena._RunnerUpAmount, panel._PlayerCard.text);
            Assert.Equal("Bob: " + (state.score + 100) + " points, 2 goals of 3 shots, best combo 0, +" + mArena._WinnerAmount, panel._OpponentCard.text);
            // Worked ledger: 500 − bet + runner-up prize.
            Assert.Equal(500 - mArena._BetAmount + mArena._RunnerUpAmount, UserData.pInstance.SoftCurrency);
            // A swipe after the match must not add a shot, and the room has been left by now.
            mHost.Execute("swipe 640 100 800 330 0.3");
            Engine.Run(3f);
            Assert.Equal(1, state.goals + state.misses);
            Assert.Null(PhotonNetwork.room);

            // A new match must join a room for the same arena, tagged by the SL custom property,
            // open and holding only this player.
            mHost.Execute("click UIRoot/OneVsOnePostMatch/NewMatchButton");
            Engine.Run(1f);
            Assert.Equal(mArena._Id, PhotonNetwork.room.CustomProperties["SL"]);
            Assert.True(PhotonNetwork.room.IsOpen);
            Assert.Equal(1, PhotonNetwork.room.PlayerCount);
        }

        [Fact]
        public void NewMatchAfterTheStateIsEnteredAgainJoinsOnce()
        {
            mHost.Execute("click UIRoot/MainMenu/OneVsOneButton");
            mHost.Execute("click UIRoot/StageSelection/BackButton");
            JoinArena(500);
            // Running past the play duration ends the match, so the post-match panel and its
            // NewMatchButton are in place.
            Engine.Run(mArena._PlayDuration + 5f, 10f);
            int joins = 0;
            // Counts log lines announcing a room join during the click; exactly one is expected
            // even though the mode's state was entered twice.
            Application.LogCallback count = (text, trace, type) => joins += text.Contains("Joining Or Creating") ? 1 : 0;
            Application.logMessageReceived += count;
            mHost.Execute("click UIRoot/OneVsOnePostMatch/NewMatchButton");
            Engine.Run(1f);
            // Unsubscribed before asserting so the handler stops counting lines from later tests.
            Application.logMessageReceived -= count;
            Assert.Equal(1, joins);
        }

        [Theory]
        [InlineData(-100, MultiplayerMatchResult.Won, "Match won!")]
        [InlineData(0, MultiplayerMatchResult.Tie, "Draw")]
        public void HigherScoreWinsTheWinnersPrizeAndBothInADrawTheRunnerUps(int inOpponentLead, MultiplayerMatchResult inResult, string inText)
        {
            // Starting with exactly the fee leaves zero after joining, so the final currency
            // equals the prize alone.
            JoinArena(mArena._BetAmount);
            Engine.Run(3f);
            mHost.Execute("swipe 640 100 800 330 0.3");
            Engine.Run(3f);
            mHost.Execute("remote score " + (StageManager.matchStateData.score + inOpponentLead));
            Engine.Run(mArena._PlayDuration, 10f);
            // The player gets the winner amount only on a win, and the opponent only when the
            // player lost. An opponent lead of −100 makes the player win; a lead of 0 is a tie
            // that gives both the runner-up amount.
            int player = inResult == MultiplayerMatchResult.Won ? mArena._WinnerAmount : mArena._RunnerUpAmount;
            int opponent = inResult == MultiplayerMatchResult.Lost ? mArena._WinnerAmount : mArena._RunnerUpAmount;
            Assert.Equal(inText, UiOneVsOnePostMatch.Instance._Result.text);
            Assert.EndsWith("+" + player, UiOneVsOnePostMatch.Instance._PlayerCard.text);
            Assert.EndsWith("+" + opponent, UiOneVsOnePostMatch.Instance._OpponentCard.text);
            Assert.Equal(player, UserData.pInstance.SoftCurrency);
        }

        /// <summary>The cards and the post-match panel go back to the menu; a card short of its fee (the runner-up's
        /// prize is) too, under the store.</summary>
        [Fact]
        public void CardsAndPostMatchPanelGoBackToTheMenuAsACardShortOfItsFeeDoesUnderTheStore()
        {
            mHost.Execute("click UIRoot/MainMenu/OneVsOneButton");
            mHost.Execute("click UIRoot/StageSelection/BackButton");
            // Backing out of stage selection must return to the main menu state.
            Assert.Equal(States.MainMenu, BullyFSM.pInstance.current.name);
            JoinArena(mArena._BetAmount);
            Engine.Run(mArena._PlayDuration + 5f, 10f);
            mHost.Execute("click UIRoot/OneVsOnePostMatch/BackButton");
            Assert.False(UiOneVsOnePostMatch.Instance.isShown);
            Assert.Equal(States.MainMenu, BullyFSM.pInstance.current.name);
            // The purchase panel must open over the main menu without any state change.
            JoinArena(mArena._RunnerUpAmount);
            Assert.True(PurchaseManager.Instance._PurchasePanel.isShown);
            Assert.Equal(States.MainMenu, BullyFSM.pInstance.current.name);
        }

        [Fact]
        public void ArenaShortOfTheFeeOpensTheStoreAndJoinsNoRoom()
        {
            // One short of the fee: the store opens, no room is joined and nothing is deducted.
            JoinArena(mArena._BetAmount - 1);
            Assert.True(PurchaseManager.Instance._PurchasePanel.isShown);
            Assert.Null(PhotonNetwork.room);
            Assert.Equal(mArena._BetAmount - 1, UserData.pInstance.SoftCurrency);
        }
    }
}
