namespace SelneRa
{
	/// <summary>The game's Google Play achievements, by their index.</summary>
	public enum GoogleAchievementType
	{
		NewFriends = 3,
	}
}
