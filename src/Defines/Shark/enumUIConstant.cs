/*
 * UI constants. UI_CONSTANT_ITEM_TREASURE_AWARD copies UIInfo.TreasureShowUI, and the other five
 * are fixed, consecutive values from 752 to 756.
 */
namespace Shark
{
    public static class enumUIConstant
    {
        public const int UI_CONSTANT_ITEM_TREASURE_AWARD = UIInfo.TreasureShowUI;
        public const int UI_CONSTANT_ITEM_AUTO_BUY = 752;
        public const int UI_CONSTANT_SYS_SHOUHUTIMEGET = 753;
        public const int UI_CONSTANT_WINDOW_KNOW_PAPER = 754;
        public const int UI_CONSTANT_OPEN_BOX_INFO = 755;
        public const int UI_CONSTANT_WINDOW_TRY_YUE_KA = 756;
    }
}
