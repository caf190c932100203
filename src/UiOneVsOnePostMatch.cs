using System;

/// <summary>
/// The screen after a one-against-one match; its new-match button asks for another match in the same arena.
/// </summary>
public class UiOneVsOnePostMatch : GuiSingleton<UiOneVsOnePostMatch>
{
    public static event Action OnNewMatchButtonClicked;

    public void OnNewMatchClicked()
    {
        Hide();
        if (OnNewMatchButtonClicked != null)
        {
            OnNewMatchButtonClicked();
        }
    }
}
