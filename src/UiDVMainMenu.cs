/// <summary>
/// The main menu: the game's other screens hide it while they show and show it again when they close.
/// </summary>
public class UiDVMainMenu : GuiSingleton<UiDVMainMenu>
{
}
