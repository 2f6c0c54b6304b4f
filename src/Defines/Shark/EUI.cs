namespace Shark
{
    public static class EUI
    {
        public const int AddOrDelFriendUI = 559;
        public const int TipRuneItem = 670;
        public const int TipSuiCong = 284;
        public const int PopTipGetPath = 671;
        public const int GuildCreatorTip = 672;
        public const int TipStarSoulSkill = 266;
        public const int TipItem = 235;
        public const int TipEquip = 673;
        public const int PopTipEquip = 674;
        public const int TipJuHunItem = 323;
        public const int PopTipStrMsg = 675;
        public const int PopTipStarPicture = 152;
        public const int PopTipPlayerDetail = 676;
        public const int GuildMemberPopTip = 677;
        public const int GuildGroupMemTip = 678;
        public const int TipBenYuanItem = 372;
        public const int TipXingZhangItem = 461;
        public const int TipTeZhiItem = 438;
        public const int TipNewStarSoul = 679;
        public const int TipTeZhiEquip = 680;
        public const int TipJieYuanItem = 411;
        public const int TipJieYuanEquip = UIInfo.TipJieYuanEquip;
        public const int TipBenYuanEquip = 368;
        public const int TipXingZhangEquip = 459;
        public const int TipPetEquip = 681;
        public const int TipShenShouItem = 682;
        public const int TipShengLingSkillItem = 417;
        public const int TipShenQi = 683;
        public const int GetPath = 684;
    }
}
