/// <summary>
/// The game's part of PUN's Extensions.
/// </summary>
public static partial class Extensions
{
	/// <summary>Digits of a player ID in a player's room property key.</summary>
	public const int MAX_PLAYERS_STR_LENGTH = 3;
}
