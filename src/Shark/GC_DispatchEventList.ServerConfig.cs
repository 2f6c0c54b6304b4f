/*
 * Defines a protobuf-net message that carries a flat block of server settings: int switches and
 * ids, long values mostly named as start and end times, and two strings. Each field is bound to a
 * fixed ProtoMember tag from 1 to 132, and the serializer reads and writes fields by those tags,
 * not by their C# names. For tags 1 to 112 a matching Specified property tells protobuf-net
 * whether to write the field: for value fields it always answers true, and for the two strings it
 * answers whether the string is non-null. Tags 113 to 132 have no such property, so protobuf-net's
 * default handling applies to them. The class has no logic; callers fill or read the public fields
 * directly.
 */
using ProtoBuf;

namespace Shark
{
	/// <summary>
	/// 派遣事件列表
	/// </summary>
	public partial class GC_DispatchEventList 
	{
		public partial class GC_SearchFriend_Ret
		{
			[Message(599)]
			[ProtoBuf.ProtoContract]
			public partial class GC_ServerConfig
			{
				/// <summary>
				/// Field with tag 1. IsRequired = true makes protobuf-net write this field even
				/// when it holds 0, so DataServerOpen = 0 still goes out as tag 1 with value 0. Tag
				/// numbers, not names, are the wire contract, so changing a tag or giving one to
				/// another field breaks any peer built against the current numbering.
				/// </summary>
				[ProtoBuf.ProtoMember(1, IsRequired = true)]
				public int DataServerOpen;
				/// <summary>
				/// protobuf-net looks for a public bool property named after a member plus
				/// "Specified" and writes the member only when it returns true. The name must match
				/// the field exactly; renaming DataServerOpen without renaming this property
				/// detaches the two, and the field falls back to the serializer's default rules.
				/// </summary>
				public bool DataServerOpenSpecified
				{
					// Returns true whatever the field holds, so the field counts as present for
					// every value, zero and negatives included.
					get { var i = this.DataServerOpen; return true; }
				}

				/// <summary>
				/// Tags 2 to 5 follow the same required-int pattern; nothing here checks their
				/// range, so 0 or a negative value passes through as set.
				/// </summary>
				[ProtoBuf.ProtoMember(2, IsRequired = true)]
				public int GuildBattleReadyTime;
				public bool GuildBattleReadyTimeSpecified
				{
					get { var i = this.GuildBattleReadyTime; return true; }
				}

				[ProtoBuf.ProtoMember(3, IsRequired = true)]
				public int GuildBattleOneStartTime;
				public bool GuildBattleOneStartTimeSpecified
				{
					get { var i = this.GuildBattleOneStartTime; return true; }
				}

				[ProtoBuf.ProtoMember(4, IsRequired = true)]
				public int GuildBattleEndTwoStartTime;
				public bool GuildBattleEndTwoStartTimeSpecified
				{
					get { var i = this.GuildBattleEndTwoStartTime; return true; }
				}

				[ProtoBuf.ProtoMember(5, IsRequired = true)]
				public int GuildBattleNotBeginTime;
				public bool GuildBattleNotBeginTimeSpecified
				{
					get { var i = this.GuildBattleNotBeginTime; return true; }
				}

				[ProtoBuf.ProtoMember(6, IsRequired = true)]
				public int PetExpCriticalStartTime;
				public bool PetExpCriticalStartTimeSpecified
				{
					get { var i = this.PetExpCriticalStartTime; return true; }
				}

				[ProtoBuf.ProtoMember(7, IsRequired = true)]
				public int PetExpCriticalDuration;
				public bool PetExpCriticalDurationSpecified
				{
					get { var i = this.PetExpCriticalDuration; return true; }
				}

				/// <summary>
				/// YunGouStartDay and the next field are ints, not longs like the later time
				/// fields, so they hold only 32-bit values.
				/// </summary>
				[ProtoBuf.ProtoMember(8, IsRequired = true)]
				public int YunGouStartDay;
				public bool YunGouStartDaySpecified
				{
					get { var i = this.YunGouStartDay; return true; }
				}

				/// <summary>
				/// The m_ prefix is part of the member name only; the wire sees tag 9, and the
				/// Specified property below carries the same prefix so the two stay matched.
				/// </summary>
				[ProtoBuf.ProtoMember(9, IsRequired = true)]
				public int m_YunGouDayDuration;
				public bool m_YunGouDayDurationSpecified
				{
					get { var i = this.m_YunGouDayDuration; return true; }
				}

