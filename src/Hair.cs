/// <summary>
/// A hair style of the locker room's article catalogue.
/// </summary>
[System.Serializable]
public class Hair : AbstractArticle
{
}
