using SelneRa.Networking;

namespace SelneRa.Gameplay.TurnBased
{
	/// <summary>
	/// What a turn-based game hears from its turn manager: players joining, turns and their timer, moves, and the
	/// networked objects of the room going away.
	/// </summary>
	public interface ITurnBasedCallbacks
	{
		void OnPlayerJoin(CGNetworkPlayer player);
		void OnTurnBegins(int turn);
		void OnTurnCompleted(int turn);
		void OnPlayerTurnBegins(int playerId);
		void OnPlayerTurnEnds(int playerId);
		void OnLocalPlayerTurnBegins();
		void OnLocalPlayerTurnEnds();
		void OnPlayerMove(Player player, int turn, object move);
		void OnPlayerTurnTimeEnds(int turn);
		void OnViewDestroyedInRoom(PhotonView view);
	}
}
