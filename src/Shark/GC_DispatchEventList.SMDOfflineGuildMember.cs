/*
 * Declares protobuf-net data contracts nested under GC_SearchFriend_Ret. They include one more
 * part of the partial SMDUserBinaryData, which holds repeated fields, and seven standalone message
 * classes for activity avatar, offline reward, guild, guild record, guild member and guild group
 * data. Each class is a plain set of public fields, and protobuf-net maps fields to the wire by
 * their ProtoMember tag numbers, so the tag, not the field name or declaration order, is the
 * contract. Most members pair with an XSpecified property that the serializer checks before
 * writing: value-type members always report true, while string and message members report whether
 * they are non-null. The classes nest by type, for example SMDGuildGroup holds SMDGuildMember
 * lists, SMDGuilds holds GuildOfflineTemItems and SMDOfflineReward holds SMDOfflineItem entries.
 */
namespace Shark
{
	public partial class GC_DispatchEventList
	{
		public partial class GC_SearchFriend_Ret
		{
			public partial class SMDUserBinaryData
			{
				/// <summary>
				/// Every list in this part is created empty at construction, so code reading a
				/// decoded object can iterate without null checks, and protobuf-net adds decoded
				/// elements into this existing instance. An empty list writes no bytes for its tag,
				/// so a receiver cannot tell an empty list from an absent one. Tags must stay
				/// unique across all parts of this partial class. Members here are declared in
				/// ascending tag order, which makes a free tag easy to spot.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDStarSoulDataUnit> StarSoulData = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDStarSoulDataUnit>();

