/*
 * Turns three network messages to and from bytes with protobuf-net: a large player snapshot, a
 * random-shop request and a one-field reply. Data moves only through public fields. The serializer
 * fills them on read and takes them on write, and it asks each read-only XxxSpecified property
 * whether that member should be written. For value-type members the flag is fixed at true, while
 * for reference members it follows whether the field is null. List fields are created empty when
 * an instance is built, and reading appends into them. Every nested element type comes from
 * GC_SearchFriend_Ret, so changing one of those types changes the bytes of these messages too.
 */
namespace Shark
{
  using global::System;
  using global::System.Collections;
  using global::System.Collections.Generic;
  using global::System.Text;
  using global::Lidgren.Network;

  public partial class GC_DispatchEventList
   
  {

    /// <summary>
    /// This is the server's snapshot of one player's progress, sent under message id 118.
    /// protobuf-net matches members by the number in ProtoMember, not by their order in the file.
    /// Member 5 sits after 10 with no effect on the wire. A number already used here must not be
    /// given to another member, or old and new peers would read the data into the wrong field.
    /// </summary>
    [global::MessageAttribute((ushort)118)]
    [global::ProtoBuf.ProtoContract()]
    public  class GC_UserBaseData
     
    {
    
        
          /// <summary>
          /// Tags 1 through 96 are marked IsRequired. Tags 97 and up are optional, and their
          /// reference members start as null.
          /// </summary>
          [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
          public long Exp;
            /// <summary>
            /// Every int member here is a plain protobuf varint. A tag from 1 to 15 fits its key in
            /// one byte, for example (2 &lt;&lt; 3) | 0 = 16 for this field. A negative int still
            /// takes ten bytes on the wire.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
          public int BagSizeYBUnlocked;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true)]
          public int WarehouseSizeUnlocked;
            /// <summary>
            /// OffLineExp is an int while Exp is a long, so this field can only carry values from
            /// -2,147,483,648 to 2,147,483,647.
            /// </summary>
            [global::ProtoBuf.ProtoMember(4, IsRequired = true)]
          public int OffLineExp;
            /// <summary>
            /// protobuf-net keys this field by tag 6, not by its name, so renaming m_RealmBigLevel
            /// in C# leaves the bytes on the wire unchanged.
            /// </summary>
            [global::ProtoBuf.ProtoMember(6, IsRequired = true)]
          public int m_RealmBigLevel;
            [global::ProtoBuf.ProtoMember(7, IsRequired = true)]
          public int m_RealmSmallLevel;
            [global::ProtoBuf.ProtoMember(8, IsRequired = true)]
          public int m_RealmExp;
            [global::ProtoBuf.ProtoMember(9, IsRequired = true)]
          public int CuiTiLvl;
            /// <summary>
            /// Tag 10 still has a one-byte key, (10 &lt;&lt; 3) | 0 = 80, followed by the varint of
            /// CuiTiExp.
            /// </summary>
            [global::ProtoBuf.ProtoMember(10, IsRequired = true)]
          public int CuiTiExp;
            /// <summary>
            /// Each list starts out empty rather than null. When protobuf-net reads the message, it
            /// appends the incoming elements to this list. With no elements sent, the list stays
            /// empty, so readers need no null check.
            /// </summary>
            [global::ProtoBuf.ProtoMember(5)]
          public global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDStarSoulDataUnit> StarSoulData = new global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDStarSoulDataUnit>();
            /// <summary>
            /// Each element is written as its own tag 11 entry, so an empty SmeltBody writes
            /// nothing for this tag. A reader then keeps its empty list rather than getting null.
            /// </summary>
            [global::ProtoBuf.ProtoMember(11)]
          public global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDSmeltBody> SmeltBody = new global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDSmeltBody>();
            [global::ProtoBuf.ProtoMember(12)]
          public global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDSmeltBodyElement> SmeltBodyElement = new global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDSmeltBodyElement>();
            /// <summary>
            /// WingBigLvl, WingSmallLvl, WingExp and WingId are four separate scalars. This class
            /// does not check them against each other or against the WingUnits list at tag 57.
            /// </summary>
            [global::ProtoBuf.ProtoMember(13, IsRequired = true)]
          public int WingBigLvl;
            [global::ProtoBuf.ProtoMember(14, IsRequired = true)]
          public int WingSmallLvl;
            [global::ProtoBuf.ProtoMember(15, IsRequired = true)]
          public int WingExp;
            /// <summary>
            /// From tag 16 on, the key takes two bytes: (16 &lt;&lt; 3) | 0 = 128, which as a
            /// varint is 0x80 0x01. Tags 13 to 15 above still fit in one.
            /// </summary>
            [global::ProtoBuf.ProtoMember(16, IsRequired = true)]
          public int WingId;
            /// <summary>
            /// DefaultTargetDiamondLevel and MinTargetDiamondLevel are independent fields, and
            /// nothing here keeps the default at or above the minimum.
            /// </summary>
            [global::ProtoBuf.ProtoMember(17, IsRequired = true)]
          public int DefaultTargetDiamondLevel;
            [global::ProtoBuf.ProtoMember(18, IsRequired = true)]
          public int MinTargetDiamondLevel;
            [global::ProtoBuf.ProtoMember(19)]
          public global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDGodEquipStr> GodEquipStrengthen = new global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDGodEquipStr>();
            [global::ProtoBuf.ProtoMember(20)]
          public global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDEquipInlayUnit> EquipInlayData = new global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDEquipInlayUnit>();
            [global::ProtoBuf.ProtoMember(21, IsRequired = true)]
          public int TattoolLvl;
            /// <summary>
            /// When PetName is not null it is written as a length-prefixed UTF-8 string. Its key is
            /// (22 &lt;&lt; 3) | 2 = 178, sent as 0xB2 0x01, so a three-letter ASCII name costs two
            /// key bytes, one length byte and three data bytes.
            /// </summary>
            [global::ProtoBuf.ProtoMember(22, IsRequired = true)]
          public string PetName;
            [global::ProtoBuf.ProtoMember(23, IsRequired = true)]
          public int PetBigLevel;
            [global::ProtoBuf.ProtoMember(24, IsRequired = true)]
          public int PetSmallLevel;
            [global::ProtoBuf.ProtoMember(25, IsRequired = true)]
          public int PetCurExp;
            /// <summary>
            /// PetSelSkillIndex and PetSelMountIndex are plain ints that this class does not bound
            /// by the size of any list, so code that indexes with them must check the range itself.
            /// </summary>
            [global::ProtoBuf.ProtoMember(26, IsRequired = true)]
          public int PetSelSkillIndex;
            [global::ProtoBuf.ProtoMember(27, IsRequired = true)]
          public int PetSelMountIndex;
            /// <summary>
            /// Unlike the value-type members, this reference member starts as null until it is
            /// deserialized or assigned.
            /// </summary>
            [global::ProtoBuf.ProtoMember(28, IsRequired = true)]
          public GC_SearchFriend_Ret.SMDPetData PetData;
            /// <summary>
            /// PetSoulStone and JieSoulStone at tag 101 are separate lists with different element
            /// types, and nothing here links one to the other.
            /// </summary>
            [global::ProtoBuf.ProtoMember(29)]
          public global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDPetSoulStoneUnit> PetSoulStone = new global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDPetSoulStoneUnit>();
            /// <summary>
            /// The element type is int.
            /// </summary>
            [global::ProtoBuf.ProtoMember(30)]
          public global::System.Collections.Generic.List<int> LifeSkillIds = new global::System.Collections.Generic.List<int>();
            [global::ProtoBuf.ProtoMember(31, IsRequired = true)]
          public int Vitality;
            /// <summary>
            /// GuildId is a long, the same as the element type of ApplyGuildId and InviteGuildId,
            /// so an id from either list can be compared with it directly.
            /// </summary>
            [global::ProtoBuf.ProtoMember(32, IsRequired = true)]
          public long GuildId;
            [global::ProtoBuf.ProtoMember(33, IsRequired = true)]
          public int GuildSceneInstId;
            /// <summary>
            /// Like PetData, GuildAlert is a nested object that is null on a new instance even
            /// though its tag is marked required. Code must not assume it is set before a message
            /// has been read into it or the field assigned.
            /// </summary>
            [global::ProtoBuf.ProtoMember(34, IsRequired = true)]
          public GC_SearchFriend_Ret.SMDGuildAlert GuildAlert;
            [global::ProtoBuf.ProtoMember(35, IsRequired = true)]
          public int CurContribute;
            [global::ProtoBuf.ProtoMember(36, IsRequired = true)]
          public int FrozenContribute;
            /// <summary>
            /// ApplyGuildId and InviteGuildId share an element type but use different tags. An id
            /// can appear in both lists, and neither list is checked for duplicates.
            /// </summary>
            [global::ProtoBuf.ProtoMember(37)]
          public global::System.Collections.Generic.List<long> ApplyGuildId = new global::System.Collections.Generic.List<long>();
            [global::ProtoBuf.ProtoMember(38)]
          public global::System.Collections.Generic.List<long> InviteGuildId = new global::System.Collections.Generic.List<long>();
            /// <summary>
            /// CurHp is a long while most counters here are ints, so values above 2,147,483,647 fit
            /// only in long members such as this one.
            /// </summary>
            [global::ProtoBuf.ProtoMember(39, IsRequired = true)]
          public long CurHp;
            [global::ProtoBuf.ProtoMember(40)]
          public global::System.Collections.Generic.List<GC_SearchFriend_Ret.NineStarUnit> NineStarData = new global::System.Collections.Generic.List<GC_SearchFriend_Ret.NineStarUnit>();
            /// <summary>
            /// protobuf-net appends elements in the order they arrive, so WuMingSkillLevel keeps
            /// the sender's order. Any meaning tied to a position comes only from that order.
            /// </summary>
            [global::ProtoBuf.ProtoMember(41)]
          public global::System.Collections.Generic.List<int> WuMingSkillLevel = new global::System.Collections.Generic.List<int>();
            [global::ProtoBuf.ProtoMember(42, IsRequired = true)]
          public int FuTiLevel;
            [global::ProtoBuf.ProtoMember(43, IsRequired = true)]
          public int FuTiExp;
            [global::ProtoBuf.ProtoMember(44)]
          public global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDMailData> Mails = new global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDMailData>();
            [global::ProtoBuf.ProtoMember(45)]
          public global::System.Collections.Generic.List<GC_SearchFriend_Ret.StarSoulIllusionUnit> StarSoulIllusionData = new global::System.Collections.Generic.List<GC_SearchFriend_Ret.StarSoulIllusionUnit>();
            [global::ProtoBuf.ProtoMember(46)]
          public global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDZhenFa> ZhenFaData = new global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDZhenFa>();
            [global::ProtoBuf.ProtoMember(47, IsRequired = true)]
          public int SelfZhenFaId;
            [global::ProtoBuf.ProtoMember(48, IsRequired = true)]
          public long Poses;
            [global::ProtoBuf.ProtoMember(49)]
          public global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDTeamShipUnit> TeamShipData = new global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDTeamShipUnit>();
            [global::ProtoBuf.ProtoMember(50, IsRequired = true)]
          public int SelectTeamShipId;
            [global::ProtoBuf.ProtoMember(51, IsRequired = true)]
          public int CurStorySceneId;
            /// <summary>
            /// A bool is sent as a varint of 0 or 1. Because its flag is always true, a false
            /// PvpButton is still written, as 0x01 0xA0 then 0x00 for tag 52.
            /// </summary>
            [global::ProtoBuf.ProtoMember(52, IsRequired = true)]
          public bool PvpButton;
            [global::ProtoBuf.ProtoMember(53, IsRequired = true)]
          public GC_SearchFriend_Ret.SMDBloodData BloodData;
            [global::ProtoBuf.ProtoMember(54, IsRequired = true)]
          public int SelStarSkyIndex;
            [global::ProtoBuf.ProtoMember(55, IsRequired = true)]
          public GC_SearchFriend_Ret.SMDAvatarData AvatarData;
            /// <summary>
            /// No IsPacked option is set, so each int in Formation is written with its own tag 56
            /// key. Three entries therefore cost three keys plus three varints.
            /// </summary>
            [global::ProtoBuf.ProtoMember(56)]
          public global::System.Collections.Generic.List<int> Formation = new global::System.Collections.Generic.List<int>();
            [global::ProtoBuf.ProtoMember(57)]
          public global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDWingUnit> WingUnits = new global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDWingUnit>();
            /// <summary>
            /// LastDeathTime and the other long time fields, such as SilenceTime, NextFreeWishTick
            /// and FreeRunesTreasureTime, are bare numbers. This contract fixes no unit or epoch
            /// for them, so both sides have to use the same one.
            /// </summary>
            [global::ProtoBuf.ProtoMember(58, IsRequired = true)]
          public long LastDeathTime;
            [global::ProtoBuf.ProtoMember(59)]
          public global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDImpactData> ImpactData = new global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDImpactData>();
            [global::ProtoBuf.ProtoMember(60, IsRequired = true)]
          public GC_SearchFriend_Ret.SMDWarehouseData WarehouseData;
            [global::ProtoBuf.ProtoMember(61, IsRequired = true)]
          public long SilenceTime;
            /// <summary>
            /// EquipStrengthenLvl at tag 62 and EquipStrengthenExp at tag 64 are separate lists.
            /// Nothing here makes their counts match, so pairing their entries by index needs a
            /// length check first.
            /// </summary>
            [global::ProtoBuf.ProtoMember(62)]
          public global::System.Collections.Generic.List<int> EquipStrengthenLvl = new global::System.Collections.Generic.List<int>();
            /// <summary>
            /// Inside this class the simple name Guid means this long field, so the System.Guid
            /// type has to be written with its namespace here.
            /// </summary>
            [global::ProtoBuf.ProtoMember(63, IsRequired = true)]
          public long Guid;
            [global::ProtoBuf.ProtoMember(64)]
          public global::System.Collections.Generic.List<int> EquipStrengthenExp = new global::System.Collections.Generic.List<int>();
            [global::ProtoBuf.ProtoMember(65)]
          public global::System.Collections.Generic.List<int> PassiveSkillList = new global::System.Collections.Generic.List<int>();
            [global::ProtoBuf.ProtoMember(66, IsRequired = true)]
          public long NextFreeWishTick;
            /// <summary>
            /// EquipXiLianAttrAndValue is one flat list of ints. This class sets no rule on its
            /// length or on how its entries are grouped.
            /// </summary>
            [global::ProtoBuf.ProtoMember(67)]
          public global::System.Collections.Generic.List<int> EquipXiLianAttrAndValue = new global::System.Collections.Generic.List<int>();
            [global::ProtoBuf.ProtoMember(68, IsRequired = true)]
          public int StarSoulLevel;
            [global::ProtoBuf.ProtoMember(69, IsRequired = true)]
          public long StarSoulCurExp;
            /// <summary>
            /// GodEngineryLvl and GodEngineryExp at tag 71 are read on their own, so after a read
            /// either list may be longer than the other.
            /// </summary>
            [global::ProtoBuf.ProtoMember(70)]
          public global::System.Collections.Generic.List<int> GodEngineryLvl = new global::System.Collections.Generic.List<int>();
            [global::ProtoBuf.ProtoMember(71)]
          public global::System.Collections.Generic.List<int> GodEngineryExp = new global::System.Collections.Generic.List<int>();
            [global::ProtoBuf.ProtoMember(72, IsRequired = true)]
          public int ProcessingChangeJobLevel;
            [global::ProtoBuf.ProtoMember(73, IsRequired = true)]
          public int ProcessingChangeJobStage;
            [global::ProtoBuf.ProtoMember(74)]
          public global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDSuitData> EquipSuitStoneDat = new global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDSuitData>();
            [global::ProtoBuf.ProtoMember(75, IsRequired = true)]
          public GC_SearchFriend_Ret.SMDRuneData RuneData;
            [global::ProtoBuf.ProtoMember(76)]
          public global::System.Collections.Generic.List<int> LvlGiftLimit = new global::System.Collections.Generic.List<int>();
            [global::ProtoBuf.ProtoMember(77, IsRequired = true)]
          public long FreeRunesTreasureTime;
            [global::ProtoBuf.ProtoMember(78, IsRequired = true)]
          public GC_SearchFriend_Ret.SMDVIPInfo VipInfo;
            [global::ProtoBuf.ProtoMember(79, IsRequired = true)]
          public int ScenePoint;
            [global::ProtoBuf.ProtoMember(80)]
          public global::System.Collections.Generic.List<int> ActiveShenTongId = new global::System.Collections.Generic.List<int>();
            [global::ProtoBuf.ProtoMember(81, IsRequired = true)]
          public long YueKaStage;
            [global::ProtoBuf.ProtoMember(82, IsRequired = true)]
          public long CollectActivityEnd;
            [global::ProtoBuf.ProtoMember(83, IsRequired = true)]
          public GC_SearchFriend_Ret.SMDJuHunData JuHunData;
            [global::ProtoBuf.ProtoMember(84, IsRequired = true)]
          public long CreatePlayerTime;
            [global::ProtoBuf.ProtoMember(85, IsRequired = true)]
          public long RechargeGiftTime;
            [global::ProtoBuf.ProtoMember(86, IsRequired = true)]
          public long ClearPkValueTime;
            [global::ProtoBuf.ProtoMember(87)]
          public global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDChangeShenTongInfo> ChangeShenTongInfo = new global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDChangeShenTongInfo>();
            /// <summary>
            /// ActiveChangeShenTongId is a single int, separate from the ChangeShenTongInfo list at
            /// tag 87 and the ActiveShenTongId list at tag 80. This class does not check that the
            /// id appears in either list.
            /// </summary>
            [global::ProtoBuf.ProtoMember(88, IsRequired = true)]
          public int ActiveChangeShenTongId;
            [global::ProtoBuf.ProtoMember(89, IsRequired = true)]
          public GC_SearchFriend_Ret.SMDTianFuData TianFuData;
            [global::ProtoBuf.ProtoMember(90, IsRequired = true)]
          public GC_SearchFriend_Ret.SMDOfflineReward OffLineData;
            [global::ProtoBuf.ProtoMember(91, IsRequired = true)]
          public GC_SearchFriend_Ret.SMDShenShouData ShenShouData;
            [global::ProtoBuf.ProtoMember(92)]
          public global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDRankActPlayerData> ActRankData = new global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDRankActPlayerData>();
            [global::ProtoBuf.ProtoMember(93, IsRequired = true)]
          public GC_SearchFriend_Ret.SMDArtifactData ArtifactData;
            /// <summary>
            /// OldVipLvl is a plain int next to the VipInfo object at tag 78, and this class does
            /// not keep the two in step.
            /// </summary>
            [global::ProtoBuf.ProtoMember(94, IsRequired = true)]
          public int OldVipLvl;
            [global::ProtoBuf.ProtoMember(95)]
          public global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDJingXiXianGouUnit> JingXiXianGouData = new global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDJingXiXianGouUnit>();
            /// <summary>
            /// ExpCSBestRecord is a long like Exp, so it can hold values beyond the int range.
            /// </summary>
            [global::ProtoBuf.ProtoMember(96, IsRequired = true)]
          public long ExpCSBestRecord;
            /// <summary>
            /// Optional nested data stays null when the server does not send it. Code that reads
            /// BenYuanData and the later optional members must handle null.
            /// </summary>
            [global::ProtoBuf.ProtoMember(97, IsRequired = false)]
          public GC_SearchFriend_Ret.SMDBenYuanData BenYuanData = null;
            /// <summary>
            /// Assigning any instance to LingBaoData makes LingBaoDataSpecified true, and the
            /// member is then written even if all of that object's own fields are at their
            /// defaults.
            /// </summary>
            [global::ProtoBuf.ProtoMember(98, IsRequired = false)]
          public GC_SearchFriend_Ret.SMDLingBaoData LingBaoData = null;
            /// <summary>
            /// RemoteVersion is an optional string. It is null when absent, so
            /// RemoteVersionSpecified can be false.
            /// </summary>
            [global::ProtoBuf.ProtoMember(99, IsRequired = false)]
          public string RemoteVersion;
            /// <summary>
            /// Writing = null on a reference field has the same effect as leaving the field unset.
            /// JieYuanData is null on every new instance either way.
            /// </summary>
            [global::ProtoBuf.ProtoMember(100, IsRequired = false)]
          public GC_SearchFriend_Ret.SMDJieYuanData JieYuanData = null;
            /// <summary>
            /// The lists from tag 101 to 106 are not marked required, yet they still start empty.
            /// Unlike the optional objects around them, they are never null after construction.
            /// </summary>
            [global::ProtoBuf.ProtoMember(101)]
          public global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDJieSoulStoneUnit> JieSoulStone = new global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDJieSoulStoneUnit>();
            [global::ProtoBuf.ProtoMember(102)]
          public global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDShengLingUnit> ShengLingDataList = new global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDShengLingUnit>();
            /// <summary>
            /// RandomShopInfo, PurchaseInfo and LimitItemInfo share the element type
            /// SMDRandomShopData but use tags 103, 104 and 105. An element read under one tag goes
            /// only into that list.
            /// </summary>
            [global::ProtoBuf.ProtoMember(103)]
          public global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDRandomShopData> RandomShopInfo = new global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDRandomShopData>();
            [global::ProtoBuf.ProtoMember(104)]
          public global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDRandomShopData> PurchaseInfo = new global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDRandomShopData>();
            [global::ProtoBuf.ProtoMember(105)]
          public global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDRandomShopData> LimitItemInfo = new global::System.Collections.Generic.List<GC_SearchFriend_Ret.SMDRandomShopData>();
            /// <summary>
            /// CurRandomPurchaseInfo holds ints, not SMDRandomShopData entries. This class does not
            /// tie its length to the three lists above.
            /// </summary>
            [global::ProtoBuf.ProtoMember(106)]
          public global::System.Collections.Generic.List<int> CurRandomPurchaseInfo = new global::System.Collections.Generic.List<int>();
            /// <summary>
            /// LevelSealdata through TeZhiData, tags 107 to 110, are optional objects. A message
            /// without these tags leaves them null after reading.
            /// </summary>
            [global::ProtoBuf.ProtoMember(107, IsRequired = false)]
          public GC_SearchFriend_Ret.SMDLevelSealData LevelSealdata = null;
            [global::ProtoBuf.ProtoMember(108, IsRequired = false)]
          public GC_SearchFriend_Ret.SMDXingHunData XingHunData = null;
            [global::ProtoBuf.ProtoMember(109, IsRequired = false)]
          public GC_SearchFriend_Ret.SMDZhuanJingData ZhuanJingData = null;
            [global::ProtoBuf.ProtoMember(110, IsRequired = false)]
          public GC_SearchFriend_Ret.SMDTeZhiData TeZhiData = null;
            /// <summary>
            /// This member is optional but is a long, so its Specified property still returns true
            /// every time and 0 is written when nothing was set.
            /// </summary>
            [global::ProtoBuf.ProtoMember(111, IsRequired = false)]
          public long NextFreeXHWishTick;
            [global::ProtoBuf.ProtoMember(112, IsRequired = false)]
          public GC_SearchFriend_Ret.SMDEmotionData EmotionData = null;
            [global::ProtoBuf.ProtoMember(113, IsRequired = false)]
          public GC_SearchFriend_Ret.SMDStarSkyData StarSkyData = null;
            /// <summary>
            /// XingZhangData at tag 114 is the highest tag used here, so the first free number
            /// above the existing tags is 115.
            /// </summary>
            [global::ProtoBuf.ProtoMember(114, IsRequired = false)]
          public GC_SearchFriend_Ret.SMDXingZhangData XingZhangData = null;
          
