// Stand-in for the Google Play Games plugin's Java binding type GoogleApiClient (the client connected to Google Play services): the type only, as the game's
// interfaces name it; nothing here reaches Google Play.
namespace Com.Google.Android.Gms.Common.Api
{
    public class GoogleApiClient
    {
    }
}
