/*
 * UI type ids that mix fixed numbers with values taken from UIInfo, UIPathData and TABLE.
 */
namespace Shark
{
    public static class EUIType
    {
        public const int LevelSealUI = UIInfo.LevelSeal;
        public const int EUIT_WORLD_LEVEL_GIFT = 584;
        public const int EUIT_FESTIVAL_OTHER = 585;
        public const int EUIT_EXCHANGE_TIP = 586;
        public const int UI_GuildLuckyPacket = 308;
        public const int EUIType_HunGeTips = 614;
        public const int EUIType_MingGeTips = 641;
        public const int AuctionBuy = UIInfo.BuyAuctionItemConfirmUI;
        /// <summary>
        /// Casts a nested enum member to int, because a const int cannot hold an enum value without
        /// a cast.
        /// </summary>
        public const int POP = (int)UIPathData.UIType.TYPE_POP;
        public const int PvpModelItemUI = TABLE.FORM_PKMODEL;
        public const int ShengLingAllDropList = 694;
        public const int ShengLingMain = 695;
    }
}
