using UnityEngine;

/// <summary>
/// What the game asks of the device it runs on. The device here is a plain stand-in: no other app is installed on it.
/// </summary>
public static class MobileUtilities
{
    public static bool IsAppInstalled(string inBundleIdentifier)
    {
        return false;
    }

    public static void LaunchApp(string inBundleIdentifier)
    {
        Debug.Log("LaunchApp: " + inBundleIdentifier);
    }
}
