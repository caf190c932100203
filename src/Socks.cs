/// <summary>
/// A pair of socks of the locker room's article catalogue.
/// </summary>
[System.Serializable]
public class Socks : AbstractArticle
{
}
