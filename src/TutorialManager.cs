/// <summary>
/// Runs the tutorials; _TutorialsComplete marks them all as done (the debug console sets it). IsTutorialActive is
/// true while a tutorial runs.
/// </summary>
public class TutorialManager : Singleton<TutorialManager>
{
    public static bool _TutorialsComplete;

    public bool IsTutorialActive { get; private set; }

    void Awake()
    {
        RegisterSingleton(this);
    }

    public event System.Action<Tutorial> OnTutorialStarted;
    public event System.Action<Tutorial> OnTutorialFinsihed;

    private Tutorial mCurrent;

    /// <summary>
    /// Starts the named tutorial unless the tutorials are complete or one is running: it shows the tutorial panel,
    /// and the tutorial runs until that panel is hidden.
    /// </summary>
    public void StartTutorial(string inName)
    {
        if (_TutorialsComplete || IsTutorialActive)
        {
            return;
        }
        IsTutorialActive = true;
        mCurrent = new Tutorial { name = inName };
        GuiManager.Instance.tutorialPanel.OnTweenOutComplete += FinishTutorial;
        GuiManager.Instance.tutorialPanel.Show();
        if (OnTutorialStarted != null)
        {
            OnTutorialStarted(mCurrent);
        }
    }

    private void FinishTutorial()
    {
        GuiManager.Instance.tutorialPanel.OnTweenOutComplete -= FinishTutorial;
        IsTutorialActive = false;
        if (OnTutorialFinsihed != null)
        {
            OnTutorialFinsihed(mCurrent);
        }
    }

    /// <summary>Whether the named tutorial was finished (or all are marked complete).</summary>
    public bool IsTutorialComplete(string inName)
    {
        return _TutorialsComplete || Data.Persistent._CompletedTutorials.Contains(inName);
    }
}
