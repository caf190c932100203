/// <summary>
/// The list of the player's league.
/// </summary>
public class UiMyLeagueMenu : CGUIMenu
{
}
