/*
 * Protobuf-net contract describing one entity to create: identity, scene, position and facing,
 * flight vectors, appearance ids, team, guild and partner data. Each member pairs a ProtoMember
 * tag with a field that starts at its type's default, so an optional field absent from the message
 * decodes as 0, false or null. The Check Value region gives the scalar and string members a
 * Specified property. Nearly all of these return true; the four string checks and the two
 * move-target checks report whether a value is actually held. The three lists have no such
 * property and start empty, so they are never null.
 */
using System.Collections.Generic;
using ProtoBuf;
namespace Shark
{
	[Message(73)]
	[ProtoContract()]
	public class GC_CREATE_PLAYER
	{

		#region Common Fields

		/// <summary>
		/// Required, so protobuf-net writes tag 1 even when serverId is 0; the receiver can count
		/// on finding it.
		/// </summary>
		[ProtoMember(1, IsRequired = true)]
		public int serverId = default(int);

		[ProtoMember(2, IsRequired = true)]
		public long guid = default(long);

		[ProtoMember(3, IsRequired = true)]
		public int sceneInst = default(int);

		[ProtoMember(4, IsRequired = true)]
		public int sceneClass = default(int);

		[ProtoMember(5, IsRequired = true)]
		public int dataId = default(int);

		/// <summary>
		/// posX and posZ are required, but the third coordinate, posY, sits at tag 28 and is
		/// optional. A message that omits posY leaves it at 0 on the reading side.
		/// </summary>
		[ProtoMember(6, IsRequired = true)]
		public float posX = default(float);

		[ProtoMember(7, IsRequired = true)]
		public float posZ = default(float);

		[ProtoMember(8, IsRequired = true)]
		public string name = default(string);

		[ProtoMember(9, IsRequired = true)]
		public int nMenPai = default(int);

		[ProtoMember(10, IsRequired = true)]
		public float facedir = default(float);

		[ProtoMember(11, IsRequired = true)]
		public bool isDie = default(bool);

		/// <summary>
		/// Optional on the wire, yet ReliveTimeSpecified always returns true. A reader therefore
		/// sees 0 both when the sender wrote 0 and when the field never arrived, and cannot tell
		/// the two apart.
		/// </summary>
		[ProtoMember(12, IsRequired = false)]
		public int ReliveTime = default(int);

		[ProtoMember(13, IsRequired = true)]
		public int PKModle = default(int);

		[ProtoMember(14, IsRequired = false)]
		public int MountID = default(int);

		[ProtoMember(15, IsRequired = true)]
		public float MoveSpeed = default(float);

		/// <summary>
		/// The element type is nested inside GC_DispatchEventList.GC_SearchFriend_Ret, so any
		/// change to that nested contract also changes this message's encoding. The list starts
		/// empty: nothing is written for it until entries are added, and decoding fills it with the
		/// received entries.
		/// </summary>
		[ProtoMember(16)]
		public List<GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo> AvatarColorInfo = new List<GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo>();

		[ProtoMember(17, IsRequired = true)]
		public int ClothModelID = default(int);

		[ProtoMember(18, IsRequired = true)]
		public int WeaponModelID = default(int);

		[ProtoMember(19, IsRequired = true)]
		public int CurTitleID = default(int);

		[ProtoMember(20, IsRequired = true)]
		public int VipCost = default(int);

		[ProtoMember(21, IsRequired = true)]
		public int bindparent = default(int);

		/// <summary>
		/// Starts as an empty list rather than null, so code can iterate bindchildren without a
		/// null check even when no children were sent.
		/// </summary>
		[ProtoMember(22)]
		public List<int> bindchildren = new List<int>();

		[ProtoMember(23, IsRequired = true)]
		public int bindType = default(int);

		[ProtoMember(24, IsRequired = true)]
		public bool isEnemy2Self = default(bool);

		[ProtoMember(25, IsRequired = true)]
		public int nLevel = default(int);

		[ProtoMember(26, IsRequired = true)]
		public int nCamp = default(int);
    
