/// <summary>
/// Pausing the game: PauseCallCount counts the pauses not yet resumed (the game runs while it is 0).
/// </summary>
public static class PauseManager
{
    public static int PauseCallCount;
}
