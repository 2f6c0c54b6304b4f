/*
 * Declares the protobuf-net message contracts for one protocol. It covers the JuHun copy scene,
 * talent (TianFu) upgrade and reset, the puzzle check, transformation and HunGe requests, and a
 * 1v1 match sequence of apply, create, join, start, ready, end, ladder score and server switch.
 * Each of the 29 classes takes a ushort id from the Message attribute, numbered 826 through 854 in
 * declaration order, and each field's ProtoMember tag fixes its number on the wire. Every scalar,
 * string and SMDFullUserData field has a matching Specified property that protobuf-net checks
 * before writing the field: value-type fields always report true, while strings and
 * SMDFullUserData report true only when not null. The classes hold data only, with no logic and no
 * shared state. Three of them have no fields at all, so the message id alone is the whole request.
 */
using System;
using ProtoBuf;

namespace Shark
{
	public partial class GC_DispatchEventList
	{
		public partial class GC_SearchFriend_Ret
		{
			/// <summary>
			/// 聚魂副本请求进入
			/// </summary>
			[Message((ushort)826)]
			[ProtoContract]
			public class CG_JuHunCopyScene_Ask
			{
				/// <summary>
				/// 请求类型  1=聚魂
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int AskType;
				/// <summary>
				/// Always true, so AskType goes on the wire even when it holds 0, and an AskType
				/// that was never set arrives as 0.
				/// </summary>
				public bool AskTypeSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// TowerType has no doc comment and is tagged as not required, but
				/// TowerTypeSpecified below still returns true. A tower type that was never set is
				/// therefore sent as 0, not left out.
				/// </summary>
				[ProtoMember(2, IsRequired = false)]
				public int TowerType;
				public bool TowerTypeSpecified
				{
					get { return true; }
				}

			}

			/// <summary>
			/// 聚魂副本反馈
			/// </summary>
			[Message((ushort)827)]
			[ProtoContract]
			public class GC_JuHunCopyScene_Ret
			{
				/// <summary>
				/// 返回  1=聚魂
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int RetType;
				/// <summary>
				/// Always true, so RetType is written in every reply, including a reply whose value
				/// is 0.
				/// </summary>
				public bool RetTypeSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 是否成功
				/// </summary>
				[ProtoMember(2, IsRequired = false)]
				public bool IsSuccess;
				/// <summary>
				/// Always true, so a failed result goes out explicitly as false instead of being
				/// left out of the message.
				/// </summary>
				public bool IsSuccessSpecified
				{
					get { return true; }
				}

			}

			/// <summary>
			/// 聚魂副本数据同步
			/// </summary>
			[Message((ushort)828)]
			[ProtoContract]
			public class GC_SyncJuHunCopySceneDate_Ask
			{
				/// <summary>
				/// 当前关卡
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int CurStage;
				/// <summary>
				/// All six sync fields are required and always specified, so each sync message
				/// carries a full snapshot of stage, battle state, count, experience, last boss
				/// stage and auto flag, not only the values that changed.
				/// </summary>
				public bool CurStageSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 是否在战斗
				/// </summary>
				[ProtoMember(2, IsRequired = true)]
				public bool IsBattle;
				public bool IsBattleSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 渡劫期数
				/// </summary>
				[ProtoMember(3, IsRequired = true)]
				public int MonNum;
				public bool MonNumSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 经验
				/// </summary>
				[ProtoMember(4, IsRequired = true)]
				public long Exp;
				/// <summary>
				/// Exp is a long and the stage counters are ints, so experience totals above the
				/// int range still fit in this field.
				/// </summary>
				public bool ExpSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 上次boss关卡
				/// </summary>
				[ProtoMember(5, IsRequired = true)]
				public int LastBossStage;
				public bool LastBossStageSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 是否自动boss
				/// </summary>
				[ProtoMember(6, IsRequired = true)]
				public bool IsAutoBoss;
				public bool IsAutoBossSpecified
				{
					get { return true; }
				}

			}

