/*
 * Declares protobuf-net data contracts for numbered messages about ChiJi matches, KuaFu activity
 * matching and joining, diamond CuiLian and ChaiJie, ShenShi refresh timers and a few small
 * notices, all nested inside GC_DispatchEventList.GC_SearchFriend_Ret. The classes hold only
 * fields and carry no logic. Each field's ProtoMember tag is its identity on the wire, so renaming
 * a field is harmless, but changing or reusing a tag breaks any peer that decodes the same
 * message. For most scalar fields a companion Specified property returns true, so the value is
 * written even when it is zero. String and object fields are written only when not null. Empty
 * classes carry no payload, so the message number is their whole content.
 */
using ProtoBuf;
using System.Collections.Generic;
namespace Shark
{
	public partial class GC_DispatchEventList
	{
		public partial class GC_SearchFriend_Ret
		{
			// MsgID: 1087
			[ProtoContractAttribute()]
			[Message(1087)]
			public partial class GLG_ChiJiEnd
			{
				/// <summary>
				/// Tag 1 is required and PlayerGuidSpecified always returns true, so the identifier
				/// is written even when it still holds 0.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public long PlayerGuid = default(long);
				public bool PlayerGuidSpecified{get {return true;}}

				/// <summary>
				/// Optional field: PlayerInternalIpSpecified is false while the value is null, so a
				/// newly built message leaves tag 2 out entirely.
				/// </summary>
				[ProtoMember(2, IsRequired = false)]
				public string PlayerInternalIp = default(string);
				public bool PlayerInternalIpSpecified{get {return (PlayerInternalIp != default(string));}}

				/// <summary>
				/// KillCount, Rank and Time follow the always-written pattern, so a zero here is
				/// sent explicitly rather than left out.
				/// </summary>
				[ProtoMember(3, IsRequired = true)]
				public int KillCount = default(int);
				public bool KillCountSpecified{get {return true;}}

				[ProtoMember(4, IsRequired = true)]
				public int Rank = default(int);
				public bool RankSpecified{get {return true;}}

				[ProtoMember(5, IsRequired = true)]
				public long Time = default(long);
				public bool TimeSpecified{get {return true;}}

			}
			// MsgID: 1088
			[ProtoContractAttribute()]
			[Message(1088)]
			public partial class GC_ChiJiStartcountDown
			{
				/// <summary>
				/// This is the only field, and it is an int, while most time fields in this file
				/// are long. Assigning one of those into it needs an explicit cast and wraps for
				/// values above int.MaxValue (2147483647).
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int Time = default(int);
				public bool TimeSpecified{get {return true;}}

			}
			// MsgID: 1089
			[ProtoContractAttribute()]
			[Message(1089)]
			public partial class GC_InitChiJiPlayerList
			{
				/// <summary>
				/// All seven repeated fields start as empty lists, so none is null after
				/// construction, and an empty list adds nothing to the wire. Nothing in the class
				/// keeps their lengths equal, so code that pairs entries by index should check each
				/// list's Count first.
				/// </summary>
				[ProtoMember(1)]
				public List<long> PlayerGuid = new List<long>();

				[ProtoMember(2)]
				public List<string> PlayerName = new List<string>();

				[ProtoMember(3)]
				public List<long> PlayerCombatPower = new List<long>();

				[ProtoMember(4)]
				public List<string> PlayerWorldName = new List<string>();

				[ProtoMember(5)]
				public List<int> PlayerKillNum = new List<int>();

				/// <summary>
				/// These are repeated bools, encoded one value per entry. A player with no entry
				/// here simply has no value rather than false.
				/// </summary>
				[ProtoMember(6)]
				public List<bool> PlayerIsDie = new List<bool>();

				[ProtoMember(7)]
				public List<bool> PlayerIsRuMo = new List<bool>();

			}
			// MsgID: 1090
			[ProtoContractAttribute()]
			[Message(1090)]
			public partial class GC_ChiJiPlayerDie
			{
				/// <summary>
				/// All four longs are always written, so an unset KillPlayerGuid or FirstKillGuid
				/// arrives as 0 rather than being absent. The name DiePlayerGuild is what the
				/// serializer sees only as tag 1.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public long DiePlayerGuild = default(long);
				public bool DiePlayerGuildSpecified{get {return true;}}

