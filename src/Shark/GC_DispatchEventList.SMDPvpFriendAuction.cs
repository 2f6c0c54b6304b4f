#pragma warning disable 1591

namespace Shark
{

    using global::System;
    
    using System.Collections.Generic;
    
	public partial class GC_DispatchEventList
	{
        
	public partial class GC_SearchFriend_Ret
	{

		/// <summary>
		/// Each class here is tagged with its own message id, and the ids run from 1208 to 1225 in
		/// this file. A new type needs an id not already taken. Changing one changes which class a
		/// message with that id maps to. All these classes are nested inside
		/// GC_DispatchEventList.GC_SearchFriend_Ret, so outside code names them through both outer
		/// classes.
		/// </summary>
		[global::MessageAttribute((ushort)1208)]
		[global::ProtoBuf.ProtoContract()]
        
	public class SMDMailAttachment
	{
			/// <summary>
			/// Tag numbers identify a field on the wire; field names and declaration order do not.
			/// Renumbering or reusing a tag makes previously encoded data decode into the wrong
			/// field. TwosComplement writes a plain varint: 5 takes one byte, 300 takes two, and
			/// any negative int takes ten because it is sign-extended to 64 bits.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"MailAttachmentType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int MailAttachmentType = default(int);
			/// <summary>
			/// YuanBao uses tag 2 with the varint wire type, so its key byte is 2×8+0 = 16. The
			/// value follows that key as a varint.
			/// </summary>
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"YuanBao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int YuanBao = default(int);
			/// <summary>
			/// Money, YuanBao and BindMoney are separate int fields under tags 3, 2 and 4. A sender
			/// that mixes up the tag numbers puts an amount into the wrong member without any
			/// decoding error.
			/// </summary>
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int Money = default(int);
			[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"BindMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int BindMoney = default(int);
			/// <summary>
			/// As an int, Exp holds at most 2,147,483,647. That maximum needs 31 bits, so it is
			/// written as a five-byte varint after a one-byte key.
			/// </summary>
			[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int Exp = default(int);
			/// <summary>
			/// ComItem and EquipItem are nested messages, each written with a length prefix. Both
			/// start null, so code reading an attachment must check for null before use.
			/// </summary>
			[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"ComItem")]
			public SMDComItem ComItem = null;
			/// <summary>
			/// A nested message uses wire type 2, so the key for tag 7 is 7×8+2 = 58. That key is
			/// followed by a varint length and then the SMDEquipItem's own encoded bytes.
			/// </summary>
			[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"EquipItem")]
			public SMDEquipItem EquipItem = null;
			/// <summary>
			/// A bool travels as a one-byte varint holding 0 or 1.
			/// </summary>
			[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"IsReceived", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public bool IsReceived = default(bool);
			/// <summary>
			/// GuildMoney is the only member in this type that is not marked required. A payload
			/// that leaves out tag 9 decodes with GuildMoney left at 0.
			/// </summary>
			[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"GuildMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int GuildMoney = default(int);

			public bool MailAttachmentTypeSpecified { get { return MailAttachmentType != null; } }
			public bool YuanBaoSpecified { get { return YuanBao != null; } }
			public bool MoneySpecified { get { return Money != null; } }
			public bool BindMoneySpecified { get { return BindMoney != null; } }
			public bool ExpSpecified { get { return Exp != null; } }
			/// <summary>
			/// For reference-type members such as ComItem, the Specified property reports whether
			/// the field holds a value. protobuf-net consults members with this naming pattern when
			/// deciding what to write.
			/// </summary>
			public bool ComItemSpecified { get { return ComItem != null; } }
			/// <summary>
			/// This turns true as soon as EquipItem references an object. A payload without tag 7
			/// leaves the field null and this property false.
			/// </summary>
			public bool EquipItemSpecified { get { return EquipItem != null; } }
			public bool IsReceivedSpecified { get { return IsReceived != null; } }
			public bool GuildMoneySpecified { get { return GuildMoney != null; } }
		}
    
		/// <summary>
		/// One player's id and name, a team id, a leader guid, and three separate lists for guids,
		/// levels and realms. Nothing in the type keeps those three lists the same length, so code
		/// that reads them by a shared index must check each count first.
		/// </summary>
		[global::MessageAttribute((ushort)1209)]
		[global::ProtoBuf.ProtoContract()]
        
	public class SMDPvpMatchData
	{
			/// <summary>
			/// Declaration order here does not match tag order, since tags 5 to 7 sit between 2 and
			/// 3. protobuf-net orders members by tag, so moving declarations around changes nothing
			/// on the wire, while renumbering a tag does.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"PlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long PlayerId = default(long);
			/// <summary>
			/// PlayerName starts null. If the same tag appears twice in a payload, the later string
			/// replaces the earlier one, as it does for every scalar field in these contracts.
			/// </summary>
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"PlayerName")]
			public string PlayerName = default(string);
		/// <summary>
		/// Repeated fields are not packed, so each element carries its own tag. A list of three
		/// small levels costs three tag bytes plus three one-byte varints. Lists start empty rather
		/// than null, and an absent field leaves them empty. Deserialising into an existing
		/// instance appends to whatever the list already holds.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5)]
		public List<long> PlayerGuidList = new List<long>();
		/// <summary>
		/// Each element of this tag 6 list is written with key byte 6×8 = 48 followed by its own
		/// varint. A level of 60 fits in one byte, so every entry costs two bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6)]
		public List<int> PlayerLevelList = new List<int>();
		/// <summary>
		/// An element that is a negative int costs eleven bytes in this list: one key byte plus a
		/// ten-byte sign-extended varint.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7)]
		public List<int> PlayerRealmList = new List<int>();
			/// <summary>
			/// TeamId is declared after the tag 5 to 7 lists but carries tag 3. A reader that looks
			/// for team data must match the tag, not the declaration position.
			/// </summary>
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"TeamId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int TeamId = default(int);
			/// <summary>
			/// LeaderGuid is a long varint, so its size grows with its magnitude. A value of 2^35
			/// needs 36 bits, which is six seven-bit groups and so six bytes.
			/// </summary>
			[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"LeaderGuid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long LeaderGuid = default(long);

			public bool PlayerIdSpecified { get { return PlayerId != null; } }
			/// <summary>
			/// This is the only Specified property in this type that tracks a reference field. It
			/// is false while PlayerName is null and true for any string, including an empty one.
			/// </summary>
			public bool PlayerNameSpecified { get { return PlayerName != null; } }
			public bool TeamIdSpecified { get { return TeamId != null; } }
			public bool LeaderGuidSpecified { get { return LeaderGuid != null; } }
		}
    