		[ProtoMember(27, IsRequired = true)]
		public bool isFlying = default(bool);

		[ProtoMember(28, IsRequired = false)]
		public float posY = default(float);

		[ProtoMember(29, IsRequired = false)]
		public float horDirX = default(float);

		[ProtoMember(30, IsRequired = false)]
		public float horDirY = default(float);

		[ProtoMember(31, IsRequired = false)]
		public float horDirZ = default(float);

		[ProtoMember(32, IsRequired = false)]
		public float vertDirX = default(float);

		[ProtoMember(33, IsRequired = false)]
		public float vertDirY = default(float);

		[ProtoMember(34, IsRequired = false)]
		public float vertDirZ = default(float);

		[ProtoMember(35, IsRequired = false)]
		public float flySpeed = default(float);

		[ProtoMember(36, IsRequired = false)]
		public int animId = default(int);

		[ProtoMember(37, IsRequired = false)]
		public bool needFaceTo = default(bool);

		[ProtoMember(38, IsRequired = false)]
		public int CombatState = default(int);

		[ProtoMember(39, IsRequired = true)]
		public int ShowStarSoulModelIndex = default(int);

		[ProtoMember(40, IsRequired = true)]
		public int realmBigLevel = default(int); // big = tier,second = star

		[ProtoMember(41, IsRequired = true)]
		public int realmSmallLevel = default(int);

		[ProtoMember(42, IsRequired = true)]
		public int WingId = default(int);

		[ProtoMember(43, IsRequired = true)]
		public int TitleId = default(int);

		[ProtoMember(44, IsRequired = true)]
		public int BianShenId = default(int);

		/// <summary>
		/// A nullable backing field lets this member tell "never set" apart from "set to 0". If
		/// nothing was assigned, the getter returns 0 and MoveTargetPosXSpecified is false. After
		/// assigning 0, the getter still returns 0 but the check turns true.
		/// </summary>
		[ProtoMember(45, IsRequired = false)]
		public float MoveTargetPosX { get { return _MoveTargetPosX ?? 0; } set { _MoveTargetPosX = value; } }
		private float? _MoveTargetPosX;

		/// <summary>
		/// Works the same way as MoveTargetPosX: a null backing value reads as 0 and makes
		/// MoveTargetPosZSpecified false.
		/// </summary>
		[ProtoMember(46, IsRequired = false)]
		public float MoveTargetPosZ { get { return _MoveTargetPosZ ?? 0; } set { _MoveTargetPosZ = value; } }
		private float? _MoveTargetPosZ;

		[ProtoMember(47, IsRequired = false)]
		public int TeamId = default(int);

		[ProtoMember(48, IsRequired = false)]
		public bool InTeamShipNotCanAttacked = default(bool);

		[ProtoMember(49, IsRequired = false)]
		public int SkillExId = default(int);

		[ProtoMember(50, IsRequired = false)]
		public int SkillTargetId = default(int);

		/// <summary>
		/// Like the other lists, ImpactId starts empty and never null, so an absent field simply
		/// leaves it with no ids.
		/// </summary>
		[ProtoMember(51, IsRequired = false)]
		public List<int> ImpactId = new List<int>();

		[ProtoMember(52, IsRequired = false)]
		public int PkValue = default(int);

		[ProtoMember(53, IsRequired = false)]
		public long GuildGuid = default(long);

		[ProtoMember(54, IsRequired = true)]
		public int ActiveBloodAwakenId = default(int);

		/// <summary>
		/// Tags jump from 54 to 56, and no member here uses 55. The tag numbers, not the
		/// declaration order, are what the receiving side matches on, so renumbering any member
		/// breaks decoding.
		/// </summary>
		[ProtoMember(56, IsRequired = false)]
		public string GuildName = default(string);

		[ProtoMember(57, IsRequired = false)]
		public int GuildPosition = default(int);

		[ProtoMember(58, IsRequired = false)]
		public int TeamShipId = default(int);