				/// <summary>
				/// Stored as an int, so nothing in this class limits it to 0 or 1.
				/// </summary>
				[ProtoBuf.ProtoMember(10, IsRequired = true)]
				public int IsCanShowCDK;
				public bool IsCanShowCDKSpecified
				{
					get { var i = this.IsCanShowCDK; return true; }
				}

				/// <summary>
				/// From tag 11 some members are marked IsRequired = false, but the Specified
				/// property below still returns true, so the field is written for every value,
				/// including 0; tags 11 to 18 therefore go on the wire just like the required ones.
				/// </summary>
				[ProtoBuf.ProtoMember(11, IsRequired = false)]
				public long ActivityRechargeStart;
				public bool ActivityRechargeStartSpecified
				{
					get { var i = this.ActivityRechargeStart; return true; }
				}

				[ProtoBuf.ProtoMember(12, IsRequired = false)]
				public long ActivityRechargeEnd;
				public bool ActivityRechargeEndSpecified
				{
					get { var i = this.ActivityRechargeEnd; return true; }
				}

				[ProtoBuf.ProtoMember(13, IsRequired = false)]
				public long ActivityFireWorkStart;
				public bool ActivityFireWorkStartSpecified
				{
					get { var i = this.ActivityFireWorkStart; return true; }
				}

				[ProtoBuf.ProtoMember(14, IsRequired = false)]
				public long ActivityFireWorkEnd;
				public bool ActivityFireWorkEndSpecified
				{
					get { var i = this.ActivityFireWorkEnd; return true; }
				}

				[ProtoBuf.ProtoMember(15, IsRequired = false)]
				public long ActivityAllPeopleStart;
				public bool ActivityAllPeopleStartSpecified
				{
					get { var i = this.ActivityAllPeopleStart; return true; }
				}

				[ProtoBuf.ProtoMember(16, IsRequired = false)]
				public long ActivityAllPeopleEnd;
				public bool ActivityAllPeopleEndSpecified
				{
					get { var i = this.ActivityAllPeopleEnd; return true; }
				}

				[ProtoBuf.ProtoMember(17, IsRequired = false)]
				public long ActivityRankStart;
				public bool ActivityRankStartSpecified
				{
					get { var i = this.ActivityRankStart; return true; }
				}

				[ProtoBuf.ProtoMember(18, IsRequired = false)]
				public long ActivityRankEnd;
				public bool ActivityRankEndSpecified
				{
					get { var i = this.ActivityRankEnd; return true; }
				}

				[ProtoBuf.ProtoMember(19, IsRequired = true)]
				public int ActivityRechargeWorldLvl;
				public bool ActivityRechargeWorldLvlSpecified
				{
					get { var i = this.ActivityRechargeWorldLvl; return true; }
				}

				[ProtoBuf.ProtoMember(20, IsRequired = true)]
				public int ActivityFireWorkWorldLvl;
				public bool ActivityFireWorkWorldLvlSpecified
				{
					get { var i = this.ActivityFireWorkWorldLvl; return true; }
				}

				[ProtoBuf.ProtoMember(21, IsRequired = true)]
				public int ActivityAllPeopleWorldLvl;
				public bool ActivityAllPeopleWorldLvlSpecified
				{
					get { var i = this.ActivityAllPeopleWorldLvl; return true; }
				}

				/// <summary>
				/// AActivityRankWorldLvl keeps its doubled A; the Specified property below repeats
				/// it, so the two must be renamed together or not at all.
				/// </summary>
				[ProtoBuf.ProtoMember(22, IsRequired = true)]
				public int AActivityRankWorldLvl;
				public bool AActivityRankWorldLvlSpecified
				{
					get { var i = this.AActivityRankWorldLvl; return true; }
				}

				[ProtoBuf.ProtoMember(23, IsRequired = true)]
				public int ActivityRechargeAwardIndex;
				public bool ActivityRechargeAwardIndexSpecified
				{
					get { var i = this.ActivityRechargeAwardIndex; return true; }
				}

				[ProtoBuf.ProtoMember(24, IsRequired = true)]
				public int ActivityFireWorkAwardIndex;
				public bool ActivityFireWorkAwardIndexSpecified
				{
					get { var i = this.ActivityFireWorkAwardIndex; return true; }
				}

				[ProtoBuf.ProtoMember(25, IsRequired = true)]
				public int ActivityAllPeopleAwardIndex;
				public bool ActivityAllPeopleAwardIndexSpecified
				{
					get { var i = this.ActivityAllPeopleAwardIndex; return true; }
				}

