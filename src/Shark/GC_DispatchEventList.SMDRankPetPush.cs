/*
 * Declares protobuf-net data contracts, nested inside GC_SearchFriend_Ret, for per-character
 * records such as ranks, pets, avatars, titles, auctions and push-notification settings. Each
 * class pairs ProtoContract with a Message attribute, and the Message numbers rise by one from
 * 1226 to 1258 in declaration order. Each field's ProtoMember tag fixes its place on the wire, so
 * renumbering a tag breaks compatibility with data already encoded. Container classes such as
 * SMDRank, SMDPetTreasureData and SMDJPushData hold lists of the smaller unit classes, so a whole
 * tree serializes in one pass. Most fields are paired with a matching Specified property, which
 * protobuf-net reads when deciding whether to write that member.
 */
namespace Shark
{
	using System;
	using System.Collections.Generic;

	using ProtoBuf;

	public partial class GC_DispatchEventList
	{
		public partial class GC_SearchFriend_Ret
		{
			/// <summary>
			/// Three required scalars, tags 1 to 3. It has no list fields, so an encoded instance
			/// is always flat.
			/// </summary>
			[Message(1226)]
			[ProtoContract]
			public class SMDTimeIntervalRecord
			{
	    		/// <summary>
	    		/// IsRequired = true makes protobuf-net write this field even when it holds the
	    		/// default 0, so a reader of this message finds tag 1 on every instance.
	    		/// </summary>
	    		[ProtoMember(1, IsRequired = true)]
	    		public long Price;
			    /// <summary>
			    /// Price is a long, a value type, so comparing it with null is always true. The
			    /// same holds for every int, long and bool Specified property in this file: each
			    /// reports its member as present on every instance, and only string, byte[] and
			    /// message-typed members can report false.
			    /// </summary>
			    public bool PriceSpecified { get { return this.Price != null; }}
	    		[ProtoMember(2, IsRequired = true)]
	    		public int Count;
			    public bool CountSpecified { get { return this.Count != null; }}
	    		[ProtoMember(3, IsRequired = true)]
	    		public int Time;
			    public bool TimeSpecified { get { return this.Time != null; }}
			}

			/// <summary>
			/// Same three-int shape as SMDPetSoulStoneUnit plus an Exp field. All three tags are
			/// required, so 0 is written rather than omitted.
			/// </summary>
			[Message(1227)]
			[ProtoContract]
			public class SMDZhenFa
			{
	    		[ProtoMember(1, IsRequired = true)]
	    		public int Id;
			    public bool IdSpecified { get { return this.Id != null; }}
	    		[ProtoMember(2, IsRequired = true)]
	    		public int Level;
			    public bool LevelSpecified { get { return this.Level != null; }}
	    		[ProtoMember(3, IsRequired = true)]
	    		public int Exp;
			    public bool ExpSpecified { get { return this.Exp != null; }}
			}

			/// <summary>
			/// Progress and AchieveTime are longs while Id and Status are ints. Changing a field's
			/// C# width would change how large values encode, so keep both sides of the wire in
			/// step.
			/// </summary>
			[Message(1228)]
			[ProtoContract]
			public class SMDAchievementUnitData
			{
	    		[ProtoMember(1, IsRequired = true)]
	    		public int Id;
			    public bool IdSpecified { get { return this.Id != null; }}
	    		[ProtoMember(2, IsRequired = true)]
	    		public long Progress;
			    public bool ProgressSpecified { get { return this.Progress != null; }}
	    		[ProtoMember(3, IsRequired = true)]
	    		public int Status;
			    public bool StatusSpecified { get { return this.Status != null; }}
	    		[ProtoMember(4, IsRequired = true)]
	    		public long AchieveTime;
			    public bool AchieveTimeSpecified { get { return this.AchieveTime != null; }}
			}

