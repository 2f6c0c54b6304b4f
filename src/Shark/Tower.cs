/*
 * Declares the protobuf-net message contracts for one range of message ids, with the ids held in
 * DispatchEventListMsgType and the payload classes nested below. Each message class pairs a
 * MessageAttribute, which holds its enum value cast to ushort, with ProtoContract.
 * ProtoMemberAttribute numbers each field, so the wire layout follows those numbers and not the
 * order of declaration. Request and reply messages sit side by side in the enum, for example
 * CG_EquipBenYuan 935 and GC_EquipBenYuan_Ret 936. Several messages reuse shared payload types
 * such as SMDBenYuanItemUnit, SMDLingBaoUnit and WorldServerInfo, and the server-to-server (SS)
 * group follows the marker comment further down.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Shark;

namespace Shark
{
    #region Message
    /// <summary>
    /// Ids for the messages below; each is cast to ushort inside a MessageAttribute, so every value
    /// must stay within 0 to 65535, and the shown values are all distinct. From 934 the values run
    /// without gaps up to 980, so the next free value after this block is 981.
    /// </summary>
    public enum DispatchEventListMsgType
    {
        /// <summary>
        /// No MessageAttribute below references this value; in the shown code the name appears only
        /// as the enclosing class that nests every message type.
        /// </summary>
        GC_SearchFriend_Ret = 355,

        /// <summary>
        /// No attribute here references 934; the partial class of the same name below only
        /// contributes the vRank field.
        /// </summary>
        GC_TianDaoShengYuanRank = 934,
        /// <summary>
        /// From 935 to 958 each CG request takes an odd value and its GC reply the next even one
        /// (935/936, 937/938 and so on). That pairing no longer holds from 959 on, so a reply id
        /// can't be derived from a request id by parity alone.
        /// </summary>
        CG_EquipBenYuan = 935,
        GC_EquipBenYuan_Ret = 936,
        CG_UnEquipBenYuan = 937,
        GC_UnEquipBenYuan_Ret = 938,
        CG_BenYuanItemLevelUp = 939,
        GC_BenYuanItemLevelUp_Ret = 940,
        CG_BenYuanItemStepUp = 941,
        GC_BenYuanItemStepUp_Ret = 942,
        CG_BenYuanCompound = 943,
        GC_BenYuanCompound_Ret = 944,
        /// <summary>
        /// These two carry lists of item units or item guids and have no CG entry of their own in
        /// the enum.
        /// </summary>
        GC_AddBenYuanItem = 945,
        GC_DeleteBenYuanItem = 946,

        /// <summary>
        /// Request and reply for moving to a position; their payloads differ in both fields and
        /// field numbers.
        /// </summary>
        CG_GoToPosition = 947,
        GC_GoToPosition = 948,

        CG_GuildZhaoJi_Ask = 949,
        GC_GuildZhaoJi_Ret = 950,

        CG_EquipZhuHun_Ask = 951,
        GC_EquipZhuHun_Ret = 952,

        #region lingbao
        /// <summary>
        /// Every LingBao request below sends a single int Id, not the long guid used by the BenYuan
        /// messages.
        /// </summary>
        CG_UnlockLingBao_Ask = 953,
        GC_UnlockLingBao_Ret = 954,

        CG_LingBaoLevelUp_Ask = 955,
        GC_LingBaoLevelUp_Ret = 956,

        CG_LingBaoQiLing_Ask = 957,
        GC_LingBaoQiLing_Ret = 958,

        CG_LingBaoDecompose_Ask = 959,
        #endregion

        #region 帮派喇叭
        /// <summary>
        /// The GuildHorn request at 960 takes the even value and its reply the odd one, the reverse
        /// of the earlier pairing.
        /// </summary>
        CG_GuildHorn_Ask = 960,
        GC_GuildHorn_Ret = 961,
        #endregion

        /// <summary>
        /// The SS values run from here to 980, but CG and GC entries at 967 to 970, 972 and 973 are
        /// interleaved in the same range.
        /// </summary>
        SS_WorldDropNotice = 962,
        //世界BOOS
        SS_WorldBossDie = 963,
        SS_WorldBossDateDel = 964,
        SS_RefreshWorldBossDAU = 965,
        SS_SyncWorldBossRefresh = 966,

        //看跨服玩家
        CG_LookOtherWorldPlayer = 967,

        //福利大厅data
        GC_FuLiDaTingData = 968,
        //获取福利大厅奖励
        CG_RequestFuLiDaTingReward = 969,
        //返回给客户端说 奖励获得成功
        GC_ReceiveFuLiDaTingReward = 970,

        /// <summary>
        /// WorldServerInfo is both a message with its own id and the element type of the world list
        /// messages.
        /// </summary>
        WorldServerInfo = 971,
        //请求新版服务器列表
        CG_WorldServerList_Ask = 972,
        GC_WorldServerList_Ret = 973,
        /// <summary>
        /// SS_UpdateWorldInfo carries one WorldServerInfo, while SS_SyncWorldInfo at 975 carries a
        /// list of them.
        /// </summary>
        SS_UpdateWorldInfo = 974,
        SS_SyncWorldInfo = 975,

        //请求进入海岛大乱斗
        SS_ReqGoIsland = 976,
        /// <summary>
        /// SS_SaveDataToNativeServer and SS_GoBackToNativeServer sit between the island request at
        /// 976 and its result at 979.
        /// </summary>
        SS_SaveDataToNativeServer = 977,
        SS_GoBackToNativeServer = 978,
        SS_RetGoIsland = 979,
        //发送跨服消息
        SS_TransToOtherWorldMsg = 980,
    }


    public partial class GC_DispatchEventList
    {
        public partial class GC_SearchFriend_Ret
        {
            public partial class GC_TianDaoShengYuanRank
            {
                /// <summary>
                /// Adds vRank as field 2; the initializer makes a message with no rank entries read
                /// back as an empty list rather than null.
                /// </summary>
                [global::ProtoBuf.ProtoMember(2)]
                public List<SMDTianDaoShengYuanRank> vRank = new List<SMDTianDaoShengYuanRank>();
            }


            /// <summary>
            /// Carries only the item guid. With IsRequired, protobuf-net writes field 1 even when
            /// Guid is 0, so the value is always on the wire.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.CG_EquipBenYuan), global::ProtoBuf.ProtoContract]
            public class CG_EquipBenYuan
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public long Guid;
                public bool GuidSpecified { get { return Guid != null; } }
            }


            /// <summary>
            /// The reply echoes the same single guid at field 1 rather than returning an item unit.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.GC_EquipBenYuan_Ret), global::ProtoBuf.ProtoContract]
            public class GC_EquipBenYuan_Ret
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public long Guid;
                public bool GuidSpecified { get { return Guid != null; } }
            }


            /// <summary>
            /// Same one-field shape as CG_EquipBenYuan, only under id 937.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.CG_UnEquipBenYuan), global::ProtoBuf.ProtoContract]
            public class CG_UnEquipBenYuan
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public long Guid;
                public bool GuidSpecified { get { return Guid != null; } }
            }


            /// <summary>
            /// The reply again echoes just the guid at field 1.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.GC_UnEquipBenYuan_Ret), global::ProtoBuf.ProtoContract]
            public class GC_UnEquipBenYuan_Ret
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public long Guid;
                public bool GuidSpecified { get { return Guid != null; } }
            }


            /// <summary>
            /// Field numbers, not declaration order, set the layout: Guid is field 1, List is field
            /// 2 and IsDouble is field 3, even though List is declared first.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.CG_BenYuanItemLevelUp), global::ProtoBuf.ProtoContract]
            public class CG_BenYuanItemLevelUp
            {
                /// <summary>
                /// A repeated field without IsPacked is written as one tag-2 entry per element, so
                /// three guids give three entries, and an empty list writes nothing.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(2)]
                public List<long> List = new List<long>();
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public long Guid;
                public bool GuidSpecified { get { return Guid != null; } }
                /// <summary>
                /// bool is encoded as a varint 0 or 1, and IsRequired keeps a false value on the
                /// wire.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
                public bool IsDouble;
                public bool IsDoubleSpecified { get { return IsDouble != null; } }
            }


            /// <summary>
            /// Returns the whole updated SMDBenYuanItemUnit at field 1, not just its guid.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.GC_BenYuanItemLevelUp_Ret), global::ProtoBuf.ProtoContract]
            public class GC_BenYuanItemLevelUp_Ret
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public SMDBenYuanItemUnit Item;
                public bool ItemSpecified { get { return Item != null; } }
            }


            /// <summary>
            /// The step-up request carries only the guid, unlike the level-up request, which also
            /// carries a guid list and a flag.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.CG_BenYuanItemStepUp), global::ProtoBuf.ProtoContract]
            public class CG_BenYuanItemStepUp
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public long Guid;
                public bool GuidSpecified { get { return Guid != null; } }
            }


            /// <summary>
            /// Like the level-up reply, it returns the full item unit.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.GC_BenYuanItemStepUp_Ret), global::ProtoBuf.ProtoContract]
            public class GC_BenYuanItemStepUp_Ret
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public SMDBenYuanItemUnit Item;
                public bool ItemSpecified { get { return Item != null; } }
            }


            /// <summary>
            /// TargetId is field 1 and Guid is field 2. The two Specified properties come after
            /// both fields, which does not change the layout.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.CG_BenYuanCompound), global::ProtoBuf.ProtoContract]
            public class CG_BenYuanCompound
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public int TargetId;
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
                public long Guid;
                public bool TargetIdSpecified { get { return TargetId != null; } }
                public bool GuidSpecified { get { return Guid != null; } }
            }


            /// <summary>
            /// The compound reply also returns one SMDBenYuanItemUnit at field 1.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.GC_BenYuanCompound_Ret), global::ProtoBuf.ProtoContract]
            public class GC_BenYuanCompound_Ret
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public SMDBenYuanItemUnit Item;
                public bool ItemSpecified { get { return Item != null; } }
            }


            /// <summary>
            /// Holds a list of full item units at field 1. Because of the initializer, a message
            /// with no entries still yields an empty EquipList after reading.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.GC_AddBenYuanItem), global::ProtoBuf.ProtoContract]
            public class GC_AddBenYuanItem
            {
                [global::ProtoBuf.ProtoMemberAttribute(1)]
                public List<SMDBenYuanItemUnit> EquipList = new List<SMDBenYuanItemUnit>();
            }


            /// <summary>
            /// Carries only the guids of the items to remove, as repeated longs at field 1.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.GC_DeleteBenYuanItem), global::ProtoBuf.ProtoContract]
            public class GC_DeleteBenYuanItem
            {
                [global::ProtoBuf.ProtoMemberAttribute(1)]
                public List<long> ItemGuid = new List<long>();
            }


            /// <summary>
            /// Carries a boss id plus X and Z only; there is no Y coordinate. Each float is written
            /// as a fixed 4-byte value.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.CG_GoToPosition), global::ProtoBuf.ProtoContract]
            public class CG_GoToPosition
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public int BossId;
                public bool BossIdSpecified { get { return BossId != null; } }
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
                public float PosX;
                public bool PosXSpecified { get { return PosX != null; } }
                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
                public float PosZ;
                public bool PosZSpecified { get { return PosZ != null; } }
            }


            /// <summary>
            /// SceneId and SceneInstId take fields 1 and 2, which pushes PosX and PosZ to fields 3
            /// and 4. The payload therefore can't be read as a CG_GoToPosition, even though the two
            /// share field names.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.GC_GoToPosition), global::ProtoBuf.ProtoContract]
            public class GC_GoToPosition
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public int SceneId;
                public bool SceneIdSpecified { get { return SceneId != null; } }
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
                public int SceneInstId;
                public bool SceneInstIdSpecified { get { return SceneInstId != null; } }
                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
                public float PosX;
                public bool PosXSpecified { get { return PosX != null; } }
                [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
                public float PosZ;
                public bool PosZSpecified { get { return PosZ != null; } }
            }


            /// <summary>
            /// Has no fields, so its body serializes to zero bytes and the message id alone carries
            /// the request.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.CG_GuildZhaoJi_Ask), global::ProtoBuf.ProtoContract]
            public class CG_GuildZhaoJi_Ask
            {
            }


            /// <summary>
            /// Fields 1 to 6 describe the caller's guild position and the target player. Fields 7
            /// to 10 repeat the scene and position layout of GC_GoToPosition's fields 1 to 4, under
            /// shifted numbers.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.GC_GuildZhaoJi_Ret), global::ProtoBuf.ProtoContract]
            public class GC_GuildZhaoJi_Ret
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public int GuildPosition;
                public bool GuildPositionSpecified { get { return GuildPosition != null; } }
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
                public long TargetGuid;
                public bool TargetGuidSpecified { get { return TargetGuid != null; } }
                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
                public int TargetMenPai;
                public bool TargetMenPaiSpecified { get { return TargetMenPai != null; } }
                [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
                public int TargetLvl;
                public bool TargetLvlSpecified { get { return TargetLvl != null; } }
                [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
                public int TargetVipLvl;
                public bool TargetVipLvlSpecified { get { return TargetVipLvl != null; } }
                /// <summary>
                /// The only string in this reply; every other field is numeric.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true)]
                public string TargetName;
                public bool TargetNameSpecified { get { return TargetName != null; } }
                [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true)]
                public int SceneId;
                public bool SceneIdSpecified { get { return SceneId != null; } }
                [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = true)]
                public int SceneInstId;
                public bool SceneInstIdSpecified { get { return SceneInstId != null; } }
                [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = true)]
                public float PosX;
                public bool PosXSpecified { get { return PosX != null; } }
                [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = true)]
                public float PosZ;
                public bool PosZSpecified { get { return PosZ != null; } }
            }


            /// <summary>
            /// A guid, an int Type and a bool, at fields 1 to 3, all forced onto the wire by
            /// IsRequired even at 0 or false.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.CG_EquipZhuHun_Ask), global::ProtoBuf.ProtoContract]
            public class CG_EquipZhuHun_Ask
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public long EquipGuid;
                public bool EquipGuidSpecified { get { return EquipGuid != null; } }
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
                public int Type;
                public bool TypeSpecified { get { return Type != null; } }
                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
                public bool Succeed;
                public bool SucceedSpecified { get { return Succeed != null; } }
            }


            /// <summary>
            /// The reply returns the whole SMDEquipItem at field 1.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.GC_EquipZhuHun_Ret), global::ProtoBuf.ProtoContract]
            public class GC_EquipZhuHun_Ret
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public SMDEquipItem EquipItem;
                public bool EquipItemSpecified { get { return EquipItem != null; } }
            }


            /// <summary>
            /// Unlock, level-up and QiLing requests all share this one-int shape at field 1, and
            /// only their message ids tell them apart.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.CG_UnlockLingBao_Ask), global::ProtoBuf.ProtoContract]
            public class CG_UnlockLingBao_Ask
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public int Id;
                public bool IdSpecified { get { return Id != null; } }
            }


            /// <summary>
            /// Each LingBao reply returns an SMDLingBaoUnit at field 1, under a different field
            /// name per message.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.GC_UnlockLingBao_Ret), global::ProtoBuf.ProtoContract]
            public class GC_UnlockLingBao_Ret
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public SMDLingBaoUnit UnlockUnit;
                public bool UnlockUnitSpecified { get { return UnlockUnit != null; } }
            }


            [global::MessageAttribute((ushort)DispatchEventListMsgType.CG_LingBaoLevelUp_Ask), global::ProtoBuf.ProtoContract]
            public class CG_LingBaoLevelUp_Ask
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public int Id;
                public bool IdSpecified { get { return Id != null; } }
            }


            /// <summary>
            /// Same layout as the unlock reply; only the field name and the id differ.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.GC_LingBaoLevelUp_Ret), global::ProtoBuf.ProtoContract]
            public class GC_LingBaoLevelUp_Ret
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public SMDLingBaoUnit LevelUpUnit;
                public bool LevelUpUnitSpecified { get { return LevelUpUnit != null; } }
            }


            [global::MessageAttribute((ushort)DispatchEventListMsgType.CG_LingBaoQiLing_Ask), global::ProtoBuf.ProtoContract]
            public class CG_LingBaoQiLing_Ask
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public int Id;
                public bool IdSpecified { get { return Id != null; } }
            }


            /// <summary>
            /// Same single-unit layout at field 1.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.GC_LingBaoQiLing_Ret), global::ProtoBuf.ProtoContract]
            public class GC_LingBaoQiLing_Ret
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public SMDLingBaoUnit QiLingUnit;
                public bool QiLingUnitSpecified { get { return QiLingUnit != null; } }
            }


            /// <summary>
            /// Lists the guids to decompose as repeated longs; an empty list writes nothing and
            /// reads back as empty.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.CG_LingBaoDecompose_Ask), global::ProtoBuf.ProtoContract]
            public class CG_LingBaoDecompose_Ask
            {
                [global::ProtoBuf.ProtoMemberAttribute(1)]
                public List<long> DecomposeList = new List<long>();
            }


            /// <summary>
            /// The horn text is a single required string at field 1.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.CG_GuildHorn_Ask), global::ProtoBuf.ProtoContract]
            public class CG_GuildHorn_Ask
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public string Str;
                public bool StrSpecified { get { return Str != null; } }
            }


            /// <summary>
            /// The reply holds only an int result code at field 1.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.GC_GuildHorn_Ret), global::ProtoBuf.ProtoContract]
            public class GC_GuildHorn_Ret
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public int Ret_Type;
                public bool Ret_TypeSpecified { get { return Ret_Type != null; } }
            }


            // ##SERVER_2_SERVER##

            [global::MessageAttribute((ushort)DispatchEventListMsgType.SS_WorldDropNotice), global::ProtoBuf.ProtoContract]
            public class SS_WorldDropNotice
            {
                /// <summary>
                /// The payload combines two nested contract types, a bool and an int, at fields 1
                /// to 4.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public DropItemNotice Notice;
                public bool NoticeSpecified { get { return Notice != null; } }
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
                public ChatShowEquip ChatEquip;
                public bool ChatEquipSpecified { get { return ChatEquip != null; } }
                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
                public bool IsTop;
                public bool IsTopSpecified { get { return IsTop != null; } }

                /// <summary>
                /// With IsRequired, a NoticeType of 0 is still written at field 4.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
                public int NoticeType;
                public bool NoticeTypeSpecified { get { return NoticeType != null; } }
            }

            /// <summary>
            /// RespawnTime is a long, while KillTime and Data are ints, so they are written as
            /// separate varints of different ranges.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.SS_WorldBossDie), global::ProtoBuf.ProtoContract]
            public class SS_WorldBossDie
            {
                /// <summary>
                /// An int id at field 1, the same width as the id in SS_WorldBossDateDel.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public int Id;
                public bool IdSpecified { get { return Id != null; } }
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
                public long RespawnTime;
                public bool RespawnTimeSpecified { get { return RespawnTime != null; } }
                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
                public string KillName;
                public bool KillNameSpecified { get { return KillName != null; } }
                [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
                public int KillTime;
                public bool KillTimeSpecified { get { return KillTime != null; } }

                [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
                public int Data;
                public bool DataSpecified { get { return Data != null; } }
            }

            /// <summary>
            /// Carries only the int id at field 1.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.SS_WorldBossDateDel), global::ProtoBuf.ProtoContract]
            public class SS_WorldBossDateDel
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public int Id;
                public bool IdSpecified { get { return Id != null; } }
            }

            /// <summary>
            /// A single int count at field 1.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.SS_RefreshWorldBossDAU), global::ProtoBuf.ProtoContract]
            public class SS_RefreshWorldBossDAU
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public int Count; //单服玩家数据
                public bool CountSpecified { get { return Count != null; } }
            }

            /// <summary>
            /// Mixes repeated fields (1, 4, 5) with optional longs (2, 3).
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.SS_SyncWorldBossRefresh), global::ProtoBuf.ProtoContract]
            public class SS_SyncWorldBossRefresh
            {
                [global::ProtoBuf.ProtoMemberAttribute(1)]
                public List<SMDBossData> BossDataList = new List<SMDBossData>();
                /// <summary>
                /// IsRequired = false lets protobuf-net skip a default value. A RefreshTime of 0 is
                /// not written and reads back as 0, the same as an absent field.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false)]
                public long RefreshTime;
                public bool RefreshTimeSpecified { get { return RefreshTime != null; } }
                /// <summary>
                /// Follows the same rule as RefreshTime: a LifeTime of 0 is omitted on write.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false)]
                public long LifeTime;
                public bool LifeTimeSpecified { get { return LifeTime != null; } }
                /// <summary>
                /// ShenShiTuTengTime and ShenShiBossTime are independent lists, and nothing in the
                /// contract keeps their lengths equal.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(4)]
                public List<long> ShenShiTuTengTime = new List<long>();
                [global::ProtoBuf.ProtoMemberAttribute(5)]
                public List<long> ShenShiBossTime = new List<long>();
            }


            /// <summary>
            /// Carries the guid of the player to look up at field 1.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.CG_LookOtherWorldPlayer), global::ProtoBuf.ProtoContract]
            public class CG_LookOtherWorldPlayer
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public long Guid;
                public bool GuidSpecified { get { return Guid != null; } }
            }

            /// <summary>
            /// The list of ints at field 1 is the only payload; an empty list writes no bytes.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.GC_FuLiDaTingData), global::ProtoBuf.ProtoContract]
            public class GC_FuLiDaTingData
            {
                [global::ProtoBuf.ProtoMemberAttribute(1)]
                public List<int> List = new List<int>();
            }

            /// <summary>
            /// Id is required at field 1, while isUseBindYuanBao at field 2 is optional.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.CG_RequestFuLiDaTingReward), global::ProtoBuf.ProtoContract]
            public class CG_RequestFuLiDaTingReward
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public int Id;
                public bool IdSpecified { get { return Id != null; } }
                /// <summary>
                /// Being optional, false is not written, and the receiver reads false whether the
                /// field was sent as false or left out.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false)]
                public bool isUseBindYuanBao;//是否使用绑定元宝
                public bool isUseBindYuanBaoSpecified { get { return isUseBindYuanBao != null; } }
            }

            /// <summary>
            /// The reply echoes only the int Id.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.GC_ReceiveFuLiDaTingReward), global::ProtoBuf.ProtoContract]
            public class GC_ReceiveFuLiDaTingReward
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public int Id;
                public bool IdSpecified { get { return Id != null; } }
            }

            /// <summary>
            /// Has no fields; the request is its message id alone.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.CG_WorldServerList_Ask), global::ProtoBuf.ProtoContract]
            public class CG_WorldServerList_Ask
            {
            }

            /// <summary>
            /// Eleven required fields, so every number and string is written on each send. The same
            /// type is nested in the list and update messages below.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.WorldServerInfo), global::ProtoBuf.ProtoContract]
            public class WorldServerInfo
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public int WorldId;
                public bool WorldIdSpecified { get { return WorldId != null; } }

                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
                public string TopGuildName;
                public bool TopGuildNameSpecified { get { return TopGuildName != null; } }

                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
                public string TopPlayerName;
                public bool TopPlayerNameSpecified { get { return TopPlayerName != null; } }

                [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
                public long FanRongPoint;
                public bool FanRongPointSpecified { get { return FanRongPoint != null; } }

                [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
                public int RankNum;
                public bool RankNumSpecified { get { return RankNum != null; } }

                [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true)]
                public string ServerName;
                public bool ServerNameSpecified { get { return ServerName != null; } }

                [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true)]
                public string PlatformName;
                public bool PlatformNameSpecified { get { return PlatformName != null; } }

                /// <summary>
                /// The IP addresses are carried as plain strings, and the port as a separate int at
                /// field 10.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = true)]
                public string InternalIp;
                public bool InternalIpSpecified { get { return InternalIp != null; } }

                [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = true)]
                public string ExternalIp;
                public bool ExternalIpSpecified { get { return ExternalIp != null; } }

                [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = true)]
                public int ClientPort;
                public bool ClientPortSpecified { get { return ClientPort != null; } }

                /// <summary>
                /// An int at field 11 written even when 0, because IsRequired is set.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = true)]
                public int NextMatchTime;
                public bool NextMatchTimeSpecified { get { return NextMatchTime != null; } }
            }

            /// <summary>
            /// Field 1 repeats WorldServerInfo, once per world; an empty list writes nothing.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.GC_WorldServerList_Ret), global::ProtoBuf.ProtoContract]
            public class GC_WorldServerList_Ret
            {
                [global::ProtoBuf.ProtoMemberAttribute(1)]
                public List<WorldServerInfo> WorldServerList = new List<WorldServerInfo>();
            }

            /// <summary>
            /// One WorldServerInfo at field 1. The bytes for one instance match those of an
            /// SS_SyncWorldInfo holding a one-element list, since singular and repeated message
            /// fields share a wire form.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.SS_UpdateWorldInfo), global::ProtoBuf.ProtoContract]
            public class SS_UpdateWorldInfo
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public WorldServerInfo Info;
                public bool InfoSpecified { get { return Info != null; } }
            }

            /// <summary>
            /// Same field number and element type as GC_WorldServerList_Ret, only under a different
            /// message id.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.SS_SyncWorldInfo), global::ProtoBuf.ProtoContract]
            public class SS_SyncWorldInfo
            {
                [global::ProtoBuf.ProtoMemberAttribute(1)]
                public List<WorldServerInfo> WorldServerList = new List<WorldServerInfo>();
            }

            /// <summary>
            /// Every field here is optional, so ints equal to 0 and null strings or objects are
            /// left off the wire.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.SS_ReqGoIsland), global::ProtoBuf.ProtoContract]
            public class SS_ReqGoIsland
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false)]
                public string GuildName;
                public bool GuildNameSpecified { get { return GuildName != null; } }

                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false)]
                public int GuildPosition;
                public bool GuildPositionSpecified { get { return GuildPosition != null; } }

                /// <summary>
                /// The full user data travels as a nested SMDFullUserData at field 3.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false)]
                public SMDFullUserData PlayerData;
                public bool PlayerDataSpecified { get { return PlayerData != null; } }

                [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false)]
                public int SceneId;
                public bool SceneIdSpecified { get { return SceneId != null; } }

                /// <summary>
                /// Optional string at field 5; a null session writes nothing.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false)]
                public string PlayerSession;
                public bool PlayerSessionSpecified { get { return PlayerSession != null; } }

                [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false)]
                public int WorldId;
                public bool WorldIdSpecified { get { return WorldId != null; } }
            }

            /// <summary>
            /// Both fields are required, so PlayerData and NextStep are written on every send.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.SS_SaveDataToNativeServer), global::ProtoBuf.ProtoContract]
            public class SS_SaveDataToNativeServer
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public SMDFullUserData PlayerData;
                public bool PlayerDataSpecified { get { return PlayerData != null; } }

                /// <summary>
                /// NextStep is an int written even when 0.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
                public int NextStep;
                public bool NextStepSpecified { get { return NextStep != null; } }
            }

            /// <summary>
            /// A required bool and a required guid at fields 1 and 2.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.SS_GoBackToNativeServer), global::ProtoBuf.ProtoContract]
            public class SS_GoBackToNativeServer
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public bool IsSafeGoBack;
                public bool IsSafeGoBackSpecified { get { return IsSafeGoBack != null; } }

                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
                public long Charguid;
                public bool CharguidSpecified { get { return Charguid != null; } }
            }

            /// <summary>
            /// Only Result and Charguid are required. WorldId, ServerIp and ServerPort are
            /// optional, so a ServerPort of 0 and an absent port read back the same.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.SS_RetGoIsland), global::ProtoBuf.ProtoContract]
            public class SS_RetGoIsland
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public int Result;
                public bool ResultSpecified { get { return Result != null; } }

                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
                public long Charguid;
                public bool CharguidSpecified { get { return Charguid != null; } }

                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false)]
                public int WorldId;
                public bool WorldIdSpecified { get { return WorldId != null; } }

                /// <summary>
                /// Optional string at field 4, left off the wire when null.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false)]
                public string ServerIp;
                public bool ServerIpSpecified { get { return ServerIp != null; } }

                [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false)]
                public int ServerPort;
                public bool ServerPortSpecified { get { return ServerPort != null; } }
            }

            /// <summary>
            /// Wraps another message as raw bytes for a target world id.
            /// </summary>
            [global::MessageAttribute((ushort)DispatchEventListMsgType.SS_TransToOtherWorldMsg), global::ProtoBuf.ProtoContract]
            public class SS_TransToOtherWorldMsg
            {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
                public int WorldId;
                public bool WorldIdSpecified { get { return WorldId != null; } }

                /// <summary>
                /// byte[] is written as a length-delimited field. A 40-byte inner payload becomes
                /// the field tag, the length 40, then those 40 bytes, and this contract does not
                /// parse the inner bytes.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
                public byte[] MsgBytes;
                public bool MsgBytesSpecified { get { return MsgBytes != null; } }
            }
        }
    }

    #endregion
}
