using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Photon;
using SelneRa.Networking;
using UnityEngine;

namespace SelneRa.Gameplay.TurnBased
{
	/// <summary>
	/// Runs the turns of a Photon room: the master begins each turn (its number, start time and player go into the
	/// room properties, the players taking turns in ID order), every client hears the turn's begin and end, a
	/// player's move goes to all by RPC and a finished move lets the master begin the next turn. When a turn's time
	/// runs out the master ends the turn of a player who is not on this device; after MaxTurns turns the game ends.
	/// </summary>
	public class CGPhotonTurnManager : PunBehaviour, ITurnManager
	{
		public const string TurnProp = "Turn";
		public const string TurnStartProp = "TStart";
		public const string TurnPlayerProp = "TPlayer";
		public const string TurnsDoneProp = "TDone";
		private const int ViewID = 501;

		/// <summary>The football match's networked objects: each player's ball tracker (brought in on joining the
		/// room), and the room's keeper that the master brings in when the first turn begins.</summary>
		public string[] _PlayerObjects = { "BallTracker" };
		public string[] _RoomObjects = { "GoalieBody" };

		private int mTurn;
		private double mTurnStart;
		private double mGameStart;
		private bool mIsRunning;
		private bool mTimeEndReported;

		public int MaxTurns { get; set; }
		public float RoundDuration { get; set; }
		public float EachTurnDuration { get; set; }
		public Player CurrentPlayerInTurn { get; set; }
		public bool IsLocalPlayerTurn { get; set; }
		public bool IsCompletedByAll { get; private set; }
		public bool IsFinishedByMe { get; private set; }

		public int Turn
		{
			get { return mTurn; }
		}

		public float ElapsedTimeInRound
		{
			get { return (float)(PhotonNetwork.time - mGameStart); }
		}

		public float ElapsedTimeInPlayerTurn
		{
			get { return (float)(PhotonNetwork.time - mTurnStart); }
		}

		public float RemainingSecondsInPlayerTurn
		{
			get { return Mathf.Max(0f, EachTurnDuration - ElapsedTimeInPlayerTurn); }
		}

		public bool IsMasterClient
		{
			get { return CGMultiplayerManager.pIsMaster; }
		}

		public GameMode Mode
		{
			get { return GameMode.TurnbasedMultiplayer; }
		}

		public Hashtable RoomProperties
		{
			get { return new Hashtable(PhotonNetwork.room == null ? new Dictionary<object, object>() : PhotonNetwork.room.CustomProperties); }
		}

		public virtual void Init(params object[] inObjects)
		{
			CGTurnBasedGameplay.Manager = this;
			gameObject.AddComponent<PhotonView>().viewID = ViewID;
		}

		public virtual void DeInit()
		{
			mIsRunning = false;
			if ((object)CGTurnBasedGameplay.Manager == this)
			{
				CGTurnBasedGameplay.Manager = null;
			}
			Destroy(gameObject);
		}

		public virtual void StartGame(params object[] inObjects)
		{
			mGameStart = PhotonNetwork.time;
			mTurn = 0;
			IsCompletedByAll = false;
			mIsRunning = true;
		}

		public virtual void EndGame()
		{
			mIsRunning = false;
		}

		public void SetRoomProperties(Dictionary<string, object> properties)
		{
			CGMultiplayerManager.SetRoomProperty(properties);
		}

		public void DestroyRoomGO(GameObject go)
		{
			PhotonNetwork.Destroy(go);
		}

		/// <summary>The master begins the next turn, of the next player in ID order.</summary>
		public void BeginTurn()
		{
			List<Player> players = PlayerManager.Players.OrderBy(p => p.ID).ToList();
			if (!IsMasterClient || players.Count == 0)
			{
				return;
			}
			SetRoomProperties(new Dictionary<string, object> { { TurnProp, mTurn + 1 }, { TurnStartProp, PhotonNetwork.time }, { TurnPlayerProp, players[mTurn % players.Count].ID } });
		}

		public void StartTurn()
		{
			BeginTurn();
		}

		public void SendMove(object move, bool finished)
		{
			photonView.RPC("RPCPlayerMove", PhotonTargets.AllViaServer, mTurn, move, finished);
		}

		[PunRPC]
		private void RPCPlayerMove(int turn, object move, bool finished, PhotonMessageInfo info)
		{
			Player player = CGPhotonPlayer.GetPlayerWithPhotonID(info.sender.ID);
			if (turn != mTurn || player == null || player != CurrentPlayerInTurn)
			{
				return;
			}
			OnPlayerMove(player, turn, move);
			if (finished)
			{
				IsFinishedByMe |= player.IsLocal;
				EndTurn();
			}
		}

