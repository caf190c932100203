using UnityEngine;

public class LanguageButton : MonoBehaviour 
{
	[System.NonSerialized]
	public LanguageSelectPanel 		languagePanel;			// Reference to parent panel
	public UIToggle 				_Toggle;				// Toggle used for animatiuons and setting state manually
	public UISprite 				checkmark;				// Checkmark showing what language button is select
	public UILabel 					label;					// Button label
	
	public LanguageButton(){}

	/// <summary>
	/// languagePanel is set by the parent panel at runtime and is not serialized, so clicking
	/// before assignment throws.
	/// </summary>
	public void OnClick()
	{
		languagePanel.LanguageChanged(this);
	}
    
	/// <summary>
	/// Sets the toggle directly so the checkmark and animation follow the chosen language.
	/// </summary>
	public void	SetSelected( bool state )
	{
		_Toggle.value 	= state;
	}
}
