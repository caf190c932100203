using System.Collections.Generic;
using System.Text;
using SelneRa;

/// <summary>
/// Keeps the last page of leaders read from each leaderboard (WSLeague hands each answer here), for the debug
/// console's dump.
/// </summary>
public static class LeaderboardManager
{
    private static Dictionary<string, List<LBEntry>> mLeaders = new Dictionary<string, List<LBEntry>>();

    public static void SetLeaders(string inLeaderboard, string inData)
    {
        mLeaders[inLeaderboard] = inData == "false" ? new List<LBEntry>() : JSONDeserializer.Get<List<LBEntry>>(inData);
    }

    /// <summary>A line per leaderboard read, then a line per leader: rank, name, score.</summary>
    public static string DumpLevelLeaders()
    {
        StringBuilder text = new StringBuilder();
        foreach (KeyValuePair<string, List<LBEntry>> board in mLeaders)
        {
            text.AppendLine(board.Key + " :");
            foreach (LBEntry entry in board.Value)
            {
                text.AppendLine("  " + entry.rank + ". " + (entry.member_data == null ? entry.member : entry.member_data.name) + " " + entry.score);
            }
        }
        return text.ToString();
    }
}
