/*
 * Defines the wire contracts for messages 38 through 72. Each one is a plain class marked with a
 * Message id and with ProtoContract, so protobuf-net can serialize and deserialize it. The classes
 * hold no logic. Every public member carries a ProtoMember tag, and most scalar members are paired
 * with a read-only *Specified property that protobuf-net looks up by name when deciding whether to
 * write that member. Several classes reuse the nested SMDComItem, SMDEquipItem and SMDEquipExAttr
 * types reached through GC_DispatchEventList.GC_SearchFriend_Ret. Only GC_ENTER_SCENE stores any
 * member behind a nullable backing field.
 */
using System.Collections.Generic;
using ProtoBuf;
using Shark;

namespace Shark
{
    #region Messages

    /// <summary>
    /// Every class below follows one scheme. The Message attribute gives its id, ProtoContract opts
    /// it into protobuf-net, and each field's identity on the wire comes from its ProtoMember tag,
    /// not from declaration order. Changing or reusing a tag number changes how the receiving side
    /// decodes the bytes, so any added member needs a tag not yet used in its class.
    /// </summary>
    [Message(38)]
    [ProtoContract]
    public class CG_USE_ITEM
    {
        /// <summary>
        /// IsRequired = true makes protobuf-net write the member even when it holds the type's
        /// default. Because new long() is 0, a freshly built message still sends ItemGuid as 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public long ItemGuid = new long();
        [ProtoMember(2, IsRequired = true)]
        public int ItemNum = new int();
        [ProtoMember(3, IsRequired = true)]
        public bool IsConfirmed = new bool();

        /// <summary>
        /// A long, int, bool or float is a value type and never equals null. This property, like
        /// every sibling over a value-type field, therefore returns true whatever the value is.
        /// protobuf-net reads a matching XSpecified property to decide whether member X is written.
        /// </summary>
        public bool ItemGuidSpecified { get{ return ItemGuid != null;} }
        public bool ItemNumSpecified { get{ return ItemNum != null;} }
        public bool IsConfirmedSpecified { get{ return IsConfirmed != null;} }
    }

    /// <summary>
    /// Shares tags 1 and 2 with message 38. Tag 3 here is an int rather than a bool. The field name
    /// Resoult is part of the public surface and has to be referenced exactly as spelled, including
    /// in ResoultSpecified.
    /// </summary>
    [Message(39)]
    [ProtoContract]
    public class GC_USE_ITEM_RET
    {
        [ProtoMember(1, IsRequired = true)]
        public long ItemGuid = new long();
        [ProtoMember(2, IsRequired = true)]
        public int ItemNum = new int();
        [ProtoMember(3, IsRequired = true)]
        public int Resoult = new int();

        public bool ItemGuidSpecified { get{ return ItemGuid != null;} }
        public bool ItemNumSpecified { get{ return ItemNum != null;} }
        public bool ResoultSpecified { get{ return Resoult != null;} }
    }

    /// <summary>
    /// Field names here are lowercase, so the *Specified properties must match that casing exactly
    /// (itemguidSpecified) for protobuf-net to pair them with their fields by name.
    /// </summary>
    [Message(40)]
    [ProtoContract]
    public class CG_Delete_ITEM
    {
        [ProtoMember(1, IsRequired = true)]
        public long itemguid = new long();
        /// <summary>
        /// Declared optional, yet delcountSpecified still reports true for every count, 0 included.
        /// </summary>
        [ProtoMember(2, IsRequired = false)]
        public int delcount = new int();

        public bool itemguidSpecified { get{ return itemguid != null;} }
        public bool delcountSpecified { get{ return delcount != null;} }
    }

    [Message(41)]
    [ProtoContract]
    public class CG_DecomposeItem_Ask
    {
        /// <summary>
        /// ItemGuid and ItemCount are independent repeated fields, and nothing in this class keeps
        /// their lengths equal. Code that pairs them by index has to check both counts first.
        /// </summary>
        [ProtoMember(1, IsRequired = false)]
        public List<long> ItemGuid = new List<long>();
        [ProtoMember(2, IsRequired = false)]
        public List<int> ItemCount = new List<int>();
    }

    [Message(42)]
    [ProtoContract]
    public class CG_SplitItem_Ask
    {
        [ProtoMember(1, IsRequired = true)]
        public long ItemGuid = new long();
        [ProtoMember(2, IsRequired = true)]
        public int ItemCount = new int();

