/*
 * Declares protobuf-net message contracts as plain data classes nested in GC_SearchFriend_Ret,
 * each tagged with its own MessageAttribute number, consecutive from 855 to 900. The classes hold
 * no logic and share no state. A serializer reads each ProtoMember tag to write and read a field,
 * and the matching XxxSpecified property decides whether the field goes on the wire at all.
 * Reference members (strings and SMD objects) are written only when non-null, while value members
 * whose Specified returns true are written on every send, even when zero. List members start as
 * empty instances, so a new or deserialized message has no null lists.
 */
namespace Shark {
  public partial class GC_DispatchEventList {

    public partial class GC_SearchFriend_Ret {
      [global::MessageAttribute(855)]
      [global::ProtoBuf.ProtoContract()]
      public class CG_SwitchServer {
        /// <summary>
        /// The ProtoMember number, not the field name, identifies a value on the wire: renaming a
        /// field is harmless, but renumbering one breaks the reading of data written with the old
        /// tag.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public string GuestSession;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
        public string HostSession;
        /// <summary>
        /// protobuf-net checks a public bool named after the member plus Specified before writing
        /// that member. For a null string this returns false and the field is left out, even though
        /// IsRequired is true. The property has no setter, so nothing records on read whether the
        /// field arrived.
        /// </summary>
        public bool GuestSessionSpecified { get { return GuestSession != null; } }
        public bool HostSessionSpecified { get { return HostSession != null; } }
      }
      
      [global::MessageAttribute(856)]
      [global::ProtoBuf.ProtoContract()]
      public class LGC_LadderMatchTimeOut {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public string Session;
        /// <summary>
        /// A null Session writes an empty message body, because the only field is skipped.
        /// </summary>
        public bool SessionSpecified { get { return Session != null; } }
      }
      
