using System.Collections.Generic;

/// <summary>
/// The saved progress Data keeps: per level, how often it was tried, won and lost (index is the match).
/// </summary>
public class PersistentData
{
    public List<int> _LevelAttempts = new List<int>();
    public List<int> _LevelSuccessAttempts = new List<int>();
    public List<int> _LevelFailedAttempts = new List<int>();
}
