/*
 * Declares protobuf-net message contracts for equipment extra-attribute requests, guild data sync,
 * guild scene entry and exit, guild lucky packets, guild boss, guild dinner questions and food,
 * and guild creation, disbanding, applying and inviting. Each class pairs a ushort number in
 * MessageAttribute with a ProtoContract, and every CG_ class here is followed by a GC_ class
 * carrying the next number. Fields carry ProtoMember tags, and protobuf-net checks a same-named
 * *Specified getter before writing a member. In these classes, value-typed fields are always
 * written, and reference fields that have such a getter are left out when null. The classes hold
 * only message shapes, no state shared between them and no call order.
 */
namespace Shark
{
	using System.Collections.Generic;
	using ProtoBuf;
	public partial class GC_DispatchEventList
	{
		public partial class GC_TattooLeveUp
		{
			/// <summary>
			/// protobuf-net pairs a getter named with the Specified suffix with the member of the
			/// matching name, and this one always returns true, so that member is written on every
			/// send, even when its value is the default.
			/// </summary>
			public bool TattooLevelSpecified { get { return true; } }
		}

		/// <summary>
		/// Request carrying one equipment guid. The numbers 215 to 257 in MessageAttribute rise by
		/// one per class in this file, so inserting a message here means choosing a number outside
		/// that run.
		/// </summary>
		[global::MessageAttribute((ushort)215)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class CG_EquipExAttrExtend_Ask
		{
			/// <summary>
			/// IsRequired makes protobuf-net write the field even at its default, so an id of 0
			/// still goes on the wire as tag 1 rather than being omitted.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public long EquipGuidId;

			public bool EquipGuidIdSpecified { get { return true; } }
		}

		/// <summary>
		/// Reply to message 215, echoing the equipment guid with the outcome.
		/// </summary>
		[global::MessageAttribute((ushort)216)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class GC_EquipExAttrExtend_Ret
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public long EquipGuidId;

			/// <summary>
			/// One int carries both value and type. How the two are packed is not decided in this
			/// class, so both ends must agree on it.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int EquipExAttrValueAndType;

			[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
			public int ExAttrQuality;

			/// <summary>
			/// Succ is written even when false, because IsRequired and the always-true getter below
			/// both force it.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
			public bool Succ;

			public bool EquipGuidIdSpecified { get { return true; } }

			public bool EquipExAttrValueAndTypeSpecified { get { return true; } }

			public bool ExAttrQualitySpecified { get { return true; } }

			public bool SuccSpecified { get { return true; } }
		}

		/// <summary>
		/// Request naming two equipment guids, a start and an end item, as separate required longs.
		/// </summary>
		[global::MessageAttribute((ushort)217)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class CG_EquipExAttrChange_Ask
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public long EquipStartGuidId;

			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public long EquipEndGuidId;

			public bool EquipStartGuidIdSpecified { get { return true; } }

			public bool EquipEndGuidIdSpecified { get { return true; } }
		}

		/// <summary>
		/// Reply to 217, carrying the full item records for both guids.
		/// </summary>
		[global::MessageAttribute((ushort)218)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class GC_EquipExAttrChange_Ret
		{
			/// <summary>
			/// Reference-typed field. Its getter below returns false when it is null, so a reply
			/// built without the start item simply omits tag 1 instead of failing.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem EquipStartItem;

			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem EquipEndItem;

			[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
			public bool Succ;

			/// <summary>
			/// Null items are skipped on write. A reader must therefore be ready for either item to
			/// be null after decoding.
			/// </summary>
			public bool EquipStartItemSpecified { get { return EquipStartItem != null; } }

			public bool EquipEndItemSpecified { get { return EquipEndItem != null; } }

			public bool SuccSpecified { get { return true; } }
		}

		/// <summary>
		/// Guild snapshot with nine numbered fields. Two of them, the name and the alert object,
		/// are reference types and are dropped from the stream when null.
		/// </summary>
		[global::MessageAttribute((ushort)219)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class GC_Sync_GuildBaseData
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public long GuildId;

			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public string GuildName;

			[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
			public int GuildPosition;

			[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
			public int GuildSceneInstId;

			[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
			public GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildAlert GuildAlert;

			[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true)]
			public int CurContribute;

			[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true)]
			public int FrozenContribute;

			[global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = true)]
			public int GuildLevel;

			/// <summary>
			/// DataType is a plain int. The code here gives no meaning to its values; it is written
			/// like every other value field.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = true)]
			public int DataType;

			public bool GuildIdSpecified { get { return true; } }

			/// <summary>
			/// A null guild name writes no tag 2. An empty string is not null, so it is still
			/// written.
			/// </summary>
			public bool GuildNameSpecified { get { return GuildName != null; } }

			public bool GuildPositionSpecified { get { return true; } }

			public bool GuildSceneInstIdSpecified { get { return true; } }

			/// <summary>
			/// Same null rule for the alert object: when GuildAlert is null, tag 5 is absent from
			/// the encoded message.
			/// </summary>
			public bool GuildAlertSpecified { get { return GuildAlert != null; } }

			public bool CurContributeSpecified { get { return true; } }

			public bool FrozenContributeSpecified { get { return true; } }

			public bool GuildLevelSpecified { get { return true; } }

			public bool DataTypeSpecified { get { return true; } }
		}

		/// <summary>
		/// Request to enter a guild scene by guild id, scene instance id and a Type int. All three
		/// are always written.
		/// </summary>
		[global::MessageAttribute((ushort)220)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class CG_EnterGuildScene
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public long GuildId;

			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int GuildSceneInstId;

			[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
			public int Type;

			public bool GuildIdSpecified { get { return true; } }

			public bool GuildSceneInstIdSpecified { get { return true; } }

			public bool TypeSpecified { get { return true; } }
		}

		/// <summary>
		/// Reply to 220 with a single int result, written even when it is 0.
		/// </summary>
		[global::MessageAttribute((ushort)221)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class GC_EnterGuildScene_Ret
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int Result;

			public bool ResultSpecified { get { return true; } }
		}

		/// <summary>
		/// Scene-leave reply. No leave request precedes it in this file, so it takes number 222 on
		/// its own.
		/// </summary>
		[global::MessageAttribute((ushort)222)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class GC_LeaveGuildScene_Ret
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int Result;

			public bool ResultSpecified { get { return true; } }
		}

		/// <summary>
		/// Request with no members. Only the message number distinguishes it, and protobuf-net
		/// encodes its body as zero bytes.
		/// </summary>
		[global::MessageAttribute((ushort)223)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class CG_GetGuildLuckyPacket
		{
		}

		/// <summary>
		/// Reply to 223: a result code plus a list of lucky packet records.
		/// </summary>
		[global::MessageAttribute((ushort)224)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class GC_GetGuildLuckyPacket_Ret
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int Result;

			/// <summary>
			/// The list is a repeated field with no IsRequired and no Specified getter. It starts
			/// as an empty list, so a reply with no entries writes nothing for tag 2, and code
			/// reading the list never meets null unless it is reassigned.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(2)]
			public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket> GuildLuckyPacketList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket>();

			public bool ResultSpecified { get { return true; } }
		}

		/// <summary>
		/// Request to send a lucky packet: money type, amount, copy count and two strings.
		/// </summary>
		[global::MessageAttribute((ushort)225)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class CG_SendVipGuildLuckyPacket
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int MoneyType;

			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int MoneyNum;

			[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
			public int CopyCount;

			/// <summary>
			/// Content and Desc are required in the attribute, but their getters below return false
			/// when null. A null string is therefore left off the wire rather than written.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
			public string Content;

			[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
			public string Desc;

			/// <summary>
			/// The three int fields always report true, so a zero MoneyNum or CopyCount is still
			/// sent explicitly.
			/// </summary>
			public bool MoneyTypeSpecified { get { return true; } }
			public bool MoneyNumSpecified { get { return true; } }
			public bool CopyCountSpecified { get { return true; } }
			public bool ContentSpecified { get { return Content != null; } }
			public bool DescSpecified { get { return Desc != null; } }
		}

		/// <summary>
		/// Reply to 225, with the same result-plus-list shape as 224 and 228.
		/// </summary>
		[global::MessageAttribute((ushort)226)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class GC_SendVipGuildLuckyPacket_Ret
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int Result;

			[global::ProtoBuf.ProtoMemberAttribute(2)]
			public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket> GuildLuckyPacketList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket>();

			public bool ResultSpecified { get { return true; } }
		}

		/// <summary>
		/// Request naming a packet by long Guid together with a copy count. Unlike 225, it carries
		/// no money or text.
		/// </summary>
		[global::MessageAttribute((ushort)227)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class CG_SendSystemGuildLuckyPacket
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public long Guid;

			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int CopyCount;

			public bool GuidSpecified { get { return true; } }

			public bool CopyCountSpecified { get { return true; } }
		}

		/// <summary>
		/// Reply to 227. The list starts empty here too, so a decoded reply with no tag 2 entries
		/// still exposes an empty list.
		/// </summary>
		[global::MessageAttribute((ushort)228)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class GC_SendSystemGuildLuckyPacket_Ret
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int Result;

			[global::ProtoBuf.ProtoMemberAttribute(2)]
			public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket> GuildLuckyPacketList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket>();

			public bool ResultSpecified { get { return true; } }
		}

		/// <summary>
		/// Operation on one lucky packet: an Op code and the packet Guid. The Op values are not
		/// defined in this class.
		/// </summary>
		[global::MessageAttribute((ushort)229)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class CG_OpGuildLuckyPacket
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int Op;

			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public long Guid;

			public bool OpSpecified { get { return true; } }

			public bool GuidSpecified { get { return true; } }
		}

		/// <summary>
		/// Reply to 229 that echoes Op and can carry one packet, a list of packets, or both.
		/// </summary>
		[global::MessageAttribute((ushort)230)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class GC_OpGuildLuckyPacket_Ret
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int Op;

			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int Result;

			/// <summary>
			/// Single-packet field guarded by the null check below. Leaving it null sends only Op,
			/// Result and any list entries.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
			public GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket GuildLuckyPacket;

			[global::ProtoBuf.ProtoMemberAttribute(4)]
			public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket> GuildLuckyPacketList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket>();

			public bool OpSpecified { get { return true; } }

			public bool ResultSpecified { get { return true; } }

			public bool GuildLuckyPacketSpecified { get { return GuildLuckyPacket != null; } }
		}

		/// <summary>
		/// Guild boss data request with one int parameter, always written even when 0.
		/// </summary>
		[global::MessageAttribute((ushort)231)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class CG_GetGuildBossData
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int Param1;

			public bool Param1Specified { get { return true; } }
		}

		/// <summary>
		/// Reply to 231 with five boss fields. All are ints and all are always written, so a 0 in
		/// any of them is sent as an explicit value.
		/// </summary>
		[global::MessageAttribute((ushort)232)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class GC_GetGuildBossData_Ret
		{

			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int GuildBossItem;

			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int GuildBossCount;

			[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
			public int GuildBossId;

			[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
			public int GuildBossState;

			[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
			public int GuildBossLevel;

			public bool GuildBossItemSpecified { get { return true; } }

			public bool GuildBossCountSpecified { get { return true; } }

			public bool GuildBossIdSpecified { get { return true; } }

			public bool GuildBossStateSpecified { get { return true; } }

			public bool GuildBossLevelSpecified { get { return true; } }
		}

		/// <summary>
		/// Donation request: one item id and a count, both always written.
		/// </summary>
		[global::MessageAttribute((ushort)233)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class CG_DonateGuildBossItem
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int ItemId;

			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int ItemCount;

			public bool ItemIdSpecified { get { return true; } }

			public bool ItemCountSpecified { get { return true; } }
		}

		/// <summary>
		/// Reply to 233: echoes item id and count, and adds a GuildMoney int.
		/// </summary>
		[global::MessageAttribute((ushort)234)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class GC_DonateGuildBossItem_Ret
		{

			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int ItemId;

			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int ItemCount;

			[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
			public int GuildMoney;

			public bool ItemIdSpecified { get { return true; } }

			public bool ItemCountSpecified { get { return true; } }

			public bool GuildMoneySpecified { get { return true; } }
		}

		/// <summary>
		/// Boss start request, shaped like 231 with a single Param1.
		/// </summary>
		[global::MessageAttribute((ushort)235)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class CG_StartGuildBoss
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int Param1;

			public bool Param1Specified { get { return true; } }
		}

		/// <summary>
		/// Reply to 235 with a result and the boss id.
		/// </summary>
		[global::MessageAttribute((ushort)236)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class GC_StartGuildBoss_Ret
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int Result;

			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int GuildBossId;

			public bool ResultSpecified { get { return true; } }

			public bool GuildBossIdSpecified { get { return true; } }
		}

		/// <summary>
		/// Standalone message with one bool. Because its getter is always true, a false value is
		/// still sent explicitly instead of being omitted.
		/// </summary>
		[global::MessageAttribute((ushort)237)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class GC_GuildBossStart
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public bool IsStartGuildBoss;

			public bool IsStartGuildBossSpecified { get { return true; } }
		}

		/// <summary>
		/// Dinner question pushed with an id, a player name, a player count and a long time value.
		/// Only the name can be left out, when null.
		/// </summary>
		[global::MessageAttribute((ushort)238)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class GC_SendGuildDinnerQuestion
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int QuestionId;

			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public string QuestionPlayerName;

			[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
			public int QuestionPlayerNum;

			/// <summary>
			/// QuestionTime is a long whose unit and epoch are not fixed here. Sender and receiver
			/// must agree on them.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
			public long QuestionTime;

			public bool QuestionIdSpecified { get { return true; } }

			public bool QuestionPlayerNameSpecified { get { return QuestionPlayerName != null; } }

			public bool QuestionPlayerNumSpecified { get { return true; } }

			public bool QuestionTimeSpecified { get { return true; } }
		}

		/// <summary>
		/// Answer request. The answer travels as a string and is omitted when null.
		/// </summary>
		[global::MessageAttribute((ushort)239)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class CG_AnswerGuildDinnerQuestion
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int QuestionId;

			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public string Answer;

			public bool QuestionIdSpecified { get { return true; } }

			public bool AnswerSpecified { get { return Answer != null; } }
		}

		/// <summary>
		/// Reply to 239, pairing the question id with a result code.
		/// </summary>
		[global::MessageAttribute((ushort)240)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class GC_AnswerGuildDinnerQuestion_Ret
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int QuestionId;

			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int Result;

			public bool QuestionIdSpecified { get { return true; } }

			public bool ResultSpecified { get { return true; } }
		}

		/// <summary>
		/// Food donation request built from two separate repeated int fields.
		/// </summary>
		[global::MessageAttribute((ushort)241)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class CG_DonateGuildFood
		{
			/// <summary>
			/// Neither list has IsRequired or a Specified getter, and nothing here links the two
			/// lengths. Matching ItemId[i] with ItemCount[i] is up to the code that fills and reads
			/// them; for example, ids {5, 7} go with counts {2, 1}.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1)]
			public List<int> ItemId = new List<int>();

			[global::ProtoBuf.ProtoMemberAttribute(2)]
			public List<int> ItemCount = new List<int>();
		}

		/// <summary>
		/// Reply to 241 with a result, a Dinner int and an ExContribution int, all always written.
		/// </summary>
		[global::MessageAttribute((ushort)242)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class GC_DonateGuildFood_Ret
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int Result;

			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int Dinner;

			[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
			public int ExContribution;

			public bool ResultSpecified { get { return true; } }

			public bool DinnerSpecified { get { return true; } }

			public bool ExContributionSpecified { get { return true; } }
		}

		/// <summary>
		/// Standalone enroll reply that carries only a result code.
		/// </summary>
		[global::MessageAttribute((ushort)243)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class GC_GuildDinnerEnroll_Ret
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int Result;

			public bool ResultSpecified { get { return true; } }
		}

		/// <summary>
		/// Request carrying Type, CreatorId and EndTime as required numbers. The Type int is echoed
		/// back in reply 245.
		/// </summary>
		[global::MessageAttribute((ushort)244)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class CG_ClickGuildDinnerUrl
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int Type;

			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public long CreatorId;

			[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
			public long EndTime;

			public bool TypeSpecified { get { return true; } }

			public bool CreatorIdSpecified { get { return true; } }

			public bool EndTimeSpecified { get { return true; } }
		}

		/// <summary>
		/// Reply to 244. It returns Type so the receiver can match the reply to the kind of request
		/// that caused it.
		/// </summary>
		[global::MessageAttribute((ushort)245)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class GC_ClickGuildDinnerUrl_Ret
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int Result;

			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int Type;

			public bool ResultSpecified { get { return true; } }

			public bool TypeSpecified { get { return true; } }
		}

		/// <summary>
		/// Guild creation request made of two strings. Each is omitted when null, so an unset
		/// description sends only tag 1.
		/// </summary>
		[global::MessageAttribute((ushort)246)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class CG_CreateGuild
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public string GuildName;

			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public string GuildDesc;

			public bool GuildNameSpecified { get { return GuildName != null; } }

			public bool GuildDescSpecified { get { return GuildDesc != null; } }
		}

		/// <summary>
		/// Reply to 246. GuildData is dropped when null, so a reply carrying only a result code is
		/// possible.
		/// </summary>
		[global::MessageAttribute((ushort)247)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class GC_CreateGuild_Ret
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int Result;
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildData GuildData;

			public bool ResultSpecified { get { return true; } }

			public bool GuildDataSpecified { get { return GuildData != null; } }
		}

		/// <summary>
		/// Disband request by guild id. Reply 249 echoes the id next to the result.
		/// </summary>
		[global::MessageAttribute((ushort)248)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class CG_DisbandGuild
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public long GuildId;

			public bool GuildIdSpecified { get { return true; } }
		}

		[global::MessageAttribute((ushort)249)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class GC_DisbandGuild_Ret
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int Result;

			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public long GuildId;

			public bool ResultSpecified { get { return true; } }

			public bool GuildIdSpecified { get { return true; } }
		}

		/// <summary>
		/// Apply request naming the target guild.
		/// </summary>
		[global::MessageAttribute((ushort)250)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class CG_ApplyPlayerGuild
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public long GuildId;

			public bool GuildIdSpecified { get { return true; } }
		}

		/// <summary>
		/// Reply to 250. Its name field is the only member in this file marked IsRequired = false.
		/// </summary>
		[global::MessageAttribute((ushort)251)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class GC_ApplyPlayerGuild_Ret
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int Result;
			/// <summary>
			/// Optional name: with IsRequired false and the null-checked getter below, a null name
			/// leaves tag 2 out entirely.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false)]
			public string GuildName;

			public bool ResultSpecified { get { return true; } }
			public bool GuildNameSpecified { get { return GuildName != null; } }
		}

		/// <summary>
		/// Invite request naming a guild and a player.
		/// </summary>
		[global::MessageAttribute((ushort)252)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class CG_InvitePlayerGuild
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public long GuildId;

			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public long PlayerId;

			public bool GuildIdSpecified { get { return true; } }

			public bool PlayerIdSpecified { get { return true; } }
		}

		/// <summary>
		/// Reply to 252 with a result only.
		/// </summary>
		[global::MessageAttribute((ushort)253)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class GC_InvitePlayerGuild_Ret
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int Result;

			public bool ResultSpecified { get { return true; } }
		}

		/// <summary>
		/// Message 254 carries guild and player details in seven fields. Only its two string fields
		/// can be omitted, when null.
		/// </summary>
		[global::MessageAttribute((ushort)254)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class GC_InviteGuildToPlayer_Ret
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public string GuildName;

			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int GuildLevel;

			[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
			public long GuildId;

			[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
			public long PlayerId;

			[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
			public string Name;

			/// <summary>
			/// MemPai is a plain int written on every send. The code here assigns no meaning to its
			/// values.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true)]
			public int MemPai;

			[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true)]
			public int Level;

			public bool GuildNameSpecified { get { return GuildName != null; } }

			public bool GuildLevelSpecified { get { return true; } }

			public bool GuildIdSpecified { get { return true; } }

			public bool PlayerIdSpecified { get { return true; } }

			public bool NameSpecified { get { return Name != null; } }

			public bool MemPaiSpecified { get { return true; } }

			public bool LevelSpecified { get { return true; } }
		}

		/// <summary>
		/// Reply to an invite: the guild, a bool choice and the player id, all always written.
		/// </summary>
		[global::MessageAttribute((ushort)255)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class CG_AgreeInviteGuild
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public long GuildId;

			/// <summary>
			/// The bool is forced onto the wire, so a refusal (false) is sent explicitly instead of
			/// being inferred from a missing tag.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public bool AgreeJoin;

			[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
			public long PlayerId;

			public bool GuildIdSpecified { get { return true; } }

			public bool AgreeJoinSpecified { get { return true; } }

			public bool PlayerIdSpecified { get { return true; } }
		}

		/// <summary>
		/// Reply to 255 with a result only.
		/// </summary>
		[global::MessageAttribute((ushort)256)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public class GC_AgreeInviteGuild_Ret
		{
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int Result;

			public bool ResultSpecified { get { return true; } }
		}

		[global::MessageAttribute((ushort)257)]
		[global::ProtoBuf.ProtoContractAttribute()]
		public partial class GC_AgreeInviteGuildToPlayer_Ret
		{
			/// <summary>
			/// Message 257 is declared partial and carries the join choice and a name. The bool's
			/// getter below always returns true, so false is still written.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public bool AgreeJoin;

			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public string Name;

			public bool AgreeJoinSpecified { get { return true; } }
		}

	}
}
