/*
 * Declares protobuf-net wire contracts nested inside GC_SearchFriend_Ret, which is nested in
 * GC_DispatchEventList. The classes hold only public fields and bool properties, with no logic.
 * protobuf-net maps each field by its ProtoMember tag number, not by its name or its position in
 * the class. Each class also carries a MessageAttribute id from 678 through 726, used once each
 * and in declaration order, and Ask/Ret names pair up on adjacent ids such as 679 and 680. Every
 * {Member}Specified property returns a constant true except RuneUnitSpecified, so scalar fields
 * are written even when they hold 0 or false.
 */
namespace Shark
{
	using global::Shark;
	using global::System.Collections.Generic;

#pragma warning disable CS0109 // Member does not hide an inherited member; new keyword is not required
#pragma warning disable CS1591
#pragma warning disable CS1573
#pragma warning disable CS0101
	public partial class GC_DispatchEventList { 
		public partial class GC_SearchFriend_Ret {
			/// <summary>
			/// The MessageAttribute id is separate from the ProtoMember tags. Tags number fields
			/// only within one class and restart at 1 in every class.
			/// </summary>
			[global::MessageAttribute(678)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_SyncExpCSData {
				/// <summary>
				/// IsRequired = true makes protobuf-net emit this field even at its default value.
				/// Together with StageSpecified returning true, a zero Stage is still sent rather
				/// than omitted.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Stage;

				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public int MonsterKillNum;

				/// <summary>
				/// Exp is a long while most counters here are int. Any code that reads tag 3 of
				/// this message must also use a 64-bit type, because a value above int.MaxValue
				/// does not fit an int.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
				public long Exp;

				[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
				public int Buff;

				[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
				public int ExpPotion;

				[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true)]
				public int ExpTeam;

				[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true)]
				public int StageTime;

				[global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = true)]
				public long StartTime;

				[global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = true)]
				public bool Start;

				[global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = true)]
				public long ExpLost;

				/// <summary>
				/// Tags 11 to 13 are marked IsRequired = false, but their Specified properties also
				/// return true. They are therefore written exactly like the required fields, and
				/// the flag alone does not make them absent.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false)]
				public int StageOneStr;

				[global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false)]
				public int StagetwoTop;