			/// <summary>
			/// 升级天赋
			/// </summary>
			[Message((ushort)829)]
			[ProtoContract]
			public class CG_LevelUpTianFu_Ask
			{
				/// <summary>
				/// 天赋ID
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int Id;
				/// <summary>
				/// The request holds only the talent id. GC_LevelUpTianFu_Ret (830) carries the
				/// same Id at the same tag 1, plus Level and Point.
				/// </summary>
				public bool IdSpecified
				{
					get { return true; }
				}

			}

			/// <summary>
			/// 升级天赋返回
			/// </summary>
			[Message((ushort)830)]
			[ProtoContract]
			public class GC_LevelUpTianFu_Ret
			{
				/// <summary>
				/// 天赋ID
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int Id;
				public bool IdSpecified
				{
					// Id keeps tag 1 here, as in the 829 request, so the same talent id appears in
					// the same position on both messages.
					get { return true; }
				}

				/// <summary>
				/// 天赋等级
				/// </summary>
				[ProtoMember(2, IsRequired = true)]
				public int Level;
				public bool LevelSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 剩余点数
				/// </summary>
				[ProtoMember(3, IsRequired = true)]
				public int Point;
				public bool PointSpecified
				{
					// Always true, so a remaining point count of 0 is reported explicitly.
					get { return true; }
				}

			}

			/// <summary>
			/// 锦囊谜题
			/// </summary>
			[Message((ushort)831)]
			[ProtoContract]
			public class CG_JugleQuestionAct
			{
			}

			/// <summary>
			/// Message 832 has no summary and holds a single flag. Message 831 just above it
			/// declares no fields, so its id alone forms the request.
			/// </summary>
			[Message((ushort)832)]
			[ProtoContract]
			public class GC_JugleQuestionAct
			{
				/// <summary>
				/// 是否可以锦囊谜题
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public bool bIsCanOpen;
				public bool bIsCanOpenSpecified
				{
					// Always true, so a false flag is still sent rather than left out.
					get { return true; }
				}

			}

			/// <summary>
			/// 重置天赋
			/// </summary>
			[Message((ushort)833)]
			[ProtoContract]
			public class CG_ResetTianFu_Ask
			{
			}

			/// <summary>
			/// 重置天赋返回
			/// </summary>
			[Message((ushort)834)]
			[ProtoContract]
			public class GC_ResetTianFu_Ret
			{
				/// <summary>
				/// 可用点数
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int UnusePoint;
				public bool UnusePointSpecified
				{
					// Always true, so a reset that leaves 0 usable points still reports 0.
					get { return true; }
				}

			}

			/// <summary>
			/// 增加天赋点
			/// </summary>
			[Message((ushort)835)]
			[ProtoContract]
			public class GC_AddTianFuPoint
			{
				/// <summary>
				/// 点数
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int Point;
				public bool PointSpecified
				{
					// Always true, so an added point count of 0 is still written.
					get { return true; }
				}

			}

			/// <summary>
			/// 提交变化法
			/// </summary>
			[Message((ushort)836)]
			[ProtoContract]
			public class CG_ChangeActiveChangeShenTong
			{
				/// <summary>
				/// 选中变化法
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int ActiveId;
				public bool ActiveIdSpecified
				{
					// ActiveId is always written. The list field that follows has no Specified
					// property: it is encoded as one entry per element, so an empty list adds
					// nothing to the message. Its initializer gives a newly constructed message an
					// empty list that callers can Add to directly.
					get { return true; }
				}

				/// <summary>
				/// 所有的变化术
				/// </summary>
				[ProtoMember(2)]
				public System.Collections.Generic.List<SMDChangeShenTongInfo> ChangeShenTongInfo = new System.Collections.Generic.List<SMDChangeShenTongInfo>();
			}

			/// <summary>
			/// 变化法回复
			/// </summary>
			[Message((ushort)837)]
			[ProtoContract]
			public class GC_ChangeActiveChangeShenTong
			{
				/// <summary>
				/// 所有的变化术
				/// </summary>
				[ProtoMember(1)]
				public System.Collections.Generic.List<SMDChangeShenTongInfo> ChangeShenTongInfo = new System.Collections.Generic.List<SMDChangeShenTongInfo>();
			}
       