				[ProtoBuf.ProtoMember(26, IsRequired = true)]
				public int AActivityRankAwardIndex;
				public bool AActivityRankAwardIndexSpecified
				{
					get { var i = this.AActivityRankAwardIndex; return true; }
				}

				/// <summary>
				/// From tag 27 the time fields are required longs; a long holds 64-bit values, so a
				/// number past int range fits here but would not fit the int fields of tags 1 to
				/// 10.
				/// </summary>
				[ProtoBuf.ProtoMember(27, IsRequired = true)]
				public long OneRechargeStartTime;
				public bool OneRechargeStartTimeSpecified
				{
					get { var i = this.OneRechargeStartTime; return true; }
				}

				[ProtoBuf.ProtoMember(28, IsRequired = true)]
				public long OneRechargeEndTime;
				public bool OneRechargeEndTimeSpecified
				{
					get { var i = this.OneRechargeEndTime; return true; }
				}

				/// <summary>
				/// Tags 27 to 38 come in groups of a start time, an end time and an int id; the
				/// class does not check that a start comes before its end, so a pair such as start
				/// 100, end 50 is carried as given.
				/// </summary>
				[ProtoBuf.ProtoMember(29, IsRequired = true)]
				public int OneRechargeActivityId;
				public bool OneRechargeActivityIdSpecified
				{
					get { var i = this.OneRechargeActivityId; return true; }
				}

				[ProtoBuf.ProtoMember(30, IsRequired = true)]
				public long OneConsumeStartTime;
				public bool OneConsumeStartTimeSpecified
				{
					get { var i = this.OneConsumeStartTime; return true; }
				}

				[ProtoBuf.ProtoMember(31, IsRequired = true)]
				public long OneConsumeEndTime;
				public bool OneConsumeEndTimeSpecified
				{
					get { var i = this.OneConsumeEndTime; return true; }
				}

				[ProtoBuf.ProtoMember(32, IsRequired = true)]
				public int OneConsumeActivityId;
				public bool OneConsumeActivityIdSpecified
				{
					get { var i = this.OneConsumeActivityId; return true; }
				}

				[ProtoBuf.ProtoMember(33, IsRequired = true)]
				public long TotalRechargeStartTime;
				public bool TotalRechargeStartTimeSpecified
				{
					get { var i = this.TotalRechargeStartTime; return true; }
				}

				[ProtoBuf.ProtoMember(34, IsRequired = true)]
				public long TotalRechargeEndTime;
				public bool TotalRechargeEndTimeSpecified
				{
					get { var i = this.TotalRechargeEndTime; return true; }
				}

				[ProtoBuf.ProtoMember(35, IsRequired = true)]
				public int TotalRechargeActivityId;
				public bool TotalRechargeActivityIdSpecified
				{
					get { var i = this.TotalRechargeActivityId; return true; }
				}

				[ProtoBuf.ProtoMember(36, IsRequired = true)]
				public long TotalConsumeStartTime;
				public bool TotalConsumeStartTimeSpecified
				{
					get { var i = this.TotalConsumeStartTime; return true; }
				}

				[ProtoBuf.ProtoMember(37, IsRequired = true)]
				public long TotalConsumeEndTime;
				public bool TotalConsumeEndTimeSpecified
				{
					get { var i = this.TotalConsumeEndTime; return true; }
				}

				[ProtoBuf.ProtoMember(38, IsRequired = true)]
				public int TotalConsumeActivityId;
				public bool TotalConsumeActivityIdSpecified
				{
					get { var i = this.TotalConsumeActivityId; return true; }
				}

				/// <summary>
				/// The pairs at tags 39 to 42 are required longs with no id field beside them; the
				/// int fields at tags 75 and 76 are declared separately and nothing here ties them
				/// together.
				/// </summary>
				[ProtoBuf.ProtoMember(39, IsRequired = true)]
				public long TianXingBaoGeStartTime;
				public bool TianXingBaoGeStartTimeSpecified
				{
					get { var i = this.TianXingBaoGeStartTime; return true; }
				}

				[ProtoBuf.ProtoMember(40, IsRequired = true)]
				public long TianXingBaoGeEndTime;
				public bool TianXingBaoGeEndTimeSpecified
				{
					get { var i = this.TianXingBaoGeEndTime; return true; }
				}

				[ProtoBuf.ProtoMember(41, IsRequired = true)]
				public long XianShiQiangGouStartTime;
				public bool XianShiQiangGouStartTimeSpecified
				{
					get { var i = this.XianShiQiangGouStartTime; return true; }
				}

