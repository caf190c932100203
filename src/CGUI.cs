using UnityEngine;

/// <summary>
/// Base of the gameplay screens' interfaces.
/// </summary>
public class CGUI : MonoBehaviour
{
	/// <summary>A closing panel releases its exclusive hold on the screen's input; no panel takes one here, so nothing is held.</summary>
	public static void RemoveExclusive(GuiPanel inPanel)
	{
	}

	/// <summary>Shows or hides the interface.</summary>
	public void SetVisibility(bool inVisible)
	{
		gameObject.SetActive(inVisible);
	}
}
