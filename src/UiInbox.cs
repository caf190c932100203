using UnityEngine;

/// <summary>
/// The inbox screen: its tabs are child objects named after them; one is shown at a time.
/// </summary>
public class UiInbox : GuiSingleton<UiInbox>
{
	public GameObject[] _Tabs;

	public static void ShowInbox(string inTab)
	{
		Instance.Show();
		foreach (GameObject tab in Instance._Tabs)
		{
			tab.SetActive(tab.name == inTab);
		}
	}
}
