// Stand-in for the Google Play Games plugin's Java binding type PendingResult<R> (a result still on its way): the type only, as the game's
// interfaces name it; nothing here reaches Google Play.
namespace Com.Google.Android.Gms.Common.Api
{
    public class PendingResult<R>
    {
    }
}