			/// <summary>
			/// 请求开启魂格
			/// </summary>
			[Message((ushort)838)]
			[ProtoContract]
			public class CG_OpenHunGe_Ask
			{
				/// <summary>
				/// 魂格类型
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int Type;
				public bool TypeSpecified
				{
					// Always true, so the HunGe type is written even when it is 0.
					get { return true; }
				}

			}

			/// <summary>
			/// 请求开启魂格回复
			/// </summary>
			[Message((ushort)839)]
			[ProtoContract]
			public class GC_OpenHunGe_Ret
			{
				/// <summary>
				/// 魂格类型
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int Type;
				public bool TypeSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 增加经验
				/// </summary>
				[ProtoMember(2, IsRequired = false)]
				public long nExp;
				/// <summary>
				/// nExp is tagged as not required but is always specified, so a reply with no
				/// experience gain still carries 0.
				/// </summary>
				public bool nExpSpecified
				{
					get { return true; }
				}

			}

			/// <summary>
			/// 申请1V1排位赛
			/// </summary>
			[Message((ushort)840)]
			[ProtoContract]
			public class CG_ApplySoloMatch
			{
			}

			/// <summary>
			/// 更新1V1天梯
			/// </summary>
			[Message((ushort)841)]
			[ProtoContract]
			public class GL_UpdateSoloPlayer
			{
				/// <summary>
				/// 玩家ID
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public Int64 Charguid;
				public bool CharguidSpecified
				{
					// Always true, so Charguid and Score below are always part of the update.
					get { return true; }
				}

				/// <summary>
				/// 积分
				/// </summary>
				[ProtoMember(2, IsRequired = true)]
				public int Score;
				public bool ScoreSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// Optional full snapshot of the player. FulldataSpecified below drops it from the
				/// message when null, so an update can consist of only Charguid and Score.
				/// </summary>
				[ProtoMember(3, IsRequired = false)]
				public SMDFullUserData Fulldata;
				public bool FulldataSpecified
				{
					get { return (Fulldata != null); }
				}

			}

			/// <summary>
			/// 申请1v1匹配
			/// </summary>
			[Message((ushort)842)]
			[ProtoContract]
			public class GL_ApplySoloMatch
			{
				/// <summary>
				/// 玩家ID
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public Int64 Charguid;
				public bool CharguidSpecified
				{
					// Charguid, Score and WS (tags 1 to 3) are required and always written. Every
					// string field after them is written only when non-null.
					get { return true; }
				}

				/// <summary>
				/// 积分
				/// </summary>
				[ProtoMember(2, IsRequired = true)]
				public int Score;
				public bool ScoreSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 世界ID
				/// </summary>
				[ProtoMember(3, IsRequired = true)]
				public int WS;
				public bool WSSpecified
				{
					// Always true, so a WS of 0 is sent as 0.
					get { return true; }
				}

				/// <summary>
				/// Session has no doc comment. Because it is a reference type, its Specified
				/// property writes it only when it is not null.
				/// </summary>
				[ProtoMember(4, IsRequired = false)]
				public string Session;
				public bool SessionSpecified
				{
					// default(string) is null, so this test is a null check: only a null Session
					// is left out.
					get { return (Session != default(string)); }
				}

				[ProtoMember(5, IsRequired = false)]
				public SMDFullUserData Fulldata;
				public bool FulldataSpecified
				{
					get { return (Fulldata != null); }
				}

				/// <summary>
				/// 服务器ID
				/// </summary>
				[ProtoMember(6, IsRequired = false)]
				public string ServerId;
				public bool ServerIdSpecified
				{
					get { return (ServerId != default(string)); }
				}

				/// <summary>
				/// 服务器IP
				/// </summary>
				[ProtoMember(7, IsRequired = false)]
				public string ServerIp;
				public bool ServerIpSpecified
				{
					get { return (ServerIp != default(string)); }
				}

				/// <summary>
				/// port is tagged as not required but is always specified, so an unset port goes
				/// out as 0, while the address strings around it are dropped when null.
				/// </summary>
				[ProtoMember(8, IsRequired = false)]
				public int port;
				public bool portSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 内网IP
				/// </summary>
				[ProtoMember(9, IsRequired = false)]
				public string InternalServerIp;
				public bool InternalServerIpSpecified
				{
					get { return (InternalServerIp != default(string)); }
				}

