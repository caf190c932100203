using System;
using System.Collections.Generic;

/// <summary>
/// Keeps, per data file, the listeners to tell when a newer copy of the file is available.
/// </summary>
public static class UpdateManager
{
    private static Dictionary<string, Action<string>> mListeners = new Dictionary<string, Action<string>>();

    public static void AddUpdateListener(string inAssetName, Action<string> inListener)
    {
        Action<string> listeners;
        mListeners.TryGetValue(inAssetName, out listeners);
        mListeners[inAssetName] = listeners + inListener;
    }
}
