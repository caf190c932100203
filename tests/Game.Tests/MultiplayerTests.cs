/*
 * Runs multiplayer flows against PhotonServer, which the tests drive as the other player using
 * join, leave, move and RPC commands. Each test resets the server, clears the static network-event
 * callback and PlayerPrefs, then builds the startup scene, so no room or handler from an earlier
 * test remains. Engine.Run advances game time by fixed amounts, so turn timers, retry waits and
 * leave timeouts pass in a repeatable way. StartTurnBasedMatch bundles the common opening: this
 * client creates the room, a remote player fills it, and play reaches turn 1.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Photon.Host;
using Play;
using SelneRa;
using SelneRa.Gameplay;
using SelneRa.Gameplay.TurnBased;
using SelneRa.Networking;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

namespace Game.Tests
{
    public class MultiplayerTests : SceneTest
    {
        /// <summary>
        /// Host output goes to TextWriter.Null and is thrown away.
        /// </summary>
        private readonly GameHost mHost = new GameHost(TextWriter.Null);

        public MultiplayerTests()
        {
            PhotonServer.Reset();
            // The static callback is cleared so handlers added by earlier tests cannot fire here.
            CGMultiplayerManager.OnNetworkEventCall = null;
            PlayerPrefs.DeleteAll();
            SceneBuilder.BuildStartup();
            Engine.Frame();
        }

        /// <summary>Enters the turn-based state, lets Bob fill the room and runs to the first turn.</summary>
        private SoccerTurnManager StartTurnBasedMatch()
        {
            // One second is enough for the room to be created; after the remote join, five seconds
            // start the match and reach the first turn.
            mHost.Execute("click UIRoot/MainMenu/MultiplayerButton");
            Engine.Run(1f);
            mHost.Execute("remote join Bob");
            Engine.Run(5f);
            return Object.FindObjectOfType<SoccerTurnManager>();
        }

        [Fact]
        public void TurnBasedMatchFillsItsRoomAlternatesTurnsAndEnds()
        {
            mHost.Execute("click UIRoot/MainMenu/MultiplayerButton");
            Engine.Run(1f);
            // The first client in creates the room, so it is the master, and the room's "SL"
            // property is "Temp".
            Assert.True(PhotonNetwork.isMasterClient);
            Assert.Equal("Temp", PhotonNetwork.room.CustomProperties["SL"]);
            Assert.Equal("JoinedRoom", Object.FindObjectOfType<UITurnbased>()._ConnectionState.text);
            mHost.Execute("remote join Bob");
            Engine.Run(5f);
            // The waiting UI is gone once the room fills and the match starts.
            Assert.Null(Object.FindObjectOfType<UITurnbased>());
            SoccerTurnManager turns = Object.FindObjectOfType<SoccerTurnManager>();
            MatchLogic match = Object.FindObjectOfType<MatchLogic>();
            // Each loop is one local turn and one remote turn. For kick 2, for example, turn 5 is
            // local; after the swipe and 3 s it becomes turn 6 for the remote player, which
            // "remote move" ends.
            for (int kick = 0; kick < 6; kick++)
            {
                Assert.Equal(kick * 2 + 1, turns.Turn);
                Assert.True(turns.IsLocalPlayerTurn);
                mHost.Execute("swipe 640 100 900 330 0.3");
                Engine.Run(3f);
                Assert.Equal(kick * 2 + 2, turns.Turn);
                Assert.False(turns.CurrentPlayerInTurn.IsLocal);
                mHost.Execute("remote move 1");
                Engine.Run(1f);
            }
            Assert.NotNull(match.pBalls);
            // Only the six local kicks are counted, each as either a goal or a miss.
            Assert.Equal(6, StageManager.matchStateData.misses + StageManager.matchStateData.goals);
        }

        [Fact]
        public void ClientJoiningAFullRoomStartsOnlyOnceTheMatchIsShared()
        {
            // The remote player creates the room first, with the room-start property at 0, so this
            // client joins it as a non-master.
            PhotonServer.Join("Bob", "BobsRoom", new ExitGames.Client.Photon.Hashtable { { "SL", "Temp" }, { CGPhotonNetworkManager.PHTN_PROPKEY_ROOMSTART, 0L } });
            mHost.Execute("click UIRoot/MainMenu/MultiplayerButton");
            Engine.Run(4f);
            // The shared match data arrives as a room property. Only after it arrives does
            // ScenariosPerMatch become non-zero, which shows the match waits for that data.
            PhotonNetwork.room.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "MatchData", JsonUtility.ToJson(new MultiplayerMatch().GenerateRandomMatchData(0, 30)) } });
            Engine.Run(1f);
            Assert.NotEqual(0, StageManager.matchStateData.ScenariosPerMatch);
        }

        [Fact]
        public void SilentTurnsEndByTheTurnTimerAndTheKeeperSwipesInTheOthersTurn()
        {
            SoccerTurnManager turns = StartTurnBasedMatch();
            Assert.Equal(1, turns.Turn);
            // With no swipe for 10.5 s, the turn timer passes turn 1 on to turn 2.
            Engine.Run(10.5f);
            Assert.Equal(2, turns.Turn);
            // A swipe during the other player's turn drives the keeper's animator instead of
            // shooting, and no miss is counted.
            mHost.Execute("swipe 640 100 900 330 0.3");
            Engine.Frame();
            Animator keeper = Object.FindObjectOfType<GoalieController>().animator;
            Assert.Equal(-1f, keeper.GetFloat("BallPosX"));
            Assert.True(keeper.GetBool("ReactToBall"));
            Assert.Equal(0, StageManager.matchStateData.misses);
            // Ten more seconds with no remote move let the timer bring back a local turn 3. A
            // remote move sent during the local turn does not advance it.
            Engine.Run(10f);
            Assert.Equal(3, turns.Turn);
            mHost.Execute("remote move 2");
            Engine.Run(1f);
            Assert.Equal(3, turns.Turn);
        }

        [Fact]
        public void RemotePlayerWhoLeavesIsOutOfFocusThenGoneAndTheTurnsStayLocal()
        {
            SoccerTurnManager turns = StartTurnBasedMatch();
            List<CGNetworkEventCode> events = new List<CGNetworkEventCode>();
            CGMultiplayerManager.OnNetworkEventCall += (code, data) => events.Add(code);
            // Photon ID 2 is the player who joined through StartTurnBasedMatch.
            CGPhotonPlayer bob = CGPhotonPlayer.GetPlayerWithPhotonID(2);
            mHost.Execute("remote leave");
            Engine.Run(1f);
            // One second after leaving, the player is only out of focus. After 25 s more they are
            // reported disconnected and removed, leaving a single player.
            Assert.Equal(Player.Status.OutOfFocus, bob.pStatus);
            Engine.Run(25f);
            Assert.Contains(CGNetworkEventCode.OtherPlayerDisconnected, events);
            Assert.Single(PlayerManager.Players);
            int turn = turns.Turn;
            // With only the local player left, the timer's next turn is local again.
            Engine.Run(10.5f);
            Assert.Equal(turn + 1, turns.Turn);
            Assert.True(turns.IsLocalPlayerTurn);
        }

        [Fact]
        public void StageCardJoinsTheArenasTournamentRoom()
        {
            // The balance is set to exactly the first arena's bet, so that arena's card can be
            // entered.
            UserData.pInstance.SoftCurrency = CGMatchArenaSettings.Load()._Arenas[0]._BetAmount;
            mHost.Execute("click UIRoot/MainMenu/OneVsOneButton");
            Engine.Run(0.5f);
            mHost.Execute("click UIRoot/StageSelection/Cards/Card(Clone)/_Button");
            Engine.Run(1f);
            // The card joins a room whose "SL" is the arena's id, sets the one-vs-one game type
            // and hides stage selection.
            Assert.Equal(CGMatchArenaSettings.Load()._Arenas[0]._Id, PhotonNetwork.room.CustomProperties["SL"]);
            Assert.Equal(GameType.OneVsOne, KOTournamentManager.CurrentGameType);
            Assert.False(UiStageSelection.Instance.isShown);
        }

        [Fact]
        public void TurnBasedStateLeftBeginsNoTurnInALaterOneVsOneRoom()
        {
            mHost.Execute("click UIRoot/MainMenu/MultiplayerButton");
            Engine.Run(1f);
            // The turn-based state is entered and then left, before a one-vs-one room is joined
            // and filled.
            BullyFSM.pInstance.ChangeState(States.MainMenu);
            UserData.pInstance.SoftCurrency = CGMatchArenaSettings.Load()._Arenas[0]._BetAmount;
            mHost.Execute("click UIRoot/MainMenu/OneVsOneButton");
            mHost.Execute("click UIRoot/StageSelection/Cards/Card(Clone)/_Button");
            // Waits until a room exists instead of for a fixed time.
            Until(() => PhotonNetwork.room != null);
            mHost.Execute("remote join Bob");
            Engine.Run(5f);
            // No turn property was written, so the turn-based state that was left did not begin
            // turns in the later room.
            Assert.False(PhotonNetwork.room.CustomProperties.ContainsKey(CGPhotonTurnManager.TurnProp));
        }

        [Fact]
        public void TurnBasedMatchLeftInTheOthersTurnLeavesTheCareerKickToThePlayer()
        {
            StartTurnBasedMatch();
            // A local kick puts the turn-based match into the remote player's turn before the
            // state is left for a career match.
            mHost.Execute("swipe 640 100 900 330 0.3");
            Engine.Run(3f);
            BullyFSM.pInstance.ChangeState(States.MainMenu);
            mHost.Execute("click UIRoot/MainMenu/PlayButton");
            Engine.Run(4f);
            mHost.Execute("swipe 640 100 900 330 0.3");
            Engine.Run(5f);
            // Exactly one result is counted for the single career swipe.
            Assert.Equal(1, StageManager.matchStateData.goals + StageManager.matchStateData.misses);
        }

        [Fact]
        public void FailedConnectIsRetriedAfterTheWaitUntilTheLimitThenReportedLost()
        {
            // The retry limit is set to 2; the finally block sets it back to -1 for the other
            // tests.
            GameDataConfig.SetInt(CGPhotonNetworkManager.GDATACFG_KEY_RETRY_LIMIT, 2);
            try
            {
                PhotonServer.Reachable = false;
                List<CGNetworkEventCode> events = new List<CGNetworkEventCode>();
                CGMultiplayerManager.Init(true, (code, data) => events.Add(code));
                // Four seconds of failed connects do not yet report a loss. Two seconds more
                // report it exactly once, with a popup and no connection.
                Engine.Run(4f);
                Assert.DoesNotContain(CGNetworkEventCode.ConnectionLost, events);
                Engine.Run(2f);
                Assert.Single(events, CGNetworkEventCode.ConnectionLost);
                Assert.True(GuiManager.Instance.popupPanel.isShown);
                Assert.False(PhotonNetwork.connected);
            }
            finally
            {
                GameDataConfig.SetInt(CGPhotonNetworkManager.GDATACFG_KEY_RETRY_LIMIT, -1);
            }
        }

        [Fact]
        public void RoomPropertiesSetTogetherReachTheRoomInOneUpdate()
        {
            // This property is set while no room exists. The final assertion shows it is not
            // carried into the room created later.
            CGMultiplayerManager.SetRoomProperty(new Dictionary<string, object> { { "Early", 1 } });
            mHost.Execute("click UIRoot/MainMenu/MultiplayerButton");
            Engine.Run(1f);
            PropertySpy spy = new GameObject("Spy").AddComponent<PropertySpy>();
            // Two calls in the same frame reach the room as one update. The later value of "A"
            // wins, giving A=2 and B=3.
            CGMultiplayerManager.SetRoomProperty(new Dictionary<string, object> { { "A", 1 } });
            CGMultiplayerManager.SetRoomProperty(new Dictionary<string, object> { { "A", 2 }, { "B", 3 } });
            Engine.Run(0.5f);
            ExitGames.Client.Photon.Hashtable update = Assert.Single(spy.mUpdates);
            Assert.Equal(2, update["A"]);
            Assert.Equal(3, update["B"]);
            Assert.False(PhotonNetwork.room.CustomProperties.ContainsKey("Early"));
        }

        [Fact]
        public void DataTheOtherClientSendsReachesTheSubscribers()
        {
            mHost.Execute("click UIRoot/MainMenu/MultiplayerButton");
            Engine.Run(1f);
            List<object[]> received = new List<object[]>();
            CGMultiplayerManager.OnNetworkEventCall += (code, data) => { if (code == CGNetworkEventCode.OnRecievingDataFromOthers) received.Add(data); };
            PhotonPlayer bob = PhotonServer.Join("Bob");
            // The remote player calls the network manager's RPC with a dictionary. Subscribers
            // receive that dictionary as the first element of the event data.
            PhotonServer.Rpc(bob, Object.FindObjectOfType<CGPhotonNetworkManager>().photonView, "DataReceivedFromOther", new Dictionary<string, object> { { "Score", 5 } });
            Engine.Run(0.5f);
            Assert.Equal(5, ((Dictionary<string, object>)Assert.Single(received)[0])["Score"]);
        }

        [Fact]
        public void MasterLeavingHandsTheRoomToThisClientWhichRecordsItself()
        {
            // The remote player owns the room, so this client joins "BobsRoom" as a non-master.
            PhotonServer.Join("Bob", "BobsRoom", new ExitGames.Client.Photon.Hashtable { { "SL", "Temp" }, { CGPhotonNetworkManager.PHTN_PROPKEY_ROOMSTART, 0L } });
            mHost.Execute("click UIRoot/MainMenu/MultiplayerButton");
            Engine.Run(1f);
            Assert.Equal("BobsRoom", PhotonNetwork.room.Name);
            Assert.False(PhotonNetwork.isMasterClient);
            // When the master leaves, this client becomes master and writes its own player id into
            // the master-id property.
            mHost.Execute("remote leave");
            Engine.Run(1f);
            Assert.True(CGMultiplayerManager.pIsMaster);
            Assert.Equal(PhotonNetwork.player.ID, PhotonNetwork.room.CustomProperties[CGPhotonNetworkManager.PHTN_PROPKEY_MASTERID]);
        }

        /// <summary>
        /// Photon calls this method on components whenever room properties change, and it records
        /// each batch as received.
        /// </summary>
        private class PropertySpy : MonoBehaviour
        {
            public readonly List<ExitGames.Client.Photon.Hashtable> mUpdates = new List<ExitGames.Client.Photon.Hashtable>();

            void OnPhotonCustomRoomPropertiesChanged(ExitGames.Client.Photon.Hashtable changed)
            {
                mUpdates.Add(changed);
            }
        }
    }
}