		/// <summary>
		/// A flat ranking row of nine required scalars plus a name, with no nested messages and no
		/// lists. Its size is nine key bytes, the varints and the UTF-8 length of the name.
		/// </summary>
		[global::MessageAttribute((ushort)1210)]
		[global::ProtoBuf.ProtoContract()]
        
	public class SMDPvpRankData
	{
			/// <summary>
			/// PlayerId is a long, so it takes the full 64-bit range. A negative id, like a
			/// negative int, encodes as ten bytes.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"PlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long PlayerId = default(long);
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"PlayerName")]
			public string PlayerName = default(string);
			/// <summary>
			/// WinNum and LoseNum are independent counters. The type does not derive one from the
			/// other or from the streak fields.
			/// </summary>
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"WinNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int WinNum = default(int);
			[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"LoseNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int LoseNum = default(int);
			/// <summary>
			/// WinningStreak and MaxWinningStreak are separate fields under tags 5 and 6. Nothing
			/// here keeps the current streak at or below the maximum, so any such rule has to live
			/// in the code that fills them.
			/// </summary>
			[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"WinningStreak", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int WinningStreak = default(int);
			[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"MaxWinningStreak", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int MaxWinningStreak = default(int);
			/// <summary>
			/// Score is a signed int, so a negative score is accepted but costs ten bytes on the
			/// wire.
			/// </summary>
			[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"Score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int Score = default(int);
			/// <summary>
			/// Rank is carried as a plain int under tag 8. Its position in a list of these rows
			/// does not set it.
			/// </summary>
			[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"Rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int Rank = default(int);
			/// <summary>
			/// TimeStamp is a 64-bit varint. A value of 2,000,000,000 needs 31 bits, which rounds
			/// up to five seven-bit groups and five bytes.
			/// </summary>
			[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"TimeStamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long TimeStamp = default(long);

			public bool PlayerIdSpecified { get { return PlayerId != null; } }
			public bool PlayerNameSpecified { get { return PlayerName != null; } }
			public bool WinNumSpecified { get { return WinNum != null; } }
			public bool LoseNumSpecified { get { return LoseNum != null; } }
			public bool WinningStreakSpecified { get { return WinningStreak != null; } }
			public bool MaxWinningStreakSpecified { get { return MaxWinningStreak != null; } }
			public bool ScoreSpecified { get { return Score != null; } }
			public bool RankSpecified { get { return Rank != null; } }
			public bool TimeStampSpecified { get { return TimeStamp != null; } }
		}
    
		/// <summary>
		/// A shorter leaderboard row that reuses the names Rank, PlayerName, WinNum, LoseNum and
		/// Score from SMDPvpRankData under different tags. Rank is tag 1 here but tag 8 there, so
		/// bytes encoded as one type do not decode correctly as the other.
		/// </summary>
		[global::MessageAttribute((ushort)1211)]
		[global::ProtoBuf.ProtoContract()]
        
	public class SMDPvpTopPlayer
	{
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int Rank = default(int);
			/// <summary>
			/// PlayerName here is tag 2, the same tag it has in SMDPvpRankData, but the two types
			/// still do not line up because their other tags differ.
			/// </summary>
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"PlayerName")]
			public string PlayerName = default(string);
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"WinNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int WinNum = default(int);
			[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"LoseNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int LoseNum = default(int);
			[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int Score = default(int);

			public bool RankSpecified { get { return Rank != null; } }
			/// <summary>
			/// This is false only while PlayerName is null. The type's other Specified properties
			/// cover int fields.
			/// </summary>
			public bool PlayerNameSpecified { get { return PlayerName != null; } }
			public bool WinNumSpecified { get { return WinNum != null; } }
			public bool LoseNumSpecified { get { return LoseNum != null; } }
			public bool ScoreSpecified { get { return Score != null; } }
		}
    
		/// <summary>
		/// Describes two sides of a streak event. Each side has a single name plus a guid list and
		/// a match-number list, and the event also carries a streak length and a flag.
		/// </summary>
		[global::MessageAttribute((ushort)1212)]
		[global::ProtoBuf.ProtoContract()]
        
	public class SMDPvpWinningStreak
	{
			/// <summary>
			/// Strings go as length-prefixed UTF-8, so the byte count sets the size, not the
			/// character count. A name of four three-byte characters takes 12 bytes plus a one-byte
			/// length.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"PlayerNameWin")]
			public string PlayerNameWin = default(string);
		/// <summary>
		/// Tag 2 list of longs for the winning side. Its element count need not match
		/// PlayerMatchNumWin under tag 5, because each list is written and read on its own.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2)]
		public List<long> PlayerGuidWin = new List<long>();
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"PlayerNameLose")]
			public string PlayerNameLose = default(string);
		/// <summary>
		/// PlayerGuidLose mirrors PlayerGuidWin under tag 4. An empty list writes no bytes at all.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4)]
		public List<long> PlayerGuidLose = new List<long>();
		/// <summary>
		/// PlayerMatchNumWin is a list of int under tag 5. Each element costs one key byte (5×8 =
		/// 40) plus its varint.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5)]
		public List<int> PlayerMatchNumWin = new List<int>();
		/// <summary>
		/// PlayerMatchNumLose, like the other three lists in this type, is never null after
		/// construction, so a reader can iterate it without a null check.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6)]
		public List<int> PlayerMatchNumLose = new List<int>();
			[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"WinningStreak", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int WinningStreak = default(int);
			/// <summary>
			/// IsShutDown is a bool under tag 8. On the wire its key byte is 64, followed by a 0 or
			/// 1 byte.
			/// </summary>
			[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"IsShutDown", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public bool IsShutDown = default(bool);

			/// <summary>
			/// False while PlayerNameWin is null. An empty string still counts as specified.
			/// </summary>
			public bool PlayerNameWinSpecified { get { return PlayerNameWin != null; } }
			public bool PlayerNameLoseSpecified { get { return PlayerNameLose != null; } }
			public bool WinningStreakSpecified { get { return WinningStreak != null; } }
			public bool IsShutDownSpecified { get { return IsShutDown != null; } }
		}
    
		/// <summary>
		/// Pairs a player name with an integer Reason. The type gives Reason's values no meaning,
		/// so both ends must agree on them elsewhere.
		/// </summary>
		[global::MessageAttribute((ushort)1213)]
		[global::ProtoBuf.ProtoContract()]
        
	public class SMDPvpFailureReason
	{
			/// <summary>
			/// PlayerName is tag 1 and Reason is tag 2. A minimal payload is the name's key, its
			/// length and its bytes, followed by Reason's key and varint.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"PlayerName")]
			public string PlayerName = default(string);
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Reason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int Reason = default(int);

			/// <summary>
			/// Only PlayerName can make this false, by being null. Reason is an int and is never
			/// null.
			/// </summary>
			public bool PlayerNameSpecified { get { return PlayerName != null; } }
			public bool ReasonSpecified { get { return Reason != null; } }
		}
    
		/// <summary>
		/// Aggregates one player's social data: friend entries, other-friend entries, per-friend
		/// send records, recent contacts, and six scalar counters and times for weekly and lifetime
		/// send and receive totals.
		/// </summary>
		[global::MessageAttribute((ushort)1214)]
		[global::ProtoBuf.ProtoContract()]
        
	public class SMDFriend
	{
		/// <summary>
		/// Friends, OtherFirendGuid, SendItemRecord and Recents are repeated nested messages. An
		/// empty list puts nothing on the wire, so a receiver cannot tell an empty list from one
		/// that was never sent.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1)]
		public List<SMDFriendUnit> Friends = new List<SMDFriendUnit>();
			/// <summary>
			/// FriendCount is a byte array, not a number. It is written as a length-prefixed blob,
			/// and any meaning of its bytes is left to the code that reads it.
			/// </summary>
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"FriendCount")]
			public byte[] FriendCount = default(byte[]);
		/// <summary>
		/// This list holds whole SMDOtherFriendUnit messages under tag 3, each with its own guid,
		/// time and optional member, not bare guid numbers.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3)]
		public List<SMDOtherFriendUnit> OtherFirendGuid = new List<SMDOtherFriendUnit>();
		[global::ProtoBuf.ProtoMember(4)]
		public List<SMDFriendSendItemRecord> SendItemRecord = new List<SMDFriendSendItemRecord>();
		/// <summary>
		/// Recents holds SMDFriendMember values directly, without the SMDFriendUnit wrapper that
		/// the Friends list uses, so it carries no friend points, type or group.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5)]
		public List<SMDFriendMember> Recents = new List<SMDFriendMember>();
			/// <summary>
			/// WeekReceiveCount and WeekSendCount are plain counters under tags 6 and 7. The type
			/// does not reset them. Any weekly rollover based on the LastReceiveWeekTime and
			/// LastSendWeekTime fields has to be done by the code that handles the message.
			/// </summary>
			[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"WeekReceiveCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int WeekReceiveCount = default(int);
			[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"WeekSendCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int WeekSendCount = default(int);
			/// <summary>
			/// LastReceiveWeekTime is an int, not a long, so any value it carries must fit in 32
			/// signed bits.
			/// </summary>
			[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"LastReceiveWeekTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int LastReceiveWeekTime = default(int);
			[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"LastSendWeekTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int LastSendWeekTime = default(int);
			/// <summary>
			/// The history counters under tags 10 and 11 are separate from the weekly ones. Nothing
			/// here makes a history total at least as large as the matching weekly total.
			/// </summary>
			[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"HistoryReceiveCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int HistoryReceiveCount = default(int);
			[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"HistorySendCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int HistorySendCount = default(int);

			/// <summary>
			/// True whenever FriendCount references an array, including a zero-length one. Only
			/// null makes it false.
			/// </summary>
			public bool FriendCountSpecified { get { return FriendCount != null; } }
			public bool WeekReceiveCountSpecified { get { return WeekReceiveCount != null; } }
			public bool WeekSendCountSpecified { get { return WeekSendCount != null; } }
			public bool LastReceiveWeekTimeSpecified { get { return LastReceiveWeekTime != null; } }
			public bool LastSendWeekTimeSpecified { get { return LastSendWeekTime != null; } }
			public bool HistoryReceiveCountSpecified { get { return HistoryReceiveCount != null; } }
			public bool HistorySendCountSpecified { get { return HistorySendCount != null; } }
		}
    
		/// <summary>
		/// One row of per-target send bookkeeping, keyed by Guid, with a day value and a count.
		/// SMDFriend.SendItemRecord holds many of these, and nothing stops two rows with the same
		/// Guid.
		/// </summary>
		[global::MessageAttribute((ushort)1215)]
		[global::ProtoBuf.ProtoContract()]
        
	public class SMDFriendSendItemRecord
	{
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long Guid = default(long);
			/// <summary>
			/// SendDay is an int day value and SendCount is a separate counter. The type does not
			/// tie the count to the day, so clearing the count when the day changes is up to the
			/// caller.
			/// </summary>
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"SendDay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int SendDay = default(int);
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"SendCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int SendCount = default(int);

			public bool GuidSpecified { get { return Guid != null; } }
			public bool SendDaySpecified { get { return SendDay != null; } }
			public bool SendCountSpecified { get { return SendCount != null; } }
		}
    
		/// <summary>
		/// An entry with a guid, a long Time and, optionally, a full SMDFriendMember. SMDFriend
		/// collects these in its tag 3 list.
		/// </summary>
		[global::MessageAttribute((ushort)1216)]
		[global::ProtoBuf.ProtoContract()]
        
	public class SMDOtherFriendUnit
	{
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long Guid = default(long);
			/// <summary>
			/// Time is a long varint under tag 2. Its magnitude sets its encoded length, from one
			/// to ten bytes.
			/// </summary>
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long Time = default(long);
			/// <summary>
			/// OtherFriendMember is optional and stays null when it is not sent, and
			/// OtherFriendMemberSpecified reports exactly that.
			/// </summary>
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"OtherFriendMember")]
			public SMDFriendMember OtherFriendMember = null;

			public bool GuidSpecified { get { return Guid != null; } }
			public bool TimeSpecified { get { return Time != null; } }
			public bool OtherFriendMemberSpecified { get { return OtherFriendMember != null; } }
		}
    
		/// <summary>
		/// Wraps an SMDFriendMember with friendship values: points, type, group, a verification
		/// flag, and a daily time and point pair. SMDFriend.Friends is a list of these.
		/// </summary>
		[global::MessageAttribute((ushort)1217)]
		[global::ProtoBuf.ProtoContract()]
        
	public class SMDFriendUnit
	{
			/// <summary>
			/// Member starts null even though it is marked required. If tag 1 appears twice in a
			/// payload, protobuf merges the second nested message into the first instead of
			/// replacing it.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Member")]
			public SMDFriendMember Member = null;
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"FriendPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int FriendPoint = default(int);
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int Type = default(int);
			[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Group", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int Group = default(int);
			[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"IsVerif", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public bool IsVerif = default(bool);
			/// <summary>
			/// DayTime and DayFriendPoint form a pair under tags 6 and 7, beside the overall
			/// FriendPoint under tag 2. The type does not reset DayFriendPoint when DayTime
			/// changes.
			/// </summary>
			[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"DayTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int DayTime = default(int);
			[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"DayFriendPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int DayFriendPoint = default(int);

			/// <summary>
			/// False until Member is assigned. A reader of SMDFriendUnit should test this or the
			/// field itself before it dereferences Member.
			/// </summary>
			public bool MemberSpecified { get { return Member != null; } }
			public bool FriendPointSpecified { get { return FriendPoint != null; } }
			public bool TypeSpecified { get { return Type != null; } }
			public bool GroupSpecified { get { return Group != null; } }
			public bool IsVerifSpecified { get { return IsVerif != null; } }
			public bool DayTimeSpecified { get { return DayTime != null; } }
			public bool DayFriendPointSpecified { get { return DayFriendPoint != null; } }
		}
    
		/// <summary>
		/// A player profile reused in many places: directly in SMDFriend.Recents, inside
		/// SMDFriendUnit, as the optional member of SMDOtherFriendUnit, and as the optional
		/// FriendMember of an offline message. Changing a tag here changes all of those payloads at
		/// once.
		/// </summary>
		[global::MessageAttribute((ushort)1218)]
		[global::ProtoBuf.ProtoContract()]
        
	public class SMDFriendMember
	{
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long Guid = default(long);
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Name")]
			public string Name = default(string);
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int Level = default(int);
			[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Menpai", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int Menpai = default(int);
			[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Portrait", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int Portrait = default(int);
			[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"GuildId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long GuildId = default(long);
			/// <summary>
			/// isOnline is a bool under tag 7. It holds whatever the sender put there, and nothing
			/// in the type updates it later.
			/// </summary>
			[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"isOnline", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public bool isOnline = default(bool);
			[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"ObjId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int ObjId = default(int);
			/// <summary>
			/// CombatValue is a long, unlike Level and ReamlLevel, so it can exceed the int range.
			/// </summary>
			[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"CombatValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long CombatValue = default(long);
			[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"ReamlLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int ReamlLevel = default(int);
			/// <summary>
			/// Guildname is a separate string under tag 11 beside the long GuildId under tag 6. The
			/// type does not check that the two describe the same guild.
			/// </summary>
			[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"Guildname")]
			public string Guildname = default(string);

			public bool GuidSpecified { get { return Guid != null; } }
			public bool NameSpecified { get { return Name != null; } }
			public bool LevelSpecified { get { return Level != null; } }
			public bool MenpaiSpecified { get { return Menpai != null; } }
			public bool PortraitSpecified { get { return Portrait != null; } }
			public bool GuildIdSpecified { get { return GuildId != null; } }
			public bool isOnlineSpecified { get { return isOnline != null; } }
			public bool ObjIdSpecified { get { return ObjId != null; } }
			public bool CombatValueSpecified { get { return CombatValue != null; } }
			public bool ReamlLevelSpecified { get { return ReamlLevel != null; } }
			/// <summary>
			/// This and NameSpecified are the only properties in this type that can be false,
			/// because Name and Guildname are the only reference fields.
			/// </summary>
			public bool GuildnameSpecified { get { return Guildname != null; } }
		}
    
		/// <summary>
		/// One offline message. It has sender and receiver guids, a time, a name, text, type codes,
		/// item id and count lists, optional nested records for a deal, a member or an artifact,
		/// optional sound data, and optional display ids. Tags 1 to 7 and 11 are required, and tags
		/// 12 to 23 are optional.
		/// </summary>
		[global::MessageAttribute((ushort)1219)]
		[global::ProtoBuf.ProtoContract()]
        
	public class SMDFriendOfflineMsgUnit
	{
		/// <summary>
		/// These list members carry tags 8 to 10 even though they are declared first. Their
		/// position in the class has no effect on encoding.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8)]
		public List<UrlData> UrlData = new List<UrlData>();
		/// <summary>
		/// ItemIdList under tag 9 and ItemCountList under tag 10 are separate lists. Nothing in the
		/// type keeps them the same length or pairs them by index.
		/// </summary>
		[global::ProtoBuf.ProtoMember(9)]
		public List<int> ItemIdList = new List<int>();
		[global::ProtoBuf.ProtoMember(10)]
		public List<int> ItemCountList = new List<int>();
			/// <summary>
			/// SenderGuid and RecGuid are long varints under tags 1 and 2. SendTime is a third long
			/// under tag 3.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SenderGuid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long SenderGuid = default(long);
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"RecGuid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long RecGuid = default(long);
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"SendTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long SendTime = default(long);
			[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"SenderName")]
			public string SenderName = default(string);
			[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Message")]
			public string Message = default(string);
			/// <summary>
			/// Type and MsgResult are plain ints under tags 6 and 7. The type gives their values no
			/// meaning.
			/// </summary>
			[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int Type = default(int);
			[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"MsgResult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int MsgResult = default(int);
			/// <summary>
			/// UnitType carries tag 11, after the tag 8 to 10 lists, so the encoder writes it after
			/// them.
			/// </summary>
			[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"UnitType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int UnitType = default(int);
			/// <summary>
			/// DealRecord, FriendMember and ArtifactUnit are optional nested messages that stay
			/// null unless they arrive, so a reader must check each one before use.
			/// </summary>
			[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"DealRecord")]
			public SMDAuctionDealRecord DealRecord = null;
			/// <summary>
			/// FriendMember is the same SMDFriendMember contract that SMDFriend uses. A unit that
			/// carries it embeds a full profile under tag 13.
			/// </summary>
			[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"FriendMember")]
			public SMDFriendMember FriendMember = null;
			/// <summary>
			/// ArtifactUnit under tag 14 is optional and stays null unless a payload sets it.
			/// </summary>
			[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"ArtifactUnit")]
			public SMDArtifactUnit ArtifactUnit = null;
			/// <summary>
			/// IsForever is optional. A payload that omits tag 15 leaves it false.
			/// </summary>
			[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"IsForever", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public bool IsForever = default(bool);
			/// <summary>
			/// With no DataFormat given, protobuf-net's default for ulong applies, which is a plain
			/// varint of one to ten bytes depending on magnitude.
			/// </summary>
			[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"SoundDataGuid")]
			public ulong SoundDataGuid = default(ulong);
			/// <summary>
			/// SoundData starts null, so SoundDataSpecified stays false until an array is assigned.
			/// </summary>
			[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"SoundData")]
			public byte[] SoundData = null;
			/// <summary>
			/// FixedSize makes this float a fixed 4-byte field whatever its value, unlike the
			/// varint members around it.
			/// </summary>
			[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"SoundDataLength", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
			public float SoundDataLength = default(float);
			/// <summary>
			/// Tags from 16 up need a two-byte key. For tag 19 with the varint wire type, the key
			/// is 19×8+0 = 152, which is above 127 and spills into a second byte, while tags 1 to
			/// 15 fit in one.
			/// </summary>
			[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"MenPai", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int MenPai = default(int);
			/// <summary>
			/// VipLvl, HeadPeiShiId, ChatPeiShiId and EmotionId are optional ints. Each stays at 0
			/// when its tag is missing from the payload.
			/// </summary>
			[global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"VipLvl", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int VipLvl = default(int);
			[global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"HeadPeiShiId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int HeadPeiShiId = default(int);
			[global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"ChatPeiShiId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int ChatPeiShiId = default(int);
			[global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"EmotionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int EmotionId = default(int);

			public bool SenderGuidSpecified { get { return SenderGuid != null; } }
			public bool RecGuidSpecified { get { return RecGuid != null; } }
			public bool SendTimeSpecified { get { return SendTime != null; } }
			/// <summary>
			/// SenderName, Message, DealRecord, FriendMember, ArtifactUnit and SoundData are the
			/// reference fields in this type, so only their Specified properties can become false.
			/// </summary>
			public bool SenderNameSpecified { get { return SenderName != null; } }
			public bool MessageSpecified { get { return Message != null; } }
			public bool TypeSpecified { get { return Type != null; } }
			public bool MsgResultSpecified { get { return MsgResult != null; } }
			public bool UnitTypeSpecified { get { return UnitType != null; } }
			/// <summary>
			/// False until DealRecord is assigned, which happens only when tag 12 arrives or code
			/// sets it.
			/// </summary>
			public bool DealRecordSpecified { get { return DealRecord != null; } }
			public bool FriendMemberSpecified { get { return FriendMember != null; } }
			public bool ArtifactUnitSpecified { get { return ArtifactUnit != null; } }
			public bool IsForeverSpecified { get { return IsForever != null; } }
			public bool SoundDataGuidSpecified { get { return SoundDataGuid != null; } }
			public bool SoundDataSpecified { get { return SoundData != null; } }
			public bool SoundDataLengthSpecified { get { return SoundDataLength != null; } }
			public bool MenPaiSpecified { get { return MenPai != null; } }
			public bool VipLvlSpecified { get { return VipLvl != null; } }
			public bool HeadPeiShiIdSpecified { get { return HeadPeiShiId != null; } }
			public bool ChatPeiShiIdSpecified { get { return ChatPeiShiId != null; } }
			public bool EmotionIdSpecified { get { return EmotionId != null; } }
		}
    
		/// <summary>
		/// A container for offline messages. Each element is a full SMDFriendOfflineMsgUnit under
		/// tag 1.
		/// </summary>
		[global::MessageAttribute((ushort)1220)]
		[global::ProtoBuf.ProtoContract()]
        
	public class SMDFriendOfflineMsg
	{
		/// <summary>
		/// This type only wraps a list, so with no units it encodes to zero bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1)]
		public List<SMDFriendOfflineMsgUnit> OfflineMsgUnits = new List<SMDFriendOfflineMsgUnit>();
		}
    
		/// <summary>
		/// A two-int pair of an id and a count, both required, under tags 1 and 2.
		/// </summary>
		[global::MessageAttribute((ushort)1221)]
		[global::ProtoBuf.ProtoContract()]
        
	public class SMDGoodInfo
	{
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"GoodId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int GoodId = default(int);
			/// <summary>
			/// GoodCount is a signed int, so a negative count is representable and costs ten bytes
			/// on the wire.
			/// </summary>
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"GoodCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int GoodCount = default(int);

			public bool GoodIdSpecified { get { return GoodId != null; } }
			public bool GoodCountSpecified { get { return GoodCount != null; } }
		}
    
		/// <summary>
		/// An auction listing. It has optional item payloads of several kinds, a required price,
		/// begin time, seller and state, and optional cared count, password and extra item units.
		/// </summary>
		[global::MessageAttribute((ushort)1222)]
		[global::ProtoBuf.ProtoContract()]
        
	public class SMDAuctionItem
	{
			/// <summary>
			/// ComItem and EquipItem are both optional, and an auction item may arrive with either
			/// or both null.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ComItem")]
			public SMDComItem ComItem = null;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"EquipItem")]
			public SMDEquipItem EquipItem = null;
			/// <summary>
			/// Price is an int under tag 3, so it is capped at 2,147,483,647. SMDAuctionDealRecord
			/// uses an int under tag 4 for its price.
			/// </summary>
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int Price = default(int);
			[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"BeginTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long BeginTime = default(long);
			[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"SellerGuid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long SellerGuid = default(long);
			/// <summary>
			/// CaredCount is optional. If tag 6 is absent, it decodes as 0.
			/// </summary>
			[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"CaredCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int CaredCount = default(int);
			/// <summary>
			/// State is a required int whose values the type does not define.
			/// </summary>
			[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"State", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int State = default(int);
			/// <summary>
			/// BenYuanItem under tag 8 and JieYuanItem under tag 10 are further optional nested
			/// units, each null unless sent.
			/// </summary>
			[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"BenYuanItem")]
			public SMDBenYuanItemUnit BenYuanItem = null;
			/// <summary>
			/// Password is an optional string left null by default, so PasswordSpecified is false
			/// until it is set.
			/// </summary>
			[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"Password")]
			public string Password = null;
			[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"JieYuanItem")]
			public SMDJieYuanItemUnit JieYuanItem = null;

			public bool ComItemSpecified { get { return ComItem != null; } }
			public bool EquipItemSpecified { get { return EquipItem != null; } }
			public bool PriceSpecified { get { return Price != null; } }
			public bool BeginTimeSpecified { get { return BeginTime != null; } }
			public bool SellerGuidSpecified { get { return SellerGuid != null; } }
			public bool CaredCountSpecified { get { return CaredCount != null; } }
			public bool StateSpecified { get { return State != null; } }
			/// <summary>
			/// The optional nested units are ComItem, EquipItem, BenYuanItem and JieYuanItem. A
			/// reader may find any mix of them set, so it should check each Specified property
			/// before use.
			/// </summary>
			public bool BenYuanItemSpecified { get { return BenYuanItem != null; } }
			public bool PasswordSpecified { get { return Password != null; } }
			public bool JieYuanItemSpecified { get { return JieYuanItem != null; } }
		}
    
		/// <summary>
		/// A container with two lists: longs under tag 1 and deal records under tag 2. Either list
		/// can be empty on its own.
		/// </summary>
		[global::MessageAttribute((ushort)1223)]
		[global::ProtoBuf.ProtoContract()]
        
	public class SMDAuction
	{
		/// <summary>
		/// CaredItemGuids sends each long as its own unpacked varint, with one tag per element.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1)]
		public List<long> CaredItemGuids = new List<long>();
		/// <summary>
		/// Each SMDAuctionDealRecord in this list is written as its own length-prefixed message
		/// with the key byte 2×8+2 = 18.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2)]
		public List<SMDAuctionDealRecord> DealRecord = new List<SMDAuctionDealRecord>();
		}
    
		/// <summary>
		/// One auction deal record with an item guid and id, a begin time, a price, a state,
		/// counts, a message-type code and a buyer guid, all required. It appears in SMDAuction's
		/// list and optionally inside an offline message unit.
		/// </summary>
		[global::MessageAttribute((ushort)1224)]
		[global::ProtoBuf.ProtoContract()]
        
	public class SMDAuctionDealRecord
	{
			/// <summary>
			/// ItemGuid is a long under tag 1 and ItemId is an int under tag 2. The record keeps
			/// both, so a reader can match by either.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ItemGuid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long ItemGuid = default(long);
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int ItemId = default(int);
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"BeginTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long BeginTime = default(long);
			[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int Price = default(int);
			[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"State", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int State = default(int);
			/// <summary>
			/// Count under tag 6 and StartCount under tag 9 are separate ints. Nothing here keeps
			/// Count at or below StartCount.
			/// </summary>
			[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"Count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int Count = default(int);
			[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"DealSysMsgType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int DealSysMsgType = default(int);
			/// <summary>
			/// BuyerGuid is a long under tag 8. The record carries no seller field, unlike
			/// SMDAuctionItem.
			/// </summary>
			[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"BuyerGuid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long BuyerGuid = default(long);
			[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"StartCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int StartCount = default(int);

			public bool ItemGuidSpecified { get { return ItemGuid != null; } }
			public bool ItemIdSpecified { get { return ItemId != null; } }
			public bool BeginTimeSpecified { get { return BeginTime != null; } }
			public bool PriceSpecified { get { return Price != null; } }
			public bool StateSpecified { get { return State != null; } }
			public bool CountSpecified { get { return Count != null; } }
			public bool DealSysMsgTypeSpecified { get { return DealSysMsgType != null; } }
			public bool BuyerGuidSpecified { get { return BuyerGuid != null; } }
			public bool StartCountSpecified { get { return StartCount != null; } }
		}
    
		/// <summary>
		/// One record per item id, carrying a list of SMDTimeIntervalRecord entries. When decoding,
		/// a field with a tag this type does not declare, such as 2 or 3, is skipped.
		/// </summary>
		[global::MessageAttribute((ushort)1225)]
		[global::ProtoBuf.ProtoContract()]
        
	public class SMDAuctionItemRecord
	{
		/// <summary>
		/// The list uses tag 4 and the item id uses tag 1; tags 2 and 3 are not assigned in this
		/// type.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4)]
		public List<SMDTimeIntervalRecord> TimeIntervalRecord = new List<SMDTimeIntervalRecord>();
			/// <summary>
			/// ItemId is the only scalar field in this type. Its key byte is 1×8+0 = 8.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int ItemId = default(int);

			public bool ItemIdSpecified { get { return ItemId != null; } }
		}
    }
}
}

#pragma warning restore 1591
