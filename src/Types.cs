/*
 * Plain data holders for match results. MatchInfo and LBMatchInfo each fill themselves from a
 * dictionary of already parsed JSON values through FromJson, and only MatchInfo reads a bagAwarded
 * flag. MatchSocialInfo pairs a match id with a profile image URL and a count of friends at that
 * match.
 */
using UnityEngine;

public class MatchInfo
{
    public uint highScore;
    public bool[] matchBalls;
    public int matchID;
    public int stageID;
    public int index;
    public bool bagAwarded;

    public MatchInfo()
    {
    }

    public void FromJson(System.Collections.Generic.Dictionary<string, object> dictionary)
    {
        // The boxed value must be unboxed as int before it becomes uint, because a direct uint
        // cast would throw InvalidCastException. Under default unchecked arithmetic, -1 becomes
        // 4294967295.
        highScore = (uint)(int)dictionary["highScore"];
        // Every key must exist, or the indexer throws KeyNotFoundException. Each value must
        // already have exactly the cast type, so a List<object> here would throw.
        matchBalls = (bool[])dictionary["matchBalls"];
        matchID = (int)dictionary["matchID"];
        stageID = (int)dictionary["stageID"];
        index = (int)dictionary["index"];
        bagAwarded = (bool)dictionary["bagAwarded"];
    }
}

public class LBMatchInfo
{
    public int highScore;
    public bool[] matchBalls;
    public int matchID;
    public int stageID;
    public int index;

    public LBMatchInfo()
    {
    }

    public void FromJson(System.Collections.Generic.Dictionary<string, object> dictionary)
    {
        // Unlike in MatchInfo, the score stays a signed int here.
        highScore = (int)dictionary["highScore"];
        matchBalls = (bool[])dictionary["matchBalls"];
        matchID = (int)dictionary["matchID"];
        stageID = (int)dictionary["stageID"];
        index = (int)dictionary["index"];
    }
}

public struct MatchSocialInfo
{
    public int matchId;
    public string fbProfileImageUrl;
    public int numFriendsStuckHere;

    public MatchSocialInfo(int matchId, string fbProfileImageUrl, int numFriendsStuckHere)
    {
        this.matchId = matchId;
        this.fbProfileImageUrl = fbProfileImageUrl;
        this.numFriendsStuckHere = numFriendsStuckHere;
    }
}
