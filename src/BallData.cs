/// <summary>
/// A ball of the locker room's article catalogue.
/// </summary>
[System.Serializable]
public class BallData : AbstractArticle
{
}
