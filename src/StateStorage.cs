using JsonFx.Json;
using UnityEngine;

/// <summary>
/// Keeps a state object as JSON in PlayerPrefs under a key.
/// </summary>
public static class StateStorage
{
    /// <summary>
    /// inSaveNow writes PlayerPrefs to disk at once rather than at quit.
    /// </summary>
    public static void SaveData<T>(string inKey, T inData, bool inSaveNow)
    {
        PlayerPrefs.SetString(inKey, JsonWriter.Serialize(inData));
        if (inSaveNow)
        {
            PlayerPrefs.Save();
        }
    }

    public static void ClearData(string inKey)
    {
        PlayerPrefs.DeleteKey(inKey);
    }

    public static string GetData(string inKey)
    {
        return PlayerPrefs.GetString(inKey, null);
    }

    /// <summary>
    /// A key never saved gives a fresh object.
    /// </summary>
    public static T LoadData<T>(string inKey) where T : new()
    {
        string json = GetData(inKey);
        return string.IsNullOrEmpty(json) ? new T() : JsonReader.Deserialize<T>(json);
    }
}
