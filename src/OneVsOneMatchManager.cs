using System.Collections.Generic;
using SelneRa.Networking;
using UnityEngine;

/// <summary>
/// Finds the one-against-one opponent: starts the network layer, and joins (or opens) the tournament room of the
/// chosen arena once in the lobby.
/// </summary>
public class OneVsOneMatchManager : MonoBehaviour
{
    private CGMatchArenaSettings.CGMatchAreana mArena;
    private bool mIsInLobby;

    public void Init()
    {
        CGMultiplayerManager.Init(true, OnNetworkEvent);
    }

    public void DeInit()
    {
        CGMultiplayerManager.DeInit(OnNetworkEvent);
        Destroy(gameObject);
    }

    public void JoinTournament(CGMatchArenaSettings.CGMatchAreana arena)
    {
        mArena = arena;
        KOTournamentManager.CurrentGameType = GameType.OneVsOne;
        if (mIsInLobby)
        {
            JoinArenaRoom();
        }
    }

    private void JoinArenaRoom()
    {
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add(SelneRa.Matchmaking.MatchmakingProperties.Stage, mArena._Id);
        CGMultiplayerManager.JoinOrCreateRoom(properties);
    }

    private void OnNetworkEvent(CGNetworkEventCode inEvent, params object[] eventData)
    {
        switch (inEvent)
        {
            case CGNetworkEventCode.JoinedLobby:
                mIsInLobby = true;
                if (mArena != null)
                {
                    JoinArenaRoom();
                }
                break;
            case CGNetworkEventCode.JoinedRoom:
                mIsInLobby = false;
                mArena = null;
                break;
        }
    }
}