				/// <summary>
				/// ServerName
				/// </summary>
				[ProtoMember(10, IsRequired = false)]
				public string ServerName;
				public bool ServerNameSpecified
				{
					get { return (ServerName != default(string)); }
				}

				/// <summary>
				/// PlatformName
				/// </summary>
				[ProtoMember(11, IsRequired = false)]
				public string PlatformName;
				public bool PlatformNameSpecified
				{
					get { return (PlatformName != default(string)); }
				}

				/// <summary>
				/// CombatPower
				/// </summary>
				[ProtoMember(12, IsRequired = false)]
				public Int64 CombatPower;
				public bool CombatPowerSpecified
				{
					// Always true, so a combat power of 0 is still sent.
					get { return true; }
				}

			}

			/// <summary>
			/// 申请1V1匹配
			/// </summary>
			[Message((ushort)843)]
			[ProtoContract]
			public class GL_ApplyMultiMatch
			{
				/// <summary>
				/// 玩家ID
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public Int64 Charguid;
				public bool CharguidSpecified
				{
					// Carries the same player and server fields as GL_ApplySoloMatch but without
					// Score and WS, and with different tag numbers. A reader decodes by tag, so
					// the encoded bytes of one class cannot be read as the other.
					get { return true; }
				}

				/// <summary>
				/// Session is tag 2 here but tag 4 in GL_ApplySoloMatch. Likewise CombatPower is 8
				/// here and 12 there, and ServerName is 9 here and 10 there.
				/// </summary>
				[ProtoMember(2, IsRequired = false)]
				public string Session;
				public bool SessionSpecified
				{
					get { return (Session != default(string)); }
				}

				[ProtoMember(3, IsRequired = false)]
				public SMDFullUserData Fulldata;
				public bool FulldataSpecified
				{
					get { return (Fulldata != null); }
				}

				/// <summary>
				/// 服务器ID
				/// </summary>
				[ProtoMember(4, IsRequired = false)]
				public string ServerId;
				public bool ServerIdSpecified
				{
					get { return (ServerId != default(string)); }
				}

				/// <summary>
				/// 服务器IP
				/// </summary>
				[ProtoMember(5, IsRequired = false)]
				public string ServerIp;
				public bool ServerIpSpecified
				{
					get { return (ServerIp != default(string)); }
				}

				[ProtoMember(6, IsRequired = false)]
				public int port;
				public bool portSpecified
				{
					// Always true, so port is written even when it is 0.
					get { return true; }
				}

				/// <summary>
				/// 内网IP地址
				/// </summary>
				[ProtoMember(7, IsRequired = false)]
				public string InternalServerIp;
				public bool InternalServerIpSpecified
				{
					get { return (InternalServerIp != default(string)); }
				}

				/// <summary>
				/// CombatPower
				/// </summary>
				[ProtoMember(8, IsRequired = false)]
				public Int64 CombatPower;
				public bool CombatPowerSpecified
				{
					// Always true, so CombatPower is always written.
					get { return true; }
				}

				/// <summary>
				/// ServerName
				/// </summary>
				[ProtoMember(9, IsRequired = false)]
				public string ServerName;
				public bool ServerNameSpecified
				{
					get { return (ServerName != default(string)); }
				}

			}

			/// <summary>
			/// 申请1V1匹配返回
			/// </summary>
			[Message((ushort)844)]
			[ProtoContract]
			public class LG_ApplySoloMatch_Ret
			{
				/// <summary>
				/// This reply holds only Session and Result. Session is the only field that can be
				/// missing from the message, which happens when it is null.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public string Session;
				public bool SessionSpecified
				{
					get { return (Session != default(string)); }
				}

				/// <summary>
				/// Result is an int that is always written. This class defines no set of result
				/// codes or ranges for it.
				/// </summary>
				[ProtoMember(2, IsRequired = true)]
				public int Result;
				public bool ResultSpecified
				{
					get { return true; }
				}

			}