				[global::ProtoBuf.ProtoMemberAttribute(3)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDSmeltBody> SmeltBodyData = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDSmeltBody>();

				[global::ProtoBuf.ProtoMemberAttribute(4)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDSmeltBodyElement> SmeltBodyElemetData = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDSmeltBodyElement>();

				[global::ProtoBuf.ProtoMemberAttribute(5)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGodEquipStr> GodEquipsStrengthen = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGodEquipStr>();

				[global::ProtoBuf.ProtoMemberAttribute(6)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipInlayUnit> EquipInlayData = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipInlayUnit>();

				/// <summary>
				/// Elements are 64-bit, the same width as the long GuildId in GuildOfflineRecord.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(7)]
				public global::System.Collections.Generic.List<long> ApplyGuildId = new global::System.Collections.Generic.List<long>();

				[global::ProtoBuf.ProtoMemberAttribute(8)]
				public global::System.Collections.Generic.List<long> InviteGuildId = new global::System.Collections.Generic.List<long>();

				[global::ProtoBuf.ProtoMemberAttribute(9)]
				public global::System.Collections.Generic.List<int> LifeSkillIds = new global::System.Collections.Generic.List<int>();

				[global::ProtoBuf.ProtoMemberAttribute(18)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDPetSoulStoneUnit> PetSoulStone = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDPetSoulStoneUnit>();

				/// <summary>
				/// RandomGoods shares the element type SMDGoodInfo with XianGouGoods. Only the
				/// distinct tags 19 and 99 keep the two lists apart on the wire, so changing either
				/// tag merges or misroutes them.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(19)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGoodInfo> RandomGoods = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGoodInfo>();

				[global::ProtoBuf.ProtoMemberAttribute(20)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhenFa> ZhenFaData = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhenFa>();

				[global::ProtoBuf.ProtoMemberAttribute(21)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.NineStarUnit> NineStarData = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.NineStarUnit>();

				/// <summary>
				/// Lists of int like this one are not marked IsPacked, so protobuf-net writes each
				/// element with its own key rather than as one packed block.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(22)]
				public global::System.Collections.Generic.List<int> WuMingLevelList = new global::System.Collections.Generic.List<int>();

				[global::ProtoBuf.ProtoMemberAttribute(25)]
				public global::System.Collections.Generic.List<int> TowerData = new global::System.Collections.Generic.List<int>();

				[global::ProtoBuf.ProtoMemberAttribute(26)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData> Achievements = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData>();

				[global::ProtoBuf.ProtoMemberAttribute(27)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDMailData> MailData = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDMailData>();

				[global::ProtoBuf.ProtoMemberAttribute(28)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.StarSoulIllusionUnit> StarSoulIllusionData = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.StarSoulIllusionUnit>();

				[global::ProtoBuf.ProtoMemberAttribute(29)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData> Titles = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData>();

				[global::ProtoBuf.ProtoMemberAttribute(30)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeamShipUnit> TeamShipData = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeamShipUnit>();

				[global::ProtoBuf.ProtoMemberAttribute(41)]
				public global::System.Collections.Generic.List<int> Formation = new global::System.Collections.Generic.List<int>();

				[global::ProtoBuf.ProtoMemberAttribute(42)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDImpactData> ImpactData = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDImpactData>();

				[global::ProtoBuf.ProtoMemberAttribute(45)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDWingUnit> WingUnits = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDWingUnit>();

				/// <summary>
				/// EquipStrengthenLvl (tag 52) and EquipStrengthenExp (tag 59) are separate lists.
				/// Nothing in this class keeps their lengths equal or pairs their entries.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(52)]
				public global::System.Collections.Generic.List<int> EquipStrengthenLvl = new global::System.Collections.Generic.List<int>();

				[global::ProtoBuf.ProtoMemberAttribute(59)]
				public global::System.Collections.Generic.List<int> EquipStrengthenExp = new global::System.Collections.Generic.List<int>();

				[global::ProtoBuf.ProtoMemberAttribute(61)]
				public global::System.Collections.Generic.List<int> XiLianAttrAndValue = new global::System.Collections.Generic.List<int>();

				/// <summary>
				/// GodEngineryLvl and GodEngineryExp are likewise two independent int lists under
				/// tags 64 and 65. No code here ties an index in one to the same index in the
				/// other.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(64)]
				public global::System.Collections.Generic.List<int> GodEngineryLvl = new global::System.Collections.Generic.List<int>();

				[global::ProtoBuf.ProtoMemberAttribute(65)]
				public global::System.Collections.Generic.List<int> GodEngineryExp = new global::System.Collections.Generic.List<int>();

				[global::ProtoBuf.ProtoMemberAttribute(68)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDTreasureRecord> TreasureRecord = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDTreasureRecord>();

				[global::ProtoBuf.ProtoMemberAttribute(69)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDTreasureWarehouse> TreasureWarehouse = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDTreasureWarehouse>();

				[global::ProtoBuf.ProtoMemberAttribute(73)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDSuitData> EquipSuitDataList = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDSuitData>();

				[global::ProtoBuf.ProtoMemberAttribute(87)]
				public global::System.Collections.Generic.List<int> ActiveShenTongList = new global::System.Collections.Generic.List<int>();

				[global::ProtoBuf.ProtoMemberAttribute(94)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDChangeShenTongInfo> ChangeShenTongInfo = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDChangeShenTongInfo>();

				/// <summary>
				/// Reuses SMDGoodInfo, the element type of RandomGoods, under tag 99.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(99)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGoodInfo> XianGouGoods = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGoodInfo>();

				[global::ProtoBuf.ProtoMemberAttribute(103)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJingXiXianGouUnit> JingXiXianGouData = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJingXiXianGouUnit>();

				[global::ProtoBuf.ProtoMemberAttribute(110)]
				public global::System.Collections.Generic.List<int> FuLiDaTingData = new global::System.Collections.Generic.List<int>();

				[global::ProtoBuf.ProtoMemberAttribute(118)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieSoulStoneUnit> JieSoulStone = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieSoulStoneUnit>();

				[global::ProtoBuf.ProtoMemberAttribute(119)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShengLingUnit> ShengLingData = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShengLingUnit>();

				[global::ProtoBuf.ProtoMemberAttribute(129)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDLotteryGrnt> LotteryGrntData = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDLotteryGrnt>();

				[global::ProtoBuf.ProtoMemberAttribute(130)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDDropBoxRefix> DropBoxRefixData = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDDropBoxRefix>();

				/// <summary>
				/// Tags above 15 cost a two-byte key. For tag 133 with the varint wire type, the
				/// key is 133 shifted left by 3, which is 1064, and that encodes as two bytes.
				/// Since the list is unpacked, a StoneLevel of three entries spends six bytes on
				/// keys alone.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(133)]
				public global::System.Collections.Generic.List<int> StoneLevel = new global::System.Collections.Generic.List<int>();
			}

			/// <summary>
			/// MessageAttribute gives each class a ushort number. The values in this file run from
			/// 1189 to 1196, one per class. ProtoContractAttribute marks the class for
			/// protobuf-net.
			/// </summary>
			[global::MessageAttribute((ushort)1189)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class SMDActivityAvatarData
			{
				/// <summary>
				/// IsRequired = true makes protobuf-net write the value even when it equals the
				/// default. A Level of 0 is therefore sent explicitly instead of being omitted.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int Level;
				/// <summary>
				/// Always true, so the serializer is never told to skip Level. The same
				/// constant-true pattern repeats for every value-type member in this file.
				/// </summary>
				public bool LevelSpecified
				{
					get { return true; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public int CurExp;
				public bool CurExpSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// CurActiveAvatarID is the third and last field of this contract. The class has no
				/// list members, so each instance writes exactly three fields.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
				public int CurActiveAvatarID;
				public bool CurActiveAvatarIDSpecified
				{
					get { return true; }
				}
			}

			/// <summary>
			/// Holds scalar totals plus a list of SMDOfflineItem entries under tag 6. The scalars
			/// are all required and always reported as specified, so each one is written even when
			/// it is zero.
			/// </summary>
			[global::MessageAttribute((ushort)1190)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class SMDOfflineReward
			{
				/// <summary>
				/// A negative int here is encoded as a ten-byte two's-complement varint, so -1
				/// costs ten bytes while 0 costs one.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int offMin;
				public bool offMinSpecified
				{
					get { return true; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public int OldLvl;
				public bool OldLvlSpecified
				{
					get { return true; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
				public int NewLvl;
				public bool NewLvlSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// Exp is the only 64-bit scalar in this class. As a varint, values from 0 to 127
				/// take one byte and larger values take more.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
				public long Exp;
				public bool ExpSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// No member of this class uses tag 5. protobuf-net skips a tag-5 field it meets
				/// while reading this type, because the class has no extension storage.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(6)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDOfflineItem> RewardItem = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDOfflineItem>();

				[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true)]
				public int SellEquipCount;
				public bool SellEquipCountSpecified
				{
					get { return true; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = true)]
				public int DevcourCount;
				public bool DevcourCountSpecified
				{
					get { return true; }
				}
			}

			/// <summary>
			/// Each entry pairs one RewardId with one RewardNum. Nothing in this type merges
			/// duplicate RewardId entries within SMDOfflineReward.RewardItem.
			/// </summary>
			[global::MessageAttribute((ushort)1191)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class SMDOfflineItem
			{
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int RewardId;
				public bool RewardIdSpecified
				{
					get { return true; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public int RewardNum;
				public bool RewardNumSpecified
				{
					get { return true; }
				}
			}

			/// <summary>
			/// Members are declared in the tag order 2, 1, 4, 3, 5. protobuf-net writes fields in
			/// tag order, so reordering these declarations does not change the encoded bytes.
			/// </summary>
			[global::MessageAttribute((ushort)1192)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class SMDGuilds
			{
				[global::ProtoBuf.ProtoMemberAttribute(2)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildData> GuildList = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildData>();

				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int GuildSerial;
				public bool GuildSerialSpecified
				{
					get { return true; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(4)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GuildOfflineTemItems> OfflineTemItems = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GuildOfflineTemItems>();

				/// <summary>
				/// When GuildBattle is null, GuildBattleSpecified is false, so no tag-3 field is
				/// written even though the member is marked required. When GuildBattle is set, it
				/// is written as a nested, length-delimited message.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
				public global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildBattle GuildBattle;
				public bool GuildBattleSpecified
				{
					get { return GuildBattle != null; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
				public int GuildLuckyPacketSerial;
				public bool GuildLuckyPacketSerialSpecified
				{
					get { return true; }
				}
			}

			/// <summary>
			/// Each scalar is always reported as specified. The two reference members, GuildName
			/// and GuildAlert, are written only when they are non-null.
			/// </summary>
			[global::MessageAttribute((ushort)1193)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GuildOfflineRecord
			{
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public long GuildId;
				public bool GuildIdSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// GuildNameSpecified follows the null check below. A null name leaves tag 2 out of
				/// the output.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public string GuildName;
				public bool GuildNameSpecified
				{
					get { return GuildName != null; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
				public int GuildPosition;
				public bool GuildPositionSpecified
				{
					get { return true; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
				public int GuildSceneInstId;
				public bool GuildSceneInstIdSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// GuildAlert is a nested message. As with GuildBattle in SMDGuilds, a null value
				/// is skipped on write.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
				public global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildAlert GuildAlert;
				public bool GuildAlertSpecified
				{
					get { return GuildAlert != null; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true)]
				public int GuildLevel;
				public bool GuildLevelSpecified
				{
					get { return true; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true)]
				public int GuildFormationLevel;
				public bool GuildFormationLevelSpecified
				{
					get { return true; }
				}
			}

			/// <summary>
			/// These records are the elements of SMDGuilds.OfflineTemItems. This type does not stop
			/// two entries from carrying the same PlayerId.
			/// </summary>
			[global::MessageAttribute((ushort)1194)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class GuildOfflineTemItems
			{
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public long PlayerId;
				public bool PlayerIdSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// ItemId starts empty, so an entry with no items writes only its PlayerId.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2)]
				public global::System.Collections.Generic.List<int> ItemId = new global::System.Collections.Generic.List<int>();
			}

			/// <summary>
			/// Uses tags 1 through 26 with no gaps, so a new member must take 27 or higher. Tags 16
			/// to 26 need two-byte keys: for example, tag 16 with the varint wire type gives a key
			/// of 16 shifted left by 3, which is 128, and that encodes as two bytes.
			/// </summary>
			[global::MessageAttribute((ushort)1195)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class SMDGuildMember
			{
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public long CharGuid;
				public bool CharGuidSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// CharName is the only reference member of this class. A null name leaves tag 2
				/// out, while every other member is always written.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public string CharName;
				public bool CharNameSpecified
				{
					get { return CharName != null; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
				public int CharLevel;
				public bool CharLevelSpecified
				{
					get { return true; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
				public int MenPai;
				public bool MenPaiSpecified
				{
					get { return true; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
				public int GuildPosition;
				public bool GuildPositionSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// JoinTime and LastLoginTime are long, and nothing in this class fixes their unit
				/// or epoch. Readers must use the unit the sender uses.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true)]
				public long JoinTime;
				public bool JoinTimeSpecified
				{
					get { return true; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true)]
				public long LastLoginTime;
				public bool LastLoginTimeSpecified
				{
					get { return true; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = true)]
				public int RealmBigLevel;
				public bool RealmBigLevelSpecified
				{
					get { return true; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = true)]
				public int RealmSmallLevel;
				public bool RealmSmallLevelSpecified
				{
					get { return true; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = true)]
				public int CurContribute;
				public bool CurContributeSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// The contribution counters under tags 10 to 13 are independent ints. Nothing here
				/// keeps TotalContribute consistent with the weekly values.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = true)]
				public int LastWeekContribute;
				public bool LastWeekContributeSpecified
				{
					get { return true; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = true)]
				public int ThisWeekContribute;
				public bool ThisWeekContributeSpecified
				{
					get { return true; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = true)]
				public int TotalContribute;
				public bool TotalContributeSpecified
				{
					get { return true; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = true)]
				public int GroupId;
				public bool GroupIdSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// A bool is encoded as a varint of 0 or 1, one byte after its key. Because the
				/// member is required, false is sent explicitly too.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(15, IsRequired = true)]
				public bool IsOnline;
				public bool IsOnlineSpecified
				{
					get { return true; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(16, IsRequired = true)]
				public int AllDonationNum;
				public bool AllDonationNumSpecified
				{
					get { return true; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(17, IsRequired = true)]
				public int NowDonationNum;
				public bool NowDonationNumSpecified
				{
					get { return true; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(18, IsRequired = true)]
				public int NowRequestNum;
				public bool NowRequestNumSpecified
				{
					get { return true; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(19, IsRequired = true)]
				public int CharDividend;
				public bool CharDividendSpecified
				{
					get { return true; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(20, IsRequired = true)]
				public int RequestTemporartIncantationState;
				public bool RequestTemporartIncantationStateSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// DonationIntegral is long, unlike the int donation counters under tags 16 to 18.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(21, IsRequired = true)]
				public long DonationIntegral;
				public bool DonationIntegralSpecified
				{
					get { return true; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(22, IsRequired = true)]
				public int ChangeJobLevel;
				public bool ChangeJobLevelSpecified
				{
					get { return true; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(23, IsRequired = true)]
				public long LastGetContributionTime;
				public bool LastGetContributionTimeSpecified
				{
					get { return true; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(24, IsRequired = true)]
				public long CombatValue;
				public bool CombatValueSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// VipLevel and HeadPeiShiId are the only members in this file flagged IsRequired =
				/// false. Their Specified getters still return true, just as the required members'
				/// getters do.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(25, IsRequired = false)]
				public int VipLevel;
				public bool VipLevelSpecified
				{
					get { return true; }
				}

				[global::ProtoBuf.ProtoMemberAttribute(26, IsRequired = false)]
				public int HeadPeiShiId;
				public bool HeadPeiShiIdSpecified
				{
					get { return true; }
				}
			}

			/// <summary>
			/// The group's id, members, proposers, manager and count travel together in one
			/// message. Nothing in this class keeps MemberCount equal to GroupMembers.Count,
			/// because the two are set independently.
			/// </summary>
			[global::MessageAttribute((ushort)1196)]
			[global::ProtoBuf.ProtoContractAttribute()]
			public class SMDGuildGroup
			{
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
				public int GroupGuid;
				public bool GroupGuidSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// Tag 5 is declared before tags 2 to 4, and, as in SMDGuilds, declaration order
				/// does not change the encoding. Each element is a full SMDGuildMember, so every
				/// group member carries all 26 fields.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(5)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember> GroupMembers = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember>();

				/// <summary>
				/// GroupProposers is a separate list under tag 6 and shares no entries with
				/// GroupMembers.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(6)]
				public global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildProposer> GroupProposers = new global::System.Collections.Generic.List<global::Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildProposer>();

				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
				public long ManagerId;
				public bool ManagerIdSpecified
				{
					get { return true; }
				}

				/// <summary>
				/// ManagerName is written only when it is non-null. ManagerId under tag 2 is always
				/// written.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
				public string ManagerName;
				public bool ManagerNameSpecified
				{
					get { return ManagerName != null; }
				}

				/// <summary>
				/// MemberCount is the last field of this class, and its value is carried as sent.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
				public int MemberCount;
				public bool MemberCountSpecified
				{
					get { return true; }
				}
			}
		}
	}
}
