/*
 * Defines protobuf-net data contracts for a random-shop container (SMDRandomShopInfo), its shop
 * entry record (SMDRandomShopData), and a large user record (SMDUserBinaryData) that embeds that
 * container alongside many other nested SMD* records and scalar fields. Each class carries a
 * ProtoContract attribute and a MessageAttribute with its own ushort number. Each serialized field
 * carries a ProtoMember tag, and decoding matches fields by that tag. In SMDRandomShopData and
 * SMDUserBinaryData, every field has a get-only XxxSpecified companion that protobuf-net checks
 * before writing the member. The classes hold no logic: deserialization or callers fill them, and
 * readers take the values back field by field.
 */
using System.Collections.Generic;
using Lidgren.Network;
using UnityEngine;
using ProtoBuf;
namespace Shark
{
	public partial class GC_DispatchEventList
	{
		public partial class GC_SearchFriend_Ret
		{
			/// <summary>
			/// MessageAttribute attaches the number 1186 to this contract; the three classes here
			/// carry 1186, 1187 and 1188. SMDRandomShopInfo groups four lists, three of
			/// SMDRandomShopData records and one of plain ints, and SMDUserBinaryData embeds it
			/// under tag 120.
			/// </summary>
			[global::MessageAttribute((ushort)1186)]
			[ProtoBuf.ProtoContractAttribute()]
			public class SMDRandomShopInfo
			{
				
				/// <summary>
				/// Every list is created empty at construction, so a reader sees an empty list
				/// rather than null when a message has no entries for that tag. protobuf-net adds
				/// decoded items to the existing list instance by default, so decoding into an
				/// object that already holds items appends to them.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1)]
				public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRandomShopData> PurchaseInfo = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRandomShopData>();
				
				/// <summary>
				/// Holds the same record type as PurchaseInfo; only the tag number tells the two
				/// lists apart on the wire, so exchanging tags 1 and 2 would silently exchange
				/// their contents.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2)]
				public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRandomShopData> RandomShopInfo = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRandomShopData>();
				
				/// <summary>
				/// Holds plain int values, not SMDRandomShopData records; protobuf-net writes a
				/// List&lt;int&gt; as a repeated field, unpacked, because this member does not ask
				/// for packing.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(3)]
				public List<int> CurRandomPurchaseInfo = new List<int>();
				
				/// <summary>
				/// This list has no Specified property, like the other three; an empty list simply
				/// writes no entries under tag 4.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(4)]
				public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRandomShopData> LimitItemInfo = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRandomShopData>();
			}
			
			/// <summary>
			/// SMDRandomShopData is one shop entry made of six int fields, all tagged IsRequired,
			/// so each is written even when it holds zero.
			/// </summary>
			[global::MessageAttribute((ushort)1187)]
			[ProtoBuf.ProtoContractAttribute()]
			public class SMDRandomShopData
			{
				
				/// <summary>
				/// IsRequired = true makes protobuf-net emit this field even at its default, so the
				/// receiver gets tag 1 even when m_ShopId is 0.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int m_ShopId = default(int);
				
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public int m_ItemCount = default(int);
				
				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
				public int m_CountLimit = default(int);
				
				/// <summary>
				/// m_ConsumItemId and m_ConsumNum sit at tags 4 and 5; renumbering any of these six
				/// tags breaks decoding of data written with the old numbers.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
				public int m_ConsumItemId = default(int);
				
				[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
				public int m_ConsumNum = default(int);
				
				/// <summary>
				/// m_ItemId is at tag 6, after the count fields; the order of declarations in the
				/// class does not matter on the wire, only the tag numbers do.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true)]
				public int m_ItemId = default(int);
				
				
				/// <summary>
				/// Each Specified getter in this class is a constant true, so none of the six
				/// fields is ever reported absent. No getter has a setter, so a decode cannot
				/// record which fields actually arrived.
				/// </summary>
				public bool m_ShopIdSpecified
				{
					get { return true; }
				}
				
				
				public bool m_ItemCountSpecified
				{
					get { return true; }
				}
				
				
				public bool m_CountLimitSpecified
				{
					get { return true; }
				}
				
				
				public bool m_ConsumItemIdSpecified
				{
					get { return true; }
				}
				
				
				public bool m_ConsumNumSpecified
				{
					get { return true; }
				}
				
				
				public bool m_ItemIdSpecified
				{
					get { return true; }
				}
			}
			
