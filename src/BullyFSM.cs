using System;
using UnityEngine;

/// <summary>
/// The game's state machine: its states are the StateBase objects below it, each named after a state of States.cs.
/// It enters its first state as the game boots; ChangeState leaves the current state and enters the named one.
/// </summary>
public class BullyFSM : MonoBehaviour
{
    public string _FirstState = States.MainMenu;

    public static BullyFSM pInstance { get; private set; }

    public StateBase current { get; private set; }

    public event Action OnStateChange;

    void Awake()
    {
        pInstance = this;
    }

    void Start()
    {
        ChangeState(_FirstState);
    }

    /// <summary>The name must match the state's text exactly, spaces included; an unknown name is logged and ignored.</summary>
    public void ChangeState(string inState)
    {
        StateBase next = Array.Find(GetComponentsInChildren<StateBase>(true), s => s.name == inState);
        if (next == null)
        {
            SelneRa.CGDebug.LogError("BullyFSM: no state named " + inState);
            return;
        }
        if (current != null)
        {
            current.Exit();
        }
        current = next;
        next.Enter();
        if (OnStateChange != null)
        {
            OnStateChange();
        }
    }
}
