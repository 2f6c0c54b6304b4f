/*
 * Helpers for the monthly ladder (ranking) screen and its lookup tables. The month helpers read
 * the server clock through TimeCheckHelp.GetCurServerDateTime and treat 05:00 on day 1 as the
 * monthly refresh point. The table helpers walk DataInstance dictionaries: one finds the tier
 * matching the player's LadderData.Score, and one maps a server IP to its name.
 */
using System.Collections.Generic;
using System;
using Games.LogicObj;

namespace Shark
{
    public class LadderUtils
    {
        /// <summary>
        /// 获取排行榜下次刷新时间
        /// </summary>
        public static int NextMonth()
        {
            // Returns a month number. On day 1 before 05:00 this is the previous month, e.g. 03:00
            // on day 1 of month 6 gives 5; at any other time it is the current month.
            int nNextTimeMonth = 0;
            DateTime nowTime = TimeCheckHelp.GetCurServerDateTime();
            if (nowTime.Day == 1)
            {
                if (nowTime.Hour < 5)
                {
                    nNextTimeMonth = nowTime.Month - 1;
                }
                else
                {
                    nNextTimeMonth = nowTime.Month;
                }
            }
            else
            {
                nNextTimeMonth = nowTime.Month;
            }
            return nNextTimeMonth;
        }
        /// <summary>
        /// 取得按照规则排行版应刷新的时间
        /// </summary>
        public static string GetRefreshTime()
        {
            DateTime nowTime = TimeCheckHelp.GetCurServerDateTime();
            string nextTime = string.Empty;
            // Before 05:00 on day 1 the monthly refresh has not happened yet, so the current month
            // is shown. Otherwise the month after it is shown, and GetMonth wraps 13 to "01".
            if (nowTime.Day == 1)
            {
                if (nowTime.Hour < 5)
                {
                    nextTime = GetMonth(false, nowTime.Month);
                }
                else
                {
                    nextTime = GetMonth(true, nowTime.Month + 1);
                }
            }
            else
            {
                nextTime = GetMonth(true, nowTime.Month + 1);
            }
            // The two-digit month is passed as the only format argument to a client dictionary
            // string.
            return StrDictionary.GetClientDictionaryString("#{1662287}", new object[] { nextTime });
        }
        /// <summary>
        /// 取得下个月是几月
        /// </summary>
        private static string GetMonth(bool bIsNext, int nMonth)
        {
            // Pads the month to two digits, e.g. 9 gives "09" and 12 gives "12". When bIsNext is
            // true, 13 is also turned into "01" so December rolls over to January.
            string month = string.Empty;
            if (bIsNext == false)
            {
                if (nMonth > 9)
                {
                    month = nMonth.ToString();
                }
                else
                {
                    month = "0" + nMonth;
                }
            }
            else
            {
                if (nMonth > 9)
                {
                    if (nMonth == 13)
                    {
                        month = "01";
                    }
                    else
                    {
                        month = nMonth.ToString();
                    }
                }
                else
                {
                    month = "0" + nMonth;
                }
            }
            return month;
        }


        /// <summary>
        /// 按照积分获得对象表格
        /// </summary>
        public static Tab_Ladder GetLadderTab()
        {
            // Walks the entries in dictionary enumeration order and keeps the last one whose JiFen
            // does not exceed the player's score, stopping at the first larger one. With
            // thresholds 0, 100 and 300 and a score of 150, this returns the 100 entry. The result
            // is the highest tier reached only if entries enumerate in ascending JiFen. If even
            // the first entry is above the score, that first entry is returned. An empty table
            // gives null.
            Tab_Ladder ladderTab = null;
            Dictionary<int, Tab_Ladder>.Enumerator enumerator = DataInstance<Tab_Ladder>.Instance.GetData().GetEnumerator();
            while (enumerator.MoveNext())
            {
                // Seeds the result with the first entry, so a score below every threshold still
                // yields a tier.
                if (ladderTab == null)
                {
                    ladderTab = enumerator.Current.Value;
                }
                if (enumerator.Current.Value.JiFen > GameManager.gameManager.PlayerDataPool.LadderData.Score)
                {
                    break;
                }
                else
                {
                    ladderTab = enumerator.Current.Value;
                }
            }
            enumerator.Dispose();
            return ladderTab;
        }
        /// <summary>
        /// 根据ip获得服务器信息
        /// </summary>
        public static string GetServerName(string ServerIp)
        {
            // Returns the ServerName of the first entry whose Ip equals ServerIp by exact string
            // comparison. If no entry matches, it returns an empty string.
            Dictionary<int, Tab_ServerList>.Enumerator enumerator = DataInstance<Tab_ServerList>.Instance.GetData().GetEnumerator();
            while (enumerator.MoveNext())
            {
                Tab_ServerList currentinfo = enumerator.Current.Value;
                if (currentinfo.Ip.Equals(ServerIp))
                {
                    return currentinfo.ServerName;
                }
                else
                {
                    continue;
                }
            }
            enumerator.Dispose();
            return string.Empty;
        }
    }
}
