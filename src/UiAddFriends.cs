using UnityEngine;

/// <summary>
/// The screen for adding friends.
/// </summary>
public class UiAddFriends : GuiSingleton<UiAddFriends>
{
	public static void ShowUi()
	{
		Instance.Show();
	}
}
