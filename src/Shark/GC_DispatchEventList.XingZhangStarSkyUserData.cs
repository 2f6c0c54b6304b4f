/*
 * Declares protobuf-net message contracts, each tagged with a Message number from 1128 to 1167 and
 * with ProtoContract, and nested as partial classes inside GC_DispatchEventList and
 * GC_SearchFriend_Ret. Classes whose names end in _Ask and _Ret mostly sit on adjacent numbers and
 * carry matching fields. For example, 1133 and 1134 each hold a single Int64 Guid. Members are
 * identified on the wire by their ProtoMember numbers, not by their names, so a number must stay
 * fixed once both ends use it. Most scalar members have a read-only XSpecified property beside
 * them, the naming pattern protobuf-net checks before writing member X. SMDFullUserData bundles
 * seven members into one payload, including the 72-field SMDBaseData record declared after it.
 */
using System;
using System.Collections.Generic;
using Shark;
using ProtoBuf;
using Lidgren.Network;

namespace Shark
{
    public partial class GC_DispatchEventList
    {

        public partial class GC_SearchFriend_Ret
        {

            public partial class CG_ChaoFanXunBao_Ask
            {

                /// <summary>
                /// Supplies the PageIdSpecified flag that protobuf-net checks before writing
                /// PageId; the flag is false only when PageId is null.
                /// </summary>
                public bool PageIdSpecified
                {
                    get { return this.PageId != null; }
                }

                /// <summary>
                /// Works the same way for Type: false only while Type is null, true for any other
                /// value.
                /// </summary>
                public bool TypeSpecified
                {
                    get { return this.Type != null; }
                }
            }

            /// <summary>
            /// Message number 1128 starts the consecutive run, one number per class, that ends at
            /// 1167 on SMDBaseData; the ProtoContract beside it is what lets protobuf-net serialize
            /// the class.
            /// </summary>
            [Message((UInt16)1128), ProtoContract]

            public class GC_ChaoFanXunBao_Ret
            {

                /// <summary>
                /// IsRequired makes protobuf-net write this field even when it holds 0, so the
                /// reader always receives an explicit XunBaoType.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public int XunBaoType;

                public bool XunBaoTypeSpecified
                {
                    // XunBaoType is an int, a value type, so the null comparison holds for every
                    // value, zero included, and this flag always reads true.
                    get { return this.XunBaoType != null; }
                }

                /// <summary>
                /// This is a repeated field. It is initialized so that deserialization appends into
                /// it and it is never null, even when nothing arrives; an empty list puts no bytes
                /// on the wire.
                /// </summary>
                [ProtoMember(2)]
                public List<int> ItemId = new List<int>();

                /// <summary>
                /// ItemCount is a repeated field separate from ItemId. Nothing in this class ties
                /// their lengths together, so pairing by index, such as ItemId[0] with
                /// ItemCount[0], holds only if the sender fills both lists in step.
                /// </summary>
                [ProtoMember(3)]
                public List<int> ItemCount = new List<int>();

                /// <summary>
                /// Field numbers, not declaration order, identify members on the wire, so a new
                /// member needs an unused number instead of a renumbering of 4 onward.
                /// </summary>
                [ProtoMember(4, IsRequired = true)]
                public int AddTreasureMoney;

                public bool AddTreasureMoneySpecified
                {
                    // As with XunBaoType, an int is never null, so this reports true for 0 as well
                    // as for any other amount.
                    get { return this.AddTreasureMoney != null; }
                }

                /// <summary>
                /// AddRuneMoney is required too, so a zero is still sent explicitly as field 5.
                /// </summary>
                [ProtoMember(5, IsRequired = true)]
                public int AddRuneMoney;

                public bool AddRuneMoneySpecified
                {
                    get { return this.AddRuneMoney != null; }
                }

                /// <summary>
                /// Elements keep the order in which they arrive, because deserialization adds each
                /// decoded entry to the end of the list.
                /// </summary>
                [ProtoMember(6)]
                public List<SMDEquipItem> EquipItem = new List<SMDEquipItem>();
            }