            /// <summary>
            /// protobuf-net looks for a public bool named after a member plus "Specified" to decide
            /// whether that member is written. Here Exp is a long, and a non-nullable value
            /// compared with null is never equal, so this returns true on every instance. Every
            /// value-type member in this class behaves the same way and is always written.
            /// </summary>
            public bool ExpSpecified
            {
                // The property has no setter, so reading a message cannot change what it reports.
                // The value is worked out from the field each time protobuf-net asks.
                get{ return Exp != null;}
            }
        
            public bool BagSizeYBUnlockedSpecified
            {
                get{ return BagSizeYBUnlocked != null;}
            }
        
            public bool WarehouseSizeUnlockedSpecified
            {
                get{ return WarehouseSizeUnlocked != null;}
            }
        
            public bool OffLineExpSpecified
            {
                get{ return OffLineExp != null;}
            }
        
            public bool m_RealmBigLevelSpecified
            {
                get{ return m_RealmBigLevel != null;}
            }
        
            public bool m_RealmSmallLevelSpecified
            {
                get{ return m_RealmSmallLevel != null;}
            }
        
            public bool m_RealmExpSpecified
            {
                get{ return m_RealmExp != null;}
            }
        
            public bool CuiTiLvlSpecified
            {
                get{ return CuiTiLvl != null;}
            }
        