			[global::MessageAttribute((ushort)1188)]
			[ProtoBuf.ProtoContractAttribute()]
			public partial class SMDUserBinaryData
			{
				
				/// <summary>
				/// ShowStarSoulIndex opens the record at tag 1, and the next field jumps to tag 10.
				/// Tags in this class are sparse, and each number has to stay fixed because
				/// decoding matches fields by tag, not by position.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int ShowStarSoulIndex = default(int);
				
				[global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = true)]
				public int Vitality = default(int);
				
				/// <summary>
				/// PetName is a string, so IsRequired alone does not settle whether it is written:
				/// PetNameSpecified reports false while it is null, which it is on a newly
				/// constructed object.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = true)]
				public string PetName = default(string);
				
				[global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = true)]
				public int PetBigLevel = default(int);
				
				[global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = true)]
				public int PetSmallLevel = default(int);
				
				[global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = true)]
				public int PetCurExp = default(int);
				
				[global::ProtoBuf.ProtoMemberAttribute(15, IsRequired = true)]
				public int SelMountIdx = default(int);
				
				[global::ProtoBuf.ProtoMemberAttribute(16, IsRequired = true)]
				public int SelSkillIdx = default(int);
				
				/// <summary>
				/// PetData and the other SMD* members are nested messages serialized inline under
				/// their tag. They start as default, so a new SMDUserBinaryData holds none of them
				/// until a caller or a decode assigns one.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(17, IsRequired = true)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDPetData PetData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDPetData);
				
				[global::ProtoBuf.ProtoMemberAttribute(23, IsRequired = true)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildAlert GuildAlert = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildAlert);
				
				[global::ProtoBuf.ProtoMemberAttribute(24, IsRequired = true)]
				public int GuildSceneInstId = default(int);
				
				/// <summary>
				/// PvpButton is a bool under tag 31; its Specified property is always true, so with
				/// IsRequired it is written as false when never set.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(31, IsRequired = true)]
				public bool PvpButton = default(bool);
				
				[global::ProtoBuf.ProtoMemberAttribute(32, IsRequired = true)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDPetTreasureData PetTreasureData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDPetTreasureData);
				
				[global::ProtoBuf.ProtoMemberAttribute(33, IsRequired = true)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDBloodData BloodData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDBloodData);
				
				/// <summary>
				/// LastLogoutTime and the other long fields are written as varints by default: a
				/// value of 300 takes two bytes, while any negative value takes ten. This class
				/// applies no unit or conversion to them.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(34, IsRequired = true)]
				public long LastLogoutTime = default(long);
				
				[global::ProtoBuf.ProtoMemberAttribute(35, IsRequired = true)]
				public long CopyScenePass = default(long);
				
				/// <summary>
				/// FunctionOpen is a byte array sent as one length-delimited field, and this class
				/// does not interpret its bytes. An empty array is not null, so it still goes out
				/// as a zero-length field.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(36, IsRequired = true)]
				public byte[] FunctionOpen = default(byte[]);
				
				[global::ProtoBuf.ProtoMemberAttribute(37, IsRequired = true)]
				public int SelStarSkyIndex = default(int);
				
				[global::ProtoBuf.ProtoMemberAttribute(38, IsRequired = true)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDAvatarData AvatarData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDAvatarData);
				
				/// <summary>
				/// HelpMoney and VipLvl are plain ints at tags 39 and 40, each written on every
				/// serialize because both IsRequired and their Specified properties say so.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(39, IsRequired = true)]
				public int HelpMoney = default(int);
				
