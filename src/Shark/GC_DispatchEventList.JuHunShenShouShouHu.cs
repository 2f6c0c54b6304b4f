/*
 * Defines fifty-one protobuf-net message contracts, numbered consecutively 727 through 777 by
 * their Message attribute, all nested in the partial GC_SearchFriend_Ret class. Each class is a
 * plain data holder: public fields marked with ProtoMember supply the wire tag, and a companion
 * XSpecified property tells the serializer whether that member is present. Value-typed members
 * pair with a Specified property whose conditional yields true on both branches. Reference-typed
 * members (nested messages, strings, byte arrays) report presence only when non-null. Repeated
 * fields are lists created at construction, and six classes carry no fields at all.
 */
using ProtoBuf;

namespace Shark
{
    public partial class GC_DispatchEventList
    {
        public partial class GC_SearchFriend_Ret
        {
            /// <summary>
            /// GC_LevelUpJuHun_Ret carries only one nested SMDJuHunDataUnit, so a null Unit leaves
            /// the whole message body empty on the wire.
            /// </summary>
            [Message(727)]
            [ProtoContract()]
            public class GC_LevelUpJuHun_Ret
            {
                /// <summary>
                /// A submessage at tag 1 is length-delimited, giving the key byte 0x0A (1 &lt;&lt;
                /// 3 | 2); the nested type's own fields are encoded inside that length prefix.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit Unit;
                /// <summary>
                /// Presence follows the reference: a null Unit reports false and tag 1 is left out,
                /// even though IsRequired is set.
                /// </summary>
                public bool UnitSpecified
                {
                    get { return this.Unit != null; }
                }
                public GC_LevelUpJuHun_Ret() {}
            }
            
            /// <summary>
            /// CG_UnEquipJuHun_Ask and the reply below it share the same single-field shape, a long
            /// at tag 1, so only the type and its Message number tell them apart.
            /// </summary>
            [Message(728)]
            [ProtoContract()]
            public class CG_UnEquipJuHun_Ask
            {
                /// <summary>
                /// Written as a plain varint after key 0x08; for example 300 becomes 08 AC 02. A
                /// negative value is sign-extended and takes ten varint bytes, because no ZigZag
                /// data format is requested.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public long Guid;
                /// <summary>
                /// Comparing a non-nullable long with null is always false, and both branches
                /// return true anyway, so the property is constantly true and never marks Guid as
                /// absent; the same pattern recurs for every value-typed field below.
                /// </summary>
                public bool GuidSpecified
                {
                    get { return Guid==null ? true : true; }
                }
                public CG_UnEquipJuHun_Ask() {}
            }
            
            [Message(729)]
            [ProtoContract()]
            public class GC_UnEquipJuHun_Ret
            {
                [ProtoMember(1, IsRequired = true)]
                public long Guid;
                public bool GuidSpecified
                {
                    // Because presence is constant, a Guid of 0 is still reported as specified.
                    get { return Guid==null ? true : true; }
                }
                public GC_UnEquipJuHun_Ret() {}
            }
            
            /// <summary>
            /// CG_DecomposeJuHun_Ask sends a batch of long values at tag 1; an empty list is valid
            /// and encodes to zero bytes.
            /// </summary>
            [Message(730)]
            [ProtoContract()]
            public class CG_DecomposeJuHun_Ask
            {
                /// <summary>
                /// The field initializer creates the list, so a new instance never exposes null.
                /// Elements are written unpacked, one key per element: [5, 7] becomes 08 05 08 07.
                /// </summary>
                [ProtoMember(1)]
                public System.Collections.Generic.List<long> List = new System.Collections.Generic.List<long>();
                public CG_DecomposeJuHun_Ask() {}
            }
            
            /// <summary>
            /// GC_DecomposeJuHun_Ret has exactly the ask's layout, one repeated long at tag 1.
            /// </summary>
            [Message(731)]
            [ProtoContract()]
            public class GC_DecomposeJuHun_Ret
            {
                /// <summary>
                /// Merging incoming data into an instance that already holds values appends to this
                /// list rather than replacing it.
                /// </summary>
                [ProtoMember(1)]
                public System.Collections.Generic.List<long> List = new System.Collections.Generic.List<long>();
                public GC_DecomposeJuHun_Ret() {}
            }
            
            /// <summary>
            /// CG_ComposeJuHun_Ask sends one int, TargetId, at tag 1; the reply below returns two
            /// long lists and a unit.
            /// </summary>
            [Message(732)]
            [ProtoContract()]
            public class CG_ComposeJuHun_Ask
            {
                [ProtoMember(1, IsRequired = true)]
                public int TargetId;
                public bool TargetIdSpecified
                {
                    // An int varint is short for small values: TargetId 5 encodes as 08 05.
                    get { return TargetId==null ? true : true; }
                }
                public CG_ComposeJuHun_Ask() {}
            }
            
