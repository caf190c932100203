/*
 * Serializable client-side shapes for leaderboard data: a list of entries, each holding a player's
 * high score, match and stage IDs, position index, profile fields and a boolean array.
 */
using System.Collections.Generic;

/// <summary>
/// Represents leaderboard value object at client
/// </summary>
[System.Serializable]
public class LeaderboardVO
{
    public List<LeaderboardEntryVO> leaders = new List<LeaderboardEntryVO>();
}

[System.Serializable]
public class LeaderboardEntryVO
{
    public int highScore;
    public bool[] matchBalls;
    public int matchID;
    public int stageID;
    public int index;
    public string facebookId;
    public string firstName;
    public string lastName;
    public string pictureURL;
}
