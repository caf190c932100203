/// <summary>
/// String constants naming award and reward categories: leaderboard, server, league, admin tool and
/// real rewards, plus server messages.
/// </summary>
public class AwardCategory
{
    public const string TournamentAward = "LeaderboardAwards";
    public const string ServerAward = "ServerAwards";
    public const string ServerMessage = "ServerMessage";
    public const string LeagueReward = "LeagueReward";
    public const string AdminToolAward = "AdminToolAward";
    public const string RealReward = "RealReward";
}