            /// <summary>
            /// GC_ComposeJuHun_Ret mixes repeated and single fields; tags 1 and 2 are independent
            /// long lists, and nothing in the class relates their lengths.
            /// </summary>
            [Message(733)]
            [ProtoContract()]
            public class GC_ComposeJuHun_Ret
            {
                [ProtoMember(1)]
                public System.Collections.Generic.List<long> DeleteList = new System.Collections.Generic.List<long>();
                [ProtoMember(2)]
                public System.Collections.Generic.List<long> EquipedDeleteList = new System.Collections.Generic.List<long>();
                /// <summary>
                /// Unit sits at tag 3 and so uses key 0x1A (3 &lt;&lt; 3 | 2).
                /// </summary>
                [ProtoMember(3, IsRequired = true)]
                public GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit Unit;
                /// <summary>
                /// A null Unit is omitted while the two lists are still written when non-empty, so
                /// a reply can carry lists without a unit.
                /// </summary>
                public bool UnitSpecified
                {
                    get { return this.Unit != null; }
                }
                public GC_ComposeJuHun_Ret() {}
            }
            
            /// <summary>
            /// CG_SplitJuHun has no _Ask suffix, yet its shape is the same single long Guid at tag
            /// 1 used by the unequip messages.
            /// </summary>
            [Message(734)]
            [ProtoContract()]
            public class CG_SplitJuHun
            {
                [ProtoMember(1, IsRequired = true)]
                public long Guid;
                public bool GuidSpecified
                {
                    get { return Guid==null ? true : true; }
                }
                public CG_SplitJuHun() {}
            }
            
            /// <summary>
            /// GC_AddShenShouItem carries only a repeated list of nested SMDShenShouItem messages;
            /// each element is written as its own length-delimited entry under tag 1.
            /// </summary>
            [Message(735)]
            [ProtoContract()]
            public class GC_AddShenShouItem
            {
                [ProtoMember(1)]
                public System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem> List = new System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem>();
                public GC_AddShenShouItem() {}
            }
            
            /// <summary>
            /// CG_EquipShenShouItem_Ask carries an int Id, a long Guid and a bool IsUnEquip; the
            /// reply below uses the same three fields and tags, so one layout serves both
            /// directions.
            /// </summary>
            [Message(736)]
            [ProtoContract()]
            public class CG_EquipShenShouItem_Ask
            {
                [ProtoMember(1, IsRequired = true)]
                public int Id;
                public bool IdSpecified
                {
                    get { return Id==null ? true : true; }
                }
                [ProtoMember(2, IsRequired = true)]
                public long Guid;
                public bool GuidSpecified
                {
                    get { return Guid==null ? true : true; }
                }
                /// <summary>
                /// IsUnEquip alone is marked IsRequired = false. When tag 3 is missing from
                /// incoming data the field keeps its default false, so a receiver cannot tell an
                /// absent flag from an explicit false.
                /// </summary>
                [ProtoMember(3, IsRequired = false)]
                public bool IsUnEquip;
                public bool IsUnEquipSpecified
                {
                    // When written, true encodes as 18 01 (key 3 << 3 | 0 = 0x18).
                    get { return IsUnEquip==null ? true : true; }
                }
                public CG_EquipShenShouItem_Ask() {}
            }
            
            /// <summary>
            /// GC_EquipShenShouItem_Ret repeats the ask's tags 1 to 3 with unchanged types.
            /// </summary>
            [Message(737)]
            [ProtoContract()]
            public class GC_EquipShenShouItem_Ret
            {
                [ProtoMember(1, IsRequired = true)]
                public int Id;
                public bool IdSpecified
                {
                    get { return Id==null ? true : true; }
                }
                [ProtoMember(2, IsRequired = true)]
                public long Guid;
                public bool GuidSpecified
                {
                    get { return Guid==null ? true : true; }
                }
                [ProtoMember(3, IsRequired = false)]
                public bool IsUnEquip;
                public bool IsUnEquipSpecified
                {
                    get { return IsUnEquip==null ? true : true; }
                }
                public GC_EquipShenShouItem_Ret() {}
            }
            
            /// <summary>
            /// CG_QuickUnEquipShenShouItem_Ask and its reply each carry only an int Id at tag 1.
            /// </summary>
            [Message(738)]
            [ProtoContract()]
            public class CG_QuickUnEquipShenShouItem_Ask
            {
                [ProtoMember(1, IsRequired = true)]
                public int Id;
                public bool IdSpecified
                {
                    get { return Id==null ? true : true; }
                }
                public CG_QuickUnEquipShenShouItem_Ask() {}
            }
            
