#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Shark
{

    public partial class GC_DispatchEventList
    {

        public partial class GC_SearchFriend_Ret
        {
            public partial class GC_ServerConfig
            {
                /// <summary>
                /// Every property in this part of GC_ServerConfig returns true unconditionally, so
                /// protobuf-net treats the member named by the prefix as present and writes it
                /// whatever its value. None has a setter, so reading a message cannot record which
                /// of these members actually arrived.
                /// </summary>
                public bool FesGroupPointStartTimeSpecified { get { return true; } }

                public bool FesGroupPointEndTimeSpecified { get { return true; } }

                public bool FesGroupPointABIdSpecified { get { return true; } }

                public bool FesGroupPointIndexSpecified { get { return true; } }

                public bool FesGroupPointTAIdSpecified { get { return true; } }

                public bool SnowCarnivalStartTimeSpecified { get { return true; } }

                public bool SnowCarnivalEndTimeSpecified { get { return true; } }

                public bool SnowCarnivalTAIdSpecified { get { return true; } }

                public bool FesInvestStartTimeSpecified { get { return true; } }

                public bool FesInvestEndTimeSpecified { get { return true; } }

                public bool SpringFestivalRedPacketSTSpecified { get { return true; } }

                public bool SpringFestivalRedPacketETSpecified { get { return true; } }

                public bool SpringFestivalShopStartTimeSpecified { get { return true; } }

                public bool SpringFestivalShopEndTimeSpecified { get { return true; } }

                public bool SpringFestivalShopABIdSpecified { get { return true; } }

                public bool KaiMenLiShiStartTimeSpecified { get { return true; } }

                public bool KaiMenLiShiEndTimeSpecified { get { return true; } }

                public bool LuckyRollStartTimeSpecified { get { return true; } }

                public bool SetLuckyRollEndTimeSpecified { get { return true; } }

                public bool LuckyRollABIdSpecified { get { return true; } }
            }

            /// <summary>
            /// One element of GC_GetSameSceneUserInfo.UserList under id 600. All six members are
            /// required, so each is written even when it holds zero, and a reader matches them by
            /// field number, not by name or declaration order.
            /// </summary>
            [global::MessageAttribute((ushort)600)]
            [global::ProtoBuf.ProtoContract()]
            public class SameSceneUserInfo
            {
                /// <summary>
                /// Guid is a long in varint form. A small non-negative value takes few bytes, but
                /// any negative value costs ten, because TwosComplement sign-extends it to 64 bits
                /// before encoding.
                /// </summary>
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public long Guid;

                /// <summary>
                /// Name goes out as a length-prefixed UTF-8 string. Its presence follows
                /// NameSpecified below, which reports false for null, so protobuf-net leaves the
                /// member out in that case.
                /// </summary>
                [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Name")]
                public string Name;

                [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"Realm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int Realm;

                /// <summary>
                /// Level and the other int members are varints: any value from 0 to 127 fits in one
                /// byte, while 300 needs two bytes, 172 then 2. The first byte carries the low
                /// seven bits, 44, plus the continuation bit 128; the second carries 300 shifted
                /// right by seven.
                /// </summary>
                [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int Level;

                [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"MenPai", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int MenPai;

                [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"Occupation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int Occupation;

                /// <summary>
                /// GuidSpecified and the other numeric flags here ignore the value, so a zero
                /// Realm, Level or Occupation is still reported as present.
                /// </summary>
                public bool GuidSpecified { get { return true; } }

                /// <summary>
                /// This is the only flag in the class that depends on the value: it reports false
                /// just for a null Name.
                /// </summary>
                public bool NameSpecified { get { return Name != null; } }

                public bool RealmSpecified { get { return true; } }

                public bool LevelSpecified { get { return true; } }

                public bool MenPaiSpecified { get { return true; } }

                public bool OccupationSpecified { get { return true; } }
            }

            /// <summary>
            /// One element of GC_GetFestivalShopItemInfo.ItemList under id 601. Fields 1 to 6 are
            /// required; field 7 is marked optional, yet its flag still returns true.
            /// </summary>
            [global::MessageAttribute((ushort)601)]
            [global::ProtoBuf.ProtoContract()]
            public class FestivalShopItemInfo
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int ItemId;

                [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"CanBuyNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int CanBuyNum;

                [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"ConsumItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int ConsumItemId;

                [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"ConsumNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int ConsumNum;

                [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"ShopId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int ShopId;

                [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"ItemIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int ItemIndex;

                /// <summary>
                /// ConsumMoney is marked not required, but ConsumMoneySpecified returns true for
                /// every value. The presence flag therefore never asks for this member to be left
                /// out.
                /// </summary>
                [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"ConsumMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int ConsumMoney;

                public bool ItemIdSpecified { get { return true; } }

                public bool CanBuyNumSpecified { get { return true; } }

                public bool ConsumItemIdSpecified { get { return true; } }

                public bool ConsumNumSpecified { get { return true; } }

                public bool ShopIdSpecified { get { return true; } }

                public bool ItemIndexSpecified { get { return true; } }

                public bool ConsumMoneySpecified { get { return true; } }
            }

            /// <summary>
            /// Reply under id 602 with one optional int and three repeated sections. Any of the
            /// three lists may arrive empty.
            /// </summary>
            [global::MessageAttribute((ushort)602)]
            [global::ProtoBuf.ProtoContract()]
            public class GC_GetFestivalShopItemInfo
            {
                /// <summary>
                /// The list starts as an empty instance, so callers can add to it or enumerate it
                /// without a null check. An empty list writes nothing; when protobuf-net builds the
                /// object through its constructor, the reader still sees an empty list rather than
                /// null. Elements are written one field-1 entry each, since IsPacked is not set.
                /// </summary>
                [global::ProtoBuf.ProtoMember(1, Name = @"ItemList")]
                public global::System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.FestivalShopItemInfo> ItemList = new global::System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.FestivalShopItemInfo>();

                /// <summary>
                /// ShopType has no list-style presence; ShopTypeSpecified below always returns
                /// true.
                /// </summary>
                [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"ShopType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int ShopType;

                /// <summary>
                /// LowRollList and HighRollList share the LuckyRollItem element type and differ
                /// only by field numbers 3 and 4. Swapping the numbers would swap the two lists on
                /// the wire.
                /// </summary>
                [global::ProtoBuf.ProtoMember(3, Name = @"LowRollList")]
                public global::System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.LuckyRollItem> LowRollList = new global::System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.LuckyRollItem>();

                [global::ProtoBuf.ProtoMember(4, Name = @"HighRollList")]
                public global::System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.LuckyRollItem> HighRollList = new global::System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.LuckyRollItem>();

                public bool ShopTypeSpecified { get { return true; } }
            }

            /// <summary>
            /// Element type of both roll lists under id 603. It holds three required ints, each
            /// flagged present at every value.
            /// </summary>
            [global::MessageAttribute((ushort)603)]
            [global::ProtoBuf.ProtoContract()]
            public class LuckyRollItem
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"IndexId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int IndexId;

                [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int ItemId;

                [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"RollId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int RollId;

                public bool IndexIdSpecified { get { return true; } }

                public bool ItemIdSpecified { get { return true; } }

                public bool RollIdSpecified { get { return true; } }
            }

            /// <summary>
            /// Has no members, so it serializes to zero bytes and the id 604 alone carries the
            /// message. The adjacent id 605 is GC_GetSameSceneUserInfo, which holds the user list.
            /// </summary>
            [global::MessageAttribute((ushort)604)]
            [global::ProtoBuf.ProtoContract()]
            public class CG_RequestSameSceneUserInfo
            {
            }

            [global::MessageAttribute((ushort)605)]
            [global::ProtoBuf.ProtoContract()]
            public class GC_GetSameSceneUserInfo
            {
                /// <summary>
                /// Holds zero or more SameSceneUserInfo entries. Each is written as its own field-1
                /// entry in list order, and a reader appends them in that same order.
                /// </summary>
                [global::ProtoBuf.ProtoMember(1, Name = @"UserList")]
                public global::System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SameSceneUserInfo> UserList = new global::System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SameSceneUserInfo>();
            }

            /// <summary>
            /// Has the same two members, numbers and formats as GC_UseFlyShoe_Ret on 607, so both
            /// give identical bytes for identical values. Only the message id tells them apart.
            /// </summary>
            [global::MessageAttribute((ushort)606)]
            [global::ProtoBuf.ProtoContract()]
            public class CG_UseFlyShoe_Ask
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int Type;

                /// <summary>
                /// BindId is optional by attribute, but BindIdSpecified always reports it present.
                /// </summary>
                [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"BindId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int BindId;

                public bool TypeSpecified { get { return true; } }

                public bool BindIdSpecified { get { return true; } }
            }

            [global::MessageAttribute((ushort)607)]
            [global::ProtoBuf.ProtoContract()]
            public class GC_UseFlyShoe_Ret
            {
                /// <summary>
                /// Type and BindId mirror the request's field numbers 1 and 2.
                /// </summary>
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int Type;

                [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"BindId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int BindId;

                public bool TypeSpecified { get { return true; } }

                public bool BindIdSpecified { get { return true; } }
            }

            /// <summary>
            /// Empty body; id 608 is the whole message. GC_MemberUrgeTeamLeader on 609 carries a
            /// member Guid.
            /// </summary>
            [global::MessageAttribute((ushort)608)]
            [global::ProtoBuf.ProtoContract()]
            public class CG_UrgeTeamLeader
            {
            }

            [global::MessageAttribute((ushort)609)]
            [global::ProtoBuf.ProtoContract()]
            public class GC_MemberUrgeTeamLeader
            {
                /// <summary>
                /// A long varint: negative values take ten bytes, and small positive ones take few.
                /// </summary>
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"MemberGuid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public long MemberGuid;

                public bool MemberGuidSpecified { get { return true; } }
            }

            /// <summary>
            /// Holds a single required bool. As a varint it takes one byte, 1 for true or 0 for
            /// false, after the one-byte tag for field 1, so the whole message is two bytes.
            /// </summary>
            [global::MessageAttribute((ushort)610)]
            [global::ProtoBuf.ProtoContract()]
            public class CG_ReturnGoToCopyScene
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public bool Result;

                public bool ResultSpecified { get { return true; } }
            }

            [global::MessageAttribute((ushort)611)]
            [global::ProtoBuf.ProtoContract()]
            public class CG_RequestGoToCopyScene
            {
                /// <summary>
                /// CopySceneId is required and Accept is optional. Both flags below return true, so
                /// the presence pattern never drops either one.
                /// </summary>
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"CopySceneId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int CopySceneId;

                [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Accept", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public bool Accept;

                public bool CopySceneIdSpecified { get { return true; } }

                public bool AcceptSpecified { get { return true; } }
            }

            /// <summary>
            /// Question activity snapshot under id 612, made of ten required scalars plus the
            /// repeated AnswerNum. Its field numbers belong to this class alone, so GainExp at 6
            /// here does not clash with GainExp at 1 in GC_ActivityQuestionEnd.
            /// </summary>
            [global::MessageAttribute((ushort)612)]
            [global::ProtoBuf.ProtoContract()]
            public class GC_SynActivityQuestionData
            {
                /// <summary>
                /// The time members are long varints. Nothing in this code fixes a unit or epoch
                /// for them, so sender and reader must agree on it between themselves.
                /// </summary>
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"LastQuestionChangeTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public long LastQuestionChangeTime;

                [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"QuestionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int QuestionId;

                [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"QuestionNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int QuestionNum;

                [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"QuestionStage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int QuestionStage;

                [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"LastBackwordTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public long LastBackwordTime;

                [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"GainExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public long GainExp;

                [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"GainMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public long GainMoney;

                /// <summary>
                /// IsSynAll carries no DataFormat, but protobuf-net writes a bool as a varint
                /// either way, just as with the TwosComplement bools elsewhere.
                /// </summary>
                [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"IsSynAll")]
                public bool IsSynAll;

                [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"CorrectAnswerNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int CorrectAnswerNum;

                /// <summary>
                /// AnswerNum is repeated and not packed, so each int gets its own tag. Field 10
                /// with the varint wire type gives the tag byte 80 (10 × 8 + 0), so the list [3, 5]
                /// takes four bytes: 80 3 80 5. An empty list writes nothing and has no Specified
                /// flag.
                /// </summary>
                [global::ProtoBuf.ProtoMember(10, Name = @"AnswerNum")]
                public global::System.Collections.Generic.List<int> AnswerNum = new global::System.Collections.Generic.List<int>();

                /// <summary>
                /// GainScore is an int here but a long in GC_ActivityQuestionEnd. The varint bytes
                /// are the same for values both types can hold, but each class reads them into its
                /// own type.
                /// </summary>
                [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"GainScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int GainScore;

                public bool LastQuestionChangeTimeSpecified { get { return true; } }

                public bool QuestionIdSpecified { get { return true; } }

                public bool QuestionNumSpecified { get { return true; } }

                public bool QuestionStageSpecified { get { return true; } }

                public bool LastBackwordTimeSpecified { get { return true; } }

                public bool GainExpSpecified { get { return true; } }

                public bool GainMoneySpecified { get { return true; } }

                public bool IsSynAllSpecified { get { return true; } }

                public bool CorrectAnswerNumSpecified { get { return true; } }

                public bool GainScoreSpecified { get { return true; } }
            }

            /// <summary>
            /// Carries one required int under id 613, always flagged present.
            /// </summary>
            [global::MessageAttribute((ushort)613)]
            [global::ProtoBuf.ProtoContract()]
            public class GC_ShowQuestionUI
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"UIID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int UIID;

                public bool UIIDSpecified { get { return true; } }
            }

            /// <summary>
            /// Empty request under id 614; the id is the whole content.
            /// </summary>
            [global::MessageAttribute((ushort)614)]
            [global::ProtoBuf.ProtoContract()]
            public class CG_SynQuestionData_Ask
            {
            }

            /// <summary>
            /// Shares AnswerId as field 1 with CG_AnswerQuestion_Ask on 616 and adds the required
            /// bool IsSuc as field 2.
            /// </summary>
            [global::MessageAttribute((ushort)615)]
            [global::ProtoBuf.ProtoContract()]
            public class GC_AnswerQuestion_Ret
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"AnswerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int AnswerId;

                [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"IsSuc")]
                public bool IsSuc;

                public bool AnswerIdSpecified { get { return true; } }

                public bool IsSucSpecified { get { return true; } }
            }

            [global::MessageAttribute((ushort)616)]
            [global::ProtoBuf.ProtoContract()]
            public class CG_AnswerQuestion_Ask
            {
                /// <summary>
                /// AnswerId is required and always flagged present, even when it holds zero.
                /// </summary>
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"AnswerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int AnswerId;

                public bool AnswerIdSpecified { get { return true; } }
            }

            /// <summary>
            /// Ending summary under id 617 with four required members.
            /// </summary>
            [global::MessageAttribute((ushort)617)]
            [global::ProtoBuf.ProtoContract()]
            public class GC_ActivityQuestionEnd
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"GainExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public long GainExp;

                /// <summary>
                /// RankPer uses FixedSize, so after its tag it always takes four little-endian
                /// bytes, whatever the value, unlike the varint members around it.
                /// </summary>
                [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"RankPer", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
                public float RankPer;

                [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"GainMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public long GainMoney;

                /// <summary>
                /// GainScore is a long here, where the snapshot message uses int.
                /// </summary>
                [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"GainScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public long GainScore;

                public bool GainExpSpecified { get { return true; } }

                public bool RankPerSpecified { get { return true; } }

                public bool GainMoneySpecified { get { return true; } }

                public bool GainScoreSpecified { get { return true; } }
            }

            /// <summary>
            /// Pairs an AnswerId with an AnswerUser string. AnswerUserSpecified returns false only
            /// for null, so a null name is left out while AnswerId is always flagged present.
            /// </summary>
            [global::MessageAttribute((ushort)618)]
            [global::ProtoBuf.ProtoContract()]
            public class GC_SynAnswerInfoToAlluser
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"AnswerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int AnswerId;

                [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"AnswerUser")]
                public string AnswerUser;

                public bool AnswerIdSpecified { get { return true; } }

                public bool AnswerUserSpecified { get { return AnswerUser != null; } }
            }

            /// <summary>
            /// Only OptType is required; FingerCount, RewardType and IsWin are optional by
            /// attribute. All four flags still return true, so each member is flagged present
            /// whatever OptType holds.
            /// </summary>
            [global::MessageAttribute((ushort)619)]
            [global::ProtoBuf.ProtoContract()]
            public class CG_MemoryChallenge_Ask
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"OptType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int OptType;

                [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"FingerCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int FingerCount;

                [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"RewardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int RewardType;

                [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"IsWin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public bool IsWin;

                public bool OptTypeSpecified { get { return true; } }

                public bool FingerCountSpecified { get { return true; } }

                public bool RewardTypeSpecified { get { return true; } }

                public bool IsWinSpecified { get { return true; } }
            }

            /// <summary>
            /// Money and Exp are optional long varints, each flagged present at every value; a
            /// negative value would take ten bytes.
            /// </summary>
            [global::MessageAttribute((ushort)620)]
            [global::ProtoBuf.ProtoContract()]
            public class GC_MemoryChallenge_Ret
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"OptType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int OptType;

                [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public long Money;

                [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"Exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public long Exp;

                public bool OptTypeSpecified { get { return true; } }

                public bool MoneySpecified { get { return true; } }

                public bool ExpSpecified { get { return true; } }
            }

            /// <summary>
            /// Empty request under id 621; the id is the whole message.
            /// </summary>
            [global::MessageAttribute((ushort)621)]
            [global::ProtoBuf.ProtoContract()]
            public class CG_YingYanLevelStart_Ask
            {
            }

            /// <summary>
            /// Empty reply under id 622, and like the request it serializes to zero bytes.
            /// </summary>
            [global::MessageAttribute((ushort)622)]
            [global::ProtoBuf.ProtoContract()]
            public class GC_YingYanLevelStart_Ret
            {
            }

            /// <summary>
            /// Holds a required bool and a required int FindCount as fields 1 and 2.
            /// </summary>
            [global::MessageAttribute((ushort)623)]
            [global::ProtoBuf.ProtoContract()]
            public class CG_YingYanLevelEnd_Ask
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public bool Ret;

                [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"FindCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int FindCount;

                public bool RetSpecified { get { return true; } }

                public bool FindCountSpecified { get { return true; } }
            }

            /// <summary>
            /// Three required members: two long varints and an int Count.
            /// </summary>
            [global::MessageAttribute((ushort)624)]
            [global::ProtoBuf.ProtoContract()]
            public class GC_YingYanLevelEnd_Ret
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public long Money;

                [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public long Exp;

                [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"Count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int Count;

                public bool MoneySpecified { get { return true; } }

                public bool ExpSpecified { get { return true; } }

                public bool CountSpecified { get { return true; } }
            }

            /// <summary>
            /// A single required int Type as field 1.
            /// </summary>
            [global::MessageAttribute((ushort)625)]
            [global::ProtoBuf.ProtoContract()]
            public class CG_YingYanPickPig_Ask
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int Type;

                public bool TypeSpecified { get { return true; } }
            }

            /// <summary>
            /// RewardType is field 1, and Value and Value2 are long varints at fields 2 and 3, all
            /// required.
            /// </summary>
            [global::MessageAttribute((ushort)626)]
            [global::ProtoBuf.ProtoContract()]
            public class GC_YingYanPickPig_Ret
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"RewardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int RewardType;

                [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public long Value;

                [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"Value2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public long Value2;

                public bool RewardTypeSpecified { get { return true; } }

                public bool ValueSpecified { get { return true; } }

                public bool Value2Specified { get { return true; } }
            }

            /// <summary>
            /// Same shape as GC_YingYanGetReward_Ret on 628: one int Type at field 1.
            /// </summary>
            [global::MessageAttribute((ushort)627)]
            [global::ProtoBuf.ProtoContract()]
            public class CG_YingYanGetReward_Ask
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int Type;

                public bool TypeSpecified { get { return true; } }
            }

            [global::MessageAttribute((ushort)628)]
            [global::ProtoBuf.ProtoContract()]
            public class GC_YingYanGetReward_Ret
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int Type;

                public bool TypeSpecified { get { return true; } }
            }

            /// <summary>
            /// CopySceneId is the only required field. Level, Type and MoneyAdd are optional by
            /// attribute, yet each is always flagged present.
            /// </summary>
            [global::MessageAttribute((ushort)629)]
            [global::ProtoBuf.ProtoContract()]
            public class CG_MopUpCopyScene_Ask
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"CopySceneId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int CopySceneId;

                [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int Level;

                [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int Type;

                [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"MoneyAdd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int MoneyAdd;

                public bool CopySceneIdSpecified { get { return true; } }

                public bool LevelSpecified { get { return true; } }

                public bool TypeSpecified { get { return true; } }

                public bool MoneyAddSpecified { get { return true; } }
            }

            /// <summary>
            /// Reply under id 630. Exp, MoneyType, MoneyNUm and BossNum are optional by attribute,
            /// and CopySceneId and LevelLimit are required at fields 6 and 7; every scalar flag
            /// returns true.
            /// </summary>
            [global::MessageAttribute((ushort)630)]
            [global::ProtoBuf.ProtoContract()]
            public class GC_MopUpCopyScene_Ret
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"Exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public long Exp;

                [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"MoneyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int MoneyType;

                [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"MoneyNUm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public long MoneyNUm;

                /// <summary>
                /// ItemID and ItemNum are separate repeated ints, and the contract keeps no link
                /// between their lengths. Any pairing by index is up to the code that fills and
                /// reads them.
                /// </summary>
                [global::ProtoBuf.ProtoMember(4, Name = @"ItemID")]
                public global::System.Collections.Generic.List<int> ItemID = new global::System.Collections.Generic.List<int>();

                [global::ProtoBuf.ProtoMember(5, Name = @"ItemNum")]
                public global::System.Collections.Generic.List<int> ItemNum = new global::System.Collections.Generic.List<int>();

                [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"CopySceneId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int CopySceneId;

                [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"LevelLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int LevelLimit;

                [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"BossNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int BossNum;

                /// <summary>
                /// BenYuanList holds SMDBenYuanItemUnit elements, one field-9 entry each. It starts
                /// empty and has no Specified flag.
                /// </summary>
                [global::ProtoBuf.ProtoMember(9, Name = @"BenYuanList")]
                public global::System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit> BenYuanList = new global::System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit>();

                public bool ExpSpecified { get { return true; } }

                public bool MoneyTypeSpecified { get { return true; } }

                public bool MoneyNUmSpecified { get { return true; } }

                public bool CopySceneIdSpecified { get { return true; } }

                public bool LevelLimitSpecified { get { return true; } }

                public bool BossNumSpecified { get { return true; } }
            }

            /// <summary>
            /// Carries one required CopySceneId under id 631.
            /// </summary>
            [global::MessageAttribute((ushort)631)]
            [global::ProtoBuf.ProtoContract()]
            public class CG_BuyCopySceneCout_Ask
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"CopySceneId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int CopySceneId;

                public bool CopySceneIdSpecified { get { return true; } }
            }

            /// <summary>
            /// IsSuccess is a required bool, and CopySceneId repeats the request's value as field
            /// 2.
            /// </summary>
            [global::MessageAttribute((ushort)632)]
            [global::ProtoBuf.ProtoContract()]
            public class GC_BuyCopySceneCount_Ret
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"IsSuccess")]
                public bool IsSuccess;

                [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"CopySceneId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int CopySceneId;

                public bool IsSuccessSpecified { get { return true; } }

                public bool CopySceneIdSpecified { get { return true; } }
            }

            /// <summary>
            /// Carries one required int Id under id 633.
            /// </summary>
            [global::MessageAttribute((ushort)633)]
            [global::ProtoBuf.ProtoContract()]
            public class CG_AddPetSoulStone_Ask
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int Id;

                public bool IdSpecified { get { return true; } }
            }

            /// <summary>
            /// Id at field 1 and Level at field 2, both required.
            /// </summary>
            [global::MessageAttribute((ushort)634)]
            [global::ProtoBuf.ProtoContract()]
            public class GC_AddPetSoulStone_Ret
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int Id;

                [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int Level;

                public bool IdSpecified { get { return true; } }

                public bool LevelSpecified { get { return true; } }
            }

            /// <summary>
            /// Three required ints with lower-camel names. GC_DiamondLevelUp_Ret on 636 uses the
            /// same names, numbers and formats, so only the id tells the two apart.
            /// </summary>
            [global::MessageAttribute((ushort)635)]
            [global::ProtoBuf.ProtoContract()]
            public class CG_DiamondLevelUp_Ask
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"equipPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int equipPoint;

                [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"slotIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int slotIndex;

                [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"curDiamondId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int curDiamondId;

                public bool equipPointSpecified { get { return true; } }

                public bool slotIndexSpecified { get { return true; } }

                public bool curDiamondIdSpecified { get { return true; } }
            }

            [global::MessageAttribute((ushort)636)]
            [global::ProtoBuf.ProtoContract()]
            public class GC_DiamondLevelUp_Ret
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"equipPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int equipPoint;

                [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"slotIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int slotIndex;

                [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"curDiamondId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int curDiamondId;

                public bool equipPointSpecified { get { return true; } }

                public bool slotIndexSpecified { get { return true; } }

                public bool curDiamondIdSpecified { get { return true; } }
            }

            /// <summary>
            /// The last contract here, under id 637, with one required int GuildId at field 1.
            /// </summary>
            [global::MessageAttribute((ushort)637)]
            [global::ProtoBuf.ProtoContract()]
            public class CG_OpenGuildWarehouse_Ask
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"GuildId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int GuildId;

                public bool GuildIdSpecified { get { return true; } }
            }
        }
    }
}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