				[ProtoMember(2, IsRequired = true)]
				public long KillPlayerGuid = default(long);
				public bool KillPlayerGuidSpecified{get {return true;}}

				[ProtoMember(3, IsRequired = true)]
				public long StartTime = default(long);
				public bool StartTimeSpecified{get {return true;}}

				[ProtoMember(4, IsRequired = true)]
				public long FirstKillGuid = default(long);
				public bool FirstKillGuidSpecified{get {return true;}}

			}
			// MsgID: 1091
			[ProtoContractAttribute()]
			[Message(1091)]
			public partial class GC_UpdateChiJiSuoQuan
			{
				/// <summary>
				/// NowQuanId, NextQuanId and ServerTime are each always written. Because tags 1 and
				/// 2 are both ints, swapping their tag numbers would silently exchange the two ids
				/// on decode.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int NowQuanId = default(int);
				public bool NowQuanIdSpecified{get {return true;}}

				[ProtoMember(2, IsRequired = true)]
				public int NextQuanId = default(int);
				public bool NextQuanIdSpecified{get {return true;}}

				[ProtoMember(3, IsRequired = true)]
				public long ServerTime = default(long);
				public bool ServerTimeSpecified{get {return true;}}

			}
			// MsgID: 1092
			[ProtoContractAttribute()]
			[Message(1092)]
			public partial class GC_UpdateChiJiGameStage
			{
				/// <summary>
				/// Stage is a plain int, and this class puts no range on it, so any value,
				/// including 0, is encoded as given.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int Stage = default(int);
				public bool StageSpecified{get {return true;}}

				[ProtoMember(2, IsRequired = true)]
				public long Time = default(long);
				public bool TimeSpecified{get {return true;}}

			}
			// MsgID: 1093
			[ProtoContractAttribute()]
			[Message(1093)]
			public partial class GC_UpdateRuMoInfo
			{
			}
			// MsgID: 1094
			[ProtoContractAttribute()]
			[Message(1094)]
			public partial class GC_AddChiJiEffect
			{
				/// <summary>
				/// This is a single required flag, and false is still written because
				/// bFlagSpecified always returns true.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public bool bFlag = default(bool);
				public bool bFlagSpecified{get {return true;}}

			}
			// MsgID: 1095
			[ProtoContractAttribute()]
			[Message(1095)]
			public partial class GC_ChiJiFly
			{
				/// <summary>
				/// bFly works the same way: both true and false are sent explicitly.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public bool bFly = default(bool);
				public bool bFlySpecified{get {return true;}}

			}
			// MsgID: 1096
			[ProtoContractAttribute()]
			[Message(1096)]
			public partial class GL_ChiJiGameStart
			{
				/// <summary>
				/// RoomId is always written, and an unassigned message sends 0.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int RoomId = default(int);
				public bool RoomIdSpecified{get {return true;}}

			}
			// MsgID: 1097
			[ProtoContractAttribute()]
			[Message(1097)]
			public partial class GC_ShowChiJiEndPanel
			{
				/// <summary>
				/// There are five always-written fields. bFlag at tag 5 shares its name with
				/// GC_AddChiJiEffect.bFlag, but the two are separate fields in separate contracts.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int Stage = default(int);
				public bool StageSpecified{get {return true;}}

				[ProtoMember(2, IsRequired = true)]
				public long StartTime = default(long);
				public bool StartTimeSpecified{get {return true;}}

				[ProtoMember(3, IsRequired = true)]
				public int KillNum = default(int);
				public bool KillNumSpecified{get {return true;}}

				[ProtoMember(4, IsRequired = true)]
				public int Rank = default(int);
				public bool RankSpecified{get {return true;}}

