/*
 * Fake object activity avatar type ids as int constants. Each name has its own value from 0 to 33,
 * except EFOAAT_Normal, which aliases NORMAL and so is 13.
 */
namespace Games.GlobeDefine
{
    public static class EFakeObjActivityAvatarType
    {
        /// <summary>
        /// These are int constants rather than an enum, so the values compare directly with ints
        /// without a cast.
        /// </summary>
        public const int MountActivityAvatarType_NULL = 0;
        public const int Curtain = 1;
        public const int EFakeObj_AAT_YuanSu = 2;
        public const int ETASC_ManaSoulMusical = 3;
        public const int Blood = 4;
        public const int eShowUI = 5;
        public const int emNone = 6;
        public const int MainPlayer = 7;
        public const int EFOAA_PLAYER = 8;
        public const int WeaponCmp = 9;
        public const int EAT_GUILD_BATTLE_LIFE = 10;
        public const int GuildBoss = 11;
        public const int Bleak = 12;
        public const int NORMAL = 13;
        /// <summary>
        /// Derived from NORMAL, so it follows any change to NORMAL and can never hold a different
        /// value.
        /// </summary>
        public const int EFOAAT_Normal = NORMAL;
        public const int Active_Panel = 14;
        public const int ACTIVITY_WING = 15;
        public const int sys = 16;
        public const int EAT_NPC = 17;
        public const int Mount = 18;
        public const int EFOA_StarSoulItem = 19;
        public const int EFOAAT_ActivityNpcDialog = 20;
        public const int eFOA_OtherPlayer = 21;
        public const int PetTown = 22;
        public const int EEquipment = 23;
        public const int EFakeObjActivityAvatarType_ActiveWorldBoss = 24;
        public const int EFOAAT_WORLD_BOSS_MODEL = 25;
        public const int Realm = 26;
        public const int EFOATT_Monster = 27;
        public const int eFAA_LocalPlayer = 28;
        public const int EFOAAT_XingHun = 29;
        public const int Marry = 30;
        public const int EFakeObjActivityAvatarType_Weapon = 31;
        public const int OBJ_ACTIVITY_CamperTableUI = 32;
        /// <summary>
        /// This is the last value, 33. A new constant must pick an unused number, because nothing
        /// here rejects duplicates.
        /// </summary>
        public const int EM_AVATAR_TYPE_XINGHUN = 33;
    }
}
