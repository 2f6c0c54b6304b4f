using System;
using Shark;

/// <summary>
/// Times in milliseconds counted as DateTime ticks / 10000, so that callers build a DateTime with
/// CurServerTime * TimeSpan.TicksPerMillisecond. The server's clock comes from NetworkSystem, which
/// sets its offset from the local clock on every pong.
/// </summary>
public static class ServerTimeHelper
{
    public static long CurServerTime
    {
        get { return (long)NetworkSystem.Instance.GetServerTime(); }
    }

    public static long CurLocalTime
    {
        get { return DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond; }
    }

    /// <summary>
    /// The round trip of a ping that went out at nSendPingTime (local milliseconds).
    /// </summary>
    public static int GetPingTime(long nSendPingTime)
    {
        return (int)(CurLocalTime - nSendPingTime);
    }

    /// <summary>
    /// Seconds from 1970-01-01 (local time) to the given time, as the channel SDK takes it.
    /// </summary>
    public static int ConvertDateTimeInt(DateTime time)
    {
        DateTime startTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
        return (int)(time - startTime).TotalSeconds;
    }
}
