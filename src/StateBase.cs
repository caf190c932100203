using UnityEngine;

/// <summary>
/// One state of the game's state machine (BullyFSM): a logic object in the scene, named after its state in
/// States.cs. Init runs when the machine enters the state, DeInit when it leaves it.
/// </summary>
public class StateBase : MonoBehaviour
{
    void Awake()
    {
        OnAwake();
    }

    protected virtual void OnAwake()
    {
    }

    protected virtual void Init()
    {
    }

    protected virtual void DeInit()
    {
    }

    internal void Enter()
    {
        Init();
    }

    internal void Exit()
    {
        DeInit();
    }
}