				[ProtoBuf.ProtoMember(42, IsRequired = true)]
				public long XianShiQiangGouEndTime;
				public bool XianShiQiangGouEndTimeSpecified
				{
					get { var i = this.XianShiQiangGouEndTime; return true; }
				}

				[ProtoBuf.ProtoMember(43, IsRequired = true)]
				public long FestivalSignInStart;
				public bool FestivalSignInStartSpecified
				{
					get { var i = this.FestivalSignInStart; return true; }
				}

				[ProtoBuf.ProtoMember(44, IsRequired = true)]
				public long FestivalSignInEnd;
				public bool FestivalSignInEndSpecified
				{
					get { var i = this.FestivalSignInEnd; return true; }
				}

				[ProtoBuf.ProtoMember(45, IsRequired = true)]
				public long FestivalMonsterStart;
				public bool FestivalMonsterStartSpecified
				{
					get { var i = this.FestivalMonsterStart; return true; }
				}

				[ProtoBuf.ProtoMember(46, IsRequired = true)]
				public long FestivalMonsterEnd;
				public bool FestivalMonsterEndSpecified
				{
					get { var i = this.FestivalMonsterEnd; return true; }
				}

				[ProtoBuf.ProtoMember(47, IsRequired = true)]
				public long FestivalDropStart;
				public bool FestivalDropStartSpecified
				{
					get { var i = this.FestivalDropStart; return true; }
				}

				[ProtoBuf.ProtoMember(48, IsRequired = true)]
				public long FestivalDropEnd;
				public bool FestivalDropEndSpecified
				{
					get { var i = this.FestivalDropEnd; return true; }
				}

				[ProtoBuf.ProtoMember(49, IsRequired = true)]
				public long FestivalShopStart;
				public bool FestivalShopStartSpecified
				{
					get { var i = this.FestivalShopStart; return true; }
				}

				[ProtoBuf.ProtoMember(50, IsRequired = true)]
				public long FestivalShopEnd;
				public bool FestivalShopEndSpecified
				{
					get { var i = this.FestivalShopEnd; return true; }
				}

				[ProtoBuf.ProtoMember(51, IsRequired = true)]
				public long TreasurePlaceStartTime;
				public bool TreasurePlaceStartTimeSpecified
				{
					get { var i = this.TreasurePlaceStartTime; return true; }
				}

				[ProtoBuf.ProtoMember(52, IsRequired = true)]
				public long TreasurePlaceEndTime;
				public bool TreasurePlaceEndTimeSpecified
				{
					get { var i = this.TreasurePlaceEndTime; return true; }
				}

				[ProtoBuf.ProtoMember(53, IsRequired = true)]
				public int TreasurePlaceNumOfIndex;
				public bool TreasurePlaceNumOfIndexSpecified
				{
					get { var i = this.TreasurePlaceNumOfIndex; return true; }
				}

				[ProtoBuf.ProtoMember(54, IsRequired = true)]
				public int TreasurePlaceWorldLvl;
				public bool TreasurePlaceWorldLvlSpecified
				{
					get { var i = this.TreasurePlaceWorldLvl; return true; }
				}

				/// <summary>
				/// Tags 55 to 59 are required int ids; since 0 is written like any other value and
				/// is also the C# default, a reader cannot tell an id left at 0 from one set to 0.
				/// </summary>
				[ProtoBuf.ProtoMember(55, IsRequired = true)]
				public int ActivityIdSignIn;
				public bool ActivityIdSignInSpecified
				{
					get { var i = this.ActivityIdSignIn; return true; }
				}

				[ProtoBuf.ProtoMember(56, IsRequired = true)]
				public int ActivityIdBoss;
				public bool ActivityIdBossSpecified
				{
					get { var i = this.ActivityIdBoss; return true; }
				}

				[ProtoBuf.ProtoMember(57, IsRequired = true)]
				public int ActivityIdDrop;
				public bool ActivityIdDropSpecified
				{
					get { var i = this.ActivityIdDrop; return true; }
				}

				[ProtoBuf.ProtoMember(58, IsRequired = true)]
				public int ActivityIdExchange;
				public bool ActivityIdExchangeSpecified
				{
					get { var i = this.ActivityIdExchange; return true; }
				}

				[ProtoBuf.ProtoMember(59, IsRequired = true)]
				public int ActivityId1;
				public bool ActivityId1Specified
				{
					get { var i = this.ActivityId1; return true; }
				}