			/// <summary>
			/// 申请1V1匹配返回
			/// </summary>
			[Message((ushort)845)]
			[ProtoContract]
			public class LG_ApplyMultiMatch_Ret
			{
				/// <summary>
				/// 玩家ID
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public Int64 Charguid;
				public bool CharguidSpecified
				{
					// Unlike the 844 reply, this one names the player and gives the location to
					// enter: scene class, instance and copy scene ids, an address and port, and
					// WorldId.
					get { return true; }
				}

				[ProtoMember(2, IsRequired = true)]
				public int Result;
				public bool ResultSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// The scene ids are required ints that are always specified, so each reply carries
				/// all three even when some are 0.
				/// </summary>
				[ProtoMember(3, IsRequired = true)]
				public int SceneClassId;
				public bool SceneClassIdSpecified
				{
					get { return true; }
				}

				[ProtoMember(4, IsRequired = true)]
				public int SceneInstId;
				public bool SceneInstIdSpecified
				{
					get { return true; }
				}

				[ProtoMember(5, IsRequired = true)]
				public int CopySceneId;
				public bool CopySceneIdSpecified
				{
					get { return true; }
				}

				[ProtoMember(6, IsRequired = true)]
				public string ServerIp;
				public bool ServerIpSpecified
				{
					// ServerIp is the only string in this reply. It is omitted when null, while
					// port and WorldId are always sent.
					get { return (ServerIp != default(string)); }
				}

				[ProtoMember(7, IsRequired = true)]
				public int port;
				public bool portSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 阶段服ID
				/// </summary>
				[ProtoMember(8, IsRequired = true)]
				public int WorldId;
				public bool WorldIdSpecified
				{
					get { return true; }
				}

			}

			/// <summary>
			/// 创建战斗
			/// </summary>
			[Message((ushort)846)]
			[ProtoContract]
			public class LG_CreateBattle
			{
				/// <summary>
				/// 玩家ID
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public Int64 Charguid;
				public bool CharguidSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 房间ID
				/// </summary>
				[ProtoMember(2, IsRequired = false)]
				public int RoomId;
				public bool RoomIdSpecified
				{
					// RoomId is tagged as not required but is always specified, so a room id that
					// was never set reaches the receiver as 0.
					get { return true; }
				}

			}

			/// <summary>
			/// GL_CreateBattle_Ret has no summary. Tags 1 and 2 match LG_CreateBattle (Charguid and
			/// RoomId), and tags 3 to 8 add the three scene ids, internal and external addresses,
			/// and a port.
			/// </summary>
			[Message((ushort)847)]
			[ProtoContract]
			public class GL_CreateBattle_Ret
			{
				/// <summary>
				/// 玩家ID
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public Int64 Charguid;
				public bool CharguidSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 房间ID
				/// </summary>
				[ProtoMember(2, IsRequired = false)]
				public int RoomId;
				public bool RoomIdSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 场景类型ID
				/// </summary>
				[ProtoMember(3, IsRequired = false)]
				public int SceneClassId;
				public bool SceneClassIdSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 场景实例ID
				/// </summary>
				[ProtoMember(4, IsRequired = false)]
				public int SceneInstId;
				public bool SceneInstIdSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 副本场景ID
				/// </summary>
				[ProtoMember(5, IsRequired = false)]
				public int CopySceneId;
				public bool CopySceneIdSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 内网IP
				/// </summary>
				[ProtoMember(6, IsRequired = false)]
				public string InternalServerIp;
				public bool InternalServerIpSpecified
				{
					// Either address may travel alone: each string is dropped when null, while the
					// port at tag 8 is always written.
					get { return (InternalServerIp != default(string)); }
				}

				/// <summary>
				/// 外网IP
				/// </summary>
				[ProtoMember(7, IsRequired = false)]
				public string ExternalServerIp;
				public bool ExternalServerIpSpecified
				{
					get { return (ExternalServerIp != default(string)); }
				}

				/// <summary>
				/// 端口
				/// </summary>
				[ProtoMember(8, IsRequired = false)]
				public int port;
				public bool portSpecified
				{
					get { return true; }
				}

			}

			/// <summary>
			/// 加入战斗
			/// </summary>
			[Message((ushort)848)]
			[ProtoContract]
			public class LG_JoinBattle
			{
				/// <summary>
				/// 玩家ID
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public Int64 Charguid;
				public bool CharguidSpecified
				{
					// Tags 1 to 5 use the same fields as GL_CreateBattle_Ret but are all marked
					// required here. Session, full data, internal IP and server name are optional
					// and are omitted when null.
					get { return true; }
				}

