/*
 * Declares protobuf-net message contracts nested inside GC_SearchFriend_Ret. They cover avatar
 * part colours, an incantation roll prompt, guild battle leagues and rounds, wings, warehouse
 * names, quiz activity results, and a large global snapshot holding rankings, boss lists and
 * cloud-purchase records. The classes refer to each other as fields or in lists: SMDGlobalData
 * reaches SMDRankActData, SMDYunGouData and SMDLastActivityData, and SMDGuildBattle reaches its
 * leagues and champion. None of the classes has logic; protobuf-net fills their fields on read and
 * walks them on write, using ProtoMember tag numbers as the wire identity. Each per-field
 * Specified property reports whether a value is present: those on value types answer true, and
 * those on strings and nested messages answer true only for a non-null reference.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;

namespace Shark
{
	public partial class GC_DispatchEventList
	{
		/// <summary>
		/// 查找好友返回
		/// </summary>
		[Message(355)]
		[ProtoContract()]
		public partial class GC_SearchFriend_Ret
		{
				/// <summary>
			/// 时装和翅膀颜色选择
			/// </summary>
			[Message(1259)]
			[ProtoContract()]
			public class SMDAvatarPartUnit
			{
				// 时装ID
				[ProtoMember(1, IsRequired = true)]
				public int AvatarId;
				// 部件ID(0表示时装身体，1表示时装翅膀)
				[ProtoMember(2, IsRequired = true)]
				public int PartId;
				// 选择的颜色索引
				[ProtoMember(3, IsRequired = true)]
				public int SelectIndex;
				/// <summary>
				/// protobuf-net looks for a bool property named after a member plus Specified to
				/// decide whether that member is present. This getter returns true for every
				/// AvatarId, 0 included, so the field always counts as set.
				/// </summary>
				public bool AvatarIdSpecified
				{
					get
					{
						// The local is never used; the getter's answer comes only from the return
						// below.
						var dummy = AvatarId;
						return true;
					}
				}
				/// <summary>
				/// PartId reports present for every value, so a 0, which the field comment gives as
				/// the body part, is never reported absent by this check.
				/// </summary>
				public bool PartIdSpecified
				{
					get
					{
						var dummy = PartId;
						return true;
					}
				}
				/// <summary>
				/// SelectIndex reports present for every index, the first index 0 included.
				/// </summary>
				public bool SelectIndexSpecified
				{
					get
					{
						var dummy = SelectIndex;
						return true;
					}
				}
				// 已收集颜色列表
				[ProtoMember(4)]
				public List<SMDAvatarPartColor> Colors = new List<SMDAvatarPartColor>();
			}
				/// <summary>
			/// 时装和翅膀颜色
			/// </summary>
			[Message(1260)]
			[ProtoContract()]
			public class SMDAvatarPartColor
			{
				// 颜色ID(第一位表示颜色序号，2-3位等级，4-5位段限，其他为0)
				[ProtoMember(1, IsRequired = true)]
				public int ColorId;
				// 颜色的客户端ID(该ID在Avatar.bytes内的Avatar.Part里)
				[ProtoMember(2, IsRequired = true)]
				public int Color;
				/// <summary>
				/// ColorId reports present for any int, and this class does not check the packed
				/// digits described above, so zero or negative values pass through unchanged.
				/// </summary>
				public bool ColorIdSpecified
				{
					get
					{
						var dummy = ColorId;
						return true;
					}
				}
				/// <summary>
				/// Color likewise reports present for every value.
				/// </summary>
				public bool ColorSpecified
				{
					get
					{
						var dummy = Color;
						return true;
					}
				}
			}
				/// <summary>
			/// 特殊咒文UI,roll点
			/// </summary>
			[Message(1261)]
			[ProtoContract()]
			public class SMDOpenTemporaryIncantationUI
			{
				// 物品ID
				[ProtoMember(1, IsRequired = true)]
				public int RequestItemId;
				// 请求玩家GUID
				[ProtoMember(2, IsRequired = true)]
				public long RequestPlayerId;
				// 请求玩家名称
				[ProtoMember(3, IsRequired = true)]
				public string RequestName;
				// 请求时间
				[ProtoMember(4, IsRequired = true)]
				public long RequestTime;
				// 请求玩家是否是你自己
				[ProtoMember(5, IsRequired = true)]
				public bool IsMe;
				// 施法者名称
				[ProtoMember(6, IsRequired = true)]
				public string IncantationerName;
				// UI类型
				[ProtoMember(7, IsRequired = true)]
				public int UIType;
				// 施法者是否是你自己
				[ProtoMember(8, IsRequired = true)]
				public bool IncantationerIsMe;
				// 请求玩家是否是你自己
				[ProtoMember(9, IsRequired = true)]
				public bool RequestNameIsMe;
				/// <summary>
				/// Every value-type member of this message reports present, so IsMe = false or
				/// UIType = 0 still counts as set.
				/// </summary>
				public bool RequestItemIdSpecified
				{
					get
					{
						var dummy = RequestItemId;
						return true;
					}
				}
				public bool RequestPlayerIdSpecified
				{
					get
					{
						var dummy = RequestPlayerId;
						return true;
					}
				}
				/// <summary>
				/// Strings are reference types, so presence here means non-null: a null RequestName
				/// reports absent, while an empty string reports present.
				/// </summary>
				public bool RequestNameSpecified
				{
					get
					{
						return RequestName != null;
					}
				}
				/// <summary>
				/// RequestTime is a long and reports present even at 0.
				/// </summary>
				public bool RequestTimeSpecified
				{
					get
					{
						var dummy = RequestTime;
						return true;
					}
				}
				public bool IsMeSpecified
				{
					get
					{
						var dummy = IsMe;
						return true;
					}
				}
				/// <summary>
				/// IncantationerName follows the same null rule as RequestName.
				/// </summary>
				public bool IncantationerNameSpecified
				{
					get
					{
						return IncantationerName != null;
					}
				}
				public bool UITypeSpecified
				{
					get
					{
						var dummy = UIType;
						return true;
					}
				}
				public bool IncantationerIsMeSpecified
				{
					get
					{
						var dummy = IncantationerIsMe;
						return true;
					}
				}
				public bool RequestNameIsMeSpecified
				{
					get
					{
						var dummy = RequestNameIsMe;
						return true;
					}
				}
			}
				/// <summary>
			/// 行会战数据
			/// </summary>
			[Message(1262)]
			[ProtoContract()]
			public class SMDGuildBattle
			{
				/// <summary>
				/// League entries travel as repeated tag 1. The list starts empty rather than null,
				/// so a message read with no leagues leaves Count at 0, and callers can iterate
				/// without a null check.
				/// </summary>
				[ProtoMember(1)]
				public List<SMDGuildBattleLeague> LeagueList = new List<SMDGuildBattleLeague>();
				// 活动状态
				[ProtoMember(2, IsRequired = true)]
				public int GuildBattleState;
				// 冠军数据
				[ProtoMember(3, IsRequired = true)]
				public SMDGuildBattleChampion Champion;
				/// <summary>
				/// GuildBattleState reports present for every state value.
				/// </summary>
				public bool GuildBattleStateSpecified
				{
					get
					{
						var dummy = GuildBattleState;
						return true;
					}
				}
				/// <summary>
				/// Champion is a nested message, so presence follows the reference: null reports
				/// absent, and any instance reports present even if all its fields hold defaults.
				/// </summary>
				public bool ChampionSpecified
				{
					get
					{
						return Champion != null;
					}
				}
			}
				/// <summary>
			/// 行会战 联赛
			/// </summary>
			[Message(1263)]
			[ProtoContract()]
			public class SMDGuildBattleLeague
			{
				// 等级段
				[ProtoMember(1, IsRequired = true)]
				public int Level;
				/// <summary>
				/// Level reports present for every value, 0 included.
				/// </summary>
				public bool LevelSpecified
				{
					get
					{
						var dummy = Level;
						return true;
					}
				}
				/// <summary>
				/// The guild ids of this level bracket are repeated longs in tag 2; the list is
				/// created empty, so a league read with no ids still has a usable list.
				/// </summary>
				[ProtoMember(2)]
				public List<long> GuildGuid = new List<long>();
			}
				/// <summary>
			/// 冠军数据
			/// </summary>
			[Message(1264)]
			[ProtoContract()]
			public class SMDGuildBattleChampion
			{
				// 冠军行会Guid
				[ProtoMember(1, IsRequired = true)]
				public long GuildGuid;
				/// <summary>
				/// Tag numbers need not follow declaration order or run without gaps. This list is
				/// tag 11, while the scalars below use 1, 9, 10 and 12, and only the numbers decide
				/// how wire data maps onto members.
				/// </summary>
				[ProtoMember(11)]
				public List<int> ItemIdList = new List<int>();
				// 连续获胜次数
				[ProtoMember(9, IsRequired = true)]
				public int WinCount;
				// 冠军战斗区服等级
				[ProtoMember(10, IsRequired = true)]
				public int ServerLevel;
				// 冠军行会会长数据
				[ProtoMember(12, IsRequired = true)]
				public SMDKingAvatarData LeaderAvatarData;
				/// <summary>
				/// GuildGuid, WinCount and ServerLevel report present for any value, so a WinCount
				/// of 0 is still treated as set.
				/// </summary>
				public bool GuildGuidSpecified
				{
					get
					{
						var dummy = GuildGuid;
						return true;
					}
				}
				public bool WinCountSpecified
				{
					get
					{
						var dummy = WinCount;
						return true;
					}
				}
				public bool ServerLevelSpecified
				{
					get
					{
						var dummy = ServerLevel;
						return true;
					}
				}
				/// <summary>
				/// LeaderAvatarData follows the null rule for nested messages.
				/// </summary>
				public bool LeaderAvatarDataSpecified
				{
					get
					{
						return LeaderAvatarData != null;
					}
				}
			}
				/// <summary>
			/// 同步战场的轮次
			/// </summary>
			[Message(1265)]
			[ProtoContract()]
			public class SMDGuildBattleRound
			{
				// 红方Guid
				[ProtoMember(1, IsRequired = true)]
				public long RedGuild;
				// 蓝方GUID;
				[ProtoMember(2, IsRequired = true)]
				public long BlueGuild;
				// 胜利方(0平局 1红方， 2蓝方)
				[ProtoMember(3, IsRequired = true)]
				public int Win;
				// 战场等级
				[ProtoMember(4, IsRequired = false)]
				public int Level;
				// 是否退出了战场
				[ProtoMember(5, IsRequired = false)]
				public bool IsRedExit;
				// 是否退出了战场
				[ProtoMember(6, IsRequired = false)]
				public bool IsBlueExit;
				/// <summary>
				/// Every member of this round reports present, including those marked IsRequired =
				/// false. A Win of 0, which the field comment gives as a draw, is therefore not
				/// treated as absent.
				/// </summary>
				public bool RedGuildSpecified
				{
					get
					{
						var dummy = RedGuild;
						return true;
					}
				}
				public bool BlueGuildSpecified
				{
					get
					{
						var dummy = BlueGuild;
						return true;
					}
				}
				public bool WinSpecified
				{
					get
					{
						var dummy = Win;
						return true;
					}
				}
				public bool LevelSpecified
				{
					get
					{
						var dummy = Level;
						return true;
					}
				}
				public bool IsRedExitSpecified
				{
					get
					{
						var dummy = IsRedExit;
						return true;
					}
				}
				public bool IsBlueExitSpecified
				{
					get
					{
						var dummy = IsBlueExit;
						return true;
					}
				}
			}
				/// <summary>
			/// 翅膀单元
			/// </summary>
			[Message(1266)]
			[ProtoContract()]
			public class SMDWingUnit
			{
				// 翅膀ID
				[ProtoMember(1, IsRequired = true)]
				public int Id;
				// 到期时间（为0表示永久，1表示重生自动生成，C表示中继自动生成）
				[ProtoMember(2, IsRequired = true)]
				public long ExpireTime;
				/// <summary>
				/// Id reports present for any value.
				/// </summary>
				public bool IdSpecified
				{
					get
					{
						var dummy = Id;
						return true;
					}
				}
				/// <summary>
				/// ExpireTime reports present even at 0, the value the field comment gives for a
				/// permanent wing.
				/// </summary>
				public bool ExpireTimeSpecified
				{
					get
					{
						var dummy = ExpireTime;
						return true;
					}
				}
			}
				/// <summary>
			/// 仓库数据
			/// </summary>
			[Message(1267)]
			[ProtoContract()]
			public class SMDWarehouseData
			{
				/// <summary>
				/// Warehouse names travel as a repeated string field. An empty list means no names,
				/// and the list stays non-null after construction unless a caller assigns null.
				/// </summary>
				[ProtoMember(1)]
				public List<string> Name = new List<string>();
			}
				/// <summary>
			/// 伏魔录数据
			/// </summary>
			[Message(1268)]
			[ProtoContract()]
			public class ActivityData
			{
				/// <summary>
				/// AnswerNum is declared before tags 1 to 7 but travels as tag 8, as repeated ints
				/// beside the single answers AnswerOne and AnswerTwo.
				/// </summary>
				[ProtoMember(8)]
				public List<int> AnswerNum = new List<int>();
				// 回答结构
				[ProtoMember(1, IsRequired = true)]
				public int AnswerOne;
				// 第二轮回答
				[ProtoMember(2, IsRequired = true)]
				public int AnswerTwo;
				// 获得经验
				[ProtoMember(3, IsRequired = true)]
				public long GainExp;
				// 获得金币
				[ProtoMember(4, IsRequired = true)]
				public int GainMoney;
				// 正确答案数量
				[ProtoMember(5, IsRequired = true)]
				public int CorrectAnswerNum;
				// 积分
				[ProtoMember(6, IsRequired = true)]
				public int ActivityScore;
				// 排名
				[ProtoMember(7, IsRequired = true)]
				public int Rank;
				// 活动等级
				[ProtoMember(9, IsRequired = true)]
				public int Level;
				/// <summary>
				/// Every scalar in this message, from AnswerOne through Level, reports present, and
				/// each is IsRequired, so a rank or score of 0 is written rather than skipped.
				/// </summary>
				public bool AnswerOneSpecified
				{
					get
					{
						var dummy = AnswerOne;
						return true;
					}
				}
				public bool AnswerTwoSpecified
				{
					get
					{
						var dummy = AnswerTwo;
						return true;
					}
				}
				public bool GainExpSpecified
				{
					get
					{
						var dummy = GainExp;
						return true;
					}
				}
				public bool GainMoneySpecified
				{
					get
					{
						var dummy = GainMoney;
						return true;
					}
				}
				public bool CorrectAnswerNumSpecified
				{
					get
					{
						var dummy = CorrectAnswerNum;
						return true;
					}
				}
				public bool ActivityScoreSpecified
				{
					get
					{
						var dummy = ActivityScore;
						return true;
					}
				}
				public bool RankSpecified
				{
					get
					{
						var dummy = Rank;
						return true;
					}
				}
				public bool LevelSpecified
				{
					get
					{
						var dummy = Level;
						return true;
					}
				}
			}
				/// <summary>
			/// 全局 数据
			/// </summary>
			[Message(1269)]
			[ProtoContract()]
			public class SMDGlobalData
			{
				// 婚礼数量
				[ProtoMember(1, IsRequired = true)]
				public int CouplesCount;
				// Boss关注
				[ProtoMember(2)]
				public List<SMDBossAttention> BossAttentionInfo = new List<SMDBossAttention>();
				// 世界boss击杀名单
				[ProtoMember(3)]
				public List<DropItemNotice> TopList = new List<DropItemNotice>();
				// 世界boss普通名单
				[ProtoMember(4)]
				public List<DropItemNotice> CommonList = new List<DropItemNotice>();
				// 世界boss展示的装备列表
				[ProtoMember(5)]
				public List<ChatShowEquip> EquipList = new List<ChatShowEquip>();
				// 玩家禁言记录
				[ProtoMember(6)]
				public List<SMDClearPushData> ClearPushList = new List<SMDClearPushData>();
				// 王者争霸数据
				[ProtoMember(7, IsRequired = true)]
				public SMDKingData KingData;
				// 领取礼包数量
				[ProtoMember(8)]
				public List<int> m_LevelGiftsNum = new List<int>();
				// 充值的真云购次数
				[ProtoMember(9, IsRequired = true)]
				public SMDYunGouData YunGouData;
				// 未完成的领取充值任务
				[ProtoMember(10)]
				public List<SMDRechargeTask> UncompletedRechargeList = new List<SMDRechargeTask>();
				// 排行活动
				[ProtoMember(11, IsRequired = true)]
				public SMDRankActData m_RankActData;
				// 夺宝记录
				[ProtoMember(12)]
				public List<SMDTianXingBaoGeRecord> m_TianXingBaoGeRecord = new List<SMDTianXingBaoGeRecord>();
				// 场景Boss信息
				[ProtoMember(13)]
				public List<SMDSceneBossInfo> SceneBoss = new List<SMDSceneBossInfo>();
				// 天道竞技记录
				[ProtoMember(14)]
				public List<SMDUserLadderRecord> LadderRecored1v1 = new List<SMDUserLadderRecord>();
				// 世界杯活动参与玩家信息
				[ProtoMember(15, IsRequired = true)]
				public SMDWorldCupData WorldCupData;
				// 活跃玩家数了
				[ProtoMember(16, IsRequired = false)]
				public int ActivePlayerCount;
				// 旧活跃玩家数量
				[ProtoMember(17, IsRequired = false)]
				public int OldActivePlayerCount;
				/// <summary>
				/// Tag 18 carries ranking entries as a repeated field and is initialised empty like
				/// the other lists here.
				/// </summary>
				[ProtoMember(18)]
				public List<SMDTianDaoShengYuanRank> m_TianDaoShengYuanRank = new List<SMDTianDaoShengYuanRank>();
				/// <summary>
				/// Tags 16 onward are marked IsRequired = false, but the Specified property for
				/// this int still reports present for every value.
				/// </summary>
				[ProtoMember(19, IsRequired = false)]
				public int TianXingBaoGeActivityId;
				/// <summary>
				/// Tag 20 is an optional nested message; its presence follows the null check in
				/// LastActivityDataSpecified.
				/// </summary>
				[ProtoMember(20, IsRequired = false)]
				public SMDLastActivityData LastActivityData;
				/// <summary>
				/// RandomBossCount reports present like the other optional ints.
				/// </summary>
				[ProtoMember(21, IsRequired = false)]
				public int RandomBossCount;
				// 世界boss击杀名单
				[ProtoMember(22)]
				public List<DropItemNotice> WorldTopList = new List<DropItemNotice>();
				// 世界boss普通名单
				[ProtoMember(23)]
				public List<DropItemNotice> WorldCommontList = new List<DropItemNotice>();
				// 世界boss展示的装备列表
				[ProtoMember(24)]
				public List<ChatShowEquip> WorldEquipList = new List<ChatShowEquip>();
				// 情侣婚礼
				[ProtoMember(25)]
				public List<SMDMarryInfo> m_MarryInfo = new List<SMDMarryInfo>();
				// 其他服务器人数
				[ProtoMember(26, IsRequired = false)]
				public int OtherServerPlayerCount;
				// 其他服务器人数
				[ProtoMember(27, IsRequired = false)]
				public int OldOtherServerPlayerCount;
				// 掉落物品Guid
				[ProtoMember(28, IsRequired = false)]
				public long DropItemCacheGuid;
				// 群封魔活动
				[ProtoMember(29, IsRequired = false)]
				public SMDGlobalLevelSealData LevelSealData;
				// 功城boss等级
				[ProtoMember(30, IsRequired = false)]
				public int GongChengBossLevel;
				// 战场数据
				[ProtoMember(31)]
				public List<SMDChiJiRankData> ChiJiRankData = new List<SMDChiJiRankData>();
				// 玩法数据
				[ProtoMember(32)]
				public List<SMDFesGroupPointInfo> FesGroupPoint = new List<SMDFesGroupPointInfo>();
				// 跨服玩法数据
				[ProtoMember(33)]
				public List<SMDKuaFuActivityData> KuaFuActivityData = new List<SMDKuaFuActivityData>();
				/// <summary>
				/// Each scalar and nested-message member of this class has a Specified property,
				/// and no list member has one. An empty list writes no entries.
				/// </summary>
				public bool CouplesCountSpecified
				{
					get
					{
						var dummy = CouplesCount;
						return true;
					}
				}
				/// <summary>
				/// KingData, YunGouData, m_RankActData, WorldCupData, LastActivityData and
				/// LevelSealData each report presence by a non-null check, so setting one to null
				/// marks it absent.
				/// </summary>
				public bool KingDataSpecified
				{
					get
					{
						return KingData != null;
					}
				}
				public bool YunGouDataSpecified
				{
					get
					{
						return YunGouData != null;
					}
				}
				public bool m_RankActDataSpecified
				{
					get
					{
						return m_RankActData != null;
					}
				}
				public bool WorldCupDataSpecified
				{
					get
					{
						return this.WorldCupData != null;
					}
				}
				/// <summary>
				/// The int and long members report present for every value, so counts of 0, such as
				/// zero active players, are still treated as set.
				/// </summary>
				public bool ActivePlayerCountSpecified
				{
					get
					{
						var dummy = ActivePlayerCount;
						return true;
					}
				}
				public bool OldActivePlayerCountSpecified
				{
					get
					{
						var dummy = OldActivePlayerCount;
						return true;
					}
				}
				public bool TianXingBaoGeActivityIdSpecified
				{
					get
					{
						var dummy = TianXingBaoGeActivityId;
						return true;
					}
				}
				public bool LastActivityDataSpecified
				{
					get
					{
						return LastActivityData != null;
					}
				}
				public bool RandomBossCountSpecified
				{
					get
					{
						var dummy = RandomBossCount;
						return true;
					}
				}
				public bool OtherServerPlayerCountSpecified
				{
					get
					{
						var dummy = OtherServerPlayerCount;
						return true;
					}
				}
				public bool OldOtherServerPlayerCountSpecified
				{
					get
					{
						var dummy = OldOtherServerPlayerCount;
						return true;
					}
				}
				public bool DropItemCacheGuidSpecified
				{
					get
					{
						var dummy = DropItemCacheGuid;
						return true;
					}
				}
				public bool LevelSealDataSpecified
				{
					get
					{
						return LevelSealData != null;
					}
				}
				public bool GongChengBossLevelSpecified
				{
					get
					{
						var dummy = GongChengBossLevel;
						return true;
					}
				}
			}
				/// <summary>
			/// 前一个活动结束后资源包信息
			/// </summary>
			[Message(1270)]
			[ProtoContract()]
			public class SMDLastActivityData
			{
				/// <summary>
				/// Wraps the previous activities in one repeated field; an empty list means none
				/// were recorded.
				/// </summary>
				[ProtoMember(1)]
				public List<SMDLastActivity> LastActivityList = new List<SMDLastActivity>();
			}
				/// <summary>
			/// 上一活动信息
			/// </summary>
			[Message(1271)]
			[ProtoContract()]
			public class SMDLastActivity
			{
				// 上一活动ID
				[ProtoMember(1, IsRequired = true)]
				public int ActivityId;
				// 世界等级
				[ProtoMember(2, IsRequired = true)]
				public int WorldLevel;
				// 结束时间
				[ProtoMember(3, IsRequired = true)]
				public long TimeStamp;
				/// <summary>
				/// ActivityId, WorldLevel and TimeStamp each report present for any value, a
				/// TimeStamp of 0 included.
				/// </summary>
				public bool ActivityIdSpecified
				{
					get
					{
						var dummy = ActivityId;
						return true;
					}
				}
				public bool WorldLevelSpecified
				{
					get
					{
						var dummy = WorldLevel;
						return true;
					}
				}
				public bool TimeStampSpecified
				{
					get
					{
						var dummy = TimeStamp;
						return true;
					}
				}
			}
				/// <summary>
			/// 场景Boss信息
			/// </summary>
			[Message(1272)]
			[ProtoContract()]
			public class SMDSceneBossInfo
			{
				// 场景Id
				[ProtoMember(1, IsRequired = true)]
				public int SceneId;
				// 被击杀的BOSS数
				[ProtoMember(2, IsRequired = true)]
				public int BossNum;
				/// <summary>
				/// SceneId and BossNum report present even at 0, so a scene with no kills still
				/// counts as set.
				/// </summary>
				public bool SceneIdSpecified
				{
					get
					{
						var dummy = SceneId;
						return true;
					}
				}
				public bool BossNumSpecified
				{
					get
					{
						var dummy = BossNum;
						return true;
					}
				}
			}
				/// <summary>
			/// 跨服玩法，个人积分排行信息
			/// </summary>
			[Message(1273)]
			[ProtoContract()]
			public class SMDFesGroupPointInfo
			{
				/// <summary>
				/// Each instance pairs one SceneId with one GroupPointNum, and both members are
				/// IsRequired; FesGroupPoint in SMDGlobalData holds a list of them.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int SceneId;
				[ProtoMember(2, IsRequired = true)]
				public int GroupPointNum;
				public bool SceneIdSpecified
				{
					get
					{
						var dummy = SceneId;
						return true;
					}
				}
				public bool GroupPointNumSpecified
				{
					get
					{
						var dummy = GroupPointNum;
						return true;
					}
				}
			}
				/// <summary>
			/// 排行活动
			/// </summary>
			[Message(1274)]
			[ProtoContract()]
			public class SMDRankActData
			{
				/// <summary>
				/// Player entries for the ranking activity. The int tags 2 to 7 are IsRequired =
				/// false, yet each Specified property below reports them present for every value.
				/// </summary>
				[ProtoMember(1)]
				public List<SMDRankActPlayerData> ActivityData = new List<SMDRankActPlayerData>();
				// 当前排行活动ID
				[ProtoMember(2, IsRequired = false)]
				public int CurActivityIdRank;
				// 排行活动当前世界等级
				[ProtoMember(3, IsRequired = false)]
				public int CurActivityRankWorldLvl;
				// 首领挑战活动当前世界等级
				[ProtoMember(4, IsRequired = false)]
				public int CurActivityIdBossWorldLvl;
				// 首领挑战活动当前活动ID
				[ProtoMember(5, IsRequired = false)]
				public int CurActivityIdBoss;
				// 积分排行活动当前世界等级
				[ProtoMember(6, IsRequired = false)]
				public int CurActivityIdGroupPointWorldLvl;
				// 积分排行活动当前活动ID
				[ProtoMember(7, IsRequired = false)]
				public int CurActivityIdGroupPoint;
				public bool CurActivityIdRankSpecified
				{
					get
					{
						var dummy = CurActivityIdRank;
						return true;
					}
				}
				public bool CurActivityRankWorldLvlSpecified
				{
					get
					{
						var dummy = CurActivityRankWorldLvl;
						return true;
					}
				}
				public bool CurActivityIdBossWorldLvlSpecified
				{
					get
					{
						var dummy = CurActivityIdBossWorldLvl;
						return true;
					}
				}
				public bool CurActivityIdBossSpecified
				{
					get
					{
						var dummy = CurActivityIdBoss;
						return true;
					}
				}
				public bool CurActivityIdGroupPointWorldLvlSpecified
				{
					get
					{
						var dummy = CurActivityIdGroupPointWorldLvl;
						return true;
					}
				}
				public bool CurActivityIdGroupPointSpecified
				{
					get
					{
						var dummy = CurActivityIdGroupPoint;
						return true;
					}
				}
			}
				/// <summary>
			/// 排行活动玩家数据
			/// </summary>
			[Message(1275)]
			[ProtoContract()]
			public class SMDRankActPlayerData
			{
				// 玩家GUID
				[ProtoMember(1, IsRequired = true)]
				public long UserGuid;
				// 玩家名字
				[ProtoMember(2, IsRequired = true)]
				public string UserName;
				// 消耗数据
				[ProtoMember(3, IsRequired = true)]
				public int Costvalue;
				// 门派
				[ProtoMember(4, IsRequired = true)]
				public int MenPai;
				/// <summary>
				/// UserGuid, Costvalue and MenPai report present for any value, while UserName
				/// follows the null rule for strings.
				/// </summary>
				public bool UserGuidSpecified
				{
					get
					{
						var dummy = UserGuid;
						return true;
					}
				}
				public bool UserNameSpecified
				{
					get
					{
						return UserName != null;
					}
				}
				public bool CostvalueSpecified
				{
					get
					{
						var dummy = Costvalue;
						return true;
					}
				}
				public bool MenPaiSpecified
				{
					get
					{
						var dummy = MenPai;
						return true;
					}
				}
			}
				/// <summary>
			/// 云购数据广播
			/// </summary>
			[Message(1276)]
			[ProtoContract()]
			public class SMDYunGouData
			{
				/// <summary>
				/// The current player entries use tag 2 even though they are declared before
				/// TotalCount at tag 1; wire mapping follows tags, not declaration order.
				/// </summary>
				[ProtoMember(2)]
				public List<SMDYunGouPlayerData> YunGouPlayerData = new List<SMDYunGouPlayerData>();
				// 玩家已充值真云购总数
				[ProtoMember(1, IsRequired = true)]
				public int TotalCount;
				// 上次检查时间
				[ProtoMember(3, IsRequired = true)]
				public int CheckTime;
				/// <summary>
				/// LastYunGouPlayerData, BigGiftWinner and LastBigGiftWinner reuse
				/// SMDYunGouPlayerData, so one player type serves the current, previous and
				/// prize-winner lists.
				/// </summary>
				[ProtoMember(4)]
				public List<SMDYunGouPlayerData> LastYunGouPlayerData = new List<SMDYunGouPlayerData>();
				[ProtoMember(5)]
				public List<SMDYunGouPlayerData> BigGiftWinner = new List<SMDYunGouPlayerData>();
				/// <summary>
				/// IsSuccess reports present even when false, and it is IsRequired, so a false
				/// result is written like a true one.
				/// </summary>
				[ProtoMember(6, IsRequired = true)]
				public bool IsSuccess;
				[ProtoMember(7)]
				public List<SMDYunGouPlayerData> LastBigGiftWinner = new List<SMDYunGouPlayerData>();
				/// <summary>
				/// LastTotalCount sits at tag 8 beside TotalCount at tag 1; both report present at
				/// 0.
				/// </summary>
				[ProtoMember(8, IsRequired = true)]
				public int LastTotalCount;
				public bool TotalCountSpecified
				{
					get
					{
						var dummy = TotalCount;
						return true;
					}
				}
				public bool CheckTimeSpecified
				{
					get
					{
						var dummy = CheckTime;
						return true;
					}
				}
				public bool IsSuccessSpecified
				{
					get
					{
						var dummy = IsSuccess;
						return true;
					}
				}
				public bool LastTotalCountSpecified
				{
					get
					{
						var dummy = LastTotalCount;
						return true;
					}
				}
			}
				/// <summary>
			/// 云购玩家数据
			/// </summary>
			[Message(1277)]
			[ProtoContract()]
			public partial class SMDYunGouPlayerData
			{
				// 玩家名称
				[ProtoMember(2, IsRequired = true)]
				public string UserName;
				// 玩家GUID
				[ProtoMember(1, IsRequired = true)]
				public long UserGuid;
				/// <summary>
				/// IsGet, MenPai and BigGiftItemId are IsRequired but have no Specified property;
				/// only UserGuid and UserName declare one below.
				/// </summary>
				[ProtoMember(6, IsRequired = true)]
				public bool IsGet;
				// 门派
				[ProtoMember(7, IsRequired = true)]
				public int MenPai;
				[ProtoMember(8, IsRequired = true)]
				public int BigGiftItemId;
				/// <summary>
				/// UserGuid reports present for any value, while UserName, being a string, reports
				/// present only when non-null.
				/// </summary>
				public bool UserGuidSpecified
				{
					get
					{
						var dummy = UserGuid;
						return true;
					}
				}
				public bool UserNameSpecified
				{
					get
					{
						return UserName != null;
					}
				}
			}
		}
	}
}