		/// <summary>The master ends the current turn: the next one begins, or the game is over after MaxTurns.</summary>
		private void EndTurn()
		{
			if (!IsMasterClient)
			{
				return;
			}
			if (mTurn >= MaxTurns)
			{
				SetRoomProperties(new Dictionary<string, object> { { TurnsDoneProp, true } });
			}
			else
			{
				BeginTurn();
			}
		}

		void LateUpdate()
		{
			if (mIsRunning && mTurn > 0 && !mTimeEndReported && !IsCompletedByAll && RemainingSecondsInPlayerTurn <= 0f)
			{
				mTimeEndReported = true;
				CGDebug.Log("Turn " + mTurn + ": time is up", CGDebug.Mask.Gameplay);
				OnPlayerTurnTimeEnds(mTurn);
				if (CurrentPlayerInTurn != null && !CurrentPlayerInTurn.IsLocal)
				{
					EndTurn();
				}
			}
		}

		public virtual void OnRoomPropertiesUpdated(Hashtable properties)
		{
			if (properties.Contains(TurnProp) || properties.Contains(TurnsDoneProp))
			{
				FinishTurn();
			}
			if (properties.Contains(TurnProp))
			{
				mTurn = (int)properties[TurnProp];
				mTurnStart = (double)properties[TurnStartProp];
				mTimeEndReported = false;
				IsFinishedByMe = false;
				CurrentPlayerInTurn = CGPhotonPlayer.GetPlayerWithPhotonID((int)properties[TurnPlayerProp]);
				IsLocalPlayerTurn = CurrentPlayerInTurn != null && CurrentPlayerInTurn.IsLocal;
				CGDebug.Log("Turn " + mTurn + ": " + CurrentPlayerInTurn, CGDebug.Mask.Gameplay);
				OnTurnBegins(mTurn);
				OnPlayerTurnBegins((int)properties[TurnPlayerProp]);
				if (IsLocalPlayerTurn)
				{
					OnLocalPlayerTurnBegins();
				}
			}
			else if (properties.Contains(TurnsDoneProp) && !IsCompletedByAll)
			{
				CGDebug.Log("All " + MaxTurns + " turns played", CGDebug.Mask.Gameplay);
				OnAllPlayersCompletedMaxTurns();
			}
		}

		/// <summary>The turn in play ends on this client.</summary>
		private void FinishTurn()
		{
			if (mTurn > 0 && CurrentPlayerInTurn != null)
			{
				OnPlayerTurnEnds(CurrentPlayerInTurn.ID);
				if (IsLocalPlayerTurn)
				{
					OnLocalPlayerTurnEnds();
				}
				OnTurnCompleted(mTurn);
			}
		}

		public virtual void OnAllPlayersCompletedMaxTurns()
		{
			IsCompletedByAll = true;
			EndGame();
		}

		public virtual void OnGameObjectInstantiatedInRoom(object info)
		{
			CGPhotonView view = ((PhotonMessageInfo)info).photonView as CGPhotonView;
			if (view != null && !string.IsNullOrEmpty(view._OnInstantiated))
			{
				SendMessage(view._OnInstantiated, info);
			}
		}

		public virtual void OnTurnBegins(int turn)
		{
			if (turn == 1 && IsMasterClient)
			{
				Spawn(_RoomObjects);
			}
		}

		public virtual void OnRoomFull() { }
		public virtual void OnPlayerJoin(CGNetworkPlayer player) { }
		public virtual void OnTurnCompleted(int turn) { }
		public virtual void OnPlayerTurnBegins(int playerId) { }
		public virtual void OnPlayerTurnEnds(int playerId) { }
		public virtual void OnLocalPlayerTurnBegins() { }
		public virtual void OnLocalPlayerTurnEnds() { }
		public virtual void OnPlayerMove(Player player, int turn, object move) { }
		public virtual void OnPlayerTurnTimeEnds(int turn) { }
		public virtual void OnViewDestroyedInRoom(PhotonView view) { }

		/// <summary>This client is in the room: it brings in its networked objects.</summary>
		public override void OnJoinedRoom()
		{
			Spawn(_PlayerObjects);
		}

		private static void Spawn(string[] prefabs)
		{
			foreach (string prefab in prefabs)
			{
				PhotonNetwork.Instantiate(prefab, Vector3.zero, Quaternion.identity, 0);
			}
		}

		public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
		{
			PlayerManager.AddPlayer(newPlayer);
			OnPlayerJoin(new CGPhotonNetworkPlayer { mPhotonPlayer = newPlayer });
			if (CGMultiplayerManager.pIsRoomFull)
			{
				OnRoomFull();
			}
		}

		public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
		{
			CGPhotonPlayer player = CGPhotonPlayer.GetPlayerWithPhotonID(otherPlayer.ID);
			if (player != null)
			{
				player.DisconnectPermanently();
			}
		}

		public override void OnPhotonCustomRoomPropertiesChanged(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
		{
			OnRoomPropertiesUpdated(new Hashtable(propertiesThatChanged));
		}
	}
}
