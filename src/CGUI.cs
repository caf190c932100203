using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the gameplay screens' interfaces. It also keeps the panels that hold the screen's input exclusively; a
/// panel that closes releases its hold.
/// </summary>
public class CGUI : MonoBehaviour
{
	private static readonly List<GuiPanel> mExclusivePanels = new List<GuiPanel>();

	public static void RemoveExclusive(GuiPanel inPanel)
	{
		mExclusivePanels.Remove(inPanel);
	}

	/// <summary>Shows or hides the interface.</summary>
	public void SetVisibility(bool inVisible)
	{
		gameObject.SetActive(inVisible);
	}
}
