/*
 * Declares protobuf-net message contracts nested two levels deep, inside the partial classes
 * GC_DispatchEventList and GC_SearchFriend_Ret. Each class pairs a ProtoContract with a Message
 * number and holds only public fields tagged by ProtoMember. The only members with code are the
 * XxxSpecified properties, which protobuf-net's Specified convention can consult when it decides
 * whether to write a member. Wire compatibility rests on the ProtoMember tags and field types, not
 * on declaration order or field names. For that reason several classes declare their repeated
 * fields after the scalars even though the lists carry lower tags.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;


namespace Shark
{
	//GC_DispatchEventList
		public partial class GC_DispatchEventList
	{
		public partial class GC_SearchFriend_Ret
		{

			/// <summary>
			/// Message numbers in this file run consecutively from 638 to 677, one per class. The
			/// ProtoMember tags are the wire field numbers, so renumbering either one would stop
			/// this class matching a peer built from the same contract.
			/// </summary>
			[Message(638)]
			[ProtoContract]
			public class GC_OpenGuildWarehouse_Ret
			{
					/// <summary>
					/// IsRequired = true makes protobuf-net write RetType even when it holds 0, so
					/// a serialized instance carries tag 1.
					/// </summary>
					[ProtoMember(1, IsRequired = true)]
					public  int RetType;
				
					[ProtoMember(2, IsRequired = false)]
					public  SMDGuildWarehouse GuildWarehouse;
				
					/// <summary>
					/// With IsRequired = false, a DonationIntegral of 0 counts as the default and
					/// is left out of the output. The reader then sees 0 anyway, so 0 and absent
					/// cannot be told apart on the wire.
					/// </summary>
					[ProtoMember(3, IsRequired = false)]
					public  long DonationIntegral;
				

				public bool RetTypeSpecified { get { return RetType != null; } }

				/// <summary>
				/// GuildWarehouse is a reference field, so this returns false when it is null, and
				/// protobuf-net then skips tag 2. A null warehouse and one never assigned look the
				/// same to the reader.
				/// </summary>
				public bool GuildWarehouseSpecified { get { return GuildWarehouse != null; } }

				public bool DonationIntegralSpecified { get { return DonationIntegral != null; } }

			}

			[Message(639)]
			[ProtoContract]
			public class CG_DonationToGuildWarehouse_Ask
			{
					/// <summary>
					/// The only field. Because it is required, a zero ItemGuid is still written as
					/// a tagged long.
					/// </summary>
					[ProtoMember(1, IsRequired = true)]
					public  long ItemGuid;
				

				public bool ItemGuidSpecified { get { return ItemGuid != null; } }

			}

			/// <summary>
			/// Tags and types match GC_OpenGuildWarehouse_Ret and
			/// GC_ExchangeItemFromGuildWarehouse_Ret one for one, so the payload alone does not say
			/// which of the three classes produced it.
			/// </summary>
			[Message(640)]
			[ProtoContract]
			public class GC_DonationToGuildWarehouse_Ret
			{
					[ProtoMember(1, IsRequired = true)]
					public  int RetType;
				
					[ProtoMember(2, IsRequired = false)]
					public  SMDGuildWarehouse GuildWarehouse;
				
					[ProtoMember(3, IsRequired = false)]
					public  long DonationIntegral;
				

				public bool RetTypeSpecified { get { return RetType != null; } }

				public bool GuildWarehouseSpecified { get { return GuildWarehouse != null; } }

				public bool DonationIntegralSpecified { get { return DonationIntegral != null; } }

			}

			[Message(641)]
			[ProtoContract]
			public class CG_CleanUpGuildWarehouse_Ask
			{
					/// <summary>
					/// Starts as an empty list, so it is not null after construction. protobuf-net
					/// adds decoded entries to this existing list, and an empty list writes
					/// nothing, so an empty list and an unsent one decode alike.
					/// </summary>
					[ProtoMember(1)]
					public System.Collections.Generic.List<long> ItemList = new System.Collections.Generic.List<long>();
					
			}

			/// <summary>
			/// Shares tags 1 and 2 with the other warehouse Ret classes but has no tag 3. A
			/// DonationIntegral value arriving under tag 3 would be skipped as an unknown field.
			/// </summary>
			[Message(642)]
			[ProtoContract]
			public class GC_CleanUpGuildWarehouse_Ret
			{
					[ProtoMember(1, IsRequired = true)]
					public  int RetType;
				
					[ProtoMember(2, IsRequired = false)]
					public  SMDGuildWarehouse GuildWarehouse;
				

				public bool RetTypeSpecified { get { return RetType != null; } }

				public bool GuildWarehouseSpecified { get { return GuildWarehouse != null; } }

			}

			[Message(643)]
			[ProtoContract]
			public class CG_ExchangeItemFromGuildWarehouse_Ask
			{
					[ProtoMember(1, IsRequired = true)]
					public  long EquipItemId;
				
					/// <summary>
					/// Optional, so an ItemNum of 0 is not written. The reader sees 0 whether the
					/// sender set 0 or left it unset.
					/// </summary>
					[ProtoMember(2, IsRequired = false)]
					public  int ItemNum;
				

				public bool EquipItemIdSpecified { get { return EquipItemId != null; } }

				public bool ItemNumSpecified { get { return ItemNum != null; } }

			}

			[Message(644)]
			[ProtoContract]
			public class GC_ExchangeItemFromGuildWarehouse_Ret
			{
					[ProtoMember(1, IsRequired = true)]
					public  int RetType;
				
					[ProtoMember(2, IsRequired = false)]
					public  SMDGuildWarehouse GuildWarehouse;
				
					[ProtoMember(3, IsRequired = false)]
					public  long DonationIntegral;
				

				public bool RetTypeSpecified { get { return RetType != null; } }

				public bool GuildWarehouseSpecified { get { return GuildWarehouse != null; } }

				public bool DonationIntegralSpecified { get { return DonationIntegral != null; } }

			}

			/// <summary>
			/// Has no members and serializes to zero bytes. All it conveys is which class was sent.
			/// </summary>
			[Message(645)]
			[ProtoContract]
			public class GC_YingYanTimeOut
			{
			}

			/// <summary>
			/// Also empty; any fields a peer sends under this contract are skipped as unknown.
			/// </summary>
			[Message(646)]
			[ProtoContract]
			public class GC_SynWishData
			{
			}

			[Message(647)]
			[ProtoContract]
			public class CG_Wish_Ask
			{
					[ProtoMember(1, IsRequired = true)]
					public  int RetType;
				

				public bool RetTypeSpecified { get { return RetType != null; } }

			}

			[Message(648)]
			[ProtoContract]
			public class GC_wish_ret
			{
					/// <summary>
					/// IsSuccess and NextWishTick are required, so false and 0 are still written.
					/// NextxhWishTick below is optional and drops out when it is 0.
					/// </summary>
					[ProtoMember(1, IsRequired = true)]
					public  bool IsSuccess;
				
					[ProtoMember(2, IsRequired = true)]
					public  long NextWishTick;
				
					[ProtoMember(3, IsRequired = false)]
					public  long NextxhWishTick;
				

				public bool IsSuccessSpecified { get { return IsSuccess != null; } }

				public bool NextWishTickSpecified { get { return NextWishTick != null; } }

				public bool NextxhWishTickSpecified { get { return NextxhWishTick != null; } }

			}

			[Message(649)]
			[ProtoContract]
			public class GC_AddNewPassiveSkill
			{
					[ProtoMember(1, IsRequired = true)]
					public  int SkillId;
				

				public bool SkillIdSpecified { get { return SkillId != null; } }

			}

			[Message(650)]
			[ProtoContract]
			public class GC_OfflineReward
			{
					/// <summary>
					/// All eight members are marked required, so the seven numeric ones are written
					/// even when they are 0, for example OCMinute = 0 still costs a tag and a byte.
					/// </summary>
					[ProtoMember(1, IsRequired = true)]
					public  long Exp;
				
					[ProtoMember(2, IsRequired = true)]
					public  int OldLvl;
				
					[ProtoMember(3, IsRequired = true)]
					public  int OCMinute;
				
					[ProtoMember(4, IsRequired = true)]
					public  int PurpleEquipCount;
				
					[ProtoMember(5, IsRequired = true)]
					public  int OrangeEquipCount;
				
					[ProtoMember(6, IsRequired = true)]
					public  int DevourCount;
				
					[ProtoMember(7, IsRequired = true)]
					public  int NowLvl;
				
					/// <summary>
					/// RewardInfo is the only reference among the required members here.
					/// RewardInfoSpecified below is false when it is null.
					/// </summary>
					[ProtoMember(8, IsRequired = true)]
					public  SMDOfflineReward RewardInfo;
				

				public bool ExpSpecified { get { return Exp != null; } }

				public bool OldLvlSpecified { get { return OldLvl != null; } }

				public bool OCMinuteSpecified { get { return OCMinute != null; } }

				public bool PurpleEquipCountSpecified { get { return PurpleEquipCount != null; } }

				public bool OrangeEquipCountSpecified { get { return OrangeEquipCount != null; } }

				public bool DevourCountSpecified { get { return DevourCount != null; } }

				public bool NowLvlSpecified { get { return NowLvl != null; } }

				public bool RewardInfoSpecified { get { return RewardInfo != null; } }

			}

			[Message(651)]
			[ProtoContract]
			public class GC_WorldBossDie
			{
					/// <summary>
					/// A required nested message. BossDataSpecified below reports false when it is
					/// null.
					/// </summary>
					[ProtoMember(1, IsRequired = true)]
					public  SMDBossData BossData;
				

				public bool BossDataSpecified { get { return BossData != null; } }

			}

			[Message(652)]
			[ProtoContract]
			public class GC_WorldBossRefresh
			{
					[ProtoMember(1, IsRequired = true)]
					public  int SceneId;
				

				public bool SceneIdSpecified { get { return SceneId != null; } }

			}

			[Message(653)]
			[ProtoContract]
			public class GC_WanMoDaoBossRefresh
			{
					/// <summary>
					/// Optional, so a RefreshTime of 0 (and likewise a LifeTime of 0) is omitted.
					/// Compare GC_InitWorldBossData, where the same names are required.
					/// </summary>
					[ProtoMember(2, IsRequired = false)]
					public  long RefreshTime;
				
					[ProtoMember(3, IsRequired = false)]
					public  long LifeTime;
				

				public bool RefreshTimeSpecified { get { return RefreshTime != null; } }

				public bool LifeTimeSpecified { get { return LifeTime != null; } }

				/// <summary>
				/// Tag 1, declared after the tag-2 and tag-3 scalars. Only the tag decides its
				/// position in the stream.
				/// </summary>
				[ProtoMember(1)]
					public System.Collections.Generic.List<SMDBossData> BossDataList = new System.Collections.Generic.List<SMDBossData>();
					
				/// <summary>
				/// Tag 4 here holds ShenShiBossTime as longs, while GC_InitWorldBossData uses tag 4
				/// for ShenShiTuTengTime. The two classes do not share a tag layout for these
				/// names.
				/// </summary>
				[ProtoMember(4)]
					public System.Collections.Generic.List<long> ShenShiBossTime = new System.Collections.Generic.List<long>();
					
				[ProtoMember(5)]
					public System.Collections.Generic.List<long> ShenShiTuTengTime = new System.Collections.Generic.List<long>();
					
			}

			[Message(654)]
			[ProtoContract]
			public class CG_RequestGoToWorldBoss
			{
					[ProtoMember(1, IsRequired = true)]
					public  int BossId;
				

				public bool BossIdSpecified { get { return BossId != null; } }

			}

			/// <summary>
			/// All four fields are required. protobuf-net encodes each float as a fixed four-byte
			/// value, and the message carries only X and Z coordinates.
			/// </summary>
			[Message(655)]
			[ProtoContract]
			public class GC_GoToWolrdBoss
			{
					[ProtoMember(1, IsRequired = true)]
					public  int BossId;
				
					[ProtoMember(2, IsRequired = true)]
					public  int SceneInstId;
				
					[ProtoMember(3, IsRequired = true)]
					public  float PosX;
				
					[ProtoMember(4, IsRequired = true)]
					public  float PosZ;
				

				public bool BossIdSpecified { get { return BossId != null; } }

				public bool SceneInstIdSpecified { get { return SceneInstId != null; } }

				public bool PosXSpecified { get { return PosX != null; } }

				public bool PosZSpecified { get { return PosZ != null; } }

			}

			[Message(656)]
			[ProtoContract]
			public class CG_GoToWanMoDao
			{
					/// <summary>
					/// Both fields are required, so Type = 0 and BossId = 0 are still sent
					/// explicitly.
					/// </summary>
					[ProtoMember(1, IsRequired = true)]
					public  int Type;
				
					[ProtoMember(2, IsRequired = true)]
					public  int BossId;
				

				public bool TypeSpecified { get { return Type != null; } }

				public bool BossIdSpecified { get { return BossId != null; } }

			}

			/// <summary>
			/// Same two tags and types as GC_AttentionWorldBoss_Ret, so either payload decodes into
			/// the other class.
			/// </summary>
			[Message(657)]
			[ProtoContract]
			public class CG_AttentionWorldBoss_Ask
			{
					[ProtoMember(1, IsRequired = true)]
					public  int BossId;
				
					/// <summary>
					/// A required bool, so false is written rather than omitted.
					/// </summary>
					[ProtoMember(2, IsRequired = true)]
					public  bool Add;
				

				public bool BossIdSpecified { get { return BossId != null; } }

				public bool AddSpecified { get { return Add != null; } }

			}

			[Message(658)]
			[ProtoContract]
			public class GC_AttentionWorldBoss_Ret
			{
					[ProtoMember(1, IsRequired = true)]
					public  int BossId;
				
					[ProtoMember(2, IsRequired = true)]
					public  bool Add;
				

				public bool BossIdSpecified { get { return BossId != null; } }

				public bool AddSpecified { get { return Add != null; } }

			}

			[Message(659)]
			[ProtoContract]
			public class GC_InitWorldBossData
			{
					/// <summary>
					/// Required here, so a RefreshTime of 0 is written, unlike the optional field
					/// of the same name in GC_WanMoDaoBossRefresh.
					/// </summary>
					[ProtoMember(2, IsRequired = true)]
					public  long RefreshTime;
				
					[ProtoMember(3, IsRequired = true)]
					public  long LifeTime;
				

				public bool RefreshTimeSpecified { get { return RefreshTime != null; } }

				public bool LifeTimeSpecified { get { return LifeTime != null; } }

				[ProtoMember(1)]
					public System.Collections.Generic.List<SMDBossData> List = new System.Collections.Generic.List<SMDBossData>();
					
				[ProtoMember(4)]
					public System.Collections.Generic.List<long> ShenShiTuTengTime = new System.Collections.Generic.List<long>();
					
				/// <summary>
				/// Tag 5 holds ints here, while the list named ShenShiBossTime in
				/// GC_WanMoDaoBossRefresh is tag 4 of longs. Values placed here must fit in 32
				/// bits.
				/// </summary>
				[ProtoMember(5)]
					public System.Collections.Generic.List<int> ShenShiBossTime = new System.Collections.Generic.List<int>();
					
			}

			/// <summary>
			/// Tag 2 is a repeated WorldBossDamageUnit, which is itself one of this file's
			/// contracts, so each entry is embedded as a nested message.
			/// </summary>
			[Message(660)]
			[ProtoContract]
			public class GC_WorldBossDamageList
			{
					[ProtoMember(1, IsRequired = true)]
					public  int WorldBossId;
				

				public bool WorldBossIdSpecified { get { return WorldBossId != null; } }

				[ProtoMember(2)]
					public System.Collections.Generic.List<WorldBossDamageUnit> List = new System.Collections.Generic.List<WorldBossDamageUnit>();
					
			}

			[Message(661)]
			[ProtoContract]
			public class WorldBossDamageUnit
			{
					[ProtoMember(1, IsRequired = true)]
					public  int ObjId;
				
					[ProtoMember(2, IsRequired = true)]
					public  long Damage;
				
					/// <summary>
					/// Optional string with no initializer. When it is null, UserNameSpecified is
					/// false and the field is dropped, and a reader that receives no tag 3 leaves
					/// it null.
					/// </summary>
					[ProtoMember(3, IsRequired = false)]
					public  string UserName;
				

				public bool ObjIdSpecified { get { return ObjId != null; } }

				public bool DamageSpecified { get { return Damage != null; } }

				public bool UserNameSpecified { get { return UserName != null; } }

			}

			[Message(662)]
			[ProtoContract]
			public class GC_OpenEquipXiLian_Ret
			{
					[ProtoMember(1, IsRequired = true)]
					public  int RetType;
				
					[ProtoMember(2, IsRequired = true)]
					public  int OpenPoint;
				

				public bool RetTypeSpecified { get { return RetType != null; } }

				public bool OpenPointSpecified { get { return OpenPoint != null; } }

			}

			[Message(663)]
			[ProtoContract]
			public class CG_OpenEquipXiLian_Ask
			{
					[ProtoMember(1, IsRequired = true)]
					public  int OpenPoint;
				

				public bool OpenPointSpecified { get { return OpenPoint != null; } }

			}

			/// <summary>
			/// Component is optional and omitted when 0. Neither list sets IsPacked, so
			/// protobuf-net writes each int under its own tag.
			/// </summary>
			[Message(664)]
			[ProtoContract]
			public class GC_XiLianAttr_Ret
			{
					[ProtoMember(1, IsRequired = true)]
					public  int RetType;
				
					[ProtoMember(2, IsRequired = false)]
					public  int Component;
				

				public bool RetTypeSpecified { get { return RetType != null; } }

				public bool ComponentSpecified { get { return Component != null; } }

				[ProtoMember(3)]
					public System.Collections.Generic.List<int> AttrAndValueList = new System.Collections.Generic.List<int>();
					
				[ProtoMember(4)]
					public System.Collections.Generic.List<int> IndexList = new System.Collections.Generic.List<int>();
					
			}

			/// <summary>
			/// Tags 1 and 3 are the scalars; tag 2 is the nIndex list declared after them.
			/// </summary>
			[Message(665)]
			[ProtoContract]
			public class CG_XiLianAttr_Ask
			{
					[ProtoMember(1, IsRequired = true)]
					public  int Component;
				
					[ProtoMember(3, IsRequired = true)]
					public  int XiLianType;
				

				public bool ComponentSpecified { get { return Component != null; } }

				public bool XiLianTypeSpecified { get { return XiLianType != null; } }

				[ProtoMember(2)]
					public System.Collections.Generic.List<int> nIndex = new System.Collections.Generic.List<int>();
					
			}

			[Message(666)]
			[ProtoContract]
			public class GC_OpenXiLianAttr_Ret
			{
					[ProtoMember(1, IsRequired = true)]
					public  int RetType;
				
					[ProtoMember(2, IsRequired = true)]
					public  int Component;
				
					/// <summary>
					/// Required, so an Index of 0 is still distinguishable on the wire from a
					/// missing field.
					/// </summary>
					[ProtoMember(3, IsRequired = true)]
					public  int Index;
				

				public bool RetTypeSpecified { get { return RetType != null; } }

				public bool ComponentSpecified { get { return Component != null; } }

				public bool IndexSpecified { get { return Index != null; } }

			}

			[Message(667)]
			[ProtoContract]
			public class CG_OpenXiLianAttr_Ask
			{
					[ProtoMember(1, IsRequired = true)]
					public  int Component;
				

				public bool ComponentSpecified { get { return Component != null; } }

			}

			/// <summary>
			/// All three fields are required, so IsLock = false is sent explicitly rather than left
			/// to default.
			/// </summary>
			[Message(668)]
			[ProtoContract]
			public class CG_LockXiLianAttr_Ask
			{
					[ProtoMember(1, IsRequired = true)]
					public  int Component;
				
					[ProtoMember(2, IsRequired = true)]
					public  int Index;
				
					[ProtoMember(3, IsRequired = true)]
					public  bool IsLock;
				

				public bool ComponentSpecified { get { return Component != null; } }

				public bool IndexSpecified { get { return Index != null; } }

				public bool IsLockSpecified { get { return IsLock != null; } }

			}

			[Message(669)]
			[ProtoContract]
			public class CG_EquipTunShi_Ask
			{
					/// <summary>
					/// ItemGuid here is a repeated field of longs, not a single value, and starts
					/// empty.
					/// </summary>
					[ProtoMember(1)]
					public System.Collections.Generic.List<long> ItemGuid = new System.Collections.Generic.List<long>();
					
			}

			[Message(670)]
			[ProtoContract]
			public class GC_EquipTunShi_Ret
			{
					[ProtoMember(1, IsRequired = true)]
					public  int StarSoulLevel;
				
					[ProtoMember(2, IsRequired = true)]
					public  long StarSoulCurExp;
				

				public bool StarSoulLevelSpecified { get { return StarSoulLevel != null; } }

				public bool StarSoulCurExpSpecified { get { return StarSoulCurExp != null; } }

			}

			/// <summary>
			/// Every field is required, so a result with zero counts and experience still carries
			/// all five tags.
			/// </summary>
			[Message(671)]
			[ProtoContract]
			public class GC_EquipTunSHiByGuaJi_Ret
			{
					[ProtoMember(1, IsRequired = true)]
					public  int OldLvl;
				
					[ProtoMember(2, IsRequired = true)]
					public  int CurLvl;
				
					[ProtoMember(3, IsRequired = true)]
					public  int EquipCount;
				
					[ProtoMember(4, IsRequired = true)]
					public  long TunShiExp;
				
					[ProtoMember(5, IsRequired = true)]
					public  long CurExp;
				

				public bool OldLvlSpecified { get { return OldLvl != null; } }

				public bool CurLvlSpecified { get { return CurLvl != null; } }

				public bool EquipCountSpecified { get { return EquipCount != null; } }

				public bool TunShiExpSpecified { get { return TunShiExp != null; } }

				public bool CurExpSpecified { get { return CurExp != null; } }

			}

			/// <summary>
			/// Tag 3 is the CopySceneParam list, declared last. The four optional scalars are
			/// omitted when false or 0, so a reader cannot tell false from absent for IsLeaveCs,
			/// IsOnlySynTime or IsOpenCountDown.
			/// </summary>
			[Message(672)]
			[ProtoContract]
			public class GC_SynCsData_Ask
			{
					[ProtoMember(1, IsRequired = true)]
					public  long CsEndTime;
				
					[ProtoMember(2, IsRequired = false)]
					public  bool IsLeaveCs;
				
					[ProtoMember(4, IsRequired = false)]
					public  bool IsOnlySynTime;
				
					[ProtoMember(5, IsRequired = false)]
					public  int CopySceneStage;
				
					[ProtoMember(6, IsRequired = false)]
					public  bool IsOpenCountDown;
				

				public bool CsEndTimeSpecified { get { return CsEndTime != null; } }

				public bool IsLeaveCsSpecified { get { return IsLeaveCs != null; } }

				public bool IsOnlySynTimeSpecified { get { return IsOnlySynTime != null; } }

				public bool CopySceneStageSpecified { get { return CopySceneStage != null; } }

				public bool IsOpenCountDownSpecified { get { return IsOpenCountDown != null; } }

				[ProtoMember(3)]
					public System.Collections.Generic.List<int> CopySceneParam = new System.Collections.Generic.List<int>();
					
			}

			[Message(673)]
			[ProtoContract]
			public class GC_LevelUpGodEnginery_Ret
			{
					/// <summary>
					/// Uses Ret rather than RetType for tag 1, and Exp here is an int, unlike the
					/// long Exp fields elsewhere in this file.
					/// </summary>
					[ProtoMember(1, IsRequired = true)]
					public  int Ret;
				
					[ProtoMember(2, IsRequired = true)]
					public  int Index;
				
					[ProtoMember(3, IsRequired = true)]
					public  int Exp;
				
					[ProtoMember(4, IsRequired = true)]
					public  int Lvl;
				

				public bool RetSpecified { get { return Ret != null; } }

				public bool IndexSpecified { get { return Index != null; } }

				public bool ExpSpecified { get { return Exp != null; } }

				public bool LvlSpecified { get { return Lvl != null; } }

			}

			[Message(674)]
			[ProtoContract]
			public class CG_LevelUpGodEnginery_Ask
			{
					/// <summary>
					/// Both required; a Quality of 0 is still written.
					/// </summary>
					[ProtoMember(1, IsRequired = true)]
					public  int Index;
				
					[ProtoMember(2, IsRequired = true)]
					public  int Quality;
				

				public bool IndexSpecified { get { return Index != null; } }

				public bool QualitySpecified { get { return Quality != null; } }

			}

			[Message(675)]
			[ProtoContract]
			public class CG_RequestArtifactCopyScene
			{
					[ProtoMember(1, IsRequired = true)]
					public  int ArtifactId;
				

				public bool ArtifactIdSpecified { get { return ArtifactId != null; } }

			}

			[Message(676)]
			[ProtoContract]
			public class GC_StartArtifactCopyScene
			{
					/// <summary>
					/// The only field uses tag 2, and no member here has tag 1, so a tag-1 value
					/// from a peer is skipped.
					/// </summary>
					[ProtoMember(2, IsRequired = true)]
					public  int ArtifactId;
				

				public bool ArtifactIdSpecified { get { return ArtifactId != null; } }

			}

			[Message(677)]
			[ProtoContract]
			public class GC_ArtifactCopySceneEnd
			{
					/// <summary>
					/// Every scalar here is optional. With Win false, ArtifactId, Duration and Exp
					/// all 0 and both lists empty, the message encodes to zero bytes.
					/// </summary>
					[ProtoMember(1, IsRequired = false)]
					public  bool Win;
				
					[ProtoMember(2, IsRequired = false)]
					public  int ArtifactId;
				
					[ProtoMember(3, IsRequired = false)]
					public  int Duration;
				
					[ProtoMember(4, IsRequired = false)]
					public  long Exp;
				

				public bool WinSpecified { get { return Win != null; } }

				public bool ArtifactIdSpecified { get { return ArtifactId != null; } }

				public bool DurationSpecified { get { return Duration != null; } }

				public bool ExpSpecified { get { return Exp != null; } }

				/// <summary>
				/// ItemId and ItemCount are independent repeated fields. The contract itself does
				/// not tie their lengths or order together.
				/// </summary>
				[ProtoMember(5)]
					public System.Collections.Generic.List<int> ItemId = new System.Collections.Generic.List<int>();
					
				[ProtoMember(6)]
					public System.Collections.Generic.List<int> ItemCount = new System.Collections.Generic.List<int>();
					
			}

		}

	}
}
