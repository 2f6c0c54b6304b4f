/*
 * Declares the message contracts for the marry, divorce, wedding, guest, flower, kiss, effect,
 * version, ShenWangShiLian and JieYuan exchanges. Each class is a protobuf-net contract tagged
 * with a MessageAttribute id; the ids run 981 to 1040 in order, one per class. Every class is
 * nested inside GC_DispatchEventList.GC_SearchFriend_Ret, so other code must name it through that
 * path. The classes hold no logic beyond ...Specified properties. Each of those properties reports
 * whether its field counts as set, which decides what a serializer following that convention
 * writes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.Xml.Serialization;

namespace Shark
{
	#region Message Define

	public partial class GC_DispatchEventList
	{
		#region Message Define

		public partial class GC_SearchFriend_Ret
		{

			#region Sub Message Define

            /// <summary>
            /// Id 981 starts the run that ends at 1040. Each id appears once in this file, so a new
            /// message needs a number no other MessageAttribute here already uses.
            /// </summary>
            [MessageAttribute(981)]
            [ProtoContract]
            public class SS_OtherWorldChatMsg
            {
                /// <summary>
                /// ChatMsg is a reference field marked required on tag 1. It stays null until
                /// someone assigns it, and the property below reports that.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public GC_ChatGetMsg ChatMsg;
                /// <summary>
                /// This follows protobuf-net's Specified naming pattern. It returns false only
                /// while ChatMsg is null. Every Specified property in this file uses the same null
                /// test against its own field.
                /// </summary>
                public bool ChatMsgSpecified
                {
                    get { return ChatMsg != null; }
                }

                /// <summary>
                /// Unlike its neighbours, tag 2 is marked not required. A reader of this message
                /// must cope with it being absent, in which case lTargetId keeps the Int64 default
                /// of 0.
                /// </summary>
                [ProtoMember(2, IsRequired = false)]
                public Int64 lTargetId;
                /// <summary>
                /// lTargetId is an Int64, a value type that never equals null, so this property
                /// always returns true. The same holds for every Specified property over an Int32,
                /// Int64, bool or float field below.
                /// </summary>
                public bool lTargetIdSpecified
                {
                    get { return lTargetId != null; }
                }
            }

            /// <summary>
            /// Id 982 carries a single GC_SystemBroadcastMsg on tag 1. It has the same shape as the
            /// chat wrapper above, but with no target id.
            /// </summary>
            [MessageAttribute(982)]
            [ProtoContract]
            public class SS_OtherWorlSystemMsg
            {
                [ProtoMember(1, IsRequired = true)]
                public GC_SystemBroadcastMsg SystemMsg;
                public bool SystemMsgSpecified
                {
                    get { return SystemMsg != null; }
                }
            }
            
            //0- 申请结婚
            [MessageAttribute(983)]
            [ProtoContract]
            public class CG_MyMarry_Ask
            {
                /// <summary>
                /// MarryType and OtherGuid are required value types, so both always count as
                /// specified. If the caller leaves either unset, it goes out as 0.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public Int32 MarryType;
                public bool MarryTypeSpecified
                {
                    get { return MarryType != null; }
                }
                [ProtoMember(2, IsRequired = true)]
                public Int64 OtherGuid;
                public bool OtherGuidSpecified
                {
                    get { return OtherGuid != null; }
                }
            }

            /// <summary>
            /// Ret_Type is the only payload. The meaning of each numeric value is decided by the
            /// code that fills and reads it, not by this contract.
            /// </summary>
            [MessageAttribute(984)]
            [ProtoContract]
            public class GC_MyMarry_Ret
            {
                [ProtoMember(1, IsRequired = true)]
                public Int32 Ret_Type;
                public bool Ret_TypeSpecified
                {
                    get { return Ret_Type != null; }
                }
            }

            /// <summary>
            /// This message carries three required members on tags 1 to 3. RequestUserName is the
            /// only reference among them, so it is the only one whose Specified property can return
            /// false.
            /// </summary>
            [MessageAttribute(985)]
            [ProtoContract]
            public class GC_RequestMarry_Ask
            {
                [ProtoMember(1, IsRequired = true)]
                public string RequestUserName;
                public bool RequestUserNameSpecified
                {
                    get { return RequestUserName != null; }
                }
                [ProtoMember(2, IsRequired = true)]
                public Int64 RequestUserGuid;
                public bool RequestUserGuidSpecified
                {
                    get { return RequestUserGuid != null; }
                }
                [ProtoMember(3, IsRequired = true)]
                public Int32 RequestMarryType;
                public bool RequestMarryTypeSpecified
                {
                    get { return RequestMarryType != null; }
                }
            }
            //3- 回复请求结婚的请求
            [MessageAttribute(986)]
            [ProtoContract]
            public class CG_RequestMarry_Ret
            {
                /// <summary>
                /// This field is spelled RetType with no underscore, while the result classes
                /// around it use Ret_Type. Code that copies between them must use each name as
                /// declared; the wire itself sees only tag 1.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public Int32 RetType;
                public bool RetTypeSpecified
                {
                    get { return RetType != null; }
                }
            }

            /// <summary>
            /// Id 987 has the same single-field shape as GC_MyMarry_Ret, but the two are distinct
            /// types keyed by different ids. A payload decoded with the wrong contract would still
            /// parse, so the id decides which one applies.
            /// </summary>
            [MessageAttribute(987)]
            [ProtoContract]
            public class GC_RequestMarry_Ret
            {
                [ProtoMember(1, IsRequired = true)]
                public Int32 Ret_Type;
                public bool Ret_TypeSpecified
                {
                    get { return Ret_Type != null; }
                }
            }
            //4- 请求离婚
            [MessageAttribute(988)]
            [ProtoContract]
            public class GC_RequestDivorce_Ret
            {
                /// <summary>
                /// Id 988 is a result type declared before the request at 989. Ids in this file do
                /// not always follow an Ask-then-Ret order.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public Int32 Ret_Type;
                public bool Ret_TypeSpecified
                {
                    get { return Ret_Type != null; }
                }
            }

            /// <summary>
            /// This Ask also names its only field Ret_Type. The name matters only to C# callers,
            /// since the encoding carries just tag 1.
            /// </summary>
            [MessageAttribute(989)]
            [ProtoContract]
            public class CG_RequestDivorce_Ask
            {
                /// <summary>
                /// Ret_Type here is an Int32 that is always reported as specified, so a value of 0
                /// is sent rather than omitted.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public Int32 Ret_Type;
                public bool Ret_TypeSpecified
                {
                    get { return Ret_Type != null; }
                }
            }
            //5-请求对方离婚

            [MessageAttribute(990)]
            [ProtoContract]
            public class GC_RequestDivorce_Ask
            {
            }

            /// <summary>
            /// This reply to a divorce request carries one Int32 on tag 1. It differs from
            /// CG_RequestDivorce_Ask only in its id, 991 versus 989.
            /// </summary>
            [MessageAttribute(991)]
            [ProtoContract]
            public class CG_RequestDivorce_Ret
            {
                [ProtoMember(1, IsRequired = true)]
                public Int32 Ret_Type;
                public bool Ret_TypeSpecified
                {
                    get { return Ret_Type != null; }
                }
            }

            /// <summary>
            /// TimeId is the only request field. It is an Int32, so any value, including 0 or a
            /// negative number, decodes unchanged.
            /// </summary>
            [MessageAttribute(992)]
            [ProtoContract]
            public class CG_OrderWedding_Ask
            {
                [ProtoMember(1, IsRequired = true)]
                public Int32 TimeId;
                public bool TimeIdSpecified
                {
                    get { return TimeId != null; }
                }
            }

            /// <summary>
            /// This result pairs a Ret_Type with a HunLiId. HunLiId sits on tag 2 here, tag 1 in
            /// the apply, init and scene-change classes, and tag 3 in GC_HunLiInfo. Each class must
            /// therefore be decoded with its own contract.
            /// </summary>
            [MessageAttribute(993)]
            [ProtoContract]
            public class GC_OrderWedding_Ret
            {
                [ProtoMember(1, IsRequired = true)]
                public Int32 Ret_Type;
                public bool Ret_TypeSpecified
                {
                    get { return Ret_Type != null; }
                }
                [ProtoMember(2, IsRequired = true)]
                public Int32 HunLiId;
                public bool HunLiIdSpecified
                {
                    get { return HunLiId != null; }
                }
            }

            /// <summary>
            /// This request carries only the HunLiId as an Int32 on tag 1.
            /// </summary>
            [MessageAttribute(994)]
            [ProtoContract]
            public class CG_ApplyJoinHunLi_Ask
            {
                [ProtoMember(1, IsRequired = true)]
                public Int32 HunLiId;
                public bool HunLiIdSpecified
                {
                    get { return HunLiId != null; }
                }
            }

            /// <summary>
            /// The reply to id 994 returns only a Ret_Type on tag 1.
            /// </summary>
            [MessageAttribute(995)]
            [ProtoContract]
            public class GC_ApplyJoinHunLi_Ret
            {
                [ProtoMember(1, IsRequired = true)]
                public Int32 Ret_Type;
                public bool Ret_TypeSpecified
                {
                    get { return Ret_Type != null; }
                }
            }

            /// <summary>
            /// The invited player is sent both as a 64-bit guid and as a name. Only PlayerName can
            /// be reported unspecified, when it is left null.
            /// </summary>
            [MessageAttribute(996)]
            [ProtoContract]
            public class CG_InviteGuest_Ask
            {
                [ProtoMember(1, IsRequired = true)]
                public Int64 PlayerGuid;
                public bool PlayerGuidSpecified
                {
                    get { return PlayerGuid != null; }
                }
                [ProtoMember(2, IsRequired = true)]
                public string PlayerName;
                public bool PlayerNameSpecified
                {
                    get { return PlayerName != null; }
                }
            }

            /// <summary>
            /// This reply holds just a Ret_Type, with the same layout as the other single-result
            /// classes.
            /// </summary>
            [MessageAttribute(997)]
            [ProtoContract]
            public class GC_InviteGuest_Ret
            {
                [ProtoMember(1, IsRequired = true)]
                public Int32 Ret_Type;
                public bool Ret_TypeSpecified
                {
                    get { return Ret_Type != null; }
                }
            }

            /// <summary>
            /// This contract has no fields, so id 998 alone forms the request, and serializing it
            /// produces an empty body.
            /// </summary>
            [MessageAttribute(998)]
            [ProtoContract]
            public class CG_AddWeddingMaxNum_Ask
            {
            }

            /// <summary>
            /// The paired result for id 998 carries only Ret_Type on tag 1.
            /// </summary>
            [MessageAttribute(999)]
            [ProtoContract]
            public class GC_AddWeddingMaxNum_Ret
            {
                [ProtoMember(1, IsRequired = true)]
                public Int32 Ret_Type;
                public bool Ret_TypeSpecified
                {
                    get { return Ret_Type != null; }
                }
            }

            /// <summary>
            /// This is another field-less contract; only the id 1000 distinguishes it.
            /// </summary>
            [MessageAttribute(1000)]
            [ProtoContract]
            public class CG_ForceDivorce_Ask
            {
            }

            /// <summary>
            /// This is a field-less request; its reply, GC_UpdateYuYueList_Ret, follows as id 1002.
            /// </summary>
            [MessageAttribute(1001)]
            [ProtoContract]
            public class CG_UpdateYuYueList_Ask
            {
            }

            [MessageAttribute(1002)]
            [ProtoContract]
            public class GC_UpdateYuYueList_Ret
            {
                /// <summary>
                /// vInfo is on tag 2, and tag 1 is not declared in this class, so both ends of id
                /// 1002 must agree on tag 2. The list is created empty, so it is never null unless
                /// something reassigns it. Each SMDMarryInfo travels as a repeated tag-2 entry.
                /// </summary>
                [ProtoMember(2)]
                public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDMarryInfo> vInfo = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDMarryInfo>();
            }

            [MessageAttribute(1003)]
            [ProtoContract]
            public class GC_HunLiInfo
            {
                /// <summary>
                /// Two SMDMarryPlayerInfo references fill tags 1 and 2, followed by HunLiId on tag
                /// 3 and MaxNum on tag 4. Either player slot reports unspecified while it is null.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public SMDMarryPlayerInfo XinRen_1;
                public bool XinRen_1Specified
                {
                    get { return XinRen_1 != null; }
                }

                [ProtoMember(2, IsRequired = true)]
                public SMDMarryPlayerInfo XinRen_2;
                public bool XinRen_2Specified
                {
                    get { return XinRen_2 != null; }
                }

                [ProtoMember(3, IsRequired = true)]
                public Int32 HunLiId;
                public bool HunLiIdSpecified
                {
                    get { return HunLiId != null; }
                }

                /// <summary>
                /// MaxNum is an Int32 and is always reported as specified. The contract does not
                /// enforce any relation between MaxNum and the other fields.
                /// </summary>
                [ProtoMember(4, IsRequired = true)]
                public Int32 MaxNum;
                public bool MaxNumSpecified
                {
                    get { return MaxNum != null; }
                }
            }

            /// <summary>
            /// This request is field-less; its result, id 1005, follows directly.
            /// </summary>
            [MessageAttribute(1004)]
            [ProtoContract]
            public class CG_OpenYaoQingBinKePanel_Ask
            {
            }

            [MessageAttribute(1005)]
            [ProtoContract]
            public class GC_OpenYaoQingBinKePanel_Ret
            {
                /// <summary>
                /// Ret_Type sits on tag 3, with tags 1 and 2 unused. In every other class in this
                /// file, Ret_Type is tag 1, so this one cannot be decoded with a generic result
                /// contract.
                /// </summary>
                [ProtoMember(3, IsRequired = true)]
                public Int32 Ret_Type;
                public bool Ret_TypeSpecified
                {
                    get { return Ret_Type != null; }
                }
            }

            [MessageAttribute(1006)]
            [ProtoContract]
            public class GC_InitMyHunLiId
            {
                /// <summary>
                /// HunLiId is tag 1 here. It is interleaved with two lists on tags 2 and 4 and
                /// MaxNum on tag 3.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public Int32 HunLiId;
                public bool HunLiIdSpecified
                {
                    get { return HunLiId != null; }
                }

                /// <summary>
                /// ApplyList and BinKeList share one element type and are told apart only by tag, 2
                /// versus 4. Swapping the tags would put entries in the other list on decode. Both
                /// start empty rather than null.
                /// </summary>
                [ProtoMember(2)]
                public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDMarryPlayerInfo> ApplyList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDMarryPlayerInfo>();

                [ProtoMember(3, IsRequired = true)]
                public Int32 MaxNum;
                public bool MaxNumSpecified
                {
                    get { return MaxNum != null; }
                }

                [ProtoMember(4)]
                public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDMarryPlayerInfo> BinKeList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDMarryPlayerInfo>();
            }

            [MessageAttribute(1007)]
            [ProtoContract]
            public class CG_ChangeMarryScene_Ask
            {
                /// <summary>
                /// The scene-change request sends the HunLiId alone on tag 1.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public Int32 HunLiId;
                public bool HunLiIdSpecified
                {
                    get { return HunLiId != null; }
                }
            }

            [MessageAttribute(1008)]
            [ProtoContract]
            public class GC_ChangeMarryScene_Ret
            {
                /// <summary>
                /// The scene-change result carries only Ret_Type.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public Int32 Ret_Type;
                public bool Ret_TypeSpecified
                {
                    get { return Ret_Type != null; }
                }
            }

            [MessageAttribute(1009)]
            [ProtoContract]
            public class GC_UpdateMarrySceneValue
            {
                /// <summary>
                /// Value here is an Int32, while GC_UpdateMarryXiTangTime's Value is an Int64. The
                /// classes are decoded separately, so the widths never meet on the wire.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public Int32 Value;
                public bool ValueSpecified
                {
                    get { return Value != null; }
                }
            }

            //每日充值奖励，领取
            [MessageAttribute(1010)]
            [ProtoContract]
            public class CG_DailyRechargeAward_Ask
            {
                /// <summary>
                /// The contract places no bound on AwardIndex, so negative or out-of-range values
                /// decode unchanged.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public Int32 AwardIndex;
                public bool AwardIndexSpecified
                {
                    get { return AwardIndex != null; }
                }
            }

            /// <summary>
            /// Result id 1011 is declared before its request at 1012.
            /// </summary>
            [MessageAttribute(1011)]
            [ProtoContract]
            public class GC_CreateMarryWuNv_Ret
            {
                [ProtoMember(1, IsRequired = true)]
                public Int32 Ret_Type;
                public bool Ret_TypeSpecified
                {
                    get { return Ret_Type != null; }
                }
            }

            [MessageAttribute(1012)]
            [ProtoContract]
            public class CG_CreateMarryWuNv_Ask
            {
                /// <summary>
                /// Id is a plain Int32 on tag 1 with no range given in the contract.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public Int32 Id;
                public bool IdSpecified
                {
                    get { return Id != null; }
                }
            }

            [MessageAttribute(1013)]
            [ProtoContract]
            public class GC_UpdateMarryBinKeInfo
            {
                /// <summary>
                /// Despite the Update name, the only payload is a Ret_Type on tag 1.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public Int32 Ret_Type;
                public bool Ret_TypeSpecified
                {
                    get { return Ret_Type != null; }
                }
            }

            [MessageAttribute(1014)]
            [ProtoContract]
            public class CG_BinKeGuanLi_Ask
            {
                /// <summary>
                /// Type and Guid are both value types, so both are always reported as specified,
                /// including a Guid of 0.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public Int32 Type;
                public bool TypeSpecified
                {
                    get { return Type != null; }
                }

                [ProtoMember(2, IsRequired = true)]
                public Int64 Guid;
                public bool GuidSpecified
                {
                    get { return Guid != null; }
                }
            }

            [MessageAttribute(1015)]
            [ProtoContract]
            public class GC_UpdateMarryXiTangTime
            {
                /// <summary>
                /// Value is an Int64 on tag 1 and is always reported as specified.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public Int64 Value;
                public bool ValueSpecified
                {
                    get { return Value != null; }
                }
            }

            [MessageAttribute(1016)]
            [ProtoContract]
            public class GC_UpdateMarryBaiTang
            {
                /// <summary>
                /// Value is a bool, so ValueSpecified is true whether the value is false or true.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public bool Value;
                public bool ValueSpecified
                {
                    get { return Value != null; }
                }
            }

            /// <summary>
            /// CG_BaiTang_Ask and GC_BaiTang_Ask have identical empty shapes and differ only in id,
            /// 1017 versus 1018.
            /// </summary>
            [MessageAttribute(1017)]
            [ProtoContract]
            public class CG_BaiTang_Ask
            {
            }

            [MessageAttribute(1018)]
            [ProtoContract]
            public class GC_BaiTang_Ask
            {
            }

            [MessageAttribute(1019)]
            [ProtoContract]
            public class CG_BaiTang_Ret
            {
                /// <summary>
                /// The single bool answer is always reported as specified, so false is written
                /// rather than dropped.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public bool BaiTang_Ret;
                public bool BaiTang_RetSpecified
                {
                    get { return BaiTang_Ret != null; }
                }
            }

            //充值大回馈奖励的回复
            [MessageAttribute(1020)]
            [ProtoContract]
            public class GC_DailyRechargeAward_Ret
            {
            }

            //更新给定物品剩余使用次数
            [MessageAttribute(1021)]
            [ProtoContract]
            public class GC_UpdateItemUseCount_Ret
            {
                //物品的唯一识别码
                [ProtoMember(1, IsRequired = true)]
                public Int64 ItemGuid = 0;
                /// <summary>
                /// ItemGuid is initialised to 0, which is already the Int64 default, so an unset
                /// instance sends guid 0.
                /// </summary>
                public bool ItemGuidSpecified
                {
                    get { return ItemGuid != null; }
                }

                //物品的剩余使用次数
                [ProtoMember(2, IsRequired = true)]
                public Int32 ItemUseCount = 0;
                public bool ItemUseCountSpecified
                {
                    get { return ItemUseCount != null; }
                }
            }
            #region 送花协议
            /// <summary>
            /// The request carries six required members on tags 1 to 6: two strings, two Int32s, an
            /// Int64 and a bool.
            /// </summary>
            [MessageAttribute(1022)]
            [ProtoContract]
            public class CG_SendFlower_Ask
            {
                [ProtoMember(1, IsRequired = true)]
                public Int32 FlowerId;
                public bool FlowerIdSpecified
                {
                    get { return FlowerId != null; }
                }
                [ProtoMember(2, IsRequired = true)]
                public Int64 OtherPlayerId;
                public bool OtherPlayerIdSpecified
                {
                    get { return OtherPlayerId != null; }
                }
                [ProtoMember(3, IsRequired = true)]
                public string MainPlayerName;
                public bool MainPlayerNameSpecified
                {
                    // MainPlayerName and OtherPlayerName are the only fields in this class that
                    // can report unspecified, and they do so when null.
                    get { return MainPlayerName != null; } 
                }
                [ProtoMember(4, IsRequired = true)]
                public Int32 FlowerCount;
                public bool FlowerCountSpecified
                {
                    get { return FlowerCount != null; }
                }
                /// <summary>
                /// isAnonymous is a bool, so it always counts as specified, and false is sent
                /// explicitly.
                /// </summary>
                [ProtoMember(5, IsRequired = true)]
                public bool isAnonymous;
                public bool isAnonymousSpecified
                {
                    get { return isAnonymous != null; }
                }
                [ProtoMember(6, IsRequired = true)]
                public string OtherPlayerName;
                public bool OtherPlayerNameSpecified
                {
                    get { return OtherPlayerName != null;}
                }
            }
            /// <summary>
            /// The result reuses the names FlowerId and FlowerCount on different tags: FlowerCount
            /// is 2 and FlowerId is 3, against 4 and 1 in the request. Tag numbers cannot be copied
            /// across the pair.
            /// </summary>
            [MessageAttribute(1023)]
            [ProtoContract]
            public class GC_SendFlower_Ret
            {
                [ProtoMember(1, IsRequired = true)]
                public Int32 Result;
                public bool ResultSpecified
                {
                    get { return Result != null; }
                }
                [ProtoMember(2, IsRequired = true)]
                public Int32 FlowerCount;
                public bool FlowerCountSpecified
                {
                    get { return FlowerCount != null; }
                }
                [ProtoMember(3, IsRequired = true)]
                public Int32 FlowerId;
                public bool FlowerIdSpecified
                {
                    get { return FlowerId != null; }
                }
                [ProtoMember(4, IsRequired = true)]
                public string OtherName;
                public bool OtherNameSpecified
                {
                    get { return OtherName != null; }
                }
                /// <summary>
                /// OtherId and OtherName answer the request's OtherPlayerId and OtherPlayerName,
                /// but on tags 5 and 4.
                /// </summary>
                [ProtoMember(5, IsRequired = true)]
                public Int64 OtherId;
                public bool OtherIdSpecified
                {
                    get { return OtherId != null; }
                }
            }
            [MessageAttribute(1024)]
            [ProtoContract]
            public class GC_GetFlower_Ret
            {
                /// <summary>
                /// The received-flower notice starts with the sender's name on tag 1. Its id,
                /// SendplayerId, comes last on tag 5.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public string SendplayerName;
                public bool SendplayerNameSpecified
                {
                    get { return SendplayerName != null; }
                }
                /// <summary>
                /// The anonymity flag is sent alongside the sender name. The contract itself does
                /// not blank SendplayerName when isAnonymous is true.
                /// </summary>
                [ProtoMember(2, IsRequired = true)]
                public bool isAnonymous;
                public bool isAnonymousSpecified
                {
                    get { return isAnonymous != null; }
                }
                [ProtoMember(3, IsRequired = true)]
                public Int32 FlowerId;
                public bool FlowerIdSpecified
                {
                    get { return FlowerId != null; }
                }
                [ProtoMember(4, IsRequired = true)]
                public Int32 FlowerCount;
                public bool FlowerCountSpecified
                {
                    get { return FlowerCount != null; }
                }
                [ProtoMember(5, IsRequired = true)]
                public Int64 SendplayerId;
                public bool SendplayerIdSpecified
                {
                    get { return SendplayerId != null; }
                }
            }
            #endregion
            #region 送吻协议
            [MessageAttribute(1025)]
            [ProtoContract]
            public class CG_SendKiss_Ask
            {
                /// <summary>
                /// Only the sender name and the target's 64-bit id are sent; nothing like a count
                /// or item id is included.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public string MainPlayerName;
                public bool MainPlayerNameSpecified
                {
                    get { return MainPlayerName != null; }
                }
                [ProtoMember(2, IsRequired = true)]
                public Int64 OtherPlayerId;
                public bool OtherPlayerIdSpecified
                {
                    get { return OtherPlayerId != null; }
                }
            }
            #endregion
            #region 鲜花特效播放
            [MessageAttribute(1026)]
            [ProtoContract]
            public class GC_FlowerEffect_Ret
            {
                /// <summary>
                /// The flower-effect message carries only a FlowerId on tag 1.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public Int32 FlowerId;
                public bool FlowerIdSpecified
                {
                    get { return FlowerId != null; }
                }
            }
            #endregion
            #region 烟花特效播放
            [MessageAttribute(1027)]
            [ProtoContract]
            public class GC_FireWork_Ret
            {
                /// <summary>
                /// targetId is an Int32 here, while the other player ids in this file are Int64.
                /// Assigning one of those requires an explicit cast.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public Int32 targetId;
                public bool targetIdSpecified
                {
                    get { return targetId != null; }
                }
                [ProtoMember(2, IsRequired = true)]
                public Int32 FireworkId;
                public bool FireworkIdSpecified
                {
                    get { return FireworkId != null; }
                }
                /// <summary>
                /// The position is carried as two floats, m_posx on tag 3 and m_posz on tag 4. No
                /// third coordinate is sent.
                /// </summary>
                [ProtoMember(3, IsRequired = true)]
                public float m_posx;
                public bool m_posxSpecified
                {
                    get { return m_posx != null; }
                }
                [ProtoMember(4, IsRequired = true)]
                public float m_posz;
                public bool m_poszSpecified
                {
                    get { return m_posz != null; }
                }
            }
            #endregion
            #region 版本刷新
            [MessageAttribute(1028)]
            [ProtoContract]
            public class GC_RefreshVersionInfo
            {
                /// <summary>
                /// Version is a string, so VersionSpecified is false while it is null.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public string Version;
                public bool VersionSpecified
                {
                    get { return Version != null; }
                }
            }
            #endregion
            #region 神王试炼协议
            [MessageAttribute(1029)]
            [ProtoContract]
            public partial class CG_OpenShenWangShiLian
            {
                /// <summary>
                /// The class is partial, so members may also be declared in another part. Tag
                /// numbers must stay distinct across all parts.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public Int32 SendType;
                public bool SendTypeSpecified
                {
                    get { return SendType != null; }
                }
                /// <summary>
                /// Index is marked not required, so a reader must cope with tag 2 being absent. In
                /// that case Index stays 0.
                /// </summary>
                [ProtoMember(2, IsRequired = false)]
                public Int32 Index;
                public bool IndexSpecified
                {
                    get { return Index != null; }
                }
            }
            [MessageAttribute(1030)]
            [ProtoContract]
            public class GC_OpenShenWangShiLian
            {
                /// <summary>
                /// The result for id 1029 is a single Ret_Type on tag 1.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public Int32 Ret_Type;
                public bool Ret_TypeSpecified
                {
                    get { return Ret_Type != null; }
                }
            }
            #endregion
            #region 结缘系统协议
            [MessageAttribute(1031)]
            [ProtoContract]
            public class CG_EquipJieYuan_Ask
            {
                /// <summary>
                /// The equip and unequip Ask and Ret classes, ids 1031 to 1034, share one shape: a
                /// single Int64 Guid on tag 1.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public Int64 Guid;
                public bool GuidSpecified
                {
                    get { return Guid != null; }
                }
            }
            [MessageAttribute(1032)]
            [ProtoContract]
            public class GC_EquipJieYuan_Ret
            {
                /// <summary>
                /// The result echoes a Guid on the same tag as its request.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public Int64 Guid;
                public bool GuidSpecified
                {
                    get { return Guid != null; }
                }
            }
            [MessageAttribute(1033)]
            [ProtoContract]
            public class CG_UnEquipJieYuan_Ask
            {
                /// <summary>
                /// The unequip request sends only the Guid.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public Int64 Guid;
                public bool GuidSpecified
                {
                    get { return Guid != null; }
                }
            }
            [MessageAttribute(1034)]
            [ProtoContract]
            public class GC_UnEquipJieYuan_Ret
            {
                /// <summary>
                /// The unequip result likewise returns only a Guid on tag 1.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public Int64 Guid;
                public bool GuidSpecified
                {
                    get { return Guid != null; }
                }
            }
            #region 福利系统 - 结缘物煎
            [MessageAttribute(1035)]
            [ProtoContract]
            public class GC_AddJieYuanItem
            {
                /// <summary>
                /// ItemList starts empty, so it is never null after construction. Each
                /// SMDJieYuanItemUnit travels as a repeated tag-1 entry.
                /// </summary>
                [ProtoMember(1)]
                public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit> ItemList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit>();
            }
            [MessageAttribute(1036)]
            [ProtoContract]
            public class GC_DeleteJieYuanItem
            {
                /// <summary>
                /// The field is declared as List&lt;long&gt; and initialised as List&lt;Int64&gt;;
                /// these are the same type. Each guid is written as a repeated 64-bit value on tag
                /// 1.
                /// </summary>
                [ProtoMember(1)]
                public List<long> ItemGuid = new List<Int64>();
            }
            /// <summary>
            /// This refresh request carries no fields.
            /// </summary>
            [MessageAttribute(1037)]
            [ProtoContract]
            public class CG_RefreshJieYuanNewStat_Ask
            {
            }
            /// <summary>
            /// The reply to the refresh is also field-less, so only its id, 1038, carries meaning.
            /// </summary>
            [MessageAttribute(1038)]
            [ProtoContract]
            public class GC_RefreshJieYuanNewStat_Ret
            {
            }
            #region 装备 - 结缘饰品的升级
            [MessageAttribute(1039)]
            [ProtoContract]
            public class CG_JieYuanLevelUp_Ask
            {
                /// <summary>
                /// Component selects what is levelled up and is echoed back on tag 2 of the result.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public Int32 Component;
                public bool ComponentSpecified
                {
                    get { return Component != null; }
                }
            }
            [MessageAttribute(1040)]
            [ProtoContract]
            public partial class GC_JieYuanLevelUp_Ret
            {
                /// <summary>
                /// Result and Component have Specified companions that always return true.
                /// </summary>
                [ProtoMember(1, IsRequired = true)]
                public Int32 Result;
                public bool ResultSpecified
                {
                    get { return Result != null; }
                }
                [ProtoMember(2, IsRequired = true)]
                public Int32 Component;
                public bool ComponentSpecified
                {
                    get { return Component != null; }
                }
                /// <summary>
                /// EquipLevel and EquipExp are the only non-list fields in this file without a
                /// Specified property. They are governed only by their ProtoMember settings on tags
                /// 3 and 4.
                /// </summary>
                [ProtoMember(3, IsRequired = true)]
                public Int32 EquipLevel;
                [ProtoMember(4, IsRequired = true)]
                public Int32 EquipExp;
            }
            #endregion
            #endregion
            #endregion
            #endregion
        }
        #endregion
        #endregion
    }
}
