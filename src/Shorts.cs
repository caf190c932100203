/// <summary>
/// A pair of shorts of the locker room's article catalogue.
/// </summary>
[System.Serializable]
public class Shorts : AbstractArticle
{
}
