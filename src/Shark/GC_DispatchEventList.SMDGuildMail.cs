/*
 * Declares protobuf-net message contracts for guild records, guild mail and related data, all
 * nested under GC_SearchFriend_Ret so a serializer can turn each class into numbered fields and
 * back. SMDGuildData is the widest record. It holds lists of SMDGuildProposer,
 * SMDGuildAnnouncement and SMDGuildLuckyPacket plus one SMDGuildWarehouse, which in turn lists
 * SMDGuildDonationRecord entries. GuildMsg carries one SMDGuildAlert, and SMDMails carries a list
 * of SMDMailData. The classes share no state and have no behaviour beyond their Specified getters,
 * so any agreement between counts, lists and related fields is left to the code that fills or
 * reads them.
 */
namespace Shark
{
    using global::System;
    using global::ProtoBuf;
    using global::System.Collections.Generic;
    
    public partial class GC_DispatchEventList
    {
        public partial class GC_SearchFriend_Ret
        {
            /// <summary>
            /// The number given to MessageAttribute identifies this type; the nested types below
            /// take the following numbers, 1198 to 1207, so each number must stay unique.
            /// </summary>
            [global::MessageAttribute(1197)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDGuildData
            {
                /// <summary>
                /// Each field's number in ProtoMemberAttribute is its identity on the wire;
                /// renumbering or reusing a number breaks compatibility with data already encoded
                /// under the old layout.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public long Guid = default;
                /// <summary>
                /// Strings in this class begin as null, not empty, so a new SMDGuildData has Name,
                /// Desc, CreatorName, ChiefName and Weixing all unset. Code that builds one to send
                /// must assign each of them, or their Specified getters stay false despite the
                /// required flag.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
                public string Name = default;
                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
                public string Desc = default;
                [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
                public long CreatorId = default;
                [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
                public string CreatorName = default;
                [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true)]
                public long CreateTime = default;
                [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true)]
                public int Level = default;
                [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = true)]
                public int MemberCount = default;
                [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = true)]
                public int MaxMemberCount = default;
                [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = true)]
                public long ChiefGuid = default;
                [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = true)]
                public string ChiefName = default;
                /// <summary>
                /// Repeated fields have no Specified property; an empty list stands for no entries.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(12)]
                public global::System.Collections.Generic.List<SMDGuildMember> Members = new global::System.Collections.Generic.List<SMDGuildMember>();
                /// <summary>
                /// A plain int with no bound enforced here. A negative value passes through a round
                /// trip unchanged, so readers that expect a non-negative figure must check it
                /// themselves.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = true)]
                public int Contribute = default;
                [global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = true)]
                public int CityId = default;
                /// <summary>
                /// Each SMDGuildProposer below is one entry. The list may be empty, and nothing
                /// here rejects two entries with the same CharGuid.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(15)]
                public global::System.Collections.Generic.List<SMDGuildProposer> Proposers = new global::System.Collections.Generic.List<SMDGuildProposer>();
                /// <summary>
                /// Repeated fields decode in the order their elements appear on the wire, so
                /// Members, Proposers, Groups and Announcement keep whatever order the sender used.
                /// Any sorting is up to the reader.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(16)]
                public global::System.Collections.Generic.List<SMDGuildGroup> Groups = new global::System.Collections.Generic.List<SMDGuildGroup>();
                [global::ProtoBuf.ProtoMemberAttribute(17, IsRequired = true)]
                public bool IsAutoAccept = default;
                /// <summary>
                /// Like MemberCount, this count is carried as sent. It is not checked against
                /// MemberCount or against the size of Members, so an online count above the member
                /// count decodes as is.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(18, IsRequired = true)]
                public int OnlineMemberCount = default;
                /// <summary>
                /// Holds SMDGuildAnnouncement entries despite the singular name. An empty list
                /// means no announcements, and each entry's optional Content may be null after
                /// decoding.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(19)]
                public global::System.Collections.Generic.List<SMDGuildAnnouncement> Announcement = new global::System.Collections.Generic.List<SMDGuildAnnouncement>();
                /// <summary>
                /// A required string that starts null. WeixingSpecified stays false until some
                /// non-null string is assigned.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(20, IsRequired = true)]
                public string Weixing = default;
                [global::ProtoBuf.ProtoMemberAttribute(21, IsRequired = true)]
                public int SceneInstId = default;
                [global::ProtoBuf.ProtoMemberAttribute(22, IsRequired = true)]
                public int Capital = default;
                /// <summary>
                /// Dividend and MaxDividend are separate fields with no clamp between them. For
                /// example, Dividend 150 with MaxDividend 100 is carried unchanged, so a reader
                /// that wants a capped value must compare the two itself.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(23, IsRequired = true)]
                public int Dividend = default;
                [global::ProtoBuf.ProtoMemberAttribute(24, IsRequired = true)]
                public int MaxDividend = default;
                [global::ProtoBuf.ProtoMemberAttribute(25, IsRequired = true)]
                public int Prosperity = default;
                [global::ProtoBuf.ProtoMemberAttribute(26, IsRequired = true)]
                public int FormationLevel = default;
                /// <summary>
                /// FormationLevel and FormationExp are independent ints. Nothing here raises the
                /// level or resets the experience, so any rule linking them lives in the code that
                /// writes these fields.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(27, IsRequired = true)]
                public int FormationExp = default;
                [global::ProtoBuf.ProtoMemberAttribute(28, IsRequired = true)]
                public long FormationResearchTime = default;
                [global::ProtoBuf.ProtoMemberAttribute(29, IsRequired = true)]
                public int Dinner = default;
                /// <summary>
                /// The list starts out empty rather than null, so code reading a message that
                /// carried no entries for this field can iterate it without a null check.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(30)]
                public global::System.Collections.Generic.List<int> SMDGuildDonate = new global::System.Collections.Generic.List<int>();
                /// <summary>
                /// Starts empty like the other lists. Entries decode in wire order and may repeat.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(31)]
                public global::System.Collections.Generic.List<SMDOpenTemporaryIncantationUI> TemporaryIncantationList = new global::System.Collections.Generic.List<SMDOpenTemporaryIncantationUI>();
                /// <summary>
                /// Required, but a new instance holds null here, so GuildWarehouseSpecified is
                /// false until an SMDGuildWarehouse is assigned and readers must null-check before
                /// touching its lists. GuildWarehouseSize below is a separate count and is not
                /// derived from the warehouse's EquipItem list.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(32, IsRequired = true)]
                public SMDGuildWarehouse GuildWarehouse = default;
                [global::ProtoBuf.ProtoMemberAttribute(33, IsRequired = true)]
                public int GuildWarehouseSize = default;
                /// <summary>
                /// GuildBossItem, GuildBossCount, GuildBossId and GuildBossState are four unrelated
                /// ints as far as this class goes. No state values are defined here, so their
                /// meaning and valid ranges come from the code that sets them.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(34, IsRequired = true)]
                public int GuildBossItem = default;
                [global::ProtoBuf.ProtoMemberAttribute(35, IsRequired = true)]
                public int GuildBossCount = default;
                [global::ProtoBuf.ProtoMemberAttribute(36, IsRequired = true)]
                public int GuildBossId = default;
                [global::ProtoBuf.ProtoMemberAttribute(37, IsRequired = true)]
                public int GuildBossState = default;
                [global::ProtoBuf.ProtoMemberAttribute(38, IsRequired = true)]
                public long CombatValue = default;
                [global::ProtoBuf.ProtoMemberAttribute(39)]
                public global::System.Collections.Generic.List<SMDGuildLuckyPacket> GuildLuckyPackets = new global::System.Collections.Generic.List<SMDGuildLuckyPacket>();
                /// <summary>
                /// Carried alongside GuildBattleShowAvatarData, but nothing links the two. A
                /// nonzero id with a null avatar object is a valid state for this class, and
                /// GuildBattleShowAvatarDataSpecified reports false in that case.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(40, IsRequired = true)]
                public long GuildBattleShowCharGuid = default;
                [global::ProtoBuf.ProtoMemberAttribute(41, IsRequired = true)]
                public SMDKingAvatarData GuildBattleShowAvatarData = default;
                /// <summary>
                /// protobuf-net looks for a property named after a member plus Specified and uses
                /// it to tell whether that member holds a value. Every getter in this class takes
                /// one of two shapes: a constant true for value types, or a null test for
                /// references.
                /// </summary>
                public bool GuidSpecified
                {
                    // The condition is a constant true, so this getter always returns true and the
                    // value-type field is always treated as present, even when it holds zero; the
                    // comparison after the colon is never evaluated.
                    get { return true ? true : Guid == default;}
                }
                
                public bool NameSpecified
                {
                    // Reference-type members report as specified only when not null, so a null
                    // string here counts as absent even though the field is marked required.
                    get { return Name != null;}
                }
                
                public bool DescSpecified
                {
                    get { return Desc != null;}
                }
                
                public bool CreatorIdSpecified
                {
                    get { return true ? true : CreatorId == default;}
                }
                
                public bool CreatorNameSpecified
                {
                    get { return CreatorName != null;}
                }
                
                public bool CreateTimeSpecified
                {
                    get { return true ? true : CreateTime == default;}
                }
                
                public bool LevelSpecified
                {
                    get { return true ? true : Level == default;}
                }
                
                public bool MemberCountSpecified
                {
                    get { return true ? true : MemberCount == default;}
                }
                
                public bool MaxMemberCountSpecified
                {
                    get { return true ? true : MaxMemberCount == default;}
                }
                
                public bool ChiefGuidSpecified
                {
                    get { return true ? true : ChiefGuid == default;}
                }
                
                public bool ChiefNameSpecified
                {
                    get { return ChiefName != null;}
                }
                
                public bool ContributeSpecified
                {
                    get { return true ? true : Contribute == default;}
                }
                
                public bool CityIdSpecified
                {
                    get { return true ? true : CityId == default;}
                }
                
                public bool IsAutoAcceptSpecified
                {
                    // For this bool the same always-true result means a false value counts as
                    // present, not as missing.
                    get { return true ? true : IsAutoAccept == default;}
                }
                
                public bool OnlineMemberCountSpecified
                {
                    get { return true ? true : OnlineMemberCount == default;}
                }
                
                public bool WeixingSpecified
                {
                    get { return Weixing != null;}
                }
                
                public bool SceneInstIdSpecified
                {
                    get { return true ? true : SceneInstId == default;}
                }
                
                public bool CapitalSpecified
                {
                    get { return true ? true : Capital == default;}
                }
                
                public bool DividendSpecified
                {
                    get { return true ? true : Dividend == default;}
                }
                
                public bool MaxDividendSpecified
                {
                    get { return true ? true : MaxDividend == default;}
                }
                
                public bool ProsperitySpecified
                {
                    get { return true ? true : Prosperity == default;}
                }
                
                public bool FormationLevelSpecified
                {
                    get { return true ? true : FormationLevel == default;}
                }
                
                public bool FormationExpSpecified
                {
                    get { return true ? true : FormationExp == default;}
                }
                
                public bool FormationResearchTimeSpecified
                {
                    get { return true ? true : FormationResearchTime == default;}
                }
                
                public bool DinnerSpecified
                {
                    get { return true ? true : Dinner == default;}
                }
                
                public bool GuildWarehouseSpecified
                {
                    get { return GuildWarehouse != null;}
                }
                
                public bool GuildWarehouseSizeSpecified
                {
                    get { return true ? true : GuildWarehouseSize == default;}
                }
                
                public bool GuildBossItemSpecified
                {
                    get { return true ? true : GuildBossItem == default;}
                }
                
                public bool GuildBossCountSpecified
                {
                    get { return true ? true : GuildBossCount == default;}
                }
                
                public bool GuildBossIdSpecified
                {
                    get { return true ? true : GuildBossId == default;}
                }
                
                public bool GuildBossStateSpecified
                {
                    get { return true ? true : GuildBossState == default;}
                }
                
                public bool CombatValueSpecified
                {
                    get { return true ? true : CombatValue == default;}
                }
                
                public bool GuildBattleShowCharGuidSpecified
                {
                    get { return true ? true : GuildBattleShowCharGuid == default;}
                }
                
                public bool GuildBattleShowAvatarDataSpecified
                {
                    get { return GuildBattleShowAvatarData != null;}
                }
            }

            /// <summary>
            /// One entry of SMDGuildData.GuildLuckyPackets, holding the sender fields, the money
            /// amount and parallel per-receiver lists. Its members are public fields with no logic
            /// besides the Specified getters.
            /// </summary>
            [global::MessageAttribute(1198)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDGuildLuckyPacket
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public int Type = default;
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
                public long Time = default;
                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
                public int State = default;
                [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
                public string Desc = default;
                [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
                public string Content = default;
                [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true)]
                public string Announcement = default;
                [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true)]
                public int MoneyType = default;
                /// <summary>
                /// MoneyNum is not checked against the entries in CopyMoneyNum. For example,
                /// MoneyNum 100 with CopyMoneyNum holding 30 and 50 decodes as is, so any
                /// remaining-amount figure must be worked out by the reader.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = true)]
                public int MoneyNum = default;
                /// <summary>
                /// CopyCount is a separate required int and is not tied to the length of the Copy
                /// lists below. A packet with CopyCount 5 and three receiver entries is valid for
                /// this class.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = true)]
                public int CopyCount = default;
                /// <summary>
                /// Any code that joins CopyMoneyNum, CopyReceiverGuid, CopyReceiverName and
                /// CopyReceiverMenPai by index must handle lists of unequal length, since nothing
                /// here keeps them the same size.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(10)]
                public global::System.Collections.Generic.List<int> CopyMoneyNum = new global::System.Collections.Generic.List<int>();
                [global::ProtoBuf.ProtoMemberAttribute(11)]
                public global::System.Collections.Generic.List<long> CopyReceiverGuid = new global::System.Collections.Generic.List<long>();
                [global::ProtoBuf.ProtoMemberAttribute(12)]
                public global::System.Collections.Generic.List<string> CopyReceiverName = new global::System.Collections.Generic.List<string>();
                [global::ProtoBuf.ProtoMemberAttribute(13)]
                public global::System.Collections.Generic.List<int> CopyReceiverMenPai = new global::System.Collections.Generic.List<int>();
                /// <summary>
                /// SenderGuid, SenderName and SenderMemPai are set independently. This class does
                /// not check that the name or SenderMemPai agree with SenderGuid.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = true)]
                public long SenderGuid = default;
                [global::ProtoBuf.ProtoMemberAttribute(15, IsRequired = true)]
                public string SenderName = default;
                [global::ProtoBuf.ProtoMemberAttribute(16, IsRequired = true)]
                public int SenderMemPai = default;
                /// <summary>
                /// This Guid is a separate field from SenderGuid. Both are long values that default
                /// to zero, and GuidSpecified still reports zero as present.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(17, IsRequired = true)]
                public long Guid = default;
                /// <summary>
                /// Unlike the fields above, this one is optional on the wire, yet RechargeSpecified
                /// still always returns true, so the value is treated as present even when it is
                /// zero.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(18, IsRequired = false)]
                public int Recharge = default;
                public bool TypeSpecified
                {
                    get { return true ? true : Type == default;}
                }
                
                public bool TimeSpecified
                {
                    get { return true ? true : Time == default;}
                }
                
                public bool StateSpecified
                {
                    get { return true ? true : State == default;}
                }
                
                /// <summary>
                /// Desc, Content and Announcement are three separate required strings that all
                /// start null. Each Specified getter tests only its own field.
                /// </summary>
                public bool DescSpecified
                {
                    get { return Desc != null;}
                }
                
                public bool ContentSpecified
                {
                    get { return Content != null;}
                }
                
                public bool AnnouncementSpecified
                {
                    get { return Announcement != null;}
                }
                
                public bool MoneyTypeSpecified
                {
                    get { return true ? true : MoneyType == default;}
                }
                
                public bool MoneyNumSpecified
                {
                    get { return true ? true : MoneyNum == default;}
                }
                
                public bool CopyCountSpecified
                {
                    get { return true ? true : CopyCount == default;}
                }
                
                public bool SenderGuidSpecified
                {
                    get { return true ? true : SenderGuid == default;}
                }
                
                public bool SenderNameSpecified
                {
                    get { return SenderName != null;}
                }
                
                public bool SenderMemPaiSpecified
                {
                    get { return true ? true : SenderMemPai == default;}
                }
                
                public bool GuidSpecified
                {
                    get { return true ? true : Guid == default;}
                }
                
                /// <summary>
                /// Always true, matching the other value-type fields, even though Recharge is
                /// declared optional.
                /// </summary>
                public bool RechargeSpecified
                {
                    get { return true ? true : Recharge == default;}
                }
            }

            /// <summary>
            /// Reached through SMDGuildData.GuildWarehouse. It has no Specified getters at all, and
            /// a new instance already holds three empty lists that can be appended to directly.
            /// </summary>
            [global::MessageAttribute(1199)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDGuildWarehouse
            {
                /// <summary>
                /// DonationPlayerGuid, EquipItem and GuildDonationRecord have independent lengths.
                /// Nothing here pairs the i-th Guid with the i-th item or record, so indexing them
                /// together needs a length check first.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(1)]
                public global::System.Collections.Generic.List<long> DonationPlayerGuid = new global::System.Collections.Generic.List<long>();
                [global::ProtoBuf.ProtoMemberAttribute(2)]
                public global::System.Collections.Generic.List<SMDEquipItem> EquipItem = new global::System.Collections.Generic.List<SMDEquipItem>();
                [global::ProtoBuf.ProtoMemberAttribute(3)]
                public global::System.Collections.Generic.List<SMDGuildDonationRecord> GuildDonationRecord = new global::System.Collections.Generic.List<SMDGuildDonationRecord>();
            }

            /// <summary>
            /// One entry of SMDGuildWarehouse.GuildDonationRecord, holding ItemType, OptData,
            /// OptPlayerName, OptType, an EquipItem object and an optional ItemNum.
            /// </summary>
            [global::MessageAttribute(1200)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDGuildDonationRecord
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public int ItemType = default;
                /// <summary>
                /// A 64-bit value that this class neither interprets nor checks. It is copied
                /// across unchanged, and zero still counts as present.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
                public long OptData = default;
                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
                public string OptPlayerName = default;
                /// <summary>
                /// A bare int with no values defined here, so code that branches on it must handle
                /// numbers it does not recognise.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
                public int OptType = default;
                /// <summary>
                /// Required, but starts out null; EquipItemSpecified reports false until an item is
                /// set.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
                public SMDEquipItem EquipItem = default;
                /// <summary>
                /// Optional on the wire, yet ItemNumSpecified always returns true. A record that
                /// never set ItemNum therefore reads as present with a value of zero.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false)]
                public int ItemNum = default;
                public bool ItemTypeSpecified
                {
                    get { return true ? true : ItemType == default;}
                }
                
                public bool OptDataSpecified
                {
                    get { return true ? true : OptData == default;}
                }
                
                public bool OptPlayerNameSpecified
                {
                    get { return OptPlayerName != null;}
                }
                
                public bool OptTypeSpecified
                {
                    get { return true ? true : OptType == default;}
                }
                
                public bool EquipItemSpecified
                {
                    get { return EquipItem != null;}
                }
                
                public bool ItemNumSpecified
                {
                    get { return true ? true : ItemNum == default;}
                }
            }

            /// <summary>
            /// One entry of SMDGuildData.Proposers, with character id, name, level, MenPai, the two
            /// realm levels, ChangeJobLevel and two optional trailing fields.
            /// </summary>
            [global::MessageAttribute(1201)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDGuildProposer
            {
                /// <summary>
                /// CharGuid is the only identifier here. CharName is a separate string that starts
                /// null, and duplicate values of either are not rejected.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public long CharGuid = default;
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
                public string CharName = default;
                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
                public int CharLevel = default;
                [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
                public int MenPai = default;
                /// <summary>
                /// RealmBigLevel and RealmSmallLevel are kept as two ints. This class computes no
                /// combined rank from them, so any ordering of proposers by realm is left to the
                /// caller.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
                public int RealmBigLevel = default;
                [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true)]
                public int RealmSmallLevel = default;
                [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true)]
                public int ChangeJobLevel = default;
                /// <summary>
                /// Fields 8 and 9 are optional on the wire, but their Specified getters below still
                /// always return true.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false)]
                public long ApplyTime = default;
                /// <summary>
                /// When a sender never writes field 9, this stays at zero after decoding. Because
                /// HeadPeiShiIdSpecified always returns true, that result cannot be told apart from
                /// an explicit zero; the same holds for ApplyTime.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false)]
                public int HeadPeiShiId = default;
                public bool CharGuidSpecified
                {
                    get { return true ? true : CharGuid == default;}
                }
                
                public bool CharNameSpecified
                {
                    get { return CharName != null;}
                }
                
                public bool CharLevelSpecified
                {
                    get { return true ? true : CharLevel == default;}
                }
                
                public bool MenPaiSpecified
                {
                    get { return true ? true : MenPai == default;}
                }
                
                public bool RealmBigLevelSpecified
                {
                    get { return true ? true : RealmBigLevel == default;}
                }
                
                public bool RealmSmallLevelSpecified
                {
                    get { return true ? true : RealmSmallLevel == default;}
                }
                
                public bool ChangeJobLevelSpecified
                {
                    get { return true ? true : ChangeJobLevel == default;}
                }
                
                public bool ApplyTimeSpecified
                {
                    get { return true ? true : ApplyTime == default;}
                }
                
                public bool HeadPeiShiIdSpecified
                {
                    get { return true ? true : HeadPeiShiId == default;}
                }
            }

            /// <summary>
            /// One entry of SMDGuildData.Announcement, with an event type, up to two member names,
            /// a time, a reason and an optional Content. Every string starts null and reports
            /// present only once it is set.
            /// </summary>
            [global::MessageAttribute(1202)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDGuildAnnouncement
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public int EventType = default;
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
                public string MemberNameOne = default;
                /// <summary>
                /// Required like MemberNameOne, yet both start null. If only MemberNameOne is
                /// assigned, MemberNameTwoSpecified stays false.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
                public string MemberNameTwo = default;
                [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
                public long Time = default;
                [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
                public string Reason = default;
                /// <summary>
                /// The only optional string in this class. A reader must expect null here after
                /// decoding a message that left out field 6, because the field keeps its initial
                /// value.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false)]
                public string Content = default;
                public bool EventTypeSpecified
                {
                    get { return true ? true : EventType == default;}
                }
                
                public bool MemberNameOneSpecified
                {
                    get { return MemberNameOne != null;}
                }
                
                public bool MemberNameTwoSpecified
                {
                    get { return MemberNameTwo != null;}
                }
                
                public bool TimeSpecified
                {
                    get { return true ? true : Time == default;}
                }
                
                public bool ReasonSpecified
                {
                    get { return Reason != null;}
                }
                
                public bool ContentSpecified
                {
                    get { return Content != null;}
                }
            }

            /// <summary>
            /// Pairs a guild's id, name, GuildPosition and scene id with sender, receiver and send
            /// time, and carries one SMDGuildAlert. Fields 13 to 15 are optional extras.
            /// </summary>
            [global::MessageAttribute(1203)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class GuildMsg
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public long GuildId = default;
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
                public string GuildName = default;
                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
                public int GuildPosition = default;
                [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
                public int GuildSceneInstId = default;
                /// <summary>
                /// Separate from GuildId. Nothing here checks that the two differ or that either is
                /// nonzero, and zero still counts as present.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
                public long ApplyedGuildId = default;
                /// <summary>
                /// Required, but starts out null; GuildAlertSpecified reports false until an alert
                /// object is assigned.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true)]
                public SMDGuildAlert GuildAlert = default;
                /// <summary>
                /// SenderGuid and ReceiverGuid are independent longs. A message whose sender and
                /// receiver carry the same Guid is not rejected.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true)]
                public long SenderGuid = default;
                [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = true)]
                public string SenderName = default;
                [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = true)]
                public long ReceiverGuid = default;
                [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = true)]
                public long SendTime = default;
                /// <summary>
                /// EventType and DataType are bare ints with no values defined in this class, so
                /// readers should be ready for numbers they do not handle.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = true)]
                public int EventType = default;
                [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = true)]
                public int DataType = default;
                /// <summary>
                /// Fields 13 to 15 are optional. When a message leaves them out, GuildLevel and
                /// GuildFormationLevel stay zero and still report present, while GuildDesc stays
                /// null and reports absent.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false)]
                public int GuildLevel = default;
                [global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = false)]
                public int GuildFormationLevel = default;
                [global::ProtoBuf.ProtoMemberAttribute(15, IsRequired = false)]
                public string GuildDesc = default;
                public bool GuildIdSpecified
                {
                    get { return true ? true : GuildId == default;}
                }
                
                public bool GuildNameSpecified
                {
                    get { return GuildName != null;}
                }
                
                public bool GuildPositionSpecified
                {
                    get { return true ? true : GuildPosition == default;}
                }
                
                public bool GuildSceneInstIdSpecified
                {
                    get { return true ? true : GuildSceneInstId == default;}
                }
                
                public bool ApplyedGuildIdSpecified
                {
                    get { return true ? true : ApplyedGuildId == default;}
                }
                
                public bool GuildAlertSpecified
                {
                    get { return GuildAlert != null;}
                }
                
                public bool SenderGuidSpecified
                {
                    get { return true ? true : SenderGuid == default;}
                }
                
                public bool SenderNameSpecified
                {
                    get { return SenderName != null;}
                }
                
                public bool ReceiverGuidSpecified
                {
                    get { return true ? true : ReceiverGuid == default;}
                }
                
                public bool SendTimeSpecified
                {
                    get { return true ? true : SendTime == default;}
                }
                
                public bool EventTypeSpecified
                {
                    get { return true ? true : EventType == default;}
                }
                
                public bool DataTypeSpecified
                {
                    get { return true ? true : DataType == default;}
                }
                
                public bool GuildLevelSpecified
                {
                    get { return true ? true : GuildLevel == default;}
                }
                
                public bool GuildFormationLevelSpecified
                {
                    get { return true ? true : GuildFormationLevel == default;}
                }
                
                public bool GuildDescSpecified
                {
                    get { return GuildDesc != null;}
                }
            }

            /// <summary>
            /// Flags reached through GuildMsg.GuildAlert. The two required bools always report
            /// present, so false is treated as a real value, and WelfareAlert always reports
            /// present too even though it is optional.
            /// </summary>
            [global::MessageAttribute(1204)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDGuildAlert
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public bool MemberAlert = default;
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
                public bool GroupAlert = default;
                /// <summary>
                /// Independent of GroupAlert. GroupAlert can be true with an empty GroupList, or
                /// false with entries, so readers should not infer one from the other.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(3)]
                public global::System.Collections.Generic.List<int> GroupList = new global::System.Collections.Generic.List<int>();
                [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false)]
                public bool WelfareAlert = default;
                public bool MemberAlertSpecified
                {
                    get { return true ? true : MemberAlert == default;}
                }
                
                public bool GroupAlertSpecified
                {
                    get { return true ? true : GroupAlert == default;}
                }
                
                public bool WelfareAlertSpecified
                {
                    get { return true ? true : WelfareAlert == default;}
                }
            }

            /// <summary>
            /// Not referenced by the other classes in this file. It carries thirteen required
            /// stats, and every Specified getter returns true, so each stat, zeros included, is
            /// treated as present.
            /// </summary>
            [global::MessageAttribute(1205)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDFormation
            {
                /// <summary>
                /// Hp is the only 64-bit stat here; the rest are int. Code that combines Hp with
                /// another stat should work in long, since casting an Hp of 3000000000 to int would
                /// wrap.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public long Hp = default;
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
                public int PMAttack = default;
                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
                public int PDefence = default;
                [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
                public int MDefence = default;
                [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
                public int Hit = default;
                [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true)]
                public int Miss = default;
                /// <summary>
                /// Each stat and its counterpart, such as Critical and DeCritical or CritDamInc and
                /// CritDamDec, is stored as its own value. No netting or capping between them is
                /// done here.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true)]
                public int Critical = default;
                [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = true)]
                public int DeCritical = default;
                [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = true)]
                public int Penetrate = default;
                [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = true)]
                public int Tenacity = default;
                [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = true)]
                public int CritDamInc = default;
                [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = true)]
                public int CritDamDec = default;
                [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = true)]
                public int GuildFormation = default;
                public bool HpSpecified
                {
                    get { return true ? true : Hp == default;}
                }
                
                public bool PMAttackSpecified
                {
                    get { return true ? true : PMAttack == default;}
                }
                
                public bool PDefenceSpecified
                {
                    get { return true ? true : PDefence == default;}
                }
                
                public bool MDefenceSpecified
                {
                    get { return true ? true : MDefence == default;}
                }
                
                public bool HitSpecified
                {
                    get { return true ? true : Hit == default;}
                }
                
                public bool MissSpecified
                {
                    get { return true ? true : Miss == default;}
                }
                
                public bool CriticalSpecified
                {
                    get { return true ? true : Critical == default;}
                }
                
                public bool DeCriticalSpecified
                {
                    get { return true ? true : DeCritical == default;}
                }
                
                public bool PenetrateSpecified
                {
                    get { return true ? true : Penetrate == default;}
                }
                
                public bool TenacitySpecified
                {
                    get { return true ? true : Tenacity == default;}
                }
                
                public bool CritDamIncSpecified
                {
                    get { return true ? true : CritDamInc == default;}
                }
                
                public bool CritDamDecSpecified
                {
                    get { return true ? true : CritDamDec == default;}
                }
                
                public bool GuildFormationSpecified
                {
                    get { return true ? true : GuildFormation == default;}
                }
            }

            /// <summary>
            /// Wraps a MailSerial and a list of SMDMailData. The serial is one value for the whole
            /// list, not one per mail.
            /// </summary>
            [global::MessageAttribute(1206)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDMails
            {
                /// <summary>
                /// Zero is a possible serial and still reports present. Nothing here makes the
                /// serial increase from one message to the next.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public int MailSerial = default;
                /// <summary>
                /// Placed between the fields rather than after them; declaration order does not
                /// change the wire layout, which follows the field numbers.
                /// </summary>
                public bool MailSerialSpecified
                {
                    get { return true ? true : MailSerial == default;}
                }
                /// <summary>
                /// Starts empty, so a message with no mail decodes to an empty list rather than
                /// null. Entries keep their wire order, and duplicate MailGuid values are not
                /// filtered out.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(2)]
                public global::System.Collections.Generic.List<SMDMailData> MailList = new global::System.Collections.Generic.List<SMDMailData>();
            }

            /// <summary>
            /// One mail, with receiver, send time, three text fields, an NPC id, an attachment
            /// count and list, state, type, its own MailGuid and an optional ValidateTime.
            /// </summary>
            [global::MessageAttribute(1207)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDMailData
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public long ReceiverGuid = default;
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
                public long SendTime = default;
                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
                public string Desc = default;
                /// <summary>
                /// Desc, Title and Content are separate required strings that all start null. Each
                /// Specified getter tests only its own field, so a mail with Title set and Content
                /// null is valid here.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
                public string Title = default;
                [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
                public string Content = default;
                [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true)]
                public int NpcId = default;
                /// <summary>
                /// Any code that relies on this count should check it against Attachments.Count
                /// before indexing the list.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true)]
                public int AttachmentNum = default;
                [global::ProtoBuf.ProtoMemberAttribute(8)]
                public global::System.Collections.Generic.List<SMDMailAttachment> Attachments = new global::System.Collections.Generic.List<SMDMailAttachment>();
                /// <summary>
                /// MailState and MailType are bare ints with no values defined here. Any branch on
                /// them depends on numbers assigned outside this class.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = true)]
                public int MailState = default;
                [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = true)]
                public int MailType = default;
                /// <summary>
                /// MailGuid identifies the mail separately from ReceiverGuid. This class does not
                /// check that it is unique within a MailList.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = true)]
                public long MailGuid = default;
                /// <summary>
                /// Optional on the wire, but ValidateTimeSpecified still always returns true, so a
                /// zero value is still treated as present.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false)]
                public long ValidateTime = default;
                public bool ReceiverGuidSpecified
                {
                    get { return true ? true : ReceiverGuid == default;}
                }
                
                public bool SendTimeSpecified
                {
                    get { return true ? true : SendTime == default;}
                }
                
                public bool DescSpecified
                {
                    get { return Desc != null;}
                }
                
                public bool TitleSpecified
                {
                    get { return Title != null;}
                }
                
                public bool ContentSpecified
                {
                    get { return Content != null;}
                }
                
                public bool NpcIdSpecified
                {
                    get { return true ? true : NpcId == default;}
                }
                
                public bool AttachmentNumSpecified
                {
                    get { return true ? true : AttachmentNum == default;}
                }
                
                public bool MailStateSpecified
                {
                    get { return true ? true : MailState == default;}
                }
                
                public bool MailTypeSpecified
                {
                    get { return true ? true : MailType == default;}
                }
                
                public bool MailGuidSpecified
                {
                    get { return true ? true : MailGuid == default;}
                }
                
                public bool ValidateTimeSpecified
                {
                    get { return true ? true : ValidateTime == default;}
                }
            }
        }
    }
}
