/*
 * Defines protobuf-net message contracts nested in GC_DispatchEventList, each bound to a ushort
 * message id through MessageAttribute: ladder detail attributes, level and experience updates,
 * impact hits, mission sync and mission requests, skill and ShenTong upgrades, skill finish and a
 * cooldown list. Each type holds only public fields tagged with ProtoMemberAttribute, plus
 * read-only properties named after a field with Specified added, which protobuf-net consults when
 * deciding whether to write that field. Getters for value-type fields return true whatever the
 * value. Getters for string, byte array and nested-object fields return whether the field is
 * non-null. The types share no state and need no call order.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace Shark
{
    public partial class GC_DispatchEventList
    {
        public partial class GC_DetailAttribute_Ladder
        {
            #region Property Level

            /// <summary>
            /// Tag 25 must stay fixed because peers match fields by tag and not by name. The list
            /// starts empty rather than null, so handlers can iterate it even when the message
            /// carries no entries. protobuf-net appends decoded items to the existing list.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(25)]
            public System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.ChatShowEquip> OtherEquipList = new System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.ChatShowEquip>();

            /// <summary>
            /// Tag 28 follows the same rules as OtherEquipList: the tag stays fixed and the list
            /// starts empty.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(28)]
            public List<GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo> AvatarColorInfo = new List<GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo>();
        
            #endregion

            #region Property TestHasProperty

            /// <summary>
            /// protobuf-net checks a member named &lt;Field&gt;Specified to decide whether to write
            /// that field. For value-type fields in this class the getter always returns true, so
            /// the field is always written, even when it holds 0 or false.
            /// </summary>
            public bool MenPaiSpecified
            {
                // The getter only reads from the object, so protobuf-net can call it any number of
                // times while writing without changing MenPai or anything else.
                get
                {
                    // Set to true and never reassigned before the return, so the result is the
                    // same for every MenPai, including 0 and negative values.
                    bool bIsPropertySpecified = true;
                    int value = this.MenPai;
                    // A negative MenPai is still written. With protobuf-net's default int
                    // encoding, a negative int32 takes ten varint bytes, while a small positive
                    // value such as 3 takes one.
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// The string fields use a null test instead. A null UserName is left off the wire,
            /// while an empty string is still written.
            /// </summary>
            public bool UserNameSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    // Copying the reference into a local gives the null test one snapshot of
                    // UserName.
                    string value = this.UserName;
                    // Only null gives false. Whitespace such as " " is not trimmed or checked
                    // here, so it goes out as a one-byte UTF-8 string.
                    return (value != null);
                }
            }

            /// <summary>
            /// Level is sent on every write. A Level of 0 still produces the field key followed by
            /// a single zero byte for the value, rather than nothing.
            /// </summary>
            public bool LevelSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.Level;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// protobuf-net pairs this property with ObjId through the field name as spelled plus
            /// Specified. Renaming ObjId without renaming this property would leave the field
            /// without its check.
            /// </summary>
            public bool ObjIdSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.ObjId;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// Guid is a long, so 0 and values beyond int range are all reported as specified. For
            /// example, 3,000,000,000 needs 32 bits and is written as five varint bytes.
            /// </summary>
            public bool GuidSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    long value = this.Guid;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// A TeamId of 0 is written like any other id, so a receiver cannot treat a missing
            /// field as a signal about TeamId.
            /// </summary>
            public bool TeamIdSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.TeamId;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// TeamMemberCount gets no range check here. Zero, negative and very large counts are
            /// all reported as specified and written unchanged.
            /// </summary>
            public bool TeamMemberCountSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.TeamMemberCount;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// For bool fields, the always-true result means false is sent explicitly as the varint
            /// 0 instead of being left off the wire.
            /// </summary>
            public bool TeamMemberRequestSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    bool value = this.TeamMemberRequest;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// CurrentTitle is written even at 0, so the receiver always gets an explicit value
            /// rather than falling back to its own default.
            /// </summary>
            public bool CurrentTitleSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.CurrentTitle;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// GuildName follows the null rule: a player with no guild name set sends no field, so
            /// the receiver keeps whatever default it starts with.
            /// </summary>
            public bool GuildNameSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    // The null check below works on this single read of GuildName.
                    string value = this.GuildName;
                    return (value != null);
                }
            }

            /// <summary>
            /// GuildPosition has no null state, and its getter does not look at GuildName. The
            /// position is sent even when GuildName is null and left off the wire.
            /// </summary>
            public bool GuildPositionSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.GuildPosition;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// TattooLevel follows the int rule: every value, including 0, is reported as
            /// specified.
            /// </summary>
            public bool TattooLevelSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.TattooLevel;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// AvatarColorChange is reported as specified whatever the AvatarColorInfo list holds.
            /// The flag and the list are written independently of each other.
            /// </summary>
            public bool AvatarColorChangeSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    bool value = this.AvatarColorChange;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// BigLevel and SmallLevel each have their own getter and no getter links one to the
            /// other, so both are always sent, even if only one has changed.
            /// </summary>
            public bool BigLevelSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.BigLevel;
                    return bIsPropertySpecified;
                }
            }

            public bool SmallLevelSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.SmallLevel;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// A ClothModelId of 0 is still written, so 0 reaches the receiver as a real value and
            /// not as an absent field.
            /// </summary>
            public bool ClothModelIdSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.ClothModelId;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// WeaponModelId behaves the same as ClothModelId: it is always written, including 0.
            /// </summary>
            public bool WeaponModelIdSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.WeaponModelId;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// ChangeJobLevel is always written, so a receiver reading 0 sees an explicit 0 sent by
            /// the other side.
            /// </summary>
            public bool ChangeJobLevelSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.ChangeJobLevel;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// CombatPower is a long, unlike the int stats. Its check still always returns true, so
            /// a value of 0 is sent explicitly.
            /// </summary>
            public bool CombatPowerSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    long value = this.CombatPower;
                    // A CombatPower of 5,000,000,000 exceeds int.MaxValue and fits only because
                    // the field is a long. It needs 33 bits, so it takes five varint bytes.
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// AttackType is a raw int. No set of allowed values is checked here, so any int,
            /// including a negative one, is reported as specified.
            /// </summary>
            public bool AttackTypeSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.AttackType;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// PMAttack is written on every serialization regardless of its value.
            /// </summary>
            public bool PMAttackSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.PMAttack;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// A WingId of 0 is written like any other id.
            /// </summary>
            public bool WingIdSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.WingId;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// Penetrate and Tenacity each have their own getter, and each always returns true.
            /// </summary>
            public bool PenetrateSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.Penetrate;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// Tenacity is always written, even at 0.
            /// </summary>
            public bool TenacitySpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.Tenacity;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// DamageDec and DamageInc are separate tags with separate getters. Both are written
            /// every time, even when both are 0.
            /// </summary>
            public bool DamageDecSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.DamageDec;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// DamageInc always goes on the wire, like DamageDec.
            /// </summary>
            public bool DamageIncSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.DamageInc;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// ShanBiLv is used as spelled; the getter name must be ShanBiLv plus Specified for
            /// protobuf-net to pair the two.
            /// </summary>
            public bool ShanBiLvSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.ShanBiLv;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// Like TeamMemberRequest, the GuildMemberRequest flag is sent even when false.
            /// </summary>
            public bool GuildMemberRequestSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    bool value = this.GuildMemberRequest;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// The numbered DamageIncPercent and PMDamageDecPercent fields are separate tags, one
            /// per number, so each slot is always written even when it is 0.
            /// </summary>
            public bool DamageIncPercent1Specified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.DamageIncPercent1;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// Every numbered slot has its own getter. A new slot would need both a new tagged
            /// field and a matching getter named after it, or the new field would get
            /// protobuf-net's ordinary handling instead.
            /// </summary>
            public bool DamageIncPercent2Specified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.DamageIncPercent2;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// Slot 3 is written even when 0, like the other slots.
            /// </summary>
            public bool DamageIncPercent3Specified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.DamageIncPercent3;
                    return bIsPropertySpecified;
                }
            }

            public bool DamageIncPercent4Specified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.DamageIncPercent4;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// Slot 5 gets the same always-true check as the other DamageIncPercent slots.
            /// </summary>
            public bool DamageIncPercent5Specified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.DamageIncPercent5;
                    return bIsPropertySpecified;
                }
            }

            public bool DamageIncPercent6Specified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.DamageIncPercent6;
                    return bIsPropertySpecified;
                }
            }

            public bool DamageIncPercent7Specified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.DamageIncPercent7;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// DamageIncPercent8 is the last slot in this set and is written on every
            /// serialization.
            /// </summary>
            public bool DamageIncPercent8Specified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.DamageIncPercent8;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// There are seven PMDamageDecPercent slots and eight DamageIncPercent slots. The
            /// getters are per slot, so the two sets do not need to line up by number.
            /// </summary>
            public bool PMDamageDecPercent1Specified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.PMDamageDecPercent1;
                    return bIsPropertySpecified;
                }
            }

            public bool PMDamageDecPercent2Specified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.PMDamageDecPercent2;
                    return bIsPropertySpecified;
                }
            }

            public bool PMDamageDecPercent3Specified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.PMDamageDecPercent3;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// PMDamageDecPercent4 is always written, like the slots around it.
            /// </summary>
            public bool PMDamageDecPercent4Specified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.PMDamageDecPercent4;
                    return bIsPropertySpecified;
                }
            }

            public bool PMDamageDecPercent5Specified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.PMDamageDecPercent5;
                    return bIsPropertySpecified;
                }
            }

            public bool PMDamageDecPercent6Specified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.PMDamageDecPercent6;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// PMDamageDecPercent7 is the last slot in this set.
            /// </summary>
            public bool PMDamageDecPercent7Specified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.PMDamageDecPercent7;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// BlockPercent, BlockIncPerent and BlockDecPercent each have their own always-true
            /// getter.
            /// </summary>
            public bool BlockPercentSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.BlockPercent;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// The name BlockIncPerent is used as declared. The getter must keep exactly that
            /// spelling plus Specified to stay paired with the field.
            /// </summary>
            public bool BlockIncPerentSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.BlockIncPerent;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// BlockDecPercent is always written, even at 0.
            /// </summary>
            public bool BlockDecPercentSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.BlockDecPercent;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// PenetrationPercent and the Penetrate value are separate fields, each with its own
            /// check.
            /// </summary>
            public bool PenetrationPercentSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.PenetrationPercent;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// An ActivityAvatarId of 0 is still sent explicitly.
            /// </summary>
            public bool ActivityAvatarIdSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.ActivityAvatarId;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// NormalBattleHealing is written on every serialization, including 0.
            /// </summary>
            public bool NormalBattleHealingSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.NormalBattleHealing;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// SkillDamageDelPercent and SkillDamageIncPercent are separate tags, each always
            /// written.
            /// </summary>
            public bool SkillDamageDelPercentSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.SkillDamageDelPercent;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// DeCritical gets the int rule: the result does not depend on the value.
            /// </summary>
            public bool DeCriticalSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.DeCritical;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// SkillDamageIncPercent is always written, like SkillDamageDelPercent.
            /// </summary>
            public bool SkillDamageIncPercentSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.SkillDamageIncPercent;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// AttackRecoverHp is always written, including 0 and negative values.
            /// </summary>
            public bool AttackRecoverHpSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.AttackRecoverHp;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// PartnerName is skipped on the wire when null, like the other string fields.
            /// </summary>
            public bool PartnerNameSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    // The null test below uses this one read of PartnerName.
                    string value = this.PartnerName;
                    // An empty PartnerName gives true, so "" and null reach the receiver
                    // differently: one as a zero-length string, the other as no field at all.
                    return (value != null);
                }
            }

            /// <summary>
            /// Attack and defence for XuanMing, ChunYang and WuJi are paired only by their names.
            /// Each of the six has its own getter that returns true.
            /// </summary>
            public bool XuanMingAttackSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.XuanMingAttack;
                    return bIsPropertySpecified;
                }
            }

            public bool XuanMingDefenceSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.XuanMingDefence;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// ChunYangAttack is always written, even at 0.
            /// </summary>
            public bool ChunYangAttackSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.ChunYangAttack;
                    return bIsPropertySpecified;
                }
            }

            public bool ChunYangDefenceSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.ChunYangDefence;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// WuJiAttack and WuJiDefence are both sent on every serialization.
            /// </summary>
            public bool WuJiAttackSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.WuJiAttack;
                    return bIsPropertySpecified;
                }
            }

            public bool WuJiDefenceSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.WuJiDefence;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// HeadPeiShiId is the last always-true getter in this class. Any field added to the
            /// class needs its own getter to get the same treatment.
            /// </summary>
            public bool HeadPeiShiIdSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.HeadPeiShiId;
                    return bIsPropertySpecified;
                }
            }
            #endregion
        }
        
        /// <summary>
        /// The ushort passed to MessageAttribute is the message id for this type. Ids 98 to 117
        /// here run in sequence, and each id must stay unique and agreed with the server, or
        /// messages will decode into the wrong class.
        /// </summary>
        [MessageAttribute((ushort)98)]
        [ProtoBuf.ProtoContractAttribute()]
        public class GC_UserLevelUp
        {
            #region Property Level

            /// <summary>
            /// IsRequired = true makes protobuf-net write the field even when it holds its default
            /// value, so a level-up for ObjId 0 or Level 0 still carries both fields.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
            public int ObjId = default(int);

            /// <summary>
            /// Each member here uses a tag below 16, so each field key fits in one byte. For Level,
            /// tag 2 with the varint wire type gives the key byte 16.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
            public int Level = default(int);

            /// <summary>
            /// ExpLeft is a long so experience totals above int range fit without overflow.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
            public long ExpLeft = default(long);
        
            #endregion

            #region Property TestHasProperty

            /// <summary>
            /// The getter agrees with IsRequired = true on ObjId: both mean the field is always
            /// present in the encoded message.
            /// </summary>
            public bool ObjIdSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.ObjId;
                    return bIsPropertySpecified;
                }
            }

            public bool LevelSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.Level;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// A remaining total such as 10,000,000,000 fits only because ExpLeft is a long. An
            /// ExpLeft of 0 right after a level-up is still sent.
            /// </summary>
            public bool ExpLeftSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    long value = this.ExpLeft;
                    return bIsPropertySpecified;
                }
            }
            #endregion
        }
        
        /// <summary>
        /// Only ExpGain and ExpType are always written. Fields 3 to 6 are optional, but the
        /// Specified getters below return true, so they are written as well.
        /// </summary>
        [MessageAttribute((ushort)99)]
        [ProtoBuf.ProtoContractAttribute()]
        public class GC_GainExp
        {
            #region Property Level

            /// <summary>
            /// ExpGain and PlusExp are longs, while OffLineExp is an int. An offline amount above
            /// int.MaxValue (2,147,483,647) cannot be carried in field 3.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
            public long ExpGain = default(long);

            /// <summary>
            /// ExpType is a raw int code. No set of allowed values is checked here, so any int
            /// passes through unchanged.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
            public int ExpType = default(int);

            /// <summary>
            /// Field 3 is optional. When a message omits it, the receiver sees 0 from the field
            /// initializer.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(3, IsRequired = false)]
            public int OffLineExp = default(int);

            /// <summary>
            /// Minute is an int on the optional tag 4. A value such as 90 is below 128, so it fits
            /// in a single varint byte.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(4, IsRequired = false)]
            public int Minute = default(int);

            /// <summary>
            /// PlusExp is a long like ExpGain, so bonus amounts beyond int range fit here even
            /// though OffLineExp cannot hold them.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(5, IsRequired = false)]
            public long PlusExp = default(long);

            /// <summary>
            /// A missing IsLevelSeal decodes as false.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(6, IsRequired = false)]
            public bool IsLevelSeal = default(bool);
        
            #endregion

            #region Property TestHasProperty

            /// <summary>
            /// ExpGain is always written. A gain of 0 still reaches the receiver as an explicit
            /// field.
            /// </summary>
            public bool ExpGainSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    long value = this.ExpGain;
                    return bIsPropertySpecified;
                }
            }

            public bool ExpTypeSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.ExpType;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// This getter returns true even though field 3 is marked optional, so the sender
            /// always writes it.
            /// </summary>
            public bool OffLineExpSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.OffLineExp;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// Minute is always written even though tag 4 is optional in the contract.
            /// </summary>
            public bool MinuteSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.Minute;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// A PlusExp of 0 is sent explicitly, just as it would be if tag 5 were required.
            /// </summary>
            public bool PlusExpSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    long value = this.PlusExp;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// Because this returns true, a false IsLevelSeal is written as an explicit 0. The
            /// receiver gets false whether it reads the field or keeps the initializer value.
            /// </summary>
            public bool IsLevelSealSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    bool value = this.IsLevelSeal;
                    return bIsPropertySpecified;
                }
            }
            #endregion
        }
        
        /// <summary>
        /// OffLineExp here is an int, the same width as GC_GainExp.OffLineExp, so the two messages
        /// can pass the same amount without a range change.
        /// </summary>
        [MessageAttribute((ushort)100)]
        [ProtoBuf.ProtoContractAttribute()]
        public class GC_OffLineExp
        {
            #region Property Level

            /// <summary>
            /// OffLineExp is required here but optional at tag 3 in GC_GainExp. Tag numbers belong
            /// to each message, so tag 1 here and tag 3 there do not clash.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
            public int OffLineExp = default(int);

            /// <summary>
            /// A missing LevelLimit reads as false.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(2, IsRequired = false)]
            public bool LevelLimit = default(bool);

            /// <summary>
            /// Minute is tag 3 here, while the Minute in GC_GainExp is tag 4. Each message keeps
            /// its own numbering.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(3, IsRequired = false)]
            public int Minute = default(int);
        
            #endregion

            #region Property TestHasProperty

            /// <summary>
            /// OffLineExp is always written, matching IsRequired = true.
            /// </summary>
            public bool OffLineExpSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.OffLineExp;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// LevelLimit is optional in the contract, but this getter still returns true, so false
            /// is sent explicitly.
            /// </summary>
            public bool LevelLimitSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    bool value = this.LevelLimit;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// Minute is written even at 0 because this getter ignores the value.
            /// </summary>
            public bool MinuteSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.Minute;
                    return bIsPropertySpecified;
                }
            }
            #endregion
        }
        
        /// <summary>
        /// ImpactId and ReceiverId are required. The sender, skill, count and interval fields fall
        /// back to 0 when absent.
        /// </summary>
        [MessageAttribute((ushort)101)]
        [ProtoBuf.ProtoContractAttribute()]
        public class GC_Impact_Hit
        {
            #region Property Level

            /// <summary>
            /// ImpactId is required and always written. An ImpactId of 0 is encoded like any other
            /// value.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
            public int ImpactId = default(int);

            /// <summary>
            /// SkillId is optional in the contract. An absent SkillId decodes to 0 from the
            /// initializer.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(2, IsRequired = false)]
            public int SkillId = default(int);

            /// <summary>
            /// SenderId defaults to 0, so a receiver that reads 0 cannot tell an unset sender from
            /// one whose id is actually 0.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(3, IsRequired = false)]
            public int SenderId = default(int);

            /// <summary>
            /// ReceiverId is required at tag 4. It sits between optional fields, and tag order on
            /// the wire follows the tag numbers, not the required flags.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
            public int ReceiverId = default(int);

            /// <summary>
            /// Count and Interval are uint, so negative values cannot be sent. protobuf-net encodes
            /// them as unsigned varints.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(5, IsRequired = false)]
            public uint Count = default(uint);

            /// <summary>
            /// Interval is a uint like Count. For example, 300 encodes as the two varint bytes 0xAC
            /// 0x02.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(6, IsRequired = false)]
            public uint Interval = default(uint);
        
            #endregion

            #region Property TestHasProperty

            /// <summary>
            /// ImpactIdSpecified always returns true, in line with the required flag on ImpactId.
            /// </summary>
            public bool ImpactIdSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.ImpactId;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// SkillId is optional in the contract, but this getter returns true, so a SkillId of 0
            /// is still written.
            /// </summary>
            public bool SkillIdSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.SkillId;
                    return bIsPropertySpecified;
                }
            }

            public bool SenderIdSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.SenderId;
                    return bIsPropertySpecified;
                }
            }

            public bool ReceiverIdSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.ReceiverId;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// A Count of 0 is still written because the getter does not look at the value.
            /// </summary>
            public bool CountSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    uint value = this.Count;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// Interval is always written, including 0, like Count.
            /// </summary>
            public bool IntervalSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    uint value = this.Interval;
                    return bIsPropertySpecified;
                }
            }
            #endregion
        }
        
        /// <summary>
        /// Message id 102 carries one SMDMission as a nested message under tag 1, with no other
        /// fields beside it.
        /// </summary>
        [MessageAttribute((ushort)102)]
        [ProtoBuf.ProtoContractAttribute()]
        public class GC_Sync_MissionList
        {
            #region Property Level

            /// <summary>
            /// missionData is a reference type. When it is null, missionDataSpecified returns false
            /// and the field is not written, despite IsRequired = true.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
            public GC_DispatchEventList.GC_SearchFriend_Ret.SMDMission missionData = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDMission);
        
            #endregion

            #region Property TestHasProperty

            /// <summary>
            /// This check is what lets a null missionData go unsent. Value-type members in these
            /// messages have no such escape.
            /// </summary>
            public bool missionDataSpecified
            {
                // Unlike the value-type getters, this result depends on the field.
                get
                {
                    bool bIsPropertySpecified = true;
                    GC_DispatchEventList.GC_SearchFriend_Ret.SMDMission value = this.missionData;
                    // A null missionData gives false. Any instance gives true, even one whose own
                    // fields all hold their defaults.
                    return (value != null);
                }
            }
            #endregion
        }
        
        /// <summary>
        /// Carries a byte array together with a mission id and two bool flags. The array is the
        /// only member whose getter can return false, and only when it is null.
        /// </summary>
        [MessageAttribute((ushort)103)]
        [ProtoBuf.ProtoContractAttribute()]
        public class GC_Sync_MissionCommitFlag
        {
            #region Property Level

            /// <summary>
            /// The byte array goes on the wire as one length-delimited field. When it is null it is
            /// skipped through MissionCommitFlagSpecified. An empty array is not null, so it is
            /// still written, with length 0.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
            public byte[] MissionCommitFlag = default(byte[]);

            /// <summary>
            /// MissionId is required and always written, whether or not MissionCommitFlag is
            /// present.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
            public int MissionId = default(int);

            /// <summary>
            /// The name commited is used as declared. The wire uses only tag 3, but the getter must
            /// keep the same spelling.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
            public bool commited = default(bool);

            /// <summary>
            /// showDialogue is always written, so false is sent explicitly.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
            public bool showDialogue = default(bool);
        
            #endregion

            #region Property TestHasProperty

            /// <summary>
            /// Only null suppresses the field. A zero-length array still counts as specified.
            /// </summary>
            public bool MissionCommitFlagSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    // Only the array reference is copied, not its contents; the test below looks
                    // only at whether an array is attached.
                    byte[] value = this.MissionCommitFlag;
                    // Example: a 3-byte array gives true and is written as a length prefix of 3
                    // followed by the three bytes.
                    return (value != null);
                }
            }

            public bool MissionIdSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.MissionId;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// commitedSpecified pairs with commited through the field name exactly as spelled.
            /// </summary>
            public bool commitedSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    bool value = this.commited;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// showDialogueSpecified always returns true, so the flag travels even when false.
            /// </summary>
            public bool showDialogueSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    bool value = this.showDialogue;
                    return bIsPropertySpecified;
                }
            }
            #endregion
        }
        
        /// <summary>
        /// Message id 104 wraps one SMDMissionUnit rather than the SMDMission that
        /// GC_Sync_MissionList carries.
        /// </summary>
        [MessageAttribute((ushort)104)]
        [ProtoBuf.ProtoContractAttribute()]
        public class GC_AddMission
        {
            #region Property Level

            /// <summary>
            /// missionUnit follows the same null rule as missionData: when it is null, the field is
            /// left off the wire.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
            public GC_DispatchEventList.GC_SearchFriend_Ret.SMDMissionUnit missionUnit = default(GC_DispatchEventList.GC_SearchFriend_Ret.SMDMissionUnit);
        
            #endregion

            #region Property TestHasProperty

            public bool missionUnitSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    // The null test below works on this single read of missionUnit.
                    GC_DispatchEventList.GC_SearchFriend_Ret.SMDMissionUnit value = this.missionUnit;
                    // Any non-null missionUnit gives true, whatever its contents, so an empty unit
                    // still produces a nested message on the wire.
                    return (value != null);
                }
            }
            #endregion
        }
        
        /// <summary>
        /// Identifies the mission only by missionId. The message has no other field, so a missionId
        /// of 0 is the whole content.
        /// </summary>
        [MessageAttribute((ushort)105)]
        [ProtoBuf.ProtoContractAttribute()]
        public class GC_DelMission
        {
            #region Property Level

            [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
            public int missionId = default(int);
        
            #endregion

            #region Property TestHasProperty

            /// <summary>
            /// missionId is always written, matching its required flag.
            /// </summary>
            public bool missionIdSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.missionId;
                    return bIsPropertySpecified;
                }
            }
            #endregion
        }
        
        /// <summary>
        /// The State value is passed as a raw int. Its meaning is set by whoever reads it; this
        /// class does no range check.
        /// </summary>
        [MessageAttribute((ushort)106)]
        [ProtoBuf.ProtoContractAttribute()]
        public class GC_SetMissionState
        {
            #region Property Level

            /// <summary>
            /// MissionId is always written together with State, so every state update names its
            /// mission.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
            public int MissionId = default(int);

            /// <summary>
            /// State is passed as a raw int with no range check; any value, including a negative
            /// one, is written unchanged.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
            public int State = default(int);
        
            #endregion

            #region Property TestHasProperty

            /// <summary>
            /// The getters for both fields always return true, so both tags appear in every encoded
            /// message.
            /// </summary>
            public bool MissionIdSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.MissionId;
                    return bIsPropertySpecified;
                }
            }

            public bool StateSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.State;
                    return bIsPropertySpecified;
                }
            }
            #endregion
        }
        
        /// <summary>
        /// Message id 107 updates one mission parameter at a time, selected by ParamIndex.
        /// </summary>
        [MessageAttribute((ushort)107)]
        [ProtoBuf.ProtoContractAttribute()]
        public class GC_SetMissionParam
        {
            #region Property Level

            /// <summary>
            /// MissionId picks the mission whose parameter is being set.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
            public int MissionId = default(int);

            /// <summary>
            /// ParamIndex and ParamValue are always written, so an index of 0 with a value of 0 can
            /// be told apart from "no update" only by the fact that the message arrived.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
            public int ParamIndex = default(int);

            /// <summary>
            /// ParamValue is a plain int. Negative values are written as ten-byte varints under the
            /// default encoding.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
            public int ParamValue = default(int);
        
            #endregion

            #region Property TestHasProperty

            public bool MissionIdSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.MissionId;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// ParamIndex is always written, so index 0 is sent explicitly and not left to the
            /// receiver's default.
            /// </summary>
            public bool ParamIndexSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.ParamIndex;
                    return bIsPropertySpecified;
                }
            }

            public bool ParamValueSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.ParamValue;
                    return bIsPropertySpecified;
                }
            }
            #endregion
        }
        
        /// <summary>
        /// The CG_ prefix marks client-to-server requests, and GC_ marks server-to-client messages,
        /// which is why the message ids in this file mix both directions.
        /// </summary>
        [MessageAttribute((ushort)108)]
        [ProtoBuf.ProtoContractAttribute()]
        public class CG_MissionAccept
        {
            #region Property Level

            /// <summary>
            /// missionId and roundId are both required and always written.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
            public int missionId = default(int);

            /// <summary>
            /// A roundId of 0 is still written, so a receiver cannot treat a missing roundId as a
            /// separate case.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
            public int roundId = default(int);
        
            #endregion

            #region Property TestHasProperty

            /// <summary>
            /// missionIdSpecified always returns true, in line with the required flag on missionId.
            /// </summary>
            public bool missionIdSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.missionId;
                    return bIsPropertySpecified;
                }
            }

            public bool roundIdSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.roundId;
                    return bIsPropertySpecified;
                }
            }
            #endregion
        }
        
        /// <summary>
        /// Message id 109 carries the mission id, a long bindId and a doubleExp flag.
        /// </summary>
        [MessageAttribute((ushort)109)]
        [ProtoBuf.ProtoContractAttribute()]
        public class CG_MissionComplete
        {
            #region Property Level

            /// <summary>
            /// missionId is always written at tag 1.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
            public int missionId = default(int);

            /// <summary>
            /// bindId is a long and is always sent, even when it is 0.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
            public long bindId = default(long);

            /// <summary>
            /// doubleExp is always written, so false goes out explicitly rather than being omitted.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
            public bool doubleExp = default(bool);
        
            #endregion

            #region Property TestHasProperty

            public bool missionIdSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.missionId;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// bindId is a long, so an id such as 5,000,000,000 is carried without truncation. Its
            /// getter returns true for every value.
            /// </summary>
            public bool bindIdSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    long value = this.bindId;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// doubleExpSpecified always returns true, so the flag is written whether it is true or
            /// false.
            /// </summary>
            public bool doubleExpSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    bool value = this.doubleExp;
                    return bIsPropertySpecified;
                }
            }
            #endregion
        }
        
        /// <summary>
        /// Message id 110 names only the mission to drop, through missionId.
        /// </summary>
        [MessageAttribute((ushort)110)]
        [ProtoBuf.ProtoContractAttribute()]
        public class CG_MissionAbandon
        {
            #region Property Level

            [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
            public int missionId = default(int);
        
            #endregion

            #region Property TestHasProperty

            /// <summary>
            /// missionId is always written, including 0.
            /// </summary>
            public bool missionIdSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.missionId;
                    return bIsPropertySpecified;
                }
            }
            #endregion
        }
        
        /// <summary>
        /// Message id 111 pairs a mission id with an area id, both required.
        /// </summary>
        [MessageAttribute((ushort)111)]
        [ProtoBuf.ProtoContractAttribute()]
        public class CG_EnterArea_Ask
        {
            #region Property Level

            /// <summary>
            /// missionId comes first at tag 1 and areaId at tag 2. Both are always written.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
            public int missionId = default(int);

            /// <summary>
            /// An areaId of 0 is written explicitly like any other value.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
            public int areaId = default(int);
        
            #endregion

            #region Property TestHasProperty

            public bool missionIdSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.missionId;
                    return bIsPropertySpecified;
                }
            }

            public bool areaIdSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.areaId;
                    return bIsPropertySpecified;
                }
            }
            #endregion
        }
        
        /// <summary>
        /// The only member here uses tag 2, not 1. The tag must stay 2 to match what the peer
        /// expects, and tag 1 must not be reused for a different field.
        /// </summary>
        [MessageAttribute((ushort)112)]
        [ProtoBuf.ProtoContractAttribute()]
        public class CG_UpgradeSkillLevel_Ask
        {
            #region Property Level

            /// <summary>
            /// A SkillId sent under tag 2 would not be read by a peer that expects it at tag 1.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
            public int SkillId = default(int);
        
            #endregion

            #region Property TestHasProperty

            /// <summary>
            /// SkillIdSpecified is matched to SkillId by name, not by tag, so it still applies
            /// although SkillId is at tag 2.
            /// </summary>
            public bool SkillIdSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.SkillId;
                    return bIsPropertySpecified;
                }
            }
            #endregion
        }
        
        /// <summary>
        /// Unlike the ask message, SkillId sits at tag 1 here. Each message has its own tag space,
        /// so the two layouts differ.
        /// </summary>
        [MessageAttribute((ushort)113)]
        [ProtoBuf.ProtoContractAttribute()]
        public class GC_UpgradeSkillLevel_Ret
        {
            #region Property Level

            /// <summary>
            /// SkillId is echoed at tag 1 and always written, so the result can be matched to its
            /// skill.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
            public int SkillId = default(int);

            /// <summary>
            /// Ret is a raw int result code paired with SkillId. This class gives no meaning to its
            /// values.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
            public int Ret = default(int);
        
            #endregion

            #region Property TestHasProperty

            /// <summary>
            /// SkillIdSpecified always returns true, so SkillId is present in every reply.
            /// </summary>
            public bool SkillIdSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.SkillId;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// Ret is written even when 0, so a receiver always gets an explicit code.
            /// </summary>
            public bool RetSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.Ret;
                    return bIsPropertySpecified;
                }
            }
            #endregion
        }
        
        /// <summary>
        /// Message id 114 asks for an upgrade by ShenTongId, at tag 1, unlike the skill ask
        /// message.
        /// </summary>
        [MessageAttribute((ushort)114)]
        [ProtoBuf.ProtoContractAttribute()]
        public class CG_UpgradeShenTongLevel_Ask
        {
            #region Property Level

            /// <summary>
            /// ShenTongId is required and always written.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
            public int ShenTongId = default(int);
        
            #endregion

            #region Property TestHasProperty

            public bool ShenTongIdSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.ShenTongId;
                    return bIsPropertySpecified;
                }
            }
            #endregion
        }
        
        /// <summary>
        /// Message id 115 answers 114 with the same ShenTongId plus a Ret code.
        /// </summary>
        [MessageAttribute((ushort)115)]
        [ProtoBuf.ProtoContractAttribute()]
        public class GC_UpgradeShenTongLevel_Ret
        {
            #region Property Level

            /// <summary>
            /// ShenTongId is at tag 1, matching the ask message, so both sides use the same number
            /// for it.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
            public int ShenTongId = default(int);

            /// <summary>
            /// Ret is a raw int result code paired with ShenTongId. This class gives no meaning to
            /// its values.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
            public int Ret = default(int);
        
            #endregion

            #region Property TestHasProperty

            /// <summary>
            /// ShenTongIdSpecified always returns true, so the id is present in every reply.
            /// </summary>
            public bool ShenTongIdSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.ShenTongId;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// Ret is always written, including 0.
            /// </summary>
            public bool RetSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.Ret;
                    return bIsPropertySpecified;
                }
            }
            #endregion
        }
        
        /// <summary>
        /// Message id 116 reports an object id together with a FininshType code.
        /// </summary>
        [MessageAttribute((ushort)116)]
        [ProtoBuf.ProtoContractAttribute()]
        public class GC_Skill_Finish
        {
            #region Property Level

            /// <summary>
            /// ObjId is always written. An ObjId of 0 is sent as a real value.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
            public int ObjId = default(int);

            /// <summary>
            /// The field name FininshType is spelled as declared. Only tag 2 matters on the wire,
            /// so renaming the field would not change the encoding, but it would break any code
            /// that refers to the name.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
            public int FininshType = default(int);
        
            #endregion

            #region Property TestHasProperty

            public bool ObjIdSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.ObjId;
                    return bIsPropertySpecified;
                }
            }

            /// <summary>
            /// The getter name repeats the FininshType spelling, and protobuf-net pairs the two by
            /// that exact name.
            /// </summary>
            public bool FininshTypeSpecified
            {
                get
                {
                    bool bIsPropertySpecified = true;
                    int value = this.FininshType;
                    return bIsPropertySpecified;
                }
            }
            #endregion
        }
        
        /// <summary>
        /// This message has no CdDataSpecified member, so the list is handled only by
        /// protobuf-net's list rules: an empty list writes nothing, and decoding appends to the
        /// list created here.
        /// </summary>
        [MessageAttribute((ushort)117)]
        [ProtoBuf.ProtoContractAttribute()]
        public class GC_UpdateCoolDown
        {
            #region Property Level

            /// <summary>
            /// m_CdData starts as an empty list, so a message with no cooldown entries decodes to
            /// an empty list, never null.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(1)]
            public System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDCoolDownUnit> m_CdData = new System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDCoolDownUnit>();
        
            #endregion
        }
    }
}
