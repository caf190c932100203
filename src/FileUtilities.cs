using System.IO;
using UnityEngine;

/// <summary>
/// Reads and writes text files in the game's data folder.
/// </summary>
public static class FileUtilities
{
    /// <summary>
    /// A missing file reads as empty text.
    /// </summary>
    public static string ReadFromFile(string inFileName)
    {
        string path = Path.Combine(Application.persistentDataPath, inFileName);
        return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
    }

    public static void WriteToFile(string inFileName, string inData, bool inAppend)
    {
        string path = Path.Combine(Application.persistentDataPath, inFileName);
        if (inAppend)
        {
            File.AppendAllText(path, inData);
        }
        else
        {
            File.WriteAllText(path, inData);
        }
    }
}
