/*
 * Sound type constant for the common UI button click, value 0.
 */
namespace Shark
{
    public static class SOUND_TYPE
    {
        public const int SOUND_TYPE_UI_CLICK_BUTTON_COMMON = 0;
    }
}
