/// <summary>
/// Declares Photon networking contracts and settings: a per-view serialization callback, a prefab
/// pool hook for instantiating and destroying GameObjects, and enums for joining, lobbies,
/// matchmaking, transform and rigidbody sync, ownership, logging, server choice and gizmos.
/// </summary>
public interface IPunObservable
{
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}

public interface IPunPrefabPool
{
	UnityEngine.GameObject Instantiate(string prefabId, UnityEngine.Vector3 position, UnityEngine.Quaternion rotation);
	void Destroy(UnityEngine.GameObject gameObject);
}

/// <summary>
/// Backed by byte, so any added value must fit in 0 to 255.
/// </summary>
public enum JoinMode : byte
{
	Default = 0,
	CreateIfNotExists = 1,
	JoinOrRejoin = 2,
	RejoinOnly = 3,
}

/// <summary>
/// Internal, so only this assembly can name it, unlike the public JoinMode.
/// </summary>
internal enum JoinType
{
	CreateRoom = 0,
	JoinRoom = 1,
	JoinRandomRoom = 2,
	JoinOrCreateRoom = 3,
}

/// <summary>
/// No member has the value 1, so casting 1 to LobbyType gives an unnamed value.
/// </summary>
public enum LobbyType : byte
{
	Default = 0,
	SqlLobby = 2,
	AsyncRandomLobby = 3,
}

public enum MatchmakingMode : byte
{
	FillRoom = 0,
	SerialMatching = 1,
	RandomMatching = 2,
}

public enum OnSerializeRigidBody
{
	OnlyVelocity = 0,
	OnlyAngularVelocity = 1,
	All = 2,
}

public enum OnSerializeTransform
{
	OnlyPosition = 0,
	OnlyRotation = 1,
	OnlyScale = 2,
	PositionAndRotation = 3,
	All = 4,
}

public enum OwnershipOption
{
	Fixed = 0,
	Takeover = 1,
	Request = 2,
}

public enum PhotonLogLevel
{
	ErrorsOnly = 0,
	Informational = 1,
	Full = 2,
}

/// <summary>
/// GameAndActor is 3, the bitwise OR of Game (1) and Actor (2), so HasFlag(Game) is true for it.
/// </summary>
[System.Flags]
public enum PropertyTypeFlag : byte
{
	None = 0,
	Game = 1,
	Actor = 2,
	GameAndActor = 3,
}

public enum ServerConnection
{
	MasterServer = 0,
	GameServer = 1,
	NameServer = 2,
}

public enum ViewSynchronization
{
	Off = 0,
	ReliableDeltaCompressed = 1,
	Unreliable = 2,
	UnreliableOnChange = 3,
}

namespace ExitGames.Client.GUI
{
	public enum GizmoType
	{
		WireSphere = 0,
		Sphere = 1,
		WireCube = 2,
		Cube = 3,
	}
}