			/// <summary>
			/// Two independent lists: the per-unit entries and the per-chapter entries. Neither
			/// list refers to the other by index.
			/// </summary>
			[Message(1229)]
			[ProtoContract]
			public class SMDGuideGrowUpData
			{
	    		/// <summary>
	    		/// Lists start empty rather than null. protobuf-net appends decoded items into the
	    		/// existing list, and an untouched instance encodes as zero entries instead of
	    		/// failing on null.
	    		/// </summary>
	    		[ProtoMember(1)]
	    		public List<SMDGuideGrowUpUnitData> GuideGrowUpUnits = new List<SMDGuideGrowUpUnitData>();

	    		[ProtoMember(2)]
	    		public List<SMDGuideGrowUpChapterUnitData> GuideGrowUpChapterUnits = new List<SMDGuideGrowUpChapterUnitData>();

			}

			[Message(1230)]
			[ProtoContract]
			public class SMDGuideGrowUpUnitData
			{
	    		[ProtoMember(1, IsRequired = true)]
	    		public int Id;
			    public bool IdSpecified { get { return this.Id != null; }}
	    		[ProtoMember(2, IsRequired = true)]
	    		public int Process;
			    public bool ProcessSpecified { get { return this.Process != null; }}
	    		[ProtoMember(3, IsRequired = true)]
	    		public int Status;
			    public bool StatusSpecified { get { return this.Status != null; }}
			}

			/// <summary>
			/// Per-chapter counterpart of SMDGuideGrowUpUnitData, keyed by ChapterId rather than
			/// Id.
			/// </summary>
			[Message(1231)]
			[ProtoContract]
			public class SMDGuideGrowUpChapterUnitData
			{
	    		[ProtoMember(1, IsRequired = true)]
	    		public int ChapterId;
			    public bool ChapterIdSpecified { get { return this.ChapterId != null; }}
	    		[ProtoMember(2, IsRequired = true)]
	    		public int ProcessNum;
			    public bool ProcessNumSpecified { get { return this.ProcessNum != null; }}
	    		[ProtoMember(3, IsRequired = true)]
	    		public int GetStatus;
			    public bool GetStatusSpecified { get { return this.GetStatus != null; }}
			}

			/// <summary>
			/// Both ExpireTime and GetTime are longs and required, so a zero time is still sent
			/// explicitly.
			/// </summary>
			[Message(1232)]
			[ProtoContract]
			public class SMDTitleUnitData
			{
	    		[ProtoMember(1, IsRequired = true)]
	    		public int Id;
			    public bool IdSpecified { get { return this.Id != null; }}
	    		[ProtoMember(2, IsRequired = true)]
	    		public long ExpireTime;
			    public bool ExpireTimeSpecified { get { return this.ExpireTime != null; }}
	    		[ProtoMember(3, IsRequired = true)]
	    		public long GetTime;
			    public bool GetTimeSpecified { get { return this.GetTime != null; }}
			}

			/// <summary>
			/// Holds the two currently selected ids next to the full PeiShiList of
			/// SMDPeiShiUnitData. Nothing here checks that the selected ids appear in that list.
			/// </summary>
			[Message(1233)]
			[ProtoContract]
			public class SMDPeiShiData
			{
	    		[ProtoMember(1, IsRequired = true)]
	    		public int CurHeadPeiShiId;
			    public bool CurHeadPeiShiIdSpecified { get { return this.CurHeadPeiShiId != null; }}
	    		[ProtoMember(2, IsRequired = true)]
	    		public int CurChatPeiShiId;
			    public bool CurChatPeiShiIdSpecified { get { return this.CurChatPeiShiId != null; }}
	    		/// <summary>
	    		/// Tag 3 has no IsRequired and no Specified property. An empty list simply encodes
	    		/// as nothing.
	    		/// </summary>
	    		[ProtoMember(3)]
	    		public List<SMDPeiShiUnitData> PeiShiList = new List<SMDPeiShiUnitData>();

			}

			[Message(1234)]
			[ProtoContract]
			public class SMDPeiShiUnitData
			{
	    		[ProtoMember(1, IsRequired = true)]
	    		public int Id;
			    public bool IdSpecified { get { return this.Id != null; }}
	    		[ProtoMember(2, IsRequired = true)]
	    		public long ExpireTime;
			    public bool ExpireTimeSpecified { get { return this.ExpireTime != null; }}
			}

