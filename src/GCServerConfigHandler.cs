/*
 * Copies a server configuration message into the shared ServerConfig held by
 * GameManager.gameManager.ServerCfg. It does this in one straight pass, using setter methods for
 * some fields and direct property assignment for others. It first checks that the message has the
 * expected type and that the config object exists. Most time fields arrive as tick counts and are
 * turned into DateTime values with new DateTime(long). The server-open date arrives packed into
 * one integer and is split into three parts. Guild-battle, pet-experience, YunGou and World Cup
 * times are handed over as received. No event is fired here, so readers of ServerConfig see the
 * new values only after Execute returns.
 */
using System;
using Lidgren.Network;
using Shark;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class GCServerConfigHandler{
	public static void Execute(object msg, NetConnection conn)
	{
        // The as-cast yields null for any other message type, and the handler then returns without
        // touching the config.
        GC_SearchFriend_Ret.GC_ServerConfig vResponse = msg as GC_SearchFriend_Ret.GC_ServerConfig;
		if (vResponse == null)
			return;
		// Without a ServerConfig instance the whole message is dropped, since nothing here stores
		// it for a later retry.
		ServerConfig vConfig = GameManager.gameManager.ServerCfg;
		if (vConfig == null)
			return;
        // DataServerOpen holds three parts as decimal digits. Dividing by 10000 keeps the leading
        // digits, /100 % 100 takes the middle pair and % 100 the last pair. For example, 12345678
        // gives 1234, 56 and 78.
        vConfig.SetServerOpenDate(vResponse.DataServerOpen / 10000, vResponse.DataServerOpen / 100 % 100, vResponse.DataServerOpen % 100);
		// new DateTime(long) reads each value as a count of 100-nanosecond ticks from the start of
		// year 1, so 0 becomes DateTime.MinValue. A negative count, or one beyond
		// DateTime.MaxValue, throws ArgumentOutOfRangeException, which leaves the fields set
		// before it updated and every later field unchanged.
		vConfig.SetActivityRechargeStart(new DateTime(vResponse.ActivityRechargeStart),vResponse.ActivityRechargeWorldLvl, vResponse.ActivityRechargeAwardIndex);
		vConfig.SetActivityRechargeEnd(new DateTime(vResponse.ActivityRechargeEnd));
		vConfig.SetActivityFireWorksStart(new DateTime(vResponse.ActivityFireWorkStart),vResponse.ActivityFireWorkWorldLvl, vResponse.ActivityFireWorkAwardIndex);
		vConfig.SetActivityFireWorksEnd(new DateTime(vResponse.ActivityFireWorkEnd));
		vConfig.SetActivityAllPeopleStart(new DateTime(vResponse.ActivityAllPeopleStart), vResponse.ActivityAllPeopleWorldLvl, vResponse.ActivityAllPeopleAwardIndex);
		vConfig.SetActivityAllPeopleEnd(new DateTime(vResponse.ActivityAllPeopleEnd));
		vConfig.SetActivityRankStart(new DateTime(vResponse.ActivityRankStart), vResponse.AActivityRankWorldLvl, vResponse.AActivityRankAwardIndex);
		vConfig.SetActivityRankEnd(new DateTime(vResponse.ActivityRankEnd));
		vConfig.SetActivityAllPeopleEnd(new DateTime(vResponse.ActivityAllPeopleEnd));
        // Guild battle times go through as raw message values, without the DateTime conversion
        // used for the activity windows. Any interpretation of them happens inside
        // SetGuildBattleTime.
        vConfig.SetGuildBattleTime(vResponse.GuildBattleReadyTime, vResponse.GuildBattleOneStartTime, vResponse.GuildBattleEndTwoStartTime, vResponse.GuildBattleNotBeginTime);

        vConfig.OneRechargeStartTime = new DateTime(vResponse.OneRechargeStartTime);
        vConfig.OneRechargeEndTime = new DateTime(vResponse.OneRechargeEndTime);

        vConfig.OneConsumeStartTime = new DateTime(vResponse.OneConsumeStartTime);
        vConfig.OneConsumeEndTime = new DateTime(vResponse.OneConsumeEndTime);

        vConfig.TotalRechargeStartTime = new DateTime(vResponse.TotalRechargeStartTime);
        vConfig.TotalRechargeEndTime = new DateTime(vResponse.TotalRechargeEndTime);

        vConfig.TotalConsumeStartTime = new DateTime(vResponse.TotalConsumeStartTime);
        vConfig.TotalConsumeEndTime = new DateTime(vResponse.TotalConsumeEndTime);
        vConfig.TianXingBaoGeEndTime = new DateTime(vResponse.TianXingBaoGeEndTime);
        vConfig.TianXingBaoGeStartTime = new DateTime(vResponse.TianXingBaoGeStartTime);

        vConfig.XianShiQiangGouEndTime = new DateTime(vResponse.XianShiQiangGouEndTime);
        vConfig.XianShiQiangGouOpenTime = new DateTime(vResponse.XianShiQiangGouStartTime);
        
        // Pet-experience critical time, YunGou day data and the CDK flag are also passed
        // unconverted to their setters.
        vConfig.SetPetExpCriticalTime(vResponse.PetExpCriticalStartTime, vResponse.PetExpCriticalDuration);

        vConfig.SetYunGouTimeData(vResponse.YunGouStartDay, vResponse.m_YunGouDayDuration);
        vConfig.SetCDKState(vResponse.IsCanShowCDK);

        vConfig.SetFesCarnivalEndTime(new DateTime(vResponse.FesCarnivalEndTime));
		vConfig.SetFesCarnivalStartTime(new DateTime(vResponse.FesCarnivalStartTime));
		vConfig.SetFesRandomShopStartTime(new DateTime(vResponse.FesRandomShopStartTime));
		vConfig.SetFesRandomShopEndTime(new DateTime(vResponse.FesRandomShopEndTime));
		vConfig.SetFestivalSignInStart(new DateTime(vResponse.FestivalSignInStart));
		vConfig.SetFestivalSignInEnd(new DateTime(vResponse.FestivalSignInEnd));
		vConfig.SetFestivalMonsterStart(new DateTime(vResponse.FestivalMonsterStart));
		vConfig.SetFestivalMonsterEnd(new DateTime(vResponse.FestivalMonsterEnd));
		vConfig.SetFestivalDropStart(new DateTime(vResponse.FestivalDropStart));
		vConfig.SetFestivalDropEnd(new DateTime(vResponse.FestivalDropEnd));
		vConfig.SetFestivalShopStart(new DateTime(vResponse.FestivalShopStart));
		vConfig.SetFestivalShopEnd(new DateTime(vResponse.FestivalShopEnd));
        // Treasure place gets its window, index count and world level as plain property writes,
        // with no setter involved.
        vConfig.TreasurePlaceStartTime = new DateTime(vResponse.TreasurePlaceStartTime);
        vConfig.TreasurePlaceEndTime = new DateTime(vResponse.TreasurePlaceEndTime);
        vConfig.TreasurePlaceNumOfIndex = vResponse.TreasurePlaceNumOfIndex;
        vConfig.TreasurePlaceWorldLvl = vResponse.TreasurePlaceWorldLvl;
		vConfig.ActivityIdBoss = vResponse.ActivityIdBoss;
		vConfig.ActivityIdDrop = vResponse.ActivityIdDrop;
		vConfig.ActivityIdExchange = vResponse.ActivityIdExchange;
		vConfig.ActivityIdSign = vResponse.ActivityIdSignIn;
        vConfig.ActivityIdRecharge = vResponse.ActivityId1;

        // World Cup times are handed to their setters raw rather than wrapped in DateTime.
        vConfig.SetWorldCupBeginTime(vResponse.WorldCupBeginTime);
        vConfig.SetWorldCupEndTime(vResponse.WorldCupEndTime);
        vConfig.SetWorldCupPointShopEndTime(vResponse.WorldCupPointShopEndTime);
        vConfig.SetWorldCupNotActiveTime(vResponse.WorldCupNotActiveTime);
        vConfig.SetWorldCupRankRewardTime(vResponse.WorldCupRankRewardTime);
        vConfig.PlayMethodBroadcastLimit = vResponse.PlayMethodBroadcastLimit;
        vConfig.RechargeActivityBaseId = vResponse.RechargeActivityBaseId;
        vConfig.FireWorkActivityBaseId = vResponse.FireWorkActivityBaseId;
        vConfig.AllPeopleActivityBaseId = vResponse.AllPeopleActivityBaseId;
        vConfig.RankActivityBaseId = vResponse.RankActivityBaseId;
        vConfig.JiuTianActivityBaseId = vResponse.JiuTianActivityBaseId;

        vConfig.OneRechargeActivityBaseId = vResponse.OneRechargeActivityBaseId;
        vConfig.OneConsumeActivityBaseId = vResponse.OneConsumeActivityBaseId;
        vConfig.TotalRechargeActivityBaseId = vResponse.TotalRechargeActivityBaseId;
        vConfig.TotalConsumeActivityBaseId = vResponse.TotalConsumeActivityBaseId;
        vConfig.TianXingActivityBaseId = vResponse.TianXingActivityBaseId;
        vConfig.XianShiActivityBaseId = vResponse.XianShiActivityBaseId;
        vConfig.SignInActivityBaseId = vResponse.SignInActivityBaseId;
        vConfig.FesMonsterActivityBaseId = vResponse.FesMonsterActivityBaseId;
        vConfig.FesDropActivityBaseId = vResponse.FesDropActivityBaseId;
        vConfig.FesShopActivityBaseId = vResponse.FesShopActivityBaseId;

        // The host is copied only when the message marks it as present. Otherwise it is reset to
        // string.Empty, so a host from an earlier config message does not carry over.
        if (vResponse.WorldServerHostSpecified)
            vConfig.WorldServerHost = vResponse.WorldServerHost;
        else
            vConfig.WorldServerHost = string.Empty;

        // Unlike the host, the internal IP has no presence check and is copied whatever the
        // message holds.
        vConfig.InternalServerIp = vResponse.InternalServerIp;
        vConfig.SetDailyRechargeStart(new DateTime(vResponse.DailyRechargeStart));
        vConfig.SetDailyRechargeEnd(new DateTime(vResponse.DailyRechargeEnd));

        vConfig.SetMergeReChargeStartTime(new DateTime(vResponse.MergeReChargeStartTime)); //合服充值开始时间
        vConfig.SetMergeReChargeEndTime(new DateTime(vResponse.MergeReChargeEndTime));     //合服充值结束时间

        vConfig.SetMergeSignInStartTime(new DateTime(vResponse.MergeSignInStartTime));//合服签到开始时间
        vConfig.SetMergeSignInEndTime(new DateTime(vResponse.MergeSignInEndTime));    //合服签到结束时间

        vConfig.SetMergeExpAddStartTime(new DateTime(vResponse.MergeExpAddStartTime));//合服经验加成开始时间
        vConfig.SetMergeExpAddEndTime(new DateTime(vResponse.MergeExpAddEndTime));    //合服经验加成结束时间

        vConfig.MergeActivityIdSignIn = vResponse.MergeActivityIdSignIn;//合服签到活动ID
        vConfig.MergeRechageIndex = vResponse.MergeRechageIndex;        //合服充值返利索引
        vConfig.MergeRechargeActivityId = vResponse.MergeRechargeActivityId;//合服充值返利活动ID
        vConfig.MergeReChargeWorldLvl = vResponse.MergeReChargeWorldLvl;
        vConfig.MergeWorldLvlSignIn = vResponse.MergeWorldLvlSignIn;

        vConfig.SetExpAddStartTime(new DateTime(vResponse.ExpAddStartTime));
        vConfig.SetExpAddEndTime(new DateTime(vResponse.ExpAddEndTime));

        // The explicit cast converts the message field to the int the config property stores. The
        // casts on the ID fields below work the same way.
        vConfig.FesCarnicalActBaseId = (int)vResponse.FesCarnivalActivityBaseId;

        vConfig.LevelSealOneHalfRate = vResponse.LevelSealOneHalfRate;
        vConfig.LevelSealDoubleRate = vResponse.LevelSealDoubleRate;
        
        vConfig.FesRandomShopActivityBaseId = (int)vResponse.FesRandomShopActivityBaseId;

        vConfig.MergeExpAddActivityId = (int)vResponse.MergeExpAddActivityId;
        vConfig.ExpAddActivityId = (int)vResponse.ExpAddActivityId;

        vConfig.FesGroupPointABId = (int)vResponse.FesGroupPointABId;
        vConfig.FesGroupTAId = (int)vResponse.FesGroupPointTAId;
        vConfig.FesGroupIndex = (int)vResponse.FesGroupPointIndex;

        vConfig.SetFesGroupPointStartTime(new DateTime(vResponse.FesGroupPointStartTime));
        vConfig.SetFesGroupPointEndTime(new DateTime(vResponse.FesGroupPointEndTime));

        // This ID is fixed in the handler rather than read from the message, so every config
        // message writes the same value.
        vConfig.SnowCarvinalABId = 1000;
        vConfig.SnowCarvinalStartTime = new DateTime(vResponse.SnowCarnivalStartTime);
        vConfig.SnowCarvinalEndTime = new DateTime(vResponse.SnowCarnivalEndTime);
        vConfig.SnowCarvinalTAId = vResponse.SnowCarnivalTAId;

        vConfig.FesInvestEndTime = new DateTime(vResponse.FesInvestEndTime);
        vConfig.FesInvestStartTime = new DateTime(vResponse.FesInvestStartTime);

        vConfig.SpringFestivalShopStartTime = new DateTime(vResponse.SpringFestivalShopStartTime);
        vConfig.SpringFestivalRedPacketST = new DateTime(vResponse.SpringFestivalRedPacketST);
        vConfig.SpringFestivalRedPacketET = new DateTime(vResponse.SpringFestivalRedPacketET);
        vConfig.SpringFestivalShopEndTime = new DateTime(vResponse.SpringFestivalShopEndTime);
        vConfig.SpringFestivalShopABId = vResponse.SpringFestivalShopABId;

        vConfig.KaiMenLiShiStartTime = new DateTime(vResponse.KaiMenLiShiStartTime);
        vConfig.KaiMenLiShiEndTime = new DateTime(vResponse.KaiMenLiShiEndTime);

        //装备幸运抽奖
        vConfig.LuckyRollStartTime = new DateTime(vResponse.LuckyRollStartTime);
        // The end time is read from the message field named SetLuckyRollEndTime, paired with
        // LuckyRollStartTime on the line above.
        vConfig.LuckyRollEndTime = new DateTime(vResponse.SetLuckyRollEndTime);
        vConfig.LuckyRollABId = vResponse.LuckyRollABId;
    }
}