            [Message(739)]
            [ProtoContract()]
            public class GC_QuickUnEquipShenShouItem_Ret
            {
                [ProtoMember(1, IsRequired = true)]
                public int Id;
                public bool IdSpecified
                {
                    get { return Id==null ? true : true; }
                }
                public GC_QuickUnEquipShenShouItem_Ret() {}
            }
            
            /// <summary>
            /// CG_SelectShenShou_Ask pairs an Id with the bool IsUnSelect at tag 2; two requests
            /// with the same Id differ only in that flag.
            /// </summary>
            [Message(740)]
            [ProtoContract()]
            public class CG_SelectShenShou_Ask
            {
                [ProtoMember(1, IsRequired = true)]
                public int Id;
                public bool IdSpecified
                {
                    get { return Id==null ? true : true; }
                }
                [ProtoMember(2, IsRequired = false)]
                public bool IsUnSelect;
                public bool IsUnSelectSpecified
                {
                    get { return IsUnSelect==null ? true : true; }
                }
                public CG_SelectShenShou_Ask() {}
            }
            
            /// <summary>
            /// GC_SelectShenShou_Ret echoes the ask's two fields at the same tags.
            /// </summary>
            [Message(741)]
            [ProtoContract()]
            public class GC_SelectShenShou_Ret
            {
                [ProtoMember(1, IsRequired = true)]
                public int Id;
                public bool IdSpecified
                {
                    get { return Id==null ? true : true; }
                }
                [ProtoMember(2, IsRequired = false)]
                public bool IsUnSelect;
                public bool IsUnSelectSpecified
                {
                    get { return IsUnSelect==null ? true : true; }
                }
                public GC_SelectShenShou_Ret() {}
            }
            
            /// <summary>
            /// CG_AddShenShouSelectCount_Ask declares no members, so its serialized body is zero
            /// bytes and the request is identified only by its type.
            /// </summary>
            [Message(742)]
            [ProtoContract()]
            public class CG_AddShenShouSelectCount_Ask
            {
                public CG_AddShenShouSelectCount_Ask() {}
            }
            
            /// <summary>
            /// GC_AddShenShouSelectCount_Ret returns a single int Count at tag 1.
            /// </summary>
            [Message(743)]
            [ProtoContract()]
            public class GC_AddShenShouSelectCount_Ret
            {
                [ProtoMember(1, IsRequired = true)]
                public int Count;
                public bool CountSpecified
                {
                    get { return Count==null ? true : true; }
                }
                public GC_AddShenShouSelectCount_Ret() {}
            }
            
            /// <summary>
            /// CG_StrengthenShenShouItem_Ask declares its list before Guid, but tag numbers, not
            /// declaration order, identify fields; protobuf-net writes members in ascending tag
            /// order, so Guid (tag 1) precedes List (tag 2).
            /// </summary>
            [Message(744)]
            [ProtoContract()]
            public class CG_StrengthenShenShouItem_Ask
            {
                /// <summary>
                /// Each long in List is encoded as its own varint under key 0x10 (2 &lt;&lt; 3 |
                /// 0).
                /// </summary>
                [ProtoMember(2)]
                public System.Collections.Generic.List<long> List = new System.Collections.Generic.List<long>();
                [ProtoMember(1, IsRequired = true)]
                public long Guid;
                public bool GuidSpecified
                {
                    get { return Guid==null ? true : true; }
                }
                /// <summary>
                /// IsDouble at tag 3 is optional and uses key 0x18.
                /// </summary>
                [ProtoMember(3, IsRequired = false)]
                public bool IsDouble;
                public bool IsDoubleSpecified
                {
                    get { return IsDouble==null ? true : true; }
                }
                public CG_StrengthenShenShouItem_Ask() {}
            }
            
            /// <summary>
            /// GC_StrengthenShenShouItem_Ret sends one SMDShenShouItem at tag 1 plus a long list at
            /// tag 2, again declared list first.
            /// </summary>
            [Message(745)]
            [ProtoContract()]
            public class GC_StrengthenShenShouItem_Ret
            {
                [ProtoMember(2)]
                public System.Collections.Generic.List<long> DeleteList = new System.Collections.Generic.List<long>();
                [ProtoMember(1, IsRequired = true)]
                public GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem Item;
                /// <summary>
                /// A null Item is left out, so DeleteList can arrive on its own.
                /// </summary>
                public bool ItemSpecified
                {
                    get { return this.Item != null; }
                }
                public GC_StrengthenShenShouItem_Ret() {}
            }
            
            /// <summary>
            /// CG_SellShenShouItem sends one long ItemGuid at tag 1, the same wire shape as
            /// CG_SplitJuHun, so only the type distinguishes the two.
            /// </summary>
            [Message(746)]
            [ProtoContract()]
            public class CG_SellShenShouItem
            {
                [ProtoMember(1, IsRequired = true)]
                public long ItemGuid;
                public bool ItemGuidSpecified
                {
                    get { return ItemGuid==null ? true : true; }
                }
                public CG_SellShenShouItem() {}
            }
            