            public bool CuiTiExpSpecified
            {
                get{ return CuiTiExp != null;}
            }
        
            public bool WingBigLvlSpecified
            {
                get{ return WingBigLvl != null;}
            }
        
            public bool WingSmallLvlSpecified
            {
                get{ return WingSmallLvl != null;}
            }
        
            public bool WingExpSpecified
            {
                get{ return WingExp != null;}
            }
        
            public bool WingIdSpecified
            {
                get{ return WingId != null;}
            }
        
            public bool DefaultTargetDiamondLevelSpecified
            {
                get{ return DefaultTargetDiamondLevel != null;}
            }
        
            public bool MinTargetDiamondLevelSpecified
            {
                get{ return MinTargetDiamondLevel != null;}
            }
        
            public bool TattoolLvlSpecified
            {
                get{ return TattoolLvl != null;}
            }
        
            /// <summary>
            /// PetName is a string, so this is one of the few flags that really reports false, when
            /// the name is null.
            /// </summary>
            public bool PetNameSpecified
            {
                get{ return PetName != null;}
            }
        
            public bool PetBigLevelSpecified
            {
                get{ return PetBigLevel != null;}
            }
        
            public bool PetSmallLevelSpecified
            {
                get{ return PetSmallLevel != null;}
            }
        
            public bool PetCurExpSpecified
            {
                get{ return PetCurExp != null;}
            }
        
