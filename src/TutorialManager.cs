/// <summary>
/// Runs the tutorials, each once: a finished one is recorded in the saved data (Data.Persistent); _TutorialsComplete
/// marks them all as done (the debug console sets it). IsTutorialActive is true while a tutorial runs.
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
    /// Starts the named tutorial unless it is complete or one is running: it shows the tutorial panel,
    /// and the tutorial runs until that panel is hidden.
    /// </summary>
    public void StartTutorial(string inName)
    {
        if (IsTutorialComplete(inName) || IsTutorialActive)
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
        Data.Persistent.MarkTutorialComplete(mCurrent.name);
        Data.Instance.Save();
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
