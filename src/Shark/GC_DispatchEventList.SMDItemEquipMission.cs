/*
 * Declares protobuf-net wire contracts nested inside GC_SearchFriend_Ret. Each class here is a
 * plain data holder whose public fields carry ProtoMember tags, and each has its own Message id,
 * running consecutively from 1168 to 1185. The classes nest by reference: SMDBytesData holds an
 * SMDCard and lists of SMDCoolDownUnit and SMDSkill, SMDComItemBag holds lists of SMDComItem and
 * SMDEquipItem, SMDMission holds SMDMissionUnit entries, and SMDUserExtraData holds SMDSkill
 * entries. The companion properties named after a member plus "Specified" follow the protobuf-net
 * convention: the serializer reads them to decide whether that member is written. No member runs
 * logic of its own, so all behaviour comes from how the serializer reads these attributes.
 */
using System.Collections.Generic;

namespace Shark
{
    using MessageAttribute = global::MessageAttribute;

    using ProtoMemberAttribute = ProtoBuf.ProtoMemberAttribute;
    using ProtoContractAttribute = ProtoBuf.ProtoContractAttribute;
    using ProtoIgnoreAttribute = ProtoBuf.ProtoIgnoreAttribute;

    using ProtoBuf;

    public partial class GC_DispatchEventList 
    {
        public partial class GC_SearchFriend_Ret
        {
            public partial class SMDBaseData
            {
                /// <summary>
                /// Each of these constant-true properties tells protobuf-net that the matching
                /// member is present, so none of them ever causes a member of SMDBaseData to be
                /// skipped on write.
                /// </summary>
                public bool MenPaiSpecified { get { return true; } }
                public bool SceneClassIdSpecified { get { return true; } }
                public bool SceneInstIdSpecified { get { return true; } }
                public bool BianShenIdSpecified { get { return true; } }
                public bool BianShenLeftTimeSpecified { get { return true; } }
                public bool CuiTiLvlSpecified { get { return true; } }
                public bool CuiTiExpSpecified { get { return true; } }
                public bool SenseSpecified { get { return true; } }
                public bool WingBigLvlSpecified { get { return true; } }
                public bool WingSmallLvlSpecified { get { return true; } }
                public bool WingExpSpecified { get { return true; } }
                public bool WingIdSpecified { get { return true; } }
                public bool TattooLvlSpecified { get { return true; } }
                public bool ScenePosXSpecified { get { return true; } }
                public bool ScenePosYSpecified { get { return true; } }
                public bool ScenePosZSpecified { get { return true; } }
                public bool m_RealmBigLevelSpecified { get { return true; } }
                public bool m_RealmSmallLevelSpecified { get { return true; } }
                public bool m_RealmExpSpecified { get { return true; } }
                public bool LastSceneClassIdSpecified { get { return true; } }
                public bool LastSceneInstIdSpecified { get { return true; } }
                public bool LastScenePosXSpecified { get { return true; } }
                public bool LastScenePosYSpecified { get { return true; } }
                public bool LastScenePosZSpecified { get { return true; } }
                public bool IsFlyStateSpecified { get { return true; } }
                public bool IsFlyStateLastSceneSpecified { get { return true; } }
                public bool SelfZhenFaIdSpecified { get { return true; } }
                public bool GuildIdSpecified { get { return true; } }
                public bool CurContributeSpecified { get { return true; } }
                public bool FrozenContributeSpecified { get { return true; } }
                public bool VipExpSpecified { get { return true; } }
                public bool MountIdSpecified { get { return true; } }
                public bool FuTiValueSpecified { get { return true; } }
                public bool FuTiLevelSpecified { get { return true; } }
                public bool FuTiExpSpecified { get { return true; } }
                public bool AchievementPointSpecified { get { return true; } }
                public bool CurrentTitleSpecified { get { return true; } }
                public bool ArenaMoneySpecified { get { return true; } }
                public bool CurModelVisualIdSpecified { get { return true; } }
                public bool PosesSpecified { get { return true; } }
                public bool PkValueSpecified { get { return true; } }
                public bool PvpMoneySpecified { get { return true; } }
                public bool LeaderValueSpecified { get { return true; } }
                public bool CurTeamShipIdSpecified { get { return true; } }
                public bool ChivalrousSpecified { get { return true; } }
                public bool CurStorySceneIdSpecified { get { return true; } }
                public bool CurActivityNumSpecified { get { return true; } }
                public bool SceneAngleSpecified { get { return true; } }
                public bool LastSceneAngleSpecified { get { return true; } }
                public bool DBVersionSpecified { get { return true; } }
                public bool OnlineStateSpecified { get { return true; } }
                public bool BindYuanBaoSpecified { get { return true; } }
                public bool OfflineTimeSpecified { get { return true; } }
                public bool MinutesOCSpecified { get { return true; } }
                public bool TimeInterruptOCSpecified { get { return true; } }
                public bool ExpRateSpecified { get { return true; } }
                public bool ExpRateSecsSpecified { get { return true; } }
                public bool CreateTimeSpecified { get { return true; } }
                /// <summary>
                /// channel_id is the only conditional member in this group. When it is null the
                /// property returns false and protobuf-net leaves the member out of the message, so
                /// a reader sees it as absent.
                /// </summary>
                public bool channel_idSpecified { get { return channel_id != null; } }
            }
            /// <summary>
            /// The Message id is distinct for every class in this file. Ids 1168 through 1185 are
            /// each used once, so a new contract must take an id not already used here.
            /// </summary>
            [Message(1168)]
            [ProtoContract]
            public class SMDStarSoulDataUnit
            {
                /// <summary>
                /// The ProtoMember number is the member's identity on the wire, not its name.
                /// Renaming a field keeps the format, but changing its number means bytes written
                /// under the old number no longer land in this field.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public int Id;
                [ProtoMember(2, IsRequired = true)]
                public int Level;
                /// <summary>
                /// FlyLevel is the only optional member in this class, yet FlyLevelSpecified still
                /// returns true, so the Specified check never suppresses it.
                /// </summary>
                [ProtoMember(3, IsRequired = false)]
                public int FlyLevel;
                public bool IdSpecified { get { return true; } }
                public bool LevelSpecified { get { return true; } }
                public bool FlyLevelSpecified { get { return true; } }
            }
            [Message(1169)]
            [ProtoContract]
            public class StarSoulIllusionUnit
            {
                /// <summary>
                /// With no DataFormat given, ints are written as plain varints. A negative m_nId is
                /// sign-extended to ten bytes, while an id of 5 takes one byte after its key byte
                /// 0x08, which is tag 1 shifted left three bits with varint wire type 0.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public int m_nId;
                [ProtoMember(2, IsRequired = true)]
                public long m_nExpireTime;
                public bool m_nIdSpecified { get { return true; } }
                public bool m_nExpireTimeSpecified { get { return true; } }
            }
            [Message(1170)]
            [ProtoContract]
            public class NineStarUnit
            {
                [ProtoMember(1, IsRequired = true)]
                public int m_nLevel;
                [ProtoMember(2, IsRequired = true)]
                public int m_nExp;
                public bool m_nLevelSpecified { get { return true; } }
                public bool m_nExpSpecified { get { return true; } }
            }
            [Message(1171)]
            [ProtoContract]
            public class SMDBytesData
            {
                /// <summary>
                /// m_Card is marked required, but m_CardSpecified returns false for null, so a null
                /// card is simply not written. The field has no initializer, so code reading it
                /// must handle null.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public GC_DispatchEventList.GC_SearchFriend_Ret.SMDCard m_Card;
                public bool m_CardSpecified { get { return m_Card != null; } }
                /// <summary>
                /// The lists start empty, so they are never null after construction, and
                /// protobuf-net appends decoded entries to the existing list. An empty list writes
                /// no bytes, so an empty list and a missing one read back the same.
                /// </summary>
                [ProtoMember(2)]
                public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDCoolDownUnit> m_CdData = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDCoolDownUnit>();
                [ProtoMember(3)]
                public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDSkill> m_SkillList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDSkill>();
            }
            [Message(1172)]
            [ProtoContract]
            public class SMDCard
            {
                /// <summary>
                /// Each byte array is written as a length-delimited field and treated as an opaque
                /// blob. A null array is skipped through its Specified check, while an empty,
                /// non-null array is still written as its key followed by a length byte of 0.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public byte[] m_Cards;
                /// <summary>
                /// m_cardScore is the only value-type member of SMDCard, and its Specified property
                /// is constant true.
                /// </summary>
                [ProtoMember(2, IsRequired = true)]
                public int m_cardScore;
                [ProtoMember(3, IsRequired = true)]
                public byte[] m_spState;
                [ProtoMember(4, IsRequired = true)]
                public byte[] m_spExtraPropGearId1;
                [ProtoMember(5, IsRequired = true)]
                public byte[] m_spExtraPropGearId2;
                [ProtoMember(6, IsRequired = true)]
                public byte[] m_spStarPower;
                [ProtoMember(7, IsRequired = true)]
                public byte[] m_spChallengeCount;
                /// <summary>
                /// Every array member of SMDCard uses a null check for Specified, so any subset of
                /// the blobs can be left out when they are unset.
                /// </summary>
                public bool m_CardsSpecified { get { return m_Cards != null; } }
                public bool m_cardScoreSpecified { get { return true; } }
                public bool m_spStateSpecified { get { return m_spState != null; } }
                public bool m_spExtraPropGearId1Specified { get { return m_spExtraPropGearId1 != null; } }
                public bool m_spExtraPropGearId2Specified { get { return m_spExtraPropGearId2 != null; } }
                public bool m_spStarPowerSpecified { get { return m_spStarPower != null; } }
                public bool m_spChallengeCountSpecified { get { return m_spChallengeCount != null; } }
            }
            /// <summary>
            /// SMDComItem has ten members. Tags 1 through 9 are required and tag 10 is optional,
            /// and all of them report Specified as true.
            /// </summary>
            [Message(1173)]
            [ProtoContract]
            public class SMDComItem
            {
                [ProtoMember(1, IsRequired = true)]
                public long ItemGuid;
                [ProtoMember(2, IsRequired = true)]
                public int ItemId;
                [ProtoMember(3, IsRequired = true)]
                public int ItemCount;
                [ProtoMember(4, IsRequired = true)]
                public long ItemData;
                /// <summary>
                /// A bool goes on the wire as a varint of 0 or 1, so ItemBind costs two bytes: key
                /// 0x28 for tag 5, then the value.
                /// </summary>
                [ProtoMember(5, IsRequired = true)]
                public bool ItemBind;
                [ProtoMember(6, IsRequired = true)]
                public int ItemDealCd;
                [ProtoMember(7, IsRequired = true)]
                public long DeletTime;
                [ProtoMember(8, IsRequired = true)]
                public int WarehouseIndex;
                [ProtoMember(9, IsRequired = true)]
                public long ItemAttr;
                /// <summary>
                /// Tag 10 with varint type gives key byte 0x50. Any tag up to 15 fits in a single
                /// key byte, and tag 16 and above need two.
                /// </summary>
                [ProtoMember(10, IsRequired = false)]
                public int CuiLianLevel;
                public bool ItemGuidSpecified { get { return true; } }
                public bool ItemIdSpecified { get { return true; } }
                public bool ItemCountSpecified { get { return true; } }
                public bool ItemDataSpecified { get { return true; } }
                public bool ItemBindSpecified { get { return true; } }
                public bool ItemDealCdSpecified { get { return true; } }
                public bool DeletTimeSpecified { get { return true; } }
                public bool WarehouseIndexSpecified { get { return true; } }
                public bool ItemAttrSpecified { get { return true; } }
                public bool CuiLianLevelSpecified { get { return true; } }
            }
            /// <summary>
            /// Seven separate lists split common and equipment items across the bag, the temporary
            /// bag, equipped slots and the warehouse. protobuf-net keeps no object identity here,
            /// so the same item instance placed in two lists is written twice and read back as two
            /// distinct objects.
            /// </summary>
            [Message(1174)]
            [ProtoContract]
            public class SMDComItemBag
            {
                [ProtoMember(1)]
                public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem> m_lstComItemInBag = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem>();
                [ProtoMember(2)]
                public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem> m_lstComItemInTmpBag = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem>();
                [ProtoMember(3)]
                public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem> m_lstEquipItemInBag = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>();
                [ProtoMember(4)]
                public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem> m_lstEquipItemEquiped = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>();
                [ProtoMember(5)]
                public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem> m_lstEquipItemInTmpBag = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>();
                [ProtoMember(6)]
                public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem> m_lstWarehouseComItem = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem>();
                [ProtoMember(7)]
                public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem> m_lstWarehouseEquipItem = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>();
            }
            /// <summary>
            /// The tag numbers overlap with SMDComItem but carry different meanings. Tag 3 is
            /// ItemCount there and ItemData here, and tag 4 is a long there and a bool here, so
            /// bytes of one type must not be decoded as the other.
            /// </summary>
            [Message(1175)]
            [ProtoContract]
            public class SMDEquipItem
            {
                [ProtoMember(1, IsRequired = true)]
                public long ItemGuid;
                [ProtoMember(2, IsRequired = true)]
                public int ItemId;
                [ProtoMember(3, IsRequired = true)]
                public long ItemData;
                [ProtoMember(4, IsRequired = true)]
                public bool ItemBind;
                [ProtoMember(5, IsRequired = true)]
                public bool IsEquiped;
                /// <summary>
                /// The four AttrAndValue ints are plain varints. A negative value takes ten bytes
                /// on the wire, and zero still goes out as its key and a 0x00 byte because the
                /// members are required.
                /// </summary>
                [ProtoMember(6, IsRequired = true)]
                public int AttrAndValue1;
                [ProtoMember(7, IsRequired = true)]
                public int AttrAndValue2;
                [ProtoMember(8, IsRequired = true)]
                public int AttrAndValue3;
                [ProtoMember(9, IsRequired = true)]
                public int AttrAndValue4;
                [ProtoMember(10, IsRequired = true)]
                public int StarCount;
                [ProtoMember(11, IsRequired = true)]
                public int ItemDealCd;
                [ProtoMember(12, IsRequired = true)]
                public int WarehouseIndex;
                [ProtoMember(13, IsRequired = true)]
                public long ActiveTime;
                /// <summary>
                /// ShenBingLevel and BaoShiLevel are the only optional members here. Because all
                /// fifteen tags are at most 15, every key in this class is one byte.
                /// </summary>
                [ProtoMember(14, IsRequired = false)]
                public int ShenBingLevel;
                [ProtoMember(15, IsRequired = false)]
                public int BaoShiLevel;
                public bool ItemGuidSpecified { get { return true; } }
                public bool ItemIdSpecified { get { return true; } }
                public bool ItemDataSpecified { get { return true; } }
                public bool ItemBindSpecified { get { return true; } }
                public bool IsEquipedSpecified { get { return true; } }
                public bool AttrAndValue1Specified { get { return true; } }
                public bool AttrAndValue2Specified { get { return true; } }
                public bool AttrAndValue3Specified { get { return true; } }
                public bool AttrAndValue4Specified { get { return true; } }
                public bool StarCountSpecified { get { return true; } }
                public bool ItemDealCdSpecified { get { return true; } }
                public bool WarehouseIndexSpecified { get { return true; } }
                public bool ActiveTimeSpecified { get { return true; } }
                public bool ShenBingLevelSpecified { get { return true; } }
                public bool BaoShiLevelSpecified { get { return true; } }
            }
            /// <summary>
            /// SMDMission carries four opaque byte arrays plus a repeated list of units. Each array
            /// is skipped when null, and the unit list at tag 5 writes nothing when empty.
            /// </summary>
            [Message(1176)]
            [ProtoContract]
            public class SMDMission
            {
                [ProtoMember(1, IsRequired = true)]
                public byte[] MissionData;
                [ProtoMember(2, IsRequired = true)]
                public byte[] MissionCommitFlag;
                [ProtoMember(3, IsRequired = true)]
                public byte[] MissionFlag;
                [ProtoMember(4, IsRequired = true)]
                public byte[] AchievementFlag;
                public bool MissionDataSpecified { get { return MissionData != null; } }
                public bool MissionCommitFlagSpecified { get { return MissionCommitFlag != null; } }
                public bool MissionFlagSpecified { get { return MissionFlag != null; } }
                public bool AchievementFlagSpecified { get { return AchievementFlag != null; } }
                [ProtoMember(5)]
                public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDMissionUnit> MissionUnits = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDMissionUnit>();
            }
            [Message(1177)]
            [ProtoContract]
            public class SMDMissionUnit
            {
                /// <summary>
                /// For MissionId 5 with State 0 and Flag 0, the required members produce 08 05 10
                /// 00 18 00, since tags 1, 2 and 3 become keys 0x08, 0x10 and 0x18.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public int MissionId;
                [ProtoMember(2, IsRequired = true)]
                public int State;
                [ProtoMember(3, IsRequired = true)]
                public int Flag;
                public bool MissionIdSpecified { get { return true; } }
                public bool StateSpecified { get { return true; } }
                public bool FlagSpecified { get { return true; } }
                /// <summary>
                /// Param is not marked packed, so every element gets its own key. For example, [7,
                /// 9] is written as 20 07 20 09, where 0x20 is tag 4 with varint type.
                /// </summary>
                [ProtoMember(4)]
                public List<int> Param = new List<int>();
            }
            [Message(1178)]
            [ProtoContract]
            public class SMDSkill
            {
                [ProtoMember(1, IsRequired = true)]
                public int ExId;
                [ProtoMember(2, IsRequired = true)]
                public int Level;
                [ProtoMember(3, IsRequired = true)]
                public long LastUseTime;
                /// <summary>
                /// Count is the only optional member of SMDSkill. SMDSkill is the element type of
                /// the skill lists in both SMDBytesData and SMDUserExtraData.
                /// </summary>
                [ProtoMember(4, IsRequired = false)]
                public int Count;
                public bool ExIdSpecified { get { return true; } }
                public bool LevelSpecified { get { return true; } }
                public bool LastUseTimeSpecified { get { return true; } }
                public bool CountSpecified { get { return true; } }
            }
            [Message(1179)]
            [ProtoContract]
            public class SMDCoolDownUnit
            {
                [ProtoMember(1, IsRequired = true)]
                public int m_nCdId;
                [ProtoMember(2, IsRequired = true)]
                public int m_nCdTime;
                /// <summary>
                /// m_nCdStartTime is a long while m_nCdTime is an int, so the two use different
                /// value ranges even though both are varints on the wire.
                /// </summary>
                [ProtoMember(3, IsRequired = true)]
                public long m_nCdStartTime;
                public bool m_nCdIdSpecified { get { return true; } }
                public bool m_nCdTimeSpecified { get { return true; } }
                public bool m_nCdStartTimeSpecified { get { return true; } }
            }
            /// <summary>
            /// SMDSmeltBody and SMDSmeltBodyElement have the same tags and types, so their bytes
            /// are interchangeable on the wire. Only their CLR types and Message ids (1180 and
            /// 1181) tell them apart.
            /// </summary>
            [Message(1180)]
            [ProtoContract]
            public class SMDSmeltBody
            {
                [ProtoMember(1, IsRequired = true)]
                public int m_LevelID;
                [ProtoMember(2, IsRequired = true)]
                public int m_CurExp;
                public bool m_LevelIDSpecified { get { return true; } }
                public bool m_CurExpSpecified { get { return true; } }
            }
            [Message(1181)]
            [ProtoContract]
            public class SMDSmeltBodyElement
            {
                [ProtoMember(1, IsRequired = true)]
                public int m_LevelID;
                [ProtoMember(2, IsRequired = true)]
                public int m_CurExp;
                public bool m_LevelIDSpecified { get { return true; } }
                public bool m_CurExpSpecified { get { return true; } }
            }
            /// <summary>
            /// SlotArray and CuiLianArray are independent repeated ints, and nothing in this class
            /// forces them to have the same length. Each element is written with its own key, 0x08
            /// for tag 1 and 0x10 for tag 2.
            /// </summary>
            [Message(1182)]
            [ProtoContract]
            public class SMDEquipInlayUnit
            {
                [ProtoMember(1)]
                public List<int> SlotArray = new List<int>();
                [ProtoMember(2)]
                public List<int> CuiLianArray = new List<int>();
                /// <summary>
                /// StrengthenLvl is optional, yet its Specified property returns true, so the
                /// Specified check never drops it.
                /// </summary>
                [ProtoMember(3, IsRequired = false)]
                public int StrengthenLvl;
                public bool StrengthenLvlSpecified { get { return true; } }
            }
            /// <summary>
            /// SMDGodEquipStr matches SMDSmeltBody's layout, with an int at tag 1 and an int at tag
            /// 2. Only the second member's name differs, so its bytes also decode into either of
            /// those types.
            /// </summary>
            [Message(1183)]
            [ProtoContract]
            public class SMDGodEquipStr
            {
                [ProtoMember(1, IsRequired = true)]
                public int m_LevelID;
                [ProtoMember(2, IsRequired = true)]
                public int m_HopeExp;
                public bool m_LevelIDSpecified { get { return true; } }
                public bool m_HopeExpSpecified { get { return true; } }
            }
            [Message(1184)]
            [ProtoContract]
            public class SMDUserExtraData
            {
                /// <summary>
                /// This list uses tag 1, whereas the SMDSkill list in SMDBytesData sits at tag 3.
                /// The element type is the same but the enclosing messages are not interchangeable.
                /// </summary>
                [ProtoMember(1)]
                public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDSkill> m_SkillList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDSkill>();
            }
            [Message(1185)]
            [ProtoContract]
            public class SMDEquipExAttr
            {
                /// <summary>
                /// The five AttrAndValue members use tags 1 through 5 and the five AttrQuality
                /// members use tags 6 through 10. Nothing in the code links a value to a quality
                /// beyond the matching suffix numbers.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public int m_AttrAndValue1;
                [ProtoMember(2, IsRequired = true)]
                public int m_AttrAndValue2;
                [ProtoMember(3, IsRequired = true)]
                public int m_AttrAndValue3;
                [ProtoMember(4, IsRequired = true)]
                public int m_AttrAndValue4;
                [ProtoMember(5, IsRequired = true)]
                public int m_AttrAndValue5;
                [ProtoMember(6, IsRequired = true)]
                public int m_AttrQuality1;
                [ProtoMember(7, IsRequired = true)]
                public int m_AttrQuality2;
                [ProtoMember(8, IsRequired = true)]
                public int m_AttrQuality3;
                [ProtoMember(9, IsRequired = true)]
                public int m_AttrQuality4;
                [ProtoMember(10, IsRequired = true)]
                public int m_AttrQuality5;
                /// <summary>
                /// All ten Specified properties return true, so the Specified check never skips any
                /// member of SMDEquipExAttr.
                /// </summary>
                public bool m_AttrAndValue1Specified { get { return true; } }
                public bool m_AttrAndValue2Specified { get { return true; } }
                public bool m_AttrAndValue3Specified { get { return true; } }
                public bool m_AttrAndValue4Specified { get { return true; } }
                public bool m_AttrAndValue5Specified { get { return true; } }
                public bool m_AttrQuality1Specified { get { return true; } }
                public bool m_AttrQuality2Specified { get { return true; } }
                public bool m_AttrQuality3Specified { get { return true; } }
                public bool m_AttrQuality4Specified { get { return true; } }
                public bool m_AttrQuality5Specified { get { return true; } }
            }
        }
    }
}
