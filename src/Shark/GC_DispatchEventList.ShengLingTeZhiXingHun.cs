/*
 * Declares protobuf-net message contracts nested inside GC_DispatchEventList.GC_SearchFriend_Ret,
 * each tagged with a Message id from 1041 to 1086 in sequence, one per class, and adds two
 * presence properties to the partial GC_JieYuanLevelUp_Ret. The types only hold data: ProtoMember
 * numbers fix each field's wire position, and nothing here sends, receives or validates them. Most
 * fields are paired with a bool property named after the field plus Specified, a naming pattern
 * protobuf-net consults to decide whether a member is present. For int, long and bool fields the
 * comparison with null is always true, so those always report present, while class-typed fields
 * report present only when set. Repeated fields start as empty lists, so a freshly built or
 * parameterless-constructed message never holds a null list.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Shark
{
	public partial class GC_DispatchEventList
	{
        public partial class GC_SearchFriend_Ret
        {
            public partial class GC_JieYuanLevelUp_Ret
            {
                /// <summary>
                /// Whether this can ever be false depends on EquipLevel's type: if it is a value
                /// type, the comparison with null always succeeds and the property always reports
                /// the member as present.
                /// </summary>
                public bool EquipLevelSpecified { get { return EquipLevel != null && true; } }

                /// <summary>
                /// Same test as EquipLevelSpecified, applied to EquipExp.
                /// </summary>
                public bool EquipExpSpecified { get { return EquipExp != null && true; } }
            }

            /// <summary>
            /// An empty List writes no entries for field 1, and a reader built through the
            /// parameterless constructor gets an empty list rather than null.
            /// </summary>
            [ProtoContract]
            [Message(1041)]
            public class CG_DecomposeJieYuan_Ask
            {
                [ProtoMember(1)]
                public List<long> List = new List<long>();
            }

            /// <summary>
            /// Same single long list under field 1 as CG_DecomposeJieYuan_Ask, so the two encode
            /// identically and only the Message id tells them apart.
            /// </summary>
            [ProtoContract]
            [Message(1042)]
            public class GC_DecomposeJieYuan_Ret
            {
                [ProtoMember(1)]
                public List<long> List = new List<long>();
            }

            [ProtoContract]
            [Message(1043)]
            public class CG_ShengLingUnLock
            {
                [ProtoMember(1, IsRequired = true)] //圣灵Id
                public int Id;
                /// <summary>
                /// Id is an int, so Id != null is always true and this always reports the field
                /// present; with IsRequired set, an Id of 0 is still written.
                /// </summary>
                public bool IdSpecified { get { return Id != null && true; } }
            }

            [ProtoContract]
            [Message(1044)]
            public class GC_ShengLingUnLock
            {
                [ProtoMember(1, IsRequired = true)]
                public SMDShengLingUnit Unit;
                /// <summary>
                /// Unit is a reference type, so this is the one kind of check here that can return
                /// false, namely when Unit is null.
                /// </summary>
                public bool UnitSpecified { get { return Unit != null; } }
            }

            /// <summary>
            /// Carries two required ints under fields 1 and 2; renumbering either changes the wire
            /// layout every peer must share.
            /// </summary>
            [ProtoContract]
            [Message(1045)]
            public class CG_ShengLingLevelUp_Ask
            {
                [ProtoMember(1, IsRequired = true)]
                public int Id;
                public bool IdSpecified { get { return Id != null && true; } }

                [ProtoMember(2, IsRequired = true)]
                public int Type;
                public bool TypeSpecified { get { return Type != null && true; } }
            }

            [ProtoContract]
            [Message(1046)]
            public class CG_ShengLingCopyScen
            {
                [ProtoMember( 1, IsRequired = true )]
                public int TypeId;
                public bool TypeIdSpecified { get { return TypeId != null && true; } }

                /// <summary>
                /// Optional repeated field; when BossList is empty nothing is written for field 2,
                /// and the receiver sees an empty list.
                /// </summary>
                [ProtoMember( 2 )]
                public List<int> BossList = new List<int>();
            }

            /// <summary>
            /// Field 2 carries Type with the same number and type as in CG_ShengLingLevelUp_Ask,
            /// while field 1 holds a SMDShengLingUnit object instead of an int Id.
            /// </summary>
            [ProtoContract]
            [Message(1047)]
            public class GC_ShengLingLevelUp_Ret
            {
                [ProtoMember(1, IsRequired = true)]
                public SMDShengLingUnit Unit;
                /// <summary>
                /// False only when Unit is null, unlike the Type check below, which is always true.
                /// </summary>
                public bool UnitSpecified { get { return Unit != null; } }

                [ProtoMember(2, IsRequired = true)]
                public int Type;
                public bool TypeSpecified { get { return Type != null && true; } }
            }

            /// <summary>
            /// Only member is a repeated list, so a message with zero units encodes to no bytes at
            /// all.
            /// </summary>
            [ProtoContract]
            [Message(1048)]
            public class GC_SyncShengLingData
            {
                [ProtoMember( 1 )]
                public List<SMDShengLingUnit> ShengLingDataList = new List<SMDShengLingUnit>();
            }

            [ProtoContract]
            [Message(1049)]
            public class CG_AddJieSoulStone_Ask
            {
                [ProtoMember(1, IsRequired = true)]
                public int Id;
                public bool IdSpecified { get { return Id != null && true; } }
            }

            /// <summary>
            /// Returns the same Id that CG_AddJieSoulStone_Ask sends, together with a Level in
            /// field 2.
            /// </summary>
            [ProtoContract]
            [Message(1050)]
            public class GC_AddJieSoulStone_Ret
            {
                [ProtoMember(1, IsRequired = true)]
                public int Id;
                public bool IdSpecified { get { return Id != null && true; } }

                [ProtoMember(2, IsRequired = true)]
                public int Level;
                public bool LevelSpecified { get { return Level != null && true; } }
            }

            /// <summary>
            /// TargetId is required; GuidList is repeated and may be empty, in which case field 2
            /// is simply absent from the encoding.
            /// </summary>
            [ProtoContract]
            [Message(1051)]
            public class CG_JieYuanCompound_Ask
            {
                [ProtoMember( 1, IsRequired = true)]
                public int TargetId;
                public bool TargetIdSpecified { get { return TargetId != null && true; } }

                [ProtoMember(2)]
                public List<long> GuidList = new List<long>();
            }

            [ProtoContract]
            [Message(1052)]
            public class GC_JieYuanCompound_Ret
            {
                /// <summary>
                /// Item is an object reference, so ItemSpecified is false when no item was set.
                /// </summary>
                [ProtoMember( 1, IsRequired = true)]
                public SMDJieYuanItemUnit Item;
                public bool ItemSpecified { get { return Item != null; } }

                [ProtoMember( 2)]
                public List<long> GuidList = new List<long>();
            }

            /// <summary>
            /// Has no members, so it serializes to zero bytes and only its Message id carries
            /// meaning.
            /// </summary>
            [ProtoContract]
            [Message(1053)]
            public class CG_ResetYiLuoZhanJingScenePoint
            {

            }

            /// <summary>
            /// Two required long values; both Specified properties always return true because long
            /// can never equal null.
            /// </summary>
            [ProtoContract]
            [Message(1054)]
            public class CG_RefreshTuTengTime
            {
                [ProtoMember(1, IsRequired = true)]
                public long RefreshTime;
                public bool RefreshTimeSpecified { get { return RefreshTime != null && true; } }
                [ProtoMember(2, IsRequired = true)]
                public long LifeTime;
                public bool LifeTimeSpecified { get { return LifeTime != null && true; } }
            }

            /// <summary>
            /// Field layout matches CG_RefreshTuTengTime exactly, so the same values can be copied
            /// across field by field.
            /// </summary>
            [ProtoContract]
            [Message(1055)]
            public class SS_RefreshTuTengTime
            {
                [ProtoMember(1, IsRequired = true)]
                public long RefreshTime;
                public bool RefreshTimeSpecified { get { return RefreshTime != null && true; } }
                [ProtoMember(2, IsRequired = true)]
                public long LifeTime;
                public bool LifeTimeSpecified { get { return LifeTime != null && true; } }
            }

            /// <summary>
            /// Mixes three int and two long fields, all required; changing any int to long or back
            /// alters how existing encodings are read.
            /// </summary>
            [ProtoContract]
            [Message(1056)]
            public class GC_UpdateDuoMaoMaoInfo
            {
                [ProtoMember(1, IsRequired = true)]
                public int HighNum;
                public bool HighNumSpecified { get { return HighNum != null && true; } }
                [ProtoMember(2, IsRequired = true)]
                public int LowNum;
                public bool LowNumSpecified { get { return LowNum != null && true; } }
                [ProtoMember(3, IsRequired = true)]
                public int Point;
                public bool PointSpecified { get { return Point != null && true; } }
                [ProtoMember(4, IsRequired = true)]
                public long LowTime;
                public bool LowTimeSpecified { get { return LowTime != null && true; } }
                [ProtoMember(5, IsRequired = true)]
                public long HighTime;
                public bool HighTimeSpecified { get { return HighTime != null && true; } }
            }

            /// <summary>
            /// Type is required, CostType is optional, but both Specified checks compare an int
            /// with null and are therefore always true.
            /// </summary>
            [ProtoContract]
            [Message(1057)]
            public class CG_RequestLevelSealLevelUp
            {
                [ProtoMember(1 , IsRequired=true)]
                public int Type;
                public bool TypeSpecified { get { return Type != null && true; } }
                [ProtoMember( 2, IsRequired = false)]
                // 自动提炼类型，0为不消耗体力
                public int CostType;
                /// <summary>
                /// Even with IsRequired false, this property always returns true, so the presence
                /// of CostType cannot be signalled apart from its value.
                /// </summary>
                public bool CostTypeSpecified { get { return CostType != null && true; } }
            }
            
            /// <summary>
            /// All three fields are optional, but their Specified properties are always true
            /// because each is a value type.
            /// </summary>
            [ProtoContract]
            [Message(1058)]
            public class GC_LevelSealExp
            {
                [ProtoMember(1, IsRequired = false)]
                public long Exp;
                public bool ExpSpecified { get { return Exp != null && true; } }
                [ProtoMember(2, IsRequired = false)]
                public int Level;
                public bool LevelSpecified { get { return Level != null && true; } }
                [ProtoMember(3, IsRequired = false)]
                public long StoreExp;
                public bool StoreExpSpecified { get { return StoreExp != null && true; } }
            }

            /// <summary>
            /// Pairs an int Id with a long EndTime, both required.
            /// </summary>
            [ProtoContract]
            [Message(1059)]
            public class GC_LevelSeal
            {
                [ProtoMember(1, IsRequired = true)]
                public int Id;
                public bool IdSpecified { get { return Id != null && true; } }
                [ProtoMember(2, IsRequired = true)]
                public long EndTime;
                public bool EndTimeSpecified { get { return EndTime != null && true; } }
            }

            /// <summary>
            /// Single required int; its Specified property is always true.
            /// </summary>
            [ProtoContract]
            [Message(1060)]
            public class GC_ClearEvent
            {
                [ProtoMember( 1, IsRequired = true)]
                public int EventType;
                public bool EventTypeSpecified { get { return EventType != null && true; } }
            }
              
            /// <summary>
            /// IsWin is a bool, so IsWinSpecified is always true; false is encoded as an ordinary
            /// value, not as absence.
            /// </summary>
            [ProtoContract]
            [Message(1061)]
            public class GC_ShenWangYouleChangEnd
            {
                [ProtoMember(1, IsRequired = true)]
                public bool IsWin;
                public bool IsWinSpecified { get { return IsWin != null && true; } }
                [ProtoMember(2, IsRequired = true)]
                public int Time;
                public bool TimeSpecified { get { return Time != null && true; } }
            }

            /// <summary>
            /// ObjId is required; OwnerList holds ints and may be empty.
            /// </summary>
            [ProtoContract]
            [Message(1062)]
            public class GC_GroupPointOwnerChange
            {
                [ProtoMember(1, IsRequired = true)]
                public int ObjId;
                public bool ObjIdSpecified { get { return ObjId != null && true; } }
                [ProtoMember(2)]
                public List<int> OwnerList = new List<int>();
            }
            
            [ProtoContract]
            [Message(1063)]
            public class GC_UpdateShenWangYouLeChangStage
            {
                [ProtoMember(1, IsRequired = true)]
                public int TagId;
                public bool TagIdSpecified { get { return TagId != null && true; } }
            }

            /// <summary>
            /// Uses field numbers 1 to 10 with no gaps, mixing required ints with repeated lists of
            /// SMD types; each list starts empty.
            /// </summary>
            [ProtoContract]
            [Message(1064)]
            public class GC_SyncXingHunData
            {
                [ProtoMember(1, IsRequired = true)]
                public int XingHunLvl;
                public bool XingHunLvlSpecified { get { return XingHunLvl != null && true; } }
                [ProtoMember(2, IsRequired = true)]
                public int XingHunExp;
                public bool XingHunExpSpecified { get { return XingHunExp != null && true; } }
                // 已激活的星魂
                [ProtoMember(3)]
                public List<int> XingHunUnitList = new List<int>();
                /// <summary>
                /// Required int; the Specified check is always true.
                /// </summary>
                [ProtoMember(4, IsRequired = true)]
                public int XingHunSelectId;
                public bool XingHunSelectIdSpecified { get { return XingHunSelectId != null && true; } }
                // 术符
                [ProtoMember(5)]
                public List<SMDZhuanJingUnitData> ZhuanJingList = new List<SMDZhuanJingUnitData>();
                // 术符积分
                [ProtoMember(6, IsRequired = true)]
                public int ZhuanJingPoint;
                /// <summary>
                /// Same always-true check as the other int fields.
                /// </summary>
                public bool ZhuanJingPointSpecified { get { return ZhuanJingPoint != null && true; } }
                // 铭文背包
                [ProtoMember(7)]
                public List<SMDTeZhiItem> TeZhiBagList = new List<SMDTeZhiItem>();
                // 已穿戴铭文
                [ProtoMember(8)]
                public List<SMDTeZhiItem> TeZhiEquipList = new List<SMDTeZhiItem>();
                // 铭文强化数据
                [ProtoMember(9)]
                public List<SMDTeZhiStrengthenData> StrengthenData = new List<SMDTeZhiStrengthenData>();
                // 铭文总积分
                [ProtoMember(10, IsRequired = true)]
                public int TeZhiPoint;
                /// <summary>
                /// Field 10 closes this contract; any new member needs a number not already used
                /// here.
                /// </summary>
                public bool TeZhiPointSpecified { get { return TeZhiPoint != null && true; } }
            }

            /// <summary>
            /// Only member is a list of full SMDTeZhiItem objects, in contrast to GC_Del_TeZhi,
            /// which carries long values only.
            /// </summary>
            [ProtoContract]
            [Message(1065)]
            public class GC_Add_TeZhi
            {
                [ProtoMember(1)]
                public List<SMDTeZhiItem> TeZhiList = new List<SMDTeZhiItem>();
            }
            /// <summary>
            /// Holds long values in field 1; an empty list encodes to nothing.
            /// </summary>
            [ProtoContract]
            [Message(1066)]
            public class GC_Del_TeZhi
            {
                [ProtoMember(1)]
                public List<long> DelList = new List<long>();
            }

            /// <summary>
            /// Type is an int and ItemGuid a long, both required and both always reported present.
            /// </summary>
            [ProtoContract]
            [Message(1067)]
            public class CG_TeZhiOpt_Ask
            {
                // 操作类型
                [ProtoMember(1, IsRequired = true)]
                public int Type;
                public bool TypeSpecified { get { return Type != null && true; } }
                // 操作物品ID
                [ProtoMember(2, IsRequired = true)]
                public long ItemGuid;
                public bool ItemGuidSpecified { get { return ItemGuid != null && true; } }
            }
            /// <summary>
            /// Type is always reported present; the three object fields are optional and each
            /// Specified property is false when its reference is null, so a reply may carry any
            /// combination of them.
            /// </summary>
            [ProtoContract]
            [Message(1068)]
            public class GC_TeZhiOpt_Ret
            {
                [ProtoMember(1, IsRequired = true)]
                public int Type;
                public bool TypeSpecified { get { return Type != null && true; } }
                [ProtoMember(2, IsRequired = false)]
                public SMDTeZhiItem TeZhiItem;
                public bool TeZhiItemSpecified { get { return TeZhiItem != null; } }
                [ProtoMember(3, IsRequired = false)]
                public SMDTeZhiStrengthenData StrengthenData;
                /// <summary>
                /// Check this or test StrengthenData for null before use; the message can arrive
                /// without it.
                /// </summary>
                public bool StrengthenDataSpecified { get { return StrengthenData != null; } }
                [ProtoMember(4, IsRequired = false)]
                public SMDTeZhiItem RemoveTeZhiItem;
                /// <summary>
                /// Like TeZhiItem, false whenever RemoveTeZhiItem is null.
                /// </summary>
                public bool RemoveTeZhiItemSpecified { get { return RemoveTeZhiItem != null; } }
            }

            /// <summary>
            /// Same layout as CG_ZhuanJingFenJie below; only the Message id separates them.
            /// </summary>
            [ProtoContract]
            [Message(1069)]
            public class CG_TeZhiFenJie
            {
                [ProtoMember(1)]
                public List<long> ItemGuids = new List<long>();
            }
            [ProtoContract]
            [Message(1070)]
            public class CG_ZhuanJingFenJie
            {
                [ProtoMember(1)]
                public List<long> ItemGuids = new List<long>();
            }

            /// <summary>
            /// Empty message; it encodes to zero bytes.
            /// </summary>
            [ProtoContract]
            [Message(1071)]
            public class GC_ZhuanJingCostUpdate
            {
            }

            /// <summary>
            /// ZhuanJingId is marked optional, but as an int its Specified property is always true.
            /// </summary>
            [ProtoContract]
            [Message(1072)]
            public class CG_ZhuanJingOpt_Ask
            {
                [ProtoMember(1, IsRequired = true)]
                public int Type;
                public bool TypeSpecified { get { return Type != null && true; } }
                [ProtoMember(2, IsRequired = false)]
                public int ZhuanJingId;
                public bool ZhuanJingIdSpecified { get { return ZhuanJingId != null && true; } }
            }
            /// <summary>
            /// Type is always reported present; ZhuanJingUnit may be null, and then
            /// ZhuanJingUnitSpecified is false.
            /// </summary>
            [ProtoContract]
            [Message(1073)]
            public class GC_ZhuanJingOpt_Ret
            {
                [ProtoMember(1, IsRequired = true)]
                public int Type;
                public bool TypeSpecified { get { return Type != null && true; } }
                [ProtoMember(2, IsRequired = false)]
                public SMDZhuanJingUnitData ZhuanJingUnit;
                public bool ZhuanJingUnitSpecified { get { return ZhuanJingUnit != null; } }
            }

            /// <summary>
            /// Exp is optional but always reported present, so 0 is what a reader sees when no
            /// value was assigned.
            /// </summary>
            [ProtoContract]
            [Message(1074)]
            public class CG_XingHunLevelUp
            {
                [ProtoMember(1, IsRequired = true)]
                public int OptType;
                public bool OptTypeSpecified { get { return OptType != null && true; } }
                // 如果为使用经验道具，需要传对应经验数值，用于客户端处理
                [ProtoMember(2, IsRequired = false)]
                public int Exp;
                public bool ExpSpecified { get { return Exp != null && true; } }
            }

            /// <summary>
            /// Both fields are required ints and always reported present.
            /// </summary>
            [ProtoContract]
            [Message(1075)]
            public class CG_ChangeXingHunUnit
            {
                // 操作类型
                [ProtoMember(1, IsRequired = true)]
                public int OptType;
                public bool OptTypeSpecified { get { return OptType != null && true; } }
                // NOTE 这里以Id为索引，不使用GUID
                [ProtoMember(2, IsRequired = true)]
                public int nId;
                public bool nIdSpecified { get { return nId != null && true; } }
            }

            /// <summary>
            /// Empty message; it encodes to zero bytes.
            /// </summary>
            [ProtoContract]
            [Message(1076)]
            public class CG_BuyXHLevelUpCount
            {
            }
            /// <summary>
            /// Also empty, and shares no fields with CG_BuyXHLevelUpCount.
            /// </summary>
            [ProtoContract]
            [Message(1077)]
            public class GC_BuyXHLevelUpCount_Req
            {
            }

            /// <summary>
            /// vData is a required object whose Specified check can be false; UnLockId and
            /// IsLevelUp are optional ints whose checks are always true.
            /// </summary>
            [ProtoContract]
            [Message(1078)]
            public class GC_SyncXingHunLevelUpData
            {
                [ProtoMember(1, IsRequired = true)]
                public SMDXingHunData vData;
                public bool vDataSpecified { get { return vData != null; } }
                [ProtoMember(2, IsRequired = false)]
                public int UnLockId;
                public bool UnLockIdSpecified { get { return UnLockId != null && true; } }
                /// <summary>
                /// IsLevelUp is an int rather than a bool, so any nonzero value can be sent.
                /// </summary>
                [ProtoMember(3, IsRequired = false)]
                public int IsLevelUp;
                public bool IsLevelUpSpecified { get { return IsLevelUp != null && true; } }
            }


            /// <summary>
            /// Single required int; the allowed values are listed on the field.
            /// </summary>
            [ProtoContract]
            [Message(1079)]
            public class CG_OpenMingGe_Ask
            {
                /// <summary>
                /// <para> 类型 1 星魂 2 术符 3 铭文</para>
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public int Type;
                public bool TypeSpecified { get { return Type != null && true; } }
            }
            /// <summary>
            /// Echoes Type from CG_OpenMingGe_Ask in the same field number.
            /// </summary>
            [ProtoContract]
            [Message(1080)]
            public class GC_OpenMingGe_Ret
            {
                [ProtoMember(1, IsRequired = true)]
                public int Type;
                public bool TypeSpecified { get { return Type != null && true; } }
            }

            /// <summary>
            /// Empty message; it encodes to zero bytes.
            /// </summary>
            [ProtoContract]
            [Message(1081)]
            public class CG_ChiJiMatch_Ask
            {
            }
            
            /// <summary>
            /// None of the nine fields sets IsRequired, yet every Specified property is always true
            /// because each field is an int or long.
            /// </summary>
            [ProtoContract]
            [Message(1082)]
            public class GC_BossGongChengInfo
            {
                [ProtoMember(1)]
                public int NormalBossCount;
                public bool NormalBossCountSpecified { get { return NormalBossCount != null && true; } }
                [ProtoMember( 2)]
                public int SmallBossCount;
                public bool SmallBossCountSpecified { get { return SmallBossCount != null && true; } }
                [ProtoMember(3)]
                public int ImpactCount;
                public bool ImpactCountSpecified { get { return ImpactCount != null && true; } }
                /// <summary>
                /// Repeated list of SMDRankUnit; the only member here that can be empty.
                /// </summary>
                [ProtoMember(4)]
                public List<SMDRankUnit> RankList = new List<SMDRankUnit>();

                //最高BOSS伤害排行信息
                [ProtoMember(5)]
                public int MyRank;
                public bool MyRankSpecified { get { return MyRank != null && true; } }
                [ProtoMember(6)]
                public long MyDamage;
                public bool MyDamageSpecified { get { return MyDamage != null && true; } }
                [ProtoMember( 7 )]
                public int BossHp;
                public bool BossHpSpecified { get { return BossHp != null && true; } }
                /// <summary>
                /// CountDownTime is a long while the counts and BossHp are ints.
                /// </summary>
                [ProtoMember( 8 )]
                public long CountDownTime;
                public bool CountDownTimeSpecified { get { return CountDownTime != null && true; } }
                /// <summary>
                /// <para> 0-not open 1-berfore start 2-open 3-end</para>
                /// </summary>
                [ProtoMember(9)]
                public int ActivitytState;
                public bool ActivitytStateSpecified { get { return ActivitytState != null && true; } }
            }

            /// <summary>
            /// ItemId and ItemCount are separate repeated fields; nothing in the type ties their
            /// lengths together, so any pairing by position rests on the code that fills and reads
            /// them.
            /// </summary>
            [ProtoContract]
            [Message(1083)]
            public class GC_BossGongChengEnd
            {
                [ProtoMember(1)]
                public List<int> ItemId = new List<int>();
                [ProtoMember(2)]
                public List<int> ItemCount= new List<int>();

                //最高BOSS伤害排行信息
                [ProtoMember(3, IsRequired = true)]
                public int MyRank;
                public bool MyRankSpecified { get { return MyRank != null && true; } }
                [ProtoMember(4, IsRequired = true)]
                public long Damage;
                public bool DamageSpecified { get { return Damage != null && true; } }
                /// <summary>
                /// IsTimeOut is a bool, so its Specified property is always true.
                /// </summary>
                [ProtoMember(5)]
                public bool IsTimeOut;
                public bool IsTimeOutSpecified { get { return IsTimeOut != null && true; } }
            }

            /// <summary>
            /// Empty message; it encodes to zero bytes.
            /// </summary>
            [ProtoContract]
            [Message(1084)]
            public class CG_GetGongChengBossInfo_Ask
            {

            }

            /// <summary>
            /// Six required stats; Hp is a long and the other five are ints, and every Specified
            /// check is always true.
            /// </summary>
            [ProtoContract]
            [Message(1085)]
            public class GC_GetGongChengBossInfo_Ret
            {
                [ProtoMember(1, IsRequired = true)]
                public int Level;
                public bool LevelSpecified { get { return Level != null && true; } }
                [ProtoMember(2, IsRequired = true)]
                public long Hp;
                public bool HpSpecified { get { return Hp != null && true; } }
                [ProtoMember(3, IsRequired = true)]
                public int Attack;
                public bool AttackSpecified { get { return Attack != null && true; } }
                [ProtoMember(4, IsRequired = true)]
                public int Defence;
                public bool DefenceSpecified { get { return Defence != null && true; } }
                [ProtoMember(5, IsRequired = true)]
                public int Hit;
                public bool HitSpecified { get { return Hit != null && true; } }
                [ProtoMember(6, IsRequired = true)]
                public int Miss;
                public bool MissSpecified { get { return Miss != null && true; } }
            }

            /// <summary>
            /// Single required Level under field 1, the same number and type as Level in
            /// GC_GetGongChengBossInfo_Ret.
            /// </summary>
            [ProtoContract]
            [Message(1086)]
            public class SS_RefreshGongChengBossLevel
            {
                [ProtoMember(1, IsRequired = true)]
                public int Level;
                public bool LevelSpecified { get { return Level != null && true; } }
            }
        }
	}
}
