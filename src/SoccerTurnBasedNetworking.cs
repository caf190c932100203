/*
 * Runs a turn-based soccer match over Photon. SoccerMultiplayer latches a player as ready once a
 * Ready property arrives, and SoccerTurnManager waits in Update until the room is full and every
 * listed player is ready before starting the game. Match data is generated when another player
 * connects and shared as JSON in a room property; receiving it marks the local player ready.
 * During play, room properties carry the kick and the scenario end between clients, the local ball
 * pose is mirrored into a networked BallTracker, and the local client takes over the networked
 * goalie while another player is kicking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SelneRa.Gameplay.TurnBased;
using SelneRa.Gameplay;
using SelneRa.Networking;
using SelneRa.SoccerHeroes.Gameplay;
using SelneRa.SoccerHeroes;

public class SoccerMultiplayer : CGTurnBasedPlayer{
    #region ENUMS AND STRUCTS
    /// <summary>
    /// Player property key whose presence, not value, marks a player ready; it is set when
    /// MatchData arrives.
    /// </summary>
    public const string ReadyProp = "Ready";
    #endregion

    #region FIELDS
    public bool pIsReady;
    #endregion

    #region METHODS
    public override void FCALLPropertyUpdated(Dictionary<string, object> properties)
    {
        base.FCALLPropertyUpdated(properties);
        // The |= makes readiness sticky: a later update without the key leaves the flag set.
        pIsReady |= properties.ContainsKey(ReadyProp);
    }
    #endregion
}

public class SoccerTurnManager : CGPhotonTurnManager{
    public const string PlayerKickType = "KickType";
    /// <summary>
    /// Room property keys exchanged between clients; OnRoomPropertiesUpdated dispatches on them.
    /// </summary>
    public const string ScenarioFinished = "ScenarioFinished";
    public const string BallKicked = "BallKicked";
    /// <summary>
    /// Prefix for every ball tracker's object name, with the owner's ID appended.
    /// </summary>
    public const string BallTrackerGO = "BallTracker";
    public const string PlayerGO = "DummyPlayer";
    public const string Goalie = "GoalieBody";

    #region ENUMS AND STRUCTS
    #endregion

    #region FIELDS
    /// <summary>
    /// Cleared in StartGame and set once all players have used their maximum turns.
    /// </summary>
    public bool pIsAllPlayersCompletedMaxTurns;
    /// <summary>
    /// Photon views of other players' ball trackers; entries are removed when their view is
    /// destroyed in the room.
    /// </summary>
    private List<PhotonView> mBallPhotonView = new List<PhotonView>(); 
    
    private MatchLogic mMatchLogic;
    private List<SoccerMultiplayer> mPlayersList = new List<SoccerMultiplayer>();
    private BallTracker mBallTracker;

    /// <summary>
    /// True from the start of the local turn until kick impact; while set, Update copies the
    /// animated ball's pose into the tracker.
    /// </summary>
    private bool mCheckBallPosition;
    /// <summary>
    /// Last position copied to the tracker, so frames where the ball hasn't moved are skipped.
    /// </summary>
    private Vector3 mBallPositionInLastFrame;

    private PlayerControlledGolie mNetworkGoalie;
    private PhotonView mGoalieView;
    /// <summary>
    /// Renderer of the opponent's ball tracker: hidden when the local turn begins, shown when the
    /// opponent's approach animation ends.
    /// </summary>
    private MeshRenderer mOpponentBallRenderer;

    private MultiplayerMatch mMultiplayerMatch; 
    /// <summary>
    /// Once true it stays true, so the readiness check and StartGame run only once.
    /// </summary>
    private bool mIsPlayersReady;
    #endregion

    #region METHODS
    void Update()
    {
        if (mCheckBallPosition)
        {
            var ballPos = mMatchLogic.scenarioLogic.player.animatedBallRoot.transform.position;
            if(mBallPositionInLastFrame != ballPos)
            {
                mBallTracker.ResetToPosition(ballPos, mMatchLogic.scenarioLogic.player.animatedBallRoot.transform.rotation);
                // Kinematic keeps physics from moving the tracker while it follows the animated
                // ball before the kick.
                mBallTracker.pRigidBody.isKinematic = true;
                mBallPositionInLastFrame = ballPos; 
            }
        }
        
        // Retried every frame until it passes: the flag is set true, then ANDed with each player's
        // flag, so one unready player (true, false) gives false and the check runs again next
        // frame; an empty list passes.
        if(CGMultiplayerManager.pIsRoomFull && !mIsPlayersReady)
        {
            mIsPlayersReady = true;
            foreach (SoccerMultiplayer player in mPlayersList)
            {
                mIsPlayersReady &= player.pIsReady;
            }

            if (mIsPlayersReady)
            {
                StartGame();
            }
        }
    }
    #region GENERATION 

    public override void Init(params object[] inObjects)
    {
        base.Init(inObjects);

        // Expects the MatchLogic as the first argument; the subscription below dereferences it.
        mMatchLogic = inObjects[0] as MatchLogic;

        mMultiplayerMatch = new MultiplayerMatch();
        mMatchLogic.scenarioLogic.player.OnApproachAnimationComplete += HandleOnApproachComplete;
    }

    public override void DeInit()
    {
        base.DeInit();
        mMatchLogic.scenarioLogic.player.OnApproachAnimationComplete -= HandleOnApproachComplete;
        // A match left before its end keeps no handler on the match.
        ScenarioLogic.OnAcceptingSwipes -= OnAcceptingSwipesForKicking;
        ScenarioLogic.OnScenarioStart -= OnScenarioStart;
        mMatchLogic.scenarioLogic.OnScenarioComplete -= OnScenarioComplete;
        mMatchLogic.scenarioLogic.pKickHandler.OnKickDataReady -= OnKickDataReady;
        mMatchLogic.scenarioLogic.pKickHandler.OnKickImpactApplied -= OnKickImpactApplied;
        // Pairs with PlayerManager.Init in OnJoinedRoom.
        PlayerManager.DeInit();
    }

    /// <summary>
    /// Entered from Update once all players are ready: swipes stay blocked until a turn opens them,
    /// turns are set to 10 seconds with at most 30, scenario events are hooked and the match is
    /// built from the shared data.
    /// </summary>
    public override void StartGame(params object[] inObjects)
    {
        base.StartGame(inObjects);

        mMatchLogic.scenarioLogic.AcceptingSwipes = false;
        EachTurnDuration = 10f;
        MaxTurns = 30;
        pIsAllPlayersCompletedMaxTurns = false;

        ScenarioLogic.OnAcceptingSwipes += OnAcceptingSwipesForKicking;
        ScenarioLogic.OnScenarioStart += OnScenarioStart;
        mMatchLogic.scenarioLogic.OnScenarioComplete += OnScenarioComplete;

        // Uses the match data stored when the MatchData room property arrived, the same step that
        // marked the local player ready.
        mMatchLogic.Initialize(mMultiplayerMatch.GetMatchDataToSetup(), string.Empty);
        // Replaces the list, dropping the local player added in OnJoinedRoom; mIsPlayersReady
        // stays true so Update doesn't check readiness again.
        mPlayersList = new List<SoccerMultiplayer>();
    }


    public override void EndGame()
    {
        base.EndGame();
        DestroyRoomGO(mBallTracker.gameObject);

        // Unhooks what StartGame hooked; the kick-handler events hooked for the local tracker are
        // released in DeInit.
        ScenarioLogic.OnAcceptingSwipes -= OnAcceptingSwipesForKicking;
        ScenarioLogic.OnScenarioStart -= OnScenarioStart;
        mMatchLogic.scenarioLogic.OnScenarioComplete -= OnScenarioComplete;
    }

    #endregion
    #region CALLBACKS
    public override void OnPlayerJoin(CGNetworkPlayer player)
    {
        base.OnPlayerJoin(player);
    }

    public override void OnTurnCompleted(int turn)
    {
        base.OnTurnCompleted(turn);
    }

    public override void OnTurnBegins(int turn)
    {
        base.OnTurnBegins(turn);
    }

    public override void OnPlayerMove(Player player, int turn, object move)
    {
        base.OnPlayerMove(player, turn, move);
    }

    public override void OnPlayerTurnTimeEnds(int turn)
    {
        base.OnPlayerTurnTimeEnds(turn);

        // Only the client of the player in turn sends the move, with null as its content, so a
        // timed-out turn is closed by one client.
        if(PlayerManager.GetLocalPlayer<Player>().ID == CurrentPlayerInTurn.ID)
        {
            
            SendMove(null, true);
            
            
        }
    }

    public override void OnAllPlayersCompletedMaxTurns()
    {
        base.OnAllPlayersCompletedMaxTurns();
        pIsAllPlayersCompletedMaxTurns = true;
    }

    /// <summary>
    /// On the local player's own turn the goalie camera and control are turned off; on another
    /// player's turn this client takes ownership of the goalie view and turns them on. Both
    /// branches do nothing until OnGoalieInRoom has stored the goalie view.
    /// </summary>
    public override void OnPlayerTurnBegins(int inPlayerId)
    {
        base.OnPlayerTurnBegins(inPlayerId);
        if (inPlayerId == CGMultiplayerManager.LocalPlayer.ID)
        {
            if (mGoalieView != null)
            {
                mMatchLogic.scenarioLogic.goalieController.goalieBody.cam.enabled = false;
                mNetworkGoalie.enabled = false; 
            }
        }
        else
        {
            if (mGoalieView != null)
            {
                mGoalieView.TransferOwnership(CGMultiplayerManager.LocalPlayer.ID); 
                
               mMatchLogic.scenarioLogic.goalieController.goalieBody.cam.enabled = true;
               mNetworkGoalie.enabled = true; 
            }
        }
    }

    public override void OnPlayerTurnEnds(int inPlayerId)
    {
        base.OnPlayerTurnEnds(inPlayerId);
    }

    public override void OnLocalPlayerTurnBegins()
    {
        base.OnLocalPlayerTurnBegins();
        mMatchLogic.scenarioLogic.AcceptingSwipes = true;
        mCheckBallPosition = true;
        // Needs the opponent's tracker to have been instantiated already, since that sets this
        // renderer.
        mOpponentBallRenderer.enabled = false;
    }

    public override void OnLocalPlayerTurnEnds()
    {
        base.OnLocalPlayerTurnEnds();
        if (mBallTracker != null)
        {
            mBallTracker.OnScenarioComplete();
        }
        mMatchLogic.scenarioLogic.AcceptingSwipes = false;
        Dictionary<string, object> turnProps = new Dictionary<string, object>();
        // Publishing the finished scenario lets clients receiving the update advance through
        // OnScenarioFinished.
        turnProps.Add(ScenarioFinished, StageManager.matchStateData.currentScenario);
        SetRoomProperties(turnProps);
    }

    public override void OnViewDestroyedInRoom(PhotonView inView)
    {
        base.OnViewDestroyedInRoom(inView);
        if(mBallPhotonView.Contains(inView))
        {
            mBallPhotonView.Remove(inView); 
        }
    }

    private void OnKickImpactApplied(Vector3 impactVelocity)
    {
        // At impact the tracker is snapped to the ball's pose one last time and Update stops
        // copying it.
        Vector3 ballPos = mMatchLogic.scenarioLogic.player.animatedBallRoot.transform.position;
        mBallTracker.ResetToPosition(ballPos, mMatchLogic.scenarioLogic.player.animatedBallRoot.transform.rotation);
        mBallPositionInLastFrame = ballPos;
        mCheckBallPosition = false;
    }

    private void OnKickDataReady(KickData kickData)
    {
        Dictionary<string, object> turnProps = new Dictionary<string, object>();
        // Announces the kicker's ID so other clients replay the kick in OnBallKicked.
        turnProps.Add(BallKicked, CurrentPlayerInTurn.ID); 
        SetRoomProperties(turnProps);
    }


    public override void OnRoomFull()
    {
        base.OnRoomFull();
    }
  

    private void FinishCurrentPlayerTurn()
    {
        // Called by name through Invoke, so renaming this method breaks the delayed turn end.
        SendMove(CurrentPlayerInTurn.ID, true);
    }

    public override void OnRoomPropertiesUpdated(Hashtable properties)
    {
        base.OnRoomPropertiesUpdated(properties);

        // Keys are checked in this order and only the first match is handled, so an update
        // carrying both ScenarioFinished and BallKicked only advances the scenario.
        if (properties.Contains(ScenarioFinished))
        {
            OnScenarioFinished();
        }
        else if(properties.Contains(BallKicked))
        {
            // OnKickDataReady stores the kicker ID as an int, which this unboxing cast relies on.
            OnBallKicked((int)properties[BallKicked]); 
        }
        else if(properties.Contains("MatchData")){
            SoccerMultiplayer localPlayer = PlayerManager.GetLocalPlayer<SoccerMultiplayer>();
            // Setting Ready before storing the match data lets Update start the game once every
            // player has received it.
            localPlayer.SetProperty(SoccerMultiplayer.ReadyProp, CGMultiplayerManager.LocalPlayer.ID);

            mMultiplayerMatch.SetMatchData(JsonUtility.FromJson<MultiplayerMatchData>((string)properties["MatchData"]));
        }
    }

    private void OnScenarioFinished()
    {
        mMatchLogic.MoveToNextScenario();
    }

    private void OnBallKicked(int playerKicked)
    {
        // The kicker's own client ignores the echo of its kick; other clients restart the player
        // with the current scenario's kick type.
        if(playerKicked != CGMultiplayerManager.LocalPlayer.ID)
        {
            ScenarioData defaultScenarioData = StageManager.Instance.GetScenarioData();
            mMatchLogic.scenarioLogic.player.ResetAndStart(defaultScenarioData.kickType, true);
        }
    }

    private void OnBallTrackerInstantiated(PhotonMessageInfo info)
    {
        // Every tracker is renamed from its owner, e.g. owner 2 gives BallTracker2.
        info.photonView.gameObject.name = BallTrackerGO + info.photonView.ownerId.ToString(); 

        // The local tracker is bound to the kick handler and gets the kick events; a remote one is
        // kept as the opponent's ball.
        if (info.sender == PhotonNetwork.player)
        {
            mBallTracker = info.photonView.gameObject.GetComponent<BallTracker>();
            mBallTracker.Init(  mMatchLogic.scenarioLogic.pKickHandler, 
                                mMatchLogic.scenarioLogic.pKickHandler.TheFlickInterpreter);
       
            mMatchLogic.scenarioLogic.pKickHandler.OnKickDataReady += OnKickDataReady;
            mMatchLogic.scenarioLogic.pKickHandler.OnKickImpactApplied += OnKickImpactApplied;
            
        }
        else
        {
            mBallPhotonView.Add(info.photonView); 
            mOpponentBallRenderer = info.photonView.gameObject.GetComponent<MeshRenderer>();
        }
    }

    private void OnGoalieInRoom(PhotonMessageInfo info)
    {
        mGoalieView = info.photonView; 
        // The networked goalie replaces the local one; its camera shows only when the player in
        // turn is remote, so CurrentPlayerInTurn must be set here.
        mMatchLogic.scenarioLogic.goalieController.ReplaceGoalie(mGoalieView.gameObject);
        mMatchLogic.scenarioLogic.goalieController.SetGoalieDifficulty(11); 
        mMatchLogic.scenarioLogic.goalieController.goalieBody.cam.enabled = !CurrentPlayerInTurn.IsLocal;

        mNetworkGoalie = mGoalieView.gameObject.GetComponent<PlayerControlledGolie>();
        mNetworkGoalie.Init(mMatchLogic.scenarioLogic.goalieController); 
        // Control stays off until OnPlayerTurnBegins enables it for a remote player's turn.
        mNetworkGoalie.enabled = false; 
    }

    private void OnScenarioComplete(ScenarioLogic scenarioLogic, bool isClimaxShot, bool inGoal)
    {
        // The turn ends one second after the scenario completes.
        Invoke("FinishCurrentPlayerTurn", 1f);
    }

    private void OnAcceptingSwipesForKicking(bool isAccepted)
    {
        // Vetoes swipes opened during a remote player's turn; with no player in turn yet the
        // setting is left alone.
        if(isAccepted && CurrentPlayerInTurn != null && !CurrentPlayerInTurn.IsLocal)
        {
            mMatchLogic.scenarioLogic.AcceptingSwipes = false;        
        }
    }

    private void OnScenarioStart(string data, bool isClimaxShot)
    {
        if(CurrentPlayerInTurn != null)
        {
            // Swipes open only for the client whose player is in turn; with no player in turn the
            // setting stays as it was.
            mMatchLogic.scenarioLogic.AcceptingSwipes = (CurrentPlayerInTurn.ID == CGMultiplayerManager.LocalPlayer.ID);
        }
    }

    private void HandleOnApproachComplete(PrototypePlayer playerCompleted)
    {
        // When the opponent's approach ends, this client hands over to the flick kick and shows
        // the opponent's ball.
        if(CGMultiplayerManager.LocalPlayer.ID != CurrentPlayerInTurn.ID)
        {
            mMatchLogic.scenarioLogic.player.FlickKickTakeover(true);
            mOpponentBallRenderer.enabled = true;
        }
        
    }

    public override void OnJoinedRoom()
    {
        base.OnJoinedRoom();
        
        // The player manager must exist before the local player can be fetched on the next line.
        PlayerManager.Init<SHPlayerManager>();
        mPlayersList.Add(PlayerManager.GetLocalPlayer<SoccerMultiplayer>());
        mMultiplayerMatch.Init(MatchData.Type.TurnBasedMultiplayer);

    }

    public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        base.OnPhotonPlayerConnected(newPlayer);
        // Each new connection generates fresh random match data and publishes it as JSON;
        // receivers parse it in OnRoomPropertiesUpdated and mark themselves ready.
        MultiplayerMatchData multiplayerMatchData = mMultiplayerMatch.GenerateRandomMatchData(0, 30); 
        string matchdata = JsonUtility.ToJson(multiplayerMatchData);

        Dictionary<string, object> props = new Dictionary<string, object>();
        props.Add("MatchData", matchdata); 
        SetRoomProperties(props);
    }
 
    #endregion
    #endregion
}