		[ProtoMember(59, IsRequired = false)]
		public int PvpCamp = default(int);

		/// <summary>
		/// Marked required, yet its starting value is null. PartnerNameSpecified reports false in
		/// that state, just as the checks for name, GuildName and ServerName do for their own
		/// fields.
		/// </summary>
		[ProtoMember(60, IsRequired = true)]
		public string PartnerName = default(string);

		[ProtoMember(61, IsRequired = true)]
		public long PartnerGuid = default(long);

		[ProtoMember(62, IsRequired = true)]
		public int ChangeJobLevel = default(int);

		[ProtoMember(63, IsRequired = true)]
		public int ShouHuId = default(int);

		[ProtoMember(64, IsRequired = true)]
		public int StarCount = default(int);

		[ProtoMember(65, IsRequired = false)]
		public int ActivityAvatarId = default(int);

		[ProtoMember(66, IsRequired = false)]
		public string ServerName = default(string);

		[ProtoMember(67, IsRequired = false)]
		public bool IsInOtherWorld = default(bool);

		[ProtoMember(68, IsRequired = false)]
		public long PartnerDate = default(long);

		[ProtoMember( 69, IsRequired = false )]
		public int PartnerMenpai = default(int);

		/// <summary>
		/// The members from tag 70 on are initialized with a literal 0, which equals default(int);
		/// they behave the same as the default(...) initializers above.
		/// </summary>
		[ProtoMember( 70, IsRequired = false )]
		public int CurTalkBubbleID = 0;

		[ProtoMember( 71, IsRequired = false )]
		public int CurHeadWearID = 0;//头戴,参考ClothModelID

		[ProtoMember( 72, IsRequired = false )]
		public int XingHunSelectId = 0;

		[ProtoMember( 73, IsRequired = false )]
		public int StarSoulStepLevel = 0;

		[ProtoMember(74, IsRequired = false)]
		public int ChaoFanXunBaoValue = 0;
		#endregion

		#region Check Value

		/// <summary>
		/// These properties are getter-only, so none of them can record that a value arrived. Those
		/// that return true say the same thing whatever their field holds.
		/// </summary>
		public bool serverIdSpecified
		{
			get { return true; }
		}

		public bool guidSpecified
		{
			get { return true; }
		}

		public bool sceneInstSpecified
		{
			get { return true; }
		}

		public bool sceneClassSpecified
		{
			get { return true; }
		}

		public bool dataIdSpecified
		{
			get { return true; }
		}

		public bool posXSpecified
		{
			get { return true; }
		}

		public bool posZSpecified
		{
			get { return true; }
		}

		/// <summary>
		/// Reports false only while name is null; once any string is assigned, it reports true.
		/// </summary>
		public bool nameSpecified
		{
			get { return this.name != default(string); }
		}

		public bool nMenPaiSpecified
		{
			get { return true; }
		}

		public bool facedirSpecified
		{
			get { return true; }
		}

		public bool isDieSpecified
		{
			get { return true; }
		}

		public bool ReliveTimeSpecified
		{
			get { return true; }
		}

		public bool PKModleSpecified
		{
			get { return true; }
		}

		public bool MountIDSpecified
		{
			get { return true; }
		}

		public bool MoveSpeedSpecified
		{
			get { return true; }
		}

		public bool ClothModelIDSpecified
		{
			get { return true; }
		}

		public bool WeaponModelIDSpecified
		{
			get { return true; }
		}

		public bool CurTitleIDSpecified
		{
			get { return true; }
		}

		public bool VipCostSpecified
		{
			get { return true; }
		}

		public bool bindparentSpecified
		{
			get { return true; }
		}

		public bool bindTypeSpecified
		{
			get { return true; }
		}

		public bool isEnemy2SelfSpecified
		{
			get { return true; }
		}

		public bool nLevelSpecified
		{
			get { return true; }
		}

		public bool nCampSpecified
		{
			get { return true; }
		}

		public bool isFlyingSpecified
		{
			get { return true; }
		}

