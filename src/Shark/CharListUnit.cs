/*
 * Protobuf contracts for one entry of a character list and for a single-field status message.
 * CharListUnit, with Message number 7, bundles a character's long id, name, level, CharMenPai,
 * equipment and avatar pieces, ban time and several selection ids. It appears as the elements of
 * GC_CharList.CharLst and as GC_RetCreateChar.CharData. Its two list fields reuse item types
 * nested in GC_DispatchEventList.GC_SearchFriend_Ret. GC_BianShenStatus, with Message number 12,
 * carries just one int.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Shark
{
    [Message(7)]
    [ProtoContract()]
    public class CharListUnit
    {
        [ProtoMember(1, IsRequired = true)]
        public long CharGuid = default(long);
        public bool CharGuidSpecified
        {
            // A long is never null, so this getter is always true; the same holds for every int
            // and long getter in this file.
            get { return this.CharGuid != null; }
        }

        [ProtoMember(2, IsRequired = true)]
        public string CharName = default(string);
        public bool CharNameSpecified
        {
            // The only getter in CharListUnit that can be false: it tests the name string for
            // null.
            get { return this.CharName != default(string); }
        }

        [ProtoMember(3, IsRequired = true)]
        public int CharLvl = default(int);
        public bool CharLvlSpecified
        {
            get { return this.CharLvl != null; }
        }

        [ProtoMember(4, IsRequired = true)]
        public int CharMenPai = default(int);
        public bool CharMenPaiSpecified
        {
            get { return this.CharMenPai != null; }
        }

        /// [装备信息]
        [ProtoMember(5)]
        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem> Equip = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>();

        [ProtoMember(6, IsRequired = true)]
        public int AvatarCloth = default(int);
        public bool AvatarClothSpecified
        {
            get { return this.AvatarCloth != null; }
        }

        [ProtoMember(7, IsRequired = true)]
        public int AvatarWeapon = default(int);
        public bool AvatarWeaponSpecified
        {
            get { return this.AvatarWeapon != null; }
        }

        /// <summary>
        /// Repeated fields have no Specified getter; the list starts empty so it is non-null after
        /// construction, and protobuf-net adds decoded entries to it, while an empty list writes
        /// nothing.
        /// </summary>
        [ProtoMember(8)]
        public List<GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo> AvatarColorInfos = new List<GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo>();

        [ProtoMember(9, IsRequired = true)]
        public int ShowStarSoulIndex = default(int);
        public bool ShowStarSoulIndexSpecified
        {
            get { return this.ShowStarSoulIndex != null; }
        }

        [ProtoMember(10, IsRequired = true)]
        public int WingId = default(int);
        public bool WingIdSpecified
        {
            get { return this.WingId != null; }
        }

        /// <summary>
        /// BanTime is a required long written even when 0; this type does not convert or interpret
        /// it.
        /// </summary>
        [ProtoMember(11, IsRequired = true)]
        public long BanTime = default(long);
        public bool BanTimeSpecified
        {
            get { return this.BanTime != null; }
        }


        [ProtoMember(12, IsRequired = true)]
        public int ChangeJobLevel = default(int);
        public bool ChangeJobLevelSpecified
        {
            get { return this.ChangeJobLevel != null; }
        }

        [ProtoMember(13, IsRequired = true)]
        public int PetSelectId = default(int);
        public bool PetSelectIdSpecified
        {
            get { return this.PetSelectId != null; }
        }

        [ProtoMember(14, IsRequired = true)]
        public int ActivityAvatarId = default(int);
        public bool ActivityAvatarIdSpecified
        {
            // This getter reads the field without the this. prefix, but it performs the same
            // comparison as its siblings.
            get { return ActivityAvatarId != null; }
        }
    }

    /// <summary>
    /// A separate contract with Message number 12 that shares this file with CharListUnit but does
    /// not reference it.
    /// </summary>
    [Message(12)]
    [ProtoContract()]
    public class GC_BianShenStatus
    {
        [ProtoMember(1, IsRequired = true)]
        public int IdBianShen = default(int);
        public bool IdBianShenSpecified
        {
            get { return this.IdBianShen != null; }
        }
    }
}