            /// <summary>
            /// GC_DeleteShenShouItem holds only a long list, ItemList, at tag 1; an empty list
            /// encodes to an empty body.
            /// </summary>
            [Message(747)]
            [ProtoContract()]
            public class GC_DeleteShenShouItem
            {
                [ProtoMember(1)]
                public System.Collections.Generic.List<long> ItemList = new System.Collections.Generic.List<long>();
                public GC_DeleteShenShouItem() {}
            }
            
            /// <summary>
            /// GC_MoNengFeiXuState sends one int State at tag 1; this class does not restrict which
            /// values State may take.
            /// </summary>
            [Message(748)]
            [ProtoContract()]
            public class GC_MoNengFeiXuState
            {
                [ProtoMember(1, IsRequired = true)]
                public int State;
                public bool StateSpecified
                {
                    get { return State==null ? true : true; }
                }
                public GC_MoNengFeiXuState() {}
            }
            
            /// <summary>
            /// GC_MoNengFeiXuEnd mixes three single fields (tags 1 and 4 required, tag 5 optional
            /// bytes) with two int lists at tags 2 and 3.
            /// </summary>
            [Message(749)]
            [ProtoContract()]
            public class GC_MoNengFeiXuEnd
            {
                /// <summary>
                /// RewardItemId and RewardItemCount are separate repeated fields; the class does
                /// not enforce equal lengths, so code reading them together has to check both
                /// counts.
                /// </summary>
                [ProtoMember(2)]
                public System.Collections.Generic.List<int> RewardItemId = new System.Collections.Generic.List<int>();
                [ProtoMember(3)]
                public System.Collections.Generic.List<int> RewardItemCount = new System.Collections.Generic.List<int>();
                [ProtoMember(1, IsRequired = true)]
                public bool IsSuccess;
                public bool IsSuccessSpecified
                {
                    get { return IsSuccess==null ? true : true; }
                }
                [ProtoMember(4, IsRequired = true)]
                public int Time;
                public bool TimeSpecified
                {
                    get { return Time==null ? true : true; }
                }
                /// <summary>
                /// PassIndex is a raw byte array sent length-delimited with key 0x2A (5 &lt;&lt; 3
                /// | 2); a three-byte array becomes 2A 03 followed by those three bytes.
                /// </summary>
                [ProtoMember(5, IsRequired = false)]
                public byte[] PassIndex;
                /// <summary>
                /// A null array reports false and is skipped; an empty array is non-null and still
                /// counts as specified.
                /// </summary>
                public bool PassIndexSpecified
                {
                    get { return this.PassIndex != null; }
                }
                public GC_MoNengFeiXuEnd() {}
            }
            
            /// <summary>
            /// GC_ChangeJobCopyEnd has the same IsSuccess and Time fields as GC_MoNengFeiXuEnd but
            /// puts Time at tag 2 instead of 4, so reading one message as the other would misplace
            /// Time.
            /// </summary>
            [Message(750)]
            [ProtoContract()]
            public class GC_ChangeJobCopyEnd
            {
                [ProtoMember(1, IsRequired = true)]
                public bool IsSuccess;
                public bool IsSuccessSpecified
                {
                    get { return IsSuccess==null ? true : true; }
                }
                [ProtoMember(2, IsRequired = true)]
                public int Time;
                public bool TimeSpecified
                {
                    get { return Time==null ? true : true; }
                }
                public GC_ChangeJobCopyEnd() {}
            }
            
            /// <summary>
            /// GC_GetFreeOCTime_Ret takes number 751 and its ask takes 752, the reverse of the
            /// ask-then-reply numbering that most pairs here follow.
            /// </summary>
            [Message(751)]
            [ProtoContract()]
            public class GC_GetFreeOCTime_Ret
            {
                [ProtoMember(1, IsRequired = true)]
                public int RetType;
                public bool RetTypeSpecified
                {
                    get { return RetType==null ? true : true; }
                }
                public GC_GetFreeOCTime_Ret() {}
            }
            
            /// <summary>
            /// CG_GetFreeOCTime_Ask has no fields and serializes to an empty body.
            /// </summary>
            [Message(752)]
            [ProtoContract()]
            public class CG_GetFreeOCTime_Ask
            {
                public CG_GetFreeOCTime_Ask() {}
            }
            