            /// <summary>
            /// Message 1129 carries only a PageId, which is sent even when it is 0 because the
            /// member is required.
            /// </summary>
            [Message((UInt16)1129), ProtoContract]

            public class CG_OpenChaoFanXunBao_Ask
            {

                [ProtoMember(1, IsRequired = true)]
                public int PageId;

                public bool PageIdSpecified
                {
                    // Here PageId is declared as an int, so the null test always passes and this
                    // flag is constantly true.
                    get { return this.PageId != null; }
                }
            }

            /// <summary>
            /// Message 1130 holds two independent repeated int fields and a required EndTime;
            /// nothing in this class enforces equal list lengths.
            /// </summary>
            [Message((UInt16)1130), ProtoContract]

            public class GC_OpenChaoFanXunBao_Ret
            {

                /// <summary>
                /// Without IsPacked, protobuf-net writes each id as its own tagged varint, so three
                /// ids cost three field-1 tags; an empty list writes nothing.
                /// </summary>
                [ProtoMember(1)]
                public List<int> ItemIdList = new List<int>();

                [ProtoMember(2)]
                public List<int> ItemNumList = new List<int>();

                /// <summary>
                /// Because EndTime is required, it goes on the wire even as 0, so the reader cannot
                /// tell an unset value from an explicit zero.
                /// </summary>
                [ProtoMember(3, IsRequired = true)]
                public int EndTime;

                public bool EndTimeSpecified
                {
                    get { return this.EndTime != null; }
                }
            }

            /// <summary>
            /// Message 1131 wraps a single required int and nothing else.
            /// </summary>
            [Message((UInt16)1131), ProtoContract]

            public class GC_SendChaoFanXunBaoValue
            {

                [ProtoMember(1, IsRequired = true)]
                public int ChaoFanXunBaoValue;

                public bool ChaoFanXunBaoValueSpecified
                {
                    get { return this.ChaoFanXunBaoValue != null; }
                }
            }

            /// <summary>
            /// CG_OpenShopPanel has no members, so its serialized body is empty and only its
            /// message number distinguishes it.
            /// </summary>
            [Message((UInt16)1132), ProtoContract]

            public class CG_OpenShopPanel
            {
            }

            /// <summary>
            /// Messages 1133 through 1136 each carry just one required Int64 Guid, so the equip and
            /// unequip pairs share an identical wire layout and only the message number tells them
            /// apart.
            /// </summary>
            [Message((UInt16)1133), ProtoContract]

            public class CG_EquipXingZhang_Ask
            {

                /// <summary>
                /// Int64 and long are the same .NET type, so this Guid encodes exactly like the
                /// long fields elsewhere in the file; as a varint, a small positive Guid takes few
                /// bytes while a negative one takes ten.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public Int64 Guid;

                public bool GuidSpecified
                {
                    // The Int64 Guid is never null, so this returns true even for Guid 0.
                    get { return this.Guid != null; }
                }
            }

            [Message((UInt16)1134), ProtoContract]

            public class GC_EquipXingZhang_Ret
            {

                [ProtoMember(1, IsRequired = true)]
                public Int64 Guid;

                public bool GuidSpecified
                {
                    get { return this.Guid != null; }
                }
            }

            [Message((UInt16)1135), ProtoContract]

            public class CG_UnEquipXingZhang_Ask
            {

                [ProtoMember(1, IsRequired = true)]
                public Int64 Guid;

                public bool GuidSpecified
                {
                    get { return this.Guid != null; }
                }
            }

            [Message((UInt16)1136), ProtoContract]

            public class GC_UnEquipXingZhang_Ret
            {

                [ProtoMember(1, IsRequired = true)]
                public Int64 Guid;

                public bool GuidSpecified
                {
                    get { return this.Guid != null; }
                }
            }