			/// <summary>
			/// Pairs a list of SMDAuctionItem with a list of SMDAuctionItemRecord. The two lists
			/// are encoded separately and are not matched by position.
			/// </summary>
			[Message(1235)]
			[ProtoContract]
			public class SMDAuctionItems
			{
	    		/// <summary>
	    		/// Repeated message field. Entry order is kept through encode and decode.
	    		/// </summary>
	    		[ProtoMember(1)]
	    		public List<SMDAuctionItem> Items = new List<SMDAuctionItem>();

	    		[ProtoMember(2)]
	    		public List<SMDAuctionItemRecord> Records = new List<SMDAuctionItemRecord>();

			}

			/// <summary>
			/// One ranked entry. Tags 1 to 3 are required; tags 4 to 13 are marked IsRequired =
			/// false and hold string, int and long slots plus RealmLvl and VipLvl.
			/// </summary>
			[Message(1236)]
			[ProtoContract]
			public class SMDRankUnit
			{
	    		[ProtoMember(1, IsRequired = true)]
	    		public long Guid;
			    public bool GuidSpecified { get { return this.Guid != null; }}
	    		[ProtoMember(2, IsRequired = true)]
	    		public int RankId;
			    public bool RankIdSpecified { get { return this.RankId != null; }}
	    		[ProtoMember(3, IsRequired = true)]
	    		public int Group;
			    public bool GroupSpecified { get { return this.Group != null; }}
	    		/// <summary>
	    		/// For these optional strings, Specified is false only when the value is null, so a
	    		/// null StrParam leaves its tag out of the output. An empty string is not null and
	    		/// is still written.
	    		/// </summary>
	    		[ProtoMember(4, IsRequired = false)]
	    		public string StrParam1;
			    public bool StrParam1Specified { get { return this.StrParam1 != null; }}
	    		[ProtoMember(5, IsRequired = false)]
	    		public string StrParam2;
			    public bool StrParam2Specified { get { return this.StrParam2 != null; }}
	    		[ProtoMember(6, IsRequired = false)]
	    		public string StrParam3;
			    public bool StrParam3Specified { get { return this.StrParam3 != null; }}
	    		/// <summary>
	    		/// Unlike the string slots, IntParam1 to IntParam4, LongParam1, RealmLvl and VipLvl
	    		/// report Specified as true even when the value is 0.
	    		/// </summary>
	    		[ProtoMember(7, IsRequired = false)]
	    		public int IntParam1;
			    public bool IntParam1Specified { get { return this.IntParam1 != null; }}
	    		[ProtoMember(8, IsRequired = false)]
	    		public int IntParam2;
			    public bool IntParam2Specified { get { return this.IntParam2 != null; }}
	    		[ProtoMember(9, IsRequired = false)]
	    		public int IntParam3;
			    public bool IntParam3Specified { get { return this.IntParam3 != null; }}
	    		[ProtoMember(10, IsRequired = false)]
	    		public int IntParam4;
			    public bool IntParam4Specified { get { return this.IntParam4 != null; }}
	    		[ProtoMember(11, IsRequired = false)]
	    		public long LongParam1;
			    public bool LongParam1Specified { get { return this.LongParam1 != null; }}
	    		[ProtoMember(12, IsRequired = false)]
	    		public int RealmLvl;
			    public bool RealmLvlSpecified { get { return this.RealmLvl != null; }}
	    		[ProtoMember(13, IsRequired = false)]
	    		public int VipLvl;
			    public bool VipLvlSpecified { get { return this.VipLvl != null; }}
			}

			/// <summary>
			/// Root of the ranking tree. SMDRank holds SMDRankConatiner entries, each container
			/// holds SMDRankGroup entries, and each group holds its SMDRankUnit list. Each level
			/// keeps list order.
			/// </summary>
			[Message(1237)]
			[ProtoContract]
			public class SMDRank
			{
	    		[ProtoMember(1)]
	    		public List<SMDRankConatiner> RankContainer = new List<SMDRankConatiner>();

			}