        public bool ItemGuidSpecified { get{ return ItemGuid != null;} }
        public bool ItemCountSpecified { get{ return ItemCount != null;} }
    }

    [Message(43)]
    [ProtoContract]
    public class GC_SplitItem_Ret
    {
        [ProtoMember(1, IsRequired = true)]
        public long OriginItemGuid = new long();
        [ProtoMember(2, IsRequired = true)]
        public int OriginItemCount = new int();
        /// <summary>
        /// NewItem is the one reference-type single member in the file. It starts as null, and
        /// NewItemSpecified returns false until an object is assigned, unlike the value-type flags
        /// next to it.
        /// </summary>
        [ProtoMember(3, IsRequired = true)]
        public GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem NewItem = null;

        public bool OriginItemGuidSpecified { get{ return OriginItemGuid != null;} }
        public bool OriginItemCountSpecified { get{ return OriginItemCount != null;} }
        public bool NewItemSpecified { get{ return NewItem != null;} }
    }

    [Message(44)]
    [ProtoContract]
    public class CG_SortItemBag
    {
        [ProtoMember(1, IsRequired = true)]
        public int WarehouseIndex = new int();

        public bool WarehouseIndexSpecified { get{ return WarehouseIndex != null;} }
    }

    [Message(45)]
    [ProtoContract]
    public class GC_SortItemBag_Ret
    {
        /// <summary>
        /// The list starts empty, so a fresh instance never exposes a null SortResult. Under
        /// protobuf encoding, a repeated field with no entries adds no bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = false)]
        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem> SortResult = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem>();
        [ProtoMember(2, IsRequired = true)]
        public int WarehouseIndex = new int();

        public bool WarehouseIndexSpecified { get{ return WarehouseIndex != null;} }
    }

    [Message(46)]
    [ProtoContract]
    public class CG_EQUIP_ITEM
    {
        [ProtoMember(1, IsRequired = true)]
        public long EquipGuid = new long();
        /// <summary>
        /// GuidSwap is optional, but GuidSwapSpecified reports true for every value, so setting
        /// GuidSwap to 0 does not mark it as absent.
        /// </summary>
        [ProtoMember(2, IsRequired = false)]
        public long GuidSwap = new long();

        public bool EquipGuidSpecified { get{ return EquipGuid != null;} }
        public bool GuidSwapSpecified { get{ return GuidSwap != null;} }
    }

    [Message(47)]
    [ProtoContract]
    public class GC_EQUIP_ITEM_RET
    {
        [ProtoMember(1, IsRequired = true)]
        public long EquipGuid = new long();
        [ProtoMember(2, IsRequired = true)]
        public long UnEquipGuid = new long();
        /// <summary>
        /// OptResult is a bare int. This class defines no named codes for it.
        /// </summary>
        [ProtoMember(3, IsRequired = true)]
        public int OptResult = new int();

        public bool EquipGuidSpecified { get{ return EquipGuid != null;} }
        public bool UnEquipGuidSpecified { get{ return UnEquipGuid != null;} }
        public bool OptResultSpecified { get{ return OptResult != null;} }
    }

    [Message(48)]
    [ProtoContract]
    public class CG_UNEQUIP_ITEM
    {
        /// <summary>
        /// Same lowercase naming as message 40, so equipguid and equipguidSpecified must change
        /// together if either is renamed.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public long equipguid = new long();

        public bool equipguidSpecified { get{ return equipguid != null;} }
    }

    [Message(49)]
    [ProtoContract]
    public class GC_UNEQUIP_ITEM_RET
    {
        [ProtoMember(1, IsRequired = true)]
        public long equipguid = new long();
        /// <summary>
        /// optresult follows the same lowercase convention, and its flag is likewise always true.
        /// </summary>
        [ProtoMember(2, IsRequired = true)]
        public int optresult = new int();

        public bool equipguidSpecified { get{ return equipguid != null;} }
        public bool optresultSpecified { get{ return optresult != null;} }
    }

    [Message(50)]
    [ProtoContract]
    public class CG_ReceiveTmpItem_Ask
    {
        [ProtoMember(1, IsRequired = true)]
        public long ItemGuid = new long();
        /// <summary>
        /// ItemGuid is a long and ItemId an int; the two tags are required and sent together on
        /// every message.
        /// </summary>
        [ProtoMember(2, IsRequired = true)]
        public int ItemId = new int();