            /// <summary>
            /// Message 1137 carries a batch of SMDXingZhangItemUnit entries in one repeated field;
            /// an empty batch serializes to zero bytes.
            /// </summary>
            [Message((UInt16)1137), ProtoContract]

            public class GC_AddXingZhangItem
            {

                /// <summary>
                /// Merging a message into an existing instance appends to this list rather than
                /// replacing it.
                /// </summary>
                [ProtoMember(1)]
                public List<SMDXingZhangItemUnit> ItemList = new List<SMDXingZhangItemUnit>();
            }

            [Message((UInt16)1138), ProtoContract]

            public class GC_DeleteXingZhangItem
            {

                /// <summary>
                /// ItemGuid holds Int64 values only, with no counts or items; duplicates are kept
                /// as sent, since a List does not remove them.
                /// </summary>
                [ProtoMember(1)]
                public List<Int64> ItemGuid = new List<Int64>();
            }

            /// <summary>
            /// Messages 1139 and 1140 have no members, so each is sent as a bare message number
            /// with an empty body.
            /// </summary>
            [Message((UInt16)1139), ProtoContract]

            public class CG_RefreshXingZhangNewStat_Ask
            {
            }

            [Message((UInt16)1140), ProtoContract]

            public class GC_RefreshXingZhangNewStat_Ret
            {
            }

            [Message((UInt16)1141), ProtoContract]

            public class CG_XingZhangItemLevelUp_Ask
            {

                [ProtoMember(1, IsRequired = true)]
                public Int64 Guid;

                public bool GuidSpecified
                {
                    get { return this.Guid != null; }
                }

                /// <summary>
                /// List holds long values under field 2, alongside the single Guid in field 1; long
                /// and Int64 are one type, so both encode the same way.
                /// </summary>
                [ProtoMember(2)]
                public List<long> List = new List<long>();
            }

            [Message((UInt16)1142), ProtoContract]

            public class GC_XingZhangItemLevelUp_Ret
            {

                [ProtoMember(1, IsRequired = true)]
                public SMDXingZhangItemUnit Item;

                public bool ItemSpecified
                {
                    // Unlike the int flags, this one can be false: it reads false exactly when
                    // Item is null.
                    get { return this.Item != null; }
                }
            }

            /// <summary>
            /// Message 1143 has the layout of 1141 without the repeated List field, just one
            /// required Guid.
            /// </summary>
            [Message((UInt16)1143), ProtoContract]

            public class CG_XingZhangItemStepUp_Ask
            {

                [ProtoMember(1, IsRequired = true)]
                public Int64 Guid;

                public bool GuidSpecified
                {
                    get { return this.Guid != null; }
                }
            }

            [Message((UInt16)1144), ProtoContract]

            public class GC_XingZhangItemStepUp_Ret
            {

                [ProtoMember(1, IsRequired = true)]
                public SMDXingZhangItemUnit Item;

                public bool ItemSpecified
                {
                    // ItemSpecified again tracks a reference: true once Item is assigned, false
                    // while it is null.
                    get { return this.Item != null; }
                }
            }

            /// <summary>
            /// The asks 1145 and 1147 each send one Guid, while the replies 1146 and 1148 add a
            /// required SeasonId as field 2.
            /// </summary>
            [Message((UInt16)1145), ProtoContract]

            public class CG_FavXingZhang_Ask
            {

                [ProtoMember(1, IsRequired = true)]
                public Int64 Guid;

                public bool GuidSpecified
                {
                    get { return this.Guid != null; }
                }
            }

            [Message((UInt16)1146), ProtoContract]

            public class GC_FavXingZhang_Ret
            {

                [ProtoMember(1, IsRequired = true)]
                public Int64 Guid;

                public bool GuidSpecified
                {
                    get { return this.Guid != null; }
                }

                /// <summary>
                /// SeasonId is field 2 and, being required, is sent even as 0.
                /// </summary>
                [ProtoMember(2, IsRequired = true)]
                public int SeasonId;

                public bool SeasonIdSpecified
                {
                    get { return this.SeasonId != null; }
                }
            }

