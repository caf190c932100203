// Stand-in for PUN classic's AuthenticationValues: the user id the client connects as.
public class AuthenticationValues
{
    public CustomAuthenticationType AuthType = CustomAuthenticationType.None;
    public string UserId;

    public AuthenticationValues(string userId)
    {
        UserId = userId;
    }
}
