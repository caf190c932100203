using System.Collections.Generic;
using SelneRa.Networking;

namespace SelneRa.Gameplay.TurnBased
{
	/// <summary>
	/// A player of a turn-based match. Its own properties travel in the room's properties (CGRoom's PDATA keys).
	/// </summary>
	public class CGTurnBasedPlayer : CGPhotonPlayer
	{
		public void SetProperty(string key, object value)
		{
			CGMultiplayerManager.SetRoomProperty(new Dictionary<string, object> { { CGRoom.GetPlayerPropertyKey(ID, key), value } });
		}
	}
}