			[Message(1238)]
			[ProtoContract]
			public class SMDRankConatiner
			{
	    		/// <summary>
	    		/// This list travels under field number 2, and no tag 1 is declared. A peer
	    		/// encoding SMDRankConatiner must use tag 2, because protobuf-net skips a tag 1
	    		/// field as unknown.
	    		/// </summary>
	    		[ProtoMember(2)]
	    		public List<SMDRankGroup> RankGroup = new List<SMDRankGroup>();

			}

			[Message(1239)]
			[ProtoContract]
			public class SMDRankGroup
			{
	    		/// <summary>
	    		/// GroupId is required and sent even when 0. Duplicate GroupId values across groups
	    		/// in one container are not prevented here.
	    		/// </summary>
	    		[ProtoMember(1, IsRequired = true)]
	    		public int GroupId;
			    public bool GroupIdSpecified { get { return this.GroupId != null; }}
	    		[ProtoMember(2)]
	    		public List<SMDRankUnit> RankList = new List<SMDRankUnit>();

			}

			/// <summary>
			/// Same id-plus-expiry shape as SMDPeiShiUnitData and SMDTitleUnitData, under its own
			/// Message number.
			/// </summary>
			[Message(1240)]
			[ProtoContract]
			public class SMDTeamShipUnit
			{
	    		[ProtoMember(1, IsRequired = true)]
	    		public int TeamShipId;
			    public bool TeamShipIdSpecified { get { return this.TeamShipId != null; }}
	    		[ProtoMember(2, IsRequired = true)]
	    		public long ExpireTime;
			    public bool ExpireTimeSpecified { get { return this.ExpireTime != null; }}
			}

			[Message(1241)]
			[ProtoContract]
			public class SMDPetSoulStoneUnit
			{
	    		[ProtoMember(1, IsRequired = true)]
	    		public int Id;
			    public bool IdSpecified { get { return this.Id != null; }}
	    		[ProtoMember(2, IsRequired = true)]
	    		public int Level;
			    public bool LevelSpecified { get { return this.Level != null; }}
			}

			/// <summary>
			/// Mixes scalars, an opaque byte array and a list of SMDPetSkillData.
			/// </summary>
			[Message(1242)]
			[ProtoContract]
			public class SMDPetData
			{
	    		[ProtoMember(1, IsRequired = true)]
	    		public int Level;
			    public bool LevelSpecified { get { return this.Level != null; }}
	    		[ProtoMember(2, IsRequired = true)]
	    		public int Exp;
			    public bool ExpSpecified { get { return this.Exp != null; }}
	    		/// <summary>
	    		/// Raw bytes carried as one length-delimited field; their layout is not interpreted
	    		/// here. Because byte[] is a reference type, PetMountSpecified is false when the
	    		/// array is null.
	    		/// </summary>
	    		[ProtoMember(3, IsRequired = true)]
	    		public byte[] PetMount;
			    public bool PetMountSpecified { get { return this.PetMount != null; }}
	    		[ProtoMember(4, IsRequired = true)]
	    		public int SelMountId;
			    public bool SelMountIdSpecified { get { return this.SelMountId != null; }}
	    		/// <summary>
	    		/// MountSkill entries are SMDPetSkillData records, each an id and level.
	    		/// </summary>
	    		[ProtoMember(5)]
	    		public List<SMDPetSkillData> MountSkill = new List<SMDPetSkillData>();

			}

			[Message(1243)]
			[ProtoContract]
			public class SMDPetSkillData
			{
	    		[ProtoMember(1, IsRequired = true)]
	    		public int Id;
			    public bool IdSpecified { get { return this.Id != null; }}
	    		[ProtoMember(2, IsRequired = true)]
	    		public int Level;
			    public bool LevelSpecified { get { return this.Level != null; }}
			}

