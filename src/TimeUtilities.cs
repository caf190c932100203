using System;

/// <summary>
/// Conversions between dates and Unix epoch seconds, and timer text.
/// </summary>
public static class TimeUtilities
{
    private static readonly DateTime mEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static long GetEpochTime(DateTime inTime)
    {
        return (long)(inTime.ToUniversalTime() - mEpoch).TotalSeconds;
    }

    public static DateTime GetEpoch2DateTime(long inSeconds)
    {
        return mEpoch.AddSeconds(inSeconds);
    }

    /// <summary>
    /// Seconds left as hh:mm:ss.
    /// </summary>
    public static string GetTimerString(long inSeconds)
    {
        TimeSpan time = TimeSpan.FromSeconds(inSeconds);
        return string.Format("{0:00}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
    }
}