				[ProtoMember(5, IsRequired = true)]
				public bool bFlag = default(bool);
				public bool bFlagSpecified{get {return true;}}

			}
			// MsgID: 1098
			[ProtoContractAttribute()]
			[Message(1098)]
			public partial class GC_GongChengMonsterDele
			{
			}
			// MsgID: 1099
			[ProtoContractAttribute()]
			[Message(1099)]
			public partial class CG_BenYuanSell_Ask
			{
				/// <summary>
				/// This repeated long list is empty by default. Under protobuf-net's default list
				/// handling, deserialising into an existing instance appends to the list instead of
				/// replacing it, so a reused message object needs the list cleared first.
				/// </summary>
				[ProtoMember(1)]
				public List<long> SellList = new List<long>();

			}
			// MsgID: 1100
			[ProtoContractAttribute()]
			[Message(1100)]
			public partial class GC_GetNewEmotion
			{
				/// <summary>
				/// The field is named Class, which compiles because C# is case-sensitive and only
				/// lowercase class is a keyword.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int Class = default(int);
				public bool ClassSpecified{get {return true;}}

			}
			// MsgID: 1101
			[ProtoContractAttribute()]
			[Message(1101)]
			public partial class GC_ShowChiJiTips
			{
				/// <summary>
				/// StrId is marked required, but StrIdSpecified turns false while it is null,
				/// unlike the scalar fields whose Specified always returns true.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public string StrId = default(string);
				public bool StrIdSpecified{get {return (StrId != default(string));}}

				/// <summary>
				/// intParam is declared optional, yet intParamSpecified always returns true, so the
				/// serializer is told the field is present even when it holds 0.
				/// </summary>
				[ProtoMember(2, IsRequired = false)]
				public int intParam = default(int);
				public bool intParamSpecified{get {return true;}}

				/// <summary>
				/// StrParam is optional and omitted while null, so the receiver cannot tell a null
				/// from a message that never set it.
				/// </summary>
				[ProtoMember(3, IsRequired = false)]
				public string StrParam = default(string);
				public bool StrParamSpecified{get {return (StrParam != default(string));}}

			}
			// MsgID: 1102
			[ProtoContractAttribute()]
			[Message(1102)]
			public partial class GL_KuaFuActivityMatch
			{
				/// <summary>
				/// The nine fields are a long Guid, four server strings with an int Port, a Session
				/// string, nested FullData and the activity id. The string fields and FullData are
				/// skipped while null even though they are marked required, while the int and long
				/// fields are always written.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public long Guid = default(long);
				public bool GuidSpecified{get {return true;}}

				[ProtoMember(2, IsRequired = true)]
				public string ServerId = default(string);
				public bool ServerIdSpecified{get {return (ServerId != default(string));}}

				[ProtoMember(3, IsRequired = true)]
				public string ServerName = default(string);
				public bool ServerNameSpecified{get {return (ServerName != default(string));}}

				[ProtoMember(4, IsRequired = true)]
				public string ServerIp = default(string);
				public bool ServerIpSpecified{get {return (ServerIp != default(string));}}

				[ProtoMember(5, IsRequired = true)]
				public string InternalServerIp = default(string);
				public bool InternalServerIpSpecified{get {return (InternalServerIp != default(string));}}

				/// <summary>
				/// Port is a plain int with no validation here, so values outside the usual 0 to
				/// 65535 port range are encoded without complaint.
				/// </summary>
				[ProtoMember(6, IsRequired = true)]
				public int Port = default(int);
				public bool PortSpecified{get {return true;}}

				[ProtoMember(7, IsRequired = true)]
				public string Session = default(string);
				public bool SessionSpecified{get {return (Session != default(string));}}

				/// <summary>
				/// FullData's type is another contract nested in the same GC_SearchFriend_Ret
				/// class. FullDataSpecified compares it with its default, so an unassigned value is
				/// not written.
				/// </summary>
				[ProtoMember(8, IsRequired = true)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDFullUserData FullData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDFullUserData);
				public bool FullDataSpecified{get {return (FullData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDFullUserData));}}

