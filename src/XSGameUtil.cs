using System;

/// <summary>Game helpers.</summary>
public class XSGameUtil
{
    /// <summary>Now, in unix seconds.</summary>
    public static int sGetNowTimestamp()
    {
        return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }
}
