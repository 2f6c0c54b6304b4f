/*
 * Keeps the server's pushed settings as plain properties that the rest of the client reads:
 * activity windows as DateTime pairs, world levels, award indexes and activity ids as ints, and
 * two host strings. Most setters copy one value straight into its property. A few derive values
 * instead: they unpack YYMMDD ints into dates, add a day count to a start to get an end, or build
 * a DateTime from raw ticks. The class checks nothing and keeps no other state, so readers get
 * whatever a setter last wrote, and a property never set keeps its type's default.
 */
using System;

/// <summary>
/// The server's configuration (open date, activity windows and ids) as GCServerConfigHandler
/// copies it from the server's message. Times are DateTime values read from the message as ticks.
/// </summary>
public class ServerConfig
{
    /// <summary>
    /// A time never set stays default(DateTime), which equals DateTime.MinValue, so an unset start
    /// and end compare equal and any real current time falls after both.
    /// </summary>
    public DateTime ActivityRechargeStart { get; set; }
    public DateTime ActivityRechargeEnd { get; set; }
    public DateTime ActivityFireWorksStart { get; set; }
    public DateTime ActivityFireWorksEnd { get; set; }
    public DateTime ActivityAllPeopleStart { get; set; }
    public DateTime ActivityAllPeopleEnd { get; set; }
    public DateTime ActivityRankStart { get; set; }
    public DateTime ActivityRankEnd { get; set; }
    public DateTime OneRechargeStartTime { get; set; }
    public DateTime OneRechargeEndTime { get; set; }
    public DateTime OneConsumeStartTime { get; set; }
    public DateTime OneConsumeEndTime { get; set; }
    public DateTime TotalRechargeStartTime { get; set; }
    public DateTime TotalRechargeEndTime { get; set; }
    public DateTime TotalConsumeStartTime { get; set; }
    public DateTime TotalConsumeEndTime { get; set; }
    public DateTime TianXingBaoGeStartTime { get; set; }
    public DateTime TianXingBaoGeEndTime { get; set; }
    public DateTime XianShiQiangGouOpenTime { get; set; }
    public DateTime XianShiQiangGouEndTime { get; set; }
    public DateTime FesCarnivalStartTime { get; set; }
    public DateTime FesCarnivalEndTime { get; set; }
    public DateTime FesRandomShopStartTime { get; set; }
    public DateTime FesRandomShopEndTime { get; set; }
    public DateTime FestivalSignInStart { get; set; }
    public DateTime FestivalSignInEnd { get; set; }
    public DateTime FestivalMonsterStart { get; set; }
    public DateTime FestivalMonsterEnd { get; set; }
    public DateTime FestivalDropStart { get; set; }
    public DateTime FestivalDropEnd { get; set; }
    public DateTime FestivalShopStart { get; set; }
    public DateTime FestivalShopEnd { get; set; }
    public DateTime TreasurePlaceStartTime { get; set; }
    public DateTime TreasurePlaceEndTime { get; set; }
    public DateTime WorldCupBeginTime { get; set; }
    public DateTime WorldCupEndTime { get; set; }
    /// <summary>
    /// The tick-based setters below fill the five world cup times one at a time, so the class does
    /// not relate them to each other or to the begin time.
    /// </summary>
    public DateTime WorldCupPointShopEndTime { get; set; }
    public DateTime WorldCupNotActiveTime { get; set; }
    public DateTime WorldCupRankRewardTime { get; set; }
    public DateTime DailyRechargeStart { get; set; }
    public DateTime DailyRechargeEnd { get; set; }
    public DateTime MergeReChargeStartTime { get; set; }
    public DateTime MergeReChargeEndTime { get; set; }
    public DateTime MergeSignInStartTime { get; set; }
    public DateTime MergeSignInEndTime { get; set; }
    public DateTime MergeExpAddStartTime { get; set; }
    public DateTime MergeExpAddEndTime { get; set; }
    public DateTime ExpAddStartTime { get; set; }
    public DateTime ExpAddEndTime { get; set; }
    public DateTime FesGroupPointStartTime { get; set; }
    public DateTime FesGroupPointEndTime { get; set; }
    public DateTime SnowCarvinalStartTime { get; set; }
    public DateTime SnowCarvinalEndTime { get; set; }
    public DateTime FesInvestStartTime { get; set; }
    public DateTime FesInvestEndTime { get; set; }
    public DateTime SpringFestivalShopStartTime { get; set; }
    public DateTime SpringFestivalShopEndTime { get; set; }
    public DateTime SpringFestivalRedPacketST { get; set; }
    public DateTime SpringFestivalRedPacketET { get; set; }
    public DateTime KaiMenLiShiStartTime { get; set; }
    public DateTime KaiMenLiShiEndTime { get; set; }
    public DateTime LuckyRollStartTime { get; set; }
    public DateTime LuckyRollEndTime { get; set; }
    /// <summary>
    /// SetServerOpenDate sets this from separate year, month and day values rather than from ticks.
    /// </summary>
    public DateTime ServerOpenDate { get; set; }
    /// <summary>
    /// This pair and the YunGou pair are derived together: the start is unpacked from a YYMMDD int
    /// and the end is the start plus a day count.
    /// </summary>
    public DateTime PetExpCriticalStartTime { get; set; }
    public DateTime PetExpCriticalEndTime { get; set; }
    public DateTime YunGouStartTime { get; set; }
    public DateTime YunGouEndTime { get; set; }
    public DateTime SealStart { get; set; }
    public DateTime SealEnd { get; set; }
    /// <summary>
    /// The three-argument start setters write these alongside the start time; until then they read
    /// 0.
    /// </summary>
    public int ActivityRechargeWorldLvl { get; set; }
    public int ActivityRechargeAwardIndex { get; set; }
    public int ActivityFireWorksWorldLvl { get; set; }
    public int ActivityFireWorksAwardIndex { get; set; }
    public int ActivityAllPeopleWorldLvl { get; set; }
    public int ActivityAllPeopleAwardIndex { get; set; }
    public int ActivityRankWorldLvl { get; set; }
    /// <summary>
    /// Guild battle times stay in their packed int form and are never turned into DateTime; under
    /// the packing in the comment on SetGuildBattleTime, 31930 reads as day 3 at 19:30.
    /// </summary>
    public int GuildBattleReadyTime { get; set; }
    public int GuildBattleOneRoundTime { get; set; }
    public int GuildBattleEndTwoRoundTime { get; set; }
    public int GuildBattleNotBeginTime { get; set; }
    /// <summary>
    /// Holds the raw flag from SetCDKState; values other than 0 and 1 are stored unchanged.
    /// </summary>
    public int ISCanShowCDk { get; set; }
    public int TreasurePlaceNumOfIndex { get; set; }
    public int TreasurePlaceWorldLvl { get; set; }
    public int ActivityIdBoss { get; set; }
    public int ActivityIdDrop { get; set; }
    public int ActivityIdExchange { get; set; }
    public int ActivityIdSign { get; set; }
    public int ActivityIdRecharge { get; set; }
    public int PlayMethodBroadcastLimit { get; set; }
    public int RechargeActivityBaseId { get; set; }
    public int FireWorkActivityBaseId { get; set; }
    public int AllPeopleActivityBaseId { get; set; }
    public int RankActivityBaseId { get; set; }
    public int JiuTianActivityBaseId { get; set; }
    public int OneRechargeActivityBaseId { get; set; }
    public int OneConsumeActivityBaseId { get; set; }
    public int TotalRechargeActivityBaseId { get; set; }
    public int TotalConsumeActivityBaseId { get; set; }
    public int TianXingActivityBaseId { get; set; }
    public int XianShiActivityBaseId { get; set; }
    public int SignInActivityBaseId { get; set; }
    public int FesMonsterActivityBaseId { get; set; }
    public int FesDropActivityBaseId { get; set; }
    public int FesShopActivityBaseId { get; set; }
    public int DailyRechargeWorldLvl { get; set; }
    public int MergeActivityIdSignIn { get; set; }
    public int MergeRechageIndex { get; set; }
    public int MergeRechargeActivityId { get; set; }
    public int MergeReChargeWorldLvl { get; set; }
    public int MergeWorldLvlSignIn { get; set; }
    public int FesCarnicalActBaseId { get; set; }
    public int FesRandomShopActivityBaseId { get; set; }
    public int MergeExpAddActivityId { get; set; }
    public int ExpAddActivityId { get; set; }
    public int FesGroupPointABId { get; set; }
    public int FesGroupTAId { get; set; }
    public int FesGroupIndex { get; set; }
    public int SnowCarvinalABId { get; set; }
    public int SnowCarvinalTAId { get; set; }
    public int SpringFestivalShopABId { get; set; }
    public int LuckyRollABId { get; set; }
    public int SealActivityBaseId { get; set; }
    public long LevelSealDoubleRate { get; set; }
    public long LevelSealOneHalfRate { get; set; }
    public long SealEndlong { get; set; }
    /// <summary>
    /// Nothing in this class assigns the host strings, so they stay null until set through their
    /// properties.
    /// </summary>
    public string WorldServerHost { get; set; }
    public string InternalServerIp { get; set; }