            [Message((UInt16)1147), ProtoContract]

            public class CG_UnFavXingZhang_Ask
            {

                [ProtoMember(1, IsRequired = true)]
                public Int64 Guid;

                public bool GuidSpecified
                {
                    get { return this.Guid != null; }
                }
            }

            [Message((UInt16)1148), ProtoContract]

            public class GC_UnFavXingZhang_Ret
            {

                [ProtoMember(1, IsRequired = true)]
                public Int64 Guid;

                public bool GuidSpecified
                {
                    get { return this.Guid != null; }
                }

                [ProtoMember(2, IsRequired = true)]
                public int SeasonId;

                public bool SeasonIdSpecified
                {
                    get { return this.SeasonId != null; }
                }
            }

            /// <summary>
            /// Ask 1149 and reply 1150 have identical members, SeasonId then AttrType, so the two
            /// ints of one map field for field onto the other.
            /// </summary>
            [Message((UInt16)1149), ProtoContract]

            public class CG_XingZhangChangeSeasonAttrType_Ask
            {

                [ProtoMember(1, IsRequired = true)]
                public int SeasonId;

                public bool SeasonIdSpecified
                {
                    get { return this.SeasonId != null; }
                }

                [ProtoMember(2, IsRequired = true)]
                public int AttrType;

                public bool AttrTypeSpecified
                {
                    get { return this.AttrType != null; }
                }
            }

            [Message((UInt16)1150), ProtoContract]

            public class GC_XingZhangChangeSeasonAttrType_Ret
            {

                [ProtoMember(1, IsRequired = true)]
                public int SeasonId;

                public bool SeasonIdSpecified
                {
                    get { return this.SeasonId != null; }
                }

                [ProtoMember(2, IsRequired = true)]
                public int AttrType;

                public bool AttrTypeSpecified
                {
                    get { return this.AttrType != null; }
                }
            }

            /// <summary>
            /// The decompose ask and reply, 1151 and 1152, each carry one required Guid.
            /// </summary>
            [Message((UInt16)1151), ProtoContract]

            public class CG_XingZhangDecompose_Ask
            {

                [ProtoMember(1, IsRequired = true)]
                public Int64 Guid;

                public bool GuidSpecified
                {
                    get { return this.Guid != null; }
                }
            }

            [Message((UInt16)1152), ProtoContract]

            public class GC_XingZhangDecompose_Ret
            {

                [ProtoMember(1, IsRequired = true)]
                public Int64 Guid;

                public bool GuidSpecified
                {
                    get { return this.Guid != null; }
                }
            }

            [Message((UInt16)1153), ProtoContract]

            public class CG_XingZhangSell_Ask
            {

                /// <summary>
                /// SellList is a repeated Int64 field; a request with nothing in it sends an empty
                /// list and puts no bytes for field 1 on the wire.
                /// </summary>
                [ProtoMember(1)]
                public List<Int64> SellList = new List<Int64>();
            }

            [Message((UInt16)1154), ProtoContract]

            public class GC_XingZhangRefreshSeasonData
            {

                /// <summary>
                /// SeasonData is a single required SMDXingZhangSeasonEquipData member;
                /// SeasonDataSpecified below is false only while it is null.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public SMDXingZhangSeasonEquipData SeasonData;

                public bool SeasonDataSpecified
                {
                    get { return this.SeasonData != null; }
                }
            }

            /// <summary>
            /// Messages 1155 to 1158 each lead with a required int as field 1, which is Type except
            /// for BagId in 1158; 1156 and 1158 add a SkillId as field 2.
            /// </summary>
            [Message((UInt16)1155), ProtoContract]

            public class CG_StarSkyLevelUp_Ask
            {

                [ProtoMember(1, IsRequired = true)]
                public int Type;

                public bool TypeSpecified
                {
                    get { return this.Type != null; }
                }
            }

            [Message((UInt16)1156), ProtoContract]

            public class CG_StarSkyUnLockSkill_Ask
            {