            /// <summary>
            /// GC_Sync_MissionSectionReward carries one byte array; IsRequired is set, but presence
            /// is tied to non-null, so a null array is still omitted.
            /// </summary>
            [Message(753)]
            [ProtoContract()]
            public class GC_Sync_MissionSectionReward
            {
                [ProtoMember(1, IsRequired = true)]
                public byte[] MissionSectionReward;
                public bool MissionSectionRewardSpecified
                {
                    get { return this.MissionSectionReward != null; }
                }
                public GC_Sync_MissionSectionReward() {}
            }
            
            /// <summary>
            /// GC_Sync_MissionSectionProc sends an int and two bools, all required, at tags 1 to 3.
            /// </summary>
            [Message(754)]
            [ProtoContract()]
            public class GC_Sync_MissionSectionProc
            {
                [ProtoMember(1, IsRequired = true)]
                public int MissionSectionProc;
                public bool MissionSectionProcSpecified
                {
                    get { return MissionSectionProc==null ? true : true; }
                }
                [ProtoMember(2, IsRequired = true)]
                public bool IsMissionComplete;
                public bool IsMissionCompleteSpecified
                {
                    get { return IsMissionComplete==null ? true : true; }
                }
                /// <summary>
                /// IsInit at tag 3 encodes as 18 01 for true and 18 00 for false.
                /// </summary>
                [ProtoMember(3, IsRequired = true)]
                public bool IsInit;
                public bool IsInitSpecified
                {
                    get { return IsInit==null ? true : true; }
                }
                public GC_Sync_MissionSectionProc() {}
            }
            
            /// <summary>
            /// This class, CG_Sync_SJCopySceneStart and GC_ShowBloodTips below all declare no
            /// fields; each is a bare signal told apart only by its type.
            /// </summary>
            [Message(755)]
            [ProtoContract()]
            public class CG_ReceiveMissionSectionReward_Ask
            {
                public CG_ReceiveMissionSectionReward_Ask() {}
            }
            
            [Message(756)]
            [ProtoContract()]
            public class CG_Sync_SJCopySceneStart
            {
                public CG_Sync_SJCopySceneStart() {}
            }
            
            [Message(757)]
            [ProtoContract()]
            public class GC_ShowBloodTips
            {
                public GC_ShowBloodTips() {}
            }
            
            /// <summary>
            /// GC_Sync_CSEvaluation is the widest message in this group at seven fields; tags 1, 2
            /// and 6 are required and the rest optional.
            /// </summary>
            [Message(758)]
            [ProtoContract()]
            public class GC_Sync_CSEvaluation
            {
                [ProtoMember(1, IsRequired = true)]
                public int Evaluation;
                public bool EvaluationSpecified
                {
                    get { return Evaluation==null ? true : true; }
                }
                [ProtoMember(2, IsRequired = true)]
                public int LeftMillSecs;
                public bool LeftMillSecsSpecified
                {
                    get { return LeftMillSecs==null ? true : true; }
                }
                [ProtoMember(3, IsRequired = false)]
                public bool IsEndCopy;
                public bool IsEndCopySpecified
                {
                    get { return IsEndCopy==null ? true : true; }
                }
                [ProtoMember(4, IsRequired = false)]
                public bool IsChangeStage;
                public bool IsChangeStageSpecified
                {
                    get { return IsChangeStage==null ? true : true; }
                }
                [ProtoMember(5, IsRequired = false)]
                public bool IsUpdateCopySceneStage;
                public bool IsUpdateCopySceneStageSpecified
                {
                    get { return IsUpdateCopySceneStage==null ? true : true; }
                }
                /// <summary>
                /// Type at tag 6 uses key 0x30 (6 &lt;&lt; 3 | 0).
                /// </summary>
                [ProtoMember(6, IsRequired = true)]
                public int Type;
                public bool TypeSpecified
                {
                    get { return Type==null ? true : true; }
                }
                /// <summary>
                /// IsBoxRewardTime is declared int, not bool, so it carries a full varint number
                /// rather than only 0 or 1.
                /// </summary>
                [ProtoMember(7, IsRequired = false)]
                public int IsBoxRewardTime;
                public bool IsBoxRewardTimeSpecified
                {
                    get { return IsBoxRewardTime==null ? true : true; }
                }
                public GC_Sync_CSEvaluation() {}
            }
            
            /// <summary>
            /// CG_RenewShouHu_Ask sends a required int ItemId and an optional bool IsYuanBao at tag
            /// 2.
            /// </summary>
            [Message(759)]
            [ProtoContract()]
            public class CG_RenewShouHu_Ask
            {
                [ProtoMember(1, IsRequired = true)]
                public int ItemId;
                public bool ItemIdSpecified
                {
                    get { return ItemId==null ? true : true; }
                }
                [ProtoMember(2, IsRequired = false)]
                public bool IsYuanBao;
                public bool IsYuanBaoSpecified
                {
                    get { return IsYuanBao==null ? true : true; }
                }
                public CG_RenewShouHu_Ask() {}
            }
            