            public bool PetSelSkillIndexSpecified
            {
                get{ return PetSelSkillIndex != null;}
            }
        
            public bool PetSelMountIndexSpecified
            {
                get{ return PetSelMountIndex != null;}
            }
        
            /// <summary>
            /// This is a reference member, so the flag is false while PetData is null and the
            /// member is then skipped on write.
            /// </summary>
            public bool PetDataSpecified
            {
                get{ return PetData != null;}
            }
        
            public bool VitalitySpecified
            {
                get{ return Vitality != null;}
            }
        
            public bool GuildIdSpecified
            {
                get{ return GuildId != null;}
            }
        
            public bool GuildSceneInstIdSpecified
            {
                get{ return GuildSceneInstId != null;}
            }
        
            public bool GuildAlertSpecified
            {
                // GuildAlertSpecified follows a nested object. Assigning GuildAlert or clearing it
                // to null therefore changes whether tag 34 is written.
                get{ return GuildAlert != null;}
            }
        
            public bool CurContributeSpecified
            {
                get{ return CurContribute != null;}
            }
        
            public bool FrozenContributeSpecified
            {
                get{ return FrozenContribute != null;}
            }
        
            public bool CurHpSpecified
            {
                get{ return CurHp != null;}
            }
        
            public bool FuTiLevelSpecified
            {
                get{ return FuTiLevel != null;}
            }
        
