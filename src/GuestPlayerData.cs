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


}