                [ProtoMember(1, IsRequired = true)]
                public int Type;

                public bool TypeSpecified
                {
                    get { return this.Type != null; }
                }

                [ProtoMember(2, IsRequired = true)]
                public int SkillId;

                public bool SkillIdSpecified
                {
                    get { return this.SkillId != null; }
                }
            }

            [Message((UInt16)1157), ProtoContract]

            public class CG_StarSkyMoneyTree_Ask
            {

                [ProtoMember(1, IsRequired = true)]
                public int Type;

                public bool TypeSpecified
                {
                    get { return this.Type != null; }
                }
            }

            [Message((UInt16)1158), ProtoContract]

            public class CG_StarSkyYinSKillBag_Ask
            {

                [ProtoMember(1, IsRequired = true)]
                public int BagId;

                public bool BagIdSpecified
                {
                    get { return this.BagId != null; }
                }

                /// <summary>
                /// If field 2 is absent, SkillId keeps its default 0, so the receiver cannot tell
                /// an omitted SkillId from an explicit zero.
                /// </summary>
                [ProtoMember(2, IsRequired = false)]
                public int SkillId;

                public bool SkillIdSpecified
                {
                    get { return this.SkillId != null; }
                }
            }

            [Message((UInt16)1159), ProtoContract]

            public class CG_StarSkyFenJie_Ask
            {

                /// <summary>
                /// ItemGuids carries the Int64 guids for one request, and their order on the wire
                /// follows the list order.
                /// </summary>
                [ProtoMember(1)]
                public List<Int64> ItemGuids = new List<Int64>();
            }

            [Message((UInt16)1160), ProtoContract]

            public class GC_StarSkyLevelUp_Ret
            {

                /// <summary>
                /// YangLevel and YinLevel are both optional; a field that does not arrive leaves
                /// its int at 0 after deserialization.
                /// </summary>
                [ProtoMember(1, IsRequired = false)]
                public int YangLevel;

                public bool YangLevelSpecified
                {
                    get { return this.YangLevel != null; }
                }

                [ProtoMember(2, IsRequired = false)]
                public int YinLevel;

                public bool YinLevelSpecified
                {
                    // YinLevelSpecified reads true even when field 2 never arrived, because an int
                    // compares unequal to null for every value, so it does not show whether
                    // YinLevel was on the wire.
                    get { return this.YinLevel != null; }
                }
            }

            [Message((UInt16)1161), ProtoContract]

            public class GC_StarSkyYinSKillBag_Ret
            {

                /// <summary>
                /// Index and SkillId are both required ints, written even when 0.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public int Index;

                public bool IndexSpecified
                {
                    get { return this.Index != null; }
                }

                [ProtoMember(2, IsRequired = true)]
                public int SkillId;

                public bool SkillIdSpecified
                {
                    get { return this.SkillId != null; }
                }
            }

            [Message((UInt16)1162), ProtoContract]

            public class GC_StarSkyMoneyTree_Ret
            {

                /// <summary>
                /// This has the same shape as CG_StarSkyFenJie_Ask, message 1159: one repeated
                /// Int64 list named ItemGuids under field 1.
                /// </summary>
                [ProtoMember(1)]
                public List<Int64> ItemGuids = new List<Int64>();
            }

            [Message((UInt16)1163), ProtoContract]

            public class GC_StarSkySkill_Ret
            {

                [ProtoMember(1, IsRequired = true)]
                public int SkillId;

                public bool SkillIdSpecified
                {
                    get { return this.SkillId != null; }
                }

                /// <summary>
                /// Ret is field 2, between SkillId and YinSkillLevel; all three are required, so
                /// each is written even when 0.
                /// </summary>
                [ProtoMember(2, IsRequired = true)]
                public int Ret;

                public bool RetSpecified
                {
                    get { return this.Ret != null; }
                }

                [ProtoMember(3, IsRequired = true)]
                public int YinSkillLevel;

                public bool YinSkillLevelSpecified
                {
                    get { return this.YinSkillLevel != null; }
                }
            }

