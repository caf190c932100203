using UnityEngine;

/// <summary>
/// Grouped by the release that added them. If ordinals are stored, inserting or reordering entries
/// changes the meaning of the stored values.
/// </summary>
public enum AchievementType {
	//Play
	
	CarFire,
	WaterJug,			//hit the target board
	GangnamStyle,
	SpectatorBall,		//hit the ball into the crowd
	MultiplePowerups,
	CrotchShot,
	GoalieHeadShot,		//use head
	Strikeout,
	Trickshot,
	HitCamera,
    BlitzThreeTimes,    //use blitz 3 times
    CornerKick,         //make a corner kick
	HitFrozenDefender,
	HitYourself,

	//FTUE
	PerfectFTUE,

    //Practice
    GreatAim,       //score in all possible angles

	//Kits
	FirstEquip,
	UnlockAllVideos,		//watch all the videos
	WaitForBlitz,
	BlitzTopScore,

	//second release
	TicketCollector,
	ScoreHundred,
	ScoreThousand,
	ScoreTenThousand,
	LookingGood,		//dress up the avatar to your liking
	LoginWeek,
	LoginMonth, 		//played the game for 4 weeks in a row
	FireballFrozenDefender,

	//final release
	FavelaFinish,
	JuniorFinish,
	NationalFinish,
	WorldFinish,
	DevNameJersey,
	WorldCupReady,
	ScorePele,
}