            /// <summary>
            /// GC_RenewShouHu_Ret returns a required RetType and, optionally, one SMDEquipItem at
            /// tag 2.
            /// </summary>
            [Message(760)]
            [ProtoContract()]
            public class GC_RenewShouHu_Ret
            {
                [ProtoMember(1, IsRequired = true)]
                public int RetType;
                public bool RetTypeSpecified
                {
                    get { return RetType==null ? true : true; }
                }
                [ProtoMember(2, IsRequired = false)]
                public GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem EquipItem;
                /// <summary>
                /// A reply without tag 2 leaves EquipItem null after deserialization, so check
                /// EquipItemSpecified or null before reading it.
                /// </summary>
                public bool EquipItemSpecified
                {
                    get { return this.EquipItem != null; }
                }
                public GC_RenewShouHu_Ret() {}
            }
            
            /// <summary>
            /// GC_ShowShouHu and GC_EndShouHu below share one layout, ShouHuId at tag 1 and ObjId
            /// at tag 2, and differ only by type.
            /// </summary>
            [Message(761)]
            [ProtoContract()]
            public class GC_ShowShouHu
            {
                [ProtoMember(1, IsRequired = true)]
                public int ShouHuId;
                public bool ShouHuIdSpecified
                {
                    get { return ShouHuId==null ? true : true; }
                }
                [ProtoMember(2, IsRequired = true)]
                public int ObjId;
                public bool ObjIdSpecified
                {
                    get { return ObjId==null ? true : true; }
                }
                public GC_ShowShouHu() {}
            }
            
            [Message(762)]
            [ProtoContract()]
            public class GC_EndShouHu
            {
                [ProtoMember(1, IsRequired = true)]
                public int ShouHuId;
                public bool ShouHuIdSpecified
                {
                    get { return ShouHuId==null ? true : true; }
                }
                [ProtoMember(2, IsRequired = true)]
                public int ObjId;
                public bool ObjIdSpecified
                {
                    get { return ObjId==null ? true : true; }
                }
                public GC_EndShouHu() {}
            }
            
            /// <summary>
            /// CG_OpenLevelGiftPanel_Ask is empty; its reply carries one int list, LevelLimit, at
            /// tag 1.
            /// </summary>
            [Message(763)]
            [ProtoContract()]
            public class CG_OpenLevelGiftPanel_Ask
            {
                public CG_OpenLevelGiftPanel_Ask() {}
            }
            
            [Message(764)]
            [ProtoContract()]
            public class GC_OpenLevelGiftPanel_Ret
            {
                [ProtoMember(1)]
                public System.Collections.Generic.List<int> LevelLimit = new System.Collections.Generic.List<int>();
                public GC_OpenLevelGiftPanel_Ret() {}
            }
            
            /// <summary>
            /// In GC_RuensTreasure_Ret, Seat is the only optional field; RetType, AddTreasureMoney
            /// and AddRuneMoney are required ints, and ItemList is a repeated int at tag 3.
            /// </summary>
            [Message(765)]
            [ProtoContract()]
            public class GC_RuensTreasure_Ret
            {
                [ProtoMember(1, IsRequired = false)]
                public int Seat;
                public bool SeatSpecified
                {
                    get { return Seat==null ? true : true; }
                }
                [ProtoMember(2, IsRequired = true)]
                public int RetType;
                public bool RetTypeSpecified
                {
                    get { return RetType==null ? true : true; }
                }
                /// <summary>
                /// Each negative int in ItemList is sign-extended to ten varint bytes, while values
                /// 0 to 127 take one byte each.
                /// </summary>
                [ProtoMember(3)]
                public System.Collections.Generic.List<int> ItemList = new System.Collections.Generic.List<int>();
                [ProtoMember(4, IsRequired = true)]
                public int AddTreasureMoney;
                public bool AddTreasureMoneySpecified
                {
                    get { return AddTreasureMoney==null ? true : true; }
                }
                [ProtoMember(5, IsRequired = true)]
                public int AddRuneMoney;
                public bool AddRuneMoneySpecified
                {
                    get { return AddRuneMoney==null ? true : true; }
                }
                public GC_RuensTreasure_Ret() {}
            }
            