				/// <summary>
				/// KuaFuActivityId is tag 9 here but tag 3 in LG_KuaFuActivityStart_Ask, so code
				/// that copies between these messages must map by field name, not by tag.
				/// </summary>
				[ProtoMember(9, IsRequired = true)]
				public int KuaFuActivityId = default(int);
				public bool KuaFuActivityIdSpecified{get {return true;}}

			}
			// MsgID: 1103
			[ProtoContractAttribute()]
			[Message(1103)]
			public partial class LG_KuaFuActivityStart_Ask
			{
				/// <summary>
				/// Guid, RoomId and KuaFuActivityId are all always-written scalars, so a request
				/// built without setting them sends zeros.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public long Guid = default(long);
				public bool GuidSpecified{get {return true;}}

				[ProtoMember(2, IsRequired = true)]
				public int RoomId = default(int);
				public bool RoomIdSpecified{get {return true;}}

				[ProtoMember(3, IsRequired = true)]
				public int KuaFuActivityId = default(int);
				public bool KuaFuActivityIdSpecified{get {return true;}}

			}
			// MsgID: 1104
			[ProtoContractAttribute()]
			[Message(1104)]
			public partial class GL_KuaFuActivityStart_Ret
			{
				/// <summary>
				/// CopySceneId is at tag 5 here but at tag 3 in LG_KuaFuActivityJoin_Ask. This is
				/// another case where the same name has a different tag in each message.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int SceneId = default(int);
				public bool SceneIdSpecified{get {return true;}}

				[ProtoMember(2, IsRequired = true)]
				public int InstId = default(int);
				public bool InstIdSpecified{get {return true;}}

				[ProtoMember(3, IsRequired = true)]
				public long Guid = default(long);
				public bool GuidSpecified{get {return true;}}

				[ProtoMember(4, IsRequired = true)]
				public int RoomId = default(int);
				public bool RoomIdSpecified{get {return true;}}

				[ProtoMember(5, IsRequired = true)]
				public int CopySceneId = default(int);
				public bool CopySceneIdSpecified{get {return true;}}

			}
			// MsgID: 1105
			[ProtoContractAttribute()]
			[Message(1105)]
			public partial class LG_KuaFuActivityJoin_Ask
			{
				[ProtoMember(1, IsRequired = true)]
				public long Guid = default(long);
				public bool GuidSpecified{get {return true;}}

				[ProtoMember(2, IsRequired = true)]
				public int RoomId = default(int);
				public bool RoomIdSpecified{get {return true;}}

				[ProtoMember(3, IsRequired = true)]
				public int CopySceneId = default(int);
				public bool CopySceneIdSpecified{get {return true;}}

				/// <summary>
				/// SceneClassId and SceneInstId match the names used in LG_KuaFuActivityApplyMatch
				/// at tags 2 and 3, but here they sit at tags 4 and 5.
				/// </summary>
				[ProtoMember(4, IsRequired = true)]
				public int SceneClassId = default(int);
				public bool SceneClassIdSpecified{get {return true;}}

				[ProtoMember(5, IsRequired = true)]
				public int SceneInstId = default(int);
				public bool SceneInstIdSpecified{get {return true;}}

				/// <summary>
				/// This field is IntervalIp, while GL_KuaFuActivityMatch calls its counterpart
				/// InternalServerIp, so copying between them has to pair the names by hand.
				/// </summary>
				[ProtoMember(6, IsRequired = true)]
				public string IntervalIp = default(string);
				public bool IntervalIpSpecified{get {return (IntervalIp != default(string));}}

				[ProtoMember(7, IsRequired = true)]
				public string ServerName = default(string);
				public bool ServerNameSpecified{get {return (ServerName != default(string));}}

				/// <summary>
				/// FullData and Session are optional here, whereas the match message marks them
				/// required. In both messages they are omitted while null.
				/// </summary>
				[ProtoMember(8, IsRequired = false)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDFullUserData FullData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDFullUserData);
				public bool FullDataSpecified{get {return (FullData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDFullUserData));}}