				/// <summary>
				/// 房间ID
				/// </summary>
				[ProtoMember(2, IsRequired = true)]
				public int RoomId;
				public bool RoomIdSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 场景类型ID
				/// </summary>
				[ProtoMember(3, IsRequired = true)]
				public int SceneClassId;
				public bool SceneClassIdSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 场景实例ID
				/// </summary>
				[ProtoMember(4, IsRequired = true)]
				public int SceneInstId;
				public bool SceneInstIdSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 副本场景ID
				/// </summary>
				[ProtoMember(5, IsRequired = true)]
				public int CopySceneId;
				public bool CopySceneIdSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// SESSION
				/// </summary>
				[ProtoMember(6, IsRequired = false)]
				public string Session;
				public bool SessionSpecified
				{
					// Only a null Session is left out. Any other string value is written.
					get { return (Session != default(string)); }
				}

				[ProtoMember(7, IsRequired = false)]
				public SMDFullUserData Fulldata;
				public bool FulldataSpecified
				{
					get { return (Fulldata != null); }
				}

				/// <summary>
				/// 内网IP
				/// </summary>
				[ProtoMember(8, IsRequired = false)]
				public string InternalServerIp;
				public bool InternalServerIpSpecified
				{
					get { return (InternalServerIp != default(string)); }
				}

				/// <summary>
				/// ServerName
				/// </summary>
				[ProtoMember(9, IsRequired = false)]
				public string ServerName;
				public bool ServerNameSpecified
				{
					get { return (ServerName != default(string)); }
				}

			}

			/// <summary>
			/// 加入战斗
			/// </summary>
			[Message((ushort)849)]
			[ProtoContract]
			public class GL_JoinBattle_Ret
			{
				/// <summary>
				/// 玩家ID
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public Int64 Charguid;
				public bool CharguidSpecified
				{
					// GL_JoinBattle_Ret uses the same tags, names and types as
					// GL_CreateBattle_Ret, so both messages have the same wire layout under
					// different ids.
					get { return true; }
				}

				/// <summary>
				/// 房间ID
				/// </summary>
				[ProtoMember(2, IsRequired = false)]
				public int RoomId;
				public bool RoomIdSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 场景类型ID
				/// </summary>
				[ProtoMember(3, IsRequired = false)]
				public int SceneClassId;
				public bool SceneClassIdSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 场景实例ID
				/// </summary>
				[ProtoMember(4, IsRequired = false)]
				public int SceneInstId;
				public bool SceneInstIdSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 副本场景ID
				/// </summary>
				[ProtoMember(5, IsRequired = false)]
				public int CopySceneId;
				public bool CopySceneIdSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 内网IP
				/// </summary>
				[ProtoMember(6, IsRequired = false)]
				public string InternalServerIp;
				public bool InternalServerIpSpecified
				{
					get { return (InternalServerIp != default(string)); }
				}

				/// <summary>
				/// 外网IP
				/// </summary>
				[ProtoMember(7, IsRequired = false)]
				public string ExternalServerIp;
				public bool ExternalServerIpSpecified
				{
					get { return (ExternalServerIp != default(string)); }
				}

				/// <summary>
				/// 端口
				/// </summary>
				[ProtoMember(8, IsRequired = false)]
				public int port;
				public bool portSpecified
				{
					get { return true; }
				}

			}

			/// <summary>
			/// 通知双方服务器开启战斗
			/// </summary>
			[Message((ushort)850)]
			[ProtoContract]
			public class LG_SoloMatchStart
			{
				/// <summary>
				/// 房主
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public string HostIp;
				public bool HostIpSpecified
				{
					// Host and guest each get an external IP (tags 1, 2), a session (5, 6), a port
					// (7, 8) and an internal IP (9, 10). Only the guest's full data is included,
					// next to the host's Charguid.
					get { return (HostIp != default(string)); }
				}

