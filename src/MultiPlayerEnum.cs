/// <summary>
/// Type of custom authentication used when calling <see cref="P:ExitGames.Client.Photon.LoadBalancing.LoadBalancingPeer.OpAuthenticate"/>. 
/// Custom authentication lets you verify end-users by some kind of login or token. It sends those values to Photon which will verify them before granting access. 
/// </summary>
public enum CustomAuthenticationType : byte{
	Custom = 0,
    Steam = 1,
    Facebook = 2,
    Oculus = 3,
    PlayStation = 4,
    Xbox = 5,
	/// <summary>
	/// None is 255, kept apart from the provider codes 0–5.
	/// </summary>
	None = byte.MaxValue
}

/// <summary>
/// This setting defines when Photon will encrypt the communication between the clients and the server.
/// </summary>
public enum EncryptionMode 
{
	PayloadEncryption,
	/// <summary>
	/// PayloadEncryption is 0 and DatagramEncryption is fixed at 10.
	/// </summary>
	DatagramEncryption = 10
}

/// <summary>
/// Affects which clients a message gets sent to.
/// </summary>
public enum ReceiverGroup : byte
{
	/// <summary>
	/// Sends to all clients (including the local one).
	/// </summary>
	All,
	/// <summary>
	///Sends to all clients except the local (sender) client.
	/// </summary>
	Others,

	MasterClient,
}

public enum ConnectionState{
	Disconnected,
	Connecting,
	Connected,
	Disconnecting,
	InitializingApplication
}

public static class EncryptionDataParameters
{
	/// <summary>
	/// Parameter keys for the mode and the two secrets.
	/// </summary>
	public const byte Mode = 0;
	public const byte Secret1 = 1, Secret2 = 2;
}

/// <summary>
/// The codes are explicit and unsorted. The numeric value, not the position, identifies each cause.
/// </summary>
public enum DisconnectCause
{
    DisconnectByServerUserLimit = 1042,
    ExceptionOnConnect = 1023,
    DisconnectByServerTimeout = 1041,
    DisconnectByServerLogic = 1043,
    Exception = 1026,
    InvalidAuthentication = 32767,
	MaxCcuReached = 32757,
    InvalidRegion = 32756,
    SecurityExceptionOnConnect = 1022,
	DisconnectByClientTimeout = 1040,
	InternalReceiveException = 1039,
	AuthenticationTicketExpired = 32753,
}

public enum AuthModeOption
{
	Auth,
	AuthOnce,
	AuthOnceWss
}

public enum CloudRegionCode
{
	eu = 0,
	us = 1,
	asia = 2,
	jp = 3,
	au = 5,
	usw = 6,
	sa = 7,
	cae = 8,
	kr = 9,
	@in = 10,
	ru = 11,
	/// <summary>
	/// none is 4 even though it is listed last. au starts at 5, so the region codes skip 4.
	/// </summary>
	none = 4
}

/// <summary>
/// Powers of two, so regions can be combined. For example, eu | us = 3.
/// </summary>
[System.Flags]
public enum CloudRegionFlag
{
	eu = 1,
	us = 2,
	asia = 4,
	jp = 8,
	au = 16,
	usw = 32,
	sa = 64,
	cae = 128,
	kr = 256,
	@in = 512,
	ru = 1024
}

public enum EventCaching : byte
{
	DoNotCache = 0,
	/// <summary>
	/// Obsolete members keep their codes 1–3. The active values are 0 and 4 upward.
	/// </summary>
	[System.Obsolete]
	MergeCache = 1,
	[System.Obsolete]
	ReplaceCache = 2,
	[System.Obsolete]
	RemoveCache = 3,
	AddToRoomCache = 4,
	AddToRoomCacheGlobal = 5,
	RemoveFromRoomCache = 6,
	RemoveFromRoomCacheForActorsLeft = 7,
	/// <summary>
	/// The slice operations start at 10.
	/// </summary>
	SliceIncreaseIndex = 10,
	SliceSetIndex = 11,
	SlicePurgeIndex = 12,
	SlicePurgeUpToIndex = 13
}