            public bool FuTiExpSpecified
            {
                get{ return FuTiExp != null;}
            }
        
            public bool SelfZhenFaIdSpecified
            {
                get{ return SelfZhenFaId != null;}
            }
        
            public bool PosesSpecified
            {
                get{ return Poses != null;}
            }
        
            public bool SelectTeamShipIdSpecified
            {
                get{ return SelectTeamShipId != null;}
            }
        
            public bool CurStorySceneIdSpecified
            {
                get{ return CurStorySceneId != null;}
            }
        
            public bool PvpButtonSpecified
            {
                // Since this flag is always true, the flag itself cannot tell a sent false apart
                // from a message that had no tag 52.
                get{ return PvpButton != null;}
            }
        
            public bool BloodDataSpecified
            {
                get{ return BloodData != null;}
            }
        
            public bool SelStarSkyIndexSpecified
            {
                get{ return SelStarSkyIndex != null;}
            }
        
            /// <summary>
            /// The "this." prefix makes no difference. It reads the same field as the other
            /// getters.
            /// </summary>
            public bool AvatarDataSpecified
            {
                get{ return this.AvatarData != null;}
            }
        
            public bool LastDeathTimeSpecified
            {
                get{ return LastDeathTime != null;}
            }
        
            public bool WarehouseDataSpecified
            {
                get{ return WarehouseData != null;}
            }
        