            [Message((UInt16)1164), ProtoContract]

            public class CG_StarSkyFangAn_Ask
            {

                /// <summary>
                /// FangAn and SkillId, both required ints, make up the whole request, and the reply
                /// below, 1165, has no members.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public int FangAn;

                public bool FangAnSpecified
                {
                    get { return this.FangAn != null; }
                }

                [ProtoMember(2, IsRequired = true)]
                public int SkillId;

                public bool SkillIdSpecified
                {
                    get { return this.SkillId != null; }
                }
            }

            /// <summary>
            /// GC_StarSkyFangAn_Ret is empty, so it carries no data beyond its message number.
            /// </summary>
            [Message((UInt16)1165), ProtoContract]

            public class GC_StarSkyFangAn_Ret
            {
            }

            /// <summary>
            /// SMDFullUserData groups seven reference-typed members under fields 1 to 7. Each has a
            /// Specified flag that is false while that member is null, unlike the int flags
            /// elsewhere in the file.
            /// </summary>
            [Message((UInt16)1166), ProtoContract]

            public class SMDFullUserData
            {

                /// <summary>
                /// basedata has the type of the SMDBaseData record declared right after this class.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public SMDBaseData basedata;

                public bool basedataSpecified
                {
                    get { return this.basedata != null; }
                }

                [ProtoMember(2, IsRequired = true)]
                public SMDBytesData bytesdata;

                public bool bytesdataSpecified
                {
                    get { return this.bytesdata != null; }
                }

                [ProtoMember(3, IsRequired = true)]
                public SMDMission mission;

                public bool missionSpecified
                {
                    get { return this.mission != null; }
                }

                [ProtoMember(4, IsRequired = true)]
                public SMDComItemBag bag;

                public bool bagSpecified
                {
                    get { return this.bag != null; }
                }

                [ProtoMember(5, IsRequired = true)]
                public SMDUserBinaryData binarydata;

                public bool binarydataSpecified
                {
                    get { return this.binarydata != null; }
                }

                [ProtoMember(6, IsRequired = true)]
                public SMDAuction auction;

                public bool auctionSpecified
                {
                    get { return this.auction != null; }
                }

                /// <summary>
                /// friend is the last of the seven members; any new member needs a field number
                /// that 1 to 7 do not already use.
                /// </summary>
                [ProtoMember(7, IsRequired = true)]
                public SMDFriend friend;

                public bool friendSpecified
                {
                    get { return this.friend != null; }
                }
            }

            [Message((UInt16)1167), ProtoContract]

            public partial class SMDBaseData
            {

                /// <summary>
                /// CharGuid is declared long, the same type as Int64, so it encodes exactly like
                /// the Int64 Guid fields of the other messages.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public long CharGuid;

                public bool CharGuidSpecified
                {
                    get { return this.CharGuid != null; }
                }

                /// <summary>
                /// Account is a string, so AccountSpecified below can be false: it is false exactly
                /// when Account is null, while an empty string still counts as specified.
                /// </summary>
                [ProtoMember(2, IsRequired = true)]
                public string Account;

                public bool AccountSpecified
                {
                    get { return this.Account != null; }
                }

                /// <summary>
                /// Name follows the same rule: null makes NameSpecified false, and any string,
                /// including an empty one, makes it true.
                /// </summary>
                [ProtoMember(3, IsRequired = true)]
                public string Name;

                public bool NameSpecified
                {
                    get { return this.Name != null; }
                }

                [ProtoMember(4, IsRequired = true)]
                public int Level;

                public bool LevelSpecified
                {
                    get { return this.Level != null; }
                }

                /// <summary>
                /// YuanBao is an int while Money and BindMoney are long, so YuanBao tops out at
                /// 2,147,483,647 whereas the long fields reach 9,223,372,036,854,775,807.
                /// </summary>
                [ProtoMember(5, IsRequired = true)]
                public int YuanBao;

