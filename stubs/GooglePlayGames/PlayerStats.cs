// Stand-in for the Google Play Games plugin's Java binding type PlayerStats (the signed-in player's statistics): the type only, as the game's
// interfaces name it; nothing here reaches Google Play.
namespace Com.Google.Android.Gms.Games.Stats
{
    public class PlayerStats
    {
    }
}