            public bool SilenceTimeSpecified
            {
                get{ return SilenceTime != null;}
            }
        
            public bool GuidSpecified
            {
                // Here Guid is the long field, not System.Guid. The comparison uses that field's
                // value, so the result is always true.
                get{ return Guid != null;}
            }
        
            public bool NextFreeWishTickSpecified
            {
                get{ return NextFreeWishTick != null;}
            }
        
            public bool StarSoulLevelSpecified
            {
                get{ return StarSoulLevel != null;}
            }
        
            public bool StarSoulCurExpSpecified
            {
                get{ return StarSoulCurExp != null;}
            }
        
            public bool ProcessingChangeJobLevelSpecified
            {
                get{ return ProcessingChangeJobLevel != null;}
            }
        
            public bool ProcessingChangeJobStageSpecified
            {
                get{ return ProcessingChangeJobStage != null;}
            }
        
            public bool RuneDataSpecified
            {
                get{ return this.RuneData != null;}
            }
        
            public bool FreeRunesTreasureTimeSpecified
            {
                get{ return FreeRunesTreasureTime != null;}
            }
        
            public bool VipInfoSpecified
            {
                get{ return VipInfo != null;}
            }
        
            public bool ScenePointSpecified
            {
                get{ return ScenePoint != null;}
            }
        