				[global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false)]
				public int StagetwoBottom;
				/// <summary>
				/// protobuf-net looks for a public bool property named after a member plus
				/// "Specified" and writes the member only when it returns true. Each of these
				/// returns a constant true, so no field of this class is ever suppressed.
				/// </summary>
				public bool StageSpecified
				{
					get { return true; }
				}
				public bool MonsterKillNumSpecified
				{
					get { return true; }
				}
				public bool ExpSpecified
				{
					get { return true; }
				}
				public bool BuffSpecified
				{
					get { return true; }
				}
				public bool ExpPotionSpecified
				{
					get { return true; }
				}
				public bool ExpTeamSpecified
				{
					get { return true; }
				}
				public bool StageTimeSpecified
				{
					get { return true; }
				}
				public bool StartTimeSpecified
				{
					get { return true; }
				}
				public bool StartSpecified
				{
					get { return true; }
				}
				public bool ExpLostSpecified
				{
					get { return true; }
				}
				public bool StageOneStrSpecified
				{
					get { return true; }
				}
				public bool StagetwoTopSpecified
				{
					get { return true; }
				}
				public bool StagetwoBottomSpecified
				{
					get { return true; }
				}}

			/// <summary>
			/// Type is a bare int, and the values it may take are not defined anywhere in this
			/// class.
			/// </summary>
			[global::MessageAttribute(679)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_ExpEncourage_Ask {
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Type;
				public bool TypeSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(680)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_ExpEncourage_Ret {
				/// <summary>
				/// Result is a plain int with no enumeration attached. The meaning of each code is
				/// fixed only by the code that reads it.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Result;

				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public int Type;
				public bool ResultSpecified
				{
					get { return true; }
				}
				public bool TypeSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(681)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_ExpPotion_Ask {
				/// <summary>
				/// ItemGuid is a 64-bit id, unlike the 32-bit ItemId used by the compound messages.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public long ItemGuid;

				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public int Type;
				public bool ItemGuidSpecified
				{
					get { return true; }
				}
				public bool TypeSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(682)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_ExpPotion_Ret {
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Result;

				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public int ExpPotion;
				public bool ResultSpecified
				{
					get { return true; }
				}
				public bool ExpPotionSpecified
				{
					get { return true; }
				}}

			/// <summary>
			/// This class has the same tags and types as CG_ExpPotion_Ask at 681. Equal field
			/// values therefore produce identical bytes, and only the ids 683 and 681 tell the two
			/// apart.
			/// </summary>
			[global::MessageAttribute(683)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_ExpShouHu_Ask {
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public long ItemGuid;

				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public int Type;
				public bool ItemGuidSpecified
				{
					get { return true; }
				}
				public bool TypeSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(684)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_ExpShouHu_Ret {
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Result;

				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public int Type;
				public bool ResultSpecified
				{
					get { return true; }
				}
				public bool TypeSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(685)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_ExpCSUI {
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Type;

				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public bool Op;

				/// <summary>
				/// CurRecord and BestRecord are optional by flag but still always written. A
				/// receiver sees 0 rather than an absent field when they are left unset.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false)]
				public long CurRecord;

				[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false)]
				public long BestRecord;
				public bool TypeSpecified
				{
					get { return true; }
				}
				public bool OpSpecified
				{
					get { return true; }
				}
				public bool CurRecordSpecified
				{
					get { return true; }
				}
				public bool BestRecordSpecified
				{
					get { return true; }
				}}

			/// <summary>
			/// Like GC_SyncExpCSData, this carries a long Exp, but its tags are numbered
			/// independently. Exp is tag 7 here and tag 3 there.
			/// </summary>
			[global::MessageAttribute(686)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_SyncBrawlCSData {
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int PlayerKillScore;

				/// <summary>
				/// Protobuf encodes by tag, not by name. Renaming this field would not change the
				/// wire format, though it would break C# code that uses the name.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public int MosnterKillScore;

				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
				public int CurStage;

				[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
				public int TotalStage;

				[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
				public int CurScore;

				[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true)]
				public int TotalScore;

				[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true)]
				public long Exp;
				public bool PlayerKillScoreSpecified
				{
					get { return true; }
				}
				public bool MosnterKillScoreSpecified
				{
					get { return true; }
				}
				public bool CurStageSpecified
				{
					get { return true; }
				}
				public bool TotalStageSpecified
				{
					get { return true; }
				}
				public bool CurScoreSpecified
				{
					get { return true; }
				}
				public bool TotalScoreSpecified
				{
					get { return true; }
				}
				public bool ExpSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(687)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_BrawlCSUI {
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public bool Op;

				/// <summary>
				/// LeaveTime is a long and optional by flag. Because LeaveTimeSpecified returns
				/// true, it is sent as 0 when unset.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false)]
				public long LeaveTime;
				public bool OpSpecified
				{
					get { return true; }
				}
				public bool LeaveTimeSpecified
				{
					get { return true; }
				}}

			/// <summary>
			/// CG_EnterBrawlCS and CG_GetBrawlReward each carry one required int Param1 at tag 1.
			/// Their encodings match byte for byte for equal values, and only ids 688 and 690
			/// distinguish them.
			/// </summary>
			[global::MessageAttribute(688)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_EnterBrawlCS {
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Param1;
				public bool Param1Specified
				{
					get { return true; }
				}}

			[global::MessageAttribute(689)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_EnterBrawlCS_Ret {
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Result;
				public bool ResultSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(690)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_GetBrawlReward {
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Param1;
				public bool Param1Specified
				{
					get { return true; }
				}}

			[global::MessageAttribute(691)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_GetBrawlReward_Ret {
				/// <summary>
				/// This has the same single int Result at tag 1 as GC_EnterBrawlCS_Ret, so the two
				/// also encode identically.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Result;
				public bool ResultSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(692)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_GuaJiSet_Ask {
				/// <summary>
				/// GuaJiSet is a bool, while GC_GuaJiSet_Ret carries an int at tag 2. On the wire a
				/// bool is a varint of 0 or 1.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Type;

				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public bool GuaJiSet;
				public bool TypeSpecified
				{
					get { return true; }
				}
				public bool GuaJiSetSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(693)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_GuaJiSet_Ret {
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Type;

				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public int GuajiSetValue;
				public bool TypeSpecified
				{
					get { return true; }
				}
				public bool GuajiSetValueSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(694)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_ActiveChangeJob {
				/// <summary>
				/// Both fields are optional by flag yet always written. An instance made with the
				/// default constructor sends 0 for each.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false)]
				public int ProcessingLevel;

				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false)]
				public int ProcessingStage;
				public bool ProcessingLevelSpecified
				{
					get { return true; }
				}
				public bool ProcessingStageSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(695)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public partial class CG_GuaJiOperation_Ask {
				/// <summary>
				/// Unlike its sibling contracts, CG_GuaJiOperation_Ask is declared partial, so the
				/// compiler accepts further declarations of the same class.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Type;

				/// <summary>
				/// EquipGuid is optional by flag. Since EquipGuidSpecified always returns true, it
				/// goes out as 0 when unset.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false)]
				public long EquipGuid;
				public bool TypeSpecified
				{
					get { return true; }
				}
				public bool EquipGuidSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(696)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_CSShopExchange_Ask {
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Index;
				public bool IndexSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(697)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_CSShopExchange_Ret {
				/// <summary>
				/// IsSucceed is a bool, unlike the int Result codes carried by replies such as
				/// GC_EnterBrawlCS_Ret.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public bool IsSucceed;
				public bool IsSucceedSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(698)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_NewCompound_Ask {
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int ItemId;

				/// <summary>
				/// This field is declared second but tagged 4. protobuf-net matches fields by tag
				/// number, so moving the declaration changes nothing on the wire, while changing
				/// the 4 would. As a repeated field it has no Specified property, and an empty list
				/// writes no entries.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(4)]
				public List<long> MaterialEquip = new List<long>();

				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false)]
				public bool IsAllCompound;

				/// <summary>
				/// Only tag 3 of the three bool fields is marked required. Tags 2 and 5 are
				/// optional by flag, but all three are still written.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
				public bool IsEquipCompound;

				[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false)]
				public bool IsPeiShiCompound;
				public bool ItemIdSpecified
				{
					get { return true; }
				}
				public bool IsAllCompoundSpecified
				{
					get { return true; }
				}
				public bool IsEquipCompoundSpecified
				{
					get { return true; }
				}
				public bool IsPeiShiCompoundSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(699)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_NewCompound_Ret {
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int ItemId;

				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public bool Result;

				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
				public bool IsEquipCompound;

				/// <summary>
				/// IsPeiShiCompound is tag 4 here but tag 5 in CG_NewCompound_Ask. Names match
				/// across the two classes while tags do not, so values copied between them must go
				/// by name.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false)]
				public bool IsPeiShiCompound;
				public bool ItemIdSpecified
				{
					get { return true; }
				}
				public bool ResultSpecified
				{
					get { return true; }
				}
				public bool IsEquipCompoundSpecified
				{
					get { return true; }
				}
				public bool IsPeiShiCompoundSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(700)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_TreasureItem_Ask {
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Type;
				public bool TypeSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(701)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_TreasureItem_Ret {
				/// <summary>
				/// ItemId and ItemCount at tag 6 are separate repeated fields. Nothing in the class
				/// keeps their lengths equal, so code reading them together must check both counts.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1)]
				public List<int> ItemId = new List<int>();

				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public int RetType;

				/// <summary>
				/// Each SMDEquipItem is written as its own length-prefixed sub-message under tag 3,
				/// once per list entry.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(3)]
				public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem> EquipItem = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>();

				[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
				public int AddTreasureMoney;

				[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
				public int AddRuneMoney;

				[global::ProtoBuf.ProtoMemberAttribute(6)]
				public List<int> ItemCount = new List<int>();
				public bool RetTypeSpecified
				{
					get { return true; }
				}
				public bool AddTreasureMoneySpecified
				{
					get { return true; }
				}
				public bool AddRuneMoneySpecified
				{
					get { return true; }
				}}

			/// <summary>
			/// With no members, this class serializes to zero bytes of payload, and its
			/// MessageAttribute id is its only distinguishing feature.
			/// </summary>
			[global::MessageAttribute(702)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_OpenTreasureWarehouse_Ask { }

			[global::MessageAttribute(703)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_OpenTreasureWarehouse_Ret {
				/// <summary>
				/// Item and Record are independent repeated fields. Either may carry no entries, in
				/// which case nothing is written for its tag.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1)]
				public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTreasureWarehouse> Item = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTreasureWarehouse>();

				[global::ProtoBuf.ProtoMemberAttribute(2)]
				public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTreasureRecord> Record = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTreasureRecord>();}

			[global::MessageAttribute(704)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_OutTreasureWarehouse_Ask {
				/// <summary>
				/// Both fields are required. Type is an int, and GuidId is a 64-bit id.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Type;

				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public long GuidId;
				public bool TypeSpecified
				{
					get { return true; }
				}
				public bool GuidIdSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(705)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_OpenTreasureItemPanel_Ask {
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Type;
				public bool TypeSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(706)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_OpenTreasureItemPanel_Ret {
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int TreasureValue;
				public bool TreasureValueSpecified
				{
					get { return true; }
				}}

			/// <summary>
			/// This class has no members, so it carries no payload bytes.
			/// </summary>
			[global::MessageAttribute(707)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_OpenTreasureShopPanel_Ask { }

			[global::MessageAttribute(708)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_OpenTreasureShopPanel_Ret {
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int TreasureMoney;
				public bool TreasureMoneySpecified
				{
					get { return true; }
				}}

			/// <summary>
			/// CG_SkipChangeJob_Ask, CG_NextChangeJobStage_Ask and CG_ClearCopySceneCD_Ask each
			/// carry one required int at tag 1. They encode identically for equal values apart from
			/// their ids.
			/// </summary>
			[global::MessageAttribute(709)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_SkipChangeJob_Ask {
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int ChangeJobLevel;
				public bool ChangeJobLevelSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(710)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_NextChangeJobStage_Ask {
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int MissionId;
				public bool MissionIdSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(711)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_ClearCopySceneCD_Ask {
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int CopySceneId;
				public bool CopySceneIdSpecified
				{
					get { return true; }
				}}

			/// <summary>
			/// This class has no fields, and an instance carries no data beyond its type.
			/// </summary>
			[global::MessageAttribute(712)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_ClearCopySceneCD_Ret { }

			[global::MessageAttribute(713)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_EquipRune_Ask {
				/// <summary>
				/// Guid is tag 1 and Pos tag 2. GC_EquipRune_Ret holds the same two types with the
				/// tags swapped, so a message decoded with the other class would put each value in
				/// the wrong field.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public long Guid;

				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public int Pos;
				public bool GuidSpecified
				{
					get { return true; }
				}
				public bool PosSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(714)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_EquipRune_Ret {
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Pos;

				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public long Guid;
				public bool PosSpecified
				{
					get { return true; }
				}
				public bool GuidSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(715)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_DecomposeRune_Ask {
				/// <summary>
				/// RuneList has neither a Specified property nor an IsRequired flag. An empty list
				/// is written as no entries at all.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1)]
				public List<long> RuneList = new List<long>();}

			[global::MessageAttribute(716)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_DecomposeRune_Ret {
				[global::ProtoBuf.ProtoMemberAttribute(1)]
				public List<long> RuneList = new List<long>();

				/// <summary>
				/// Exp is an int here, whereas GC_SyncExpCSData and GC_SyncBrawlCSData declare Exp
				/// as long.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public int Exp;
				public bool ExpSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(717)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_LevelUpRune_Ask {
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Index;
				public bool IndexSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(718)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_LevelUpRune_Ret {
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Index;

				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public int Level;
				public bool IndexSpecified
				{
					get { return true; }
				}
				public bool LevelSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(719)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_GetNewRune {
				/// <summary>
				/// Each SMDRuneDataUnit in List is written as a separate sub-message under tag 1.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1)]
				public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit> List = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit>();

				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public bool IsNoTip;
				public bool IsNoTipSpecified
				{
					get { return true; }
				}}

			/// <summary>
			/// This class has no fields and serializes to zero payload bytes.
			/// </summary>
			[global::MessageAttribute(720)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_UnLockRuneHole { }

			[global::MessageAttribute(721)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_ComposeRune {
				/// <summary>
				/// RuneUnit starts null and is the only single nested message among these classes.
				/// IsRequired = true forces it out only when RuneUnitSpecified allows it.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit RuneUnit = null;

				[global::ProtoBuf.ProtoMemberAttribute(2)]
				public List<long> RemoveList = new List<long>();

				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
				public int Exp;
				/// <summary>
				/// Unlike every other Specified property here, this one can return false. When
				/// RuneUnit is null, protobuf-net skips tag 1 entirely instead of writing an empty
				/// sub-message.
				/// </summary>
				public bool RuneUnitSpecified
				{
					get { return this.RuneUnit != null; }
				}
				public bool ExpSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(722)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_AddNewJuHun {
				/// <summary>
				/// This class holds only a repeated list of SMDJuHunDataUnit, one sub-message per
				/// entry under tag 1.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1)]
				public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit> List = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit>();}

			[global::MessageAttribute(723)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_EquipJuHun_Ask {
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public long Guid;
				public bool GuidSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(724)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_EquipJuHun_Ret {
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public long Guid;
				public bool GuidSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(725)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GC_UnLockJuHunHole {
				/// <summary>
				/// Normal is an int and Core a bool. Both are optional by flag but always written,
				/// so defaults arrive as 0 and false.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false)]
				public int Normal;

				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false)]
				public bool Core;
				public bool NormalSpecified
				{
					get { return true; }
				}
				public bool CoreSpecified
				{
					get { return true; }
				}}

			[global::MessageAttribute(726)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class CG_LevelUpJuHun_Ask {
				/// <summary>
				/// This class has the same single long Guid at tag 1 as CG_EquipJuHun_Ask and
				/// GC_EquipJuHun_Ret. All three encode identically and differ only in ids 723, 724
				/// and 726.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public long Guid;
				public bool GuidSpecified
				{
					get { return true; }
				}}
		}
	}

#pragma warning restore CS0109 // Member does not hide an inherited member; new keyword is not required
#pragma warning restore CS1591
#pragma warning restore CS1573
#pragma warning restore CS0101
}
