/*
 * Sound ids 0 to 4 for UI clicks, closing, and diamond inlay or take-off.
 */
namespace Shark
{
    public static class SoundConfig
    {
        public const int Audio_UI_Click_Close = 0;
        public const int Button_Click = 1;
        public const int Diamond_Inlay = 2;
        public const int Diamond_TakeOff = 3;
        public const int Button_Close = 4;
    }
}