        public bool ItemGuidSpecified { get{ return ItemGuid != null;} }
        public bool ItemIdSpecified { get{ return ItemId != null;} }
    }

    /// <summary>
    /// Declares no members, so an instance serializes to an empty payload and the Message id alone
    /// tells it apart from other messages.
    /// </summary>
    [Message(51)]
    [ProtoContract]
    public class CG_OnceReceiveTmpItem_Ask
    {
    }

    [Message(52)]
    [ProtoContract]
    public class GC_AddTmpItem
    {
        /// <summary>
        /// Common and equipment entries travel in separate repeated fields, tags 1 and 2, each
        /// holding its own nested type. Either list may be empty.
        /// </summary>
        [ProtoMember(1, IsRequired = false)]
        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem> ComTmpBagItemList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem>();
        [ProtoMember(2, IsRequired = false)]
        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem> EquipTmpBagItemList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>();
        /// <summary>
        /// IsNoTip is optional, but its flag is always true, so the bool is treated as present
        /// whether it is true or false.
        /// </summary>
        [ProtoMember(3, IsRequired = false)]
        public bool IsNoTip = new bool();

        public bool IsNoTipSpecified { get{ return IsNoTip != null;} }
    }

    [Message(53)]
    [ProtoContract]
    public class GC_DeleteTmpItem
    {
        [ProtoMember(1, IsRequired = true)]
        public long ItemGuid = new long();
        /// <summary>
        /// Same guid and id shape as message 50, carried under a different Message id.
        /// </summary>
        [ProtoMember(2, IsRequired = true)]
        public int ItemId = new int();

        public bool ItemGuidSpecified { get{ return ItemGuid != null;} }
        public bool ItemIdSpecified { get{ return ItemId != null;} }
    }

    [Message(54)]
    [ProtoContract]
    public class GC_ItemList
    {
        /// <summary>
        /// Seven repeated fields, tags 1 through 7, each starting as an empty list. On a fresh
        /// instance, any list the sender left out stays empty rather than null.
        /// </summary>
        [ProtoMember(1, IsRequired = false)]
        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem> m_lstComItemInBag = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem>();
        [ProtoMember(2, IsRequired = false)]
        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem> m_lstEquipItemInBag = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>();
        [ProtoMember(3, IsRequired = false)]
        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem> m_lstEquipItemEquiped = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>();
        [ProtoMember(4, IsRequired = false)]
        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem> m_lstComItemInTmpBag = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem>();
        [ProtoMember(5, IsRequired = false)]
        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem> m_lstEquipItemInTmpBag = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>();
        [ProtoMember(6, IsRequired = false)]
        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem> m_lstWarehouseComItem = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem>();
        [ProtoMember(7, IsRequired = false)]
        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem> m_lstWarehouseEquip = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>();
    }

    [Message(55)]
    [ProtoContract]
    public class GC_EquipSopList
    {
        /// <summary>
        /// EquipExAttrSopList is the only member in the file typed SMDEquipExAttr. EquipGuidId at
        /// tag 2 is required.
        /// </summary>
        [ProtoMember(1, IsRequired = false)]
        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipExAttr> EquipExAttrSopList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipExAttr>();
        [ProtoMember(2, IsRequired = true)]
        public long EquipGuidId = new long();

        public bool EquipGuidIdSpecified { get{ return EquipGuidId != null;} }
    }

    [Message(56)]
    [ProtoContract]
    public class GC_DROPITEM_INFO
    {
        [ProtoMember(1, IsRequired = true)]
        public int objId = new int();
        /// <summary>
        /// ownerGuid and dropItemIds are separate repeated fields. The class enforces no link
        /// between their counts, so code that indexes one by the other must bound both.
        /// </summary>
        [ProtoMember(2, IsRequired = false)]
        public List<long> ownerGuid = new List<long>();
        [ProtoMember(3, IsRequired = false)]
        public List<int> dropItemIds = new List<int>();
        /// <summary>
        /// pos_x and pos_z are floats, which protobuf always encodes as fixed 32-bit values. Only
        /// these two axes are carried.
        /// </summary>
        [ProtoMember(4, IsRequired = true)]
        public float pos_x = new float();
        [ProtoMember(5, IsRequired = true)]
        public float pos_z = new float();
        /// <summary>
        /// LeftTime and MonObjId are required ints, written even when they are 0.
        /// </summary>
        [ProtoMember(6, IsRequired = true)]
        public int LeftTime = new int();
        [ProtoMember(7, IsRequired = true)]
        public int MonObjId = new int();

