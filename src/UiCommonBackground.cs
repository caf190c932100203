/// <summary>
/// The background shared by the menus.
/// </summary>
public class UiCommonBackground : GuiSingleton<UiCommonBackground>
{
}
