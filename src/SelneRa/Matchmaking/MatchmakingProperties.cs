namespace SelneRa.Matchmaking
{
	/// <summary>
	/// Keys of the room properties that matchmaking joins rooms by.
	/// </summary>
	public static class MatchmakingProperties
	{
		/// <summary>The stage (arena) a room plays.</summary>
		public const string Stage = "SL";
	}
}
