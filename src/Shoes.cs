/// <summary>
/// A pair of shoes of the locker room's article catalogue.
/// </summary>
[System.Serializable]
public class Shoes : AbstractArticle
{
}