			/// <summary>
			/// StartTime and Duration are both longs. SceneList and RewardList are independent
			/// lists of the two classes that follow.
			/// </summary>
			[Message(1244)]
			[ProtoContract]
			public class SMDPetTreasureData
			{
	    		[ProtoMember(1, IsRequired = true)]
	    		public int MountId;
			    public bool MountIdSpecified { get { return this.MountId != null; }}
	    		[ProtoMember(2, IsRequired = true)]
	    		public int SceneId;
			    public bool SceneIdSpecified { get { return this.SceneId != null; }}
	    		[ProtoMember(3, IsRequired = true)]
	    		public long StartTime;
			    public bool StartTimeSpecified { get { return this.StartTime != null; }}
	    		[ProtoMember(4, IsRequired = true)]
	    		public long Duration;
			    public bool DurationSpecified { get { return this.Duration != null; }}
	    		/// <summary>
	    		/// Each PetTreasureSceneData pairs a SceneId with a BossId. Nothing here ties these
	    		/// entries to the scalar SceneId at tag 2.
	    		/// </summary>
	    		[ProtoMember(5)]
	    		public List<PetTreasureSceneData> SceneList = new List<PetTreasureSceneData>();

	    		[ProtoMember(6)]
	    		public List<PetTreasureRewardData> RewardList = new List<PetTreasureRewardData>();

			}

			/// <summary>
			/// Four required ints per reward. A reward with no item still sends ItemId and
			/// ItemCount as explicit zeros.
			/// </summary>
			[Message(1245)]
			[ProtoContract]
			public class PetTreasureRewardData
			{
	    		[ProtoMember(1, IsRequired = true)]
	    		public int TextId;
			    public bool TextIdSpecified { get { return this.TextId != null; }}
	    		[ProtoMember(2, IsRequired = true)]
	    		public int GoldNum;
			    public bool GoldNumSpecified { get { return this.GoldNum != null; }}
	    		[ProtoMember(3, IsRequired = true)]
	    		public int ItemId;
			    public bool ItemIdSpecified { get { return this.ItemId != null; }}
	    		[ProtoMember(4, IsRequired = true)]
	    		public int ItemCount;
			    public bool ItemCountSpecified { get { return this.ItemCount != null; }}
			}

			[Message(1246)]
			[ProtoContract]
			public class PetTreasureSceneData
			{
	    		[ProtoMember(1, IsRequired = true)]
	    		public int SceneId;
			    public bool SceneIdSpecified { get { return this.SceneId != null; }}
	    		[ProtoMember(2, IsRequired = true)]
	    		public int BossId;
			    public bool BossIdSpecified { get { return this.BossId != null; }}
			}

			/// <summary>
			/// One timed effect: ImpactId, StartTime, Duration and OverLayCount, plus a free-form
			/// list of int attributes.
			/// </summary>
			[Message(1247)]
			[ProtoContract]
			public class SMDImpactData
			{
	    		[ProtoMember(1, IsRequired = true)]
	    		public int ImpactId;
			    public bool ImpactIdSpecified { get { return this.ImpactId != null; }}
	    		[ProtoMember(2, IsRequired = true)]
	    		public long StartTime;
			    public bool StartTimeSpecified { get { return this.StartTime != null; }}
	    		[ProtoMember(3, IsRequired = true)]
	    		public long Duration;
			    public bool DurationSpecified { get { return this.Duration != null; }}
	    		[ProtoMember(4, IsRequired = true)]
	    		public int OverLayCount;
			    public bool OverLayCountSpecified { get { return this.OverLayCount != null; }}
	    		/// <summary>
	    		/// List&lt;int&gt; without IsPacked is written by protobuf-net as one tagged varint
	    		/// per element. Element order is kept.
	    		/// </summary>
	    		[ProtoMember(5)]
	    		public List<int> Attrs = new List<int>();

			}

			/// <summary>
			/// Level and Exp with a list of SMDBloodMixUnit, each of which is an Id and Level pair.
			/// </summary>
			[Message(1248)]
			[ProtoContract]
			public class SMDBloodData
			{
	    		[ProtoMember(1, IsRequired = true)]
	    		public int Level;
			    public bool LevelSpecified { get { return this.Level != null; }}
	    		[ProtoMember(2, IsRequired = true)]
	    		public int Exp;
			    public bool ExpSpecified { get { return this.Exp != null; }}
	    		[ProtoMember(3)]
	    		public List<SMDBloodMixUnit> BloodMixList = new List<SMDBloodMixUnit>();

			}

