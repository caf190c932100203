/// <summary>
/// The team's jersey colour: read from the player's saved data when the scene starts, set by the colour tiles and
/// saved on request.
/// </summary>
public class JerseyManager : Singleton<JerseyManager>
{
    private const string mSaveKey = "JerseyColor";

    public CustomJerseyColor jerseyColor;

    void Awake()
    {
        RegisterSingleton(this);
        jerseyColor = (CustomJerseyColor)UserData.GetInt(mSaveKey, (int)CustomJerseyColor.BLACK);
    }

    public static void SetJerseyColor(CustomJerseyColor inColor)
    {
        Instance.jerseyColor = inColor;
    }

    public void SaveToDatabase()
    {
        UserData.AddData(mSaveKey, (int)jerseyColor);
        UserData.Save();
    }
}
