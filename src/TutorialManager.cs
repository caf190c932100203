/// <summary>
/// Runs the tutorials; _TutorialsComplete marks them all as done (the debug console sets it).
/// </summary>
public class TutorialManager
{
    public static bool _TutorialsComplete;
}
