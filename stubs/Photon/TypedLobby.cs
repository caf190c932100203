// Stand-in for PUN classic's TypedLobby: a lobby's name and type.
public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby(string.Empty, LobbyType.Default);

    public string Name;
    public LobbyType Type;

    public TypedLobby(string name, LobbyType type)
    {
        Name = name;
        Type = type;
    }
}
