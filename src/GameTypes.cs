/// <summary>
/// Declares shared game enums for reward items, kicks, match results, bots, obstacles, player
/// animation states, camera phases, skins, stages and tournaments, plus a small Trivia text record
/// and a web-service event callback. The types carry no behavior, and several of them use gaps or
/// sentinel values in their integer numbering.
/// </summary>
[System.Serializable]
public enum ItemListType
{
	NONE = 0,
	SOFT_CURRENCY = 1,
	TICKETS = 2,
	EQUIPMENT = 3,
	VIDEO = 4,
	TIME = 5,
	HARD_CURRENCY = 6,
	SCORE = 7,
	ENERGY = 8,
	BALL = 9,
}

public enum KickType
{
	FreeKick = 0,
	Volley = 1,
	Header = 2,
	BicycleKick = 3,
	ScissorKick = 4,
	HighVolley = 5,
	LowVolley = 6,
}

public enum MatchBall
{
	Completion = 0,
	Perfection = 1,
	Score = 2,
	/// <summary>
	/// A count sentinel equal to the three real members before it (0 to 2), so it can size arrays
	/// indexed by MatchBall.
	/// </summary>
	NumMatchBalls = 3,
}

public enum MatchChangeType
{
	Goal = 0,
	Miss = 1,
	Mulligan = 2,
	Empty = 3,
}

[System.Serializable]
public enum Mode
{
	STOP = 0,
	FORWARD_ONESHOT = 1,
	FORWARD_INFINITE = 2,
	REVERSE_ONESHOT = 3,
	REVERSE_INFINITE = 4,
	PINGPONG = 5,
}

public enum MultiplayerBotDifficulty
{
	InititalRounds = 0,
	SemiPro = 1,
	Pro = 2,
	Expert = 3,
	Legend = 4,
	Godlike = 5,
}

public enum MultiplayerBotEmojiLoc
{
	CutScene = 0,
	PostMatchBotWon = 1,
	PostMatchBotLost = 2,
}

public enum MultiplayerMatchResult
{
	Won = 0,
	Lost = 1,
	Tie = 2,
}

public enum ObstacleType
{
	StationaryDefender = 0,
	StrafingDefender = 1,
	WallDefender = 2,
	AlertDefender = 3,
	Boat = 4,
	CliffObstacles = 5,
	TrainingDummy = 6,
}

public enum PicSource
{
	None = 0,
	FriendManager = 1,
	ResourceManager = 2,
	AvPhotoManager = 3,
}

public enum PlayerState
{
	Idle = 0,
	Run = 1,
	Bicycle_Kick = 2,
	Volley = 3,
	Header = 4,
	Low_Volley = 5,
	High_Volley = 6,
	Scissor_Kick = 7,
}

public enum PositionMode
{
	SinglePlayer = 0,
	LockerRoom = 1,
	Home = 2,
	PostMatch = 3,
	FailMatch = 4,
	PostChallenge = 5,
	FailChallenge = 6,
	ChallengeAcceptedFromLeft = 7,
	ChallengeAcceptedFromRight = 8,
	FTUE = 9,
	MainMenu = 10,
}

public enum PowerupType
{
	/// <summary>
	/// Undefined is -1, so the nine real powerups occupy 0 through 8 and default(PowerupType) is
	/// FireBall.
	/// </summary>
	Undefined = -1,
	FireBall = 0,
	MagnetBall = 1,
	GoldenBall = 2,
	FreezeBall = 3,
	MultiBall = 4,
	Retake = 5,
	BonusShot = 6,
	ComboBooster = 7,
	IceCube = 8,
}

public enum Quest_Type
{
	NONE = 0,
	SHOOT = 1,
	TIMER = 2,
}

public enum ReactDirection
{
	NONE = 0,
	UP = 1,
	LEFT = 2,
	RIGHT = 3,
}

public enum ShotCameraPhase
{
	Approach = 0,
	BulletTime = 1,
	Shot = 2,
}

public enum SkinType
{
	LightSkin = 0,
	MediumSkin = 1,
	DarkSkin = 2,
	DarkerSkin = 3,
	BlueAlienSkin = 4,
	ZombieSkin = 5,
	GreenAlienSkin = 6,
	RedAlienSkin = 7,
	PinkAlienSkin = 8,
}

public enum SplinePathCloneBuilderMode
{
	CloneIndividual = 0,
	CloneGroup = 1,
}

/// <summary>
/// The values jump from 7 to 20, 21, 25, 100 and 101, and FTUE is -1, so a Stage cast to int is not
/// a dense array index.
/// </summary>
public enum Stage
{
	FTUE = -1,
	TUILLA = 0,
	GIJON = 1,
	ZARAGOZA = 2,
	VALENCIA = 3,
	SOUTH_AFRICA = 4,
	BARCELONA = 5,
	MADRID = 6,
	NEW_YORK = 7,
	JAPAN = 20,
	SnowCliff = 21,
	EURO = 25,
	Career = 100,
	Event = 101,
}

public enum TournamentFilterType
{
	None = 0,
	World = 1,
	Country = 2,
	Friends = 3,
}

/// <summary>
/// The numbers rise as the stage gets further from the Final, which is 1.
/// </summary>
public enum TournamentStages
{
	None = 0,
	Final = 1,
	SemiFinal = 2,
	QuarterFinal = 3,
	PreQuarter = 4,
}

/// <summary>
/// A value type, so a default Trivia has both strings null.
/// </summary>
public struct Trivia
{
	public string type;
	public string text;
}

public enum UserTypes
{
	none = 0,
	user = 1,
	facebook = 2,
}

/// <summary>
/// The event argument uses the SelneRa.WebServiceEvent values NONE, PROGRESS, COMPLETE and ERROR.
/// </summary>
public delegate void WebServiceEventHandler(SelneRa.WebServiceEvent inEvent, string inData, object inUserData);
