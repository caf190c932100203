/*
 * Relays Unity animator state-machine callbacks to static delegates, so other code can react to
 * state changes without a reference to any behaviour instance. Each override calls the base
 * method, then raises its matching delegate if it has subscribers. Because the delegates are
 * static, every instance of this behaviour in every animator raises the same handlers. Subscribers
 * tell the sources apart by the animator, state info and layer index or path hash arguments.
 */
using UnityEngine;

public class CGStateMachineBehaviour : StateMachineBehaviour
{
	/// <summary>
	/// These static fields keep each handler referenced until it is removed, so subscribers should
	/// unsubscribe when they are destroyed.
	/// </summary>
	public static System.Action<Animator, AnimatorStateInfo, int> OnStateEnterEvent;
	public static System.Action<Animator, AnimatorStateInfo, int> OnStateExitEvent;
	public static System.Action<Animator, int> OnStateMachineEnterEvent;
	public static System.Action<Animator, int> OnStateMachineExitEvent;
	public static System.Action<Animator, AnimatorStateInfo, int> OnStateMoveEvent;
	public static System.Action<Animator, AnimatorStateInfo, int> OnStateUpdateEvent;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);
        // Invoking a delegate with no subscribers would throw, so each override checks for null
        // first.
        if (OnStateEnterEvent != null)
        {
            OnStateEnterEvent(animator, stateInfo, layerIndex);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);
        if (OnStateExitEvent != null)
        {
            OnStateExitEvent(animator, stateInfo, layerIndex);
        }
    }

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        base.OnStateMachineEnter(animator, stateMachinePathHash);
        if (OnStateMachineEnterEvent != null)
        {
            OnStateMachineEnterEvent(animator, stateMachinePathHash);
        }
    }

    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        base.OnStateMachineExit(animator, stateMachinePathHash);
        if (OnStateMachineExitEvent != null)
        {
            OnStateMachineExitEvent(animator, stateMachinePathHash);
        }
    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateMove(animator, stateInfo, layerIndex);
        if (OnStateMoveEvent != null)
        {
            OnStateMoveEvent(animator, stateInfo, layerIndex);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);
        if (OnStateUpdateEvent != null)
        {
            OnStateUpdateEvent(animator, stateInfo, layerIndex);
        }
    }
}
