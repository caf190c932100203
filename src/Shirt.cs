/// <summary>
/// A shirt of the locker room's article catalogue.
/// </summary>
[System.Serializable]
public class Shirt : AbstractArticle
{
}