            public bool YueKaStageSpecified
            {
                get{ return YueKaStage != null;}
            }
        
            public bool CollectActivityEndSpecified
            {
                get{ return CollectActivityEnd != null;}
            }
        
            public bool JuHunDataSpecified
            {
                get{ return this.JuHunData != null;}
            }
        
            public bool CreatePlayerTimeSpecified
            {
                get{ return CreatePlayerTime != null;}
            }
        
            public bool RechargeGiftTimeSpecified
            {
                get{ return RechargeGiftTime != null;}
            }
        
            public bool ClearPkValueTimeSpecified
            {
                get{ return ClearPkValueTime != null;}
            }
        
            public bool ActiveChangeShenTongIdSpecified
            {
                get{ return ActiveChangeShenTongId != null;}
            }
        
            public bool TianFuDataSpecified
            {
                get{ return this.TianFuData != null;}
            }
        
            public bool OffLineDataSpecified
            {
                get{ return OffLineData != null;}
            }
        
            public bool ShenShouDataSpecified
            {
                get{ return this.ShenShouData != null;}
            }
        
            public bool ArtifactDataSpecified
            {
                get{ return this.ArtifactData != null;}
            }
        
            public bool OldVipLvlSpecified
            {
                get{ return OldVipLvl != null;}
            }
        
