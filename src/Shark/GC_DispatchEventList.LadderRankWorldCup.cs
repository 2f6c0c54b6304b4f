/*
 * Declares protobuf-net message contracts for ladder rankings, JingXiXianGou offers, world cup
 * betting and its shop, ghost equipping, and the end results of TianDaoShengYuan and
 * HuanTianShengDian, all nested in GC_DispatchEventList.GC_SearchFriend_Ret. Each class carries
 * its own ushort number in MessageAttribute, running from 901 to 934 in declaration order, and
 * ProtoMember tags that fix its wire layout. Several messages embed others declared here:
 * LGC_RetLadderRank holds LadderPlayerUnit rows, GC_WorldCupData_Ret holds a GCLastMatchData, and
 * the world cup shop and rank replies hold GCWorldCupRankReward lists. The XxxSpecified properties
 * serve protobuf-net's member-presence check; on value-type fields they compare against null and
 * so always return true.
 */
namespace Shark
{
	using System;
	using System.Collections.Generic;
	using ProtoBuf;

	public partial class GC_DispatchEventList
	{
		public partial class GC_SearchFriend_Ret
		{
			/// <summary>
			/// 领取荣誉榜奖励
			/// </summary>
			[global::MessageAttribute((ushort)901)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_RequestLadderHonorAward
			{
				/// <summary>
				/// 梯子类型
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int LadderType;

				/// <summary>
				/// 领取第几个奖励
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public int AwardIdx;

				/// <summary>
				/// protobuf-net looks for a public bool named after a member plus Specified before
				/// writing that member. LadderType is a non-nullable int, so comparing it with null
				/// yields true for every value, and the field is written even when it holds 0.
				/// </summary>
				public bool LadderTypeSpecified
				{
					get { return LadderType != null; }
				}

				/// <summary>
				/// Uses the same always-true pattern as LadderTypeSpecified, so an AwardIdx of 0
				/// goes on the wire rather than being omitted.
				/// </summary>
				public bool AwardIdxSpecified
				{
					get { return AwardIdx != null; }
				}
			}

			/// <summary>
			/// Holds one row of a ladder ranking and is carried in LGC_RetLadderRank.Rank. Fields 1
			/// to 8 are marked required, and VipLvl at tag 9 is the only optional one.
			/// </summary>
			[global::MessageAttribute((ushort)902)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class LadderPlayerUnit
			{
				/// <summary>
				/// 排名
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Rank;

				/// <summary>
				/// 名称
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public string CharName;

				/// <summary>
				/// 门派
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
				public int MenpaiExtra;

				/// <summary>
				/// 战斗力
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
				public long FightScore;

				/// <summary>
				/// 平台
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
				public string PlatformName;

				/// <summary>
				/// 服务器名称
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true)]
				public string ServerName;

				/// <summary>
				/// 天梯分数
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true)]
				public int LadderScore;

