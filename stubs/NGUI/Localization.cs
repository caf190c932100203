// Stand-in for NGUI's Localization: reads "key,text" lines of Resources/Localization.txt (first line: the header
// with the language) and returns the key itself when it has no text.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
    private static Dictionary<string, string> mTexts;

    public static Action onLocalize;

    /// <summary>The language the texts are in, named as the game names it (the header of Localization.txt).</summary>
    public static string language { get; set; } = "ENGLISH";

    public static string Get(string key)
    {
        if (mTexts == null)
        {
            mTexts = new Dictionary<string, string>();
            TextAsset asset = Resources.Load<TextAsset>("Localization");
            string[] lines = asset == null ? new string[0] : asset.text.Split('\n');
            for (int i = 1; i < lines.Length; i++)
            {
                int comma = lines[i].IndexOf(',');
                if (comma > 0)
                {
                    mTexts[lines[i].Substring(0, comma)] = lines[i].Substring(comma + 1).TrimEnd('\r').Replace("\\n", "\n");
                }
            }
        }
        return key != null && mTexts.TryGetValue(key, out string text) ? text : key;
    }
}
