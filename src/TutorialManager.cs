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
}
