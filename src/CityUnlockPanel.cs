/*
 * Shows a localized city-unlock notice and closes it after _LifeTime seconds, or earlier through
 * OnClose; closing raises OnCityUnlocked, then hides the panel.
 */
using UnityEngine;

public class CityUnlockPanel : GuiPanel
{
    public CGWidget _TitleWidget;
    public CGWidget _DescriptionWidget;
    public float _LifeTime = 2f;

    public event System.Action OnCityUnlocked;

    private float mShownTime;
    private bool mIsShown;

    protected override void OnShown()
    {
        base.OnShown();

        if (_TitleWidget != null)
        {
            _TitleWidget.SetText(Localization.Get("unlockCityTitle"), true);
        }
        if (_DescriptionWidget != null)
        {
            _DescriptionWidget.SetText(Localization.Get("unlockCityText").Replace(";", ","), true);
        }

        mShownTime = Time.time;
        mIsShown = true;
    }

    public void OnClose()
    {
        // Cleared before the event is raised so later Update calls cannot trigger a second close.
        mIsShown = false;
        if (OnCityUnlocked != null)
        {
            OnCityUnlocked();
        }
        Hide(true);
    }

    public override void Update()
    {
        base.Update();
		
        // Example: shown at Time.time 10 with _LifeTime 2, the panel closes on the first Update at
        // or after 12.
        if (mIsShown && Time.time >= mShownTime + _LifeTime)
        {
            OnClose();
        }
    }
}