				[global::ProtoBuf.ProtoMemberAttribute(40, IsRequired = true)]
				public int VipLvl = default(int);
				
				[global::ProtoBuf.ProtoMemberAttribute(43, IsRequired = true)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuideGrowUpData GuideGrowUpData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuideGrowUpData);
				
				[global::ProtoBuf.ProtoMemberAttribute(44, IsRequired = true)]
				public int PetPoint = default(int);
				
				[global::ProtoBuf.ProtoMemberAttribute(46, IsRequired = true)]
				public long LastDeathTime = default(long);
				
				/// <summary>
				/// WardhouseData holds an SMDWarehouseData under tag 47; protobuf-net pairs a
				/// member with its Specified property only by exact name, so WardhouseDataSpecified
				/// must keep this member's spelling.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(47, IsRequired = true)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDWarehouseData WardhouseData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDWarehouseData);
				
				[global::ProtoBuf.ProtoMemberAttribute(48, IsRequired = true)]
				public long PvpPunishTime = default(long);
				
				[global::ProtoBuf.ProtoMemberAttribute(49, IsRequired = true)]
				public long BanStartTime = default(long);
				
				[global::ProtoBuf.ProtoMemberAttribute(50, IsRequired = true)]
				public long BanEndTime = default(long);
				
				[global::ProtoBuf.ProtoMemberAttribute(51, IsRequired = true)]
				public int TeamId = default(int);
				
				[global::ProtoBuf.ProtoMemberAttribute(53, IsRequired = true)]
				public long BanOptTime = default(long);
				
				[global::ProtoBuf.ProtoMemberAttribute(54, IsRequired = true)]
				public int BanStatus = default(int);
				
				/// <summary>
				/// BanReason, PartnerName and KillerName are, with PetName, the four string fields.
				/// Each uses a null check for Specified, unlike the int and long fields, whose
				/// Specified is fixed at true.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(55, IsRequired = true)]
				public string BanReason = default(string);
				
				[global::ProtoBuf.ProtoMemberAttribute(56, IsRequired = true)]
				public string PartnerName = default(string);
				
				[global::ProtoBuf.ProtoMemberAttribute(57, IsRequired = true)]
				public long PartnerGuid = default(long);
				
				[global::ProtoBuf.ProtoMemberAttribute(58, IsRequired = true)]
				public long MarriageDate = default(long);
				
				[global::ProtoBuf.ProtoMemberAttribute(60, IsRequired = true)]
				public long NextFreeWishTime = default(long);
				
				[global::ProtoBuf.ProtoMemberAttribute(62, IsRequired = true)]
				public int StarSoulLevel = default(int);
				
				[global::ProtoBuf.ProtoMemberAttribute(63, IsRequired = true)]
				public long StarSoulCurExp = default(long);
				
				[global::ProtoBuf.ProtoMemberAttribute(66, IsRequired = true)]
				public int ChangeJobLevel = default(int);
				
				[global::ProtoBuf.ProtoMemberAttribute(67, IsRequired = true)]
				public int ChangeJobStage = default(int);
				
				[global::ProtoBuf.ProtoMemberAttribute(70, IsRequired = true)]
				public int TreasureValue = default(int);
				
				[global::ProtoBuf.ProtoMemberAttribute(71, IsRequired = true)]
				public int TreasureMoney = default(int);
				
				[global::ProtoBuf.ProtoMemberAttribute(72, IsRequired = true)]
				public long ExpCSBestRecord = default(long);
				
				/// <summary>
				/// RuneDataSpecified returns false while RuneData is null, and that tells the
				/// serializer to leave tag 74 out even though the attribute says IsRequired = true.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(74, IsRequired = true)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneData RuneData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneData);
				
				[global::ProtoBuf.ProtoMemberAttribute(75, IsRequired = true)]
				public string KillerName = default(string);
				