		public bool posYSpecified
		{
			get { return true; }
		}

		public bool horDirXSpecified
		{
			get { return true; }
		}

		public bool horDirYSpecified
		{
			get { return true; }
		}

		public bool horDirZSpecified
		{
			get { return true; }
		}

		public bool vertDirXSpecified
		{
			get { return true; }
		}

		public bool vertDirYSpecified
		{
			get { return true; }
		}

		public bool vertDirZSpecified
		{
			get { return true; }
		}

		public bool flySpeedSpecified
		{
			get { return true; }
		}

		public bool animIdSpecified
		{
			get { return true; }
		}

		public bool needFaceToSpecified
		{
			get { return true; }
		}

		public bool CombatStateSpecified
		{
			get { return true; }
		}

		public bool ShowStarSoulModelIndexSpecified
		{
			get { return true; }
		}

		public bool realmBigLevelSpecified
		{
			get { return true; }
		}

		public bool realmSmallLevelSpecified
		{
			get { return true; }
		}

		public bool WingIdSpecified
		{
			get { return true; }
		}

		public bool TitleIdSpecified
		{
			get { return true; }
		}

		public bool BianShenIdSpecified
		{
			get { return true; }
		}

		/// <summary>
		/// Reads the nullable backing field rather than the property, because the property turns
		/// null into 0 and would hide whether a value was ever set.
		/// </summary>
		public bool MoveTargetPosXSpecified
		{
			get { return _MoveTargetPosX != null; }
		}

		public bool MoveTargetPosZSpecified
		{
			get { return _MoveTargetPosZ != null; }
		}

		public bool TeamIdSpecified
		{
			get { return true; }
		}

		public bool InTeamShipNotCanAttackedSpecified
		{
			get { return true; }
		}

		public bool SkillExIdSpecified
		{
			get { return true; }
		}

		public bool SkillTargetIdSpecified
		{
			get { return true; }
		}

		public bool PkValueSpecified
		{
			get { return true; }
		}

		public bool GuildGuidSpecified
		{
			get { return true; }
		}

		public bool ActiveBloodAwakenIdSpecified
		{
			get { return true; }
		}

		/// <summary>
		/// Same rule as nameSpecified: false only while GuildName is null.
		/// </summary>
		public bool GuildNameSpecified
		{
			get { return this.GuildName != default(string); }
		}

		public bool GuildPositionSpecified
		{
			get { return true; }
		}

		public bool TeamShipIdSpecified
		{
			get { return true; }
		}

		public bool PvpCampSpecified
		{
			get { return true; }
		}

		/// <summary>
		/// False while PartnerName is null, even though the field itself is marked required.
		/// </summary>
		public bool PartnerNameSpecified
		{
			get { return this.PartnerName != default(string); }
		}

		public bool PartnerGuidSpecified
		{
			get { return true; }
		}

		public bool ChangeJobLevelSpecified
		{
			get { return true; }
		}

		public bool ShouHuIdSpecified
		{
			get { return true; }
		}

		public bool StarCountSpecified
		{
			get { return true; }
		}

		public bool ActivityAvatarIdSpecified
		{
			get { return true; }
		}

		/// <summary>
		/// False only while ServerName is null; any assigned string makes it true.
		/// </summary>
		public bool ServerNameSpecified
		{
			get { return this.ServerName != default(string); }
		}

		public bool IsInOtherWorldSpecified
		{
			get { return true; }
		}

		public bool PartnerDateSpecified
		{
			get { return true; }
		}

		public bool PartnerMenpaiSpecified
		{
			get { return true; }
		}

		public bool CurTalkBubbleIDSpecified
		{
			get { return true; }
		}

		public bool CurHeadWearIDSpecified
		{
			get { return true; }
		}

		public bool XingHunSelectIdSpecified
		{
			get { return true; }
		}

		public bool StarSoulStepLevelSpecified
		{
			get { return true; }
		}

		public bool ChaoFanXunBaoValueSpecified
		{
			get { return true; }
		}

		#endregion
	}
}
