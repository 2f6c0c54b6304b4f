/*
 * One constant, UI_Sound_Button_1, equal to 1 like its suffix.
 */
namespace Shark
{
    public static class EnumSound
    {
        public const int UI_Sound_Button_1 = 1;
    }
}
