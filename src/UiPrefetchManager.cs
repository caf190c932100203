/// <summary>
/// Fetches the CDN build's downloadable content ahead of use. This build ships its content inside the app, so
/// nothing is queued and its status says so.
/// </summary>
public static class UiPrefetchManager
{
    public static string GetStatus()
    {
        return "Idle";
    }
}
