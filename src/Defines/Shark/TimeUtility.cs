namespace Shark
{
    public static class TimeUtility
    {
        /// <summary>
        /// The server's time in milliseconds, as ServerTimeHelper.CurServerTime.
        /// </summary>
        public static long GetServerMilliseconds()
        {
            return ServerTimeHelper.CurServerTime;
        }
    }
}