    /// <summary>
    /// The open date comes packed as YYMMDD (two digit year after 2000).
    /// </summary>
    public void SetServerOpenDate(int nYear, int nMonth, int nDay)
    {
        // nYear is added to 2000 as it stands, so 12 gives year 2012, while a four-digit year
        // would land two thousand years late; a month or day out of range makes the DateTime
        // constructor throw ArgumentOutOfRangeException.
        ServerOpenDate = new DateTime(2000 + nYear, nMonth, nDay);
    }

    //帮战时间: 星期*10000 + 小时*100 + 分钟
    public void SetGuildBattleTime(int nReadyTime, int nOneRoundTime, int nEndTwoRoundTime, int nNotBeginTime)
    {
        // All four values are copied as packed ints; nothing here checks their weekday, hour or
        // minute parts.
        GuildBattleReadyTime = nReadyTime;
        GuildBattleOneRoundTime = nOneRoundTime;
        GuildBattleEndTwoRoundTime = nEndTwoRoundTime;
        GuildBattleNotBeginTime = nNotBeginTime;
    }

    /// <summary>
    /// The critical exp window starts on a date packed as YYMMDD and lasts the given number of days.
    /// </summary>
    public void SetPetExpCriticalTime(int nStartTime, int nDuration)
    {
        // A zero or negative packed start gives DateTime.MinValue, so with a positive duration the
        // end falls that many days after MinValue; a negative duration there makes AddDays throw.
        PetExpCriticalStartTime = UnpackDate(nStartTime);
        // The end is midnight of the start day plus nDuration days, so a duration of 7 ends at the
        // midnight that opens the eighth day, and a duration of 0 makes the end equal the start.
        PetExpCriticalEndTime = PetExpCriticalStartTime.AddDays(nDuration);
    }

