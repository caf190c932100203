/*
 * Declares a contract for handing over an Action and for invoking the action that is pending.
 */
namespace AUP
{
	public interface IDispatcher
	{
		void InvokeAction(System.Action fn);
		void InvokePendingAction();
	}
}