        public bool objIdSpecified { get{ return objId != null;} }
        public bool pos_xSpecified { get{ return pos_x != null;} }
        public bool pos_zSpecified { get{ return pos_z != null;} }
        public bool LeftTimeSpecified { get{ return LeftTime != null;} }
        public bool MonObjIdSpecified { get{ return MonObjId != null;} }
    }

    [Message(57)]
    [ProtoContract]
    public class GC_UpdateDropItem
    {
        [ProtoMember(1, IsRequired = true)]
        public int objId = new int();
        [ProtoMember(2, IsRequired = false)]
        public List<long> ownerList = new List<long>();
        /// <summary>
        /// delIndexs is a list of ints kept apart from ownerList. This class does not say what
        /// collection those ints index into.
        /// </summary>
        [ProtoMember(3, IsRequired = false)]
        public List<int> delIndexs = new List<int>();
        /// <summary>
        /// pickupGuid is optional, but pickupGuidSpecified returns true for any value, 0 included.
        /// </summary>
        [ProtoMember(4, IsRequired = false)]
        public long pickupGuid = new long();

        public bool objIdSpecified { get{ return objId != null;} }
        public bool pickupGuidSpecified { get{ return pickupGuid != null;} }
    }

    [Message(58)]
    [ProtoContract]
    public class CG_ASK_PICKUP_ITEM
    {
        [ProtoMember(1, IsRequired = true)]
        public int objId = new int();
        /// <summary>
        /// index and pickupAll are both required, so an index is sent even when pickupAll is true.
        /// </summary>
        [ProtoMember(2, IsRequired = true)]
        public int index = new int();
        [ProtoMember(3, IsRequired = true)]
        public bool pickupAll = new bool();

        public bool objIdSpecified { get{ return objId != null;} }
        public bool indexSpecified { get{ return index != null;} }
        public bool pickupAllSpecified { get{ return pickupAll != null;} }
    }

    [Message(59)]
    [ProtoContract]
    public class GC_Add_ITEM
    {
        /// <summary>
        /// Same two-list layout as message 52, with IsNoTip again at tag 3.
        /// </summary>
        [ProtoMember(1, IsRequired = false)]
        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem> m_lstComItem = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem>();
        [ProtoMember(2, IsRequired = false)]
        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem> m_lstEquip = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>();
        [ProtoMember(3, IsRequired = false)]
        public bool IsNoTip = new bool();

        public bool IsNoTipSpecified { get{ return IsNoTip != null;} }
    }

    [Message(60)]
    [ProtoContract]
    public class GC_Equiped_Equip
    {
        /// <summary>
        /// A single repeated field. A message with no entries serializes to nothing beyond its
        /// Message id framing.
        /// </summary>
        [ProtoMember(1, IsRequired = false)]
        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem> m_lstEquip = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>();
    }

    [Message(61)]
    [ProtoContract]
    public class GC_Delet_ITEM
    {
        /// <summary>
        /// The m_ prefix is part of the public member names and carries over into the *Specified
        /// property names.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public long m_nItemGuid = new long();
        [ProtoMember(2, IsRequired = true)]
        public int m_nItemCount = new int();

        public bool m_nItemGuidSpecified { get{ return m_nItemGuid != null;} }
        public bool m_nItemCountSpecified { get{ return m_nItemCount != null;} }
    }

    [Message(62)]
    [ProtoContract]
    public class CG_Add_BackPack_Capacity
    {
        [ProtoMember(1, IsRequired = true)]
        public int add_count = new int();
        /// <summary>
        /// IsWarehouse is optional. Leaving it at new bool() means false, and its flag still
        /// reports true.
        /// </summary>
        [ProtoMember(2, IsRequired = false)]
        public bool IsWarehouse = new bool();

        public bool add_countSpecified { get{ return add_count != null;} }
        public bool IsWarehouseSpecified { get{ return IsWarehouse != null;} }
    }

    [Message(63)]
    [ProtoContract]
    public class GC_Add_BackPack_Capacity_Ret
    {
        /// <summary>
        /// Both members are optional ints defaulting to 0, and both flags report true for every
        /// value.
        /// </summary>
        [ProtoMember(1, IsRequired = false)]
        public int YBUnlocked = new int();
        [ProtoMember(2, IsRequired = false)]
        public int WarehouseSizeUnlocked = new int();