    /// <summary>
    /// Yun Gou starts on a day packed as YYMMDD and lasts the given number of days.
    /// </summary>
    public void SetYunGouTimeData(int nStartDay, int nDayDuration)
    {
        YunGouStartTime = UnpackDate(nStartDay);
        // Same scheme as the pet window: the start is unpacked to midnight and the end is
        // nDayDuration whole days later, whatever the sign of the duration.
        YunGouEndTime = YunGouStartTime.AddDays(nDayDuration);
    }

    //1 显示CDK 0 不显示
    public void SetCDKState(int nState)
    {
        ISCanShowCDk = nState;
    }

    /// <summary>
    /// Plain end setters like this one write only the end; the matching start comes from its own
    /// setter, and nothing compares the two, so an end before its start is kept as given.
    /// </summary>
    public void SetActivityRechargeEnd(DateTime vTime)
    {
        ActivityRechargeEnd = vTime;
    }

    public void SetActivityFireWorksEnd(DateTime vTime)
    {
        ActivityFireWorksEnd = vTime;
    }

    public void SetActivityAllPeopleEnd(DateTime vTime)
    {
        ActivityAllPeopleEnd = vTime;
    }

    public void SetActivityRankEnd(DateTime vTime)
    {
        ActivityRankEnd = vTime;
    }

    public void SetFesCarnivalEndTime(DateTime vTime)
    {
        FesCarnivalEndTime = vTime;
    }

    public void SetFesCarnivalStartTime(DateTime vTime)
    {
        FesCarnivalStartTime = vTime;
    }

    public void SetFesRandomShopStartTime(DateTime vTime)
    {
        FesRandomShopStartTime = vTime;
    }

    public void SetFesRandomShopEndTime(DateTime vTime)
    {
        FesRandomShopEndTime = vTime;
    }

    public void SetFestivalSignInStart(DateTime vTime)
    {
        FestivalSignInStart = vTime;
    }

    public void SetFestivalSignInEnd(DateTime vTime)
    {
        FestivalSignInEnd = vTime;
    }

    public void SetFestivalMonsterStart(DateTime vTime)
    {
        FestivalMonsterStart = vTime;
    }

    public void SetFestivalMonsterEnd(DateTime vTime)
    {
        FestivalMonsterEnd = vTime;
    }

    public void SetFestivalDropStart(DateTime vTime)
    {
        FestivalDropStart = vTime;
    }

    public void SetFestivalDropEnd(DateTime vTime)
    {
        FestivalDropEnd = vTime;
    }

    public void SetFestivalShopStart(DateTime vTime)
    {
        FestivalShopStart = vTime;
    }

    public void SetFestivalShopEnd(DateTime vTime)
    {
        FestivalShopEnd = vTime;
    }

    public void SetDailyRechargeStart(DateTime vTime)
    {
        DailyRechargeStart = vTime;
    }

