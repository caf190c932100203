// Stand-in for the Google Play Games plugin's Java binding type Stats_LoadPlayerStatsResultObject (the result of loading the player's statistics): the type only, as the game's
// interfaces name it; nothing here reaches Google Play.
namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
