/// <summary>
/// Constants shared across the game: the key under which Data stores its persistent state, ID
/// strings for Flurry, Twitter and iTunes, and a 0.7 match goal threshold.
/// </summary>
public class DefaultData
{
    public const string PERSISTENT_DATA_PLAYERPREFS_KEY = "GameData";

    public const string FLURRY_IOS_ID = "YOUR_FLURRY_IOS_ID";
    public const string FLURRY_ANDROID_ID = "YOUR_FLURRY_ANDROID_ID";

    public const string TWITTER_CONSUMER_KEY = "YOUR_TWITTER_CONSUMER_KEY";
    public const string TWITTER_CONSUMER_SECRET = "YOUR_TWITTER_CONSUMER_SECRET";
    public const float MIN_SUCCESSFUL_MATCH_GOALS = 0.7f;

    public const string ITUNES_APP_ID = "YOUR_ITUNES_APP_ID";
}
