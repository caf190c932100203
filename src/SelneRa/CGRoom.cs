namespace SelneRa
{
	/// <summary>
	/// The layout of the room properties: a player's own property is kept in the room as PDATA, the player's ID in
	/// Extensions.MAX_PLAYERS_STR_LENGTH digits, then the key (PDATA001Name).
	/// </summary>
	public static class CGRoom
	{
		public const string ROOMPROPKEY_PDATA = "PDATA";

		public static string GetPlayerPropertyKey(int playerId, string key)
		{
			return ROOMPROPKEY_PDATA + playerId.ToString("D" + Extensions.MAX_PLAYERS_STR_LENGTH) + key;
		}
	}
}
