/// <summary>
/// The knock-out tournament's state: the kind of game being played (one against one, rounds, with friends).
/// </summary>
public static class KOTournamentManager
{
    public static GameType CurrentGameType = GameType.Career;
}
