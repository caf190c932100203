using UnityEngine;

/// <summary>
/// The language list: it hands itself to its buttons, they report a click here, and only the clicked one stays
/// selected.
/// </summary>
public class LanguageSelectPanel : GuiPanel
{
	public LanguageButton[] _Buttons;

	protected override void Awake()
	{
		base.Awake();
		foreach (LanguageButton button in _Buttons)
		{
			button.languagePanel = this;
		}
	}

	public void LanguageChanged(LanguageButton inButton)
	{
		foreach (LanguageButton button in _Buttons)
		{
			button.SetSelected(button == inButton);
		}
	}
}
