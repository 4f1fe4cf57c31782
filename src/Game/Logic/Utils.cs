using System;

namespace Game.Logic
{
    /// <summary>
    /// Clock helpers: the current time since the Unix epoch in seconds, milliseconds or
    /// microseconds.
    /// </summary>
    public static class Utils
    {
        public static long GetTimeInSecond()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        public static long GetTimeInMillisecond()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        public static long GetTimeInMicrosecond()
        {
            return (DateTime.UtcNow.Ticks - DateTime.UnixEpoch.Ticks) / 10;
        }
    }
}
