// Stand-in for PUN classic's RoomInfo: a room as the lobby lists it.
public class RoomInfo
{
    protected byte mMaxPlayers;
    protected bool mIsOpen = true;
    protected bool mIsVisible = true;

    public RoomInfo(string name, ExitGames.Client.Photon.Hashtable properties)
    {
        Name = name;
        CustomProperties = properties ?? new ExitGames.Client.Photon.Hashtable();
    }

    public string Name { get; private set; }
    public ExitGames.Client.Photon.Hashtable CustomProperties { get; private set; }
    public virtual int PlayerCount { get; protected set; }

    /// <summary>
    /// This is settable here and changes only this object. PUN classic's RoomInfo has no setter;
    /// only Room sends such a change to the server.
    /// </summary>
    public bool IsOpen
    {
        get { return mIsOpen; }
        set { mIsOpen = value; }
    }

    public bool IsVisible
    {
        get { return mIsVisible; }
        set { mIsVisible = value; }
    }

    public byte MaxPlayers
    {
        get { return mMaxPlayers; }
        set { mMaxPlayers = value; }
    }

    public override string ToString()
    {
        return "Room: '" + Name + "' " + (IsVisible ? "visible" : "hidden") + "," + (IsOpen ? "open" : "closed") + " " + PlayerCount + "/" + MaxPlayers + " players.";
    }

    public string ToStringFull()
    {
        return ToString() + "\ncustomProps: " + CustomProperties.ToStringFull();
    }
}
