/// <summary>
/// The panel listing items (rewards) of a match.
/// </summary>
public class ItemListPanel : GuiPanel
{
}