				[global::ProtoBuf.ProtoMemberAttribute(76, IsRequired = true)]
				public long KillerGuid = default(long);
				
				/// <summary>
				/// MissionSectionReward is the second byte array, handled like FunctionOpen: opaque
				/// bytes, present whenever non-null. MissionSectionProc right after it is a
				/// separate int at tag 78.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(77, IsRequired = true)]
				public byte[] MissionSectionReward = default(byte[]);
				
				[global::ProtoBuf.ProtoMemberAttribute(78, IsRequired = true)]
				public int MissionSectionProc = default(int);
				
				[global::ProtoBuf.ProtoMemberAttribute(79, IsRequired = true)]
				public int RunesTreasureValue = default(int);
				
				[global::ProtoBuf.ProtoMemberAttribute(80, IsRequired = true)]
				public long FreeRunesTreasureTime = default(long);
				
				[global::ProtoBuf.ProtoMemberAttribute(81, IsRequired = true)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDVIPInfo VIPInfo = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDVIPInfo);
				
				[global::ProtoBuf.ProtoMemberAttribute(82, IsRequired = true)]
				public int ExpCSMonsterKill = default(int);
				
				[global::ProtoBuf.ProtoMemberAttribute(83, IsRequired = true)]
				public long ExpCSExpGain = default(long);
				
				[global::ProtoBuf.ProtoMemberAttribute(84, IsRequired = true)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDPushSettingUnit PushSetting = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDPushSettingUnit);
				
				[global::ProtoBuf.ProtoMemberAttribute(85, IsRequired = true)]
				public long TodayConsumption = default(long);
				
				[global::ProtoBuf.ProtoMemberAttribute(86, IsRequired = true)]
				public int ScenePoint = default(int);
				
				/// <summary>
				/// YueKaStage is a long rather than an int, so a value such as 3,000,000,000 fits
				/// here but would overflow if copied into an int field.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(88, IsRequired = true)]
				public long YueKaStage = default(long);
				
				[global::ProtoBuf.ProtoMemberAttribute(89, IsRequired = true)]
				public long CollectActivityEnd = default(long);
				
				[global::ProtoBuf.ProtoMemberAttribute(90, IsRequired = true)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunData JuHunData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunData);
				
				[global::ProtoBuf.ProtoMemberAttribute(91, IsRequired = true)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDArtifactData ArtifactData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDArtifactData);
				
				[global::ProtoBuf.ProtoMemberAttribute(92, IsRequired = true)]
				public long RechargeGiftTime = default(long);
				
				[global::ProtoBuf.ProtoMemberAttribute(93, IsRequired = true)]
				public long ClearPkValueTime = default(long);
				
				[global::ProtoBuf.ProtoMemberAttribute(95, IsRequired = true)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDTianFuData TianFuData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDTianFuData);
				
				[global::ProtoBuf.ProtoMemberAttribute(96, IsRequired = true)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDOfflineReward OfflineData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDOfflineReward);
				
				[global::ProtoBuf.ProtoMemberAttribute(97, IsRequired = true)]
				public long ExpCSExpLost = default(long);
				
				[global::ProtoBuf.ProtoMemberAttribute(98, IsRequired = true)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouData ShenShouData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouData);
				
				[global::ProtoBuf.ProtoMemberAttribute(100, IsRequired = true)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDActivityAvatarData ActivityAvatarData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDActivityAvatarData);
				
				/// <summary>
				/// LadderData1v1 keeps its digits in the name, and its companion is
				/// LadderData1v1Specified, following the same name-plus-suffix rule.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(101, IsRequired = true)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDLadderData LadderData1v1 = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDLadderData);
				
				[global::ProtoBuf.ProtoMemberAttribute(102, IsRequired = true)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDMonitorData MonitorData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDMonitorData);
				
				[global::ProtoBuf.ProtoMemberAttribute(104, IsRequired = true)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDWorldCupUserData WorldCupData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDWorldCupUserData);
				
