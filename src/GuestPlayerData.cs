/*
 * Maps a guest player's server record to and from JSON under the server's key names. Locale and
 * country start with fixed defaults, and the leaderboard countdown is never serialized.
 */
using JsonFx.Json;

public class GuestPlayerData{
    public string uuid;

    [JsonName("created_at")]
	public int CreatedAt;

    [JsonName("updated_at")]
	public int UpdatedAt;

    [JsonName("data")]
	public string Data;

    [JsonName("ip_addr")]
	public string IpAddress;

    [JsonName("platform")]
	public string Platform; 

    [JsonName("isBuyer")]
	public bool IsBuyer;

    [JsonName("locale")]
	public string Locale = "en-US";

    [JsonName("country")]
	public string Country = "NoCountry";



    /// <summary>Whole seconds of server time left until the daily leaderboards reset (at midnight UTC).</summary>
    [JsonIgnore]
    public long dailyLBReset
    {
        // Casting TotalSeconds to long drops the fraction, so 10.9 seconds left reads as 10.
        get { return (long)(ServerTime.pCurrentTime.Date.AddDays(1) - ServerTime.pCurrentTime).TotalSeconds; }
    }
}
