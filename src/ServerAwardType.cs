/// <summary>
/// String constants naming server award kinds and account actions: coins, cash, hearts, level,
/// bags, tickets, plus kick, ban and unban.
/// </summary>
public class ServerAwardType {

    public const string Coins = "Coins";
    public const string Cash = "Cash";
    public const string Heart = "Heart";
    public const string UnlimitedHeart = "Unlimited Hearts";
    public const string Level = "Level";
    public const string Kick = "Kick";
    public const string Ban = "Ban";
    public const string Unban = "Unban";
    public const string Bag = "Bag";
    public const string Ticket = "Ticket";
}
