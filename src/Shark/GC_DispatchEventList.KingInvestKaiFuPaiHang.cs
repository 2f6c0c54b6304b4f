/*
 * Declares protobuf-net data contracts, each a nested class of
 * GC_DispatchEventList.GC_SearchFriend_Ret, tagged with a Message attribute whose numbers run from
 * 778 to 825 with no gaps, one number per class. The classes hold only fields and read-only
 * Specified properties, with no methods, so all encoding and decoding is left to protobuf-net.
 * Through its Specified convention, protobuf-net writes a member only while the matching
 * XxxSpecified property returns true. Every value-type member here has a Specified getter that
 * always returns true, and every reference-type member has one that returns true only when it is
 * non-null. As a result, scalars are always put on the wire, even when they hold 0 or false, and
 * null objects and strings are left out.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Shark
{
	//////////MESSAGE BEGIN//////////
	public partial class GC_DispatchEventList
	{
		public partial class GC_SearchFriend_Ret
		{
			/// <summary>
			/// The Equip member is a reference type, so EquipSpecified returns false while it is
			/// null, and protobuf-net then leaves field 1 out even though it is marked IsRequired.
			/// The same null check is used for every object and string member in this file.
			/// </summary>
			[Message(778)]
			[ProtoContract()]
			public class GC_LookNoticeEquip_Ret
			{
				[ProtoMember(1, IsRequired = true)]
				public ChatShowEquip Equip;
				public bool EquipSpecified
				{
					get { return this.Equip != null; }
				}

			}
			[Message(779)]
			[ProtoContract()]
			public class CG_WorldDropNotice_Ask
			{
				/// <summary>
				/// AskType is an int, so AskTypeSpecified below always returns true. A value of 0
				/// is therefore written as field 1 with value 0 instead of being dropped as the
				/// default.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int AskType;
				public bool AskTypeSpecified
				{
					get 
					{
						int _val = this.AskType;
						return true;			
					}
				}

				/// <summary>
				/// EquipGuid is marked IsRequired = false, but its Specified getter still returns
				/// true, so field 2 is written on every message. An EquipGuid of 0 goes out as an
				/// explicit 0.
				/// </summary>
				[ProtoMember(2, IsRequired = false)]
				public long EquipGuid;
				public bool EquipGuidSpecified
				{
					get
					{
						long _val = this.EquipGuid;
						return true;
					}
				}

			}
			[Message(780)]
			[ProtoContract()]
			public class GC_WorldDropNotice_Ret
			{
				/// <summary>
				/// Both lists start out empty rather than null, so code that reads either one never
				/// has to check for null. An empty list adds nothing to the output. When
				/// protobuf-net deserializes into an existing instance, it adds the incoming items
				/// to this list.
				/// </summary>
				[ProtoMember(1)]
				public List<DropItemNotice> TopList = new List<DropItemNotice>();
				[ProtoMember(2)]
				public List<DropItemNotice> CommonList = new List<DropItemNotice>();
			}
			[Message(781)]
			[ProtoContract()]
			public class GC_LookWordNoticeEquip_Ret
			{
				[ProtoMember(1, IsRequired = true)]
				public ChatShowEquip Equip;
				public bool EquipSpecified
				{
					get { return this.Equip != null; }
				}

			}
			[Message(782)]
			[ProtoContract()]
			public class GC_VipProbation
			{
				[ProtoMember(1, IsRequired = true)]
				public int RetType;
				public bool RetTypeSpecified
				{
					get 
					{
						int _val = this.RetType;
						return true;			
					}
				}

			}
			/// <summary>
			/// This class has no members, so an instance encodes to zero bytes. Only its type and
			/// its Message number tell one such message apart from another.
			/// </summary>
			[Message(783)]
			[ProtoContract()]
			public class CG_VipProbation
			{
			}
			[Message(784)]
			[ProtoContract()]
			public class CG_PushSet_Ask
			{
				/// <summary>
				/// IsNoPush is a bool and its Specified getter always returns true, so false is
				/// written explicitly as field 1.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public bool IsNoPush;
				public bool IsNoPushSpecified
				{
					get 
					{
						bool _val = this.IsNoPush;
						return true;			
					}
				}

				/// <summary>
				/// StartTime and EndTime are optional by attribute, but both are written on every
				/// message because their Specified getters return true, even when they are 0.
				/// </summary>
				[ProtoMember(2, IsRequired = false)]
				public int StartTime;
				public bool StartTimeSpecified
				{
					get
					{
						int _val = this.StartTime;
						return true;
					}
				}

				[ProtoMember(3, IsRequired = false)]
				public int EndTime;
				public bool EndTimeSpecified
				{
					get
					{
						int _val = this.EndTime;
						return true;
					}
				}

				/// <summary>
				/// CommonTags is field 4 but is declared before Type, which is field 5. The tag
				/// number fixes the wire position, not the order of declaration, so changing these
				/// numbers breaks compatibility with peers that use the old ones.
				/// </summary>
				[ProtoMember(4)]
				public List<int> CommonTags = new List<int>();
				[ProtoMember(5, IsRequired = true)]
				public int Type;
				public bool TypeSpecified
				{
					get 
					{
						int _val = this.Type;
						return true;			
					}
				}

			}
			[Message(785)]
			[ProtoContract()]
			public class GC_PushSet_Ret
			{
				[ProtoMember(1, IsRequired = true)]
				public bool IsNoPush;
				public bool IsNoPushSpecified
				{
					get 
					{
						bool _val = this.IsNoPush;
						return true;			
					}
				}

				[ProtoMember(2, IsRequired = true)]
				public int StartTime;
				public bool StartTimeSpecified
				{
					get 
					{
						int _val = this.StartTime;
						return true;			
					}
				}

				[ProtoMember(3, IsRequired = true)]
				public int EndTime;
				public bool EndTimeSpecified
				{
					get 
					{
						int _val = this.EndTime;
						return true;			
					}
				}

				[ProtoMember(4)]
				public List<int> CommonTags = new List<int>();
			}
			[Message(786)]
			[ProtoContract()]
			public class GC_ChangeShouHu
			{
			}
			[Message(787)]
			[ProtoContract()]
			public class GC_TodayConsumption
			{
				/// <summary>
				/// TodayConsumption is a 64-bit long, so values above int.MaxValue (2147483647) fit
				/// without overflow. It is always written, including 0.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public long TodayConsumption;
				public bool TodayConsumptionSpecified
				{
					get 
					{
						long _val = this.TodayConsumption;
						return true;			
					}
				}

			}
			[Message(788)]
			[ProtoContract()]
			public class CG_BagTreasure_Ask
			{
				/// <summary>
				/// Both ItemId and Param are required ints whose Specified getters always return
				/// true, so a default instance still encodes both as explicit zeros.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int ItemId;
				public bool ItemIdSpecified
				{
					get 
					{
						int _val = this.ItemId;
						return true;			
					}
				}

				[ProtoMember(2, IsRequired = true)]
				public int Param;
				public bool ParamSpecified
				{
					get 
					{
						int _val = this.Param;
						return true;			
					}
				}

			}
			[Message(789)]
			[ProtoContract()]
			public class GC_BagTreasure_Ret
			{
				/// <summary>
				/// Negative int values encode as ten-byte varints under protobuf's default int
				/// encoding. For example, a RetType of -1 takes ten bytes after its tag, while 1
				/// takes one.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int RetType;
				public bool RetTypeSpecified
				{
					get 
					{
						int _val = this.RetType;
						return true;			
					}
				}

			}
			[Message(790)]
			[ProtoContract()]
			public class GC_ShowAlertTip
			{
				/// <summary>
				/// content is a string, so it is written only when non-null. A null content leaves
				/// field 1 out of the output.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public string content;
				public bool contentSpecified
				{
					get { return this.content != null; }
				}

				[ProtoMember(2, IsRequired = false)]
				public int attackerObjId;
				public bool attackerObjIdSpecified
				{
					get
					{
						int _val = this.attackerObjId;
						return true;
					}
				}

			}
			[Message(791)]
			[ProtoContract()]
			public class GC_XiLianFuBenEnd
			{
				/// <summary>
				/// IsWin, Time and lExp are all required and always written. lExp is a long, so
				/// experience values above int.MaxValue are carried intact.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public bool IsWin;
				public bool IsWinSpecified
				{
					get 
					{
						bool _val = this.IsWin;
						return true;			
					}
				}

				[ProtoMember(2, IsRequired = true)]
				public int Time;
				public bool TimeSpecified
				{
					get 
					{
						int _val = this.Time;
						return true;			
					}
				}

				[ProtoMember(3, IsRequired = true)]
				public long lExp;
				public bool lExpSpecified
				{
					get 
					{
						long _val = this.lExp;
						return true;			
					}
				}

				/// <summary>
				/// ItemId and ItemCount are two separate repeated fields. Nothing in this class
				/// ties their lengths together, so a reader that pairs them by index has to check
				/// that both lists have the same count.
				/// </summary>
				[ProtoMember(4)]
				public List<int> ItemId = new List<int>();
				[ProtoMember(5)]
				public List<int> ItemCount = new List<int>();
			}
			[Message(792)]
			[ProtoContract()]
			public class GC_XiLianFuBenStage
			{
				/// <summary>
				/// A single int field that is always written, so a Stage of 0 is still sent
				/// explicitly.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int Stage;
				public bool StageSpecified
				{
					get 
					{
						int _val = this.Stage;
						return true;			
					}
				}

			}
			[Message(793)]
			[ProtoContract()]
			public class CG_KingMoBai_Ask
			{
				/// <summary>
				/// Only Type is required here, but KingGuid and KingObjid are written on every
				/// message as well, since their Specified getters return true. For example, a
				/// request with Type = 1 and nothing else set still sends KingGuid 0 and KingObjid
				/// 0.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int Type;
				public bool TypeSpecified
				{
					get 
					{
						int _val = this.Type;
						return true;			
					}
				}

				[ProtoMember(2, IsRequired = false)]
				public long KingGuid;
				public bool KingGuidSpecified
				{
					get
					{
						long _val = this.KingGuid;
						return true;
					}
				}

				[ProtoMember(3, IsRequired = false)]
				public int KingObjid;
				public bool KingObjidSpecified
				{
					get
					{
						int _val = this.KingObjid;
						return true;
					}
				}

			}
			[Message(794)]
			[ProtoContract()]
			public class GC_KingMoBai_Ret
			{
				/// <summary>
				/// All four fields are written on every message. TargetKingObjId is the only one
				/// marked optional, so a peer that needs to tell a real 0 from a missing value gets
				/// no help from the attributes.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int Type;
				public bool TypeSpecified
				{
					get 
					{
						int _val = this.Type;
						return true;			
					}
				}

				[ProtoMember(2, IsRequired = true)]
				public int TargetPlayerObjId;
				public bool TargetPlayerObjIdSpecified
				{
					get 
					{
						int _val = this.TargetPlayerObjId;
						return true;			
					}
				}

				[ProtoMember(3, IsRequired = false)]
				public int TargetKingObjId;
				public bool TargetKingObjIdSpecified
				{
					get
					{
						int _val = this.TargetKingObjId;
						return true;
					}
				}

				[ProtoMember(4, IsRequired = true)]
				public long TargetPlayerGuid;
				public bool TargetPlayerGuidSpecified
				{
					get 
					{
						long _val = this.TargetPlayerGuid;
						return true;			
					}
				}

			}
			[Message(795)]
			[ProtoContract()]
			public class CG_KingMessage_Ask
			{
				/// <summary>
				/// Type, KingGuid, KingIndex and ObjId are always written. Message is a string, so
				/// it is the only member of this class that is left out when it is null.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int Type;
				public bool TypeSpecified
				{
					get 
					{
						int _val = this.Type;
						return true;			
					}
				}

				[ProtoMember(2, IsRequired = false)]
				public long KingGuid;
				public bool KingGuidSpecified
				{
					get
					{
						long _val = this.KingGuid;
						return true;
					}
				}

				[ProtoMember(3, IsRequired = false)]
				public string Message;
				public bool MessageSpecified
				{
					get { return this.Message != null; }
				}

				[ProtoMember(4, IsRequired = false)]
				public int KingIndex;
				public bool KingIndexSpecified
				{
					get
					{
						int _val = this.KingIndex;
						return true;
					}
				}

				[ProtoMember(5, IsRequired = false)]
				public int ObjId;
				public bool ObjIdSpecified
				{
					get
					{
						int _val = this.ObjId;
						return true;
					}
				}

			}
			[Message(796)]
			[ProtoContract()]
			public class GC_KingMessage_Ret
			{
				/// <summary>
				/// This reply's only content is the list. When the list is empty the message
				/// encodes to zero bytes, and after decoding KingMsgList is empty rather than null.
				/// </summary>
				[ProtoMember(1)]
				public List<SMDKingMsgData> KingMsgList = new List<SMDKingMsgData>();
			}
			[Message(797)]
			[ProtoContract()]
			public class GC_BroadCastKingMsg_Ret
			{
				/// <summary>
				/// TargetKingGuid is always written. The Message object below is left out when it
				/// is null, even though it is marked required.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public long TargetKingGuid;
				public bool TargetKingGuidSpecified
				{
					get 
					{
						long _val = this.TargetKingGuid;
						return true;			
					}
				}

				[ProtoMember(2, IsRequired = true)]
				public SMDKingMsgUnit Message;
				public bool MessageSpecified
				{
					get { return this.Message != null; }
				}

			}
			[Message(798)]
			[ProtoContract()]
			public class GC_MoBaiSkillCD_Ret
			{
				[ProtoMember(1, IsRequired = true)]
				public int Type;
				public bool TypeSpecified
				{
					get 
					{
						int _val = this.Type;
						return true;			
					}
				}

				/// <summary>
				/// FlowerCount and BombCount are optional by attribute but always written, so a
				/// reply that sets only Type still carries both counts as 0.
				/// </summary>
				[ProtoMember(2, IsRequired = false)]
				public int FlowerCount;
				public bool FlowerCountSpecified
				{
					get
					{
						int _val = this.FlowerCount;
						return true;
					}
				}

				[ProtoMember(3, IsRequired = false)]
				public int BombCount;
				public bool BombCountSpecified
				{
					get
					{
						int _val = this.BombCount;
						return true;
					}
				}

			}
			[Message(799)]
			[ProtoContract()]
			public class GC_UpdateKingNpc
			{
				/// <summary>
				/// ObjId is always written, and KingData is written only when it is non-null. A
				/// message with a null KingData therefore holds just field 1.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int ObjId;
				public bool ObjIdSpecified
				{
					get 
					{
						int _val = this.ObjId;
						return true;			
					}
				}

				[ProtoMember(2, IsRequired = true)]
				public SMDKingAvatarData KingData;
				public bool KingDataSpecified
				{
					get { return this.KingData != null; }
				}

			}
			[Message(800)]
			[ProtoContract()]
			public class CG_ChangeShenTong_Ask
			{
				/// <summary>
				/// Both ids are required ints that are always written, including when they are 0.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int SkillId;
				public bool SkillIdSpecified
				{
					get 
					{
						int _val = this.SkillId;
						return true;			
					}
				}

				[ProtoMember(2, IsRequired = true)]
				public int ShenTongId;
				public bool ShenTongIdSpecified
				{
					get 
					{
						int _val = this.ShenTongId;
						return true;			
					}
				}

			}
			[Message(801)]
			[ProtoContract()]
			public class CG_DuiHuanCode_Ask
			{
				/// <summary>
				/// InputValue is written only when it is non-null. A null value produces an empty
				/// message.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public string InputValue;
				public bool InputValueSpecified
				{
					get { return this.InputValue != null; }
				}

			}
			[Message(802)]
			[ProtoContract()]
			public class CG_RequestGuildBlessInfo
			{
			}
			[Message(803)]
			[ProtoContract()]
			public class GC_RequestGuildBlessInfo
			{
				/// <summary>
				/// ChampionInfo is optional and ChampionGuildInfo is required, but both use the
				/// same null check, so either one is left out while it is null. After decoding, a
				/// missing object stays null, so readers need to check both before using them.
				/// </summary>
				[ProtoMember(1, IsRequired = false)]
				public SMDGuildBattleChampion ChampionInfo;
				public bool ChampionInfoSpecified
				{
					get { return this.ChampionInfo != null; }
				}

				[ProtoMember(2, IsRequired = true)]
				public int Rettype;
				public bool RettypeSpecified
				{
					get 
					{
						int _val = this.Rettype;
						return true;			
					}
				}

				[ProtoMember(3, IsRequired = true)]
				public SMDGuildData ChampionGuildInfo;
				public bool ChampionGuildInfoSpecified
				{
					get { return this.ChampionGuildInfo != null; }
				}

			}
			[Message(804)]
			[ProtoContract()]
			public class CG_VIPInvest_Ask
			{
				/// <summary>
				/// OptType is required, while VIPInvestType and Index are optional by attribute.
				/// All three are written on every message because their Specified getters always
				/// return true.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int OptType;
				public bool OptTypeSpecified
				{
					get 
					{
						int _val = this.OptType;
						return true;			
					}
				}

				[ProtoMember(2, IsRequired = false)]
				public int VIPInvestType;
				public bool VIPInvestTypeSpecified
				{
					get
					{
						int _val = this.VIPInvestType;
						return true;
					}
				}

				[ProtoMember(3, IsRequired = false)]
				public int Index;
				public bool IndexSpecified
				{
					get
					{
						int _val = this.Index;
						return true;
					}
				}

			}
			[Message(805)]
			[ProtoContract()]
			public class GC_VIPInvest_Ret
			{
				/// <summary>
				/// This reply has six int fields, and only OptType is marked required, yet all six
				/// are written on every message. For example, a default instance encodes six
				/// explicit zero values under tags 1 to 6.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int OptType;
				public bool OptTypeSpecified
				{
					get 
					{
						int _val = this.OptType;
						return true;			
					}
				}

				[ProtoMember(2, IsRequired = false)]
				public int VIPInvestStartTime;
				public bool VIPInvestStartTimeSpecified
				{
					get
					{
						int _val = this.VIPInvestStartTime;
						return true;
					}
				}

				[ProtoMember(3, IsRequired = false)]
				public int VIPInvestType;
				public bool VIPInvestTypeSpecified
				{
					get
					{
						int _val = this.VIPInvestType;
						return true;
					}
				}

				[ProtoMember(4, IsRequired = false)]
				public int InvestTags;
				public bool InvestTagsSpecified
				{
					get
					{
						int _val = this.InvestTags;
						return true;
					}
				}

				[ProtoMember(5, IsRequired = false)]
				public int RefreshType;
				public bool RefreshTypeSpecified
				{
					get
					{
						int _val = this.RefreshType;
						return true;
					}
				}

				[ProtoMember(6, IsRequired = false)]
				public int ResidueInvestDays;
				public bool ResidueInvestDaysSpecified
				{
					get
					{
						int _val = this.ResidueInvestDays;
						return true;
					}
				}

			}
			[Message(806)]
			[ProtoContract()]
			public class CG_YuanBaoInvest_Ask
			{
				/// <summary>
				/// OptType and YuanBaoInvestType are required, and Index is optional but still
				/// always written.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int OptType;
				public bool OptTypeSpecified
				{
					get 
					{
						int _val = this.OptType;
						return true;			
					}
				}

				[ProtoMember(2, IsRequired = true)]
				public int YuanBaoInvestType;
				public bool YuanBaoInvestTypeSpecified
				{
					get 
					{
						int _val = this.YuanBaoInvestType;
						return true;			
					}
				}

				[ProtoMember(3, IsRequired = false)]
				public int Index;
				public bool IndexSpecified
				{
					get
					{
						int _val = this.Index;
						return true;
					}
				}

			}
			[Message(807)]
			[ProtoContract()]
			public class GC_YuanBaoInvest_Ret
			{
				[ProtoMember(1, IsRequired = true)]
				public int RetType;
				public bool RetTypeSpecified
				{
					get 
					{
						int _val = this.RetType;
						return true;			
					}
				}

			}
			[Message(808)]
			[ProtoContract()]
			public class CG_YueKa_Ask
			{
				/// <summary>
				/// nTimes is optional by attribute but always written, so a request that sets only
				/// AskType still sends nTimes as 0.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int AskType;
				public bool AskTypeSpecified
				{
					get 
					{
						int _val = this.AskType;
						return true;			
					}
				}

				[ProtoMember(2, IsRequired = false)]
				public int nTimes;
				public bool nTimesSpecified
				{
					get
					{
						int _val = this.nTimes;
						return true;
					}
				}

			}
			[Message(809)]
			[ProtoContract()]
			public class GC_YueKa_Ret
			{
				[ProtoMember(1, IsRequired = true)]
				public int RetType;
				public bool RetTypeSpecified
				{
					get 
					{
						int _val = this.RetType;
						return true;			
					}
				}

				/// <summary>
				/// YueKaStage is a long even though the other numeric fields in this pair are ints,
				/// so a stage value larger than int.MaxValue still fits.
				/// </summary>
				[ProtoMember(2, IsRequired = false)]
				public long YueKaStage;
				public bool YueKaStageSpecified
				{
					get
					{
						long _val = this.YueKaStage;
						return true;
					}
				}

			}
			[Message(810)]
			[ProtoContract()]
			public class CG_RequestChampionReward
			{
			}
			[Message(811)]
			[ProtoContract()]
			public class GC_RequestChampionReward
			{
				/// <summary>
				/// ReqType is the only field and is always written.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int ReqType;
				public bool ReqTypeSpecified
				{
					get 
					{
						int _val = this.ReqType;
						return true;			
					}
				}

			}
			[Message(812)]
			[ProtoContract()]
			public class GC_SyncChampionAvatar
			{
				/// <summary>
				/// LeaderInfo is optional and left out when it is null, so a message with no leader
				/// encodes to an empty body and decodes with LeaderInfo still null.
				/// </summary>
				[ProtoMember(1, IsRequired = false)]
				public SMDKingAvatarData LeaderInfo;
				public bool LeaderInfoSpecified
				{
					get { return this.LeaderInfo != null; }
				}

			}
			[Message(813)]
			[ProtoContract()]
			public class GC_SyncCollectActivityInfo
			{
				/// <summary>
				/// CollectActivityEndTime is a long that is always written, including when it is 0.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public long CollectActivityEndTime;
				public bool CollectActivityEndTimeSpecified
				{
					get 
					{
						long _val = this.CollectActivityEndTime;
						return true;			
					}
				}

			}
			[Message(814)]
			[ProtoContract()]
			public class CG_ExchangeGift_Req
			{
				/// <summary>
				/// ExchangeIndex is always written, even when it is 0.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int ExchangeIndex;
				public bool ExchangeIndexSpecified
				{
					get 
					{
						int _val = this.ExchangeIndex;
						return true;			
					}
				}

			}
			[Message(815)]
			[ProtoContract()]
			public class GC_ExchangeGift_Ask
			{
			}
			[Message(816)]
			[ProtoContract()]
			public class CG_GetKaiFuPaiHang_Ask
			{
				/// <summary>
				/// RankId is a required int that is always written.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int RankId;
				public bool RankIdSpecified
				{
					get 
					{
						int _val = this.RankId;
						return true;			
					}
				}

			}
			[Message(817)]
			[ProtoContract()]
			public class CG_GetKaiFuPaiHangReward_Ask
			{
				/// <summary>
				/// Index is always written, so an index of 0 is sent explicitly and not left out.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int Index;
				public bool IndexSpecified
				{
					get 
					{
						int _val = this.Index;
						return true;			
					}
				}

			}
			[Message(818)]
			[ProtoContract()]
			public class GC_UpdateKaiFuPaiHangRank
			{
				/// <summary>
				/// RankId is always written. Rank and OldRank are both objects that are left out
				/// when they are null.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int RankId;
				public bool RankIdSpecified
				{
					get 
					{
						int _val = this.RankId;
						return true;			
					}
				}

				[ProtoMember(2, IsRequired = true)]
				public SMDKaiFuPaiHangRankData Rank;
				public bool RankSpecified
				{
					get { return this.Rank != null; }
				}

				/// <summary>
				/// OldRank is optional, so after decoding it stays null when the sender did not set
				/// it, and readers must check it before use.
				/// </summary>
				[ProtoMember(3, IsRequired = false)]
				public SMDKaiFuPaiHangRankData OldRank;
				public bool OldRankSpecified
				{
					get { return this.OldRank != null; }
				}

			}
			[Message(819)]
			[ProtoContract()]
			public class GC_InitKaiFuPaiHangRankInfo
			{
				/// <summary>
				/// RankList starts out empty rather than null, so it decodes as empty when no
				/// entries arrive. MyRank is always written, so a MyRank of 0 is sent explicitly.
				/// </summary>
				[ProtoMember(1)]
				public List<SMDKaiFuPaiHangRankData> RankList = new List<SMDKaiFuPaiHangRankData>();
				[ProtoMember(2, IsRequired = true)]
				public int MyRank;
				public bool MyRankSpecified
				{
					get 
					{
						int _val = this.MyRank;
						return true;			
					}
				}

			}
			[Message(820)]
			[ProtoContract()]
			public class GC_RechargeGift_Ret
			{
			}
			[Message(821)]
			[ProtoContract()]
			public class CG_RechargeGift_Ask
			{
				/// <summary>
				/// RechargeGiftId is a required int that is always written.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int RechargeGiftId;
				public bool RechargeGiftIdSpecified
				{
					get 
					{
						int _val = this.RechargeGiftId;
						return true;			
					}
				}

			}
			[Message(822)]
			[ProtoContract()]
			public class GC_UpdateRechargeGiftTime
			{
				/// <summary>
				/// Time is a long that is always written, including 0.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public long Time;
				public bool TimeSpecified
				{
					get 
					{
						long _val = this.Time;
						return true;			
					}
				}

			}
			[Message(823)]
			[ProtoContract()]
			public class CG_YunGou_Ask
			{
				/// <summary>
				/// OptType is the only field, so this request always encodes as a single varint
				/// field.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public int OptType;
				public bool OptTypeSpecified
				{
					get 
					{
						int _val = this.OptType;
						return true;			
					}
				}

			}
			[Message(824)]
			[ProtoContract()]
			public class GC_YunGou_Ret
			{
				[ProtoMember(1, IsRequired = true)]
				public int OptType;
				public bool OptTypeSpecified
				{
					get 
					{
						int _val = this.OptType;
						return true;			
					}
				}

				/// <summary>
				/// JoinCount, YunGouTotalCount and LastTotalCount are optional ints that are still
				/// written on every message, as explicit zeros when they are unset.
				/// </summary>
				[ProtoMember(2, IsRequired = false)]
				public int JoinCount;
				public bool JoinCountSpecified
				{
					get
					{
						int _val = this.JoinCount;
						return true;
					}
				}

				[ProtoMember(3, IsRequired = false)]
				public int YunGouTotalCount;
				public bool YunGouTotalCountSpecified
				{
					get
					{
						int _val = this.YunGouTotalCount;
						return true;
					}
				}

				/// <summary>
				/// Both lists start out empty rather than null. When they are empty they add
				/// nothing to the output, and after decoding they stay empty rather than becoming
				/// null.
				/// </summary>
				[ProtoMember(4)]
				public List<string> NameList = new List<string>();
				[ProtoMember(5)]
				public List<SMDYunGouPlayerData> BigGiftWinners = new List<SMDYunGouPlayerData>();
				/// <summary>
				/// MySelfGiftData is the only member of this reply that is left out of the output,
				/// and it is left out only when it is null.
				/// </summary>
				[ProtoMember(6, IsRequired = false)]
				public SMDYunGouPlayerData MySelfGiftData;
				public bool MySelfGiftDataSpecified
				{
					get { return this.MySelfGiftData != null; }
				}

				/// <summary>
				/// IsGetSuccess is a bool whose Specified getter always returns true, so false is
				/// written explicitly as field 7.
				/// </summary>
				[ProtoMember(7, IsRequired = false)]
				public bool IsGetSuccess;
				public bool IsGetSuccessSpecified
				{
					get
					{
						bool _val = this.IsGetSuccess;
						return true;
					}
				}

				[ProtoMember(8, IsRequired = false)]
				public int LastTotalCount;
				public bool LastTotalCountSpecified
				{
					get
					{
						int _val = this.LastTotalCount;
						return true;
					}
				}

			}
			[Message(825)]
			[ProtoContract()]
			public class GC_SyncReducePkValueTime
			{
				/// <summary>
				/// LastReducePkValueTime is a long that is always written. It is the only field of
				/// the last message in this list, which carries Message number 825.
				/// </summary>
				[ProtoMember(1, IsRequired = true)]
				public long LastReducePkValueTime;
				public bool LastReducePkValueTimeSpecified
				{
					get 
					{
						long _val = this.LastReducePkValueTime;
						return true;			
					}
				}

			}
		}

	}
	//////////MESSAGE END////////////

}
