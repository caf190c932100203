// Stand-in for PUN classic's Extensions: property tables with string keys, merging, and their text form for logs.
using System.Collections;
using System.Linq;

public static partial class Extensions
{
    /// <summary>A copy of the entries whose key is a string.</summary>
    public static ExitGames.Client.Photon.Hashtable StripToStringKeys(this IDictionary original)
    {
        ExitGames.Client.Photon.Hashtable target = new ExitGames.Client.Photon.Hashtable();
        if (original != null)
        {
            foreach (DictionaryEntry entry in original)
            {
                if (entry.Key is string)
                {
                    target[entry.Key] = entry.Value;
                }
            }
        }
        return target;
    }

    /// <summary>Copies the entries of the other table into this one; a null value removes the key, as PUN does.</summary>
    public static ExitGames.Client.Photon.Hashtable Merge(this ExitGames.Client.Photon.Hashtable target, ExitGames.Client.Photon.Hashtable addHash)
    {
        foreach (var entry in addHash)
        {
            if (entry.Value == null)
            {
                target.Remove(entry.Key);
            }
            else
            {
                target[entry.Key] = entry.Value;
            }
        }
        return target;
    }

    public static string ToStringFull(this IDictionary origin)
    {
        return origin == null ? "null" : "{" + string.Join(", ", origin.Keys.Cast<object>().Select(k => k + "=" + origin[k])) + "}";
    }
}
