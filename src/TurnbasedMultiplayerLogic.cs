/*
 * Runs a turn-based match as a state. Init starts the multiplayer manager with a network event
 * callback, creates a SoccerTurnManager bound to the match logic, hooks the countdown and starts
 * loading the turn-based UI from a bundle. Network events then drive matchmaking: connecting joins
 * the lobby, joining the lobby joins or creates a room, and each event's name is shown in the UI
 * once it has loaded. When the countdown finishes, only the master client begins the first turn,
 * and DeInit undoes each setup step.
 */
using System.Collections.Generic;
using SelneRa.Networking;
using UnityEngine;
using UnityEngine.UI;

public class TurnbasedMultiplayerLogic : StateBase, INetworkManagerCallbacks
{
    /// <summary>
    /// Bundle path of the UI prefab; the load callback compares against it to pick out its own
    /// result.
    /// </summary>
    public const string TurnbasedUIPath = "turnbased.unity3d/UITurnbased";

    public MatchLogic _MatchLogic;

    private UITurnbased mUITurnbased;
    private SoccerTurnManager mTurnManager;

    protected override void Init()
    {
        base.Init();
        SelneRa.Networking.CGMultiplayerManager.Init(true, OnNetworkEventCallback);
        // The turn manager gets its own new GameObject and needs the match logic as its first Init
        // argument.
        mTurnManager = new GameObject("TurnManager").AddComponent<SoccerTurnManager>();
        mTurnManager.Init(_MatchLogic); 
        _MatchLogic.scenarioLogic._Countdown.OnCountDownDone += OnCountDownDone;  

        // Loading is asynchronous, so mUITurnbased stays null until the COMPLETE event and every
        // UI call checks for null.
        SelneRa.ResourceManager.Load(TurnbasedUIPath, OnLoadingFromBundle);
    }
    protected override void DeInit()
    {
        base.DeInit();
        mTurnManager.DeInit();
        if (mUITurnbased != null)
        {
            Destroy(mUITurnbased.gameObject);
        }
        _MatchLogic.scenarioLogic._Countdown.OnCountDownDone -= OnCountDownDone;
        SelneRa.Networking.CGMultiplayerManager.DeInit(OnNetworkEventCallback);
    }

    private void Update()
    {
        
    }
    #region RESOURCE

    private void OnLoadingFromBundle(SelneRa.ResourceEvent inEvent, string inPath, object inObject, object inUserData)
    {
        // Events for other paths are ignored; COMPLETE instantiates the prefab and keeps its
        // UITurnbased component, ERROR only logs.
        if (inPath == TurnbasedUIPath)
        {
            if (inEvent == SelneRa.ResourceEvent.COMPLETE)
            {
                GameObject uiPrefab = GameObject.Instantiate<GameObject>((GameObject)inObject);
                mUITurnbased = uiPrefab.GetComponent<UITurnbased>();
            }
            else if (inEvent == SelneRa.ResourceEvent.ERROR)
            {
                Debug.Log("Failed to load bundle" + inPath);
            }
        }
    }
    #endregion

    #region MATCHLOGIC

    #endregion
    private void OnCountDownDone()
    {
        // Only the master client starts turns, so BeginTurn runs once per room.
        if (CGMultiplayerManager.pIsMaster)
        {
            mTurnManager.BeginTurn();
        }
    }
    #region  CallBacks

    public void OnNetworkEventCallback(CGNetworkEventCode inEvent, params object[] eventData)
    {
        if (mUITurnbased != null)
        {
            // Each event's enum name, e.g. ConnectedToServer, is shown as the connection state
            // before dispatch.
            mUITurnbased.SetConnectionState(inEvent.ToString());
        }
        // Events without a case are shown but otherwise ignored; the two player events expect the
        // player as eventData[0].
        switch (inEvent)
        {
            case CGNetworkEventCode.ConnectedToServer:
            {
                OnConnectedToServer();
                break;
            }

            case CGNetworkEventCode.ConnectionLost:
            {
                OnConnectionLost(eventData);
                break;
            }

            case CGNetworkEventCode.JoinedLobby:
            {
                OnJoiningLobby();
                break;
            }

            case CGNetworkEventCode.LeftLobby:
            {
                OnLeavingLobby();
                break;
            }

            case CGNetworkEventCode.CreatedRoom:
            {
                OnCreatingRoom();
                break;
            }

            case CGNetworkEventCode.JoinedRoom:
            {
                OnJoiningRoom();
                break;
            }

            case CGNetworkEventCode.LeftRoom:
            {
                OnLeavingRoom();
                break;
            }

            case CGNetworkEventCode.OtherPlayerConnected:
            {
                OnOtherPlayerConnected(eventData[0]);
                break;
            }

            case CGNetworkEventCode.OtherPlayerDisconnected:
            {
                OnOtherPlayerDisconnected(eventData[0]);
                break;
            }
        }
    }

    public void OnInitComplete()
    {
    }

    public void OnInitFailed()
    {
    }

    public void OnConnectedToServer()
    {
        // Joining the lobby raises JoinedLobby, which leads to OnJoiningLobby.
        CGMultiplayerManager.JoinLobby();
    }

    public void OnConnectionLost(object[] causeData)
    {
    }

    public void OnJoiningLobby()
    {
        Dictionary<string, object> props = new Dictionary<string, object>();
        // The room is joined or created with the single property SL set to Temp.
        props.Add("SL", "Temp");
        CGMultiplayerManager.JoinOrCreateRoom(props);
    }

    public void OnLeavingLobby()
    {
        
    }

    public void OnCreatingRoom()
    {
    }

    public void OnJoiningRoom()
    {
    }

    public void OnJoinRoomfailed()
    {
    }

    public void OnLeavingRoom()
    {
    }

    public void OnOtherPlayerConnected(object newPlayer)
    {
        // The UI bundle may still be loading when a second player arrives.
        if (mUITurnbased != null)
        {
            // Hides the turn-based UI once another player connects.
            mUITurnbased.SetVisibility(false);
        }
    }

    public void OnOtherPlayerDisconnected(object playerDisconnected)
    {
        
    }

    #endregion
}
