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

    /// <summary>An iPhone with the tall notched screen (longer side over twice the shorter).</summary>
    public static bool IsIphoneX()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer && Mathf.Max(Screen.width, Screen.height) > 2f * Mathf.Min(Screen.width, Screen.height);
    }

    /// <summary>A screen of 4:3 proportions, as a tablet's.</summary>
    public static bool IsScreen3_4()
    {
        return Mathf.Abs(Mathf.Max(Screen.width, Screen.height) * 3f - Mathf.Min(Screen.width, Screen.height) * 4f) < 1f;
    }
}