				/// <summary>
				/// From tag 105 onward every member is declared IsRequired = false. For the
				/// value-type ones among them, such as MarryStage or CombatPower, the Specified
				/// property still returns true, so the serializer is told they are present
				/// regardless of the flag.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(105, IsRequired = false)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipFuLingData EquipFuLingData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipFuLingData);
				
				[global::ProtoBuf.ProtoMemberAttribute(106, IsRequired = false)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanData BenYuanData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanData);
				
				[global::ProtoBuf.ProtoMemberAttribute(107, IsRequired = false)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDUCGiftInfo ChannelGiftList = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDUCGiftInfo);
				
				[global::ProtoBuf.ProtoMemberAttribute(108, IsRequired = false)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDLingBaoData LingBaoData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDLingBaoData);
				
				/// <summary>
				/// LockActionPasswordTime is the first scalar with IsRequired = false; it differs
				/// from the earlier long fields only in that flag.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(109, IsRequired = false)]
				public long LockActionPasswordTime = default(long);
				
				[global::ProtoBuf.ProtoMemberAttribute(111, IsRequired = false)]
				public int MarryStage = default(int);
				
				[global::ProtoBuf.ProtoMemberAttribute(112, IsRequired = false)]
				public long MarryCD = default(long);
				
				[global::ProtoBuf.ProtoMemberAttribute(113, IsRequired = false)]
				public long DicorceTime = default(long);
				
				[global::ProtoBuf.ProtoMemberAttribute(114, IsRequired = false)]
				public int BanFuncStage = default(int);
				
				/// <summary>
				/// CombatPower is a long, so it can hold a total of 3,000,000,000, which would not
				/// fit in the int used by TotalRechargeMoney at tag 116.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(115, IsRequired = false)]
				public long CombatPower = default(long);
				
				[global::ProtoBuf.ProtoMemberAttribute(116, IsRequired = false)]
				public int TotalRechargeMoney = default(int);
				
				[global::ProtoBuf.ProtoMemberAttribute(117, IsRequired = false)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanData JieYuanData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanData);
				
				/// <summary>
				/// RandomShopInfo embeds the SMDRandomShopInfo defined at the top of this file.
				/// When it is decoded through its constructor, its four lists exist before any
				/// items are added; when it is null, RandomShopInfoSpecified returns false.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(120, IsRequired = false)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDRandomShopInfo RandomShopInfo = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDRandomShopInfo);
				
				[global::ProtoBuf.ProtoMemberAttribute(121, IsRequired = false)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDLevelSealData LevelSealData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDLevelSealData);
				
				[global::ProtoBuf.ProtoMemberAttribute(122, IsRequired = false)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDPeiShiData PeiShiData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDPeiShiData);
				
				[global::ProtoBuf.ProtoMemberAttribute(123, IsRequired = false)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingHunData XingHunData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingHunData);
				
				[global::ProtoBuf.ProtoMemberAttribute(124, IsRequired = false)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhuanJingData ZhuanJingData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhuanJingData);
				
				[global::ProtoBuf.ProtoMemberAttribute(125, IsRequired = false)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiData TeZhiData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiData);
				
				[global::ProtoBuf.ProtoMemberAttribute(126, IsRequired = false)]
				public int GongChengPoint = default(int);
				
				[global::ProtoBuf.ProtoMemberAttribute(127, IsRequired = false)]
				public long NextFreeXHWishTime = default(long);
				
				[global::ProtoBuf.ProtoMemberAttribute(128, IsRequired = false)]
				public int ChiJiPoint = default(int);
				
				[global::ProtoBuf.ProtoMemberAttribute(131, IsRequired = false)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDEmotionData EmotionData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDEmotionData);
				
				[global::ProtoBuf.ProtoMemberAttribute(132, IsRequired = false)]
				public long LastGetItemGuid = default(long);
				
				[global::ProtoBuf.ProtoMemberAttribute(134, IsRequired = false)]
				public int YiLuoZhanJingPoint = default(int);
				
