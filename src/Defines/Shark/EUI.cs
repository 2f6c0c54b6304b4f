/*
 * Maps UI tip and window names to int ids, and some reuse ids from UIInfo or from other constants
 * here, so a change at the source moves them too once rebuilt.
 */
namespace Shark
{
    public static class EUI
    {
        public const int AddOrDelFriendUI = 96;
        /// <summary>
        /// UIInfo.ItemTip must also be a constant, as every C# const initializer must be, and its
        /// value is copied into callers at compile time.
        /// </summary>
        public const int TipRuneItem = UIInfo.ItemTip;
        public const int TipSuiCong = 284;
        public const int PopTipGetPath = 671;
        public const int GuildCreatorTip = 156;
        public const int TipStarSoulSkill = 266;
        public const int TipItem = 78;
        public const int TipEquip = 235;
        /// <summary>
        /// Alias of TipEquip, so both are 235.
        /// </summary>
        public const int PopTipEquip = TipEquip;
        public const int TipJuHunItem = 323;
        public const int PopTipStrMsg = 148;
        public const int PopTipStarPicture = 152;
        public const int PopTipPlayerDetail = 67;
        public const int GuildMemberPopTip = 677;
        public const int GuildGroupMemTip = 678;
        public const int TipBenYuanItem = 372;
        public const int TipXingZhangItem = 461;
        public const int TipTeZhiItem = 438;
        public const int TipNewStarSoul = 443;
        /// <summary>
        /// Like the other UIInfo-based entries here, this follows that constant's value.
        /// </summary>
        public const int TipTeZhiEquip = UIInfo.TeZhiEquipTipWithEquip;
        public const int TipJieYuanItem = 411;
        public const int TipJieYuanEquip = UIInfo.TipJieYuanEquip;
        public const int TipBenYuanEquip = 368;
        public const int TipXingZhangEquip = 459;
        public const int TipPetEquip = UIInfo.TipPetDlgNew;
        public const int TipShenShouItem = UIInfo.ShenShouItemTip;
        public const int TipShengLingSkillItem = 417;
        public const int TipShenQi = 358;
        public const int GetPath = 684;
    }
}
