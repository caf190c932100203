using System.Collections.Generic;

/// <summary>
/// The saved progress Data keeps: per level, how often it was tried, won and lost (index is the match).
/// </summary>
public class PersistentData
{
    public List<int> _LevelAttempts = new List<int>();
    public List<int> _LevelSuccessAttempts = new List<int>();
    public List<int> _LevelFailedAttempts = new List<int>();

    /// <summary>The attempts recorded for the match at the index (0 when none).</summary>
    public int GetAttempts(int inMatchIndex)
    {
        return inMatchIndex >= 0 && inMatchIndex < _LevelAttempts.Count ? _LevelAttempts[inMatchIndex] : 0;
    }

    /// <summary>The tutorials the player has finished, by name.</summary>
    public List<string> _CompletedTutorials = new List<string>();

    public void MarkTutorialComplete(string inName)
    {
        if (!_CompletedTutorials.Contains(inName))
        {
            _CompletedTutorials.Add(inName);
        }
    }
}
