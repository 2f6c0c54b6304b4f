/*
 * Defines two protobuf-net message contracts nested in GC_DispatchEventList that carry a player's
 * combat stats, identity, team and guild state and appearance ids: GC_DetailAttribute_Other,
 * marked Message( 96 ), and GC_DetailAttribute_Ladder, marked Message( 97 ). Each public field is
 * bound by its ProtoMember number, and protobuf-net writes members in ascending number order and
 * matches them back by number when reading. During serialization protobuf-net reads the
 * XxxSpecified getters in each 解串检查 region to decide whether member Xxx is written. Other has such
 * a getter for every scalar and string member, while Ladder has them only for numbers 1 to 17. The
 * two types share most numbers but differ at 25, 28 and 70 to 73, so a payload must be decoded
 * with the type that encoded it.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Shark {
		// 事件列表
		public partial class GC_DispatchEventList
		{
			// 打包属性——其他玩家
			[ Message( 96 ) ]
			[ ProtoContract() ]
			public class GC_DetailAttribute_Other
			{
				/// <summary>        基本属性         生命(HpMax)    */ </summary>
				[ ProtoMember( 1, IsRequired = false ) ]
				public Int64			HpMax;
				/// <summary>        基本属性         物理攻击(PAttack)    */ </summary>
				[ ProtoMember( 2, IsRequired = false ) ]
				public int				PAttack;
				/// <summary>        基本属性         魔法攻击(MAttack)    */ </summary>
				[ ProtoMember( 3, IsRequired = false ) ]
				public int				MAttack;
				/// <summary>        基本属性         物理防御(PMDefence)    */ </summary>
				[ ProtoMember( 4, IsRequired = false ) ]
				public int				PMDefence;
				/// <summary>        基本属性         命中(Critical)    */ </summary>
				[ ProtoMember( 5, IsRequired = false ) ]
				public int				Critical;
				/// <summary>        基本属性        会心(Hit)    */ </summary>
				[ ProtoMember( 6, IsRequired = false ) ]
				public int				Hit;
				/// <summary>        基本属性         闪避(Miss)    */ </summary>
				[ ProtoMember( 7, IsRequired = false ) ]
				public int				Miss;
				/// <summary>        基本属性         攻击速度(AttackSpeed)    */ </summary>
				[ ProtoMember( 8, IsRequired = false ) ]
				public float			AttackSpeed;

				// 移动速度
				[ ProtoMember( 9, IsRequired = false ) ]
				public float			MoveSpeed;
				
				/// <summary>
				/// Wire numbers 1 to 80 identify each field, and the reading side must use the same
				/// numbers. Renumbering, or reusing a number for another type, breaks decoding of
				/// existing messages.
				/// </summary>
				[ ProtoMember( 10, IsRequired = false ) ]
				public int				ElemAttack;
				[ ProtoMember( 11, IsRequired = false ) ]
				public int				ElemDefence;
				[ ProtoMember( 12, IsRequired = false ) ]
				public int				DamageIncPercent;
				[ ProtoMember( 13, IsRequired = false ) ]
				public int				PMDamageDecPercent;
				[ ProtoMember( 14, IsRequired = false ) ]
				public int				CritDamInc;
				[ ProtoMember( 15, IsRequired = false ) ]
				public int				CritDamDec;
				/// <summary>
				/// From number 16 on, the field tag no longer fits in one byte. The tag is (number
				/// &lt;&lt; 3) | wire type, and 16 &lt;&lt; 3 = 128 already needs a second varint
				/// byte, so each member from here on costs one byte more than members 1 to 15.
				/// </summary>
				[ ProtoMember( 16, IsRequired = false ) ]
				public int				HuiXinHitRate;
				[ ProtoMember( 17, IsRequired = false ) ]
				public int				HXDamageIncPercent;
				/// <summary>
				/// MenPai, like the other int members, is written as a plain varint. A negative
				/// value is sign-extended to 64 bits, so -1 takes ten value bytes, while 0 to 127
				/// take one.
				/// </summary>
				[ ProtoMember( 18, IsRequired = false ) ]
				public int				MenPai;
				/// <summary>
				/// A null string has nothing to write. UserNameSpecified below therefore skips it
				/// only when it is null, and an empty string is still sent.
				/// </summary>
				[ ProtoMember( 19, IsRequired = false ) ]
				public string			UserName;
				/// <summary>
				/// Level is always written because LevelSpecified returns true. With Level = 0 the
				/// encoding is tag 160, written as two bytes, plus a single 0 byte, so three bytes
				/// in total.
				/// </summary>
				[ ProtoMember( 20, IsRequired = false ) ]
				public int				Level;
				[ ProtoMember( 21, IsRequired = false ) ]
				public int				ObjId;
				/// <summary>
				/// Guid, like HpMax and CombatPower, is 64-bit. Narrowing it to int would change
				/// the wire type and drop the high bits.
				/// </summary>
				[ ProtoMember( 22, IsRequired = false ) ]
				public Int64			Guid;
				/// <summary>
				/// TeamId and TeamMemberCount are separate fields. Nothing in this class checks
				/// that they agree with each other or with the entries received.
				/// </summary>
				[ ProtoMember( 23, IsRequired = false ) ]
				public int				TeamId;
				[ ProtoMember( 24, IsRequired = false ) ]
				public int				TeamMemberCount;
				/// <summary>
				/// The list is created up front so it is never null after construction. On
				/// decoding, protobuf-net adds the received items to this instance.
				/// </summary>
				[ ProtoMember( 25, IsRequired = false ) ]
				public List<GC_SearchFriend_Ret.ChatShowEquip> OtherEquipList = new List<GC_SearchFriend_Ret.ChatShowEquip>( );
				/// <summary>
				/// TeamMemberRequest is a bool written as a varint 0 or 1. Because its Specified
				/// getter returns true, false is still sent: tag 208 in two bytes plus 0x00, three
				/// bytes in total.
				/// </summary>
				[ ProtoMember( 26, IsRequired = false ) ]
				public bool				TeamMemberRequest;
				[ ProtoMember( 27, IsRequired = false ) ] 
				public int				CurrentTitle;
				/// <summary>
				/// This is initialized the same way as OtherEquipList.
				/// </summary>
				[ ProtoMember( 28, IsRequired = false ) ]
				public List<GC_SearchFriend_Ret.AvatarColorInfo> AvatarColorInfo = new List<GC_SearchFriend_Ret.AvatarColorInfo>( );
				/// <summary>
				/// GuildName behaves like UserName. It is null until assigned, and the null check
				/// in GuildNameSpecified keeps a null guild name off the wire.
				/// </summary>
				[ ProtoMember( 29, IsRequired = false ) ]
				public string			GuildName;
				[ ProtoMember( 30, IsRequired = false ) ]
				public int				GuildPosition;
				[ ProtoMember( 31, IsRequired = false ) ]
				public int				TattooLevel;
				[ ProtoMember( 32, IsRequired = false ) ]
				public bool				AvatarColorChange;
				/// <summary>
				/// AvatarColorChange is a flag sent next to the AvatarColorInfo list at 28. The
				/// class does not link the two, so a sender sets each one on its own.
				/// </summary>
				[ ProtoMember( 33, IsRequired = false ) ]
				public int				BigLevel;
				[ ProtoMember( 34, IsRequired = false ) ]
				public int				SmallLevel;
				[ ProtoMember( 35, IsRequired = false ) ]
				public int				ClothModelId;
				[ ProtoMember( 36, IsRequired = false ) ]
				public int				WeaponModelId;
				[ ProtoMember( 37, IsRequired = false ) ]
				public int				ChangeJobLevel;
				[ ProtoMember( 38, IsRequired = false ) ]
				public Int64 CombatPower;
				[ ProtoMember( 39, IsRequired = false ) ]
				public int				AttackType;
				[ ProtoMember( 40, IsRequired = false ) ]
				public int				PMAttack;
				/// <summary>
				/// WingId and the model ids at 35 and 36 are plain ints. This class attaches no
				/// range or lookup rule to them.
				/// </summary>
				[ ProtoMember( 41, IsRequired = false) ] 
				public int 			WingId;
				[ ProtoMember( 42, IsRequired = false) ] 
				public int				Penetrate;
				[ ProtoMember( 43, IsRequired = false) ]
				public int 			Tenacity;
				[ ProtoMember( 44, IsRequired = false) ] 
				public int				DamageDec;
				[ ProtoMember( 45, IsRequired = false) ] 
				public int	   		DamageInc;
				[ ProtoMember( 46, IsRequired = false) ] 
				public int	   		ShanBiLv;
				[ ProtoMember( 47, IsRequired = false) ] 
				public	bool			GuildMemberRequest;	
				[ ProtoMember( 48, IsRequired = false) ] 
				public int	   			DamageIncPercent1;
				[ ProtoMember( 49, IsRequired = false) ] 
				public int 			DamageIncPercent2;
				[ ProtoMember( 50 , IsRequired = false)] 
				public int 			DamageIncPercent3;
				[ ProtoMember( 51 , IsRequired = false)] 
				public int 			DamageIncPercent4;
				[ ProtoMember( 52 , IsRequired = false)] 
				public int 			DamageIncPercent5;
				[ ProtoMember( 53 , IsRequired = false)] 
				public int 			DamageIncPercent6;
				[ ProtoMember( 54 , IsRequired = false)] 
				public int 			DamageIncPercent7;
				[ ProtoMember( 55, IsRequired = false) ] 
				public int 			DamageIncPercent8;

				/// <summary>
				/// PMDamageDecPercent has seven numbered slots against eight for DamageIncPercent,
				/// so number 62 ends this run and 63 starts the block members.
				/// </summary>
				[ ProtoMember( 56 , IsRequired = false)] 
				public int 			PMDamageDecPercent1;
				[ ProtoMember( 57 , IsRequired = false)] 
				public int 			PMDamageDecPercent2;
				[ ProtoMember( 58 , IsRequired = false)] 
				public int 			PMDamageDecPercent3;
				[ ProtoMember( 59 , IsRequired = false)] 
				public int 			PMDamageDecPercent4;
				[ ProtoMember( 60 , IsRequired = false)] 
				public int 			PMDamageDecPercent5;
				[ ProtoMember( 61 , IsRequired = false)] 
				public int 			PMDamageDecPercent6;
				[ ProtoMember( 62 , IsRequired = false)] 
				public int 			PMDamageDecPercent7;

				/// <summary>
				/// These single-line declarations are bound by their ProtoMember number alone.
				/// Moving or reformatting a line does not change how it is encoded.
				/// </summary>
				[ ProtoMember( 63, IsRequired = false) ] 	public int 			BlockPercent;

				[ ProtoMember( 64, IsRequired = false) ] 	public int 			BlockIncPerent;

				[ ProtoMember( 65, IsRequired = false) ] 	public int 			BlockDecPercent;

				[ ProtoMember( 66, IsRequired = false) ] 	public int 			PenetrationPercent;

				/// <summary>
				/// ActivityAvatarId and NormalBattleHealing, at 67 and 68, carry the same numbers
				/// and types in GC_DetailAttribute_Ladder.
				/// </summary>
				[ ProtoMember( 67, IsRequired = false) ] 	public int 			ActivityAvatarId;


				[ ProtoMember( 68, IsRequired = false) ] 	public int 			NormalBattleHealing;		
				
				/// <summary>
				/// Number 69 is the last number in this run that both message types assign to the
				/// same member with the same type.
				/// </summary>
				[ ProtoMember( 69, IsRequired = false) ] 	public int 			SkillDamageDelPercent;
				
				/// <summary>
				/// Here PartnerName is number 70 and DeCritical is 71. GC_DetailAttribute_Ladder
				/// places these differently, so the two messages are not interchangeable on the
				/// wire.
				/// </summary>
				[ ProtoMember( 70, IsRequired = false) ] 	public string 			PartnerName;

				/// <summary>
				/// Numbers 71 to 73 here are DeCritical, SkillDamageIncPercent and AttackRecoverHp.
				/// In GC_DetailAttribute_Ladder they sit at 70 to 72.
				/// </summary>
				[ ProtoMember( 71, IsRequired= false ) ]	public int			DeCritical;
				[ ProtoMember( 72, IsRequired= false ) ]	public int			SkillDamageIncPercent;
				[ ProtoMember( 73, IsRequired= false ) ]	public int			AttackRecoverHp;
				/// <summary>
				/// The XuanMing, ChunYang and WuJi attack and defence pairs take consecutive
				/// numbers 74 to 79, attack on the even number and defence on the odd one.
				/// </summary>
				[ ProtoMember(74, IsRequired = false)]	public int XuanMingAttack;
				[ ProtoMember(75, IsRequired = false)]	public int XuanMingDefence;
				[ ProtoMember(76, IsRequired = false)]	public int ChunYangAttack;
				[ ProtoMember(77, IsRequired = false)]	public int ChunYangDefence;
				[ ProtoMember(78, IsRequired = false)]	public int WuJiAttack;
				[ ProtoMember(79, IsRequired = false)]	public int WuJiDefence;

				/// <summary>
				/// Number 80 is the highest number in use. Its tag, 640, still fits in two bytes,
				/// and any number up to 2047 would too.
				/// </summary>
				[ ProtoMember(80, IsRequired = false)]	public int HeadPeiShiId;

			    #region 解串检查

			    /// <summary>
			    /// The getters in this region follow the protobuf-net "Specified" convention.
			    /// Value-type members return true, so they are always written, zeros included.
			    /// String members return true only when they are non-null.
			    /// </summary>
			    public bool HpMaxSpecified
			    {
			        // The getter takes no account of the value, so HpMax = 0 is still written as
			        // tag 0x08 followed by 0x00. That is two bytes for field 1 on every send.
			        get
			        {
			            var _x = HpMax;
			            return true;
			        }
			    }

			    /// <summary>
			    /// The getters have no setter, so decoding cannot mark which members actually
			    /// arrived. A member that was sent as 0 and one that was never sent both read back
			    /// as 0.
			    /// </summary>
			    public bool PAttackSpecified
			    {
			        get
			        {
			            var _x = PAttack;
			            return true;
			        }
			    }

			    public bool MAttackSpecified
			    {
			        get
			        {
			            var _x = MAttack;
			            return true;
			        }
			    }

			    public bool PMDefenceSpecified
			    {
			        get
			        {
			            var _x = PMDefence;
			            return true;
			        }
			    }

			    public bool CriticalSpecified
			    {
			        get
			        {
			            var _x = Critical;
			            return true;
			        }
			    }

			    public bool HitSpecified
			    {
			        get
			        {
			            var _x = Hit;
			            return true;
			        }
			    }

			    public bool MissSpecified
			    {
			        get
			        {
			            var _x = Miss;
			            return true;
			        }
			    }

			    /// <summary>
			    /// AttackSpeed is a float, written with fixed 32-bit encoding. With tag 69 (8
			    /// &lt;&lt; 3 | 5) the field always costs five bytes, whatever its value.
			    /// </summary>
			    public bool AttackSpeedSpecified
			    {
			        get
			        {
			            var _x = AttackSpeed;
			            return true;
			        }
			    }

			    public bool MoveSpeedSpecified
			    {
			        get
			        {
			            var _x = MoveSpeed;
			            return true;
			        }
			    }

			    /// <summary>
			    /// Getters with a constant true make zero-valued stats explicit on the wire, at the
			    /// cost of about two or three bytes for each of them.
			    /// </summary>
			    public bool ElemAttackSpecified
			    {
			        get
			        {
			            var _x = ElemAttack;
			            return true;
			        }
			    }

			    public bool ElemDefenceSpecified
			    {
			        get
			        {
			            var _x = ElemDefence;
			            return true;
			        }
			    }

			    public bool DamageIncPercentSpecified
			    {
			        get
			        {
			            var _x = DamageIncPercent;
			            return true;
			        }
			    }

			    public bool PMDamageDecPercentSpecified
			    {
			        get
			        {
			            var _x = PMDamageDecPercent;
			            return true;
			        }
			    }


			    public bool CritDamIncSpecified
			    {
			        get
			        {
			            var _x = CritDamInc;
			            return true;
			        }
			    }

			    public bool CritDamDecSpecified
			    {
			        get
			        {
			            var _x = CritDamDec;
			            return true;
			        }
			    }

			    public bool HuiXinHitRateSpecified
			    {
			        get
			        {
			            var _x = HuiXinHitRate;
			            return true;
			        }
			    }

			    public bool HXDamageIncPercentSpecified
			    {
			        get
			        {
			            var _x = HXDamageIncPercent;
			            return true;
			        }
			    }

			    /// <summary>
			    /// MenPaiSpecified returns true even for 0, so a receiver always sees an explicit
			    /// MenPai entry.
			    /// </summary>
			    public bool MenPaiSpecified
			    {
			        get
			        {
			            var _x = MenPai;
			            return true;
			        }
			    }

			    /// <summary>
			    /// Only null suppresses UserName. "" is still written.
			    /// </summary>
			    public bool UserNameSpecified
			    {
			        get
			        {
			            // Example: UserName = "" gives tag 154 in two bytes plus a length byte of
			            // 0, three bytes in total. UserName = "abc" gives 2 + 1 + 3 = 6 bytes.
			            // UserName = null writes nothing, and on decode the field stays null.
			            return UserName != null;
			        }
			    }

			    public bool LevelSpecified
			    {
			        get
			        {
			            var _x = Level;
			            return true;
			        }
			    }

			    public bool ObjIdSpecified
			    {
			        get
			        {
			            var _x = ObjId;
			            return true;
			        }
			    }

			    /// <summary>
			    /// Guid is a 64-bit varint, so its size depends on magnitude. A value of 2^40 needs
			    /// 41 bits, which spread over 7-bit groups gives six value bytes.
			    /// </summary>
			    public bool GuidSpecified
			    {
			        get
			        {
			            var _x = Guid;
			            return true;
			        }
			    }

			    public bool TeamIdSpecified
			    {
			        get
			        {
			            var _x = TeamId;
			            return true;
			        }
			    }

			    public bool TeamMemberCountSpecified
			    {
			        get
			        {
			            var _x = TeamMemberCount;
			            return true;
			        }
			    }

			    /// <summary>
			    /// Because this returns true, false is sent explicitly, so a reader that merges
			    /// into an existing instance has a stale true overwritten.
			    /// </summary>
			    public bool TeamMemberRequestSpecified
			    {
			        get
			        {
			            var _x = TeamMemberRequest;
			            return true;
			        }
			    }

			    public bool CurrentTitleSpecified
			    {
			        get
			        {
			            var _x = CurrentTitle;
			            return true;
			        }
			    }

			    /// <summary>
			    /// GuildName is suppressed only when null.
			    /// </summary>
			    public bool GuildNameSpecified
			    {
			        get
			        {
			            // Unlike the value-type getters, this one depends on the field's content,
			            // so GuildName is the only member in this range whose presence on the wire
			            // varies.
			            return GuildName != null;
			        }
			    }

			    public bool GuildPositionSpecified
			    {
			        get
			        {
			            var _x = GuildPosition;
			            return true;
			        }
			    }

			    public bool TattooLevelSpecified
			    {
			        get
			        {
			            var _x = TattooLevel;
			            return true;
			        }
			    }

			    public bool AvatarColorChangeSpecified
			    {
			        get
			        {
			            var _x = AvatarColorChange;
			            return true;
			        }
			    }

			    public bool BigLevelSpecified
			    {
			        get
			        {
			            var _x = BigLevel;
			            return true;
			        }
			    }

			    public bool SmallLevelSpecified
			    {
			        get
			        {
			            var _x = SmallLevel;
			            return true;
			        }
			    }

			    public bool ClothModelIdSpecified
			    {
			        get
			        {
			            var _x = ClothModelId;
			            return true;
			        }
			    }

			    public bool WeaponModelIdSpecified
			    {
			        get
			        {
			            var _x = WeaponModelId;
			            return true;
			        }
			    }

			    public bool ChangeJobLevelSpecified
			    {
			        get
			        {
			            var _x = ChangeJobLevel;
			            return true;
			        }
			    }

			    /// <summary>
			    /// CombatPower is always written, even at 0, and uses the same 64-bit varint
			    /// encoding as HpMax and Guid.
			    /// </summary>
			    public bool CombatPowerSpecified
			    {
			        get
			        {
			            var _x = CombatPower;
			            return true;
			        }
			    }

			    public bool AttackTypeSpecified
			    {
			        get
			        {
			            var _x = AttackType;
			            return true;
			        }
			    }


			    public bool PMAttackSpecified
			    {
			        get
			        {
			            var _x = PMAttack;
			            return true;
			        }
			    }

			    public bool WingIdSpecified
			    {
			        get
			        {
			            var _x = WingId;
			            return true;
			        }
			    }

			    public bool PenetrateSpecified
			    {
			        get
			        {
			            var _x = Penetrate;
			            return true;
			        }
			    }

			    public bool TenacitySpecified
			    {
			        get
			        {
			            var _x = Tenacity;
			            return true;
			        }
			    }

			    public bool DamageDecSpecified
			    {
			        get
			        {
			            var _x = DamageDec;
			            return true;
			        }
			    }

			    public bool DamageIncSpecified
			    {
			        get
			        {
			            var _x = DamageInc;
			            return true;
			        }
			    }

			    public bool ShanBiLvSpecified
			    {
			        get
			        {
			            var _x = ShanBiLv;
			            return true;
			        }
			    }

			    /// <summary>
			    /// GuildMemberRequest follows the same rule as TeamMemberRequest: an explicit false
			    /// is always written.
			    /// </summary>
			    public bool GuildMemberRequestSpecified
			    {
			        get
			        {
			            var _x = GuildMemberRequest;
			            return true;
			        }
			    }

			    /// <summary>
			    /// Each of DamageIncPercent1 to 8 has its own getter. A new numbered member that
			    /// should always be written needs its own XxxSpecified property, named exactly
			    /// after the field.
			    /// </summary>
			    public bool DamageIncPercent1Specified
			    {
			        get
			        {
			            var _x = DamageIncPercent1;
			            return true;
			        }
			    }

			    public bool DamageIncPercent2Specified
			    {
			        get
			        {
			            var _x = DamageIncPercent2;
			            return true;
			        }
			    }

			    public bool DamageIncPercent3Specified
			    {
			        get
			        {
			            var _x = DamageIncPercent3;
			            return true;
			        }
			    }

			    public bool DamageIncPercent4Specified
			    {
			        get
			        {
			            var _x = DamageIncPercent4;
			            return true;
			        }
			    }

			    public bool DamageIncPercent5Specified
			    {
			        get
			        {
			            var _x = DamageIncPercent5;
			            return true;
			        }
			    }

			    public bool DamageIncPercent6Specified
			    {
			        get
			        {
			            var _x = DamageIncPercent6;
			            return true;
			        }
			    }

			    public bool DamageIncPercent7Specified
			    {
			        get
			        {
			            var _x = DamageIncPercent7;
			            return true;
			        }
			    }

			    public bool DamageIncPercent8Specified
			    {
			        get
			        {
			            var _x = DamageIncPercent8;
			            return true;
			        }
			    }


			    /// <summary>
			    /// The PMDamageDecPercent getters cover suffixes 1 to 7, one for each field in that
			    /// run.
			    /// </summary>
			    public bool PMDamageDecPercent1Specified
			    {
			        get
			        {
			            var _x = PMDamageDecPercent1;
			            return true;
			        }
			    }

			    public bool PMDamageDecPercent2Specified
			    {
			        get
			        {
			            var _x = PMDamageDecPercent2;
			            return true;
			        }
			    }

			    public bool PMDamageDecPercent3Specified
			    {
			        get
			        {
			            var _x = PMDamageDecPercent3;
			            return true;
			        }
			    }

			    public bool PMDamageDecPercent4Specified
			    {
			        get
			        {
			            var _x = PMDamageDecPercent4;
			            return true;
			        }
			    }

			    public bool PMDamageDecPercent5Specified
			    {
			        get
			        {
			            var _x = PMDamageDecPercent5;
			            return true;
			        }
			    }

			    public bool PMDamageDecPercent6Specified
			    {
			        get
			        {
			            var _x = PMDamageDecPercent6;
			            return true;
			        }
			    }

			    public bool PMDamageDecPercent7Specified
			    {
			        get
			        {
			            var _x = PMDamageDecPercent7;
			            return true;
			        }
			    }

			    public bool BlockPercentSpecified
			    {
			        get
			        {
			            var _x = BlockPercent;
			            return true;
			        }
			    }

			    /// <summary>
			    /// The property name must match the member name exactly, BlockIncPerent as spelled,
			    /// or protobuf-net will not pair it with the field.
			    /// </summary>
			    public bool BlockIncPerentSpecified
			    {
			        get
			        {
			            var _x = BlockIncPerent;
			            return true;
			        }
			    }

			    public bool BlockDecPercentSpecified
			    {
			        get
			        {
			            var _x = BlockDecPercent;
			            return true;
			        }
			    }

			    public bool PenetrationPercentSpecified
			    {
			        get
			        {
			            var _x = PenetrationPercent;
			            return true;
			        }
			    }

			    /// <summary>
			    /// ActivityAvatarId is written at 67 even when 0, so a receiver can read an
			    /// explicit zero there.
			    /// </summary>
			    public bool ActivityAvatarIdSpecified
			    {
			        get
			        {
			            var _x = ActivityAvatarId;
			            return true;
			        }
			    }

			    public bool NormalBattleHealingSpecified
			    {
			        get
			        {
			            var _x = NormalBattleHealing;
			            return true;
			        }
			    }

			    public bool SkillDamageDelPercentSpecified
			    {
			        get
			        {
			            var _x = SkillDamageDelPercent;
			            return true;
			        }
			    }

			    /// <summary>
			    /// PartnerName is suppressed only when null.
			    /// </summary>
			    public bool PartnerNameSpecified
			    {
			        get
			        {
			            // PartnerName is the only string above number 29. Null leaves number 70
			            // absent, and any non-null value, "" included, is written with a length
			            // prefix.
			            return PartnerName != null;
			        }
			    }

			    public bool DeCriticalSpecified
			    {
			        get
			        {
			            var _x = DeCritical;
			            return true;
			        }
			    }

			    public bool SkillDamageIncPercentSpecified
			    {
			        get
			        {
			            var _x = SkillDamageIncPercent;
			            return true;
			        }
			    }

			    /// <summary>
			    /// AttackRecoverHp is at 73 in this class. The getter is tied to the member name,
			    /// not the number, so renumbering alone would not need a change here.
			    /// </summary>
			    public bool AttackRecoverHpSpecified
			    {
			        get
			        {
			            var _x = AttackRecoverHp;
			            return true;
			        }
			    }

			    /// <summary>
			    /// The six getters for 74 to 79 make each elemental pair always present, zero
			    /// included.
			    /// </summary>
			    public bool XuanMingAttackSpecified
			    {
			        get
			        {
			            var _x = XuanMingAttack;
			            return true;
			        }
			    }

			    public bool XuanMingDefenceSpecified
			    {
			        get
			        {
			            var _x = XuanMingDefence;
			            return true;
			        }
			    }

			    public bool ChunYangAttackSpecified
			    {
			        get
			        {
			            var _x = ChunYangAttack;
			            return true;
			        }
			    }

			    public bool ChunYangDefenceSpecified
			    {
			        get
			        {
			            var _x = ChunYangDefence;
			            return true;
			        }
			    }

			    public bool WuJiAttackSpecified
			    {
			        get
			        {
			            var _x = WuJiAttack;
			            return true;
			        }
			    }

			    public bool WuJiDefenceSpecified
			    {
			        get
			        {
			            var _x = WuJiDefence;
			            return true;
			        }
			    }

			    /// <summary>
			    /// HeadPeiShiId, wire number 80, is always serialized, zero included.
			    /// </summary>
			    public bool HeadPeiShiIdSpecified
			    {
			        get
			        {
			            var _x = HeadPeiShiId;
			            return true;
			        }
			    }

			    #endregion
			}

			// 打包属性——其他玩家
			[ Message( 97 ) ]
			[ ProtoContract() ]
			public partial class GC_DetailAttribute_Ladder
			{
				/// <summary>        基本属性         生命(HpMax)    */ </summary>
				[ ProtoMember( 1, IsRequired = false ) ]	public Int64			HpMax;
				/// <summary>        基本属性         物理攻击(PAttack)    */ </summary>
				[ ProtoMember( 2, IsRequired = false ) ]	public int				PAttack;
				/// <summary>        基本属性         魔法攻击(MAttack)    */ </summary>
				[ ProtoMember( 3, IsRequired = false ) ]	public int				MAttack;
				/// <summary>        基本属性         物理防御(PMDefence)    */ </summary>
				[ ProtoMember( 4, IsRequired = false ) ]	public int				PMDefence;
				/// <summary>        基本属性         命中(Critical)    */ </summary>
				[ ProtoMember( 5, IsRequired = false ) ]	public int				Critical;
				/// <summary>        基本属性        会心(Hit)    */ </summary>
				[ ProtoMember( 6, IsRequired = false ) ]	public int				Hit;
				/// <summary>        基本属性         闪避(Miss)    */ </summary>
				[ ProtoMember( 7, IsRequired = false ) ]	public int				Miss;
				/// <summary>        基本属性         攻击速度(AttackSpeed)    */ </summary>
				[ ProtoMember( 8, IsRequired = false ) ]	public float			AttackSpeed;			
				// 移动速度
				[ ProtoMember( 9, IsRequired = false ) ]	public float			MoveSpeed;				
				/// <summary>
				/// This follows the same numbering as GC_DetailAttribute_Other up to 24. Numbers 25
				/// and 28, the equipment and avatar color lists, are absent here, so a decoder of
				/// this type skips them if they arrive.
				/// </summary>
				[ ProtoMember( 10, IsRequired = false ) ]	public int				ElemAttack;				
				/// <summary>
				/// Numbers 10 to 24 here match GC_DetailAttribute_Other in name, number and type,
				/// so this prefix decodes the same under either class.
				/// </summary>
				[ ProtoMember( 11, IsRequired = false ) ]	public int				ElemDefence;			
				[ ProtoMember( 12, IsRequired = false ) ]	public int				DamageIncPercent;		
				[ ProtoMember( 13, IsRequired = false ) ]	public int				PMDamageDecPercent;		
				[ ProtoMember( 14, IsRequired = false ) ]	public int				CritDamInc;				
				[ ProtoMember( 15, IsRequired = false ) ]	public int				CritDamDec;				
				[ ProtoMember( 16, IsRequired = false ) ]	public int				HuiXinHitRate;			
				[ ProtoMember( 17, IsRequired = false ) ]	public int				HXDamageIncPercent;		
				[ ProtoMember( 18, IsRequired = false ) ]	public int				MenPai;					
				/// <summary>
				/// UserName has no UserNameSpecified in this class, so protobuf-net's default rule
				/// decides whether it is written instead of a null check written here.
				/// </summary>
				[ ProtoMember( 19, IsRequired = false ) ]	public string			UserName;				
				[ ProtoMember( 20, IsRequired = false ) ]	public int				Level;					
				[ ProtoMember( 21, IsRequired = false ) ]	public int				ObjId;					
				/// <summary>
				/// Guid at 22 is Int64 in both classes, so the wire types agree.
				/// </summary>
				[ ProtoMember( 22, IsRequired = false ) ]	public Int64			Guid;					
				[ ProtoMember( 23, IsRequired = false ) ]	public int				TeamId;					
				[ ProtoMember( 24, IsRequired = false ) ]	public int				TeamMemberCount;		
				/// <summary>
				/// Number 25 is deliberately not used here. Assigning it to a different type later
				/// would clash with GC_DetailAttribute_Other's equipment list if payloads are
				/// mixed.
				/// </summary>
				[ ProtoMember( 26, IsRequired = false ) ]	public bool				TeamMemberRequest;		
				[ ProtoMember( 27, IsRequired = false ) ] 	public int				CurrentTitle;			               					
				/// <summary>
				/// Number 28 is skipped here as well.
				/// </summary>
				[ ProtoMember( 29, IsRequired = false ) ] 	public string			GuildName;				
				[ ProtoMember( 30, IsRequired = false ) ] 	public int				GuildPosition;			
				[ ProtoMember( 31, IsRequired = false ) ] 	public int				TattooLevel;			
				/// <summary>
				/// From 18 on, a bool such as AvatarColorChange has no Specified getter here, so
				/// false is not written. A fresh instance decodes it as false anyway.
				/// </summary>
				[ ProtoMember( 32, IsRequired = false ) ] 	public bool				AvatarColorChange;		
				[ ProtoMember( 33, IsRequired = false ) ] 	public int				BigLevel;				
				[ ProtoMember( 34, IsRequired = false ) ] 	public int				SmallLevel;				
				[ ProtoMember( 35, IsRequired = false ) ] 	public int				ClothModelId;			
				[ ProtoMember( 36, IsRequired = false ) ] 	public int				WeaponModelId;			
				[ ProtoMember( 37, IsRequired = false ) ] 	public int				ChangeJobLevel;			
				/// <summary>
				/// CombatPower is 64-bit, matching wire number 38 in GC_DetailAttribute_Other.
				/// </summary>
				[ ProtoMember( 38, IsRequired = false ) ] 	public Int64				CombatPower;			
				/// <summary>
				/// AttackType and the members after it match GC_DetailAttribute_Other by number
				/// through 69.
				/// </summary>
				[ ProtoMember( 39, IsRequired = false ) ] 	public int				AttackType;				
				[ ProtoMember( 40, IsRequired = false ) ] 	public int				PMAttack;				
				[ ProtoMember( 41, IsRequired = false) ] 	public int 				WingId;					
				[ ProtoMember( 42, IsRequired = false) ] 	public int				Penetrate;				
				[ ProtoMember( 43, IsRequired = false) ] 	public int 				Tenacity;				
				[ ProtoMember( 44, IsRequired = false) ] 	public int				DamageDec;				
				[ ProtoMember( 45, IsRequired = false) ] 	public int	   			DamageInc;				
				[ ProtoMember( 46, IsRequired = false) ] 	public int	   			ShanBiLv;				
				[ ProtoMember( 47, IsRequired = false) ] 	public	bool			GuildMemberRequest;		
				/// <summary>
				/// These runs use the same numbers, 48 to 62, as in GC_DetailAttribute_Other, so
				/// values in this range move between the two types without remapping.
				/// </summary>
				[ ProtoMember( 48, IsRequired = false) ] 	public int	   			DamageIncPercent1;		
				[ ProtoMember( 49, IsRequired = false) ] 	public int 				DamageIncPercent2;		
				[ ProtoMember( 50 , IsRequired = false)] 	public int 				DamageIncPercent3;		
				[ ProtoMember( 51 , IsRequired = false)] 	public int 				DamageIncPercent4;		
				[ ProtoMember( 52 , IsRequired = false)] 	public int 				DamageIncPercent5;		
				[ ProtoMember( 53 , IsRequired = false)] 	public int 				DamageIncPercent6;		
				[ ProtoMember( 54 , IsRequired = false)] 	public int 				DamageIncPercent7;		
				[ ProtoMember( 55, IsRequired = false) ] 	public int 				DamageIncPercent8;		
				[ ProtoMember( 56 , IsRequired = false)] 	public int 				PMDamageDecPercent1;	
				[ ProtoMember( 57 , IsRequired = false)] 	public int 				PMDamageDecPercent2;	
				[ ProtoMember( 58 , IsRequired = false)] 	public int 				PMDamageDecPercent3;	
				[ ProtoMember( 59 , IsRequired = false)] 	public int 				PMDamageDecPercent4;	
				[ ProtoMember( 60 , IsRequired = false)] 	public int 				PMDamageDecPercent5;	
				[ ProtoMember( 61 , IsRequired = false)] 	public int 				PMDamageDecPercent6;	
				[ ProtoMember( 62 , IsRequired = false)] 	public int 				PMDamageDecPercent7;	
				/// <summary>
				/// BlockIncPerent keeps the same spelling as in GC_DetailAttribute_Other. Renaming
				/// it in only one class would not change the wire, since members are matched by
				/// number, but it would break the match with any Specified getter.
				/// </summary>
				[ ProtoMember( 63, IsRequired = false) ] 	public int 				BlockPercent;			
				[ ProtoMember( 64, IsRequired = false) ] 	public int 				BlockIncPerent;			
				[ ProtoMember( 65, IsRequired = false) ] 	public int 				BlockDecPercent;		
				[ ProtoMember( 66, IsRequired = false) ] 	public int 				PenetrationPercent;		
				[ ProtoMember( 67, IsRequired = false) ] 	public int 				ActivityAvatarId;        
				[ ProtoMember( 68, IsRequired = false) ] 	public int 				NormalBattleHealing;	
				/// <summary>
				/// Numbering diverges from GC_DetailAttribute_Other from 70 on. Here 70 is
				/// DeCritical, 71 SkillDamageIncPercent, 72 AttackRecoverHp and 73 PartnerName.
				/// Data encoded as one type and decoded as the other would land in the wrong
				/// fields.
				/// </summary>
				[ ProtoMember( 69, IsRequired = false) ] 	public int 				SkillDamageDelPercent;	
				/// <summary>
				/// DeCritical is at 70 here and at 71 in GC_DetailAttribute_Other. Code that copies
				/// values between the two types must go by name, not by number.
				/// </summary>
				[ ProtoMember( 70, IsRequired = false) ] 	public int 				DeCritical;				
				[ ProtoMember( 71, IsRequired = false) ] 	public int 				SkillDamageIncPercent;	
				[ ProtoMember( 72, IsRequired = false) ] 	public int 				AttackRecoverHp;		
				/// <summary>
				/// PartnerName is a string at 73 here. In GC_DetailAttribute_Other, 73 is an int,
				/// so the wire types differ too.
				/// </summary>
				[ ProtoMember( 73, IsRequired = false) ] 	public string 			PartnerName;					
				/// <summary>
				/// From 74 on, the numbers agree again with GC_DetailAttribute_Other.
				/// </summary>
				[ ProtoMember( 74, IsRequired = false)] 	public int 				XuanMingAttack;			
				/// <summary>
				/// The elemental pairs at 75 to 79 line up with GC_DetailAttribute_Other.
				/// </summary>
				[ ProtoMember( 75, IsRequired = false)] 	public int 				XuanMingDefence;
				[ ProtoMember( 76, IsRequired = false)] 	public int 				ChunYangAttack;	
				[ ProtoMember( 77, IsRequired = false)] 	public int 				ChunYangDefence;	
				[ ProtoMember( 78, IsRequired = false)] 	public int 				WuJiAttack;			
				[ ProtoMember( 79, IsRequired = false)] 	public int 				WuJiDefence;		
				/// <summary>
				/// HeadPeiShiId at 80 is the last member. Without a Specified getter, 0 is left off
				/// the wire here, while GC_DetailAttribute_Other always writes it.
				/// </summary>
				[ ProtoMember( 80, IsRequired = false)] 	public int 				HeadPeiShiId;			
				
				#region 解串检查
				/// <summary>
				/// Only wire numbers 1 to 17 get a Specified getter in this class. For these, zero
				/// is always written. Members after HXDamageIncPercent are left to protobuf-net's
				/// default handling, which omits them when they equal the type's default.
				/// </summary>
				public bool HpMaxSpecified 	{		  get		  {			 var _x = HpMax;			 return true;		  }	}
				/// <summary>
				/// These compact getters behave like the multi-line ones in
				/// GC_DetailAttribute_Other: each returns true whatever the member's value.
				/// </summary>
				public bool PAttackSpecified 	{		  get		  {			 var _x = PAttack;			 return true;		  }	}
				public bool MAttackSpecified 	{		  get		  {			 var _x = MAttack;			 return true;		  }	}
				public bool PMDefenceSpecified 	{		  get		  {			 var _x = PMDefence;			 return true;		  }	}
				public bool CriticalSpecified 	{		  get		  {			 var _x = Critical;			 return true;		  }	}
				public bool HitSpecified 			{		  get		  {			 var _x = Hit;			 return true;		  }	}
				public bool MissSpecified 			{		  get		  {			 var _x = Miss;			 return true;		  }	}
				/// <summary>
				/// AttackSpeed is a float. It is always written, 0f included.
				/// </summary>
				public bool AttackSpeedSpecified 	{		  get		  {			 var _x = AttackSpeed;			 return true;		  }	}
				/// <summary>
				/// MoveSpeed, like AttackSpeed, is a float that is always written with five bytes:
				/// a one-byte tag and four data bytes.
				/// </summary>
				public bool MoveSpeedSpecified 	{		  get		  {			 var _x = MoveSpeed;			 return true;		  }	}
				public bool ElemAttackSpecified 	{		  get		  {			 var _x = ElemAttack;			 return true;		  }	}
				public bool ElemDefenceSpecified 	{		  get		  {			 var _x = ElemDefence;			 return true;		  }	}
				/// <summary>
				/// The always-written range ends with HXDamageIncPercent.
				/// </summary>
				public bool DamageIncPercentSpecified 	{		  get		  {			 var _x = DamageIncPercent;			 return true;		  }	}
				/// <summary>
				/// PMDamageDecPercent at 13 is always written, but its numbered siblings at 56 to
				/// 62 have no getter here and are omitted when 0.
				/// </summary>
				public bool PMDamageDecPercentSpecified 	{		  get		  {			 var _x = PMDamageDecPercent;			 return true;		  }	}
				public bool CritDamIncSpecified 	{		  get		  {			 var _x = CritDamInc;			 return true;		  }	}
				public bool CritDamDecSpecified 	{		  get		  {			 var _x = CritDamDec;			 return true;		  }	}
				public bool HuiXinHitRateSpecified 	{		  get		  {			 var _x = HuiXinHitRate;			 return true;		  }	}
				/// <summary>
				/// This is the last Specified getter in the class. Example: with Level = 0 and
				/// MenPai = 0, GC_DetailAttribute_Other writes both members, while this class
				/// writes neither. A reader decoding into a fresh instance sees 0 in both cases.
				/// </summary>
				public bool HXDamageIncPercentSpecified 	{		  get		  {			 var _x = HXDamageIncPercent;			 return true;		  }	}
				#endregion
			}
		}
}