				/// <summary>
				/// Tags 60 to 64 are five separate long times with no start/end pairing; none is
				/// checked against another.
				/// </summary>
				[ProtoBuf.ProtoMember(60, IsRequired = true)]
				public long WorldCupBeginTime;
				public bool WorldCupBeginTimeSpecified
				{
					get { var i = this.WorldCupBeginTime; return true; }
				}

				[ProtoBuf.ProtoMember(61, IsRequired = true)]
				public long WorldCupEndTime;
				public bool WorldCupEndTimeSpecified
				{
					get { var i = this.WorldCupEndTime; return true; }
				}

				[ProtoBuf.ProtoMember(62, IsRequired = true)]
				public long WorldCupPointShopEndTime;
				public bool WorldCupPointShopEndTimeSpecified
				{
					get { var i = this.WorldCupPointShopEndTime; return true; }
				}

				[ProtoBuf.ProtoMember(63, IsRequired = true)]
				public long WorldCupNotActiveTime;
				public bool WorldCupNotActiveTimeSpecified
				{
					get { var i = this.WorldCupNotActiveTime; return true; }
				}

				[ProtoBuf.ProtoMember(64, IsRequired = true)]
				public long WorldCupRankRewardTime;
				public bool WorldCupRankRewardTimeSpecified
				{
					get { var i = this.WorldCupRankRewardTime; return true; }
				}

				[ProtoBuf.ProtoMember(65, IsRequired = true)]
				public int PlayMethodBroadcastLimit;
				public bool PlayMethodBroadcastLimitSpecified
				{
					get { var i = this.PlayMethodBroadcastLimit; return true; }
				}

				/// <summary>
				/// Tags 66 to 80 are int ids declared as required; similar ids at tags 109 and 110
				/// are long, so only those two can carry values beyond int range.
				/// </summary>
				[ProtoBuf.ProtoMember(66, IsRequired = true)]
				public int RechargeActivityBaseId;
				public bool RechargeActivityBaseIdSpecified
				{
					get { var i = this.RechargeActivityBaseId; return true; }
				}

				[ProtoBuf.ProtoMember(67, IsRequired = true)]
				public int FireWorkActivityBaseId;
				public bool FireWorkActivityBaseIdSpecified
				{
					get { var i = this.FireWorkActivityBaseId; return true; }
				}

				[ProtoBuf.ProtoMember(68, IsRequired = true)]
				public int AllPeopleActivityBaseId;
				public bool AllPeopleActivityBaseIdSpecified
				{
					get { var i = this.AllPeopleActivityBaseId; return true; }
				}

				[ProtoBuf.ProtoMember(69, IsRequired = true)]
				public int RankActivityBaseId;
				public bool RankActivityBaseIdSpecified
				{
					get { var i = this.RankActivityBaseId; return true; }
				}

				[ProtoBuf.ProtoMember(70, IsRequired = true)]
				public int JiuTianActivityBaseId;
				public bool JiuTianActivityBaseIdSpecified
				{
					get { var i = this.JiuTianActivityBaseId; return true; }
				}

				[ProtoBuf.ProtoMember(71, IsRequired = true)]
				public int OneRechargeActivityBaseId;
				public bool OneRechargeActivityBaseIdSpecified
				{
					get { var i = this.OneRechargeActivityBaseId; return true; }
				}

				[ProtoBuf.ProtoMember(72, IsRequired = true)]
				public int OneConsumeActivityBaseId;
				public bool OneConsumeActivityBaseIdSpecified
				{
					get { var i = this.OneConsumeActivityBaseId; return true; }
				}

				[ProtoBuf.ProtoMember(73, IsRequired = true)]
				public int TotalRechargeActivityBaseId;
				public bool TotalRechargeActivityBaseIdSpecified
				{
					get { var i = this.TotalRechargeActivityBaseId; return true; }
				}

				[ProtoBuf.ProtoMember(74, IsRequired = true)]
				public int TotalConsumeActivityBaseId;
				public bool TotalConsumeActivityBaseIdSpecified
				{
					get { var i = this.TotalConsumeActivityBaseId; return true; }
				}

				[ProtoBuf.ProtoMember(75, IsRequired = true)]
				public int TianXingActivityBaseId;
				public bool TianXingActivityBaseIdSpecified
				{
					get { var i = this.TianXingActivityBaseId; return true; }
				}

