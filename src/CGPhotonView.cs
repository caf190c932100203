using SelneRa.Gameplay.TurnBased;
using UnityEngine;

/// <summary>
/// The game's PhotonView: when its object is instantiated in the room or destroyed, the running turn-based game is
/// told; _OnInstantiated names the game's method that takes the instantiation.
/// </summary>
public class CGPhotonView : PhotonView
{
    public string _OnInstantiated;

    void OnPhotonInstantiate(PhotonMessageInfo info)
    {
        if (CGTurnBasedGameplay.Manager != null)
        {
            CGTurnBasedGameplay.Manager.OnGameObjectInstantiatedInRoom(info);
        }
    }

    void OnDestroy()
    {
        if ((Object)CGTurnBasedGameplay.Manager != null)
        {
            CGTurnBasedGameplay.Manager.OnViewDestroyedInRoom(this);
        }
    }
}