      [global::MessageAttribute(857)]
      [global::ProtoBuf.ProtoContract()]
      public class LGC_LadderMatchComplete {
        /// <summary>
        /// TargetGuid and MyGuid are both longs told apart only by tags 1 and 8. A sender that
        /// swaps the two values still produces a message that reads without error.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public long TargetGuid;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
        public string TargerServerid;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true)]
        public string TargetServerName;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true)]
        public string TargetName;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true)]
        public int TargetProfession;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true)]
        public long TargetHp;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true)]
        public string TargetPlatformName;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true)]
        public long MyGuid;
        [global::ProtoBuf.ProtoMember(9, IsRequired = true)]
        public int TargetLvl;
        /// <summary>
        /// TargetCombatPower and TargetHeadPeiShiId are marked optional, yet their Specified
        /// properties return true, so they are written on every send. A reader cannot tell a value
        /// that was left unset from a real 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false)]
        public long TargetCombatPower;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false)]
        public int TargetHeadPeiShiId;
        /// <summary>
        /// Value-type members report true unconditionally, so only the strings at tags 2, 3, 4 and
        /// 7 can drop out of the message, and only by being null.
        /// </summary>
        public bool TargetGuidSpecified { get { return true; } }
        public bool TargerServeridSpecified { get { return TargerServerid != null; } }
        public bool TargetServerNameSpecified { get { return TargetServerName != null; } }
        public bool TargetNameSpecified { get { return TargetName != null; } }
        public bool TargetProfessionSpecified { get { return true; } }
        public bool TargetHpSpecified { get { return true; } }
        public bool TargetPlatformNameSpecified { get { return TargetPlatformName != null; } }
        public bool MyGuidSpecified { get { return true; } }
        public bool TargetLvlSpecified { get { return true; } }
        public bool TargetCombatPowerSpecified { get { return true; } }
        public bool TargetHeadPeiShiIdSpecified { get { return true; } }
      }
      
      [global::MessageAttribute(858)]
      [global::ProtoBuf.ProtoContract()]
      public class GC_EnterLadder {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public long ServerTime;
        /// <summary>
        /// ServerTime is passed through as a raw long; the class neither converts nor checks it.
        /// </summary>
        public bool ServerTimeSpecified { get { return true; } }
      }
      
      [global::MessageAttribute(859)]
      [global::ProtoBuf.ProtoContract()]
      public class GC_Ladder_Round_Result {
        /// <summary>
        /// result is required while score and honor are optional, but all three Specified
        /// properties return true. A message built with only result = 1 therefore also carries
        /// score = 0 and honor = 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public int result;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false)]
        public int score;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false)]
        public int honor;
        public bool resultSpecified { get { return true; } }
        public bool scoreSpecified { get { return true; } }
        public bool honorSpecified { get { return true; } }
      }
      
      [global::MessageAttribute(860)]
      [global::ProtoBuf.ProtoContract()]
      public class CG_BuyOffLineCard {
        // 商店表的Id
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public int ShopId;
        /// <summary>
        /// ShopId is always written, so an unset id goes out as 0 rather than being absent.
        /// </summary>
        public bool ShopIdSpecified { get { return true; } }
      }
      
      [global::MessageAttribute(861)]
      [global::ProtoBuf.ProtoContract()]
      public class CG_PaymentVerify_Ask {
        /// <summary>
        /// ReceiptData is the one optional string. ProductId and OrderId are required, but their
        /// Specified checks test for null too, so any of the three is omitted when null. PlatformId
        /// is written in every case.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public string ProductId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
        public string OrderId;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false)]
        public string ReceiptData;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true)]
        public int PlatformId;
        public bool ProductIdSpecified { get { return ProductId != null; } }
        public bool OrderIdSpecified { get { return OrderId != null; } }
        public bool ReceiptDataSpecified { get { return ReceiptData != null; } }
        public bool PlatformIdSpecified { get { return true; } }
      }
      
      [global::MessageAttribute(862)]
      [global::ProtoBuf.ProtoContract()]
      public class GC_PaymentVerify_Ret {
        // 返回验单返回码
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public int Result;
        /// <summary>
        /// ProductId and OrderId sit at tags 2 and 3 here but at tags 1 and 2 in
        /// CG_PaymentVerify_Ask. Tags are per class, so code that matches a result to its request
        /// must compare field values, not tags or raw bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
        public string ProductId;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true)]
        public string OrderId;
        public bool ResultSpecified { get { return true; } }
        public bool ProductIdSpecified { get { return ProductId != null; } }
        public bool OrderIdSpecified { get { return OrderId != null; } }
      }
      
      [global::MessageAttribute(863)]
      [global::ProtoBuf.ProtoContract()]
      public class CG_RechargeAndConsumeActivity_Ask {
        /// <summary>
        /// BaseId and RewardId are both required ints and both always written, so a missing choice
        /// is sent as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public int BaseId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
        public int RewardId;
        public bool BaseIdSpecified { get { return true; } }
        public bool RewardIdSpecified { get { return true; } }
      }
      
      [global::MessageAttribute(864)]
      [global::ProtoBuf.ProtoContract()]
      public class GC_RechargeAndConsumeActivity_Ret {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public int Type;
        /// <summary>
        /// Type is the only field and is always written, so even a default reply carries Type = 0.
        /// </summary>
        public bool TypeSpecified { get { return true; } }
        }
      
      [global::MessageAttribute(865)]
      [global::ProtoBuf.ProtoContract()]
      public class CG_ExchangeTreasure_Ask {
        /// <summary>
        /// ExchangeIndex is always written, so a request built without setting it asks for index 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public int ExchangeIndex;
        public bool ExchangeIndexSpecified { get { return true; } }
      }
      
      /// <summary>
      /// An empty contract writes no fields; receiving it tells the reader only which message type
      /// arrived.
      /// </summary>
      [global::MessageAttribute(866)]
      [global::ProtoBuf.ProtoContract()]
      public class GC_ExchangeTreasure_Ret {
      }
      
      // 检查是否有消耗的道具
      [global::MessageAttribute(867)]
      [global::ProtoBuf.ProtoContract()]
      public class GC_CheckConsumptionItem {
        // 物品ID
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public long GuidId;
        /// <summary>
        /// GuidId is a long and always written, so 0 is sent when it is not set.
        /// </summary>
        public bool GuidIdSpecified { get { return true; } }
      }
      
      [global::MessageAttribute(868)]
      [global::ProtoBuf.ProtoContract()]
      public class GC_ShowScencGuidEffect {
        /// <summary>
        /// The list is created with the object, so a message received without ids holds an empty
        /// list, not null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        public System.Collections.Generic.List<int> EffectIds = new System.Collections.Generic.List<int>();
      }
      
      [global::MessageAttribute(869)]
      [global::ProtoBuf.ProtoContract()]
      public class CG_PrintBehaviorLog {
        // 使用埋点枚举
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public int LogId;
        // 附加参数1Int
        [global::ProtoBuf.ProtoMember(2, IsRequired = false)]
        public int Param;
        public bool LogIdSpecified { get { return true; } }
        /// <summary>
        /// Param is optional but its Specified returns true, so a log entry without an extra
        /// parameter still sends Param = 0.
        /// </summary>
        public bool ParamSpecified { get { return true; } }
      }
      
      [global::MessageAttribute(870)]
      [global::ProtoBuf.ProtoContract()]
      public class GC_XianShiQiangGou_Ret {
        /// <summary>
        /// ItemIdList and ItemCountList are independent repeated fields. Nothing here keeps their
        /// lengths equal, so code that reads them side by side must check both counts.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        public System.Collections.Generic.List<int> ItemIdList = new System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(2)]
        public System.Collections.Generic.List<int> ItemCountList = new System.Collections.Generic.List<int>();
      }
      
      [global::MessageAttribute(871)]
      [global::ProtoBuf.ProtoContract()]
      public class CG_XianShiQiangGou_Ask {
        // 索引
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public int Index;
        public bool IndexSpecified { get { return true; } }
      }
      
      [global::MessageAttribute(872)]
      [global::ProtoBuf.ProtoContract()]
      public class CG_TimeLimitActivity_Ask {
        /// <summary>
        /// Only TimeLimitActivityId is required, but all four Specified properties return true. A
        /// request that sets only the id goes out with SelectIndex, BuyNum and ReqType all 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public int TimeLimitActivityId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false)]
        public int SelectIndex;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false)]
        public int BuyNum;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false)]
        public int ReqType;
        public bool TimeLimitActivityIdSpecified { get { return true; } }
        public bool SelectIndexSpecified { get { return true; } }
        public bool BuyNumSpecified { get { return true; } }
        public bool ReqTypeSpecified { get { return true; } }
      }
      
      [global::MessageAttribute(873)]
      [global::ProtoBuf.ProtoContract()]
      public class GC_TimeLimitActivity_Ret {
        [global::ProtoBuf.ProtoMember(1, IsRequired = false)]
        public int RetType;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false)]
        public int SubType;
        // 排行榜数据
        [global::ProtoBuf.ProtoMember(3)]
        public System.Collections.Generic.List<SMDRankActPlayerData> m_RankActData = new System.Collections.Generic.List<SMDRankActPlayerData>();
        /// <summary>
        /// m_ShopInfo, m_PurInfo and m_LimitItem share the element type SMDRandomShopData and are
        /// told apart only by tags 4, 5 and 6. Swapping a tag would silently move data between the
        /// lists.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4)]
        public System.Collections.Generic.List<SMDRandomShopData> m_ShopInfo = new System.Collections.Generic.List<SMDRandomShopData>();
        [global::ProtoBuf.ProtoMember(5)]
        public System.Collections.Generic.List<SMDRandomShopData> m_PurInfo = new System.Collections.Generic.List<SMDRandomShopData>();
        [global::ProtoBuf.ProtoMember(6)]
        public System.Collections.Generic.List<SMDRandomShopData> m_LimitItem = new System.Collections.Generic.List<SMDRandomShopData>();
        [global::ProtoBuf.ProtoMember(7)]
        public System.Collections.Generic.List<int> m_CurLimit = new System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(8)]
        public System.Collections.Generic.List<LuckyRollItem> m_RollItem = new System.Collections.Generic.List<LuckyRollItem>();
        /// <summary>
        /// SelectIndex comes after the lists at tag 9. Fields are matched by tag, not by
        /// declaration order, so its place in the class does not affect the wire format.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false)]
        public int SelectIndex;
        public bool RetTypeSpecified { get { return true; } }
        public bool SubTypeSpecified { get { return true; } }
        public bool SelectIndexSpecified { get { return true; } }
      }
      
      [global::MessageAttribute(874)]
      [global::ProtoBuf.ProtoContract()]
      public class CG_ActivityAvatar_Ask {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public int Type;
        /// <summary>
        /// ModelId is optional but always written, so a request whose Type needs no model still
        /// sends ModelId = 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false)]
        public int ModelId;
        public bool TypeSpecified { get { return true; } }
        public bool ModelIdSpecified { get { return true; } }
      }
      
      [global::MessageAttribute(875)]
      [global::ProtoBuf.ProtoContract()]
      public class GC_ActivityAvatar_Ret {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public int Type;
        /// <summary>
        /// Level, Exp and CurActiveAvatarID are always written, so a reply that only needs Type
        /// still carries three trailing values, 0 if unset.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false)]
        public int Level;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false)]
        public int Exp;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false)]
        public int CurActiveAvatarID;
        public bool TypeSpecified { get { return true; } }
        public bool LevelSpecified { get { return true; } }
        public bool ExpSpecified { get { return true; } }
        public bool CurActiveAvatarIDSpecified { get { return true; } }
      }
      
      [global::MessageAttribute(876)]
      [global::ProtoBuf.ProtoContract()]
      public class CG_LadderMatch_Ask {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public int OptType;
        /// <summary>
        /// GuestSession is optional and is left out when null; OptType is written in every case.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false)]
        public string GuestSession;
        public bool OptTypeSpecified { get { return true; } }
        public bool GuestSessionSpecified { get { return GuestSession != null; } }
      }
      
      [global::MessageAttribute(877)]
      [global::ProtoBuf.ProtoContract()]
      public class GC_LadderMatch_Ret {
        /// <summary>
        /// OptType and GuestSession use tags 1 and 2 with the same types as in CG_LadderMatch_Ask,
        /// so the first two fields of request and reply share one layout. The remaining fields
        /// exist only in the reply.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public int OptType;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false)]
        public string GuestSession;
        // 第N轮PK
        [global::ProtoBuf.ProtoMember(3, IsRequired = false)]
        public int Round;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false)]
        public long RoundEndTime;
        // 自己的属性
        [global::ProtoBuf.ProtoMember(5, IsRequired = false)]
        public long CurHp;
        /// <summary>
        /// CurHp and HpMax are separate longs. Nothing here keeps CurHp within HpMax, so any pair
        /// sent is passed through as-is.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false)]
        public long HpMax;
        /// <summary>
        /// StartTime, like RoundEndTime, is a raw long with no conversion, and is written as 0 when
        /// unset.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false)]
        public long StartTime;
        public bool OptTypeSpecified { get { return true; } }
        public bool GuestSessionSpecified { get { return GuestSession != null; } }
        public bool RoundSpecified { get { return true; } }
        public bool RoundEndTimeSpecified { get { return true; } }
        public bool CurHpSpecified { get { return true; } }
        public bool HpMaxSpecified { get { return true; } }
        public bool StartTimeSpecified { get { return true; } }
      }
      
      /// <summary>
      /// Has no fields, so the request body is empty on the wire.
      /// </summary>
      [global::MessageAttribute(878)]
      [global::ProtoBuf.ProtoContract()]
      public class CG_OpenTianXingBaoGe_Ask {
      }
      
      [global::MessageAttribute(879)]
      [global::ProtoBuf.ProtoContract()]
      public class GC_OpenTianXingBaoGe_Ret {
        // 天行宝阁记录
        [global::ProtoBuf.ProtoMember(1)]
        public System.Collections.Generic.List<SMDTianXingBaoGeRecord> Record = new System.Collections.Generic.List<SMDTianXingBaoGeRecord>();
      }
      
      /// <summary>
      /// Has no fields; sending it writes only an empty body.
      /// </summary>
      [global::MessageAttribute(880)]
      [global::ProtoBuf.ProtoContract()]
      public class CG_JianBao_Ask {
      }
      
      [global::MessageAttribute(881)]
      [global::ProtoBuf.ProtoContract()]
      public class GC_JianBao_Ret {
        // 鉴宝返回结果类型
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public int Type;
        // 返回的道具ID
        [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
        public int ItemId;
        /// <summary>
        /// Both fields are required ints and always written, so a reply with no item still carries
        /// ItemId = 0.
        /// </summary>
        public bool TypeSpecified { get { return true; } }
        public bool ItemIdSpecified { get { return true; } }
      }
      
      /// <summary>
      /// Has no fields; the request carries nothing beyond its type.
      /// </summary>
      [global::MessageAttribute(882)]
      [global::ProtoBuf.ProtoContract()]
      public class CG_RechargeOrderId_Ask {
      }
      
      [global::MessageAttribute(883)]
      [global::ProtoBuf.ProtoContract()]
      public class GC_RechargeOrderId_Ret {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public string OrderId;
        /// <summary>
        /// A null OrderId is omitted from the reply, so the receiver must be ready for OrderId to
        /// be null.
        /// </summary>
        public bool OrderIdSpecified { get { return OrderId != null; } }
      }
      
      [global::MessageAttribute(884)]
      [global::ProtoBuf.ProtoContract()]
      public class GC_SyncFestivalBossData {
        /// <summary>
        /// BossData starts as an empty list; a sync with no bosses leaves it empty, not null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        public System.Collections.Generic.List<SMDSceneBossInfo> BossData = new System.Collections.Generic.List<SMDSceneBossInfo>();
      }
      
      [global::MessageAttribute(885)]
      [global::ProtoBuf.ProtoContract()]
      public class GC_SyncFestivalGroupPointData {
        /// <summary>
        /// FesGroupPointData follows the same rule: an empty list, never null after construction.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        public System.Collections.Generic.List<SMDFesGroupPointInfo> FesGroupPointData = new System.Collections.Generic.List<SMDFesGroupPointInfo>();
      }
      
      [global::MessageAttribute(886)]
      [global::ProtoBuf.ProtoContract()]
      public class CG_ChangeMenPai_Ask {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public int MenPai;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
        public long ItemGuid;
        /// <summary>
        /// Both values are always written, so an unset ItemGuid is sent as 0.
        /// </summary>
        public bool MenPaiSpecified { get { return true; } }
        public bool ItemGuidSpecified { get { return true; } }
      }
      
      [global::MessageAttribute(887)]
      [global::ProtoBuf.ProtoContract()]
      public class GC_ChangeMenPai_Ret {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public int MenPai;
        public bool MenPaiSpecified { get { return true; } }
      }
      
      [global::MessageAttribute(888)]
      [global::ProtoBuf.ProtoContract()]
      public class CG_ChangeName_Ask {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public string Name;
        /// <summary>
        /// A null Name is omitted despite IsRequired, so the receiver reads Name as null.
        /// </summary>
        public bool NameSpecified { get { return Name != null; } }
      }
      
      [global::MessageAttribute(889)]
      [global::ProtoBuf.ProtoContract()]
      public class GC_ChangeName_Ret {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public string Name;
        /// <summary>
        /// The reply follows the same rule as the request: Name is only written when non-null.
        /// </summary>
        public bool NameSpecified { get { return Name != null; } }
      }
      
      [global::MessageAttribute(890)]
      [global::ProtoBuf.ProtoContract()]
      public class GC_SLBossBoxTime {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public int RemainTime;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
        public int AllTime;
        /// <summary>
        /// RemainTime and AllTime are independent ints, and nothing here keeps RemainTime within
        /// AllTime.
        /// </summary>
        public bool RemainTimeSpecified { get { return true; } }
        public bool AllTimeSpecified { get { return true; } }
      }
      
      // 请求藏宝
      [global::MessageAttribute(891)]
      [global::ProtoBuf.ProtoContract()]
      public class CG_TreasurePlace_Ask {
        // 请求类型
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public int OptType;
        // 宝箱ID
        [global::ProtoBuf.ProtoMember(2, IsRequired = false)]
        public int BoxId;
        // 藏宝位置
        [global::ProtoBuf.ProtoMember(3, IsRequired = false)]
        public int Index;
        /// <summary>
        /// BoxId and Index are optional, but all three Specified properties return true. An
        /// OptType-only request still sends BoxId = 0 and Index = 0.
        /// </summary>
        public bool OptTypeSpecified { get { return true; } }
        public bool BoxIdSpecified { get { return true; } }
        public bool IndexSpecified { get { return true; } }
      }
      
      [global::MessageAttribute(892)]
      [global::ProtoBuf.ProtoContract()]
      public class GC_TreasurePlace_Ret {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public int OptType;
        /// <summary>
        /// OptType is the only field and is always written.
        /// </summary>
        public bool OptTypeSpecified { get { return true; } }
      }
      
      // 通知客户端获得新神器
      [global::MessageAttribute(893)]
      [global::ProtoBuf.ProtoContract()]
      public class GC_AddNewArtifact {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public SMDArtifactUnit Unit;
        /// <summary>
        /// Unit is a nested SMDArtifactUnit message. When it is null the field is skipped, so a
        /// reader can receive a message with Unit still null.
        /// </summary>
        public bool UnitSpecified { get { return Unit != null; } }
      }
      
      //  神器升级
      [global::MessageAttribute(894)]
      [global::ProtoBuf.ProtoContract()]
      public class CG_ArtifactLevelUp_Ask {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public int Id;
        /// <summary>
        /// Id is always written, so an unset Id asks for 0.
        /// </summary>
        public bool IdSpecified { get { return true; } }
      }
      
      [global::MessageAttribute(895)]
      [global::ProtoBuf.ProtoContract()]
      public class GC_ArtifactLevelUp_Ret {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public SMDArtifactUnit vUnit;
        /// <summary>
        /// vUnit follows the same null rule as Unit in GC_AddNewArtifact: null means the field is
        /// absent.
        /// </summary>
        public bool vUnitSpecified { get { return vUnit != null; } }
      }
      
      [global::MessageAttribute(896)]
      [global::ProtoBuf.ProtoContract()]
      public class CG_SelectArtifact_Ask {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public int Id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false)]
        public bool IsSelect;
        /// <summary>
        /// IsSelect is a bool whose Specified returns true, so false is written explicitly rather
        /// than left out.
        /// </summary>
        public bool IdSpecified { get { return true; } }
        public bool IsSelectSpecified { get { return true; } }
      }
      
      [global::MessageAttribute(897)]
      [global::ProtoBuf.ProtoContract()]
      public class GC_SelectArtifact_Ret {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public int Id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false)]
        public bool IsSelect;
        /// <summary>
        /// The reply uses the same tags and types as CG_SelectArtifact_Ask, so both encode the same
        /// Id and IsSelect pair in the same layout.
        /// </summary>
        public bool IdSpecified { get { return true; } }
        public bool IsSelectSpecified { get { return true; } }
      }
      
      // 请求天梯榜信息
      [global::MessageAttribute(898)]
      [global::ProtoBuf.ProtoContract()]
      public class CG_LadderData {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public int LadderType;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false)]
        public int HonirIndex;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false)]
        public int MissionId;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false)]
        public long TargetGuid;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false)]
        public int SeasonId;
        /// <summary>
        /// Only LadderType is required, but every Specified property returns true. A request that
        /// sets only LadderType goes out with HonirIndex, MissionId, TargetGuid and SeasonId all 0.
        /// </summary>
        public bool LadderTypeSpecified { get { return true; } }
        public bool HonirIndexSpecified { get { return true; } }
        public bool MissionIdSpecified { get { return true; } }
        public bool TargetGuidSpecified { get { return true; } }
        public bool SeasonIdSpecified { get { return true; } }
      }
      
      // 反馈天梯榜信息
      [global::MessageAttribute(899)]
      [global::ProtoBuf.ProtoContract()]
      public class GC_LadderData {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public int LadderType;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
        public SMDLadderData Data;
        public bool LadderTypeSpecified { get { return true; } }
        /// <summary>
        /// Data is required but is skipped when null, so a receiver must check Data for null before
        /// using it.
        /// </summary>
        public bool DataSpecified { get { return Data != null; } }
      }
      
      // 请求天梯领取任务奖励
      [global::MessageAttribute(900)]
      [global::ProtoBuf.ProtoContract()]
      public class CG_RequestLadderMissionAward {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public int LadderType;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
        public int MissionIdx;
        /// <summary>
        /// LadderType and MissionIdx are both required ints and both always written, so an unset
        /// index is sent as 0.
        /// </summary>
        public bool LadderTypeSpecified { get { return true; } }
        public bool MissionIdxSpecified { get { return true; } }
      }
    }
  }
}