				[ProtoBuf.ProtoMember(76, IsRequired = true)]
				public int XianShiActivityBaseId;
				public bool XianShiActivityBaseIdSpecified
				{
					get { var i = this.XianShiActivityBaseId; return true; }
				}

				[ProtoBuf.ProtoMember(77, IsRequired = true)]
				public int SignInActivityBaseId;
				public bool SignInActivityBaseIdSpecified
				{
					get { var i = this.SignInActivityBaseId; return true; }
				}

				[ProtoBuf.ProtoMember(78, IsRequired = true)]
				public int FesMonsterActivityBaseId;
				public bool FesMonsterActivityBaseIdSpecified
				{
					get { var i = this.FesMonsterActivityBaseId; return true; }
				}

				[ProtoBuf.ProtoMember(79, IsRequired = true)]
				public int FesDropActivityBaseId;
				public bool FesDropActivityBaseIdSpecified
				{
					get { var i = this.FesDropActivityBaseId; return true; }
				}

				[ProtoBuf.ProtoMember(80, IsRequired = true)]
				public int FesShopActivityBaseId;
				public bool FesShopActivityBaseIdSpecified
				{
					get { var i = this.FesShopActivityBaseId; return true; }
				}

				/// <summary>
				/// WorldServerHost is a reference type, so its Specified property tests for null
				/// instead of returning true: a null host is left out of the message, while an
				/// empty string is still written.
				/// </summary>
				[ProtoBuf.ProtoMember(81, IsRequired = false)]
				public string WorldServerHost;
				public bool WorldServerHostSpecified
				{
					get { return this.WorldServerHost != null; }
				}

				[ProtoBuf.ProtoMember(82, IsRequired = true)]
				public string InternalServerIp;
				public bool InternalServerIpSpecified
				{
					// Reports presence by a null check, in the same way as the WorldServerHost
					// property above.
					get { return this.InternalServerIp != null; }
				}

				/// <summary>
				/// Tags 83 to 112 are optional again, but each still has a Specified property that
				/// returns true, so they are written for every value, as tags 11 to 18 are.
				/// </summary>
				[ProtoBuf.ProtoMember(83, IsRequired = false)]
				public long DailyRechargeStart;
				public bool DailyRechargeStartSpecified
				{
					get { var i = this.DailyRechargeStart; return true; }
				}

				[ProtoBuf.ProtoMember(84, IsRequired = false)]
				public long DailyRechargeEnd;
				public bool DailyRechargeEndSpecified
				{
					get { var i = this.DailyRechargeEnd; return true; }
				}

				[ProtoBuf.ProtoMember(85, IsRequired = false)]
				public int DailyRechargeWorldLvl;
				public bool DailyRechargeWorldLvlSpecified
				{
					get { var i = this.DailyRechargeWorldLvl; return true; }
				}

				[ProtoBuf.ProtoMember(86, IsRequired = false)]
				public long MergeReChargeStartTime;
				public bool MergeReChargeStartTimeSpecified
				{
					get { var i = this.MergeReChargeStartTime; return true; }
				}

				[ProtoBuf.ProtoMember(87, IsRequired = false)]
				public long MergeReChargeEndTime;
				public bool MergeReChargeEndTimeSpecified
				{
					get { var i = this.MergeReChargeEndTime; return true; }
				}

				[ProtoBuf.ProtoMember(88, IsRequired = false)]
				public long MergeSignInStartTime;
				public bool MergeSignInStartTimeSpecified
				{
					get { var i = this.MergeSignInStartTime; return true; }
				}

				[ProtoBuf.ProtoMember(89, IsRequired = false)]
				public long MergeSignInEndTime;
				public bool MergeSignInEndTimeSpecified
				{
					get { var i = this.MergeSignInEndTime; return true; }
				}

				/// <summary>
				/// MergeRechageIndex stays spelled as it is; the encoding uses only tag 90, but the
				/// Specified property must match the field name letter for letter.
				/// </summary>
				[ProtoBuf.ProtoMember(90, IsRequired = false)]
				public int MergeRechageIndex;
				public bool MergeRechageIndexSpecified
				{
					get { var i = this.MergeRechageIndex; return true; }
				}

				[ProtoBuf.ProtoMember(91, IsRequired = false)]
				public int MergeReChargeWorldLvl;
				public bool MergeReChargeWorldLvlSpecified
				{
					get { var i = this.MergeReChargeWorldLvl; return true; }
				}

				[ProtoBuf.ProtoMember(92, IsRequired = false)]
				public int MergeRechargeActivityId;
				public bool MergeRechargeActivityIdSpecified
				{
					get { var i = this.MergeRechargeActivityId; return true; }
				}

