/*
 * Declares the gameplay mode values and the contracts that a game manager, a social data holder
 * and a turn-based player callback implement.
 */
namespace SelneRa.Gameplay
{
	public enum GameMode
	{
		Singleplayer = 0,
		RealTimeMultiplayer = 1,
		TurnbasedMultiplayer = 2,
		KOTournament = 3,
	}

	/// <summary>
	/// Room properties are read as a non-generic Hashtable but set through a string-keyed
	/// Dictionary, so reads return untyped keys and values.
	/// </summary>
	public interface IGameManager
	{
		System.Collections.Hashtable RoomProperties { get; }
		GameMode Mode { get; }
		void SetRoomProperties(System.Collections.Generic.Dictionary<string, object> properties);
		void Init(params object[] inObject);
		void DeInit();
		void StartGame(params object[] inObjects);
		void EndGame();
		void OnRoomPropertiesUpdated(System.Collections.Hashtable properties);
		void OnGameObjectInstantiatedInRoom(object info);
		void OnRoomFull();
	}

	public interface ISocialData
	{
		System.Collections.Generic.Dictionary<string, string> LinkedUserID { get; }
	}

	public interface ITurnBasedPlayerCallback
	{
		void TurnBegan(int turn);
	}
}