				[ProtoMember(9, IsRequired = false)]
				public string Session = default(string);
				public bool SessionSpecified{get {return (Session != default(string));}}

			}
			// MsgID: 1106
			[ProtoContractAttribute()]
			[Message(1106)]
			public partial class GL_KuaFuActivityJoin_Ret
			{
				/// <summary>
				/// This is a two-field reply, and both fields are always written.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public long Guid = default(long);
				public bool GuidSpecified{get {return true;}}

				[ProtoMember(2, IsRequired = true)]
				public int RoomId = default(int);
				public bool RoomIdSpecified{get {return true;}}

			}
			// MsgID: 1107
			[ProtoContractAttribute()]
			[Message(1107)]
			public partial class LG_KuaFuActivityApplyMatch
			{
				/// <summary>
				/// The five fields are ServerIp, omitted when null, and four scalars, including
				/// Port, which are always written.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public long Guid = default(long);
				public bool GuidSpecified{get {return true;}}

				[ProtoMember(2, IsRequired = true)]
				public int SceneClassId = default(int);
				public bool SceneClassIdSpecified{get {return true;}}

				[ProtoMember(3, IsRequired = true)]
				public int SceneInstId = default(int);
				public bool SceneInstIdSpecified{get {return true;}}

				[ProtoMember(4, IsRequired = true)]
				public string ServerIp = default(string);
				public bool ServerIpSpecified{get {return (ServerIp != default(string));}}

				[ProtoMember(5, IsRequired = true)]
				public int Port = default(int);
				public bool PortSpecified{get {return true;}}

			}
			// MsgID: 1108
			[ProtoContractAttribute()]
			[Message(1108)]
			public partial class GL_KuaFuActivityEnd
			{
				/// <summary>
				/// Point is an int. GC_KuaFuActivityData also has an int Point, but at tag 2
				/// instead of tag 3.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int RoomId = default(int);
				public bool RoomIdSpecified{get {return true;}}

				[ProtoMember(2, IsRequired = true)]
				public long Guid = default(long);
				public bool GuidSpecified{get {return true;}}

				[ProtoMember(3, IsRequired = true)]
				public int Point = default(int);
				public bool PointSpecified{get {return true;}}

			}
			// MsgID: 1109
			[ProtoContractAttribute()]
			[Message(1109)]
			public partial class CG_RequestKuaFuActivityMach
			{
			}
			// MsgID: 1110
			[ProtoContractAttribute()]
			[Message(1110)]
			public partial class GC_KuaFuActivityData
			{
				/// <summary>
				/// All three fields are marked optional, yet their Specified properties always
				/// return true, so zeros are still sent for ActivityId, Point and EndTime.
				/// </summary>
				[ProtoMember(1, IsRequired = false)]
				public int ActivityId = default(int);
				public bool ActivityIdSpecified{get {return true;}}

				[ProtoMember(2, IsRequired = false)]
				public int Point = default(int);
				public bool PointSpecified{get {return true;}}

				[ProtoMember(3, IsRequired = false)]
				public long EndTime = default(long);
				public bool EndTimeSpecified{get {return true;}}

			}
			// MsgID: 1111
			[ProtoContractAttribute()]
			[Message(1111)]
			public partial class GC_AddSkillCount
			{
				/// <summary>
				/// SkillId and SkillCount are both always written, so a count of 0 is explicit on
				/// the wire.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int SkillId = default(int);
				public bool SkillIdSpecified{get {return true;}}

				[ProtoMember(2, IsRequired = true)]
				public int SkillCount = default(int);
				public bool SkillCountSpecified{get {return true;}}

			}
			// MsgID: 1112
			[ProtoContractAttribute()]
			[Message(1112)]
			public partial class CG_StarSoulFly_Ask
			{
				/// <summary>
				/// This request carries one int, always written, so an unset id arrives as 0.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int StarSoulId = default(int);
				public bool StarSoulIdSpecified{get {return true;}}

			}
			// MsgID: 1113
			[ProtoContractAttribute()]
			[Message(1113)]
			public partial class GC_StarSoulFly_Ret
			{
				/// <summary>
				/// The reply uses lowercase id and level, unlike StarSoulId in the request, so the
				/// two are matched by the handling code rather than by shared names.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int id = default(int);
				public bool idSpecified{get {return true;}}

