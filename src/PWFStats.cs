using JsonFx.Json;
using UnityEngine;

/// <summary>
/// The results of the matches played against one friend, kept in PlayerPrefs per friend's UUID.
/// </summary>
public class PWFStats
{
    private const string mKeyPrefix = "PWFStats_";

    public int Wins;
    public int Losses;
    public int Draws;

    /// <summary>
    /// Null when nothing was played against this friend.
    /// </summary>
    public static PWFStats Load(string inUUID)
    {
        string json = PlayerPrefs.GetString(mKeyPrefix + inUUID, null);
        return string.IsNullOrEmpty(json) ? null : JsonReader.Deserialize<PWFStats>(json);
    }
}
