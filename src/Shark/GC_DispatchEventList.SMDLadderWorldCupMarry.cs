/*
 * Declares protobuf-net message contracts, all nested inside GC_SearchFriend_Ret. Each class maps
 * its public fields to fixed field numbers through ProtoMember. Several classes hold lists or
 * single fields of the others, so serializing an outer object such as SMDWorldCupData,
 * SMDLingBaoData or SMDMarryInfo writes its whole tree in one pass. Beyond field declarations, the
 * only code is the Specified properties, which protobuf-net consults to decide whether a member is
 * written. Those returning true force the member out even at its default value, and those testing
 * for null let a missing string or sub-message be left off. Every repeated field starts as an
 * empty list, so a freshly constructed object never exposes a null collection. Most classes also
 * carry a distinct ushort through MessageAttribute, running from 1308 to 1338.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace Shark
{
    public partial class GC_DispatchEventList
    {




    #region OpCode define
    public partial class GC_SearchFriend_Ret
    {

    public partial class SMDShenShouItem
    {
    /// <summary>
    /// Always true, so protobuf-net writes Level on every serialization rather than dropping it
    /// when it holds zero.
    /// </summary>
    public bool LevelSpecified
    {
        get{return true;}
    }
    public bool ExpSpecified
    {
        get{return true;}
    }

    /// <summary>
    /// This is an unpacked repeated int, so protobuf-net writes one tag-6 entry per element. For
    /// example, the values 5, 10 and 300 cost 2 + 2 + 3 = 7 bytes: key 0x30 plus a one- or two-byte
    /// varint each. An empty list writes nothing and decodes back as an empty list.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6)]
    public System.Collections.Generic.List<int> AttrAndValue = new System.Collections.Generic.List<int>();
    

    }
    [MessageAttribute((ushort)1308)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDTianXingBaoGeRecord
    {

    /// <summary>
    /// IsRequired together with a Specified property that returns true means PlayerId is written
    /// even when it is 0; a zero id costs two bytes, key 0x08 then varint 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1,IsRequired = true)]
    public long PlayerId;

    /// <summary>
    /// PlayerName is skipped whenever it is null, because PlayerNameSpecified tests for null; an
    /// empty string is not null and is still written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2,IsRequired = true)]
    public string PlayerName;
    public bool PlayerIdSpecified
    {
        get{return true;}
    }
    public bool PlayerNameSpecified
    {
        get{return PlayerName != null;}
    }
    }
    [MessageAttribute((ushort)1309)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDLadderData
    {

    /// <summary>
    /// The scalar tags 1 to 5 and 7 to 8 are all forced out by their Specified properties, so a
    /// reader sees every counter even when all of them are zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1,IsRequired = true)]
    public int Score;

    [global::ProtoBuf.ProtoMember(2,IsRequired = true)]
    public int Honor;

    [global::ProtoBuf.ProtoMember(3,IsRequired = true)]
    public int HonorBonusFlag;

    [global::ProtoBuf.ProtoMember(4,IsRequired = true)]
    public int DateInfo;

    [global::ProtoBuf.ProtoMember(5,IsRequired = true)]
    public int WinCount;

    /// <summary>
    /// Repeated embedded message: each SMDLadderMissionUnit is written as its own length-delimited
    /// tag-6 entry in list order, and decoding appends entries in the order they arrive.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6)]
    public System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDLadderMissionUnit> LadderMission = new System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDLadderMissionUnit>();

    [global::ProtoBuf.ProtoMember(7,IsRequired = true)]
    public int CombatCount;

    [global::ProtoBuf.ProtoMember(8,IsRequired = true)]
    public int CombatWinCount;

    /// <summary>
    /// Nothing in this class stops two entries from sharing a SeasonId, so duplicates are carried
    /// exactly as they were added.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9)]
    public System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDMySeasonRankData> MySeasonRankData = new System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDMySeasonRankData>();
    public bool ScoreSpecified
    {
        get{return true;}
    }
    public bool HonorSpecified
    {
        get{return true;}
    }
    public bool HonorBonusFlagSpecified
    {
        get{return true;}
    }
    public bool DateInfoSpecified
    {
        get{return true;}
    }
    public bool WinCountSpecified
    {
        get{return true;}
    }
    public bool CombatCountSpecified
    {
        get{return true;}
    }
    public bool CombatWinCountSpecified
    {
        get{return true;}
    }
    }
    [MessageAttribute((ushort)1310)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDMySeasonRankData
    {

    /// <summary>
    /// SeasonId and Score are both forced onto the wire, so an entry whose score is 0 still
    /// round-trips as two explicit fields.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1,IsRequired = true)]
    public int SeasonId;

    [global::ProtoBuf.ProtoMember(2,IsRequired = true)]
    public int Score;
    public bool SeasonIdSpecified
    {
        get{return true;}
    }
    public bool ScoreSpecified
    {
        get{return true;}
    }
    }
    [MessageAttribute((ushort)1311)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDLadderMissionUnit
    {

    /// <summary>
    /// MissionType, CurProgress and MissionTarget are independent ints; no check here keeps
    /// CurProgress at or below MissionTarget.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1,IsRequired = true)]
    public int MissionType;

    [global::ProtoBuf.ProtoMember(2,IsRequired = true)]
    public int CurProgress;

    [global::ProtoBuf.ProtoMember(3,IsRequired = true)]
    public int MissionTarget;

    /// <summary>
    /// IsAward is a required bool whose Specified property returns true, so false is written
    /// explicitly as varint 0 rather than being omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4,IsRequired = true)]
    public bool IsAward;
    public bool MissionTypeSpecified
    {
        get{return true;}
    }
    public bool CurProgressSpecified
    {
        get{return true;}
    }
    public bool MissionTargetSpecified
    {
        get{return true;}
    }
    public bool IsAwardSpecified
    {
        get{return true;}
    }
    }
    [MessageAttribute((ushort)1312)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDUserLadderRecord
    {

    /// <summary>
    /// Because PlayerGuid is a long encoded as a plain varint rather than zigzag, a negative value
    /// takes ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1,IsRequired = true)]
    public long PlayerGuid;

    [global::ProtoBuf.ProtoMember(2,IsRequired = true)]
    public int AwardTableId;

    [global::ProtoBuf.ProtoMember(3,IsRequired = true)]
    public int Score;
    public bool PlayerGuidSpecified
    {
        get{return true;}
    }
    public bool AwardTableIdSpecified
    {
        get{return true;}
    }
    public bool ScoreSpecified
    {
        get{return true;}
    }
    }
    [MessageAttribute((ushort)1313)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDMonitorData
    {

    /// <summary>
    /// Time and Level take tags 2 and 3, while MonitorList holds tag 1. Only these numbers matter
    /// on the wire, so reordering declarations is harmless but renumbering breaks compatibility
    /// with already encoded data.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2,IsRequired = true)]
    public int Time;

    [global::ProtoBuf.ProtoMember(3,IsRequired = true)]
    public int Level;

    /// <summary>
    /// Although declared last, this member has tag 1. protobuf-net writes members by field number,
    /// so the SMDMonitorUnit entries precede Time and Level in the encoded bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1)]
    public System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDMonitorUnit> MonitorList = new System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDMonitorUnit>();
    public bool TimeSpecified
    {
        get{return true;}
    }
    public bool LevelSpecified
    {
        get{return true;}
    }
    }
    [MessageAttribute((ushort)1314)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDMonitorUnit
    {

    [global::ProtoBuf.ProtoMember(1,IsRequired = true)]
    public int Id;

    /// <summary>
    /// Value is a long while Id is an int, so Value can carry numbers above int.MaxValue
    /// (2147483647) that Id cannot.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2,IsRequired = true)]
    public long Value;
    public bool IdSpecified
    {
        get{return true;}
    }
    public bool ValueSpecified
    {
        get{return true;}
    }
    }
    [MessageAttribute((ushort)1315)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDJingXiXianGouUnit
    {

    [global::ProtoBuf.ProtoMember(1,IsRequired = true)]
    public int Id;

    /// <summary>
    /// DelTime is a long, unlike the int Time fields in SMDMonitorData and SMDUCGiftInfo; copying
    /// it into one of those needs a range check to avoid truncation.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2,IsRequired = true)]
    public long DelTime;
    public bool IdSpecified
    {
        get{return true;}
    }
    public bool DelTimeSpecified
    {
        get{return true;}
    }
    }
    [MessageAttribute((ushort)1316)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDWorldCupData
    {

    /// <summary>
    /// CurMatchData is marked required, yet CurMatchDataSpecified returns false when it is null, so
    /// a null sub-message is left out. When present, it is encoded as a length-delimited tag-1
    /// entry: key 0x0A, then its byte length, then its fields.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1,IsRequired = true)]
    public global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDWorldCupMatchData CurMatchData;
    public bool CurMatchDataSpecified
    {
        get{return CurMatchData != null;}
    }

    /// <summary>
    /// Tag 3 is declared between tags 1 and 2; field numbers, not source order, decide where
    /// RankList sits on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3)]
    public System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDWorldCupRankUnit> RankList = new System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDWorldCupRankUnit>();

    /// <summary>
    /// LastMatchData gets the same null handling as CurMatchData: a null value is left off, and a
    /// message lacking tag 2 decodes with this field still null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2,IsRequired = true)]
    public global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDWorldCupLastMatchData LastMatchData;
    public bool LastMatchDataSpecified
    {
        get{return LastMatchData != null;}
    }
    }
    [MessageAttribute((ushort)1317)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDTianDaoShengYuanRank
    {

    /// <summary>
    /// PlayerGuid and PlayerName are separate repeated fields, and nothing here keeps their counts
    /// equal. For example, 3 guids with 2 names leaves the third guid without a name, so code
    /// pairing them by index has to check both lengths.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1)]
    public System.Collections.Generic.List<long> PlayerGuid = new System.Collections.Generic.List<long>();

    [global::ProtoBuf.ProtoMember(2)]
    public System.Collections.Generic.List<string> PlayerName = new System.Collections.Generic.List<string>();
    }
    [MessageAttribute((ushort)1318)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDWorldCupMatchData
    {

    /// <summary>
    /// Team1WinList (tag 2), Team2WinList (tag 3) and DrawList (tag 4) share one element type, so
    /// the list an SMDWorldCupBetUnit sits in is the only thing that separates it from the others.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1,IsRequired = true)]
    public int MatchId;

    [global::ProtoBuf.ProtoMember(2)]
    public System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDWorldCupBetUnit> Team1WinList = new System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDWorldCupBetUnit>();

    [global::ProtoBuf.ProtoMember(3)]
    public System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDWorldCupBetUnit> Team2WinList = new System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDWorldCupBetUnit>();

    [global::ProtoBuf.ProtoMember(4)]
    public System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDWorldCupBetUnit> DrawList = new System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDWorldCupBetUnit>();
    public bool MatchIdSpecified
    {
        get{return true;}
    }
    }
    [MessageAttribute((ushort)1319)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDWorldCupLastMatchData
    {

    /// <summary>
    /// ResultData holds SMDWorldCupBetLastUnit, which has the same two fields and tags as
    /// SMDWorldCupBetUnit. It is a separate type, though, so the two are not interchangeable in
    /// code even though their encoded layout matches.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1,IsRequired = true)]
    public int MatchId;

    [global::ProtoBuf.ProtoMember(2)]
    public System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDWorldCupBetLastUnit> ResultData = new System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDWorldCupBetLastUnit>();
    public bool MatchIdSpecified
    {
        get{return true;}
    }
    }
    [MessageAttribute((ushort)1320)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDWorldCupBetUnit
    {

    /// <summary>
    /// CharGuid and WorldCupPoint are both forced onto the wire, so an entry with 0 points still
    /// appears with both fields explicit.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1,IsRequired = true)]
    public long CharGuid;

    [global::ProtoBuf.ProtoMember(2,IsRequired = true)]
    public int WorldCupPoint;
    public bool CharGuidSpecified
    {
        get{return true;}
    }
    public bool WorldCupPointSpecified
    {
        get{return true;}
    }
    }
    [MessageAttribute((ushort)1321)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDWorldCupBetLastUnit
    {

    [global::ProtoBuf.ProtoMember(1,IsRequired = true)]
    public long CharGuid;

    [global::ProtoBuf.ProtoMember(2,IsRequired = true)]
    public int WorldCupPoint;
    public bool CharGuidSpecified
    {
        get{return true;}
    }
    public bool WorldCupPointSpecified
    {
        get{return true;}
    }
    }
    [MessageAttribute((ushort)1322)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDWorldCupRankUnit
    {

    /// <summary>
    /// CharName is the only member here that may be left out: CharNameSpecified skips it when null,
    /// while CharGuid and WorldCupPoint are always written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1,IsRequired = true)]
    public long CharGuid;

    [global::ProtoBuf.ProtoMember(2,IsRequired = true)]
    public string CharName;

    [global::ProtoBuf.ProtoMember(3,IsRequired = true)]
    public int WorldCupPoint;
    public bool CharGuidSpecified
    {
        get{return true;}
    }
    public bool CharNameSpecified
    {
        get{return CharName != null;}
    }
    public bool WorldCupPointSpecified
    {
        get{return true;}
    }
    }
    [MessageAttribute((ushort)1323)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDWorldCupUserData
    {

    /// <summary>
    /// The scalar tags 1, 3 and 5 are interleaved with the CurMatch sub-message at tag 2 and
    /// ShopList at tag 4; tags 1 to 5 are each used exactly once.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1,IsRequired = true)]
    public int WorldCupPoint;

    /// <summary>
    /// CurMatch is dropped from the output when null via CurMatchSpecified; a message without tag 2
    /// decodes with CurMatch null, so readers check it before use.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2,IsRequired = true)]
    public global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDWorldCupBetUserUnit CurMatch;
    public bool CurMatchSpecified
    {
        get{return CurMatch != null;}
    }

    /// <summary>
    /// Each SMDWorldCupShopUnit pairs a ShopId with a BuyCount; nothing here merges entries, so the
    /// same ShopId can appear more than once.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4)]
    public System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDWorldCupShopUnit> ShopList = new System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDWorldCupShopUnit>();

    [global::ProtoBuf.ProtoMember(3,IsRequired = true)]
    public int CheckTime;

    [global::ProtoBuf.ProtoMember(5,IsRequired = true)]
    public int GetWorldCupPoint;
    public bool WorldCupPointSpecified
    {
        get{return true;}
    }
    public bool CheckTimeSpecified
    {
        get{return true;}
    }
    public bool GetWorldCupPointSpecified
    {
        get{return true;}
    }
    }
    [MessageAttribute((ushort)1324)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDWorldCupBetUserUnit
    {

    /// <summary>
    /// MatchId comes with three point totals stored side by side rather than in a list. All four
    /// are always written, even when only one total is non-zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1,IsRequired = true)]
    public int MatchId;

    [global::ProtoBuf.ProtoMember(2,IsRequired = true)]
    public int Team1WinWorldCupPoint;

    [global::ProtoBuf.ProtoMember(3,IsRequired = true)]
    public int Team2WinWorldCupPoint;

    [global::ProtoBuf.ProtoMember(4,IsRequired = true)]
    public int DrawWinWorldCupPoint;
    public bool MatchIdSpecified
    {
        get{return true;}
    }
    public bool Team1WinWorldCupPointSpecified
    {
        get{return true;}
    }
    public bool Team2WinWorldCupPointSpecified
    {
        get{return true;}
    }
    public bool DrawWinWorldCupPointSpecified
    {
        get{return true;}
    }
    }
    [MessageAttribute((ushort)1325)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDWorldCupShopUnit
    {

    [global::ProtoBuf.ProtoMember(1,IsRequired = true)]
    public int ShopId;

    [global::ProtoBuf.ProtoMember(2,IsRequired = true)]
    public int BuyCount;
    public bool ShopIdSpecified
    {
        get{return true;}
    }
    public bool BuyCountSpecified
    {
        get{return true;}
    }
    }
    [MessageAttribute((ushort)1326)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDEquipFuLingData
    {

    /// <summary>
    /// UnitList entries are SMDEquipFuLingUnit values; two entries with the same Component are not
    /// rejected by this class.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1)]
    public System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipFuLingUnit> UnitList = new System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipFuLingUnit>();

    [global::ProtoBuf.ProtoMember(2,IsRequired = true)]
    public int HuLingGongLevel;

    [global::ProtoBuf.ProtoMember(3,IsRequired = true)]
    public int HuLingYuLevel;

    /// <summary>
    /// The two point counters at tags 4 and 5 are longs, while the two levels at tags 2 and 3 are
    /// ints.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4,IsRequired = true)]
    public long LingGongPoint;

    [global::ProtoBuf.ProtoMember(5,IsRequired = true)]
    public long LingYuPoint;
    public bool HuLingGongLevelSpecified
    {
        get{return true;}
    }
    public bool HuLingYuLevelSpecified
    {
        get{return true;}
    }
    public bool LingGongPointSpecified
    {
        get{return true;}
    }
    public bool LingYuPointSpecified
    {
        get{return true;}
    }
    }
    [MessageAttribute((ushort)1327)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDEquipFuLingUnit
    {

    [global::ProtoBuf.ProtoMember(1,IsRequired = true)]
    public int Component;

    [global::ProtoBuf.ProtoMember(2,IsRequired = true)]
    public int Level;
    public bool ComponentSpecified
    {
        get{return true;}
    }
    public bool LevelSpecified
    {
        get{return true;}
    }
    }
    [MessageAttribute((ushort)1328)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDBenYuanItemUnit
    {

    /// <summary>
    /// Id, StarCount, Level and Exp are ints and Guid is a long; every scalar in this class is
    /// forced onto the wire by its Specified property.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1,IsRequired = true)]
    public int Id;

    [global::ProtoBuf.ProtoMember(2,IsRequired = true)]
    public long Guid;

    [global::ProtoBuf.ProtoMember(3,IsRequired = true)]
    public int StarCount;

    [global::ProtoBuf.ProtoMember(4,IsRequired = true)]
    public int Level;

    [global::ProtoBuf.ProtoMember(5,IsRequired = true)]
    public int Exp;

    /// <summary>
    /// IsBind has tag 7 but is declared before AttrAndValue at tag 6, so on the wire the
    /// AttrAndValue entries come first.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7,IsRequired = true)]
    public bool IsBind;

    /// <summary>
    /// Like the list in SMDShenShouItem, this is an unpacked repeated int: the class stores a flat
    /// sequence of ints and imposes no structure on it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6)]
    public System.Collections.Generic.List<int> AttrAndValue = new System.Collections.Generic.List<int>();
    public bool IdSpecified
    {
        get{return true;}
    }
    public bool GuidSpecified
    {
        get{return true;}
    }
    public bool StarCountSpecified
    {
        get{return true;}
    }
    public bool LevelSpecified
    {
        get{return true;}
    }
    public bool ExpSpecified
    {
        get{return true;}
    }
    public bool IsBindSpecified
    {
        get{return true;}
    }
    }
    [MessageAttribute((ushort)1329)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDBenYuanData
    {

    /// <summary>
    /// The same SMDBenYuanItemUnit type fills both BagList and EquipList; which list holds an entry
    /// is the only distinction the encoded data keeps between them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1)]
    public System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit> BagList = new System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit>();

    [global::ProtoBuf.ProtoMember(2)]
    public System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit> EquipList = new System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit>();
    }
    [MessageAttribute((ushort)1330)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDUCGiftInfo
    {

    /// <summary>
    /// GiftId has tag 2 and Time has tag 1, so Time precedes the gift ids in the encoded bytes
    /// despite the declaration order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2)]
    public System.Collections.Generic.List<int> GiftId = new System.Collections.Generic.List<int>();

    [global::ProtoBuf.ProtoMember(1,IsRequired = true)]
    public int Time;
    public bool TimeSpecified
    {
        get{return true;}
    }
    }
    [MessageAttribute((ushort)1331)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDLingBaoData
    {

    /// <summary>
    /// The four int counters at tags 2 to 5 are all written even when 0, and LingBaoList takes tag
    /// 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2,IsRequired = true)]
    public int LingBaoPointPurple;

    [global::ProtoBuf.ProtoMember(3,IsRequired = true)]
    public int LingBaoPointOrange;

    [global::ProtoBuf.ProtoMember(4,IsRequired = true)]
    public int LingBaoPointRed;

    [global::ProtoBuf.ProtoMember(5,IsRequired = true)]
    public int LingBaoPointGold;

    [global::ProtoBuf.ProtoMember(1)]
    public System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDLingBaoUnit> LingBaoList = new System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDLingBaoUnit>();
    public bool LingBaoPointPurpleSpecified
    {
        get{return true;}
    }
    public bool LingBaoPointOrangeSpecified
    {
        get{return true;}
    }
    public bool LingBaoPointRedSpecified
    {
        get{return true;}
    }
    public bool LingBaoPointGoldSpecified
    {
        get{return true;}
    }
    }
    [MessageAttribute((ushort)1332)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDLingBaoUnit
    {

    [global::ProtoBuf.ProtoMember(1,IsRequired = true)]
    public int Id;

    [global::ProtoBuf.ProtoMember(2,IsRequired = true)]
    public int Level;

    /// <summary>
    /// Each SMDLingBaoUnit carries its own AttrList, so an SMDLingBaoData is a two-level tree:
    /// LingBaoList entries, each with zero or more SMDLingBaoAttrUnit values.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3)]
    public System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDLingBaoAttrUnit> AttrList = new System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDLingBaoAttrUnit>();
    public bool IdSpecified
    {
        get{return true;}
    }
    public bool LevelSpecified
    {
        get{return true;}
    }
    }
    [MessageAttribute((ushort)1333)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDLingBaoAttrUnit
    {

    [global::ProtoBuf.ProtoMember(1,IsRequired = true)]
    public int AttrId;

    /// <summary>
    /// Rate is a plain int; this class applies no scale or range to it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2,IsRequired = true)]
    public int Rate;
    public bool AttrIdSpecified
    {
        get{return true;}
    }
    public bool RateSpecified
    {
        get{return true;}
    }
    }
    [MessageAttribute((ushort)1334)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDMarryInfo
    {

    /// <summary>
    /// BinKeList and ApplyList share SMDMarryPlayerInfo as their element type, as do the single
    /// fields XinRen_1 and XinRen_2.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1)]
    public System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDMarryPlayerInfo> BinKeList = new System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDMarryPlayerInfo>();

    [global::ProtoBuf.ProtoMember(2)]
    public System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDMarryPlayerInfo> ApplyList = new System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDMarryPlayerInfo>();

    /// <summary>
    /// XinRen_1 and XinRen_2 are marked required but are left off when null through their Specified
    /// properties; a message missing tag 3 or 4 decodes with that field null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3,IsRequired = true)]
    public global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDMarryPlayerInfo XinRen_1;
    public bool XinRen_1Specified
    {
        get{return XinRen_1 != null;}
    }

    [global::ProtoBuf.ProtoMember(4,IsRequired = true)]
    public global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDMarryPlayerInfo XinRen_2;
    public bool XinRen_2Specified
    {
        get{return XinRen_2 != null;}
    }

    [global::ProtoBuf.ProtoMember(5,IsRequired = true)]
    public int Stage;

    [global::ProtoBuf.ProtoMember(6,IsRequired = true)]
    public int MaxNum;

    /// <summary>
    /// Unlike the other scalars here, UpdateTime is declared with IsRequired = false, while its
    /// Specified property still returns true.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7,IsRequired = false)]
    public int UpdateTime;
    public bool StageSpecified
    {
        get{return true;}
    }
    public bool MaxNumSpecified
    {
        get{return true;}
    }
    public bool UpdateTimeSpecified
    {
        get{return true;}
    }
    }
    [MessageAttribute((ushort)1335)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDMarryPlayerInfo
    {

    [global::ProtoBuf.ProtoMember(1,IsRequired = true)]
    public long Guid;

    /// <summary>
    /// Name is the only member of this class that may be absent; it is skipped when null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2,IsRequired = true)]
    public string Name;

    [global::ProtoBuf.ProtoMember(3,IsRequired = true)]
    public int MenPai;
    public bool GuidSpecified
    {
        get{return true;}
    }
    public bool NameSpecified
    {
        get{return Name != null;}
    }
    public bool MenPaiSpecified
    {
        get{return true;}
    }
    }
    [MessageAttribute((ushort)1336)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDMarryCDInfo
    {

    [global::ProtoBuf.ProtoMember(1,IsRequired = true)]
    public long Guid;

    /// <summary>
    /// Guid and Time are both longs here, so Time can hold values beyond the int range of the Time
    /// fields elsewhere in this file.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2,IsRequired = true)]
    public long Time;
    public bool GuidSpecified
    {
        get{return true;}
    }
    public bool TimeSpecified
    {
        get{return true;}
    }
    }
    [MessageAttribute((ushort)1337)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDJieYuanItemUnit
    {

    [global::ProtoBuf.ProtoMember(1,IsRequired = true)]
    public int Id;

    [global::ProtoBuf.ProtoMember(2,IsRequired = true)]
    public long Guid;

    /// <summary>
    /// IsNew is written explicitly even when false, because its Specified property always returns
    /// true.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3,IsRequired = true)]
    public bool IsNew;
    public bool IdSpecified
    {
        get{return true;}
    }
    public bool GuidSpecified
    {
        get{return true;}
    }
    public bool IsNewSpecified
    {
        get{return true;}
    }
    }
    [MessageAttribute((ushort)1338)]
    [global::ProtoBuf.ProtoContract()]
    public partial class SMDJieYuanData
    {

    /// <summary>
    /// JieYuanPoint is the only member and is always written; a value of 0 encodes as key 0x18 then
    /// varint 0, two bytes in total.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3,IsRequired = true)]
    public int JieYuanPoint;
    public bool JieYuanPointSpecified
    {
        get{return true;}
    }
    }
    }
    #endregion
    }
}
