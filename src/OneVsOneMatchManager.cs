using System.Collections.Generic;
using System.Linq;
using SelneRa.Gameplay;
using SelneRa.Networking;
using UnityEngine;

/// <summary>
/// Finds the one-against-one opponent: starts the network layer, and joins (or opens) the tournament room of the
/// chosen arena once in the lobby (short of its fee: back to the main menu, the store open), or joins a friend's challenge
/// room (its arena: the room's stage property). With both players in the room the fee is taken and the match starts:
/// the arena's stage scenarios one after another until its play time is up, each change of this player's score card
/// sent to the other (RPCScoreCard). At time up the post-match panel shows both cards, the higher score wins the
/// winner's prize and the other player (both, in a draw) the runner-up's, and the room is left.
/// </summary>
public class OneVsOneMatchManager : MonoBehaviour
{
    private const int ViewID = 502;

    private CGMatchArenaSettings.CGMatchAreana mArena;
    private string mPrivateRoom;
    private bool mIsInLobby;
    private bool mIsJoining;
    private bool mIsPlaying;
    private MatchLogic mMatchLogic;
    private MultiplayerScoreCard mPlayerCard;
    private MultiplayerScoreCard mOpponentCard;

    public void Init()
    {
        mMatchLogic = FindObjectOfType<MatchLogic>();
        gameObject.AddComponent<PhotonView>().viewID = ViewID;
        StageManager.matchStateData.OnChange += HandleMatchChange;
        ScenarioLogic.OnAcceptingSwipes += HandleAcceptingSwipes;
        CGMultiplayerManager.Init(true, OnNetworkEvent);
    }

    public void DeInit()
    {
        CGMultiplayerManager.DeInit(OnNetworkEvent);
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        StageManager.matchStateData.OnChange -= HandleMatchChange;
        ScenarioLogic.OnAcceptingSwipes -= HandleAcceptingSwipes;
    }

    public void JoinTournament(CGMatchArenaSettings.CGMatchAreana arena)
    {
        mArena = arena;
        mPrivateRoom = null;
        KOTournamentManager.CurrentGameType = GameType.OneVsOne;
        if (UserData.pInstance.SoftCurrency < arena._BetAmount)
        {
            BullyFSM.pInstance.ChangeState(States.MainMenu);
            UiShop.LoadStoreWithType(CurrencyType.SoftCurrency, true);
            return;
        }
        mIsJoining = true;
        if (mIsInLobby)
        {
            JoinArenaRoom();
        }
    }

    /// <summary>Another match in the last match's arena: its tournament room (after a friend's match too).</summary>
    public void JoinAgain()
    {
        JoinTournament(mArena);
    }

    /// <summary>Joins a friend's challenge room, once in the lobby, to play in the arena the room names.</summary>
    public void JoinPrivateRoom(RoomInfo inRoom)
    {
        mArena = CGMatchArenaSettings.GetArena(inRoom);
        mPrivateRoom = inRoom.Name;
        mIsJoining = true;
        if (mIsInLobby)
        {
            JoinArenaRoom();
        }
    }

