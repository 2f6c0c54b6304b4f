/*
 * Declares protobuf-net message contracts and gives each one a set of Boolean properties named
 * after a member plus "Specified". Each class carries a ProtoContractAttribute and a
 * MessageAttribute with a ushort. protobuf-net checks these Specified properties to decide whether
 * to write the matching member, so they control what each message puts on the wire. Members whose
 * property returns true no matter what are always written, even at their default value, while the
 * few with a null check are written only when set.
 */
namespace Shark {

	#region GC_BroadCastAttr
	[global::MessageAttribute((ushort)79)]
	[global::ProtoBuf.ProtoContractAttribute()]
	public partial class GC_BroadCastAttr
	{
		/// <summary>
		/// This empty public parameterless constructor lets protobuf-net create an instance before
		/// it fills the members during deserialization.
		/// </summary>
		public GC_BroadCastAttr() {}
		
		/// <summary>
		/// Reads ObjId and then returns true whatever its value, so ObjId is written even when it
		/// is zero or at its default. Every property below has the same shape except
		/// GuildNameSpecified.
		/// </summary>
		public bool ObjIdSpecified { get { var _x_ = this.ObjId; return true; } }
		
		public bool KillerObjIdSpecified { get { var _x_ = this.KillerObjId; return true; } }
		
		public bool IsDieSpecified { get { var _x_ = this.IsDie; return true; } }
		
		public bool ModleIdSpecified { get { var _x_ = this.ModleId; return true; } }
		
		public bool WeaponIdSpecified { get { var _x_ = this.WeaponId; return true; } }
		
		public bool CampIdSpecified { get { var _x_ = this.CampId; return true; } }
		
		public bool MoveSpeedSpecified { get { var _x_ = this.MoveSpeed; return true; } }
		
		public bool CombatStateSpecified { get { var _x_ = this.CombatState; return true; } }
		
		public bool IsReLiveSpecified { get { var _x_ = this.IsReLive; return true; } }
		
		public bool RealmBigLevelSpecified { get { var _x_ = this.RealmBigLevel; return true; } }
		
		public bool RealmSmallLevelSpecified { get { var _x_ = this.RealmSmallLevel; return true; } }
		
		public bool WingIdSpecified { get { var _x_ = this.WingId; return true; } }
		
		public bool TitleIdSpecified { get { var _x_ = this.TitleId; return true; } }
		
		public bool PoseIdSpecified { get { var _x_ = this.PoseId; return true; } }
		
		public bool BindParentSpecified { get { var _x_ = this.BindParent; return true; } }
		
		public bool BindTypeSpecified { get { var _x_ = this.BindType; return true; } }
		
		public bool BianShenIdSpecified { get { var _x_ = this.BianShenId; return true; } }
		
		public bool TeamIdSpecified { get { var _x_ = this.TeamId; return true; } }
		
		public bool SkillExIdSpecified { get { var _x_ = this.SkillExId; return true; } }
		
		public bool SkillTargetIdSpecified { get { var _x_ = this.SkillTargetId; return true; } }
		
		public bool AvatarColorChangeSpecified { get { var _x_ = this.AvatarColorChange; return true; } }
		
		public bool BoardTeamShipIdSpecified { get { var _x_ = this.BoardTeamShipId; return true; } }
		
		public bool PkValueSpecified { get { var _x_ = this.PkValue; return true; } }
		
		public bool GroupPointModelIdSpecified { get { var _x_ = this.GroupPointModelId; return true; } }
		
		public bool ActiveBloodAwakenIdSpecified { get { var _x_ = this.ActiveBloodAwakenId; return true; } }
		
		public bool GuildGuidSpecified { get { var _x_ = this.GuildGuid; return true; } }
		
		/// <summary>
		/// This is the only null check in this class. GuildName is written only when it is not
		/// null. A message with GuildName left null carries no GuildName field, so deserializing
		/// leaves that member as the new instance had it.
		/// </summary>
		public bool GuildNameSpecified { get { return this.GuildName != null; } }
		
		public bool GuildPositionSpecified { get { var _x_ = this.GuildPosition; return true; } }
		
		public bool PvpCampSpecified { get { var _x_ = this.PvpCamp; return true; } }
		
		public bool WorldBossAwardObjIdSpecified { get { var _x_ = this.WorldBossAwardObjId; return true; } }
		
		public bool ChangeJobLevelSpecified { get { var _x_ = this.ChangeJobLevel; return true; } }
		
		public bool ShowStarSoulIdSpecified { get { var _x_ = this.ShowStarSoulId; return true; } }
		
		public bool StarCountSpecified { get { var _x_ = this.StarCount; return true; } }
		
		public bool IsStunSpecified { get { var _x_ = this.IsStun; return true; } }
		
		public bool IsJumpSpecified { get { var _x_ = this.IsJump; return true; } }
		
		public bool HeadWearSpecified { get { var _x_ = this.HeadWear; return true; } }
		
		public bool TalkBubbleIDSpecified { get { var _x_ = this.TalkBubbleID; return true; } }
		
		public bool XingHunSelectIdSpecified { get { var _x_ = this.XingHunSelectId; return true; } }
		
		public bool ChiJiRankIdSpecified { get { var _x_ = this.ChiJiRankId; return true; } }
		
		public bool IsChiJiRuMoSpecified { get { var _x_ = this.IsChiJiRuMo; return true; } }
		
		public bool PassiveSkillSpecified { get { var _x_ = this.PassiveSkill; return true; } }
		
		public bool StarSoulStepLevelSpecified { get { var _x_ = this.StarSoulStepLevel; return true; } }
	}
	#endregion
	