				/// <summary>
				/// 应战方
				/// </summary>
				[ProtoMember(2, IsRequired = true)]
				public string GuestIp;
				public bool GuestIpSpecified
				{
					get { return (GuestIp != default(string)); }
				}

				/// <summary>
				/// 房主伙伴
				/// </summary>
				[ProtoMember(3, IsRequired = true)]
				public Int64 HostCharguid;
				public bool HostCharguidSpecified
				{
					// Always true, so HostCharguid is written even when it is 0.
					get { return true; }
				}

				[ProtoMember(4, IsRequired = false)]
				public SMDFullUserData GuestData;
				public bool GuestDataSpecified
				{
					get { return (GuestData != null); }
				}

				[ProtoMember(5, IsRequired = false)]
				public string HostSession;
				public bool HostSessionSpecified
				{
					get { return (HostSession != default(string)); }
				}

				[ProtoMember(6, IsRequired = false)]
				public string GuestSession;
				public bool GuestSessionSpecified
				{
					get { return (GuestSession != default(string)); }
				}

				[ProtoMember(7, IsRequired = false)]
				public int HostPort;
				public bool HostPortSpecified
				{
					// Both ports are always written. The guest's field is spelled guestPort here,
					// but the name does not affect the encoding because the tag number identifies
					// the field.
					get { return true; }
				}

				[ProtoMember(8, IsRequired = false)]
				public int guestPort;
				public bool guestPortSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 内网IP地址
				/// </summary>
				[ProtoMember(9, IsRequired = true)]
				public string HostInternalIp;
				public bool HostInternalIpSpecified
				{
					get { return (HostInternalIp != default(string)); }
				}

				/// <summary>
				/// 内网IP地址
				/// </summary>
				[ProtoMember(10, IsRequired = true)]
				public string GuestInternalIp;
				public bool GuestInternalIpSpecified
				{
					get { return (GuestInternalIp != default(string)); }
				}

			}

			/// <summary>
			/// 准备开始战斗
			/// </summary>
			[Message((ushort)851)]
			[ProtoContract]
			public class GLG_SoloMatchReady
			{
				/// <summary>
				/// 房主IP
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public string HostIp;
				public bool HostIpSpecified
				{
					// Pairs host and guest again and adds the scene ids and both player guids.
					// HostInternalIp sits at tag 10, after CopySceneId at tag 9, while
					// GuestInternalIp is at tag 2.
					get { return (HostIp != default(string)); }
				}

				/// <summary>
				/// 应战方的内网IP
				/// </summary>
				[ProtoMember(2, IsRequired = true)]
				public string GuestInternalIp;
				public bool GuestInternalIpSpecified
				{
					get { return (GuestInternalIp != default(string)); }
				}

				[ProtoMember(3, IsRequired = false)]
				public int SceneClassId;
				public bool SceneClassIdSpecified
				{
					// The scene class and instance ids are optional by tag but always specified. A
					// ready message without them therefore carries 0 for each.
					get { return true; }
				}

				[ProtoMember(4, IsRequired = false)]
				public int SceneInstId;
				public bool SceneInstIdSpecified
				{
					get { return true; }
				}

				[ProtoMember(5, IsRequired = false)]
				public Int64 HostGuid;
				public bool HostGuidSpecified
				{
					get { return true; }
				}

				[ProtoMember(6, IsRequired = false)]
				public Int64 GuestGuid;
				public bool GuestGuidSpecified
				{
					// Always true, so both guids are written even when one was never set.
					get { return true; }
				}

				/// <summary>
				/// 房主端口
				/// </summary>
				[ProtoMember(7, IsRequired = false)]
				public int HostPort;
				public bool HostPortSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 应战方端口
				/// </summary>
				[ProtoMember(8, IsRequired = false)]
				public int GuestPort;
				public bool GuestPortSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 场景ID
				/// </summary>
				[ProtoMember(9, IsRequired = true)]
				public int CopySceneId;
				public bool CopySceneIdSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 房主的IP地址
				/// </summary>
				[ProtoMember(10, IsRequired = true)]
				public string HostInternalIp;
				public bool HostInternalIpSpecified
				{
					get { return (HostInternalIp != default(string)); }
				}

			}