    public void SetDailyRechargeEnd(DateTime vTime)
    {
        DailyRechargeEnd = vTime;
    }

    public void SetMergeReChargeStartTime(DateTime vTime)
    {
        MergeReChargeStartTime = vTime;
    }

    public void SetMergeReChargeEndTime(DateTime vTime)
    {
        MergeReChargeEndTime = vTime;
    }

    public void SetMergeSignInStartTime(DateTime vTime)
    {
        MergeSignInStartTime = vTime;
    }

    public void SetMergeSignInEndTime(DateTime vTime)
    {
        MergeSignInEndTime = vTime;
    }

    public void SetMergeExpAddStartTime(DateTime vTime)
    {
        MergeExpAddStartTime = vTime;
    }

    public void SetMergeExpAddEndTime(DateTime vTime)
    {
        MergeExpAddEndTime = vTime;
    }

    public void SetExpAddStartTime(DateTime vTime)
    {
        ExpAddStartTime = vTime;
    }

    public void SetExpAddEndTime(DateTime vTime)
    {
        ExpAddEndTime = vTime;
    }

    public void SetFesGroupPointStartTime(DateTime vTime)
    {
        FesGroupPointStartTime = vTime;
    }

    public void SetFesGroupPointEndTime(DateTime vTime)
    {
        FesGroupPointEndTime = vTime;
    }

    public void SetActivityRechargeStart(DateTime vTime, int nWorldLvl, int nAwardIndex)
    {
        // The start setters for these grouped activities store the start time together with the
        // world level and award index sent with it, so one call updates all three.
        ActivityRechargeStart = vTime;
        ActivityRechargeWorldLvl = nWorldLvl;
        ActivityRechargeAwardIndex = nAwardIndex;
    }

    public void SetActivityFireWorksStart(DateTime vTime, int nWorldLvl, int nAwardIndex)
    {
        ActivityFireWorksStart = vTime;
        ActivityFireWorksWorldLvl = nWorldLvl;
        ActivityFireWorksAwardIndex = nAwardIndex;
    }

    public void SetActivityAllPeopleStart(DateTime vTime, int nWorldLvl, int nAwardIndex)
    {
        ActivityAllPeopleStart = vTime;
        ActivityAllPeopleWorldLvl = nWorldLvl;
        ActivityAllPeopleAwardIndex = nAwardIndex;
    }

    public void SetActivityRankStart(DateTime vTime, int nWorldLvl, int nAwardIndex)
    {
        ActivityRankStart = vTime;
        ActivityRankWorldLvl = nWorldLvl;
    }

    //与其它时间一样按DateTime的ticks读取
    public void SetWorldCupBeginTime(long nTicks)
    {
        // new DateTime(ticks) accepts 0 through DateTime.MaxValue.Ticks and throws
        // ArgumentOutOfRangeException outside that range; 0 yields DateTime.MinValue, and the
        // result has DateTimeKind.Unspecified.
        WorldCupBeginTime = new DateTime(nTicks);
    }

    //与其它时间一样按DateTime的ticks读取
    public void SetWorldCupEndTime(long nTicks)
    {
        WorldCupEndTime = new DateTime(nTicks);
    }

    //与其它时间一样按DateTime的ticks读取
    public void SetWorldCupPointShopEndTime(long nTicks)
    {
        WorldCupPointShopEndTime = new DateTime(nTicks);
    }

    //与其它时间一样按DateTime的ticks读取
    public void SetWorldCupNotActiveTime(long nTicks)
    {
        WorldCupNotActiveTime = new DateTime(nTicks);
    }

    //与其它时间一样按DateTime的ticks读取
    public void SetWorldCupRankRewardTime(long nTicks)
    {
        WorldCupRankRewardTime = new DateTime(nTicks);
    }

    //服务器配置里没有场景镜像数量,没有镜像
    public int GetCurSceneMirrorCount()
    {
        // Returns 0 whatever the setters have stored, since no property here holds a mirror count.
        return 0;
    }

    private static DateTime UnpackDate(int nPacked)
    {
        // This guard is needed because 0 would unpack to month 0 and day 0, which the DateTime
        // constructor rejects; an unset packed value thus reads as MinValue instead of throwing.
        if (nPacked <= 0)
        {
            return DateTime.MinValue;
        }
        // nPacked / 10000 takes the leading digits as the year, nPacked / 100 % 100 the middle two
        // as the month and nPacked % 100 the last two as the day, so 120507 splits into 12, 5 and
        // 7 and gives year 2012; a middle pair above 12 or a day past the month's end throws.
        return new DateTime(2000 + nPacked / 10000, nPacked / 100 % 100, nPacked % 100);
    }
}