				[global::ProtoBuf.ProtoMemberAttribute(135, IsRequired = false)]
				public int ChaoFanXunBaoValue = default(int);
				
				[global::ProtoBuf.ProtoMemberAttribute(136, IsRequired = false)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDStarSkyData StarSkyData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDStarSkyData);
				
				/// <summary>
				/// XingZhangData at tag 137 has the highest tag in the class. A new member needs a
				/// number not already used here, and its own Specified property if it is to follow
				/// the same pattern.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(137, IsRequired = false)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangData XingZhangData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangData);
				
				
				/// <summary>
				/// The Specified properties follow a fixed split: int, long and bool fields get a
				/// getter that returns true, while string, byte array and nested SMD* fields
				/// compare against default(T). protobuf-net finds each one by the member name plus
				/// Specified and checks it before writing that member. None has a setter, so after
				/// a decode they reflect current field values, not which tags were received.
				/// </summary>
				public bool ShowStarSoulIndexSpecified
				{
					get { return true; }
				}
				
				
				public bool VitalitySpecified
				{
					get { return true; }
				}
				
				
				public bool PetNameSpecified
				{
					// This is false for a new object and becomes true as soon as any string is
					// assigned, including a zero-length one.
					get { return this.PetName != default(string); }
				}
				
				
				public bool PetBigLevelSpecified
				{
					get { return true; }
				}
				
				
				public bool PetSmallLevelSpecified
				{
					get { return true; }
				}
				
				
				public bool PetCurExpSpecified
				{
					get { return true; }
				}
				
				
				public bool SelMountIdxSpecified
				{
					get { return true; }
				}
				
				
				public bool SelSkillIdxSpecified
				{
					get { return true; }
				}
				
				
				public bool PetDataSpecified
				{
					// Comparing with default(SMDPetData) is a null check when SMDPetData is a
					// class, so assigning a freshly created, unfilled SMDPetData makes this true
					// and causes an empty nested message to be written.
					get { return this.PetData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDPetData); }
				}
				
				
				public bool GuildAlertSpecified
				{
					get { return this.GuildAlert != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildAlert); }
				}
				
				
				public bool GuildSceneInstIdSpecified
				{
					get { return true; }
				}
				
				
				public bool PvpButtonSpecified
				{
					get { return true; }
				}
				
				
				public bool PetTreasureDataSpecified
				{
					get { return this.PetTreasureData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDPetTreasureData); }
				}
				
				
				public bool BloodDataSpecified
				{
					get { return this.BloodData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDBloodData); }
				}
				
				
				public bool LastLogoutTimeSpecified
				{
					get { return true; }
				}
				
				
				public bool CopyScenePassSpecified
				{
					get { return true; }
				}
				
				
				public bool FunctionOpenSpecified
				{
					// This returns false only for null; new byte[0] returns true.
					get { return this.FunctionOpen != default(byte[]); }
				}
				
				
				public bool SelStarSkyIndexSpecified
				{
					get { return true; }
				}
				
				
				public bool AvatarDataSpecified
				{
					get { return this.AvatarData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDAvatarData); }
				}
				
				
				public bool HelpMoneySpecified
				{
					get { return true; }
				}
				
				
				public bool VipLvlSpecified
				{
					get { return true; }
				}
				
				
				public bool GuideGrowUpDataSpecified
				{
					get { return this.GuideGrowUpData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuideGrowUpData); }
				}
				
				
				public bool PetPointSpecified
				{
					get { return true; }
				}
				
				
				public bool LastDeathTimeSpecified
				{
					get { return true; }
				}
				
				
				public bool WardhouseDataSpecified
				{
					get { return this.WardhouseData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDWarehouseData); }
				}
				
				
				public bool PvpPunishTimeSpecified
				{
					get { return true; }
				}
				
				
				public bool BanStartTimeSpecified
				{
					get { return true; }
				}
				
				
				public bool BanEndTimeSpecified
				{
					get { return true; }
				}
				
				
				public bool TeamIdSpecified
				{
					get { return true; }
				}
				
				
				public bool BanOptTimeSpecified
				{
					get { return true; }
				}
				
				
				public bool BanStatusSpecified
				{
					get { return true; }
				}
				
				
				public bool BanReasonSpecified
				{
					// BanReasonSpecified and PartnerNameSpecified below use the same null test as
					// PetNameSpecified.
					get { return this.BanReason != default(string); }
				}
				
				
				public bool PartnerNameSpecified
				{
					get { return this.PartnerName != default(string); }
				}
				
				
				public bool PartnerGuidSpecified
				{
					get { return true; }
				}
				
				
				public bool MarriageDateSpecified
				{
					get { return true; }
				}
				
				
				public bool NextFreeWishTimeSpecified
				{
					get { return true; }
				}
				
				
				public bool StarSoulLevelSpecified
				{
					get { return true; }
				}
				
				
				public bool StarSoulCurExpSpecified
				{
					get { return true; }
				}
				
				
				public bool ChangeJobLevelSpecified
				{
					get { return true; }
				}
				
				
				public bool ChangeJobStageSpecified
				{
					get { return true; }
				}
				
				
				public bool TreasureValueSpecified
				{
					get { return true; }
				}
				
				
				public bool TreasureMoneySpecified
				{
					get { return true; }
				}
				
				
				public bool ExpCSBestRecordSpecified
				{
					get { return true; }
				}
				
				
				public bool RuneDataSpecified
				{
					get { return this.RuneData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneData); }
				}
				
				
				public bool KillerNameSpecified
				{
					get { return this.KillerName != default(string); }
				}
				
				
				public bool KillerGuidSpecified
				{
					get { return true; }
				}
				
				
				public bool MissionSectionRewardSpecified
				{
					// This tests only the array reference, not its length or contents.
					get { return this.MissionSectionReward != default(byte[]); }
				}
				
				
				public bool MissionSectionProcSpecified
				{
					get { return true; }
				}
				
				
				public bool RunesTreasureValueSpecified
				{
					get { return true; }
				}
				
				
				public bool FreeRunesTreasureTimeSpecified
				{
					get { return true; }
				}
				
				
				public bool VIPInfoSpecified
				{
					get { return this.VIPInfo != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDVIPInfo); }
				}
				
				
				public bool ExpCSMonsterKillSpecified
				{
					get { return true; }
				}
				
				
				public bool ExpCSExpGainSpecified
				{
					get { return true; }
				}
				
				
				public bool PushSettingSpecified
				{
					// PushSetting holds an SMDPushSettingUnit even though the member name drops
					// the Unit part; the pairing with this property goes by member name, not by
					// type name.
					get { return this.PushSetting != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDPushSettingUnit); }
				}
				
				
				public bool TodayConsumptionSpecified
				{
					get { return true; }
				}
				
				
				public bool ScenePointSpecified
				{
					get { return true; }
				}
				
				
				public bool YueKaStageSpecified
				{
					get { return true; }
				}
				
				
				public bool CollectActivityEndSpecified
				{
					get { return true; }
				}
				
				
				public bool JuHunDataSpecified
				{
					get { return this.JuHunData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunData); }
				}
				
				
				public bool ArtifactDataSpecified
				{
					get { return this.ArtifactData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDArtifactData); }
				}
				
				
				public bool RechargeGiftTimeSpecified
				{
					get { return true; }
				}
				
				
				public bool ClearPkValueTimeSpecified
				{
					get { return true; }
				}
				
				
				public bool TianFuDataSpecified
				{
					get { return this.TianFuData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDTianFuData); }
				}
				
				
				public bool OfflineDataSpecified
				{
					get { return this.OfflineData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDOfflineReward); }
				}
				
				
				public bool ExpCSExpLostSpecified
				{
					get { return true; }
				}
				
				
				public bool ShenShouDataSpecified
				{
					get { return this.ShenShouData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouData); }
				}
				
				
				public bool ActivityAvatarDataSpecified
				{
					get { return this.ActivityAvatarData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDActivityAvatarData); }
				}
				
				
				public bool LadderData1v1Specified
				{
					get { return this.LadderData1v1 != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDLadderData); }
				}
				
				
				public bool MonitorDataSpecified
				{
					get { return this.MonitorData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDMonitorData); }
				}
				
				
				public bool WorldCupDataSpecified
				{
					get { return this.WorldCupData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDWorldCupUserData); }
				}
				
				
				public bool EquipFuLingDataSpecified
				{
					// EquipFuLingDataSpecified and those after it belong to members declared
					// IsRequired = false, yet they are computed the same way as the earlier ones.
					get { return this.EquipFuLingData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipFuLingData); }
				}
				
				
				public bool BenYuanDataSpecified
				{
					get { return this.BenYuanData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanData); }
				}
				
				
				public bool ChannelGiftListSpecified
				{
					get { return this.ChannelGiftList != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDUCGiftInfo); }
				}
				
				
				public bool LingBaoDataSpecified
				{
					get { return this.LingBaoData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDLingBaoData); }
				}
				
				
				public bool LockActionPasswordTimeSpecified
				{
					// This returns true although its member is not required, so a zero is still
					// reported as present.
					get { return true; }
				}
				
				
				public bool MarryStageSpecified
				{
					get { return true; }
				}
				
				
				public bool MarryCDSpecified
				{
					get { return true; }
				}
				
				
				public bool DicorceTimeSpecified
				{
					get { return true; }
				}
				
				
				public bool BanFuncStageSpecified
				{
					get { return true; }
				}
				
				
				public bool CombatPowerSpecified
				{
					get { return true; }
				}
				
				
				public bool TotalRechargeMoneySpecified
				{
					get { return true; }
				}
				
				
				public bool JieYuanDataSpecified
				{
					get { return this.JieYuanData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanData); }
				}
				
				
				public bool RandomShopInfoSpecified
				{
					// SMDRandomShopInfo is the only nested type here whose definition appears in
					// this file, and it is a class, so this is a plain null check.
					get { return this.RandomShopInfo != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDRandomShopInfo); }
				}
				
				
				public bool LevelSealDataSpecified
				{
					get { return this.LevelSealData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDLevelSealData); }
				}
				
				
				public bool PeiShiDataSpecified
				{
					get { return this.PeiShiData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDPeiShiData); }
				}
				
				
				public bool XingHunDataSpecified
				{
					get { return this.XingHunData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingHunData); }
				}
				
				
				public bool ZhuanJingDataSpecified
				{
					get { return this.ZhuanJingData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhuanJingData); }
				}
				
				
				public bool TeZhiDataSpecified
				{
					get { return this.TeZhiData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiData); }
				}
				
				
				public bool GongChengPointSpecified
				{
					get { return true; }
				}
				
				
				public bool NextFreeXHWishTimeSpecified
				{
					get { return true; }
				}
				
				
				public bool ChiJiPointSpecified
				{
					get { return true; }
				}
				
				
				public bool EmotionDataSpecified
				{
					get { return this.EmotionData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDEmotionData); }
				}
				
				
				public bool LastGetItemGuidSpecified
				{
					get { return true; }
				}
				
				
				public bool YiLuoZhanJingPointSpecified
				{
					get { return true; }
				}
				
				
				public bool ChaoFanXunBaoValueSpecified
				{
					get { return true; }
				}
				
				
				public bool StarSkyDataSpecified
				{
					get { return this.StarSkyData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDStarSkyData); }
				}
				
				
				public bool XingZhangDataSpecified
				{
					// This is the last Specified property; SMDUserBinaryData has exactly one
					// Specified property for each of its ProtoMember fields, in the same order.
					get { return this.XingZhangData != default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangData); }
				}
			}
		}
	}
}
