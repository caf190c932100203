/// <summary>
/// What a knock-out tournament's game manager hears from the tournament (nothing is told through it yet).
/// </summary>
public interface IKOTournamentCallbacks
{
}