            /// <summary>
            /// GC_OpenBoxInfo keeps three lists, AwardItemId, AwardItemCount and AwardItemGuid at
            /// tags 1, 4 and 6, interleaved with scalar fields; nothing keeps their lengths in
            /// step.
            /// </summary>
            [Message(766)]
            [ProtoContract()]
            public class GC_OpenBoxInfo
            {
                [ProtoMember(1)]
                public System.Collections.Generic.List<int> AwardItemId = new System.Collections.Generic.List<int>();
                [ProtoMember(2, IsRequired = true)]
                public int BoxId;
                public bool BoxIdSpecified
                {
                    get { return BoxId==null ? true : true; }
                }
                /// <summary>
                /// MoneyNum is a long, so 3,000,000,000 fits here although it exceeds the int
                /// maximum of 2,147,483,647.
                /// </summary>
                [ProtoMember(3, IsRequired = false)]
                public long MoneyNum;
                public bool MoneyNumSpecified
                {
                    get { return MoneyNum==null ? true : true; }
                }
                [ProtoMember(4)]
                public System.Collections.Generic.List<int> AwardItemCount = new System.Collections.Generic.List<int>();
                [ProtoMember(5, IsRequired = false)]
                public int Type;
                public bool TypeSpecified
                {
                    get { return Type==null ? true : true; }
                }
                [ProtoMember(6)]
                public System.Collections.Generic.List<long> AwardItemGuid = new System.Collections.Generic.List<long>();
                public GC_OpenBoxInfo() {}
            }
            
            /// <summary>
            /// CG_Recharge_Ask sends one int, price, at tag 1; its member names are lower case,
            /// unlike the rest of this group.
            /// </summary>
            [Message(767)]
            [ProtoContract()]
            public class CG_Recharge_Ask
            {
                [ProtoMember(1, IsRequired = true)]
                public int price;
                public bool priceSpecified
                {
                    get { return price==null ? true : true; }
                }
                public CG_Recharge_Ask() {}
            }
            
            /// <summary>
            /// GC_Recharge_Ret carries two strings, written as UTF-8 length-delimited fields under
            /// keys 0x0A and 0x12.
            /// </summary>
            [Message(768)]
            [ProtoContract()]
            public class GC_Recharge_Ret
            {
                [ProtoMember(1, IsRequired = true)]
                public string ret;
                /// <summary>
                /// A null ret is omitted, while an empty string is non-null and is written as 0A
                /// 00.
                /// </summary>
                public bool retSpecified
                {
                    get { return this.ret != null; }
                }
                [ProtoMember(2, IsRequired = true)]
                public string orderId;
                public bool orderIdSpecified
                {
                    get { return this.orderId != null; }
                }
                public GC_Recharge_Ret() {}
            }
            
            /// <summary>
            /// CG_GetRoundMissionReward_Ask sends one int MissionId; its reply returns two ints,
            /// Reward and RoundConfigId.
            /// </summary>
            [Message(769)]
            [ProtoContract()]
            public class CG_GetRoundMissionReward_Ask
            {
                [ProtoMember(1, IsRequired = true)]
                public int MissionId;
                public bool MissionIdSpecified
                {
                    get { return MissionId==null ? true : true; }
                }
                public CG_GetRoundMissionReward_Ask() {}
            }
            
            [Message(770)]
            [ProtoContract()]
            public class GC_GetRoundMissionReward_Ret
            {
                [ProtoMember(1, IsRequired = true)]
                public int Reward;
                public bool RewardSpecified
                {
                    get { return Reward==null ? true : true; }
                }
                [ProtoMember(2, IsRequired = true)]
                public int RoundConfigId;
                public bool RoundConfigIdSpecified
                {
                    get { return RoundConfigId==null ? true : true; }
                }
                public GC_GetRoundMissionReward_Ret() {}
            }
            
            /// <summary>
            /// CG_ShenQiRenZhu_Ask sends Type and Index; GC_ShenQiRenZhu_Ret echoes both at the
            /// same tags and adds RetType at tag 3.
            /// </summary>
            [Message(771)]
            [ProtoContract()]
            public class CG_ShenQiRenZhu_Ask
            {
                [ProtoMember(1, IsRequired = true)]
                public int Type;
                public bool TypeSpecified
                {
                    get { return Type==null ? true : true; }
                }
                [ProtoMember(2, IsRequired = true)]
                public int Index;
                public bool IndexSpecified
                {
                    get { return Index==null ? true : true; }
                }
                public CG_ShenQiRenZhu_Ask() {}
            }
            
            [Message(772)]
            [ProtoContract()]
            public class GC_ShenQiRenZhu_Ret
            {
                [ProtoMember(1, IsRequired = true)]
                public int Type;
                public bool TypeSpecified
                {
                    get { return Type==null ? true : true; }
                }
                [ProtoMember(2, IsRequired = true)]
                public int Index;
                public bool IndexSpecified
                {
                    get { return Index==null ? true : true; }
                }
                [ProtoMember(3, IsRequired = true)]
                public int RetType;
                public bool RetTypeSpecified
                {
                    get { return RetType==null ? true : true; }
                }
                public GC_ShenQiRenZhu_Ret() {}
            }
            
