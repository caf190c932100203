using System.Collections.Generic;

/// <summary>
/// Keeps the radio buttons of each group by the group's name.
/// </summary>
public static class GuiRadioGroupController
{
	private static readonly Dictionary<string, List<GuiRadioButton>> mGroups = new Dictionary<string, List<GuiRadioButton>>();

	public static void Subscribe(string inGroupName, GuiRadioButton inRadio)
	{
		List<GuiRadioButton> group;
		if (!mGroups.TryGetValue(inGroupName, out group))
		{
			group = mGroups[inGroupName] = new List<GuiRadioButton>();
		}
		group.Add(inRadio);
	}
}
