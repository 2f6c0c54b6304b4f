/*
 * Sound constants for the common button (0) and its ID4 variant (1).
 */
namespace Shark
{
    public static class SoundEnum
    {
        public const int CommonButton = 0;
        public const int CommonButton_ID4 = 1;
    }
}