                public bool YuanBaoSpecified
                {
                    get { return this.YuanBao != null; }
                }

                [ProtoMember(6, IsRequired = true)]
                public long Money;

                public bool MoneySpecified
                {
                    get { return this.Money != null; }
                }

                [ProtoMember(7, IsRequired = true)]
                public long BindMoney;

                public bool BindMoneySpecified
                {
                    get { return this.BindMoney != null; }
                }

                [ProtoMember(8, IsRequired = true)]
                public long Exp;

                public bool ExpSpecified
                {
                    get { return this.Exp != null; }
                }

                /// <summary>
                /// Hp is long while Ap, field 10, is int, so the two have different ranges.
                /// </summary>
                [ProtoMember(9, IsRequired = true)]
                public long Hp;

                public bool HpSpecified
                {
                    get { return this.Hp != null; }
                }

                [ProtoMember(10, IsRequired = true)]
                public int Ap;

                public bool ApSpecified
                {
                    get { return this.Ap != null; }
                }

                [ProtoMember(11, IsRequired = true)]
                public int BagSizeYBUnlocked;

                public bool BagSizeYBUnlockedSpecified
                {
                    get { return this.BagSizeYBUnlocked != null; }
                }

                [ProtoMember(12, IsRequired = true)]
                public int BagSizeItemUnlocked;

                public bool BagSizeItemUnlockedSpecified
                {
                    get { return this.BagSizeItemUnlocked != null; }
                }

                [ProtoMember(13, IsRequired = true)]
                public int OffLineExp;

                public bool OffLineExpSpecified
                {
                    get { return this.OffLineExp != null; }
                }

                /// <summary>
                /// From field 14 onward no member has a Specified flag, so protobuf-net goes by
                /// IsRequired alone; each is required and is therefore written even at its default
                /// 0, false or 0.0.
                /// </summary>
                [ProtoMember(14, IsRequired = true)]
                public int MenPai;

                [ProtoMember(15, IsRequired = true)]
                public int SceneClassId;

                [ProtoMember(16, IsRequired = true)]
                public int SceneInstId;

                [ProtoMember(17, IsRequired = true)]
                public int BianShenId;

                [ProtoMember(18, IsRequired = true)]
                public int BianShenLeftTime;

                [ProtoMember(19, IsRequired = true)]
                public int CuiTiLvl;

                [ProtoMember(20, IsRequired = true)]
                public int CuiTiExp;

                [ProtoMember(21, IsRequired = true)]
                public int Sense;

                [ProtoMember(22, IsRequired = true)]
                public int WingBigLvl;

                [ProtoMember(23, IsRequired = true)]
                public int WingSmallLvl;

                [ProtoMember(24, IsRequired = true)]
                public int WingExp;

                [ProtoMember(25, IsRequired = true)]
                public int WingId;

                [ProtoMember(26, IsRequired = true)]
                public int TattooLvl;

                /// <summary>
                /// ScenePosX, Y and Z are floats, which protobuf-net writes as fixed 4-byte values,
                /// so each costs the same space whatever its magnitude.
                /// </summary>
                [ProtoMember(27, IsRequired = true)]
                public float ScenePosX;

                [ProtoMember(28, IsRequired = true)]
                public float ScenePosY;

                [ProtoMember(29, IsRequired = true)]
                public float ScenePosZ;

                /// <summary>
                /// Only the numbers 30 to 32 identify these m_-prefixed members on the wire, so
                /// renaming them would not change the encoding.
                /// </summary>
                [ProtoMember(30, IsRequired = true)]
                public int m_RealmBigLevel;

                [ProtoMember(31, IsRequired = true)]
                public int m_RealmSmallLevel;

                [ProtoMember(32, IsRequired = true)]
                public int m_RealmExp;

                /// <summary>
                /// Fields 33 to 37 match the current-scene fields 15, 16 and 27 to 29 in type, two
                /// int ids followed by three float coordinates.
                /// </summary>
                [ProtoMember(33, IsRequired = true)]
                public int LastSceneClassId;

