/*
 * Plain data classes for XmlSerializer: MoreGamesData maps the MoreGames root element and holds
 * per-platform MoreGamesItem settings, each listing its game entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class MoreGames
{
    public string Name;
    public string AssetURL;
    public string IconPath;
    public string BundleIdentifier;
    public string StoreLink;
    public string Description;
    public bool ShowGame;
}

[System.Serializable]
public class MoreGamesItem
{
    public SelneRa.PlatformUtilities.Platform Platform;

    /// <summary>
    /// Each game is read from a repeated Games element directly inside the item, with no element
    /// wrapping the list.
    /// </summary>
    [XmlElement("Games")]
    public List<MoreGames> MoreGames;
        
    public int LaunchSessionsToShowMoreGames;
    public int ShowMoreGamesAfterSession;
    public bool ShowIconOnMap;
    public bool ShowOnLaunch;
    public bool ShowFullScreen;
    
}

[System.Serializable]
[XmlRoot(ElementName = "MoreGames", Namespace ="")]
public class MoreGamesData
{
    public List<MoreGamesItem> info;
}
