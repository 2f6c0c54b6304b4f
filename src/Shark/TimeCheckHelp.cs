/*
 * Turns the server clock into packed integer stamps and checks whether now falls at, after, before
 * or inside configured times. Most methods build a DateTime from ServerTimeHelper.CurServerTime;
 * IsTrigger_LimitActivity and SetTimeLongToDateTime take their times as arguments instead. The
 * encodings are yyMMdd day stamps, yy-plus-week-of-year stamps, dHHmm weekly times (Monday 1 to
 * Sunday 7), MMddHHmm fixed times and HHmm daily times. Callers store a stamp from
 * CheckRefreshTime and compare it with a later one to detect that a period has rolled over. Only
 * IsTrigger_BeginTime and IsTrigger_EndTime are instance methods reached through the lazily
 * created Instance.
 */
using System;

namespace Shark
{
    /// <summary>
    /// 调用时需要先设置服务器时间
    /// </summary>
    public class TimeCheckHelp
    {
        private static TimeCheckHelp m_Instance;

        public static TimeCheckHelp Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new TimeCheckHelp();
                }

                return m_Instance;
            }
        }

        /// <summary>
        /// 判断是否为刷新时间
        /// </summary>
        public static int CheckRefreshTime(int nLastRefreshTime, ERefreshType eType = ERefreshType.ERT_DAY)
        {
            // CurServerTime is multiplied into ticks, so it is read as milliseconds counted from
            // DateTime.MinValue, not from the Unix epoch.
            DateTime dtServerTime = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
            switch (eType)
            {
                case ERefreshType.ERT_DAY:
                    {
                        //记录时间年月日月日 2012122401
                        int nThisRefreshTime = dtServerTime.Year % 100 * 10000
                            + dtServerTime.Month * 100 + dtServerTime.Day;
                        // Whatever nLastRefreshTime was passed in, it ends up equal to the new
                        // stamp. The returned value is therefore always the current period's
                        // stamp, and the caller detects a refresh by comparing it with what it
                        // stored.
                        if (nThisRefreshTime != nLastRefreshTime)
                        {
                            nLastRefreshTime = nThisRefreshTime;
                        }
                    }
                    break;
                // Week stamp is yy*100 + week of year, e.g. week 2 of 2013 gives 1302. The week
                // number is counted with Sunday as the first day of week, independent of device
                // culture.
                case ERefreshType.ERT_WEEK:
                    {
                        //记录时间年月日周 2013010201
                        int nThisRefreshTime = dtServerTime.Year % 100 * 100
                        + (System.Globalization.CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(dtServerTime,
                        System.Globalization.CalendarWeekRule.FirstDay,
                        DayOfWeek.Sunday));
                        if (nThisRefreshTime != nLastRefreshTime)
                        {
                            nLastRefreshTime = nThisRefreshTime;
                        }
                        // On Sunday the week number is lowered by one, so Sunday shares a stamp
                        // with the preceding Monday to Saturday and each period runs Monday
                        // through Sunday.
                        if (dtServerTime.DayOfWeek == DayOfWeek.Sunday)
                            nLastRefreshTime--;
                    }
                    break;
                case ERefreshType.ERT_TIEM_WEEK://周一到周日5：00
                    {
                        // Shifting back five hours moves the weekly boundary to Monday 05:00. For
                        // example, Monday 03:00 becomes Sunday 22:00, which then gets the previous
                        // week's stamp through the Sunday decrement.
                        DateTime dtServerTime2 = dtServerTime.AddHours(-5);
                        //记录时间年月日周 2013010201
                        int nThisRefreshTime = dtServerTime2.Year % 100 * 100
                        + (System.Globalization.CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(dtServerTime2,
                        System.Globalization.CalendarWeekRule.FirstDay,
                        DayOfWeek.Sunday));
                        if (nThisRefreshTime != nLastRefreshTime)
                        {
                            nLastRefreshTime = nThisRefreshTime;
                        }
                        if (dtServerTime2.DayOfWeek == DayOfWeek.Sunday)
                            nLastRefreshTime--;
                    }
                    break;
                case ERefreshType.ERT_SCHEDULE:
                    {
                        //记录时间年月日月日 2012122401
                        int nThisRefreshTime = dtServerTime.Year % 100 * 10000
                            + dtServerTime.Month * 100 + dtServerTime.Day;
                        // The stamp names the next slot, either yyMMdd*100+12 or yyMMdd*100+18.
                        // Before 12:00 it is today's 12 slot; from 12:00 to 17:59 it is today's 18
                        // slot; from 18:00 on it is tomorrow's 12 slot. The largest value,
                        // 99123118, still fits in an int.
                        if (dtServerTime.Hour >= 18)//12
                        {
                            DateTime dtServerTime2 = dtServerTime.AddDays(1);
                            nThisRefreshTime = dtServerTime2.Year % 100 * 10000
                            + dtServerTime2.Month * 100 + dtServerTime2.Day;
                            nThisRefreshTime = nThisRefreshTime * 100 + 12;
                        }
                        else if (dtServerTime.Hour >= 12)//18
                        {
                            nThisRefreshTime = nThisRefreshTime * 100 + 18;
                        }
                        else
                        {
                            nThisRefreshTime = nThisRefreshTime * 100 + 12;
                        }
                        if (nLastRefreshTime != nThisRefreshTime)
                        {
                            nLastRefreshTime = nThisRefreshTime;
                        }
                    }
                    break;
                case ERefreshType.ERT_TIME://5点刷新
                    {
                        // The five-hour shift makes the day change at 05:00, so 04:59 still yields
                        // the previous day's yyMMdd stamp.
                        DateTime dtServerTime2 = dtServerTime.AddHours(-5);
                        //记录时间年月日月日 2012122401
                        int nThisRefreshTime = dtServerTime2.Year % 100 * 10000
                            + dtServerTime2.Month * 100 + dtServerTime2.Day;
                        if (nThisRefreshTime != nLastRefreshTime)
                        {
                            nLastRefreshTime = nThisRefreshTime;
                        }
                    }
                    break;
            }
            return nLastRefreshTime;
        }

        /// <summary>
        /// 转换成int格式
        /// </summary>
        public static int GetDaliyNowTime()
        {
            DateTime dateTime = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
            // Unlike CheckRefreshTime's stamps, this keeps the full four-digit year, giving
            // yyyyMMdd.
            return dateTime.Year * 10000 + dateTime.Month * 100 + dateTime.Day;
        }

        /// <summary>
        /// 判断开始时间
        /// </summary>
        public bool IsTrigger_BeginTime(ETimeType eType, int nBeginTime)
        {
            bool bTrigger = false;

            DateTime dtNow = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
            switch (eType)
            {
                case ETimeType.EEveryDay:
                case ETimeType.ETxtTips:
                    // Compares HHmm, e.g. 20:30 gives 2030. The start time is inclusive.
                    if ((dtNow.Hour * 100 + dtNow.Minute) >= nBeginTime)
                    {
                        bTrigger = true;
                    }
                    break;

                case ETimeType.EEveryWeek:
                    // Weekly times are dHHmm with Sunday mapped to 7, so Wednesday 20:30 gives
                    // 32030 and Sunday sorts after Saturday.
                    if (((dtNow.DayOfWeek == DayOfWeek.Sunday) ? 7 : (int)dtNow.DayOfWeek) * 10000 + dtNow.Hour * 100 + dtNow.Minute >= nBeginTime)
                    {
                        bTrigger = true;
                    }
                    break;

                case ETimeType.EFixedTime:
                    // Fixed times are MMddHHmm. The largest possible value, 12312359, fits in an
                    // int. The year is not part of the comparison.
                    if ((dtNow.Month * 1000000 + dtNow.Day * 10000 + dtNow.Hour * 100 + dtNow.Minute) >= nBeginTime)
                    {
                        bTrigger = true;
                    }
                    break;

                case ETimeType.EDayOfWeek:
                    // Only the day digit of nBeginTime is compared, and against the raw DayOfWeek
                    // value where Sunday is 0, not 7. The hour and minute are ignored. Any other
                    // type returns false.
                    if ((int)dtNow.DayOfWeek == (nBeginTime / 10000))
                    {
                        bTrigger = true;
                    }
                    break;
                default: break;
            }

            return bTrigger;
        }

        /// <summary>
        /// 判断结束时间
        /// </summary>
        public bool IsTrigger_EndTime(ETimeType eType, int nEndTime)
        {
            bool bTrigger = false;

            DateTime dtNow = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
            switch (eType)
            {
                case ETimeType.EEveryDay:
                case ETimeType.ETxtTips:
                    // The daily end is inclusive, while the weekly and fixed ends below are
                    // exclusive. Types without a case, including EDayOfWeek, return false.
                    if ((dtNow.Hour * 100 + dtNow.Minute) <= nEndTime)
                    {
                        bTrigger = true;
                    }
                    break;

                case ETimeType.EEveryWeek:
                    if (((dtNow.DayOfWeek == DayOfWeek.Sunday) ? 7 : (int)dtNow.DayOfWeek) * 10000 + dtNow.Hour * 100 + dtNow.Minute < nEndTime)
                    {
                        bTrigger = true;
                    }
                    break;

                case ETimeType.EFixedTime:
                    if ((dtNow.Month * 1000000 + dtNow.Day * 10000 + dtNow.Hour * 100 + dtNow.Minute) < nEndTime)
                    {
                        bTrigger = true;
                    }
                    break;
            }

            return bTrigger;
        }
        

        /// <summary>
        /// 判断当前是否在开启时间内
        /// </summary>
        public static bool IsInOpenTime(ETriggerType eType, int nStartTime, int nEndTime)
        {
            bool bTrigger = false;

            DateTime dtNow = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
            switch (eType)
            {
                case ETriggerType.ETD_Daily:
                    {
                        int nNowTime = dtNow.Hour * 100 + dtNow.Minute;
                        // The daily window includes both ends. A window whose start is after its
                        // end, such as one crossing midnight, never matches.
                        if ((nNowTime >= nStartTime) &&
                            (nNowTime <= nEndTime))
                        {
                            bTrigger = true;
                        }
                    }
                    break;
                case ETriggerType.ETD_Weekly:
                    {
                        int nNowTime = (dtNow.DayOfWeek == DayOfWeek.Sunday) ? 7 : (int)dtNow.DayOfWeek;
                        nNowTime = nNowTime * 10000 + dtNow.Hour * 100 + dtNow.Minute;
                        // The weekly and fixed windows are half-open: the start counts and the end
                        // does not.
                        if ((nNowTime >= nStartTime) &&
                            (nNowTime < nEndTime))
                        {
                            bTrigger = true;
                        }
                    }
                    break;
                case ETriggerType.ETD_FixedTime:
                    {
                        int nNowTime = dtNow.Month * 1000000 + dtNow.Day * 10000 + dtNow.Hour * 100 + dtNow.Minute;
                        if ((nNowTime >= nStartTime) &&
                            (nNowTime < nEndTime))
                        {
                            bTrigger = true;
                        }
                    }
                    break;
                // Any trigger type without a case is treated as always open.
                default: bTrigger = true; break;
            }

            return bTrigger;
        }

        /// <summary>
        /// 判断当然是否是触发时间
        /// </summary>
        public static bool IsTrigger(ETriggerType eType, int nTriggerTime)
        {
            bool bTrigger = false;

            DateTime dtNow = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
            if (eType == ETriggerType.ETD_Daily)
            {
                int nNowTime = dtNow.Hour * 100 + dtNow.Minute;
                // Exact HHmm equality, so this is true for the whole of that one minute. A check
                // that does not run during that minute misses the trigger. Types other than
                // ETD_Daily always give false.
                if (nNowTime == nTriggerTime)
                {
                    bTrigger = true;
                }
            }

            return bTrigger;
        }

        /// <summary>
        /// 获取服务器当前DateTime
        /// </summary>
        public static DateTime GetCurServerDateTime()
        {
            DateTime dtNow = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
            return dtNow;
        }

        /// <summary>
        /// 限时活动是否开启
        /// </summary>
        public static bool IsTrigger_LimitActivity(int nNowTime, int nTriggerTime)
        {
            if (nNowTime == nTriggerTime)
            {
                return true;
            }

            return false;
        }
        public static DateTime SetTimeLongToDateTime(long nTime)
        {
            // Splits the digits as yyyyMMddHHmm, with seconds and milliseconds set to 0. A part
            // outside DateTime's valid range, such as month 13, makes the constructor throw
            // ArgumentOutOfRangeException.
            DateTime m_StartOpenTime = new DateTime((int)(nTime / 100000000), (int)((nTime / 1000000) % 100), (int)((nTime / 10000) % 100), (int)((nTime / 100) % 100), (int)(nTime % 100), 0, 0);
            return m_StartOpenTime;
        }
    }
}