                [ProtoMember(34, IsRequired = true)]
                public int LastSceneInstId;

                [ProtoMember(35, IsRequired = true)]
                public float LastScenePosX;

                [ProtoMember(36, IsRequired = true)]
                public float LastScenePosY;

                [ProtoMember(37, IsRequired = true)]
                public float LastScenePosZ;

                /// <summary>
                /// IsFlyState and IsFlyStateLastScene are required bools, so a false is still sent,
                /// as a one-byte varint after its tag.
                /// </summary>
                [ProtoMember(38, IsRequired = true)]
                public bool IsFlyState;

                [ProtoMember(39, IsRequired = true)]
                public bool IsFlyStateLastScene;

                [ProtoMember(40, IsRequired = true)]
                public int SelfZhenFaId;

                [ProtoMember(41, IsRequired = true)]
                public long GuildId;

                [ProtoMember(42, IsRequired = true)]
                public int CurContribute;

                [ProtoMember(43, IsRequired = true)]
                public int FrozenContribute;

                [ProtoMember(44, IsRequired = true)]
                public int VipExp;

                [ProtoMember(45, IsRequired = true)]
                public int MountId;

                [ProtoMember(46, IsRequired = true)]
                public int FuTiValue;

                [ProtoMember(47, IsRequired = true)]
                public int FuTiLevel;

                [ProtoMember(48, IsRequired = true)]
                public int FuTiExp;

                [ProtoMember(49, IsRequired = true)]
                public int AchievementPoint;

                [ProtoMember(50, IsRequired = true)]
                public int CurrentTitle;

                [ProtoMember(51, IsRequired = true)]
                public int ArenaMoney;

                [ProtoMember(52, IsRequired = true)]
                public int CurModelVisualId;

                [ProtoMember(53, IsRequired = true)]
                public long Poses;

                [ProtoMember(54, IsRequired = true)]
                public int PkValue;

                [ProtoMember(55, IsRequired = true)]
                public int PvpMoney;

                [ProtoMember(56, IsRequired = true)]
                public int LeaderValue;

                [ProtoMember(57, IsRequired = true)]
                public int CurTeamShipId;

                [ProtoMember(58, IsRequired = true)]
                public int Chivalrous;

                [ProtoMember(59, IsRequired = true)]
                public int CurStorySceneId;

                [ProtoMember(60, IsRequired = true)]
                public int CurActivityNum;

                /// <summary>
                /// SceneAngle and LastSceneAngle, fields 61 and 62, pair up like the position
                /// fields, and both are floats.
                /// </summary>
                [ProtoMember(61, IsRequired = true)]
                public float SceneAngle;

                [ProtoMember(62, IsRequired = true)]
                public float LastSceneAngle;

                /// <summary>
                /// DBVersion is a long; nothing in this class reads, compares or updates it.
                /// </summary>
                [ProtoMember(63, IsRequired = true)]
                public long DBVersion;

                [ProtoMember(64, IsRequired = true)]
                public int OnlineState;

                [ProtoMember(65, IsRequired = true)]
                public int BindYuanBao;

                [ProtoMember(66, IsRequired = true)]
                public long OfflineTime;

                [ProtoMember(67, IsRequired = true)]
                public int MinutesOC;

                [ProtoMember(68, IsRequired = true)]
                public long TimeInterruptOC;

                /// <summary>
                /// ExpRate, a float, and ExpRateSecs, an int, travel as separate fields 69 and 70
                /// and are not combined here.
                /// </summary>
                [ProtoMember(69, IsRequired = true)]
                public float ExpRate;

                [ProtoMember(70, IsRequired = true)]
                public int ExpRateSecs;

                [ProtoMember(71, IsRequired = true)]
                public long CreateTime;

                /// <summary>
                /// channel_id is the one string in this class without a Specified flag; it is the
                /// final member, field 72.
                /// </summary>
                [ProtoMember(72, IsRequired = true)]
                public string channel_id;
            }

        }
    }
}