				[ProtoMember(2, IsRequired = true)]
				public int level = default(int);
				public bool levelSpecified{get {return true;}}

			}
			// MsgID: 1114
			[ProtoContractAttribute()]
			[Message(1114)]
			public partial class CG_DiamondCuiLian_Ask
			{
				/// <summary>
				/// This request carries the same four ints, under the same names and tags, as
				/// GC_DiamondCuiLian_Ret, so its fields can be copied one-to-one.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int DiamondId = default(int);
				public bool DiamondIdSpecified{get {return true;}}

				[ProtoMember(2, IsRequired = true)]
				public int EquipPoint = default(int);
				public bool EquipPointSpecified{get {return true;}}

				[ProtoMember(3, IsRequired = true)]
				public int SlotIndex = default(int);
				public bool SlotIndexSpecified{get {return true;}}

				[ProtoMember(4, IsRequired = true)]
				public int Level = default(int);
				public bool LevelSpecified{get {return true;}}

			}
			// MsgID: 1115
			[ProtoContractAttribute()]
			[Message(1115)]
			public partial class GC_DiamondCuiLian_Ret
			{
				[ProtoMember(1, IsRequired = true)]
				public int DiamondId = default(int);
				public bool DiamondIdSpecified{get {return true;}}

				[ProtoMember(2, IsRequired = true)]
				public int EquipPoint = default(int);
				public bool EquipPointSpecified{get {return true;}}

				[ProtoMember(3, IsRequired = true)]
				public int SlotIndex = default(int);
				public bool SlotIndexSpecified{get {return true;}}

				[ProtoMember(4, IsRequired = true)]
				public int Level = default(int);
				public bool LevelSpecified{get {return true;}}

			}
			// MsgID: 1116
			[ProtoContractAttribute()]
			[Message(1116)]
			public partial class GC_DiamondCuiLianLevelSync
			{
				/// <summary>
				/// This message identifies the diamond by a long DiamondGuid, while the CuiLian
				/// request and reply use an int DiamondId.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public long DiamondGuid = default(long);
				public bool DiamondGuidSpecified{get {return true;}}

				[ProtoMember(2, IsRequired = true)]
				public int CuiLianLevel = default(int);
				public bool CuiLianLevelSpecified{get {return true;}}

			}
			// MsgID: 1117
			[ProtoContractAttribute()]
			[Message(1117)]
			public partial class CG_DiamondChaiJie_Ask
			{
				[ProtoMember(1, IsRequired = true)]
				public int DiamondId = default(int);
				public bool DiamondIdSpecified{get {return true;}}

				[ProtoMember(2, IsRequired = true)]
				public int EquipPoint = default(int);
				public bool EquipPointSpecified{get {return true;}}

				[ProtoMember(3, IsRequired = true)]
				public int SlotIndex = default(int);
				public bool SlotIndexSpecified{get {return true;}}

				[ProtoMember(4, IsRequired = true)]
				public int Level = default(int);
				public bool LevelSpecified{get {return true;}}

				/// <summary>
				/// DiamondGuid is tag 5 here but tag 4 in GC_DiamondChaiJie_Ret, which has no Level
				/// field, so copying between them must go by name.
				/// </summary>
				[ProtoMember(5, IsRequired = true)]
				public long DiamondGuid = default(long);
				public bool DiamondGuidSpecified{get {return true;}}

			}
			// MsgID: 1118
			[ProtoContractAttribute()]
			[Message(1118)]
			public partial class GC_DiamondChaiJie_Ret
			{
				/// <summary>
				/// The reply repeats the request's first three ints at tags 1 to 3 and drops Level.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int DiamondId = default(int);
				public bool DiamondIdSpecified{get {return true;}}

				[ProtoMember(2, IsRequired = true)]
				public int EquipPoint = default(int);
				public bool EquipPointSpecified{get {return true;}}

