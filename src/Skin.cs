/// <summary>
/// A skin tone of the locker room's article catalogue.
/// </summary>
[System.Serializable]
public class Skin : AbstractArticle
{
}