        public bool YBUnlockedSpecified { get{ return YBUnlocked != null;} }
        public bool WarehouseSizeUnlockedSpecified { get{ return WarehouseSizeUnlocked != null;} }
    }

    [Message(64)]
    [ProtoContract]
    public class CG_REQ_CHANGE_SCENE
    {
        /// <summary>
        /// All six members are required, so ctype, teleportid, sceneclassid, sceneinstid and both
        /// float coordinates are written on every send, even when zero.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public int ctype = new int();
        [ProtoMember(2, IsRequired = true)]
        public int teleportid = new int();
        [ProtoMember(3, IsRequired = true)]
        public int sceneclassid = new int();
        [ProtoMember(4, IsRequired = true)]
        public int sceneinstid = new int();
        [ProtoMember(5, IsRequired = true)]
        public float posX = new float();
        [ProtoMember(6, IsRequired = true)]
        public float posZ = new float();

        public bool ctypeSpecified { get{ return ctype != null;} }
        public bool teleportidSpecified { get{ return teleportid != null;} }
        public bool sceneclassidSpecified { get{ return sceneclassid != null;} }
        public bool sceneinstidSpecified { get{ return sceneinstid != null;} }
        public bool posXSpecified { get{ return posX != null;} }
        public bool posZSpecified { get{ return posZ != null;} }
    }

    [Message(65)]
    [ProtoContract]
    public class GC_ENTER_SCENE
    {
        [ProtoMember(1, IsRequired = true)]
        public int sceneclass = new int();
        [ProtoMember(2, IsRequired = true)]
        public int sceneinst = new int();
        [ProtoMember(3, IsRequired = true)]
        public int mainplayerserverid = new int();
        [ProtoMember(4, IsRequired = true)]
        public float posX = new float();
        [ProtoMember(5, IsRequired = true)]
        public float posZ = new float();
        /// <summary>
        /// Tags 6 through 8 are optional value-type fields. Their flags return true for any value,
        /// unlike the nullable-backed members at tags 9 and 14.
        /// </summary>
        [ProtoMember(6, IsRequired = false)]
        public int defaultpkmode = new int();
        [ProtoMember(7, IsRequired = false)]
        public bool allowpkchange = new bool();
        [ProtoMember(8, IsRequired = false)]
        public int pkvalue = new int();
        /// <summary>
        /// CopySceneId is a property over a nullable backing field. Reading it returns _CopySceneId
        /// ?? 0, and only an assignment makes CopySceneIdSpecified true. Example: a new
        /// GC_ENTER_SCENE reads CopySceneId as 0 with the flag false. After CopySceneId = 0, the
        /// read is still 0 but the flag is true, so protobuf-net writes the member.
        /// </summary>
        [ProtoMember(9, IsRequired = false)]
        public int CopySceneId { get { return _CopySceneId ?? 0; } set { _CopySceneId = value; } }
        /// <summary>
        /// Null here means the member was never assigned. Nothing in the class resets it to null
        /// once set.
        /// </summary>
        private int? _CopySceneId;
        /// <summary>
        /// CopySceneParam is a plain repeated int list, separate from CopySceneId, and starts
        /// empty.
        /// </summary>
        [ProtoMember(10, IsRequired = false)]
        public List<int> CopySceneParam = new List<int>();
        /// <summary>
        /// Tags 11 and 12 are required again after the optional run, so sceneeffecttype and
        /// isFlying are always written.
        /// </summary>
        [ProtoMember(11, IsRequired = true)]
        public int sceneeffecttype = new int();
        [ProtoMember(12, IsRequired = true)]
        public bool isFlying = new bool();
        /// <summary>
        /// posY is optional but has no nullable backing, so posYSpecified stays true even at 0.
        /// </summary>
        [ProtoMember(13, IsRequired = false)]
        public float posY = new float();
        /// <summary>
        /// Hp uses the same nullable pattern with a long. Unset, it reads 0 and HpSpecified is
        /// false. After Hp = 250 it reads 250 with the flag true. Assigning 0 also sets the flag,
        /// so only HpSpecified tells a sent 0 apart from a member that was never set.
        /// </summary>
        [ProtoMember(14, IsRequired = false)]
        public long Hp { get { return _Hp ?? 0; } set { _Hp = value; } }
        private long? _Hp;