            /// <summary>
            /// GC_TriggerPassiveSkill sends one int SkillId at tag 1.
            /// </summary>
            [Message(773)]
            [ProtoContract()]
            public class GC_TriggerPassiveSkill
            {
                [ProtoMember(1, IsRequired = true)]
                public int SkillId;
                public bool SkillIdSpecified
                {
                    get { return SkillId==null ? true : true; }
                }
                public GC_TriggerPassiveSkill() {}
            }
            
            /// <summary>
            /// GC_VipLevel wraps one SMDVIPInfo at tag 1, so a null VipInfo leaves the message
            /// empty.
            /// </summary>
            [Message(774)]
            [ProtoContract()]
            public class GC_VipLevel
            {
                [ProtoMember(1, IsRequired = true)]
                public GC_DispatchEventList.GC_SearchFriend_Ret.SMDVIPInfo VipInfo;
                public bool VipInfoSpecified
                {
                    get { return this.VipInfo != null; }
                }
                public GC_VipLevel() {}
            }
            
            /// <summary>
            /// DropItemNotice is the element type of both lists in GC_DropNotice_Ret.
            /// </summary>
            [Message(775)]
            [ProtoContract()]
            public class DropItemNotice
            {
                /// <summary>
                /// Among the classes here, only DropItemNotice appears as a field type inside
                /// another; all nine of its fields are marked required.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public long Time;
                public bool TimeSpecified
                {
                    get { return Time==null ? true : true; }
                }
                /// <summary>
                /// UserName and MonsterName go out as UTF-8 with a length prefix, and either one is
                /// left out when null because presence is tied to the reference.
                /// </summary>
                [ProtoMember(2, IsRequired = true)]
                public string UserName;
                public bool UserNameSpecified
                {
                    get { return this.UserName != null; }
                }
                [ProtoMember(3, IsRequired = true)]
                public long UserGuid;
                public bool UserGuidSpecified
                {
                    get { return UserGuid==null ? true : true; }
                }
                [ProtoMember(4, IsRequired = true)]
                public int SceneId;
                public bool SceneIdSpecified
                {
                    get { return SceneId==null ? true : true; }
                }
                [ProtoMember(5, IsRequired = true)]
                public string MonsterName;
                public bool MonsterNameSpecified
                {
                    get { return this.MonsterName != null; }
                }
                [ProtoMember(6, IsRequired = true)]
                public int DropType;
                public bool DropTypeSpecified
                {
                    get { return DropType==null ? true : true; }
                }
                /// <summary>
                /// FindID at tag 7 is a long under key 0x38.
                /// </summary>
                [ProtoMember(7, IsRequired = true)]
                public long FindID;
                public bool FindIDSpecified
                {
                    get { return FindID==null ? true : true; }
                }
                [ProtoMember(8, IsRequired = true)]
                public int ItemCount;
                public bool ItemCountSpecified
                {
                    get { return ItemCount==null ? true : true; }
                }
                /// <summary>
                /// ItemId at tag 9 uses key 0x48, and ItemCount just above at tag 8 uses 0x40.
                /// </summary>
                [ProtoMember(9, IsRequired = true)]
                public int ItemId;
                public bool ItemIdSpecified
                {
                    get { return ItemId==null ? true : true; }
                }
                public DropItemNotice() {}
            }
            
            /// <summary>
            /// CG_DropNotice_Ask sends a required AskType and an optional long EquipGuid at tag 2.
            /// </summary>
            [Message(776)]
            [ProtoContract()]
            public class CG_DropNotice_Ask
            {
                [ProtoMember(1, IsRequired = true)]
                public int AskType;
                public bool AskTypeSpecified
                {
                    get { return AskType==null ? true : true; }
                }
                /// <summary>
                /// When tag 2 is absent from incoming data EquipGuid stays 0, so a missing value
                /// and an explicit 0 look the same to the receiver.
                /// </summary>
                [ProtoMember(2, IsRequired = false)]
                public long EquipGuid;
                public bool EquipGuidSpecified
                {
                    get { return EquipGuid==null ? true : true; }
                }
                public CG_DropNotice_Ask() {}
            }
            
            /// <summary>
            /// GC_DropNotice_Ret holds two lists of DropItemNotice, at tags 1 and 2.
            /// </summary>
            [Message(777)]
            [ProtoContract()]
            public class GC_DropNotice_Ret
            {
                /// <summary>
                /// Each element is a length-delimited submessage with its own key, so two notices
                /// in TopList produce two separate 0x0A entries.
                /// </summary>
                [ProtoMember(1)]
                public System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.DropItemNotice> TopList = new System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.DropItemNotice>();
                /// <summary>
                /// CommonList uses key 0x12; like TopList it starts empty, never null, after
                /// construction.
                /// </summary>
                [ProtoMember(2)]
                public System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.DropItemNotice> CommonList = new System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.DropItemNotice>();
                public GC_DropNotice_Ret() {}
            }
        }
    }
}
