using UnityEngine;

/// <summary>
/// The loading screen shown between scenes, with a text and an optional title and message (localization keys). A
/// text shown with TextPriority.Fixed stays until the panel hides; Overridable text gives way to the next call's.
/// Shown not visible, the panel only holds the screen (its content stays off).
/// </summary>
public class UiTransitionPanel : GuiPanel
{
	public enum TextPriority
	{
		Overridable,
		Fixed,
	}

	public GameObject _Content;
	public UILabel _Text;
	public UILabel _Title;
	public UILabel _Message;

	private TextPriority mPriority = TextPriority.Overridable;

	public void ShowTransition(string inTextKey, TextPriority inPriority, string inTitleKey, string inMessageKey, bool inIsVisible = true)
	{
		if (!isShown || mPriority == TextPriority.Overridable)
		{
			_Text.text = Localization.Get(inTextKey);
			_Title.text = Localization.Get(inTitleKey);
			_Message.text = Localization.Get(inMessageKey);
			mPriority = inPriority;
		}
		_Content.SetActive(inIsVisible);
		Show(true);
	}

	protected override void OnHidden()
	{
		base.OnHidden();
		mPriority = TextPriority.Overridable;
	}
}
