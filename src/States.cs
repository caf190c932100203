/*
 * Holds string constants used as state names; because they are const, each value is compiled into
 * the code that references it.
 */
using ExitGames.Client.Photon;
using UnityEngine;

public class States
{
	/// <summary>
	/// Values mix spaced text such as Post Match Fail with joined text such as OneVsOne, so no
	/// single rule turns an identifier into its value.
	/// </summary>
	public const string SinglePlayer="Single Player";
    public const string Home="Home";
    public const string StageSelect="Stage Select";
    public const string MatchSelect="Match Select";
    public const string Blitz="Blitz";
    public const string PostMatch="Post Match";
    public const string PostMatchFail="Post Match Fail";
    public const string LockerRoom="Locker Room";
    public const string Leaderboard="Leaderboard";
    public const string BlitzPreMatch="Blitz Pre Match";
    public const string QuestInfo="Quest Info";
    public const string CareerMap="Career Map";
    public const string Achievements="Achievements";
    public const string Multiplayer="Multiplayer";
    public const string OneVsOne="OneVsOne";
    public const string KOTournament="KOTournament";
    public const string MainMenu="MainMenu";
    public const string ChallengeFriends="ChallengeFriends";
}