				[ProtoBuf.ProtoMember(93, IsRequired = false)]
				public int MergeActivityIdSignIn;
				public bool MergeActivityIdSignInSpecified
				{
					get { var i = this.MergeActivityIdSignIn; return true; }
				}

				[ProtoBuf.ProtoMember(94, IsRequired = false)]
				public int MergeWorldLvlSignIn;
				public bool MergeWorldLvlSignInSpecified
				{
					get { var i = this.MergeWorldLvlSignIn; return true; }
				}

				[ProtoBuf.ProtoMember(95, IsRequired = false)]
				public long MergeExpAddStartTime;
				public bool MergeExpAddStartTimeSpecified
				{
					get { var i = this.MergeExpAddStartTime; return true; }
				}

				[ProtoBuf.ProtoMember(96, IsRequired = false)]
				public long MergeExpAddEndTime;
				public bool MergeExpAddEndTimeSpecified
				{
					get { var i = this.MergeExpAddEndTime; return true; }
				}

				[ProtoBuf.ProtoMember(97, IsRequired = false)]
				public long FesRandomShopStartTime;
				public bool FesRandomShopStartTimeSpecified
				{
					get { var i = this.FesRandomShopStartTime; return true; }
				}

				[ProtoBuf.ProtoMember(98, IsRequired = false)]
				public long FesRandomShopEndTime;
				public bool FesRandomShopEndTimeSpecified
				{
					get { var i = this.FesRandomShopEndTime; return true; }
				}

				[ProtoBuf.ProtoMember(99, IsRequired = false)]
				public long FesCarnivalStartTime;
				public bool FesCarnivalStartTimeSpecified
				{
					get { var i = this.FesCarnivalStartTime; return true; }
				}

				[ProtoBuf.ProtoMember(100, IsRequired = false)]
				public long FesCarnivalEndTime;
				public bool FesCarnivalEndTimeSpecified
				{
					get { var i = this.FesCarnivalEndTime; return true; }
				}

				[ProtoBuf.ProtoMember(101, IsRequired = false)]
				public int FesCarnivalActivityId;
				public bool FesCarnivalActivityIdSpecified
				{
					get { var i = this.FesCarnivalActivityId; return true; }
				}

				[ProtoBuf.ProtoMember(102, IsRequired = false)]
				public int FesRandomShopActivityId;
				public bool FesRandomShopActivityIdSpecified
				{
					get { var i = this.FesRandomShopActivityId; return true; }
				}

				[ProtoBuf.ProtoMember(103, IsRequired = false)]
				public int FesRandomShopWorldLvl;
				public bool FesRandomShopWorldLvlSpecified
				{
					get { var i = this.FesRandomShopWorldLvl; return true; }
				}

				[ProtoBuf.ProtoMember(104, IsRequired = false)]
				public int FesCarnivalWorldLvl;
				public bool FesCarnivalWorldLvlSpecified
				{
					get { var i = this.FesCarnivalWorldLvl; return true; }
				}

				[ProtoBuf.ProtoMember(105, IsRequired = false)]
				public long ExpAddStartTime;
				public bool ExpAddStartTimeSpecified
				{
					get { var i = this.ExpAddStartTime; return true; }
				}

				[ProtoBuf.ProtoMember(106, IsRequired = false)]
				public long ExpAddEndTime;
				public bool ExpAddEndTimeSpecified
				{
					get { var i = this.ExpAddEndTime; return true; }
				}

				/// <summary>
				/// LevelSealDoubleRate and LevelSealOneHalfRate are longs; this class stores
				/// whatever number is set and applies no scaling of its own.
				/// </summary>
				[ProtoBuf.ProtoMember(107, IsRequired = false)]
				public long LevelSealDoubleRate;
				public bool LevelSealDoubleRateSpecified
				{
					get { var i = this.LevelSealDoubleRate; return true; }
				}

				[ProtoBuf.ProtoMember(108, IsRequired = false)]
				public long LevelSealOneHalfRate;
				public bool LevelSealOneHalfRateSpecified
				{
					get { var i = this.LevelSealOneHalfRate; return true; }
				}

				/// <summary>
				/// FesCarnivalActivityBaseId and the three fields after it are longs, unlike the
				/// int ids at tags 66 to 80 and 101 to 102.
				/// </summary>
				[ProtoBuf.ProtoMember(109, IsRequired = false)]
				public long FesCarnivalActivityBaseId;
				public bool FesCarnivalActivityBaseIdSpecified
				{
					get { var i = this.FesCarnivalActivityBaseId; return true; }
				}

