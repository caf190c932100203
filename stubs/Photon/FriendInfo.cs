// Stand-in for PUN classic's FriendInfo: a friend's online state and room, as FindFriends reports it.
public class FriendInfo
{
    public string UserId { get; internal set; }
    public bool IsOnline { get; internal set; }
    public string Room { get; internal set; }
}
