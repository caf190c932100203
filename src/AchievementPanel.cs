/// <summary>
/// The panel that announces an achievement.
/// </summary>
public class AchievementPanel : GuiPanel
{
	public void InitAchievementPanel()
	{
		Init();
	}
}
