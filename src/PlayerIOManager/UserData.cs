namespace PlayerIOManager
{
    /// <summary>
    /// The player's data as the player-service code reaches it: the same data and members as the global UserData.
    /// </summary>
    public class UserData : global::UserData
    {
    }
}