            public bool ExpCSBestRecordSpecified
            {
                get{ return ExpCSBestRecord != null;}
            }
        
            public bool BenYuanDataSpecified
            {
                get{ return this.BenYuanData != null;}
            }
        
            public bool LingBaoDataSpecified
            {
                get{ return this.LingBaoData != null;}
            }
        
            /// <summary>
            /// This is false only while RemoteVersion is null. An empty string still counts as
            /// specified.
            /// </summary>
            public bool RemoteVersionSpecified
            {
                get{ return RemoteVersion != null;}
            }
        
            public bool JieYuanDataSpecified
            {
                get{ return this.JieYuanData != null;}
            }
        
            public bool LevelSealdataSpecified
            {
                // The property name must match the field LevelSealdata exactly, including the
                // lower-case d, because protobuf-net finds it by the member name plus Specified.
                get{ return LevelSealdata != null;}
            }
        
            public bool XingHunDataSpecified
            {
                get{ return this.XingHunData != null;}
            }
        
            public bool ZhuanJingDataSpecified
            {
                get{ return ZhuanJingData != null;}
            }
        
            public bool TeZhiDataSpecified
            {
                get{ return TeZhiData != null;}
            }
        
            /// <summary>
            /// This compares a long with null, so it is always true, just like the flags for the
            /// tags below 97.
            /// </summary>
            public bool NextFreeXHWishTickSpecified
            {
                get{ return NextFreeXHWishTick != null;}
            }
        
            public bool EmotionDataSpecified
            {
                get{ return EmotionData != null;}
            }
        
            public bool StarSkyDataSpecified
            {
                get{ return this.StarSkyData != null;}
            }
        
            public bool XingZhangDataSpecified
            {
                get{ return this.XingZhangData != null;}
            }
        }  
  
    /// <summary>
    /// This is the client's request to a random shop, sent under message id 119. Type is required.
    /// ShopId is optional.
    /// </summary>
    [global::MessageAttribute((ushort)119)]
    [global::ProtoBuf.ProtoContract()]
    public  class CG_RandomShop_Req
     
    {
    
        
          /// <summary>
          /// Type uses tag 1 with a one-byte key, (1 &lt;&lt; 3) | 0 = 8, so a Type of 3 is sent as
          /// the bytes 0x08 0x03.
          /// </summary>
          [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
          public int Type;
            /// <summary>
            /// new int() is 0, so ShopId defaults to 0. Because ShopIdSpecified is always true,
            /// that 0 is written even when no shop was chosen.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, IsRequired = false)]
          public int ShopId = new int();
          
            /// <summary>
            /// Both flags in this message compare an int with null, so they never return false.
            /// </summary>
            public bool TypeSpecified
            {
                // With no setter, reading a request leaves this flag alone. It is worked out from
                // Type on every call.
                get{ return Type != null;}
            }
        
            public bool ShopIdSpecified
            {
                // ShopId's key is (2 << 3) | 0 = 16. With the default 0, the two bytes 0x10 0x00
                // are sent, so the receiver cannot tell a missing shop from shop 0.
                get{ return ShopId != null;}
            }
        }  
  
    [global::MessageAttribute((ushort)120)]
    [global::ProtoBuf.ProtoContract()]
    public partial class GC_RandmShop_Ask
     
    {
    
        
          /// <summary>
          /// This is the server's reply under message id 120, and it carries only the request type.
          /// The class is partial, so it may have other members elsewhere.
          /// </summary>
          [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
          public int ReqType;
         
          
            /// <summary>
            /// ReqType is an int, so this flag is always true and ReqType is always serialized.
            /// </summary>
            public bool ReqTypeSpecified
            {
                get{ return ReqType != null;}
            }
        }  
  }

}