			/// <summary>
			/// 战斗结束
			/// </summary>
			[Message((ushort)852)]
			[ProtoContract]
			public class GLG_SoloMatchEnd
			{
				/// <summary>
				/// 胜方内网IP
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public string HostInternalIp;
				public bool HostInternalIpSpecified
				{
					// Per the doc comments here, the Host fields hold the winner and the Guest
					// fields hold the loser, not the room host and guest of the earlier messages.
					get { return (HostInternalIp != default(string)); }
				}

				/// <summary>
				/// 胜方ID
				/// </summary>
				[ProtoMember(2, IsRequired = true)]
				public Int64 HostGuid;
				public bool HostGuidSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 败方内网IP
				/// </summary>
				[ProtoMember(3, IsRequired = true)]
				public string GuestInternalIp;
				public bool GuestInternalIpSpecified
				{
					get { return (GuestInternalIp != default(string)); }
				}

				/// <summary>
				/// 败方ID
				/// </summary>
				[ProtoMember(4, IsRequired = true)]
				public Int64 GuestGuid;
				public bool GuestGuidSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 胜负结果
				/// </summary>
				[ProtoMember(5, IsRequired = true)]
				public int Result;
				public bool ResultSpecified
				{
					// Result is a bare int, and this class does not check its range.
					get { return true; }
				}

				/// <summary>
				/// 当前天赛季
				/// </summary>
				[ProtoMember(6, IsRequired = true)]
				public int CurSeason;
				public bool CurSeasonSpecified
				{
					// Always true, so the season number is sent with every result.
					get { return true; }
				}

			}
   
			/// <summary>
			/// 更新天梯积分
			/// </summary>
			[Message((ushort)853)]
			[ProtoContract]
			public class GL_UpdatePlayerLadder1v1Score
			{
				/// <summary>
				/// 玩家Guid
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public Int64 Guid;
				public bool GuidSpecified
				{
					// The player field here is called Guid, not Charguid. Tags 1 to 5 are
					// required, and tag 6 carries the full user data.
					get { return true; }
				}

				/// <summary>
				/// 积分
				/// </summary>
				[ProtoMember(2, IsRequired = true)]
				public int Score;
				public bool ScoreSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// 服务器名
				/// </summary>
				[ProtoMember(3, IsRequired = true)]
				public string ServerName;
				public bool ServerNameSpecified
				{
					get { return (ServerName != default(string)); }
				}
				
				/// <summary>
				/// 平台名称
				/// </summary>
				[ProtoMember(4, IsRequired = true)]
				public string PlatformName;  
				public bool PlatformNameSpecified
				{
					// The server and platform names are dropped when null even though both are
					// tagged as required.
					get { return (PlatformName != default(string)); }
				}

				/// <summary>
				/// 战斗力
				/// </summary>
				[ProtoMember(5, IsRequired = true)]
				public Int64 CombatPower;
				public bool CombatPowerSpecified
				{
					get { return true; }
				}

        /// <summary>
        /// FullUserData is tagged as required but, like every other SMDFullUserData field here, its
        /// Specified property leaves it out when null.
        /// </summary>
        [ProtoMember(6, IsRequired = true)]
        public SMDFullUserData FullUserData;
        public bool FullUserDataSpecified
        {
          get { return (FullUserData != null); }
        }
      }

			/// <summary>
			/// 切换服务器
			/// </summary>
			[Message((ushort)854)]
			[ProtoContract]
			public class GC_SwitchServer
			{
				/// <summary>
				/// HostIp
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public string HostIp;
				public bool HostIpSpecified
				{
					// HostIp is left out only when null. Together with the port below it forms the
					// address in this message.
					get { return (HostIp != default(string)); }
				}

				/// <summary>
				/// port
				/// </summary>
				[ProtoMember(2, IsRequired = true)]
				public int port;
				public bool portSpecified
				{
					// Always true, so a port of 0 is still written.
					get { return true; }
				}

				/// <summary>
				/// HostSession
				/// </summary>
				[ProtoMember(3, IsRequired = false)]
				public string HostSession;
				public bool HostSessionSpecified
				{
					// HostSession is optional, and a null value keeps it out of the message.
					get { return (HostSession != default(string)); }
				}
			}

		}

	}

}
