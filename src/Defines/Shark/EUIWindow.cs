/*
 * Window id constants, most fixed between 741 and 748, while TipEmotion copies UIInfo.TipEmotion.
 */
namespace Shark
{
    public static class EUIWindow
    {
        public const int TipEmotion = UIInfo.TipEmotion;
        public const int GuildBreakOff = 741;
        public const int VipProbation = 742;
        public const int VipRenew = 743;
        public const int ChargeBox = 744;
        public const int UI_YuanBaoChargeBox = 748;
    }
}
