/// <summary>
/// Base of the locker room's articles: the name the menus show and the ID the player's owned items are kept under.
/// </summary>
[System.Serializable]
public abstract class AbstractArticle
{
    public string name;
    public string ID;
}
