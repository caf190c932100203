/*
 * Defines three data classes with public fields and no methods: a stage with a scenario array, a
 * per-player score card, and six string ids that start empty.
 */
using ExitGames.Client.Photon;
using UnityEngine;



public class RandomMatch
{
    public int _Stage;
    /// <summary>
    /// Starts as an empty array, so loops over it run zero times until it is assigned.
    /// </summary>
    public MatchScenarioData[] _RandomScenarios=new MatchScenarioData[0];
}

public class MultiplayerScoreCard
{
    public UnityEngine.Texture _PlayerIcon;
    public string _Name=string.Empty;
    public int _Score;
    /// <summary>
    /// Stays Lost until something sets it.
    /// </summary>
    public MultiplayerMatchResult _MatchStatus=MultiplayerMatchResult.Lost;
    public int _AttemptedShots;
    public int _GoalsScored;
    public int _MaxComboAchieved;
    public int _Reward;
    public int _Streak;
    public int _CurrentShotScore;
}

public class MultiplayerUserData
{
    public string _SkinId=string.Empty;
    public string _HairId=string.Empty;
    public string _ShirtId=string.Empty;
    public string _ShortsId=string.Empty;
    public string _SocksId=string.Empty;
    public string _ShoesId=string.Empty;
}
