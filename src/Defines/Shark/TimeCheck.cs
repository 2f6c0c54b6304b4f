namespace Shark
{
    /// <summary>
    /// Time checks by an activity's open-time type (the OpenTimeType column, cast to ETriggerType,
    /// whose values are those of ETimeType), done by TimeCheckHelp: daily times are hhmm, weekly
    /// dhhmm, fixed MMddhhmm.
    /// </summary>
    public static class TimeCheck
    {
        public static bool IsTrigger_BeginTime(ETriggerType eType, int nBeginTime)
        {
            return TimeCheckHelp.Instance.IsTrigger_BeginTime((ETimeType)(int)eType, nBeginTime);
        }

        public static bool IsTrigger_EndTime(ETriggerType eType, int nEndTime)
        {
            return TimeCheckHelp.Instance.IsTrigger_EndTime((ETimeType)(int)eType, nEndTime);
        }

        public static int CheckRefreshTime(int nLastRefreshTime, ERefreshType eType)
        {
            return TimeCheckHelp.CheckRefreshTime(nLastRefreshTime, eType);
        }
    }
}