				[ProtoBuf.ProtoMember(110, IsRequired = false)]
				public long FesRandomShopActivityBaseId;
				public bool FesRandomShopActivityBaseIdSpecified
				{
					get { var i = this.FesRandomShopActivityBaseId; return true; }
				}

				[ProtoBuf.ProtoMember(111, IsRequired = false)]
				public long MergeExpAddActivityId;
				public bool MergeExpAddActivityIdSpecified
				{
					get { var i = this.MergeExpAddActivityId; return true; }
				}

				[ProtoBuf.ProtoMember(112, IsRequired = false)]
				public long ExpAddActivityId;
				public bool ExpAddActivityIdSpecified
				{
					get { var i = this.ExpAddActivityId; return true; }
				}

				/// <summary>
				/// From tag 113 on, members are optional and have no Specified property, so
				/// protobuf-net's zero-as-default rule decides whether each is written:
				/// FesGroupPointStartTime = 0 is skipped, and a reader that finds no tag 113 leaves
				/// the field at 0, so the round trip still yields 0.
				/// </summary>
				[ProtoBuf.ProtoMember(113, IsRequired = false)]
				public long FesGroupPointStartTime;

				[ProtoBuf.ProtoMember(114, IsRequired = false)]
				public long FesGroupPointEndTime;

				[ProtoBuf.ProtoMember(115, IsRequired = false)]
				public long FesGroupPointABId;

				/// <summary>
				/// FesGroupPointIndex is a long, while the index fields at tags 23 to 26 and 90 are
				/// ints.
				/// </summary>
				[ProtoBuf.ProtoMember(116, IsRequired = false)]
				public long FesGroupPointIndex;

				[ProtoBuf.ProtoMember(117, IsRequired = false)]
				public long FesGroupPointTAId;

				[ProtoBuf.ProtoMember(118, IsRequired = false)]
				public long SnowCarnivalStartTime;

				[ProtoBuf.ProtoMember(119, IsRequired = false)]
				public long SnowCarnivalEndTime;

				/// <summary>
				/// SnowCarnivalTAId is declared int, while FesGroupPointTAId at tag 117 is long.
				/// </summary>
				[ProtoBuf.ProtoMember(120, IsRequired = false)]
				public int SnowCarnivalTAId;

				[ProtoBuf.ProtoMember(121, IsRequired = false)]
				public long FesInvestStartTime;

				[ProtoBuf.ProtoMember(122, IsRequired = false)]
				public long FesInvestEndTime;

				/// <summary>
				/// The ST and ET suffixes are kept as they stand; like the other start and end
				/// members these are longs with no ordering check in this class.
				/// </summary>
				[ProtoBuf.ProtoMember(123, IsRequired = false)]
				public long SpringFestivalRedPacketST;

				[ProtoBuf.ProtoMember(124, IsRequired = false)]
				public long SpringFestivalRedPacketET;

				[ProtoBuf.ProtoMember(125, IsRequired = false)]
				public long SpringFestivalShopStartTime;

				[ProtoBuf.ProtoMember(126, IsRequired = false)]
				public long SpringFestivalShopEndTime;

				/// <summary>
				/// SpringFestivalShopABId is an int, while FesGroupPointABId at tag 115 is a long.
				/// </summary>
				[ProtoBuf.ProtoMember(127, IsRequired = false)]
				public int SpringFestivalShopABId;

				[ProtoBuf.ProtoMember(128, IsRequired = false)]
				public long KaiMenLiShiStartTime;

				[ProtoBuf.ProtoMember(129, IsRequired = false)]
				public long KaiMenLiShiEndTime;

				[ProtoBuf.ProtoMember(130, IsRequired = false)]
				public long LuckyRollStartTime;

				/// <summary>
				/// Named with a Set prefix, unlike LuckyRollStartTime at tag 130; the wire uses
				/// only tag 131, so the prefix has no effect on the encoding.
				/// </summary>
				[ProtoBuf.ProtoMember(131, IsRequired = false)]
				public long SetLuckyRollEndTime;

				/// <summary>
				/// Tag 132 is the highest tag in use; a new member needs an unused tag such as 133,
				/// because reusing any of 1 to 132 makes old and new peers read each other's values
				/// into the wrong field.
				/// </summary>
				[ProtoBuf.ProtoMember(132, IsRequired = false)]
				public int LuckyRollABId;

			}

		}

	}

}
