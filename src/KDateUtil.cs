using System;

/// <summary>Date helpers (server time zone UTC+8).</summary>
public class KDateUtil
{
    public static int sGetNowHourByTS(int ts)
    {
        return DateTimeOffset.FromUnixTimeSeconds(ts).ToOffset(TimeSpan.FromHours(8)).Hour;
    }
}
