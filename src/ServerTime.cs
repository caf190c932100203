using System;

/// <summary>
/// The time the game's rules go by (days, events, check-ins), in UTC.
/// </summary>
public static class ServerTime
{
    public static DateTime pCurrentTime
    {
        get
        {
            return DateTime.UtcNow;
        }
    }

    /// <summary>The player's record on the server.</summary>
    public static GuestPlayerData pGuestData = new GuestPlayerData();
}
