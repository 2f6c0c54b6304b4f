/*
 * The ESoundName enum and the eSoundName constants class differ by case only.
 */
namespace Shark
{
    public enum ESoundName
    {
        UI_Tab = 0,
        UI_Equip_Compose = 1,
    }

    public static class eSoundName
    {
        public const int s_Sound_item_decompound = 0;
    }
}