				/// <summary>
				/// 角色Guid
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = true)]
				public long CharGuid;

				/// <summary>
				/// Marked optional, but VipLvlSpecified always returns true, so a VipLvl of 0 is
				/// still serialized. Tag 9 must stay unique within this class.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false)]
				public int VipLvl;

				public bool RankSpecified
				{
					get { return Rank != null; }
				}

				/// <summary>
				/// Unlike the int and long checks in this class, this one can return false: a null
				/// CharName reports false. PlatformNameSpecified and ServerNameSpecified behave the
				/// same for their strings. An empty string still counts as present.
				/// </summary>
				public bool CharNameSpecified
				{
					get { return CharName != null; }
				}

				public bool MenpaiExtraSpecified
				{
					get { return MenpaiExtra != null; }
				}

				public bool FightScoreSpecified
				{
					// FightScore is a long, so the null comparison is true for any value,
					// including 0 and negative numbers. CharGuidSpecified works the same way.
					get { return FightScore != null; }
				}

				public bool PlatformNameSpecified
				{
					get { return PlatformName != null; }
				}

				public bool ServerNameSpecified
				{
					get { return ServerName != null; }
				}

				public bool LadderScoreSpecified
				{
					get { return LadderScore != null; }
				}

				public bool CharGuidSpecified
				{
					get { return CharGuid != null; }
				}

				public bool VipLvlSpecified
				{
					get { return VipLvl != null; }
				}
			}

			/// <summary>
			/// Asks for the ranking of one season. ServerIp and MyCharGuid are optional, and
			/// LGC_RetLadderRank carries SeasonId and MyCharGuid under the same tags 1 and 3.
			/// </summary>
			[global::MessageAttribute((ushort)903)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CGL_RequstLadderRank
			{
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int SeasonId;

				/// <summary>
				/// When ServerIp is left null, ServerIpSpecified returns false. That makes it the
				/// only member of this class whose presence check can say no.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false)]
				public string ServerIp;

				/// <summary>
				/// Optional in the attribute, but MyCharGuidSpecified is always true, so 0 is
				/// written when nothing was assigned.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false)]
				public long MyCharGuid;

				public bool SeasonIdSpecified
				{
					get { return SeasonId != null; }
				}

				public bool ServerIpSpecified
				{
					get { return ServerIp != null; }
				}

				public bool MyCharGuidSpecified
				{
					get { return MyCharGuid != null; }
				}
			}

			[global::MessageAttribute((ushort)904)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class LGC_RetLadderRank
			{
				/// <summary>
				/// Required int under tag 1, matching SeasonId in CGL_RequstLadderRank.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int SeasonId;

				/// <summary>
				/// Starts as an empty list rather than null, so code can iterate a reply that
				/// carried no tag 2 entries without a null check. protobuf-net adds each decoded
				/// LadderPlayerUnit to the existing list, so decoding into a reused instance
				/// appends to the earlier rows.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
				public List<GC_DispatchEventList.GC_SearchFriend_Ret.LadderPlayerUnit> Rank = new List<GC_DispatchEventList.GC_SearchFriend_Ret.LadderPlayerUnit>();

				/// <summary>
				/// Optional long under tag 3, the same tag CGL_RequstLadderRank uses for its
				/// MyCharGuid.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false)]
				public long MyCharGuid;

				[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false)]
				public int CompletedSeasonNum;

				public bool SeasonIdSpecified
				{
					get { return SeasonId != null; }
				}

				public bool MyCharGuidSpecified
				{
					get { return MyCharGuid != null; }
				}

				public bool CompletedSeasonNumSpecified
				{
					get { return CompletedSeasonNum != null; }
				}
			}

			/// <summary>
			/// Names a target character by TargetCharGuid within SeasonId. LGC_RetCharDetail,
			/// numbered next, carries an SMDFullUserData plus the same MyCharGuid field.
			/// </summary>
			[global::MessageAttribute((ushort)905)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CGL_RequstCharDetail
			{
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int SeasonId;

				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public long TargetCharGuid;

				/// <summary>
				/// When ServerIp is null, ServerIpSpecified returns false. Every other member here
				/// is a value type whose check is always true.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false)]
				public string ServerIp;

				[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false)]
				public long MyCharGuid;

				public bool SeasonIdSpecified
				{
					get { return SeasonId != null; }
				}

				public bool TargetCharGuidSpecified
				{
					get { return TargetCharGuid != null; }
				}

				public bool ServerIpSpecified
				{
					get { return ServerIp != null; }
				}

				public bool MyCharGuidSpecified
				{
					get { return MyCharGuid != null; }
				}
			}

			[global::MessageAttribute((ushort)906)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class LGC_RetCharDetail
			{
				/// <summary>
				/// Holds a nested message whose type is not declared in this class. When it is
				/// null, CharDataSpecified returns false.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDFullUserData CharData;

				/// <summary>
				/// Optional long that is written even when 0, because MyCharGuidSpecified cannot
				/// return false.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false)]
				public long MyCharGuid;

				public bool CharDataSpecified
				{
					get { return CharData != null; }
				}

				public bool MyCharGuidSpecified
				{
					get { return MyCharGuid != null; }
				}
			}

			/// <summary>
			/// 增加惊喜限购的推送
			/// </summary>
			[global::MessageAttribute((ushort)907)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_AddJingXiXianGou
			{
				/// <summary>
				/// id
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Id;

				/// <summary>
				/// 消失时间
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public long DelTime;

				public bool IdSpecified
				{
					get { return Id != null; }
				}

				/// <summary>
				/// DelTime is a long, so this check holds for every value, and a DelTime of 0 is
				/// still sent.
				/// </summary>
				public bool DelTimeSpecified
				{
					get { return DelTime != null; }
				}
			}

			/// <summary>
			/// 购买惊喜限购
			/// </summary>
			[global::MessageAttribute((ushort)908)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_BuyJingXiXianGou_Ask
			{
				/// <summary>
				/// id
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Id;

				/// <summary>
				/// CG_BuyJingXiXianGou_Ask, GC_AddJingXiXianGou and GC_BuyJingXiXianGou_Ret all put
				/// their int Id under tag 1.
				/// </summary>
				public bool IdSpecified
				{
					get { return Id != null; }
				}
			}

			/// <summary>
			/// 返回惊喜限购
			/// </summary>
			[global::MessageAttribute((ushort)909)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_BuyJingXiXianGou_Ret
			{
				/// <summary>
				/// 物品id
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Id;

				/// <summary>
				/// An int with no meaning fixed by this class. It is required under tag 2 and
				/// always written by its Specified check.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public int Result;

				public bool IdSpecified
				{
					get { return Id != null; }
				}

				public bool ResultSpecified
				{
					get { return Result != null; }
				}
			}

			/// <summary>
			/// 改变公会的提示信息
			/// </summary>
			[global::MessageAttribute((ushort)910)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_ChangeGuildTip
			{
				/// <summary>
				/// 发送的提示信息
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public string Message;

				/// <summary>
				/// Only a null Message reports false here; an empty string still counts as present
				/// and is written.
				/// </summary>
				public bool MessageSpecified
				{
					get { return Message != null; }
				}
			}

			/// <summary>
			/// Carries only RewardType. GC_DrawOppoReward_Ret repeats it under the same tag 1 and
			/// adds Result under tag 2.
			/// </summary>
			[global::MessageAttribute((ushort)911)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_DrawOppoReward_Ask
			{
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int RewardType;

				public bool RewardTypeSpecified
				{
					get { return RewardType != null; }
				}
			}

			[global::MessageAttribute((ushort)912)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_DrawOppoReward_Ret
			{
				/// <summary>
				/// Required int under tag 1, the same tag and name as in CG_DrawOppoReward_Ask.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int RewardType;

				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public int Result;

				public bool RewardTypeSpecified
				{
					get { return RewardType != null; }
				}

				public bool ResultSpecified
				{
					get { return Result != null; }
				}
			}

			/// <summary>
			/// A single-int message whose Type goes out under tag 1 whatever its value, including
			/// 0.
			/// </summary>
			[global::MessageAttribute((ushort)913)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_OppoPrintPoint_Ask
			{
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Type;

				public bool TypeSpecified
				{
					get { return Type != null; }
				}
			}

			/// <summary>
			/// 请求世界杯信息
			/// </summary>
			[global::MessageAttribute((ushort)914)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_RequestWorldCupData
			{
				/// <summary>
				/// Type is the only member and is always written, so a request with Type 0 still
				/// carries tag 1.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Type;

				public bool TypeSpecified
				{
					get { return Type != null; }
				}
			}

			/// <summary>
			/// Describes one match with two team ids and then three parallel groups (Team1, Team2,
			/// Draw): odds, bettor counts and world cup points spent. These are followed by the
			/// start time, the bet cap, the draw flag and an optional GCLastMatchData.
			/// </summary>
			[global::MessageAttribute((ushort)915)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_WorldCupData_Ret
			{
				/// <summary>
				/// 比赛的唯一id
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int MatchId;

				/// <summary>
				/// 球队1id
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public int Team1Id;

				/// <summary>
				/// 球队2id
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
				public int Team2Id;

				/// <summary>
				/// 下注球队1的赔率
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
				public float BetTeam1Rate;

				/// <summary>
				/// 下注球队2的赔率
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
				public float BetTeam2Rate;

				/// <summary>
				/// 下注平局的赔率
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true)]
				public float BetDrawRate;

				/// <summary>
				/// 下注球队1的人数
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true)]
				public int BetTeam1PlayerCount;

				/// <summary>
				/// 下注球队2的人数
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = true)]
				public int BetTeam2PlayerCount;

				/// <summary>
				/// 下注平局的人数
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = true)]
				public int BetDrawPlayerCount;

				/// <summary>
				/// 下注球队1的花费世界杯积分
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = true)]
				public int BetTeam1WorldCupPoint;

				/// <summary>
				/// 下注球队2的花费世界杯积分
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = true)]
				public int BetTeam2WorldCupPoint;

				/// <summary>
				/// 下注平局的花费世界杯积分
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = true)]
				public int BetDrawWorldCupPoint;

				/// <summary>
				/// 比赛开始的时间
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = true)]
				public long MatchBeginTime;

				/// <summary>
				/// 最大下注
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = true)]
				public int MaxBetPoint;

				/// <summary>
				/// A required bool under tag 15. Because IsCanDrawSpecified is always true, false
				/// is sent explicitly rather than left out.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(15, IsRequired = true)]
				public bool IsCanDraw;

				/// <summary>
				/// 上一届比赛信息
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(16, IsRequired = false)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.GCLastMatchData LastMatchInfo;

				public bool MatchIdSpecified
				{
					get { return MatchId != null; }
				}

				public bool Team1IdSpecified
				{
					get { return Team1Id != null; }
				}

				public bool Team2IdSpecified
				{
					get { return Team2Id != null; }
				}

				/// <summary>
				/// BetTeam1Rate is a float, which goes on the wire as a fixed 4-byte protobuf
				/// float. This check is true for every value, NaN included, and the same holds for
				/// the other two rate checks.
				/// </summary>
				public bool BetTeam1RateSpecified
				{
					get { return BetTeam1Rate != null; }
				}

				public bool BetTeam2RateSpecified
				{
					get { return BetTeam2Rate != null; }
				}

				public bool BetDrawRateSpecified
				{
					get { return BetDrawRate != null; }
				}

				public bool BetTeam1PlayerCountSpecified
				{
					get { return BetTeam1PlayerCount != null; }
				}

				public bool BetTeam2PlayerCountSpecified
				{
					get { return BetTeam2PlayerCount != null; }
				}

				public bool BetDrawPlayerCountSpecified
				{
					get { return BetDrawPlayerCount != null; }
				}

				public bool BetTeam1WorldCupPointSpecified
				{
					get { return BetTeam1WorldCupPoint != null; }
				}

				public bool BetTeam2WorldCupPointSpecified
				{
					get { return BetTeam2WorldCupPoint != null; }
				}

				public bool BetDrawWorldCupPointSpecified
				{
					get { return BetDrawWorldCupPoint != null; }
				}

				/// <summary>
				/// MatchBeginTime is a long, which protobuf-net encodes as a varint by default, so
				/// a negative value takes ten bytes. Its presence check is always true.
				/// </summary>
				public bool MatchBeginTimeSpecified
				{
					get { return MatchBeginTime != null; }
				}

				public bool MaxBetPointSpecified
				{
					get { return MaxBetPoint != null; }
				}

				public bool IsCanDrawSpecified
				{
					get { return IsCanDraw != null; }
				}

				/// <summary>
				/// The only check in this class that can fail: a null LastMatchInfo reports false,
				/// which matches its optional tag 16.
				/// </summary>
				public bool LastMatchInfoSpecified
				{
					get { return LastMatchInfo != null; }
				}
			}

			/// <summary>
			/// 上一届比赛信息
			/// </summary>
			[global::MessageAttribute((ushort)916)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GCLastMatchData
			{
				/// <summary>
				/// 球队1id
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Team1Id;

				/// <summary>
				/// 球队2id
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public int Team2Id;

				/// <summary>
				/// 球队1比分
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
				public int Team1Goal;

				/// <summary>
				/// 球队2比分
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
				public int Team2Goal;

				/// <summary>
				/// Required int under tag 5, alongside the team ids and goals of the earlier match.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
				public int Point;

				public bool Team1IdSpecified
				{
					get { return Team1Id != null; }
				}

				public bool Team2IdSpecified
				{
					get { return Team2Id != null; }
				}

				public bool Team1GoalSpecified
				{
					get { return Team1Goal != null; }
				}

				public bool Team2GoalSpecified
				{
					get { return Team2Goal != null; }
				}

				public bool PointSpecified
				{
					get { return Point != null; }
				}
			}

			/// <summary>
			/// 世界杯商店自己剩余购买情况
			/// </summary>
			[global::MessageAttribute((ushort)917)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_WorldCupShopData_Ret
			{
				/// <summary>
				/// Both lists in this reply start empty, so a reply that sends no entries leaves
				/// them empty instead of null.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
				public List<GC_DispatchEventList.GC_SearchFriend_Ret.GCWorldCupShopData> WorldCupShopData = new List<GC_DispatchEventList.GC_SearchFriend_Ret.GCWorldCupShopData>();

				/// <summary>
				/// Reuses GCWorldCupRankReward, the same pair of item-id and count lists that
				/// GC_WorldCupRank_Ret uses for rank rewards.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
				public List<GC_DispatchEventList.GC_SearchFriend_Ret.GCWorldCupRankReward> WorldCupItemUseList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.GCWorldCupRankReward>();
			}

			/// <summary>
			/// Describes one shop entry. Going by the field comments, BuyCount is the remaining
			/// purchases and Limit the cap. No code here keeps BuyCount between 0 and Limit.
			/// </summary>
			[global::MessageAttribute((ushort)918)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GCWorldCupShopData
			{
				/// <summary>
				/// 商品id
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Id;

				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public int Type;

				/// <summary>
				/// 物品id
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
				public int ItemId;

				/// <summary>
				/// 消耗的世界杯积分
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
				public int MoneyCost;

				/// <summary>
				/// 剩余购买次数
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
				public int BuyCount;

				/// <summary>
				/// 限购次数
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true)]
				public int Limit;

				public bool IdSpecified
				{
					get { return Id != null; }
				}

				public bool TypeSpecified
				{
					get { return Type != null; }
				}

				public bool ItemIdSpecified
				{
					get { return ItemId != null; }
				}

				public bool MoneyCostSpecified
				{
					get { return MoneyCost != null; }
				}

				public bool BuyCountSpecified
				{
					get { return BuyCount != null; }
				}

				public bool LimitSpecified
				{
					get { return Limit != null; }
				}
			}

			/// <summary>
			/// 返回世界杯排名
			/// </summary>
			[global::MessageAttribute((ushort)919)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_WorldCupRank_Ret
			{
				/// <summary>
				/// 排名玩家数据
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
				public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDWorldCupRankUnit> RankList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDWorldCupRankUnit>();

				/// <summary>
				/// Each entry is a GCWorldCupRankReward, which is itself two parallel int lists.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
				public List<GC_DispatchEventList.GC_SearchFriend_Ret.GCWorldCupRankReward> RankRewardList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.GCWorldCupRankReward>();

				/// <summary>
				/// 玩家自己的世界杯积分
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
				public int WorldCupPoint;

				/// <summary>
				/// Optional under tag 4, but RankSpecified is always true, so a Rank of 0 is still
				/// written.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false)]
				public int Rank;

				public bool WorldCupPointSpecified
				{
					get { return WorldCupPoint != null; }
				}

				public bool RankSpecified
				{
					get { return Rank != null; }
				}
			}

			/// <summary>
			/// Stores item ids and counts as two separate repeated int fields. Without IsPacked,
			/// protobuf-net writes each element with its own tag. The lists are independent, so any
			/// pairing is by position only, and nothing here keeps their lengths equal.
			/// </summary>
			[global::MessageAttribute((ushort)920)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GCWorldCupRankReward
			{
				/// <summary>
				/// 道具ID
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
				public List<int> RewardItemList = new List<int>();

				/// <summary>
				/// 数量
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
				public List<int> RewardItemCount = new List<int>();
			}

			/// <summary>
			/// 世界杯竞猜
			/// </summary>
			[global::MessageAttribute((ushort)921)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_BetWorldCup_Ask
			{
				/// <summary>
				/// 比赛的唯一id
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int MatchId;

				/// <summary>
				/// 竞猜积分数目
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public int Point;

				/// <summary>
				/// Undocumented int under tag 3. GC_BetWorldCup_Ret carries MatchId, Point and Type
				/// under the same three tags.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
				public int Type;

				public bool MatchIdSpecified
				{
					get { return MatchId != null; }
				}

				public bool PointSpecified
				{
					get { return Point != null; }
				}

				public bool TypeSpecified
				{
					get { return Type != null; }
				}
			}

			[global::MessageAttribute((ushort)922)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_BetWorldCup_Ret
			{
				/// <summary>
				/// 比赛的唯一id
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int MatchId;

				/// <summary>
				/// 竞猜积分数目
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public int Point;

				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
				public int Type;

				public bool MatchIdSpecified
				{
					get { return MatchId != null; }
				}

				public bool PointSpecified
				{
					get { return Point != null; }
				}

				public bool TypeSpecified
				{
					get { return Type != null; }
				}
			}

			/// <summary>
			/// 购买物品
			/// </summary>
			[global::MessageAttribute((ushort)923)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_BuyWorldCupShopItem
			{
				/// <summary>
				/// 商品id
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Id;

				/// <summary>
				/// 购买数目
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public int Count;

				public bool IdSpecified
				{
					get { return Id != null; }
				}

				public bool CountSpecified
				{
					get { return Count != null; }
				}
			}

			/// <summary>
			/// 购买物品返回
			/// </summary>
			[global::MessageAttribute((ushort)924)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_BuyWorldCupShopItem_Ret
			{
				/// <summary>
				/// 商品id
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Id;

				/// <summary>
				/// 购买数目
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public int Count;

				/// <summary>
				/// GC_BuyWorldCupShopItem_Ret repeats Id and Count from CG_BuyWorldCupShopItem
				/// under the identical tags 1 and 2.
				/// </summary>
				public bool IdSpecified
				{
					get { return Id != null; }
				}

				public bool CountSpecified
				{
					get { return Count != null; }
				}
			}

			/// <summary>
			/// Has no members, so its serialized body is empty. Only its type and its
			/// MessageAttribute number set it apart.
			/// </summary>
			[global::MessageAttribute((ushort)925)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_WorldCupMatchChange
			{
			}

			/// <summary>
			/// Pairs an int ObjId with a long HpMax. Both are required, and both Specified checks
			/// are always true.
			/// </summary>
			[global::MessageAttribute((ushort)926)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_UpdateObjHpMax
			{
				/// <summary>
				/// 实体ObjId
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int ObjId;

				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public long HpMax;

				public bool ObjIdSpecified
				{
					get { return ObjId != null; }
				}

				public bool HpMaxSpecified
				{
					get { return HpMax != null; }
				}
			}

			/// <summary>
			/// 佩戴鬼物
			/// </summary>
			[global::MessageAttribute((ushort)927)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_EquipGhost_Ask
			{
				/// <summary>
				/// Selects the operation for CG_EquipGhost_Ask. Param under tag 2 is optional, but
				/// its Specified check is always true, so 0 is still sent.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int OptType;

				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false)]
				public int Param;

				public bool OptTypeSpecified
				{
					get { return OptType != null; }
				}

				public bool ParamSpecified
				{
					get { return Param != null; }
				}
			}

			[global::MessageAttribute((ushort)928)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_EquipGhost_Ret
			{
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int OptType;

				/// <summary>
				/// Holds repeated SMDEquipFuLingUnit entries and starts empty. GhostUnit under tag
				/// 3 is a single entry of the same type and may be null.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
				public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipFuLingUnit> GhostList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipFuLingUnit>();

				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipFuLingUnit GhostUnit;

				[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false)]
				public int HuLingGongLevel;

				[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false)]
				public int HuLingYuLevel;

				public bool OptTypeSpecified
				{
					get { return OptType != null; }
				}

				/// <summary>
				/// GhostUnit is a reference type, so this is the only check in the class that can
				/// return false. The level checks below always return true.
				/// </summary>
				public bool GhostUnitSpecified
				{
					get { return GhostUnit != null; }
				}

				public bool HuLingGongLevelSpecified
				{
					get { return HuLingGongLevel != null; }
				}

				public bool HuLingYuLevelSpecified
				{
					get { return HuLingYuLevel != null; }
				}
			}

			/// <summary>
			/// 本源之地初始化
			/// </summary>
			[global::MessageAttribute((ushort)929)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_TianDaoShengYuanInit
			{
			}

			/// <summary>
			/// 本源之地结束
			/// </summary>
			[global::MessageAttribute((ushort)930)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_TianDaoShengYuanEnd
			{
				/// <summary>
				/// Because IsWinSpecified is always true, a loss goes out as an explicit false
				/// under tag 1.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public bool IsWin;

				/// <summary>
				/// 结算用时
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public int Time;

				/// <summary>
				/// 高级道具id
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
				public List<int> ItemIdList_1 = new List<int>();

				/// <summary>
				/// 高级道具数量
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
				public List<int> ItemNumList_1 = new List<int>();

				[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
				public long Exp;

				/// <summary>
				/// Required int under tag 6, placed between Exp and the second pair of item lists.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true)]
				public int CSEvaluation;

				/// <summary>
				/// The second pair of id and count lists, mirroring ItemIdList_1 and ItemNumList_1
				/// at tags 3 and 4. No code here keeps the two lists of a pair the same length.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
				public List<int> ItemIdList_2 = new List<int>();

				[global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
				public List<int> ItemNumList_2 = new List<int>();

				/// <summary>
				/// 积分排名
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = true)]
				public int Index;

				/// <summary>
				/// Repeated SMDBenYuanItemUnit messages, starting empty. BenYuanList2 under tag 11
				/// has the same element type.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
				public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit> BenYuanList1 = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit>();

				[global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
				public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit> BenYuanList2 = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit>();

				public bool IsWinSpecified
				{
					get { return IsWin != null; }
				}

				public bool TimeSpecified
				{
					get { return Time != null; }
				}

				public bool ExpSpecified
				{
					get { return Exp != null; }
				}

				public bool CSEvaluationSpecified
				{
					get { return CSEvaluation != null; }
				}

				public bool IndexSpecified
				{
					get { return Index != null; }
				}
			}

			/// <summary>
			/// 幻天圣殿的阶段
			/// </summary>
			[global::MessageAttribute((ushort)931)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_HuanTianShengDianStage
			{
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int State;

				/// <summary>
				/// State under tag 1 is always written, including a value of 0.
				/// </summary>
				public bool StateSpecified
				{
					get { return State != null; }
				}
			}

			/// <summary>
			/// 幻天圣殿结束
			/// </summary>
			[global::MessageAttribute((ushort)932)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_HuanTianShenDianEnd
			{
				/// <summary>
				/// Shares IsWin, Time, the item id and count lists, and Exp with
				/// GC_TianDaoShengYuanEnd under the same tags 1 to 5. It lacks that message's
				/// fields 6 to 11.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public bool IsWin;

				/// <summary>
				/// 结算用时
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public int Time;

				/// <summary>
				/// 结算显示用
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
				public List<int> ItemIdList = new List<int>();

				/// <summary>
				/// Parallel to ItemIdList by position only, and nothing here enforces equal
				/// lengths.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
				public List<int> ItemNumList = new List<int>();

				[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
				public long Exp;

				public bool IsWinSpecified
				{
					get { return IsWin != null; }
				}

				public bool TimeSpecified
				{
					get { return Time != null; }
				}

				public bool ExpSpecified
				{
					get { return Exp != null; }
				}
			}

			/// <summary>
			/// The bool OpenType is the only member. GC_TianDaoShengYuanRank carries a bool of the
			/// same name under the same tag 1.
			/// </summary>
			[global::MessageAttribute((ushort)933)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_OpenTianDaoShengYuanRank
			{
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public bool OpenType;

				public bool OpenTypeSpecified
				{
					get { return OpenType != null; }
				}
			}

			[global::MessageAttribute((ushort)934)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public partial class GC_TianDaoShengYuanRank
			{
				/// <summary>
				/// Required bool. OpenTypeSpecified is always true, so false is written explicitly
				/// rather than omitted.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public bool OpenType;

				public bool OpenTypeSpecified
				{
					get { return OpenType != null; }
				}
			}
		}
	}
}
