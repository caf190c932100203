/*
 * Declares the turn-based manager contract, which combines game lifecycle and turn callbacks with
 * turn counts, timing, the current player in turn and move sending.
 */
namespace SelneRa.Gameplay.TurnBased
{
	/// <summary>
	/// IGameManager resolves from the enclosing SelneRa.Gameplay namespace without a using
	/// directive.
	/// </summary>
	public interface ITurnManager : IGameManager, ITurnBasedCallbacks
	{
		int MaxTurns { get; set; }
		int Turn { get; }
		/// <summary>
		/// Durations and the turn cap are settable, while elapsed and remaining times are read-only
		/// to callers.
		/// </summary>
		float RoundDuration { get; set; }
		float EachTurnDuration { get; set; }
		float ElapsedTimeInRound { get; }
		float ElapsedTimeInPlayerTurn { get; }
		float RemainingSecondsInPlayerTurn { get; }
		bool IsCompletedByAll { get; }
		bool IsFinishedByMe { get; }
		bool IsMasterClient { get; }
		Player CurrentPlayerInTurn { get; set; }
		bool IsLocalPlayerTurn { get; set; }
		void StartTurn();
		void OnAllPlayersCompletedMaxTurns();
		void SendMove(object move, bool finished);
	}
}
