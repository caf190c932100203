/// <summary>
/// The knock-out tournament's state that the screens read: the game type chosen for the next match.
/// </summary>
public class KOTournamentManager
{
	public static GameType CurrentGameType;
}
