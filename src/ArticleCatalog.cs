using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The locker room's articles by category, as shipped in Resources/ArticleCatalog.json.
/// </summary>
public class ArticleCatalog : ScriptableObject
{
    public List<Shirt> shirts = new List<Shirt>();
    public List<Shorts> shorts = new List<Shorts>();
    public List<Shoes> shoes = new List<Shoes>();
    public List<Socks> socks = new List<Socks>();
    public List<Skin> skins = new List<Skin>();
    public List<Hair> hair = new List<Hair>();
    public List<BallData> balls = new List<BallData>();

    /// <summary>
    /// For each list a header with its count, then one "name : ID" line per article.
    /// </summary>
    public override string ToString()
    {
        StringBuilder text = new StringBuilder();
        Append(text, "Shirts", shirts);
        Append(text, "Shorts", shorts);
        Append(text, "Shoes", shoes);
        Append(text, "Socks", socks);
        Append(text, "Skins", skins);
        Append(text, "Hair", hair);
        Append(text, "Balls", balls);
        return text.ToString();
    }

    private static void Append<T>(StringBuilder text, string title, List<T> list) where T : AbstractArticle
    {
        text.Append("[").Append(title).Append(": ").Append(list.Count).Append("]\n");
        foreach (T article in list)
        {
            text.Append(article.name).Append(" : ").Append(article.ID).Append("\n");
        }
    }
}