    private void JoinArenaRoom()
    {
        if (mPrivateRoom != null)
        {
            CGMultiplayerManager.JoinPrivateRoom(mPrivateRoom);
            return;
        }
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
                if (mIsJoining)
                {
                    JoinArenaRoom();
                }
                break;
            case CGNetworkEventCode.JoinedRoom:
                mIsInLobby = false;
                mIsJoining = false;
                PlayerManager.Init<PlayerManager>();
                StartMatchWhenRoomIsFull();
                break;
            case CGNetworkEventCode.OtherPlayerConnected:
                PlayerManager.AddPlayer((PhotonPlayer)eventData[0]);
                StartMatchWhenRoomIsFull();
                break;
        }
    }

    /// <summary>Closes the room to others, takes the fee and starts the match on the arena's stage: its scenarios,
    /// shuffled, repeated to as many as the play time's seconds (a shot and the wait for the next take longer than a
    /// second, so they outlast it).</summary>
    private void StartMatchWhenRoomIsFull()
    {
        if (!CGMultiplayerManager.pIsRoomFull)
        {
            return;
        }
        PhotonNetwork.room.IsOpen = false;
        UserData.SubtractSoftCurrency(mArena._BetAmount);
        mPlayerCard = new MultiplayerScoreCard { _Name = PhotonNetwork.playerName };
        mOpponentCard = new MultiplayerScoreCard { _Name = PhotonNetwork.playerList.First(p => !p.IsLocal).NickName };
        MultiplayerMatch match = new MultiplayerMatch();
        match.Init(MatchData.Type.RealTimeMultiplayer);
        MatchScenarioData[] drawn = match.GenerateRandomMatchData(mArena._Id, mArena._PlayDuration)._Scenarios;
        List<MatchScenarioData> scenarios = new List<MatchScenarioData>();
        while (drawn.Length > 0 && scenarios.Count < mArena._PlayDuration)
        {
            scenarios.AddRange(drawn);
        }
        match.GetGeneratedMatchData()._Scenarios = scenarios.ToArray();
        mIsPlaying = true;
        mMatchLogic.Initialize(match.GetMatchDataToSetup(), string.Empty);
        Invoke("TimeUp", mMatchLogic.scenarioLogic._Countdown._Seconds + mArena._PlayDuration);
    }

    /// <summary>This player's card follows the match's state and goes to the other player at each change.</summary>
    private void HandleMatchChange(MatchChangeType inChange)
    {
        if (!mIsPlaying)
        {
            return;
        }
        MatchStateData state = StageManager.matchStateData;
        mPlayerCard._CurrentShotScore = state.score - mPlayerCard._Score;
        mPlayerCard._Score = state.score;
        mPlayerCard._GoalsScored = state.goals;
        mPlayerCard._AttemptedShots = state.goals + state.misses;
        mPlayerCard._Streak = state.goalStreak;
        mPlayerCard._MaxComboAchieved = System.Math.Max(mPlayerCard._MaxComboAchieved, state.goalStreak);
        GetComponent<PhotonView>().RPC("RPCScoreCard", PhotonTargets.Others, JsonUtility.ToJson(mPlayerCard));
    }

    [PunRPC]
    private void RPCScoreCard(string inCard)
    {
        if (mIsPlaying)
        {
            mOpponentCard = JsonUtility.FromJson<MultiplayerScoreCard>(inCard);
        }
    }

    /// <summary>No shot is taken once the time is up (a shot in flight then still lands, uncounted, and brings the next
    /// scenario).</summary>
    private void HandleAcceptingSwipes(bool isAccepted)
    {
        if (isAccepted && !mIsPlaying)
        {
            mMatchLogic.scenarioLogic.AcceptingSwipes = false;
        }
    }

    /// <summary>Stops the match (no next scenario), decides both cards, pays this player's prize, shows the post-match
    /// panel and leaves the room.</summary>
    private void TimeUp()
    {
        mIsPlaying = false;
        mMatchLogic.CancelInvoke();
        mMatchLogic.scenarioLogic.AcceptingSwipes = false;
        SetResult(mPlayerCard, mOpponentCard, mArena);
        SetResult(mOpponentCard, mPlayerCard, mArena);
        UserData.AddSoftCurrency(mPlayerCard._Reward, true);
        UiOneVsOnePostMatch.Instance.ShowResult(mPlayerCard, mOpponentCard);
        CGMultiplayerManager.LeaveRoom();
    }

    /// <summary>The higher score wins and is paid the winner's prize; the other player, or both in a draw, the
    /// runner-up's.</summary>
    private static void SetResult(MultiplayerScoreCard inCard, MultiplayerScoreCard inOther, CGMatchArenaSettings.CGMatchAreana inArena)
    {
        inCard._MatchStatus = inCard._Score > inOther._Score ? MultiplayerMatchResult.Won
            : inCard._Score < inOther._Score ? MultiplayerMatchResult.Lost : MultiplayerMatchResult.Tie;
        inCard._Reward = inCard._MatchStatus == MultiplayerMatchResult.Won ? inArena._WinnerAmount : inArena._RunnerUpAmount;
    }
}
