/*
 * Declares protobuf-net message contracts. GC_DispatchEventList carries an id, a flag and a
 * repeated list of Struct_ScriptEventItem entries, and nests seven more contracts for buffs,
 * effects, traps, move speed and a wide attribute block. ProtoMember binds each field to a wire
 * tag, and each contract class carries its own Message number, 87 through 95 in order. Nearly
 * every field has a get-only XSpecified property, a name protobuf-net checks when deciding whether
 * to write that member; all but one of these evaluate to true whatever the value. The classes only
 * hold data: they share no state and need no call order, and an instance is filled either by the
 * caller before serializing or by the serializer while decoding.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace Shark
{
    [Message(87)]
    [ProtoContract]
    public partial class GC_DispatchEventList
    {
        /// <summary>
        /// Message 88 contract for one entry of itemList, serialized as a nested message under tag
        /// 2 of the outer class. Tags 1 to 5 are marked required, so their values are written even
        /// when zero; tags 6 and 7 are marked optional.
        /// </summary>
        [Message(88)]
        [ProtoContract]
        public class Struct_ScriptEventItem
        {
            /// <summary>
            /// Required int at tag 1. No DataFormat is given, so it uses plain varint encoding: 0
            /// to 127 take one byte, 300 takes two, and any negative value takes ten. The same
            /// holds for every int member in this document.
            /// </summary>
            [ProtoMember(1, IsRequired = true)]
            public int type;
            [ProtoMember(2, IsRequired = true)]
            public int state;
            /// <summary>
            /// Required int at tag 3. It uses the same plain varint encoding as type and state.
            /// </summary>
            [ProtoMember(3, IsRequired = true)]
            public int index;
            /// <summary>
            /// Required string at tag 4. It is written as its length followed by the UTF-8 bytes,
            /// so "ab" costs two bytes of payload plus the length and tag.
            /// </summary>
            [ProtoMember(4, IsRequired = true)]
            public string strString;
            /// <summary>
            /// Required int at tag 5. The tag numbers 1 to 5 here follow declaration order; on the
            /// wire only the number matters.
            /// </summary>
            [ProtoMember(5, IsRequired = true)]
            public int scriptId;
            /// <summary>
            /// Optional int at tag 6. A message decoded without this tag leaves the field at 0, and
            /// a sent 0 also arrives as 0. Because uiIdSpecified is get-only and returns true, the
            /// object keeps no record of which case happened.
            /// </summary>
            [ProtoMember(6, IsRequired = false)]
            public int uiId;
            /// <summary>
            /// Optional int at tag 7. It behaves like uiId: if the tag is absent on decode, the
            /// field stays at its default of 0.
            /// </summary>
            [ProtoMember(7, IsRequired = false)]
            public int platformId;
            /// <summary>
            /// The expression compares an int with itself, which is true for every int value, so
            /// this property always reports true. It never holds tag 1 back by itself. Each int,
            /// long and bool self-comparison in this document works the same way.
            /// </summary>
            public bool typeSpecified
            {
                get { return type == type; }
            }
            public bool stateSpecified
            {
                get { return state == state; }
            }
            public bool indexSpecified
            {
                get { return index == index; }
            }
            public bool strStringSpecified
            {
                // This is the only XSpecified property that can be false. It reports false while
                // strString is null and true for any other string, including an empty one. A
                // message decoded without tag 4 leaves strString null, so code that reads it must
                // handle null.
                get { return strString != null; }
            }
            public bool scriptIdSpecified
            {
                get { return scriptId == scriptId; }
            }
            public bool uiIdSpecified
            {
                get { return uiId == uiId; }
            }
            public bool platformIdSpecified
            {
                get { return platformId == platformId; }
            }
        }

        /// <summary>
        /// Required int at tag 1 of the outer message. The nested contracts reuse tag 1 for their
        /// own fields, which does not clash: tag numbers are scoped to the class that declares
        /// them.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public int npcId;
        /// <summary>
        /// Always true by self-comparison, as in typeSpecified. Presence of npcId cannot be told
        /// apart from a value of 0 through this class.
        /// </summary>
        public bool npcIdSpecified
        {
            get { return npcId == npcId; }
        }
        /// <summary>
        /// Required bool at tag 3, declared before itemList at tag 2. Fields are identified on the
        /// wire by tag number, not by declaration order, so moving declarations is harmless.
        /// Renumbering either tag would make a peer using the old numbers misread the message.
        /// </summary>
        [ProtoMember(3, IsRequired = true)]
        public bool isMain;
        /// <summary>
        /// A bool compared with itself is true for both true and false, so this property reports
        /// true either way. A false isMain is still a value and is not treated as absent.
        /// </summary>
        public bool isMainSpecified
        {
            get { return isMain == isMain; }
        }
        /// <summary>
        /// Repeated nested message at tag 2. Each Struct_ScriptEventItem is written as its own tag
        /// 2 entry in list order, so three items produce three entries. An empty list writes
        /// nothing.
        /// </summary>
        [ProtoMember(2)]
        public List<Struct_ScriptEventItem> itemList = new List<Struct_ScriptEventItem>();
        /// <summary>
        /// Message 89 contract, nested inside GC_DispatchEventList only for scoping. The nesting
        /// does not place it inside the outer message on the wire, because no outer field has this
        /// type.
        /// </summary>
        [Message(89)]
        [ProtoContract]
        public class GC_Buff_Add
        {
            /// <summary>
            /// Required int at tag 1. GC_Buff_End has a lower-case impactId at its own tag 1. Field
            /// names never reach the wire, so the difference in casing has no effect on encoding.
            /// </summary>
            [ProtoMember(1, IsRequired = true)]
            public int ImpactId;
            public bool ImpactIdSpecified
            {
                get { return ImpactId == ImpactId; }
            }
            /// <summary>
            /// Required int at tag 2, using the same plain varint encoding as ImpactId.
            /// </summary>
            [ProtoMember(2, IsRequired = true)]
            public int LogicId;
            public bool LogicIdSpecified
            {
                get { return LogicId == LogicId; }
            }
            /// <summary>
            /// Required 64-bit value at tag 3. Declaring it as long lets values above int.MaxValue
            /// (2,147,483,647) fit. Narrowing it to int would cut off any value larger than that.
            /// </summary>
            [ProtoMember(3, IsRequired = true)]
            public long StartTime;
            public bool StartTimeSpecified
            {
                get { return StartTime == StartTime; }
            }
            /// <summary>
            /// Required long at tag 4. It is varint encoded like StartTime, so a small value such
            /// as 100 still takes one byte.
            /// </summary>
            [ProtoMember(4, IsRequired = true)]
            public long Duration;
            public bool DurationSpecified
            {
                get { return Duration == Duration; }
            }
            /// <summary>
            /// Required int at tag 5, the last scalar of this message before the repeated Attrs.
            /// </summary>
            [ProtoMember(5, IsRequired = true)]
            public int OverLayCount;
            public bool OverLayCountSpecified
            {
                get { return OverLayCount == OverLayCount; }
            }
            /// <summary>
            /// Repeated int at tag 6. No IsPacked is set, so each element is written as its own tag
            /// 6 entry: { 5, 7 } produces two entries. An empty list writes nothing, and a decoded
            /// message without tag 6 leaves the list empty rather than null.
            /// </summary>
            [ProtoMember(6)]
            public List<int> Attrs = new List<int>();
        }
        /// <summary>
        /// Message 90 contract with a single required int. Its tag 1 is independent of tag 1 in
        /// GC_Buff_Add.
        /// </summary>
        [Message(90)]
        [ProtoContract]
        public class GC_Buff_End
        {
            /// <summary>
            /// Required int at tag 1. With the default value 0 it is still written, because
            /// IsRequired is set.
            /// </summary>
            [ProtoMember(1, IsRequired = true)]
            public int impactId;
            public bool impactIdSpecified
            {
                get { return impactId == impactId; }
            }
        }
        /// <summary>
        /// Message 91 contract. It has two required int ids at tags 1 and 2, plus two optional
        /// float coordinates at tags 3 and 4.
        /// </summary>
        [Message(91)]
        [ProtoContract]
        public class GC_ShowBuff_Effect
        {
            /// <summary>
            /// Required int at tag 1. GC_EndBuff_Effect uses the same name and tag for its own
            /// effectId.
            /// </summary>
            [ProtoMember(1, IsRequired = true)]
            public int effectId;
            public bool effectIdSpecified
            {
                get { return effectId == effectId; }
            }
            /// <summary>
            /// Required int at tag 2. It matches targetId at tag 2 in GC_EndBuff_Effect.
            /// </summary>
            [ProtoMember(2, IsRequired = true)]
            public int targetId;
            public bool targetIdSpecified
            {
                get { return targetId == targetId; }
            }
            /// <summary>
            /// Optional float at tag 3. A protobuf float is written as a fixed 4-byte value, so 1.5
            /// and 100000.0 cost the same space.
            /// </summary>
            [ProtoMember(3, IsRequired = false)]
            public float posX;
            /// <summary>
            /// This returns the literal true rather than comparing posX with itself. A float
            /// self-comparison is false for NaN, so the literal keeps every value, including NaN,
            /// counted as specified. Every float XSpecified property in this document does the
            /// same.
            /// </summary>
            public bool posXSpecified
            {
                get { return true; }
            }
            /// <summary>
            /// Optional float at tag 4, encoded like posX as a fixed 4 bytes. Only the X and Z
            /// coordinates are carried.
            /// </summary>
            [ProtoMember(4, IsRequired = false)]
            public float posZ;
            public bool posZSpecified
            {
                get { return true; }
            }
        }
        /// <summary>
        /// Message 92 contract. It repeats the two required ids of GC_ShowBuff_Effect at the same
        /// tags 1 and 2, without the coordinates.
        /// </summary>
        [Message(92)]
        [ProtoContract]
        public class GC_EndBuff_Effect
        {
            /// <summary>
            /// Required int at tag 1 with the same tag and name as in GC_ShowBuff_Effect. Code that
            /// copies between the two classes can map these fields directly.
            /// </summary>
            [ProtoMember(1, IsRequired = true)]
            public int effectId;
            public bool effectIdSpecified
            {
                get { return effectId == effectId; }
            }
            [ProtoMember(2, IsRequired = true)]
            public int targetId;
            public bool targetIdSpecified
            {
                get { return targetId == targetId; }
            }
        }
        /// <summary>
        /// Message 93 contract. It carries one object id, two effect ids and a bool, all marked
        /// required.
        /// </summary>
        [Message(93)]
        [ProtoContract]
        public class GC_TrapTriggerEffect
        {
            /// <summary>
            /// Required int at tag 1, the first of the three int ids in this message.
            /// </summary>
            [ProtoMember(1, IsRequired = true)]
            public int TrapObjId;
            public bool TrapObjIdSpecified
            {
                get { return TrapObjId == TrapObjId; }
            }
            /// <summary>
            /// Required int at tag 2. EndEffectId follows at tag 3, so the two effect ids sit next
            /// to each other on the wire.
            /// </summary>
            [ProtoMember(2, IsRequired = true)]
            public int StartEffectId;
            public bool StartEffectIdSpecified
            {
                get { return StartEffectId == StartEffectId; }
            }
            [ProtoMember(3, IsRequired = true)]
            public int EndEffectId;
            public bool EndEffectIdSpecified
            {
                get { return EndEffectId == EndEffectId; }
            }
            /// <summary>
            /// Required bool at tag 4. It is encoded as a one-byte varint of 0 or 1 and is written
            /// even when false.
            /// </summary>
            [ProtoMember(4, IsRequired = true)]
            public bool IsHideModel;
            /// <summary>
            /// Reports true for both bool values, so a false IsHideModel is never treated as absent
            /// by this property.
            /// </summary>
            public bool IsHideModelSpecified
            {
                get { return IsHideModel == IsHideModel; }
            }
        }
        /// <summary>
        /// Message 94 contract pairing an object id with a float speed. Both are marked required.
        /// </summary>
        [Message(94)]
        [ProtoContract]
        public class GC_MoveSpeedChange
        {
            /// <summary>
            /// Required int at tag 1, using plain varint encoding like the other int ids here.
            /// </summary>
            [ProtoMember(1, IsRequired = true)]
            public int ObjId;
            public bool ObjIdSpecified
            {
                get { return ObjId == ObjId; }
            }
            /// <summary>
            /// Required float at tag 2, written as a fixed 4 bytes whatever its value, so 0.5 and
            /// 12.0 cost the same.
            /// </summary>
            [ProtoMember(2, IsRequired = true)]
            public float MoveSpeed;
            /// <summary>
            /// Returns the literal true, so every float value, including NaN, counts as specified.
            /// </summary>
            public bool MoveSpeedSpecified
            {
                get { return true; }
            }
        }
        /// <summary>
        /// Message 95 contract with 115 optional fields on consecutive tags 1 to 115. Most are int.
        /// HpMax, CombatPower and CurHp are long; MoveSpeed, AttackSpeed, ExpRate, BaseMaxHpPercent
        /// and BasePMAttackPercent are float; ShowAttrChange is bool. When a partial message is
        /// decoded, every absent field stays at 0 or false, so a receiver cannot tell "not sent"
        /// from "sent as zero" using this class alone.
        /// </summary>
        [Message(95)]
        [ProtoContract]
        public class GC_DetailAttribute
        {
            /// <summary>
            /// Optional long at tag 1, wide enough for values above 2,147,483,647. It is varint
            /// encoded, so small values stay short.
            /// </summary>
            [ProtoMember(1, IsRequired = false)]
            public long HpMax;
            /// <summary>
            /// Reports true for every long value, as the int self-comparisons do.
            /// </summary>
            public bool HpMaxSpecified
            {
                get { return HpMax == HpMax; }
            }
            /// <summary>
            /// Optional int at tag 2. PAttack and MAttack at tags 2 and 3 are followed by
            /// PAttackPercent and MAttackPercent much later, at tags 13 and 14.
            /// </summary>
            [ProtoMember(2, IsRequired = false)]
            public int PAttack;
            public bool PAttackSpecified
            {
                get { return PAttack == PAttack; }
            }
            [ProtoMember(3, IsRequired = false)]
            public int MAttack;
            public bool MAttackSpecified
            {
                get { return MAttack == MAttack; }
            }
            [ProtoMember(4, IsRequired = false)]
            public int Hit;
            public bool HitSpecified
            {
                get { return Hit == Hit; }
            }
            [ProtoMember(5, IsRequired = false)]
            public int Miss;
            public bool MissSpecified
            {
                get { return Miss == Miss; }
            }
            [ProtoMember(6, IsRequired = false)]
            public int Critical;
            public bool CriticalSpecified
            {
                get { return Critical == Critical; }
            }
            [ProtoMember(7, IsRequired = false)]
            public int Penetrate;
            public bool PenetrateSpecified
            {
                get { return Penetrate == Penetrate; }
            }
            [ProtoMember(8, IsRequired = false)]
            public int Tenacity;
            public bool TenacitySpecified
            {
                get { return Tenacity == Tenacity; }
            }
            [ProtoMember(9, IsRequired = false)]
            public int CritDamInc;
            public bool CritDamIncSpecified
            {
                get { return CritDamInc == CritDamInc; }
            }
            [ProtoMember(10, IsRequired = false)]
            public int CritDamDec;
            public bool CritDamDecSpecified
            {
                get { return CritDamDec == CritDamDec; }
            }
            /// <summary>
            /// Optional float at tag 11. It is a separate member from MoveSpeed at tag 2 of
            /// GC_MoveSpeedChange, and nothing here links the two.
            /// </summary>
            [ProtoMember(11, IsRequired = false)]
            public float MoveSpeed;
            /// <summary>
            /// Returns the literal true, so NaN and zero both count as specified.
            /// </summary>
            public bool MoveSpeedSpecified
            {
                get { return true; }
            }
            /// <summary>
            /// Optional int at tag 12. The Percent members are held as plain ints and carry no
            /// scaling of their own.
            /// </summary>
            [ProtoMember(12, IsRequired = false)]
            public int HpMaxPercent;
            public bool HpMaxPercentSpecified
            {
                get { return HpMaxPercent == HpMaxPercent; }
            }
            [ProtoMember(13, IsRequired = false)]
            public int PAttackPercent;
            public bool PAttackPercentSpecified
            {
                get { return PAttackPercent == PAttackPercent; }
            }
            [ProtoMember(14, IsRequired = false)]
            public int MAttackPercent;
            public bool MAttackPercentSpecified
            {
                get { return MAttackPercent == MAttackPercent; }
            }
            /// <summary>
            /// Optional int at tag 15. This unnumbered DamageIncPercent is its own member and does
            /// not belong to the numbered DamageIncPercent1 to DamageIncPercent18 series further
            /// down.
            /// </summary>
            [ProtoMember(15, IsRequired = false)]
            public int DamageIncPercent;
            public bool DamageIncPercentSpecified
            {
                get { return DamageIncPercent == DamageIncPercent; }
            }
            [ProtoMember(16, IsRequired = false)]
            public int PMAttack;
            public bool PMAttackSpecified
            {
                get { return PMAttack == PMAttack; }
            }
            [ProtoMember(17, IsRequired = false)]
            public int PMDefence;
            public bool PMDefenceSpecified
            {
                get { return PMDefence == PMDefence; }
            }
            [ProtoMember(18, IsRequired = false)]
            public int PMAttackPercent;
            public bool PMAttackPercentSpecified
            {
                get { return PMAttackPercent == PMAttackPercent; }
            }
            [ProtoMember(19, IsRequired = false)]
            public int PMDefencePercent;
            public bool PMDefencePercentSpecified
            {
                get { return PMDefencePercent == PMDefencePercent; }
            }
            [ProtoMember(20, IsRequired = false)]
            public int NormalBattleHealing;
            public bool NormalBattleHealingSpecified
            {
                get { return NormalBattleHealing == NormalBattleHealing; }
            }
            /// <summary>
            /// Optional int at tag 21. This unnumbered PMDamageDecPercent is separate from
            /// PMDamageDecPercent1 to PMDamageDecPercent18.
            /// </summary>
            [ProtoMember(21, IsRequired = false)]
            public int PMDamageDecPercent;
            public bool PMDamageDecPercentSpecified
            {
                get { return PMDamageDecPercent == PMDamageDecPercent; }
            }
            [ProtoMember(22, IsRequired = false)]
            public int MissIncPercent;
            public bool MissIncPercentSpecified
            {
                get { return MissIncPercent == MissIncPercent; }
            }
            /// <summary>
            /// Optional float at tag 23, encoded as a fixed 4 bytes.
            /// </summary>
            [ProtoMember(23, IsRequired = false)]
            public float AttackSpeed;
            public bool AttackSpeedSpecified
            {
                get { return true; }
            }
            [ProtoMember(24, IsRequired = false)]
            public int MoneyDropPercent;
            public bool MoneyDropPercentSpecified
            {
                get { return MoneyDropPercent == MoneyDropPercent; }
            }
            [ProtoMember(25, IsRequired = false)]
            public int EquipDropPercent;
            public bool EquipDropPercentSpecified
            {
                get { return EquipDropPercent == EquipDropPercent; }
            }
            /// <summary>
            /// Optional float at tag 26. Its XSpecified property below returns the literal true, as
            /// every float one does.
            /// </summary>
            [ProtoMember(26, IsRequired = false)]
            public float ExpRate;
            public bool ExpRateSpecified
            {
                get { return true; }
            }
            [ProtoMember(27, IsRequired = false)]
            public int ElemAttack;
            public bool ElemAttackSpecified
            {
                get { return ElemAttack == ElemAttack; }
            }
            [ProtoMember(28, IsRequired = false)]
            public int ElemDefence;
            public bool ElemDefenceSpecified
            {
                get { return ElemDefence == ElemDefence; }
            }
            [ProtoMember(29, IsRequired = false)]
            public int HuiXinHitRate;
            public bool HuiXinHitRateSpecified
            {
                get { return HuiXinHitRate == HuiXinHitRate; }
            }
            [ProtoMember(30, IsRequired = false)]
            public int HXDamageIncPercent;
            public bool HXDamageIncPercentSpecified
            {
                get { return HXDamageIncPercent == HXDamageIncPercent; }
            }
            [ProtoMember(31, IsRequired = false)]
            public int OCMinutes;
            public bool OCMinutesSpecified
            {
                get { return OCMinutes == OCMinutes; }
            }
            [ProtoMember(32, IsRequired = false)]
            public int CurActivityNum;
            public bool CurActivityNumSpecified
            {
                get { return CurActivityNum == CurActivityNum; }
            }
            /// <summary>
            /// Optional bool at tag 33, the only bool in this message. It is written as a varint of
            /// 0 or 1.
            /// </summary>
            [ProtoMember(33, IsRequired = false)]
            public bool ShowAttrChange;
            /// <summary>
            /// Reports true for both true and false.
            /// </summary>
            public bool ShowAttrChangeSpecified
            {
                get { return ShowAttrChange == ShowAttrChange; }
            }
            /// <summary>
            /// Optional long at tag 34, one of the three 64-bit members of this message.
            /// </summary>
            [ProtoMember(34, IsRequired = false)]
            public long CombatPower;
            public bool CombatPowerSpecified
            {
                get { return CombatPower == CombatPower; }
            }
            [ProtoMember(35, IsRequired = false)]
            public int AutoPickUp;
            public bool AutoPickUpSpecified
            {
                get { return AutoPickUp == AutoPickUp; }
            }
            [ProtoMember(36, IsRequired = false)]
            public int StarSoulAttack;
            public bool StarSoulAttackSpecified
            {
                get { return StarSoulAttack == StarSoulAttack; }
            }
            [ProtoMember(37, IsRequired = false)]
            public int DamageInc;
            public bool DamageIncSpecified
            {
                get { return DamageInc == DamageInc; }
            }
            [ProtoMember(38, IsRequired = false)]
            public int DamageDec;
            /// <summary>
            /// Optional int at tag 38. A negative value in any of these int fields takes ten bytes
            /// under the plain varint encoding.
            /// </summary>
            public bool DamageDecSpecified
            {
                get { return DamageDec == DamageDec; }
            }
            [ProtoMember(39, IsRequired = false)]
            public int PMDefenceIncPercentByArmor;
            public bool PMDefenceIncPercentByArmorSpecified
            {
                get { return PMDefenceIncPercentByArmor == PMDefenceIncPercentByArmor; }
            }
            [ProtoMember(40, IsRequired = false)]
            public int HpMaxIncPercentByArmor;
            public bool HpMaxIncPercentByArmorSpecified
            {
                get { return HpMaxIncPercentByArmor == HpMaxIncPercentByArmor; }
            }
            [ProtoMember(41, IsRequired = false)]
            public int PMAttackIncPercentByWeapon;
            public bool PMAttackIncPercentByWeaponSpecified
            {
                get { return PMAttackIncPercentByWeapon == PMAttackIncPercentByWeapon; }
            }
            [ProtoMember(42, IsRequired = false)]
            public int RealPMDefence;
            public bool RealPMDefenceSpecified
            {
                get { return RealPMDefence == RealPMDefence; }
            }
            /// <summary>
            /// Optional long at tag 43, the last of the three 64-bit members. It is varint encoded
            /// like HpMax.
            /// </summary>
            [ProtoMember(43, IsRequired = false)]
            public long CurHp;
            public bool CurHpSpecified
            {
                get { return CurHp == CurHp; }
            }
            /// <summary>
            /// DamageIncPercent1 to DamageIncPercent8 take tags 44 to 51. The series continues with
            /// DamageIncPercent9 at tag 78, so the suffix does not give the tag by a single offset.
            /// </summary>
            [ProtoMember(44, IsRequired = false)]
            public int DamageIncPercent1;
            public bool DamageIncPercent1Specified
            {
                get { return DamageIncPercent1 == DamageIncPercent1; }
            }
            [ProtoMember(45, IsRequired = false)]
            public int DamageIncPercent2;
            public bool DamageIncPercent2Specified
            {
                get { return DamageIncPercent2 == DamageIncPercent2; }
            }
            [ProtoMember(46, IsRequired = false)]
            public int DamageIncPercent3;
            public bool DamageIncPercent3Specified
            {
                get { return DamageIncPercent3 == DamageIncPercent3; }
            }
            [ProtoMember(47, IsRequired = false)]
            public int DamageIncPercent4;
            public bool DamageIncPercent4Specified
            {
                get { return DamageIncPercent4 == DamageIncPercent4; }
            }
            [ProtoMember(48, IsRequired = false)]
            public int DamageIncPercent5;
            public bool DamageIncPercent5Specified
            {
                get { return DamageIncPercent5 == DamageIncPercent5; }
            }
            [ProtoMember(49, IsRequired = false)]
            public int DamageIncPercent6;
            public bool DamageIncPercent6Specified
            {
                get { return DamageIncPercent6 == DamageIncPercent6; }
            }
            [ProtoMember(50, IsRequired = false)]
            public int DamageIncPercent7;
            public bool DamageIncPercent7Specified
            {
                get { return DamageIncPercent7 == DamageIncPercent7; }
            }
            [ProtoMember(51, IsRequired = false)]
            public int DamageIncPercent8;
            public bool DamageIncPercent8Specified
            {
                get { return DamageIncPercent8 == DamageIncPercent8; }
            }
            /// <summary>
            /// PMDamageDecPercent1 to PMDamageDecPercent7 take tags 52 to 58. PMDamageDecPercent8
            /// resumes at tag 88.
            /// </summary>
            [ProtoMember(52, IsRequired = false)]
            public int PMDamageDecPercent1;
            public bool PMDamageDecPercent1Specified
            {
                get { return PMDamageDecPercent1 == PMDamageDecPercent1; }
            }
            [ProtoMember(53, IsRequired = false)]
            public int PMDamageDecPercent2;
            public bool PMDamageDecPercent2Specified
            {
                get { return PMDamageDecPercent2 == PMDamageDecPercent2; }
            }
            [ProtoMember(54, IsRequired = false)]
            public int PMDamageDecPercent3;
            public bool PMDamageDecPercent3Specified
            {
                get { return PMDamageDecPercent3 == PMDamageDecPercent3; }
            }
            [ProtoMember(55, IsRequired = false)]
            public int PMDamageDecPercent4;
            public bool PMDamageDecPercent4Specified
            {
                get { return PMDamageDecPercent4 == PMDamageDecPercent4; }
            }
            [ProtoMember(56, IsRequired = false)]
            public int PMDamageDecPercent5;
            public bool PMDamageDecPercent5Specified
            {
                get { return PMDamageDecPercent5 == PMDamageDecPercent5; }
            }
            [ProtoMember(57, IsRequired = false)]
            public int PMDamageDecPercent6;
            public bool PMDamageDecPercent6Specified
            {
                get { return PMDamageDecPercent6 == PMDamageDecPercent6; }
            }
            [ProtoMember(58, IsRequired = false)]
            public int PMDamageDecPercent7;
            public bool PMDamageDecPercent7Specified
            {
                get { return PMDamageDecPercent7 == PMDamageDecPercent7; }
            }
            [ProtoMember(59, IsRequired = false)]
            public int ShanBiLv;
            public bool ShanBiLvSpecified
            {
                get { return ShanBiLv == ShanBiLv; }
            }
            [ProtoMember(60, IsRequired = false)]
            public int BlockPercent;
            public bool BlockPercentSpecified
            {
                get { return BlockPercent == BlockPercent; }
            }
            [ProtoMember(61, IsRequired = false)]
            public int BlockIncPercent;
            public bool BlockIncPercentSpecified
            {
                get { return BlockIncPercent == BlockIncPercent; }
            }
            [ProtoMember(62, IsRequired = false)]
            public int BlockDecPercent;
            public bool BlockDecPercentSpecified
            {
                get { return BlockDecPercent == BlockDecPercent; }
            }
            [ProtoMember(63, IsRequired = false)]
            public int PenetrationPercent;
            public bool PenetrationPercentSpecified
            {
                get { return PenetrationPercent == PenetrationPercent; }
            }
            [ProtoMember(64, IsRequired = false)]
            public int SkillDamageDelPercent;
            public bool SkillDamageDelPercentSpecified
            {
                get { return SkillDamageDelPercent == SkillDamageDelPercent; }
            }
            [ProtoMember(65, IsRequired = false)]
            public int PVPDamageIncPercent;
            public bool PVPDamageIncPercentSpecified
            {
                get { return PVPDamageIncPercent == PVPDamageIncPercent; }
            }
            [ProtoMember(66, IsRequired = false)]
            public int PVPDamageDecPercent;
            public bool PVPDamageDecPercentSpecified
            {
                get { return PVPDamageDecPercent == PVPDamageDecPercent; }
            }
            [ProtoMember(67, IsRequired = false)]
            public int BaoShiPMAttackIncPercent;
            public bool BaoShiPMAttackIncPercentSpecified
            {
                get { return BaoShiPMAttackIncPercent == BaoShiPMAttackIncPercent; }
            }
            [ProtoMember(68, IsRequired = false)]
            public int BaoShiHpMaxIncPercent;
            public bool BaoShiHpMaxIncPercentSpecified
            {
                get { return BaoShiHpMaxIncPercent == BaoShiHpMaxIncPercent; }
            }
            [ProtoMember(69, IsRequired = false)]
            public int DeCritical;
            public bool DeCriticalSpecified
            {
                get { return DeCritical == DeCritical; }
            }
            [ProtoMember(70, IsRequired = false)]
            public int SkillDamageIncPercent;
            public bool SkillDamageIncPercentSpecified
            {
                get { return SkillDamageIncPercent == SkillDamageIncPercent; }
            }
            [ProtoMember(71, IsRequired = false)]
            public int AttackRecoverHp;
            public bool AttackRecoverHpSpecified
            {
                get { return AttackRecoverHp == AttackRecoverHp; }
            }
            [ProtoMember(72, IsRequired = false)]
            public int XuanMingAttack;
            public bool XuanMingAttackSpecified
            {
                get { return XuanMingAttack == XuanMingAttack; }
            }
            [ProtoMember(73, IsRequired = false)]
            public int XuanMingDefence;
            public bool XuanMingDefenceSpecified
            {
                get { return XuanMingDefence == XuanMingDefence; }
            }
            [ProtoMember(74, IsRequired = false)]
            public int ChunYangAttack;
            public bool ChunYangAttackSpecified
            {
                get { return ChunYangAttack == ChunYangAttack; }
            }
            [ProtoMember(75, IsRequired = false)]
            public int ChunYangDefence;
            public bool ChunYangDefenceSpecified
            {
                get { return ChunYangDefence == ChunYangDefence; }
            }
            [ProtoMember(76, IsRequired = false)]
            public int WuJiAttack;
            public bool WuJiAttackSpecified
            {
                get { return WuJiAttack == WuJiAttack; }
            }
            [ProtoMember(77, IsRequired = false)]
            public int WuJiDefence;
            public bool WuJiDefenceSpecified
            {
                get { return WuJiDefence == WuJiDefence; }
            }
            /// <summary>
            /// DamageIncPercent9 to DamageIncPercent18 take tags 78 to 87. The suffix n maps to tag
            /// n + 69 here, whereas DamageIncPercent1 to 8 use n + 43.
            /// </summary>
            [ProtoMember(78, IsRequired = false)]
            public int DamageIncPercent9;
            public bool DamageIncPercent9Specified
            {
                get { return DamageIncPercent9 == DamageIncPercent9; }
            }
            [ProtoMember(79, IsRequired = false)]
            public int DamageIncPercent10;
            public bool DamageIncPercent10Specified
            {
                get { return DamageIncPercent10 == DamageIncPercent10; }
            }
            [ProtoMember(80, IsRequired = false)]
            public int DamageIncPercent11;
            public bool DamageIncPercent11Specified
            {
                get { return DamageIncPercent11 == DamageIncPercent11; }
            }
            [ProtoMember(81, IsRequired = false)]
            public int DamageIncPercent12;
            public bool DamageIncPercent12Specified
            {
                get { return DamageIncPercent12 == DamageIncPercent12; }
            }
            [ProtoMember(82, IsRequired = false)]
            public int DamageIncPercent13;
            public bool DamageIncPercent13Specified
            {
                get { return DamageIncPercent13 == DamageIncPercent13; }
            }
            [ProtoMember(83, IsRequired = false)]
            public int DamageIncPercent14;
            public bool DamageIncPercent14Specified
            {
                get { return DamageIncPercent14 == DamageIncPercent14; }
            }
            [ProtoMember(84, IsRequired = false)]
            public int DamageIncPercent15;
            public bool DamageIncPercent15Specified
            {
                get { return DamageIncPercent15 == DamageIncPercent15; }
            }
            [ProtoMember(85, IsRequired = false)]
            public int DamageIncPercent16;
            public bool DamageIncPercent16Specified
            {
                get { return DamageIncPercent16 == DamageIncPercent16; }
            }
            [ProtoMember(86, IsRequired = false)]
            public int DamageIncPercent17;
            public bool DamageIncPercent17Specified
            {
                get { return DamageIncPercent17 == DamageIncPercent17; }
            }
            [ProtoMember(87, IsRequired = false)]
            public int DamageIncPercent18;
            public bool DamageIncPercent18Specified
            {
                get { return DamageIncPercent18 == DamageIncPercent18; }
            }
            /// <summary>
            /// PMDamageDecPercent8 to PMDamageDecPercent18 take tags 88 to 98, so the suffix n maps
            /// to tag n + 80. PMDamageDecPercent1 to 7 use n + 51.
            /// </summary>
            [ProtoMember(88, IsRequired = false)]
            public int PMDamageDecPercent8;
            public bool PMDamageDecPercent8Specified
            {
                get { return PMDamageDecPercent8 == PMDamageDecPercent8; }
            }
            [ProtoMember(89, IsRequired = false)]
            public int PMDamageDecPercent9;
            public bool PMDamageDecPercent9Specified
            {
                get { return PMDamageDecPercent9 == PMDamageDecPercent9; }
            }
            [ProtoMember(90, IsRequired = false)]
            public int PMDamageDecPercent10;
            public bool PMDamageDecPercent10Specified
            {
                get { return PMDamageDecPercent10 == PMDamageDecPercent10; }
            }
            [ProtoMember(91, IsRequired = false)]
            public int PMDamageDecPercent11;
            public bool PMDamageDecPercent11Specified
            {
                get { return PMDamageDecPercent11 == PMDamageDecPercent11; }
            }
            [ProtoMember(92, IsRequired = false)]
            public int PMDamageDecPercent12;
            public bool PMDamageDecPercent12Specified
            {
                get { return PMDamageDecPercent12 == PMDamageDecPercent12; }
            }
            [ProtoMember(93, IsRequired = false)]
            public int PMDamageDecPercent13;
            public bool PMDamageDecPercent13Specified
            {
                get { return PMDamageDecPercent13 == PMDamageDecPercent13; }
            }
            [ProtoMember(94, IsRequired = false)]
            public int PMDamageDecPercent14;
            public bool PMDamageDecPercent14Specified
            {
                get { return PMDamageDecPercent14 == PMDamageDecPercent14; }
            }
            [ProtoMember(95, IsRequired = false)]
            public int PMDamageDecPercent15;
            public bool PMDamageDecPercent15Specified
            {
                get { return PMDamageDecPercent15 == PMDamageDecPercent15; }
            }
            [ProtoMember(96, IsRequired = false)]
            public int PMDamageDecPercent16;
            public bool PMDamageDecPercent16Specified
            {
                get { return PMDamageDecPercent16 == PMDamageDecPercent16; }
            }
            [ProtoMember(97, IsRequired = false)]
            public int PMDamageDecPercent17;
            public bool PMDamageDecPercent17Specified
            {
                get { return PMDamageDecPercent17 == PMDamageDecPercent17; }
            }
            [ProtoMember(98, IsRequired = false)]
            public int PMDamageDecPercent18;
            public bool PMDamageDecPercent18Specified
            {
                get { return PMDamageDecPercent18 == PMDamageDecPercent18; }
            }
            /// <summary>
            /// HealingIncPercent1 to HealingIncPercent5 take tags 99 to 103, so suffix n maps to
            /// tag n + 98.
            /// </summary>
            [ProtoMember(99, IsRequired = false)]
            public int HealingIncPercent1;
            public bool HealingIncPercent1Specified
            {
                get { return HealingIncPercent1 == HealingIncPercent1; }
            }
            [ProtoMember(100, IsRequired = false)]
            public int HealingIncPercent2;
            public bool HealingIncPercent2Specified
            {
                get { return HealingIncPercent2 == HealingIncPercent2; }
            }
            [ProtoMember(101, IsRequired = false)]
            public int HealingIncPercent3;
            public bool HealingIncPercent3Specified
            {
                get { return HealingIncPercent3 == HealingIncPercent3; }
            }
            [ProtoMember(102, IsRequired = false)]
            public int HealingIncPercent4;
            public bool HealingIncPercent4Specified
            {
                get { return HealingIncPercent4 == HealingIncPercent4; }
            }
            [ProtoMember(103, IsRequired = false)]
            public int HealingIncPercent5;
            public bool HealingIncPercent5Specified
            {
                get { return HealingIncPercent5 == HealingIncPercent5; }
            }
            /// <summary>
            /// HealingDecPercent1 to HealingDecPercent5 take tags 104 to 108, directly after the
            /// HealingIncPercent series; suffix n maps to tag n + 103.
            /// </summary>
            [ProtoMember(104, IsRequired = false)]
            public int HealingDecPercent1;
            public bool HealingDecPercent1Specified
            {
                get { return HealingDecPercent1 == HealingDecPercent1; }
            }
            [ProtoMember(105, IsRequired = false)]
            public int HealingDecPercent2;
            public bool HealingDecPercent2Specified
            {
                get { return HealingDecPercent2 == HealingDecPercent2; }
            }
            [ProtoMember(106, IsRequired = false)]
            public int HealingDecPercent3;
            public bool HealingDecPercent3Specified
            {
                get { return HealingDecPercent3 == HealingDecPercent3; }
            }
            [ProtoMember(107, IsRequired = false)]
            public int HealingDecPercent4;
            public bool HealingDecPercent4Specified
            {
                get { return HealingDecPercent4 == HealingDecPercent4; }
            }
            [ProtoMember(108, IsRequired = false)]
            public int HealingDecPercent5;
            public bool HealingDecPercent5Specified
            {
                get { return HealingDecPercent5 == HealingDecPercent5; }
            }
            /// <summary>
            /// Optional float at tag 109. Unlike most Percent members, it is held as a float, so it
            /// is written as a fixed 4 bytes instead of a varint.
            /// </summary>
            [ProtoMember(109, IsRequired = false)]
            public float BaseMaxHpPercent;
            /// <summary>
            /// Returns the literal true, so a NaN here is still counted as specified.
            /// </summary>
            public bool BaseMaxHpPercentSpecified
            {
                get { return true; }
            }
            [ProtoMember(110, IsRequired = false)]
            public int BaseMiss;
            public bool BaseMissSpecified
            {
                get { return BaseMiss == BaseMiss; }
            }
            /// <summary>
            /// Optional float at tag 111, encoded as a fixed 4 bytes like BaseMaxHpPercent.
            /// </summary>
            [ProtoMember(111, IsRequired = false)]
            public float BasePMAttackPercent;
            public bool BasePMAttackPercentSpecified
            {
                get { return true; }
            }
            [ProtoMember(112, IsRequired = false)]
            public int BaseHit;
            public bool BaseHitSpecified
            {
                get { return BaseHit == BaseHit; }
            }
            [ProtoMember(113, IsRequired = false)]
            public int DecAddHpDecPercent;
            public bool DecAddHpDecPercentSpecified
            {
                get { return DecAddHpDecPercent == DecAddHpDecPercent; }
            }
            [ProtoMember(114, IsRequired = false)]
            public int ElemDamageIncPercent;
            public bool ElemDamageIncPercentSpecified
            {
                get { return ElemDamageIncPercent == ElemDamageIncPercent; }
            }
            /// <summary>
            /// Optional int at tag 115, the highest tag in this message. A new member needs an
            /// unused tag number, because reusing one already taken would make a peer decode the
            /// value into the wrong field.
            /// </summary>
            [ProtoMember(115, IsRequired = false)]
            public int ElemDamageDecPercent;
            public bool ElemDamageDecPercentSpecified
            {
                get { return ElemDamageDecPercent == ElemDamageDecPercent; }
            }
        }
    }
    
}
