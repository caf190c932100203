/// <summary>
/// The map screens' setting: whether pressing a match on a map opens the pre-level panel before the match.
/// </summary>
public static class CareerMapPanel
{
    public static bool pShowPreLevelUI = true;
}
