using System;
using System.IO;
using System.Xml.Serialization;
using SelneRa;
using UnityEngine;

/// <summary>
/// The game's general helpers.
/// </summary>
public static class Utilities
{
    /// <summary>A copy of the asset (a GameObject or a component of one) named inName under inParent; gives its T.</summary>
    public static T Instantiate<T>(object inAsset, string inName, Transform inParent) where T : Component
    {
        GameObject original = inAsset as GameObject ?? ((Component)inAsset).gameObject;
        GameObject copy = UnityEngine.Object.Instantiate(original, inParent);
        copy.name = inName;
        return copy.GetComponent<T>();
    }

    /// <summary>
    /// Opens the player's mail app on a new message to support.
    /// </summary>
    public static void SendEmail()
    {
        Application.OpenURL("mailto:?subject=" + Uri.EscapeDataString(Application.identifier + " support"));
    }

    /// <summary>
    /// Reads an object from XML text; inURL names the file in messages. With inThrowOnError a bad file throws to
    /// the caller, otherwise it is logged and the default value returned.
    /// </summary>
    public static T DeserializeFromXml<T>(string inXml, string inURL, bool inThrowOnError)
    {
        try
        {
            using (StringReader reader = new StringReader(inXml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
        catch (Exception e)
        {
            if (inThrowOnError)
            {
                throw;
            }
            CGDebug.LogError("Utilities : could not read " + inURL + " : " + e.Message);
            return default(T);
        }
    }

    /// <summary>A whole number with US thousands separators, as 12,500.</summary>
    public static string GetNumInUSFormat(int inNumber)
    {
        return inNumber.ToString("N0", System.Globalization.CultureInfo.GetCultureInfo("en-US"));
    }

    /// <summary>Puts the list's items in a random order, in place.</summary>
    public static void ShuffleList<T>(System.Collections.Generic.List<T> inList)
    {
        for (int i = inList.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            T item = inList[i];
            inList[i] = inList[j];
            inList[j] = item;
        }
    }

    /// <summary>A guest plays without a Facebook account: its id is not a Facebook user id (digits only).</summary>
    public static bool IsGuestUser(string inUUID)
    {
        return string.IsNullOrEmpty(inUUID) || !System.Linq.Enumerable.All(inUUID, char.IsDigit);
    }
}
