/*
 * Declares protobuf-net message contracts. Each one is a plain class nested in
 * GC_SearchFriend_Ret, marked with ProtoContract and given a Message number. The numbers run
 * consecutively from 432 to 481. The classes have no methods, only public fields and read-only
 * properties, so the serializer decides how they are encoded. ProtoMember numbers fix the wire
 * tags, and IsRequired = true makes protobuf-net write a member even when it holds its default
 * value. Each XxxSpecified property is a flag named after its member, which protobuf-net consults
 * before writing that member. Several messages embed or list element types from the same nested
 * scope, including SkillAddtion, which is declared here and used as a list element.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using Shark;
#pragma warning disable 1591
namespace Shark
{
     public partial class GC_DispatchEventList
     {
       public partial class GC_SearchFriend_Ret
       {
         //阵法更换
         [Message(432)]
         [ProtoContract]
         public class CG_ChangeZhenFa_Ask
         {
             /// <summary>
             /// Tag 1 is written even when ZhenFaId is 0, because IsRequired = true turns off
             /// protobuf-net's skipping of default values.
             /// </summary>
             [ProtoMember(1, IsRequired = true)]
             public int ZhenFaId;
             /// <summary>
             /// An int can never equal null, so this comparison yields true for every instance. The
             /// same holds for each Specified property in this scope that guards an int, long, bool
             /// or float field.
             /// </summary>
             public bool ZhenFaIdSpecified { get { return this.ZhenFaId != null; } }
         }

         /// <summary>
         /// Uses the same tag 1 layout as CG_ChangeZhenFa_Ask and adds an optional SelfRequest flag
         /// under tag 2.
         /// </summary>
         [Message(433)]
         [ProtoContract]
         public class GC_ChangeZhenFa_Ret
         {
             [ProtoMember(1, IsRequired = true)]
             public int ZhenFaId;
             /// <summary>
             /// Optional, unlike ZhenFaId, so IsRequired does not force it onto the wire.
             /// </summary>
             [ProtoMember(2, IsRequired = false)]
             public bool SelfRequest;
             public bool ZhenFaIdSpecified { get { return this.ZhenFaId != null; } }
             public bool SelfRequestSpecified { get { return this.SelfRequest != null; } }
         }

         /// <summary>
         /// Carries two int identifiers under tags 1 and 2. Both are required, so an identifier of
         /// 0 is still encoded.
         /// </summary>
         [Message(434)]
         [ProtoContract]
         public class GC_EnemyChanged
         {
             [ProtoMember(1, IsRequired = true)]
             public int SenderId;
             [ProtoMember(2, IsRequired = true)]
             public int TargetId;
             public bool SenderIdSpecified { get { return this.SenderId != null; } }
             public bool TargetIdSpecified { get { return this.TargetId != null; } }
         }

         [Message(435)]
         [ProtoContract]
         public class GC_CopySceneStart
         {
             /// <summary>
             /// StartTime is a required long, while the other two members are optional ints.
             /// </summary>
             [ProtoMember(1, IsRequired = true)]
             public long StartTime;
             [ProtoMember(2, IsRequired = false)]
             public int SceneClassId;
             [ProtoMember(3, IsRequired = false)]
             public int TowerId;
             public bool StartTimeSpecified { get { return this.StartTime != null; } }
             public bool SceneClassIdSpecified { get { return this.SceneClassId != null; } }
             public bool TowerIdSpecified { get { return this.TowerId != null; } }
         }

         /// <summary>
         /// Only LeftSeconds, tag 2, is required. CopySceneId and CardId on either side of it are
         /// optional.
         /// </summary>
         [Message(436)]
         [ProtoContract]
         public class GC_CopySceneSuccess
         {
             [ProtoMember(1, IsRequired = false)]
             public int CopySceneId;
             [ProtoMember(2, IsRequired = true)]
             public int LeftSeconds;
             [ProtoMember(3, IsRequired = false)]
             public int CardId;
             public bool CopySceneIdSpecified { get { return this.CopySceneId != null; } }
             public bool LeftSecondsSpecified { get { return this.LeftSeconds != null; } }
             public bool CardIdSpecified { get { return this.CardId != null; } }
         }

         /// <summary>
         /// Tag numbers here do not follow declaration order: 3 and 4 come before 2, and 15 sits
         /// between 7 and 8. protobuf-net matches fields by tag, not by position, so reordering the
         /// declarations changes nothing, but renumbering breaks the wire format. Tags 1 to 15 are
         /// all taken, so a new field needs 16 or higher, which takes a two-byte key.
         /// </summary>
         [Message(437)]
         [ProtoContract]
         public class GC_CopySceneEnd
         {
             [ProtoMember(1, IsRequired = true)]
             public bool IsSuccess;
             /// <summary>
             /// The reward lists are repeated fields created empty, so a freshly constructed
             /// instance never has a null list. An empty list writes no bytes for its tag, and
             /// deserializing appends to whatever the list already holds.
             /// </summary>
             [ProtoMember(3, IsRequired = false)]
             public List<int> RewardItemId = new List<int>();
             [ProtoMember(4, IsRequired = false)]
             public List<int> RewardItemCount = new List<int>();
             [ProtoMember(2, IsRequired = false)]
             public int CurTimeCost;
             [ProtoMember(5, IsRequired = false)]
             public int CombatEvaluate;
             [ProtoMember(6, IsRequired = false)]
             public int LestTimeCost;
             [ProtoMember(7, IsRequired = false)]
             public int BossRewardItem;
             /// <summary>
             /// Declared among the reward lists but numbered 15. Nothing in this class keeps
             /// RewardItemId, RewardItemCount and RewardItemBind the same length.
             /// </summary>
             [ProtoMember(15, IsRequired = false)]
             public List<bool> RewardItemBind = new List<bool>();
             [ProtoMember(8, IsRequired = true)]
             public int CopySceneId;
             [ProtoMember(9, IsRequired = true)]
             public bool IsFirstVictory;
             /// <summary>
             /// Exp is a required long, so it has 64-bit range and is encoded even when it is 0.
             /// </summary>
             [ProtoMember(10, IsRequired = true)]
             public long Exp;
             [ProtoMember(11, IsRequired = false)]
             public bool IsWin;
             [ProtoMember(12, IsRequired = false)]
             public int CopySceneParam;
             [ProtoMember(13, IsRequired = false)]
             public int CopySceneType;
             [ProtoMember(14, IsRequired = false)]
             public int LastJLCSbaseId;
             /// <summary>
             /// Like the int Specified checks, this bool check and all the others in this class
             /// return true for every instance.
             /// </summary>
             public bool IsSuccessSpecified { get { return this.IsSuccess != null; } }
             public bool CurTimeCostSpecified { get { return this.CurTimeCost != null; } }
             public bool CombatEvaluateSpecified { get { return this.CombatEvaluate != null; } }
             public bool LestTimeCostSpecified { get { return this.LestTimeCost != null; } }
             public bool BossRewardItemSpecified { get { return this.BossRewardItem != null; } }
             public bool CopySceneIdSpecified { get { return this.CopySceneId != null; } }
             public bool IsFirstVictorySpecified { get { return this.IsFirstVictory != null; } }
             public bool ExpSpecified { get { return this.Exp != null; } }
             public bool IsWinSpecified { get { return this.IsWin != null; } }
             public bool CopySceneParamSpecified { get { return this.CopySceneParam != null; } }
             public bool CopySceneTypeSpecified { get { return this.CopySceneType != null; } }
             public bool LastJLCSbaseIdSpecified { get { return this.LastJLCSbaseId != null; } }
         }

         /// <summary>
         /// An empty contract serializes to zero bytes, so an instance carries nothing beyond its
         /// type and Message number.
         /// </summary>
         [Message(438)]
         [ProtoContract]
         public class GC_LuanZhanEnd
         {

         }

         [Message(439)]
         [ProtoContract]
         public class CG_OptOnCSEnd
         {
             /// <summary>
             /// OptRequest is a required int code. This class does not define its values.
             /// </summary>
             [ProtoMember(1, IsRequired = true)]
             public int OptRequest;
             public bool OptRequestSpecified { get { return this.OptRequest != null; } }
         }

         [Message(440)]
         [ProtoContract]
         public class CG_ReStallOn
         {
             /// <summary>
             /// ItemGuid is a long, not a System.Guid, so it is encoded as a plain 64-bit varint.
             /// </summary>
             [ProtoMember(1, IsRequired = true)]
             public long ItemGuid;
             [ProtoMember(2, IsRequired = true)]
             public int ItemId;
             [ProtoMember(3, IsRequired = true)]
             public int Price;
             /// <summary>
             /// Password is the only reference-typed field in this class. When it is null,
             /// PasswordSpecified is false and tag 4 is left off the wire.
             /// </summary>
             [ProtoMember(4, IsRequired = false)]
             public string Password;
             public bool ItemGuidSpecified { get { return this.ItemGuid != null; } }
             public bool ItemIdSpecified { get { return this.ItemId != null; } }
             public bool PriceSpecified { get { return this.Price != null; } }
             public bool PasswordSpecified { get { return this.Password != null; } }
         }
         [Message(441)]
         [ProtoContract]
         public class GC_FriendOffline
         {
             [ProtoMember(1, IsRequired = true)]
             public long Guid;
             /// <summary>
             /// IsOnline is a required bool, so this message can report either state.
             /// </summary>
             [ProtoMember(2, IsRequired = true)]
             public bool IsOnline;
             public bool GuidSpecified { get { return this.Guid != null; } }
             public bool IsOnlineSpecified { get { return this.IsOnline != null; } }
         }
         [Message(442)]
         [ProtoContract]
         public class CG_DelRecent
         {
             /// <summary>
             /// A single required long under tag 1 is the whole payload.
             /// </summary>
             [ProtoMember(1, IsRequired = true)]
             public long Guid;
             public bool GuidSpecified { get { return this.Guid != null; } }
         }
         //生存之塔
         [Message(443)]
         [ProtoContract]
         public class CG_RequestTowerData
         {

         }
         /// <summary>
         /// Both lists use ProtoMember without IsRequired. As repeated ints they are not packed,
         /// because IsPacked is not set, so each element is written under its own tag.
         /// </summary>
         [Message(444)]
         [ProtoContract]
         public class GC_RetTowerData
         {
             [ProtoMember(1)]
             public List<int> TowerData = new List<int>();
             [ProtoMember(2)]
             public List<int> TowerReward = new List<int>();
         }

         [Message(445)]
         [ProtoContract]
         public class CG_RequestTower
         {
             /// <summary>
             /// Uses the same tag 1 int layout as the TowerId field of GC_CopySceneStart, although
             /// that field is optional there.
             /// </summary>
             [ProtoMember(1, IsRequired = true)]
             public int TowerId;
             public bool TowerIdSpecified { get { return this.TowerId != null; } }
         }

         [Message(446)]
         [ProtoContract]
         public class CG_RequestJuLingChallenge
         {
             [ProtoMember(1, IsRequired = true)]
             public int JuLingType;
             /// <summary>
             /// Optional flag. JuLingType under tag 1 is required.
             /// </summary>
             [ProtoMember(2, IsRequired = false)]
             public bool IsFreeChallenge;
             public bool JuLingTypeSpecified { get { return this.JuLingType != null; } }
             public bool IsFreeChallengeSpecified { get { return this.IsFreeChallenge != null; } }
         }
         [Message(447)]
         [ProtoContract]
         public class CG_RequestCardChallenge
         {
             [ProtoMember(1, IsRequired = true)]
             public int CardChallengeId;
             public bool CardChallengeIdSpecified { get { return this.CardChallengeId != null; } }
         }
         /// <summary>
         /// Also empty, so like GC_LuanZhanEnd it encodes to zero bytes.
         /// </summary>
         [Message(448)]
         [ProtoContract]
         public class CG_ClientCopySceneReady
         {

         }
         [Message(449)]
         [ProtoContract]
         public class CG_RequestAchievement
         {
             /// <summary>
             /// CG_RequestTitle further down has the same single required int Type under tag 1.
             /// </summary>
             [ProtoMember(1, IsRequired = true)]
             public int Type;
             public bool TypeSpecified { get { return this.Type != null; } }
         }
         [Message(450)]
         [ProtoContract]
         public class GC_RetAchievement
         {
             /// <summary>
             /// Each element is a nested SMDAchievementUnitData, written as a length-delimited
             /// sub-message under tag 1.
             /// </summary>
             [ProtoMember(1)]
             public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData> Data = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData>();
         }
         [Message(451)]
         [ProtoContract]
         public class CG_RequestAchievementAward
         {
             [ProtoMember(1, IsRequired = true)]
             public int Id;
             public bool IdSpecified { get { return this.Id != null; } }
         }
         /// <summary>
         /// Pairs a required Id, shaped like the one in CG_RequestAchievementAward, with a required
         /// Result int whose values this class does not define.
         /// </summary>
         [Message(452)]
         [ProtoContract]
         public class GC_RetAchievementAward
         {
             [ProtoMember(1, IsRequired = true)]
             public int Id;
             [ProtoMember(2, IsRequired = true)]
             public int Result;
             public bool IdSpecified { get { return this.Id != null; } }
             public bool ResultSpecified { get { return this.Result != null; } }
         }
         /// <summary>
         /// GC_NewTitle right below has the identical layout: one required int Id under tag 1.
         /// </summary>
         [Message(453)]
         [ProtoContract]
         public class GC_NewAchievement
         {
             [ProtoMember(1, IsRequired = true)]
             public int Id;
             public bool IdSpecified { get { return this.Id != null; } }
         }
         [Message(454)]
         [ProtoContract]
         public class GC_NewTitle
         {
             [ProtoMember(1, IsRequired = true)]
             public int Id;
             public bool IdSpecified { get { return this.Id != null; } }
         }
         /// <summary>
         /// This class and GC_MakeGodWordCharmRet below declare no members and serialize to zero
         /// bytes.
         /// </summary>
         [Message(455)]
         [ProtoContract]
         public class CG_MakeGodWordCharm
         {

         }
         [Message(456)]
         [ProtoContract]
         public class GC_MakeGodWordCharmRet
         {

         }
         [Message(457)]
         [ProtoContract]
         public class CG_ResetGodWordCharm
         {
             /// <summary>
             /// Both members are required, so false and 0 are still written.
             /// </summary>
             [ProtoMember(1, IsRequired = true)]
             public bool IsResetCharm;
             [ProtoMember(2, IsRequired = true)]
             public long ItemGuid;
             public bool IsResetCharmSpecified { get { return this.IsResetCharm != null; } }
             public bool ItemGuidSpecified { get { return this.ItemGuid != null; } }
         }
         [Message(458)]
         [ProtoContract]
         public class GC_Buff_UpdateAttr
         {
             /// <summary>
             /// Attrs is the only member without IsRequired. ImpactId, StartTime and Duration are
             /// all required.
             /// </summary>
             [ProtoMember(1, IsRequired = true)]
             public int ImpactId;
             [ProtoMember(2)]
             public List<int> Attrs = new List<int>();
             [ProtoMember(3, IsRequired = true)]
             public long StartTime;
             [ProtoMember(4, IsRequired = true)]
             public int Duration;
             public bool ImpactIdSpecified { get { return this.ImpactId != null; } }
             public bool StartTimeSpecified { get { return this.StartTime != null; } }
             public bool DurationSpecified { get { return this.Duration != null; } }
         }
         [Message(459)]
         [ProtoContract]
         public class CG_RequestTitle
         {
             [ProtoMember(1, IsRequired = true)]
             public int Type;
             public bool TypeSpecified { get { return this.Type != null; } }
         }
         [Message(460)]
         [ProtoContract]
         public class GC_RetTitle
         {
             /// <summary>
             /// CurTitle is required and sits beside a repeated list of SMDTitleUnitData
             /// sub-messages under tag 2.
             /// </summary>
             [ProtoMember(1, IsRequired = true)]
             public int CurTitle;
             [ProtoMember(2)]
             public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData> Data = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData>();
             public bool CurTitleSpecified { get { return this.CurTitle != null; } }
         }
         [Message(461)]
         [ProtoContract]
         public class CG_ChangeTitle
         {
             [ProtoMember(1, IsRequired = true)]
             public int Id;
             public bool IdSpecified { get { return this.Id != null; } }
         }
         [Message(462)]
         [ProtoContract]
         public class GC_RetChangeTitle
         {
             /// <summary>
             /// Same Id and Result layout as GC_RetAchievementAward.
             /// </summary>
             [ProtoMember(1, IsRequired = true)]
             public int Id;
             [ProtoMember(2, IsRequired = true)]
             public int Result;
             public bool IdSpecified { get { return this.Id != null; } }
             public bool ResultSpecified { get { return this.Result != null; } }
         }

         [Message(463)]
         [ProtoContract]
         public class CG_PeishiDecompose_Ask
         {
             /// <summary>
             /// The field shares its name with its generic type. C# still resolves List&lt;long&gt;
             /// to the type, because a field takes no type arguments.
             /// </summary>
             [ProtoMember(1)]
             public List<long> List = new List<long>();
         }

         [Message(464)]
         [ProtoContract]
         public class GC_SyncPeiShiData
         {
             /// <summary>
             /// Declared first but numbered 3. protobuf-net writes fields in tag order, so the two
             /// required ints under tags 1 and 2 come before this list on the wire.
             /// </summary>
             [ProtoMember(3)]
             public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDPeiShiUnitData> PeiShiList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDPeiShiUnitData>();
             [ProtoMember(1, IsRequired = true)]
             public int CurHeadPeiShiId;
             [ProtoMember(2, IsRequired = true)]
             public int CurChatPeiShiId;
             public bool CurHeadPeiShiIdSpecified { get { return this.CurHeadPeiShiId != null; } }
             public bool CurChatPeiShiIdSpecified { get { return this.CurChatPeiShiId != null; } }
         }

         [Message(465)]
         [ProtoContract]
         public class CG_Peishi_Ask
         {
             /// <summary>
             /// OptType and ID are required. ItemGuid under tag 3 is optional.
             /// </summary>
             [ProtoMember(1, IsRequired = true)]
             public int OptType;
             [ProtoMember(2, IsRequired = true)]
             public int ID;
             [ProtoMember(3, IsRequired = false)]
             public long ItemGuid;
             public bool OptTypeSpecified { get { return this.OptType != null; } }
             public bool IDSpecified { get { return this.ID != null; } }
             public bool ItemGuidSpecified { get { return this.ItemGuid != null; } }
         }

         [Message(466)]
         [ProtoContract]
         public class GC_PeiShi_Ret
         {
             [ProtoMember(1, IsRequired = true)]
             public int OptType;
             [ProtoMember(2, IsRequired = true)]
             public int ID;
             /// <summary>
             /// An optional embedded message. When PeiShiUnit is null, tag 3 is skipped and
             /// PeiShiUnitSpecified is false, unlike the two int flags beside it.
             /// </summary>
             [ProtoMember(3, IsRequired = false)]
             public GC_DispatchEventList.GC_SearchFriend_Ret.SMDPeiShiUnitData PeiShiUnit;
             public bool OptTypeSpecified { get { return this.OptType != null; } }
             public bool IDSpecified { get { return this.ID != null; } }
             public bool PeiShiUnitSpecified { get { return this.PeiShiUnit != null; } }
         }
         [Message(467)]
         [ProtoContract]
         public class GC_RefreshSkillAddtion
         {
             /// <summary>
             /// Each element is a SkillAddtion, declared just below. It also carries its own
             /// Message number, so the same contract serves as a list element here and as a
             /// standalone type.
             /// </summary>
             [ProtoMember(1)]
             public List<GC_DispatchEventList.GC_SearchFriend_Ret.SkillAddtion> SkillAddtions = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SkillAddtion>();
         }
         [Message(468)]
         [ProtoContract]
         public class SkillAddtion
         {
             [ProtoMember(1, IsRequired = true)]
             public int SkillBaseId;
             [ProtoMember(2, IsRequired = true)]
             public int SkillAddLevel;
             public bool SkillBaseIdSpecified { get { return this.SkillBaseId != null; } }
             public bool SkillAddLevelSpecified { get { return this.SkillAddLevel != null; } }
         }

         [Message(469)]
         [ProtoContract]
         public class CG_EquipSuitStone_Ask
         {
             /// <summary>
             /// Here Component is tag 1, Index tag 2 and Type tag 3.
             /// </summary>
             [ProtoMember(1, IsRequired = true)]
             public int Component;
             [ProtoMember(2, IsRequired = true)]
             public int Index;
             [ProtoMember(3, IsRequired = true)]
             public int Type;
             public bool ComponentSpecified { get { return this.Component != null; } }
             public bool IndexSpecified { get { return this.Index != null; } }
             public bool TypeSpecified { get { return this.Type != null; } }
         }

         [Message(470)]
         [ProtoContract]
         public class GC_EquipSetStoneRet
         {
             /// <summary>
             /// Tag numbers differ from CG_EquipSuitStone_Ask: here Type is 1, Component 2 and
             /// Index 3. Matching names therefore do not mean matching wire layouts.
             /// </summary>
             [ProtoMember(1, IsRequired = true)]
             public int Type;
             [ProtoMember(2, IsRequired = true)]
             public int Component;
             [ProtoMember(3, IsRequired = true)]
             public int Index;
             /// <summary>
             /// Stone is a required embedded SMDSuitStone. StoneSpecified is the one check in this
             /// class that can be false, which happens when Stone is null.
             /// </summary>
             [ProtoMember(4, IsRequired = true)]
             public GC_DispatchEventList.GC_SearchFriend_Ret.SMDSuitStone Stone;
             public bool TypeSpecified { get { return this.Type != null; } }
             public bool ComponentSpecified { get { return this.Component != null; } }
             public bool IndexSpecified { get { return this.Index != null; } }
             public bool StoneSpecified { get { return this.Stone != null; } }
         }

         [Message(471)]
         [ProtoContract]
         public class GC_UpdateEquip
         {
             /// <summary>
             /// Required embedded SMDEquipItem. EquipItemSpecified returns false only while
             /// EquipItem is null.
             /// </summary>
             [ProtoMember(1, IsRequired = true)]
             public GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem EquipItem;
             public bool EquipItemSpecified { get { return this.EquipItem != null; } }
         }

         [Message(472)]
         [ProtoContract]
         public class GC_ShowCSItemBox
         {
             /// <summary>
             /// Two required int box identifiers under tags 1 and 2.
             /// </summary>
             [ProtoMember(1, IsRequired = true)]
             public int FirstBoxId;
             [ProtoMember(2, IsRequired = true)]
             public int SecondBoxId;
             public bool FirstBoxIdSpecified { get { return this.FirstBoxId != null; } }
             public bool SecondBoxIdSpecified { get { return this.SecondBoxId != null; } }
         }

         [Message(473)]
         [ProtoContract]
         public class CG_OpenCSItemBox
         {
             [ProtoMember(1, IsRequired = true)]
             public int BoxId;
             public bool BoxIdSpecified { get { return this.BoxId != null; } }
         }

         [Message(474)]
         [ProtoContract]
         public class CG_PlayPose
         {
             [ProtoMember(1, IsRequired = true)]
             public int PoseId;
             public bool PoseIdSpecified { get { return this.PoseId != null; } }
         }

         [Message(475)]
         [ProtoContract]
         public class GC_UpdatePoses
         {
             /// <summary>
             /// Poses is one required long rather than a list.
             /// </summary>
             [ProtoMember(1, IsRequired = true)]
             public long Poses;
             public bool PosesSpecified { get { return this.Poses != null; } }
         }

         [Message(476)]
         [ProtoContract]
         public class GC_GatherTeamMem
         {
             [ProtoMember(1, IsRequired = true)]
             public int TargetSceneClassId;
             /// <summary>
             /// Floats use protobuf's fixed 32-bit encoding, four bytes each. Only X and Z
             /// coordinates are carried, alongside the scene class and instance ints.
             /// </summary>
             [ProtoMember(2, IsRequired = true)]
             public float TargetPosX;
             [ProtoMember(3, IsRequired = true)]
             public float TargetPosZ;
             [ProtoMember(4, IsRequired = true)]
             public int TargetSceneInstId;
             public bool TargetSceneClassIdSpecified { get { return this.TargetSceneClassId != null; } }
             public bool TargetPosXSpecified { get { return this.TargetPosX != null; } }
             public bool TargetPosZSpecified { get { return this.TargetPosZ != null; } }
             public bool TargetSceneInstIdSpecified { get { return this.TargetSceneInstId != null; } }
         }

         [Message(477)]
         [ProtoContract]
         public class CG_GatherTeamMem
         {
             /// <summary>
             /// Tags 1 to 4 match GC_GatherTeamMem in number and type. This class adds a required
             /// Result int under tag 5.
             /// </summary>
             [ProtoMember(1, IsRequired = true)]
             public int TargetSceneClassId;
             [ProtoMember(2, IsRequired = true)]
             public float TargetPosX;
             [ProtoMember(3, IsRequired = true)]
             public float TargetPosZ;
             [ProtoMember(4, IsRequired = true)]
             public int TargetSceneInstId;
             [ProtoMember(5, IsRequired = true)]
             public int Result;
             public bool TargetSceneClassIdSpecified { get { return this.TargetSceneClassId != null; } }
             public bool TargetPosXSpecified { get { return this.TargetPosX != null; } }
             public bool TargetPosZSpecified { get { return this.TargetPosZ != null; } }
             public bool TargetSceneInstIdSpecified { get { return this.TargetSceneInstId != null; } }
             public bool ResultSpecified { get { return this.Result != null; } }
         }
         [Message(478)]
         [ProtoContract]
         public class CG_WorldTrans
         {
             /// <summary>
             /// GC_WorldTrans right below has the identical layout: a required int SceneId under
             /// tag 1.
             /// </summary>
             [ProtoMember(1, IsRequired = true)]
             public int SceneId;
             public bool SceneIdSpecified { get { return this.SceneId != null; } }
         }
         [Message(479)]
         [ProtoContract]
         public class GC_WorldTrans
         {
             [ProtoMember(1, IsRequired = true)]
             public int SceneId;
             public bool SceneIdSpecified { get { return this.SceneId != null; } }
         }
         /// <summary>
         /// Declares no members, so it encodes to zero bytes.
         /// </summary>
         [Message(480)]
         [ProtoContract]
         public class CG_RequestTeamerPosits
         {
         }
         [Message(481)]
         [ProtoContract]
         public class CG_RequestSetScenePos
         {
             /// <summary>
             /// Same X and Z float pair as the gather messages, with no scene identifiers.
             /// </summary>
             [ProtoMember(1, IsRequired = true)]
             public float PosX;
             [ProtoMember(2, IsRequired = true)]
             public float PosZ;
             public bool PosXSpecified { get { return this.PosX != null; } }
             public bool PosZSpecified { get { return this.PosZ != null; } }
         }
       }
     }
}
#pragma warning restore 1591