        public bool sceneclassSpecified { get{ return sceneclass != null;} }
        public bool sceneinstSpecified { get{ return sceneinst != null;} }
        public bool mainplayerserveridSpecified { get{ return mainplayerserverid != null;} }
        public bool posXSpecified { get{ return posX != null;} }
        public bool posZSpecified { get{ return posZ != null;} }
        public bool defaultpkmodeSpecified { get{ return defaultpkmode != null;} }
        public bool allowpkchangeSpecified { get{ return allowpkchange != null;} }
        public bool pkvalueSpecified { get{ return pkvalue != null;} }
        /// <summary>
        /// Unlike the flags around it, this test and HpSpecified read the nullable backing fields
        /// rather than the public properties, which is why they can return false.
        /// </summary>
        public bool CopySceneIdSpecified { get{ return _CopySceneId != null;} }
        public bool sceneeffecttypeSpecified { get{ return sceneeffecttype != null;} }
        public bool isFlyingSpecified { get{ return isFlying != null;} }
        public bool posYSpecified { get{ return posY != null;} }
        public bool HpSpecified { get{ return _Hp != null;} }
    }

    [Message(66)]
    [ProtoContract]
    public class CG_ENTER_SCENE_OK
    {
        [ProtoMember(1, IsRequired = true)]
        public int isOK = new int();

        public bool isOKSpecified { get{ return isOK != null;} }
    }

    [Message(67)]
    [ProtoContract]
    public class GC_MISSION_SYNC_MISSIONLIST
    {
        /// <summary>
        /// Five independent repeated fields. This class does not require them to have equal
        /// lengths, so aligning them by position depends on the sender.
        /// </summary>
        [ProtoMember(1, IsRequired = false)]
        public List<int> missionID = new List<int>();
        [ProtoMember(2, IsRequired = false)]
        public List<int> state = new List<int>();
        [ProtoMember(3, IsRequired = false)]
        public List<int> nParam = new List<int>();
        /// <summary>
        /// havedoneFlag is a list of uint, the only unsigned element type in this file.
        /// </summary>
        [ProtoMember(4, IsRequired = false)]
        public List<uint> havedoneFlag = new List<uint>();
        [ProtoMember(5, IsRequired = false)]
        public List<int> qualitytype = new List<int>();
    }

    [Message(68)]
    [ProtoContract]
    public class CG_ACCEPTMISSION
    {
        /// <summary>
        /// A single required int.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public int MissionID = new int();

        public bool MissionIDSpecified { get{ return MissionID != null;} }
    }

    [Message(69)]
    [ProtoContract]
    public class GC_ACCEPTMISSION_RET
    {
        [ProtoMember(1, IsRequired = true)]
        public int MissionID = new int();
        [ProtoMember(2, IsRequired = true)]
        public int QualityType = new int();
        /// <summary>
        /// Ret is a bare required int with no codes defined here.
        /// </summary>
        [ProtoMember(3, IsRequired = true)]
        public int Ret = new int();

        public bool MissionIDSpecified { get{ return MissionID != null;} }
        public bool QualityTypeSpecified { get{ return QualityType != null;} }
        public bool RetSpecified { get{ return Ret != null;} }
    }

    [Message(70)]
    [ProtoContract]
    public class CG_COMPLETEMISSION
    {
        [ProtoMember(1, IsRequired = true)]
        public int MissionID = new int();

        public bool MissionIDSpecified { get{ return MissionID != null;} }
    }

    [Message(71)]
    [ProtoContract]
    public class CG_COMPLETE_DAILYMISSION
    {
        /// <summary>
        /// Kind and MissionID are both required and written even when 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public int Kind = new int();
        [ProtoMember(2, IsRequired = true)]
        public int MissionID = new int();

        public bool KindSpecified { get{ return Kind != null;} }
        public bool MissionIDSpecified { get{ return MissionID != null;} }
    }

    [Message(72)]
    [ProtoContract]
    public class GC_COMPLETEMISSION_RET
    {
        /// <summary>
        /// Same MissionID and Ret pair as message 69, without the QualityType member at tag 2.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public int MissionID = new int();
        [ProtoMember(2, IsRequired = true)]
        public int Ret = new int();

        public bool MissionIDSpecified { get{ return MissionID != null;} }
        public bool RetSpecified { get{ return Ret != null;} }
    }

    #endregion
}
