/// <summary>
/// The panel that shows tutorial steps.
/// </summary>
public class TutorialPanel : GuiPanel
{
	public void InitTutorialPanel()
	{
		Init();
	}
}