				[ProtoMember(3, IsRequired = true)]
				public int SlotIndex = default(int);
				public bool SlotIndexSpecified{get {return true;}}

				[ProtoMember(4, IsRequired = true)]
				public long DiamondGuid = default(long);
				public bool DiamondGuidSpecified{get {return true;}}

			}
			// MsgID: 1119
			[ProtoContractAttribute()]
			[Message(1119)]
			public partial class CG_StrengthenDiamond_Ask
			{
				/// <summary>
				/// This is a one-field request. The reply echoes EquipPoint at tag 1 and adds Lvl
				/// at tag 2.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int EquipPoint = default(int);
				public bool EquipPointSpecified{get {return true;}}

			}
			// MsgID: 1120
			[ProtoContractAttribute()]
			[Message(1120)]
			public partial class GC_StrengthenDiamond_Ret
			{
				[ProtoMember(1, IsRequired = true)]
				public int EquipPoint = default(int);
				public bool EquipPointSpecified{get {return true;}}

				[ProtoMember(2, IsRequired = true)]
				public int Lvl = default(int);
				public bool LvlSpecified{get {return true;}}

			}
			// MsgID: 1121
			[ProtoContractAttribute()]
			[Message(1121)]
			public partial class CG_ResetShenShiKuangMaiScenePoint
			{
			}
			// MsgID: 1122
			[ProtoContractAttribute()]
			[Message(1122)]
			public partial class SS_RefreshShenShiTuTengTime
			{
				/// <summary>
				/// It has the same two fields and tags as CG_RefreshShenShiTuTengTime, so their
				/// payloads encode identically and differ only in message number.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int Index = default(int);
				public bool IndexSpecified{get {return true;}}

				[ProtoMember(2, IsRequired = true)]
				public long Time = default(long);
				public bool TimeSpecified{get {return true;}}

			}
			// MsgID: 1123
			[ProtoContractAttribute()]
			[Message(1123)]
			public partial class CG_RefreshShenShiTuTengTime
			{
				[ProtoMember(1, IsRequired = true)]
				public int Index = default(int);
				public bool IndexSpecified{get {return true;}}

				[ProtoMember(2, IsRequired = true)]
				public long Time = default(long);
				public bool TimeSpecified{get {return true;}}

			}
			// MsgID: 1124
			[ProtoContractAttribute()]
			[Message(1124)]
			public partial class SS_RefreshShenShiBossTime
			{
				[ProtoMember(1, IsRequired = true)]
				public int Index = default(int);
				public bool IndexSpecified{get {return true;}}

				/// <summary>
				/// Type is an int at tag 2, just as in GC_RefreshShenShiBoss, although the first
				/// fields of the two messages differ in name.
				/// </summary>
				[ProtoMember(2, IsRequired = true)]
				public int Type = default(int);
				public bool TypeSpecified{get {return true;}}

			}
			// MsgID: 1125
			[ProtoContractAttribute()]
			[Message(1125)]
			public partial class GC_RefreshShenShiBoss
			{
				/// <summary>
				/// RoleBaseId and Type are always written, so a zero in either is sent explicitly.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int RoleBaseId = default(int);
				public bool RoleBaseIdSpecified{get {return true;}}

				[ProtoMember(2, IsRequired = true)]
				public int Type = default(int);
				public bool TypeSpecified{get {return true;}}

			}
			// MsgID: 1126
			[ProtoContractAttribute()]
			[Message(1126)]
			public partial class GC_BuyRMBGiftSuccess
			{
			}
			// MsgID: 1127
			[ProtoContractAttribute()]
			[Message(1127)]
			public partial class CG_ChaoFanXunBao_Ask
			{
				/// <summary>
				/// Unlike the other contracts here, these two fields have no Specified companion,
				/// so presence depends only on IsRequired = true, which makes protobuf-net write
				/// them even when they are 0.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int PageId = default(int);

				[ProtoMember(2, IsRequired = true)]
				public int Type = default(int);

			}
		}
	}
}
