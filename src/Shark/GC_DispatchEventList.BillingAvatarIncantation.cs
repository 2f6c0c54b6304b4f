/*
 * Declares protobuf-net message contracts nested inside GC_SearchFriend_Ret, each class tagged
 * with a Message number running from 522 to 565 in declaration order. ProtoMember binds each field
 * to a wire tag. Each non-list member has a matching public bool property named after it with the
 * suffix Specified, which protobuf-net reads to decide whether to write that member. Value-type
 * members report true unconditionally, while string and object members report true only when
 * non-null. List members are created empty at construction, so a fresh instance never holds a null
 * collection.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
namespace Shark
{
	public partial class GC_DispatchEventList
		{

			public partial class GC_SearchFriend_Ret
				{
                  
                    /// <summary>
                    /// OrderId is a 64-bit long on the wire while ProductId is a 32-bit int. Both
                    /// are marked required, which makes protobuf-net write them even when they hold
                    /// zero.
                    /// </summary>
                    [Message(522)]
                    [ProtoContract]
                    public class GC_CreateOrder_Ret
                    {
                        [ProtoMember(1, IsRequired = true)]
                        public long OrderId;
                        [ProtoMember(2, IsRequired = true)]
                        public int ProductId;
                        /// <summary>
                        /// The copied local is discarded and the getter always returns true, so
                        /// this flag never asks protobuf-net to skip OrderId. The same pattern
                        /// repeats for every value-type member in this file.
                        /// </summary>
                        public bool OrderIdSpecified { get { var _x = OrderId; return true; } }
                        public bool ProductIdSpecified { get { var _x = ProductId; return true; } }
                    }

                    /// <summary>
                    /// OrderId at tag 1 has the same long type as OrderId in GC_CreateOrder_Ret, so
                    /// a value taken from that message can be copied here without narrowing.
                    /// ChannelParams is a free-form string that no code here interprets.
                    /// </summary>
                    [Message(523)]
                    [ProtoContract]
                    public class CG_BillingCallback_Ask
                    {
                        [ProtoMember(1, IsRequired = true)]
                        public long OrderId;
                        [ProtoMember(2, IsRequired = true)]
                        public int ChannelType;
                        [ProtoMember(3, IsRequired = true)]
                        public string ChannelParams;
                        public bool OrderIdSpecified { get { var _x = OrderId; return true; } }
                        public bool ChannelTypeSpecified { get { var _x = ChannelType; return true; } }
                        /// <summary>
                        /// Unlike the value-type flags, this one returns false when ChannelParams
                        /// is null, telling protobuf-net not to write it. An empty string is
                        /// non-null, reports true and is written.
                        /// </summary>
                        public bool ChannelParamsSpecified { get { return ChannelParams != null; } }
                    }

                    /// <summary>
                    /// Result is a plain int, and no code here gives meaning to any of its values.
                    /// OrderId again uses tag 1 with the long type.
                    /// </summary>
                    [Message(524)]
                    [ProtoContract]
                    public class GC_BillingCallback_Ret
                    {
                        [ProtoMember(1, IsRequired = true)]
                        public long OrderId;
                        [ProtoMember(2, IsRequired = true)]
                        public int Result;
                        public bool OrderIdSpecified { get { var _x = OrderId; return true; } }
                        /// <summary>
                        /// Reading the field through this behaves the same as the bare field name
                        /// used in the other getters. The flag always reports true.
                        /// </summary>
                        public bool ResultSpecified { get { var _x = this.Result; return true; } }
                    }

                    /// <summary>
                    /// Carries a whole SMDAvatarUnit at tag 1, which protobuf-net writes as a
                    /// nested message.
                    /// </summary>
                    [Message(525)]
                    [ProtoContract]
                    public class GC_UpdateAvatarUnit
                    {
                        [ProtoMember(1, IsRequired = true)]
                        public GC_DispatchEventList.GC_SearchFriend_Ret.SMDAvatarUnit AvatarUnit;
                        /// <summary>
                        /// Returns false while AvatarUnit is null, so an instance whose unit was
                        /// never assigned is written without tag 1.
                        /// </summary>
                        public bool AvatarUnitSpecified { get { return AvatarUnit != null; } }
                    }

                    /// <summary>
                    /// Identifies the unit only by an int AvatarId. GC_UpdateAvatarUnit, by
                    /// contrast, carries the full unit object.
                    /// </summary>
                    [Message(526)]
                    [ProtoContract]
                    public class GC_DelAvatarUnit
                    {
                        [ProtoMember(1, IsRequired = true)]
                        public int AvatarId;
                        public bool AvatarIdSpecified { get { var _x = AvatarId; return true; } }
                    }

                    /// <summary>
                    /// Tags 1 and 2 are required ints. Tags 3 and 4 are marked optional.
                    /// </summary>
                    [Message(527)]
                    [ProtoContract]
                    public class CG_SetAvatar_Ask
                    {
                        [ProtoMember(1, IsRequired = true)]
                        public int FittingType;
                        [ProtoMember(2, IsRequired = true)]
                        public int FittingId;
                        /// <summary>
                        /// AvatarPartUnit starts as null. Its Specified flag then reports false, so
                        /// the part is not written unless a caller assigns one.
                        /// </summary>
                        [ProtoMember(3, IsRequired = false)]
                        public GC_DispatchEventList.GC_SearchFriend_Ret.SMDAvatarPartUnit AvatarPartUnit;
                        /// <summary>
                        /// IsRideMount is marked optional, yet its Specified getter always returns
                        /// true. That flag therefore never asks for the member to be skipped, even
                        /// when the value is false.
                        /// </summary>
                        [ProtoMember(4, IsRequired = false)]
                        public bool IsRideMount;
                        public bool FittingTypeSpecified { get { var _x = FittingType; return true; } }
                        public bool FittingIdSpecified { get { var _x = FittingId; return true; } }
                        public bool AvatarPartUnitSpecified { get { return AvatarPartUnit != null; } }
                        public bool IsRideMountSpecified { get { var _x = IsRideMount; return true; } }
                    }

                    /// <summary>
                    /// Uses the same two int fields at the same tags 1 and 2 as CG_SetAvatar_Ask,
                    /// so the two messages can be matched field by field.
                    /// </summary>
                    [Message(528)]
                    [ProtoContract]
                    public class GC_SetAvatar_Ret
                    {
                        [ProtoMember(1, IsRequired = true)]
                        public int FittingType;
                        [ProtoMember(2, IsRequired = true)]
                        public int FittingId;
                        public bool FittingTypeSpecified { get { var _x = FittingType; return true; } }
                        public bool FittingIdSpecified { get { var _x = FittingId; return true; } }
                    }



                    /// <summary>
                    /// Has no members, so an instance serializes to an empty payload. The type and
                    /// its Message number alone distinguish it.
                    /// </summary>
                    [Message(529)]
                    [ProtoContract]
                    public class CG_UnEquipAvater_Ask
                    {
                    }

                    /// <summary>
                    /// Types is a repeated int field at tag 1. It starts as an empty list, and an
                    /// empty list puts nothing on the wire for that tag.
                    /// </summary>
                    [Message(530)]
                    [ProtoContract]
                    public class GC_UnEquipAvater_Ret
                    {
                        [ProtoMember(1)]
                        public List<int> Types = new List<int>();
                    }

                    /// <summary>
                    /// Part holds instances of the AvatarPart class declared just below in this
                    /// same nesting. protobuf-net writes each entry as a separate nested message
                    /// under tag 2.
                    /// </summary>
                    [Message(531)]
                    [ProtoContract]
                    public class AvatarColorInfo
                    {
                        [ProtoMember(1, IsRequired = true)]
                        public int ModelId;
                        /// <summary>
                        /// This property sits between the two fields, but declaration order has no
                        /// effect on the encoding; only the tag numbers do.
                        /// </summary>
                        public bool ModelIdSpecified { get { var _x = ModelId; return true; } }
                        [ProtoMember(2)]
                        public List<GC_DispatchEventList.GC_SearchFriend_Ret.AvatarPart> Part = new List<GC_DispatchEventList.GC_SearchFriend_Ret.AvatarPart>();
                    }

                    /// <summary>
                    /// PartId and Color are unconstrained ints here, so any int value survives a
                    /// round trip.
                    /// </summary>
                    [Message(532)]
                    [ProtoContract]
                    public class AvatarPart
                    {
                        [ProtoMember(1, IsRequired = true)]
                        public int PartId;
                        [ProtoMember(2, IsRequired = true)]
                        public int Color;
                        public bool PartIdSpecified { get { var _x = PartId; return true; } }
                        public bool ColorSpecified { get { var _x = Color; return true; } }
                    }

                    /// <summary>
                    /// Level and Exp are required ints, and IsDecompose is an optional bool.
                    /// </summary>
                    [Message(533)]
                    [ProtoContract]
                    public class GC_AvatarAddExp
                    {
                        [ProtoMember(1, IsRequired = true)]
                        public int Level;
                        [ProtoMember(2, IsRequired = true)]
                        public int Exp;
                        [ProtoMember(3, IsRequired = false)]
                        public bool IsDecompose;
                        public bool LevelSpecified { get { var _x = Level; return true; } }
                        public bool ExpSpecified { get { var _x = Exp; return true; } }
                        /// <summary>
                        /// Always true, so a false IsDecompose is not skipped by this flag.
                        /// </summary>
                        public bool IsDecomposeSpecified { get { var _x = IsDecompose; return true; } }
                    }



                    /// <summary>
                    /// List is a repeated long field at tag 1. A fresh instance starts with no
                    /// entries.
                    /// </summary>
                    [Message(534)]
                    [ProtoContract]
                    public class CG_AvatarDecompose_Ask
                    {
                        [ProtoMember(1)]
                        public List<long> List = new List<long>();
                    }

                    /// <summary>
                    /// Open is an int rather than a bool, so it can hold more than two values, and
                    /// nothing here limits which ones.
                    /// </summary>
                    [Message(535)]
                    [ProtoContract]
                    public class CG_RequestTemporaryIncantation_Ask
                    {
                        [ProtoMember(1, IsRequired = true)]
                        public int Open;
                        public bool OpenSpecified { get { var _x = Open; return true; } }
                    }

                    /// <summary>
                    /// Pairs an int Result at tag 1 with a repeated SMDOpenTemporaryIncantationUI
                    /// field at tag 2. The list starts empty.
                    /// </summary>
                    [Message(536)]
                    [ProtoContract]
                    public class GC_OpenTemporaryIncantationUI_Ret
                    {
                        [ProtoMember(1, IsRequired = true)]
                        public int Result;
                        public bool ResultSpecified { get { var _x = this.Result; return true; } }
                        [ProtoMember(2)]
                        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDOpenTemporaryIncantationUI> TemporaryIncantationUnit = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDOpenTemporaryIncantationUI>();
                    }

                    /// <summary>
                    /// All four fields are required. RequestPlayerId is a long, DonateType and
                    /// RequestItemId are ints, and RequestPlayerName is a string.
                    /// </summary>
                    [Message(537)]
                    [ProtoContract]
                    public class CG_TemporaryIncantationDonation
                    {
                        [ProtoMember(1, IsRequired = true)]
                        public long RequestPlayerId;
                        [ProtoMember(2, IsRequired = true)]
                        public int DonateType;
                        [ProtoMember(3, IsRequired = true)]
                        public int RequestItemId;
                        [ProtoMember(4, IsRequired = true)]
                        public string RequestPlayerName;
                        public bool RequestPlayerIdSpecified { get { var _x = RequestPlayerId; return true; } }
                        public bool DonateTypeSpecified { get { var _x = DonateType; return true; } }
                        public bool RequestItemIdSpecified { get { var _x = RequestItemId; return true; } }
                        /// <summary>
                        /// Reports false only for a null name. Every other field's flag reports
                        /// true unconditionally.
                        /// </summary>
                        public bool RequestPlayerNameSpecified { get { return RequestPlayerName != null; } }
                    }

                    /// <summary>
                    /// The tags are declared in the order 1, 3, 4, and then 2 for the list below.
                    /// The wire form depends on tag numbers alone, so moving declarations is
                    /// harmless, but renumbering a tag changes the format for every peer.
                    /// </summary>
                    [Message(538)]
                    [ProtoContract]
                    public class GC_TemporaryIncantationDonation_Ret
                    {
                        [ProtoMember(1, IsRequired = true)]
                        public int Result;
                        /// <summary>
                        /// GetExpNum and GetVitalityNum are 32-bit ints at tags 3 and 4.
                        /// </summary>
                        [ProtoMember(3, IsRequired = true)]
                        public int GetExpNum;
                        [ProtoMember(4, IsRequired = true)]
                        public int GetVitalityNum;
                        public bool ResultSpecified { get { var _x = this.Result; return true; } }
                        public bool GetExpNumSpecified { get { var _x = GetExpNum; return true; } }
                        public bool GetVitalityNumSpecified { get { var _x = GetVitalityNum; return true; } }
                        /// <summary>
                        /// The list takes tag 2 even though it is declared last. Its element type
                        /// matches the list in GC_OpenTemporaryIncantationUI_Ret.
                        /// </summary>
                        [ProtoMember(2)]
                        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDOpenTemporaryIncantationUI> TemporaryIncantationUnit = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDOpenTemporaryIncantationUI>();
                    }
                    
                    /// <summary>
                    /// ItemId is a repeated int field despite the singular name. Each entry goes
                    /// under tag 1, and the list starts empty.
                    /// </summary>
                    [Message(539)]
                    [ProtoContract]
                    public class CG_TemporaryIncantation_Ask
                    {
                        [ProtoMember(1)]
                        public List<int> ItemId = new List<int>();
                    }

                    /// <summary>
                    /// Holds only an int Result at tag 1.
                    /// </summary>
                    [Message(540)]
                    [ProtoContract]
                    public class GC_TemporaryIncantation_Ret
                    {
                        [ProtoMember(1, IsRequired = true)]
                        public int Result;
                        public bool ResultSpecified { get { var _x = this.Result; return true; } }
                    }

                    /// <summary>
                    /// Has the same shape as CG_RequestTemporaryIncantation_Ask, a single int Open
                    /// at tag 1. The two can only be told apart by their Message numbers.
                    /// </summary>
                    [Message(541)]
                    [ProtoContract]
                    public class CG_OpenTemporaryIncantationrecord
                    {
                        [ProtoMember(1, IsRequired = true)]
                        public int Open;
                        public bool OpenSpecified { get { var _x = Open; return true; } }
                    }

                    /// <summary>
                    /// Pairs an int Result at tag 1 with a repeated SMDGuildMember field at tag 2.
                    /// </summary>
                    [Message(542)]
                    [ProtoContract]
                    public class GC_OpenTemporaryIncantationrecord_Ret
                    {
                        [ProtoMember(1, IsRequired = true)]
                        public int Result;
                        public bool ResultSpecified { get { var _x = this.Result; return true; } }
                        [ProtoMember(2)]
                        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember> GuildMemberList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember>();
                    }
                    
                    
                    
                    /// <summary>
                    /// A single required bool at tag 1. Its flag always reports true, so false is
                    /// written as well.
                    /// </summary>
                    [Message(543)]
                    [ProtoContract]
                    public class GC_TellAutoCombat
                    {
                        [ProtoMember(1, IsRequired = true)]
                        public bool IsAuto;
                        public bool IsAutoSpecified { get { var _x = IsAuto; return true; } }
                    }
                    
                    /// <summary>
                    /// Every scalar here is marked optional, and the repeated GroupList takes tag 8
                    /// between the scalar tags. Points, guilds, counts and base values come in Red
                    /// and Blue pairs with consecutive tags: 1 and 2, 4 and 5, 6 and 7, 9 and 10.
                    /// </summary>
                    [Message(544)]
                    [ProtoContract]
                    public class  GC_GuildBattlePoint
                    {
                        [ProtoMember(1, IsRequired = false)]
                        public int RedPoint;
                        [ProtoMember(2, IsRequired = false)]
                        public int BluePoint;
                        [ProtoMember(3, IsRequired = false)]
                        public int MaxPoint;
                        /// <summary>
                        /// RedGuild and BlueGuild are longs, the same type as the GuildList entries
                        /// in GC_GuildBattleInfo and WinGuildGuid in GC_GuildBattleEnd.
                        /// </summary>
                        [ProtoMember(4, IsRequired = false)]
                        public long RedGuild;
                        [ProtoMember(5, IsRequired = false)]
                        public long BlueGuild;
                        [ProtoMember(6, IsRequired = false)]
                        public int RedCount;
                        [ProtoMember(7, IsRequired = false)]
                        public int BlueCount;
                        /// <summary>
                        /// GroupList starts empty, and protobuf-net writes no tag 8 entries for an
                        /// empty list.
                        /// </summary>
                        [ProtoMember(8)]
                        public List<int> GroupList = new List<int>();
                        [ProtoMember(9, IsRequired = false)]
                        public int RedBaseHp;
                        [ProtoMember(10, IsRequired = false)]
                        public int BlueBaseHp;
                        [ProtoMember(11, IsRequired = false)]
                        public bool IsBegin;
                        /// <summary>
                        /// EndTime is a long at tag 12, and nothing here fixes its unit.
                        /// </summary>
                        [ProtoMember(12, IsRequired = false)]
                        public long EndTime;
                        /// <summary>
                        /// All eleven getters return true, including those for optional members, so
                        /// none of them asks protobuf-net to skip a member.
                        /// </summary>
                        public bool RedPointSpecified {get{var _x = RedPoint; return true;}}
                        public bool BluePointSpecified {get{var _x = BluePoint; return true;}}
                        public bool MaxPointSpecified {get{var _x = MaxPoint; return true;}}
                        public bool RedGuildSpecified {get{var _x = RedGuild; return true;}}
                        public bool BlueGuildSpecified {get{var _x = BlueGuild; return true;}}
                        public bool RedCountSpecified {get{var _x = RedCount; return true;}}
                        public bool BlueCountSpecified {get{var _x = BlueCount; return true;}}
                        public bool RedBaseHpSpecified {get{var _x = RedBaseHp; return true;}}
                        public bool BlueBaseHpSpecified {get{var _x = BlueBaseHp; return true;}}
                        public bool IsBeginSpecified {get{var _x = IsBegin; return true;}}
                        public bool EndTimeSpecified {get{var _x = EndTime; return true;}}						
                    }
                    
                    /// <summary>
                    /// Index and camp are both required ints at tags 1 and 2.
                    /// </summary>
                    [Message(545)]
                    [ProtoContract]
                    public class  GC_GuildBattleFlagChange
                    {
                        [ProtoMember(1, IsRequired = true)]
                        public int Index;
                        [ProtoMember(2, IsRequired = true)]
                        public int camp;
                        public bool IndexSpecified {get{var _x = Index; return true;}}
                        /// <summary>
                        /// protobuf-net finds this flag by pairing it with the member name. It
                        /// keeps the lower-case camp spelling, so renaming either side alone breaks
                        /// the pairing.
                        /// </summary>
                        public bool campSpecified {get{var _x = camp; return true;}}		
                    }
                    
                    /// <summary>
                    /// The repeated RankData takes tag 2, between the required scalars at tags 1, 3
                    /// and 4. WinGuildGuid is a long, while both money amounts are ints.
                    /// </summary>
                    [Message(546)]
                    [ProtoContract]
                    public class  GC_GuildBattleEnd
                    {
                        [ProtoMember(1, IsRequired = true)]
                        public long WinGuildGuid;
                        [ProtoMember(2)]
                        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit> RankData = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit>();
                        [ProtoMember(3, IsRequired = true)]
                        public int WinGuildMoney;
                        [ProtoMember(4, IsRequired = true)]
                        public int LoseGuildMoney;
                        public bool WinGuildGuidSpecified {get{var _x = WinGuildGuid; return true;}}
                        public bool WinGuildMoneySpecified {get{var _x = WinGuildMoney; return true;}}	
                        public bool LoseGuildMoneySpecified {get{var _x = LoseGuildMoney; return true;}}	
                    }
                    
                    
                    /// <summary>
                    /// Has no fields and serializes to an empty payload; only its Message number
                    /// identifies it.
                    /// </summary>
                    [Message(547)]
                    [ProtoContract]
                    public class  CG_RequestGuildBattleInfo
                    {
                    }
                    

                    /// <summary>
                    /// GuildList and GuildName are two separate repeated fields. Nothing here keeps
                    /// their lengths equal, so code pairing them by index must check both counts.
                    /// </summary>
                    [Message(548)]
                    [ProtoContract]
                    public class  GC_GuildBattleInfo
                    {
                        [ProtoMember(1, IsRequired = true)]
                        public int State;
                        [ProtoMember(2)]
                        public List<long> GuildList = new List<long>();
                        [ProtoMember(3)]
                        public List<string> GuildName = new List<string>();
                        /// <summary>
                        /// RoundList holds SMDGuildBattleRound entries at tag 4 and starts empty.
                        /// </summary>
                        [ProtoMember(4)]
                        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildBattleRound> RoundList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildBattleRound>();
                        public bool StateSpecified {get{var _x = State; return true;}}		
                    }
                    

                    /// <summary>
                    /// Another message with no fields, identified only by its Message number.
                    /// </summary>
                    [Message(549)]
                    [ProtoContract]
                    public class  CG_RequestEnterGuildBattleScene
                    {
         
                    }
                    
                    
                    /// <summary>
                    /// ItemId and CharGuid are both required longs at tags 1 and 2.
                    /// </summary>
                    [Message(550)]
                    [ProtoContract]
                    public class  CG_AssignGuildBattleReward
                    {
                        [ProtoMember(1, IsRequired = true)]
                        public long ItemId;
                        [ProtoMember(2, IsRequired = true)]
                        public long CharGuid;
                        public bool ItemIdSpecified {get{var _x = ItemId; return true;}}		
                        public bool CharGuidSpecified {get{var _x = CharGuid; return true;}}		
                    }
                    
                    
                    
                    /// <summary>
                    /// Result and ItemId are ints at tags 1 and 2, and Name is a string at tag 3.
                    /// </summary>
                    [Message(551)]
                    [ProtoContract]
                    public class  GC_AssignGuildBattleReward_Ret
                    {
                        [ProtoMember(1, IsRequired = true)]
                        public int Result;
                        [ProtoMember(2, IsRequired = true)]
                        public int ItemId;
                        [ProtoMember(3, IsRequired = true)]
                        public string Name;
                        public bool ResultSpecified {get{var _x = this.Result; return true;}}
                        public bool ItemIdSpecified {get{var _x = ItemId; return true;}}		
                        /// <summary>
                        /// Reports false for a null Name, so that field is not written. An empty
                        /// string is still sent.
                        /// </summary>
                        public bool NameSpecified {get { return Name != null; }}
                    }



                    /// <summary>
                    /// OpenServerBox is a required int at tag 1, and TragetId is an optional int at
                    /// tag 2. The field shares its name with the class apart from the prefix.
                    /// </summary>
                    [Message(552)]
                    [ProtoContract]
                    public class CG_OpenServerBox
                    {
                        [ProtoMember(1, IsRequired = true)]
                        public int OpenServerBox;
                        [ProtoMember(2, IsRequired = false)]
                        public int TragetId;
                        public bool OpenServerBoxSpecified { get { var _x = OpenServerBox; return true; } }
                        public bool TragetIdSpecified { get { var _x = TragetId; return true; } }
                    }

                    /// <summary>
                    /// TragetId appears here at tag 3 rather than tag 2 as in CG_OpenServerBox.
                    /// Peers must map each class by its own tags, not by matching field names.
                    /// </summary>
                    [Message(553)]
                    [ProtoContract]
                    public class GC_OpenServerBox_Ret
                    {
                        [ProtoMember(1, IsRequired = true)]
                        public int Result;
                        [ProtoMember(2, IsRequired = false)]
                        public int nType;
                        [ProtoMember(3, IsRequired = false)]
                        public int TragetId;
                        [ProtoMember(4, IsRequired = false)]
                        public int nSeat;
                        public bool ResultSpecified { get { var _x = this.Result; return true; } }
                        public bool nTypeSpecified { get { var _x = nType; return true; } }
                        public bool TragetIdSpecified { get { var _x = TragetId; return true; } }
                        /// <summary>
                        /// As with the other value-type flags, these return true whether or not the
                        /// optional fields hold zero.
                        /// </summary>
                        public bool nSeatSpecified { get { var _x = nSeat; return true; } }
                    }
                    
                    /// <summary>
                    /// Carries a scene id, two float coordinates Posx and Posz with no third axis,
                    /// an object type and a server id, all required. protobuf-net encodes the
                    /// floats as 32-bit fixed-width values.
                    /// </summary>
                    [Message(554)]
                    [ProtoContract]
                    public class  GC_TellAutoSearch
                    {
                        [ProtoMember(1, IsRequired = true)]
                        public int SceneId;
                        [ProtoMember(2, IsRequired = true)]
                        public float Posx;
                        [ProtoMember(3, IsRequired = true)]
                        public float Posz;
                        [ProtoMember(4, IsRequired = true)]
                        public int SearchObjType;
                        
                        /// <summary>
                        /// ServerId takes tag 5 and is required like the four fields before it.
                        /// </summary>
                        [ProtoMember(5, IsRequired = true)]
                        public int ServerId;                        
                        public bool SceneIdSpecified {get{var _x = SceneId; return true;}}	
                        public bool PosxSpecified {get{var _x = Posx; return true;}}		
                        public bool PoszSpecified {get{var _x = Posz; return true;}}	
                        public bool SearchObjTypeSpecified {get{var _x = SearchObjType; return true;}}
                        public bool ServerIdSpecified {get{var _x = ServerId; return true;}}     
                    }
                    
                    
                    /// <summary>
                    /// A single optional bool whose flag always reports true.
                    /// </summary>
                    [Message(555)]
                    [ProtoContract]
                    public class  GC_ReLiveByChangeScene
                    {
                        [ProtoMember(1, IsRequired = false)]
                        public bool IsReLive;
 						public bool IsReLiveSpecified {get{var _x = IsReLive; return true;}}		
                    }
                    
                    /// <summary>
                    /// Point and KillCount are ints, while AddExp and RewardExp are longs.
                    /// </summary>
                    [Message(556)]
                    [ProtoContract]
                    public class  GC_GuildDefenceBattleEnd
                    {
                        [ProtoMember(1, IsRequired = true)]
                        public int Point;
                        [ProtoMember(2, IsRequired = true)]
                        public long AddExp;
                        [ProtoMember(3, IsRequired = true)]
                        public long RewardExp;
                        [ProtoMember(4, IsRequired = true)]
                        public int KillCount;
						/// <summary>
						/// ItemId and ItemCount are separate repeated int fields at tags 5 and 6.
						/// Nothing here keeps them the same length, so readers pairing an id with a
						/// count by index should check both sizes.
						/// </summary>
						[ProtoMember(5)]
						public List<int> ItemId = new List<int>();
						[ProtoMember(6)]
						public List<int> ItemCount = new List<int>();
                        public bool PointSpecified {get{var _x = Point; return true;}}		
                        public bool AddExpSpecified {get{var _x = AddExp; return true;}}		
                        public bool RewardExpSpecified {get{var _x = RewardExp; return true;}}		
                        public bool KillCountSpecified {get{var _x = KillCount; return true;}}		
                    }
                    
					/// <summary>
					/// MissionId and Index are both required ints at tags 1 and 2.
					/// </summary>
					[Message(557)]
					[ProtoContract]
					public class CG_MissionSkip
					{
						[ProtoMember(1, IsRequired = true)]
						public int MissionId;
	
						[ProtoMember(2, IsRequired = true)]
						public int Index;
						public bool MissionIdSpecified { get { var _x = MissionId; return true; } }
						public bool IndexSpecified { get { var _x = Index; return true; } }
					}

					/// <summary>
					/// EquipGuid is a long at tag 1 and IsHight a required bool at tag 2.
					/// </summary>
					[Message(558)]
					[ProtoContract]
					public class CG_EquipDecompose_Ask
					{
						[ProtoMember(1, IsRequired = true)]
						public long EquipGuid;
						[ProtoMember(2, IsRequired = true)]
						public bool IsHight;
						public bool EquipGuidSpecified { get { var _x = EquipGuid; return true; } }
						/// <summary>
						/// Always true, so a false IsHight is still written.
						/// </summary>
						public bool IsHightSpecified { get { var _x = IsHight; return true; } }
					}

					
					/// <summary>
					/// The tags run X, Z, Y: posZ is tag 2 and posY is tag 3. A peer must follow
					/// these numbers rather than assume an X, Y, Z order.
					/// </summary>
					[Message(559)]
					[ProtoContract]
					public class CG_FlyCollision_Ask
					{
						[ProtoMember(1, IsRequired = true)]
						public float posX;
						[ProtoMember(2, IsRequired = true)]
						public float posZ;
						[ProtoMember(3, IsRequired = true)]
						public float posY;
						public bool posXSpecified { get { var _x = posX; return true; } }
						public bool posZSpecified { get { var _x = posZ; return true; } }
						public bool posYSpecified { get { var _x = posY; return true; } }
					}

					/// <summary>
					/// Type is required, while VitalityConsumed and Param are marked optional.
					/// </summary>
					[Message(560)]
					[ProtoContract]
					public class CG_VitalityExchange
					{
						[ProtoMember(1, IsRequired = true)]
						public int Type;
						[ProtoMember(2, IsRequired = false)]
						public int VitalityConsumed;
						[ProtoMember(3, IsRequired = false)]
						public int Param;
				
						public bool TypeSpecified { get { var _x = Type; return true; } }
						public bool VitalityConsumedSpecified { get {var _x = VitalityConsumed; return true;}}	
						/// <summary>
						/// Both optional members still report true, so they are written even at
						/// zero.
						/// </summary>
						public bool ParamSpecified { get {var _x = Param; return true;}}							
					}

					/// <summary>
					/// Has no members and serializes to an empty payload.
					/// </summary>
					[Message(561)]
					[ProtoContract]
					public class GC_SkillProgressBarFinish
					{
						
					}

					/// <summary>
					/// Carries a whole SMDWingUnit at tag 1, in the same shape as
					/// GC_UpdateAvatarUnit.
					/// </summary>
					[Message(562)]
					[ProtoContract]
					public class GC_UpdateWingUnit
					{
						[ProtoMember(1, IsRequired = true)]
						public GC_DispatchEventList.GC_SearchFriend_Ret.SMDWingUnit WingUnit;
						/// <summary>
						/// Returns false while WingUnit is null, leaving tag 1 off the wire.
						/// </summary>
						public bool WingUnitSpecified { get { return WingUnit != null; } }
					}

					/// <summary>
					/// Carries only the int WingId, the same shape as GC_DelAvatarUnit does for
					/// avatars.
					/// </summary>
					[Message(563)]
					[ProtoContract]
					public class GC_DelWingUnit
					{
						[ProtoMember(1, IsRequired = true)]
						public int WingId;
						public bool WingIdSpecified { get { var _x = WingId; return true; } }
					}
					/// <summary>
					/// Result is a bool here, unlike the int Result fields in the other classes.
					/// IsFlying is a second required bool at tag 2.
					/// </summary>
					[Message(564)]
					[ProtoContract]
					public class GC_FlyStateResult
					{
						[ProtoMember(1, IsRequired = true)]
						public bool Result;
						[ProtoMember(2, IsRequired = true)]
						public bool IsFlying;
						public bool ResultSpecified { get { var _x = this.Result; return true; } }
						public bool IsFlyingSpecified { get { var _x = IsFlying; return true; } }
					}


					/// <summary>
					/// Holds only a repeated SMDRankUnit field at tag 1, the same element type as
					/// RankData in GC_GuildBattleEnd. The list starts empty.
					/// </summary>
					[Message(565)]
					[ProtoContract]
					public class GC_GetCSRank
					{
						[ProtoMember(1)]
						public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit> RankData = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit>();
					}
				}
		
		}
}
