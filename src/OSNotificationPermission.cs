/// <summary>
/// Three notification permission states, with NotDetermined as the default value 0.
/// </summary>
public enum OSNotificationPermission
{
	NotDetermined = 0,
	Authorized = 1,
	Denied = 2,
}
