using UnityEngine;

/// <summary>
/// The language list: its buttons report a click here, and only the clicked one stays selected.
/// </summary>
public class LanguageSelectPanel : GuiPanel
{
	public LanguageButton[] _Buttons;

	public void LanguageChanged(LanguageButton inButton)
	{
		foreach (LanguageButton button in _Buttons)
		{
			button.SetSelected(button == inButton);
		}
	}
}
