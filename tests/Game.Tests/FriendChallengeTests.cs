/*
 * Drives a friend's challenge through GameHost. The remote commands play friend AB12's side, the
 * friends screen's look-up raises the toast, and the toast's buttons, the 1v1 match and its
 * post-match panel are checked against the chosen arena's bet, prizes and duration. A room name
 * holds the host's code, then the guest's, then the time the room opened, separated by semicolons.
 */
using System.IO;
using Photon.Host;
using Play;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

namespace Game.Tests
{
    /// <summary>A friend's challenge room, its toast and the 1v1 match its accept plays, as play builds them.</summary>
    public class FriendChallengeTests : SceneTest
    {
        private const string Toast = "UIRoot/Notifications/FriendChallenge(Clone)";

        private readonly GameHost mHost = new GameHost(TextWriter.Null);
        /// <summary>
        /// Arena 1 of the loaded settings gives the bet, both prizes, the play duration and the id
        /// sent with the challenge.
        /// </summary>
        private readonly CGMatchArenaSettings.CGMatchAreana mArena = CGMatchArenaSettings.Load()._Arenas[1];

        public FriendChallengeTests()
        {
            PlayerPrefs.DeleteAll();
            FriendManager.pCanShowNotification = true;
            SceneBuilder.BuildStartup();
            Engine.Frame();
            // Adds the player AB12, so challenges come from a known friend.
            mHost.Execute("player add AB12 u-ann Ann");
        }

        /// <summary>The host's lines, then the friends screen opens (again: closed first), its look-up passing through the
        /// lobby.</summary>
        private void OpenFriends(params string[] lines)
        {
            foreach (string line in lines)
            {
                mHost.Execute(line);
            }
            // Closing first makes the open start a new look-up even when the screen was already
            // up; the 1 s run lets that look-up finish.
            mHost.Execute("click UIRoot/PlayWithFriends/CloseButton");
            mHost.Execute("click UIRoot/BottomBar/FriendsButton");
            Engine.Run(1f);
        }

        [Fact]
        public void AFriendsChallengeRaisesTheToastWhoseAcceptPlaysTheMatchInTheChallengeRoom()
        {
            // Holding exactly the bet lets the accept pay it, which leaves 0.
            UserData.pInstance.SoftCurrency = mArena._BetAmount;
            OpenFriends("remote challenge AB12 " + mArena._Id);
            Assert.Equal("Ann challenges you to a match", GameObject.Find(Toast + "/_Name").GetComponent<UILabel>().text);
            Assert.Equal(Utilities.GetNumInUSFormat(mArena._WinnerAmount), GameObject.Find(Toast + "/_Reward").GetComponent<UILabel>().text);

            mHost.Execute("click " + Toast + "/AcceptButton");
            Engine.Run(1f);
            Assert.StartsWith("AB12;" + UserData.pInstance.BuddyCode + ";", PhotonNetwork.room.Name);
            Assert.Equal(GameType.WithFriends, KOTournamentManager.CurrentGameType);
            Assert.Equal(0, UserData.pInstance.SoftCurrency);
            Assert.False(UiPlayWithFriends.Instance.isShown);
            Engine.Run(3f);
            mHost.Execute("swipe 640 100 800 330 0.3");
            Engine.Run(3f);
            // The opponent reports 100 more points than this player, so the match is lost and only
            // the runner-up prize is paid.
            mHost.Execute("remote score " + (StageManager.matchStateData.score + 100) + " 2 3");
            Engine.Run(mArena._PlayDuration, 10f);
            UiOneVsOnePostMatch panel = UiOneVsOnePostMatch.Instance;
            Assert.True(panel.isShown);
            Assert.Equal("Match lost", panel._Result.text);
            Assert.StartsWith("AB12: " + (StageManager.matchStateData.score + 100) + " points, 2 goals of 3 shots", panel._OpponentCard.text);
            Assert.Equal(mArena._RunnerUpAmount, UserData.pInstance.SoftCurrency);
            Assert.Null(GameObject.Find(Toast));

            UserData.pInstance.SoftCurrency = mArena._BetAmount;
            mHost.Execute("click UIRoot/OneVsOnePostMatch/NewMatchButton");
            Engine.Run(1f);
            // A new match opens a fresh, open room for the same arena id under SL.
            Assert.Equal(mArena._Id, PhotonNetwork.room.CustomProperties["SL"]);
            Assert.True(PhotonNetwork.room.IsOpen);
        }

        [Theory]
        [InlineData("RejectButton", 100)]
        [InlineData("AcceptButton", 99)]
        public void RejectClosesTheToastAndAnAcceptShortOfTheFeeOpensTheStoreJoiningNoRoom(string inButton, int inSoftCurrency)
        {
            UserData.pInstance.SoftCurrency = inSoftCurrency;
            // This challenge carries no arena id; 99 soft currency is short of its fee, and 100 is
            // used for the reject case.
            OpenFriends("remote challenge AB12");
            mHost.Execute("click " + Toast + "/" + inButton);
            Engine.Run(1f);
            bool isShort = inButton == "AcceptButton";
            Assert.Equal(isShort, PurchaseManager.Instance._PurchasePanel.isShown);
            Assert.Equal(isShort, GameObject.Find(Toast) != null);
            // Neither button joins a room or changes the currency.
            Assert.Null(PhotonNetwork.room);
            Assert.Equal(inSoftCurrency, UserData.pInstance.SoftCurrency);
        }

        /// <summary>Only a friend's room for this player raises the toast, once, while toasts may show; it holds for the
        /// private match's wait less the time since the room opened and 3 s.</summary>
        [Fact]
        public void OnlyAFriendsRoomForThisPlayerRaisesTheToastOnceWhileToastsMayShowForTheWaitLeft()
        {
            FriendManager.pCanShowNotification = false;
            double opened = PhotonNetwork.time;
            // A room from AB12 for another player must not raise the toast, and neither may ZZ99,
            // which was never added as a friend.
            PhotonServer.Join("AB12", "AB12;SOMEONE;" + opened, null);
            OpenFriends("remote challenge ZZ99", "remote challenge AB12");
            Assert.Null(GameObject.Find(Toast));

            FriendManager.pCanShowNotification = true;
            Engine.Run(5f);
            OpenFriends();
            // Time left is the 30 s wait less 3 s less the time since the room opened. If 7 s have
            // passed, left is 20, so the toast is still up 1 s before that and gone 1 s after.
            float left = 30f - 3f - (float)(PhotonNetwork.time - opened);
            Engine.Run(left - 1f);
            Assert.Single(Object.FindObjectsOfType<UiFriendChallengeNotification>());
            Engine.Run(2f);
            Assert.Null(GameObject.Find(Toast));
            OpenFriends();
            // Opening the screen again does not raise the toast a second time.
            Assert.Null(GameObject.Find(Toast));
        }
    }
}