			[Message(1249)]
			[ProtoContract]
			public class SMDBloodMixUnit
			{
	    		[ProtoMember(1, IsRequired = true)]
	    		public int Id;
			    public bool IdSpecified { get { return this.Id != null; }}
	    		[ProtoMember(2, IsRequired = true)]
	    		public int Level;
			    public bool LevelSpecified { get { return this.Level != null; }}
			}

			/// <summary>
			/// PushTags is a repeated string. NoPushTime is a nested NoPushTimeUnit message.
			/// </summary>
			[Message(1250)]
			[ProtoContract]
			public class SMDPushSettingUnit
			{
	    		[ProtoMember(1)]
	    		public List<string> PushTags = new List<string>();

	    		/// <summary>
	    		/// A message-typed member, so NoPushTimeSpecified is false when it is null, letting
	    		/// the nested message be left out.
	    		/// </summary>
	    		[ProtoMember(2, IsRequired = true)]
	    		public NoPushTimeUnit NoPushTime;
			    public bool NoPushTimeSpecified { get { return this.NoPushTime != null; }}
			}

			/// <summary>
			/// Shared by SMDPushSettingUnit and NoPushTimeChar. The start and end times travel as
			/// strings, and no format is enforced here.
			/// </summary>
			[Message(1251)]
			[ProtoContract]
			public class NoPushTimeUnit
			{
	    		/// <summary>
	    		/// A bool is a value type, so IsNoPushEnabledSpecified is true whether the flag is
	    		/// true or false.
	    		/// </summary>
	    		[ProtoMember(1, IsRequired = true)]
	    		public bool IsNoPushEnabled;
			    public bool IsNoPushEnabledSpecified { get { return this.IsNoPushEnabled != null; }}
	    		[ProtoMember(2, IsRequired = true)]
	    		public string NoPushStartTime;
			    public bool NoPushStartTimeSpecified { get { return this.NoPushStartTime != null; }}
	    		[ProtoMember(3, IsRequired = true)]
	    		public string NoPushEndTime;
			    public bool NoPushEndTimeSpecified { get { return this.NoPushEndTime != null; }}
			}

			/// <summary>
			/// Attaches a NoPushTimeUnit to one character by Charguid. It is used as the element
			/// type of SMDJPushData.NoPushChars.
			/// </summary>
			[Message(1252)]
			[ProtoContract]
			public class NoPushTimeChar
			{
	    		[ProtoMember(1, IsRequired = true)]
	    		public long Charguid;
			    public bool CharguidSpecified { get { return this.Charguid != null; }}
	    		[ProtoMember(2, IsRequired = true)]
	    		public NoPushTimeUnit NoPushTime;
			    public bool NoPushTimeSpecified { get { return this.NoPushTime != null; }}
			}

			/// <summary>
			/// Maps a character guid to a JPushId string. JPushIdSpecified is false only when the
			/// string is null.
			/// </summary>
			[Message(1253)]
			[ProtoContract]
			public class GuidJPushPair
			{
	    		[ProtoMember(1, IsRequired = true)]
	    		public long Charguid;
			    public bool CharguidSpecified { get { return this.Charguid != null; }}
	    		[ProtoMember(2, IsRequired = true)]
	    		public string JPushId;
			    public bool JPushIdSpecified { get { return this.JPushId != null; }}
			}

			/// <summary>
			/// Two longs, MyGuid and FriendGuid. It is the element type of
			/// SMDJPushData.FriendNoPush.
			/// </summary>
			[Message(1254)]
			[ProtoContract]
			public class FriendPushPair
			{
	    		[ProtoMember(1, IsRequired = true)]
	    		public long MyGuid;
			    public bool MyGuidSpecified { get { return this.MyGuid != null; }}
	    		[ProtoMember(2, IsRequired = true)]
	    		public long FriendGuid;
			    public bool FriendGuidSpecified { get { return this.FriendGuid != null; }}
			}