	#region GC_SyncAttr
	[global::MessageAttribute((ushort)80)]
	[global::ProtoBuf.ProtoContractAttribute()]
	public partial class GC_SyncAttr
	{
		/// <summary>
		/// protobuf-net uses this parameterless constructor when it builds the message during
		/// deserialization.
		/// </summary>
		public GC_SyncAttr() {}
		
		public bool ApSpecified { get { var _x_ = this.Ap; return true; } }
		
		/// <summary>
		/// KillerName and VictimName below follow the null-check rule and are each left out of the
		/// output when null. Ap, PkValue and the other properties here always report true.
		/// </summary>
		public bool KillerNameSpecified { get { return this.KillerName != null; } }
		
		public bool VictimNameSpecified { get { return this.VictimName != null; } }
		
		public bool PkValueSpecified { get { var _x_ = this.PkValue; return true; } }
		
		public bool ServerLevelSpecified { get { var _x_ = this.ServerLevel; return true; } }
		
		public bool LastDeathTimeSpecified { get { var _x_ = this.LastDeathTime; return true; } }
		
		public bool SilenceTimeSpecified { get { var _x_ = this.SilenceTime; return true; } }
		
		public bool WingIdSpecified { get { var _x_ = this.WingId; return true; } }
		
		public bool ScenePointSpecified { get { var _x_ = this.ScenePoint; return true; } }
		
		public bool LevenSceneTimeSpecified { get { var _x_ = this.LevenSceneTime; return true; } }
		
		public bool WarpathSpecified { get { var _x_ = this.Warpath; return true; } }
	}
	#endregion
	
	#region GC_Dash_Skill
	[global::MessageAttribute((ushort)81)]
	[global::ProtoBuf.ProtoContractAttribute()]
	public partial class GC_Dash_Skill
	{
		/// <summary>
		/// All four Specified properties in this class return true, so ObjId, DashDuration,
		/// TargetId and StopRange are written on every send.
		/// </summary>
		public GC_Dash_Skill() {}
		
		public bool ObjIdSpecified { get { var _x_ = this.ObjId; return true; } }
		
		public bool DashDurationSpecified { get { var _x_ = this.DashDuration; return true; } }
		
		public bool TargetIdSpecified { get { var _x_ = this.TargetId; return true; } }
		
		public bool StopRangeSpecified { get { var _x_ = this.StopRange; return true; } }
	}
	#endregion
	
	#region CG_Player_ReLive
	[global::MessageAttribute((ushort)82)]
	[global::ProtoBuf.ProtoContractAttribute()]
	public partial class CG_Player_ReLive
	{
		/// <summary>
		/// Type and Auto are both always reported as present, so both appear in every serialized
		/// copy, even when Auto is at its default.
		/// </summary>
		public CG_Player_ReLive() {}
		
		public bool TypeSpecified { get { var _x_ = this.Type; return true; } }
		
		public bool AutoSpecified { get { var _x_ = this.Auto; return true; } }
	}
	#endregion
	
	#region GC_Player_ReLive
	[global::MessageAttribute((ushort)83)]
	[global::ProtoBuf.ProtoContractAttribute()]
	public partial class GC_Player_ReLive
	{
		/// <summary>
		/// protobuf-net uses this parameterless constructor to create the message when reading it.
		/// </summary>
		public GC_Player_ReLive() {}
		
		public bool ResultSpecified { get { var _x_ = this.Result; return true; } }
		
		/// <summary>
		/// KillerName is omitted when it is null, whereas Result, KillerGuid and CostType are
		/// always written.
		/// </summary>
		public bool KillerNameSpecified { get { return this.KillerName != null; } }
		
		public bool KillerGuidSpecified { get { var _x_ = this.KillerGuid; return true; } }
		
		public bool CostTypeSpecified { get { var _x_ = this.CostType; return true; } }
	}
	#endregion
	
	#region GC_Impact_Miss
	[global::MessageAttribute((ushort)84)]
	[global::ProtoBuf.ProtoContractAttribute()]
	public partial class GC_Impact_Miss
	{
		/// <summary>
		/// TargetId and IsMissLimit both always report true, so both are written in every copy of
		/// this message.
		/// </summary>
		public GC_Impact_Miss() {}
		
		public bool TargetIdSpecified { get { var _x_ = this.TargetId; return true; } }
		
		public bool IsMissLimitSpecified { get { var _x_ = this.IsMissLimit; return true; } }
	}
	#endregion
	
	#region CG_ScriptDefaultEvent
	[global::MessageAttribute((ushort)85)]
	[global::ProtoBuf.ProtoContractAttribute()]
	public partial class CG_ScriptDefaultEvent
	{
		public CG_ScriptDefaultEvent() {}
		
		/// <summary>
		/// The member name starts in lowercase, so the property is spelled npcIdSpecified. The name
		/// before "Specified" must match the member exactly, or protobuf-net will not pair them.
		/// </summary>
		public bool npcIdSpecified { get { var _x_ = this.npcId; return true; } }
	}
	#endregion
	
	#region CG_ScriptEventRequest
	[global::MessageAttribute((ushort)86)]
	[global::ProtoBuf.ProtoContractAttribute()]
	public partial class CG_ScriptEventRequest
	{
		/// <summary>
		/// npcId, scriptId and exIndex each report true whatever their values, so all three are
		/// always written.
		/// </summary>
		public CG_ScriptEventRequest() {}
		
		/// <summary>
		/// Uses the same lowercase pairing as npcIdSpecified above, and scriptIdSpecified and
		/// exIndexSpecified below follow the same spelling rule.
		/// </summary>
		public bool npcIdSpecified { get { var _x_ = this.npcId; return true; } }
		
		public bool scriptIdSpecified { get { var _x_ = this.scriptId; return true; } }
		
		public bool exIndexSpecified { get { var _x_ = this.exIndex; return true; } }
	}
	#endregion
}
