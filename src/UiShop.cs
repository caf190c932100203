/// <summary>
/// The shop panel.
/// </summary>
public class UiShop : GuiSingleton<UiShop>
{
}