			/// <summary>
			/// A guid plus an int Index. It is the element type of both WorldBossNoPush and
			/// OtherNoPush, which share the shape but are kept under separate tags.
			/// </summary>
			[Message(1255)]
			[ProtoContract]
			public class IntPushPair
			{
	    		[ProtoMember(1, IsRequired = true)]
	    		public long MyGuid;
			    public bool MyGuidSpecified { get { return this.MyGuid != null; }}
	    		[ProtoMember(2, IsRequired = true)]
	    		public int Index;
			    public bool IndexSpecified { get { return this.Index != null; }}
			}

			/// <summary>
			/// Gathers push data for many characters in five parallel lists, each keyed by guid.
			/// They are plain lists, so a guid can appear in several entries or lists and nothing
			/// here merges them.
			/// </summary>
			[Message(1256)]
			[ProtoContract]
			public class SMDJPushData
			{
	    		[ProtoMember(1)]
	    		public List<GuidJPushPair> DataList = new List<GuidJPushPair>();

	    		[ProtoMember(2)]
	    		public List<IntPushPair> WorldBossNoPush = new List<IntPushPair>();

	    		[ProtoMember(3)]
	    		public List<IntPushPair> OtherNoPush = new List<IntPushPair>();

	    		[ProtoMember(4)]
	    		public List<FriendPushPair> FriendNoPush = new List<FriendPushPair>();

	    		/// <summary>
	    		/// NoPushChars holds per-character quiet-time windows, each wrapping a
	    		/// NoPushTimeUnit.
	    		/// </summary>
	    		[ProtoMember(5)]
	    		public List<NoPushTimeChar> NoPushChars = new List<NoPushTimeChar>();

			}

			/// <summary>
			/// The AvatarUnits list comes first, at tag 1. It is followed by required scalars for
			/// the show flag, the selected model and weapon ids, and avatar level and experience.
			/// </summary>
			[Message(1257)]
			[ProtoContract]
			public class SMDAvatarData
			{
	    		[ProtoMember(1)]
	    		public List<SMDAvatarUnit> AvatarUnits = new List<SMDAvatarUnit>();

	    		/// <summary>
	    		/// IsShowAvatar is required, so false is written explicitly rather than omitted.
	    		/// </summary>
	    		[ProtoMember(2, IsRequired = true)]
	    		public bool IsShowAvatar;
			    public bool IsShowAvatarSpecified { get { return this.IsShowAvatar != null; }}
	    		[ProtoMember(3, IsRequired = true)]
	    		public int SelectModelId;
			    public bool SelectModelIdSpecified { get { return this.SelectModelId != null; }}
	    		[ProtoMember(4, IsRequired = true)]
	    		public int SelectWeaponId;
			    public bool SelectWeaponIdSpecified { get { return this.SelectWeaponId != null; }}
	    		[ProtoMember(5, IsRequired = true)]
	    		public int AvatarLevel;
			    public bool AvatarLevelSpecified { get { return this.AvatarLevel != null; }}
	    		[ProtoMember(6, IsRequired = true)]
	    		public int AvatarExp;
			    public bool AvatarExpSpecified { get { return this.AvatarExp != null; }}
			}

			/// <summary>
			/// One avatar entry, an Id with its ExpireTime, that nests a list of SMDAvatarPartUnit.
			/// </summary>
			[Message(1258)]
			[ProtoContract]
			public class SMDAvatarUnit
			{
	    		[ProtoMember(1, IsRequired = true)]
	    		public int Id;
			    public bool IdSpecified { get { return this.Id != null; }}
	    		[ProtoMember(2, IsRequired = true)]
	    		public long ExpireTime;
			    public bool ExpireTimeSpecified { get { return this.ExpireTime != null; }}
	    		/// <summary>
	    		/// A nested repeated message. It starts empty so decoding appends into it and
	    		/// encoding an untouched unit writes no parts.
	    		/// </summary>
	    		[ProtoMember(3)]
	    		public List<SMDAvatarPartUnit> AvatarPartUnit = new List<SMDAvatarPartUnit>();

			}

		}
	}
}
